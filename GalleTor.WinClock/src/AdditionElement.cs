using System.Diagnostics;

namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of AdditionElement.
	/// </summary>
	internal abstract class AdditionElement : Element
	{
		/// <summary>
		/// Gets the name of the program.
		/// </summary>
		/// <value>The name of the program.</value>
		protected abstract string ProgramName{get;}
		
		/// <summary>
		/// This is the base for elements that launch an external program named by ProgramName, with
		/// optional Arguments.
		/// </summary>
		public AdditionElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		/// <summary>
		/// Arguments which is needed to be passed to new process, such as a file.
		/// </summary>
		protected virtual string Arguments {
			get {
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Creating a new process and open the program.
		/// </summary>
		protected override void OnExecute()
		{
			// Disposing the Process object only releases its handle; the started program keeps
			// running.
			using(Process process = new Process()) {
				process.StartInfo.FileName = ProgramName;
				process.StartInfo.Arguments = Arguments;
				process.Start();
			}
		}
	}
}
