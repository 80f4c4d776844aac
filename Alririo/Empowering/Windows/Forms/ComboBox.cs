using System.Drawing;
using System.Windows.Forms;

namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>
    /// A drop-down list that highlights the selected item with SelectedBackColor.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        private Color selectedBackColor = SystemColors.Highlight;

        public ComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public Color SelectedBackColor
        {
            get { return selectedBackColor; }
            set { selectedBackColor = value; Invalidate(); }
        }

        /// <summary>How many images the box holds; the designer leaves it 0.</summary>
        public int ImageCount { get; set; }

        /// <summary>Whether the mouse is over the box; the designer sets it false.</summary>
        public bool MouseEntered { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            using (Brush back = new SolidBrush(selected ? selectedBackColor : BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            base.OnDrawItem(e);
        }
    }
}
