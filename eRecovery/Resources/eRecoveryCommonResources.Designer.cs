namespace eRecovery.Resources {
    /// <summary>
    ///   Provides access to a strongly typed collection of resource objects
    ///   eRecovery.
    /// </summary>
    internal sealed class eRecoveryCommonResources {
        
        private static global::System.Resources.ResourceManager _resMgr;
        
        private eRecoveryCommonResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by eRecovery.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((_resMgr == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("eRecovery.Resources.eRecoveryCommon", global::System.Reflection.Assembly.GetExecutingAssembly());
                    global::System.Threading.Thread.MemoryBarrier();
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string label_GB {
            get {
                return ((string)(ResourceManager.GetObject("label_GB")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Create {
            get {
                return ((string)(ResourceManager.GetObject("Create")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_LT {
            get {
                object obj = ResourceManager.GetObject("BG_LT");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ValueBG_M {
            get {
                object obj = ResourceManager.GetObject("ValueBG_M");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Arror_P {
            get {
                object obj = ResourceManager.GetObject("Arror_P");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Arror_D {
            get {
                object obj = ResourceManager.GetObject("Arror_D");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Backup_H {
            get {
                object obj = ResourceManager.GetObject("Backup_H");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Arror_H {
            get {
                object obj = ResourceManager.GetObject("Arror_H");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Backup_N {
            get {
                object obj = ResourceManager.GetObject("Backup_N");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strCurImagebackupTitle {
            get {
                return ((string)(ResourceManager.GetObject("strCurImagebackupTitle")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Reinstall_P {
            get {
                object obj = ResourceManager.GetObject("Reinstall_P");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Arror_N {
            get {
                object obj = ResourceManager.GetObject("Arror_N");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Backup_D {
            get {
                object obj = ResourceManager.GetObject("Backup_D");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap info_icon_2 {
            get {
                object obj = ResourceManager.GetObject("info_icon_2");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MakeDisc_P {
            get {
                object obj = ResourceManager.GetObject("MakeDisc_P");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strFactoryBackupTitle {
            get {
                return ((string)(ResourceManager.GetObject("strFactoryBackupTitle")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strMakeAppBackupTitle {
            get {
                return ((string)(ResourceManager.GetObject("strMakeAppBackupTitle")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MakeDisc_H {
            get {
                object obj = ResourceManager.GetObject("MakeDisc_H");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap eRecovery_Hover {
            get {
                object obj = ResourceManager.GetObject("eRecovery_Hover");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Backup_P {
            get {
                object obj = ResourceManager.GetObject("Backup_P");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strUserBackup {
            get {
                return ((string)(ResourceManager.GetObject("strUserBackup")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Reinstall_D {
            get {
                object obj = ResourceManager.GetObject("Reinstall_D");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Reinstall_H {
            get {
                object obj = ResourceManager.GetObject("Reinstall_H");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Reinstall_N {
            get {
                object obj = ResourceManager.GetObject("Reinstall_N");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Wizard_Icon {
            get {
                object obj = ResourceManager.GetObject("Wizard_Icon");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Total {
            get {
                return ((string)(ResourceManager.GetObject("Total")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap info_icon_1 {
            get {
                object obj = ResourceManager.GetObject("info_icon_1");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MakeDisc_D {
            get {
                object obj = ResourceManager.GetObject("MakeDisc_D");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_RB {
            get {
                object obj = ResourceManager.GetObject("BG_RB");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strCurrentImageBackup {
            get {
                return ((string)(ResourceManager.GetObject("strCurrentImageBackup")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap HintRecovery {
            get {
                object obj = ResourceManager.GetObject("HintRecovery");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap SpLine {
            get {
                object obj = ResourceManager.GetObject("SpLine");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RecoveryIcon {
            get {
                object obj = ResourceManager.GetObject("RecoveryIcon");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_B {
            get {
                object obj = ResourceManager.GetObject("BG_B");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_RM {
            get {
                object obj = ResourceManager.GetObject("BG_RM");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MakeDisc_N {
            get {
                object obj = ResourceManager.GetObject("MakeDisc_N");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string label_MB {
            get {
                return ((string)(ResourceManager.GetObject("label_MB")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap eRecovery_FormIcon {
            get {
                object obj = ResourceManager.GetObject("eRecovery_FormIcon");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ValueBG_L {
            get {
                object obj = ResourceManager.GetObject("ValueBG_L");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_M {
            get {
                object obj = ResourceManager.GetObject("BG_M");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strMakeUserBackupTitle {
            get {
                return ((string)(ResourceManager.GetObject("strMakeUserBackupTitle")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string Update {
            get {
                return ((string)(ResourceManager.GetObject("Update")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG {
            get {
                object obj = ResourceManager.GetObject("BG");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RecoveryTitle {
            get {
                object obj = ResourceManager.GetObject("RecoveryTitle");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap SelectBg {
            get {
                object obj = ResourceManager.GetObject("SelectBg");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_T {
            get {
                object obj = ResourceManager.GetObject("BG_T");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_LM {
            get {
                object obj = ResourceManager.GetObject("BG_LM");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strFactoryBackup {
            get {
                return ((string)(ResourceManager.GetObject("strFactoryBackup")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string strAppBackup {
            get {
                return ((string)(ResourceManager.GetObject("strAppBackup")));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ValueBG_R {
            get {
                object obj = ResourceManager.GetObject("ValueBG_R");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_LB {
            get {
                object obj = ResourceManager.GetObject("BG_LB");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BG_RT {
            get {
                object obj = ResourceManager.GetObject("BG_RT");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap eRecoveryToolBar {
            get {
                object obj = ResourceManager.GetObject("eRecoveryToolBar");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Wizard_TitlePanel_L {
            get {
                object obj = ResourceManager.GetObject("Main_Gradation_L");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Wizard_TitlePanel_M {
            get {
                object obj = ResourceManager.GetObject("Main_Gradation_M");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Wizard_TitlePanel_R {
            get {
                object obj = ResourceManager.GetObject("Main_Gradation_R");
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
