/*
 * Mirrors a remote folder tree over HTTP into a local folder. ReadFileList posts a fixed request
 * body and turns the XML reply into a SortedList of UserSettings3 entries keyed by location.
 * DownloadFiles walks that list: it recurses into entries flagged Enabled and fetches the rest
 * through DownloadFile. DownloadFile sends a conditional request and writes through SaveToFile,
 * which replaces the target only after the whole body has been copied. The trailing small members
 * each forward a single call or assignment.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration
{
	internal sealed class FileDownloader
	{
		/// <summary>
		/// A NotModified reply leaves the local file untouched. After a full download, the local
		/// last write time is set from a response header, so the next run's timestamp comparison
		/// has a value from the server.
		/// </summary>
		public static void DownloadFile(string url, string path, ClickBinder progress)
		{
			HttpWebRequest request = (HttpWebRequest)InputDialog.CreateWebRequest(url, 519, 'ȱ');
			LocalizedResources.SetCredentials(request, XorTransform.GetDefaultCredentials(887, '̨'), 274, 350);
			// The conditional timestamp is only sent when a local copy exists. A fresh file is
			// always fetched in full.
			if (MainForm2.PathExists(path, 'ǹ', 387))
			{
				ItemSet.SetIfModifiedSince(request, GetFileTimestamp(path), 13, 'E');
			}

			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException ex)
			{
				// With no response there is no status to check, such as when the connection itself
				// failed, so the exception goes up unchanged.
				if (ex.Response == null)
				{
					throw;
				}
				// HttpWebRequest reports a NotModified status as a WebException. That case is the
				// only one treated as success, and its response is closed before returning so the
				// connection is released.
				if (ControlHost.GetStatusCode((HttpWebResponse)ex.Response, 603, 'Ȑ') != HttpStatusCode.NotModified)
				{
					XmlAttributeReader.CloseResponse(ex.Response, 467, 'Ƿ');
					throw;
				}
				XmlAttributeReader.CloseResponse(ex.Response, 359, 'Ń');
				return;
			}

			Stream stream = null;
			try
			{
				stream = response.GetResponseStream();
				if (progress != null)
				{
					// The callback receives only the file name and runs before the body is read.
					progress(Path.GetFileName(path));
				}
				SaveToFile(stream, path);
				DateTime lastModified = Convert.ToDateTime(response.GetResponseHeader(ItemSet.LookupString(1999541873, 12, 4)));
				File.SetLastWriteTime(path, lastModified);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
				if (response != null)
				{
					response.Close();
				}
			}
		}

		/// <summary>
		/// The return value counts every file entry seen in the tree, including those skipped as
		/// current. Folder entries add their own subtree's count instead of one.
		/// </summary>
		public static int DownloadFiles(string url, string path, ClickBinder progress)
		{
			int count = 0;
			SortedList files = ReadFileList(url, false);
			IDictionaryEnumerator enumerator = (IDictionaryEnumerator)ComponentVersion.GetSortedListEnumerator(files, 64, 45);
			try
			{
				while (enumerator.MoveNext())
				{
					DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
					UserSettings3 item = (UserSettings3)entry.Value;
					// The check keeps each entry name to one path segment, so the concatenations
					// below stay inside path.
					if (!IsSingleName(item.Path))
					{
						continue;
					}
					// The target folder is created lazily, inside the loop. A listing with no
					// usable entries creates nothing.
					if (!MainForm2.PathExists(path, 'ʥ', 734))
					{
						Adler32Checksum.EnsureDirectory(path, 603, 626);
					}
					if (item.Enabled)
					{
						string folder = ResourceStrings.ConcatenateStrings(path, item.Path, DescriptionText.Decode(940089486, null, 1), 427, 498);
						count += DownloadFiles(item.Name, folder, progress);
					}
					else
					{
						count++;
						// Plain concatenation, so path needs a trailing separator: "C:\data\" plus
						// "a.txt" gives "C:\data\a.txt".
						string file = string.Concat(path, item.Path);
						if (LocalizedResources.IsAfter(item.Updated, GetFileTimestamp(file), 64, 42))
						{
							DownloadFile(item.Name, file, progress);
						}
					}
				}
			}
			finally
			{
				// Disposes the enumerator only when it implements IDisposable, the same way
				// foreach does.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return count;
		}

		/// <summary>
		/// Builds the request in this order: headers, credentials, method, depth header, then
		/// content length and type. The length has to be set before the request stream is opened.
		/// </summary>
		public static SortedList ReadFileList(string url, bool recursive)
		{
			HttpWebRequest request = (HttpWebRequest)InputDialog.CreateWebRequest(url, 792, '̮');
			PathRootParser.AddHeader(PathRootParser.GetHeaders(request, 486, 'Ǔ'), DescriptionText.Decode(940089938, null, 6), 512, 'ɋ');
			LocalizedResources.SetCredentials(request, XorTransform.GetDefaultCredentials(151, 'È'), 201, 133);
			string body = DescriptionText.Decode(940089892, null, 1);
			Adler32Checksum.SetRequestMethod(request, DescriptionText.Decode(940090045, null, 0), 502, 'ǁ');
			if (recursive)
			{
				PathRootParser.AddHeader(PathRootParser.GetHeaders(request, 425, 'Ɯ'), DomainHelper.ResolveString(url, 3, 1621843825), 100, '/');
			}
			else
			{
				PathRootParser.AddHeader(PathRootParser.GetHeaders(request, 452, 'Ǳ'), DescriptionText.DecodeValue(1043016473, 2, null), 811, '͠');
			}
			UserSettings2.SetContentLength(request, PackageInfoWrapper.MeasureLength(body, 258, 257), 684, 'ˉ');
			PluginInfo.SetContentType(request, DomainHelper.ResolveString(null, 7, 1621843719), 757, 698);

			Stream requestStream = SettingChangedEventArgs.GetRequestStream(request, 949, 'Λ');
			// The body is encoded twice, once for the bytes and once for their count. Both
			// GetEncoding calls give 121 after the XOR (686 ^ 727 and 517 ^ 636), which selects
			// ASCII.
			ControlHost.WriteBytes(requestStream, Message.EncodeText(GetEncoding(686, '˗'), body, 117, 'S'), 0, Message.EncodeText(GetEncoding(517, 'ɼ'), body, 611, 'Ʌ').Length, 871, 850);
			UserSettings.CloseStream(requestStream, 979, 'Β');

			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			TextReader reader = new StreamReader(StyledLinkLabel.GetResponseBody(response, 760, 'ʇ'));

			StringBuilder text = new StringBuilder();
			char[] buffer = new char[1024];
			// Reads in 1024-char blocks until ReadBlock returns 0, collecting the whole reply
			// before parsing.
			int read = UserSettings3.ReadBlock(reader, buffer, 0, 1024, '̷', 870);
			while (read > 0)
			{
				ConfigException.AppendChars(text, buffer, 0, read, 'Ƶ', 404);
				read = UserSettings3.ReadBlock(reader, buffer, 0, 1024, 'ȡ', 624);
			}
			reader.Close();

			XmlDocument document = new XmlDocument();
			// With mode 42 and key 12, (12 ^ 42) - 37 = 1, so the text is parsed with LoadXml
			// rather than treated as a path.
			LoadXmlDocument(document, ResourceStrings2.FormatValue(text, 219, '\u009E'), 42, '\u000C');
			XmlNamespaceManager namespaces = new XmlNamespaceManager(CipherHelper.GetNameTable(document, 'ņ', 'Ŭ'));
			// The registered prefix lets the XPath queries below match names in the reply's
			// namespace.
			ImageBrowserForm.RegisterNamespace(namespaces, ItemSet.LookupString(1999540621, 8, 8), ResourceStrings2.DecodeString(null, 644006407, 2), 'Ϸ', 906);

			XmlNodeList displayNames = LocalSettings.SelectXmlNodes(document, ProductDescriptor.DecodeLookupString(null, 2, 749893567), namespaces, '͍', 819);
			XmlNodeList collections = LocalSettings.SelectXmlNodes(document, ResourceStrings2.DecodeString(null, 644006907, 7), namespaces, 'ĝ', 355);
			XmlNodeList modifiedDates = LocalSettings.SelectXmlNodes(document, ItemSet.LookupString(1999540636, 7, 5), namespaces, 'ů', 273);
			XmlNodeList locations = document.SelectNodes(RegistryInstallInfo.DecryptString('u', 1640684451, null, 8), namespaces);

			SortedList list = new SortedList();
			// Every entry of the listing has its location; its other values are taken from the
			// same entry, as an entry such as a folder may lack one of them.
			for (int i = 0; i < locations.Count; i++)
			{
				XmlNode entry = locations[i].ParentNode;
				string location = locations[i].InnerText.ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 7, 749893257))).TrimEnd(new char[] { '/' });
				string requested = url.ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 6, 749893256))).TrimEnd(new char[] { '/' });
				if (location == requested)
				{
					continue;
				}

				UserSettings3 item = new UserSettings3();
				item.Path = GetEntryText(displayNames, entry);
				// Missing text gives null, and Convert.ToInt32(null) is 0, so such an entry counts
				// as not Enabled.
				item.Enabled = Convert.ToBoolean(Convert.ToInt32(GetEntryText(collections, entry)));
				item.Name = locations[i].InnerText;
				item.Updated = Convert.ToDateTime(GetEntryText(modifiedDates, entry));
				// SortedList.Add throws on a duplicate location.
				list.Add(item.Name, item);
			}
			return list;
		}

		/// <summary>
		/// The response is closed on both paths, including the error response inside a
		/// WebException.
		/// </summary>
		public static DateTime GetLastModified(string url)
		{
			HttpWebRequest request = (HttpWebRequest)InputDialog.CreateWebRequest(url, 215, 'á');
			Adler32Checksum.SetRequestMethod(request, RegistryInstallInfo.DecryptString('\u007F', 1640684453, null, 3), 687, 'ʘ');
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException ex)
			{
				if (ex.Response != null)
				{
					ex.Response.Close();
				}
				throw;
			}
			try
			{
				return Convert.ToDateTime(response.GetResponseHeader(ItemSet.LookupString(1999541873, 14, 4)));
			}
			finally
			{
				response.Close();
			}
		}

		private static void SaveToFile(Stream source, string path)
		{
			byte[] buffer = new byte[4096];
			Random random = new Random();
			string tempPath = string.Concat(XorTransform.ResolvePathValue(ItemSet.LookupString(1999540641, 6, 5), 'ͥ', 889), DescriptionText.Decode(940089484, null, 3));
			// Appends the part of path after the last match of the decoded separator, so the temp
			// name keeps the target's file name.
			tempPath = string.Concat(tempPath, DomainHelper.RemoveSubstring(path, 0, PluginInfo.FindLastIndex(path, DescriptionText.Decode(940089485, null, 2), 102, 106) + 1, 'ã', 157));
			// A random number is added to the temp name so that repeated downloads of the same
			// name get distinct temp files.
			int number = UserSettings3.NextRandom(random, 10000, 756, 660);
			tempPath = ResourceStrings.ConcatenateStrings(tempPath, number.ToString(), DescriptionText.Decode(940089998, null, 8), 122, 35);

			Stream file = ConfigException.OpenFile(tempPath, FileMode.Create, FileAccess.ReadWrite, 'Ǟ', 462);
			try
			{
				int read = ForwardingStream.ReadBytes(source, buffer, 0, 4096, 299, 312);
				while (read > 0)
				{
					file.Write(buffer, 0, read);
					read = source.Read(buffer, 0, 4096);
				}
			}
			catch
			{
				// A failed download leaves no partial temp file behind.
				file.Close();
				File.Delete(tempPath);
				throw;
			}
			file.Close();

			// The old file is deleted only after the new copy is complete, because File.Move fails
			// when the destination already exists.
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Move(tempPath, path);
		}

		/// <summary>
		/// Searches every node's ancestor chain, so the cost is nodes times depth for each entry.
		/// The first node found under entry wins.
		/// </summary>
		private static string GetEntryText(XmlNodeList nodes, XmlNode entry)
		{
			// The text of the node that lies inside entry, or null when entry holds none.
			foreach (XmlNode node in nodes)
			{
				for (XmlNode parent = node; parent != null; parent = parent.ParentNode)
				{
					if (parent == entry)
					{
						return node.InnerText;
					}
				}
			}
			return null;
		}

		private static bool IsSingleName(string name)
		{
			// Rejects null, empty, "." and "..". It also rejects names containing characters from
			// GetInvalidFileNameChars, which on Windows include both directory separators.
			return !string.IsNullOrEmpty(name)
				&& name != "."
				&& name != ".."
				&& name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		public static DateTime GetFileTimestamp(string path)
		{
			FileInfo fileInfo = new FileInfo(path);
			return FeedLoader.GetFileTime(fileInfo, 596, 'ȅ');
		}

		internal static void LoadXmlDocument(XmlDocument document, string source, short mode, char key)
		{
			// Only results 0 and 1 load anything. Any other key and mode pair leaves the document
			// empty.
			switch ((key ^ mode) - 37)
			{
				case 0:
					document.Load(source);
					break;
				case 1:
					document.LoadXml(source);
					break;
			}
		}

		internal static void SetDefaultValue(SettingsProperty property, object value, char mode, char key)
		{
			property.DefaultValue = value;
		}

		internal static Encoding GetEncoding(short selector, char key)
		{
			// Result 0 gives UTF8 and 1 gives ASCII. Any other value returns null.
			switch ((key ^ selector) - 120)
			{
				case 0:
					return Encoding.UTF8;
				case 1:
					return Encoding.ASCII;
				default:
					return null;
			}
		}

		internal static double GetTotalSeconds(ref TimeSpan span, char mode, char key)
		{
			return span.TotalSeconds;
		}

		internal static string GetResourceString(ResourceManager manager, string name, CultureInfo culture, int mode, char key)
		{
			return manager.GetString(name, culture);
		}

		internal static StringBuilder AppendFormatted(StringBuilder builder, string format, object first, object second, short mode, char key)
		{
			return builder.AppendFormat(format, first, second);
		}

		internal static void SetControlFont(Control control, Font font, char mode, char key)
		{
			control.Font = font;
		}

		/// <summary>
		/// XmlNodeList's indexer returns null for an index outside the list.
		/// </summary>
		internal static XmlNode GetNodeAt(XmlNodeList nodes, int index, int mode, short key)
		{
			return nodes[index];
		}

		internal static bool IsNewerVersion(Version first, Version second, int mode, char key)
		{
			// A strict comparison, so equal versions return false.
			return first > second;
		}

		internal static void SetTrayText(NotifyIcon icon, string text, int mode, short key)
		{
			icon.Text = text;
		}

		internal sealed class DateInfo
		{
			internal DateTime Modified;
			internal DateTime Accessed;
			internal DateTime Created;
		}

		/// <summary>
		/// Auto layout lets the runtime order these reference fields as it likes.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		internal struct VersionListLayout
		{
			internal ComponentVersion Component;
			internal Label Caption;
			internal ListView List;
			internal ColumnHeader FirstColumn;
			internal ColumnHeader SecondColumn;
			internal ColumnHeader ThirdColumn;
		}
	}
}
