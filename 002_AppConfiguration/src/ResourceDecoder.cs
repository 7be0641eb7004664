namespace App.Configuration
{
	internal static class ResourceDecoder
	{
		/// <summary>
		/// Every overload passes only the key on to HiddenText.Get, so equal keys give equal texts
		/// whichever overload is called.
		/// </summary>
		internal static string ႥႠ(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string Lookup(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string GetString(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string Decode(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string Decode(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string LookupText(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string DecodeText(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string DecodeString(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string DecodePrefix(int key, int unused1, object unused2) => HiddenText.Get(key);
	}
}
