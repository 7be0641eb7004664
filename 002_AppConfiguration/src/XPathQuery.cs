using System;
using System.IO;
using System.Security;
using System.Xml;

namespace App.Configuration
{
	internal static class XPathQuery
	{
		[Serializable]
		internal struct DataRecord
		{
			internal int Ⴈ;
			internal string Ⴍ;
		}

		[SecuritySafeCritical]
		internal static object SelectElement(XmlElement element, string xpath, int unused1, int unused2)
		{
			// Null when nothing matches; otherwise the first match in document order.
			return element.SelectSingleNode(xpath);
		}

		[SecuritySafeCritical]
		internal static object SelectSingleNode(XmlElement element, string xpath, int unused1, int unused2)
		{
			return element.SelectSingleNode(xpath);
		}

		[SecuritySafeCritical]
		internal static int ReadByte(Stream stream, char unused1, int unused2)
		{
			// Gives the byte as 0 to 255, or -1 at the end of the stream.
			return stream.ReadByte();
		}
	}
}
