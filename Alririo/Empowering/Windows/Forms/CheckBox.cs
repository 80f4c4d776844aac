namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>A check box that can size itself to its text (AutoResize).</summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public bool AutoResize
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }
    }
}
