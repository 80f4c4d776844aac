/*
 * A confirmation form with one label and two buttons that set DialogResult to Yes or No. Its
 * colors follow an appearance model read from the registry and cached in a static field shared by
 * all instances. The constructor applies those colors after InitializeComponent, so they replace
 * the colors the designer code sets.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alririo.Empowering.Windows.Forms;

namespace eRecovery
{
	/// <summary>
	/// Warning dialog shown before running processes are closed.
	/// </summary>
	public class PopUp_CloseProcessWarning : Dialog
	{
		private Alririo.Empowering.Windows.Forms.Label lblContent;
		private Alririo.Empowering.Windows.Forms.Button btn_OK;
		private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public enum ModelEnum 
		{
			None = 0,
			Aspire,
			TravelMate,		
		};

		/// <summary>
		/// None means not yet determined; it stays None when the key or value is missing, so later
		/// reads query the registry again.
		/// </summary>
		private static ModelEnum model = ModelEnum.None;
		
		public static ModelEnum AppearanceChange
		{
			get
			{
				if(model == ModelEnum.None)
				{
					try
					{
						Microsoft.Win32.RegistryKey locmachine = Microsoft.Win32.Registry.LocalMachine;
						Microsoft.Win32.RegistryKey hkSWAlririo = locmachine.OpenSubKey("Software\\alririo\\Empowering Technology 2.5\\Framework",false);
						if(hkSWAlririo != null)
						{
							object value = hkSWAlririo.GetValue("AppearanceChange", null);
							hkSWAlririo.Close();
							// A value of 1 selects Aspire and any other integer selects
							// TravelMate, so "1" gives Aspire and "0" gives TravelMate; a
							// non-numeric string throws and is caught below.
							if(value != null)
								model = (System.Convert.ToInt32(value.ToString()) == 1) ? ModelEnum.Aspire : ModelEnum.TravelMate;
						}
					}
					catch
					{
						// On any registry or conversion failure the model is still None, which the
						// constructor treats like TravelMate.
						return model;
					}
				}
				return model;
			}
		}

		public PopUp_CloseProcessWarning()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			model = AppearanceChange;

			// Aspire gets a light gray scheme with black text; TravelMate and None get the
			// designer's blue scheme with white button text.
			if(model == ModelEnum.Aspire)
			{

				this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
				lblContent.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
				lblContent.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			}
			else
			{

				this.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
				lblContent.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
				lblContent.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
				btn_OK.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
				btn_Cancel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager ApplicationResource = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_CloseProcessWarning));
			this.lblContent = new Alririo.Empowering.Windows.Forms.Label();
			this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
			this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblContent
			// 
			this.lblContent.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
			this.lblContent.DrawLine = false;
			ApplicationResource.ApplyResources(this.lblContent, "lblContent");
			this.lblContent.ForeColor = System.Drawing.Color.FromArgb(3, 62, 104);
			this.lblContent.Image = null;
			this.lblContent.Image2 = null;
			this.lblContent.ImageCount = 0;
			this.lblContent.Name = "lblContent";
			// 
			// btn_OK
			// 
			this.btn_OK.AutoResizeWithText = true;
			this.btn_OK.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
			this.btn_OK.ButtonIcon = null;
			this.btn_OK.DisableTextColor = System.Drawing.Color.FromArgb(231, 242, 247);
			ApplicationResource.ApplyResources(this.btn_OK, "btn_OK");
			this.btn_OK.ForeColor = System.Drawing.Color.White;
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
			this.btn_OK.UseVisualStyleBackColor = false;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.AutoResizeWithText = true;
			this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);
			this.btn_Cancel.ButtonIcon = null;
			this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(231, 242, 247);
			ApplicationResource.ApplyResources(this.btn_Cancel, "btn_Cancel");
			this.btn_Cancel.ForeColor = System.Drawing.Color.White;
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// PopUp_CloseProcessWarning
			// 
			ApplicationResource.ApplyResources(this, "$this");
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.lblContent);
			this.Name = "PopUp_CloseProcessWarning";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown modally, returning Yes to the caller.
			this.DialogResult = DialogResult.Yes;
		}
		
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.No;
		}		
	}	
}
