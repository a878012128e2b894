/*
 * Executing this element starts the named executable through AdditionElement, which supplies an
 * empty argument string by default.
 */
namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of SystemDoctorElement.
	/// </summary>
	internal class SystemDoctorElement : AdditionElement
	{
		public SystemDoctorElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override string ProgramName {
			get {
				return "drwtsn32.exe";
			}
		}
	}
}
