using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App.Configuration
{
	internal sealed class TrayController
	{
		[System.Security.SecuritySafeCritical]
		internal static void MoveControl(Control control, Point location, char unused1, char unused2)
		{
			// Location is in the parent's client coordinates.
			control.Location = location;
		}

		[System.Security.SecuritySafeCritical]
		internal static object ReadRegistryValue(RegistryKey key, string name, char unused1, char unused2)
		{
			// Null when the key has no value of that name.
			return key.GetValue(name);
		}
	}
}
