/*
 * Shows the extraction step of a reinstall: a user control asks the service object to extract
 * data, then polls registry values for progress and errors, drives a progress bar, and on success
 * launches autorun.exe from the install path on a worker thread. Control moves through three
 * one-shot UI timers. StartExtracttimer fires once after construction and either starts extraction
 * and timer_polling, or, when the service reports IsNeedToExtractData, shows 100% and hands off to
 * AlreadyExtracttimer. Each path that ends the control posts OBJ_UPDATE_QUIT_ACTION to the window
 * handle received through WM_SETUP, hides the control and disposes it. A launch hook is installed
 * and removed around extraction only when SysHook.dll exists.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Alririo.Empowering;
using Microsoft.Win32;

namespace eRecovery
{
    /// <summary>
    /// Panel that runs and watches one extraction; an instance is single-use, because every
    /// finishing path disposes it.
    /// </summary>
    public class eRecovery_ReinstallExtract : Alririo.Empowering.Windows.Forms.UserControl
    {
        #region Variables
        /// <summary>
        /// Private message number shared with the reinstall panel; wParam carries one of the two
        /// OBJ_UPDATE action codes below and lParam carries a window handle.
        /// </summary>
        private const int WM_SETUP = 11023;
        private const int OBJ_UPDATE_PERFORM_ACTION = 60051;
        private const int OBJ_UPDATE_QUIT_ACTION = 60052;
        /// <summary>
        /// Win32 directory attribute bit, tested against dwFileAttributes in MyGetFileSize to tell
        /// folders from files.
        /// </summary>
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;

        private Alririo.Empowering.Windows.Forms.Label label_Desp1;
        private Alririo.Empowering.Windows.Forms.Label label_Desp2;
        private Alririo.Empowering.Windows.Forms.ProgressBar progressBar1;
        private Alririo.Empowering.Windows.Forms.Label label_Percent;

        System.Resources.ResourceManager rm = new System.Resources.ResourceManager("eRecovery.Resources.eRecoveryCommon", System.Reflection.Assembly.GetExecutingAssembly());
        private ServiceInterface.Interface m_erServer = null;
        /// <summary>
        /// Window handle of the reinstall panel, taken from lParam of the OBJ_UPDATE_PERFORM_ACTION
        /// message; quit notifications are posted here, and it holds 0 until that message arrives.
        /// </summary>
        private int reinstallPanelWnd = 0;

        /// <summary>
        /// Fires once, 500 ms after the constructor enables it, to begin the extraction decision.
        /// </summary>
        private System.Windows.Forms.Timer StartExtracttimer;
        /// <summary>
        /// Polls the registry every 500 ms; each tick disables it and re-enables it only when
        /// polling must go on.
        /// </summary>
        private System.Windows.Forms.Timer timer_polling;
        private long PollingSize = 0;
        /// <summary>
        /// Previous progress reading, compared with PollingPercent to detect a stalled extraction.
        /// </summary>
        private int PrePollingPercent = 0;
        private int PollingPercent = 0;
        /// <summary>
        /// Used instead of polling when no extraction is needed; it closes the panel and starts
        /// autorun.
        /// </summary>
        private System.Windows.Forms.Timer AlreadyExtracttimer;
        /// <summary>
        /// Number of consecutive polls whose percent matched the previous one; any change resets it
        /// to 0.
        /// </summary>
        private int PollingSizeSameCount = 0;

        PopUp_Abort_Backup instPopupAbort = new PopUp_Abort_Backup();

        IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        long PrePollingSize = 1;

        long MaxExtractSize = 796917760;

        bool SetOnlyOneTime = true;

        public enum ModelEnum
        {
            None = 0,
            Aspire = 1,
            TravelMate = 2,
        }

        /// <summary>
        /// Cache shared by all instances; it stays None until a registry read succeeds, so the
        /// getter reads again on each call until then.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;
        /// <summary>
        /// Reads the AppearanceChange value once: 1 gives Aspire, any other integer gives
        /// TravelMate, and a missing key or value leaves None. Any exception while reading returns
        /// the cached value unchanged.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework");
                        if (rk != null)
                        {
                            object value = rk.GetValue("AppearanceChange");
                            rk.Close();
                            if (value != null)
                            {
                                model = (Convert.ToInt32(value.ToString()) == 1) ? ModelEnum.Aspire : ModelEnum.TravelMate;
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

        /// <summary>Container for component.</summary>
        private System.ComponentModel.IContainer components;
        #region code for resizable
        /// <summary>
        /// get the size of the directory
        /// </summary>
        /// <param name="pllSize">directory size</param>
        /// <param name="cSourceDirNameString"> source directory path</param>
        public void MyGetFileSize(ref long pllSize, string cSourceDirNameString)
        {
            WIN32.WIN32_FIND_DATA stFindData;
            IntPtr file;

            string sDir = cSourceDirNameString;
            if (sDir[sDir.Length - 1] != '\\')
                sDir += '\\';

            sDir += "*.*";
            // Searches the folder contents with a "*.*" pattern built after ensuring exactly one
            // trailing backslash.
            file = WIN32.FindFirstFile(sDir, out stFindData);

            // get the file size
            if (INVALID_HANDLE_VALUE != file)
            {
                do
                {
                    // file or folder
                    if ((stFindData.dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) == 0)// a flie
                    {
                        string fp = cSourceDirNameString;
                        if (fp[fp.Length - 1] != '\\') fp += "\\";
                        fp += stFindData.cFileName;

                        // Combines the two 32-bit halves: high times uint.MaxValue plus high
                        // equals high times 2^32. For example high = 1 and low = 5 gives
                        // 4294967295 + 1 + 5 = 4294967301, which is 2^32 + 5.
                        long fileSize = (long)stFindData.nFileSizeHigh * uint.MaxValue + stFindData.nFileSizeHigh + stFindData.nFileSizeLow;
                        pllSize += fileSize;
                    }
                    else if ((stFindData.dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) != 0
                              && stFindData.cFileName.CompareTo(".") != 0 && stFindData.cFileName.CompareTo("..") != 0)
                    {
                        string strSourceFilename = cSourceDirNameString; // contains source directory 
                        if (strSourceFilename[strSourceFilename.Length - 1] != '\\') strSourceFilename += "\\"; // contain '\'
                        strSourceFilename += stFindData.cFileName;

                        MyGetFileSize(ref pllSize, strSourceFilename);
                    }
                }
                while (WIN32.FindNextFile(file, out stFindData));
            }
            else
            {
                // When the folder pattern finds nothing, the path is searched as given, so a path
                // naming a single file adds that file's size.
                sDir = cSourceDirNameString;

                file = WIN32.FindFirstFile(sDir, out stFindData);

                if (file != INVALID_HANDLE_VALUE)
                {
                    long fileSize = (long)stFindData.nFileSizeHigh * uint.MaxValue + stFindData.nFileSizeHigh + stFindData.nFileSizeLow;
                    pllSize += fileSize;
                }
            }

            WIN32.FindClose(file);
        }
        #endregion

        public eRecovery_ReinstallExtract(ServiceInterface.Interface server)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Appearance decides the palette: Aspire gets light grey, and TravelMate or None gets
            // blue-grey with dark blue text.
            model = AppearanceChange;

            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                label_Desp1.BackColor = Color.FromArgb(242, 242, 242);
                label_Desp2.BackColor = Color.FromArgb(242, 242, 242);
                label_Percent.BackColor = Color.FromArgb(242, 242, 242);
            }
            else
            {

                this.BackColor = Color.FromArgb(194, 207, 218);
                label_Desp1.BackColor = Color.FromArgb(194, 207, 218);
                label_Desp2.BackColor = Color.FromArgb(194, 207, 218);
                label_Percent.BackColor = Color.FromArgb(194, 207, 218);
                label_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                label_Desp2.ForeColor = Color.FromArgb(3, 62, 104);
                label_Percent.ForeColor = Color.FromArgb(3, 62, 104);
            }

            this.m_erServer = server;
            this.SetComponentStyle();
            // Resolved once here, so LaunchAutoRunHtml uses the install path known at
            // construction.
            szAutoPath = FindAutorunPath();

            // Starts the one-shot timer; the extraction decision therefore runs after the control
            // has been created and shown.
            StartExtracttimer.Enabled = true;
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case WM_SETUP:
                    {
                        int obj = msg.WParam.ToInt32();
                        int lParam = msg.LParam.ToInt32();
                        switch (obj)
                        {
                            // The panel announces its handle here; progress is reset so a reused
                            // display starts at 0%.
                            case OBJ_UPDATE_PERFORM_ACTION:
                                reinstallPanelWnd = lParam;
                                progressBar1.Percentage = 0;
                                label_Percent.Text = "0%";
                                break;
                        }
                    }
                    break;
            }
            // Every message, handled or not, still goes to the base window procedure.
            base.WndProc(ref msg);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eRecovery.eRecovery_ReinstallExtract));
            this.label_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.label_Desp2 = new Alririo.Empowering.Windows.Forms.Label();
            this.progressBar1 = new Alririo.Empowering.Windows.Forms.ProgressBar();
            this.label_Percent = new Alririo.Empowering.Windows.Forms.Label();
            this.StartExtracttimer = new System.Windows.Forms.Timer(this.components);
            this.timer_polling = new System.Windows.Forms.Timer(this.components);
            this.AlreadyExtracttimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_Desp1
            // 
            this.label_Desp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Desp1.DrawLine = false;
            resources.ApplyResources(this.label_Desp1, "label_Desp1");
            this.label_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Desp1.Image = null;
            this.label_Desp1.Image2 = null;
            this.label_Desp1.ImageCount = 0;
            this.label_Desp1.Name = "label_Desp1";
            this.label_Desp1.Click += new System.EventHandler(this.label_Desp1_Click);
            // 
            // label_Desp2
            // 
            this.label_Desp2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Desp2.DrawLine = false;
            resources.ApplyResources(this.label_Desp2, "label_Desp2");
            this.label_Desp2.ForeColor = System.Drawing.Color.Black;
            this.label_Desp2.Image = null;
            this.label_Desp2.Image2 = null;
            this.label_Desp2.ImageCount = 0;
            this.label_Desp2.Name = "label_Desp2";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Maximum = 100;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Percentage = 0;
            this.progressBar1.Step = 1;
            this.progressBar1.Value = 0;
            // 
            // label_Percent
            // 
            this.label_Percent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Percent.DrawLine = false;
            resources.ApplyResources(this.label_Percent, "label_Percent");
            this.label_Percent.ForeColor = System.Drawing.Color.Black;
            this.label_Percent.Image = null;
            this.label_Percent.Image2 = null;
            this.label_Percent.ImageCount = 0;
            this.label_Percent.Name = "label_Percent";
            // 
            // StartExtracttimer
            // 
            this.StartExtracttimer.Interval = 500;
            this.StartExtracttimer.Tick += new System.EventHandler(this.StartExtracttimer_Tick);
            // 
            // timer_polling
            // 
            this.timer_polling.Interval = 500;
            this.timer_polling.Tick += new System.EventHandler(this.timer_polling_Tick);
            // 
            // AlreadyExtracttimer
            // 
            this.AlreadyExtracttimer.Interval = 500;
            this.AlreadyExtracttimer.Tick += new System.EventHandler(this.AlreadyExtracttimer_Tick);
            // 
            // eRecovery_ReinstallExtract
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.Controls.Add(this.label_Percent);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label_Desp2);
            this.Controls.Add(this.label_Desp1);
            this.Name = "eRecovery_ReinstallExtract";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.eRecovery_ReinstallExtract_Load);
            this.MouseEnter += new System.EventHandler(this.eRecovery_ReinstallExtract_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void eRecovery_ReinstallExtract_Load(object sender, EventArgs e)
        {
        }

        #region Methods
        private void SetComponentStyle()
        {
            progressBar1.Percentage = 0;
            label_Percent.Text = "0%";
        }
        #endregion EndMethods

        #region methed for launch autorun
        private void label_Desp1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the InstallPath value from the eRecovery key, or a fixed default folder when the
        /// key or the value is missing.
        /// </summary>
        private string FindAutorunPath()
        {
            string autoPath;
            RegistryKey erKey = Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery");
            if (erKey != null && erKey.GetValue("InstallPath") != null)
                autoPath = erKey.GetValue("InstallPath").ToString();
            else
                autoPath = @"C:\Alririo\Empowering Technology\eRecovery";
            if (erKey != null)
                erKey.Close();

            return autoPath;
        }

        public string szAutoPath;

        /// <summary>
        /// Runs on a worker thread. It looks for autorun.exe and, once found, launches it without
        /// activating its window. The loop adds 2 to i per pass, so with iLoop = 10 it checks at i
        /// = 0, 2, 4, 6, 8: five tries, 500 ms apart.
        /// </summary>
        private void LaunchAutoRunHtml()
        {
            string strDest;
            strDest = szAutoPath + @"\autorun\autorun.exe";
            int iLoop = 10;
            for (int i = 0; i < iLoop; i++, i++)
            {
                if (System.IO.File.Exists(strDest))
                {
                    string AutorunInf = szAutoPath + @"\Autorun\Autorun.inf";
                    StringBuilder tempbuilder = new StringBuilder(255);
                    // The default string acts as a marker: when the [Autorun] section has no
                    // "open" entry the call returns it, and autorun.exe starts with no arguments;
                    // otherwise the entry's text is passed as the parameter.
                    WIN32.GetPrivateProfileString("Autorun", "open", "xofbaril", tempbuilder, (uint)tempbuilder.Capacity, AutorunInf);
                    string Parameter = tempbuilder.ToString();
                    if (Parameter.CompareTo("xofbaril") == 0)
                    {
                        WIN32.ShellExecute(IntPtr.Zero, "", strDest, "", "", WIN32.ShowCommands.SW_SHOWNOACTIVATE);
                    }
                    else
                    {
                        WIN32.ShellExecute(IntPtr.Zero, "", strDest, Parameter, "", WIN32.ShowCommands.SW_SHOWNOACTIVATE);
                    }

                    break;
                }

                Thread.Sleep(500);
            }
        }
        #endregion

        #region Polling for extracting
        void StartExtracttimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the decision runs exactly once.
            StartExtracttimer.Enabled = false;

            // Checking single or multi partition, Need to show 100% to sleep
            // When the service reports true, the bar jumps to 100% and the panel goes to the
            // autorun path through AlreadyExtracttimer instead of polling.
            if (m_erServer.IsNeedToExtractData())
            {
                progressBar1.Percentage = 100;
                label_Percent.Text = "100%";
                AlreadyExtracttimer.Enabled = true;
                return;
            }


            if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
            {
                WIN32.InstallLaunchEv();
            }

            // The error code is cleared before extraction starts, so the poller cannot read a
            // leftover nonzero value from an earlier run as a new failure.
            m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDErrorCode", 0);

            // start to extract
            if (m_erServer.ExtractData() == true)
            {
                timer_polling.Enabled = true;
            }
            else
            {

                // Failure to start extraction unmounts the hidden partition and removes the hook
                // before the panel is told to quit.
                m_erServer.UnMountHiddenPartition();

                if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                {
                    WIN32.UninstallLaunchEv();
                }

                WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
                this.Visible = false;
                this.Dispose();
            }
        }

        private void timer_polling_Tick(object sender, EventArgs e)
        {
            // Stopped while this tick runs; it is restarted only on the paths that keep polling,
            // so finishing paths need no further step to stop it.
            timer_polling.Enabled = false;

            using RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery\Main");

            // Extract error (un-mount hidden partition, return), success (launch autorun)
            if (rk.GetValue("SWCDErrorCode") != null)// extraction error
            {
                // A nonzero error code ends the run. Both registry values are reset to 0 so the
                // next run starts clean, and no autorun is launched.
                if (Convert.ToInt32(rk.GetValue("SWCDErrorCode")) != 0)
                {
                    m_erServer.UnMountHiddenPartition();

                    if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                    {
                        WIN32.UninstallLaunchEv();
                    }

                    m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDPercent", 0);
                    m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDErrorCode", 0);

                    WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
                    this.Visible = false;
                    this.Dispose();

                    return;
                }
                else if (rk.GetValue("SWCDPercent") != null)
                {
                    PrePollingPercent = PollingPercent;
                    // Progress is read from SWCDPercent as written by the extraction side; values
                    // of 100 or more count as finished.
                    PollingPercent = Convert.ToInt32(rk.GetValue("SWCDPercent"));

                    progressBar1.Percentage = PollingPercent;
                    // Pads the label to a steady width: 5 shows as two spaces then "5%", and 42 or
                    // 100 get one leading space.
                    if (PollingPercent <= 9)
                        label_Percent.Text = "  " + PollingPercent + "%";
                    else if (PollingPercent >= 10)
                        label_Percent.Text = " " + PollingPercent + "%";

                    if (PrePollingPercent == PollingPercent)
                        PollingSizeSameCount++;
                    else
                        PollingSizeSameCount = 0;

                    // Forty unchanged readings at 500 ms apart means the percent has not moved for
                    // at least about 20 seconds; the run is abandoned like an error, without
                    // autorun.
                    if (PollingSizeSameCount >= 40)
                    {
                        m_erServer.UnMountHiddenPartition();

                        if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                        {
                            WIN32.UninstallLaunchEv();
                        }

                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDErrorCode", 0);
                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDPercent", 0);

                        this.Visible = false;
                        WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
                        this.Dispose();
                        return;
                    }

                    // On completion, cleanup happens first, then autorun starts on its own thread
                    // so its retry sleeps do not block the UI thread, then the registry values are
                    // reset and the panel quits.
                    if (PollingPercent >= 100)
                    {
                        m_erServer.UnMountHiddenPartition();


                        if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                        {
                            WIN32.UninstallLaunchEv();
                        }


                        ThreadStart ts = new ThreadStart(LaunchAutoRunHtml);
                        Thread t = new Thread(ts);
                        t.Start();

                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDErrorCode", 0);
                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDPercent", 0);

                        this.Visible = false;
                        WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
                        this.Dispose();
                    }
                    else
                    {
                        timer_polling.Enabled = true;
                    }
                }
                else
                    timer_polling.Enabled = true;
            }
            else
            {
                if (rk.GetValue("SWCDPercent") != null)
                {
                    PrePollingPercent = PollingPercent;
                    PollingPercent = Convert.ToInt32(rk.GetValue("SWCDPercent"));
                    progressBar1.Percentage = PollingPercent;
                    if (PollingPercent <= 9)
                        label_Percent.Text = "  " + PollingPercent + "%";
                    else if (PollingPercent >= 10)
                        label_Percent.Text = " " + PollingPercent + "%";

                    if (PrePollingPercent == PollingPercent)
                        PollingSizeSameCount++;
                    else
                        PollingSizeSameCount = 0;

                    if (PollingSizeSameCount >= 40)
                    {
                        m_erServer.UnMountHiddenPartition();

                        if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                        {
                            WIN32.UninstallLaunchEv();
                        }

                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDErrorCode", 0);
                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDPercent", 0);

                        this.Visible = false;
                        WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
                        this.Dispose();
                        return;
                    }

                    if (PollingPercent >= 100)
                    {
                        m_erServer.UnMountHiddenPartition();


                        if (System.IO.File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                        {
                            WIN32.UninstallLaunchEv();
                        }

                        ThreadStart ts = new ThreadStart(LaunchAutoRunHtml);
                        Thread t = new Thread(ts);
                        t.Start();

                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDErrorCode", 0);
                        m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main", "SWCDPercent", 0);

                        this.Visible = false;
                        WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
                        this.Dispose();
                    }
                    else
                    {
                        timer_polling.Enabled = true;
                    }
                }
                else
                    timer_polling.Enabled = true;
            }
        }

        /// <summary>
        /// The 100% display has already been shown by StartExtracttimer_Tick; this tick hides the
        /// panel, starts autorun, and waits one second on the UI thread before posting quit and
        /// disposing.
        /// </summary>
        private void AlreadyExtracttimer_Tick(object sender, EventArgs e)
        {
            AlreadyExtracttimer.Enabled = false;

            this.Visible = false;
            // auto run
            ThreadStart ts = new ThreadStart(LaunchAutoRunHtml);
            Thread t = new Thread(ts);
            t.Start();
            Thread.Sleep(1000);
            WIN32.PostMessage(reinstallPanelWnd, WM_SETUP, OBJ_UPDATE_QUIT_ACTION, 0);
            this.Dispose();
        }
        #endregion
    }
}// Namespace eRecovery
