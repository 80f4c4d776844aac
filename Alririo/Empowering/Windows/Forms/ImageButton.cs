using System.Drawing;
using System.Windows.Forms;

namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>
    /// A button drawn from images: NormalImage, HoveredImage while the mouse is over it,
    /// PressedImage while it is held down, DisabledImage while disabled.
    /// </summary>
    public class ImageButton : System.Windows.Forms.Button
    {
        private bool hovered;
        private bool pressed;
        private bool textVisiable = true;

        public Image NormalImage { get; set; }
        public Image HoveredImage { get; set; }
        public Image PressedImage { get; set; }
        public Image DisabledImage { get; set; }

        /// <summary>Stretch the image over the whole button instead of centring it.</summary>
        public bool Strechable { get; set; }

        /// <summary>Draw the button's text over the image.</summary>
        public bool TextVisiable
        {
            get { return textVisiable; }
            set { textVisiable = value; Invalidate(); }
        }

        private Image StateImage
        {
            get
            {
                Image image = !Enabled ? DisabledImage : pressed ? PressedImage : hovered ? HoveredImage : null;
                return image ?? NormalImage;
            }
        }

        protected override void OnMouseEnter(System.EventArgs e) { hovered = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(System.EventArgs e) { hovered = false; pressed = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnMouseDown(MouseEventArgs e) { pressed = e.Button == MouseButtons.Left; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = StateImage;
            if (image == null)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.Clear(Parent != null ? Parent.BackColor : BackColor);
            if (Strechable)
                e.Graphics.DrawImage(image, ClientRectangle);
            else
                e.Graphics.DrawImage(image, (Width - image.Width) / 2, (Height - image.Height) / 2, image.Width, image.Height);
            if (textVisiable)
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText);
        }
    }
}
