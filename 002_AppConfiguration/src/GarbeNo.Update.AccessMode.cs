/*
 * Declares two access levels, ReadOnly and ReadWrite, valued 0 and 1.
 */
namespace App.Configuration
{
	public enum AccessMode
	{
		ReadOnly,
		ReadWrite
	}
}
