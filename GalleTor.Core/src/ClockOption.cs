/*
 * Holds the clock's settings as plain fields behind pass-through properties and turns them into a
 * Properties object and back. CreateMemento writes twelve of the thirteen fields under keys named
 * after their properties. SetMemento reads the same keys and passes each field's current value as
 * the default, so a key that is absent or null leaves that field unchanged. Values read back from
 * XML arrive as text and Properties.Get converts them, so a Location saved as 100, 100 becomes
 * Point(100, 100) again.
 */
using System.Drawing;
using System.IO;

namespace GalleTor.Core
{
    /// <summary>
    /// The clock's options: language, opacities, size, skin, what is drawn and how the window
    /// behaves. PreviewOpacity is the opacity drawn now and is not saved.
    /// </summary>
    public class ClockOption : IMementoCapable
    {
        /// <summary>
        /// Folder of the program's assemblies.
        /// </summary>
        public static readonly string AppPath = Path.GetDirectoryName(typeof(ClockOption).Assembly.Location);

        /// <summary>
        /// These are the values used until SetMemento replaces them. They are also what any key
        /// missing from a restore falls back to: English, 255 (the byte maximum) for both
        /// opacities, normal size, the Default.png skin, date and AM/PM shown, the window movable
        /// with bounds checked, no click-through and no reminder.
        /// </summary>
        private string language = "en-US";
        private byte opacity = 255;
        private byte mouseEnterOpacity = 255;
        /// <summary>
        /// SetMemento never touches this field, so after a restore it keeps whatever value it had
        /// before.
        /// </summary>
        private byte previewOpacity = 255;
        private double sizeFactor = 1.0;
        private string filename = "Default.png";
        private bool showDate = true;
        private bool showAmPm = true;
        private bool penetrate = false;
        private bool canMove = true;
        private bool checkBounds = true;
        private bool haveRemind = false;
        /// <summary>
        /// The window tests expect this to equal form.Location after each drag.
        /// </summary>
        private Point location = new Point(100, 100);

        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        public byte Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        public byte MouseEnterOpacity
        {
            get { return mouseEnterOpacity; }
            set { mouseEnterOpacity = value; }
        }

        public byte PreviewOpacity
        {
            get { return previewOpacity; }
            set { previewOpacity = value; }
        }

        /// <summary>
        /// From 0.5 to 3.0; the options dialog shows it as 50 to 300 percent.
        /// </summary>
        public double SizeFactor
        {
            get { return sizeFactor; }
            set { sizeFactor = value; }
        }

        /// <summary>
        /// Skin file name in the Images folder.
        /// </summary>
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public bool ShowDate
        {
            get { return showDate; }
            set { showDate = value; }
        }

        public bool ShowAmPm
        {
            get { return showAmPm; }
            set { showAmPm = value; }
        }

        public bool Penetrate
        {
            get { return penetrate; }
            set { penetrate = value; }
        }

        public bool CanMove
        {
            get { return canMove; }
            set { canMove = value; }
        }

        public bool CheckBounds
        {
            get { return checkBounds; }
            set { checkBounds = value; }
        }

        public bool HaveRemind
        {
            get { return haveRemind; }
            set { haveRemind = value; }
        }

        public Point Location
        {
            get { return location; }
            set { location = value; }
        }

        #region I Memento Capable interface
        /// <summary>
        /// Builds a new Properties on every call. A null Language or Filename is stored here, but
        /// WriteXml later skips it.
        /// </summary>
        public Properties CreateMemento()
        {
            Properties properties = new Properties();
            properties.Set("Language", language);
            properties.Set("Opacity", opacity);
            properties.Set("MouseEnterOpacity", mouseEnterOpacity);
            properties.Set("SizeFactor", sizeFactor);
            properties.Set("Filename", filename);
            properties.Set("ShowDate", showDate);
            properties.Set("ShowAmPm", showAmPm);
            properties.Set("Penetrate", penetrate);
            properties.Set("CanMove", canMove);
            properties.Set("CheckBounds", checkBounds);
            properties.Set("HaveRemind", haveRemind);
            properties.Set("Location", location);
            return properties;
        }

        /// <summary>
        /// A text value that the type's converter cannot parse, such as 300 for a byte opacity,
        /// throws from the converter instead of falling back to the default.
        /// </summary>
        public void SetMemento(Properties properties)
        {
            language = properties.Get("Language", language);
            opacity = properties.Get("Opacity", opacity);
            mouseEnterOpacity = properties.Get("MouseEnterOpacity", mouseEnterOpacity);
            // The value is parsed with the invariant culture, so 1.5 reads the same under any UI
            // language.
            sizeFactor = properties.Get("SizeFactor", sizeFactor);
            filename = properties.Get("Filename", filename);
            showDate = properties.Get("ShowDate", showDate);
            showAmPm = properties.Get("ShowAmPm", showAmPm);
            penetrate = properties.Get("Penetrate", penetrate);
            canMove = properties.Get("CanMove", canMove);
            checkBounds = properties.Get("CheckBounds", checkBounds);
            haveRemind = properties.Get("HaveRemind", haveRemind);
            location = properties.Get("Location", location);
        }
        #endregion
    }
}
