using System.Diagnostics;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	internal sealed class Token
	{
		[SecuritySafeCritical]
		internal static FileVersionInfo GetVersionInfo(string path, char unused1, char unused2)
		{
			// Throws FileNotFoundException when no file exists at path.
			return FileVersionInfo.GetVersionInfo(path);
		}

		[SecuritySafeCritical]
		internal static object Ⴄ(string path, char unused1, char unused2)
		{
			// The same call as GetVersionInfo above, with the result typed as object.
			return FileVersionInfo.GetVersionInfo(path);
		}

		[SecuritySafeCritical]
		internal static void DisposeControl(Control control, char unused1, int unused2)
		{
			control.Dispose();
		}
	}
}
