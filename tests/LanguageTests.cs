/*
 * Checks switching the UI language between English and Simplified Chinese. The Chinese menu entry
 * relabels the main form's menus, the static weekday table and dialogs built later, and the choice
 * is stored in the clock options. A second test opens reminder dialogs for records saved with
 * Chinese or English mode and day names, under a Chinese UI and a day-first date culture. A theory
 * reads the string resources directly to catch missing keys, and checks the reminder dialog's
 * weekday items against the weekday strings. The culture and the weekday table are process-wide,
 * so each test puts English back through TestUI.English.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

namespace GalleTor.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void ChineseEntryTranslatesMenusDaysAndLaterDialogs()
        {
            MainForm form = TestUI.ShowMainForm();
            ToolStripItemCollection entries = TestUI.MenuItem(form, "menuItemLanguage").DropDownItems;
            // The entries are found by their visible text, ampersand mnemonic included, so this
            // also asserts that the menu starts in English.
            ToolStripMenuItem english = entries.Cast<ToolStripMenuItem>().Single(i => i.Text == "&English");
            ToolStripMenuItem chinese = entries.Cast<ToolStripMenuItem>().Single(i => i.Text == "简体中文(&C)");
            try
            {
                chinese.PerformClick();
                Assert.Equal("选项(&O)...", TestUI.MenuItem(form, "menuItemOption").Text);
                Assert.Equal("记事本(&N)", TestUI.MenuItem(form, "menuItemNotePad").Text);
                Assert.True(chinese.Checked);
                Assert.False(english.Checked);
                Assert.Equal("简体中文(&C)", chinese.Text);
                // Days is static and shared, so the switch shows up through the type itself and
                // not only on the open form.
                Assert.Equal("星期一", RemindOperate.Days[DayOfWeek.Monday]);
                // The memento stores the culture name; after switching back, the same setting is
                // read through the Language property instead.
                Assert.Equal("zh-CHS", form.ClockOption.CreateMemento().Get("Language", ""));
                // A dialog created after the switch must come up translated, not only the controls
                // that existed when the menu was clicked.
                using (RemindListForm list = new RemindListForm(form.RemindOperate))
                {
                    Assert.Equal("提醒", list.Text);
                }

                english.PerformClick();
                Assert.Equal("&Options...", TestUI.MenuItem(form, "menuItemOption").Text);
                Assert.True(english.Checked);
                Assert.False(chinese.Checked);
                Assert.Equal("Monday", RemindOperate.Days[DayOfWeek.Monday]);
                Assert.Equal("en-US", form.ClockOption.Language);
            }
            finally
            {
                form.Close();
                // Closing the form alone would leave the Chinese culture and weekday table in
                // place for the next test.
                TestUI.English();
            }
        }

        [Fact]
        public void RemindersOpenForEditingInEitherLanguageAndADayFirstCulture()
        {
            RemindOperate reminders = new RemindOperate();
            // The four records are a Chinese weekly entry, a monthly day-and-time, an English
            // weekly entry and a yearly month-day; the index passed to each dialog below picks
            // one.
            reminders.RemindDataList.Add(new RemindData { remindMode = "每周", remindTime = "09:30 星期一", showMessage = true });
            reminders.RemindDataList.Add(new RemindData { remindMode = "每月", remindTime = "15 08:00", showMessage = true });
            reminders.RemindDataList.Add(new RemindData { remindMode = "Every Week", remindTime = "09:30 Monday", showMessage = true });
            reminders.RemindDataList.Add(new RemindData { remindMode = "每年", remindTime = "12-25 08:00", showMessage = true });
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Only the formatting culture is saved beforehand, because English() in the finally
            // block resets the UI culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
            // en-GB writes the day before the month, yet the yearly "12-25" must still come out as
            // month 12, day 25.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                using (RemindOptionForm weekly = new RemindOptionForm(reminders, 0))
                using (RemindOptionForm monthly = new RemindOptionForm(reminders, 1))
                using (RemindOptionForm english = new RemindOptionForm(reminders, 2))
                using (RemindOptionForm yearly = new RemindOptionForm(reminders, 3))
                {
                    Assert.Equal("星期一", TestUI.Field<CheckedListBox>(weekly, "chkListWeek").CheckedItems.Cast<string>().Single());
                    Assert.Equal("09:30", TestUI.Field<DateTimePicker>(weekly, "dtpTime").Value.ToString("HH:mm"));
                    Assert.Equal(15, TestUI.Field<DateTimePicker>(monthly, "dtpDate").Value.Day);
                    // The English record is shown with the Chinese mode and weekday names, so
                    // stored text is mapped to the current language on opening.
                    Assert.Equal("每周", TestUI.Field<ComboBox>(english, "cbMode").SelectedItem);
                    Assert.Equal("星期一", TestUI.Field<CheckedListBox>(english, "chkListWeek").CheckedItems.Cast<string>().Single());
                    Assert.Equal("12-25", TestUI.Field<DateTimePicker>(yearly, "dtpDate").Value.ToString("MM-dd"));
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                TestUI.English();
            }
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("zh-CHS")]
        public void EveryStringTheCodeAsksForExistsAndWeekdaysMatchTheReminderDialog(string name)
        {
            CultureInfo culture = new CultureInfo(name);
            ResourceManager strings = new ResourceManager("GalleTor.Core.StringResources", typeof(ResourceService).Assembly);
            // The neutral resources stand for en-US. tryParents is false, so a key missing from
            // the Chinese set is not filled in from the neutral set, and the assertion below
            // catches it.
            ResourceSet own = strings.GetResourceSet(culture.Name == "en-US" ? CultureInfo.InvariantCulture : culture, true, false);
            string[] keys =
            {
                "Global.MessageBoxTitle", "GalleTor.WinClock.MainForm.LackComponent", "GalleTor.Core.CalendarPanel.ToolTipTitle",
                "GalleTor.WinClock.MinimizeElement.Minimize", "GalleTor.WinClock.MinimizeElement.Restore",
                "GalleTor.WinClock.RemindOptionForm.AtLeastChoseOne", "GalleTor.WinClock.RemindOptionForm.WhichDay",
                "GalleTor.Core.MessageService.AlreadyRunning", "GalleTor.Core.MessageService.About", "GalleTor.Core.MessageService.Shutdown"
            };
            Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(own.GetString(key)), key));

            ComponentResourceManager dialog = new ComponentResourceManager(typeof(RemindOptionForm));
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                // The designer names the first item "chkListWeek.Items" and later ones Items1 to
                // Items6. Sunday, value 0, takes the bare key, and Wednesday, value 3, reads
                // "chkListWeek.Items3", so the list order must follow DayOfWeek.
                string item = dialog.GetString("chkListWeek.Items" + ((int)day == 0 ? "" : ((int)day).ToString()), culture);
                Assert.Equal(own.GetString("GalleTor.Core.RemindOperate." + day), item);
            }
        }
    }
}
