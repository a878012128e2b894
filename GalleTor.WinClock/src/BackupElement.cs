/*
 * Names the executable that AdditionElement starts as a new process when this element runs,
 * passing no arguments.
 */
namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of BackupElement.
	/// </summary>
	internal class BackupElement : AdditionElement
	{
		public BackupElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override string ProgramName {
			get {
				return "ntbackup.exe";
			}
		}
	}
}
