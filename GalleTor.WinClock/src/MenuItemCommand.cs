/*
 * Adapts a ToolStripMenuItem to ICommand: its properties pass straight through to the item, and
 * its Click event is relayed as the command's Execute event. Disposing detaches the Click handler.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace GalleTor.WinClock
{
	internal class MenuItemCommand : ICommand
	{
		/// <summary>
		/// Execute handlers live here under the EventExecute key instead of in a delegate field.
		/// </summary>
		protected EventHandlerList Events;
		ToolStripMenuItem source;

		static readonly object EventExecute = new object();

		public MenuItemCommand(ToolStripMenuItem source)
		{
			Events = new System.ComponentModel.EventHandlerList();
			this.source = source;
			this.source.Click += SourceOnClick;
		}

		/// <summary>
		/// The finalizer path passes false, so it never touches the menu item, which may already
		/// have been finalized.
		/// </summary>
		~MenuItemCommand() {
			Dispose(false);
		}

		private void SourceOnClick(object sender, EventArgs args)
		{
			this.OnExecute(EventArgs.Empty);
		}
		
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) {
				source.Click -= SourceOnClick;
			}
		}

		/// <summary>
		/// Looks up the combined handler list; nothing happens when no handler is attached.
		/// </summary>
		protected virtual void OnExecute(EventArgs args)
		{
			EventHandler eh = Events[EventExecute] as EventHandler;
			if (eh != null) {
				eh(this, args);
			}
		}
		
		public object Source {
			get {
				return this.source;
			}
		}

		public event EventHandler Execute {
			add {
				Events.AddHandler(EventExecute, value);
			}
			remove {
				Events.RemoveHandler(EventExecute, value);
			}
		}

		public bool IsVisible {
			get { return this.source.Visible; }
			set { this.source.Visible = value; }
		}

		public bool IsEnabled {
			get { return this.source.Enabled; }
			set { this.source.Enabled = value; }
		}

		public bool IsChecked {
			get { return this.source.Checked; }
			set { this.source.Checked = value; }
		}

		public string Text {
			get { return this.source.Text; }
			set { this.source.Text = value; }
		}

		public string Tooltip {
			get { return this.source.ToolTipText; }
			set { this.source.ToolTipText = value; }
		}

		#region IDisposable interface
		/// <summary>
		/// Suppresses finalization because the Click handler is already detached.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
