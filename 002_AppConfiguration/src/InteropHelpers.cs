/*
 * Looks up an installation path stored under HKEY_LOCAL_MACHINE, trying a primary key and then a
 * fallback key. From that path it derives either the file version or the result of
 * UserSettings3.ParentDirectory. Both derivations return null when no path is found. The remaining
 * static helpers forward to single Windows Forms members.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App.Configuration
{
	internal sealed class InteropHelpers
	{
		internal static Version GetFileVersion()
		{
			string path = ReadRegistryString();
			// The result is also null when the path fails the MainForm2.PathExists test, and then
			// no version lookup is tried.
			if (path == null || !MainForm2.PathExists(path, '3', 73))
			{
				return null;
			}
			// The result is cast to FileVersionInfo below, so any other type would throw
			// InvalidCastException.
			object versionInfo = Token.Ⴄ(path, 'ɶ', 'Ɉ');
			// A file without a numeric file version also gives null.
			Version version;
			Version.TryParse(((FileVersionInfo)versionInfo).FileVersion, out version);
			return version;
		}

		internal static string ReadConfigString()
		{
			string path = ReadRegistryString();
			if (path == null)
			{
				return null;
			}
			return UserSettings3.ParentDirectory(path, 36, '\u001A');
		}

		internal static string ReadRegistryString()
		{
			// One of two key paths is picked from the result of MainForm2.ComputeSize.
			string keyName = MainForm2.ComputeSize(729, 683) == 8
				? ProductDescriptor.DecodeLookupString(null, 2, 749892150)
				: ProductDescriptor.DecodeLookupString(null, 2, 749892195);
			RegistryKey key = ႳႰ.Ⴐ(Registry.LocalMachine, keyName, 710, 653) as RegistryKey;
			try
			{
				// An empty value name is passed through, and the as cast turns a non-string result
				// into null.
				string value = key != null
					? TrayController.ReadRegistryValue(key, string.Empty, '\u0014', '\u001A') as string
					: null;
				// Only a non-null string ends the search here. Otherwise the finally block
				// disposes the key and the fallback key is tried.
				if (value != null)
				{
					return value;
				}
			}
			finally
			{
				if (key != null)
				{
					key.Dispose();
				}
			}

			// The fallback key is read the same way, and its result is returned directly, whether
			// a string or null.
			key = ႳႰ.Ⴐ(Registry.LocalMachine, ProductDescriptor.DecodeLookupString(null, 4, 749892242), 625, 570) as RegistryKey;
			try
			{
				if (key != null)
				{
					return TrayController.ReadRegistryValue(key, string.Empty, 'ˣ', '˭') as string;
				}
			}
			finally
			{
				if (key != null)
				{
					key.Dispose();
				}
			}
			return null;
		}

		[System.Security.SecuritySafeCritical]
		static InteropHelpers()
		{
			Bootstrap.Ⴃ();
		}

		[System.Security.SecuritySafeCritical]
		internal static bool IsMismatch(IntPtr left, nint right, char unused1, char unused2)
		{
			return left != right;
		}

		[System.Security.SecuritySafeCritical]
		internal static ListView.ListViewItemCollection GetListViewItems(ListView listView, char unused1, char unused2)
		{
			return listView.Items;
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetCheckState(CheckBox checkBox, CheckState state, char unused1, char unused2)
		{
			checkBox.CheckState = state;
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetBalloonTitle(NotifyIcon notifyIcon, string title, int unused1, char unused2)
		{
			notifyIcon.BalloonTipTitle = title;
		}

		[System.Security.SecuritySafeCritical]
		internal static bool IsItemSelected(ListViewItem item, char unused1, short unused2)
		{
			return item.Selected;
		}

		/// <summary>
		/// Holds one XmlNodeBase reference in a mutable field that callers set directly.
		/// </summary>
		internal sealed class ContextHolder
		{
			internal XmlNodeBase Context;

			internal ContextHolder()
			{
			}
		}
	}
}
