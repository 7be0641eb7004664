/*
 * Reads an XML attribute's value as a string, with a caller-supplied fallback, and wraps closing a
 * web response and reading a font's style.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Xml;

namespace App.Configuration
{
	internal sealed partial class XmlAttributeReader
	{
		internal static string ReadAttribute(XmlNode node, string name, string defaultValue)
		{
			object attribute = UserSettings3.FindAttribute(MessageDialogs.GetXmlAttributes(node, 'η', 932), name, 747, 750);

			// Any lookup result that is not an XmlAttribute, including null, returns defaultValue.
			// ServiceConfig passes null for the timeout and restart attributes, so its preset
			// defaults survive when those attributes are absent.
			if (null == (attribute as XmlAttribute))
				return defaultValue;

			return (attribute as XmlAttribute).Value;
		}

		[System.Security.SecuritySafeCritical]
		static XmlAttributeReader() { Bootstrap.Initialize(); }
		
	    
    [System.Security.SecuritySafeCritical]
    internal static void CloseResponse(System.Net.WebResponse response, int unused1, char unused2)
    {
      response.Close();
    }
    	
    [System.Security.SecuritySafeCritical]
    internal static System.Drawing.FontStyle GetFontStyle(System.Drawing.Font font, int unused1, char unused2)
    {
      return font.Style;
    }
	}
}
