/*
 * A dialog with two description labels, an icon and a Yes button that only closes it. The
 * constructor recolours the controls by reading AppearanceChange, which looks up a machine-wide
 * registry value and caches the result in a static field shared by every instance. A stored 1
 * selects the light grey Aspire scheme; any other outcome uses the blue scheme.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Alririo.Empowering;
using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;

namespace eRecovery
{
	public class MSGLANScope : Dialog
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
		private Alririo.Empowering.Windows.Forms.Button btn_Yes;
		private Alririo.Empowering.Windows.Forms.Label label_Desp2;
		private Alririo.Empowering.Windows.Forms.Label label_Desp1;
        private PictureBox picBox_Icon;

		/// <summary>
		/// None means unresolved, so the registry is read again on each access until a value is
		/// found.
		/// </summary>
		private static ModelEnum model = ModelEnum.None;
		#endregion

		#region Public Properties
		public static ModelEnum AppearanceChange
		{
			get
			{
				if( model == ModelEnum.None )
				{
					try
					{  
						// Opened read-only; a null key leaves model at None.
						RegistryKey regKey = Registry.LocalMachine.OpenSubKey( "Software\\alririo\\Empowering Technology 2.5\\Framework", false );
																			 
						if( regKey != null )
						{
							object val = regKey.GetValue( "AppearanceChange", null );
							
							regKey.Close();

							if( val != null )
							{
								// "1" gives Aspire, "0" or "2" give TravelMate; non-numeric text
								// throws and is caught below, leaving None.
								model = (Convert.ToInt32(val.ToString()) == 1 )? ModelEnum.Aspire : ModelEnum.TravelMate;
							}
						}
					}
					catch
					{
						// Any failure, such as denied access or a bad value, returns None.
						return model;
					}
				}
				
				return model;
			}
		}
		#endregion

		public MSGLANScope()
        {
            InitializeComponent();
			
			model = AppearanceChange;

			// Only Aspire gets grey; TravelMate and None both take the else branch.
			if ( model == ModelEnum.Aspire )
			{
				this.BackColor							= System.Drawing.Color.FromArgb(242,242,242);
				this.label_Desp1.BackColor				= System.Drawing.Color.FromArgb(242,242,242);
				this.label_Desp2.BackColor				= System.Drawing.Color.FromArgb(242,242,242);
                this.picBox_Icon.BackColor              = System.Drawing.Color.FromArgb(242, 242, 242);

				this.label_Desp1.ForeColor				= System.Drawing.Color.FromArgb(0, 0, 0);
				this.label_Desp2.ForeColor				= System.Drawing.Color.FromArgb(0, 0, 0);
			}
			else
			{
				this.BackColor							= System.Drawing.Color.FromArgb(194,207,218);
				this.label_Desp1.BackColor				= System.Drawing.Color.FromArgb(194,207,218);
				this.label_Desp2.BackColor				= System.Drawing.Color.FromArgb(194,207,218);
                this.picBox_Icon.BackColor              = System.Drawing.Color.FromArgb(194, 207, 218);

				this.label_Desp1.ForeColor				= System.Drawing.Color.FromArgb(3,62,104);
				this.label_Desp2.ForeColor				= System.Drawing.Color.FromArgb(3,62,104);

				// Only this branch sets white button text; Aspire keeps the Black set in
				// InitializeComponent.
				this.btn_Yes.ForeColor					= System.Drawing.Color.FromArgb(255, 255, 255);
			}
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Always called so the base dialog releases its own handle and resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSGLANScope));
            this.btn_Yes = new Alririo.Empowering.Windows.Forms.Button();
            this.label_Desp2 = new Alririo.Empowering.Windows.Forms.Label();
            this.label_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.picBox_Icon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Yes
            // 
            this.btn_Yes.AutoResizeWithText = true;
            this.btn_Yes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.btn_Yes.ButtonIcon = null;
            this.btn_Yes.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(142)))), ((int)(((byte)(170)))));
            resources.ApplyResources(this.btn_Yes, "btn_Yes");
            this.btn_Yes.ForeColor = System.Drawing.Color.Black;
            this.btn_Yes.Name = "btn_Yes";
            this.btn_Yes.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Yes.UseVisualStyleBackColor = false;
            this.btn_Yes.Click += new System.EventHandler(this.btn_Yes_Click);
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
            // 
            // picBox_Icon
            // 
            this.picBox_Icon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            resources.ApplyResources(this.picBox_Icon, "picBox_Icon");
            this.picBox_Icon.Name = "picBox_Icon";
            this.picBox_Icon.TabStop = false;
            // 
            // MSGLANScope
            // 
            this.CaptionIcon = GraphicResource.eRecovery;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btn_Yes);
            this.Controls.Add(this.label_Desp2);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.picBox_Icon);
            this.Name = "MSGLANScope";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.picBox_Icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Close is the dialog's only action; there is no alternate choice.
		/// </summary>
		private void btn_Yes_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
