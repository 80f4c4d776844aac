using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Tells that the disc in the drive cannot hold the backup; OK closes it.
    /// </summary>
    public class PopUp_NoSuitableBkDisc : PopUp_Message
    {
        public PopUp_NoSuitableBkDisc()
            : base(true, new[] { "btn_OK" }, new[] { DialogResult.OK }) { }
    }
}
