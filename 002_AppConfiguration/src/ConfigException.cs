/*
 * Defines the exception raised when the update configuration cannot be found or loaded, with an
 * optional inner exception for chaining the cause. It also holds static helpers, each of which
 * forwards to one framework member and returns that member's result directly. A nested holder
 * carries an array of feed channels.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// Raised when the update configuration cannot be found or loaded.
	/// </summary>
	[Serializable()]
	public class ConfigException : System.ApplicationException
	{
		/// <summary>
		/// Basic constructor for the ConfigException
		/// </summary>
		public ConfigException(string s) : base(s)
		{
		}

        /// <summary>
        /// Constructs a ConfigException with a reference to the inner Exception
        /// this allows exception chaining and tracing
        /// </summary>
        public ConfigException(string s, Exception e)
            : base(s,e)
        {

        }

		[SecuritySafeCritical]
		internal static string FormatMessage(object[] parts, int unusedA, char unusedB)
		{
			// string.Concat over an object array writes null elements as empty text, but a null
			// array itself throws.
			return string.Concat(parts);
		}

		[SecuritySafeCritical]
		internal static string PtrToString(IntPtr pointer, int unusedA, char unusedB)
		{
			// PtrToStringAuto returns null when the pointer is IntPtr.Zero.
			return Marshal.PtrToStringAuto(pointer);
		}

		[SecuritySafeCritical]
		internal static void SetRightToLeft(Control control, RightToLeft rightToLeft, char unusedA, char unusedB)
		{
			control.RightToLeft = rightToLeft;
		}

		[SecuritySafeCritical]
		internal static StringBuilder AppendChars(StringBuilder builder, char[] chars, int startIndex, int count, char unusedA, short unusedB)
		{
			return builder.Append(chars, startIndex, count);
		}

		[SecuritySafeCritical]
		internal static int GetControlWidth(Control control, int unusedA, int unusedB)
		{
			return control.Width;
		}

		[SecuritySafeCritical]
		internal static string TrimEndChars(string text, char[] trimChars, char unusedA, short unusedB)
		{
			// A null or empty trimChars array makes TrimEnd remove trailing whitespace instead.
			return text.TrimEnd(trimChars);
		}

		[SecuritySafeCritical]
		internal static FileStream OpenFile(string path, FileMode mode, FileAccess access, char unusedA, short unusedB)
		{
			// The caller owns the returned stream and must dispose it; a missing file opened with
			// FileMode.Open throws rather than returning null.
			return File.Open(path, mode, access);
		}

		[SecuritySafeCritical]
		internal static DirectoryInfo GetParentDirectory(DirectoryInfo directory, char unusedA, short unusedB)
		{
			// Parent is null when the directory is a root.
			return directory.Parent;
		}

		[SecuritySafeCritical]
		internal static void SetSelected(ListViewItem item, bool selected, short unusedA, int unusedB)
		{
			item.Selected = selected;
		}

		[SecuritySafeCritical]
		internal static ToolStripItemCollection GetToolStripItems(ToolStrip toolStrip, short unusedA, char unusedB)
		{
			return toolStrip.Items;
		}

		internal sealed class ItemHolder
		{
			/// <summary>
			/// Stays null until a caller assigns it, because the constructor sets nothing.
			/// </summary>
			internal FeedLoader.FeedChannel[] Items;

			internal ItemHolder()
			{
			}
		}
	}
}
