/*
 * Menu element whose execute action only shows the about dialog through MessageService, keeping no
 * state of its own.
 */
using GalleTor.Core;
using GalleTor.HookEx;

namespace GalleTor.WinClock
{
	internal class AboutElement :Element
	{
		public AboutElement(Mediator mediator, ICommand command) 
			: base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			MessageService.ShowAboutDialog();
		}
		
	}
}
