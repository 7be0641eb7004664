namespace App.Configuration
{
	/// <summary>
	/// The outcome of the run arrives through e.Message.
	/// </summary>
	public delegate void ErrorHandler(object sender, MessageEventArgs e);
}
