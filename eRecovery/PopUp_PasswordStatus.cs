using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Tells the result of creating or changing the password; OK closes it.
    /// </summary>
    public class PopUp_PasswordStatus : PopUp_Message
    {
        public PopUp_PasswordStatus()
            : base(false, new[] { "btn_OK" }, new[] { DialogResult.OK }) { }

        /// <summary>Shows the result text.</summary>
        public void SetContent(string text)
        {
            label_Content.Text = text;
        }
    }
}
