using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Asks whether to abort making the backup discs: OK aborts, Cancel goes on.
    /// </summary>
    public class PopUp_Abort_MakeDisc : PopUp_Message
    {
        public PopUp_Abort_MakeDisc()
            : base(true, new[] { "btn_OK", "btn_Cancel" }, new[] { DialogResult.OK, DialogResult.Cancel }) { }
    }
}
