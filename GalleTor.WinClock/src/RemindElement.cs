/*
 * Menu element that edits the reminder list in a dialog and runs a one-minute timer that checks
 * reminders while reminders are on.
 */
using System;
using System.Windows.Forms;
using GalleTor.Core;

namespace GalleTor.WinClock
{
	internal class RemindElement : Element
	{
		Timer timerRemind;

		public RemindElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
			this.timerRemind = new Timer();
			this.timerRemind.Interval = 60 * 1000;
			this.timerRemind.Tick += TimerRemindOnTick;
			// The timer starts only if reminders were already on at construction; OnStatusChanged
			// keeps it in sync afterwards.
			this.timerRemind.Enabled = this.clockOpt.HaveRemind;
		}

		protected override void OnExecute()
		{
			using (RemindListForm remindListForm = new RemindListForm(remindOperate)) {
				// On OK the edited list is saved under "WinClock.RemindOperate" and the reminder
				// flag is updated; otherwise this snapshot is restored.
				Properties properties = remindOperate.CreateMemento();
				if (remindListForm.ShowDialog() == DialogResult.OK) {
					PropertyService.Set<Properties>("WinClock.RemindOperate",
					                                remindOperate.CreateMemento());
					this.clockOpt.HaveRemind = remindListForm.HaveRemind;
				} else {
					remindOperate.SetMemento(properties);
				}
			}
		}

		protected internal override void OnStatusChanged()
		{
			if (this.clockOpt.HaveRemind) {
				if (!this.timerRemind.Enabled) {
					this.timerRemind.Start();
				}
			} else {
				if (this.timerRemind.Enabled) {
					this.timerRemind.Stop();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				try {
					this.timerRemind.Tick -= TimerRemindOnTick;
					this.timerRemind.Dispose();
				} finally {
					// Cleared even if unsubscribing or disposing throws.
					this.timerRemind = null;
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Runs once per minute while the timer is enabled.
		/// </summary>
		private void TimerRemindOnTick(object sender, EventArgs e)
		{
			this.remindOperate.CheckRemindList();
		}
	}
}
