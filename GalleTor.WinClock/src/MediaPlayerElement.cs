/*
 * Overrides only ProgramName, so executing this element starts that executable through
 * AdditionElement with empty arguments.
 */
namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of MediaPlayerElement.
	/// </summary>
	internal class MediaPlayerElement : AdditionElement
	{
		public MediaPlayerElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override string ProgramName {
			get {
				return "mplayer2.exe";
			}
		}
	}
}
