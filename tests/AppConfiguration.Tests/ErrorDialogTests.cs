using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Configuration;
using Xunit;

public class ErrorDialogTests
{
	static readonly Exception Error = new InvalidOperationException("disk on fire");

	/// <summary>
	/// Reads private controls by field name, so renaming a field in ErrorDialog breaks these tests.
	/// </summary>
	static T Field<T>(ErrorDialog dialog, string name) =>
		(T)typeof(ErrorDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

	// Shows the dialog for Error with a comment, presses Send, closes the message boxes it opens with a timer, then
	// presses Abort; gives the dialog's result, the boxes closed, whether Send is still enabled and the report text.
	static (DialogResult result, int boxes, bool sendEnabled, string text) SendThenAbort(string endpoint)
	{
		DialogResult result = DialogResult.None;
		int boxes = 0;
		bool sendEnabled = false;
		string text = null;
		Exception error = null;
		var thread = new Thread(() =>
		{
			try
			{
				// Static: it stays set for any later test in the same process.
				ErrorDialog.ReportEndpoint = endpoint;
				var dialog = new ErrorDialog();
				Field<TextBox>(dialog, "commentTextBox").Text = "my comment";
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					// Every other visible form is a message box that Send opened; the count checks
					// that exactly one appeared.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.Visible).ToList())
					{
						boxes++;
						box.Close();
					}
				};
				dialog.Shown += (s, e) =>
				{
					// Started first: Send's message box runs its own modal loop, and only a tick
					// of this timer closes it.
					timer.Start();
					Field<Button>(dialog, "sendButton").PerformClick();
					sendEnabled = Field<Button>(dialog, "sendButton").Enabled;
					text = Field<TextBox>(dialog, "messageTextBox").Text;
					Field<Button>(dialog, "abortButton").PerformClick();
				};
				result = dialog.ShowError(Error, "details");
				timer.Dispose();
			}
			catch (Exception failure)
			{
				error = failure;
			}
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		// Capped at 60 s so a box left open fails the test instead of hanging it.
		Assert.True(thread.Join(60000), "dialog did not close");
		// Rethrown here, since an exception on the dialog thread alone would not fail the test.
		if (error != null) throw error;
		return (result, boxes, sendEnabled, text);
	}

	[Fact]
	public void Send_StoresOneReportThroughTheReportService()
	{
		using (var service = new ReportService())
		{
			var sent = SendThenAbort(service.Url);

			string report = Environment.NewLine + ResourceDecoder.GetString(940089835, null, 5) + "my comment" + Environment.NewLine + ErrorDialog.BuildErrorReport(Error, "details");
			string[] files = Directory.GetFiles(service.Reports);
			Assert.Single(files);
			Assert.Equal(string.Format(ResourceStrings2.DecodeString(report, 644005916, 6), report), File.ReadAllText(files[0]));
			Assert.Equal(1, sent.boxes);
			Assert.False(sent.sendEnabled);
			Assert.Equal(DialogResult.Abort, sent.result);
		}
	}

	[Fact]
	public void Send_WithNothingListening_AppendsTheFailureAndKeepsSendEnabled()
	{
		// FreePort gives a port with no listener, so the send cannot connect.
		var sent = SendThenAbort($"http://127.0.0.1:{ReportService.FreePort()}/ErrorReport.aspx");

		Assert.StartsWith(ErrorDialog.BuildErrorReport(Error, "details"), sent.text);
		Assert.Contains(ResourceDecoder.Lookup(1043015819, 4, null) + Environment.NewLine, sent.text);
		Assert.True(sent.sendEnabled);
		Assert.Equal(1, sent.boxes);
		Assert.Equal(DialogResult.Abort, sent.result);
	}
}
