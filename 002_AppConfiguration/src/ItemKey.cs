namespace App.Configuration
{
	/// <summary>
	/// No members, so instances compare by reference.
	/// </summary>
	internal sealed class ItemKey
	{
	}
}
