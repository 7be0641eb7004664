/*
 * Describes the running product as a fixed node in the XmlNodeBase hierarchy. Title, description
 * and key come from the constructor, while version, source and parent are read from
 * EnvironmentInfo on each call. The node reports itself enabled but not visible and has no value
 * text or path. Its single child is its own parent entry. The static helpers below wrap framework
 * calls.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace App.Configuration
{
    /// <summary>
    /// Represents the product itself as a node with a fixed title, description and key.
    /// </summary>
    internal sealed class ProductDescriptor : XmlNodeBase
    {
        private readonly string title;
        private readonly string description;
        private readonly string key;

        /// <summary>
        /// Values are stored as given, with no null check, and never change afterwards.
        /// </summary>
        internal ProductDescriptor(string title, string description, string key)
        {
            this.title = title;
            this.description = description;
            this.key = key;
        }

        internal override string GetTitle()
        {
            return title;
        }

        internal override string GetDescription()
        {
            return description;
        }

        internal override bool IsEnabled()
        {
            return true;
        }

        internal override string GetKey()
        {
            return key;
        }

        protected override string GetValueText()
        {
            return null;
        }

        internal override bool IsVisible()
        {
            return false;
        }

        internal override bool IsReadOnly()
        {
            // Read-only state is recomputed on every call from the current file version, so it
            // follows whatever version EnvironmentInfo reports.
            return MinSizeButton.IsDifferentVersion(EnvironmentInfo.GetFileVersion(), null, 760, 733);
        }

        internal override Version GetVersion()
        {
            return EnvironmentInfo.GetFileVersion();
        }

        internal override ComponentVersion GetParent()
        {
            // A new ComponentVersion is built on each call, so two calls return distinct instances
            // holding the same version and an empty string.
            return new ComponentVersion(this.GetVersion(), string.Empty);
        }

        internal override void SetParent(ComponentVersion parent)
        {
            // The parent is derived from the file version, so assigning one is refused.
            throw new NotSupportedException();
        }

        internal override string GetSource()
        {
            return EnvironmentInfo.GetStringValue();
        }

        internal override ComponentVersion[] GetChildren()
        {
            // There is always exactly one child, a fresh copy of GetParent's result.
            return new ComponentVersion[] { GetParent() };
        }

        internal override string GetPath()
        {
            return null;
        }

        internal override bool IsCompatibleWith(XmlNodeBase other)
        {
            return false;
        }

        /// <summary>
        /// The returned text comes from HiddenText.Get for key.
        /// </summary>
        internal static string DecodeLookupString(object unused1, int unused2, int key) => HiddenText.Get(key);

        /// <summary>
        /// Returns the smaller of two values.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static int MinimumOf(int first, int second, short selector, char marker)
        {
            return Math.Min(first, second);
        }

        /// <summary>
        /// Returns the handle or focus state of a control, as chosen by the selector values.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static bool IsControlReady(Control control, int first, int second)
        {
            // The XOR of the two values, less 18, picks the check. First 16 and second 2 give 18 -
            // 18 = 0, the handle check. First 16 and second 3 give 19 - 18 = 1, the focus check.
            // Any other result yields false.
            switch ((second ^ first) - 18)
            {
                case 0:
                    return control.IsHandleCreated;
                case 1:
                    return control.Focused;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the environment's line separator.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static string GetNewLine(short selector, char marker)
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// Returns the ticks of a date.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static long GetTicks(ref DateTime value, char first, char second)
        {
            return value.Ticks;
        }

        /// <summary>
        /// Removes a handler from a delegate.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static Delegate RemoveHandler(Delegate source, Delegate value, short selector, int marker)
        {
            // Removes the last occurrence of value's invocation list from source, returns source
            // unchanged if it is absent, and returns null when nothing remains.
            return Delegate.Remove(source, value);
        }

        /// <summary>
        /// Decodes bytes into a string with the given encoding.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static string DecodeBytes(Encoding encoding, byte[] bytes, short selector, int marker)
        {
            // How invalid bytes are handled depends on the Encoding instance passed in.
            return encoding.GetString(bytes);
        }
    }
}
