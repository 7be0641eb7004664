/*
 * Builds an update description by downloading an XML document with a WebClient and copying the
 * first matching element's text for each field. Most values are stored in a shared record object,
 * while the version, install directory and checksum are kept in their own fields. Load is the only
 * public way to create an instance: it reads one document and, while that document names a
 * non-empty redirect, reads the redirect target into a fresh instance and keeps that instead. The
 * version checks parse stored strings into System.Version and report false whenever parsing or
 * comparison throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace App.Configuration
{
	public class UpdateInfo
	{
		private string latestVersion;
		private string installDirectory;
		private string checksum;
		/// <summary>
		/// Holds every value not kept in a field above, plus the loaded XmlDocument and the
		/// component list. It is created in the private constructor, so the property setters and
		/// ReadDocument always have a record to write into.
		/// </summary>
		private ResultStream.UpdateRecord record;

		// Properties
		public string LatestVersion
		{
			get
			{
				return this.latestVersion;
			}
			set
			{
				this.latestVersion = value;
			}
		}
		// properties
		public string ProductName
		{
			get { return record.ProductName; }
			set { record.ProductName = value; }
		}
		//properties
		public string InstallDirectory
		{
			get { return installDirectory; }
			set { installDirectory = value; }
		}
		// Properties
		public string ProductTitle
		{
			get
			{
				return this.record.ProductTitle;
			}
			set
			{
				this.record.ProductTitle = value;
			}
		}
		// Properties
		public string DownloadUrl
		{
			get
			{
				return this.record.DownloadUrl;
			}
			set
			{
				this.record.DownloadUrl = value;
			}
		}
		//Properties
		public string Publisher
		{
			get { return record.Publisher; }
			set { record.Publisher = value; }
		}
		// Properties
		public string Changes
		{
			get
			{
				return this.record.Changes;
			}
			set
			{
				this.record.Changes = value;
			}
		}
		//Properties
		public string Checksum
		{
			get { return checksum; }
			set { checksum = value; }
		}
		//properties
		private String RedirectUrl
		{
			// Private because it is only written by ReadDocument and read through HasRedirect in
			// Load's loop.
			get { return record.RedirectUrl; }
			set { record.RedirectUrl = value; }
		}
		// Properties
		public DateTime ReleaseDate
		{
			get
			{
				// Not stored: each get passes record.SourceUrl to a helper. After redirects, that
				// is the path of the last document read.
				return FileDownloader.GetLastModified(record.SourceUrl);
			}
		}
		//Methods
		internal Credentials[] ToFileEntries()
		{
			// Returns null rather than an empty array when no components were parsed, so callers
			// must check for null.
			if (record.Components.Count > 0)
				return record.Components.ToArray();
			return null;
		}

		//METHODS
		internal Credentials FindComponent(String verpath)
		{
			// Linear search in insertion order that passes OrdinalIgnoreCase to the comparison
			// helper. The first match wins, and null means none matched.
			foreach (Credentials version in record.Components)
				if (ControlHelper2.TextEquals(version.GetPassword(), verpath, StringComparison.OrdinalIgnoreCase, 241, '\u0089'))
					return version;

			return null;
		}
		//Default Constructor
		private UpdateInfo()
		{
			record = new ResultStream.UpdateRecord();
			record.Components = new List<Credentials>();
		}
		//STATIC FACTORY 

		/// <summary>
		/// Constructs an UpdateInfo object from an xml document, following any redirection it names.
		/// </summary>
		public static UpdateInfo Load(String xmlpath, String encryption_key, System.Version localversion)
		{
			// For example, if document A redirects to B and B has no redirect, the instance read
			// from B is returned. Nothing from A is kept, and every hop reuses the same key and
			// local version.
			UpdateInfo info = new UpdateInfo();
			info.ReadDocument(xmlpath, encryption_key, localversion);

			while (info.HasRedirect)
			{
				UpdateInfo temp = new UpdateInfo();
				temp.ReadDocument(info.RedirectUrl, encryption_key, localversion);
				info = temp;
			}

			return info;
		}
		private void ReadDocument(String xmlpath, String encryption_key, System.Version localversion)
		{
			// Recorded before downloading so that ReleaseDate refers to this path, not to the
			// query-extended url built below.
			record.SourceUrl = xmlpath;
			System.Net.WebClient webclient = new System.Net.WebClient();
			string url = xmlpath;
			// Appends one of two formatted suffixes carrying localversion to the request url.
			// Which one is chosen depends on a text match against the original path.
			if (FeedLoader.MatchText(url, ResourceDecoder.DecodeText(1043016511, 0, null), '\u0080', 211))
				url = UrlBuilder.Append(url, LocalizedResources.FormatString(ResourceDecoder.LookupText(940090244, null, 2), localversion, 368, 259), 773, 825);
			else
				url = UrlBuilder.Append(url, LocalizedResources.FormatString(ProductDescriptor.DecodeLookupString(null, 2, 749893500), localversion, 364, 287), 101, 89);

			string content;
			// One branch reads the response stream as plain text. The other fetches bytes with the
			// key and decodes them.
			if (SystemHelpers.IsBlank(encryption_key, 'ǩ', 434))
			{
				using (Stream xmlstream = ResourceStrings2.OpenResourceStream(webclient, url, 9, 'P') as Stream)
				{
					content = (string)PathRootParser.ReadAllText(new StreamReader(xmlstream), 210, 255);
				}
			}
			else
			{
				// The key string is converted to bytes with a helper-chosen encoding. The header
				// is added to the client before DownloadData, so it is sent with that request.
				byte[] key = Message.EncodeText(FileDownloader.GetEncoding(462, 'ƶ'), encryption_key, 312, 'Ğ') as byte[];
				ControlHost.AddNameValue(Archive.GetHeaders(webclient, 109, 106), ItemSet.LookupString(1999541987, 8, 3), RegistryInstallInfo.DecryptString('ú', 1640683648, null, 6), 605, 'ȡ');
				byte[] file = SecureDownloader.DownloadData(webclient, url, key, 394, 469) as byte[];
				content = (string)ProductDescriptor.DecodeBytes(FileDownloader.GetEncoding(72, '0'), file, 871, 828);
			}
			record.Document = new System.Xml.XmlDocument();
			FileDownloader.LoadXmlDocument(record.Document, content, 533, 'ȳ');

			// The narrower element elem is set only when ComputeSize returns 4 or 8. Otherwise it
			// stays null, and every FindNodes call below searches the whole document.
			System.Xml.XmlElement root = ControlHelper2.GetDocumentElement(record.Document, 765, 'ˤ') as XmlElement;
			System.Xml.XmlElement elem = null;
			if (MainForm2.ComputeSize(271, 381) == 4)
				elem = XPathQuery.SelectElement(ControlHelper2.GetDocumentElement(record.Document, 544, 'ȹ'), RegistryInstallInfo.DecryptString('Y', 1640684291, null, 1), 515, 593) as XmlElement;
			else if (MainForm2.ComputeSize(850, 800) == 8)
				elem = XPathQuery.SelectElement(ControlHelper2.GetDocumentElement(record.Document, 662, 'ʏ'), ResourceStrings2.DecodeString(null, 644006483, 7), 854, 772) as XmlElement;

			XmlNodeList product_name_list = FindNodes(ItemSet.LookupString(1999542005, 15, 4), elem, root);
			XmlNodeList install_directory_list = FindNodes(ResourceStrings2.DecodeString(null, 644006477, 7), elem, root);
			XmlNodeList latest_version_list = FindNodes(ProductDescriptor.DecodeLookupString(null, 8, 749893479), elem, root);
			XmlNodeList product_title_list = FindNodes(ResourceDecoder.DecodeText(1043016482, 1, null), elem, root);
			XmlNodeList download_url_list = FindNodes(ResourceDecoder.LookupText(940090263, null, 0), elem, root);
			XmlNodeList publisher_list = FindNodes(DomainHelper.ResolveString(encryption_key, 0, 1621843960), elem, root);
			XmlNodeList checksum_list = FindNodes(RegistryInstallInfo.DecryptString('3', 1640684289, null, 5), elem, root);
			XmlNodeList redirect_list = FindNodes(ItemSet.LookupString(1999541767, 5, 7), elem, root);
			XmlNodeList changes_list = FindNodes(ResourceStrings2.DecodeString(xmlpath, 644006455, 2), elem, root);
			XmlNodeList component_list = FindNodes(ProductDescriptor.DecodeLookupString(null, 6, 749893462), elem, root);

			// Fields are filled when both a product name and a latest version exist, or when a
			// redirect exists. A document holding only a redirect therefore enters this branch
			// with an empty ProductName, and Load then follows the redirect.
			if ((ItemSet.GetNodeCount(product_name_list, 310, 'Ĭ') > 0 && ItemSet.GetNodeCount(latest_version_list, 964, 'Ϟ') > 0)
				|| ItemSet.GetNodeCount(redirect_list, 491, 'Ǳ') > 0)
			{
				if (ItemSet.GetNodeCount(product_name_list, 862, '\u0344') > 0)
					ProductName = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(product_name_list, 0, 879, 819), 972, 1001);
				else
					ProductName = string.Empty;

				if (ItemSet.GetNodeCount(install_directory_list, 421, 'ƿ') > 0)
					InstallDirectory = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(install_directory_list, 0, 923, 967), 222, 251);
				else
					InstallDirectory = string.Empty;

				if (ItemSet.GetNodeCount(latest_version_list, 11, '\u0011') > 0)
					LatestVersion = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(latest_version_list, 0, 128, 220), 907, 942);
				else
					LatestVersion = RegistryInstallInfo.DecryptString('\u0012', 1640684174, null, 5);

				if (ItemSet.GetNodeCount(product_title_list, 191, '¥') > 0)
					ProductTitle = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(product_title_list, 0, 935, 1019), 885, 848);
				else
					ProductTitle = string.Empty;

				if (ItemSet.GetNodeCount(download_url_list, 943, 'ε') > 0)
					DownloadUrl = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(download_url_list, 0, 255, 163), 967, 994);
				else
					DownloadUrl = RegistryInstallInfo.DecryptString('Þ', 1640684173, null, 6);

				if (ItemSet.GetNodeCount(publisher_list, 15, '\u0015') > 0)
					Publisher = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(publisher_list, 0, 228, 184), 697, 668);
				else
					Publisher = null;

				if (ItemSet.GetNodeCount(checksum_list, 722, 'ˈ') > 0)
					Checksum = MinSizeButton.GetNodeText(FileDownloader.GetNodeAt(checksum_list, 0, 820, 872), 386, 423);
				else
					Checksum = null;

				// Reads Count and InnerText directly. A non-empty value here makes HasRedirect
				// true and keeps Load looping.
				this.RedirectUrl = redirect_list.Count > 0 ? redirect_list[0].InnerText : null;

				this.Changes = changes_list.Count > 0 ? changes_list[0].InnerText : null;

				// Each component element must contain all three child tags. The first occurrence
				// of each is used, and a component missing any of them is skipped silently.
				foreach (System.Xml.XmlElement element in component_list)
				{
					// A null context makes FindNodes search only inside this component element,
					// not the whole document.
					XmlNodeList gl = FindNodes(ProductDescriptor.DecodeLookupString(null, 6, 749893452), null, element);
					XmlNodeList hh = FindNodes(ResourceStrings2.DecodeString(null, 644006446, 3), null, element);
					XmlNodeList temp = FindNodes(ItemSet.LookupString(1999541791, 6, 0), null, element);
					if (gl.Count > 0)
					{
						if (hh.Count > 0)
						{
							if (temp.Count > 0)
							{
								// The constructor receives the third lookup's text first, then the
								// first and the second, followed by false.
								record.Components.Add(new Credentials(
									temp[0].InnerText,
									gl[0].InnerText,
									hh[0].InnerText
									, false));
							}
						}
					}
				}
			}
			else
			{
				// Resets the scalar fields. Because RedirectUrl becomes null, Load stops here, and
				// the component list stays as the constructor left it (empty).
				ProductName = string.Empty;
				LatestVersion = RegistryInstallInfo.DecryptString('¢', 1640684172, null, 7);
				ProductTitle = string.Empty;
				DownloadUrl = RegistryInstallInfo.DecryptString('J', 1640684175, null, 4);
				Publisher = null;
				Checksum = null;
				this.RedirectUrl = null;
				this.Changes = null;
			}
		}
		/// <summary>
		/// The first argument is matched as an element tag name, not evaluated as XPath.
		/// Descendants of Context are preferred when at least one matches; otherwise every match
		/// under root is returned.
		/// </summary>
		private System.Xml.XmlNodeList FindNodes(String xpath, System.Xml.XmlElement Context, System.Xml.XmlElement root)
		{
			if (Context != null)
			{
				XmlNodeList xml = Context.GetElementsByTagName(xpath);
				if (ItemSet.GetNodeCount(xml, 58, ' ') > 0)
					return xml;
			}
			return root.GetElementsByTagName(xpath);
		}
		//Version Comperator Methods
		/// <summary>
		/// Check if the latest version is newer than LocalVersion
		/// </summary>

		public bool IsNewerThan(System.Version LocalVersion)
		{
			try
			{
				// new System.Version throws on null or malformed text, for example "abc". The
				// catch turns that, or any failure in the comparison, into false.
				return FileDownloader.IsNewerVersion(new System.Version(LatestVersion)
				, LocalVersion, 930, 'Ϲ');
			}
			catch { return false; }
		}
		/// <summary>
		/// Check if the version held in DownloadUrl is newer than LocalVersion
		/// </summary>


		public bool IsAtLeast(System.Version LocalVersion)
		{
			try
			{
				// Parses DownloadUrl, not LatestVersion, as a version. Text that is not in version
				// form throws, and the result is then false.
				return FileDownloader.IsNewerVersion(new System.Version(DownloadUrl), LocalVersion, 878, '̵');
			}
			catch { return false; }
		}

		//Validation Methods
		public bool HasProductName
		{
			// Tests record.ProductTitle, the value behind the ProductTitle property.
			get { return record.ProductTitle != null && PackageInfoWrapper.MeasureLength(record.ProductTitle, 314, 313) > 0; }
		}
		private bool HasRedirect
		{
			// Checks for null first, so the length helper only ever receives a non-null string.
			get { return record.RedirectUrl != null && PackageInfoWrapper.MeasureLength(record.RedirectUrl, 78, 77) > 0; }
		}
		internal bool HasInstallDirectory()
		{
			return installDirectory != null && PackageInfoWrapper.MeasureLength(installDirectory, 572, 575) > 0;
		}


		[System.Security.SecuritySafeCriticalAttribute()]
		static UpdateInfo()
		{
			// Runs once, before the first use of the type, which includes the first call to Load.
			Bootstrap.Initialize();
		}

		#region SecurityDelegates
		[System.Security.SecuritySafeCritical]
		internal static void ProcessHelper(System.Diagnostics.ProcessStartInfo this_param, String fileName, int run, char once)
		{
			// Only assigns FileName; the run and once arguments are ignored.
			this_param.FileName = fileName;
		}

		[System.Security.SecuritySafeCritical]
		internal static void ႷႤ(System.Windows.Forms.Control control, int unused1, int unused2)
		{
			// Calls SuspendLayout on the given control; both integer arguments are ignored.
			control.SuspendLayout();
		}

		[System.Security.SecuritySafeCritical]
		internal static void ႷႳ(System.Windows.Forms.ListViewItem item, object tag, int unused1, char unused2)
		{
			// Stores tag in the item's Tag; the last two arguments are ignored.
			item.Tag = tag;
		}
		#endregion
	}
}
