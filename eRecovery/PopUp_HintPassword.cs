using System.Windows.Forms;
using Alririo.Empowering.Framework.PasswordSetting;

namespace eRecovery
{
    /// <summary>
    /// Shows the hint stored with the password: OK to type the password again, Cancel to give up.
    /// </summary>
    public class PopUp_HintPassword : PopUp_Message
    {
        private Alririo.Empowering.Windows.Forms.Label label_Hint;

        public PopUp_HintPassword()
            : base(true, new[] { "btn_OK", "btn_Cancel" }, new[] { DialogResult.OK, DialogResult.Cancel })
        {
            this.label_Hint = new Alririo.Empowering.Windows.Forms.Label();
            new System.ComponentModel.ComponentResourceManager(typeof(PopUp_HintPassword)).ApplyResources(this.label_Hint, "label_Hint");
            this.label_Hint.BackColor = label_Content.BackColor;
            this.label_Hint.ForeColor = label_Content.ForeColor;
            this.label_Hint.Name = "label_Hint";
            this.label_Hint.Text = new PasswordManager().GetHint();
            this.Controls.Add(this.label_Hint);
        }
    }
}
