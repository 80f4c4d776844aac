/*
 * Shows one red, centered label saying the recovery service cannot be used, choosing its localized
 * text from a per-user registry status value. The constructor builds the label first, then reads
 * the key and replaces the designer's default text in every branch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Globalization;
using Microsoft.Win32;
using Alririo.Empowering.Windows.Forms;

namespace eRecovery
{
    public class eRecovery_NotAvailable : Alririo.Empowering.Windows.Forms.UserControl
	{
        private System.ComponentModel.Container components;
        private CultureInfo culture;
        private Alririo.Empowering.Windows.Forms.Label lbl_Desp;

        public eRecovery_NotAvailable()
        {
            culture = CultureInfo.CurrentUICulture;
            // Must come before any registry lookup, because this call creates lbl_Desp, which the
            // branches below write to.
            InitializeComponent();

            // check registry key status for UI display
            RegistryKey theKey;
            // A missing key returns null, which takes the not-available branch.
            theKey = Registry.CurrentUser.OpenSubKey("Software\\alririo\\eRecovery\\Main", true);
            ResourceManager rm = new ResourceManager("eRecovery.myRes", typeof(eRecovery_NotAvailable).Assembly);
            if (theKey != null)
            {
                if (theKey.GetValue("eR_Status_For_UI") != null)
                {
                    // The value is turned into a string and parsed, so non-numeric data throws
                    // from the constructor.
                    int Status = Convert.ToInt32(theKey.GetValue("eR_Status_For_UI").ToString());
                    // Only the kernel-check-failed status selects the "KernelStatus_Initial"
                    // string; any other number gets the not-available text.
                    if (Status == (int)eRecoveryStatus.eR_KernelCheckFailed)
                    {
                        lbl_Desp.Text = rm.GetString("KernelStatus_Initial", culture);
                    }
                    else
                    {
                        lbl_Desp.Text = rm.GetString("KernelStatus_NotAvail", culture);
                    }
                }
                else
                {
                    lbl_Desp.Text = rm.GetString("KernelStatus_NotAvail", culture);
                }
                theKey.Close();
            }
            else
            {
                lbl_Desp.Text = rm.GetString("KernelStatus_NotAvail", culture);
            }

        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

        private void InitializeComponent()
        {
            this.lbl_Desp = new Alririo.Empowering.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_Desp
            // 
            this.lbl_Desp.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Desp.DrawLine = false;
            this.lbl_Desp.Font = new System.Drawing.Font("Arial", 12F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
            this.lbl_Desp.ForeColor = System.Drawing.Color.Red;
            this.lbl_Desp.Image = null;
            this.lbl_Desp.Image2 = null;
            this.lbl_Desp.ImageCount = 0;
            this.lbl_Desp.Location = new System.Drawing.Point(146, 28);
            this.lbl_Desp.Name = "lbl_Desp";
            this.lbl_Desp.Size = new System.Drawing.Size(328, 19);
            this.lbl_Desp.TabIndex = 16;
            this.lbl_Desp.Text = "eRecovery service is not available.";
            this.lbl_Desp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // eRecovery_NotAvailable
            // 
            this.Controls.Add(this.lbl_Desp);
            this.Name = "eRecovery_NotAvailable";
            this.Size = new System.Drawing.Size(505, 457);
            this.ResumeLayout(false);

        }

		#endregion
	}
}
