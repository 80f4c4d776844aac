/*
 * Drives the app's dialogs headlessly and checks what each one shows or returns. Dialogs are built
 * directly or by name, shown modally or not, and clicked or triggered through reflection. Registry
 * values and files in a temp folder set up each case, and MachineState clears the registry keys
 * before and after. One test runs the built executable under mono and reads what it prints.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Alririo.Empowering;
using Microsoft.Win32;
using Xunit;
using static eRecovery.Tests.Helpers;

namespace eRecovery.Tests
{
    public class ERecoveryScreenTests
    {
        [Theory]
        [InlineData("PopUp_ACNotice", "btn_OK", DialogResult.OK)]
        [InlineData("PopUp_AccountError", "btn_OK", DialogResult.Cancel)]
        [InlineData("MSGLANScope", "btn_Yes", DialogResult.Cancel)]
        [InlineData("PopUp_CloseProcessWarning", "btn_OK", DialogResult.Yes)]
        [InlineData("PopUp_CloseProcessWarning", "btn_Cancel", DialogResult.No)]
        [InlineData("PopUp_DeleteBk", "btnOK", DialogResult.OK)]
        [InlineData("PopUp_DeleteBk", "btnCancel", DialogResult.Cancel)]
        [InlineData("PopUp_NoChangeBitlockerSetting", "button_Next", DialogResult.OK)]
        [InlineData("PopUp_NoChangeBitlockerSetting", "button_Cancel", DialogResult.Cancel)]
        [InlineData("PopUp_Abort_Backup", "btn_OK", DialogResult.OK)]
        public void PopupButtonsCloseWithTheirResult(string screen, string button, DialogResult expected)
        {
            // The screen type is looked up by name in the assembly that holds PopUp_ACNotice, so
            // it needs a parameterless constructor.
            var dialog = (Form)Activator.CreateInstance(typeof(PopUp_ACNotice).Assembly.GetType("eRecovery." + screen));
            // The helper shows the dialog modally and clicks the button about 50 ms later. The
            // expected results come from the screens themselves, not the button names:
            // MSGLANScope's btn_Yes gives Cancel, and CloseProcessWarning's btn_OK gives Yes.
            Assert.Equal(expected, ShowDialog(dialog, d => Click(d, button)));
        }

        [Fact]
        public void AppearanceChangeOneGivesTheGreyTheme()
        {
            // MachineState deletes the key trees both before and after, so the first form sees no
            // AppearanceChange value.
            using (var machine = new MachineState())
            {
                // Colours are compared by ToArgb because Color equality also compares whether a
                // colour is named.
                using (var blue = new PopUp_ACNotice())
                    Assert.Equal(Color.FromArgb(194, 207, 218).ToArgb(), blue.BackColor.ToArgb());
                // The value only shows on a new instance, because the second form is built after
                // it is written.
                machine.Set(Registry.LocalMachine, MachineState.Framework, "AppearanceChange", 1);
                using (var grey = new PopUp_ACNotice())
                    Assert.Equal(Color.FromArgb(242, 242, 242).ToArgb(), grey.BackColor.ToArgb());
            }
        }

        [Fact]
        public void ShowErrorCodeGivesTheCodeAndItsDescription()
        {
            // The unchecked cast makes 0xA0000001 the negative int -1610612735, which is still
            // printed as unsigned hex. The int overload puts the bare description on the second
            // line.
            using (var dialog = new PopUp_ShowErrorCode(0, unchecked((int)0xA0000001), true))
                Assert.Equal("Error code: 0xA0000001\r\nWsi file does not exist.", Text(dialog, "textBox_ErrDesp"));
            // The long overload gives a second line prefixed with "Description: ", unlike the int
            // overload.
            using (var dialog = new PopUp_ShowErrorCode(0, 0xA0000001L, true))
                Assert.Equal(new[] { "Error code: 0xA0000001", "Description: Wsi file does not exist." }, Field<TextBox>(dialog, "textBox_ErrDesp").Lines);
            // A code with no known description ends in the fallback text.
            using (var dialog = new PopUp_ShowErrorCode(0, 12345, true))
                Assert.EndsWith("Unknown error", Text(dialog, "textBox_ErrDesp"));
        }

        [Fact]
        public void ShowErrorCodeDetailsToggleTheDescription()
        {
            using (var dialog = new PopUp_ShowErrorCode(0, 5, false))
            {
                // The dialog is shown non-modally so that its Size reflects the collapsed layout.
                dialog.Show();
                var box = Field<TextBox>(dialog, "textBox_ErrDesp");
                // Collapsed, the dialog is 448×218 and the box is disabled. Expanding adds 183
                // pixels of height.
                Assert.Equal(new Size(448, 218), dialog.Size);
                Assert.False(box.Enabled);
                // The handler is called with a null sender and args, so it must not use them.
                Call(dialog, "linkLabel_Detail_LinkClicked", null, null);
                Assert.Equal(new Size(448, 401), dialog.Size);
                Assert.True(box.Enabled);
                Call(dialog, "linkLabel_Detail_LinkClicked", null, null);
                Assert.Equal(new Size(448, 218), dialog.Size);
                Assert.False(box.Enabled);
                // A new instance is needed because the first one is already visible, and
                // ShowDialog on a visible form throws.
                Assert.Equal(DialogResult.OK, ShowDialog(new PopUp_ShowErrorCode(0, 5, false), d => Click(d, "btn_OK")));
            }
        }

        [Fact]
        public void NotAvailableTellsAKernelCheckFromOtherStates()
        {
            using (var machine = new MachineState())
            {
                Assert.Equal("eRecovery Management is not available on this computer.", Text(new eRecovery_NotAvailable(), "lbl_Desp"));
                // Each new form reads the status when it is built. Only the kernel-check-failed
                // value picks the "being set up" text.
                machine.Set(Registry.CurrentUser, MachineState.Main, "eR_Status_For_UI", (int)eRecoveryStatus.eR_KernelCheckFailed);
                Assert.Equal("eRecovery Management is being set up. Please try again in a few minutes.", Text(new eRecovery_NotAvailable(), "lbl_Desp"));
                // Any other status, such as 7, falls back to the default text.
                machine.Set(Registry.CurrentUser, MachineState.Main, "eR_Status_For_UI", 7);
                Assert.Equal("eRecovery Management is not available on this computer.", Text(new eRecovery_NotAvailable(), "lbl_Desp"));
            }
        }

        [Fact]
        public void DelBKWaitClosesWhenTheDeletionIsDoneOrTheFileGone()
        {
            using (var machine = new MachineState())
            {
                string backup = Path.Combine(machine.Dir, "Backup.dat");
                // Backup.dat holds a DELETE_POINT section whose "Delete Done" flag the dialog
                // polls.
                File.WriteAllText(backup, "[DELETE_POINT]\nDelete Done=false\n");
                var dialog = new PopUp_DelBKWait(machine.Dir);
                dialog.Show();
                // Pumping for 1.5 s lets several polls see the flag still false.
                Pump(1500);
                dialog.Close();
                // While the deletion is pending, the user's Close is expected to leave the form
                // alive and without a result.
                Assert.False(dialog.IsDisposed);
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                File.WriteAllText(backup, "[DELETE_POINT]\nDelete Done=true\n");
                Assert.True(PumpUntil(() => dialog.DialogResult == DialogResult.OK));

                // A folder without Backup.dat ends the wait with Cancel.
                dialog = new PopUp_DelBKWait(Path.Combine(machine.Dir, "gone"));
                dialog.Show();
                Assert.True(PumpUntil(() => dialog.DialogResult == DialogResult.Cancel));

                // A deletion that never finishes ends the wait after 300 polls.
                File.WriteAllText(backup, "[DELETE_POINT]\nDelete Done=false\n");
                dialog = new PopUp_DelBKWait(machine.Dir);
                // The private counter starts at 299, so a single poll reaches the limit instead of
                // waiting through the whole run.
                typeof(PopUp_DelBKWait).GetField("PollingCount", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dialog, 299);
                dialog.Show();
                Assert.True(PumpUntil(() => dialog.DialogResult == DialogResult.Cancel));
            }
        }

        [Fact]
        public void TheStartOpensTheNamedScreenAndPrintsItsResult()
        {
            using (var machine = new MachineState())
            {
                File.WriteAllText(Path.Combine(machine.Dir, "Backup.dat"), "[DELETE_POINT]\nDelete Done=true\n");
                // The program takes a screen name and its argument on the command line. Because
                // the flag is already true, the dialog closes with OK.
                var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDir, "eRecovery.exe") + "\" PopUp_DelBKWait \"" + machine.Dir + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true };
                using (Process process = Process.Start(psi))
                {
                    Assert.True(process.WaitForExit(30000));
                    // The process is expected to print the dialog's result name as its only
                    // output.
                    Assert.Equal("OK", process.StandardOutput.ReadToEnd().Trim());
                }
            }
        }

        [Fact]
        public void QueryCancelAutoPlayAnswersByCancelAutoPlay()
        {
            var wrapper = new QueryCancelAutoPlayWrapper();
            // CancelAutoPlay is false by default, so autoplay is allowed. Only the flag differs
            // between the two calls.
            Assert.Equal(HRESULTS.S_OK, wrapper.AllowAutoPlay("D:\\", CONTENT_TYPE.ARCONTENT_BLANKCD, "disc", 1));
            wrapper.CancelAutoPlay = true;
            Assert.Equal(HRESULTS.S_FALSE, wrapper.AllowAutoPlay("D:\\", CONTENT_TYPE.ARCONTENT_BLANKCD, "disc", 1));
        }
    }
}
