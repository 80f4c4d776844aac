/*
 * Asks the user for a password, with fingerprint verification as a second way in, and stores the
 * accepted password. When the form is shown it checks for a fingerprint profile and reads and
 * decrypts the banked password. If that password is usable, it starts native verification, passing
 * an encrypted timestamp and a callback. The native side answers through CallbackFunction with an
 * encrypted result, which is decrypted and matched against that timestamp before a result code
 * decides whether the password is filled in and submitted. Typed passwords also go through
 * ClickOKAction, which checks the password and, on success, stores it encrypted, sets DialogResult
 * to Yes and disposes the form. Each native-library and FPFunction call is routed to a 32-bit or
 * 64-bit variant by bis32Bit.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Globalization;
using System.Threading;

namespace eRecovery
{
    public partial class frm_EnterPWD_WithFP : Form
    {
        /// <summary>
        /// Password type passed to FPVerify on every verification request.
        /// </summary>
        private const int PWD_TYPE = 0;
        /// <summary>
        /// Key given to both the native encrypt and decrypt calls, so the timestamp sent out and
        /// the result read back must use the same key.
        /// </summary>
        private const string KEY_INIT = "YOUR_CRYPT_KEY_HERE";

        /// <summary>
        /// Appearance chosen from the registry; None means not read yet, or not found.
        /// </summary>
        public enum ModelEnum
        {
            None = 0,
            Aspire,
            TravelMate
        };
        
        /// <summary>
        /// Each native entry point is declared twice, once per DLL bitness, under the same
        /// EntryPoint name; callers pick the 32 or 64 suffix through bis32Bit.
        /// </summary>
        [DllImport("VMC3KAPI.dll", EntryPoint = "SetOnFPResultProc", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOnFPResultProc32(CallBackDelegate aDelegate);

        [DllImport("VMC3KAPI.dll", EntryPoint = "FPVerify", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FPVerify32(CallBackDelegate aDelegate, int aPwdType, String aEncryptTimeStamp, int aEncryptTimeStampLength);

        [DllImport("VCryptAPI.dll", EntryPoint = "EnCryptData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnCryptData32(String aKEY, String adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        [DllImport("VCryptAPI.dll", EntryPoint = "DeCryptData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DeCryptData32(String aKEY, String adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        [DllImport("VMC3KAPI_64.dll", EntryPoint = "SetOnFPResultProc", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOnFPResultProc64(CallBackDelegate aDelegate);

        [DllImport("VMC3KAPI_64.dll", EntryPoint = "FPVerify", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FPVerify64(CallBackDelegate aDelegate, int aPwdType, String aEncryptTimeStamp, int aEncryptTimeStampLength);

        [DllImport("VCryptAPI_64.dll", EntryPoint = "EnCryptData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnCryptData64(String aKEY, String adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        [DllImport("VCryptAPI_64.dll", EntryPoint = "DeCryptData", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DeCryptData64(String aKEY, String adat, int aDataLen, StringBuilder aCryptData, ref int aSize);


        ComponentResourceManager resources = new ComponentResourceManager(typeof(frm_EnterPWD_WithFP));

        /// <summary>
        /// A 4-byte IntPtr means a 32-bit process, so only the 32-bit DLLs and FPFunction can be
        /// loaded.
        /// </summary>
        public bool bis32Bit = (System.IntPtr.Size == 4);

        /// <summary>
        /// Source of the localized FP_* strings shown in label_FPDesp.
        /// </summary>
        System.Resources.ResourceManager rm = new System.Resources.ResourceManager("eRecovery.myRes", typeof(frm_EnterPWD_WithFP).Assembly);

        /// <summary>
        /// Decrypted banked password set in the Shown handler; CallbackFunction prefers it over a
        /// fresh read from the password bank.
        /// </summary>
        String szETFPassword = "";

        /// <summary>
        /// Only one of these two is created, matching bis32Bit; the other stays null.
        /// </summary>
        private FPFunction instFPFuncs32;
        private FPFunction_64 instFPFuncs64;

        /// <summary>
        /// Shape of the native result callback: an encrypted result string and its length.
        /// </summary>
        public delegate void CallBackDelegate(string aResultCode, int ResultLen);
        public static CallBackDelegate myDelegate;

        /// <summary>
        /// Plain timestamp of the latest verification request; CallbackFunction compares it with
        /// the first 14 characters of the decrypted result.
        /// </summary>
        private String FTimeStamp;
        /// <summary>
        /// Keeps the callback delegate referenced from a field so it is not garbage-collected while
        /// native code may still call it; it is set to null when verification ends or the form
        /// closes.
        /// </summary>
        private CallBackDelegate _Delegate = null;
        private CultureInfo culture;
        /// <summary>
        /// Static cache shared by all instances, filled lazily by AppearanceChange.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;


        public frm_EnterPWD_WithFP()
        {
            // The UI culture is captured once, and every resource lookup uses it.
            culture = CultureInfo.CurrentUICulture;

            InitializeComponent();
            // Runs after InitializeComponent because the designer defaults are overwritten below
            // according to the registry-chosen appearance.
            model = AppearanceChange;
            if (model == ModelEnum.Aspire)
            {
                BackColor = Color.FromArgb(242, 242, 242);
                label_EnterPED.BackColor = Color.FromArgb(242, 242, 242);
                label_PWD.BackColor = Color.FromArgb(242, 242, 242);
                label_EnterPED.ForeColor = Color.FromArgb(0, 0, 0);
                label_PWD.ForeColor = Color.FromArgb(0, 0, 0);
                label_FPDesp.ForeColor = Color.FromArgb(0, 0, 0);
                pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
            }
            else
            {
                BackColor = Color.FromArgb(194, 207, 218);
                label_EnterPED.BackColor = Color.FromArgb(194, 207, 218);
                label_PWD.BackColor = Color.FromArgb(194, 207, 218);
                label_EnterPED.ForeColor = Color.FromArgb(3, 62, 104);
                label_PWD.ForeColor = Color.FromArgb(3, 62, 104);
                label_FPDesp.ForeColor = Color.FromArgb(3, 62, 104);
                btn_OK.ForeColor = Color.FromArgb(255, 255, 255);
                btn_Cancel.ForeColor = Color.FromArgb(255, 255, 255);
            }

            // Creates only the helper for the running bitness, and every later call branches on
            // the same flag.
            if (bis32Bit)
                instFPFuncs32 = new FPFunction();
            else
                instFPFuncs64 = new FPFunction_64();
        }

        /// <summary>
        /// Stops any pending native verification before dropping the callback and disposing the
        /// form, so no callback arrives for a form that is gone.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            if (bis32Bit)
                instFPFuncs32.AbortFPVerify();
            else
                instFPFuncs64.AbortFPVerify();

            _Delegate = null;
            this.Dispose();
        }

        /// <summary>
        /// Invoked by the native side with the encrypted verification result. Both buttons stay
        /// disabled while the result is handled and are re-enabled at the end or on a decrypt
        /// failure.
        /// </summary>
        public void CallbackFunction(string aResultCode, int ResultLen)
        {
            txtBox_PWD.Text = "";
            btn_OK.Enabled = false;
            btn_Cancel.Enabled = false;
            String source = FTimeStamp;
            int size = 1024;
            StringBuilder destSource = new StringBuilder(size);

            int ret = 0;

            // On success size is expected to hold the decrypted length, which is used below to cut
            // out the result code.
            if (bis32Bit)// 32 bit
                ret = DeCryptData32(KEY_INIT, aResultCode, ResultLen, destSource, ref size);
            else // 64 bit
                ret = DeCryptData64(KEY_INIT, aResultCode, ResultLen, destSource, ref size);

            // A non-zero return means decryption failed, so the result is ignored and the user can
            // try again.
            if (ret != 0)
            {
                btn_OK.Enabled = true;
                btn_Cancel.Enabled = true;
                return;
            }
            // The decrypted text must begin with the same 14 characters as FTimeStamp; a result
            // from another request, or one with a different key, fails this test and is reported
            // as unrecognized.
            String subStringData = destSource.ToString().Substring(0, 14); //first 14 value

            if (String.Equals(subStringData, source))
            {
                // Everything after index 15 is the result code. For example, a decrypted length of
                // 16 gives Substring(15, 1), a single character such as "0" or "5".
                String FPReturn = destSource.ToString().Substring(15, size - 15);
                // "0" fills in the password and submits it exactly as if OK were pressed.
                if (FPReturn == "0")
                {
                    label_FPDesp.Text = rm.GetString("FP_Recognized", culture);
                    pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll_OK;
                    // An empty szETFPassword means the Shown handler did not keep one, so the
                    // password is read straight from the bank instead.
                    if (szETFPassword == "")
                    {
                        String PWD;
                        if (bis32Bit)
                            PWD = instFPFuncs32.GetPWDFromPWDBank();
                        else
                            PWD = instFPFuncs64.GetPWDFromPWDBank();

                        txtBox_PWD.Text = PWD;
                        // Refresh paints the filled-in password before ClickOKAction may open a
                        // modal popup.
                        Refresh();
                    }
                    else
                    {
                        txtBox_PWD.Text = szETFPassword;
                        Refresh();
                    }
                    ClickOKAction();
                }
                else if (FPReturn == "5")
                {
                    label_FPDesp.Text = rm.GetString("FP_Unrecognized", culture);
                    pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll_Error;
                    Refresh();
                    Thread.Sleep(2000);
                    label_FPDesp.Text = rm.GetString("FP_Swipe", culture);
                    pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
                    Refresh();
                }
                else
                {
                    // Any other code silently resets to the swipe prompt.
                    txtBox_PWD.Text = "";
                    label_FPDesp.Text = rm.GetString("FP_Swipe", culture);
                    pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
                }
            }
            else
            {
                label_FPDesp.Text = rm.GetString("FP_Unrecognized", culture);
                pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll_Error;
                Refresh();
                Thread.Sleep(2000);
                label_FPDesp.Text = rm.GetString("FP_Swipe", culture);
                pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
                Refresh();
            }
            // The password box is cleared again whatever the outcome, so the filled-in password
            // does not stay visible.
            txtBox_PWD.Text = "";
            btn_OK.Enabled = true;
            btn_Cancel.Enabled = true;
        }
        /// <summary>
        /// Shared by the OK button, the Enter key and a recognized fingerprint. It checks the
        /// password in txtBox_PWD, and any exception is caught and leaves the form as it is.
        /// </summary>
        public void ClickOKAction()
        {
            try
            {
                Alririo.Empowering.Framework.PasswordSetting.PasswordManager manPW = new Alririo.Empowering.Framework.PasswordSetting.PasswordManager();

                bool bok = manPW.CheckPassword(txtBox_PWD.Text);
                if (!bok)
                {
                    PopUp_WrongPassword frmPopUp_WrongPWD = new PopUp_WrongPassword();
                    frmPopUp_WrongPWD.ShowDialog(this);
                    // Cancel on the wrong-password popup closes this form with Cancel; Yes opens
                    // the hint popup; Retry clears the box for another try.
                    if (frmPopUp_WrongPWD.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        _Delegate = null;
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                    else if (frmPopUp_WrongPWD.DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        PopUp_HintPassword frmPopUp_HintPWD = new PopUp_HintPassword();
                        frmPopUp_HintPWD.ShowDialog(this);
                        // Cancel on the hint popup also cancels this form; any other result resets
                        // the box for another try.
                        if (frmPopUp_HintPWD.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                        {
                            DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        }
                        else
                        {
                            txtBox_PWD.Text = "";
                            pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
                            txtBox_PWD.Focus();
                            Refresh();
                        }
                    }
                    else if (frmPopUp_WrongPWD.DialogResult == System.Windows.Forms.DialogResult.Retry)
                    {
                        txtBox_PWD.Text = "";
                        pictureBox_FPState.Image = GraphicResource.ET_FP_Enroll;
                        txtBox_PWD.Focus();
                        Refresh();
                    }
                }
                else
                {
                    // On a correct password, further callbacks are dropped, the password is stored
                    // encrypted through the helper, and the form reports Yes and disposes itself.
                    _Delegate = null;
                    string szPWD = manPW.Encrypto(txtBox_PWD.Text);
                    if (bis32Bit)
                        instFPFuncs32.eRySetPassword(szPWD);
                    else
                        instFPFuncs64.eRySetPassword(szPWD);

                    DialogResult = System.Windows.Forms.DialogResult.Yes;

                    this.Dispose();
                }
            }
            catch
            {
            }
        }
        private void txtBox_PWD_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like OK.
            if (e.KeyCode == Keys.Enter)
                ClickOKAction();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            ClickOKAction();
        }

        /// <summary>
        /// Starts fingerprint verification only if a profile exists and the decrypted banked
        /// password has at least 4 characters. Otherwise, or if reading it throws, for example on a
        /// null result, the fingerprint area is greyed out and only typed entry remains.
        /// </summary>
        private void frm_EnterPWD_WithFP_Shown(object sender, EventArgs e)
        {   
            if (bis32Bit)
            {
                if (instFPFuncs32.bProfileExist())
                {
                    szETFPassword = instFPFuncs32.GetPWDFromPWDBank();
                    Alririo.Empowering.Framework.PasswordSetting.PasswordManager manPW = new Alririo.Empowering.Framework.PasswordSetting.PasswordManager();
                    szETFPassword = manPW.Decrypto(szETFPassword);
                    try
                    {
                        if (szETFPassword.Length >= 4)
                        {
                            label_FPDesp.Text = rm.GetString("FP_Swipe", culture);
                            // The delegate must be assigned before VerifyFP, which passes it to
                            // the native FPVerify.
                            _Delegate = new CallBackDelegate(CallbackFunction);
                            VerifyFP();
                        }
                        else
                        {
                            pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                            label_FPDesp.Text = rm.GetString("FP_NotYet", culture);
                            label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                        }
                    }
                    catch
                    {
                        pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                        label_FPDesp.Text = rm.GetString("FP_NotYet", culture);
                        label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                    }
                }
                else
                {
                    pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                    label_FPDesp.Text = rm.GetString("FP_NotYet", culture);
                    label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                }

            }
            else
            {
                if (instFPFuncs64.bProfileExist())
                {
                    szETFPassword = instFPFuncs64.GetPWDFromPWDBank();
                    Alririo.Empowering.Framework.PasswordSetting.PasswordManager manPW = new Alririo.Empowering.Framework.PasswordSetting.PasswordManager();
                    szETFPassword = manPW.Decrypto(szETFPassword);
                    try
                    {
                        if (szETFPassword.Length >= 4)
                        {
                            label_FPDesp.Text = rm.GetString("FP_Swipe", culture);
                            _Delegate = new CallBackDelegate(CallbackFunction);
                            VerifyFP();
                        }
                        else
                        {
                            pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                            label_FPDesp.Text = rm.GetString("FP_NotYet", culture);
                            label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                        }

                    }
                    catch
                    {
                        pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                        label_FPDesp.Text = rm.GetString("FP_NotYet", culture);
                        label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                    }
                }
                else
                {
                    pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                    label_FPDesp.Text = rm.GetString("FP_NotYet", culture);
                    label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                }
            }

            // Set last, so the form is raised to topmost after the fingerprint setup.
            this.TopMost = true;
        }
        /// <summary>
        /// DoEvents first lets pending UI updates, such as the swipe prompt just set, be painted
        /// before the native call.
        /// </summary>
        public void VerifyFP()
        {
            System.Windows.Forms.Application.DoEvents();
            int size = 1024;
            StringBuilder destSource = new StringBuilder(size);

            String tim = "";
            int ret = 0;
            if (bis32Bit)
                tim = instFPFuncs32.GetCurrentTimeStamp();
            else
                tim = instFPFuncs64.GetCurrentTimeStamp();

            // Stored before the request is sent, so CallbackFunction has a timestamp to compare
            // against when the result arrives.
            FTimeStamp = tim;

            // size goes in as the buffer capacity of 1024 and is passed by ref, so the call can
            // report the encrypted length that FPVerify receives next.
            if (bis32Bit)
                instFPFuncs32.instEncryptData(KEY_INIT, tim, tim.Length, destSource, ref size);
            else
                instFPFuncs64.instEncryptData(KEY_INIT, tim, tim.Length, destSource, ref size);

            if (bis32Bit)
            {
                ret = FPVerify32(_Delegate, PWD_TYPE, destSource.ToString(), size);
                if (ret == 12) //NO-WORK
                {
                    label_FPDesp.Text = rm.GetString("FP_UnWork", culture);
                    label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                    pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                    return;
                }
            }
            else
            {
                ret = FPVerify64(_Delegate, PWD_TYPE, destSource.ToString(), size);
                if (ret == 12) //NO-WORK
                {
                    label_FPDesp.Text = rm.GetString("FP_UnWork", culture);
                    label_FPDesp.ForeColor = Color.FromArgb(180, 180, 180);
                    pictureBox_FPState.Image = GraphicResource.FP_BG_Disable;
                }
            }
        }

        /// <summary>
        /// Closing also drops the callback and aborts any native verification still in progress.
        /// </summary>
        private void frm_EnterPWD_WithFP_FormClosed(object sender, FormClosedEventArgs e)
        {
            _Delegate = null;
            if (bis32Bit)
                instFPFuncs32.AbortFPVerify();
            else
                instFPFuncs64.AbortFPVerify();
        }

        private void label_PWD_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads AppearanceChange from the registry only while the cached model is None. A value of
        /// 1 selects the first appearance and any other number selects the second.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey HKLM = Registry.LocalMachine;
                        // Opened read-only from the local-machine hive.
                        RegistryKey rkEmpowering = HKLM.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (rkEmpowering != null)
                        {
                            object oModel = rkEmpowering.GetValue("AppearanceChange", null);
                            rkEmpowering.Close();
                            // A missing key or value leaves model as None, so the next access
                            // reads the registry again.
                            if (oModel != null)
                            {
                                model = Convert.ToInt32(oModel.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }

                    }
                    catch
                    {
                        // A non-numeric value makes Convert.ToInt32 throw, and the model is
                        // returned unchanged, usually None.
                        return model;
                    }
                }
                return model;
            }

        }
    }
}
