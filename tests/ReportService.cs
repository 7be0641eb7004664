using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The report service started the way the README does (run-service.sh: Apache httpd and fastcgi-mono-server4 on
// 127.0.0.1) on a free port, storing into a new folder; Dispose stops it. Both test projects compile this file.
sealed class ReportService : IDisposable
{
	public readonly string Reports = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
	public readonly string Url;
	readonly string work;

	public static int FreePort()
	{
		int port;
		do
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		} while (port > 64000);
		return port;
	}

	public ReportService()
	{
		string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../001_ErrorReportingService/run-service.sh"));
		int port = FreePort();
		var start = new ProcessStartInfo("bash", $"\"{script}\" \"{Reports}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true };
		string output;
		using (var process = Process.Start(start))
		{
			output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.True(process.ExitCode == 0, output);
		}
		work = output.Substring(output.IndexOf("Work folder: ") + 13).Split(' ')[0];
		Url = $"http://127.0.0.1:{port}/ErrorReport.aspx";
		Assert.Contains(Url, output);
	}

	public void Dispose()
	{
		foreach (string pidFile in Directory.GetFiles(work, "*.pid"))
			Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())).Kill();
	}
}
