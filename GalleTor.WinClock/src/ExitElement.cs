/*
 * Executing this element closes mainForm, the main window that this class reaches through its
 * Element base.
 */
using GalleTor.Core;

namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of ExitElement.
	/// </summary>
	internal class ExitElement : Element
	{
		public ExitElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			mainForm.Close();
		}
	}
}
