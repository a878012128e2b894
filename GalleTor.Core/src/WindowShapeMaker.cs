/*
 * Renders the clock face into a per-pixel-alpha layered window. RefreshWindow scales the given
 * background by the clock's SizeFactor and resizes the form to it. It then draws the date, AM/PM
 * mark and hands on the copy and passes the result to UpdateLayeredWindow at the form's current
 * position. A SizeChanged handler keeps the hands centred in the client area, and Dispose detaches
 * that handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GalleTor.Core
{
    public class WindowShapeMaker : IDisposable
    {
        private System.Windows.Forms.Form mainForm;
        private ClockOption clockOpt;
        private ClockHand clockHand;

        public WindowShapeMaker(System.Windows.Forms.Form mainForm, ClockOption clockOpt)
        {
            this.mainForm = mainForm;
            this.clockOpt = clockOpt;
            clockHand = new ClockHand(mainForm.ClientSize);
            
             this.mainForm.SizeChanged +=new EventHandler(MainFormOnSizeChanged);
        }

        ~WindowShapeMaker()
        {
            Dispose(false);
        }

        public void RefreshWindow(Bitmap bitmap)
        {
            IntPtr screenDC = PInvokeService.GetDC(System.IntPtr.Zero);
            IntPtr memoryDC = PInvokeService.CreateCompatibleDC(screenDC);

            IntPtr hBitmap = IntPtr.Zero, hBitmapOld = IntPtr.Zero;

            try
            {
                // With SizeFactor 1.5, a 128 by 128 background becomes 192 by 192; the products
                // are truncated to whole pixels.
                int w = (int)(bitmap.Width * clockOpt.SizeFactor);
                int h = (int)(bitmap.Height * clockOpt.SizeFactor);
                // The parameter now refers to a new scaled copy, so drawing and the final Dispose
                // act on that copy and leave the caller's bitmap unchanged.
                bitmap = new Bitmap(bitmap, new Size(w, h));
                // Resizing must come before Draw: Draw lays text out from ClientSize, and a size
                // change fires MainFormOnSizeChanged, which recentres the hands.
                mainForm.ClientSize = bitmap.Size;

                // Graphics object for reading and writing images
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Draw(graphics);
                }

                // The background colour passed is fully transparent black.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                hBitmapOld = PInvokeService.SelectObject(memoryDC, hBitmap);
                PInvokeService.SIZE size = new PInvokeService.SIZE(bitmap.Width, bitmap.Height);
                PInvokeService.POINT ptSrc = new PInvokeService.POINT(0, 0);
                PInvokeService.POINT ptDst = new PInvokeService.POINT(mainForm.Location.X, mainForm.Location.Y);
                PInvokeService._BLENDFUNCTION blend = new PInvokeService._BLENDFUNCTION();

                blend.BlendOp = PInvokeService.AC_SRC_OVER;
                blend.BlendFlags = 0;
                // SourceConstantAlpha fades the whole window on top of each pixel's own alpha,
                // which AC_SRC_ALPHA tells the call to honour.
                blend.SourceConstantAlpha = clockOpt.PreviewOpacity;
                blend.AlphaFormat = PInvokeService.AC_SRC_ALPHA;
                // ptDst is the form's current location, so the window is redrawn in place without
                // moving.
                PInvokeService.UpdateLayeredWindow(mainForm.Handle, screenDC, ref ptDst, ref size, memoryDC, ref ptSrc, 0, ref blend, PInvokeService.ULW_ALPHA);
            }
            finally
            {
                PInvokeService.ReleaseDC(System.IntPtr.Zero, screenDC);

                if (hBitmap != IntPtr.Zero)
                {
                    // The old bitmap is selected back before the new one is deleted, because GDI
                    // does not delete a bitmap still selected into a DC.
                    PInvokeService.SelectObject(memoryDC, hBitmapOld);
                    PInvokeService.DeleteObject(hBitmap);
                }
                PInvokeService.DeleteDC(memoryDC);
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// The finalizer passes false, so only an explicit Dispose detaches the SizeChanged
        /// handler.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                mainForm.SizeChanged -= new EventHandler(MainFormOnSizeChanged);

            }
        }

         private void Draw(Graphics g)
        {
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            int width = mainForm.ClientSize.Width;
            // The client height is split into seven bands. With a height of 140 each band is 20
            // pixels: the date fills the band from 40 to 60 and the AM/PM mark the band from 80 to
            // 100, both centred across the full width.
            int height = mainForm.ClientSize.Height / 7;

            // Draw the date
            if (clockOpt.ShowDate)
            {
                Rectangle dateMaxPoint = new Rectangle(0, height * 2, width, height);
                g.DrawString(DateTime.Now.ToString("yyyy-MM-dd"), mainForm.Font, Brushes.Black, dateMaxPoint, stringFormat);
            }

            //Draw the AMPM
            if (clockOpt.ShowAmPm)
            {
                string ampmStr = string.Empty;
                // Hours 12 through 23 count as PM, and 0 through 11 as AM.
                if (DateTime.Now.Hour >= 12)
                {
                    ampmStr = "PM";
                }
                else
                {
                    ampmStr = "AM";
                }
                Rectangle ampmMaxPoint = new Rectangle(0, height * 4, width, height);
                g.DrawString(ampmStr, mainForm.Font, Brushes.Black, ampmMaxPoint, stringFormat);
            }
            stringFormat.Dispose();

            // Lengths are reset from SizeFactor on every draw, replacing those the ClockHand
            // constructor derived from the starting client width; a factor of 2 gives 96, 80 and
            // 60.
            clockHand[0] = (int)(ClockHand.SECONDLENTH * clockOpt.SizeFactor);
            clockHand[1] = (int)(ClockHand.MIMUTELENTH * clockOpt.SizeFactor);
            clockHand[2] = (int)(ClockHand.HOURLENTH * clockOpt.SizeFactor);
            
            clockHand.DrawClockHand(g);
        }

        void MainFormOnSizeChanged(object sender, EventArgs args) {
            // The centre follows the client size, so the hands stay in the middle after a resize.
            clockHand.CentrePointF = new PointF(mainForm.ClientSize.Width / 2f, mainForm.ClientSize.Height / 2f);
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
