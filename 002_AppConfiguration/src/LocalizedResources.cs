using System;
using System.Drawing;
using System.IO;
using System.Net;

namespace App.Configuration
{
	/// <summary>
	/// Button captions and glyphs of the dialogs, plus helpers other files call. Each caption is
	/// the name of the LinkResult that ControlHelpers.ToMessageText gives it to; 04, 06 and 08
	/// name no outcome and stay empty. The bitmaps are blank placeholders.
	/// </summary>
	internal static class LocalizedResources
	{
		internal static string GetText01()
		{
			return "Abort";
		}

		internal static string GetText02()
		{
			return "Cancel";
		}

		internal static string GetText03()
		{
			return "Close";
		}

		internal static string GetText04()
		{
			return "";
		}

		internal static string GetText05()
		{
			return "Continue";
		}

		internal static string GetText06()
		{
			return "";
		}

		internal static string GetText07()
		{
			return "Ignore";
		}

		internal static string GetText08()
		{
			return "";
		}

		internal static string GetText09()
		{
			return "No";
		}

		internal static string GetText10()
		{
			return "NoToAll";
		}

		internal static string GetText11()
		{
			return "OK";
		}

		internal static string GetText12()
		{
			return "Retry";
		}

		internal static string GetText13()
		{
			return "Yes";
		}

		internal static string GetText14()
		{
			return "YesToAll";
		}

		internal static Bitmap GetBitmap01()
		{
			return new Bitmap(16, 16);
		}

		internal static Bitmap GetBitmap02()
		{
			return new Bitmap(16, 16);
		}

		internal static Bitmap GetBitmap03()
		{
			return new Bitmap(16, 16);
		}

		/// <summary>
		/// The shield glyph.
		/// </summary>
		internal static Bitmap GetBitmap20()
		{
			return new Bitmap(16, 16);
		}

		[System.Security.SecuritySafeCritical]
		internal static string FormatString(string format, object arg0, int unused1, int unused2)
		{
			return string.Format(format, arg0);
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetCredentials(WebRequest request, ICredentials credentials, int unused1, int unused2)
		{
			request.Credentials = credentials;
		}

		[System.Security.SecuritySafeCritical]
		internal static bool IsAfter(DateTime left, DateTime right, int unused1, int unused2)
		{
			return left > right;
		}

		[System.Security.SecuritySafeCritical]
		internal static string GetBaseFileName(string path, int unused1, int unused2)
		{
			return Path.GetFileNameWithoutExtension(path);
		}
	}
}
