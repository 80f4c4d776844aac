/*
 * Tests the SWCDExtract Form1 dialog against a temporary folder that InstallPath points to. Each
 * test arranges the autorun folder or the disk differently: slowed writes, data already extracted,
 * a folder blocking the data file, autorun.exe moved out of the source, or a 1 MB tmpfs standing
 * in as drive C. It then shows the form and pumps messages until the form disposes itself. It then
 * checks labels, progress, registry values and the service log. It also checks whether autorun was
 * started, judged by an autorun.out file next to autorun.exe that should hold autorun's arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using SWCDExtract;
using Xunit;
using static eRecovery.Tests.Helpers;

namespace eRecovery.Tests
{
    [Collection("service")]
    public class SWCDExtractTests
    {
        private readonly ServiceFixture service;
        public SWCDExtractTests(ServiceFixture service) { this.service = service; }

        static MachineState Machine()
        {
            var machine = new MachineState();
            // Pointing InstallPath at machine.Dir is what puts the extracted autorun folder inside
            // the temporary directory.
            machine.Set(Registry.LocalMachine, MachineState.ERecovery, "InstallPath", machine.Dir);
            return machine;
        }

        static string AutorunArguments(MachineState machine)
        {
            string output = Path.Combine(machine.Dir, "autorun", "autorun.out");
            // Waits up to 10 s for a non-empty autorun.out and returns its trimmed text, or null
            // if none appeared, so a missing launch fails the equality check instead of throwing.
            PumpUntil(() => File.Exists(output) && File.ReadAllText(output).Length > 0, 10000);
            return File.Exists(output) ? File.ReadAllText(output).Trim() : null;
        }

        /// <summary>
        /// Puts autorun.exe where the dialog starts it from, once the dialog has closed, waits out
        /// the dialog's launch retries (about 2.5 s) and tells whether autorun was started.
        /// </summary>
        static bool AutorunStartedAfterClosing(MachineState machine, string script)
        {
            string folder = Path.Combine(machine.Dir, "autorun");
            Directory.CreateDirectory(folder);
            // Overwriting with true lets the copy succeed even if the dialog left an autorun.exe
            // behind. The 3000 ms pump outlasts the roughly 2.5 s of launch retries, so a late
            // start would still write autorun.out before the check.
            File.Copy(script, Path.Combine(folder, "autorun.exe"), true);
            Pump(3000);
            return File.Exists(Path.Combine(folder, "autorun.out"));
        }

        [Fact]
        public void ExtractsWithProgressThenStartsAutorunAndResetsTheValues()
        {
            using (var machine = Machine())
            {
                // Slowing the disk under the autorun folder gives the polling below time to see a
                // percentage strictly between 0 and 100.
                SlowDisk(Path.Combine(machine.Dir, "autorun"));
                var form = new Form1();
                var bar = Field<Alririo.Empowering.Windows.Forms.ProgressBar>(form, "progressBar_ExtractingData");
                var shown = new List<int>();
                form.Show();
                // The bar is sampled on every pump pass until the form closes itself, for at most
                // 60 s.
                Assert.True(PumpUntil(() => { shown.Add(bar.Percentage); return form.IsDisposed; }, 60000));
                Assert.Contains(shown, percent => percent > 0 && percent < 100);
                Assert.Equal(100, bar.Percentage);
                // After a real extraction the label reads with a leading space (" 100%"), unlike
                // the "100%" expected when the data is already there.
                Assert.Equal(" 100%", Text(form, "label_Percent"));
                Assert.Equal("autorun.exe /menu", AutorunArguments(machine));
                Assert.True(Settles(Registry.LocalMachine, MachineState.Main, "SWCDPercent", 0));
                Assert.True(Settles(Registry.LocalMachine, MachineState.Main, "SWCDErrorCode", 0));
                Directory.Delete(Path.Combine(machine.Dir, "autorun"), true);
            }
        }

        [Fact]
        public void AlreadyExtractedDataStartsAutorunAtOnce()
        {
            using (var machine = Machine())
            {
                Directory.CreateDirectory(Path.Combine(machine.Dir, "autorun"));
                // With autorun.exe and Autorun.inf already in place, the form is expected to skip
                // extraction, so no data.bin appears.
                foreach (string name in new[] { "autorun.exe", "Autorun.inf" })
                    File.Copy(Path.Combine(service.Source, name), Path.Combine(machine.Dir, "autorun", name));
                service.Clear();
                var form = new Form1();
                form.Show();
                Assert.True(PumpUntil(() => form.IsDisposed));
                Assert.Equal("100%", Text(form, "label_Percent"));
                Assert.Equal("autorun.exe /menu", AutorunArguments(machine));
                Assert.False(File.Exists(Path.Combine(machine.Dir, "autorun", "data.bin")));
            }
        }

        [Fact]
        public void AnExtractionErrorEndsWithoutAutorun()
        {
            using (var machine = Machine())
            {
                // A folder where the data file belongs makes the copy fail.
                Directory.CreateDirectory(Path.Combine(machine.Dir, "autorun", "data.bin"));
                service.Clear();
                var form = new Form1();
                form.Show();
                // Waits for the extraction failure to be reported before clearing the log for the
                // dialog's response.
                Assert.True(service.WaitFor("ExtractData failed"));
                // What the service hears from here on is the dialog's answer to the error code,
                // which it acts on before the 40-poll stall rule could end it.
                service.Clear();
                Assert.True(PumpUntil(() => form.IsDisposed));
                Assert.True(service.WaitFor("UnMountHiddenPartition"));
                Assert.True(service.WaitFor("SWCDPercent = 0"));
                Assert.True(service.WaitFor("SWCDErrorCode = 0"));
                // The real autorun.exe is copied in after closing, so a delayed retry would still
                // show up as autorun.out.
                Assert.False(AutorunStartedAfterClosing(machine, Path.Combine(service.Source, "autorun.exe")));
            }
        }

        [Fact]
        public void WithoutAutorunInTheSourceItSaysSo()
        {
            string autorun = Path.Combine(service.Source, "autorun.exe");
            using (var machine = Machine())
            {
                // service.Source is shared by the other tests, so finally puts autorun.exe back
                // even when an assertion fails.
                File.Move(autorun, autorun + ".away");
                try
                {
                    var form = new Form1();
                    form.Show();
                    Assert.True(PumpUntil(() => form.IsDisposed));
                    Assert.Equal("Cannot find autorun.exe!", Text(form, "label_Desp2"));
                    // The moved-away copy stands in as the script because the usual path no longer
                    // exists.
                    Assert.False(AutorunStartedAfterClosing(machine, autorun + ".away"));
                }
                finally
                {
                    File.Move(autorun + ".away", autorun);
                }
            }
        }

        [Fact]
        public void TooLittleSpaceOnDriveCShowsTheMessageAndCloses()
        {
            using (var machine = Machine())
            {
                string drive = Path.Combine(machine.Dir, "c");
                Directory.CreateDirectory(drive);
                // Mounting a 1 MB tmpfs needs mount permission, and WIN32_DRIVE_C then maps drive
                // C onto it, so the free-space check sees too little room.
                Assert.Equal(0, Run("mount", "-t tmpfs -o size=1m tmpfs " + drive));
                Environment.SetEnvironmentVariable("WIN32_DRIVE_C", drive);
                try
                {
                    var form = new Form1();
                    var label = Field<System.Windows.Forms.Label>(form, "label1");
                    // Before showing, label1 sits exactly where the hidden label_Desp2 would be.
                    Assert.Equal(Field<System.Windows.Forms.Label>(form, "label_Desp2").Location, label.Location);
                    Assert.False(Field<System.Windows.Forms.Label>(form, "label_Desp2").Visible);
                    form.Show();
                    DateTime shown = DateTime.Now;
                    Assert.True(PumpUntil(() => form.IsDisposed));
                    // The form stays open for more than 2 s, so the message is visible before it
                    // closes.
                    Assert.True(DateTime.Now - shown > TimeSpan.FromSeconds(2));
                }
                finally
                {
                    // Cleared and unmounted in finally so later tests see the real drive C; the
                    // exit code of umount is not checked.
                    Environment.SetEnvironmentVariable("WIN32_DRIVE_C", null);
                    Run("umount", drive);
                }
            }
        }

        static int Run(string file, string args)
        {
            // Runs the program directly without a shell, waits for it to exit and returns its exit
            // code.
            using (Process process = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
