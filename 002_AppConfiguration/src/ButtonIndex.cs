namespace App.Configuration
{
	/// <summary>
	/// 1-based index of the preselected button; None preselects no button.
	/// </summary>
	public enum ButtonIndex
	{
		None,
		Button1,
		Button2,
		Button3
	}
}
