using System;
using System.Reflection;
using System.Security;

namespace App.Configuration
{
	/// <summary>
	/// Part of the state document; holds no data of its own.
	/// </summary>
	[Serializable]
	internal sealed class ItemConverter
	{
		[SecuritySafeCritical]
		internal static string GetLocation(Assembly assembly, int unused1, char unused2)
		{
			return assembly.CodeBase;
		}

		[SecuritySafeCritical]
		internal static int IndexOfAny(string text, char[] chars, int startIndex, int unused1, char unused2)
		{
			return text.IndexOfAny(chars, startIndex);
		}
	}
}
