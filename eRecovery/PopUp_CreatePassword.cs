/*
 * A modal dialog that collects a new password, its confirmation and a hint, and passes them to
 * PasswordManager.CreateNewPassword. The OK button and the Enter key in any of the three text
 * boxes all lead to CheckPassword. CheckPassword shows the result in a PopUp_PasswordStatus
 * dialog, clears the fields, and closes this dialog with OK only when creation succeeded. The
 * constructor chooses a color scheme from a registry value that is read lazily and cached in a
 * static field shared by every instance. Closing through the close button writes launch flags to
 * the current user's registry before the base close handling runs.
 */
using System;
using System.Globalization;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alririo.Empowering.Framework.PasswordSetting;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;
using System.Resources;

namespace eRecovery
{
    public class PopUp_CreatePassword : Alririo.Empowering.Windows.Forms.Dialog
    {
        private Alririo.Empowering.Windows.Forms.Label lblContent;

        private Alririo.Empowering.Windows.Forms.Label label4;
        private Alririo.Empowering.Windows.Forms.TextBox newPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.TextBox confirmPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.TextBox hintPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.Label label3;
        private Alririo.Empowering.Windows.Forms.Label label2;
        private Alririo.Empowering.Windows.Forms.Label label1;
        private Alririo.Empowering.Windows.Forms.Button btnOK;

        private CultureInfo culture;

        private System.ComponentModel.Container components = null;

        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }
        /// <summary>
        /// Cached scheme shared by all instances. None means the registry has not yielded a value
        /// yet, so the getter reads the registry again on each access while it stays None.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;

