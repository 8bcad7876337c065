/*
 * Wraps the Windows kernel32 profile functions so callers can write and read string values, by
 * section and key, in the one INI file whose path is given to the constructor.
 */
namespace ResourceWorkshop
{
    using System.Text;
    using System.Runtime.InteropServices;
	using System.Windows.Forms;

    public class IniFile
	{
		public string IniFileName = null;
		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath); 
		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		public IniFile(string INIPath)
		{
			IniFileName=INIPath;
		}
		public void WriteValue(string Section, string  Key, string  Value)
		{
			WritePrivateProfileString(Section,Key,Value,this.IniFileName);
		}

		public string ReadValue(string Section, string Key )
		{
			StringBuilder temp=new StringBuilder(255);
			// Reads into a 255-character buffer with an empty default, so a missing section or key
			// gives "" and longer values come back cut to fit the buffer.
			GetPrivateProfileString(Section,Key,"",temp,255, this.IniFileName);
			return(temp.ToString());
		}
	}
}
