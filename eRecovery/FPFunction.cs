/*
 * Wraps two native libraries to store, read and delete a password and to run and abort fingerprint
 * verification. Each password call fetches a 14-character timestamp from the native library,
 * encrypts it with KEY_INIT and passes the encrypted text to the native function. The stored value
 * is the encrypted "timestamp;password" string, and reading it back compares the decrypted
 * timestamp prefix against a freshly fetched one. Verification results are handled by
 * CallbackFunction, which stores the code in iFPVerifyRTnCode and raises OnFPVerify. bFPDLLFile
 * checks a registry flag and the presence of the native DLLs for the process bitness.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;



namespace eRecovery
{
    public class FPFunction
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
            // The buffer capacity and the length both start at 14, and the length is passed by ref
            // so the native call can report the length it used.
            int TimeStampLength = TIME_STAMP_SIZE;
            StringBuilder oCTimeStamp = new StringBuilder(TimeStampLength);

            // The return code is not checked, so the result is whatever text the buffer holds.
            GetTimeStamp(oCTimeStamp, ref TimeStampLength);

            return oCTimeStamp.ToString();
        }

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTimeStamp(StringBuilder aTimeStamp, ref int aTimeStampLen);

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPassword(int aPwdType, string aEncryptPwd, int aEncryptPwdLen);

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPassword(int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength, StringBuilder aEncryptPwd, ref int aEncryptPwdLen);

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DelPassword(int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength);

        /// <summary>
        /// The delegate is marshalled as a function pointer, so managed code must keep it
        /// reachable, for example in a static field, for as long as native code may call it.
        /// </summary>
        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FPVerify(CallBackDelegate aDelegate, int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength);

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int FPVerifyAbort(int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength);

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsUserProfileExist();

        [DllImport("VCryptAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EnCryptData(string aKEY, string adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        [DllImport("VCryptAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DeCryptData(string aKEY, string adat, int aDataLen, StringBuilder aCryptData, ref int aSize);

        // Get PWD from PWDBank
        public string GetPWDFromPWDBank()
        {
            // Each buffer holds 1024 characters, and each size is passed by ref so that after a
            // call it holds the length the library reports.
            int EncryptTimeStampSize = 1024;
            int EncryptPWDSize       = 1024;
            int DecryptPWDSize       = 1024;

            StringBuilder OutEncryptTimeStamp = new StringBuilder(EncryptTimeStampSize);
            StringBuilder OutEncryptPWD       = new StringBuilder(EncryptPWDSize);
            StringBuilder OutDecryptPWD       = new StringBuilder(DecryptPWDSize);

            string stTimeStamp = GetCurrentTimeStamp();

            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutEncryptTimeStamp, ref EncryptTimeStampSize);

            // The size passed here is the encrypted length that EnCryptData reported, not the
            // capacity.
            int iReturnCode = GetPassword(PWD_TYPE, OutEncryptTimeStamp.ToString(), EncryptTimeStampSize, OutEncryptPWD, ref EncryptPWDSize);

            // Any nonzero return from GetPassword yields null.
            if (iReturnCode == 0)
            {
                DeCryptData(KEY_INIT, OutEncryptPWD.ToString(), OutEncryptPWD.ToString().Length, OutDecryptPWD, ref DecryptPWDSize);

                // The decrypted text is expected to be the 14-character timestamp, ";" at index
                // 14, and then the password, which is the layout eRySetPassword writes. A stamp
                // followed by ";abc" has length 18, which passes the check, and the password is
                // read from index 15 with length 18 - 15 = 3.
                if (OutDecryptPWD.ToString().Length > TIME_STAMP_SIZE + 1)
                {
                    // A value is accepted only when its timestamp prefix equals the timestamp the
                    // library reports now; otherwise the result is null.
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

            // The value is built in the same "timestamp;password" layout that GetPWDFromPWDBank
            // parses.
            string stTimeStamp    = GetCurrentTimeStamp() + ";" + strNewPWD;

            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutPWD, ref EncryptPWDSize);

            // The native return code goes back to the caller unchanged.
            iReturnCode = SetPassword(PWD_TYPE, OutPWD.ToString(), EncryptPWDSize);

            return iReturnCode;
        }

        // Delete PWD from PWDBank
        public int DelPassword()
        {
            int iReturnCode       = 0;
            int EncryptTimeStampSize = 1024;
            StringBuilder OutEncryptTimeStamp = new StringBuilder(EncryptTimeStampSize);

            string stTimeStamp    = GetCurrentTimeStamp();

            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutEncryptTimeStamp, ref EncryptTimeStampSize);
            // The instance DelPassword takes no arguments, so this three-argument call binds to
            // the native function of the same name.
            iReturnCode = DelPassword(PWD_TYPE, OutEncryptTimeStamp.ToString(), EncryptTimeStampSize);

            return iReturnCode;
        }
  

        public delegate void CallBackDelegate(int aResultCode);
        
        public static CallBackDelegate myDelegate;

        private EventHandler fpVerifyHandler;

        public event EventHandler OnFPVerify
        {
            // Synchronized accessors lock on the instance while a handler is added or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                fpVerifyHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                fpVerifyHandler -= value;
            }
        }

        public int iFPVerifyRTnCode;

        public void CallbackFunction(string aResultCode, int ResultLen)
        {
            // The code is stored before the event is raised, so handlers can read
            // iFPVerifyRTnCode. Convert.ToInt32 returns 0 for null and throws FormatException for
            // non-numeric text.
            iFPVerifyRTnCode = Convert.ToInt32(aResultCode);
            fpVerifyHandler(this, new EventArgs());
        }

        public void instFPVerify(CallBackDelegate _Delegate, int aPwdType, string aEncryptTimeStamp, int aEncryptTimeStampLength)
        {
            // The arguments go straight to the native call, and its return value is discarded.
            FPVerify(_Delegate, aPwdType, aEncryptTimeStamp, aEncryptTimeStampLength);
        }

        public int AbortFPVerify()
        {
            // The initial 1 is overwritten by the FPVerifyAbort result.
            int iResult     = 1;

            int EncryptTimeStampSize = 1024;
            StringBuilder OutEncryptTimeStamp = new StringBuilder(EncryptTimeStampSize);
            string stTimeStamp = GetCurrentTimeStamp();

            // Abort uses the same encrypted-timestamp step as the password calls.
            EnCryptData(KEY_INIT, stTimeStamp, stTimeStamp.Length, OutEncryptTimeStamp, ref EncryptTimeStampSize);

            iResult = FPVerifyAbort(PWD_TYPE, OutEncryptTimeStamp.ToString(), EncryptTimeStampSize);

            return iResult;
        }

        public bool bProfileExist()
        {
            bool bReturnStatus = false;

            // A native return of 0 means the profile exists.
            if (IsUserProfileExist()==0)
            {
                bReturnStatus = true;
            }

            return bReturnStatus;
        }

        public void instEncryptData(string aKEY, string adat, int aDataLen, StringBuilder aCryptData, ref int aSize)
        {
            // aSize is passed through by ref, so the caller sees the encrypted length.
            EnCryptData(aKEY, adat, aDataLen, aCryptData, ref aSize);
        }

        [DllImport("VMC3KAPI.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetOnFPResultProc(CallBackDelegate aDelegate);

        /// <summary>
        /// IntPtr.Size is 4 in a 32-bit process; the flag decides which DLL file names bFPDLLFile
        /// looks for.
        /// </summary>
        public bool bis32Bit = System.IntPtr.Size == 4;

        //================================================
        // Check if supporting FP or NOT
        //================================================
        public bool bFPDLLFile()
        {
            // The key is declared outside the try so the finally block can close it on every
            // return path.
            RegistryKey RKFPDLL = null;
            try
            {

                if (bis32Bit)
                {
                    // The key is opened read-only.
                    RKFPDLL = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 2.5\Framework", false);

                    // The Fingerprint value must exist and its string form must equal "1".
                    if (RKFPDLL.GetValue("Fingerprint") != null)
                    {
                        if (RKFPDLL.GetValue("Fingerprint").ToString().Equals("1"))
                        {
                            // Both 32-bit DLLs must be present in the system directory.
                            if ((System.IO.File.Exists(System.Environment.SystemDirectory.ToString() + @"\VCryptAPI.dll")) && (System.IO.File.Exists(System.Environment.SystemDirectory.ToString() + @"\VMC3KAPI.dll")))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else //64 Bit
                {
                    // The 64-bit branch reads the same key and flag but looks for the files with
                    // the _64 suffix.
                    RKFPDLL = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 2.5\Framework", false);
                    if (RKFPDLL.GetValue("Fingerprint") != null)
                    {
                        if (RKFPDLL.GetValue("Fingerprint").ToString().Equals("1"))
                        {
                            if ((System.IO.File.Exists(System.Environment.SystemDirectory.ToString() + @"\VCryptAPI_64.dll")) && (System.IO.File.Exists(System.Environment.SystemDirectory.ToString() + @"\VMC3KAPI_64.dll")))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }



            }
            catch
            {
                // Any exception while reading the registry or checking files gives false.
                return false;
            }
            finally
            {
                // The finally block closes the key after each return.
                if (RKFPDLL != null)
                    RKFPDLL.Close();
            }

        }
        //================================================

    }
}
