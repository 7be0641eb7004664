/*
 * Exposes a handle, ways to get, open or wrap streams, and Close to end use of the source.
 */
using System.IO;

namespace App.Configuration
{
	public interface IStreamSource
	{
		IStreamHandle Handle
		{
			get;
		}

		Stream GetStream();

		Stream OpenStream();

		Stream OpenStream(Stream data);

		Stream Wrap(Stream stream);

		void Close();
	}
}
