/*
 * Menu element that opens the options dialog for the main form and either rolls back or keeps the
 * changes.
 */
using System.Drawing;
using System.Windows.Forms;

using GalleTor.Core;

namespace GalleTor.WinClock
{
	internal class OptionElement : Element
	{
		public OptionElement(Mediator mediator, ICommand command) 
			: base(mediator, command)
		{
		}
		
		
		protected override void OnExecute()
		{
			using (OptionForm optionForm = new OptionForm(mainForm)) {
				// The snapshot is taken before the dialog so that Cancel can restore the form's
				// properties and redraw the skin.
				Properties properties = mainForm.CreateMemento();
				
				if (optionForm.ShowDialog() == DialogResult.Cancel) {
					mainForm.SetMemento(properties);
					mainForm.RefreshSkin();
				} else {
					this.clockOpt.PreviewOpacity = this.clockOpt.Opacity;
					
					Point location = mainForm.Location;
					// CheckBounds may adjust the location by reference, and the result is then
					// written back to the form.
					mainForm.CheckBounds(ref location);
					mainForm.Location = location;
				}
				
				this.clockOpt.PreviewOpacity = this.clockOpt.Opacity;
				mainForm.RefreshWindow();
			}
			
		}
	}
}
