using System;
using System.IO;
using System.Security;

namespace App.Configuration
{
	internal static class DomainHelper
	{
		internal static string ResolveString(object unused1, int unused2, int key) => HiddenText.Get(key);

		/// <summary>
		/// A rooted second part wins: combining "C:\a" with "C:\b" gives "C:\b".
		/// </summary>
		[SecuritySafeCritical]
		internal static string CombinePath(string path1, string path2, int unused1, char unused2)
		{
			return Path.Combine(path1, path2);
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException when startIndex plus count passes the end.
		/// </summary>
		[SecuritySafeCritical]
		internal static string RemoveSubstring(string text, int startIndex, int count, char unused1, int unused2)
		{
			return text.Remove(startIndex, count);
		}

		/// <summary>
		/// Overlapping ranges in one array copy correctly, as if through a buffer.
		/// </summary>
		[SecuritySafeCritical]
		internal static void CopyArrayRange(Array source, int sourceIndex, Array destination, int destinationIndex, int length, int unused1, int unused2)
		{
			Array.Copy(source, sourceIndex, destination, destinationIndex, length);
		}
	}
}
