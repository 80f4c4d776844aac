using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Tells that the hard disk has too little free space to make the backup discs; OK closes it.
    /// </summary>
    public class PopUp_NotEnoughHDSpace : PopUp_Message
    {
        public PopUp_NotEnoughHDSpace()
            : base(true, new[] { "btn_OK" }, new[] { DialogResult.OK }) { }
    }
}
