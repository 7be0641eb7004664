namespace App.Configuration
{
	/// <summary>
	/// Icon style of the message box. None shows no icon.
	/// </summary>
	public enum ConfigControl
	{
		None,
		Information,
		Question,
		Warning,
		Error,
		SuccessBar,
		InformationBar,
		WarningBar,
		ErrorBar,
		Shield,
		ShieldBar,
		ShieldGrayBar
	}
}
