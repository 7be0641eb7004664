using System;
using System.Security;

namespace App.Configuration
{
	internal sealed class AssemblyLocation
	{
		/// <summary>
		/// Only the major part counts: 2.5.1 gives 2.
		/// </summary>
		[SecuritySafeCritical]
		internal static int Ⴀ(Version version, char unused1, char unused2)
		{
			return version.Major;
		}
	}
}
