/*
 * A modal wizard page that shows the estimated backup size, how many CDs or DVDs are needed, and
 * the disc label, and lists the disc writers stored in the current user's registry. The
 * constructor first reads the cached appearance model, which picks one of two colour schemes. It
 * then fills the labels and the writer list through SetComponentStyle and writes VerifyDisk = 1
 * through the server interface. Next saves the disc name, posts the form handle, the writer index
 * and a start request to another window, and disables both buttons. WndProc then waits for that
 * window's 0x2B0F reply and either closes with OK or shows an error or disk-space popup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Resources;
using Alririo.Empowering;
using Alririo.Empowering.Windows.Forms;
using ServiceInterface;
using eRecovery.Resources;

namespace eRecovery
{
	/// <summary>
	/// The form is shown modally. Its DialogResult becomes OK only on the 50005 reply in WndProc.
	/// It becomes Cancel through the abort popup, the insert-disc popup or the disk-space popup.
	/// </summary>
	public class Wizard_MakeBackupToCD : Alririo.Empowering.Windows.Forms.FormEx
	{
        /// <summary>
        /// The order matters: the constructor takes an int that is cast to this enum.
        /// </summary>
        public enum OPTION
        {
            FAC,
            USERBK,
            SYSCONFIG,
            APP
        }
        /// <summary>
        /// Counting starts at zero, so Aspire is 1 and TravelMate is 2. AppearanceChange compares
        /// the stored registry number against (int)Aspire, which is 1.
        /// </summary>
        public enum ModelEnum
        {
            None = 0,//old model
            Aspire,//乾淨模式
            TravelMate,//簡潔模式
        }
        /// <summary>
        /// Called once from the constructor after InitializeComponent and after myRes exists, so
        /// the combo box starts with no items. estSize is scaled by 1024 before it is shown in GB.
        /// CDNeed and DVDNeed are only inserted into the resource sentence and are not checked
        /// here.
        /// </summary>
        private void SetComponentStyle(double estSize, int CDNeed, int DVDNeed, string pageDesp, int option)
        {
            // The int is cast without a check. 0..3 map to FAC, USERBK, SYSCONFIG and APP, and any
            // other value falls through to "ApBackup".
            makeDiscOption = (OPTION)option;
            // The text chosen here is what btn_Next_Click saves as Burned_Disc_Name, so changing
            // these strings changes the stored disc name.
            if (makeDiscOption == OPTION.FAC)
            {
                lbl_volumeName.Text = "AlririoBackup";
            }
            else if (makeDiscOption == OPTION.USERBK)
            {
                lbl_volumeName.Text = "MyBackup";
            }
            else if (makeDiscOption == OPTION.SYSCONFIG)
            {
                lbl_volumeName.Text = "MyBackup";
            }
            else
            {
                lbl_volumeName.Text = "ApBackup";
            }
            Wizard_MakeBackupToCD_Desp1.Text = pageDesp;

            // Divided by 1024 and shown as GB with one decimal, e.g. 3600 becomes 3.515625 and
            // shows "3.5 GB".
            estSize = estSize / 1024.0;
            // "f1" formats with the current culture, so the separator can be a comma, as in "3,5
            // GB".
            lbl_EstSize.Text = estSize.ToString("f1") + " GB";

            // This local rm hides the field rm, which uses a different resource base name
            // ("eRecovery.Resources.eRecoveryCommon").
            ResourceManager rm = new ResourceManager("eRecovery.myRes", typeof(Wizard_MakeBackupToCD).Assembly);
            // Only one space is inserted, after NeedMediaStr1. Any other spacing must come from
            // the resource strings.
            Wizard_MakeAppBackupToCD_Desp3.Text = rm.GetString("NeedMediaStr1", culture) + " " + CDNeed + rm.GetString("NeedMediaStr2", culture) + DVDNeed + rm.GetString("NeedMediaStr3", culture);


            // Each writer is a numbered subkey 0..Count-1 holding a Description value. A missing
            // Count value is read as zero.
            RegistryKey keyName_Dir = Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\BurnMachine\CdrwInfo", true);
            int Count = 0;
            if (keyName_Dir != null)
            {
                if (keyName_Dir.GetValue("Count") != null)
                {
                    // The value goes through ToString before conversion, so a numeric value 2 and
                    // a string "2" both give Count = 2.
                    Count = Convert.ToInt32(keyName_Dir.GetValue("Count").ToString());
                }
                else
                {
                    Count = 0;
                }
                for (int i = 0; i < Count; i++)
                {
                    RegistryKey writer = (Registry.CurrentUser).OpenSubKey(@"Software\alririo\eRecovery\BurnMachine\CdrwInfo\" + i.ToString(), true);

                    comBox_CDRWDrive.Items.Add(writer.GetValue("Description").ToString());
                    writer.Close();
                }
                keyName_Dir.Close();
            }
            // With no writers, whether the key is missing or Count is zero, Next is disabled, so
            // btn_Next_Click never posts SelectedIndex -1. Otherwise the first writer is
            // preselected.
            if (Count == 0)
            {
                comBox_CDRWDrive.Enabled = false;
                btn_Next.Enabled = false;
            }
            else
            {
                comBox_CDRWDrive.Enabled = true;
                btn_Next.Enabled = true;
                // Preselecting index 0 means SelectedIndex is 0 or higher whenever Next is
                // enabled.
                comBox_CDRWDrive.SelectedIndex = 0;

            }
        }
        #region Panel - CleanAndSimpleModel
        /// <summary>
        /// Cached for all instances. None means "not read yet", so a missing key, a missing value
        /// or an exception leaves it None and the registry is read again on the next call.
        /// </summary>
        static ModelEnum model = ModelEnum.None;
        /// <summary>
        /// Reads the machine-wide hive read-only, whereas the writer list and the disc name use the
        /// current user's hive. The key is closed before the value is parsed, so a FormatException
        /// from a non-numeric value goes to the catch with no key left open.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey keyAppearance = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (keyAppearance != null)
                        {
                            object value = keyAppearance.GetValue("AppearanceChange", null);
                            keyAppearance.Close();
                            if (value != null)
                            {
                                // Only the value 1 (Aspire) gives Aspire. Any other stored number,
                                // 0 included, gives TravelMate.
                                model = Convert.ToInt32(value.ToString()) == (int)ModelEnum.Aspire ? ModelEnum.Aspire : ModelEnum.TravelMate;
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
        #endregion

		/// <summary>
		/// culture is set first because SetComponentStyle and AppText read it. The colours are set
		/// after InitializeComponent so they override the designer colours.
		/// </summary>
		public Wizard_MakeBackupToCD(double estSize, int CDNeed, int DVDNeed, string pageDesp, int makeDiscOption, ServiceInterface.Interface server)
		{
            // Captured once. Every resource lookup in this form, including the ones in WndProc,
            // uses this culture, even if the thread's culture changes later.
            culture = CultureInfo.CurrentUICulture;
			//
			// Windows Form Designer 支援所需的
			//
			InitializeComponent();
            // Reading the property fills the static cache, and the assignment writes the same
            // value back to it.
            model = AppearanceChange;
            // Aspire gets a light grey background with black text. Every other model, None
            // included, gets the blue-grey designer background with dark blue text and white
            // button text.
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeBackupToCD_Desp1.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeAppBackupToCD_Desp2.BackColor = Color.FromArgb(242, 242, 242);
                lbl_EstSize.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeAppBackupToCD_Desp3.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeAppBackupToCD_Desp4.BackColor = Color.FromArgb(242, 242, 242);
                lbl_volumeName.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeAppBackupToCD_Desp5.BackColor = Color.FromArgb(242, 242, 242);
                label1.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeAppBackupToCD_Desp6.BackColor = Color.FromArgb(242, 242, 242);
                checkBox_VerifyBackup.BackColor = Color.FromArgb(242, 242, 242);
                panel1.BackColor = Color.FromArgb(242, 242, 242);
                comBox_CDRWDrive.BackColor = Color.FromArgb(242, 242, 242);
                // Highlight colour for the selected writer entry. The non-Aspire branch sets its
                // own highlight colour.
                comBox_CDRWDrive.SelectedBackColor = Color.FromArgb(164, 218, 121);

                Wizard_MakeBackupToCD_Desp1.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeAppBackupToCD_Desp2.ForeColor = Color.FromArgb(0, 0, 0);
                lbl_EstSize.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeAppBackupToCD_Desp3.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeAppBackupToCD_Desp4.ForeColor = Color.FromArgb(0, 0, 0);
                lbl_volumeName.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeAppBackupToCD_Desp5.ForeColor = Color.FromArgb(0, 0, 0);
                label1.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeAppBackupToCD_Desp6.ForeColor = Color.FromArgb(0, 0, 0);
                checkBox_VerifyBackup.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeBackupToCD_Desp1.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeAppBackupToCD_Desp2.BackColor = Color.FromArgb(194, 207, 218);
                lbl_EstSize.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeAppBackupToCD_Desp3.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeAppBackupToCD_Desp4.BackColor = Color.FromArgb(194, 207, 218);
                lbl_volumeName.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeAppBackupToCD_Desp5.BackColor = Color.FromArgb(194, 207, 218);
                label1.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeAppBackupToCD_Desp6.BackColor = Color.FromArgb(194, 207, 218);
                checkBox_VerifyBackup.BackColor = Color.FromArgb(194, 207, 218);
                panel1.BackColor = Color.FromArgb(194, 207, 218);
                comBox_CDRWDrive.BackColor = Color.FromArgb(194, 207, 218);
                comBox_CDRWDrive.ForeColor = Color.FromArgb(3, 62, 104);
                // Same highlight colour as the designer sets, assigned again so both branches set
                // it explicitly.
                comBox_CDRWDrive.SelectedBackColor = Color.FromArgb(78, 193, 251);

                Wizard_MakeBackupToCD_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeAppBackupToCD_Desp2.ForeColor = Color.FromArgb(3, 62, 104);
                lbl_EstSize.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeAppBackupToCD_Desp3.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeAppBackupToCD_Desp4.ForeColor = Color.FromArgb(3, 62, 104);
                lbl_volumeName.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeAppBackupToCD_Desp5.ForeColor = Color.FromArgb(3, 62, 104);
                label1.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeAppBackupToCD_Desp6.ForeColor = Color.FromArgb(3, 62, 104);
                checkBox_VerifyBackup.ForeColor = Color.FromArgb(3, 62, 104);
                btn_Cancel.ForeColor = Color.FromArgb(255,255,255);
                btn_Next.ForeColor = Color.FromArgb(255, 255, 255);
            }
            // Assigned before AppText and SetComponentStyle, which both need resource strings.
            myRes = new ResourceManager("eRecovery.myRes", typeof(Wizard_MakeBackupToCD).Assembly);
            
            this.UIPanel.Add(this.panel1);
            this.AppTextImage = null;
            // Overrides the SwitchPanel = true that InitializeComponent sets at its end.
            this.SwitchPanel = false;
            this.AppText = myRes.GetString("BackupToCdDvd", culture);
            if (model == ModelEnum.Aspire)
            {
                this.AppTextColor = Color.FromArgb(242, 242, 242);
            }
            else
            {
                this.AppTextColor = Color.FromArgb(3, 62, 104);
            }
            this.AppImageLocation = new Point(9, 9);
            this.AppImage = eRecoveryCommonResources.Wizard_Icon;
            // Must run after myRes is created.
            SetComponentStyle(estSize, CDNeed, DVDNeed, pageDesp, makeDiscOption);

            // Must be assigned before SetVerifyDiscCheckBox, which calls through it.
            this.m_erServer = server;
            AdjustTextSize();
            SetVerifyDiscCheckBox();
		}

        System.Resources.ResourceManager rm = new System.Resources.ResourceManager("eRecovery.Resources.eRecoveryCommon", System.Reflection.Assembly.GetExecutingAssembly());

		#region 功能常數
	
		private Alririo.Empowering.Windows.Forms.CheckBox checkBox_VerifyBackup;

		private System.ComponentModel.Container components;
		private Alririo.Empowering.Windows.Forms.Button btn_Next;
		private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
    private Alririo.Empowering.Windows.Forms.Label Wizard_MakeAppBackupToCD_Desp2;
    private Alririo.Empowering.Windows.Forms.Label Wizard_MakeAppBackupToCD_Desp3;
    private Alririo.Empowering.Windows.Forms.Label Wizard_MakeAppBackupToCD_Desp4;
    private Alririo.Empowering.Windows.Forms.Label Wizard_MakeAppBackupToCD_Desp5;
    private Alririo.Empowering.Windows.Forms.Label Wizard_MakeAppBackupToCD_Desp6;
    private Alririo.Empowering.Windows.Forms.Label Wizard_MakeBackupToCD_Desp1;
    private Panel panel1;

    /// <summary>
    /// Set in btn_Next_Click from the window lookup by title, and used only there as the target of
    /// the posted messages.
    /// </summary>
    private int eRecovery_hWnd = 0;
    private CultureInfo culture;
    private Alririo.Empowering.Windows.Forms.Label lbl_EstSize;

		private Alririo.Empowering.Windows.Forms.ComboBox comBox_CDRWDrive;
    private Alririo.Empowering.Windows.Forms.Label lbl_volumeName;
    private Alririo.Empowering.Windows.Forms.Label label1;
    private Interface m_erServer;//宣告自製元件
        ResourceManager myRes;
		
		#endregion 
		
		/// <summary>
		/// Set from the constructor's int in SetComponentStyle and read only there to pick the
		/// label text.
		/// </summary>
		private OPTION makeDiscOption;

		#region Dispose
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed. The popups shown by this form are local to
			// the methods that create them.
			if (disposing) 
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
	#region Protected Function

		protected override void WndProc(ref Message msg)
		{
			switch(msg.Msg)
			{
				// Custom message exchanged with the window found by title in btn_Next_Click. Only
				// wParam 0xEA71 is acted on here, and every message, handled or not, still reaches
				// base.WndProc below.
				case 0x2B0F:	
				{
					// Both values are narrowed to int before the switch, so the cases below
					// compare against 32-bit values.
					int wparam       = msg.WParam.ToInt32();
					int lparam       = msg.LParam.ToInt32();

					switch(wparam)
					{
						case 0xEA71:
						switch(lparam)
						{
							// lParam 50005 closes the wizard with OK. Every other lParam keeps the
							// form open and shows a popup.
							case 50005:
								// This is the only place the wizard finishes with OK. Dispose is
								// called directly after DialogResult is set, inside message
								// handling.
								this.DialogResult = DialogResult.OK;
								this.Dispose();
							break;
						
							default:

							#region NOT OK
							// s_errMsg is used only by the insert-disc popup branch. The 50008
							// branch ignores it.
							string s_errMsg = "";
							// A fresh ResourceManager is created for each failure reply, and it
							// hides the field rm in the same way as in SetComponentStyle.
							ResourceManager rm = new ResourceManager("eRecovery.myRes", typeof(Wizard_MakeBackupToCD).Assembly);

							// 50008 has no case of its own, so it gets the "Others" text here.
							// That text is then not shown, because 50008 opens the disk-space
							// popup instead.
							switch(lparam)
							{
								case 50003:
									s_errMsg = rm.GetString("InsertDiscError_680", culture);
							break;
								case 50002:
									s_errMsg = rm.GetString("InsertDiscError_Type", culture);
							break;
								case 50009:
									s_errMsg = rm.GetString("InsertDiscError_Support", culture);
							break;

								default:
									s_errMsg = rm.GetString("InsertDiscError_Others",culture);
							break;
							}

							//螢幕錯誤前置
							if( lparam == 50008 )
							{
								PopUp_NotEnoughHDSpace Popup = new PopUp_NotEnoughHDSpace();
								// Shown with this form as owner, so it blocks the wizard until it
								// closes.
								Popup.ShowDialog(this);
								// The disk-space popup cancels the wizard whatever the user picks
								// in it.
								this.DialogResult = DialogResult.Cancel;
							}
							else
							{																					
								// The error text chosen above is passed as the popup's message.
								PopUp_InsertDisc Popup =new PopUp_InsertDisc(0, s_errMsg);
								Popup.ShowDialog(this);
								// Only Cancel on the insert-disc popup closes the wizard. Any
								// other result leaves this form open.
								if(Popup.DialogResult == DialogResult.Cancel)
								{
									this.DialogResult = DialogResult.Cancel;
								}
							}

							#endregion

							break;
							}
							break;
					}
				}
				break;
			}
			base.WndProc(ref msg);
		}
		#endregion
		#region Initial Component

		#region windows Designer Generater
		/// <summary>
		/// Designer layout. Sizes, positions and texts come from the localised .resx through
		/// ApplyResources. The hard-coded blue-grey colours are the defaults that the constructor
		/// then overwrites per model. The verify checkbox starts checked and the writer list starts
		/// with SelectedIndex -1 until SetComponentStyle fills it.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_MakeBackupToCD));
            this.Wizard_MakeBackupToCD_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeAppBackupToCD_Desp2 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeAppBackupToCD_Desp3 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeAppBackupToCD_Desp4 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeAppBackupToCD_Desp5 = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_Next = new Alririo.Empowering.Windows.Forms.Button();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.Wizard_MakeAppBackupToCD_Desp6 = new Alririo.Empowering.Windows.Forms.Label();
            this.comBox_CDRWDrive = new Alririo.Empowering.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_VerifyBackup = new Alririo.Empowering.Windows.Forms.CheckBox();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.lbl_volumeName = new Alririo.Empowering.Windows.Forms.Label();
            this.lbl_EstSize = new Alririo.Empowering.Windows.Forms.Label();
            this.uiPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.Controls.Add(this.panel1);
            resources.ApplyResources(this.uiPanel, "uiPanel");
            // 
            // Wizard_MakeBackupToCD_Desp1
            // 
            this.Wizard_MakeBackupToCD_Desp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Wizard_MakeBackupToCD_Desp1.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeBackupToCD_Desp1, "Wizard_MakeBackupToCD_Desp1");
            this.Wizard_MakeBackupToCD_Desp1.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeBackupToCD_Desp1.Image = null;
            this.Wizard_MakeBackupToCD_Desp1.Image2 = null;
            this.Wizard_MakeBackupToCD_Desp1.ImageCount = 0;
            this.Wizard_MakeBackupToCD_Desp1.Name = "Wizard_MakeBackupToCD_Desp1";
            // 
            // Wizard_MakeAppBackupToCD_Desp2
            // 
            this.Wizard_MakeAppBackupToCD_Desp2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Wizard_MakeAppBackupToCD_Desp2.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeAppBackupToCD_Desp2, "Wizard_MakeAppBackupToCD_Desp2");
            this.Wizard_MakeAppBackupToCD_Desp2.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeAppBackupToCD_Desp2.Image = null;
            this.Wizard_MakeAppBackupToCD_Desp2.Image2 = null;
            this.Wizard_MakeAppBackupToCD_Desp2.ImageCount = 0;
            this.Wizard_MakeAppBackupToCD_Desp2.Name = "Wizard_MakeAppBackupToCD_Desp2";
            // 
            // Wizard_MakeAppBackupToCD_Desp3
            // 
            this.Wizard_MakeAppBackupToCD_Desp3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Wizard_MakeAppBackupToCD_Desp3.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeAppBackupToCD_Desp3, "Wizard_MakeAppBackupToCD_Desp3");
            this.Wizard_MakeAppBackupToCD_Desp3.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeAppBackupToCD_Desp3.Image = null;
            this.Wizard_MakeAppBackupToCD_Desp3.Image2 = null;
            this.Wizard_MakeAppBackupToCD_Desp3.ImageCount = 0;
            this.Wizard_MakeAppBackupToCD_Desp3.Name = "Wizard_MakeAppBackupToCD_Desp3";
            // 
            // Wizard_MakeAppBackupToCD_Desp4
            // 
            this.Wizard_MakeAppBackupToCD_Desp4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Wizard_MakeAppBackupToCD_Desp4.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeAppBackupToCD_Desp4, "Wizard_MakeAppBackupToCD_Desp4");
            this.Wizard_MakeAppBackupToCD_Desp4.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeAppBackupToCD_Desp4.Image = null;
            this.Wizard_MakeAppBackupToCD_Desp4.Image2 = null;
            this.Wizard_MakeAppBackupToCD_Desp4.ImageCount = 0;
            this.Wizard_MakeAppBackupToCD_Desp4.Name = "Wizard_MakeAppBackupToCD_Desp4";
            // 
            // Wizard_MakeAppBackupToCD_Desp5
            // 
            this.Wizard_MakeAppBackupToCD_Desp5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Wizard_MakeAppBackupToCD_Desp5.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeAppBackupToCD_Desp5, "Wizard_MakeAppBackupToCD_Desp5");
            this.Wizard_MakeAppBackupToCD_Desp5.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeAppBackupToCD_Desp5.Image = null;
            this.Wizard_MakeAppBackupToCD_Desp5.Image2 = null;
            this.Wizard_MakeAppBackupToCD_Desp5.ImageCount = 0;
            this.Wizard_MakeAppBackupToCD_Desp5.Name = "Wizard_MakeAppBackupToCD_Desp5";
            // 
            // btn_Next
            // 
            this.btn_Next.AutoResizeWithText = true;
            this.btn_Next.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.btn_Next.ButtonIcon = null;
            this.btn_Next.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_Next, "btn_Next");
            this.btn_Next.ForeColor = System.Drawing.Color.Black;
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AutoResizeWithText = true;
            this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // Wizard_MakeAppBackupToCD_Desp6
            // 
            this.Wizard_MakeAppBackupToCD_Desp6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Wizard_MakeAppBackupToCD_Desp6.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeAppBackupToCD_Desp6, "Wizard_MakeAppBackupToCD_Desp6");
            this.Wizard_MakeAppBackupToCD_Desp6.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeAppBackupToCD_Desp6.Image = null;
            this.Wizard_MakeAppBackupToCD_Desp6.Image2 = null;
            this.Wizard_MakeAppBackupToCD_Desp6.ImageCount = 0;
            this.Wizard_MakeAppBackupToCD_Desp6.Name = "Wizard_MakeAppBackupToCD_Desp6";
            // 
            // comBox_CDRWDrive
            // 
            this.comBox_CDRWDrive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.comBox_CDRWDrive.DroppedDown = false;
            resources.ApplyResources(this.comBox_CDRWDrive, "comBox_CDRWDrive");
            this.comBox_CDRWDrive.ForeColor = System.Drawing.Color.Black;
            this.comBox_CDRWDrive.ImageCount = 0;
            this.comBox_CDRWDrive.MaxDropDownItems = 8;
            this.comBox_CDRWDrive.MouseEntered = false;
            this.comBox_CDRWDrive.Name = "comBox_CDRWDrive";
            this.comBox_CDRWDrive.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(193)))), ((int)(((byte)(251)))));
            this.comBox_CDRWDrive.SelectedIndex = -1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.panel1.Controls.Add(this.checkBox_VerifyBackup);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.comBox_CDRWDrive);
            this.panel1.Controls.Add(this.btn_Next);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.Wizard_MakeAppBackupToCD_Desp6);
            this.panel1.Controls.Add(this.lbl_volumeName);
            this.panel1.Controls.Add(this.lbl_EstSize);
            this.panel1.Controls.Add(this.Wizard_MakeAppBackupToCD_Desp3);
            this.panel1.Controls.Add(this.Wizard_MakeAppBackupToCD_Desp5);
            this.panel1.Controls.Add(this.Wizard_MakeBackupToCD_Desp1);
            this.panel1.Controls.Add(this.Wizard_MakeAppBackupToCD_Desp4);
            this.panel1.Controls.Add(this.Wizard_MakeAppBackupToCD_Desp2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // checkBox_VerifyBackup
            // 
            this.checkBox_VerifyBackup.AutoResize = true;
            resources.ApplyResources(this.checkBox_VerifyBackup, "checkBox_VerifyBackup");
            this.checkBox_VerifyBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.checkBox_VerifyBackup.Checked = true;
            this.checkBox_VerifyBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_VerifyBackup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(62)))), ((int)(((byte)(104)))));
            this.checkBox_VerifyBackup.MaximumSize = new System.Drawing.Size(400, 19);
            this.checkBox_VerifyBackup.MinimumSize = new System.Drawing.Size(400, 19);
            this.checkBox_VerifyBackup.Name = "checkBox_VerifyBackup";
            this.checkBox_VerifyBackup.UseVisualStyleBackColor = true;
            this.checkBox_VerifyBackup.CheckedChanged += new System.EventHandler(this.checkBox_VerifyBackup_CheckedChanged);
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
            // lbl_volumeName
            // 
            this.lbl_volumeName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.lbl_volumeName.DrawLine = false;
            resources.ApplyResources(this.lbl_volumeName, "lbl_volumeName");
            this.lbl_volumeName.ForeColor = System.Drawing.Color.Black;
            this.lbl_volumeName.Image = null;
            this.lbl_volumeName.Image2 = null;
            this.lbl_volumeName.ImageCount = 0;
            this.lbl_volumeName.Name = "lbl_volumeName";
            // 
            // lbl_EstSize
            // 
            this.lbl_EstSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.lbl_EstSize.DrawLine = false;
            resources.ApplyResources(this.lbl_EstSize, "lbl_EstSize");
            this.lbl_EstSize.ForeColor = System.Drawing.Color.Black;
            this.lbl_EstSize.Image = null;
            this.lbl_EstSize.Image2 = null;
            this.lbl_EstSize.ImageCount = 0;
            this.lbl_EstSize.Name = "lbl_EstSize";
            // 
            // Wizard_MakeBackupToCD
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "Wizard_MakeBackupToCD";
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion
		#endregion		

		#region Button Click event

		/// <summary>
		/// The wizard is cancelled only when the abort popup returns OK.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
            // The abort popup is modal with this form as owner. Its result is read only after it
            // closes.
            PopUp_Abort_MakeDisc Popup = new PopUp_Abort_MakeDisc();
            Popup.ShowDialog(this);
            if (Popup.DialogResult == DialogResult.OK)
            {
                this.DialogResult = DialogResult.Cancel;
            }
		}

		#endregion
        /// <summary>
        /// The ratio is relative to 96 DPI: 120 DPI gives 1.25.
        /// </summary>
        private void AdjustTextSize()
        {
            // CreateGraphics needs the window handle, so this call makes sure the handle exists.
            Graphics g = this.CreateGraphics();
            float dpi = g.DpiX / 96; //intel 950 dpi=120, intel 82662 dpi=96
            g.Dispose();
            
        }
        /// <summary>
        /// Always starts with verification on and writes VerifyDisk = 1. A 64-bit process
        /// (IntPtr.Size 8) names the Wow6432Node path directly, so the value lands in the 32-bit
        /// view of the registry.
        /// </summary>
        private void SetVerifyDiscCheckBox()
        {
            // Setting Checked raises CheckedChanged only if the value changes, and the designer
            // already starts it checked.
            checkBox_VerifyBackup.Checked = true;
            if (IntPtr.Size == 8)
            {
                // The path and value go through the server interface rather than Registry, so the
                // write is done by whatever implements Interface.
                m_erServer.WriteLocalRegString(@"Software\Wow6432Node\alririo\eRecovery\Main", "VerifyDisk", 1);   
            }
            else
            {
                m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "VerifyDisk", 1);
            }
        }
        /// <summary>
        /// Stores the disc label, then posts three messages to the "testERecovery" window: this
        /// form's handle, so replies come back to WndProc, then the selected writer index, then
        /// 0xEA76. Posted messages are queued in order, so the handle and index arrive before
        /// 0xEA76.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            // The disc name is written to the parent of the CdrwInfo key that SetComponentStyle
            // reads the writers from.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\alririo\eRecovery\BurnMachine", true);
            key.SetValue("Burned_Disc_Name", lbl_volumeName.Text);
            key.Close();
            eRecovery_hWnd = WIN32.FindWindow(null, "testERecovery");
            IntPtr handle = this.Handle;
            // Carries this form's handle in lParam so the other window knows where to post its
            // 0xEA71 reply.
            WIN32.PostMessage(eRecovery_hWnd, 0x2B0F, 0xEA7C, handle.ToInt32());
            // The list position equals the registry subkey number, because SetComponentStyle adds
            // writers in order 0..Count-1.
            WIN32.PostMessage(eRecovery_hWnd, 0x2B0F, 0xEA7D, comBox_CDRWDrive.SelectedIndex);
            WIN32.PostMessage(eRecovery_hWnd, 0x2B0F, 0xEA76, 0);
            // Both buttons stay disabled until a reply reaches WndProc.
            btn_Next.Enabled = false;
            // Nothing in this form enables them again. After the reply the form either closes or
            // stays with both buttons disabled.
            btn_Cancel.Enabled = false;
        }

        private void checkBox_VerifyBackup_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
