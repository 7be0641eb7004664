namespace App.Configuration
{
	internal sealed class ConfigSource
	{
		// Junk array left by the obfuscator; SettingsHolder only reads the reference.
		internal static byte[] payload = new byte[0];
	}
}
