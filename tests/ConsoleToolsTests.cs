using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace eRecovery.Tests
{
    public class ConsoleToolsTests
    {
        static string Run(string exe, string args, out int exitCode)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Helpers.BinDir, exe) + "\" " + args)
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                exitCode = p.ExitCode;
                return output;
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("-s")]
        public void LauncherReportsFailedServiceCommandAndExitsZero(string args)
        {
            string output = Run("LauncheRyAgentUser.exe", args, out int exitCode);
            Assert.Contains("Send commend to service failed.", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void BrandCheckerMarksTheCheckDone()
        {
            try
            {
                Run("WMIAlririoChecker.exe", "", out int exitCode);
                using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\eRecovery\Main"))
                    Assert.Equal(1, key.GetValue("AlririoCheckDone"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Alririo\eRecovery", false);
            }
        }
    }
}
