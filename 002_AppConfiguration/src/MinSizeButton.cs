/*
 * A Windows Forms button, kept out of the designer toolbox, whose preferred size starts from the
 * base button's size, grows by a fixed margin and by an image width measure when
 * PathOpener.GetButtonImage returns an image, is snapped down to a multiple of 25, and is then
 * checked against 75 by 25. The constructor creates the container that Dispose releases, and the
 * static constructor runs Bootstrap.Initialize before the type is first used.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration
{
	[ToolboxItem(false)]
	internal sealed class MinSizeButton : Button
	{
        private MainForm2.DesignerComponents designer = new MainForm2.DesignerComponents();

        /// <summary>
        /// Content size
        /// </summary>
        /// <param name="proposedSize"></param>
        /// <returns></returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            proposedSize = base.GetPreferredSize(proposedSize);

            // Adds 24 to the value read by PathOpener.GetWidth and stores the sum back through
            // PathRootParser.SetSize.
            PathRootParser.SetSize(ref proposedSize, PathOpener.GetWidth(ref proposedSize, 635, 'Ɍ') + 24, 621, 527);

            if (PathOpener.GetButtonImage(this, 153, 233) != null)
            {
                PathRootParser.SetSize(ref proposedSize, PathOpener.GetWidth(ref proposedSize, 812, '̛') + SubstringReader.GetImageWidth(PathOpener.GetButtonImage(this, 934, 982), 425, 'Ƿ'), 697, 731);
            }

            // Subtracting the remainder modulo 25 snaps the value down to a multiple of 25; for
            // example 137 becomes 137 - 12 = 125.
            proposedSize.Width = PathOpener.GetWidth(ref proposedSize, 334, 'Ź') - PathOpener.GetWidth(ref proposedSize, 598, 'ɡ') % 25;

            // The 75 and 25 checks come after the snapping, so a snapped width such as 50 is still
            // tested against 75.
            proposedSize.Width = ControlHelpers.Select<int>((proposedSize.Width < 75), 75, proposedSize.Width);

            proposedSize.Height = ControlHelpers.Select<int>((proposedSize.Height < 25), 25, proposedSize.Height);

            return proposedSize;
        }
		/// <summary>
		/// Free the resources used by component
		/// </summary>
		/// <param name="disposing"> dispose of all resources </param>
		protected override void Dispose(bool disposing)
		{
			// Base disposal sits in finally so it still runs if disposing the container throws.
			try
			{
				if (disposing)
				{
					// The container is released only on an explicit Dispose, not on the finalizer
					// path where disposing is false.
					if (designer.Container != null)
					{
						designer.Container.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

        private void InitializeComponent()
        {
            designer.Container = new Container();
        }

        /// <summary>Constructor</summary>
        public MinSizeButton()
        {
            InitializeComponent();
        }

        [System.Security.SecuritySafeCritical]
        static MinSizeButton()
        {
            Bootstrap.Initialize();
        }

        [System.Security.SecuritySafeCritical]
        internal static bool IsDifferentVersion(Version version, Version otherVersion, int check1, int check2)
        {
            // The Version equality operators compare component values and accept null on either
            // side.
            return version != otherVersion;
        }

        [System.Security.SecuritySafeCritical]
        internal static string GetNodeText(XmlNode xmlNode, int check1, int check2)
        {
            return xmlNode.InnerText;
        }

        [System.Security.SecuritySafeCritical]
        internal static long GetTicks(ref TimeSpan timeSpan, char check1, int check2)
        {
            return timeSpan.Ticks;
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetWorkingDirectory(ProcessStartInfo processStartInfo, string directory, short check1, short check2)
        {
            processStartInfo.WorkingDirectory = directory;
        }

        /// <summary>
        /// Plain holder with internal fields and no behavior; callers fill and read the fields
        /// directly.
        /// </summary>
        internal sealed class DecodeState
        {
            internal byte[] Buffer;
            internal Range Source;
            internal int Offset;
            internal int Length;
            internal int Position;
            internal int Remaining;
            internal byte Flags;
            internal int Mode;

            internal DecodeState()
            {
            }
        }

        internal sealed class ReadResult
        {
            internal bool IsFound;
            internal string Message;
            internal bool IsValid;

            internal ReadResult()
            {
            }
        }
    }
}
