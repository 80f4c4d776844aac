/*
 * A small Windows Forms program that shows a warning popup with a megabyte figure read from the
 * current user's registry. Main runs the dialog. The constructor first chooses the thread cultures
 * from machine registry settings, then builds the controls from localized resources, then applies
 * one of two colour schemes picked by AppearanceChange. That property caches its registry lookup
 * in the static model field. The link posts a window message to a window titled "eRecoveryAgent"
 * and closes the dialog; the OK button only closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Threading;

namespace PopupMsgUpdate
{
    public class PopupMsgUpdate : Alririo.Empowering.Windows.Forms.Dialog
    {
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private Alririo.Empowering.Windows.Forms.Label label1;
        private Alririo.Empowering.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox_title;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PopupMsgUpdate()
        {
            // Must run before InitializeComponent, because ApplyResources loads localized text and
            // layout according to the thread's CurrentUICulture at that moment.
            ApplyUILangSetting();

            InitializeComponent();

            model = AppearanceChange;

            // ModelEnum.None, meaning no appearance value was found, takes the else branch and
            // looks the same as TravelMate.
            if (model == ModelEnum.Aspire)
            {
                // Light grey background with black text; btn_OK keeps the colours set by the
                // designer.
                this.BackColor = Color.FromArgb(242, 242, 242);
                this.label_Popup_Desp1.BackColor = Color.FromArgb(242, 242, 242);
                this.label2.BackColor = Color.FromArgb(242, 242, 242);
                this.label1.BackColor = Color.FromArgb(242, 242, 242);
                this.linkLabel1.BackColor = Color.FromArgb(242, 242, 242);
                this.pictureBox_title.BackColor = Color.FromArgb(242, 242, 242);


                this.label_Popup_Desp1.ForeColor = Color.FromArgb(0, 0, 0);
                this.label2.ForeColor = Color.FromArgb(0, 0, 0);
                this.label1.ForeColor = Color.FromArgb(0, 0, 0);
                this.linkLabel1.ForeColor = Color.FromArgb(0, 0, 0);
                this.pictureBox_title.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                // Blue-grey background with dark blue text; btn_OK keeps its designer grey
                // background but gets white text.
                this.BackColor = Color.FromArgb(194, 207, 218);
                this.label_Popup_Desp1.BackColor = Color.FromArgb(194, 207, 218);
                this.label2.BackColor = Color.FromArgb(194, 207, 218);
                this.label1.BackColor = Color.FromArgb(194, 207, 218);
                this.linkLabel1.BackColor = Color.FromArgb(194, 207, 218);
                this.pictureBox_title.BackColor = Color.FromArgb(194, 207, 218);

                this.label_Popup_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                this.label2.ForeColor = Color.FromArgb(3, 62, 104);
                this.label1.ForeColor = Color.FromArgb(3, 62, 104);
                this.linkLabel1.ForeColor = Color.FromArgb(3, 62, 104);
                this.pictureBox_title.ForeColor = Color.FromArgb(3, 62, 104);
                this.btn_OK.ForeColor = Color.FromArgb(255, 255, 255);
            }


            // If this key is missing, label2 keeps the text it got from the resources.
            RegistryKey pRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\alririo\\eRecovery\\Main", true);
            if (pRegKey != null)
            {
                if (pRegKey.GetValue("UBK_ChangedMB") == null)
                {
                    this.label2.Text = "0 MB";
                }
                else
                {
                    // A stored value that is not numeric throws here, and nothing in the
                    // constructor catches it.
                    int UBK_ChangedMB = Convert.ToInt32(pRegKey.GetValue("UBK_ChangedMB").ToString());

                    if (UBK_ChangedMB < 0)
                    {
                        // Subtracting twice a negative value negates it, for example -150 - 2 *
                        // (-150) = 150, so the label always shows a magnitude.
                        UBK_ChangedMB -= (2 * UBK_ChangedMB);
                    }

                    this.label2.Text = UBK_ChangedMB.ToString() + " MB";
                }

                pRegKey.Close();
            }
        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupMsgUpdate));
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.label_Popup_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.label2 = new Alririo.Empowering.Windows.Forms.Label();
            this.pictureBox_title = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_title)).BeginInit();
            this.SuspendLayout();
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
            // linkLabel1
            // 
            this.linkLabel1.AccessibleDescription = null;
            this.linkLabel1.AccessibleName = null;
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.linkLabel1.ForeColor = System.Drawing.Color.Blue;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label1.DrawLine = false;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Image = null;
            this.label1.Image2 = null;
            this.label1.ImageCount = 0;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label2.DrawLine = false;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Image = null;
            this.label2.Image2 = null;
            this.label2.ImageCount = 0;
            this.label2.Name = "label2";
            // 
            // pictureBox_title
            // 
            this.pictureBox_title.AccessibleDescription = null;
            this.pictureBox_title.AccessibleName = null;
            resources.ApplyResources(this.pictureBox_title, "pictureBox_title");
            this.pictureBox_title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.pictureBox_title.BackgroundImage = null;
            this.pictureBox_title.ErrorImage = global::PopupMsgUpdate.Properties.Resources.Warning_pictureBox1_Image;
            this.pictureBox_title.Font = null;
            this.pictureBox_title.Image = global::PopupMsgUpdate.Properties.Resources.Warning_pictureBox1_Image;
            this.pictureBox_title.ImageLocation = null;
            this.pictureBox_title.InitialImage = global::PopupMsgUpdate.Properties.Resources.Warning_pictureBox1_Image;
            this.pictureBox_title.Name = "pictureBox_title";
            this.pictureBox_title.TabStop = false;
            // 
            // PopupMsgUpdate
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureBox_title);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label_Popup_Desp1);
            this.Name = "PopupMsgUpdate";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_title)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new PopupMsgUpdate());
        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //Send the update message to eRecoveryAgent
            int HandleEr = Alririo.Empowering.WIN32.FindWindow(null, "eRecoveryAgent");
            // The dialog closes whether or not a matching window was found or the post succeeded.
            Alririo.Empowering.WIN32.PostMessage(HandleEr, 11023, 60030, 0);
            this.Close();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Forces en-US for both cultures only when MachineType is 0, the parent culture is one of
        /// the nine listed, and AllLanguage is 0 (or AllLanguage is absent but BaseFolder exists).
        /// Otherwise only the UI culture is set to the parent culture.
        /// </summary>
        private void ApplyUILangSetting()
        {
            string lang = Thread.CurrentThread.CurrentCulture.Parent.Name;

            RegistryKey pRegKeyFramework = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework", false);
            // The && chain short-circuits, so MachineType is converted only after it is known to
            // exist.
            if ((pRegKeyFramework != null) && (pRegKeyFramework.GetValue("MachineType") != null) && (Convert.ToInt32(pRegKeyFramework.GetValue("MachineType").ToString()) == 0))
            {
                if (pRegKeyFramework.GetValue("AllLanguage") != null)
                {
                    if (((Convert.ToInt32(pRegKeyFramework.GetValue("AllLanguage").ToString()) == 0)) && (lang.Equals("cs") || lang.Equals("da") || lang.Equals("fi") || lang.Equals("el") || lang.Equals("hu") || lang.Equals("no") || lang.Equals("pl") || lang.Equals("ru") || lang.Equals("tr")))
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        pRegKeyFramework.Close();
                        return;
                    }

                }
                else if (pRegKeyFramework.GetValue("BaseFolder") != null)
                {
                    // Reached only when AllLanguage is absent. Here BaseFolder's presence alone
                    // allows the English override for the listed languages.
                    if (lang.Equals("cs") || lang.Equals("da") || lang.Equals("fi") || lang.Equals("el") || lang.Equals("hu") || lang.Equals("no") || lang.Equals("pl") || lang.Equals("ru") || lang.Equals("tr"))
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        pRegKeyFramework.Close();
                        return;
                    }
                }
            }
            // Reached by every path that did not force en-US, including a machine type other than
            // 0 or an unlisted language.
            if (pRegKeyFramework != null)
                pRegKeyFramework.Close();

            string cultureName = Thread.CurrentThread.CurrentCulture.Parent.Name;
            // Only the UI culture changes here; for example, under de-DE, resources load from "de"
            // while number and date formatting stay de-DE.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
        }




        /// <summary>
        /// property use to identify OEM logo and layout
        /// </summary>
        private static ModelEnum model;
        /// <summary>
        /// Reads the machine registry only while model is still None. A value of 1 gives Aspire and
        /// any other number gives TravelMate. A missing key or value leaves None, so the next call
        /// reads the registry again. A failure, such as a non-numeric value, returns the current
        /// model.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {

                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
                        RegistryKey FrameworkKey = localMachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework", false);
                        if (FrameworkKey != null)
                        {
                            object value = FrameworkKey.GetValue("AppearanceChange", null);
                            FrameworkKey.Close();
                            if (value != null)
                            {
                                model = Convert.ToInt32(value.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                        return model;
                    }
                }

                return model;
            }
        }

        /// <summary>
        /// None is the default value of the static model field and means the appearance has not
        /// been determined yet.
        /// </summary>
        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }
    }
}
