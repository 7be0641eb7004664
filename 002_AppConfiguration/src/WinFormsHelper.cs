using System.IO;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	internal sealed class WinFormsHelper
	{
		/// <summary>
		/// True when the settings file lies next to the program; UserSettings2 then keeps its
		/// settings in that file instead of the registry.
		/// </summary>
		internal static bool HasResource()
		{
			return File.Exists(FileSettingsProvider.FilePath);
		}

		/// <summary>
		/// The folder the release notes are downloaded into.
		/// </summary>
		internal static string GetTitle()
		{
			return Path.GetTempPath();
		}

		[SecuritySafeCritical]
		internal static void ApplyControlState(Label label, bool autoSize, int unused1, char unused2)
		{
			label.AutoSize = autoSize;
		}
	}
}
