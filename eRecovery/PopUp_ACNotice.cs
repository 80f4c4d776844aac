/*
 * Shows a notice dialog with a warning image, a text label and an OK button, whose text and layout
 * come from the form's localized resources. The static AppearanceChange property reads a registry
 * setting once and caches it in the static model field. After the designer code builds the
 * controls, the constructor uses that result to pick one of two colour schemes. Clicking OK sets
 * DialogResult to OK for a caller that used ShowDialog.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using System.Reflection;
using Alririo.Empowering.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// PopUp_ACNotice dialog
    /// </summary>
    public class PopUp_ACNotice : Dialog
    {
        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp1;
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private PictureBox pictureBox1;

        /// <summary>
        /// None means no setting has been read yet; the other two members select the colour scheme.
        /// </summary>
        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }

        /// <summary>
        /// Shared by all instances; once it holds Aspire or TravelMate it is never read from the
        /// registry again for the life of the process.
        /// </summary>
        private static ModelEnum model;
        public static ModelEnum AppearanceChange
        {
            get
            {
                // The registry is read only while the cache is still None, so a missing key, a
                // missing value or a failed read leaves None and the lookup is retried on the next
                // access.
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey rgMachine = Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework", false);
                        if (rgMachine != null)
                        {
                            // Passing null as the default makes an absent value come back as null
                            // instead of throwing.
                            object value = rgMachine.GetValue("AppearanceChange", null);
                            rgMachine.Close();
                            if (value != null)
                            {
                                // Exactly 1 maps to Aspire; any other integer, such as 0 or 2,
                                // maps to TravelMate. A non-numeric value throws, is swallowed by
                                // the empty catch, and leaves the cache at None.
                                model = Convert.ToInt32(value.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                return model;
            }
        }

        private ResourceManager rm = new ResourceManager("eRecovery.Resources.eRecoveryCommon", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Constructor
        /// </summary>
        public PopUp_ACNotice()
        {
            InitializeComponent();
            SetComponentStyle();

            // Must run after InitializeComponent, because both branches below overwrite colours
            // that the designer code set.
            model = AppearanceChange;
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                this.label_Popup_Desp1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            }
            else
            {
                // Also taken when the setting is None, so the blue-grey scheme is the fallback;
                // only this branch makes the OK button's text white.
                this.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                this.label_Popup_Desp1.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
                this.btn_OK.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
        }

        #region override function

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">Is dispose or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WindowProc method
        /// </summary>
        /// <param name="msg">Message</param>
        protected override void WndProc(ref Message msg)
        {
            base.WndProc(ref msg);
        }

        #endregion


        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eRecovery.PopUp_ACNotice));
            this.label_Popup_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Popup_Desp1
            // 
            this.label_Popup_Desp1.AccessibleDescription = null;
            this.label_Popup_Desp1.AccessibleName = null;
            resources.ApplyResources(this.label_Popup_Desp1, "label_Popup_Desp1");
            this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Popup_Desp1.DrawLine = false;
            this.label_Popup_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Popup_Desp1.Image = null;
            this.label_Popup_Desp1.Image2 = null;
            this.label_Popup_Desp1.ImageCount = ((byte)(0));
            this.label_Popup_Desp1.Name = "label_Popup_Desp1";
            this.label_Popup_Desp1.Click += new System.EventHandler(this.label_Popup_Desp1_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.AccessibleDescription = null;
            this.btn_OK.AccessibleName = null;
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.AutoResizeWithText = true;
            this.btn_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btn_OK.BackgroundImage = null;
            this.btn_OK.ButtonIcon = null;
            this.btn_OK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            this.btn_OK.ForeColor = System.Drawing.Color.Black;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.Image = global::eRecovery.GraphicResource.Warning_pictureBox1_Image;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.InitialImage = global::eRecovery.GraphicResource.Warning_pictureBox1_Image;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // PopUp_ACNotice
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label_Popup_Desp1);
            this.Name = "PopUp_ACNotice";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region private function
        private void SetComponentStyle()
        {
        }
        #endregion

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // When the dialog is shown modally, assigning DialogResult closes it and returns OK to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void label_Popup_Desp1_Click(object sender, EventArgs e)
        {

        }
    }
}
