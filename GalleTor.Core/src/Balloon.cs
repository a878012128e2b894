using System.Drawing;
using System.Windows.Forms;

namespace GalleTor.Core
{
    /// <summary>
    /// Borderless top-most window that holds one ClientPanel; BalloonManager moves, shows and closes
    /// it.
    /// </summary>
    internal class Balloon : Form
    {
        private ClientPanel embeddedControl;

        public Balloon()
        {
            FormBorderStyle = FormBorderStyle.None;
            TopMost = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Puts the panel in the balloon, makes the balloon its owner and sizes the balloon to it.
        /// </summary>
        public ClientPanel EmbeddedControl
        {
            get { return embeddedControl; }
            set
            {
                embeddedControl = value;
                embeddedControl.Location = Point.Empty;
                Controls.Add(embeddedControl);
                embeddedControl.Owner = this;
                ClientSize = embeddedControl.Size;
            }
        }
    }
}
