namespace App.Configuration
{
	/// <summary>
	/// PluginInfo passes Ⴀ, a name the other files do not use; it is kept as its own member.
	/// </summary>
	internal enum ArgumentMode
	{
		Normal,
		Elevated,
		Ⴀ
	}
}
