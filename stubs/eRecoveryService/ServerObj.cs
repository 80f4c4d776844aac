// Part of the stand-in for the eRecovery service (see Program.cs): the object its clients call.
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace eRecoveryService
{
    public class ServerObj : MarshalByRefObject, ServiceInterface.Interface
    {
        private const string MainKey = @"Software\alririo\eRecovery\Main";

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public static string ReadSetting(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\alririo\eRecovery"))
                return key == null ? null : key.GetValue(name) as string;
        }

        private static string AutorunFolder
        {
            get { return Path.Combine(ReadSetting("InstallPath") ?? ".", "autorun"); }
        }

        public void WriteLocalRegString(string keyPath, string valueName, int value)
        {
            WriteLocalReg(keyPath, valueName, value, RegistryValueKind.DWord);
        }

        public void WriteLocalReg(string keyPath, string valueName, string value, RegistryValueKind kind)
        {
            WriteLocalReg(keyPath, valueName, (object)value, kind);
        }

        private static void WriteLocalReg(string keyPath, string valueName, object value, RegistryValueKind kind)
        {
            using RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath);
            key.SetValue(valueName, value, kind);
            key.Flush();
            Program.Log("HKLM\\" + keyPath + " " + valueName + " = " + value);
        }

        public bool IsNeedToExtractData()
        {
            return File.Exists(Path.Combine(AutorunFolder, "autorun.exe"));
        }

        public bool ExtractData()
        {
            string source = Program.Source;
            if (source == null || !File.Exists(Path.Combine(source, "autorun.exe")))
            {
                Program.Log("ExtractData: no autorun.exe in " + source);
                return false;
            }
            new Thread(() => Extract(source, AutorunFolder)) { IsBackground = true }.Start();
            return true;
        }

        private void Extract(string source, string target)
        {
            try
            {
                string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
                long total = 0, copied = 0;
                foreach (string file in files)
                    total += new FileInfo(file).Length;
                WriteLocalRegString(MainKey, "SWCDPercent", 0);
                byte[] buffer = new byte[64 * 1024];
                foreach (string file in files)
                {
                    string to = Path.Combine(target, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    using (FileStream input = File.OpenRead(file))
                    using (FileStream output = File.Create(to))
                    {
                        int n;
                        while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, n);
                            copied += n;
                            int percent = (int)(copied * 99 / Math.Max(1, total));
                            WriteLocalRegString(MainKey, "SWCDPercent", percent);
                        }
                    }
                }
                WriteLocalRegString(MainKey, "SWCDPercent", 100);
            }
            catch (Exception e)
            {
                Program.Log("ExtractData failed: " + e.Message);
                WriteLocalRegString(MainKey, "SWCDErrorCode", 1);
            }
        }

        public void UnMountHiddenPartition()
        {
            Program.Log("UnMountHiddenPartition: the hidden partition is unmounted");
        }

        public void GetSystemVolumnInfo()
        {
            DriveInfo system = new DriveInfo("/");
            Program.Log("GetSystemVolumnInfo: " + system.Name + " " + system.AvailableFreeSpace + " of " + system.TotalSize + " bytes free");
        }
    }
}
