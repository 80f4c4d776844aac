/*
 * Shows a popup that turns a numeric failure code into an upper-case hex string and a fixed
 * English description, and lets the user expand the form to read that text. Both constructors run
 * the designer setup, disable the text box and fill it with the code and a message from one of two
 * switch tables: one for int codes and one for long codes. The int constructor also reads a cached
 * appearance setting through the static AppearanceChange property and recolours the form, label
 * and button from it. After construction, the detail link switches the form between two fixed
 * sizes and enables the text box only in the taller one, and the OK button ends the dialog with an
 * OK result.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using System.IO;
using System.Runtime.InteropServices;

using Alririo.Empowering.Windows.Forms;
using Microsoft.Win32;

using eRecovery;

namespace eRecovery
{
	/// <summary>
	/// Dialog that shows one error code and its description. All of its text is set in a
	/// constructor, so a new instance is needed for each error shown.
	/// </summary>
	public class PopUp_ShowErrorCode : Alririo.Empowering.Windows.Forms.Dialog
	{
		/// <summary>
		/// Its Click handler sets DialogResult.OK; the int constructor whitens its text on the
		/// non-1 styling path.
		/// </summary>
		private Alririo.Empowering.Windows.Forms.Button btn_OK;
        /// <summary>
        /// Recoloured by the int constructor to match the form background. Its text comes from the
        /// resource file through ApplyResources.
        /// </summary>
        private Alririo.Empowering.Windows.Forms.Label label1;
        /// <summary>
        /// Its LinkClicked handler toggles the form height and whether the error text box is
        /// enabled.
        /// </summary>
        private System.Windows.Forms.LinkLabel linkLabel_Detail;
        /// <summary>
        /// Holds the code and description lines. It starts disabled and is enabled only while the
        /// form is expanded.
        /// </summary>
        private Alririo.Empowering.Windows.Forms.TextBox textBox_ErrDesp;
		/// <summary>
		/// Stays null in the shown code, so Dispose skips it unless something assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public const int TYPE_BACKUP = 0;
		public const int TYPE_BURN = 1;

		/// <summary>
		/// Static cache shared by every instance and by AppearanceChange. It stays None until a
		/// registry value has been read and converted, and each constructor call with the int code
		/// writes it back.
		/// </summary>
		private static ModelEnum model = ModelEnum.None;        
        /// <summary>
        /// Lazily reads the appearance setting. The registry is opened only while the cache is
        /// still None, so after one value has been read, later calls return the cached member. If
        /// the key or the value is missing, the cache stays None and every later call reads the
        /// registry again.
        /// </summary>
        public static ModelEnum AppearanceChange
        {            
            get
            {
                // Once the cache is set, the registry is never consulted again for the life of the
                // process, even if the stored value later changes.
                if (model == ModelEnum.None)
                {
                    // Any exception from opening the key, reading it or converting its value ends
                    // up in the catch below, which returns the cache unchanged. Usually that is
                    // None.
                    try
                    {
                        // Opens the Framework key under HKEY_LOCAL_MACHINE\Software read-only (the
                        // false argument). OpenSubKey returns null rather than throwing when the
                        // key does not exist.
                        RegistryKey hKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\alririo\Empowering Technology 2.5\Framework", false);
                        if (hKey != null)
                        {
                            // GetValue with a null default returns null when the value name is
                            // absent, which leaves the cache untouched below.
                            object result = hKey.GetValue("AppearanceChange", null);

                            // The key is closed before the result is inspected, because only the
                            // boxed value is needed after this point.
                            hKey.Close();

                            if (result != null)
                            {
                                // The value goes through ToString and Convert.ToInt32, so both a
                                // DWORD 1 and the string "1" select the member numbered 1. Any
                                // other integer, such as 0 or 2, selects the member numbered 2. A
                                // non-numeric string such as "yes" throws FormatException, and the
                                // catch then returns None.
                                model = Convert.ToInt32(result.ToString()) == 1 ? ModelEnum.Aspire : ModelEnum.TravelMate;

                            }

                        }
                    }
                    catch
                    {
                        // Swallows every failure. The caller then gets whatever the cache held,
                        // which is None on a first failed read.
                        return model;
                    }
                }

                return model;
            }
        }

        /// <summary>
        /// Appearance choices. None means "not read yet or not available" and doubles as the cache
        /// sentinel in AppearanceChange.
        /// </summary>
        public enum ModelEnum
        {
            None = 0,
            Aspire = 1,
            TravelMate = 2
            
        }


		/// <summary>
		/// Builds the dialog for a 32-bit code and applies the appearance colours. The type and
		/// bShowErrReason arguments are not read by this body.
		/// </summary>
		public PopUp_ShowErrorCode(int type, int errorCode, bool bShowErrReason)
		{	
			// Must run first, because the colour and text assignments below target controls that
			// InitializeComponent creates.
			InitializeComponent();

            // Reassigns the static cache with the property's own result. When the registry read
            // fails, the cache stays None, which lands in the else branch.
            model = AppearanceChange;
            // Only the member numbered 1 gets the light grey scheme. Both the member numbered 2
            // and None fall through to the blue-grey scheme with white button text.
            if (model == ModelEnum.Aspire)
            {
                this.BackColor = Color.FromArgb(242, 242, 242);
                this.label1.BackColor = Color.FromArgb(242, 242, 242);               
                this.label1.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.BackColor = Color.FromArgb(194, 207, 218);
                this.label1.BackColor = Color.FromArgb(194, 207, 218);
                this.label1.ForeColor = Color.FromArgb(3, 62, 104);
                this.btn_OK.ForeColor = Color.FromArgb(255, 255, 255);

            }
            

            // Starts collapsed-state consistent: linkLabel_Detail_LinkClicked enables the box only
            // when it grows the form.
            this.textBox_ErrDesp.Enabled = false;

			// Formats the int as hex and upper-cases it. A code such as 0xA0000001 is negative as
			// an int, but ToString("x") prints its two's-complement bits as "a0000001", which
			// becomes "Error code: 0xA0000001". The CRLF puts the description on the next line.
			this.textBox_ErrDesp.Text  = "Error code: 0x" + errorCode.ToString("x").ToUpper() + "\r\n";
			// Appends the text for the same code. For 0xA0000001 it adds "Wsi file does not
			// exist.".
			this.textBox_ErrDesp.Text += this.FindErrorMsgfromErrCode(errorCode);

		} // End of public PopUp_ShowErrorCode(int type, int errorCode, bool bShowErrReason)

		/// <summary>
		/// Builds the dialog for a 64-bit code. This overload does not call AppearanceChange, so
		/// the designer colours stay as they are and the static cache is not touched.
		/// </summary>
		public PopUp_ShowErrorCode(int type, long errorCode, bool bShowErrReason)
		{
			InitializeComponent();
			// Keeps the text box disabled until the detail link expands the form.
			this.textBox_ErrDesp.Enabled = false;

			// Assigning Lines joins the two strings with a line break. For 0xC0000005L this shows
			// "Error code: 0xC0000005" and "Description: Mount virtual disk failed.  Driver not
			// activated or system error.". A negative long such as -1610612735 prints as
			// "ffffffffa0000001" upper-cased and gets "Unknown error".
			this.textBox_ErrDesp.Lines = new string[] 
							{ 
								"Error code: 0x" + errorCode.ToString("x").ToUpper(), 
								"Description: " + FindErrorMsgfromErrCode64(errorCode)
							};
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed components container is released on an explicit dispose. The base
			// class always gets the call, so it can release the window and the controls it owns.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Called whatever disposing is, so the base Dialog runs its own cleanup on both paths.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopUp_ShowErrorCode));
            this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
            this.label1 = new Alririo.Empowering.Windows.Forms.Label();
            this.linkLabel_Detail = new System.Windows.Forms.LinkLabel();
            this.textBox_ErrDesp = new Alririo.Empowering.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.AutoResizeWithText = true;
            this.btn_OK.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.btn_OK.ButtonIcon = null;
            this.btn_OK.DisableTextColor = System.Drawing.Color.FromArgb(231, 242, 247);
            resources.ApplyResources(this.btn_OK, "btn_OK");
            this.btn_OK.ForeColor = System.Drawing.Color.Black;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(194, 207, 218);

            this.label1.DrawLine = false;
            resources.ApplyResources(this.label1, "label1");            
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Image = null;
            this.label1.Image2 = null;
            this.label1.ImageCount = 0;
            this.label1.Name = "label1";
            // 
            // linkLabel_Detail
            // 
            resources.ApplyResources(this.linkLabel_Detail, "linkLabel_Detail");
            this.linkLabel_Detail.Name = "linkLabel_Detail";
            this.linkLabel_Detail.TabStop = true;
            this.linkLabel_Detail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Detail_LinkClicked);
            // 
            // textBox_ErrDesp
            // 
            this.textBox_ErrDesp.AcceptsReturn = true;
            resources.ApplyResources(this.textBox_ErrDesp, "textBox_ErrDesp");
            this.textBox_ErrDesp.ForeColor = System.Drawing.Color.Black;
            this.textBox_ErrDesp.Name = "textBox_ErrDesp";
            // 
            // PopUp_ShowErrorCode
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBox_ErrDesp);
            this.Controls.Add(this.linkLabel_Detail);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label1);
            this.Name = "PopUp_ShowErrorCode";
            this.Load += new System.EventHandler(this.PopUp_ShowErrorCode_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void PopUp_ShowErrorCode_Load(object sender, System.EventArgs e)
		{
		}

		// Codes for Bootmdi
		private string FindErrorMsgfromErrCode( int ErrCode )
		{
			// Assigned exactly once by whichever case or the default matches, so it is always set
			// before the return.
			string csErrMsg;
			// Casts to UInt32 so the unsigned hex case labels can match. In the default unchecked
			// context, the int -1610612735 becomes 0xA0000001 and hits the second case. Each
			// family shares a high nibble: A, C, B and D.
			switch ((UInt32)ErrCode)
			{
				// The A family covers 0xA0000000 to 0xA000000F. Any other A-prefixed code falls to
				// the default.
				case 0xA0000000:// BOOTMDI_UNKNOW_ERR
					csErrMsg = "Unknown error.";
					break;

				case 0xA0000001:// BMDI_WS_NOT_EXIST
					csErrMsg = "Wsi file does not exist.";
					break;

				case 0xA0000002:// BMDI_WS_DAMAGED
					csErrMsg = "Invalid wsi file.  Wsi file is damaged.";
					break;

				case 0xA0000003: // BMDI_NO_AVAILABLE_DRV
					csErrMsg = "Allocate drive letter failed.  No available drive letter or system error. ";
					break;

				case 0xA0000004: // BMDI_CTRL_HD_FAIL
					csErrMsg = "Control hard disk error.  Designated hard disk is locked by the system or other programs.";
					break;
					
				case 0xA0000005: // BMDI_READ_MBR_FAIL
					csErrMsg = "Read MBR failed.  Designated hard disk is locked by the system or other programs. ";
					break;

				case 0xA0000006: // BMDI_WRITE_MBR_FAIL
					csErrMsg = "Write MBR failed.  Designated hard disk is locked by the system or other programs. ";
					break;

				case 0xA0000007: // BMDI_OUTTIME_VERSION
					csErrMsg = "Current version is out of date. ";
					break;

				case 0xA0000008: // BMDIPASSWORD_ERR
					csErrMsg = "Incorrect password.  Password entered does not match image password. ";
					break;
					
				case 0xA0000009: // BMDI_CANT_FIND_PARTITION
					csErrMsg = "Designated drive letter does not exist.";
					break;

				case 0xA000000A: // BMDI_GET_VOLINFO_FAIL
					csErrMsg = "Get logic disk information error.  System error.";
					break;

				case 0xA000000B: // BMDI_CLOSE_DOC_FAIL
					csErrMsg = "Close documents error.  System error.";
					break;

				case 0xA000000C: // BMDI_FORMAT_FAIL
					csErrMsg = "Format failed, partition size and file system do not match or system error.";
					break;

				case 0xA000000D: // BMDI_DELDRV_FAIL
					csErrMsg = "Delete drive letter failed.  System error.";
					break;

				case 0xA000000E: // BMDI_DEST_PARTITION_SMALL
					csErrMsg = "Target partition size is smaller than virtual disk size, and current path does not include all backup files.";
					break;

				case 0xA000000F: // FILEPACK_OPER_FAIL
					csErrMsg = "Cannot open Version.txt.";
					break;

				// The C family runs from 0xC0000001 to 0xC0000022 with no gaps. There is no
				// 0xC0000000 case, so that value gives "Unknown error".
				case 0xC0000001: // OI_REPEAT
					csErrMsg = "Image is opened. Repeating OpenImage.";
					break;

				case 0xC0000002: // OI_FAILED
					csErrMsg = "Image is not opened. OpenImage is not executed or failed to execute.";
					break;

				case 0xC0000003: // DO_IMAGE_EXIST
					csErrMsg = "Open image failed.  Found error in OpenImage process.";
					break;

				case 0xC0000004: // DO_NO_AVAIL_DRV
					csErrMsg = "No available drive letter.  Drive letter A-Z all in use, cannot setup virtual disk.";
					break;

				case 0xC0000005: // DO_MOUNT_DISK_FAIL
					csErrMsg = "Mount virtual disk failed.  Driver not activated or system error.";
					break;

				case 0xC0000006: // DO_UNMOUNT_DISK_FAIL
					csErrMsg = "Unmount virtual disk failed.  Virtual disk is in use or system error.";
					break;

				case 0xC0000007: // DO_INSERT_DISK_FAIL
					csErrMsg = "Insert virtual disk failed.  Cannot read/write image or system error.";
					break;

				case 0xC0000008: // DO_EJECT_DISK_FAIL
					csErrMsg = "Eject virtual disk failed.  Virtual disk is in use or system error. ";
					break;

				case 0xC0000009: // DO_FORMAT_FAIL
					csErrMsg = "Format virtual disk failed. System error. ";
					break;

				case 0xC000000A: // CF_IMAGEFILE_OPEN_FAIL
					csErrMsg = "Invalid image file.  Allocated file is not valid image file. ";
					break;

				case 0xC000000B: // CF_WRITE_IMAGE_FAIL
					csErrMsg = "Write image file error.  System does not allow access to image file.";
					break;

				case 0xC000000C: // CF_READ_IMAGE_FAIL
					csErrMsg = "Read image file error.  Storage media is damaged or system error. ";
					break;

				case 0xC000000D: // CF_MOVE_IMAGE_FAIL
					csErrMsg = "Move image file index failed.  Image file is damaged.";
					break;

				case 0xC000000E: // CF_PASSWORD_ERROR
					csErrMsg = "Password error.  Inputted password does not match image password.";
					break;

				case 0xC000000F: // CF_IMAGE_NOT_EXIST
					csErrMsg = "Image file does not exist or incomplete. ";
					break;

				case 0xC0000010: // CF_CREATEDIR_FAILED
					csErrMsg = "Create directory failed.  System file error or invalid directory name.";
					break;

				case 0xC0000011: // CF_SB_FILE_FAILED
					csErrMsg = "Backup file failed. ";
					break;

				case 0xC0000012: // CF_RS_FILE_FAILED
					csErrMsg = "Restore file failed.";
					break;

				case 0xC0000013: // CF_CLOSE_FILE_ERROR
					csErrMsg = "Close file error. System error.";
					break;

				case 0xC0000014: // CF_CANNOT_DEL_IMAGE
					csErrMsg = "Delete incremental backup image error.  Image info fault. ";
					break;

				case 0xC0000015: // CF_CREATE_TMP_ERR
					csErrMsg = "Create temp file error.  System error. ";
					break;

				case 0xC0000016: // CF_PARAMETER_ERR
					csErrMsg = "Parameter error.  Parameter used to call function has error.";
					break;

				case 0xC0000017: // CF_BACK_START_POINT_FAIL
					csErrMsg = "Duplicate incremental backup point info error.  Insufficient disk space or other system error.";
					break;

				case 0xC0000018: // CF_DISK_ID_NOTFOUND 
					csErrMsg = "Incremental backup image does not exist.  Image file does not include designated incremental backup image.";
					break;

				case 0xC0000019: // CF_GETVOLINFO_FAIL
					csErrMsg = "Get volume info failed.  System error.";
					break;

				case 0xC000001A: // CF_PATH_FAILED
					csErrMsg = "Invalid path.  Allocated path is invalid or does not exist. ";
					break;

				case 0xC000001B: // CF_SETFILECOMT_FAILED
					csErrMsg = "Duplicate file attribute failed.  System error.";
					break;

				case 0xC000001C: // CF_ALLOCATE_MEM_FAIL
					csErrMsg = "Allocate memory error.  Out of page memory.";
					break;

				case 0xC000001D: // CF_MODIFY_DISK_ID_FAIL
					csErrMsg = "Recovery volume sequence serial number failed.  Cannot directly modify target hard disk sector.";
					break;

				case 0xC000001E: // CF_CREATE_HARDLINK_ERR
					csErrMsg = "Create hard link failed.  System error.";
					break;

				case 0xC000001F: // CF_POINT_AMOUNT_OVERFLOW
					csErrMsg = "Number of status points has reached maximum limit, cannot add new point.";
					break;

				case 0xC0000020: // CF_CTRLDRV_ERR
					csErrMsg = "Control driver program failed.  System error.";
					break;

				case 0xC0000021: // CF_PREV_BACKUP_ERR
					csErrMsg = "Last backup is not finished properly. ";
					break;

				case 0xC0000022: // CF_NO_ENOUGH_VOLUME
					csErrMsg = "Insufficient virtual disk volume.";
					break;

				// The B family covers only 0xB0000001 to 0xB0000009.
				case 0xB0000001: // GF_GET_HDD_FAIL
					csErrMsg = "Get (HDD) disk parameter failed. System error.";
					break;

				case 0xB0000002: // GF_NO_DRV_LETTER
					csErrMsg = "Designated partition not assigned with drive letter within the system.";
					break;

				case 0xB0000003: // GF_OPEN_DISK_FAIL
					csErrMsg = "Open disk failed.  Designated disk does not exist or is locked";
					break;

				case 0xB0000004: // GF_DELDRV_FAIL
					csErrMsg = "Delete drive letter failed. Designated drive letter is in use.";
					break;

				case 0xB0000005: // GF_QUERYZONE_FAIL
					csErrMsg = "Query disk failed. Designated disk or partition does not exist.";
					break;

				case 0xB0000006: // GF_DOOPER_FAIL
					csErrMsg = "Cannot execute operation to drive letter. System error.";
					break;

				case 0xB0000007: // GF_PARAMETER_ERR
					csErrMsg = "Parameter error.  Parameter used for calling DLL is incorrect.";
					break;

				case 0xB0000008: // GF_SETDRV_FAIL
					csErrMsg = "Set drive letter failed. Cannot set drive letter of designated partition. System error.";
					break;

				case 0xB0000009: // GF_CALLFUNC_ERR
					csErrMsg = "Call function/DLL failed.";
					break;
					
				// The D family runs from 0xD0000001 to 0xD000001E. Several entries share wording
				// with C-family entries, such as the memory allocation text.
				case 0xD0000001: // Vol_To_Disk
					csErrMsg = "Target partition volume is smaller than virtual disk volume.  This is not supported by Fast recovery function.";
					break;
					
				case 0xD0000002: // Vol_fileread
					csErrMsg = "Read image file failed. Storage media is damaged or file system error. ";
					break;

				case 0xD0000003: // Vol_filewrite
					csErrMsg = "Create image file failed. Cannot overwrite file(s) with same filename or file system error.";
					break;

				case 0xD0000004: // Vol_filewritepara
					csErrMsg = "Write image file info failed.  System does not allow write to the image file.";
					break;

				case 0xD0000005: // Vol_noexisthd
					csErrMsg = "Paramete error, designated target disk does not exist";
					break;

				case 0xD0000006: // Vol_opendiskfail
					csErrMsg = "Open hard disk failure.  Target hard disk is locked by the system or other programs.";
					break;

				case 0xD0000007: // Vol_hdserchfail
					csErrMsg = "Search HDD failed. File system or system error.";
					break;

				case 0xD0000008: // Vol_readsecterfail
					csErrMsg = "Read sector failed.  Hard disk sector is damaged or system error.";
					break;

				case 0xD0000009: // Vol_writesecterfail
					csErrMsg = "Write sector failed.  Hard disk sector is damaged or system error.";
					break;

				case 0xD000000A: // Vol_fopenfail
					csErrMsg = "Open image file failed.  System does not allow to access to image file. ";
					break;

				case 0xD000000B: // Vol_idnoexist
					csErrMsg = "Designated incremental backup image is invalid. Image file does not include designated incremental backup image.";
					break;

				case 0xD000000C: // Vol_allocmemfail
					csErrMsg = "Allocate memory error.  Out of page memory.";
					break;

				case 0xD000000D: // Vol_imgdataerr
					csErrMsg = "Image data verification error.  Data in image file is damaged.";
					break;
					
				case 0xD000000E: // Vol_imginfoderr
					csErrMsg = "Image info error.  Allocated image file fault or is damaged";
					break;
					
				case 0xD000000F: // Vol_imgfileinfoerr
					csErrMsg = "Image info file error.  Allocated image file fault or is damaged";
					break;
					
				case 0xD0000010: // Vol_writeinfofail
					csErrMsg = "Write image info failed.  System error.";
					break;

				case 0xD0000011: // Vol_writeinfofailed
					csErrMsg = "Write image info failed.  System error.";
					break;

				case 0xD0000012: // Vol_filesystemdamage
					csErrMsg = "Target partition file system is seriously damaged.  Cannot backup.";
					break;

				case 0xD0000013: // Vol_imginfocheckerr
					csErrMsg = "Image info verification error. Incremental backup image is damaged";
					break;

				case 0xD0000014: // Vol_openvolumefail
					csErrMsg = "Open target volume failed.  Target volume is locked by the system or other programs. ";
					break;

				case 0xD0000015: // Vol_locationfail
					csErrMsg = "Locating volume failed. Target partition is in use.";
					break;

				case 0xD0000016: // Vol_load_vol_fail
					csErrMsg = "Load volume failed.  Target partition is in use.";
					break;

				case 0xD0000017: // Vol_dismount_vol_fail
					csErrMsg = "Delete drive letter failed. Target partition is in use.";
					break;

				case 0xD0000018: // Vol_compress_level_err
					csErrMsg = "Invalid compression level.";
					break;

				case 0xD0000019: // Vol_new_disk_smaller_err
					csErrMsg = "Cannot increase virtual disk volume.";
					break;

				case 0xD000001A: // VOL_TRAGET_TOOLARGE_ERR
					csErrMsg = "Cannot recover FAT16 file system to partition greater than 4GB.";
					break;

				case 0xD000001B: // VOL_DISK_READ_ERR
					csErrMsg = "Read virtual disk failed.";
					break;

				case 0xD000001C: // ERROR_NOT_NTFS_FORMAT_ERR
					csErrMsg = "Virtual disk’s file system is not NTFS, cannot dynamically adjust volume.";
					break;
					
				case 0xD000001D: // Vol_ReadDisk
					csErrMsg = "Cannot read data on the disk.";
					break;
				
				// Has no trailing name comment, unlike its neighbours, and ends the D family.
				case 0xD000001E:
					csErrMsg = "Invalid data pack, found error in image";
					break;

				// Any code outside the four families, including 0, gets this text. Unlike the
				// first case, it has no trailing period, so the two unknown-error results differ
				// by one character.
				default:
					csErrMsg = "Unknown error";
					break;
			}

			// The result is never null, because the default case guarantees an assignment.
			return csErrMsg;
		}

		// Codes for Bootmdi64
		private string FindErrorMsgfromErrCode64( long ErrCode )
		{
			// Definitely assigned by the switch, because every path, including the default, sets
			// it before the break.
			string csErrMsg;
			
			// Switches on the long directly, so only non-negative values in the 0xA..., 0xB...,
			// 0xC... and 0xD... ranges can match. The lower-case hex labels are the same numbers
			// as upper-case ones, and the messages match FindErrorMsgfromErrCode case by case.
			switch ( ErrCode )
			{
				// The A family covers 0xa0000000 to 0xa000000f.
				case 0xa0000000: // BOOTMDI10_UNKNOW_ERR
					csErrMsg = "Unknown error.";
					break;

				case 0xa0000001: // BMDI10_WS_NOT_EXIST
					csErrMsg = "Wsi file does not exist.";
					break;

				case 0xa0000002: // BMDI10_WS_DAMAGED
					csErrMsg = "Invalid wsi file.  Wsi file is damaged.";
					break;

				case 0xa0000003: // BMDI10_NO_AVAILABLE_DRV
					csErrMsg = "Allocate drive letter failed.  No available drive letter or system error. ";
					break;

				case 0xa0000004: // BMDI10_CTRL_HD_FAIL
					csErrMsg = "Control hard disk error.  Designated hard disk is locked by the system or other programs.";
					break;
					
				case 0xa0000005: // BMDI10_READ_MBR_FAIL
					csErrMsg = "Read MBR failed.  Designated hard disk is locked by the system or other programs. ";
					break;

				case 0xa0000006: // BMDI10_WRITE_MBR_FAIL
					csErrMsg = "Write MBR failed.  Designated hard disk is locked by the system or other programs. ";
					break;

				case 0xa0000007: // BMDI10_OUTTIME_VERSION
					csErrMsg = "Current version is out of date. ";
					break;

				case 0xa0000008: // BMDI10_PASSWORD_ERR
					csErrMsg = "Incorrect password.  Password entered does not match image password. ";
					break;
					
				case 0xa0000009: // BMDI10_CANT_FIND_PARTITION
					csErrMsg = "Designated drive letter does not exist.";
					break;

				case 0xa000000a: // BMDI10_GET_VOLINFO_FAIL
					csErrMsg = "Get logic disk information error.  System error.";
					break;

				case 0xa000000b: // BMDI10_CLOSE_DOC_FAIL
					csErrMsg = "Close documents error.  System error.";
					break;

				case 0xa000000c: // BMDI10_FORMAT_FAIL
					csErrMsg = "Format failed, partition size and file system do not match or system error.";
					break;

				case 0xa000000d: // BMDI10_DELDRV_FAIL
					csErrMsg = "Delete drive letter failed.  System error.";
					break;

				case 0xa000000e: // BMDI10_DEST_PARTITION_SMALL
					csErrMsg = "Target partition size is smaller than virtual disk size, and current path does not include all backup files.";
					break;

				case 0xa000000f: // FILEPACK10_OPER_FAIL
					csErrMsg = "Cannot open Version.txt.";
					break;

				// The C family covers 0xc0000001 to 0xc0000022. These labels carry the same names
				// as the 32-bit table, without the 10 suffix used by the other families.
				case 0xc0000001: // OI_REPEAT
					csErrMsg = "Image is opened. Repeating OpenImage.";
					break;

				case 0xc0000002: // OI_FAILED
					csErrMsg = "Image is not opened. OpenImage is not executed or failed to execute.";
					break;

				case 0xc0000003: // DO_IMAGE_EXIST
					csErrMsg = "Open image failed.  Found error in OpenImage process.";
					break;

				case 0xc0000004: // DO_NO_AVAIL_DRV
					csErrMsg = "No available drive letter.  Drive letter A-Z all in use, cannot setup virtual disk.";
					break;

				case 0xc0000005: // DO_MOUNT_DISK_FAIL
					csErrMsg = "Mount virtual disk failed.  Driver not activated or system error.";
					break;

				case 0xc0000006: // DO_UNMOUNT_DISK_FAIL
					csErrMsg = "Unmount virtual disk failed.  Virtual disk is in use or system error.";
					break;

				case 0xc0000007: // DO_INSERT_DISK_FAIL
					csErrMsg = "Insert virtual disk failed.  Cannot read/write image or system error.";
					break;

				case 0xc0000008: // DO_EJECT_DISK_FAIL
					csErrMsg = "Eject virtual disk failed.  Virtual disk is in use or system error. ";
					break;

				case 0xc0000009: // DO_FORMAT_FAIL
					csErrMsg = "Format virtual disk failed. System error. ";
					break;

				case 0xc000000a: // CF_IMAGEFILE_OPEN_FAIL
					csErrMsg = "Invalid image file.  Allocated file is not valid image file. ";
					break;

				case 0xc000000b: // CF_WRITE_IMAGE_FAIL
					csErrMsg = "Write image file error.  System does not allow access to image file.";
					break;

				case 0xc000000c: // CF_READ_IMAGE_FAIL
					csErrMsg = "Read image file error.  Storage media is damaged or system error. ";
					break;

				case 0xc000000d: // CF_MOVE_IMAGE_FAIL
					csErrMsg = "Move image file index failed.  Image file is damaged.";
					break;

				case 0xc000000e: // CF_PASSWORD_ERROR
					csErrMsg = "Password error.  Inputted password does not match image password.";
					break;

				case 0xc000000f: // CF_IMAGE_NOT_EXIST
					csErrMsg = "Image file does not exist or incomplete. ";
					break;

				case 0xc0000010: // CF_CREATEDIR_FAILED
					csErrMsg = "Create directory failed.  System file error or invalid directory name.";
					break;

				case 0xc0000011: // CF_SB_FILE_FAILED
					csErrMsg = "Backup file failed. ";
					break;

				case 0xc0000012: // CF_RS_FILE_FAILED
					csErrMsg = "Restore file failed.";
					break;

				case 0xc0000013: // CF_CLOSE_FILE_ERROR
					csErrMsg = "Close file error. System error.";
					break;

				case 0xc0000014: // CF_CANNOT_DEL_IMAGE
					csErrMsg = "Delete incremental backup image error.  Image info fault. ";
					break;

				case 0xc0000015: // CF_CREATE_TMP_ERR
					csErrMsg = "Create temp file error.  System error. ";
					break;

				case 0xc0000016: // CF_PARAMETER_ERR
					csErrMsg = "Parameter error.  Parameter used to call function has error.";
					break;

				case 0xc0000017: // CF_BACK_START_POINT_FAIL
					csErrMsg = "Duplicate incremental backup point info error.  Insufficient disk space or other system error.";
					break;

				case 0xc0000018: // CF_DISK_ID_NOTFOUND 
					csErrMsg = "Incremental backup image does not exist.  Image file does not include designated incremental backup image.";
					break;

				case 0xc0000019: // CF_GETVOLINFO_FAIL
					csErrMsg = "Get volume info failed.  System error.";
					break;

				case 0xc000001a: // CF_PATH_FAILED
					csErrMsg = "Invalid path.  Allocated path is invalid or does not exist. ";
					break;

				case 0xc000001b: // CF_SETFILECOMT_FAILED
					csErrMsg = "Duplicate file attribute failed.  System error.";
					break;

				case 0xc000001c: // CF_ALLOCATE_MEM_FAIL
					csErrMsg = "Allocate memory error.  Out of page memory.";
					break;

				case 0xc000001d: // CF_MODIFY_DISK_ID_FAIL
					csErrMsg = "Recovery volume sequence serial number failed.  Cannot directly modify target hard disk sector.";
					break;

				case 0xc000001e: // CF_CREATE_HARDLINK_ERR
					csErrMsg = "Create hard link failed.  System error.";
					break;

				case 0xc000001f: // CF_POINT_AMOUNT_OVERFLOW
					csErrMsg = "Number of status points has reached maximum limit, cannot add new point.";
					break;

				case 0xc0000020: // CF_CTRLDRV_ERR
					csErrMsg = "Control driver program failed.  System error.";
					break;

				case 0xc0000021: // CF_PREV_BACKUP_ERR
					csErrMsg = "Last backup is not finished properly. ";
					break;

				case 0xc0000022: // CF_NO_ENOUGH_VOLUME
					csErrMsg = "Insufficient virtual disk volume.";
					break;

				// The B family covers 0xb0000001 to 0xb0000009.
				case 0xb0000001: // GF10_GET_HDD_FAIL
					csErrMsg = "Get (HDD) disk parameter failed. System error.";
					break;

				case 0xb0000002: // GF10_NO_DRV_LETTER
					csErrMsg = "Designated partition not assigned with drive letter within the system.";
					break;

				case 0xb0000003: // GF10_OPEN_DISK_FAIL
					csErrMsg = "Open disk failed.  Designated disk does not exist or is locked";
					break;

				case 0xb0000004: // GF10_DELDRV_FAIL
					csErrMsg = "Delete drive letter failed. Designated drive letter is in use.";
					break;

				case 0xb0000005: // GF10_QUERYZONE_FAIL
					csErrMsg = "Query disk failed. Designated disk or partition does not exist.";
					break;

				case 0xb0000006: // GF10_DOOPER_FAIL
					csErrMsg = "Cannot execute operation to drive letter. System error.";
					break;

				case 0xb0000007: // GF10_PARAMETER_ERR
					csErrMsg = "Parameter error.  Parameter used for calling DLL is incorrect.";
					break;

				case 0xb0000008: // GF10_SETDRV_FAIL
					csErrMsg = "Set drive letter failed. Cannot set drive letter of designated partition. System error.";
					break;

				case 0xb0000009: // GF10_CALLFUNC_ERR
					csErrMsg = "Call function/DLL failed.";
					break;

				// The D family covers 0xd0000001 to 0xd000001e.
				case 0xd0000001: // VOL10_TO_DISK
					csErrMsg = "Target partition volume is smaller than virtual disk volume.  This is not supported by Fast recovery function.";
					break;

				case 0xd0000002: // VOL10_FILEREAD
					csErrMsg = "Read image file failed. Storage media is damaged or file system error. ";
					break;

				case 0xd0000003: // VOL10_FILEWRITE
					csErrMsg = "Create image file failed. Cannot overwrite file(s) with same filename or file system error.";
					break;

				case 0xd0000004: // VOL10_FILEWRITEPARA
					csErrMsg = "Write image file info failed.  System does not allow write to the image file.";
					break;

				case 0xd0000005: // VOL10_NOEXISTHD
					csErrMsg = "Paramete error, designated target disk does not exist";
					break;

				case 0xd0000006: // VOL10_OPENDISKFAIL
					csErrMsg = "Open hard disk failure.  Target hard disk is locked by the system or other programs.";
					break;

				case 0xd0000007: // VOL10_HDSERCHFAIL
					csErrMsg = "Search HDD failed. File system or system error.";
					break;

				case 0xd0000008: // VOL10_READSECTERFAIL
					csErrMsg = "Read sector failed.  Hard disk sector is damaged or system error.";
					break;

				case 0xd0000009: // VOL10_WRITESECTERFAIL
					csErrMsg = "Write sector failed.  Hard disk sector is damaged or system error.";
					break;

				case 0xd000000a: // VOL10_FOPENFAIL
					csErrMsg = "Open image file failed.  System does not allow to access to image file. ";
					break;

				case 0xd000000b: // VOL10_IDNOEXIST
					csErrMsg = "Designated incremental backup image is invalid. Image file does not include designated incremental backup image.";
					break;

				case 0xd000000c: // VOL10_ALLOCMEMFAIL
					csErrMsg = "Allocate memory error.  Out of page memory.";
					break;

				case 0xd000000d: // VOL10_IMGDATAERR
					csErrMsg = "Image data verification error.  Data in image file is damaged.";
					break;
					
				case 0xd000000e: // VOL10_IMGINFODERR
					csErrMsg = "Image info error.  Allocated image file fault or is damaged";
					break;
					
				case 0xd000000f: // VOL10_IMGFILEINFOERR
					csErrMsg = "Image info file error.  Allocated image file fault or is damaged";
					break;
					
				case 0xd0000010: // VOL10_WRITEINFOFAIL
					csErrMsg = "Write image info failed.  System error.";
					break;

				case 0xd0000011: // VOL10_WRITEINFOFAILED
					csErrMsg = "Write image info failed.  System error.";
					break;

				case 0xd0000012: // VOL10_FILESYSTEMDAMAGE
					csErrMsg = "Target partition file system is seriously damaged.  Cannot backup.";
					break;

				case 0xd0000013: // VOL10_IMGINFOCHECKERR
					csErrMsg = "Image info verification error. Incremental backup image is damaged";
					break;

				case 0xd0000014: // VOL10_OPENVOLUMEFAIL
					csErrMsg = "Open target volume failed.  Target volume is locked by the system or other programs. ";
					break;

				case 0xd0000015: // VOL10_LOCATIONFAIL
					csErrMsg = "Locating volume failed. Target partition is in use.";
					break;

				case 0xd0000016: // VOL10_LOAD_VOL_FAIL
					csErrMsg = "Load volume failed.  Target partition is in use.";
					break;

				case 0xd0000017: // VOL10_DISMOUNT_VOL_FAIL
					csErrMsg = "Delete drive letter failed. Target partition is in use.";
					break;

				case 0xd0000018: // VOL10_COMPRESS_LEVEL_ERR
					csErrMsg = "Invalid compression level.";
					break;

				case 0xd0000019: // VOL10_NEW_DISK_SMALLER_ERR
					csErrMsg = "Cannot increase virtual disk volume.";
					break;

				case 0xd000001a: // VOL10_TRAGET_TOOLARGE_ERR
					csErrMsg = "Cannot recover FAT16 file system to partition greater than 4GB.";
					break;

				case 0xd000001b: // VOL10_DISK_READ_ERR
					csErrMsg = "Read virtual disk failed.";
					break;

				case 0xd000001c: // VOL10_ERROR_NOT_NTFS_FORMAT_ERR
					csErrMsg = "Virtual disk’s file system is not NTFS, cannot dynamically adjust volume.";
					break;
					
				case 0xd000001d: // VOL10_ERROR_READDISK
					csErrMsg = "Cannot read data on the disk.";
					break;
					
				// This last D entry has no name comment, the same as in the 32-bit table.
				case 0xd000001e:
					csErrMsg = "Invalid data pack, found error in image";
					break;

				// Catches everything else, including negative longs and values above 32 bits, such
				// as 0x1A0000001.
				default:
					csErrMsg = "Unknown error";
					break;
			}

			// The result is always one of the literal strings above and never null.
			return csErrMsg;
		}

		/// <summary>
		/// Closes the dialog with an OK result. When the form is shown with ShowDialog, setting
		/// DialogResult hides the form and returns that value to the caller.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}


        /// <summary>
        /// Toggles between two fixed sizes by testing the current height. Only a height of exactly
        /// 218 counts as collapsed. Any other height, such as the resource-defined starting size or
        /// a height the user dragged to, is treated as expanded, so that click collapses the form
        /// instead.
        /// </summary>
        private void linkLabel_Detail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            // Compares against the collapsed height set in the else branch below, so the two sizes
            // must be changed together.
            if (this.Size.Height == 218)
            {
                this.textBox_ErrDesp.Enabled = true;                
                // Grows the form to 448 by 401 so the text box fits, and enables it first so its
                // text can be selected and scrolled.
                this.Size = new Size(448, 401);
            }
            else
            {
                // Disables the box before shrinking the form to 448 by 218. The next click then
                // sees height 218 and expands it again.
                this.textBox_ErrDesp.Enabled = false;               
                this.Size = new Size(448, 218);
            }
        }


    }
}
