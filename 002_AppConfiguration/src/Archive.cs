using System.Configuration;
using System.Net;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	internal sealed class Archive
	{
		/// <summary>
		/// Save writes back only user-scoped settings; application-scoped values are read-only.
		/// </summary>
		[SecuritySafeCritical]
		internal static void SaveSettings(ApplicationSettingsBase settings, int unused1, int unused2)
		{
			settings.Save();
		}

		/// <summary>
		/// Read from the company attribute of the entry assembly.
		/// </summary>
		[SecuritySafeCritical]
		internal static string GetCompanyName(int unused1, int unused2)
		{
			return Application.CompanyName;
		}

		/// <summary>
		/// Returns the client's live collection, so headers added to it go with later requests of
		/// that client.
		/// </summary>
		[SecuritySafeCritical]
		internal static WebHeaderCollection GetHeaders(WebClient client, int unused1, int unused2)
		{
			return client.Headers;
		}
	}
}
