using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// This class represents the AutoUpdaterConfig.xml that comes with a component/project that needs updating.
	/// It contains the reference to the update server URL.
	/// </summary>
	public class XmlConfigFile
	{
		private string _Path        = "";
		private string _Application = "";
		private string _Server      = "";
		private ConfigMode _Force;
        /// <summary>
        /// Creates a new config locator based on a default naming convention
        /// </summary>
        public XmlConfigFile() : this(DescriptionText.GetString(1043016268, 3, null), null)
        {
        }
        /// <summary>
        /// Creates a new config locator based on provided config filename 
        /// and optional expected path on disk.
        /// </summary>
        /// <param name="application">Override name of confg file (if not given default calculated name is used)</param>
        /// <param name="path">Override expected Path on disk (if not given the directory of the calling assembly is used)</param>
        public XmlConfigFile(string application, string path)
        {
			// A null name falls back to the fixed file name. A null path falls back to the
			// caller's directory.
			if (application == null)
				application = "AutoUpdaterConfig.xml";
			if (path == null)
			{
				// GetCallingAssembly names the assembly that called this constructor, so the
				// folder searched depends on who creates the object.
				Assembly a = Assembly.GetCallingAssembly();
				path = GetApplicationDir(a);
			}
			// Throws ConfigException when neither the folder nor its parent holds the file, so a
			// constructed object always has a file to load.
			_Path = GetPath(path,application);
			
			Load(_Path);
        }
		/// <summary>
		/// The name of deployed application eg. what application should the Updater update
		/// </summary>
		public string SettingName
		{
			get
			{
				return _Application;
			}
			set
			{
				_Application = value;
			}
		}
		/// <summary>
		/// The URL to the provider of Update Information 
		/// </summary>
		public string Description
		{
			get
			{
				return _Server;
			}
			set
			{
				_Server=value;
			}
		}
		/// <summary>
		/// Information about whether or not the updater should force an update
		/// </summary>
		public ConfigMode Mode
		{
			get
			{
				return _Force;
			}
			set
			{
				_Force = value;
			}
		}
		/// <summary>
		/// Location derived from the directory of the configuration file and the application name; it cannot be set.
		/// </summary>
		public string ConfigLocation
		{
			get
			{
				// Read-only view built from the folder holding the file and SettingName; the empty
				// setter ignores any assigned value.
				return DomainHelper.CombinePath(UserSettings3.ParentDirectory(_Path, 745, '\u02D7'), SettingName, 466, '\u01F0') + DescriptionText.GetText(940089483, null, 4);
			}
			set
			{
			}
		}
		
		internal void SaveConfig()
		{
			XmlDocument xml     = new XmlDocument();
			XmlElement  element;
			XmlElement  feat;

			#region construction of the XML
			XmlElement  root    = xml.CreateElement("Config");
			xml.AppendChild(root);

			element = xml.CreateElement("Application");
			element.InnerText = SettingName;
			root.AppendChild(element);

			// Server is written only when set. After Load, a missing element leaves the initial
			// empty string, so an empty Server element is written back.
			if (Description != null )
			{
				element = xml.CreateElement("Server");
				element.InnerText = Description;
				root.AppendChild(element);
			}

			feat = xml.CreateElement("force");
			// Any mode other than Off is written as "true", the text Load reads as On.
			feat.InnerText = (Mode != ConfigMode.Off) ? "true" : "no";
			root.AppendChild(feat);

			#endregion construction of the XML

			FileInfo finfo = new FileInfo(_Path);

			// XmlDocument.Save fails on a read-only file, so the flag is cleared first. A missing
			// file is simply created.
			if (finfo.Exists && (finfo.Attributes & FileAttributes.ReadOnly) != 0)
			{
				finfo.Attributes &= ~FileAttributes.ReadOnly;
			}
			xml.Save(_Path);
		}

		private static string GetPath(string path, string fileName)
		{
			// Looks beside the given folder first, then one folder up. Both tried paths go into
			// the error message.
			string candidate = DomainHelper.CombinePath(path, fileName, 505, '\u01DB');
			if (MainForm2.PathExists(candidate, '\u03A1', 987))
			{
				return candidate;
			}
			string tried = candidate;
			candidate = DomainHelper.CombinePath(SettingChangedEventArgs.GetEntryName(WinApiHelpers.GetParentDirectory(path, '\u010E', '\u0126'), 61, '\''), fileName, 931, '\u0381');
			if (MainForm2.PathExists(candidate, '\u00BF', 197))
			{
				return candidate;
			}
			tried = tried + ProductDescriptor.GetNewLine(931, '\u03B8') + candidate;
			throw new ConfigException(RegistryInstallInfo.DecryptString('z', 1640684199, null, 3) + fileName + DescriptionText.GetString(1043016352, 3, fileName) + tried);
		}

		private static string GetApplicationDir(Assembly assembly)
		{
			UriBuilder uri = new UriBuilder(ItemConverter.GetLocation(assembly, 793, '\u031D'));
			return System.IO.Path.GetDirectoryName(PluginInfo.GetUri(uri, 207, 213).LocalPath);
		}

		private void Load(string path)
		{
			XmlDocument xml = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			xml.XmlResolver = null;
			try 
			{
				xml.Load(path);
			} 
			catch(Exception e)
			{
				// Any load or parse failure is wrapped so callers only need to catch
				// ConfigException, with the cause kept as InnerException.
				throw new ConfigException(string.Concat("unable to load configuration file from '", path, "'"), e);
			}

			XmlNode node;

			SettingName = MinSizeButton.GetNodeText(xml.SelectSingleNode("Config/Application"), 743, 706);

			node = xml.SelectSingleNode("Config/Server");
			if (node != null)
			{
				Description = MinSizeButton.GetNodeText(node, 450, 487);
			} 

			node = xml.SelectSingleNode("Config/force");
			// A file without a force element means updates are forced.
			if (node == null)
			{
				Mode = ConfigMode.On;
			} else 
			{
				// Only the text "true", in any letter case, gives On; the culture is fixed so
				// lowercasing does not depend on the user's locale. Any other value gives Off.
				Mode = (MinSizeButton.GetNodeText(node, 186, 159).ToLower(new System.Globalization.CultureInfo("en")) == "true") ? ConfigMode.On : ConfigMode.Off;
			}
		}

		/// <summary>
		/// Thin wrapper. The two trailing arguments are ignored.
		/// </summary>
		[SecuritySafeCritical]
		internal static TimeSpan SecondsToTimeSpan(double seconds, short unusedA, char unusedB)
		{
			return TimeSpan.FromSeconds(seconds);
		}

		[SecuritySafeCritical]
		internal static void CloseForm(Form form, char unusedA, short unusedB)
		{
			form.Close();
		}

		public enum ConfigMode
		{
			Off = 0,
			On = 1
		}
	}
}
