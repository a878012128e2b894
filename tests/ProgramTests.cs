/*
 * Runs Program.Main twice against one settings file. The first run checks the defaults and the
 * painted clock, changes options, adds a reminder, moves the window and exits through the menu;
 * the second run checks that all of it came back. A helper compares a screen capture of the window
 * with the skin bitmap to show that hands and text are drawn.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

namespace GalleTor.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void SettingsSurviveCloseAndNewStart()
        {
            TestUI.FreshSettings();
            bool trayIconDisposed = false;
            TestUI.RunProgram(form =>
            {
                // A tray icon left undisposed keeps the process alive under a running tray.
                TestUI.Field<NotifyIcon>(form, "notifyIcon").Disposed += (sender, e) => trayIconDisposed = true;
                // With a fresh settings file, the clock opens 128 pixels square at (100, 100).
                Assert.Equal(new Size(128, 128), form.ClientSize);
                Assert.Equal(new Point(100, 100), form.Location);
                AssertHandsAndTextOnTheSkin(form);
                form.ClockOption.SizeFactor = 1.5;
                form.ClockOption.ShowDate = false;
                form.ClockOption.Opacity = 200;
                form.RemindOperate.RemindDataList.Add(new RemindData { remindTitle = "Tea", remindTime = "16:00", showMessage = true });
                // The reminder memento is put into the settings store by hand; exiting then writes
                // the settings file.
                PropertyService.Set("WinClock.RemindOperate", form.RemindOperate.CreateMemento());
                form.Location = new Point(300, 200);
                TestUI.MenuItem(form, "menuItemTopMost").PerformClick();
                TestUI.MenuItem(form, "menuItemExit").PerformClick();
            });
            Assert.True(File.Exists(TestUI.SettingsFile));
            // The Disposed handler hooked during the first run shows that exiting disposed the
            // tray icon.
            Assert.True(trayIconDisposed);

            TestUI.RunProgram(form =>
            {
                Assert.Equal(new Point(300, 200), form.Location);
                Assert.True(form.TopMost);
                Assert.Equal(1.5, form.ClockOption.SizeFactor);
                Assert.False(form.ClockOption.ShowDate);
                Assert.Equal(200, form.ClockOption.Opacity);
                // On a new start, the preview opacity begins at the saved opacity.
                Assert.Equal(200, form.ClockOption.PreviewOpacity);
                // The saved factor gives 128 × 1.5 = 192 pixels a side.
                Assert.Equal(new Size(192, 192), form.ClientSize);
                Assert.Equal("Tea", form.RemindOperate.RemindDataList.Single().remindTitle);
                form.Close();
            });
        }

        /// <summary>The window on screen shows the blank skin with darker hands and text drawn on it.</summary>
        static void AssertHandsAndTextOnTheSkin(MainForm form)
        {
            // Forces a redraw so the screen matches currentBitmap before the capture.
            form.RefreshWindow();
            Color skin = TestUI.Field<Bitmap>(form, "currentBitmap").GetPixel(0, 0);
            using (Bitmap screen = new Bitmap(form.Width, form.Height))
            {
                using (Graphics graphics = Graphics.FromImage(screen))
                {
                    graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
                }
                // The corner pixel of the capture must equal the skin's, which shows the window is
                // really on screen at its location.
                Assert.Equal(skin.ToArgb(), screen.GetPixel(0, 0).ToArgb());
                int drawn = 0;
                for (int x = 0; x < screen.Width; x++)
                {
                    for (int y = 0; y < screen.Height; y++)
                    {
                        Color pixel = screen.GetPixel(x, y);
                        // A pixel counts as drawn when its channel sum is more than 150 below the
                        // skin's: a skin of (200, 200, 200) sums to 600, so only sums under 450
                        // count.
                        if (pixel.R + pixel.G + pixel.B < skin.R + skin.G + skin.B - 150)
                        {
                            drawn++;
                        }
                    }
                }
                Assert.True(drawn > 50, "no hands or text on the clock");
            }
        }
    }
}
