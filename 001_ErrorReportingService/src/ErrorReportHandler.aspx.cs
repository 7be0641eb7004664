using System;
using System.Web;
using System.Text;
using System.IO;


using System.Web.Configuration;

namespace ErrorReportingService
{
    public class ErrorReportHandler : System.Web.UI.Page
    {

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            var   request = this.Request;
            var contentLen = request.ContentLength;
            var contnetBytes = new MemoryStream(contentLen);
            request.InputStream.CopyTo(contnetBytes);
            var reportBody =    System.Text.Encoding.UTF8.GetString(contnetBytes.ToArray());
            var reportsFolder = GetReportsFolder();
            if (!Directory.Exists(reportsFolder))
            {
                Directory.CreateDirectory(reportsFolder);
            }
            var now = DateTime.Now;
            // Names only resolve to the minute, so the random suffix keeps reports from the same
            // minute apart.
            var fileName = string.Format("ErrorReport-{0}_{1}_{2}_{3}-{4}_{5}_.xml", now.Year, now.Month, now.Day, now.Hour, now.Minute, Path.GetRandomFileName());
            var fullPath = Path.Combine(reportsFolder, fileName);
            // The body is decoded as UTF-8 but stored as UTF-16 with a byte order mark.
            File.WriteAllText(fullPath, reportBody, System.Text.Encoding.Unicode);
        }

        private static string GetReportsFolder()
        {
            var appSettings = WebConfigurationManager.AppSettings;
            var folder = appSettings["ReportsFolder"];
            // A missing setting fails every request instead of falling back to a default folder.
            if (folder == null)
            {
                throw new ArgumentException("Cannot find ReportsFolder setting in web.config");
            }
            return folder;
        }
    }
}
