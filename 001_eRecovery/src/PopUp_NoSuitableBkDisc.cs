using System;
using System.Drawing;
using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Tells that the disc in the drive cannot hold the backup; OK closes it.
    /// </summary>
    public class PopUp_NoSuitableBkDisc : Alririo.Empowering.Windows.Forms.Dialog
    {
        private System.Windows.Forms.PictureBox picBox_Icon;
        private Alririo.Empowering.Windows.Forms.Label label_Content;
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private System.ComponentModel.Container components = null;

        public PopUp_NoSuitableBkDisc()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_NoSuitableBkDisc));
            this.picBox_Icon = new System.Windows.Forms.PictureBox();
            this.label_Content = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // picBox_Icon
            // 
            resources.ApplyResources(this.picBox_Icon, "picBox_Icon");
            this.picBox_Icon.Image = eRecovery.GraphicResource.Warning_pictureBox1_Image;
            this.picBox_Icon.Name = "picBox_Icon";
            this.picBox_Icon.TabStop = false;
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
            // PopUp_NoSuitableBkDisc
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.picBox_Icon);
            this.Controls.Add(this.label_Content);
            this.Controls.Add(this.btn_OK);
            this.Name = "PopUp_NoSuitableBkDisc";
            ((System.ComponentModel.ISupportInitialize)(this.picBox_Icon)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
