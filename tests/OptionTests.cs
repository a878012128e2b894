/*
 * Drives the options dialog on a shown clock. Sliders and check boxes act on the window while the
 * dialog is open, Cancel restores the window position and OK keeps the values. The
 * start-with-Windows box writes or removes the program's value under the current user's Run key.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalleTor.WinClock;
using Microsoft.Win32;
using Xunit;

namespace GalleTor.Tests
{
    public class OptionTests
    {
        static object RunValue()
        {
            // GetValue returns null when the value is absent, which is what the test expects after
            // the box is cleared.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
            {
                return key.GetValue("WinClock");
            }
        }

        [Fact]
        public void SlidersChangeTheClockAndCancelRestoresTheWindow()
        {
            MainForm form = TestUI.ShowMainForm();
            Point saved = form.Location;
            TestUI.WhenOpen<OptionForm>(dialog =>
            {
                Assert.Contains("Default.png", TestUI.Field<ListBox>(dialog, "lstBackGrandImage").Items.Cast<object>());
                TestUI.Field<TrackBar>(dialog, "trackBarOpacity").Value = 120;
                // The size slider acts as a percentage of the 128-pixel default: 150 gives 128 ×
                // 1.5 = 192 pixels a side.
                TestUI.Field<TrackBar>(dialog, "trackBarSize").Value = 150;
                dialog.chkBoxShowDate.Checked = false;
                Assert.Equal(120, form.ClockOption.PreviewOpacity);
                Assert.Equal(new Size(192, 192), form.ClientSize);
                Assert.False(form.ClockOption.ShowDate);
                // The window is moved while the dialog is open, so Cancel has a position to
                // restore.
                form.Location = new Point(400, 300);
                TestUI.Click(dialog, "Cancel");
            });
            // Each dialog's handler is queued before the menu click, because the dialog is modal
            // and the click returns only once it closes.
            TestUI.MenuItem(form, "menuItemOption").PerformClick();
            Assert.Equal(saved, form.Location);

            TestUI.WhenOpen<OptionForm>(dialog =>
            {
                TestUI.Field<TrackBar>(dialog, "trackBarMouseEnterOpacity").Value = 90;
                Assert.Equal(90, form.ClockOption.PreviewOpacity);
                dialog.chkBoxCheckBounds.Checked = false;
                TestUI.Click(dialog, "OK");
            });
            TestUI.MenuItem(form, "menuItemOption").PerformClick();
            Assert.Equal(90, form.ClockOption.MouseEnterOpacity);
            // After OK the preview reads 120 again, not the 90 that the mouse-enter slider showed.
            Assert.Equal(120, form.ClockOption.PreviewOpacity);
            Assert.False(form.ClockOption.CheckBounds);
            form.Close();
        }

        [Fact]
        public void StartWithWindowsWritesAndRemovesTheRunValue()
        {
            MainForm form = TestUI.ShowMainForm();
            foreach (bool autoStart in new[] { true, false })
            {
                TestUI.WhenOpen<OptionForm>(dialog =>
                {
                    TestUI.Field<CheckBox>(dialog, "chkBoxAutoStart").Checked = autoStart;
                    TestUI.Click(dialog, "OK");
                });
                TestUI.MenuItem(form, "menuItemOption").PerformClick();
                // The Run value holds the entry assembly's path while the box is ticked, and is
                // gone once it is cleared.
                Assert.Equal(autoStart ? System.Reflection.Assembly.GetEntryAssembly().Location : null, RunValue());
            }
            form.Close();
        }
    }
}
