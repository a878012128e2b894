/*
 * Executing this element opens the calendar dialog through MessageService; unlike the program
 * launchers, it starts no process.
 */
using System.Windows.Forms;

using GalleTor.Core;

namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of CalendarElement.
	/// </summary>
	internal class CalendarElement : Element
	{
		public CalendarElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			MessageService.ShowCalendarDialog();
		}
	}
}
