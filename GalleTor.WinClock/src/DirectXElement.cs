/*
 * Gives AdditionElement the executable name to start as a new process, with its default empty
 * argument string.
 */
namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of DirectXElement.
	/// </summary>
	internal class DirectXElement : AdditionElement
	{
		public DirectXElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override string ProgramName {
			get {
				return "Dxdiag.exe";
			}
		}
	}
}
