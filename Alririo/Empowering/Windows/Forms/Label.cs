using System.Drawing;
using System.Windows.Forms;

namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>
    /// A label that can underline itself (DrawLine) and show a second image at its right end (Image2).
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        private bool drawLine;
        private Image image2;

        public bool DrawLine
        {
            get { return drawLine; }
            set { drawLine = value; Invalidate(); }
        }

        public Image Image2
        {
            get { return image2; }
            set { image2 = value; Invalidate(); }
        }

        /// <summary>How many images the label holds; the designer leaves it 0.</summary>
        public int ImageCount { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image2 != null)
                e.Graphics.DrawImage(image2, Width - image2.Width, (Height - image2.Height) / 2, image2.Width, image2.Height);
            if (drawLine)
                using (Pen pen = new Pen(ForeColor))
                    e.Graphics.DrawLine(pen, 0, Height - 1, Width - 1, Height - 1);
        }
    }
}
