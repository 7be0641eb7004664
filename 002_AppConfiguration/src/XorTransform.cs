using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	internal sealed class XorTransform
	{
		[SecuritySafeCritical]
		internal static string ResolvePathValue(string value, char selector, int key)
		{
			// 27 gives the file (or last folder) name of a path, 28 the environment variable named
			// by value; any other pair yields null.
			switch ((selector ^ key) - 27)
			{
				case 0:
					return Path.GetFileName(value);
				case 1:
					return System.Environment.GetEnvironmentVariable(value);
				default:
					return null;
			}
		}

		[SecuritySafeCritical]
		internal static ICredentials GetDefaultCredentials(int unused1, char unused2)
		{
			return CredentialCache.DefaultCredentials;
		}

		[SecuritySafeCritical]
		internal static void SetFileAttributes(FileInfo file, FileAttributes attributes, char unused1, int unused2)
		{
			file.Attributes = attributes;
		}

		/// <summary>
		/// State of a GradientButton: its colours, its pressed and hover flags, its event handlers
		/// and the animation timer with the elapsed fade time.
		/// </summary>
		internal sealed class ButtonState
		{
			internal Color BackColor;
			internal Color HoverColor;
			internal Color PressedColor;
			internal Color BorderColor;
			internal Color TextColor;
			internal Color DisabledColor;
			internal Color FocusColor;
			internal bool IsHovered;
			internal bool IsAnimating;
			internal bool IsFocused;
			internal bool IsPressed;
			internal bool IsEnabled;
			internal EventHandler ClickHandler;
			internal EventHandler HoverHandler;
			internal EventHandler LeaveHandler;
			internal int FrameCount;
			internal Timer AnimationTimer;

			internal ButtonState()
			{
			}
		}
	}
}
