using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace App.Configuration
{
	/// <summary>
	/// An entry whose program is found through the default value of a key in the local-machine
	/// registry hive, named by the entry's key: the value is the path of the program file.
	/// </summary>
	internal class RegistryInstallInfo : XmlNodeBase
	{
		private readonly string title;
		private readonly string description;
		private readonly string key;
		private readonly string value;
		private readonly bool enabled;
		private readonly string path;
		private readonly string[] partners;

		internal RegistryInstallInfo(string title, string description, string key, bool enabled, ArgumentKind kind, string path, string[] partners, ArgumentMode mode)
			: this(title, description, key, null, null, enabled, kind, path, partners, mode)
		{
		}

		/// <summary>
		/// The kind and the modes are not used by any member.
		/// </summary>
		internal RegistryInstallInfo(string title, string description, string key, string value, ArgumentMode[] modes, bool enabled, ArgumentKind kind, string path, string[] partners, ArgumentMode mode)
		{
			this.title = title;
			this.description = description;
			this.key = key;
			this.value = value;
			this.enabled = enabled;
			this.path = path;
			this.partners = partners;
		}

		internal override string GetTitle()
		{
			return title;
		}

		internal override string GetDescription()
		{
			return description;
		}

		internal override string GetKey()
		{
			return key;
		}

		protected override string GetValueText()
		{
			return value;
		}

		internal override bool IsEnabled()
		{
			return enabled;
		}

		internal override bool IsVisible()
		{
			return true;
		}

		internal override bool IsReadOnly()
		{
			return GetVersion() != null;
		}

		internal override Version GetVersion()
		{
			string file = ReadRegistryPath();
			if (file == null || !File.Exists(file))
			{
				return null;
			}
			// A program file without a numeric file version counts as not installed.
			Version version;
			Version.TryParse(FileVersionInfo.GetVersionInfo(file).FileVersion, out version);
			return version;
		}

		internal override string GetSource()
		{
			string file = ReadRegistryPath();
			if (file == null)
			{
				return null;
			}
			return Path.GetDirectoryName(file);
		}

		internal override ComponentVersion GetParent()
		{
			return new ComponentVersion(GetVersion(), string.Empty);
		}

		internal override void SetParent(ComponentVersion version)
		{
			// The version in use is the registered program file; it cannot be switched.
			throw new NotSupportedException();
		}

		internal override ComponentVersion[] GetChildren()
		{
			return new ComponentVersion[] { GetParent() };
		}

		internal override string GetPath()
		{
			return path;
		}

		internal override bool IsCompatibleWith(XmlNodeBase other)
		{
			// Only the entries whose titles are listed may be combined with this one.
			return partners != null && Array.IndexOf(partners, other.GetTitle()) >= 0;
		}

		private string ReadRegistryPath()
		{
			using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(key))
			{
				return registryKey == null ? null : registryKey.GetValue(string.Empty) as string;
			}
		}

		internal static string DecryptString(char unused1, int key, object unused2, int unused3) => HiddenText.Get(key);

		internal sealed class RegistryUtil
		{
			internal bool IsEnabled;
		}
	}
}
