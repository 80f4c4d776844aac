using System.Drawing;
using System.Windows.Forms;

namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>
    /// A busy bar: a block that runs across the control, Step pixels every UpdateInterval
    /// milliseconds, right to left when Reverse is set.
    /// </summary>
    public class SearchBar : Control
    {
        private readonly Timer timer = new Timer();
        private int position;

        public SearchBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Step = 2;
            UpdateInterval = 30;
            timer.Tick += delegate { Advance(); };
        }

        public bool Reverse { get; set; }

        public int Step { get; set; }

        public int UpdateInterval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        private void Advance()
        {
            int block = System.Math.Max(1, Width / 4);
            position += Reverse ? -Step : Step;
            if (position > Width)
                position = -block;
            else if (position < -block)
                position = Width;
            Invalidate();
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            timer.Start();
        }

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            timer.Stop();
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            using (Brush brush = new SolidBrush(SystemColors.Highlight))
                e.Graphics.FillRectangle(brush, position, 0, System.Math.Max(1, Width / 4), Height);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
