/*
 * Builds the wizard step where the user names a new backup image and sees whether the target disk
 * has room for it. The constructor applies the theme cached in the static model field and sets the
 * wizard header. SetComponentStyle then reads the estimated image size and the free disk space
 * from the current-user registry, fills the labels and a dated default name, and enables Next only
 * when free space exceeds the estimate. The two sizes, both in GB, are kept in fields that
 * txtBox_Name_TextChanged reads again whenever the name changes. Next stores the name and opens
 * the reminder step through the server interface passed to the constructor; Cancel asks for
 * confirmation first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Alririo.Empowering.Windows.Forms;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Resources;
using ServiceInterface;
using eRecovery.Resources;


namespace eRecovery
{
    /// <summary>
    /// Wizard step that names a new user backup image.
    /// </summary>
    public class Wizard_MakeANewSnapshot : Alririo.Empowering.Windows.Forms.FormEx
    {
        private System.ComponentModel.Container components;
        private Alririo.Empowering.Windows.Forms.TextBox txtBox_Name;
        private Alririo.Empowering.Windows.Forms.Button btn_Next;
        private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
        private Alririo.Empowering.Windows.Forms.Label Wizard_MakeANewSnapshot_Desp1;
        private Alririo.Empowering.Windows.Forms.Label Wizard_MakeANewSnapshot_Desp2;
        private Alririo.Empowering.Windows.Forms.Label Wizard_MakeANewSnapshot_Desp3;
        private Alririo.Empowering.Windows.Forms.Label Wizard_MakeANewSnapshot_Desp4;
        private Alririo.Empowering.Windows.Forms.Label Wizard_MakeANewSnapshot_Desp5;
        private System.Windows.Forms.Panel panel1;
        private ResourceManager rm = new ResourceManager("eRecovery.Resources.eRecoveryCommon", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Taken from Incremental_Count, or 0 when that value is absent.
        /// </summary>
        private int m_totalUserBackupCount;
        /// <summary>
        /// Free space in GB after the 0.05 GB deduction; the Next button's state depends on
        /// comparing it with m_estimatedImgSize.
        /// </summary>
        private double m_availableHDSize;
        /// <summary>
        /// Estimated image size in GB; SetComponentStyle makes it non-negative before any
        /// comparison.
        /// </summary>
        private double m_estimatedImgSize;
        private Alririo.Empowering.Windows.Forms.Label lbl_EstImgSize;
        private Alririo.Empowering.Windows.Forms.Label lbl_HdSpace;
        private Alririo.Empowering.Windows.Forms.Label label1;
        /// <summary>
        /// Stays null when 3rdDisk_Drive is absent from the Main key.
        /// </summary>
        private string m_drive;
        private System.Resources.ResourceManager myRes;
        private CultureInfo culture;
        private Rectangle rect = Rectangle.Empty;
        /// <summary>
        /// Assigned at the end of the constructor, so it is still null while SetComponentStyle
        /// runs; of the methods here, only btn_Next_Click uses it.
        /// </summary>
        private ServiceInterface.Interface m_erServer;

        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }

        /// <summary>
        /// Static and separate from the cache in PopUp_DeleteBk, so each type performs its own
        /// registry read.
        /// </summary>
        private static Wizard_MakeANewSnapshot.ModelEnum model = Wizard_MakeANewSnapshot.ModelEnum.None;

        /// <summary>
        /// Reads the theme once per process and caches it in a static field. The value 1 selects
        /// Aspire and any other number selects TravelMate. A missing key or value, or a failed read
        /// or parse, leaves None, so the registry is read again on the next call.
        /// </summary>
        public static Wizard_MakeANewSnapshot.ModelEnum AppearanceChange
        {
            get
            {
                if (Wizard_MakeANewSnapshot.model == Wizard_MakeANewSnapshot.ModelEnum.None)
                {
                    try
                    {
                        Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework", false);
                        if (regKey != null)
                        {
                            object regVal = regKey.GetValue("AppearanceChange", null);
                            regKey.Close();
                            if (regVal != null)
                            {
                                Wizard_MakeANewSnapshot.model = (Convert.ToInt32(regVal.ToString()) == 1) ? Wizard_MakeANewSnapshot.ModelEnum.Aspire : Wizard_MakeANewSnapshot.ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return Wizard_MakeANewSnapshot.model;
            }
        }

        public Wizard_MakeANewSnapshot(ServiceInterface.Interface server)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // A None result here falls through to the else branch, so the TravelMate colours are
            // the default when the theme cannot be read.
            Wizard_MakeANewSnapshot.model = Wizard_MakeANewSnapshot.AppearanceChange;
            if (model == Wizard_MakeANewSnapshot.ModelEnum.Aspire)
            {
                // Under Aspire the form, the panel and every label share one light grey background
                // and black text, so the panel does not stand out from the form.
                this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                Wizard_MakeANewSnapshot_Desp1.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeANewSnapshot_Desp2.BackColor = Color.FromArgb(242, 242, 242);
                lbl_EstImgSize.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeANewSnapshot_Desp3.BackColor = Color.FromArgb(242, 242, 242);
                lbl_HdSpace.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeANewSnapshot_Desp4.BackColor = Color.FromArgb(242, 242, 242);
                label1.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeANewSnapshot_Desp5.BackColor = Color.FromArgb(242, 242, 242);
                this.panel1.BackColor = Color.FromArgb(242, 242, 242);
                Wizard_MakeANewSnapshot_Desp1.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeANewSnapshot_Desp2.ForeColor = Color.FromArgb(0, 0, 0);
                lbl_EstImgSize.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeANewSnapshot_Desp3.ForeColor = Color.FromArgb(0, 0, 0);
                lbl_HdSpace.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeANewSnapshot_Desp4.ForeColor = Color.FromArgb(0, 0, 0);
                label1.ForeColor = Color.FromArgb(0, 0, 0);
                Wizard_MakeANewSnapshot_Desp5.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                // These backgrounds match the designer's, but the label text changes from the
                // designer's black to dark blue.
                this.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                Wizard_MakeANewSnapshot_Desp1.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeANewSnapshot_Desp2.BackColor = Color.FromArgb(194, 207, 218);
                lbl_EstImgSize.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeANewSnapshot_Desp3.BackColor = Color.FromArgb(194, 207, 218);
                lbl_HdSpace.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeANewSnapshot_Desp4.BackColor = Color.FromArgb(194, 207, 218);
                label1.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeANewSnapshot_Desp5.BackColor = Color.FromArgb(194, 207, 218);
                this.panel1.BackColor = Color.FromArgb(194, 207, 218);
                Wizard_MakeANewSnapshot_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeANewSnapshot_Desp2.ForeColor = Color.FromArgb(3, 62, 104);
                lbl_EstImgSize.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeANewSnapshot_Desp3.ForeColor = Color.FromArgb(3, 62, 104);
                lbl_HdSpace.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeANewSnapshot_Desp4.ForeColor = Color.FromArgb(3, 62, 104);
                label1.ForeColor = Color.FromArgb(3, 62, 104);
                Wizard_MakeANewSnapshot_Desp5.ForeColor = Color.FromArgb(3, 62, 104);
                // Only the non-Aspire theme gives the buttons white text; under Aspire they keep
                // the black ForeColor set by the designer.
                this.btn_Cancel.ForeColor = Color.FromArgb(255, 255, 255);
                this.btn_Next.ForeColor = Color.FromArgb(255, 255, 255);
            }
            this.culture = CultureInfo.CurrentUICulture;
            // The header string is looked up in this resource set, which differs from the one rm
            // points to.
            this.myRes = new System.Resources.ResourceManager("eRecovery.myRes", typeof(Wizard_MakeANewSnapshot).Assembly);

            // Setting SwitchPanel to false overrides the true value set in InitializeComponent, so
            // this must run after it.
            base.AppTextImage = null;
            base.SwitchPanel = false;
            base.AppText = myRes.GetString("MakeBackupImage", culture);
            if (model == Wizard_MakeANewSnapshot.ModelEnum.Aspire)
            {
                base.AppTextColor = Color.FromArgb(242, 242, 242);
            }
            else
            {
                base.AppTextColor = Color.FromArgb(3, 62, 104);
            }
            // The header colour above follows the same theme test as the body, so both must change
            // together if a theme is added.
            base.AppImage = eRecoveryCommonResources.Wizard_Icon;

            // This call must follow InitializeComponent, because it writes to the labels and
            // buttons created there, and it must not rely on m_erServer, which is assigned only
            // after it.
            SetComponentStyle();
            AdjustTextSize();

            this.m_erServer = server;

        }
        /// <summary>
        /// Computes the DPI ratio against 96 (for example 120 / 96 = 1.25), but the result is not
        /// applied to any control yet.
        /// </summary>
        private void AdjustTextSize()
        {
            // CreateGraphics forces the window handle of the form to be created while the
            // constructor is still running.
            Graphics graph = this.CreateGraphics();
            float dpiRate = graph.DpiX / 96f;
            graph.Dispose();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_MakeANewSnapshot));
            this.Wizard_MakeANewSnapshot_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeANewSnapshot_Desp2 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeANewSnapshot_Desp3 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeANewSnapshot_Desp4 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_MakeANewSnapshot_Desp5 = new Alririo.Empowering.Windows.Forms.Label();
            this.txtBox_Name = new Alririo.Empowering.Windows.Forms.TextBox();
            this.btn_Next = new Alririo.Empowering.Windows.Forms.Button();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.lbl_HdSpace = new Alririo.Empowering.Windows.Forms.Label();
            this.lbl_EstImgSize = new Alririo.Empowering.Windows.Forms.Label();
            this.uiPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.Controls.Add(this.panel1);
            resources.ApplyResources(this.uiPanel, "uiPanel");
            // 
            // Wizard_MakeANewSnapshot_Desp1
            // 
            this.Wizard_MakeANewSnapshot_Desp1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.Wizard_MakeANewSnapshot_Desp1.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeANewSnapshot_Desp1, "Wizard_MakeANewSnapshot_Desp1");
            this.Wizard_MakeANewSnapshot_Desp1.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeANewSnapshot_Desp1.Image = null;
            this.Wizard_MakeANewSnapshot_Desp1.Image2 = null;
            this.Wizard_MakeANewSnapshot_Desp1.ImageCount = 0;
            this.Wizard_MakeANewSnapshot_Desp1.Name = "Wizard_MakeANewSnapshot_Desp1";
            // 
            // Wizard_MakeANewSnapshot_Desp2
            // 
            this.Wizard_MakeANewSnapshot_Desp2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.Wizard_MakeANewSnapshot_Desp2.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeANewSnapshot_Desp2, "Wizard_MakeANewSnapshot_Desp2");
            this.Wizard_MakeANewSnapshot_Desp2.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeANewSnapshot_Desp2.Image = null;
            this.Wizard_MakeANewSnapshot_Desp2.Image2 = null;
            this.Wizard_MakeANewSnapshot_Desp2.ImageCount = 0;
            this.Wizard_MakeANewSnapshot_Desp2.Name = "Wizard_MakeANewSnapshot_Desp2";
            // 
            // Wizard_MakeANewSnapshot_Desp3
            // 
            this.Wizard_MakeANewSnapshot_Desp3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.Wizard_MakeANewSnapshot_Desp3.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeANewSnapshot_Desp3, "Wizard_MakeANewSnapshot_Desp3");
            this.Wizard_MakeANewSnapshot_Desp3.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeANewSnapshot_Desp3.Image = null;
            this.Wizard_MakeANewSnapshot_Desp3.Image2 = null;
            this.Wizard_MakeANewSnapshot_Desp3.ImageCount = 0;
            this.Wizard_MakeANewSnapshot_Desp3.Name = "Wizard_MakeANewSnapshot_Desp3";
            // 
            // Wizard_MakeANewSnapshot_Desp4
            // 
            this.Wizard_MakeANewSnapshot_Desp4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.Wizard_MakeANewSnapshot_Desp4.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeANewSnapshot_Desp4, "Wizard_MakeANewSnapshot_Desp4");
            this.Wizard_MakeANewSnapshot_Desp4.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeANewSnapshot_Desp4.Image = null;
            this.Wizard_MakeANewSnapshot_Desp4.Image2 = null;
            this.Wizard_MakeANewSnapshot_Desp4.ImageCount = 0;
            this.Wizard_MakeANewSnapshot_Desp4.Name = "Wizard_MakeANewSnapshot_Desp4";
            // 
            // Wizard_MakeANewSnapshot_Desp5
            // 
            this.Wizard_MakeANewSnapshot_Desp5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.Wizard_MakeANewSnapshot_Desp5.DrawLine = false;
            resources.ApplyResources(this.Wizard_MakeANewSnapshot_Desp5, "Wizard_MakeANewSnapshot_Desp5");
            this.Wizard_MakeANewSnapshot_Desp5.ForeColor = System.Drawing.Color.Black;
            this.Wizard_MakeANewSnapshot_Desp5.Image = null;
            this.Wizard_MakeANewSnapshot_Desp5.Image2 = null;
            this.Wizard_MakeANewSnapshot_Desp5.ImageCount = 0;
            this.Wizard_MakeANewSnapshot_Desp5.Name = "Wizard_MakeANewSnapshot_Desp5";
            // 
            // txtBox_Name
            // 
            resources.ApplyResources(this.txtBox_Name, "txtBox_Name");
            this.txtBox_Name.ForeColor = System.Drawing.Color.Black;
            this.txtBox_Name.Name = "txtBox_Name";
            this.txtBox_Name.TextChanged += new System.EventHandler(this.txtBox_Name_TextChanged);
            // 
            // btn_Next
            // 
            this.btn_Next.AutoResizeWithText = true;
            this.btn_Next.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.btn_Next.ButtonIcon = null;
            this.btn_Next.DisableTextColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(168)), ((System.Byte)(168)));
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
            this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(242)), ((System.Byte)(247)));
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.panel1.Controls.Add(this.txtBox_Name);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.Wizard_MakeANewSnapshot_Desp4);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.Wizard_MakeANewSnapshot_Desp3);
            this.panel1.Controls.Add(this.Wizard_MakeANewSnapshot_Desp5);
            this.panel1.Controls.Add(this.Wizard_MakeANewSnapshot_Desp2);
            this.panel1.Controls.Add(this.Wizard_MakeANewSnapshot_Desp1);
            this.panel1.Controls.Add(this.lbl_HdSpace);
            this.panel1.Controls.Add(this.btn_Next);
            this.panel1.Controls.Add(this.lbl_EstImgSize);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.label1.DrawLine = false;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Image = null;
            this.label1.Image2 = null;
            this.label1.ImageCount = 0;
            this.label1.Name = "label1";
            // 
            // lbl_HdSpace
            // 
            this.lbl_HdSpace.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.lbl_HdSpace.DrawLine = false;
            resources.ApplyResources(this.lbl_HdSpace, "lbl_HdSpace");
            this.lbl_HdSpace.ForeColor = System.Drawing.Color.Black;
            this.lbl_HdSpace.Image = null;
            this.lbl_HdSpace.Image2 = null;
            this.lbl_HdSpace.ImageCount = 0;
            this.lbl_HdSpace.Name = "lbl_HdSpace";
            // 
            // lbl_EstImgSize
            // 
            this.lbl_EstImgSize.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.lbl_EstImgSize.DrawLine = false;
            resources.ApplyResources(this.lbl_EstImgSize, "lbl_EstImgSize");
            this.lbl_EstImgSize.ForeColor = System.Drawing.Color.Black;
            this.lbl_EstImgSize.Image = null;
            this.lbl_EstImgSize.Image2 = null;
            this.lbl_EstImgSize.ImageCount = 0;
            this.lbl_EstImgSize.Name = "lbl_EstImgSize";
            // 
            // Wizard_MakeANewSnapshot
            // 
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Name = "Wizard_MakeANewSnapshot";
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Set Component Style
        /// <summary>
        /// Fills the size labels and the default name, and decides whether Next starts enabled.
        /// A missing registry key reads like a key without values.
        /// </summary>
        private void SetComponentStyle()
        {
            RegistryKey machineKey = Registry.CurrentUser.OpenSubKey("Software\\alririo\\eRecovery\\BkMachine\\UBK_Info", true);
            RegistryKey mainKey = Registry.CurrentUser.OpenSubKey("Software\\alririo\\eRecovery\\Main", true);

            if (machineKey?.GetValue("Incremental_Count") == null)
            {
                this.m_totalUserBackupCount = 0;
            }
            else
            {
                // GetValue is called a second time for the conversion; a non-numeric value throws
                // out of the constructor, since no try block surrounds these reads.
                this.m_totalUserBackupCount = Convert.ToInt32(machineKey.GetValue("Incremental_Count").ToString());
            }

            if (mainKey?.GetValue("Backup_Estimated_ImageSize") == null)
            {
                this.m_estimatedImgSize = 0;
            }
            else
            {
                // The stored value is divided by 1024 and shown as GB, so it is taken to be in MB.
                // For example, 20480 becomes 20.00 GB.
                this.m_estimatedImgSize = Convert.ToDouble(mainKey.GetValue("Backup_Estimated_ImageSize").ToString()) / 1024;
            }

            // An exact zero covers both an absent value and a stored 0, and it prints as "0 GB"
            // rather than "0.00 GB".
            if (this.m_estimatedImgSize == 0)
            {
                this.lbl_EstImgSize.Text = "0 GB";
            }
            else
            {
                // A negative stored estimate is shown and compared by its absolute value, so -5120
                // is treated like 5120 (5.00 GB).
                if (this.m_estimatedImgSize < 0)
                {
                    this.m_estimatedImgSize = 0 - this.m_estimatedImgSize;
                }
                // The f2 format gives two decimals in the current culture, so an estimate of 5.5
                // prints as 5.50 GB.
                this.lbl_EstImgSize.Text = this.m_estimatedImgSize.ToString("f2") + " GB";
            }

            //-------------------------------------------
            if (mainKey?.GetValue("3rdDisk_FreeMB") == null)
            {
                this.m_availableHDSize = 0;
            }
            else
            {
                // A missing free-space value becomes 0. After the 0.05 deduction below, that makes
                // the free space negative, so Next is disabled.
                this.m_availableHDSize = Convert.ToDouble(mainKey.GetValue("3rdDisk_FreeMB").ToString()) / 1024;
            }

            if (mainKey?.GetValue("3rdDisk_Drive") != null)
                this.m_drive = mainKey.GetValue("3rdDisk_Drive").ToString();

            // Subtracts 0.05 GB of headroom before the value is shown and compared. For example,
            // 10240 MB gives 10.0 - 0.05 = 9.95 GB.
            this.m_availableHDSize = this.m_availableHDSize - 0.05;		//because of formatted nttf error
            // The label shows the value after the deduction, so it reads about 0.05 GB lower than
            // the value held in the registry.
            lbl_HdSpace.Text = this.m_availableHDSize.ToString("f1") + " GB";

            // The name is assigned only after both sizes are final, because
            // txtBox_Name_TextChanged is already attached and computes Next's state from those
            // sizes.
            DateTime cur_time = DateTime.Now;
            // Month and day are not zero-padded, so the result looks like "User Backup(2024/3/7)".
            this.txtBox_Name.Text = "User Backup(" + cur_time.Year + "/" + cur_time.Month + "/" + cur_time.Day + ")";

            // The comparison is strict, so equal sizes also count as not enough space. Desp5 stays
            // visible only in that case.
            if (this.m_availableHDSize > m_estimatedImgSize)
            {
                this.Wizard_MakeANewSnapshot_Desp5.Visible = false;
            }
            else
            {
                // Worked example: 10240 MB free and an estimate of 10240 MB give 9.95 against
                // 10.00, so this branch runs, the label turns red and Next is disabled.
                this.lbl_HdSpace.ForeColor = Color.Red;
                this.btn_Next.Enabled = false;
            }

            // These closes are null-conditional because either key may have failed to open.
            machineKey?.Close();
            mainKey?.Close();
        }
        #endregion

        #region Button Event
        /// <summary>
        /// Saves the name to two registry locations before showing the reminder. The name is saved
        /// even if the reminder is then cancelled.
        /// </summary>
        private void btn_Next_Click(object sender, System.EventArgs e)
        {
            // CreateSubKey opens the key, or creates it when it is missing, in write mode so that
            // Disc_Title can be stored.
            RegistryKey machineKey = Registry.CurrentUser.CreateSubKey("Software\\alririo\\eRecovery\\BkMachine\\UBK_Info");
            machineKey.SetValue("Disc_Title", this.txtBox_Name.Text);
            // The same name is also written as Remark under the parent key, through the server
            // rather than through a local registry handle.
            this.m_erServer.WriteLocalReg("Software\\alririo\\eRecovery\\BkMachine", "Remark", this.txtBox_Name.Text, RegistryValueKind.String);
            // ShowDialog with this form as owner blocks until the reminder closes, and only then
            // is its DialogResult read; Dispose follows because a form shown modally is not
            // disposed when it closes.
            Wizard_BackupReminder wbr = new Wizard_BackupReminder(m_erServer);
            wbr.ShowDialog(this);

            // Cancel in the reminder closes this step as well. Any other result leaves this step
            // open.
            if (wbr.DialogResult == DialogResult.Cancel)
            {
                //1. click back button
                Close();
            }
            wbr.Dispose();

            // This Close runs after the form may already be closed, so the registry key is
            // released on both paths.
            machineKey.Close();
        }

        /// <summary>
        /// Leaves the wizard only when the abort prompt is confirmed with OK; any other answer
        /// keeps the step open.
        /// </summary>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // This follows the same modal pattern as Next: show the prompt, read its result, then
            // dispose it.
            PopUp_Abort_Backup pab = new PopUp_Abort_Backup();
            pab.ShowDialog(this);

            if (pab.DialogResult == DialogResult.OK)
            {
                // Setting DialogResult closes this step when it was shown with ShowDialog and
                // hands Cancel back to whatever opened it.
                DialogResult = DialogResult.Cancel;
            }
            pab.Dispose();
        }
        #endregion

        /// <summary>
        /// Blocks an empty name but accepts whitespace. Next stays disabled while
        /// SetComponentStyle's space check fails.
        /// </summary>
        private void txtBox_Name_TextChanged(object sender, System.EventArgs e)
        {
            if (this.txtBox_Name.Text.Equals(""))
            {
                this.btn_Next.Enabled = false;
            }
            else
            {
                // Typing after the box was cleared does not force Next on: with 4.95 GB free and
                // an estimate of 5.00 GB it stays disabled.
                this.btn_Next.Enabled = this.m_availableHDSize > m_estimatedImgSize;
            }
        }
    }
}
