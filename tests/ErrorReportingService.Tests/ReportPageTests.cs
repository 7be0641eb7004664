using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace ErrorReportingService.Tests
{
	public class ReportPageTests
	{
		[Fact]
		public void PostedReportIsStoredAsSent()
		{
			using (var service = new ReportService())
			{
				// Non-ASCII text tells a UTF-8 read from the UTF-16 read the page had.
				string report = "Comment: ünïcode\r\nSystem.Exception: boom";
				using (var client = new WebClient())
					client.UploadData(service.Url, Encoding.UTF8.GetBytes(report));

				string[] files = Directory.GetFiles(service.Reports);
				Assert.Single(files);
				Assert.Equal(report, File.ReadAllText(files[0]));
			}
		}
	}
}
