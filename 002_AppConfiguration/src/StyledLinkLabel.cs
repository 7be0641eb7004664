/*
 * A link label with fixed link colors, whose preferred width is capped at half the working-area
 * width of the screen showing it. It is hidden from the designer toolbox and owns a component
 * container that is released on dispose. The remaining static members are one-line pass-throughs
 * to stream, encoding, time, application-domain, web, progress-bar and tray-icon APIs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace App.Configuration
{
    [ToolboxItem(false)]
    internal sealed class StyledLinkLabel : LinkLabel
    {
        /// <summary>
        /// Created in InitializeComponent and disposed together with the label.
        /// </summary>
        private IContainer components;
        public StyledLinkLabel()
        {
            InitializeComponent();
            LinkColor = Color.FromArgb(0, 102, 204);
            // Making the active color equal to the link color keeps the link from changing color
            // while it is pressed.
            ActiveLinkColor = LinkColor;
            DisabledLinkColor = Color.FromArgb(126, 133, 156);
        }
        public override Size GetPreferredSize(Size size)
        {
            size = base.GetPreferredSize(size);
            // WorkingArea leaves out the taskbar and docked toolbars, and Screen.FromControl picks
            // the monitor holding most of the control.
            Rectangle area = Screen.FromControl(this).WorkingArea;
            int maxWidth = area.Width / 2;
            // For example, a 1920-pixel working area gives a cap of 960, so a preferred width of
            // 1200 becomes 960, while 500 stays 500.
            size.Width = ControlHelpers.Select<int>((maxWidth < size.Width), maxWidth, size.Width);
            // The clamped size is passed back in as the proposed size, so the base class measures
            // the text within that narrower bound.
            return base.GetPreferredSize(size);
        }
        /// <summary>
        /// The finally block makes sure base disposal still runs if disposing the container throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        private void InitializeComponent()
        {
            components = new Container();
        }
        internal static long GetStreamPosition(Stream stream, short code, short tag)
        {
            return stream.Position;
        }
        /// <summary>
        /// Decodes count bytes starting at index; index plus count must stay within the array.
        /// </summary>
        internal static string DecodeBytes(Encoding encoding, byte[] bytes, int index, int count, int tag, short code)
        {
            return encoding.GetString(bytes, index, count);
        }
        /// <summary>
        /// A negative interval moves the time earlier.
        /// </summary>
        internal static DateTime AddInterval(DateTime time, TimeSpan interval, int tag, short code)
        {
            return time + interval;
        }
        internal static void SetDomainData(AppDomain domain, string name, object data, int tag, short code)
        {
            domain.SetData(name, data);
        }
        internal static Stream GetResponseBody(WebResponse response, short code, char tag)
        {
            return response.GetResponseStream();
        }
        internal static void SetProgressStyle(ProgressBar progressBar, ProgressBarStyle style, char tag, char code)
        {
            progressBar.Style = style;
        }
        internal static void SetTrayIcon(NotifyIcon notifyIcon, Icon icon, char tag, int code)
        {
            notifyIcon.Icon = icon;
        }
    }
}
