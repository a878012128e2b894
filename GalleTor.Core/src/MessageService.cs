using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalleTor.Core
{
    /// <summary>
    /// Message boxes and balloons shown to the user. Texts come from the string resources.
    /// </summary>
    public static class MessageService
    {
        // The dialogs that an accepted shutdown prompt closed, and the timer that waits for their
        // message loops to end.
        private static List<Form> closedDialogs;
        private static Timer shutdownTimer;

        private static string Title
        {
            get { return ResourceService.GetString("Global.MessageBoxTitle"); }
        }

        public static void ShowWinClockAlreadyRunningMessage()
        {
            MessageBox.Show(ResourceService.GetString("GalleTor.Core.MessageService.AlreadyRunning"), Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowAboutDialog()
        {
            MessageBox.Show(ResourceService.GetString("GalleTor.Core.MessageService.About"), Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Slides in the month calendar with today's lunar date at the bottom right of the screen.
        /// </summary>
        public static void ShowCalendarDialog()
        {
            BalloonManager balloonManager = new BalloonManager(new CalendarPanel());
            balloonManager.ShowBalloon();
        }

        /// <summary>
        /// Slides in the reminder's title and text; the balloon closes itself after 5 seconds.
        /// </summary>
        public static void ShowRemindMessage(RemindData data)
        {
            AutoClosePanel panel = new AutoClosePanel();
            panel.Size = new Size(240, 100);
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.BackColor = Color.Transparent;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = data.remindTitle + Environment.NewLine + Environment.NewLine + data.remindText;
            panel.Controls.Add(label);

            BalloonManager balloonManager = new BalloonManager(panel);
            balloonManager.ShowBalloon();
        }

        /// <summary>
        /// Asks whether to shut down. Yes closes the open dialogs at once and, once their message
        /// loops have ended, the other windows, the clock among them, as Exit closes it: its
        /// settings are saved, the program ends, and Program then shuts Windows down.
        /// </summary>
        public static void ShowShutdownMessage()
        {
            if (MessageBox.Show(ResourceService.GetString("GalleTor.Core.MessageService.Shutdown"), Title,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                PInvokeService.ShouldExitWindows = true;
                closedDialogs = new List<Form>();
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        closedDialogs.Add(form);
                    }
                }
                foreach (Form dialog in closedDialogs)
                {
                    dialog.Close();
                }
                shutdownTimer = new Timer();
                shutdownTimer.Interval = 100;
                shutdownTimer.Tick += new EventHandler(ShutdownTimerOnTick);
                shutdownTimer.Start();
            }
        }

        private static void ShutdownTimerOnTick(object sender, EventArgs e)
        {
            // A window closed inside a dialog's message loop would leave Application.Run waiting,
            // so the rest close only once every dialog's loop has ended.
            foreach (Form dialog in closedDialogs)
            {
                if (dialog.Modal)
                {
                    return;
                }
            }
            shutdownTimer.Dispose();
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            forms.Reverse();
            foreach (Form form in forms)
            {
                form.Close();
            }
        }
    }
}
