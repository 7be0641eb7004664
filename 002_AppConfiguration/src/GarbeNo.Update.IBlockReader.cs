/*
 * Describes a reader that reports a Level, accepts byte ranges through Read and returns bytes from
 * GetBytes.
 */
namespace App.Configuration
{
	public interface IBlockReader
	{
		short Level
		{
			get;
		}

		void Read(byte[] data, int index, int count);

		byte[] GetBytes();
	}
}
