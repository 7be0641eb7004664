using System.Security;
using System.Xml;

namespace App.Configuration
{
	internal sealed class ImageBrowserForm
	{
		/// <summary>
		/// Prefixes must be registered before the XPath queries that use them are run.
		/// </summary>
		[SecuritySafeCritical]
		internal static void RegisterNamespace(XmlNamespaceManager namespaces, string prefix, string uri, char unused1, int unused2)
		{
			namespaces.AddNamespace(prefix, uri);
		}
	}
}
