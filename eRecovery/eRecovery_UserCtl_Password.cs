/*
 * Builds a panel whose two clickable controls both open the password-change dialog, with colours
 * picked from a registry-selected appearance and a version label with a tooltip of component
 * versions. The constructor runs the designer setup, recolours the labels from AppearanceChange,
 * turns on logging when a registry flag asks for it, and fills the version label and its tooltip.
 * Clicks are logged when logging is on, then PopUp_ChangePassword opens modally. The appearance
 * model and the tooltip are static, so all instances share them, and LogStart must set the log
 * folder before LogToFile writes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Security.Principal;
using Microsoft.Win32;
using Alririo.Empowering;

namespace eRecovery
{
	public class eRecovery_UserCtl_Password : Alririo.Empowering.Windows.Forms.UserControl
	{
        private Alririo.Empowering.Windows.Forms.Label label_UserBackupHist;
        private System.Windows.Forms.PictureBox picBox_SPLin1;
        private System.ComponentModel.IContainer components;
        private Alririo.Empowering.Windows.Forms.Label label1;
        private Alririo.Empowering.Windows.Forms.Label label_ChangePassword;
        private System.Windows.Forms.PictureBox picBox_SPLin2;
        /// <summary>
        /// Only used for the "SpLine" bitmap; the designer images come from a separate
        /// ComponentResourceManager and GraphicResource.
        /// </summary>
        ResourceManager rm = new ResourceManager("eRecovery.Resources.eRecoveryCommon", Assembly.GetExecutingAssembly());
        private Alririo.Empowering.Windows.Forms.Label label3;
        private Alririo.Empowering.Windows.Forms.Label lbl_version;
        private Alririo.Empowering.Windows.Forms.ImageButton imageButton_Password;
        private CultureInfo culture;
        /// <summary>
        /// Static, so one ToolTip object serves every instance; each new control resets its delays
        /// and attaches its own label text.
        /// </summary>
        private static ToolTip m_ToolTip;
        /// <summary>
        /// Set once in the constructor from NeedLog; both click handlers check it before writing to
        /// the log.
        /// </summary>
        private bool bLog = false;
        /// <summary>
        /// Fallback log folder, kept when the eRecovery key has no InstallPath or reading it
        /// throws.
        /// </summary>
        private string szLogPath = @"C:\Alririo\Empowering Technology\Logs";


        /// <summary>
        /// Notebook model family that selects the appearance.
        /// None : 0, Aspire : 1, TravelMate : 2
        /// </summary>
        public enum ModelEnum
		{
			None	   = 0,
			Aspire	   = 1, 
			TravelMate = 2, 
		};
		/// <summary>
		/// Cached across all instances; None means the registry has not yet given a usable value,
		/// so the getter tries again on the next read.
		/// </summary>
		private static ModelEnum model;
		public static ModelEnum AppearanceChange   
		{
			// Reads HKLM only while the cache is None: a stored 1 gives Aspire and any other
			// integer gives TravelMate. If the key or value is missing, or the value does not
			// parse (for example "abc" makes Convert.ToInt32 throw), the result stays None.
			get
			{
				if ( model == ModelEnum.None)
				{
					try
					{				
						RegistryKey AppChange = Registry.LocalMachine.OpenSubKey( "Software\\alririo\\Empowering Technology 2.5\\Framework",false);
						if (AppChange != null)
						{
							object oCurrentModel = AppChange.GetValue("AppearanceChange",null);
							AppChange.Close();
							if ( oCurrentModel != null)
							{
								model = (Convert.ToInt32(oCurrentModel.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate);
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

		public eRecovery_UserCtl_Password()
		{
            culture = CultureInfo.CurrentUICulture;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // InitializeComponent must run first, because the recolouring below writes to controls
            // it creates; ModelEnum.None and TravelMate both take the else branch.
            model = AppearanceChange;
            if ( model == ModelEnum.Aspire)
            {
                label_UserBackupHist.BackColor = Color.FromArgb( 242, 242, 242);
                label_ChangePassword.BackColor = Color.FromArgb( 242, 242, 242);
                label1.BackColor = Color.FromArgb( 242, 242, 242);
                lbl_version.BackColor = Color.FromArgb( 242, 242, 242);
                label3.BackColor = Color.FromArgb( 242, 242, 242);
                label_UserBackupHist.ForeColor = Color.FromArgb( 0, 0, 0);
                label_ChangePassword.ForeColor = Color.FromArgb( 0, 0, 0);
                label1.ForeColor = Color.FromArgb( 0, 0, 0);
                lbl_version.ForeColor = Color.FromArgb( 0, 0, 0);
                label3.ForeColor = Color.FromArgb( 0, 0, 0);
                picBox_SPLin1.BackColor = Color.FromArgb(80, 147, 31);
                picBox_SPLin2.BackColor = Color.FromArgb(80, 147, 31);
                imageButton_Password.DisabledImage=GraphicResource.ChangePassword_D_Aspire;
				imageButton_Password.HoveredImage=GraphicResource.ChangePassword_H_Aspire;
				imageButton_Password.NormalImage=GraphicResource.ChangePassword_N_Aspire;
				imageButton_Password.PressedImage=GraphicResource.ChangePassword_P_Aspire;
            }
            else
            {
                label_UserBackupHist.BackColor = Color.FromArgb( 194, 207, 218);
                label_ChangePassword.BackColor = Color.FromArgb( 194, 207, 218);
                label1.BackColor = Color.FromArgb( 194, 207, 218);
                lbl_version.BackColor = Color.FromArgb( 194, 207, 218);
                label3.BackColor = Color.FromArgb( 194, 207, 218);
                label_UserBackupHist.ForeColor = Color.FromArgb( 3, 62, 104);
                label_ChangePassword.ForeColor = Color.FromArgb( 3, 62, 104);
                label1.ForeColor = Color.FromArgb( 3, 62, 104);
                lbl_version.ForeColor = Color.FromArgb( 3, 62, 104);
                label3.ForeColor = Color.FromArgb( 3, 62, 104);
                picBox_SPLin1.BackColor = Color.FromArgb(105, 105, 105);
                picBox_SPLin2.BackColor = Color.FromArgb(105, 105, 105);
            }
            // LogStart runs only when logging is on, so szLogPath is resolved before any click
            // handler calls LogToFile.
            bLog = NeedLog();
            if (bLog)
            {
                LogStart();
            }
            // Both separators share one bitmap instance from the resource manager, and their final
            // back colour is Transparent.
            Bitmap pic = (Bitmap)rm.GetObject("SpLine");
            picBox_SPLin1.Image = pic;
            picBox_SPLin1.BackColor = Color.Transparent;
            picBox_SPLin2.Image = pic;
            picBox_SPLin2.BackColor = Color.Transparent;

            Version version = typeof(eRecovery_UserCtl_Password).Assembly.GetName().Version;
            lbl_version.Text = String.Format("{0}{1}.{2}.{3}", "Alririo eRecovery Management    ", version.Major, version.Minor, version.Build);
            SetVersionTooltip();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose(); the finalizer path
			// goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eRecovery_UserCtl_Password));
            this.label_UserBackupHist = new Alririo.Empowering.Windows.Forms.Label();
            this.picBox_SPLin1 = new System.Windows.Forms.PictureBox();
            this.picBox_SPLin2 = new System.Windows.Forms.PictureBox();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.label_ChangePassword = new Alririo.Empowering.Windows.Forms.Label();
            this.lbl_version = new Alririo.Empowering.Windows.Forms.Label();
            this.label3 = new Alririo.Empowering.Windows.Forms.Label();
            this.imageButton_Password = new Alririo.Empowering.Windows.Forms.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_SPLin1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_SPLin2)).BeginInit();
            this.SuspendLayout();
            // 
            // label_UserBackupHist
            // 
            this.label_UserBackupHist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_UserBackupHist.DrawLine = false;
            resources.ApplyResources(this.label_UserBackupHist, "label_UserBackupHist");
            this.label_UserBackupHist.ForeColor = System.Drawing.Color.Black;
            this.label_UserBackupHist.Image = null;
            this.label_UserBackupHist.Image2 = null;
            this.label_UserBackupHist.ImageCount = 0;
            this.label_UserBackupHist.Name = "label_UserBackupHist";
            // 
            // picBox_SPLin1
            // 
            this.picBox_SPLin1.BackColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.picBox_SPLin1, "picBox_SPLin1");
            this.picBox_SPLin1.Name = "picBox_SPLin1";
            this.picBox_SPLin1.TabStop = false;
            // 
            // picBox_SPLin2
            // 
            this.picBox_SPLin2.BackColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.picBox_SPLin2, "picBox_SPLin2");
            this.picBox_SPLin2.Name = "picBox_SPLin2";
            this.picBox_SPLin2.TabStop = false;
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
            // label_ChangePassword
            // 
            this.label_ChangePassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_ChangePassword.DrawLine = false;
            resources.ApplyResources(this.label_ChangePassword, "label_ChangePassword");
            this.label_ChangePassword.ForeColor = System.Drawing.Color.Black;
            this.label_ChangePassword.Image = null;
            this.label_ChangePassword.Image2 = null;
            this.label_ChangePassword.ImageCount = 0;
            this.label_ChangePassword.Name = "label_ChangePassword";
            this.label_ChangePassword.MouseLeave += new System.EventHandler(this.label_ChangePassword_MouseLeave);
            this.label_ChangePassword.Click += new System.EventHandler(this.label_ChangePassword_Click);
            this.label_ChangePassword.MouseHover += new System.EventHandler(this.label_ChangePassword_MouseHover);
            // 
            // lbl_version
            // 
            this.lbl_version.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.lbl_version.DrawLine = false;
            resources.ApplyResources(this.lbl_version, "lbl_version");
            this.lbl_version.ForeColor = System.Drawing.Color.Black;
            this.lbl_version.Image = null;
            this.lbl_version.Image2 = null;
            this.lbl_version.ImageCount = 0;
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.MouseHover += new System.EventHandler(this.lbl_version_MouseHover);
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
            // imageButton_Password
            // 
            this.imageButton_Password.BackColor = System.Drawing.Color.Transparent;
            this.imageButton_Password.DisabledImage = eRecovery.GraphicResource.ChangePassword_D;
            resources.ApplyResources(this.imageButton_Password, "imageButton_Password");
            this.imageButton_Password.HoveredImage = eRecovery.GraphicResource.ChangePassword_H;
            this.imageButton_Password.Name = "imageButton_Password";
            this.imageButton_Password.NormalImage = eRecovery.GraphicResource.ChangePassword_N;
            this.imageButton_Password.PressedImage = eRecovery.GraphicResource.ChangePassword_P;
            this.imageButton_Password.Strechable = false;
            this.imageButton_Password.TextVisiable = false;
            this.imageButton_Password.UseVisualStyleBackColor = true;
            this.imageButton_Password.Click += new System.EventHandler(this.imageButton_Password_Click);
            // 
            // eRecovery_UserCtl_Password
            // 
            this.Controls.Add(this.picBox_SPLin1);
            this.Controls.Add(this.imageButton_Password);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.label_ChangePassword);
            this.Controls.Add(this.picBox_SPLin2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_UserBackupHist);
            this.Name = "eRecovery_UserCtl_Password";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.picBox_SPLin1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_SPLin2)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void btn_OK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a five-line tooltip from the FD_INFO section of FDInfo.dat in the install folder.
        /// Each key missing from the file reads as "1.0.0", so a missing file still gives five
        /// lines.
        /// </summary>
        private void SetVersionTooltip()
        {
            if( m_ToolTip == null)
            {
                m_ToolTip = new ToolTip();
            }
            m_ToolTip.AutoPopDelay = 5000;
            m_ToolTip.InitialDelay = 1000;
            m_ToolTip.ReshowDelay = 500;
            m_ToolTip.ShowAlways = true;

            string strPath;
            string strIniPath;
            // One 255-character buffer is reused; each GetPrivateProfileString call overwrites it
            // before the next line is formatted.
            StringBuilder sVersion = new StringBuilder(255);
            string strStr, strTemp;

            strPath = GetInstallPath();
            strIniPath = strPath + @"\FDInfo.dat";
            WIN32.GetPrivateProfileString( "FD_INFO", "D2D32_Ver", "1.0.0", sVersion, 255, strIniPath);
            // Lines take the form "name version", for example D2D32_Ver=3.0.1 becomes "D2D32
            // 3.0.1"; the NAPP_Ver key is shown as "NAPPCD".
            strTemp = String.Format("{0} {1}", "D2D32", sVersion.ToString() );
            strStr = strTemp + "\n";
            WIN32.GetPrivateProfileString( "FD_INFO", "NAPP_Ver", "1.0.0", sVersion, 255, strIniPath);
            strTemp = String.Format("{0} {1}", "NAPPCD", sVersion.ToString() );
            strStr = strStr + strTemp + "\n";
            WIN32.GetPrivateProfileString( "FD_INFO", "RCD_Ver", "1.0.0", sVersion, 255, strIniPath);
            strTemp = String.Format("{0} {1}", "RCD", sVersion.ToString() );
            strStr = strStr + strTemp + "\n";
            WIN32.GetPrivateProfileString( "FD_INFO", "SCD_Ver", "1.0.0", sVersion, 255, strIniPath);
            strTemp = String.Format("{0} {1}", "SCD", sVersion.ToString() );
            strStr = strStr + strTemp + "\n";
            WIN32.GetPrivateProfileString( "FD_INFO", "SWCD_Ver", "1.0.0", sVersion, 255, strIniPath);
            strTemp = String.Format("{0} {1}", "SWCD", sVersion.ToString() );
            strStr = strStr + strTemp + "\n";
            m_ToolTip.SetToolTip(this.lbl_version, strStr);
        }

        /// <summary>
        /// When the eRecovery key is absent, eRKey is null and GetValue throws. When InstallPath is
        /// absent, ToString on null throws. Either way the catch returns the fixed default folder.
        /// </summary>
        private string GetInstallPath()
        {
            string strInstallPath;
            RegistryKey subKey = Registry.LocalMachine;
            RegistryKey eRKey = subKey.OpenSubKey("Software\\alririo\\eRecovery", false);
            try
            {
                strInstallPath = eRKey.GetValue("InstallPath").ToString();
            }
            catch
            {
                strInstallPath = @"C:\Alririo\Empowering Technology\eRecovery";
            }
            // Close only when the key was opened, since the null case already ended in the catch.
            if (eRKey != null)
                eRKey.Close();
            return strInstallPath;
        }

        /// <summary>
        /// Same behaviour as imageButton_Password_Click: log the click when enabled, then open the
        /// dialog modally with this control as owner, blocking until it closes.
        /// </summary>
        private void label_ChangePassword_Click(object sender, EventArgs e)
        {
            if(bLog)
            {
                string strApiname = "eRecovery_UserCtl_Password";
                string strKeyname = "Change Password click";
                string strvalue = "1";
                LogToFile(strApiname, strKeyname, strvalue);
            }

            PopUp_ChangePassword changepwd = new PopUp_ChangePassword();
            changepwd.ShowDialog(this);
        }

        /// <summary>
        /// Highlight colour while hovering; MouseLeave undoes it.
        /// </summary>
        private void label_ChangePassword_MouseHover(object sender, EventArgs e)
        {
            this.label_ChangePassword.ForeColor = Color.FromArgb(1, 112, 216);
        }
        private void label_ChangePassword_MouseLeave(object sender, EventArgs e)
        {
            // This restores the foreground colour the constructor set for the model.
            this.label_ChangePassword.ForeColor = model == ModelEnum.Aspire ? Color.FromArgb(0, 0, 0) : Color.FromArgb(3, 62, 104);
        }

        private void lbl_version_MouseHover(object sender, EventArgs e)
        {
            // Starts as null so the final check can tell whether any value was found. Appending to
            // a null string with += treats it as empty.
            string strVersion = null;
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
 
            // The version key under the current user is opened writable and is read only for
            // administrators. Each present value adds "name, value" plus a newline, except SWCD,
            // which has no trailing newline. The result replaces the version tooltip's text.
            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                RegistryKey subKey = Registry.CurrentUser;
                RegistryKey eRVersionKey = subKey.OpenSubKey("Software\\alririo\\eRecovery\\Main\\Version", true);
                if(eRVersionKey != null)
                {
                    if(eRVersionKey.GetValue("D2D32") != null)
                    {
                        strVersion += String.Format("{0}, {1}", "D2D32", eRVersionKey.GetValue("D2D32"));
                        strVersion += "\n";
                    }
                    if(eRVersionKey.GetValue("eRecovery") != null)
                    {
                        strVersion += String.Format("{0}, {1}", "eRecovery", eRVersionKey.GetValue("eRecovery"));
                        strVersion += "\n";
                    }
                    if(eRVersionKey.GetValue("NAPPCD") != null)
                    {
                        strVersion += String.Format("{0}, {1}", "NAPPCD", eRVersionKey.GetValue("NAPPCD"));
                        strVersion += "\n";
                    }
                    if(eRVersionKey.GetValue("RCD") != null)
                    {
                        strVersion += String.Format("{0}, {1}", "RCD", eRVersionKey.GetValue("RCD"));
                        strVersion += "\n";
                    }
                    if(eRVersionKey.GetValue("SCD") != null)
                    {
                        strVersion += String.Format("{0}, {1}", "SCD", eRVersionKey.GetValue("SCD"));
                        strVersion += "\n";
                    }
                    if(eRVersionKey.GetValue("SWCD") != null)
                    {
                        strVersion += String.Format("{0}, {1}", "SWCD", eRVersionKey.GetValue("SWCD"));
                    }
                    eRVersionKey.Close();
                }
            }
            // Non-administrators, or a missing key, leave the tooltip with the text
            // SetVersionTooltip gave it. m_ToolTip is non-null here because the constructor
            // created it.
            if (strVersion != null)
                m_ToolTip.SetToolTip(this.lbl_version, strVersion);
            // The identity from GetCurrent is disposed once the role check is done.
            identity.Dispose();
        }

        private void imageButton_Password_Click(object sender, EventArgs e)
        {
            if (bLog)
            {
                string strApiname = "eRecovery_UserCtl_Password";
                string strKeyname = "Change Password click";
                string strvalue = "1";
                LogToFile(strApiname, strKeyname, strvalue);
            }

            PopUp_ChangePassword changepwd = new PopUp_ChangePassword();
            changepwd.ShowDialog(this);
        }

        /// <summary>
        /// A missing key leaves LogInfo_Reg null, so GetValue throws and the catch keeps false. A
        /// missing "UI" value passes null to Convert.ToInt32, which gives 0 and so also false.
        /// </summary>
        private bool NeedLog()
        {
            bool bNeedLog = false;
            try				
            {
                RegistryKey key = Registry.LocalMachine;
                RegistryKey LogInfo_Reg = key.OpenSubKey("Software\\Alririo\\Empowering Technology 2.5\\Log\\eRecovery", false);
                if (Convert.ToInt32(LogInfo_Reg.GetValue("UI")) != 0)
                {
                    bNeedLog = true;
                }
                else
                {
                    bNeedLog = false;
                }
                LogInfo_Reg.Close();
            }
            catch
            {
            }
            return bNeedLog;
        }

        /// <summary>
        /// Derives the log folder from InstallPath by cutting at the first "eRecovery". For example
        /// "C:\X\Empowering Technology\eRecovery" becomes "C:\X\Empowering Technology\Logs". A path
        /// without that word falls back to the default, and the folder is created if absent.
        /// </summary>
        private void LogStart()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine;
                RegistryKey ERLanch_Reg = key.OpenSubKey("Software\\alririo\\eRecovery", false);

                if (ERLanch_Reg.GetValue("InstallPath") != null)
                {
                    szLogPath = ERLanch_Reg.GetValue("InstallPath").ToString();
                    // IndexOf matches the first occurrence anywhere in the path, so an earlier
                    // folder name containing "eRecovery" moves the cut point there.
                    int index = szLogPath.IndexOf("eRecovery");
                    if (index != -1)
                    {
                        szLogPath = szLogPath.Remove(index);
                        szLogPath += "Logs";
                    }
                    else
                    {
                        szLogPath = @"C:\Alririo\Empowering Technology\Logs";
                    }
                }
                // If the key itself is missing, ERLanch_Reg is null and the catch above is what
                // keeps szLogPath at its default.
                ERLanch_Reg.Close();
            }
            catch
            {
            }

            if (!Directory.Exists(szLogPath))
            {
                Directory.CreateDirectory(szLogPath);
            }
        }

        /// <summary>
        /// Writes one INI-style entry to eRecovery_UI.Log. The section is the caller name, and the
        /// key is a timestamp plus the event name.
        /// </summary>
        private void LogToFile(string lpAppName, string lpKeyName, string lpString)
        {
            DateTime dtNow = DateTime.Now;
            string strSection = lpAppName;
            // Milliseconds are not zero-padded, so an event 7 ms into a second gets ".7" after the
            // local date-time text. Keys differing only in the timestamp stay separate entries.
            string strKey = "[" + dtNow.ToString() + "." + dtNow.Millisecond.ToString() + "] " + lpKeyName;
            WIN32.WritePrivateProfileString(strSection, strKey, lpString, szLogPath + @"\eRecovery_UI.Log");
        }
    }
}
