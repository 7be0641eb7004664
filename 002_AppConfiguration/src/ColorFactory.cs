using System.Security;

namespace App.Configuration
{
	internal static class ColorFactory
	{
		/// <summary>
		/// The comparison is ordinal and case-sensitive. Two nulls count as equal, while null and
		/// "" differ.
		/// </summary>
		[SecuritySafeCritical]
		internal static bool AreDifferent(string first, string second, char unused1, char unused2)
		{
			return !string.Equals(first, second);
		}
	}
}
