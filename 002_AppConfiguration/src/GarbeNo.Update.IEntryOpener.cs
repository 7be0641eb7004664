/*
 * Returns a Stream for an archive entry, given as a ResultStream, using a password.
 */
using System.IO;

namespace App.Configuration
{
	public interface IEntryOpener
	{
		Stream OpenEntry(ResultStream archiveEntry, string password);
	}
}
