using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Configuration;
using Xunit;

public class ErrorDialogTests
{
	static T Field<T>(ErrorDialog dialog, string name) =>
		(T)typeof(ErrorDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

	// Send posts to ReportEndpoint; the message boxes it opens are closed by a timer, then Abort closes the dialog.
	[Fact]
	public void Send_PostsCommentAndReportToReportEndpoint()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		Task<string> received = Task.Run(() =>
		{
			HttpListenerContext context = listener.GetContext();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			context.Response.Close();
			return context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body;
		});

		var ex = new InvalidOperationException("disk on fire");
		DialogResult result = DialogResult.None;
		int boxes = 0;
		Exception error = null;
		var thread = new Thread(() =>
		{
			try
			{
				ErrorDialog.ReportEndpoint = $"http://127.0.0.1:{port}/ErrorReport.aspx";
				var dialog = new ErrorDialog();
				Field<TextBox>(dialog, "commentTextBox").Text = "my comment";
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.Visible).ToList())
					{
						boxes++;
						box.Close();
					}
				};
				dialog.Shown += (s, e) =>
				{
					timer.Start();
					Field<Button>(dialog, "sendButton").PerformClick();
					Field<Button>(dialog, "abortButton").PerformClick();
				};
				result = dialog.ShowError(ex, "details");
				timer.Dispose();
			}
			catch (Exception failure)
			{
				error = failure;
			}
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		Assert.True(thread.Join(30000), "dialog did not close");
		if (error != null) throw error;
		Assert.True(received.Wait(1000), "nothing was posted");
		listener.Close();

		string report = Environment.NewLine + ResourceDecoder.GetString(940089835, null, 5) + "my comment" + Environment.NewLine + ErrorDialog.BuildErrorReport(ex, "details");
		Assert.Equal(RegistryInstallInfo.DecryptString('¥', 1640683662, null, 1) + " /ErrorReport.aspx " + string.Format(ResourceStrings2.DecodeString(report, 644005916, 6), report), received.Result);
		Assert.Equal(1, boxes);
		Assert.Equal(DialogResult.Abort, result);
	}
}
