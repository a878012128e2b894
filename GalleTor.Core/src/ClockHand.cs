/*
 * Draws the second, minute and hour hands of an analog clock from the current time onto a
 * Graphics, around a centre point. The constructor scales three hand lengths from the 128-pixel
 * reference width and centres them in the given client size. Before each DrawClockHand call,
 * callers may replace the lengths through the indexer (0 second, 1 minute, 2 hour) and move the
 * centre through CentrePointF.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GalleTor.Core
{
    public class ClockHand
    {
        public static readonly float SECONDLENTH = 48F;
        public static readonly float MIMUTELENTH = 40F;
        public static readonly float HOURLENTH = 30F;
        /// <summary>
        /// Reference client width in pixels against which the three length constants are given.
        /// </summary>
        public static readonly int Size = 128;

        private float[] handLength;
        private PointF centrePointF;

        public ClockHand(Size clientSize)
        {
            // According to the window size modified handLength arry 
            double k = (double)clientSize.Width / Size;

            // For a 256-pixel-wide client, k is 2 and the lengths become 96, 80 and 60; each is
            // truncated to a whole number before being stored as float.
            handLength = new float[] {  (int)(SECONDLENTH * k), 
                                        (int)(MIMUTELENTH * k), 
                                        (int)(HOURLENTH * k) 
                                     };

            // Height only feeds the centre; the scale comes from width alone.
            centrePointF = new PointF((float)clientSize.Width / 2,
                                                    (float)clientSize.Height / 2);
        }

        public void DrawClockHand(Graphics graphics)
        {
            float angle;

            using (Pen pen = new Pen(Color.Red, 0.1F))
            {
                // Draw cloch hand
                pen.EndCap = LineCap.Round;

                SmoothingMode originalSmoothingMode = graphics.SmoothingMode;
                // Hands are drawn anti-aliased, and the caller's smoothing mode is put back at the
                // end.
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                //Second hand

                PointF handEndPointF;
                // Six degrees (π/30 radians) per second, clockwise from twelve. At 15 seconds the
                // angle is π/2, sin is 1 and cos is 0, so the end lies handLength[0] to the right
                // of the centre; y subtracts the cosine because screen y grows downward.
                angle = (float)(DateTime.Now.Second * Math.PI / 30);
                handEndPointF = new PointF(CentrePointF.X + (float)(handLength[0] * Math.Sin(angle)),
                                              CentrePointF.Y - (float)(handLength[0] * Math.Cos(angle)));

                graphics.DrawLine(pen, CentrePointF, handEndPointF);


                // Miniute hand
                angle = (float)(DateTime.Now.Minute * Math.PI / 30);
                // Seconds are ignored here, so the minute hand moves in whole-minute steps.
                handEndPointF = new PointF(CentrePointF.X + (float)(handLength[1] * Math.Sin(angle)),
                                              CentrePointF.Y - (float)(handLength[1] * Math.Cos(angle)));
                // The same pen is reused: red and thinnest for seconds, then blue at width 1.2 for
                // minutes and 2 for hours.
                pen.Color = Color.Blue;
                pen.Width = 1.2F;
                graphics.DrawLine(pen, CentrePointF, handEndPointF);

                //Hour hand
                angle = (float)((DateTime.Now.Hour + (double)DateTime.Now.Minute / 60F) * Math.PI / 6);
                // Thirty degrees per hour plus a share for minutes. At 15:30 the value is 15.5 ×
                // π/6, one full turn plus the 3:30 position, so 24-hour times fold onto the dial.
                handEndPointF = new PointF(CentrePointF.X + (float)(handLength[2] * Math.Sin(angle)),
                                              CentrePointF.Y - (float)(handLength[2] * Math.Cos(angle)));

                pen.Width = 2F;
                graphics.DrawLine(pen, CentrePointF, handEndPointF);

                graphics.SmoothingMode = originalSmoothingMode;
            }
        }

        public float this[int index]
        {
            get
            {
                // Reading an index outside 0 to 2 yields -1, while writing one throws.
                return ((index >= 0) && (index <= 2)) ? handLength[index] : -1;
            }

            set
            {
                if ((index >= 0) && (index <= 2))
                {
                    handLength[index] = value;
                }
                else
                {
                    throw new IndexOutOfRangeException();
                }
            }
        }

        public PointF CentrePointF
        {
            get { return centrePointF; }
            set { centrePointF = value; }
        }

    }
}
