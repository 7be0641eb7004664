// Stand-in for the start-up hook of the tool that hid the program's strings (see the README's
// Stand-ins section): Initialize and Ⴃ do nothing here.
namespace App.Configuration
{
	internal static class Bootstrap
	{
		internal static void Initialize()
		{
		}

		internal static void Ⴃ()
		{
		}

		// Not part of the hook: the one framework call ServiceConfig needs.
		[System.Security.SecuritySafeCritical]
		internal static bool ParseBoolean(string value, int unused1, int unused2)
		{
			return bool.Parse(value);
		}
	}

	internal static class Bootstrapper
	{
		internal static void Ⴃ()
		{
		}
	}
}
