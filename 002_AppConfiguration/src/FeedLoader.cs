/*
 * Downloads an XML feed as text, parses it, and exposes each "item" element as a FeedChannel whose
 * recognised child elements become FeedEntry objects tagged with a FieldKind. Fetch reads the URL
 * and hands the text to ParseFeed, which replaces the channel list held in updateList. Channels
 * reads that same list, so callers see the result of the most recent successful parse. A set of
 * internal static helpers each perform one property, event or method operation on file system,
 * Windows Forms, drawing or threading objects, and two of them choose their behaviour from a
 * switch on a computed value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration
{
    public class FeedLoader
    {
        /// <summary>
        /// Holds the current channel array; ParseFeed swaps in a new array rather than changing the
        /// old one.
        /// </summary>
        private ConfigException.ItemHolder updateList;
        public FeedLoader()
        {
            updateList = new ConfigException.ItemHolder();
            // Starting from an empty array means Channels returns a zero-length array, not null,
            // before any feed is parsed.
            updateList.Items = new FeedChannel[] { };
        }

        public void Fetch(string sUrl)
        {
            WebClient client = new WebClient();
            string reply = string.Empty;
            // The whole response body is read into memory before parsing; network or HTTP errors
            // from OpenRead propagate to the caller and leave the existing channels unchanged.
            using (Stream stream = client.OpenRead(sUrl))
            {
                reply = new StreamReader(stream).ReadToEnd();
            }
            ParseFeed(reply);
        }

        public void ParseFeed(string xmlString)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // document.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xmlString);
            XmlElement elem = xmldoc.DocumentElement;

            ArrayList items = new ArrayList();
            // GetElementsByTagName matches item elements at any depth below the root, in document
            // order, so nested items are flattened into one list.
            foreach (XmlNode node in elem.GetElementsByTagName("item"))
            {
                items.Add(new FeedChannel(node));
            }
            // The assignment happens only after every item has been built, so a malformed feed
            // that throws leaves the previous channels in place; a feed with no items yields an
            // empty array.
            updateList.Items = items.ToArray(typeof(FeedChannel)) as FeedChannel[];
        }

        public FeedChannel[] Channels
        {
            get { return updateList.Items; }
        }

        internal static bool MatchText(string text, string value, char selector, int key)
        {
            // The XOR of key and selector, minus 82, chooses the test: 0 compares for exact
            // ordinal equality, 1 tests for an ordinal substring, and any other result returns
            // true without examining the text.
            switch ((key ^ selector) - 82)
            {
                case 0:
                    return text.Equals(value);
                case 1:
                    return text.Contains(value);
                default:
                    return true;
            }
        }

        internal static DateTime GetFileTime(FileSystemInfo info, short selector, char key)
        {
            // Same selection scheme with an offset of 80: result 0 gives the creation time in UTC,
            // 1 gives the last write time in local time, and anything else gives
            // DateTime.MinValue.
            switch ((selector ^ key) - 80)
            {
                case 0:
                    return info.CreationTimeUtc;
                case 1:
                    return info.LastWriteTime;
                default:
                    return default(DateTime);
            }
        }

        internal static void AddFormClosedHandler(Form form, FormClosedEventHandler handler, short unused1, short unused2)
        {
            form.FormClosed += handler;
        }

        internal static void ApplyColorMatrix(ImageAttributes attributes, ColorMatrix matrix, short unused1, short unused2)
        {
            attributes.SetColorMatrix(matrix);
        }

        internal static void SetAcceptButton(Form form, IButtonControl button, int unused1, short unused2)
        {
            form.AcceptButton = button;
        }

        public class FeedChannel
        {
            private ItemDialog.ItemData production = new ItemDialog.ItemData();
            public FeedChannel(XmlNode node)
            {
                // The indexer returns the first child element with that name; a missing title or
                // link leaves the corresponding property as an empty string.
                XmlNode title = node["title"] != null ? node["title"] as XmlNode : null;
                production.Name = title != null ? title.InnerText : string.Empty;
                XmlNode link = node["link"];
                production.Description = link != null ? link.InnerText : string.Empty;
                ArrayList l = new ArrayList();
                // Only direct children named file, zip, req or md5 become entries, kept in
                // document order; repeated elements each produce their own entry, and other names
                // are skipped.
                foreach (XmlNode node2 in node.ChildNodes)
                {
                    switch (node2.Name)
                    {
                        case "file":
                            l.Add(new FeedEntry(FieldKind.Text, node2 as XmlNode));
                            break;
                        case "zip":
                            l.Add(new FeedEntry(FieldKind.Link, node2 as XmlNode));
                            break;
                        case "req":
                            l.Add(new FeedEntry(FieldKind.Date, node2 as XmlNode));
                            break;
                        case "md5":
                            l.Add(new FeedEntry(FieldKind.Summary, node2 as XmlNode));
                            break;
                    }
                }
                production.Items = l.ToArray(typeof(FeedEntry)) as FeedEntry[];
            }

            public string Title
            {
                get { return production.Name; }
            }

            public string Link
            {
                get { return production.Description; }
            }

            public FeedEntry[] Items
            {
                get { return production.Items; }
            }
        }

        public class FeedEntry
        {
            private readonly FieldKind kind;
            private string text;

            public FeedEntry(FieldKind kind, XmlNode node)
            {
                this.kind = kind;
                // Keeps the child's full text.
                this.text = node.InnerText;
            }

            /// <summary>
            /// Returns the kind that FeedChannel chose from the source element's name.
            /// </summary>
            public FieldKind Channel
            {
                get { return this.kind; }
            }

            public string Text
            {
                get { return text; }
            }

            /// <summary>
            /// A Thread can be started only once; calling this again on the same thread throws
            /// ThreadStateException.
            /// </summary>
            internal static void StartThread(Thread thread, char unused1, int unused2)
            {
                thread.Start();
            }

            internal static ListViewItem.ListViewSubItemCollection GetSubItems(ListViewItem item, short unused1, short unused2)
            {
                return item.SubItems;
            }

            internal static ListView.SelectedListViewItemCollection GetSelectedItems(ListView listView, short unused1, char unused2)
            {
                return listView.SelectedItems;
            }

            internal static void AddArcSegment(GraphicsPath path, int x, int y, int width, int height, float startAngle, float sweepAngle, char unused1, int unused2)
            {
                path.AddArc(x, y, width, height, startAngle, sweepAngle);
            }

            internal static void SetImageStream(ImageList imageList, ImageListStreamer streamer, short unused1, int unused2)
            {
                imageList.ImageStream = streamer;
            }

            internal static void SetItemSize(ToolStripItem item, Size size, short unused1, short unused2)
            {
                item.Size = size;
            }
        }

        internal sealed class LoadState
        {
            internal uint position;
        }

        internal sealed class StreamState
        {
            internal Stream stream;
            internal bool IsCompleted;
            internal bool IsCancelled;
        }

        /// <summary>
        /// FeedChannel assigns these from the element name: file is Text, zip is Link, req is Date
        /// and md5 is Summary.
        /// </summary>
        public enum FieldKind
        {
            Text = 0,
            Link = 1,
            Date = 2,
            Summary = 3
        }
    }
}
