using System.Security;

namespace App.Configuration
{
	internal static class UrlBuilder
	{
		/// <summary>
		/// The caller picks the query text that starts with '?' or '&amp;' from whether the address
		/// already has a query; this only joins the two.
		/// </summary>
		[SecuritySafeCritical]
		internal static string Append(string url, string query, int unused1, int unused2)
		{
			return string.Concat(url, query);
		}
	}
}
