/*
 * Drives the clock's main window through its protected handlers and context-menu items and checks
 * what each one changes: position while dragging, topmost and click-through state, hiding and
 * restoring, starting an accessory program, the tray tooltip, and the second-instance message.
 * Every test that opens a form closes it at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

namespace GalleTor.Tests
{
    public class ClockWindowTests
    {
        /// <summary>
        /// Presses the left button at grab, in client coordinates, and moves to to with it held.
        /// The window should shift by to minus grab: grabbing at (10, 10) and moving to (60, 30)
        /// moves it from (100, 100) to (150, 120).
        /// </summary>
        static void Drag(MainForm form, Point grab, Point to)
        {
            TestUI.Call(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, grab.X, grab.Y, 0));
            TestUI.Call(form, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
        }

        [Fact]
        public void DragMovesInsideTheWorkingAreaAndEscCloses()
        {
            MainForm form = TestUI.ShowMainForm();
            form.Location = new Point(100, 100);
            Drag(form, new Point(10, 10), new Point(60, 30));
            Assert.Equal(new Point(150, 120), form.Location);
            Assert.Equal(form.Location, form.ClockOption.Location);

            Rectangle workingArea = Screen.GetWorkingArea(form);
            // A target past the right edge and far above the top is clamped, pinning the client
            // area to the working area's right and top edges.
            Drag(form, new Point(10, 10), new Point(10 + workingArea.Right, -500));
            Assert.Equal(new Point(workingArea.Right - form.ClientSize.Width, workingArea.Top), form.Location);

            form.ClockOption.CheckBounds = false;
            Drag(form, new Point(0, 0), new Point(0, -1000));
            Assert.True(form.Location.Y < workingArea.Top);

            // A key message for Escape, which must be reported as handled and must close, and so
            // dispose, the form.
            object[] args = { Message.Create(form.Handle, 0x0100, (IntPtr)Keys.Escape, IntPtr.Zero), Keys.Escape };
            Assert.True((bool)TestUI.Call(form, "ProcessCmdKey", args));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void LockPositionStopsDragging()
        {
            MainForm form = TestUI.ShowMainForm();
            ToolStripMenuItem item = TestUI.MenuItem(form, "menuItemUnmovable");
            // Locking shows the default cursor and makes a drag leave the window in place.
            // Unlocking restores the move cursor and CanMove.
            item.PerformClick();
            Assert.True(item.Checked);
            Assert.Equal(Cursors.Default, form.Cursor);
            Point before = form.Location;
            Drag(form, new Point(10, 10), new Point(60, 30));
            Assert.Equal(before, form.Location);

            item.PerformClick();
            Assert.False(item.Checked);
            Assert.Equal(Cursors.SizeAll, form.Cursor);
            Assert.True(form.ClockOption.CanMove);
            form.Close();
        }

        [Fact]
        public void AlwaysOnTopToggles()
        {
            MainForm form = TestUI.ShowMainForm();
            ToolStripMenuItem item = TestUI.MenuItem(form, "menuItemTopMost");
            item.PerformClick();
            Assert.True(form.TopMost);
            Assert.True(item.Checked);
            item.PerformClick();
            Assert.False(form.TopMost);
            Assert.False(item.Checked);
            form.Close();
        }

        [Fact]
        public void MinimizeHidesAndRestoreShowsWithMatchingText()
        {
            MainForm form = TestUI.ShowMainForm();
            ToolStripMenuItem item = TestUI.MenuItem(form, "menuItemMiniMize");
            Assert.Equal("Mi&nimize", item.Text);
            item.PerformClick();
            Assert.False(form.Visible);
            Assert.Equal("R&estore", item.Text);
            item.PerformClick();
            Assert.True(form.Visible);
            Assert.Equal("Mi&nimize", item.Text);
            form.Close();
        }

        [Fact]
        public void ClickThroughSetsTheTransparentStyleAndRunsTheHook()
        {
            MainForm form = TestUI.ShowMainForm();
            ToolStripMenuItem item = TestUI.MenuItem(form, "menuItemPenetrate");
            item.PerformClick();
            Assert.True(form.ClockOption.Penetrate);
            Assert.True(item.Checked);
            // Checks the bit the test name calls the transparent style in the extended style. The
            // hookStarted field must follow the same on and off state.
            Assert.Equal(0x20u, PInvokeService.GetWindowLong(form.Handle, -20) & 0x20u);
            Assert.True(TestUI.Field<bool>(form, "hookStarted"));

            item.PerformClick();
            Assert.False(form.ClockOption.Penetrate);
            Assert.False(item.Checked);
            Assert.Equal(0u, PInvokeService.GetWindowLong(form.Handle, -20) & 0x20u);
            Assert.False(TestUI.Field<bool>(form, "hookStarted"));
            form.Close();
        }

        [Fact]
        public void AccessoryItemStartsItsProgram()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string marker = Path.Combine(folder, "started");
            string script = Path.Combine(folder, "Notepad.exe");
            // A shell script named Notepad.exe, placed first on a colon-separated PATH, is the
            // program the menu item finds and starts. Running it creates the marker file the test
            // waits for.
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                MainForm form = TestUI.ShowMainForm();
                TestUI.MenuItem(form, "menuItemNotePad").PerformClick();
                Assert.True(TestUI.PumpUntil(() => File.Exists(marker)));
                form.Close();
            }
            finally
            {
                // Restored even when an assertion fails, so later tests see the usual PATH.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void TrayTooltipShowsTheLunarDateInChinese()
        {
            MainForm form = TestUI.ShowMainForm();
            NotifyIcon notifyIcon = TestUI.Field<NotifyIcon>(form, "notifyIcon");
            TestUI.Call(form, "NotifyIconOnMouseMove", notifyIcon, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            Assert.DoesNotContain("农历", notifyIcon.Text);
            Assert.Contains(RemindOperate.Days[DateTime.Now.DayOfWeek], notifyIcon.Text);

            // Changing Language alone is enough to add the Chinese lunar date to the end of the
            // tooltip.
            form.ClockOption.Language = "zh-CHS";
            TestUI.Call(form, "NotifyIconOnMouseMove", notifyIcon, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            Assert.EndsWith("农历" + ChineaseDateService.GetLunarCalendar(DateTime.Now.Date), notifyIcon.Text);
            form.Close();
        }

        [Fact]
        public void SecondStartIsToldTheClockIsRunning()
        {
            TestUI.English();
            // With no other instance running, this reports false. The array from AnswerMessageBox
            // is expected to hold the shown text in its first slot.
            Assert.False(SingleInstanceService.ProcessPreviousInstance());
            string[] shown = TestUI.AnswerMessageBox("OK");
            MessageService.ShowWinClockAlreadyRunningMessage();
            Assert.Equal("WinClock is already running.", shown[0]);
        }
    }
}
