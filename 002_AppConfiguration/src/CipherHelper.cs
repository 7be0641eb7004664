using System.Configuration;
using System.Security;
using System.Xml;

namespace App.Configuration
{
	internal sealed class CipherHelper
	{
		/// <summary>
		/// An unknown name throws SettingsPropertyNotFoundException rather than returning null.
		/// </summary>
		[SecuritySafeCritical]
		internal static object GetSetting(SettingsBase settings, string name, int unused1, char unused2)
		{
			return settings[name];
		}

		/// <summary>
		/// Setting the value does not persist it; SaveSettings must follow.
		/// </summary>
		[SecuritySafeCritical]
		internal static void SetSetting(SettingsBase settings, string name, object value, int unused1, int unused2)
		{
			settings[name] = value;
		}

		[SecuritySafeCritical]
		internal static XmlNameTable GetNameTable(XmlDocument document, char unused1, char unused2)
		{
			return document.NameTable;
		}
	}
}
