using System.Security;

namespace App.Configuration
{
	internal sealed class StringJoiner
	{
		/// <summary>
		/// Null parts count as empty: (null, "a") gives "a".
		/// </summary>
		[SecuritySafeCritical]
		internal static string Concat(string first, string second, int unused1, int unused2)
		{
			return string.Concat(first, second);
		}
	}
}
