using System.Security;

namespace App.Configuration
{
	internal sealed class UpdateCheckForm
	{
		[SecuritySafeCritical]
		internal static string ReplaceAll(string text, string oldValue, string newValue, int unused1, int unused2)
		{
			// Every occurrence is replaced; an empty oldValue throws ArgumentException.
			return text.Replace(oldValue, newValue);
		}
	}
}
