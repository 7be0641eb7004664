using System.Diagnostics;
using System.Security;

namespace App.Configuration
{
	internal sealed class EditItemDialog
	{
		/// <summary>
		/// The text reaches only the registered trace listeners.
		/// </summary>
		[SecuritySafeCritical]
		internal static void WriteLine(string message, int unused1, int unused2)
		{
			Trace.WriteLine(message);
		}
	}
}
