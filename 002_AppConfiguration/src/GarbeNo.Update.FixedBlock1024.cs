/*
 * Enumerates load lifecycle states, from Idle through Faulted.
 */
namespace App.Configuration
{
	public enum FixedBlock1024
	{
		Idle,
		Loading,
		Ready,
		Failed,
		/// <summary>
		/// Cancelled is fixed at 5, so no member has value 4, and TimedOut, Closed and Faulted
		/// become 6, 7 and 8.
		/// </summary>
		Cancelled = 5,
		TimedOut,
		Closed,
		Faulted
	}
}
