using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Tells that the password is wrong: Retry to type it again, Yes to see the password hint,
    /// Cancel to give up.
    /// </summary>
    public class PopUp_WrongPassword : PopUp_Message
    {
        public PopUp_WrongPassword()
            : base(true, new[] { "btn_Retry", "btn_Hint", "btn_Cancel" }, new[] { DialogResult.Retry, DialogResult.Yes, DialogResult.Cancel }) { }
    }
}
