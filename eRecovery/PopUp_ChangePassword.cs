/*
 * Lets the user change an existing password through four boxes: the current, new, confirm and hint
 * values. The OK button and the Enter key in any box both run CheckPassword. CheckPassword hands
 * the texts to PasswordManager, shows the localized outcome in a separate status dialog and clears
 * the boxes. Only a successful change sets the OK dialog result, and Cancel sets Cancel. The
 * constructor recolours labels and buttons from a registry-backed appearance model cached in this
 * class's own static field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alririo.Empowering.Framework.PasswordSetting;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;

namespace eRecovery
{
    #region CLASS: PopUp_ChangePassword - The class of PopUp message GUI
    /// <summary>
    /// The class of eRecovery PopUp Password Change
    /// </summary>
    public class PopUp_ChangePassword : Dialog
    {
        #region Variables - Local to this class
        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private Alririo.Empowering.Windows.Forms.Label label4;
        private Alririo.Empowering.Windows.Forms.TextBox newPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.TextBox confirmPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.TextBox hintPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.TextBox oriPasswordTextBox;
        private Alririo.Empowering.Windows.Forms.Label label3;
        private Alririo.Empowering.Windows.Forms.Label label2;
        private Alririo.Empowering.Windows.Forms.Label label1;
        private Alririo.Empowering.Windows.Forms.Label label_Desp;
        private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
        private System.Globalization.CultureInfo culture = null;
        private Container components = null;
        /// <summary>
        /// Static fields belong to each class, so this cache is separate from the one in
        /// PopUp_AccountError; None means no value has been read yet.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;
        #endregion

        /// <summary>
        /// Reads the registry only while the cache is None. A stored 1 gives Aspire and any other
        /// integer gives TravelMate; a missing key, a missing value or an unparsable string leaves
        /// None, so the next call tries again.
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
                            key.Close();

                            if (value != null)
                            {
                                model = (1 == Convert.ToInt32(value.ToString()) ? ModelEnum.Aspire : ModelEnum.TravelMate);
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

        #region CONSTRUCTOR: PopUp_ChangePassword()
        /// <summary>
        /// The constructor of PopUp_ChangePassword class
        /// </summary>
        public PopUp_ChangePassword()
        {
            // The controls must exist before the colour overrides below can reach them.
            InitializeComponent();

            model = AppearanceChange;

            // None and TravelMate both take the blue-grey branch.
            if (model == ModelEnum.Aspire)
            {
                // main
                this.BackColor = Color.FromArgb(242, 242, 242);

                // lable back
                this.label_Desp.BackColor = Color.FromArgb(242, 242, 242);
                this.label3.BackColor = Color.FromArgb(242, 242, 242);
                this.label2.BackColor = Color.FromArgb(242, 242, 242);
                this.label1.BackColor = Color.FromArgb(242, 242, 242);
                this.label4.BackColor = Color.FromArgb(242, 242, 242);

                // desp
                this.label_Desp.ForeColor = Color.FromArgb(0, 0, 0);
                this.label3.ForeColor = Color.FromArgb(0, 0, 0);
                this.label2.ForeColor = Color.FromArgb(0, 0, 0);
                this.label1.ForeColor = Color.FromArgb(0, 0, 0);
                this.label4.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                // main
                this.BackColor = Color.FromArgb(194, 207, 218);

                // lable back
                this.label_Desp.BackColor = Color.FromArgb(194, 207, 218);
                this.label3.BackColor = Color.FromArgb(194, 207, 218);
                this.label2.BackColor = Color.FromArgb(194, 207, 218);
                this.label1.BackColor = Color.FromArgb(194, 207, 218);
                this.label4.BackColor = Color.FromArgb(194, 207, 218);

                // desp
                this.label_Desp.ForeColor = Color.FromArgb(3, 62, 104);
                this.label3.ForeColor = Color.FromArgb(3, 62, 104);
                this.label2.ForeColor = Color.FromArgb(3, 62, 104);
                this.label1.ForeColor = Color.FromArgb(3, 62, 104);
                this.label4.ForeColor = Color.FromArgb(3, 62, 104);

                // confirm / cancel
                this.btn_OK.ForeColor = Color.FromArgb(255, 255, 255);
                // Along with btn_OK above, the caption turns white only in this branch; under
                // Aspire both buttons keep the designer's black text.
                this.btn_Cancel.ForeColor = Color.FromArgb(255, 255, 255);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_ChangePassword));
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.label4 = new Alririo.Empowering.Windows.Forms.Label();
            this.newPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.confirmPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.hintPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.oriPasswordTextBox = new Alririo.Empowering.Windows.Forms.TextBox();
            this.label3 = new Alririo.Empowering.Windows.Forms.Label();
            this.label2 = new Alririo.Empowering.Windows.Forms.Label();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.label_Desp = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.SuspendLayout();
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
            // oriPasswordTextBox
            // 
            resources.ApplyResources(this.oriPasswordTextBox, "oriPasswordTextBox");
            this.oriPasswordTextBox.ForeColor = System.Drawing.Color.Black;
            this.oriPasswordTextBox.Name = "oriPasswordTextBox";
            this.oriPasswordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.oriPasswordTextBox_KeyDown);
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
            // label_Desp
            // 
            this.label_Desp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Desp.DrawLine = false;
            resources.ApplyResources(this.label_Desp, "label_Desp");
            this.label_Desp.ForeColor = System.Drawing.Color.Black;
            this.label_Desp.Image = null;
            this.label_Desp.Image2 = null;
            this.label_Desp.ImageCount = 0;
            this.label_Desp.Name = "label_Desp";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AutoResizeWithText = true;
            this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // PopUp_ChangePassword
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.newPasswordTextBox);
            this.Controls.Add(this.confirmPasswordTextBox);
            this.Controls.Add(this.hintPasswordTextBox);
            this.Controls.Add(this.oriPasswordTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Desp);
            this.Name = "PopUp_ChangePassword";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region BUTTON EVENT: btn_OK - OK button
        /// <summary>
        /// Follows the same path as pressing Enter in any of the four text boxes.
        /// </summary>
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            CheckPassword();
        }

        /// <summary>
        /// The result starts as OK but both branches reassign it before the final check, so only a
        /// real OK from ChangePassword can set the dialog result.
        /// </summary>
        private void CheckPassword()
        {
            PasswordManager passwordManage = new PasswordManager();
            PasswordManager.PwdReturnResult returnResult = PasswordManager.PwdReturnResult.OK;
            // Messages come from the eRecovery.myRes resources in the assembly that contains
            // eRecovery_UserCtl_Password, and GetString looks them up under the thread's current
            // UI culture.
            System.Resources.ResourceManager rm =
                new System.Resources.ResourceManager("eRecovery.myRes",
                typeof(eRecovery_UserCtl_Password).Assembly);

            //如果存在密码则修改密码
            if (passwordManage.PasswordExists())
            {
                // PasswordManager does the validation; the four texts are passed as typed, and its
                // result selects the message shown.
                returnResult = passwordManage.ChangePassword(oriPasswordTextBox.Text, newPasswordTextBox.Text,
                    confirmPasswordTextBox.Text, hintPasswordTextBox.Text);
                // A new status dialog is created for every attempt; a result not listed in the
                // switch leaves its content unset, and it is still shown.
                PopUp_PasswordStatus passwordChangeStatus = new PopUp_PasswordStatus();
                switch (returnResult)
                {
                    case PasswordManager.PwdReturnResult.OK:
                        passwordChangeStatus.SetContent(rm.GetString("ChangePasswordOK"));
                        break;
                    case PasswordManager.PwdReturnResult.NewPasswordInvalidLength:
                        passwordChangeStatus.SetContent(rm.GetString("ChangePasswordErrLength"));
                        break;
                    case PasswordManager.PwdReturnResult.NewPasswordUnMatchConfirmPassword:
                        passwordChangeStatus.SetContent(rm.GetString("ChangePasswordUnMatch"));
                        break;
                    case PasswordManager.PwdReturnResult.WrongPassword:
                        passwordChangeStatus.SetContent(rm.GetString("ChangePasswordWrongPassword"));
                        break;
                    case PasswordManager.PwdReturnResult.NewPasswordInvalidChar:
                        passwordChangeStatus.SetContent(rm.GetString("ChangePasswordInvalidChar"));
                        break;
                    default:
                        break;
                }
                // The boxes are cleared on every outcome, success included, before the status
                // dialog opens, so after a failure every field must be typed again.
                ResetUI();
                // Shown modally with this form as owner, and disposed as soon as it closes.
                passwordChangeStatus.ShowDialog(this);
                passwordChangeStatus.Dispose();
            }
            else
            {
                // Writes an INI-style marker (section Error) to a fixed file path instead of
                // showing a dialog, and keeps the dialog open as a failed change does.
                returnResult = PasswordManager.PwdReturnResult.WrongPassword;
                Alririo.Empowering.WIN32.WritePrivateProfileString("Error", "Password module is crashed", "1",
                    @"C:\Alririo\Empowering Technology\eRecovery\UIError.txt");
            }

            // Setting DialogResult closes a form shown with ShowDialog, so after any failure the
            // form stays open for another try.
            if (returnResult == PasswordManager.PwdReturnResult.OK)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #region BUTTON EVENT: btn_Cancel - Cancel button
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // Ends a modal showing with Cancel and leaves the password unchanged.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region APPLY Functions: ApplyUILangSetting
        private void ApplyUILangSetting()
        {
            // Takes the parent of the current culture, so en-US becomes en, and makes it the
            // thread's UI culture.
            string uiLangStr = System.Threading.Thread.CurrentThread.CurrentCulture.Parent.Name;
            System.Threading.Thread.CurrentThread.CurrentUICulture =
                new System.Globalization.CultureInfo(uiLangStr);
            this.culture = System.Globalization.CultureInfo.CurrentUICulture;
        }
        #endregion
        /// <summary>
        /// Puts focus back in the current-password box, then empties all four fields, the hint
        /// included.
        /// </summary>
        private void ResetUI()
        {
            this.oriPasswordTextBox.Focus();
            oriPasswordTextBox.Clear();
            newPasswordTextBox.Clear();
            confirmPasswordTextBox.Clear();
            hintPasswordTextBox.Clear();
        }

        /// <summary>
        /// Enter submits from this box, and the three handlers below repeat the same check for the
        /// other boxes.
        /// </summary>
        private void oriPasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                CheckPassword();
        }

        private void newPasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                CheckPassword();
        }

        private void confirmPasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                CheckPassword();
        }

        private void hintPasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                CheckPassword();
        }
    }
    #endregion
}
