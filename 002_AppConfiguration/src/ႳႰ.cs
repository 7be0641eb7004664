using System.Security;
using Microsoft.Win32;

namespace App.Configuration
{
	internal sealed class ႳႰ
	{
		/// <summary>
		/// Opens the subkey read-only; null when it does not exist.
		/// </summary>
		[SecuritySafeCritical]
		internal static RegistryKey Ⴐ(RegistryKey key, string name, int unused1, int unused2)
		{
			return key.OpenSubKey(name);
		}
	}
}
