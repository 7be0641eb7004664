using System;
using System.ComponentModel;
using System.IO;
using System.Security;

namespace App.Configuration
{
	internal static class MainForm2
	{
		/// <summary>
		/// Holds the designer container of a control.
		/// </summary>
		internal sealed class DesignerComponents
		{
			internal IContainer Container;
		}

		[SecuritySafeCritical]
		internal static int ComputeSize(int unused1, int unused2)
		{
			return IntPtr.Size;
		}

		[SecuritySafeCritical]
		internal static bool PathExists(string path, char key, int selector)
		{
			// 122 asks for a file, 123 for a folder; any other pair answers false.
			switch ((key ^ selector) - 122)
			{
				case 0:
					return File.Exists(path);
				case 1:
					return Directory.Exists(path);
				default:
					return false;
			}
		}
	}
}
