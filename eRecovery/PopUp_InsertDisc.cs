using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Shows why the disc could not be used: OK to insert another disc and try again, Cancel to
    /// stop.
    /// </summary>
    public class PopUp_InsertDisc : PopUp_Message
    {
        public PopUp_InsertDisc(int type, string message)
            : base(true, new[] { "btn_OK", "btn_Cancel" }, new[] { DialogResult.OK, DialogResult.Cancel })
        {
            label_Content.Text = message;
        }
    }
}
