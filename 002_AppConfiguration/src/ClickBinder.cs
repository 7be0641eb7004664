namespace App.Configuration
{
	/// <summary>
	/// Progress callback of a download: receives the name of the file being fetched.
	/// </summary>
	public delegate void ClickBinder(string strText);
}
