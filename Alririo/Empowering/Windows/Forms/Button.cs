using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>
    /// A button that can widen to fit its text, show an icon before the text, and colour its text
    /// with DisableTextColor while disabled.
    /// </summary>
    public class Button : System.Windows.Forms.Button
    {
        private bool autoResizeWithText;
        private Color disableTextColor = SystemColors.GrayText;
        private TextRenderingHint textRendering = TextRenderingHint.SystemDefault;

        public bool AutoResizeWithText
        {
            get { return autoResizeWithText; }
            set { autoResizeWithText = value; ResizeToText(); }
        }

        public Image ButtonIcon
        {
            get { return Image; }
            set
            {
                Image = value;
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }

        public Color DisableTextColor
        {
            get { return disableTextColor; }
            set { disableTextColor = value; Invalidate(); }
        }

        public TextRenderingHint TextRendering
        {
            get { return textRendering; }
            set { textRendering = value; Invalidate(); }
        }

        private void ResizeToText()
        {
            if (!autoResizeWithText || string.IsNullOrEmpty(Text))
                return;
            int needed = TextRenderer.MeasureText(Text, Font).Width + Padding.Horizontal + 16;
            if (Image != null)
                needed += Image.Width + 4;
            if (needed > Width)
                Width = needed;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            ResizeToText();
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            ResizeToText();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = textRendering;
            if (Enabled)
            {
                base.OnPaint(e);
                return;
            }
            // Disabled: a flat face with the text in DisableTextColor.
            e.Graphics.Clear(BackColor);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            using (Brush brush = new SolidBrush(disableTextColor))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
        }
    }
}
