/*
 * Loads an XML file from a directory and fills two arrays: attribute values taken from one set of
 * nodes, and ServiceConfig objects built from another set. The properties give empty arrays until
 * a load has stored results. A later load replaces them, but a missing file leaves earlier results
 * in place.
 */
using System;
using System.Collections;
using System.Xml;

namespace App.Configuration
{
	public class ItemLoader
	{
		internal static byte[] Blob = new byte[238];

		private string[] names;

		private ServiceConfig[] items;

		/// <summary>
		/// The names pass runs before the items pass. If a ServiceConfig constructor throws, Names
		/// already holds the new values while Items keeps its previous ones.
		/// </summary>
		public void LoadFromXml(string directory)
		{
			string path = DomainHelper.CombinePath(directory, RegistryInstallInfo.DecryptString('x', 1640684394, null, 7), 99, 'A');
			// The return leaves names and items unchanged, so results from an earlier load stay
			// visible.
			if (!MainForm2.PathExists(path, 'ɾ', 516))
			{
				return;
			}
			XmlDocument document = new XmlDocument();
			FileDownloader.LoadXmlDocument(document, path, 612, 'Ɂ');
			object nameNodes = XmlNodeSelector.SelectNodes(ControlHelper2.GetDocumentElement(document, 270, 'ė'), ResourceDecoder.DecodeString(1043016474, 8, directory), 807, 875);
			ArrayList nameList = new ArrayList();
			IEnumerator nameEnumerator = ItemSet.GetNodeEnumerator(nameNodes as XmlNodeList, 1008, 'ϕ') as IEnumerator;
			try
			{
				while (nameEnumerator.MoveNext())
				{
					XmlNode node = (XmlNode)nameEnumerator.Current;
					string value = (string)XmlAttributeReader.ReadAttribute(node, RegistryInstallInfo.DecryptString('\a', 1640684409, null, 7), null);
					// Nodes without the attribute are skipped, so Names can be shorter than the
					// number of matched nodes.
					if (value != null)
					{
						PathRootParser.AddItem(nameList, value, 743, 750);
					}
				}
			}
			finally
			{
				// The enumerator is disposed the same way a foreach loop would dispose it, whether
				// the loop ends normally or by an exception.
				IDisposable disposable = nameEnumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			this.names = (string[])ValueInfo.ToTypedArray(nameList, typeof(string), 'ʗ', 703);
			object itemNodes = XmlNodeSelector.SelectNodes(ControlHelper2.GetDocumentElement(document, 671, 'ʆ'), RegistryInstallInfo.DecryptString('Ñ', 1640684409, null, 8), 602, 534);
			ArrayList itemList = new ArrayList();
			IEnumerator itemEnumerator = ItemSet.GetNodeEnumerator(itemNodes as XmlNodeList, 401, 'ƴ') as IEnumerator;
			try
			{
				while (itemEnumerator.MoveNext())
				{
					XmlNode node = (XmlNode)itemEnumerator.Current;
					ServiceConfig item = new ServiceConfig(node);
					itemList.Add(item);
				}
			}
			finally
			{
				IDisposable disposable = itemEnumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			// No matching nodes gives an empty array, not null.
			items = (ServiceConfig[])itemList.ToArray(typeof(ServiceConfig));
		}

		/// <summary>
		/// Before loading, each call returns a new empty array. After loading, the stored array
		/// itself is returned, so a caller's edits change the loader's contents.
		/// </summary>
		public string[] Names => (names == null) ? new string[0] : names;

		public ServiceConfig[] Items => (items == null) ? new ServiceConfig[0] : items;
	}
}
