/*
 * Holds ClientPanel, the base for controls embedded in a Balloon, and the calendar panel built on
 * it. ClientPanel paints a vertical blue gradient and keeps an Owner reference. It raises
 * OwnerChanged through the component's event list whenever a different Balloon is assigned, and
 * subclasses use the protected owner field to close that balloon. CalendarPanel shows today's
 * lunar date on load and shows it for any picked date in a balloon tooltip. Its Exit button closes
 * the owner.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalleTor.Core
{
    internal class ClientPanel : UserControl
    {
        protected Balloon owner = null;
        /// <summary>
        /// Key under which OwnerChanged handlers are stored in the inherited Events list; being
        /// static and read-only, it is the same key for every instance.
        /// </summary>
        private static readonly object EventOwnerChanged = new object();

        public ClientPanel()
        {
        }

        internal static readonly Color startColor = Color.FromArgb(217, 230, 253);

        internal static readonly Color endColor = Color.FromArgb(160, 192, 240);

        public event EventHandler OwnerChanged
        {
            add { Events.AddHandler(EventOwnerChanged, value); }
            remove { Events.RemoveHandler(EventOwnerChanged, value); }
        }

        public Balloon Owner
        {
            get { return owner; }
            set
            {
                // Assigning the same Balloon again, or null when the owner is already null, raises
                // nothing.
                if(!Object.ReferenceEquals(owner,value))
                {
                    owner = value;
                    OnOwnerChanged(EventArgs.Empty);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clientRect = this.ClientRectangle;
            // Skips the fill when the client area has no size, since the gradient brush needs a
            // non-empty rectangle.
            if (!clientRect.IsEmpty)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(clientRect, startColor, endColor, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, this.ClientRectangle);
                }
            }
            base.OnPaint(e);
        }

        protected virtual void OnOwnerChanged(EventArgs args)
        {
            // The lookup gives null when no handler is attached, and then nothing is raised.
            EventHandler retrievedHandler = (EventHandler)Events[EventOwnerChanged];
            if (null != retrievedHandler)
            {
                retrievedHandler(this, args);
            }
        }

    }

    internal partial class CalendarPanel
    {
        public CalendarPanel()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            lblshowLunar.Text = ChineaseDateService.GetLunarCalendar(DateTime.Now.Date);
            base.OnLoad(e);
        }

        private void MonthCalendarOnDateSelected(object sender, DateRangeEventArgs e)
        {
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.UseFading = true;
            toolTip.IsBalloon = true;
            toolTip.ToolTipTitle = ResourceService.GetString("GalleTor.Core.CalendarPanel.ToolTipTitle");
            // e.Start is the first day of the selected range, so for a multi-day selection only
            // that day's lunar date is shown.
            toolTip.SetToolTip(monthCalendar, "    " + ChineaseDateService.GetLunarCalendar(e.Start.Date));
        }

        private void BtnExitOnClick(object sender, EventArgs e)
        {
            // A panel not yet placed in a Balloon has no owner, and the button then does nothing.
            if (owner != null)
            {
                owner.Close();
            }
        }
    }
}
