using System.IO;
using System.Security;

namespace App.Configuration
{
	internal sealed class WriterHelper
	{
		[SecuritySafeCritical]
		internal static void WriteByte(Stream stream, byte value, char unused1, char unused2)
		{
			// Advances the position by one; a stream that cannot be written throws.
			stream.WriteByte(value);
		}
	}
}
