namespace eRecovery
{
    /// <summary>
    /// The eRecovery kernel states the service records in HKCU Software\alririo\eRecovery\Main
    /// eR_Status_For_UI.
    /// </summary>
    public enum eRecoveryStatus
    {
        eR_OK = 0,
        eR_KernelCheckFailed = 1
    }
}
