using System.IO;
using System.Net;
using System.Security;

namespace App.Configuration
{
	internal static class ResourceStrings2
	{
		// The program's resource texts are not in the sources and carry no key for the hidden-string
		// stand-in: each gives its own name in their place.
		internal static string ResourceText01 => nameof(ResourceText01);

		internal static string ResourceText07() => nameof(ResourceText07);

		internal static string ResourceText10() => nameof(ResourceText10);

		internal static string DecodeString(object unused1, int key, int unused2) => HiddenText.Get(key);

		[SecuritySafeCritical]
		internal static string FormatValue(object value, int unused1, char unused2)
		{
			return value.ToString();
		}

		[SecuritySafeCritical]
		internal static object OpenResourceStream(WebClient client, string url, int unused1, char unused2)
		{
			return client.OpenRead(url);
		}
	}
}
