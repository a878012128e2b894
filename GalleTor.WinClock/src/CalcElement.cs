/*
 * Supplies the executable name that AdditionElement launches as a new process when this element is
 * executed.
 */
namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of CalcElement.
	/// </summary>
	internal class CalcElement : AdditionElement
	{
		public CalcElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override string ProgramName {
			get {
				return "Calc.exe";
			}
		}
	}
}
