using System;
using System.Drawing;

namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>
    /// A fixed-size dialog window. Closing it from its caption runs OnBtnClose.
    /// </summary>
    public class Dialog : System.Windows.Forms.Form
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CLOSE = 0xF060;

        private Bitmap captionIcon;

        public Dialog()
        {
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }

        /// <summary>The icon shown in the caption.</summary>
        public Bitmap CaptionIcon
        {
            get { return captionIcon; }
            set
            {
                captionIcon = value;
                if (value != null)
                    Icon = Icon.FromHandle(value.GetHicon());
            }
        }

        /// <summary>Runs when the user closes the dialog from its caption; closes it with Cancel.</summary>
        protected virtual void OnBtnClose(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_SYSCOMMAND && (m.WParam.ToInt32() & 0xFFF0) == SC_CLOSE)
            {
                OnBtnClose(this, EventArgs.Empty);
                return;
            }
            base.WndProc(ref m);
        }
    }
}
