using System;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	[Serializable]
	public class ControlHelper : Exception
	{
		public ControlHelper()
		{
		}

		public ControlHelper(string message)
			: base(message)
		{
		}

		/// <summary>
		/// True lets the visual style paint the background, so BackColor is not used.
		/// </summary>
		[SecuritySafeCritical]
		internal static void Ⴓ(ButtonBase button, bool value, char unused1, char unused2)
		{
			button.UseVisualStyleBackColor = value;
		}

		/// <summary>
		/// Every call must be matched by ResumeLayout, or layout stays suspended.
		/// </summary>
		[SecuritySafeCritical]
		internal static void Ⴄ(Control control, int unused1, int unused2)
		{
			control.SuspendLayout();
		}
	}
}
