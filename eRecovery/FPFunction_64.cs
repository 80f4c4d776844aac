using System;
using System.Runtime.InteropServices;
using System.Text;

namespace eRecovery
{
    /// <summary>
    /// The 64-bit twin of FPFunction: the same password-bank calls against VMC3KAPI_64.dll and
    /// VCryptAPI_64.dll.
    /// </summary>
    public class FPFunction_64
    {
        // About PWDINFO_TIME_STAMP size
        private const int TIME_STAMP_SIZE = 14;

        // About PWD type
        private const int PWD_TYPE = 0;

        // About initialization Key
        private const string KEY_INIT = "YOUR_ENCRYPTION_KEY";

        // Return current time
        public string GetCurrentTimeStamp()
        {
            // The builder capacity and the by-ref length both start at TIME_STAMP_SIZE; the stamp
            // must be that long for the split at index 14 in GetPWDFromPWDBank to line up.
            int TimeStampLength = TIME_STAMP_SIZE;
            StringBuilder oCTimeStamp = new StringBuilder(TimeStampLength);

            GetTimeStamp(oCTimeStamp, ref TimeStampLength);

            return oCTimeStamp.ToString();
        }

        [DllImport("VMC3KAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTimeStamp(StringBuilder aTimeStamp, ref int aTimeStampLen);

        [DllImport("VMC3KAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPassword(int aPwdType, string aEncryptPwd, int aEncryptPwdLen);

        [DllImport("VMC3KAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPassword(int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength, StringBuilder aEncryptPwd, ref int aEncryptPwdLen);

        [DllImport("VMC3KAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FPVerifyAbort(int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength);

        [DllImport("VMC3KAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsUserProfileExist();

        [DllImport("VCryptAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnCryptData(string aKEY, string adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        [DllImport("VCryptAPI_64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DeCryptData(string aKEY, string adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        // Get PWD from PWDBank
        public string GetPWDFromPWDBank()
        {
            int EncryptTimeStampSize = 1024;
            int EncryptPWDSize       = 1024;
            int DecryptPWDSize       = 1024;

            StringBuilder OutEncryptTimeStamp = new StringBuilder(EncryptTimeStampSize);
            StringBuilder OutEncryptPWD       = new StringBuilder(EncryptPWDSize);
            StringBuilder OutDecryptPWD       = new StringBuilder(DecryptPWDSize);

            string stTimeStamp = GetCurrentTimeStamp();

            // The bank entry is looked up by the current stamp encrypted with KEY_INIT;
            // EnCryptData updates EncryptTimeStampSize, which is then passed on as the length.
            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutEncryptTimeStamp, ref EncryptTimeStampSize);

            int iReturnCode = GetPassword(PWD_TYPE, OutEncryptTimeStamp.ToString(), EncryptTimeStampSize, OutEncryptPWD, ref EncryptPWDSize);

            // Any non-zero code from GetPassword yields null.
            if (iReturnCode == 0)
            {
                DeCryptData(KEY_INIT, OutEncryptPWD.ToString(), OutEncryptPWD.ToString().Length, OutDecryptPWD, ref DecryptPWDSize);

                // The plaintext is "<stamp>;<password>" as built by eRySetPassword; more than
                // TIME_STAMP_SIZE + 1 characters means at least one password character follows the
                // separator.
                if (OutDecryptPWD.ToString().Length > TIME_STAMP_SIZE + 1)
                {
                    // A stored stamp that differs from the current one yields null. The password
                    // starts after the separator at index 14, and its length comes from the size
                    // DeCryptData reported: if that is 18 for a 14-character stamp, ";" and "abc",
                    // the result is Substring(15, 3) = "abc".
                    if (String.Equals(OutDecryptPWD.ToString().Substring(0, TIME_STAMP_SIZE), stTimeStamp))
                        return OutDecryptPWD.ToString().Substring(TIME_STAMP_SIZE + 1, DecryptPWDSize - (TIME_STAMP_SIZE + 1));
                    else
                        return null;
                }
                else
                {
                    return null;
                }
            }
            else
                return null;
        }

        // Set PWD to PWDBank
        public int eRySetPassword(string strNewPWD)
        {
            int iReturnCode = 0;

            int EncryptPWDSize    = 1024;
            StringBuilder OutPWD  = new StringBuilder(EncryptPWDSize);

            // The stamp goes in front so GetPWDFromPWDBank can check it and cut the password off
            // at index TIME_STAMP_SIZE + 1.
            string stTimeStamp    = GetCurrentTimeStamp() + ";" + strNewPWD;

            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutPWD, ref EncryptPWDSize);

            // EncryptPWDSize now holds the size EnCryptData reported, not the 1024 capacity.
            iReturnCode = SetPassword(PWD_TYPE, OutPWD.ToString(), EncryptPWDSize);

            return iReturnCode;
        }

        public int AbortFPVerify()
        {
            int iResult     = 1;

            int EncryptTimeStampSize = 1024;
            StringBuilder OutEncryptTimeStamp = new StringBuilder(EncryptTimeStampSize);
            string stTimeStamp = GetCurrentTimeStamp();

            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutEncryptTimeStamp, ref EncryptTimeStampSize);

            iResult = FPVerifyAbort(PWD_TYPE, OutEncryptTimeStamp.ToString(), EncryptTimeStampSize);

            return iResult;
        }

        /// <summary>
        /// A native result of 0 means a user profile exists; any other value gives false.
        /// </summary>
        public bool bProfileExist()
        {
            bool bReturnStatus = false;

            if (IsUserProfileExist()==0)
            {
                bReturnStatus = true;
            }

            return bReturnStatus;
        }

        public void instEncryptData(string aKEY, string adat, int aDataLen, StringBuilder aCryptData, ref int aSize)
        {
            EnCryptData(aKEY, adat, aDataLen, aCryptData, ref aSize);
        }
    }
}
