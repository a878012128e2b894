/*
 * Closes the owning Balloon five seconds after the panel loads unless the pointer rests on the
 * owner. One WinForms timer drives the close. The owner's MouseHover stops it, and MouseLeave
 * starts a fresh countdown. The constructor hooks the timer's Tick, OnOwnerChanged hooks the
 * owner's mouse events, and Dispose unhooks both before disposing the timer.
 */
using System;
using System.Windows.Forms;

namespace GalleTor.Core
{
    internal class AutoClosePanel : ClientPanel
    {
        private Timer autoCloseTimer = null;
        public AutoClosePanel()
        {
            autoCloseTimer = new Timer();
            // Interval is in milliseconds, so the owner closes 5 seconds after the last start; the
            // timer stays disabled until OnLoad starts it.
            autoCloseTimer.Interval = 5000;
            autoCloseTimer.Enabled = false;
            HookEvents(true);
        }

        protected override void OnLoad(EventArgs e)
        {
			// The countdown begins only once the panel is loaded, not when it is constructed.
			autoCloseTimer.Start();
			
            base.OnLoad(e);
        }

        protected override void OnOwnerChanged(EventArgs args)
        {
            if (owner != null)
            {
                // Removing before adding keeps each handler attached at most once when the same
                // owner is assigned again; removing a handler that was never added does nothing.
                owner.MouseHover -= new EventHandler(OwnerOnMouseHover);
                owner.MouseLeave -= new EventHandler(OwnerOnMouseLeave);
                owner.MouseHover += new EventHandler(OwnerOnMouseHover);
                owner.MouseLeave += new EventHandler(OwnerOnMouseLeave);
            }

            base.OnOwnerChanged(args);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HookEvents(false);
                try
                {
                    autoCloseTimer.Dispose();
                }
                finally
                {
                    // Nulling the field makes the null checks in the handlers skip the timer for
                    // any event that still arrives after disposal.
                    autoCloseTimer = null;
                }
            }
            base.Dispose(disposing);
        }

        private void HookEvents(bool hook)
        {
            if (hook)
            {
                autoCloseTimer.Tick += new EventHandler(AutoCloseTimerOnTick);
            }
            else
            {
                autoCloseTimer.Tick -= new EventHandler(AutoCloseTimerOnTick);
                if (owner != null)
                {
                    owner.MouseHover -= new EventHandler(OwnerOnMouseHover);
                    owner.MouseLeave -= new EventHandler(OwnerOnMouseLeave);
                }
            }
        }

        private void AutoCloseTimerOnTick(object sender, EventArgs e)
        {
            if (autoCloseTimer != null)
            {
                // Stopping first makes the close a one-shot, so the owner is not asked to close
                // again on a later tick.
                autoCloseTimer.Stop();
            }
            if (owner != null)
            {
                owner.Close();
            }
        }


        private void OwnerOnMouseHover(object sender, EventArgs e)
        {
            if (autoCloseTimer != null)
            {
                autoCloseTimer.Stop();
            }
        }

        private void OwnerOnMouseLeave(object sender, EventArgs e)
        {
            // The Enabled check leaves a countdown that is already running untouched; a stopped
            // timer starts over from the full 5 second interval rather than the remainder.
            if (autoCloseTimer != null && !autoCloseTimer.Enabled)
            {
                autoCloseTimer.Start();
            }
        }

    }
}
