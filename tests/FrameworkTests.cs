/*
 * Covers two areas: the password manager's rules for storing and checking a password, and its
 * reversible encryption. It also checks how the custom button controls draw. Controls are rendered
 * off screen with DrawToBitmap and their pixels are read, so no real mouse input or visible window
 * is needed.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Alririo.Empowering.Framework.PasswordSetting;
using Xunit;
using Result = Alririo.Empowering.Framework.PasswordSetting.PasswordManager.PwdReturnResult;

namespace eRecovery.Tests
{
    public class PasswordManagerTests
    {
        [Fact]
        public void NothingIsStoredUnlessValidAndChecksMatchExactly()
        {
            // Only the key-clearing side of MachineState is used here, so no stored password is
            // left over from another test.
            using (new MachineState())
            {
                var manager = new PasswordManager();
                // A 13-character password is rejected for its length, even when both entries
                // match.
                Assert.Equal(Result.pwdErrLength, manager.CreateNewPassword("abcdefghijklm", "abcdefghijklm", ""));
                // Changing a password when none is stored fails with WrongPassword.
                Assert.Equal(Result.WrongPassword, manager.ChangePassword("none", "Newer1", "Newer1", ""));
                // Neither failed call left a password behind.
                Assert.False(manager.PasswordExists());

                manager.CreateNewPassword("Secret1", "Secret1", "");
                Assert.True(manager.CheckPassword("Secret1"));
                // Checks are case-sensitive.
                Assert.False(manager.CheckPassword("secret1"));
            }
        }

        [Fact]
        public void EncryptoIsReversibleAndHidesThePassword()
        {
            var manager = new PasswordManager();
            string cipher = manager.Encrypto("Secret1");
            // The cipher text must not contain the plain password.
            Assert.DoesNotContain("Secret1", cipher);
            Assert.Equal("Secret1", manager.Decrypto(cipher));
            // A null cipher gives null back, not an exception.
            Assert.Null(manager.Decrypto(null));
        }
    }

    public class ControlTests
    {
        /// <summary>
        /// Renders the control into a bitmap of its own size and reads one pixel.
        /// </summary>
        static Color PixelAt(Control control, Point point)
        {
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                return bitmap.GetPixel(point.X, point.Y);
            }
        }

        /// <summary>
        /// Scans every pixel column by column and stops at the first exact ARGB match. GetPixel
        /// makes this slow for large controls.
        /// </summary>
        static bool Shows(Control control, Color color)
        {
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                            return true;
            }
            return false;
        }

        /// <summary>
        /// Exposes the protected mouse handlers, so tests can drive the button's state without real
        /// input.
        /// </summary>
        class TestImageButton : Alririo.Empowering.Windows.Forms.ImageButton
        {
            public void Enter() { OnMouseEnter(System.EventArgs.Empty); }
            /// <summary>
            /// A single left click at (1,1) with no wheel delta.
            /// </summary>
            public void Down() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)); }
            public void Up() { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)); }
            public void Leave() { OnMouseLeave(System.EventArgs.Empty); }
        }

        static Bitmap Solid(Color color)
        {
            // At 40×20 it matches the button size, so the image covers the centre pixel.
            var bitmap = new Bitmap(40, 20);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        [Fact]
        public void ImageButtonShowsTheImageOfItsState()
        {
            using (var form = new Form())
            {
                // Hiding the text keeps it off the centre pixel. Strechable scales the image to
                // fill the button.
                var button = new TestImageButton
                {
                    Size = new Size(40, 20), TextVisiable = false, Strechable = true,
                    NormalImage = Solid(Color.Red), HoveredImage = Solid(Color.Green),
                    PressedImage = Solid(Color.Blue), DisabledImage = Solid(Color.Gray)
                };
                form.Controls.Add(button);
                var centre = new Point(20, 10);
                Assert.Equal(Color.Red.ToArgb(), PixelAt(button, centre).ToArgb());
                button.Enter();
                Assert.Equal(Color.Green.ToArgb(), PixelAt(button, centre).ToArgb());
                button.Down();
                Assert.Equal(Color.Blue.ToArgb(), PixelAt(button, centre).ToArgb());
                button.Up();
                // Mouse up alone would leave the button hovered. After both Up and Leave it must
                // return to the normal image.
                button.Leave();
                Assert.Equal(Color.Red.ToArgb(), PixelAt(button, centre).ToArgb());
                button.Enabled = false;
                // Disabling shows DisabledImage whatever the mouse state.
                Assert.Equal(Color.Gray.ToArgb(), PixelAt(button, centre).ToArgb());
            }
        }

        [Fact]
        public void ButtonColoursItsTextWhenDisabledAndWidensToFitIt()
        {
            using (var form = new Form())
            {
                var button = new Alririo.Empowering.Windows.Forms.Button
                {
                    Size = new Size(60, 30), Font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold),
                    TextRendering = TextRenderingHint.SingleBitPerPixelGridFit, DisableTextColor = Color.FromArgb(200, 0, 0), Text = "OK"
                };
                form.Controls.Add(button);
                // While enabled, the disabled colour appears nowhere.
                Assert.False(Shows(button, button.DisableTextColor));
                button.Enabled = false;
                Assert.True(Shows(button, button.DisableTextColor));

                button.AutoResizeWithText = true;
                button.Text = "A much longer caption";
                // With AutoResizeWithText set, the button grows from 60 to wider than the measured
                // caption.
                Assert.True(button.Width > TextRenderer.MeasureText(button.Text, button.Font).Width);
            }
        }
    }
}
