/*
 * Checks the settings store. With no file, loading fails and lookups return the given default.
 * Values stored through the clock-option and reminder mementos survive a save, a cleared memory
 * and a load from disk under a comma-decimal culture.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using GalleTor.Core;
using Xunit;

namespace GalleTor.Tests
{
    public class SettingsTests
    {
        static string Describe(RemindData data)
        {
            // Joins the fields with "|" so two reminder lists compare as plain strings;
            // string.Join writes null fields as empty.
            return string.Join("|", data.remindTitle, data.remindMode, data.remindTime, data.playSound, data.musicPath, data.showMessage);
        }

        [Fact]
        public void WithoutAFileLoadFailsAndMissingKeysGiveTheDefault()
        {
            TestUI.FreshSettings();
            Assert.False(PropertyService.Load());
            // Both the global store and a lone Properties object return the default for a missing
            // key.
            Assert.Equal(7, PropertyService.Get("WinClock.Missing", 7));
            Assert.Equal("x", new Properties().Get("missing", "x"));
        }

        [Fact]
        public void NestedOptionsAndReminderListsComeBackFromTheFile()
        {
            TestUI.English();
            TestUI.FreshSettings();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting writes 1.25 as "1,25", so the round trip of the size factor must
            // not depend on the formatting culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ClockOption option = new ClockOption();
                option.SizeFactor = 1.25;
                // A negative coordinate checks that a window partly off the left edge is stored as
                // it is.
                option.Location = new Point(-20, 640);
                option.Penetrate = true;
                option.MouseEnterOpacity = 30;
                RemindOperate reminders = new RemindOperate();
                reminders.RemindDataList.Add(new RemindData { remindTitle = "a", remindTime = "08:00", playSound = true, musicPath = "/tmp/a.wav" });
                reminders.RemindDataList.Add(new RemindData { remindTitle = "b", remindMode = "Every Week", remindTime = "09:00 Monday" });
                PropertyService.Set("WinClock.ClockOption", option.CreateMemento());
                PropertyService.Set("WinClock.RemindOperate", reminders.CreateMemento());
                PropertyService.Save();

                // keepFile keeps the file on disk but drops the settings held in memory, so the
                // load below must read the file.
                TestUI.FreshSettings(keepFile: true);
                Assert.True(PropertyService.Load());
                ClockOption loaded = new ClockOption();
                loaded.SetMemento(PropertyService.Get("WinClock.ClockOption", new Properties()));
                Assert.Equal(1.25, loaded.SizeFactor);
                Assert.Equal(new Point(-20, 640), loaded.Location);
                Assert.True(loaded.Penetrate);
                Assert.Equal(30, loaded.MouseEnterOpacity);
                // Filename was never set, and it comes back as the default skin name.
                Assert.Equal("Default.png", loaded.Filename);

                RemindOperate loadedReminders = new RemindOperate();
                loadedReminders.SetMemento(PropertyService.Get("WinClock.RemindOperate", new Properties()));
                // The comparison is in order, so reminders must come back in the order they were
                // added.
                Assert.Equal(reminders.RemindDataList.Select(Describe), loadedReminders.RemindDataList.Select(Describe));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
