/*
 * Shows a modal confirmation box with an icon, a message label, a notice label and OK and Cancel
 * buttons, colored by a theme read from the local-machine registry. The static AppearanceChange
 * property caches that theme in the static model field, which every instance of this dialog
 * shares. The constructor reads the theme after InitializeComponent has applied the designer
 * layout and resource text, then repaints the form and labels in either a light grey or a
 * blue-grey scheme. The two button handlers only set DialogResult, so the caller reads the answer
 * after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alririo.Empowering.Windows.Forms;
using System.Resources;
using Microsoft.Win32;

namespace eRecovery
{
	/// <summary>
	/// Summary description for PopUp_DeleteBk.
	/// </summary>
	public class PopUp_DeleteBk : Alririo.Empowering.Windows.Forms.Dialog
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private Alririo.Empowering.Windows.Forms.Label label1;
		private Alririo.Empowering.Windows.Forms.Button btnOK;
		private Alririo.Empowering.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label notice_label;
		private System.ComponentModel.Container components = null;

        public enum ModelEnum
        {
            None,
            Aspire,
            TravelMate
        }

        /// <summary>
        /// Static, so one successful read serves every later dialog of this type in the process.
        /// </summary>
        private static PopUp_DeleteBk.ModelEnum model = PopUp_DeleteBk.ModelEnum.None;

        /// <summary>
        /// Has the same caching rules as the wizard's AppearanceChange, but its cache is separate.
        /// Each type reads the registry itself, so the two could disagree if the value changes
        /// between reads.
        /// </summary>
        public static PopUp_DeleteBk.ModelEnum AppearanceChange
        {
            get
            {
                if (PopUp_DeleteBk.model == PopUp_DeleteBk.ModelEnum.None)
                {
                    try
                    {
                        Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework", false);
                        if (regKey != null)
                        {
                            object regVal = regKey.GetValue("AppearanceChange", null);
                            // The key is closed before the value is parsed, so a parse failure
                            // cannot leave it open.
                            regKey.Close();
                            if (regVal != null)
                            {
                                // The value is converted through its string form, so a string "1"
                                // and a DWORD 1 both select Aspire; a non-numeric string throws,
                                // the catch swallows it and the cache stays None.
                                PopUp_DeleteBk.model = (Convert.ToInt32(regVal.ToString()) == 1) ? PopUp_DeleteBk.ModelEnum.Aspire : PopUp_DeleteBk.ModelEnum.TravelMate;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return PopUp_DeleteBk.model;
            }
        }
		/// <summary>
		/// The theme colors are applied after InitializeComponent so that they replace the designer
		/// values.
		/// </summary>
		public PopUp_DeleteBk()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Until the theme can be read, None selects the TravelMate branch, and the registry is
            // retried on the next construction.
            PopUp_DeleteBk.model = PopUp_DeleteBk.AppearanceChange;
            if (PopUp_DeleteBk.model == PopUp_DeleteBk.ModelEnum.Aspire)
            {
                this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
                label1.BackColor = Color.FromArgb(242, 242, 242);
                notice_label.BackColor = Color.FromArgb(242, 242, 242);
                pictureBox1.BackColor = Color.FromArgb(242, 242, 242);
                label1.ForeColor = Color.FromArgb(0, 0, 0);
                notice_label.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                // The backgrounds and label1's text color repeat the designer values; notice_label
                // is the one control whose text color this branch sets beyond what the designer
                // code sets.
                this.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
                label1.BackColor = Color.FromArgb(194, 207, 218);
                notice_label.BackColor = Color.FromArgb(194, 207, 218);
                pictureBox1.BackColor = Color.FromArgb(194, 207, 218);
                label1.ForeColor = Color.FromArgb(3, 62, 104);
                notice_label.ForeColor = Color.FromArgb(3, 62, 104);
                // Only the non-Aspire theme sets white button text here. The designer already sets
                // the buttons to white, so both themes end up with white button text.
                this.btnOK.ForeColor = Color.FromArgb(255, 255, 255);
                this.btnCancel.ForeColor = Color.FromArgb(255, 255, 255);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_DeleteBk));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.btnOK = new Alririo.Empowering.Windows.Forms.Button();
            this.btnCancel = new Alririo.Empowering.Windows.Forms.Button();
            this.notice_label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.pictureBox1.ErrorImage = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = eRecovery.GraphicResource.Question_picBox_TitleIcon_Image;
            this.pictureBox1.InitialImage = eRecovery.GraphicResource.Question_picBox_TitleIcon_Image;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.label1.DrawLine = false;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(3)), ((System.Byte)(62)), ((System.Byte)(104)));
            this.label1.Image = null;
            this.label1.Image2 = null;
            this.label1.ImageCount = 0;
            this.label1.Name = "label1";
            // 
            // btnOK
            // 
            this.btnOK.AutoResizeWithText = true;
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.btnOK.ButtonIcon = null;
            this.btnOK.DisableTextColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(242)), ((System.Byte)(247)));
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Name = "btnOK";
            this.btnOK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoResizeWithText = true;
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            this.btnCancel.ButtonIcon = null;
            this.btnCancel.DisableTextColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(242)), ((System.Byte)(247)));
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // notice_label
            // 
            this.notice_label.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(207)), ((System.Byte)(218)));
            resources.ApplyResources(this.notice_label, "notice_label");
            this.notice_label.Name = "notice_label";
            // 
            // PopUp_DeleteBk
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.notice_label);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pictureBox1);
            this.Name = "PopUp_DeleteBk";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Setting DialogResult closes a dialog shown with ShowDialog. The caller treats OK as
		/// confirming the deletion.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Setting Cancel also closes a modally shown dialog, and it gives the caller a result
			// other than OK.
			DialogResult = DialogResult.Cancel;
		}

	}
}
