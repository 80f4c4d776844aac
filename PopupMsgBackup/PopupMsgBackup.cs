using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Text;
using System.Threading;
using System.Globalization;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;

using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using ServiceInterface;
using Alririo.Empowering;
using Ini;

namespace PopupMsgBackup
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class GraphicResources
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal GraphicResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("PopupMsgBackup.GraphicResources", typeof(GraphicResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap Warning_pictureBox1_Image
        {
            get
            {
                object obj = ResourceManager.GetObject("Warning_pictureBox1_Image", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}

namespace Ini
{
    public class IniFile
    {
        public String path;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section,
                                                             string key,
                                                             string val,
                                                             string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section,
                                                          string key,
                                                          string def,
                                                          StringBuilder retVal,
                                                          int size,
                                                          string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }
}

namespace PopupMsgBackup
{
	/// <summary>
	/// Summary description for Popup.
	/// </summary>
	public class PopupMsgBackup : Alririo.Empowering.Windows.Forms.Dialog
	{
		private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp1;
		private Alririo.Empowering.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox picBox_TitleIcon;
		private Alririo.Empowering.Windows.Forms.Button btn_OK;
		private Alririo.Empowering.Windows.Forms.CheckBox remindCB;
		private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp4;
		private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp3;
		private Alririo.Empowering.Windows.Forms.Label lbl_NeedCDs;
		private Alririo.Empowering.Windows.Forms.ComboBox comBox_CDRWDrive;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private Alririo.Empowering.Windows.Forms.Button btn_CANCEL;
		CultureInfo culture;
        private string szInstallPath;
        
        private System.Runtime.Remoting.Channels.Ipc.IpcChannel m_IpcCh;
        private ServiceInterface.Interface m_erServer = null;

        #region eRecovery AppearanceChange

        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }

        private static ModelEnum model = ModelEnum.None;

        /// <summary>
        /// eRecovery AppearanceChange
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey ERData = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (ERData != null)
                        {
                            object retObj = ERData.GetValue("AppearanceChange", null);
                            ERData.Close();
                            if (retObj != null)
                            {
                                model = (Convert.ToInt32(retObj.ToString()) == 1) ? ModelEnum.Aspire : ModelEnum.TravelMate;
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

        #endregion eRecovery AppearanceChange

		public PopupMsgBackup()
		{			
			ApplyUILangSetting();
			culture = CultureInfo.CurrentUICulture;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			#region..eRecovery AppearanceChange..

            model = AppearanceChange;
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                label_Popup_Desp1.BackColor = Color.FromArgb(242, 242, 242);
                label1.BackColor = Color.FromArgb(242, 242, 242);
                lbl_NeedCDs.BackColor = Color.FromArgb(242, 242, 242);
                label_Popup_Desp3.BackColor = Color.FromArgb(242, 242, 242);
                label_Popup_Desp4.BackColor = Color.FromArgb(242, 242, 242);
                remindCB.BackColor = Color.FromArgb(242, 242, 242);
                picBox_TitleIcon.BackColor = Color.FromArgb(242, 242, 242);

                comBox_CDRWDrive.SelectedBackColor = Color.FromArgb(164, 218, 121);

                label_Popup_Desp1.ForeColor = Color.FromArgb(0, 0, 0);
                label1.ForeColor = Color.FromArgb(0, 0, 0);
                lbl_NeedCDs.ForeColor = Color.FromArgb(0, 0, 0);
                label_Popup_Desp3.ForeColor = Color.FromArgb(0, 0, 0);
                label_Popup_Desp4.ForeColor = Color.FromArgb(0, 0, 0);
                remindCB.ForeColor = Color.FromArgb(0, 0, 0);
                picBox_TitleIcon.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = Color.FromArgb(194, 207, 218);
                label_Popup_Desp1.BackColor = Color.FromArgb(194, 207, 218);
                label1.BackColor = Color.FromArgb(194, 207, 218);
                lbl_NeedCDs.BackColor = Color.FromArgb(194, 207, 218);
                label_Popup_Desp3.BackColor = Color.FromArgb(194, 207, 218);
                label_Popup_Desp4.BackColor = Color.FromArgb(194, 207, 218);
                remindCB.BackColor = Color.FromArgb(194, 207, 218);
                picBox_TitleIcon.BackColor = Color.FromArgb(194, 207, 218);

                comBox_CDRWDrive.SelectedBackColor = Color.FromArgb(78, 193, 251);
                comBox_CDRWDrive.ForeColor = Color.FromArgb(3, 62, 104);

                label_Popup_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                label1.ForeColor = Color.FromArgb(3, 62, 104);
                lbl_NeedCDs.ForeColor = Color.FromArgb(3, 62, 104);
                label_Popup_Desp3.ForeColor = Color.FromArgb(3, 62, 104);
                label_Popup_Desp4.ForeColor = Color.FromArgb(3, 62, 104);
                remindCB.ForeColor = Color.FromArgb(3, 62, 104);
                picBox_TitleIcon.ForeColor = Color.FromArgb(3, 62, 104);

                btn_CANCEL.ForeColor = Color.FromArgb(255, 255, 255);
                btn_OK.ForeColor = Color.FromArgb(255, 255, 255);
            }
            #endregion..eRecovery AppearanceChange..
			
            string szImageSize;
            int n32_NeedCD = 0;
            string szIni;
            int n32_NeedDVD = 0;
            szInstallPath = @"C:\Alririo\Empowering Technology\eRecovery";

            RegistryKey erkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery", false);
            if (erkey != null)
            {
                if (erkey.GetValue("InstallPath") != null)
                {
                    szInstallPath = erkey.GetValue("InstallPath").ToString();
                }
                else
                {
                    Alririo.Empowering.WIN32.WritePrivateProfileString("Error", "Get ITEM_INSTALL_PATH registry failed", "PopupMsgBackup()", @"C:\Alririo\Empowering Technology\eRecovery\UIError.txt");
                }
                erkey.Close();
            }
            IniFile m_Ini = new IniFile(szInstallPath + @"\FDInfo.dat");
            szIni = m_Ini.IniReadValue("FD_INFO", "CD_Needed");
            int.TryParse(szIni, out n32_NeedCD);
            string szDVDsize;
            szDVDsize = m_Ini.IniReadValue("FD_INFO", "DVD_Needed");
            int.TryParse(szDVDsize, out n32_NeedDVD);
            szImageSize = m_Ini.IniReadValue("FD_INFO", "Estimated_ImageSize");
            double.TryParse(szImageSize, out double imageSize);
         
            ResourceManager rm = new ResourceManager("PopupMsgBackup.myRes", typeof(PopupMsgBackup).Assembly);
            lbl_NeedCDs.Text = rm.GetString("NeedMediaStr1", culture) + " " + n32_NeedCD + rm.GetString("NeedMediaStr2", culture) + n32_NeedDVD + rm.GetString("NeedMediaStr3", culture);

            RegistryKey BurnInfokey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\BurnMachine\CdrwInfo", true);
            int j = 0;
            if (BurnInfokey != null)
            {
                if (BurnInfokey.GetValue("Count") != null)
                {
                    j = Convert.ToInt32(BurnInfokey.GetValue("Count").ToString());
                    if (j > 0)
                    {
                        for (int i = 0; i < j; i++)
                        {
                            RegistryKey Subkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\BurnMachine\CdrwInfo\" + i.ToString(), true);
                            comBox_CDRWDrive.Items.Add(Subkey.GetValue("Description").ToString());
                            Subkey.Close();
                        }
                        comBox_CDRWDrive.SelectedIndex = 0;
                    }
                }
                else
                {
                    comBox_CDRWDrive.Enabled = false;
                }
                BurnInfokey.Close();
            }
            else
            {
                comBox_CDRWDrive.Enabled = false;
            }
            RegistryKey MainKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\Main", true);
            if (MainKey != null)
            {
                MainKey.SetValue("Launch_Type", 0);
                MainKey.SetValue("AppFeaFlag", 0);
                MainKey.Close();
            }

            if (this.m_IpcCh == null)
            {
                // Create a client channel to talk to IPC

                SecurityIdentifier administratorsSID = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                IDictionary properties = new Hashtable();
                properties["name"] = "ipcMsgBackup";
                //Generate unique port name to fix empower:108276
                properties["portName"] = System.Guid.NewGuid().ToString();
                properties["authorizedGroup"] = administratorsSID.Translate(typeof(NTAccount)).ToString();

                BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
                serverProv.TypeFilterLevel = TypeFilterLevel.Low;
                BinaryClientFormatterSinkProvider clientProv = new BinaryClientFormatterSinkProvider();
                this.m_IpcCh = new IpcChannel(properties, clientProv, serverProv);

                ChannelServices.RegisterChannel(this.m_IpcCh, Environment.OSVersion.Platform == PlatformID.Win32NT);
                this.m_erServer = (ServiceInterface.Interface)Activator.GetObject(typeof(ServiceInterface.Interface), @"ipc://ipcErServer/ServerObj");
            }
		}
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupMsgBackup));
            this.label_Popup_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.picBox_TitleIcon = new System.Windows.Forms.PictureBox();
            this.remindCB = new Alririo.Empowering.Windows.Forms.CheckBox();
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.label_Popup_Desp4 = new Alririo.Empowering.Windows.Forms.Label();
            this.comBox_CDRWDrive = new Alririo.Empowering.Windows.Forms.ComboBox();
            this.label_Popup_Desp3 = new Alririo.Empowering.Windows.Forms.Label();
            this.lbl_NeedCDs = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_CANCEL = new Alririo.Empowering.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_TitleIcon)).BeginInit();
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
            this.label_Popup_Desp1.ImageCount = 0;
            this.label_Popup_Desp1.Name = "label_Popup_Desp1";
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
            // picBox_TitleIcon
            // 
            this.picBox_TitleIcon.AccessibleDescription = null;
            this.picBox_TitleIcon.AccessibleName = null;
            resources.ApplyResources(this.picBox_TitleIcon, "picBox_TitleIcon");
            this.picBox_TitleIcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.picBox_TitleIcon.BackgroundImage = null;
            this.picBox_TitleIcon.ErrorImage = global::PopupMsgBackup.GraphicResources.Warning_pictureBox1_Image;
            this.picBox_TitleIcon.Image = global::PopupMsgBackup.GraphicResources.Warning_pictureBox1_Image;
            this.picBox_TitleIcon.ImageLocation = null;
            this.picBox_TitleIcon.InitialImage = global::PopupMsgBackup.GraphicResources.Warning_pictureBox1_Image;
            this.picBox_TitleIcon.Name = "picBox_TitleIcon";
            this.picBox_TitleIcon.TabStop = false;
            // 
            // remindCB
            // 
            this.remindCB.AccessibleDescription = null;
            this.remindCB.AccessibleName = null;
            resources.ApplyResources(this.remindCB, "remindCB");
            this.remindCB.AutoResize = false;
            this.remindCB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.remindCB.BackgroundImage = null;
            this.remindCB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(62)))), ((int)(((byte)(104)))));
            this.remindCB.Name = "remindCB";
            this.remindCB.UseVisualStyleBackColor = false;
            this.remindCB.CheckedChanged += new System.EventHandler(this.remindCB_CheckedChanged);
            // 
            // btn_OK
            // 
            this.btn_OK.AccessibleDescription = null;
            this.btn_OK.AccessibleName = null;
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.AutoResizeWithText = true;
            this.btn_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.btn_OK.BackgroundImage = null;
            this.btn_OK.ButtonIcon = null;
            this.btn_OK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            this.btn_OK.ForeColor = System.Drawing.Color.Black;
            this.btn_OK.MaximumSize = new System.Drawing.Size(105, 50);
            this.btn_OK.MinimumSize = new System.Drawing.Size(105, 24);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // label_Popup_Desp4
            // 
            this.label_Popup_Desp4.AccessibleDescription = null;
            this.label_Popup_Desp4.AccessibleName = null;
            resources.ApplyResources(this.label_Popup_Desp4, "label_Popup_Desp4");
            this.label_Popup_Desp4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Popup_Desp4.DrawLine = false;
            this.label_Popup_Desp4.ForeColor = System.Drawing.Color.Black;
            this.label_Popup_Desp4.Image = null;
            this.label_Popup_Desp4.Image2 = null;
            this.label_Popup_Desp4.ImageCount = 0;
            this.label_Popup_Desp4.Name = "label_Popup_Desp4";
            // 
            // comBox_CDRWDrive
            // 
            this.comBox_CDRWDrive.AccessibleDescription = null;
            this.comBox_CDRWDrive.AccessibleName = null;
            resources.ApplyResources(this.comBox_CDRWDrive, "comBox_CDRWDrive");
            this.comBox_CDRWDrive.BackgroundImage = null;
            this.comBox_CDRWDrive.DroppedDown = false;
            this.comBox_CDRWDrive.ForeColor = System.Drawing.Color.Black;
            this.comBox_CDRWDrive.ImageCount = 0;
            this.comBox_CDRWDrive.MaxDropDownItems = 8;
            this.comBox_CDRWDrive.MouseEntered = false;
            this.comBox_CDRWDrive.Name = "comBox_CDRWDrive";
            this.comBox_CDRWDrive.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(193)))), ((int)(((byte)(251)))));
            this.comBox_CDRWDrive.SelectedIndex = -1;
            // 
            // label_Popup_Desp3
            // 
            this.label_Popup_Desp3.AccessibleDescription = null;
            this.label_Popup_Desp3.AccessibleName = null;
            resources.ApplyResources(this.label_Popup_Desp3, "label_Popup_Desp3");
            this.label_Popup_Desp3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Popup_Desp3.DrawLine = false;
            this.label_Popup_Desp3.ForeColor = System.Drawing.Color.Black;
            this.label_Popup_Desp3.Image = null;
            this.label_Popup_Desp3.Image2 = null;
            this.label_Popup_Desp3.ImageCount = 0;
            this.label_Popup_Desp3.Name = "label_Popup_Desp3";
            // 
            // lbl_NeedCDs
            // 
            this.lbl_NeedCDs.AccessibleDescription = null;
            this.lbl_NeedCDs.AccessibleName = null;
            resources.ApplyResources(this.lbl_NeedCDs, "lbl_NeedCDs");
            this.lbl_NeedCDs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.lbl_NeedCDs.DrawLine = false;
            this.lbl_NeedCDs.ForeColor = System.Drawing.Color.Black;
            this.lbl_NeedCDs.Image = null;
            this.lbl_NeedCDs.Image2 = null;
            this.lbl_NeedCDs.ImageCount = 0;
            this.lbl_NeedCDs.Name = "lbl_NeedCDs";
            // 
            // btn_CANCEL
            // 
            this.btn_CANCEL.AccessibleDescription = null;
            this.btn_CANCEL.AccessibleName = null;
            resources.ApplyResources(this.btn_CANCEL, "btn_CANCEL");
            this.btn_CANCEL.AutoResizeWithText = true;
            this.btn_CANCEL.BackgroundImage = null;
            this.btn_CANCEL.ButtonIcon = null;
            this.btn_CANCEL.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(168)))), ((int)(((byte)(168)))));
            this.btn_CANCEL.ForeColor = System.Drawing.Color.Black;
            this.btn_CANCEL.MaximumSize = new System.Drawing.Size(105, 50);
            this.btn_CANCEL.MinimumSize = new System.Drawing.Size(105, 24);
            this.btn_CANCEL.Name = "btn_CANCEL";
            this.btn_CANCEL.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_CANCEL.UseVisualStyleBackColor = true;
            this.btn_CANCEL.Click += new System.EventHandler(this.btn_CANCEL_Click);
            // 
            // PopupMsgBackup
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.BackgroundImage = null;
            this.Controls.Add(this.comBox_CDRWDrive);
            this.Controls.Add(this.label_Popup_Desp3);
            this.Controls.Add(this.btn_CANCEL);
            this.Controls.Add(this.lbl_NeedCDs);
            this.Controls.Add(this.label_Popup_Desp4);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.remindCB);
            this.Controls.Add(this.picBox_TitleIcon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Popup_Desp1);
            this.MinimizeBox = false;
            this.Name = "PopupMsgBackup";
            this.Load += new System.EventHandler(this.PopupMsgBackup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBox_TitleIcon)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
        {            
            Application.Run(new PopupMsgBackup()); 
		}

		private void remindCB_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.remindCB.Checked == true)
			{
                this.m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "BurnDef_Remind", 1);
			}
			else
			{
                this.m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "BurnDef_Remind", 0);
			}
		}

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
            if (this.m_IpcCh != null)
            {
                ChannelServices.UnregisterChannel(this.m_IpcCh);
            }
			RegistryKey MainKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\alririo\eRecovery\Main");
			
			RegistryKey ERdata = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
			if (ERdata !=null)
			{
				if (ERdata.GetValue("BaseFolder") != null)
				{
					MainKey.SetValue("Launch_Type",1);
				}
				else
				{
					MainKey.SetValue("Launch_Type",0x00000001);
					MainKey.SetValue("AppFeaFlag",0x00000001);
				}
				ERdata.Close();
			}
			else
			{
				MainKey.SetValue("Launch_Type",0x00000001);
				MainKey.SetValue("AppFeaFlag",0x00000001);
			}
			
            RegistryKey erkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery", false);
            if (erkey != null)
            {
                if (erkey.GetValue("InstallPath") != null)
                {
                    string szERPath = erkey.GetValue("InstallPath").ToString();
                    System.Diagnostics.Process myProc = new System.Diagnostics.Process();

                    myProc.StartInfo.FileName = szERPath + @"\eRecovery.exe";
                    myProc.Start();
                    myProc.Dispose();
                }
                erkey.Close();
                Thread.Sleep(1000);
            }

            int n_hwnd = WIN32.FindWindow(null, "testERecovery");
            int n_loop = 10;
            while (n_hwnd == 0 && n_loop > 0)
            {
                n_hwnd = WIN32.FindWindow(null, "testERecovery");
                Thread.Sleep(1000);
                n_loop--;
            }
            WIN32.PostMessage(n_hwnd, 0x2B0F, 60029, this.comBox_CDRWDrive.SelectedIndex);

			int n_hwndAgent = WIN32.FindWindow(null, "eRecoveryAgent");
			WIN32.PostMessage(n_hwndAgent, 0x2B0F, 60030, 0);
			
			this.Close();
			MainKey.Close();
			int n_hwndMain = WIN32.FindWindow(null, "Alririo Empowering Technology");
			if (n_hwndMain != 0)
				WIN32.SetForegroundWindow(n_hwndMain);
		}

		private void ApplyUILangSetting()
		{
            string Oem_CSPLang = System.Threading.Thread.CurrentThread.CurrentCulture.Parent.Name;
			RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
            if (regkey != null && regkey.GetValue("MachineType") != null && Convert.ToInt32(regkey.GetValue("MachineType").ToString()) == 0)
            {
                if (regkey.GetValue("AllLanguage") != null)
                {
                    if (Convert.ToInt32(regkey.GetValue("AllLanguage").ToString()) == 0)
                    {
                        if (Oem_CSPLang.Equals("cs") || Oem_CSPLang.Equals("da") ||
                            Oem_CSPLang.Equals("fi") || Oem_CSPLang.Equals("el") ||
                            Oem_CSPLang.Equals("hu") || Oem_CSPLang.Equals("no") ||
                            Oem_CSPLang.Equals("pl") || Oem_CSPLang.Equals("ru") ||
                            Oem_CSPLang.Equals("tr"))
                        {
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        }
                        else
                        {
                            string language = Thread.CurrentThread.CurrentCulture.Parent.Name;
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                        }
                    }
                    else
                    {
                        string language = Thread.CurrentThread.CurrentCulture.Parent.Name;
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                    }
                }
                else
                {
                    if (regkey.GetValue("BaseFolder") != null)
                    {
                        if (Oem_CSPLang.Equals("cs") || Oem_CSPLang.Equals("da") ||
                            Oem_CSPLang.Equals("fi") || Oem_CSPLang.Equals("el") ||
                            Oem_CSPLang.Equals("hu") || Oem_CSPLang.Equals("no") ||
                            Oem_CSPLang.Equals("pl") || Oem_CSPLang.Equals("ru") ||
                            Oem_CSPLang.Equals("tr"))
                        {
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        }
                        else
                        {
                            string language = Thread.CurrentThread.CurrentCulture.Parent.Name;
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                        }
                    }
                    else
                    {
                        string language = Thread.CurrentThread.CurrentCulture.Parent.Name;
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                    }
                }
            }
            else
            {
                string language = Thread.CurrentThread.CurrentCulture.Parent.Name;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }
            if (regkey != null)
                regkey.Close();
        }

		private void PopupMsgBackup_Load(object sender, System.EventArgs e)
		{
		}

		private void btn_CANCEL_Click(object sender, System.EventArgs e)
		{
			if (this.m_IpcCh != null)
			{
                ChannelServices.UnregisterChannel(this.m_IpcCh);
			}
			this.Close();
		}
	}
}
