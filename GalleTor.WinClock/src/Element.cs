/*
 * Links a command to an action on the main form, and uses a shared mediator so elements can
 * refresh their display. Each element adds itself to the mediator and subscribes to its command
 * when built. When the command fires, the subclass's OnExecute changes form state, then the
 * mediator's Notify is called; OnStatusChanged is the hook an element overrides to refresh.
 * TopMostElement flips the form's TopMost flag and copies it into the command's checked state.
 */
using System;
namespace GalleTor.WinClock
{
	internal abstract class Element:IDisposable
	{
		protected ICommand command;
		protected Mediator mediator;
		protected abstract void OnExecute();
		
		public Element(Mediator mediator , ICommand command)
		{
			this.mediator = mediator;
			this.command = command;
			// Mediator and command must be non-null here, since both are used straight away.
			this.mediator.AddElement(this);
			RegisterEvents(true);
		}
		~Element()
		{
			Dispose(false);
		}
		
		#region property
		protected MainForm  mainForm
		{
			get
			{
				return mediator.MainForm;
			}
		}

		public object Source
		{
			get{
				return command.Source;
			}
		}
		
		/// <summary>
		/// 通知调停者,通知其他图元状态改变了,注意,也通知了自己
		/// </summary>
		protected void NotifyStatusChanged()
		{
			if(mediator != null){
				mediator.Notify();
			}
		}
		protected GalleTor.Core.ClockOption clockOpt{
			get{
				return mainForm.ClockOption;
			}
		}
		
		protected GalleTor.Core.RemindOperate remindOperate{
			get{
				return mainForm.RemindOperate;
			}
		}
		#endregion
		
		
		
		
		/// <summary>
		/// Only the explicit Dispose path unsubscribes and disposes the command; command is cleared
		/// even if disposing it throws.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				try{
					RegisterEvents(false);
					command.Dispose();
				}finally{
					command = null;
				}
			}
		}
		
		protected internal virtual void OnStatusChanged()
		{
		}
		
		#region Command
		private void RegisterEvents(bool register)
		{
			if(register)
			{
				command.Execute +=new  EventHandler(CommandOnExecuted);
				return;
			}
			//解除
			command.Execute -=new  EventHandler(CommandOnExecuted);
			
		}
		
		/// <summary>
		/// 根据命令来调用OnExecute(),该命令由命令按钮触发.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void CommandOnExecuted(object sender, EventArgs args)
		{
			// The action runs before the notification, so refreshed elements read the new state.
			OnExecute();
			NotifyStatusChanged();
		}
		#endregion
		#region IDisposable implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
	
	internal class TopMostElement:Element
	{
		
		public TopMostElement(Mediator mediator , ICommand command ):base(mediator , command)
		{
		}
		
		protected override void OnExecute()
		{
			mainForm.TopMost = !mainForm.TopMost;
		}
		
		protected internal override  void OnStatusChanged()
		{
			//根据mainForm的信息来更新它
			command.IsChecked = mainForm.TopMost;
		}
	}
	
}
