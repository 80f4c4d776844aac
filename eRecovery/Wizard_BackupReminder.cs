/*
 * A FormEx dialog whose two buttons set DialogResult, which closes it when it is shown modally:
 * btn_Next gives OK and btn_Cancel gives Cancel. InitializeComponent places two description labels
 * and both buttons in panel1, inside the inherited uiPanel, all laid out from this class's
 * resources. The constructor then applies the popup theme and fills the base caption with the
 * MakeBackupImage text of eRecovery.myRes for the current UI culture, a color and the wizard icon.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using eRecovery.Resources;

namespace eRecovery
{
    /// <summary>
    /// The last step of making a backup: reminds the user to burn the backup to discs
    /// afterwards. Next finishes with OK, Cancel goes back with Cancel.
    /// </summary>
    public class Wizard_BackupReminder : Alririo.Empowering.Windows.Forms.FormEx
    {
        private System.Windows.Forms.Panel panel1;
        private Alririo.Empowering.Windows.Forms.Label Wizard_BackupReminder_Desp1;
        private Alririo.Empowering.Windows.Forms.Label Wizard_BackupReminder_Desp2;
        private Alririo.Empowering.Windows.Forms.Button btn_Next;
        private Alririo.Empowering.Windows.Forms.Button btn_Cancel;
        private System.ComponentModel.Container components = null;

        public Wizard_BackupReminder(ServiceInterface.Interface server)
        {
            InitializeComponent();
            PopUpTheme.Apply(this);
            ResourceManager myRes = new ResourceManager("eRecovery.myRes", typeof(Wizard_BackupReminder).Assembly);
            // InitializeComponent set SwitchPanel to true; this later assignment is the one that
            // stays.
            base.SwitchPanel = false;
            base.AppText = myRes.GetString("MakeBackupImage", CultureInfo.CurrentUICulture);
            base.AppTextColor = Wizard_BackupReminder_Desp1.ForeColor;
            base.AppImage = eRecoveryCommonResources.Wizard_Icon;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_BackupReminder));
            this.panel1 = new System.Windows.Forms.Panel();
            this.Wizard_BackupReminder_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
            this.Wizard_BackupReminder_Desp2 = new Alririo.Empowering.Windows.Forms.Label();
            this.btn_Next = new Alririo.Empowering.Windows.Forms.Button();
            this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
            this.uiPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.Controls.Add(this.panel1);
            resources.ApplyResources(this.uiPanel, "uiPanel");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Wizard_BackupReminder_Desp1);
            this.panel1.Controls.Add(this.Wizard_BackupReminder_Desp2);
            this.panel1.Controls.Add(this.btn_Next);
            this.panel1.Controls.Add(this.btn_Cancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // Wizard_BackupReminder_Desp1
            // 
            this.Wizard_BackupReminder_Desp1.DrawLine = false;
            resources.ApplyResources(this.Wizard_BackupReminder_Desp1, "Wizard_BackupReminder_Desp1");
            this.Wizard_BackupReminder_Desp1.Image = null;
            this.Wizard_BackupReminder_Desp1.Image2 = null;
            this.Wizard_BackupReminder_Desp1.ImageCount = 0;
            this.Wizard_BackupReminder_Desp1.Name = "Wizard_BackupReminder_Desp1";
            // 
            // Wizard_BackupReminder_Desp2
            // 
            this.Wizard_BackupReminder_Desp2.DrawLine = false;
            resources.ApplyResources(this.Wizard_BackupReminder_Desp2, "Wizard_BackupReminder_Desp2");
            this.Wizard_BackupReminder_Desp2.Image = null;
            this.Wizard_BackupReminder_Desp2.Image2 = null;
            this.Wizard_BackupReminder_Desp2.ImageCount = 0;
            this.Wizard_BackupReminder_Desp2.Name = "Wizard_BackupReminder_Desp2";
            // 
            // btn_Next
            // 
            this.btn_Next.AutoResizeWithText = true;
            this.btn_Next.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.btn_Next.ButtonIcon = null;
            this.btn_Next.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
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
            this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.btn_Cancel.ButtonIcon = null;
            this.btn_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(242)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // Wizard_BackupReminder
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "Wizard_BackupReminder";
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void btn_Next_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
