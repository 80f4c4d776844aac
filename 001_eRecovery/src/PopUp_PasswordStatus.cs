using System;
using System.Drawing;
using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Tells the result of creating or changing the password; OK closes it.
    /// </summary>
    public class PopUp_PasswordStatus : Alririo.Empowering.Windows.Forms.Dialog
    {
        private Alririo.Empowering.Windows.Forms.Label label_Content;
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private System.ComponentModel.Container components = null;

        public PopUp_PasswordStatus()
        {
            InitializeComponent();
            PopUpTheme.Apply(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_PasswordStatus));
            this.label_Content = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Content
            // 
            this.label_Content.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Content.DrawLine = false;
            resources.ApplyResources(this.label_Content, "label_Content");
            this.label_Content.ForeColor = System.Drawing.Color.Black;
            this.label_Content.Image = null;
            this.label_Content.Image2 = null;
            this.label_Content.ImageCount = 0;
            this.label_Content.Name = "label_Content";
            // 
            // btn_OK
            // 
            this.btn_OK.AutoResizeWithText = true;
            this.btn_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btn_OK.ButtonIcon = null;
            this.btn_OK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.ForeColor = System.Drawing.Color.Black;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // PopUp_PasswordStatus
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label_Content);
            this.Controls.Add(this.btn_OK);
            this.Name = "PopUp_PasswordStatus";
            this.ResumeLayout(false);
        }
        #endregion

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>Shows the result text.</summary>
        public void SetContent(string text)
        {
            label_Content.Text = text;
        }
    }
}
