namespace App.Configuration
{
	/// <summary>
	/// The outcome a button of the message box stands for. None leaves the box open when pressed.
	/// </summary>
	public enum LinkResult
	{
		None,
		OK,
		Cancel,
		Close,
		Yes,
		No,
		YesToAll,
		NoToAll,
		Abort,
		Retry,
		Ignore,
		Continue
	}
}
