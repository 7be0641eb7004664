/*
 * Wraps single framework calls for form dialogs, tray icon events, app domain data, stream reads,
 * directories, number parsing and version fields. Each method forwards its leading arguments
 * unchanged and ignores the trailing tag and code values. The class itself adds only two
 * constructors over ControlHelper.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace App.Configuration
{
    /// <summary>
    /// Provides thin wrappers around form, tray icon, folder, stream and number calls.
    /// </summary>
    [Serializable]
    public class WinApiHelpers : ControlHelper
    {
        public WinApiHelpers()
        {
        }

        /// <summary>
        /// Passes the name to the ControlHelper constructor.
        /// </summary>
        public WinApiHelpers(string name)
            : base(name)
        {
        }

        internal static int GetMinorVersion(Version version, int tag, char code)
        {
            return version.Minor;
        }

        internal static DialogResult ShowFormDialog(Form form, IWin32Window owner, short tag, short code)
        {
            return form.ShowDialog(owner);
        }

        internal static object GetDomainData(AppDomain domain, string name, short tag, int code)
        {
            return domain.GetData(name);
        }

        internal static int ReadStream(Stream stream, byte[] buffer, int offset, int count, short tag, int code)
        {
            // Returns the number of bytes read, which can be fewer than count, and 0 at the end of
            // the stream.
            return stream.Read(buffer, offset, count);
        }

        internal static DirectoryInfo GetParentDirectory(string path, char tag, char code)
        {
            // Directory.GetParent returns null for a root path.
            return Directory.GetParent(path);
        }

        internal static int ParseInt(string text, int tag, int code)
        {
            // int.Parse throws FormatException on non-numeric text and OverflowException outside
            // the int range.
            return int.Parse(text);
        }

        internal static DirectoryInfo[] GetSubDirectories(DirectoryInfo directory, char tag, int code)
        {
            return directory.GetDirectories();
        }

        internal static void AddBalloonTipClosed(NotifyIcon notifyIcon, EventHandler handler, short tag, char code)
        {
            // Adds to the handler list and does not remove earlier handlers.
            notifyIcon.BalloonTipClosed += handler;
        }

        /// <summary>
        /// Holds an array of FixedBlock116 values in a mutable field.
        /// </summary>
        internal sealed class Bucket
        {
            internal FixedBlock116[] Entries;

            internal Bucket()
            {
            }
        }
    }
}
