/*
 * Tests two popup dialogs against a per-test registry and file setup (MachineState) and a shared
 * service fixture whose log the tests clear and wait on. The update popup is checked for showing
 * the size of a changed-megabytes value and for what its link and OK button do. The backup popup
 * is checked for reading the media counts from FDInfo.dat under InstallPath, listing burners,
 * resetting two launch values, writing the remind flag, and starting eRecovery on OK.
 * StartedERecovery tags the processes this test run starts through an environment variable, then
 * finds them again through /proc and kills them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static eRecovery.Tests.Helpers;

namespace eRecovery.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel and share one ServiceFixture, so
    /// one test's Clear and WaitFor calls never mix with another test's messages.
    /// </summary>
    [Collection("service")]
    public class PopupMsgUpdateTests
    {
        private readonly ServiceFixture service;
        public PopupMsgUpdateTests(ServiceFixture service) { this.service = service; }

        [Fact]
        public void ShowsTheChangedMegabytesWithoutSign()
        {
            using (var machine = new MachineState())
            {
                // UBK_ChangedMB has not been written yet, so the first popup is expected to show 0
                // MB; after it is set to -250, the second popup shows 250 MB with the sign
                // dropped.
                machine.Set(Registry.CurrentUser, MachineState.Main, "Launch_Type", 0);
                using (var popup = new global::PopupMsgUpdate.PopupMsgUpdate())
                    Assert.Equal("0 MB", Text(popup, "label2"));
                machine.Set(Registry.CurrentUser, MachineState.Main, "UBK_ChangedMB", -250);
                using (var popup = new global::PopupMsgUpdate.PopupMsgUpdate())
                    Assert.Equal("250 MB", Text(popup, "label2"));
            }
        }

        [Fact]
        public void LinkAsksTheAgentToUpdateTheBackupAndCloses()
        {
            using (new MachineState())
            {
                // Clearing the log first means the WaitFor below can only match a request this
                // popup sends.
                service.Clear();
                var popup = new global::PopupMsgUpdate.PopupMsgUpdate();
                popup.Show();
                // The link handler is called by name through a helper, with null sender and event
                // arguments, rather than by clicking the label.
                Call(popup, "linkLabel1_LinkClicked", null, null);
                Assert.True(service.WaitFor("message 11023 wParam 60030 lParam 0"));
                Assert.True(popup.IsDisposed);
            }
        }

        [Fact]
        public void OkCloses()
        {
            var popup = new global::PopupMsgUpdate.PopupMsgUpdate();
            popup.Show();
            Click(popup, "btn_OK");
            Assert.True(popup.IsDisposed);
        }
    }

    [Collection("service")]
    public class PopupMsgBackupTests
    {
        private readonly ServiceFixture service;
        public PopupMsgBackupTests(ServiceFixture service) { this.service = service; }

        /// <summary>
        /// Writes FDInfo.dat with CD_Needed=3 and DVD_Needed=1 into installPath, or into
        /// machine.Dir when installPath is null, and points InstallPath at the same folder.
        /// Launch_Type and AppFeaFlag start at 5, so a later value of 0 or 1 can only come from the
        /// popup.
        /// </summary>
        static MachineState Machine(string installPath, int burners)
        {
            var machine = new MachineState();
            File.WriteAllText(Path.Combine(installPath ?? machine.Dir, "FDInfo.dat"), "[FD_INFO]\nCD_Needed=3\nDVD_Needed=1\nEstimated_ImageSize=2.5\n");
            machine.Set(Registry.LocalMachine, MachineState.ERecovery, "InstallPath", installPath ?? machine.Dir);
            machine.Set(Registry.CurrentUser, MachineState.Main, "Launch_Type", 5).Set(Registry.CurrentUser, MachineState.Main, "AppFeaFlag", 5);
            return machine.Burners(burners);
        }

        [Fact]
        public void OpensWithTheMediaNeededAndTheBurners()
        {
            using (var machine = Machine(null, 2))
            {
                var popup = new global::PopupMsgBackup.PopupMsgBackup();
                // Both counts come from the FDInfo.dat written by Machine: 3 CDs and 1 DVD.
                Assert.Equal("To burn the backup you need 3 blank CD(s) or 1 blank DVD(s).", Text(popup, "lbl_NeedCDs"));
                var burners = Field<ComboBox>(popup, "comBox_CDRWDrive");
                Assert.Equal(new object[] { "Burner 0", "Burner 1" }, burners.Items.Cast<object>().ToArray());
                Assert.Equal(0, burners.SelectedIndex);
                Assert.True(burners.Enabled);
                // Opening the popup alone has already reset both values from 5 to 0.
                Assert.Equal(0, Value(Registry.CurrentUser, MachineState.Main, "Launch_Type"));
                Assert.Equal(0, Value(Registry.CurrentUser, MachineState.Main, "AppFeaFlag"));
                Click(popup, "btn_CANCEL");

                // With FDInfo.dat gone, a freshly opened popup reports 0 for both counts.
                File.Delete(Path.Combine(machine.Dir, "FDInfo.dat"));
                popup = new global::PopupMsgBackup.PopupMsgBackup();
                Assert.Equal("To burn the backup you need 0 blank CD(s) or 0 blank DVD(s).", Text(popup, "lbl_NeedCDs"));
                Click(popup, "btn_CANCEL");
            }
        }

        [Fact]
        public void WithoutBurnersTheListIsDisabled()
        {
            using (Machine(null, 0))
            {
                var popup = new global::PopupMsgBackup.PopupMsgBackup();
                Assert.False(Field<ComboBox>(popup, "comBox_CDRWDrive").Enabled);
                Click(popup, "btn_CANCEL");
            }
        }

        [Fact]
        public void ReminderBoxAsksTheServiceToRemind()
        {
            using (Machine(null, 1))
            {
                var popup = new global::PopupMsgBackup.PopupMsgBackup();
                var remind = Field<CheckBox>(popup, "remindCB");
                remind.Checked = true;
                // Settles waits for the value to arrive instead of reading it once, so the write
                // does not have to finish before Checked returns.
                Assert.True(Settles(Registry.LocalMachine, MachineState.Main, "BurnDef_Remind", 1));
                remind.Checked = false;
                Assert.True(Settles(Registry.LocalMachine, MachineState.Main, "BurnDef_Remind", 0));
                Click(popup, "btn_CANCEL");
                Assert.True(popup.IsDisposed);
            }
        }

        [Fact]
        public void OkStartsERecoveryWithTheChosenBurnerAndTellsTheAgent()
        {
            // Machine(BinDir, 2) writes FDInfo.dat into the build folder, so it is deleted after
            // the using block ends.
            string marker = Path.Combine(BinDir, "FDInfo.dat");
            using (Machine(BinDir, 2))
            using (var window = new MainWindow())
            {
                service.Clear();
                // Mono takes the folder of "<InstallPath>\eRecovery.exe" for the one above it, so
                // the started eRecovery finds its assemblies through MONO_PATH (README).
                Environment.SetEnvironmentVariable("MONO_PATH", BinDir);
                // Mark must come before OK is clicked so that the eRecovery started from the popup
                // inherits the tag KillAll looks for.
                StartedERecovery.Mark();
                var popup = new global::PopupMsgBackup.PopupMsgBackup();
                popup.Show();
                // Picking the second burner (index 1) is what makes the lParam of 1 expected
                // below.
                Field<ComboBox>(popup, "comBox_CDRWDrive").SelectedIndex = 1;
                // A first start: the per-user Main key does not exist yet.
                Registry.CurrentUser.DeleteSubKeyTree(MachineState.Main);
                Click(popup, "btn_OK");

                // 0x2B0F is 11023 in decimal, the same message number the service is expected to
                // receive; here it arrives with wParam 60029 and the chosen burner index 1.
                Assert.True(window.Got(0x2B0F, 60029, 1));
                Assert.True(service.WaitFor("message 11023 wParam 60030 lParam 0"));
                Assert.True(popup.IsDisposed);
                // The Main key was deleted before OK, so these values of 1 show that the popup
                // recreates the key.
                Assert.Equal(1, Value(Registry.CurrentUser, MachineState.Main, "Launch_Type"));
                Assert.Equal(1, Value(Registry.CurrentUser, MachineState.Main, "AppFeaFlag"));
                // A count above zero proves that eRecovery was started, and the same call ends it.
                Assert.True(StartedERecovery.KillAll() > 0);
            }
            File.Delete(marker);
        }
    }

    static class StartedERecovery
    {
        private const string Variable = "ERECOVERY_TESTS_PID";
        /// <summary>
        /// Computed once per test process; Mark writes it into the environment and KillAll compares
        /// against it.
        /// </summary>
        private static readonly string Id = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        /// <summary>
        /// Marks what this test process starts from now on with its id: the programs it starts
        /// inherit its environment, also those that ShellExecute detaches from it.
        /// </summary>
        public static void Mark()
        {
            Environment.SetEnvironmentVariable(Variable, Id);
        }

        /// <summary>Ends the eRecovery.exe processes this test process started; returns how many there were.</summary>
        public static int KillAll()
        {
            int count = 0;
            // Each /proc entry is tried. A process qualifies when its command line mentions
            // eRecovery.exe and one of its NUL-separated environment entries is exactly
            // ERECOVERY_TESTS_PID=<id>, so id 12 does not match a process tagged 123.
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    // Entries that are not processes make int.Parse throw. Processes that exit
                    // during the scan, or whose environ cannot be read, also throw. The empty
                    // catch skips each of these entries.
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains("eRecovery.exe")
                        && File.ReadAllText(Path.Combine(dir, "environ")).Split('\0').Contains(Variable + "=" + Id))
                    {
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill();
                        // The count goes up only after Kill has returned without throwing.
                        count++;
                    }
                }
                catch (Exception)
                {
                }
            }
            return count;
        }
    }
}
