/*
 * Shows a warning dialog with an image, a text label and Next and Cancel buttons, all worded and
 * laid out from the form's localized resources by the designer code. The constructor only builds
 * the controls. Clicking Next sets DialogResult to OK and Cancel sets it to Cancel, which a caller
 * using ShowDialog reads to decide whether to go on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Resources;
using Microsoft.Win32;
using Alririo.Empowering.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// PopupDialog
    /// </summary>
    public class PopUp_NoChangeBitlockerSetting : Dialog
    {
        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Alririo.Empowering.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.PictureBox pictureBox_warning;
        private Alririo.Empowering.Windows.Forms.Label label_BitlockerNotify;
        private Alririo.Empowering.Windows.Forms.Button button_Next;

        /// <summary>
        /// Constructor
        /// </summary>
        public PopUp_NoChangeBitlockerSetting()
        {
            InitializeComponent();
        }

        private void button_Next_Click(object sender, EventArgs e)
        {
            // Next maps to OK, so callers continue only on OK.
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">Is dispose or not</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer, and
            // only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eRecovery.PopUp_NoChangeBitlockerSetting));
            this.button_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.pictureBox_warning = new System.Windows.Forms.PictureBox();
            this.label_BitlockerNotify = new Alririo.Empowering.Windows.Forms.Label();
            this.button_Next = new Alririo.Empowering.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_warning)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.AutoResizeWithText = true;
            this.button_Cancel.ButtonIcon = null;
            this.button_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.ForeColor = System.Drawing.Color.White;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // pictureBox_warning
            // 
            this.pictureBox_warning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.pictureBox_warning.ErrorImage = global::eRecovery.GraphicResource.Warning_pictureBox1_Image;
            resources.ApplyResources(this.pictureBox_warning, "pictureBox_warning");
            this.pictureBox_warning.Image = global::eRecovery.GraphicResource.Warning_pictureBox1_Image;
            this.pictureBox_warning.InitialImage = global::eRecovery.GraphicResource.Warning_pictureBox1_Image;
            this.pictureBox_warning.Name = "pictureBox_warning";
            this.pictureBox_warning.TabStop = false;
            // 
            // label_BitlockerNotify
            // 
            this.label_BitlockerNotify.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_BitlockerNotify.DrawLine = false;
            resources.ApplyResources(this.label_BitlockerNotify, "label_BitlockerNotify");
            this.label_BitlockerNotify.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(62)))), ((int)(((byte)(104)))));
            this.label_BitlockerNotify.Image = null;
            this.label_BitlockerNotify.Image2 = null;
            this.label_BitlockerNotify.ImageCount = ((byte)(0));
            this.label_BitlockerNotify.Name = "label_BitlockerNotify";
            // 
            // button_Next
            // 
            this.button_Next.AutoResizeWithText = true;
            this.button_Next.ButtonIcon = null;
            this.button_Next.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            resources.ApplyResources(this.button_Next, "button_Next");
            this.button_Next.ForeColor = System.Drawing.Color.White;
            this.button_Next.Name = "button_Next";
            this.button_Next.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Next.UseVisualStyleBackColor = true;
            this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
            // 
            // PopUp_NoChangeBitlockerSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Next);
            this.Controls.Add(this.label_BitlockerNotify);
            this.Controls.Add(this.pictureBox_warning);
            this.Controls.Add(this.button_Cancel);
            this.Name = "PopUp_NoChangeBitlockerSetting";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_warning)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
