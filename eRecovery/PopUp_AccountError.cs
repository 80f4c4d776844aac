/*
 * Shows an account-error dialog with an icon, a message loaded from resources and an OK button
 * that closes it. InitializeComponent builds the controls first. The constructor then recolours
 * them from an appearance model, which is read from the local-machine registry and cached in a
 * static field. Aspire gets a light grey palette; any other result, including a failed or missing
 * read, gets blue-grey with a white OK caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;

namespace eRecovery
{
    #region CLASS: PopUp_AccountError - The class of PopUp message GUI
    /// <summary>
    /// The class of eRecovery PopUp Account Error
    /// </summary>
    public class PopUp_AccountError : Dialog
    {
        #region Variables - Local to this class
        private PictureBox picBox_TitleIcon;
        private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp1;
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private Container components = null;
        private System.Globalization.CultureInfo culture = null;
        /// <summary>
        /// Cached appearance model shared by all instances of this class; None means no value has
        /// been read yet, so the next read of AppearanceChange tries the registry again.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;
        #endregion

        /// <summary>
        /// Reads the registry only while the cache is None. A stored 1 gives Aspire and any other
        /// integer gives TravelMate, so 2 or 0 both give TravelMate; a missing key or value leaves
        /// None.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (key != null)
                        {
                            object value = key.GetValue("AppearanceChange");
                            // The key is closed before the value is converted, so a parse failure
                            // below happens after the key is released.
                            key.Close();

                            if (value != null)
                            {
                                model = (1 == Convert.ToInt32(value.ToString()) ? ModelEnum.Aspire : ModelEnum.TravelMate);
                            }
                        }
                    }
                    catch
                    {
                        // Any exception, such as a non-numeric value, returns the model unchanged,
                        // still None here because the assignment is the last step that can run.
                        return model;
                    }
                }
                return model;
            }
        }

        #region enum ModelEnum - Appearance model
        /// <summary>
        /// Appearance model
        /// </summary>
        public enum ModelEnum
        {
            None = 0,
            Aspire = 1,
            TravelMate = 2
        }
        #endregion

        #region CONSTRUCTOR: PopUp_AccountError()
        /// <summary>
        /// The constructor of PopUp_AccountError class
        /// </summary>
        public PopUp_AccountError()
        {
            // Must come first, because the colour overrides below write to controls that only
            // exist once InitializeComponent has created them.
            InitializeComponent();

            model = AppearanceChange;

            // None falls into the else branch together with TravelMate.
            if (model == ModelEnum.Aspire)
            {
                // main
                this.BackColor = Color.FromArgb(242, 242, 242);

                // title icon
                this.picBox_TitleIcon.BackColor = Color.FromArgb(242, 242, 242);

                // lable back
                this.label_Popup_Desp1.BackColor = Color.FromArgb(242, 242, 242);

                // desp
                this.label_Popup_Desp1.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                // main
                this.BackColor = Color.FromArgb(194, 207, 218);

                // title icon
                this.picBox_TitleIcon.BackColor = Color.FromArgb(194, 207, 218);

                // lable back
                this.label_Popup_Desp1.BackColor = Color.FromArgb(194, 207, 218);

                // desp
                this.label_Popup_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                // Only this branch changes the OK caption; under Aspire it keeps the black set in
                // InitializeComponent.
                btn_OK.ForeColor = Color.FromArgb(255, 255, 255);
            }
        }
        #endregion

        #region Function: Dispose(bool disposing)
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent Function()
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_AccountError));
            this.picBox_TitleIcon = new System.Windows.Forms.PictureBox();
            this.label_Popup_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_TitleIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // picBox_TitleIcon
            // 
            this.picBox_TitleIcon.AccessibleDescription = null;
            this.picBox_TitleIcon.AccessibleName = null;
            resources.ApplyResources(this.picBox_TitleIcon, "picBox_TitleIcon");
            this.picBox_TitleIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.picBox_TitleIcon.BackgroundImage = null;
            this.picBox_TitleIcon.ErrorImage = null;
            this.picBox_TitleIcon.Image = GraphicResource.User_picBox_TitleIcon_Image;
            this.picBox_TitleIcon.ImageLocation = null;
            this.picBox_TitleIcon.InitialImage = GraphicResource.User_picBox_TitleIcon_Image;
            this.picBox_TitleIcon.Name = "picBox_TitleIcon";
            this.picBox_TitleIcon.TabStop = false;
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
            this.label_Popup_Desp1.ImageCount = 0;
            this.label_Popup_Desp1.Name = "label_Popup_Desp1";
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
            // PopUp_AccountError
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label_Popup_Desp1);
            this.Controls.Add(this.picBox_TitleIcon);
            this.Name = "PopUp_AccountError";
            ((System.ComponentModel.ISupportInitialize)(this.picBox_TitleIcon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region BUTTON EVENT: btn_OK - OK button
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region APPLY Functions: ApplyUILangSetting
        /// <summary>
        /// Sets the thread's UI culture to the parent of the current culture, so en-US becomes en,
        /// and stores it in culture.
        /// </summary>
        private void ApplyUILangSetting()
        {
            string uiLangStr = System.Threading.Thread.CurrentThread.CurrentCulture.Parent.Name;
            System.Threading.Thread.CurrentThread.CurrentUICulture =
                new System.Globalization.CultureInfo(uiLangStr);
            this.culture = System.Globalization.CultureInfo.CurrentUICulture;
        }
        #endregion
    }
    #endregion
}
