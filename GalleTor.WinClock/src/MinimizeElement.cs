/*
 * Menu element that toggles the main form between hidden and shown, and labels its command to
 * match.
 */
using System.Text;

using GalleTor.Core;

namespace GalleTor.WinClock
{
	internal class MinimizeElement : Element
	{
		public MinimizeElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			if (mainForm.Visible) {
				mainForm.Hide();
			} else {
				mainForm.Show();
			}
		}
		
		/// <summary>
		/// The caption shows the action a click would take: Minimize while the form is visible,
		/// Restore while it is hidden.
		/// </summary>
		protected internal override void OnStatusChanged()
		{
			if (mainForm.Visible) {
				this.command.Text = ResourceService.GetString("GalleTor.WinClock.MinimizeElement.Minimize");
			} else {
				this.command.Text = ResourceService.GetString("GalleTor.WinClock.MinimizeElement.Restore");
			}
		}
	}
}
