/*
 * Holds one settings record and a set of static helpers. Path, Name and Updated read and write the
 * fields of a nested change record, while Enabled is kept in a field of its own. Each static
 * helper makes a single call into a framework API, and the helpers share no state with the record.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace App.Configuration {
    [Serializable]
    internal sealed class UserSettings3 {
        private bool enabled;
        /// <summary>
        /// The record is created with the object and nothing here replaces it, so Path, Name and
        /// Updated all go through the same instance.
        /// </summary>
        private SettingChangedEventArgs.ChangeRecord plan = new SettingChangedEventArgs.ChangeRecord();

        /// <summary>
        /// Path is stored as the record's Key, and Name as its Value.
        /// </summary>
        public string Path {
            get { return plan.Key; }
            set { plan.Key = value; }
        }

        public string Name {
            get { return plan.Value; }
            set { plan.Value = value; }
        }

        public bool Enabled {
            get { return enabled; }
            set { enabled = value; }
        }

        public DateTime Updated {
            get { return plan.Timestamp; }
            set { plan.Timestamp = value; }
        }

        /// <summary>
        /// The last path segment is dropped, so "a\b\c.txt" gives "a\b".
        /// </summary>
        internal static string ParentDirectory(string path, int unused1, char unused2) {
            return System.IO.Path.GetDirectoryName(path);
        }

        internal static void SetRegistryValue(RegistryKey key, string name, object value, short unused1, char unused2) {
            key.SetValue(name, value);
        }

        internal static Font GetMessageFont(char unused1, short unused2) {
            return SystemFonts.MessageBoxFont;
        }

        internal static void ConfigureRequest(HttpWebRequest request, bool keepAlive, short unused1, char unused2) {
            request.KeepAlive = keepAlive;
        }

        /// <summary>
        /// The indexer returns null when no attribute has this name.
        /// </summary>
        internal static XmlAttribute FindAttribute(XmlAttributeCollection attributes, string name, short unused1, short unused2) {
            return attributes[name];
        }

        internal static CheckState GetCheckState(CheckBox checkBox, int unused1, int unused2) {
            return checkBox.CheckState;
        }

        /// <summary>
        /// Fewer than count characters may be read, and the result is 0 at end of input.
        /// </summary>
        internal static int ReadBlock(System.IO.TextReader reader, char[] buffer, int index, int count, char unused1, int unused2) {
            return reader.Read(buffer, index, count);
        }

        /// <summary>
        /// The result is from 0 to maxValue minus 1, so 10 gives 0 to 9, and 0 gives 0.
        /// </summary>
        internal static int NextRandom(Random random, int maxValue, int unused1, int unused2) {
            return random.Next(maxValue);
        }

        internal sealed class ShortBuffer {
            internal short[] values;
        }
    }
}
