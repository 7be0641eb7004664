using System;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using Timer=System.Timers.Timer;

namespace App.Configuration
{
	/// <summary>
	/// A data object representing the update information for a given assembly.
	/// </summary>
	public class ServiceConfig
	{
		readonly string version;
		readonly string assemblyName;
		readonly string updateUrl;
		readonly string releaseNotesUrl;
		/// <summary>
		/// Holds the timeout in Position and the restart flag in IsActive; the constructor assigns
		/// both before any attribute is read.
		/// </summary>
		XmlNodeBase.Marker options;

		/// <summary>
		/// Internal constructor - Initializes a new instance of the <see cref="App.Configuration.ServiceConfig">ServiceConfig</see>
		/// class - only called by the assembly check routines.
		/// </summary>
		/// <param name="node">The "AssemblyInfo" XmlNode</param>
		internal ServiceConfig( XmlNode node )
		{
			// Defaults apply when the node lacks the attribute: 600000 ms is ten minutes, and a
			// restart is required unless the node says otherwise.
			const int defaultTimeout = 600000;
			options.Position = defaultTimeout;

			const bool defaultRestart = true;

			options.IsActive = defaultRestart;

			// Version and update URL default to null when absent, while name and release notes
			// default to empty strings, so callers must check the first two for null.
			version = XmlAttributeReader.ReadAttribute(node, ProductDescriptor.DecodeLookupString(null, 4, 749893447), null);
			assemblyName = XmlAttributeReader.ReadAttribute(node, DescriptionText.DecodeString(940089981, null, 7), String.Empty);
			updateUrl = XmlAttributeReader.ReadAttribute(node, DescriptionText.DecodeString(940089930, null, 4), null);

			releaseNotesUrl = XmlAttributeReader.ReadAttribute(node, RegistryInstallInfo.DecryptString('Ñ', 1640684363, null, 4), String.Empty);

			
			// Only a string result replaces the default; ReadAttribute returns the null default
			// when the attribute is absent, so the ten-minute timeout stays.
			object timeoutValue = XmlAttributeReader.ReadAttribute(node, ResourceStrings2.DecodeString(null, 644006410, 1), null);
			
			if (timeoutValue is string)
			{
				int timeout = WinApiHelpers.ParseInt((string)timeoutValue, 399, 452);
				options.Position = timeout;
			}

			// As with the timeout, a missing attribute yields null and the restart default of true
			// is kept.
			var restartValue = XmlAttributeReader.ReadAttribute(node, RegistryInstallInfo.DecryptString('¤', 1640684369, null, 8), null);
			
			if (restartValue is string)
			{
				bool restart = Bootstrap.ParseBoolean(restartValue as String, 679, 661);
				options.IsActive = restart;
			}
		}

		/// <summary>
		/// The version of the assembly that is available to be downloaded.
		/// </summary>
		public string Version
		{
			get
			{
				return version;
			}
		}

		/// <summary>
		/// The name of the assembly.
		/// </summary>
		public string AssemblyName
		{
			get
			{
				return assemblyName;
			}
		}

		/// <summary>
		/// The URL of the update file.
		/// </summary>
		public string UpdateUrl
		{
			get
			{
				return updateUrl;
			}
		}

		/// <summary>
		/// The URL of the release notes for the updated version.
		/// </summary>
		public string ReleaseNotesUrl
		{
			get
			{
				return releaseNotesUrl;
			}
		}

		/// <summary>
		/// Gets the connection timeout, in milliseconds.
		/// </summary>
		/// <value>The connection timeout, in milliseconds.</value>
		public int ConnectionTimeout
		{
			get
			{
				return options.Position;
			}
		}

		/// <summary>
		/// Gets if the update should require the user to re-start the application.
		/// </summary>
		/// <value><c>true</c> if the update should require the application to be re-started; otherwise, <c>false</c>.</value>
		public bool RequiresApplicationRestart
		{
			get
			{
				return options.IsActive;
			}
		}
		
		/// <summary>
		/// Runs Bootstrap.Initialize once before any member of this type is first used.
		/// </summary>
		[System.Security.SecuritySafeCritical]
    static ServiceConfig() { Bootstrap.Initialize(); }

    /// <summary>
    /// Blocks until the monitor on lockObject is pulsed; the caller must already hold that lock or
    /// Monitor.Wait throws.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static bool WaitForPulse(object lockObject, short unused1, int unused2)
    {
      return System.Threading.Monitor.Wait(lockObject);
    }

    [System.Security.SecuritySafeCritical]
    internal static void SetRightToLeft(System.Windows.Forms.Form form, bool rightToLeftLayout, short unused1, short unused2)
    {
      form.RightToLeftLayout = rightToLeftLayout;
    }
			
    [System.Security.SecuritySafeCritical]
    internal static System.Text.StringBuilder AppendFormatted(System.Text.StringBuilder builder, string format, object argument, char unused1, int unused2)
    {
      return builder.AppendFormat(format, argument);
    }
			
    [System.Security.SecuritySafeCritical]
    internal static void SetImageIndex(System.Windows.Forms.ListViewItem item, int imageIndex, short unused1, char unused2)
    {
      item.ImageIndex = imageIndex;
    }
  }

}
