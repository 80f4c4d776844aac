/*
 * Modal waiting dialog that coordinates with a separate window, found by its title, through posted
 * messages. The constructor sends that window its own handle, and WndProc closes the dialog with
 * OK when one of two codes comes back, while Cancel closes it with Cancel. The constructor also
 * picks one of two color schemes from a registry setting cached in a static field and calls
 * GetSystemVolumnInfo on the given server, which must not be null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Alririo.Empowering;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;
using ServiceInterface;

namespace eRecovery
{
    public class PopUp_CheckChange : Alririo.Empowering.Windows.Forms.Dialog
    {
        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }
        /// <summary>
        /// Reads AppearanceChange from the framework key under HKLM only while the cache is None; a
        /// missing key or value leaves None, so the registry is read again on the next get.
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
                                // The value goes through its string form, so a stored 1 or "1"
                                // maps to the grey-scheme member and 0 or 2 to the other;
                                // non-integer text throws and is caught below.
                                model = Convert.ToInt32(objRes.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception comes before the assignment, so the cache is still None
                        // and the next get retries.
                        return model;
                    }
                }
                return model;
            }
        }
        /// <summary>
        /// Only this constructor type posts a second message after the handle announcement.
        /// </summary>
        public const int TYPE_CHECK_CHANGE = 0;
        public const int TYPE_UPDATE = 1;

        private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp1;
        private SearchBar searchBar1;
        private System.ComponentModel.Container components = null;

        private int m_type;
        private Alririo.Empowering.Windows.Forms.Button button_Cancel;
        // re-use this object
        private ServiceInterface.Interface m_erServer;

        private int eRecovery_hWnd;

        /// <summary>
        /// One lookup serves every instance of this class; Popup_BurningChangeDisc keeps its own
        /// separate cache.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;

        public PopUp_CheckChange(int type, ServiceInterface.Interface server)
        {
            m_type = type;
            InitializeComponent();

            model = PopUp_CheckChange.AppearanceChange;
            // None also takes the else branch, so an unresolved setting gets the blue scheme.
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                this.label_Popup_Desp1.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = Color.FromArgb(194, 207, 218);
                this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                this.label_Popup_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
                this.button_Cancel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
            m_erServer = server;
            m_erServer.GetSystemVolumnInfo();

            eRecovery_hWnd = WIN32.FindWindow(null, "testERecovery");
            // Reading Handle forces the window handle to exist before the dialog is shown, so it
            // can be posted out and the other window's replies reach WndProc.
            System.IntPtr handle = base.Handle;
            // The message number and the wParam codes must match what the receiving window
            // expects.
            WIN32.PostMessage(eRecovery_hWnd, 11000 + 100 + 23, 60028, handle.ToInt32());

            if (m_type == PopUp_CheckChange.TYPE_CHECK_CHANGE)
            {
                // if this is for burning disc, send additional message to eRecovery to tell him I'm ready
                WIN32.PostMessage(eRecovery_hWnd, 11000 + 100 + 23, 60033, handle.ToInt32());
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
        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                case 11000 + 100 + 23:  // WM_MSG_FROM_ERECOVERY
                    int nWParam = msg.WParam.ToInt32();

                    if (nWParam == 60033)    // project is ready to start
                    {
                        // Setting DialogResult on a dialog shown with ShowDialog closes it and
                        // returns that result to the caller.
                        this.DialogResult = DialogResult.OK;
                    }
                    if (nWParam == 60011)                                // finish reading file list in source
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    break;
                default:
                    break;
            }
            base.WndProc(ref msg);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_CheckChange));
            this.label_Popup_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.searchBar1 = new Alririo.Empowering.Windows.Forms.SearchBar();
            this.button_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Popup_Desp1
            // 
            this.label_Popup_Desp1.BackColor = Color.FromArgb(194, 207, 218);
            this.label_Popup_Desp1.DrawLine = false;
            resources.ApplyResources(this.label_Popup_Desp1, "label_Popup_Desp1");
            this.label_Popup_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Popup_Desp1.Image = null;
            this.label_Popup_Desp1.Image2 = null;
            this.label_Popup_Desp1.ImageCount = 0;
            this.label_Popup_Desp1.Name = "label_Popup_Desp1";

            // 
            // searchBar1
            //
            resources.ApplyResources(this.searchBar1, "searchBar1");
            this.searchBar1.MaximumSize = new System.Drawing.Size(258, 18);
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Reverse = false;
            this.searchBar1.Step = 2;
            this.searchBar1.UpdateInterval = 30;
            // 
            // button_Cancel
            // 
            this.button_Cancel.AutoResizeWithText = true;
            this.button_Cancel.ButtonIcon = null;
            this.button_Cancel.DisableTextColor = Color.FromArgb(168, 168, 168);
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.ForeColor = System.Drawing.Color.Black;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button1_Click);
            // 
            // PopUp_CheckChange
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.label_Popup_Desp1);
            this.Name = "PopUp_CheckChange";
            this.ResumeLayout(false);
        }
        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Closes with Cancel without posting anything to the other window.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
