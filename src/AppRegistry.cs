namespace ResourceWorkshop
{
	using Microsoft.Win32;

	/// <summary>
	/// Thin wrapper over the program's key under HKEY_CURRENT_USER\Software; every read and write
	/// goes to the key named in the constructor.
	/// </summary>
	public class AppRegistry
	{
		public string KeyName = null;

		public AppRegistry(string p_KeyName)
		{
			KeyName=p_KeyName;
		}

		public void Write(string Name, string Value)
		{
			RegistryKey myKey=Registry.CurrentUser.CreateSubKey("Software\\" + KeyName);
			myKey.SetValue(Name, Value);
			myKey.Close();
		}

		/// <summary>
		/// A missing key or value reads as null.
		/// </summary>
		public string Read(string Name)
		{
			RegistryKey myKey=Registry.CurrentUser.OpenSubKey("Software\\" + KeyName);
			if (myKey==null)
				return null;
			object myValue=myKey.GetValue(Name);
			myKey.Close();
			return (myValue==null) ? null : myValue.ToString();
		}
	}
}
