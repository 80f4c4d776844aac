namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>A panel of the framework's applications.</summary>
    public class UserControl : System.Windows.Forms.UserControl
    {
    }
}
