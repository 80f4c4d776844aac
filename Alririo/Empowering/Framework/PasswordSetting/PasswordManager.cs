using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Alririo.Empowering.Framework.PasswordSetting
{
    /// <summary>
    /// The Empowering Technology password: 4 to 12 letters or digits, with a hint, kept encrypted
    /// under HKLM Software\Alririo\Empowering Technology 2.5\PasswordSetting.
    /// </summary>
    public class PasswordManager
    {
        public enum PwdReturnResult
        {
            OK,
            WrongPassword,
            NewPasswordInvalidLength,
            NewPasswordUnMatchConfirmPassword,
            NewPasswordInvalidChar,
            pwdCreateOK,
            pwdErrLength,
            pwdUnMatch,
            pwdInvalidChar
        }

        public const int MinLength = 4;
        public const int MaxLength = 12;

        private const string KeyPath = @"Software\Alririo\Empowering Technology 2.5\PasswordSetting";
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("Empowering Technology 2.5");

        public bool PasswordExists()
        {
            return ReadValue("Password") != null;
        }

        /// <summary>The hint stored with the password, or null.</summary>
        public string GetHint()
        {
            return ReadValue("Hint");
        }

        public bool CheckPassword(string password)
        {
            string stored = ReadValue("Password");
            return stored != null && password == Decrypto(stored);
        }

        public PwdReturnResult CreateNewPassword(string newPwd, string confirmPwd, string hint)
        {
            if (!ValidLength(newPwd))
                return PwdReturnResult.pwdErrLength;
            if (!ValidChars(newPwd))
                return PwdReturnResult.pwdInvalidChar;
            if (newPwd != confirmPwd)
                return PwdReturnResult.pwdUnMatch;
            Store(newPwd, hint);
            return PwdReturnResult.pwdCreateOK;
        }

        public PwdReturnResult ChangePassword(string oldPwd, string newPwd, string confirmPwd, string hint)
        {
            if (!CheckPassword(oldPwd))
                return PwdReturnResult.WrongPassword;
            if (!ValidLength(newPwd))
                return PwdReturnResult.NewPasswordInvalidLength;
            if (!ValidChars(newPwd))
                return PwdReturnResult.NewPasswordInvalidChar;
            if (newPwd != confirmPwd)
                return PwdReturnResult.NewPasswordUnMatchConfirmPassword;
            Store(newPwd, hint);
            return PwdReturnResult.OK;
        }

        public string Encrypto(string plain)
        {
            if (plain == null)
                return null;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plain), Entropy, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(data);
        }

        public string Decrypto(string cipher)
        {
            if (cipher == null)
                return null;
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipher), Entropy, DataProtectionScope.LocalMachine);
            return Encoding.UTF8.GetString(data);
        }

        private static bool ValidLength(string pwd)
        {
            return pwd != null && pwd.Length >= MinLength && pwd.Length <= MaxLength;
        }

        private static bool ValidChars(string pwd)
        {
            foreach (char c in pwd)
                if (c > 127 || !char.IsLetterOrDigit(c))
                    return false;
            return true;
        }

        private void Store(string pwd, string hint)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                key.SetValue("Password", Encrypto(pwd));
                key.SetValue("Hint", hint ?? string.Empty);
            }
        }

        private static string ReadValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
                return key == null ? null : key.GetValue(name) as string;
        }
    }
}
