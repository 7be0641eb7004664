using System.Drawing;
using System.Security;

namespace App.Configuration
{
	internal sealed class SubstringReader
	{
		[SecuritySafeCritical]
		internal static string Substring(string text, int startIndex, int unused1, int unused2)
		{
			// startIndex equal to text.Length gives an empty string; a negative one or one beyond
			// the length throws.
			return text.Substring(startIndex);
		}

		[SecuritySafeCritical]
		internal static int GetImageWidth(Image image, int unused1, char unused2)
		{
			return image.Width;
		}
	}
}
