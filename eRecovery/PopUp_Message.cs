/*
 * Builds a popup from its constructor's arguments: a warning picture box when icon is true, the
 * content label, then one button per resource name in buttons. Texts and layout come from the
 * resources of the runtime class. The theme is applied only after all controls exist.
 */
using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// The eRecovery message popups: an optional icon, the message (label_Content) and a row of
    /// buttons, each closing the popup with its own DialogResult. Layout and texts come from the
    /// resources of the popup's own class.
    /// </summary>
    public class PopUp_Message : Alririo.Empowering.Windows.Forms.Dialog
    {
        protected System.Windows.Forms.PictureBox picBox_Icon;
        protected Alririo.Empowering.Windows.Forms.Label label_Content;
        private System.ComponentModel.Container components = null;

        protected PopUp_Message(bool icon, string[] buttons, DialogResult[] results)
        {
            InitializeComponent(icon, buttons, results);
            PopUpTheme.Apply(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Each button takes results at its own index, so results needs at least as many entries as
        /// buttons.
        /// </summary>
        private void InitializeComponent(bool icon, string[] buttons, DialogResult[] results)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
            this.label_Content = new Alririo.Empowering.Windows.Forms.Label();
            this.SuspendLayout();
            if (icon)
            {
                // 
                // picBox_Icon
                // 
                this.picBox_Icon = new System.Windows.Forms.PictureBox();
                resources.ApplyResources(this.picBox_Icon, "picBox_Icon");
                this.picBox_Icon.Image = eRecovery.GraphicResource.Warning_pictureBox1_Image;
                this.picBox_Icon.Name = "picBox_Icon";
                this.picBox_Icon.TabStop = false;
                this.Controls.Add(this.picBox_Icon);
            }
            // 
            // label_Content
            // 
            this.label_Content.DrawLine = false;
            resources.ApplyResources(this.label_Content, "label_Content");
            this.label_Content.Image = null;
            this.label_Content.Image2 = null;
            this.label_Content.ImageCount = 0;
            this.label_Content.Name = "label_Content";
            this.Controls.Add(this.label_Content);
            for (int i = 0; i < buttons.Length; i++)
            {
                // 
                // the buttons
                // 
                Alririo.Empowering.Windows.Forms.Button button = new Alririo.Empowering.Windows.Forms.Button();
                button.AutoResizeWithText = true;
                button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
                button.ButtonIcon = null;
                button.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
                resources.ApplyResources(button, buttons[i]);
                button.ForeColor = System.Drawing.Color.Black;
                button.Name = buttons[i];
                button.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
                button.UseVisualStyleBackColor = false;
                DialogResult result = results[i];
                button.Click += delegate { DialogResult = result; };
                this.Controls.Add(button);
            }
            // 
            // the popup
            // 
            resources.ApplyResources(this, "$this");
            this.Name = GetType().Name;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
