namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>How a program of the framework was closed, as recorded in Launch_Type.</summary>
    public enum CloseType
    {
        CLOSETYPE_NORMAL = 1
    }
}
