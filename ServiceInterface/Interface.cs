using Microsoft.Win32;

namespace ServiceInterface
{
    /// <summary>
    /// What the eRecovery service offers its clients over IPC (ipc://ipcErServer/ServerObj).
    /// </summary>
    public interface Interface
    {
        /// <summary>Writes the DWORD value under the HKLM key.</summary>
        void WriteLocalRegString(string keyPath, string valueName, int value);

        /// <summary>Writes the value, of the given kind, under the HKLM key.</summary>
        void WriteLocalReg(string keyPath, string valueName, string value, RegistryValueKind kind);

        /// <summary>True when the recovery data has already been extracted.</summary>
        bool IsNeedToExtractData();

        /// <summary>Starts extracting the recovery data; false when there is nothing to extract.</summary>
        bool ExtractData();

        void UnMountHiddenPartition();

        void GetSystemVolumnInfo();
    }
}
