using System.Security;

namespace App.Configuration
{
	internal static class ResourceStrings
	{
		/// <summary>
		/// Null parts count as empty: (null, "a", "b") gives "ab".
		/// </summary>
		[SecuritySafeCritical]
		internal static string ConcatenateStrings(string first, string second, string third, int unused1, int unused2)
		{
			return string.Concat(first, second, third);
		}
	}
}
