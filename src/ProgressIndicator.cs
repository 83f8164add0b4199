/*
 * Draws a busy indicator of twelve dots on a circle. One dot is drawn in full CircleColor and the
 * rest in the same colour at alpha 64. A 100 ms timer, running between Start and Stop, moves the
 * lit dot one step per tick and invalidates the control, so OnPaint redraws with the next dot lit;
 * a full turn takes 1.2 seconds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalraLix
{
    /// <summary>
    /// A ring of dots with one dot lit that moves round while the indicator runs.
    /// </summary>
    class ProgressIndicator : Control
    {
        private const int dotCount = 12;
        private Timer spinTimer = new Timer();
        private int litDot = 0;

        internal Color CircleColor { get; set; } = Color.Blue;

        internal ProgressIndicator()
        {
            // Avoids flicker from the repaint that comes on every tick.
            DoubleBuffered = true;
            spinTimer.Interval = 100;
            spinTimer.Tick += new EventHandler(spinTimer_Tick);
        }

        internal void Start()
        {
            spinTimer.Start();
        }

        internal void Stop()
        {
            spinTimer.Stop();
        }

        private void spinTimer_Tick(object sender, EventArgs e)
        {
            litDot = (litDot + 1) % dotCount;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // For a 50×40 control, radius is 20 and each dot is 4 across. Dot centres sit 16
            // (radius - dot) from the centre at (20, 20), and x, y are each dot's top-left corner.
            float radius = Math.Min(Width, Height) / 2f;
            float dot = radius / 5f;
            for (int i = 0; i < dotCount; i++)
            {
                // Dot 0 sits at the right. Because screen y grows downward, the lit dot moves
                // clockwise.
                double angle = 2 * Math.PI * i / dotCount;
                float x = radius + (float)Math.Cos(angle) * (radius - dot) - dot / 2;
                float y = radius + (float)Math.Sin(angle) * (radius - dot) - dot / 2;
                using (SolidBrush brush = new SolidBrush(i == litDot ? CircleColor : Color.FromArgb(64, CircleColor)))
                    e.Graphics.FillEllipse(brush, x, y, dot, dot);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                spinTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
