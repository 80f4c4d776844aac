namespace eRecovery
{
    partial class frm_EnterPWD_WithFP
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_EnterPWD_WithFP));
            this.label_EnterPED = new System.Windows.Forms.Label();
            this.label_PWD = new System.Windows.Forms.Label();
            this.txtBox_PWD = new System.Windows.Forms.TextBox();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.label_FPDesp = new System.Windows.Forms.Label();
            this.picBox_FPBK = new System.Windows.Forms.PictureBox();
            this.pictureBox_FPState = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_FPBK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_FPState)).BeginInit();
            this.SuspendLayout();
            // 
            // label_EnterPED
            // 
            this.label_EnterPED.AccessibleDescription = null;
            this.label_EnterPED.AccessibleName = null;
            resources.ApplyResources(this.label_EnterPED, "label_EnterPED");
            this.label_EnterPED.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
            this.label_EnterPED.Name = "label_EnterPED";
            // 
            // label_PWD
            // 
            this.label_PWD.AccessibleDescription = null;
            this.label_PWD.AccessibleName = null;
            resources.ApplyResources(this.label_PWD, "label_PWD");
            this.label_PWD.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
            this.label_PWD.Name = "label_PWD";
            this.label_PWD.Click += new System.EventHandler(this.label_PWD_Click);
            // 
            // txtBox_PWD
            // 
            this.txtBox_PWD.AccessibleDescription = null;
            this.txtBox_PWD.AccessibleName = null;
            resources.ApplyResources(this.txtBox_PWD, "txtBox_PWD");
            this.txtBox_PWD.BackgroundImage = null;
            this.txtBox_PWD.Font = null;
            this.txtBox_PWD.Name = "txtBox_PWD";
            this.txtBox_PWD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_PWD_KeyDown);
            // 
            // btn_OK
            // 
            this.btn_OK.AccessibleDescription = null;
            this.btn_OK.AccessibleName = null;
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.AutoResizeWithText = true;
            this.btn_OK.BackgroundImage = null;
            this.btn_OK.ButtonIcon = null;
            this.btn_OK.DisableTextColor = System.Drawing.Color.FromArgb(168, 168, 168);
            this.btn_OK.ForeColor = System.Drawing.Color.Black;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleDescription = null;
            this.btn_Cancel.AccessibleName = null;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.AutoResizeWithText = true;
            this.btn_Cancel.BackgroundImage = null;
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(168, 168, 168);
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label_FPDesp
            // 
            this.label_FPDesp.AccessibleDescription = null;
            this.label_FPDesp.AccessibleName = null;
            resources.ApplyResources(this.label_FPDesp, "label_FPDesp");
            this.label_FPDesp.BackColor = System.Drawing.Color.Transparent;
            this.label_FPDesp.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
            this.label_FPDesp.Name = "label_FPDesp";
            // 
            // picBox_FPBK
            // 
            this.picBox_FPBK.AccessibleDescription = null;
            this.picBox_FPBK.AccessibleName = null;
            resources.ApplyResources(this.picBox_FPBK, "picBox_FPBK");
            this.picBox_FPBK.BackgroundImage = null;
            this.picBox_FPBK.Font = null;
            this.picBox_FPBK.Image = GraphicResource.FP_BG;
            this.picBox_FPBK.ImageLocation = null;
            this.picBox_FPBK.Name = "picBox_FPBK";
            this.picBox_FPBK.TabStop = false;
            // 
            // pictureBox_FPState
            // 
            this.pictureBox_FPState.AccessibleDescription = null;
            this.pictureBox_FPState.AccessibleName = null;
            resources.ApplyResources(this.pictureBox_FPState, "pictureBox_FPState");
            this.pictureBox_FPState.BackgroundImage = null;
            this.pictureBox_FPState.Font = null;
            this.pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
            this.pictureBox_FPState.ImageLocation = null;
            this.pictureBox_FPState.Name = "pictureBox_FPState";
            this.pictureBox_FPState.TabStop = false;
            // 
            // frm_EnterPWD_WithFP
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureBox_FPState);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label_FPDesp);
            this.Controls.Add(this.picBox_FPBK);
            this.Controls.Add(this.txtBox_PWD);
            this.Controls.Add(this.label_PWD);
            this.Controls.Add(this.label_EnterPED);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_EnterPWD_WithFP";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frm_EnterPWD_WithFP_FormClosed);
            this.Shown += new System.EventHandler(this.frm_EnterPWD_WithFP_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picBox_FPBK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_FPState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_EnterPED;
        private System.Windows.Forms.Label label_PWD;
        private System.Windows.Forms.TextBox txtBox_PWD;
        private System.Windows.Forms.PictureBox picBox_FPBK;
        private System.Windows.Forms.Label label_FPDesp;
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.PictureBox pictureBox_FPState;
    }
}
