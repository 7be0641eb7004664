using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;

namespace App.Configuration
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Start();
			UserSettings2.RunForm(new MainForm(), 0, '\0');
		}

		/// <summary>
		/// Joins the program's parts: error dialog, settings and one queued set per entry.
		/// </summary>
		internal static ItemSet[] Start()
		{
			// Must run before any form or control is created.
			Application.EnableVisualStyles();
			// Attached before any form runs; it catches exceptions on the UI thread only.
			Application.ThreadException += OnThreadException;
			// Null when the setting is missing from the config file.
			ErrorDialog.ReportEndpoint = ConfigurationManager.AppSettings["ReportEndpoint"];
			UserSettings2.Initialize();

			WorkQueue queue = new WorkQueue();
			TrayController controller = new TrayController();
			ItemSet[] sets = new ItemSet[CommandTable.Entries.Length];
			// All sets share one controller and one queue, and each is reset once after
			// construction.
			for (int index = 0; index < sets.Length; index++)
			{
				sets[index] = new ItemSet(controller, CommandTable.Entries[index], queue);
				sets[index].Reset();
			}
			return sets;
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			new ErrorDialog().ShowError(FileCopyJob.GetThreadException(e, 0, 0), null);
		}
	}
}
