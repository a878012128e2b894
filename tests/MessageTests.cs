/*
 * Exercises the clock's message windows: the calendar balloon with its lunar-date label and
 * tooltip, the About message box, the shutdown reminder under Program.Main, and lunar date
 * conversion for fixed days. Balloons are found among the open forms by their type name. The
 * shutdown theory runs the whole program, so it can see whether the program ended and whether
 * settings were written on the way out.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

namespace GalleTor.Tests
{
    public class MessageTests
    {
        static Form OpenBalloon()
        {
            // Matching on visibility as well skips balloons that are hidden but not yet disposed.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "Balloon" && f.Visible);
        }

        [Fact]
        public void CalendarBalloonShowsTheLunarDateAndExitClosesIt()
        {
            MainForm form = TestUI.ShowMainForm();
            TestUI.MenuItem(form, "menuItemCalendar").PerformClick();
            Assert.True(TestUI.PumpUntil(() => OpenBalloon() != null));
            Form balloon = OpenBalloon();
            Assert.Equal(ChineaseDateService.GetLunarCalendar(DateTime.Today), TestUI.AllControls(balloon).OfType<Label>().Single().Text);
            // The balloon moves into place after it opens, so the test waits until its bottom edge
            // sits on the working area's bottom.
            Assert.True(TestUI.PumpUntil(() => balloon.Bottom == Screen.FromControl(balloon).WorkingArea.Bottom));

            Control panel = balloon.Controls[0];
            MonthCalendar calendar = TestUI.AllControls(balloon).OfType<MonthCalendar>().Single();
            DateTime picked = new DateTime(2026, 2, 17);
            // The date-selected handler is private, so it is invoked by reflection with a one-day
            // range.
            TestUI.Call(panel, "MonthCalendarOnDateSelected", calendar, new DateRangeEventArgs(picked, picked));
            // The tooltip text carries four leading spaces before the lunar date.
            Assert.Equal("    丙午年正月初一", TestUI.Field<ToolTip>(panel, "toolTip").GetToolTip(calendar));

            TestUI.Click(balloon, "Exit");
            Assert.True(TestUI.PumpUntil(() => balloon.IsDisposed || !balloon.Visible));
            form.Close();
        }

        [Fact]
        public void AboutShowsTheAboutBox()
        {
            MainForm form = TestUI.ShowMainForm();
            // The answer is queued before the click because PerformClick blocks inside the modal
            // box until it closes, and shown[0] is filled by then.
            string[] shown = TestUI.AnswerMessageBox("OK");
            TestUI.MenuItem(form, "menuItemAbout").PerformClick();
            Assert.StartsWith("WinClock", shown[0]);
            form.Close();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ShutdownReminderEndsTheProgramOnlyWhenAccepted(bool accept)
        {
            TestUI.FreshSettings();
            // ShouldExitWindows is read afterwards to tell whether the shutdown path ran, and it
            // is reset at the end so later tests start from false.
            PInvokeService.ShouldExitWindows = false;
            // Each case uses its own opacity, so the reload at the end shows that this run's
            // settings were saved, even when the program ended through the shutdown path.
            byte opacity = (byte)(accept ? 77 : 78);
            bool stillRunning = false;
            TestUI.RunProgram(form =>
            {
                form.ClockOption.Opacity = opacity;
                form.RemindOperate.RemindDataList.Add(new RemindData { remindTitle = "Off", remindTime = "", closeComputer = true });
                TestUI.AnswerMessageBox(accept ? "Yes" : "No");
                if (accept)
                {
                    // Answered from the reminder list's Test button, inside that modal dialog.
                    TestUI.WhenOpen<RemindListForm>(list =>
                    {
                        TestUI.Field<ListView>(list, "listViewRemind").Items[0].Selected = true;
                        TestUI.Click(list, "Test");
                    });
                    // The menu click opens the list modally; the queued handler then selects the
                    // reminder and presses Test inside that dialog.
                    TestUI.MenuItem(form, "menuItemRemind").PerformClick();
                }
                else
                {
                    // In the refusing case the reminder list is checked directly with No queued as
                    // the answer, and the clock must still exist after a short pump.
                    form.RemindOperate.CheckRemindList();
                    TestUI.Pump(300);
                    stillRunning = !form.IsDisposed;
                    form.Close();
                }
            });

            Assert.Equal(accept, PInvokeService.ShouldExitWindows);
            Assert.Equal(!accept, stillRunning);
            // The file written by the run is loaded back from disk to read the saved opacity.
            PropertyService.Load();
            Assert.Equal(opacity, PropertyService.Get("WinClock.ClockOption", new Properties()).Get("Opacity", (byte)0));
            PInvokeService.ShouldExitWindows = false;
        }

        [Theory]
        [InlineData(2026, 2, 17, "丙午年正月初一")]
        [InlineData(2023, 3, 22, "癸卯年闰二月初一")]
        [InlineData(2023, 4, 20, "癸卯年三月初一")]
        [InlineData(2024, 2, 9, "癸卯年腊月三十")]
        [InlineData(2026, 2, 26, "丙午年正月初十")]
        [InlineData(2026, 3, 8, "丙午年正月二十")]
        public void LunarDates(int year, int month, int day, string lunar)
        {
            Assert.Equal(lunar, ChineaseDateService.GetLunarCalendar(new DateTime(year, month, day)));
        }
    }
}
