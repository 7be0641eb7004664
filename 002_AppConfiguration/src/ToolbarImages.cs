using System.Drawing;

namespace App.Configuration
{
	/// <summary>
	/// Header icons of LinkForm (32 x 32), blank placeholders.
	/// </summary>
	internal static class ToolbarImages
	{
		/// <summary>
		/// Bitmap(32, 32) is 32-bit ARGB with every pixel zero, so each icon draws fully
		/// transparent; all nine are created on first use of the class.
		/// </summary>
		internal static readonly Image Icon1 = new Bitmap(32, 32);
		internal static readonly Image Icon2 = new Bitmap(32, 32);
		internal static readonly Image Icon3 = new Bitmap(32, 32);
		internal static readonly Image Icon4 = new Bitmap(32, 32);
		internal static readonly Image Icon5 = new Bitmap(32, 32);
		internal static readonly Image Icon6 = new Bitmap(32, 32);
		internal static readonly Image Icon7 = new Bitmap(32, 32);
		internal static readonly Image Icon8 = new Bitmap(32, 32);
		internal static readonly Image Icon9 = new Bitmap(32, 32);
	}
}
