/*
 * Declares a single parameterless Refresh operation for implementers to provide.
 */
namespace App.Configuration
{
	public interface FixedBlock76
	{
		void Refresh();
	}
}
