using System;
using System.IO;
using System.Security;

namespace App.Configuration
{
	internal sealed class SymmetricCipher
	{
		[SecuritySafeCritical]
		internal static DateTime ConvertTime(ref DateTime time, int selector, int key)
		{
			// 89 converts to universal time, 90 to local time; any other pair yields
			// default(DateTime).
			switch ((selector ^ key) - 89)
			{
				case 0:
					// A time of kind Unspecified is treated as local here; a time already of kind
					// Utc comes back unchanged.
					return time.ToUniversalTime();
				case 1:
					return time.ToLocalTime();
				default:
					return default(DateTime);
			}
		}

		[SecuritySafeCritical]
		internal static FileAttributes GetAttributes(FileInfo file, int unused1, int unused2)
		{
			return file.Attributes;
		}

		[SecuritySafeCritical]
		internal static int FindFirstIndex(string text, char[] values, int unused1, int unused2)
		{
			// Gives -1 when no character of values occurs in text; a null values array throws.
			return text.IndexOfAny(values);
		}

		internal sealed class StringPair
		{
			internal string First;

			internal string Second;

			internal StringPair()
			{
			}
		}
	}
}
