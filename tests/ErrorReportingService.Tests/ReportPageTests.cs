using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace ErrorReportingService.Tests
{
	public class ReportPageTests
	{
		// Starts the page the way the README does (run-service.sh: nginx + fastcgi-mono-server4) and posts a report.
		[Fact]
		public void PostedReportIsStoredAsSent()
		{
			string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../001_ErrorReportingService/run-service.sh"));
			string reports = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
			int port;
			do
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			} while (port > 64000);

			var start = new ProcessStartInfo("bash", $"\"{script}\" \"{reports}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true };
			string output;
			using (var process = Process.Start(start))
			{
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.True(process.ExitCode == 0, output);
			}
			string work = output.Substring(output.IndexOf("Work folder: ") + 13).Split(' ')[0];
			try
			{
				Assert.Contains($"http://127.0.0.1:{port}/ErrorReport.aspx", output);
				// Non-ASCII text tells a UTF-8 read from the UTF-16 read the page had.
				string report = "Comment: ünïcode\r\nSystem.Exception: boom";
				using (var client = new WebClient())
					client.UploadData($"http://127.0.0.1:{port}/ErrorReport.aspx", Encoding.UTF8.GetBytes(report));

				string[] files = Directory.GetFiles(reports);
				Assert.Single(files);
				Assert.Equal(report, File.ReadAllText(files[0]));
			}
			finally
			{
				foreach (string pidFile in Directory.GetFiles(work, "*.pid"))
					Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())).Kill();
			}
		}
	}
}
