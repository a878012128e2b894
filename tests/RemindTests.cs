/*
 * Drives the reminder list and the reminder dialog end to end, and checks which reminders fire in
 * the current minute. The first test adds two reminders through the dialogs, meeting two refused
 * inputs on the way, and reads the result from the clock and the stored settings. It then reopens
 * both for editing and deletes one. Each dialog's handler is queued on a timer before the click
 * that opens it, because the dialogs are modal and the click returns only after they close. The
 * second test builds reminders in each time format and compares the balloons that appear.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalleTor.Core;
using GalleTor.WinClock;
using Xunit;

namespace GalleTor.Tests
{
    public class RemindTests
    {
        /// <summary>
        /// Queues fill for the next reminder dialog and presses its OK afterwards; the caller then
        /// clicks Add... or Edit... to open the dialog.
        /// </summary>
        static void WhenReminderOpen(Action<RemindOptionForm> fill)
        {
            TestUI.WhenOpen<RemindOptionForm>(dialog =>
            {
                fill(dialog);
                TestUI.Click(dialog, "OK");
            });
        }

        [Fact]
        public void AddEditAndDeleteRemindersThroughTheDialogs()
        {
            MainForm form = TestUI.ShowMainForm();
            string[] refused = null;
            string[] noDay = null;
            TestUI.WhenOpen<RemindListForm>(list =>
            {
                WhenReminderOpen(dialog =>
                {
                    TestUI.Field<TextBox>(dialog, "tbTitle").Text = "Standup";
                    // Index 4 of the mode list is saved as "Every Week", as asserted further down.
                    TestUI.Field<ComboBox>(dialog, "cbMode").SelectedIndex = 4;
                    // Item 1 of the weekday list is Monday, since the list starts with Sunday.
                    TestUI.Field<CheckedListBox>(dialog, "chkListWeek").SetItemChecked(1, true);
                    TestUI.Field<DateTimePicker>(dialog, "dtpTime").Value = DateTime.Today.AddHours(9.5);
                    TestUI.Field<CheckBox>(dialog, "chkBoxShowMsg").Checked = false;
                    // With no message shown the reminder has no action, so OK is refused with a
                    // message box and the dialog stays open.
                    refused = TestUI.AnswerMessageBox("OK");
                    TestUI.Click(dialog, "OK");
                    Assert.True(dialog.Visible);
                    TestUI.Field<CheckBox>(dialog, "chkBoxShowMsg").Checked = true;
                    // No day ticked while the Action tab hides the weekday list.
                    TestUI.Field<CheckedListBox>(dialog, "chkListWeek").SetItemChecked(1, false);
                    // The missing day must be reported even while the second tab hides the weekday
                    // list.
                    TestUI.Field<TabControl>(dialog, "tcRemind").SelectedIndex = 1;
                    noDay = TestUI.AnswerMessageBox("OK");
                    TestUI.Click(dialog, "OK");
                    Assert.True(dialog.Visible);
                    // The day is ticked again so that the OK pressed by WhenReminderOpen is
                    // accepted and the dialog closes.
                    TestUI.Field<CheckedListBox>(dialog, "chkListWeek").SetItemChecked(1, true);
                });
                TestUI.Click(list, "Add...");
                WhenReminderOpen(dialog =>
                {
                    TestUI.Field<TextBox>(dialog, "tbTitle").Text = "Rent";
                    // Index 2 is "Every Month"; the picked day 15 and time 8:00 are stored as "15
                    // 08:00".
                    TestUI.Field<ComboBox>(dialog, "cbMode").SelectedIndex = 2;
                    TestUI.Field<DateTimePicker>(dialog, "dtpDate").Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15);
                    TestUI.Field<DateTimePicker>(dialog, "dtpTime").Value = DateTime.Today.AddHours(8);
                });
                TestUI.Click(list, "Add...");
                TestUI.Click(list, "OK");
            });
            // The list dialog and both nested reminder dialogs all run inside this one click; the
            // assertions below read what they left behind.
            TestUI.MenuItem(form, "menuItemRemind").PerformClick();

            Assert.StartsWith("Choose at least one action", refused[0]);
            Assert.Equal(ResourceService.GetString("GalleTor.WinClock.RemindOptionForm.WhichDay"), noDay[0]);
            RemindData[] saved = form.RemindOperate.RemindDataList.ToArray();
            Assert.Equal(new[] { "09:30 Monday", "15 08:00" }, saved.Select(d => d.remindTime));
            Assert.Equal(new[] { "Every Week", "Every Month" }, saved.Select(d => d.remindMode));
            Assert.True(form.ClockOption.HaveRemind);
            // The list's OK also writes the reminders into the settings store, as two entries in
            // the RemindDataList array list.
            Assert.Equal(2, PropertyService.Get("WinClock.RemindOperate", new Properties())
                .Get("RemindDataList", new System.Collections.ArrayList()).Count);

            TestUI.WhenOpen<RemindListForm>(list =>
            {
                ListView view = TestUI.Field<ListView>(list, "listViewRemind");
                foreach (int index in new[] { 0, 1 })
                {
                    // The selection decides which record Edit... opens: index 0 is Standup and
                    // index 1 is the monthly reminder.
                    view.Items[index].Selected = true;
                    WhenReminderOpen(dialog =>
                    {
                        DateTimePicker time = TestUI.Field<DateTimePicker>(dialog, "dtpTime");
                        if (index == 0)
                        {
                            Assert.Equal("Standup", TestUI.Field<TextBox>(dialog, "tbTitle").Text);
                            Assert.Equal("Monday", TestUI.Field<CheckedListBox>(dialog, "chkListWeek").CheckedItems.Cast<string>().Single());
                            Assert.Equal("09:30", time.Value.ToString("HH:mm"));
                        }
                        else
                        {
                            Assert.Equal("Every Month", TestUI.Field<ComboBox>(dialog, "cbMode").SelectedItem);
                            Assert.Equal(15, TestUI.Field<DateTimePicker>(dialog, "dtpDate").Value.Day);
                            Assert.Equal("08:00", time.Value.ToString("HH:mm"));
                            // Only the monthly reminder's time changes, from 8:00 to 7:00.
                            time.Value = DateTime.Today.AddHours(7);
                        }
                    });
                    TestUI.Click(list, "Edit...");
                }
                view.Items[0].Selected = true;
                // Deleting Standup leaves the monthly record, so its edited "15 07:00" is all that
                // remains.
                TestUI.Click(list, "Delete");
                Assert.Equal(1, view.Items.Count);
                TestUI.Click(list, "OK");
            });
            TestUI.MenuItem(form, "menuItemRemind").PerformClick();
            Assert.Equal("15 07:00", form.RemindOperate.RemindDataList.Single().remindTime);
            form.Close();
        }

        [Fact]
        public void CheckFiresExactlyTheRemindersDueNow()
        {
            TestUI.English();
            // After second 55 the minute could roll over between building the times and checking
            // them, so the test first waits 6 seconds into the next minute.
            if (DateTime.Now.Second > 55)
            {
                TestUI.Pump(6000);
            }
            DateTime now = DateTime.Now;
            RemindOperate remindOperate = new RemindOperate();
            // The first five strings match now in each format: full date, daily, day of month,
            // month-day and weekday. The last three, tomorrow's date, the next minute and
            // tomorrow's weekday, must not fire.
            string[] times =
            {
                now.ToString("yyyy-MM-dd HH:mm"), now.ToString("HH:mm"), now.ToString("dd HH:mm"),
                now.ToString("MM-dd HH:mm"), now.ToString("HH:mm ") + RemindOperate.Days[now.DayOfWeek],
                now.AddDays(1).ToString("yyyy-MM-dd HH:mm"), now.AddMinutes(1).ToString("HH:mm"),
                now.ToString("HH:mm ") + RemindOperate.Days[now.AddDays(1).DayOfWeek]
            };
            foreach (string time in times)
            {
                remindOperate.RemindDataList.Add(new RemindData { remindTitle = time, remindTime = time, showMessage = true });
            }
            remindOperate.CheckRemindList();

            Form[] balloons = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "Balloon").ToArray();
            // Balloon labels carry leading spaces, so the text is trimmed, and both sides are
            // sorted so the order in which balloons opened doesn't matter.
            Assert.Equal(times.Take(5).OrderBy(t => t), balloons.Select(b => TestUI.AllControls(b).OfType<Label>().Single().Text.Trim()).OrderBy(t => t));
            // The balloons must close on their own within 9 seconds.
            Assert.True(TestUI.PumpUntil(() => balloons.All(b => b.IsDisposed || !b.Visible), 9000));
        }
    }
}
