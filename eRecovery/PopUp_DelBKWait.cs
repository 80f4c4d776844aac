/*
 * Shows a modal wait dialog that checks an INI-style Backup.dat under the given install path once
 * a second until its DELETE_POINT section reports "Delete Done" as "true". The constructor picks a
 * colour scheme from a cached registry value, stores the path and starts the timer. The tick
 * handler sets bClose before assigning DialogResult, and OnClosing refuses any close while bClose
 * is false. bClose is set only in the tick handler, so the user cannot close the dialog during the
 * wait. A missing file or running past 300 ticks ends the wait with Cancel instead of OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ini;
using Microsoft.Win32;
using Alririo.Empowering.Windows.Forms;
using System.Management;
using Alririo.Empowering.Framework.PasswordSetting;


namespace eRecovery
{
    /// <summary>
    /// This dialog waits until the deletion of backup data has completed.
    /// </summary>
    public class PopUp_DelBKWait : Dialog
    {
        #region Enumeration

        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }

        #endregion
        #region Declaration
        private string m_szPath;
        private int PollingCount;
        private bool bClose = false;
        /// <summary>
        /// Shared by all instances as a cache of the registry result. None means the value has not
        /// been read yet, or could not be read.
        /// </summary>
        static ModelEnum model = ModelEnum.None;
        private System.ComponentModel.IContainer components;
        private Alririo.Empowering.Windows.Forms.SearchBar searchBar1;
        private System.Windows.Forms.Label label_Delete;
        private System.Windows.Forms.Timer Delete_timer;
        #endregion

        #region Property
        /// <summary>
        /// Get the appearance change value from the registry
        /// </summary>
        static public ModelEnum AppearanceChange
        {
            get
            {
                // The registry is read only while the cache is still None. If the key or value is
                // absent, model stays None and the next call reads the registry again.
                if (model == ModelEnum.None)
                {
                    try
                    {                    	
                        RegistryKey rkFrame = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (rkFrame != null)
                        {
                            object objAppearanceChangeValue = rkFrame.GetValue("AppearanceChange", null);
                            rkFrame.Close();
                            
                            if (objAppearanceChangeValue != null)
                            {
                                // Only 1, the numeric value of Aspire, maps to Aspire. Any other
                                // number, for example 0 or 2, maps to TravelMate. A non-numeric
                                // value makes Convert.ToInt32 throw, which the catch below
                                // absorbs.
                                model = Convert.ToInt32(objAppearanceChangeValue.ToString()) == (int)ModelEnum.Aspire ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                        // On any registry or conversion failure the cache is left unchanged, so
                        // the caller usually gets None.
                        return model;
                    }
                }
                
                return model;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor PopUp_DelBKWait
        /// </summary>
        public PopUp_DelBKWait(string InstallPath)
        {
            
            InitializeComponent();
            model = AppearanceChange;
            // TM Appearance
            if (model != ModelEnum.Aspire)
            {
               
                // Every model except Aspire uses this blue-grey scheme, including None when the
                // registry could not be read.
                this.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);

                label_Delete.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                label_Delete.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
            }
            else
            {
                this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
               
                label_Delete.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                label_Delete.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            }
            PollingCount = 0; 
            m_szPath = InstallPath;
            // The timer is enabled last, so the first tick, about 1000 ms later, sees the stored
            // path and a zeroed counter.
            Delete_timer.Enabled = true;
        }
        #endregion

        #region EventHandler

        private void Delete_timer_Tick(object sender, EventArgs e)
        {
            Delete_timer.Enabled = true;
            // The counter rises before the check, so ticks 1 through 300 still poll and tick 301
            // gives Cancel. That is roughly five minutes at the 1000 ms interval.
            PollingCount += 1;
            string szFilePath = m_szPath + "\\Backup.dat";

            if (File.Exists(szFilePath) && PollingCount <= 300)
            {
                // Read the delete info from Backup.dat, make sure the delete was completed.             
                string szValue;
                IniFile iniFile = new IniFile(szFilePath);
                szValue = iniFile.IniReadValue("DELETE_POINT", "Delete Done");
                // Only the exact lowercase "true" counts as done. Any other value, or an absent
                // key, keeps the timer polling for up to 300 ticks (about five minutes).
                if (szValue == "true")
                {
                    Delete_timer.Enabled = false;
                    // bClose is set before DialogResult because assigning DialogResult on a modal
                    // form starts a close, and OnClosing would otherwise cancel it.
                    bClose = true;                   
                    this.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // A missing Backup.dat, or a deletion that never finishes, counts as the end of
                // the wait, but the result is Cancel rather than OK.
                Delete_timer.Enabled = false;
                bClose = true;
                this.DialogResult = DialogResult.Cancel;
                return;
            }

        }

        /// <summary>
        /// Overriding System.Windows.Forms.Control.OnClosing.
        /// Cancel closing until the deletion has finished.
        /// </summary>
        /// <param name="e">Forms.Closing Information.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!bClose)
            {
                // This blocks closing from the title bar, from Alt+F4 and from any other caller
                // until the tick handler allows it.
                e.Cancel = true;
            }
            base.OnClosing(e);
            
        }
        /// <summary>
        /// Overriding System.Windows.Forms.Control.OnClosed.
        /// </summary>
        /// <param name="e">Forms.Closed event information.</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
        /// <summary>
        ///  Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the timer, so disposing it here also stops and frees
                // Delete_timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets the timer interval to 1000 ms and wires its Tick event to Delete_timer_Tick. That
        /// interval drives the polling rate and the length of the 300-tick timeout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_DelBKWait));
            this.searchBar1 = new Alririo.Empowering.Windows.Forms.SearchBar();
            this.label_Delete = new System.Windows.Forms.Label();
            this.Delete_timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // searchBar1
            // 
            this.searchBar1.AccessibleDescription = null;
            this.searchBar1.AccessibleName = null;
            resources.ApplyResources(this.searchBar1, "searchBar1");
            this.searchBar1.BackgroundImage = null;
            this.searchBar1.Font = null;
            this.searchBar1.MaximumSize = new System.Drawing.Size(258, 18);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Reverse = false;
            this.searchBar1.Step = 2;
            this.searchBar1.UpdateInterval = 30;
            // 
            // label_Delete
            // 
            this.label_Delete.AccessibleDescription = null;
            this.label_Delete.AccessibleName = null;
            resources.ApplyResources(this.label_Delete, "label_Delete");
            this.label_Delete.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
            this.label_Delete.Name = "label_Delete";
            // 
            // Delete_timer
            // 
            this.Delete_timer.Interval = 1000;
            this.Delete_timer.Tick += new System.EventHandler(this.Delete_timer_Tick);
            // 
            // PopUp_DelBKWait
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_Delete);
            this.Controls.Add(this.searchBar1);
            this.MinimizeBox = false;
            this.Name = "PopUp_DelBKWait";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
