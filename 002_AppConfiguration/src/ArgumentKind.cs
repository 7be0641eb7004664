namespace App.Configuration
{
	/// <summary>
	/// PluginInfo passes Ⴈ, a name the other files do not use; it is kept as its own member.
	/// </summary>
	internal enum ArgumentKind
	{
		Switch,
		Toggle,
		Parameter,
		Ⴈ
	}
}
