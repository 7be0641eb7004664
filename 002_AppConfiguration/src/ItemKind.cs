namespace App.Configuration
{
	/// <summary>
	/// The state of a component set.
	/// </summary>
	internal enum ItemKind
	{
		None,
		Available,
		Queued,
		Ready,
		Blocked
	}
}
