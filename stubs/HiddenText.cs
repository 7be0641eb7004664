// Stand-in for the program's hidden-string decoder (see the README's Stand-ins section): the real
// strings are not in the sources. For a key it returns the letter 's' followed by the key's decimal
// digits, the same text for the same key whatever the other arguments. It decodes nothing.
namespace App.Configuration
{
	internal static class HiddenText
	{
		internal static string Get(long key)
		{
			return "s" + key;
		}
	}
}
