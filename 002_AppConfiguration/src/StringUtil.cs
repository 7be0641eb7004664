using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace App.Configuration
{
	internal sealed class StringUtil
	{
		[SecuritySafeCritical]
		internal static object GetVersionInfo(string path, char unused1, char unused2)
		{
			return FileVersionInfo.GetVersionInfo(path);
		}

		/// <summary>
		/// The prefix cut from the front of a path; null cuts nothing.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		internal struct ItemDetail
		{
			internal string Prefix;
		}
	}
}
