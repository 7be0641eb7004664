using System.Security;
using System.Xml;

namespace App.Configuration
{
	internal sealed class XmlNodeSelector
	{
		[SecuritySafeCritical]
		internal static XmlNodeList SelectNodes(XmlNode node, string xpath, int unused1, int unused2)
		{
			// Matches come in document order; an invalid xpath throws XPathException.
			return node.SelectNodes(xpath);
		}
	}
}
