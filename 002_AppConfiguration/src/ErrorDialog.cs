/*
 * Builds a plain-text error report from an exception, the caller's details, product, OS and
 * culture data, shows it in a modal dialog, and lets the user abort, ignore, or post it with a
 * comment over HTTP. ShowErrorDialog calls BuildErrorReport, appends the result to messageTextBox
 * and blocks in ShowDialog until a button handler sets the result and closes the form. The send
 * handler joins the user's comment with the box text and hands it to SendReport. The endpoint and
 * header text are static settings shared by every instance. The nested OsInfo class fills in the
 * OS name and service-pack text for the report. The TRACE define keeps the Trace.WriteLine call in
 * OsInfo compiled in.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace App.Configuration
{
	public partial class ErrorDialog : Form
	{
		/// <summary>
		/// Set by the static constructor; replacing them through the properties affects later
		/// dialogs, but ReportHeader is read only when a dialog is constructed.
		/// </summary>
		private static string applicationTitle;
		private static string reportHeader;
		private static string reportEndpoint;

		public ErrorDialog()
		{
			// InitializeComponent must run first, because both following calls read or change
			// designer-created controls.
			InitializeComponent();
			this.InitializeHeader();
			this.ToggleDetails();
		}

		public DialogResult ShowError(Exception ex, string details)
		{
			// Forwards with no owner window.
			return ShowErrorDialog(null, ex, details);
		}

		public static string ApplicationTitle
		{
			get { return applicationTitle; }
			set { applicationTitle = value; }
		}

		public static string ReportHeader
		{
			get { return reportHeader; }
			set { reportHeader = value; }
		}

		public static string ReportEndpoint
		{
			get { return reportEndpoint; }
			set { reportEndpoint = value; }
		}

		/// <summary>
		/// Any exception while building falls back to a shorter report holding the build error and
		/// ex.ToString(). The ex argument must not be null, since the fallback calls ex.ToString()
		/// as well.
		/// </summary>
		public static string BuildErrorReport(Exception ex, string details)
		{
			string report;
			try
			{
				string newLine = Environment.NewLine;
				StringBuilder sbText = new StringBuilder();

				// Each line passes its value and the newline as format arguments, so the format
				// string decides where the line break goes.
				sbText.AppendFormat(DomainHelper.ResolveString(details, 1, 1621842869), Application.ProductName, newLine);
				sbText.AppendFormat(ItemSet.LookupString(1999541588, 0, 2), Application.ProductVersion, newLine);
				sbText.AppendFormat(ProductDescriptor.DecodeLookupString(null, 7, 749892422), details, newLine);
				sbText.Append(newLine);

				OsInfo osInfo = new OsInfo();
				sbText.AppendFormat(ItemSet.LookupString(1999541620, 8, 4), osInfo.OsName, newLine);
				sbText.AppendFormat(ItemSet.LookupString(1999541405, 1, 0), osInfo.Platform, newLine);
				sbText.AppendFormat(ItemSet.LookupString(1999541414, 2, 4), Environment.OSVersion.Version, newLine);
				sbText.AppendFormat(ResourceDecoder.Lookup(1043015783, 0, details), Environment.Version, newLine);
				sbText.AppendFormat(DomainHelper.ResolveString(null, 8, 1621842757), Thread.CurrentThread.CurrentCulture, newLine);
				sbText.AppendFormat(ResourceStrings2.DecodeString(details, 644006049, 3), Thread.CurrentThread.CurrentUICulture, newLine);
				// Two blank lines separate the environment block from the exception block.
				sbText.Append(newLine + newLine);

				// ex.ToString() at the end repeats the message and stack trace, but also includes
				// any inner exceptions.
				string exceptionText = string.Concat(new object[]
				{
					ResourceDecoder.GetString(940089616, null, 1),
					newLine,
					newLine,
					ex.Message,
					newLine,
					newLine,
					ex.GetType(),
					newLine,
					newLine,
					RegistryInstallInfo.DecryptString('^', 1640683687, null, 4),
					newLine,
					ex.StackTrace,
					Environment.NewLine,
					Environment.NewLine,
					DomainHelper.ResolveString(null, 5, 1621842790),
					Environment.NewLine,
					ex.ToString()
				});
				sbText.Append(exceptionText);
				report = sbText.ToString();
			}
			catch (Exception error)
			{
				// The fallback avoids OsInfo and most formatting, so it can still describe the
				// original exception.
				report = string.Concat(new string[]
				{
					DomainHelper.ResolveString(null, 7, 1621842801),
					Environment.NewLine,
					error.ToString(),
					Environment.NewLine,
					ResourceStrings2.DecodeString(null, 644006027, 2),
					Environment.NewLine,
					ItemSet.LookupString(1999541430, 10, 2),
					Environment.NewLine,
					ex.ToString()
				});
			}
			return report;
		}

		public DialogResult ShowErrorDialog(IWin32Window owner, Exception ex, string details)
		{
			string report = BuildErrorReport(ex, details);
			// AppendText adds to any text already in the box, so showing the same instance twice
			// accumulates reports.
			messageTextBox.AppendText(report);

			// Blocks until the form closes; the Abort and Ignore handlers set the value returned
			// here.
			DialogResult result = this.ShowDialog(owner);
			return result;
		}

		private void DetailsButton_Click(object sender, EventArgs e)
		{
			this.ToggleDetails();
		}

		private void AbortButton_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form already ends the dialog; Close makes that
			// explicit.
			this.DialogResult = DialogResult.Abort;
			Close();
		}

		private void IgnoreButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Ignore;
			Close();
		}

		private void SendButton_Click(object sender, EventArgs e)
		{
			try
			{
				// While DetailsVisible is false and no comment has been typed, this press only
				// toggles details, shows a prompt and focuses the comment box, then returns
				// without sending.
				if (!this.DetailsVisible && this.commentTextBox.TextLength == 0)
				{
					this.ToggleDetails();
					MessageBox.Show(this, ResourceDecoder.Lookup(1043015765, 8, null), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.commentTextBox.Focus();
					return;
				}

				// The whole message box is sent, including any failure text appended by earlier
				// send attempts.
				string report = string.Concat(new string[]
				{
					Environment.NewLine,
					ResourceDecoder.GetString(940089835, null, 5),
					this.commentTextBox.Text,
					Environment.NewLine,
					this.messageTextBox.Text
				});
				SendReport(report);

				// Reached only if SendReport did not throw, so a failed post leaves the button
				// enabled for a retry.
				this.sendButton.Enabled = false;
				string message = string.Format(DomainHelper.ResolveString(null, 6, 1621842718), ReportEndpoint);
				MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				// The failure details go into the message box, so a later retry sends them along
				// with the report.
				messageTextBox.AppendText(Environment.NewLine + Environment.NewLine);
				messageTextBox.AppendText(ResourceDecoder.Lookup(1043015819, 4, null) + Environment.NewLine);
				messageTextBox.AppendText(ex.Message);
				messageTextBox.AppendText(DomainHelper.ResolveString(null, 8, 1621842684) + Environment.NewLine);
				messageTextBox.AppendText(ex.ToString());
				string message = string.Format(ResourceStrings2.DecodeString(null, 644005986, 1), ReportEndpoint);
				MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void InitializeHeader()
		{
			// The header takes ReportHeader as its only format argument.
			this.headerLabel.Text = string.Format(ProductDescriptor.DecodeLookupString(null, 7, 749892535), ReportHeader);
		}

		private bool DetailsVisible
		{
			// Compares against a separate looked-up value, not the same call ToggleDetails tests.
			get { return this.detailsButton.Text != RegistryInstallInfo.DecryptString('\u001E', 1640683699, null, 1); }
		}

		private void ToggleDetails()
		{
			// Height minus ClientRectangle.Height is the window frame. Adding the header and
			// button panel heights leaves the Fill-docked details panel no room. Example: Height
			// 360 with client 326 gives frame 34, so 34+88+40 = 162.
			if (this.detailsButton.Text == RegistryInstallInfo.DecryptString('è', 1640683706, null, 8))
			{
				this.detailsButton.Text = RegistryInstallInfo.DecryptString('}', 1640683700, null, 6);
				this.Height = this.Height - this.ClientRectangle.Height + this.headerPanel.Height + this.buttonPanel.Height;
			}
			else
			{
				this.detailsButton.Text = ProductDescriptor.DecodeLookupString(null, 0, 749891651);
				// The expanded state uses a fixed outer height of 500.
				this.Height = 500;
			}
		}

		/// <summary>
		/// Posts the report; a failed post (no answer, or an error status) throws to the caller.
		/// </summary>
		private static void SendReport(string text)
		{
			// ASCII encoding turns characters outside ASCII into '?'.
			string postData = string.Format(ResourceStrings2.DecodeString(text, 644005916, 6), text);
			ASCIIEncoding encoding = new ASCIIEncoding();
			byte[] data = encoding.GetBytes(postData);

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ReportEndpoint);
			request.KeepAlive = false;
			request.Method = RegistryInstallInfo.DecryptString('¥', 1640683662, null, 1);
			request.ContentType = RegistryInstallInfo.DecryptString('è', 1640683649, null, 7);
			// Redirects are not followed, so the post goes only to ReportEndpoint itself.
			request.AllowAutoRedirect = false;
			request.ContentLength = postData.Length;

			Stream requestStream = request.GetRequestStream();
			requestStream.Write(data, 0, data.Length);
			// The body must be written and the stream closed before GetResponse sends the request.
			requestStream.Close();

			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			response.Close();
			_ = response.StatusCode;
		}

		static ErrorDialog()
		{
			// Runs once before the type is first used and supplies the defaults for the static
			// properties.
			applicationTitle = DomainHelper.ResolveString(null, 8, 1621842560);
			reportHeader = ItemSet.LookupString(1999541445, 14, 3);
			reportEndpoint = ProductDescriptor.DecodeLookupString(null, 6, 749891768);
		}

		private enum OsFamily
		{
			Unknown,
			Windows95,
			Windows98,
			WindowsMe,
			WindowsNT4,
			Windows2000,
			WindowsXP,
			Win32s
		}

		/// <summary>
		/// Detects the OS once, in its constructor; only the platform text and the OS name are
		/// exposed.
		/// </summary>
		internal sealed class OsInfo
		{
			protected int majorVersion;
			protected int minorVersion;
			protected int buildNumber;
			protected int revision;
			protected string platform;
			protected string osName;
			private OsFamily family;

			/// <summary>
			/// Fills the caller's structure in place; its return value is ignored by
			/// DetectPlatform.
			/// </summary>
			[DllImport("kernel32.Dll", EntryPoint = "GetVersionEx")]
			public static extern short GetVersionEx(ref OsVersionInfoEx versionInfo);

			public OsInfo()
			{
				Detect();
			}

			public string Platform
			{
				get { return platform; }
			}

			public string OsName
			{
				get { return osName; }
			}

			private void Detect()
			{
				try
				{
					// If anything below throws, the message goes to Trace and fields not yet set
					// keep their defaults, so osName can stay null.
					family = OsFamily.Unknown;
					OperatingSystem os = Environment.OSVersion;
					Version version = os.Version;

					majorVersion = version.Major;
					minorVersion = version.Minor;
					buildNumber = version.Build;
					revision = version.Revision;

					platform = DetectPlatform();

					// Example: NT 5.0 gives Windows2000, and NT 5.1 or 5.2 gives WindowsXP. NT 6
					// or later matches no branch and stays Unknown.
					if (os.Platform == PlatformID.Win32NT && majorVersion == 5)
					{
						family = minorVersion > 0 ? OsFamily.WindowsXP : OsFamily.Windows2000;
					}
					else if (os.Platform == PlatformID.Win32NT && majorVersion <= 4)
					{
						family = OsFamily.WindowsNT4;
					}
					else if (os.Platform == PlatformID.Win32Windows)
					{
						// Example: 4.0 gives Windows95, 4.10 gives Windows98 and 4.90 gives
						// WindowsMe.
						if (majorVersion < 4 || minorVersion <= 0)
							family = OsFamily.Windows95;
						else if (minorVersion >= 90)
							family = OsFamily.WindowsMe;
						else
							family = OsFamily.Windows98;
					}
					else if (os.Platform == PlatformID.Win32S)
					{
						family = OsFamily.Win32s;
					}

					switch (family)
					{
						case OsFamily.Windows95:
							osName = ResourceStrings2.DecodeString(null, 644006142, 6);
							break;
						case OsFamily.Windows98:
							osName = DomainHelper.ResolveString(null, 4, 1621842903);
							break;
						case OsFamily.WindowsMe:
							osName = ProductDescriptor.DecodeLookupString(null, 4, 749892157);
							break;
						case OsFamily.WindowsNT4:
							osName = RegistryInstallInfo.DecryptString('5', 1640683572, null, 2);
							break;
						case OsFamily.Windows2000:
							osName = ResourceDecoder.GetString(940089703, null, 2);
							break;
						case OsFamily.WindowsXP:
							osName = ResourceDecoder.GetString(940089705, null, 3);
							break;
						case OsFamily.Win32s:
							osName = ItemSet.LookupString(1999541646, 13, 7);
							break;
						default:
							// Used for Unknown, including any newer Windows versions.
							osName = ResourceDecoder.Lookup(1043015732, 4, null);
							break;
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.Message);
				}
			}

			public static string DetectPlatform()
			{
				OsVersionInfoEx versionInfo = new OsVersionInfoEx();
				// StructSize must hold the marshalled size before the call, so the API knows which
				// structure layout it was given.
				versionInfo.StructSize = Marshal.SizeOf(typeof(OsVersionInfoEx));
				GetVersionEx(ref versionInfo);

				// When the service-pack text equals one looked-up value, a different looked-up
				// value is returned instead.
				if (versionInfo.ServicePack == ResourceDecoder.Lookup(1043015743, 2, null))
					return ResourceDecoder.GetString(940089725, null, 1);

				return versionInfo.ServicePack;
			}

			/// <summary>
			/// Field order and sizes mirror the Win32 version structure; changing them breaks the
			/// marshalling.
			/// </summary>
			public struct OsVersionInfoEx
			{
				public int StructSize;
				public int MajorVersion;
				public int MinorVersion;
				public int BuildNumber;
				public int PlatformId;

				[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
				public string ServicePack;
			}
		}
	}
}
