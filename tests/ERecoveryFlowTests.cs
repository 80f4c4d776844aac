/*
 * Drives the eRecovery password dialogs, the password panel and the backup, disc and burn screens
 * inside the test process. It checks the texts, DialogResults, registry values, files and window
 * messages these produce. Each popup a screen opens is answered by an Answer<T> handler set up in
 * a using block before the action that opens it. PumpUntil waits on a condition while messages are
 * handled, so posted messages and popups take effect. The message tests also share the
 * ServiceFixture and use Service.Proxy, and MainWindow records what the screens send.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alririo.Empowering;
using Alririo.Empowering.Framework.PasswordSetting;
using Microsoft.Win32;
using Xunit;
using static eRecovery.Tests.Helpers;

namespace eRecovery.Tests
{
    public class ERecoveryPasswordTests
    {
        /// <summary>
        /// Returns the text of the PopUp_PasswordStatus that act opens, after clicking its btn_OK.
        /// If PumpUntil gives up before such a popup appears, the result is null and the caller's
        /// Assert.Equal fails on it.
        /// </summary>
        static string StatusOf(Form form, Action<Form> act)
        {
            string status = null;
            using (new Answer<PopUp_PasswordStatus>(d => { status = Text(d, "label_Content"); Click(d, "btn_OK"); }))
            {
                act(form);
                PumpUntil(() => status != null);
            }
            return status;
        }

        /// <summary>
        /// Takes names and texts in pairs and sets each named TextBox; an odd count throws at
        /// boxesAndTexts[i + 1]. For example, four strings set two boxes, at i = 0 and i = 2.
        /// </summary>
        static void Type(Form form, params string[] boxesAndTexts)
        {
            for (int i = 0; i < boxesAndTexts.Length; i += 2)
                Field<TextBox>(form, boxesAndTexts[i]).Text = boxesAndTexts[i + 1];
        }

        [Fact]
        public void CreatePasswordTellsEachResultAndClosesOnSuccess()
        {
            using (new MachineState())
            {
                // Shown modeless, so the test keeps running and drives the open dialog through its
                // controls and handlers.
                var dialog = new PopUp_CreatePassword();
                dialog.Show();
                var cases = new[]
                {
                    new[] { "abc", "abc", "A password must have 4 to 12 characters." },
                    new[] { "abc d", "abc d", "A password may contain only the letters A to Z and a to z and the digits 0 to 9." },
                    new[] { "abcd1", "abcd2", "The password and its confirmation do not match." },
                };
                // Each case breaks one rule: too short, a space, or a confirmation that differs.
                // After each case the dialog must stay open with DialogResult None and its new
                // password box emptied.
                foreach (string[] c in cases)
                {
                    Type(dialog, "newPasswordTextBox", c[0], "confirmPasswordTextBox", c[1]);
                    // This dialog's confirm button is named btnOK, unlike btn_OK in
                    // PopUp_ChangePassword.
                    Assert.Equal(c[2], StatusOf(dialog, d => Click(d, "btnOK")));
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                    Assert.Equal("", Text(dialog, "newPasswordTextBox"));
                }
                Type(dialog, "newPasswordTextBox", "Secret1", "confirmPasswordTextBox", "Secret1", "hintPasswordTextBox", "the usual");
                // Enter in the hint box, raised by calling its KeyDown handler directly, must
                // confirm as btnOK does: the status reports success and DialogResult becomes OK.
                Assert.Equal("The password has been created.", StatusOf(dialog, d => Call(d, "hintPasswordTextBox_KeyDown", null, new KeyEventArgs(Keys.Enter))));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.True(new PasswordManager().CheckPassword("Secret1"));
                Assert.Equal("the usual", new PasswordManager().GetHint());
            }
        }

        [Fact]
        public void ClosingCreatePasswordFromItsCaptionRecordsANormalClose()
        {
            using (var machine = new MachineState())
            {
                machine.Set(Registry.CurrentUser, MachineState.Main, "Launch_Type", 0);
                var dialog = new PopUp_CreatePassword();
                dialog.Show();
                // Posts WM_SYSCOMMAND (0x0112) with SC_CLOSE (0xF060), the close command of the
                // window caption. Because it is posted, it is handled only while PumpUntil pumps
                // messages.
                WIN32.PostMessage(dialog.Handle.ToInt32(), 0x0112, 0xF060, 0);
                Assert.True(PumpUntil(() => dialog.IsDisposed));
                // Closing this way counts as Cancel and must set both Launch_Type, which started
                // at 0, and AppFeaFlag under HKCU Main to 1.
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
                Assert.Equal(1, Value(Registry.CurrentUser, MachineState.Main, "Launch_Type"));
                Assert.Equal(1, Value(Registry.CurrentUser, MachineState.Main, "AppFeaFlag"));
            }
        }

        [Fact]
        public void ChangePasswordChecksTheOldOneAndTellsEachResult()
        {
            using (new MachineState())
            {
                // The dialog needs a stored password to check against: Old1, with an empty hint.
                new PasswordManager().CreateNewPassword("Old1", "Old1", "");
                var dialog = new PopUp_ChangePassword();
                dialog.Show();
                // The first case differs from Old1 only in letter case and must be rejected, so
                // the check is case sensitive. Each other case gives the right old password and
                // breaks one rule for the new one.
                var cases = new[]
                {
                    new[] { "old1", "Newer1", "Newer1", "The current password is wrong." },
                    new[] { "Old1", "abc", "abc", "A password must have 4 to 12 characters." },
                    new[] { "Old1", "new one", "new one", "A password may contain only the letters A to Z and a to z and the digits 0 to 9." },
                    new[] { "Old1", "Newer1", "Newer2", "The password and its confirmation do not match." },
                };
                foreach (string[] c in cases)
                {
                    Type(dialog, "oriPasswordTextBox", c[0], "newPasswordTextBox", c[1], "confirmPasswordTextBox", c[2]);
                    Assert.Equal(c[3], StatusOf(dialog, d => Click(d, "btn_OK")));
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                }
                Type(dialog, "oriPasswordTextBox", "Old1", "newPasswordTextBox", "Newer1", "confirmPasswordTextBox", "Newer1", "hintPasswordTextBox", "new hint");
                // Enter in the confirm box, raised through its KeyDown handler, must confirm as
                // btn_OK does.
                Assert.Equal("The password has been changed.", StatusOf(dialog, d => Call(d, "confirmPasswordTextBox_KeyDown", null, new KeyEventArgs(Keys.Enter))));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.True(new PasswordManager().CheckPassword("Newer1"));
                Assert.False(new PasswordManager().CheckPassword("Old1"));
                Assert.Equal("new hint", new PasswordManager().GetHint());
            }
        }

        [Fact]
        public void ChangePasswordWithoutAPasswordReportsTheModuleCrashed()
        {
            using (var machine = new MachineState())
            {
                string folder = Path.Combine(machine.Dir, "Alririo", "Empowering Technology", "eRecovery");
                Directory.CreateDirectory(folder);
                Environment.SetEnvironmentVariable("WIN32_DRIVE_C", machine.Dir);
                try
                {
                    var dialog = new PopUp_ChangePassword();
                    dialog.Show();
                    Click(dialog, "btn_OK");
                    // No password exists in this scope, so clicking btn_OK must write the crash
                    // line with value 1 to UIError.txt, in the folder built under machine.Dir that
                    // WIN32_DRIVE_C points to.
                    Assert.Contains("Password module is crashed=1", File.ReadAllText(Path.Combine(folder, "UIError.txt")));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WIN32_DRIVE_C", null);
                }
            }
        }

        [Fact]
        public void EnterPasswordRetriesShowsTheHintAndBanksTheRightPassword()
        {
            using (new MachineState())
            {
                new PasswordManager().CreateNewPassword("Secret1", "Secret1", "the usual");
                var dialog = new frm_EnterPWD_WithFP();
                dialog.Show();
                Assert.True(PumpUntil(() => Text(dialog, "label_FPDesp") == "No fingerprint is enrolled. Type the password."));

                // Retry in PopUp_WrongPassword must clear the typed password and leave the dialog
                // open.
                using (new Answer<PopUp_WrongPassword>(d => Click(d, "btn_Retry")))
                {
                    Field<TextBox>(dialog, "txtBox_PWD").Text = "wrong";
                    Click(dialog, "btn_OK");
                }
                Assert.Equal("", Text(dialog, "txtBox_PWD"));

                string hint = null;
                // The two handlers are nested because one action leads to both popups. Hint in
                // PopUp_WrongPassword gives Yes, and the dialog is then expected to open
                // PopUp_HintPassword, which shows the stored hint in label_Hint.
                using (new Answer<PopUp_WrongPassword>(d => Click(d, "btn_Hint")))
                using (new Answer<PopUp_HintPassword>(d => { hint = Text(d, "label_Hint"); Click(d, "btn_OK"); }))
                {
                    Field<TextBox>(dialog, "txtBox_PWD").Text = "wrong";
                    Call(dialog, "txtBox_PWD_KeyDown", null, new KeyEventArgs(Keys.Enter));
                }
                Assert.Equal("the usual", hint);
                Assert.Equal(DialogResult.None, dialog.DialogResult);

                // The bank gives the password back only within the second it was stored in (its
                // time stamp), so it is stored early in a second and read back at once.
                PumpUntil(() => DateTime.Now.Millisecond < 300);
                Field<TextBox>(dialog, "txtBox_PWD").Text = "Secret1";
                Click(dialog, "btn_OK");
                // The right password ends the dialog with Yes, not OK, and must be left in the
                // password bank in a form that Decrypto turns back into it.
                Assert.Equal(DialogResult.Yes, dialog.DialogResult);
                Assert.Equal("Secret1", new PasswordManager().Decrypto(new FPFunction().GetPWDFromPWDBank()));

                // A second dialog checks the other way out: Cancel in PopUp_WrongPassword must end
                // the whole dialog with Cancel.
                var cancelled = new frm_EnterPWD_WithFP();
                cancelled.Show();
                using (new Answer<PopUp_WrongPassword>(d => Click(d, "btn_Cancel")))
                {
                    Field<TextBox>(cancelled, "txtBox_PWD").Text = "wrong";
                    Click(cancelled, "btn_OK");
                }
                Assert.Equal(DialogResult.Cancel, cancelled.DialogResult);
            }
        }

        [Fact]
        public void PasswordPanelShowsTheVersionAndLogsItsClicksWhenAsked()
        {
            using (var machine = new MachineState())
            {
                // InstallPath and the UI log switch are set before the panel is built; the test
                // then expects the log file in machine.Dir/Logs.
                machine.Set(Registry.LocalMachine, MachineState.ERecovery, "InstallPath", Path.Combine(machine.Dir, "eRecovery"));
                machine.Set(Registry.LocalMachine, @"Software\Alririo\Empowering Technology 2.5\Log\eRecovery", "UI", 1);
                using (var window = new Form())
                {
                    var panel = new eRecovery_UserCtl_Password();
                    window.Controls.Add(panel);
                    window.Show();
                    Assert.EndsWith(typeof(eRecovery_UserCtl_Password).Assembly.GetName().Version.ToString(3), Text(panel, "lbl_version"));
                    using (var opened = new Answer<PopUp_ChangePassword>(d => Click(d, "btn_Cancel")))
                    {
                        // Both the label and the image button must open PopUp_ChangePassword. The
                        // handler cancels each one, so Dialogs counts two.
                        Click(panel, "label_ChangePassword");
                        Click(panel, "imageButton_Password");
                        Assert.Equal(2, opened.Dialogs.Count);
                    }
                }
                string log = File.ReadAllText(Path.Combine(machine.Dir, "Logs", "eRecovery_UI.Log"));
                Assert.Contains("[eRecovery_UserCtl_Password]", log);
                // Each click must log one line ending with Change Password click=1, after the
                // panel's section header, so two such lines in all.
                Assert.Equal(2, log.Split('\n').Count(l => l.EndsWith("Change Password click=1")));
            }
        }
    }

    /// <summary>
    /// Tests in one xUnit collection do not run in parallel with each other, and the ServiceFixture
    /// arrives through the constructor.
    /// </summary>
    [Collection("service")]
    public class ERecoveryMessageTests
    {
        private readonly ServiceFixture service;
        public ERecoveryMessageTests(ServiceFixture service) { this.service = service; }

        /// <summary>
        /// Message numbers that screens are expected to send to MainWindow and that the tests post
        /// back. The disc reminder and the burn wizard use Notify; the check and burn-error popups
        /// use FromERecovery.
        /// </summary>
        const int Notify = 0x2B0F, FromERecovery = 11123;

        [Fact]
        public void CheckChangeAsksTheMainWindowAndWaitsForItsAnswer()
        {
            using (var window = new MainWindow())
            {
                service.Clear();
                // With TYPE_CHECK_CHANGE, the dialog must, before it is shown, call
                // GetSystemVolumnInfo and send both 60028 and 60033 to the main window with its
                // own handle.
                var dialog = new PopUp_CheckChange(PopUp_CheckChange.TYPE_CHECK_CHANGE, Service.Proxy);
                Assert.True(service.WaitFor("GetSystemVolumnInfo"));
                Assert.True(window.Got(FromERecovery, 60028, dialog.Handle.ToInt32()));
                Assert.True(window.Got(FromERecovery, 60033, dialog.Handle.ToInt32()));
                // Posting 60033 back while the dialog is modal must close it with OK.
                Assert.Equal(DialogResult.OK, ShowDialog(dialog, d => WIN32.PostMessage(d.Handle.ToInt32(), FromERecovery, 60033, 0)));

                window.Received.Clear();
                dialog = new PopUp_CheckChange(1, Service.Proxy);
                Assert.True(window.Got(FromERecovery, 60028, dialog.Handle.ToInt32()));
                Assert.DoesNotContain(window.Received, m => m.WParam.ToInt32() == 60033);
                // For type 1, which sends 60028 but not 60033, the answer 60011 closes the dialog
                // with OK, and button_Cancel gives Cancel.
                Assert.Equal(DialogResult.OK, ShowDialog(dialog, d => WIN32.PostMessage(d.Handle.ToInt32(), FromERecovery, 60011, 0)));
                Assert.Equal(DialogResult.Cancel, ShowDialog(new PopUp_CheckChange(1, Service.Proxy), d => Click(d, "button_Cancel")));
            }
        }

        [Fact]
        public void DiscReminderAsksForADiscAndTakesOnlyASuitableOne()
        {
            using (var window = new MainWindow())
            using (var unsuitable = new Answer<PopUp_NoSuitableBkDisc>(d => Click(d, "btn_OK")))
            {
                var dialog = new PopUp_DiscReminder();
                dialog.Show();
                var next = Field<Button>(dialog, "btn_Next");
                // Clicking Next must disable it and send 0xEA7C with the dialog's handle and
                // 0xEA68 with 0.
                Click(dialog, "btn_Next");
                Assert.False(next.Enabled);
                Assert.True(window.Got(Notify, 0xEA7C, dialog.Handle.ToInt32()));
                Assert.True(window.Got(Notify, 0xEA68, 0));

                // An answer with lParam 0 must show PopUp_NoSuitableBkDisc once and enable Next
                // again while the dialog stays open. lParam 1 then closes it with OK.
                WIN32.PostMessage(dialog.Handle.ToInt32(), Notify, 0xEA68, 0);
                Assert.True(PumpUntil(() => unsuitable.Dialogs.Count == 1 && next.Enabled));
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                WIN32.PostMessage(dialog.Handle.ToInt32(), Notify, 0xEA68, 1);
                Assert.True(PumpUntil(() => dialog.DialogResult == DialogResult.OK));
            }
        }

        [Fact]
        public void BurningChangeDiscShowsTheBurnErrorAndAnswersTheMainWindow()
        {
            using (var machine = new MachineState())
            using (var window = new MainWindow())
            {
                // ErrCode 1001 in HKCU produces the error lines, and drive E in HKLM is where the
                // popup is expected to find erData\bm_burnlog.txt.
                machine.Set(Registry.CurrentUser, MachineState.Main, "ErrCode", 1001);
                machine.Set(Registry.LocalMachine, MachineState.Main, "3rdDisk_Drive", "E");
                // Mono finds E:\erData\bm_burnlog.txt as that file name in the working folder and
                // reads it from the folder E:/erData there.
                string log = "E:\\erData\\bm_burnlog.txt";
                Directory.CreateDirectory("E:/erData");
                File.WriteAllText("E:/erData/bm_burnlog.txt", "line one\nline two\n");
                // cp copies the file to a name containing backslashes in the working folder. The
                // backslashes are doubled so that cp receives them single once the argument string
                // is split.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("cp", "E:/erData/bm_burnlog.txt " + log.Replace("\\", "\\\\")) { UseShellExecute = false }).WaitForExit();
                try
                {
                    var dialog = new Popup_BurningChangeDisc("Insert disc 2.", 2, true);
                    Assert.Equal("Insert disc 2.", Text(dialog, "label_Desp"));
                    // The text box must hold the error code, its description and then each line of
                    // the burn log.
                    Assert.Equal(new[] { "Error Code: 1001", "Description: Recovered error", "line one", "line two" }, Field<TextBox>(dialog, "textBox_ErrDesp").Lines);
                    Assert.Equal(DialogResult.OK, ShowDialog(dialog, d =>
                    {
                        // The detail link must grow the popup from 218 to 401 pixels high and
                        // enable the text box.
                        Assert.Equal(218, d.Height);
                        Call(d, "linkLabel_detail_LinkClicked", null, null);
                        Assert.Equal(401, d.Height);
                        Assert.True(Field<TextBox>(d, "textBox_ErrDesp").Enabled);
                        Click(d, "btn_OK");
                    }));
                    // Closing with OK must send 60022 with lParam 2, which is the constructor's
                    // second argument.
                    Assert.True(window.Got(FromERecovery, 60022, 2));

                    // Cancel opens PopUp_Abort_MakeDisc, and its OK aborts: the popup then gives
                    // Cancel and sends 60023 with 0.
                    using (new Answer<PopUp_Abort_MakeDisc>(d => Click(d, "btn_OK")))
                        Assert.Equal(DialogResult.Cancel, ShowDialog(new Popup_BurningChangeDisc("", 3, false), d => Click(d, "btn_Cancel")));
                    Assert.True(window.Got(FromERecovery, 60023, 0));
                }
                finally
                {
                    // Removes the E: folder and the backslash-named copy, whether or not the test
                    // passed.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("rm", "-r E: " + log.Replace("\\", "\\\\")) { UseShellExecute = false }).WaitForExit();
                }
            }
        }

        /// <summary>
        /// Builds a machine whose backup is estimated at 5120 MB, with freeMB free. The tests
        /// expect 5120 to show as 5.00 GB and 12544 as 12.2 GB (12544 / 1024 = 12.25). They expect
        /// 1024, which is less than the estimate, to block the backup.
        /// </summary>
        static MachineState BackupMachine(int freeMB)
        {
            var machine = new MachineState();
            machine.Set(Registry.CurrentUser, @"Software\alririo\eRecovery\BkMachine\UBK_Info", "Incremental_Count", 1);
            machine.Set(Registry.CurrentUser, MachineState.Main, "Backup_Estimated_ImageSize", 5120);
            machine.Set(Registry.CurrentUser, MachineState.Main, "3rdDisk_FreeMB", freeMB);
            return machine;
        }

        [Fact]
        public void NewSnapshotOffersANameWhenThereIsSpace()
        {
            using (BackupMachine(12544))
            {
                var wizard = new Wizard_MakeANewSnapshot(Service.Proxy);
                Assert.Equal("5.00 GB", Text(wizard, "lbl_EstImgSize"));
                Assert.Equal("12.2 GB", Text(wizard, "lbl_HdSpace"));
                DateTime now = DateTime.Now;
                // The default name joins year, month and day as plain numbers, so month and day
                // have no leading zero.
                Assert.Equal("User Backup(" + now.Year + "/" + now.Month + "/" + now.Day + ")", Text(wizard, "txtBox_Name"));
                var next = Field<Button>(wizard, "btn_Next");
                Assert.True(next.Enabled);
                Field<TextBox>(wizard, "txtBox_Name").Text = "";
                Assert.False(next.Enabled);
            }
            using (BackupMachine(1024))
            {
                var wizard = new Wizard_MakeANewSnapshot(Service.Proxy);
                // Too little space must disable Next and color the free space red, and typing a
                // name must not enable it.
                Assert.False(Field<Button>(wizard, "btn_Next").Enabled);
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), Field<Label>(wizard, "lbl_HdSpace").ForeColor.ToArgb());
                Field<TextBox>(wizard, "txtBox_Name").Text = "Another name";
                Assert.False(Field<Button>(wizard, "btn_Next").Enabled);
            }
        }

        [Fact]
        public void NewSnapshotStoresTheNameAndCancelsThroughTheReminderOrTheAbortQuestion()
        {
            using (BackupMachine(12544))
            {
                // A first backup: the UBK_Info key does not exist yet.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\alririo\eRecovery\BkMachine");
                var wizard = new Wizard_MakeANewSnapshot(Service.Proxy);
                wizard.Show();
                Field<TextBox>(wizard, "txtBox_Name").Text = "Before update";
                using (var reminder = new Answer<Wizard_BackupReminder>(d => Click(d, "btn_Cancel")))
                {
                    // Next must open Wizard_BackupReminder once. Even its Cancel leaves the
                    // snapshot wizard closed and disposed, with the name already stored.
                    Click(wizard, "btn_Next");
                    Assert.Single(reminder.Dialogs);
                }
                Assert.True(wizard.IsDisposed);
                // Disc_Title must be written even though its key was deleted above.
                Assert.Equal("Before update", Value(Registry.CurrentUser, @"Software\alririo\eRecovery\BkMachine\UBK_Info", "Disc_Title"));
                // The HKLM Remark is checked with Settles because it is expected to arrive some
                // time after the wizard closes, not at once.
                Assert.True(Settles(Registry.LocalMachine, @"Software\alririo\eRecovery\BkMachine", "Remark", "Before update"));

                // Cancel on a new wizard opens PopUp_Abort_Backup, and its OK must end the wizard
                // with Cancel.
                using (new Answer<PopUp_Abort_Backup>(d => Click(d, "btn_OK")))
                    Assert.Equal(DialogResult.Cancel, ShowDialog(new Wizard_MakeANewSnapshot(Service.Proxy), d => Click(d, "btn_Cancel")));
            }
        }

        /// <summary>
        /// Burned_Disc_Name starts empty so the test can see the wizard write it; burners is the
        /// count the drive box is expected to list.
        /// </summary>
        static MachineState BurnMachine(int burners)
        {
            var machine = new MachineState();
            machine.Set(Registry.CurrentUser, @"Software\alririo\eRecovery\BurnMachine", "Burned_Disc_Name", "");
            return machine.Burners(burners);
        }

        [Fact]
        public void MakeBackupToCDDescribesTheDiscsAndTheBurners()
        {
            using (BurnMachine(2))
            {
                // The asserts trace these arguments: 3600 shows as 3.5 GB (3600 / 1024 = 3.52), 2
                // CDs and 1 DVD go into Desp3, the text goes into Desp1, and type 1 names the
                // volume MyBackup.
                var wizard = new Wizard_MakeBackupToCD(3600, 2, 1, "Make the user backup discs.", 1, Service.Proxy);
                Assert.Equal("MyBackup", Text(wizard, "lbl_volumeName"));
                Assert.Equal("3.5 GB", Text(wizard, "lbl_EstSize"));
                Assert.Equal("Make the user backup discs.", Text(wizard, "Wizard_MakeBackupToCD_Desp1"));
                Assert.Equal("To burn the backup you need 2 blank CD(s) or 1 blank DVD(s).", Text(wizard, "Wizard_MakeAppBackupToCD_Desp3"));
                Assert.Equal(2, Field<ComboBox>(wizard, "comBox_CDRWDrive").Items.Count);
                Assert.True(Field<Button>(wizard, "btn_Next").Enabled);
                // The test reads under Software\Wow6432Node when it runs as a 64-bit process
                // (IntPtr.Size 8), and under Software otherwise.
                Assert.True(Settles(Registry.LocalMachine, (IntPtr.Size == 8 ? @"Software\Wow6432Node" : "Software") + @"\alririo\eRecovery\Main", "VerifyDisk", 1));
                Assert.Equal("AlririoBackup", Text(new Wizard_MakeBackupToCD(0, 0, 0, "", 0, Service.Proxy), "lbl_volumeName"));
            }
            using (BurnMachine(0))
                Assert.False(Field<Button>(new Wizard_MakeBackupToCD(3600, 2, 1, "", 1, Service.Proxy), "btn_Next").Enabled);
        }

        [Fact]
        public void MakeBackupToCDStartsBurningAndFollowsTheAnswer()
        {
            using (BurnMachine(2))
            using (var window = new MainWindow())
            {
                var wizard = new Wizard_MakeBackupToCD(3600, 2, 1, "", 3, Service.Proxy);
                wizard.Show();
                Field<ComboBox>(wizard, "comBox_CDRWDrive").SelectedIndex = 1;
                Click(wizard, "btn_Next");
                // Type 3 must store ApBackup as the disc name, then send 0xEA7C, then 0xEA7D with
                // the chosen drive index 1, then 0xEA76.
                Assert.Equal("ApBackup", Value(Registry.CurrentUser, @"Software\alririo\eRecovery\BurnMachine", "Burned_Disc_Name"));
                Assert.True(window.Got(Notify, 0xEA7C, wizard.Handle.ToInt32()));
                Assert.True(window.Got(Notify, 0xEA7D, 1));
                Assert.True(window.Got(Notify, 0xEA76, 0));

                string message = null;
                using (new Answer<PopUp_InsertDisc>(d => { message = Text(d, "label_Content"); Click(d, "btn_OK"); }))
                {
                    // Code 50002 must show PopUp_InsertDisc with the wrong-type message, and its
                    // OK keeps the wizard waiting with DialogResult None.
                    WIN32.PostMessage(wizard.Handle.ToInt32(), Notify, 0xEA71, 50002);
                    Assert.True(PumpUntil(() => message != null));
                }
                Assert.Equal("The disc in the drive is of the wrong type. Insert a blank CD or DVD.", message);
                Assert.Equal(DialogResult.None, wizard.DialogResult);
                using (new Answer<PopUp_InsertDisc>(d => Click(d, "btn_Cancel")))
                {
                    // Cancel in that popup, here for code 50001, must end the wizard with Cancel.
                    WIN32.PostMessage(wizard.Handle.ToInt32(), Notify, 0xEA71, 50001);
                    Assert.True(PumpUntil(() => wizard.DialogResult == DialogResult.Cancel));
                }

                // Code 50008 must show PopUp_NotEnoughHDSpace and end the wizard with Cancel once
                // that popup is closed, while 50005 ends it with OK and no popup.
                using (var full = new Answer<PopUp_NotEnoughHDSpace>(d => Click(d, "btn_OK")))
                    Assert.Equal(DialogResult.Cancel, ShowDialog(new Wizard_MakeBackupToCD(3600, 2, 1, "", 3, Service.Proxy),
                        d => WIN32.PostMessage(d.Handle.ToInt32(), Notify, 0xEA71, 50008)));
                Assert.Equal(DialogResult.OK, ShowDialog(new Wizard_MakeBackupToCD(3600, 2, 1, "", 3, Service.Proxy),
                    d => WIN32.PostMessage(d.Handle.ToInt32(), Notify, 0xEA71, 50005)));
                using (new Answer<PopUp_Abort_MakeDisc>(d => Click(d, "btn_OK")))
                    Assert.Equal(DialogResult.Cancel, ShowDialog(new Wizard_MakeBackupToCD(3600, 2, 1, "", 3, Service.Proxy), d => Click(d, "btn_Cancel")));
            }
        }

        [Fact]
        public void ReinstallExtractExtractsStartsAutorunAndTellsThePanelItQuit()
        {
            using (var machine = new MachineState())
            using (var window = new MainWindow())
            {
                // With InstallPath at machine.Dir, the autorun target is machine.Dir/autorun, the
                // folder ServerObj copies into (InstallPath\autorun).
                machine.Set(Registry.LocalMachine, MachineState.ERecovery, "InstallPath", machine.Dir);
                SlowDisk(Path.Combine(machine.Dir, "autorun"));
                var panel = new eRecovery_ReinstallExtract(Service.Proxy);
                var bar = Field<Alririo.Empowering.Windows.Forms.ProgressBar>(panel, "progressBar1");
                var shown = new System.Collections.Generic.List<int>();
                window.Controls.Add(panel);
                // Posting 60051 with the main window's handle starts the extraction. When it is
                // done, the panel must send 60052 with 0 and dispose itself.
                WIN32.PostMessage(panel.Handle.ToInt32(), 11023, 60051, window.Handle.ToInt32());
                // Each check records the bar's percentage, so the progress shown during the copy
                // is sampled; 60000 is passed to PumpUntil as its limit.
                Assert.True(PumpUntil(() => { shown.Add(bar.Percentage); return panel.IsDisposed; }, 60000));
                // At least one sample must lie strictly between 0 and 100. ServerObj reports
                // copied * 99 / total, for example 49 when half the bytes are copied, before its
                // final 100.
                Assert.Contains(shown, percent => percent > 0 && percent < 100);
                Assert.True(window.Got(11023, 60052, 0));
                Assert.Equal(100, bar.Percentage);
                string output = Path.Combine(machine.Dir, "autorun", "autorun.out");
                // autorun.exe must have been started with /menu; the test expects it to write its
                // command line to autorun.out in the same folder.
                Assert.True(PumpUntil(() => File.Exists(output) && File.ReadAllText(output).Trim() == "autorun.exe /menu"));
                Directory.Delete(Path.Combine(machine.Dir, "autorun"), true);
            }
        }
    }
}
