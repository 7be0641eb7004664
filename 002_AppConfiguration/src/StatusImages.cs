using System.Drawing;

namespace App.Configuration
{
	/// <summary>
	/// Footer badges of LinkForm (16 x 16), blank placeholders.
	/// </summary>
	internal static class StatusImages
	{
		/// <summary>
		/// Shared for the whole process: a control showing one must not dispose it, or every other
		/// user loses the image.
		/// </summary>
		internal static readonly Image Badge1 = new Bitmap(16, 16);
		internal static readonly Image Badge2 = new Bitmap(16, 16);
		internal static readonly Image Badge3 = new Bitmap(16, 16);
		internal static readonly Image Badge4 = new Bitmap(16, 16);
		internal static readonly Image Badge5 = new Bitmap(16, 16);
		internal static readonly Image Badge6 = new Bitmap(16, 16);
		internal static readonly Image Badge7 = new Bitmap(16, 16);
		internal static readonly Image Badge8 = new Bitmap(16, 16);
		internal static readonly Image Badge9 = new Bitmap(16, 16);
	}
}
