using System;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	internal sealed class ApplicationEvents
	{
		/// <summary>
		/// The event is static, so the handler and its target stay reachable until the process
		/// exits.
		/// </summary>
		[SecuritySafeCritical]
		internal static void AddExitHandler(EventHandler handler, int unused1, int unused2)
		{
			Application.ApplicationExit += handler;
		}
	}
}
