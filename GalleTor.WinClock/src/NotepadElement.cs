/*
 * Names the executable that AdditionElement starts in a new process whenever this element is
 * executed.
 */
namespace GalleTor.WinClock
{
	/// <summary>
	/// 打开记事本
	/// </summary>
	internal class NotepadElement : AdditionElement
	{
		public NotepadElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override string ProgramName {
			get {
				return "Notepad.exe";
			}
		}
	}
}
