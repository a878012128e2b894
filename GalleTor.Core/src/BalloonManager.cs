using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalleTor.Core
{
    /// <summary>
    /// Slides a Balloon in from the bottom-right of the working area and back out again, moving one
    /// step per 100 ms timer tick.
    /// </summary>
    internal class BalloonManager : IDisposable
    {
        private struct BalloonData
        {
            public int currentLeft;
            // starting x position when alert window is shown
            public int minLeft;
            // ending x position when alert window is shown
            public int maxLeft;
            // max value for X position
            public int currentTop;
            // starting y position when alert window is shown
            public int minTop;
            // ending y position when alert window is shown
            public int maxTop;
            // max value for Y position
            public int annotateXStep;
            // distance to shift each time on x axis
            public int annotateYStep;
            // distance to shift each time on y axis

            public BalloonData(Screen currentScreen, Balloon owner)
            {
                // data to set when the balloon is first shown
                currentLeft = maxLeft = currentScreen.WorkingArea.Right;
                // The end positions put the balloon flush against the right and bottom of the
                // working area. For example, a right edge at 1920 and a balloon 314 wide gives
                // minLeft 1606.
                minLeft = currentScreen.WorkingArea.Right - owner.Width;
                currentTop = maxTop = currentScreen.WorkingArea.Bottom;
                minTop = currentScreen.WorkingArea.Bottom - owner.Height;

                // Each step is a fifth of the size, using integer division. For 314 the step is
                // 62, and five steps make only 310, so the sixth tick is clamped to the end.
                annotateXStep = owner.Width / 5;
                annotateYStep = owner.Height / 5;
            }
        }

        private Balloon balloon;
        private Timer timer;
        private BalloonData balloonData;
        // a private structure defined to manage the current status
        private bool isShowing;
        private bool canClose;
        private bool shoudRunMessageLoop;

        public BalloonManager(ClientPanel embeddedControl)
        {
            // create Balloon form
            balloon = new Balloon();
            balloon.EmbeddedControl = embeddedControl;

            // fill in balloonData structure 
            Screen currentScreen = Screen.FromPoint(balloon.Location);
            // The screen is taken from the balloon's location before the balloon has been moved.
            balloonData = new BalloonData(currentScreen, balloon);
            balloon.FormClosing += new FormClosingEventHandler(BalloonOnFormClosing);

        }

        ~BalloonManager()
        {
            Dispose(false);

        }

        public void ShowBalloon()
        {
            // start timer to show balloon
            if (!isShowing)
            {
                // canClose is reset so that a close request during the slide-in is cancelled.
                canClose = false;
                timer = new Timer();
                timer.Interval = 100;
                timer.Tick += new EventHandler(ShowingTimerOnTick);
                timer.Start();

                isShowing = true;
                // The first step runs at once rather than after the first 100 ms interval.
                ShowingTimerOnTick(timer, EventArgs.Empty);
            }
        }

        public bool ShoudRunMessageLoop
        {
            get
            { 
                return shoudRunMessageLoop; 
            }
            set
            {
                shoudRunMessageLoop = value;
            }
        }

        /// <summary>
        /// When called from the finalizer this does nothing. The timer and the FormClosing handler
        /// are released only on an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                balloon.FormClosing -= new FormClosingEventHandler(BalloonOnFormClosing);
                KillTimer();
            }
        }

        private void KillTimer()
        {
            if (timer != null)
            {
                // One timer field serves both slides, so both handlers are detached.
                timer.Tick -= new EventHandler(ShowingTimerOnTick);
                timer.Tick -= new EventHandler(ClosingTimerOnTick);

                try
                {
                    timer.Dispose();
                }
                finally
                {
                    timer = null;
                }
            }
        }

        private void BalloonOnFormClosing(object sender, CancelEventArgs args)
        {
            // If the balloon is already showing, then I must cancel the close event
            // This can happen if the balloon loses focus and closes while I'm sliding
            // it into place.
            if (isShowing)
            {
                // isShowing is true during either slide, so any close request in mid-animation is
                // refused.
                args.Cancel = true;
                return;
            }

            // canClose becomes true only when the slide-out has reached its end, which lets that
            // final Close through.
            if (canClose)
            {
                args.Cancel = false;
                return;
            }

            // The first close request is cancelled and turned into a slide-out. ClosingTimerOnTick
            // calls Close again once the balloon is off screen.
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(ClosingTimerOnTick);
            timer.Start();
            isShowing = true;

            ClosingTimerOnTick(timer, EventArgs.Empty);

            isShowing = true;
            args.Cancel = true;
        }


        private void ShowingTimerOnTick(object sender, EventArgs args)
        {
            // Adjust balloon positions for next time in the loop
            balloonData.currentTop = balloonData.currentTop - balloonData.annotateYStep;
            // Each axis is clamped separately. The timer stops only when both have reached their
            // end positions.
            if (balloonData.currentTop < balloonData.minTop)
            {
                balloonData.currentTop = balloonData.minTop;
            }

            balloonData.currentLeft = balloonData.currentLeft - balloonData.annotateXStep;
            if (balloonData.currentLeft < balloonData.minLeft)
            {
                balloonData.currentLeft = balloonData.minLeft;
            }

            // if now it is at the end position, then stop the timer
            if ((balloonData.currentLeft == balloonData.minLeft) &&
                (balloonData.currentTop == balloonData.minTop))
            {
                isShowing = false;
                KillTimer();

            }

            // move form to the current position
            balloon.Location = new Point(balloonData.currentLeft, balloonData.currentTop);

            if (!this.balloon.Visible)
            {
                if (shoudRunMessageLoop)
                {
                    // Application.Run blocks until the balloon closes. Later ticks then arrive
                    // through that loop.
                    Application.Run(balloon);
                }
                else
                {
                    balloon.Show();
                }
            }
        }

        private void ClosingTimerOnTick(object sender, EventArgs args)
        {
            // Adjust balloon positions for next time in the loop
            balloonData.currentTop = balloonData.currentTop + balloonData.annotateYStep;
            if (balloonData.currentTop > balloonData.maxTop)
            {
                balloonData.currentTop = balloonData.maxTop;
            }

            balloonData.currentLeft = balloonData.currentLeft + balloonData.annotateXStep;
            if (balloonData.currentLeft > balloonData.maxLeft)
            {
                balloonData.currentLeft = balloonData.maxLeft;
            }

            // if it is showing the balloon, then close it
            if ((balloonData.currentLeft == balloonData.maxLeft) &&
                (balloonData.currentTop == balloonData.maxTop))
            {

                isShowing = false;
                KillTimer();

                // Must be set before Close, or BalloonOnFormClosing would start another slide-out.
                canClose = true;

                balloon.Close();
                // ok, let it close
            }
            else
            {
                // move form to the current position
                balloon.Location = new Point(balloonData.currentLeft, balloonData.currentTop);
            }

        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
