/*
 * Executing toggles the clock's Penetrate option and passes the form and stored opacity to the
 * matching PenetrateService call; a status change copies the option into the form's hook and the
 * command's check mark.
 */
using GalleTor.Core;

namespace GalleTor.WinClock
{
	/// <summary>
	/// Description of PenetrateElement.
	/// </summary>
	internal class PenetrateElement : Element
	{
		public PenetrateElement(Mediator mediator, ICommand command) : base(mediator, command)
		{
		}
		
		protected override void OnExecute()
		{
			// The flag is flipped first, so the branch below acts on the new state.
			clockOpt.Penetrate = !clockOpt.Penetrate;
			byte alpha = clockOpt.Opacity;
			if(clockOpt.Penetrate) {
				PenetrateService.MousePenetrate(mainForm, alpha);
			} else {
				PenetrateService.MouseNotPenetrate(mainForm, alpha);
			}
		}
		
		protected internal override void OnStatusChanged()
		{
			mainForm.ChangeHook(clockOpt.Penetrate);
			command.IsChecked = clockOpt.Penetrate;
		}
	}
}
