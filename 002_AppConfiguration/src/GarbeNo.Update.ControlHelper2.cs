/*
 * Small static helpers that each forward to one framework member: releasing a monitor lock,
 * reading an XML root element, a control's child controls or client rectangle, setting a stream
 * length, comparing strings and coloring link labels. ResolveLocation picks between the user
 * domain name and the temp path from two integers. A nested holder class carries an ItemSet
 * reference.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration
{
    internal sealed class ControlHelper2
    {
        /// <summary>
        /// Monitor.Exit requires the calling thread to own the lock on lockObject, or it throws
        /// SynchronizationLockException.
        /// </summary>
        [SecuritySafeCritical]
        internal static void ReleaseLock(object lockObject, short seed, char key)
        {
            Monitor.Exit(lockObject);
        }

        [SecuritySafeCritical]
        internal static XmlElement GetDocumentElement(XmlDocument document, short seed, char key)
        {
            return document.DocumentElement;
        }

        [SecuritySafeCritical]
        internal static Control.ControlCollection GetChildControls(Control control, short seed, int key)
        {
            return control.Controls;
        }

        [SecuritySafeCritical]
        internal static string ResolveLocation(int location, char key)
        {
            // Example: with key 'A' (65) and location 121, 121 ^ 65 = 56, and 56 - 56 = 0, so the
            // user domain name is returned; a result of 1 returns the temp path, and any other
            // result returns null.
            switch ((location ^ key) - 56)
            {
                case 0:
                    return Environment.UserDomainName;
                case 1:
                    return Path.GetTempPath();
                default:
                    return null;
            }
        }

        [SecuritySafeCritical]
        internal static void SetStreamLength(Stream stream, long length, short seed, short key)
        {
            // SetLength truncates or extends the stream; it throws NotSupportedException unless
            // the stream supports both seeking and writing.
            stream.SetLength(length);
        }

        [SecuritySafeCritical]
        internal static Rectangle GetClientBounds(Control control, short seed, short key)
        {
            return control.ClientRectangle;
        }

        [SecuritySafeCritical]
        internal static bool TextEquals(string first, string second, StringComparison comparison, int seed, char key)
        {
            // The instance Equals is called on first, so a null first throws
            // NullReferenceException, while a null second just returns false.
            return first.Equals(second, comparison);
        }

        [SecuritySafeCritical]
        internal static void SetLinkColors(LinkLabel link, Color color, char seed, char key)
        {
            // Active and visited colors get the same value here; the disabled color is set only
            // through SetDisabledLinkColor.
            link.ActiveLinkColor = color;
            link.VisitedLinkColor = color;
        }

        [SecuritySafeCritical]
        internal static void SetDisabledLinkColor(LinkLabel link, Color color, short seed, char key)
        {
            link.DisabledLinkColor = color;
        }

        /// <summary>
        /// Holds an ItemSet in a public field that callers assign after construction.
        /// </summary>
        internal sealed class ContextHolder
        {
            internal ItemSet Items;

            internal ContextHolder()
            {
            }
        }
    }
}
