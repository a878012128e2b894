/*
 * Context-menu element that opens the system shutdown dialog through PInvokeService when executed.
 */
#region Using directives

using System.Windows.Forms;
using GalleTor.Core;

#endregion

namespace GalleTor.WinClock
{
	class ShutdownElement : Element
	{
		public ShutdownElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			PInvokeService.ShowShutdownDialog();
		}
	}
}
