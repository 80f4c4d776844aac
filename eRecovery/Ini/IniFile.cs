/*
 * Reads and writes single values in one section of an INI file through the Win32 profile-string
 * functions, always against the file path given to the constructor. The Unicode entry points are
 * bound so .NET strings pass through unconverted.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Ini
{
    public class IniFile   	//读写INI文件的Class
    {
        /// <summary>
        /// Handed unchanged to every API call; nothing checks that it exists.
        /// </summary>
        public string path;  //INI文件名
	
	    //声明读写INI的Win32 API

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode)]
	    public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName,string lpDefault, StringBuilder lpReturnString,int nSize,string lpFilename); 

	    [DllImport("KERNEL32.DLL",  EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
	    public static extern int WritePrivateProfileString(string lpAppName,string lpKeyName, string lpString, string lpFilename);

        //构造方法

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        //写INI文件
        public void IniWriteValue(string Section, string Key, string Value)
        {
 	        // The return value is ignored, so a failed write goes unnoticed.
 	        WritePrivateProfileString (Section,Key ,Value,this.path);
 	    }

        //读取INI文件
        public string IniReadValue(string Section, string Key)
	    {
		    StringBuilder temp = new StringBuilder(255);
		    // nSize counts the terminating null, so at most 254 characters come back and longer
		    // values are cut off; an absent key yields the default passed in.
		    int i = GetPrivateProfileString(Section,Key, "", temp, 255, this.path);
            return temp.ToString();
	    }
    }
}
