using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Asks whether to abort making the backup: OK aborts, Cancel goes on.
    /// </summary>
    public class PopUp_Abort_Backup : PopUp_Message
    {
        public PopUp_Abort_Backup()
            : base(true, new[] { "btn_OK", "btn_Cancel" }, new[] { DialogResult.OK, DialogResult.Cancel }) { }
    }
}
