/*
 * Shows a progress dialog while a separate server process, reached through .NET Remoting over IPC,
 * extracts data and reports its progress in registry values under eRecovery\Main. The constructor
 * picks a color palette from the registry and checks free space on C:. When there is enough space,
 * it registers an IPC channel and gets a proxy to the server. It then starts StartExtracttimer,
 * which fires once: either AlreadyExtracttimer launches autorun.exe without extracting, or
 * timer_polling reads SWCDPercent and SWCDErrorCode every 500 ms. Most ending paths set Visible to
 * false, which closes the form; the low-space path calls Close directly, and Dispose unregisters
 * the channel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Alririo.Empowering.Windows.Forms;
using Alririo.Empowering;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;


namespace SWCDExtract
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : Alririo.Empowering.Windows.Forms.Dialog
	{
		/// <summary>
		/// Channel registered in the constructor and unregistered by ReleaseChannel from Dispose;
		/// it stays null when C: is short of space.
		/// </summary>
		private IpcChannel m_IpcCh;		
		/// <summary>
		/// Proxy for the remote server object; it is never assigned on the low-space path, so every
		/// use of it sits behind the bNotEnoughSpace check in StartExtracttimer_Tick.
		/// </summary>
		private ServiceInterface.Interface m_erServer;
		
		/// <summary>
		/// The Win32 invalid-handle value (-1) that FindFirstFile returns on failure.
		/// </summary>
		private System.IntPtr INVALID_HANDLE_VALUE = new System.IntPtr(-1);
		private long PollingSize = 0;
		private long PrePollingSize = 1;
		private long MaxExtractSize = 796917760;//760MB
		/// <summary>
		/// Number of consecutive polls in which SWCDPercent stayed equal to the previous reading;
		/// above 40 the extraction is treated as stalled.
		/// </summary>
		private int PollingSizeSameCount = 0;
		/// <summary>
		/// Percent read on the poll before PollingPercent, used only to detect a stall.
		/// </summary>
		private int PrePollingPercent = 0;
		private int PollingPercent = 0;
		/// <summary>
		/// Ticks of StartExtracttimer counted while waiting to close on the low-space path.
		/// </summary>
		private int nCount = 0;
		/// <summary>
		/// Set by the constructor when C: has too little free space; StartExtracttimer then only
		/// counts down to Close.
		/// </summary>
		private bool bNotEnoughSpace = false;
		private bool SetOnlyOneTime = true;
		private string szAutoPath;

        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate,
        }

		/// <summary>
		/// Cached model; None means it is not yet known, so the getter reads the registry again.
		/// </summary>
		private static ModelEnum model;
        public static ModelEnum AppearanceChange
        {
            get
            {
                // A missing key or value leaves model at None, so every later get repeats this
                // lookup until a value is found.
                if (model == ModelEnum.None)//First time to detect.
                {
                    try
                    {
                        RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (regKey != null)
                        {
                            object value = regKey.GetValue("AppearanceChange", null);
                            regKey.Close();

                            if (value != null)
                            {
                                // A value of 1 selects the first model and any other number
                                // selects the second, e.g. "0" or "2" both give the second.
                                model = (Convert.ToInt32(value.ToString()) == 1) ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                        // A registry or conversion failure returns whatever is cached, usually
                        // None.
                        return model;
                    }
                }
                return model;
            }
        }
#region Components Define

		private Alririo.Empowering.Windows.Forms.Label label_Percent;
		private Alririo.Empowering.Windows.Forms.Label label_Desp2;
		private Alririo.Empowering.Windows.Forms.ProgressBar progressBar_ExtractingData;
		private System.Windows.Forms.Timer timer_polling;
		private System.Windows.Forms.Timer AlreadyExtracttimer;
		private System.Windows.Forms.Timer StartExtracttimer;
		private System.ComponentModel.IContainer components;
		private Alririo.Empowering.Windows.Forms.Label label1;
		#endregion

#region Form Constructor

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
            String _locale = System.Threading.Thread.CurrentThread.CurrentCulture.Parent.Name;
            // Sets the UI culture to the parent of the current culture, e.g. "en-US" gives "en",
            // so that InitializeComponent loads the neutral-language resources.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(_locale);

			InitializeComponent();

            // Detected before the palette choice below; None falls through to the else branch and
            // gets the blue-grey palette.
            model = AppearanceChange;

            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                label_Desp2.BackColor = Color.FromArgb(242, 242, 242);
                label_Percent.BackColor = Color.FromArgb(242, 242, 242);
                label_Desp2.ForeColor = Color.FromArgb(0, 0, 0);
                label_Percent.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = Color.FromArgb(194, 207, 218);
                label_Desp2.BackColor = Color.FromArgb(194, 207, 218);
                label_Percent.BackColor = Color.FromArgb(194, 207, 218);
                label_Desp2.ForeColor = Color.FromArgb(3, 62, 104);
                label_Percent.ForeColor = Color.FromArgb(3, 62, 104);
            }

            UInt64 lpFreeBytesAvailable;
            UInt64 lpTotalNumberOfBytes;
            UInt64 lpTotalNumberOfFreeBytes;
            UInt64 NOT_ENOUGH_SPACE_IN_C = 110612736;
            bool bGetDiskFreeSpaceSuccess = WIN32.GetDiskFreeSpaceEx("C:\\",
                out lpFreeBytesAvailable,
                out lpTotalNumberOfBytes,
                out lpTotalNumberOfFreeBytes);

            // Below the threshold, label1 takes the place of the description, the progress
            // controls are hidden and no channel or proxy is created.
            if (lpFreeBytesAvailable < NOT_ENOUGH_SPACE_IN_C)
            {
                label1.Location = label_Desp2.Location;
                label_Desp2.Visible = false;
                label_Percent.Visible = false;
                progressBar_ExtractingData.Visible = false;
                bNotEnoughSpace = true;
            }
            else
            {
                if (m_IpcCh == null)
                {

                    //this is for fix PR 36 web 11611, server and client interprocess communication issue.
                    System.Security.Principal.SecurityIdentifier identity = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, null);
                    System.Collections.IDictionary properties = new Hashtable();
                    // A fresh GUID port name keeps this client's channel from colliding with
                    // another running instance; only members of the built-in Administrators group,
                    // translated to its local account name, may connect.
                    properties["name"] = "ipcErExtractData";
                    properties["portName"] = Guid.NewGuid().ToString();
                    properties["authorizedGroup"] = identity.Translate(typeof(System.Security.Principal.NTAccount)).ToString();

                    BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider(); //server-recever
                    // Low filter level limits which types the server sink will deserialize from
                    // incoming calls.
                    serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                    BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider(); //client-sender

                    m_IpcCh = new IpcChannel(properties, clientProvider, serverProvider);

                    // The second argument turns on channel security when running on an NT-family
                    // platform.
                    ChannelServices.RegisterChannel(m_IpcCh, Environment.OSVersion.Platform == PlatformID.Win32NT);

                    // GetObject only builds a proxy; the server at ipcErServer is first contacted
                    // on the first method call, so a missing server surfaces in
                    // StartExtracttimer_Tick.
                    m_erServer = (ServiceInterface.Interface)Activator.GetObject(typeof(ServiceInterface.Interface),"ipc://ipcErServer/ServerObj");
                         
                }

                szAutoPath = FindAutorunPath();
            }

			// Always started, even in the low-space case, because that tick also drives the
			// delayed close.
			StartExtracttimer.Enabled = true;
		}
#endregion

#region function

		/// <summary>
		/// Returns InstallPath from the eRecovery key, or the fixed default folder when the key or
		/// value is missing.
		/// </summary>
		private string FindAutorunPath()
		{
			string szPath ="";

			RegistryKey myReg = Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery",false);
			if (myReg != null && myReg.GetValue("InstallPath") != null)
			{
				szPath = myReg.GetValue("InstallPath").ToString();
			}
			else
			{
				szPath = @"C:\Alririo\Empowering Technology\eRecovery";
			}
			if (myReg != null)
				myReg.Close();
			return szPath;

		}
		/// <summary>
		/// Runs both on a worker thread (after polling reaches 100) and on the UI thread (from
		/// AlreadyExtracttimer), where its sleeps block the dialog.
		/// </summary>
		private void LaunchAutoRunHtml()
		{
			string szPath = FindAutorunPath();

			string szAutoRunExe = szPath + @"\autorun\autorun.exe";
			

			int nRetry = 10;
			int i=0;

			// The loop steps i by two, so with nRetry 10 it checks at most five times (i = 0, 2,
			// 4, 6, 8), sleeping 500 ms after each miss, about 2.5 seconds in all.
			for (i=0;i<nRetry;i++,i++)
			{	
				//Check AutoRun.exe
				if (File.Exists(szAutoRunExe))
				{					
					string szAutoRunINF = szPath + @"\Autorun\Autorun.inf";
					
					//Check autorun.inf and get its osend parameters
					StringBuilder myStr = new StringBuilder(255);			
					// Reads the "open" entry of the [Autorun] section; when the entry or file is
					// missing, the API returns the default string passed here.
					WIN32.GetPrivateProfileString( "Autorun","open","xofbaril",myStr,(uint)myStr.Capacity, szAutoRunINF);
					string szAutoRunOpen;
					szAutoRunOpen = myStr.ToString();					
			
					// The default came back, so autorun.exe is started without arguments;
					// otherwise the "open" value is passed as its command line.
					if (szAutoRunOpen.CompareTo("xofbaril")==0)
					{
						szAutoRunExe = szPath + @"\autorun\autorun.exe";						
						WIN32.ShellExecute(System.IntPtr.Zero, "",szAutoRunExe, "", "",WIN32.ShowCommands.SW_SHOWNOACTIVATE);
						return;
					}	
					else
					{
						szAutoRunExe = szPath + @"\autorun\autorun.exe";
						WIN32.ShellExecute(System.IntPtr.Zero, "",szAutoRunExe, szAutoRunOpen, "",WIN32.ShowCommands.SW_SHOWNOACTIVATE);
						return;
					}
				}
				//If mass stoarge cannot detect the device, wait before retrying
				System.Threading.Thread.Sleep(500);//500msec
			}
		}

        /// <summary>
        /// Unregisters the channel but leaves m_IpcCh set.
        /// </summary>
        public void ReleaseChannel()
        {
            if (m_IpcCh != null)
            {
                ChannelServices.UnregisterChannel(m_IpcCh);
            }
        }


		/// <summary>
		/// Adds to pllSize the total bytes of every file under the given directory, recursing into
		/// subdirectories; the caller must zero pllSize first. The path must be non-empty, since
		/// its last character is read.
		/// </summary>
		public void MyGetFileSize(ref long pllSize, string cSourceDirNameString)

		{
			WIN32.WIN32_FIND_DATA findData;

			IntPtr hFind;
            string szSource;
            string szFilePath;
			long Lowlength;
			long Highlength;

            szSource = cSourceDirNameString;
            if (szSource[szSource.Length - 1] != '\\')
                szSource = szSource + '\\';
            // Appends a wildcard so FindFirstFile enumerates the directory's contents, e.g.
            // "C:\Data" becomes "C:\Data\*.*".
            szSource = szSource + "*.*";
            hFind = WIN32.FindFirstFile(szSource, out findData);
			if (INVALID_HANDLE_VALUE != hFind)
			{
				do
				{
                    if ((findData.dwFileAttributes & WIN32.FILE_ATTRIBUTE_DIRECTORY) == 0)
                    {
                        szFilePath = cSourceDirNameString;
                        if (szFilePath[szFilePath.Length - 1] != '\\')
                            szFilePath += @"\";
                        szFilePath += findData.cFileName;
                        // Size is rebuilt from its two 32-bit halves: high 1 and low 5 give
                        // 4294967296 + 5 = 4294967301 bytes.
                        Highlength = ((long)findData.nFileSizeHigh) << 32;
                        Lowlength = (findData.nFileSizeLow);
                        pllSize = pllSize + (Highlength +Lowlength);
                    }
                    else if ((findData.dwFileAttributes & WIN32.FILE_ATTRIBUTE_DIRECTORY) != 0
                        && findData.cFileName.CompareTo(".") != 0
                        && findData.cFileName.CompareTo("..") != 0)
                    {
                        szFilePath = cSourceDirNameString;
                        if (szFilePath[szFilePath.Length - 1] != '\\')
                            szFilePath += @"\";
                        szFilePath += findData.cFileName;
                        MyGetFileSize(ref pllSize, szFilePath);
                    }
				} while (WIN32.FindNextFile(hFind, out findData));
			}
            else
            {
                // When the wildcard search fails, for example when the path names a file, the path
                // itself is looked up and its single size is added.
                szSource = cSourceDirNameString;
                hFind = WIN32.FindFirstFile(szSource, out findData);
                if (hFind != INVALID_HANDLE_VALUE)
                {
                    Highlength = ((long)findData.nFileSizeHigh) << 32;
                    Lowlength = (findData.nFileSizeLow);
                    pllSize = pllSize + (Highlength + Lowlength);
                }
            }
			
			WIN32.FindClose(hFind);
		}
#endregion

#region  timer event
		private void timer_polling_Tick(object sender, System.EventArgs e)
		{
			// Stopped first so a slow tick, with its remote calls, cannot overlap the next one;
			// only the paths that keep polling start it again.
			timer_polling.Enabled = false;
			using RegistryKey myReg = Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery\Main",false);
			// Values are read straight from the registry but written back through the server; both
			// branches below share the same percent handling.
			if(myReg.GetValue("SWCDErrorCode")!=null)
			{
				if(Convert.ToInt32(myReg.GetValue("SWCDErrorCode"))!=0)
				{
					m_erServer.UnMountHiddenPartition();

                    if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                    {
                        WIN32.UninstallLaunchEv();
                    }

					// Both values are reset to 0 so the next run does not start with a stale error
					// or percent.
					m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDPercent",0);
					m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDErrorCode",0);

					this.Visible = false;

					return;
					
				}
				else
				{
                    //do not know why regKey does not work for getting reg value,
                    //	So I try to use myReg,issue solved.

					if (myReg.GetValue("SWCDPercent")!=null)
					{
						PrePollingPercent = PollingPercent;
						int percent;
						percent = Convert.ToInt32(myReg.GetValue("SWCDPercent"));

						PollingPercent = percent;

						// Padding keeps the text aligned: 5 gives "  5%", 42 gives " 42%", 100
						// gives " 100%".
						this.progressBar_ExtractingData.Percentage = percent;					

                        if (percent <= 9)
                        {
                            label_Percent.Text = "  " + percent.ToString() + "%";

                        }
                        else if (percent >= 10)
                        {
                            label_Percent.Text = " " + percent.ToString() + "%";
                        }


						//check normal popup time if percent doesnt change
						if(PrePollingPercent==PollingPercent)
						{
							PollingSizeSameCount++;
						}
						else
						{
							PollingSizeSameCount = 0;
						}

						// Forty-one unchanged readings at 500 ms each is about 20 seconds of no
						// progress before giving up.
						if (PollingSizeSameCount > 40)//error state if it cant extract data
						{
                            if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                            {
                                WIN32.UninstallLaunchEv();
                            }

							m_erServer.UnMountHiddenPartition();
							this.Visible = false;

							return;
						}

						//user can go next
						if(percent >=100)
						{

							m_erServer.UnMountHiddenPartition();

                            if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                            {
                                WIN32.UninstallLaunchEv();
                            }
						
							// Launched on its own thread so the retry sleeps in LaunchAutoRunHtml
							// do not block the UI while the form closes.
							ThreadStart launchautorun = new ThreadStart(LaunchAutoRunHtml);
							Thread th2 = new Thread(launchautorun);
							th2.Start();


							m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDErrorCode",0);
							m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDPercent",0);

							this.Visible = false;

							return;
						}

						this.timer_polling.Enabled = true;
					}
					else
					{
						this.timer_polling.Enabled = true;
					}
				}	
			}//end if
			else
			{
				if(myReg.GetValue("SWCDPercent")!=null)
				{
					PrePollingPercent = PollingPercent;
					int percent;
					percent = Convert.ToInt32(myReg.GetValue("SWCDPercent"));

					PollingPercent = percent;

					this.progressBar_ExtractingData.Percentage = percent;					

                    if (percent <= 9)
                    {
                        label_Percent.Text = "  " + percent.ToString() + "%";

                    }
                    else if (percent >= 10)
                    {
                        label_Percent.Text = " " + percent.ToString() + "%";
                    }


					//check normal popup time if percent doesnt change
					if(PrePollingPercent==PollingPercent)
					{
						PollingSizeSameCount++;
					}
					else
					{
						PollingSizeSameCount = 0;
					}

					if (PollingSizeSameCount > 40)//error state if it cant extract data
					{
                        if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                        {
                            WIN32.UninstallLaunchEv();
                        }

						m_erServer.UnMountHiddenPartition();
						this.Visible = false;

						return;
					}

					//user can go next
					if(percent >=100)
					{

						m_erServer.UnMountHiddenPartition();

                        if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                        {
                            WIN32.UninstallLaunchEv();
                        }
										
						ThreadStart launchautorun = new ThreadStart(LaunchAutoRunHtml);
						Thread th2 = new Thread(launchautorun);
						th2.Start();

						m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDErrorCode",0);
						m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDPercent",0);

						this.Visible = false;

						return;
					}

					this.timer_polling.Enabled = true;
				}
				else
				{
					this.timer_polling.Enabled = true;
				}
			}
						
		}
		
		/// <summary>
		/// Turns hiding into closing, which is how the tick handlers end the dialog; Close leads to
		/// Dispose and ReleaseChannel.
		/// </summary>
		private void Form1_VisibleChanged(object sender, System.EventArgs e)
		{
			if(this.Visible == false)
			{
				this.Close();
			}
		}

		private void AlreadyExtracttimer_Tick(object sender, System.EventArgs e)
		{
			this.AlreadyExtracttimer.Enabled = false;

			// Runs on the UI thread, so the dialog stays up, showing 100%, for up to about 2.5
			// seconds of retries.
			LaunchAutoRunHtml();

			this.Visible = false;

			return;
		}

		private void StartExtracttimer_Tick(object sender, System.EventArgs e)
		{
			// One-shot: re-enabled only on the low-space path, which uses it as a countdown.
			this.StartExtracttimer.Enabled = false;

			if(bNotEnoughSpace)
			{
				// The close happens on the fifth 500 ms tick, about 2.5 seconds after the timer
				// starts.
				if(++nCount >= 5)//sleep 5 sec
					this.Close();//free dispose

				this.StartExtracttimer.Enabled = true;
				return;	
			}

			// A true result shows the bar full and hands off to AlreadyExtracttimer, which
			// launches autorun.exe without calling ExtractData.
			if (m_erServer.IsNeedToExtractData())
			{
                this.progressBar_ExtractingData.Percentage=100;
                label_Percent.Text = "100%";
                this.AlreadyExtracttimer.Enabled = true;
				return;
			}

            if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
            {
                WIN32.InstallLaunchEv();
            }

			// Cleared before starting, so an error code left by an earlier run does not end
			// polling on its first tick.
			m_erServer.WriteLocalRegString(@"Software\alririo\eRecovery\Main","SWCDErrorCode",0);

			if (m_erServer.ExtractData())
			{
				#region Create threat for polling process
				timer_polling.Enabled=true;
				#endregion
			}
			else
			{
				this.label_Percent.Visible = false;
				this.progressBar_ExtractingData.Visible = false;
				// The text is set just before Visible is cleared, and that closes the form.
				label_Desp2.Text = "Cannot find autorun.exe!";

				m_erServer.UnMountHiddenPartition();

                if (File.Exists(@"C:\Alririo\Empowering Technology\eRecovery\SysHook.dll"))
                {
                    WIN32.UninstallLaunchEv();
                }

				this.Visible = false;
			}
			
		}

#endregion

#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Called before the disposing check, so the channel is unregistered on both dispose
			// paths.
			ReleaseChannel();

			if( disposing )
				if (components != null) 
				{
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label_Percent = new Alririo.Empowering.Windows.Forms.Label();
            this.label_Desp2 = new Alririo.Empowering.Windows.Forms.Label();
            this.progressBar_ExtractingData = new Alririo.Empowering.Windows.Forms.ProgressBar();
            this.timer_polling = new System.Windows.Forms.Timer(this.components);
            this.AlreadyExtracttimer = new System.Windows.Forms.Timer(this.components);
            this.StartExtracttimer = new System.Windows.Forms.Timer(this.components);
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Percent
            // 
            this.label_Percent.AccessibleDescription = null;
            this.label_Percent.AccessibleName = null;
            resources.ApplyResources(this.label_Percent, "label_Percent");
            this.label_Percent.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
            this.label_Percent.DrawLine = false;
            this.label_Percent.ForeColor = System.Drawing.Color.Black;
            this.label_Percent.Image = null;
            this.label_Percent.Image2 = null;
            this.label_Percent.ImageCount = 0;
            this.label_Percent.Name = "label_Percent";
            // 
            // label_Desp2
            // 
            this.label_Desp2.AccessibleDescription = null;
            this.label_Desp2.AccessibleName = null;
            resources.ApplyResources(this.label_Desp2, "label_Desp2");
            this.label_Desp2.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
            this.label_Desp2.DrawLine = false;
            this.label_Desp2.ForeColor = System.Drawing.Color.Black;
            this.label_Desp2.Image = null;
            this.label_Desp2.Image2 = null;
            this.label_Desp2.ImageCount = 0;
            this.label_Desp2.Name = "label_Desp2";
            // 
            // progressBar_ExtractingData
            // 
            this.progressBar_ExtractingData.AccessibleDescription = null;
            this.progressBar_ExtractingData.AccessibleName = null;
            resources.ApplyResources(this.progressBar_ExtractingData, "progressBar_ExtractingData");
            this.progressBar_ExtractingData.BackgroundImage = null;
            this.progressBar_ExtractingData.Font = null;
            this.progressBar_ExtractingData.Maximum = 100;
            this.progressBar_ExtractingData.Name = "progressBar_ExtractingData";
            this.progressBar_ExtractingData.Percentage = 0;
            this.progressBar_ExtractingData.Step = 1;
            this.progressBar_ExtractingData.Value = 0;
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
            // StartExtracttimer
            // 
            this.StartExtracttimer.Interval = 500;
            this.StartExtracttimer.Tick += new System.EventHandler(this.StartExtracttimer_Tick);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
            this.label1.DrawLine = false;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Image = null;
            this.label1.Image2 = null;
            this.label1.ImageCount = 0;
            this.label1.Name = "label1";
            // 
            // Form1
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CaptionIcon = ((System.Drawing.Bitmap)(resources.GetObject("$this.CaptionIcon")));
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Percent);
            this.Controls.Add(this.label_Desp2);
            this.Controls.Add(this.progressBar_ExtractingData);
            this.Name = "Form1";
            this.VisibleChanged += new System.EventHandler(this.Form1_VisibleChanged);
            this.ResumeLayout(false);

		}
		#endregion
#endregion
	}
}
