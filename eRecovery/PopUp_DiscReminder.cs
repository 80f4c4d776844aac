/*
 * Shows a modal reminder to insert a disc, colored by a model value that is read from the registry
 * and cached in a static field shared by all instances. Next disables itself, finds the main
 * window by its title, and posts it this dialog's handle followed by a disc request. The reply
 * comes back as a message to WndProc. That handler either closes the dialog with OK, or shows a
 * no-disc notice and re-enables Next. Cancel closes the dialog with Cancel at any time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using Alririo.Empowering;
using Alririo.Empowering.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Disc reminder dialog. Next asks the main window to check for a disc, and the answer arrives
    /// later as a message handled in WndProc.
    /// </summary>
    public class PopUp_DiscReminder : Dialog
    {
        #region Enum ModelEnum
        public enum ModelEnum
        {
            None = 0,
            Aspire = 1,
            TravelMate = 2
        }
        #endregion

        #region Private Variables
        private System.ComponentModel.Container components;
        private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp1;
        private Alririo.Empowering.Windows.Forms.Label label_Popup_Desp3;
        private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
        private Alririo.Empowering.Windows.Forms.Button btn_Next;

        private int eRecovery_hWnd;

        /// <summary>
        /// This is the static cache behind AppearanceChange. None means no value has been read yet,
        /// so the registry is read again on each access until a value is found.
        /// </summary>
        private static ModelEnum model = ModelEnum.None;
        
        private System.Resources.ResourceManager rm = new System.Resources.ResourceManager("eRecovery.Resources.eRecoveryCommon", Assembly.GetExecutingAssembly());
        #endregion

        #region Public Properties
        /// <summary>
        /// Same lookup as MSGLANScope.AppearanceChange, but this class keeps its own static cache.
        /// </summary>
        public static ModelEnum AppearanceChange
        {
            get
            {
                if (model == ModelEnum.None)
                {
                    try
                    {
                        // The key is opened read-only. If it is missing, model stays None and the
                        // next access tries again.
                        RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework", false);

                        if (regKey != null)
                        {
                            object val = regKey.GetValue("AppearanceChange", null);

                            regKey.Close();

                            if (val != null)
                            {
                                // The value is parsed from its string form: 1 gives Aspire, and
                                // any other integer, such as 0 or 2, gives TravelMate. A
                                // non-numeric value throws, and the catch below then returns the
                                // still-unset None.
                                model = (Convert.ToInt32(val.ToString()) == 1) ? ModelEnum.Aspire : ModelEnum.TravelMate;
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

        public PopUp_DiscReminder()
        {
            // InitializeComponent has to run first, because the colors set below replace the
            // designer colors on the controls it creates.
            InitializeComponent();
            SetComponentStyle();

            model = AppearanceChange;

            // Both None and TravelMate take the else branch. Only that branch recolors the
            // buttons, so under Aspire they keep the designer's black text.
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = System.Drawing.Color.FromArgb(242,242,242);
                this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(242,242,242);
                this.label_Popup_Desp3.BackColor = System.Drawing.Color.FromArgb(242,242,242);

                this.label_Popup_Desp1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
                this.label_Popup_Desp3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = System.Drawing.Color.FromArgb(194,207,218);
                this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(194,207,218);
                this.label_Popup_Desp3.BackColor = System.Drawing.Color.FromArgb(194,207,218);

                this.label_Popup_Desp1.ForeColor = System.Drawing.Color.FromArgb(3,62,104);
                this.label_Popup_Desp3.ForeColor = System.Drawing.Color.FromArgb(3,62,104);

                this.btn_Next.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
                this.btn_Cancel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);                
            }
        }

        /// <summary>
        /// The components container is disposed only when disposing is true, meaning an explicit
        /// Dispose call. A finalizer call skips it. The base class then releases the form itself.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Only the reply to the disc request is handled here. Every message, that one included,
        /// still goes on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            // A message of this number with any other wParam is left untouched and only passed on
            // to base.WndProc.
            if (msg.Msg == 0x2B0F)
            {          
                int notifyId = msg.WParam.ToInt32();
                int progressId = msg.LParam.ToInt32();

                if (notifyId == 0xEA68)
                {
                    // An lParam of 1 means a suitable disc was found. Setting DialogResult closes
                    // this modal dialog with OK.
                    if (progressId == 1)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Any other lParam shows the no-disc notice modally. Next is re-enabled
                        // only after that notice closes, so the user can try again.
                        PopUp_NoSuitableBkDisc npb = new PopUp_NoSuitableBkDisc();
                        npb.ShowDialog(this);
                        npb.Dispose();
                        this.btn_Next.Enabled = true;
                    }
                }
            }
            base.WndProc(ref msg);
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates the two labels and two buttons, applies their localized resources, and wires
        /// Click on both buttons and Load on the form. The constructor's recoloring depends on
        /// these controls already existing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_DiscReminder));
            this.label_Popup_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.label_Popup_Desp3 = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_Next = new Alririo.Empowering.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Popup_Desp1
            // 
            this.label_Popup_Desp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Popup_Desp1.DrawLine = false;
            resources.ApplyResources(this.label_Popup_Desp1, "label_Popup_Desp1");
            this.label_Popup_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Popup_Desp1.Image = null;
            this.label_Popup_Desp1.Image2 = null;
            this.label_Popup_Desp1.ImageCount = 0;
            this.label_Popup_Desp1.Name = "label_Popup_Desp1";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AutoResizeWithText = true;
            this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label_Popup_Desp3
            // 
            this.label_Popup_Desp3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.label_Popup_Desp3.DrawLine = false;
            resources.ApplyResources(this.label_Popup_Desp3, "label_Popup_Desp3");
            this.label_Popup_Desp3.ForeColor = System.Drawing.Color.Black;
            this.label_Popup_Desp3.Image = null;
            this.label_Popup_Desp3.Image2 = null;
            this.label_Popup_Desp3.ImageCount = 0;
            this.label_Popup_Desp3.Name = "label_Popup_Desp3";
            // 
            // btn_Next
            // 
            this.btn_Next.AutoResizeWithText = true;
            this.btn_Next.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btn_Next.ButtonIcon = null;
            this.btn_Next.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_Next, "btn_Next");
            this.btn_Next.ForeColor = System.Drawing.Color.Black;
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // PopUp_DiscReminder
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.label_Popup_Desp3);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.label_Popup_Desp1);
            this.Name = "PopUp_DiscReminder";
            this.Load += new System.EventHandler(this.PopUp_DiscReminder_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void SetComponentStyle()        {
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and returns Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {     
            // Next is disabled so the request cannot be sent twice. Only a non-1 reply in WndProc
            // enables it again, so if no reply arrives it stays disabled.
            this.btn_Next.Enabled = false; 

            // The main window is looked up by its exact title on every press of Next. The handle
            // is stored in eRecovery_hWnd and used as the target of both posts below.
            eRecovery_hWnd = WIN32.FindWindow(null, "testERecovery");

            // This handle is posted first so the main window knows where to reply before the
            // request itself arrives. Both messages go to the same window, so they are queued in
            // this order.
            WIN32.PostMessage(eRecovery_hWnd, 0x2B0F, 0xEA7C, this.Handle.ToInt32());
            WIN32.PostMessage(eRecovery_hWnd, 0x2B0F, 0xEA68, 0);
        }

        private void PopUp_DiscReminder_Load(object sender, EventArgs e)
        {
        }
    }
}
