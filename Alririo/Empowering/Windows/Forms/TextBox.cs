namespace Alririo.Empowering.Windows.Forms
{
    public class TextBox : System.Windows.Forms.TextBox
    {
    }
}
