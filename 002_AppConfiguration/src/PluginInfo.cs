/*
 * Describes an installable item that takes its version from InteropHelpers.GetFileVersion and its
 * source from InteropHelpers.ReadConfigString. It also carries static helpers, each forwarding to
 * one Windows Forms or System.Net member and ignoring its trailing arguments.
 */
namespace App.Configuration
{
	using System;
	using System.Net;
	using System.Windows.Forms;

	internal sealed class PluginInfo : RegistryInstallInfo
	{
		internal PluginInfo(string name, string title, string path) : base(name, title, path, true, ArgumentKind.Ⴈ, null, null, ArgumentMode.Ⴀ)
		{
		}

		internal override bool IsReadOnly()
		{
			return MinSizeButton.IsDifferentVersion(InteropHelpers.GetFileVersion(), null, 320, 357);
		}

		internal override Version GetVersion()
		{
			return InteropHelpers.GetFileVersion();
		}

		/// <summary>
		/// Builds a new ComponentVersion from GetVersion on every call, so each call returns a
		/// distinct object.
		/// </summary>
		internal override ComponentVersion GetParent()
		{
			return new ComponentVersion(this.GetVersion(), string.Empty);
		}

		internal override string GetSource()
		{
			return InteropHelpers.ReadConfigString();
		}

		internal static void BindClick(Control control, EventHandler handler, char reserved1, int reserved2)
		{
			control.Click += handler;
		}

		internal static Screen GetScreen(Control control, short reserved1, char reserved2)
		{
			return Screen.FromControl(control);
		}

		internal static void SetContentType(WebRequest request, string contentType, short reserved1, short reserved2)
		{
			request.ContentType = contentType;
		}

		internal static Uri GetUri(UriBuilder builder, int reserved1, short reserved2)
		{
			return builder.Uri;
		}

		internal static ListView.ColumnHeaderCollection GetColumns(ListView listView, char reserved1, short reserved2)
		{
			return listView.Columns;
		}

		/// <summary>
		/// Returns -1 when value is absent; for text "a.b.c" and value "." it returns 3.
		/// </summary>
		internal static int FindLastIndex(string text, string value, int reserved1, short reserved2)
		{
			return text.LastIndexOf(value);
		}
	}
}
