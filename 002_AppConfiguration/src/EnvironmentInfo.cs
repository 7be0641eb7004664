/*
 * Reads a path string from a registry value under the local machine hive and turns it into either
 * the version of the file at that path or the string that UserSettings3.ParentDirectory derives
 * from it. Both public paths go through ReadRegistryPath, so each call opens the registry again.
 * The remaining members each forward to a single framework member and ignore their trailing
 * arguments.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App.Configuration
{
	internal sealed class EnvironmentInfo
	{
		[System.Security.SecuritySafeCritical]
		internal static int CompareVersions(System.Version left, System.Version right, short unusedShort, int unusedInt)
		{
			// Components are compared numerically, so 1.2 against 1.10 gives a negative result,
			// and a null right side gives a positive one.
			return left.CompareTo(right);
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetDock(System.Windows.Forms.Control control, System.Windows.Forms.DockStyle dock, short unusedShort, int unusedInt)
		{
			control.Dock = dock;
		}

		/// <summary>
		/// Returns null when the registry value is absent or not a string, when PathExists rejects
		/// the path, or when the version text does not parse.
		/// </summary>
		internal static System.Version GetFileVersion()
		{
			object path = ReadRegistryPath();
			if (!(path is string))
			{
				return null;
			}
			if (!MainForm2.PathExists((string)path, 'Ǥ', 414))
			{
				return null;
			}
			object versionInfo = StringUtil.GetVersionInfo((string)path, 'g', 'Y');
			// A file without a numeric file version also gives null.
			System.Version version;
			System.Version.TryParse((versionInfo as FileVersionInfo).FileVersion, out version);
			return version;
		}

		[System.Security.SecuritySafeCritical]
		internal static System.Windows.Forms.DialogResult ShowDialogResult(System.Windows.Forms.Form form, short unusedShort, char unusedChar)
		{
			return form.ShowDialog();
		}

		/// <summary>
		/// Unlike GetFileVersion, this does not check that the path exists before deriving from it.
		/// </summary>
		internal static string GetStringValue()
		{
			object path = ReadRegistryPath();
			if (!(path is string))
			{
				return null;
			}
			return UserSettings3.ParentDirectory((string)path, 627, 'ɍ');
		}

		/// <summary>
		/// The key is disposed in the finally block even when a value is returned early, and a
		/// value that is not a string yields null.
		/// </summary>
		private static string ReadRegistryPath()
		{
			RegistryKey key = RegistryAccess.OpenSubKey(Registry.LocalMachine, ItemSet.LookupString(1999541801, 3, 3), 331, 256) as RegistryKey;
			try
			{
				if (key != null)
				{
					string value = TrayController.ReadRegistryValue(key, string.Empty, '͋', 'ͅ') as string;
					if (value != null)
					{
						return value;
					}
				}
			}
			finally
			{
				if (key != null)
				{
					((IDisposable)key).Dispose();
				}
			}
			return null;
		}

		[System.Security.SecuritySafeCritical]
		internal static System.Version GetOsVersion(System.OperatingSystem operatingSystem, short unusedShort, char unusedChar)
		{
			return operatingSystem.Version;
		}

		[System.Security.SecuritySafeCritical]
		internal static string JoinStrings(string first, string second, string third, string fourth, char unusedChar1, char unusedChar2)
		{
			// Null parts act as empty strings, so "a", null, "b", "c" gives "abc".
			return first + second + third + fourth;
		}
	}
}
