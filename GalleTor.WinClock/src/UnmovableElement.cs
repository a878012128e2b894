/*
 * Menu element that toggles whether the clock can be moved.
 */
using GalleTor.Core;

namespace GalleTor.WinClock
{
	internal class UnmovableElement : Element
	{	
		public UnmovableElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			clockOpt.CanMove = !clockOpt.CanMove;
		}
		
		protected internal override void OnStatusChanged()
		{
			mainForm.Cursor = clockOpt.CanMove ? System.Windows.Forms.Cursors.SizeAll : System.Windows.Forms.Cursors.Default;
			// The item is checked when moving is disabled, and the cursor shows SizeAll only while
			// moving is allowed.
			command.IsChecked = !clockOpt.CanMove;
		}
		
	}
}
