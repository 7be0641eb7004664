using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	internal sealed class PathOpener
	{
		/// <summary>
		/// The comparison is culture-sensitive, not ordinal.
		/// </summary>
		[SecuritySafeCritical]
		internal static bool EndsWithText(string text, string value, int unused1, int unused2)
		{
			return text.EndsWith(value);
		}

		[SecuritySafeCritical]
		internal static int GetWidth(ref Size size, int unused1, char unused2)
		{
			return size.Width;
		}

		/// <summary>
		/// Null when the button has no image.
		/// </summary>
		[SecuritySafeCritical]
		internal static Image GetButtonImage(ButtonBase button, int unused1, int unused2)
		{
			return button.Image;
		}
	}
}