        /// <summary>
        /// Reads AppearanceChange from the local machine hive only while the cache is None. A value
        /// whose integer form equals (int)ModelEnum.Aspire, which is 1, selects Aspire. Any other
        /// number, including 0, selects TravelMate. For example, "1" gives Aspire and "0" or "5"
        /// gives TravelMate.
        /// </summary>
        public static PopUp_CreatePassword.ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (regkey != null)
                        {
                            object objAppearanceChange = regkey.GetValue("AppearanceChange", null);
                            // The key is closed before the value is converted, so the handle is
                            // released even if Convert.ToInt32 throws on a non-numeric value.
                            regkey.Close();
                            if (objAppearanceChange != null)
                            {
                                model = (Convert.ToInt32(objAppearanceChange.ToString()) == (int)ModelEnum.Aspire) ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                        // Any exception, such as a non-numeric value or denied access, is
                        // swallowed. The cached model, still None here, is returned, so a later
                        // access tries again.
                        return model;

                    }
                }
                return model;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PopUp_CreatePassword()
        {            
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // This must run after InitializeComponent because the labels it recolors are created
            // there.
            model = PopUp_CreatePassword.AppearanceChange;
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                lblContent.BackColor = Color.FromArgb(242, 242, 242);
                label3.BackColor = Color.FromArgb(242, 242, 242);
                label2.BackColor = Color.FromArgb(242, 242, 242);
                label1.BackColor = Color.FromArgb(242, 242, 242);
                label4.BackColor = Color.FromArgb(242, 242, 242);

                lblContent.ForeColor = Color.FromArgb(0, 0, 0);
                label3.ForeColor = Color.FromArgb(0, 0, 0);
                label2.ForeColor = Color.FromArgb(0, 0, 0);
                label1.ForeColor = Color.FromArgb(0, 0, 0);
                label4.ForeColor = Color.FromArgb(0, 0, 0);
                
            }
            else
            {
               
                // This branch handles both TravelMate and None, so a missing or unreadable
                // registry value ends up with this blue-grey scheme.
                this.BackColor = Color.FromArgb(194, 207, 218);
                lblContent.BackColor = Color.FromArgb(194, 207, 218);
                label3.BackColor = Color.FromArgb(194, 207, 218);
                label2.BackColor = Color.FromArgb(194, 207, 218);
                label1.BackColor = Color.FromArgb(194, 207, 218);
                label4.BackColor = Color.FromArgb(194, 207, 218);

                lblContent.ForeColor = Color.FromArgb(3, 62, 104);
                label3.ForeColor = Color.FromArgb(3, 62, 104);
                label2.ForeColor = Color.FromArgb(3, 62, 104);
                label1.ForeColor = Color.FromArgb(3, 62, 104);
                label4.ForeColor = Color.FromArgb(3, 62, 104);

                // Only this scheme recolors the button text. Under the other scheme the button
                // keeps the black text set in InitializeComponent.
                this.btnOK.ForeColor = Color.FromArgb(255, 255, 255);
                
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_CreatePassword));
            this.lblContent = new Alririo.Empowering.Windows.Forms.Label();
            this.label4 = new Alririo.Empowering.Windows.Forms.Label();
            this.newPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.confirmPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.hintPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.label3 = new Alririo.Empowering.Windows.Forms.Label();
            this.label2 = new Alririo.Empowering.Windows.Forms.Label();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.btnOK = new Alririo.Empowering.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.lblContent.DrawLine = false;
            resources.ApplyResources(this.lblContent, "lblContent");
            this.lblContent.ForeColor = System.Drawing.Color.Black;
            this.lblContent.Image = null;
            this.lblContent.Image2 = null;
            this.lblContent.ImageCount = 0;
            this.lblContent.Name = "lblContent";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label4.DrawLine = false;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Image = null;
            this.label4.Image2 = null;
            this.label4.ImageCount = 0;
            this.label4.Name = "label4";
            // 
            // newPasswordTextBox
            // 
            resources.ApplyResources(this.newPasswordTextBox, "newPasswordTextBox");
            this.newPasswordTextBox.ForeColor = System.Drawing.Color.Black;
            this.newPasswordTextBox.Name = "newPasswordTextBox";
            this.newPasswordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.newPasswordTextBox_KeyDown);
            // 
            // confirmPasswordTextBox
            // 
            resources.ApplyResources(this.confirmPasswordTextBox, "confirmPasswordTextBox");
            this.confirmPasswordTextBox.ForeColor = System.Drawing.Color.Black;
            this.confirmPasswordTextBox.MaximumSize = new System.Drawing.Size(104, 20);
            this.confirmPasswordTextBox.MinimumSize = new System.Drawing.Size(104, 20);
            this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
            this.confirmPasswordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.confirmPasswordTextBox_KeyDown);
            // 
            // hintPasswordTextBox
            // 
            resources.ApplyResources(this.hintPasswordTextBox, "hintPasswordTextBox");
            this.hintPasswordTextBox.ForeColor = System.Drawing.Color.Black;
            this.hintPasswordTextBox.Name = "hintPasswordTextBox";
            this.hintPasswordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hintPasswordTextBox_KeyDown);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label3.DrawLine = false;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Image = null;
            this.label3.Image2 = null;
            this.label3.ImageCount = 0;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label2.DrawLine = false;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Image = null;
            this.label2.Image2 = null;
            this.label2.ImageCount = 0;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label1.DrawLine = false;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Image = null;
            this.label1.Image2 = null;
            this.label1.ImageCount = 0;
            this.label1.Name = "label1";
            // 
            // btnOK
            // 
            this.btnOK.AutoResizeWithText = true;
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btnOK.ButtonIcon = null;
            this.btnOK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.Name = "btnOK";
            this.btnOK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.newPasswordTextBox);
            this.Controls.Add(this.confirmPasswordTextBox);
            this.Controls.Add(this.hintPasswordTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblContent);
            this.Name = "PopUp_CreatePassword";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            CheckPassword();
        }

        /// <summary>
        /// The three text box values go to PasswordManager, and the returned code selects a
        /// resource string for the status dialog. Any code not listed in the switch leaves that
        /// dialog's content unset, but the dialog is still shown.
        /// </summary>
        private void CheckPassword()
        {
            Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult ret;
            Alririo.Empowering.Framework.PasswordSetting.PasswordManager pwdManager = new PasswordManager();
            // Strings are looked up under base name eRecovery.myRes in the assembly that defines
            // eRecovery_UserCtl_Password, using the current UI culture.
            ResourceManager resourceManager = new ResourceManager("eRecovery.myRes", typeof(eRecovery_UserCtl_Password).Assembly);
            PopUp_PasswordStatus passwordStatus = new PopUp_PasswordStatus();

            ret = pwdManager.CreateNewPassword(this.newPasswordTextBox.Text, this.confirmPasswordTextBox.Text, hintPasswordTextBox.Text);
            switch (ret)
            {
                case Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult.pwdCreateOK:
                    passwordStatus.SetContent(resourceManager.GetString("CreatePasswordOK"));
                    break;
                case Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult.pwdErrLength:
                    passwordStatus.SetContent(resourceManager.GetString("ChangePasswordErrLength"));
                    break;
                case Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult.pwdUnMatch:
                    passwordStatus.SetContent(resourceManager.GetString("ChangePasswordUnMatch"));
                    break;
                case Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult.pwdInvalidChar:
                    passwordStatus.SetContent(resourceManager.GetString("ChangePasswordInvalidChar"));
                    break;
            }


            // All three fields are cleared on every outcome, success included, and focus returns
            // to the new-password box. After a failure the user must therefore retype everything.
            ResetUI();
            passwordStatus.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once the modal call returns.
            passwordStatus.Dispose();
            if (ret == Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult.pwdCreateOK)
            {
                // Setting DialogResult on a modal form closes it with OK. On any failure the
                // dialog stays open for another attempt.
                this.DialogResult = DialogResult.OK;
            }

        }

        private void ResetUI()
        {
            newPasswordTextBox.Focus();
            this.newPasswordTextBox.Clear();
            this.confirmPasswordTextBox.Clear();
            this.hintPasswordTextBox.Clear();
        }

        private void ApplyUILangSetting()
        {
            // Apply UI language setting
            string culturename = Thread.CurrentThread.CurrentCulture.Parent.Name;
            // Sets the thread's UI culture to the parent of the current culture, so "fr-FR"
            // becomes "fr". The result is also kept in the culture field.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culturename);
            this.culture = CultureInfo.CurrentUICulture;
        }

        protected override void OnBtnClose(object sender, EventArgs e)
        {
            // The key is opened writable under the current user. If it does not exist, nothing is
            // written, but the close still goes ahead.
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\Main", true);

            if (key != null)
            {
                // Stores the integer value of CloseType.CLOSETYPE_NORMAL together with AppFeaFlag
                // = 1 before the base class handles the close.
                key.SetValue("Launch_Type", ((int)(CloseType.CLOSETYPE_NORMAL)));
                key.SetValue("AppFeaFlag", 1);
                key.Close();
            }

            base.OnBtnClose(sender, e);
        }

        /// <summary>
        /// Enter in this box runs the same validation as clicking OK. The two other KeyDown
        /// handlers below behave identically for their own boxes.
        /// </summary>
        private void newPasswordTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CheckPassword();
            }
        }

        private void confirmPasswordTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CheckPassword();
            }
        }

        private void hintPasswordTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CheckPassword();
            }
        }
    }
}
