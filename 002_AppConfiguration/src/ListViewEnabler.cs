using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// Part of the state document; holds no data of its own.
	/// </summary>
	[Serializable]
	internal sealed class ListViewEnabler
	{
		[SecuritySafeCritical]
		internal static void ႠႳ(ListView list, bool value, char selector, int key)
		{
			// 74 sets HideSelection, 75 MultiSelect, 76 UseCompatibleStateImageBehavior.
			switch ((selector ^ key) - 74)
			{
				case 0:
					list.HideSelection = value;
					break;
				case 1:
					list.MultiSelect = value;
					break;
				case 2:
					list.UseCompatibleStateImageBehavior = value;
					break;
			}
		}

		[SecuritySafeCritical]
		internal static Color FromRgb(int red, int green, int blue, char unused1, char unused2)
		{
			return Color.FromArgb(red, green, blue);
		}
	}
}
