/*
 * Runs two console tools from Helpers.BinDir under mono as child processes and checks their
 * output, their exit code or the registry. Run reads all of standard output before WaitForExit, so
 * a tool that fills the pipe does not block while the test waits for it.
 */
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

        [Fact]
        public void LauncherReportsFailedServiceCommandAndExitsZero()
        {
            // Run with no arguments, the launcher must print the failure line and still exit with
            // 0.
            string output = Run("LauncheRyAgentUser.exe", "", out int exitCode);
            Assert.Contains("Send commend to service failed.", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void BrandCheckerMarksTheCheckDone()
        {
            using (new MachineState())
            {
                // The exit code is not checked; only AlririoCheckDone under HKLM Main being 1
                // decides the test.
                Run("WMIAlririoChecker.exe", "", out int exitCode);
                using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\eRecovery\Main"))
                    Assert.Equal(1, key.GetValue("AlririoCheckDone"));
            }
        }
    }
}
