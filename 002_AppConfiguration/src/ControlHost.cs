/*
 * Keeps an owning ItemSet and an enabled flag, which is stored in a
 * RegistryInstallInfo.RegistryUtil instance. Each static helper passes straight through to one
 * framework member and returns its result. The two nested classes only hold fields.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App.Configuration
{
	internal sealed class ControlHost
	{
		private readonly ItemSet owner;

		/// <summary>
		/// Created at construction, so the constructor can set IsEnabled with no null check.
		/// </summary>
		private RegistryInstallInfo.RegistryUtil state = new RegistryInstallInfo.RegistryUtil();

		internal ControlHost(ItemSet owner, bool enabled)
		{
			this.owner = owner;
			state.IsEnabled = enabled;
		}

		internal ItemSet Owner()
		{
			return owner;
		}

		internal bool Enabled()
		{
			return state.IsEnabled;
		}

		internal static RegistryKey CreateRegistrySubKey(RegistryKey key, string name, int reserved, char tag)
		{
			// CreateSubKey opens the subkey if it already exists, so repeated calls with one name
			// succeed; the caller must dispose the returned key.
			return key.CreateSubKey(name);
		}

		internal static Version GetAssemblyVersion(AssemblyName assemblyName, int reserved, int tag)
		{
			return assemblyName.Version;
		}

		internal static void WriteBytes(Stream stream, byte[] buffer, int offset, int count, short reserved, int tag)
		{
			// The Stream contract throws when offset plus count exceeds the buffer length.
			stream.Write(buffer, offset, count);
		}

		internal static Color GetLinkColor(LinkLabel label, char reserved, char tag)
		{
			return label.LinkColor;
		}

		internal static string GetControlText(Control control, short reserved, int tag)
		{
			return control.Text;
		}

		internal static void AddNameValue(NameValueCollection collection, string name, string value, int reserved, char tag)
		{
			collection.Add(name, value);
		}

		internal static HttpStatusCode GetStatusCode(HttpWebResponse response, short reserved, char tag)
		{
			return response.StatusCode;
		}

		internal static int GetTimerInterval(Timer timer, short reserved, char tag)
		{
			return timer.Interval;
		}

		internal static int AddRowStyle(TableLayoutRowStyleCollection styles, RowStyle style, char reserved, char tag)
		{
			// Add returns the new style's index. With three styles already present, it returns 3.
			return styles.Add(style);
		}

		/// <summary>
		/// Has no logic, so every field starts at its default: null, false, or Unchecked for
		/// CheckState.
		/// </summary>
		internal sealed class LinkLabelInfo
		{
			internal LinkForm Data;

			internal FixedBlock76 Style;

			internal IWin32Window Owner;

			internal LinkLabel HostLabel;

			internal string Text;

			internal UserSettings[] Items;

			internal Image NormalImage;

			internal Image HoverImage;

			internal string LinkData;

			internal LinkLabel TargetLabel;

			internal CheckState CheckState;

			internal string Caption;

			internal bool IsVisited;

			internal string Tooltip;

			internal LinkLabel FocusLabel;

			internal string Key;

			internal string Target;

			internal LinkLabelLinkClickedEventHandler LinkClicked;

			internal LinkLabelInfo()
			{
			}
		}

		/// <summary>
		/// Only references a group of controls and their container; nothing here creates or
		/// disposes them.
		/// </summary>
		internal sealed class ControlSet
		{
			internal EventHandler Handler;

			internal IContainer Components;

			internal ColumnHeader FirstColumn;

			internal ColumnHeader SecondColumn;

			internal Button FirstButton;

			internal Button SecondButton;

			internal Panel ContentPanel;

			internal Label FirstLabel;

			internal Label SecondLabel;

			internal ContextMenuStrip Menu;

			internal ToolStripMenuItem MenuItem;

			internal Button ThirdButton;

			internal ColumnHeader ThirdColumn;

			internal ControlSet()
			{
			}
		}
	}
}
