/*
 * Writes a single value, a whole array or an offset and count slice, and reports Length and Flush.
 */
namespace App.Configuration
{
	public interface IStreamWriter
	{
		long Length
		{
			get;
		}

		void Flush();

		void Write(int num);

		void Write(byte[] data);

		void Write(byte[] data, int offset, int count);
	}
}
