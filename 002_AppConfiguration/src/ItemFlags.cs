namespace App.Configuration
{
	/// <summary>
	/// The result of processing a component set; nothing reads it yet.
	/// </summary>
	internal enum ItemFlags
	{
		None
	}
}
