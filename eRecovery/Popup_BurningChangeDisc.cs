/*
 * Modal popup that shows a caller-supplied message and, optionally, an expandable error report
 * built from registry values and a log file. OK posts the stored disc number to the window found
 * by title. Cancel first asks for confirmation through a PopUp_Abort_MakeDisc dialog and only then
 * posts an abort code and closes. Colors follow the same registry setting as PopUp_CheckChange,
 * read through this class's own static cache. The report is two header lines, error code and
 * description, followed by the lines of a burn or verify log chosen by the code's range.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Alririo.Empowering;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace eRecovery
{
    public class Popup_BurningChangeDisc : Alririo.Empowering.Windows.Forms.Dialog
    {
        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }
        /// <summary>
        /// Resolves the scheme lazily, as PopUp_CheckChange.AppearanceChange does: value 1 maps to
        /// the grey-scheme member and any other integer to the other one. A missing key, a missing
        /// value or unparsable text leaves None, so the next get reads the registry again.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey hkml = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (hkml != null)
                        {
                            Object objRes = hkml.GetValue("AppearanceChange", null);
                            hkml.Close();
                            if (objRes != null)
                            {
                                model = Convert.ToInt32(objRes.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        return model;
                    }
                }
                return model;
            }
        }

        private Alririo.Empowering.Windows.Forms.Button btn_OK;
        private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
        private Alririo.Empowering.Windows.Forms.Label label_Desp;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Looked up by title again before each post rather than cached at construction.
        /// </summary>
        private int eRecovery_hWnd;
        private System.Windows.Forms.LinkLabel linkLabel_detail;
        private Alririo.Empowering.Windows.Forms.TextBox textBox_ErrDesp;

        /// <summary>
        /// Opaque value from the caller, sent unchanged as lParam with the OK message.
        /// </summary>
        private int m_discNum;
        /// <summary>
        /// Static and shared by all instances; None means not yet resolved.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;
        public Popup_BurningChangeDisc(string sDesp, int lParamValue, bool bShowErrorReason)
        {
            m_discNum = lParamValue;
            InitializeComponent();
            model = Popup_BurningChangeDisc.AppearanceChange;
            // None takes the else branch, so an unresolved setting gets the blue scheme and white
            // button text.
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                this.label_Desp.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                this.label_Desp.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = Color.FromArgb(194, 207, 218);
                this.label_Desp.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                this.label_Desp.ForeColor = Color.FromArgb(3, 62, 104);

                this.btn_OK.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
                this.btn_Cancel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }

            // The detail box starts disabled and is enabled only while the link has expanded the
            // dialog.
            textBox_ErrDesp.Enabled = false;
            label_Desp.Text = sDesp;

            if (bShowErrorReason)
            {
                int errCode;
                // A missing key or ErrCode value yields 0, which later skips the log and shows the
                // default description; a value that is not an integer throws out of the
                // constructor.
                RegistryKey hkcu = Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\Main", true);
                if (hkcu == null || hkcu.GetValue("ErrCode") == null)
                    errCode = 0;
                else
                    errCode = Convert.ToInt32(hkcu.GetValue("ErrCode").ToString());
                if (hkcu != null)
                    hkcu.Close();

                string tmpStr = FindErrorDescription(errCode);

                //read bmlog include Error description.
                string[] newLines;
                string[] addLines;
                int idx = 0;
                string strPath;
                // The log's drive letter comes from 3rdDisk_Drive under HKLM, falling back to D
                // when the key or value is absent.
                RegistryKey hklm = Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery\Main", false);
                if (hklm == null || hklm.GetValue("3rdDisk_Drive") == null)
                    strPath = "D";
                else
                    strPath = hklm.GetValue("3rdDisk_Drive").ToString();
                if (hklm != null)
                    hklm.Close();

                strPath += ":\\erData";

                // Codes 9001–9007 read the verify log and all others read the burn log. E.g. code
                // 9006 with drive E gives E:\erData\bm_verifylog.txt, and code 1003 with no drive
                // value gives D:\erData\bm_burnlog.txt.
                if (errCode >= 9001 && errCode <= 9007)
                    strPath += "\\bm_verifylog.txt";
                else
                    strPath += "\\bm_burnlog.txt";

                // The log is appended only when a nonzero code exists and the file is there;
                // otherwise the box holds just the two header lines.
                if (errCode != 0 && File.Exists(strPath))
                {
                    addLines = ReadErrorLog(strPath);
                    // Two extra slots at the front hold the header lines, so log line i lands at
                    // index i + 2; a 3-line log gives a 5-line array.
                    newLines = new string[addLines.Length + 2];
                    foreach (string s in addLines)
                    {
                        newLines[idx + 2] = s;
                        idx++;
                    }
                }
                else
                    newLines = new string[2];

                // 0 has no entry in FindErrorDescription, so with no stored code these read "Error
                // Code: 0" and the default text.
                newLines[0] = "Error Code: " + errCode;
                newLines[1] = "Description: " + tmpStr;

                textBox_ErrDesp.Lines = newLines;
                // The link is the only way to expand the dialog to the report; when no report is
                // built it is hidden, so nothing can be expanded.
                linkLabel_detail.Visible = true;
            }
            else
            {
                linkLabel_detail.Visible = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Popup_BurningChangeDisc));
            this.label_Desp = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.linkLabel_detail = new System.Windows.Forms.LinkLabel();
            this.textBox_ErrDesp = new Alririo.Empowering.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label_Desp
            // 
            this.label_Desp.BackColor = Color.FromArgb(194, 207, 218);
            this.label_Desp.DrawLine = false;
            resources.ApplyResources(this.label_Desp, "label_Desp");
            this.label_Desp.ForeColor = System.Drawing.Color.Black;
            this.label_Desp.Image = null;
            this.label_Desp.Image2 = null;
            this.label_Desp.ImageCount = 0;
            this.label_Desp.Name = "label_Desp";
            // 
            // btn_OK
            // 
            this.btn_OK.AutoResizeWithText = true;
            this.btn_OK.BackColor = Color.FromArgb(242, 242, 242);
            this.btn_OK.ButtonIcon = null;
            this.btn_OK.DisableTextColor = Color.FromArgb(231, 242, 247);
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.ForeColor = System.Drawing.Color.Black;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AutoResizeWithText = true;
            this.btn_Cancel.BackColor = Color.FromArgb(242, 242, 242);
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = Color.FromArgb(231, 242, 247);
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // linkLabel_detail
            // 
            resources.ApplyResources(this.linkLabel_detail, "linkLabel_detail");
            this.linkLabel_detail.Name = "linkLabel_detail";
            this.linkLabel_detail.TabStop = true;
            this.linkLabel_detail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_detail_LinkClicked);
            // 
            // textBox_ErrDesp
            // 
            resources.ApplyResources(this.textBox_ErrDesp, "textBox_ErrDesp");
            this.textBox_ErrDesp.ForeColor = Color.Black;
            this.textBox_ErrDesp.Name = "textBox_ErrDesp";
            // 
            // PopUp_BurningChangeDisc
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBox_ErrDesp);
            this.Controls.Add(this.linkLabel_detail);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.label_Desp);
            this.Name = "Popup_BurningChangeDisc";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Popup_BurningChangeDisc_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The confirmation dialog is modal and owned by this popup; any result other than OK
            // leaves this popup open.
            PopUp_Abort_MakeDisc abort_makeDisc = new PopUp_Abort_MakeDisc();
            abort_makeDisc.ShowDialog(this);
            if (abort_makeDisc.DialogResult == DialogResult.OK)
            {
                eRecovery_hWnd = WIN32.FindWindow(null, "testERecovery");
                // The window is looked up again right before posting, and lParam carries 0.
                WIN32.PostMessage(eRecovery_hWnd, 11000 + 100 + 23, 60023, 0);                
                this.DialogResult = DialogResult.Cancel;
            }
            // Disposed whether or not the abort was confirmed.
            abort_makeDisc.Dispose();
        }

        /// <summary>
        /// Maps codes in two blocks, 1000–1022 and 9001–9007, to fixed English text; every other
        /// value, 0 included, falls to the default.
        /// </summary>
        private string FindErrorDescription(int errCode)
        {
            string errDesp;
            switch (errCode)
            {
                case 1000:
                        errDesp = "Unknown error";
                        break;
                case 1001:
                        errDesp = "Recovered error";
                        break;
                case 1002:
                        errDesp = "CD drive is not ready";
                        break;
                case 1003:
                        errDesp = "Medium error";
                        break;
                case 1004:
                        errDesp = "Hardware error";
                        break;
                case 1005:
                        errDesp = "Illegal request";
                        break;
                case 1006:
                        errDesp = "Unit attention";
                        break;
                case 1007:
                        errDesp = "Blank check";
                        break;
                case 1008:
                        errDesp = "Vendor specific";
                        break;
                case 1009:
                        errDesp = "Aborted command";
                        break;
                case 1010:
                        errDesp = "Volume overflow";
                        break;
                case 1011:
                        errDesp = "Miscompare";
                        break;
                case 1012:
                        errDesp = "Data buffer under run";
                        break;
                case 1013:
                        errDesp = "The CD is incompatible with the current writing";
                        break;
                case 1014:
                        errDesp = "CD Writing error";
                        break;
                case 1015:
                        errDesp = "Medium not present";
                        break;
                case 1016:
                        errDesp = "Error during reading disc";
                        break;
                case 1017:
                        errDesp = "Medium changed";
                        break;
                case 1018:
                        errDesp = "Out of free disc space";
                        break;
                case 1019:
                        errDesp = "Disc is full";
                        break;
                case 1020:
                        errDesp = "Database file not found";
                        break;
                case 1021:
                        errDesp = "Header is corrupt";
                        break;
                case 1022:
                        errDesp = "Checksum incorrect";
                        break;
                case 9001:
                        errDesp = "Fail to find window handle of eRecovery";
                        break;
                case 9002:
                        errDesp = "Fail to get the burner's drive letter";
                        break;
                case 9003:
                        errDesp = "Fail to refresh the content of ODD";
                        break;
                case 9004:
                        errDesp = "Fail to enumerate file list in ODD";
                        break;
                case 9005:
                        errDesp = "The file count in ODD is not the same as source directory on harddisk";
                        break;
                case 9006:
                        errDesp = "The CRC32 values of ODD files are different from the source's.";
                        break;
                case 9007:
                        errDesp = "Fail to calculate the CRC32 value of specific file due to corrupted files or unreadable files.";
                        break;
                default:
                        errDesp = "Uknown error";
                        break;
            }

            return errDesp;
        }

        /// <summary>
        /// Returns every line of the file; if the file is missing it returns a 50-slot array whose
        /// first entry is empty and whose other entries are null.
        /// </summary>
        private static string[] ReadErrorLog(string path)
        {
            string[] strLines = new string[50];

            if (File.Exists(path))
            {
                strLines = File.ReadAllLines(path);
            }
            else
            {
                strLines[0] = "";
            }

            return strLines;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            eRecovery_hWnd = WIN32.FindWindow(null, "testERecovery");
            // Sends the disc number received by the constructor as lParam, then closes with OK.
            WIN32.PostMessage(eRecovery_hWnd, 11000 + 100 + 23, 60022, this.m_discNum);
            this.DialogResult = DialogResult.OK;  
        }

        private void linkLabel_detail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The height toggles between 218 (collapsed) and 401 (expanded) at a fixed width of
            // 448. Any height other than exactly 218 counts as expanded, so in that case the first
            // click collapses.
            if (this.Size.Height == 218)
            {
                textBox_ErrDesp.Enabled = true;
                this.Size = new Size(448, 401);
            }
            else
            {
                textBox_ErrDesp.Enabled = false;
                this.Size = new Size(448, 218);
            }
        }

        private void Popup_BurningChangeDisc_Load(object sender, EventArgs e)
        {
        }
    }
}
