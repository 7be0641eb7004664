using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using App.Configuration;
using Xunit;

namespace AppConfiguration.Tests
{
	public class FeedControlsZipTests
	{
		/// <summary>
		/// Each item becomes a channel; its file and md5 children become that channel's entries, so
		/// the second item gets none.
		/// </summary>
		const string Feed = "<rss><channel>"
			+ "<item><title>One</title><link>http://x/1</link><file>setup.exe</file><md5>d41d8cd9</md5></item>"
			+ "<item><title>Two</title><link>http://x/2</link></item></channel></rss>";

		[Fact]
		public void FeedFetchGivesChannelsAndEntries_AnInvalidFeedKeepsThem()
		{
			// Port 0 picks a free port, which is released again for HttpListener.
			var port = new TcpListener(IPAddress.Loopback, 0);
			port.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add(url);
				listener.Start();
				new Thread(() =>
				{
					// Serves exactly two requests, the good feed and then /bad, and the thread
					// then ends.
					for (int i = 0; i < 2; i++)
					{
						var context = listener.GetContext();
						byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/bad" ? "<rss><item>" : Feed);
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}) { IsBackground = true }.Start();

				var loader = new FeedLoader();
				loader.Fetch(url + "feed");
				var channels = loader.Channels;
				Assert.Equal(2, channels.Length);
				Assert.Equal("One", channels[0].Title);
				Assert.Equal("http://x/1", channels[0].Link);
				Assert.Equal(2, channels[0].Items.Length);
				Assert.Equal(FeedLoader.FieldKind.Text, channels[0].Items[0].Channel);
				Assert.Equal("setup.exe", channels[0].Items[0].Text);
				Assert.Equal(FeedLoader.FieldKind.Summary, channels[0].Items[1].Channel);
				Assert.Equal("d41d8cd9", channels[0].Items[1].Text);
				Assert.Empty(channels[1].Items);

				Assert.Throws<XmlException>(() => loader.Fetch(url + "bad"));
				// A feed that fails to parse leaves the earlier result in place, the very same
				// array.
				Assert.Same(channels, loader.Channels);
			}
		}

		class KeyedInputDialog : InputDialog
		{
			public Keys Key;

			protected override void OnShown(EventArgs e)
			{
				base.OnShown(e);
				// Set after showing, so the key goes through the dialog's own key handling with
				// this text in place.
				InputText = "typed";
				ProcessDialogKey(Key);
			}
		}

		static void OnStaThread(ThreadStart body)
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { body(); }
				catch (Exception e) { error = e; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				throw new Exception("On the UI thread", error);
		}

		[Fact]
		public void InputDialogEnterGivesOkWithTheText_EscapeGivesCancel()
		{
			OnStaThread(() =>
			{
				using (var dialog = new KeyedInputDialog { Key = Keys.Enter, InputText = "start" })
				{
					Assert.Equal(DialogResult.OK, dialog.ShowDialog());
					Assert.Equal("typed", dialog.InputText);
				}
				using (var dialog = new KeyedInputDialog { Key = Keys.Escape })
					Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
			});
		}

		[Fact]
		public void ControlsShowAndPaint_MinSizeButtonRoundsTo25()
		{
			OnStaThread(() =>
			{
				using (var form = new Form { ClientSize = new Size(400, 200) })
				{
					var gradient = new GradientButton { Text = "Go", Bounds = new Rectangle(5, 5, 150, 45) };
					var shield = new GradientButton { Text = "Admin", ShowShieldIcon = true, Bounds = new Rectangle(5, 55, 150, 45) };
					var button = new MinSizeButton { Text = "A much longer caption here", AutoSize = true };
					var link = new StyledLinkLabel { Text = "link", Location = new Point(5, 150) };
					button.Location = new Point(200, 5);
					form.Controls.AddRange(new Control[] { gradient, shield, button, link });
					form.Show();
					// Lets the form lay out and create its handles before the controls are drawn.
					Application.DoEvents();
					// Drawing each control to a bitmap runs its paint code; any exception there
					// fails the test.
					foreach (Control control in form.Controls)
						using (var bitmap = new Bitmap(control.Width, control.Height))
							control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));

					Size size = button.GetPreferredSize(Size.Empty);
					// The preferred width is rounded up to a multiple of 25 and is at least 75 x
					// 25; a short caption gives exactly 75 x 25.
					Assert.True(size.Width > 75 && size.Width % 25 == 0 && size.Height >= 25, size.ToString());
					Assert.Equal(new Size(75, 25), new MinSizeButton { Text = "OK", AutoSize = true }.GetPreferredSize(Size.Empty));
					form.Close();
				}
			});
		}

		[Fact]
		public void Adler32OfWikipedia_AndItsArgumentChecks()
		{
			var adler = new Adler32Checksum();
			adler.Write(Encoding.ASCII.GetBytes("Wikipedia"));
			// A = 1 + 919 = 920 (0x398) and B = 4582 (0x11E6), so B * 65536 + A = 0x11E60398; the
			// checksum is read through Length.
			Assert.Equal(0x11E60398L, adler.Length);

			Assert.Throws<ArgumentNullException>(() => adler.Write(null));
			Assert.Throws<ArgumentOutOfRangeException>(() => adler.Write(new byte[4], -1, 1));
			Assert.Throws<ArgumentOutOfRangeException>(() => adler.Write(new byte[4], 0, -1));
			// Offset 4 with count 0 on a 4-byte buffer also throws: the offset must lie inside the
			// buffer.
			Assert.Throws<ArgumentOutOfRangeException>(() => adler.Write(new byte[4], 4, 0));
			// 2 + 3 runs past the 4-byte buffer.
			Assert.Throws<ArgumentOutOfRangeException>(() => adler.Write(new byte[4], 2, 3));
		}

		[Fact]
		public void TimestampPacketKeepsItsTimesToTheSecond_ACentralBlockGivesItsModifiedTimeOnly()
		{
			byte[] block = { 7, 0x00, 0xF1, 0x53, 0x65, 0x01, 0, 0, 0, 0x80, 0x51, 0x01, 0x00 };
			var packet = new TimestampPacket();
			packet.Read(block, 0, block.Length);
			var copy = new TimestampPacket();
			// Read back from the first packet's own bytes, so a round trip must reproduce the
			// input exactly.
			copy.Read(packet.GetBytes(), 0, block.Length);
			Assert.Equal(block, copy.GetBytes());

			// A central directory block flags all three times but holds the modified one only.
			byte[] central = { 7, 0x80, 0x51, 0x01, 0x00 };
			var modifiedOnly = new TimestampPacket();
			modifiedOnly.Read(central, 0, central.Length);
			// Only the five bytes read are compared, as GetBytes may give more than that.
			Assert.Equal(central, modifiedOnly.GetBytes().Take(5));
		}

		[Fact]
		public void ExtractRootGivesItsStatedResults_SafePathCleansAName()
		{
			// A drive, with or without a separator, is dropped, and so are a UNC server and share;
			// null and empty pass through unchanged.
			Assert.Equal("dir", PathRootParser.ExtractRoot(@"C:\dir"));
			Assert.Equal("dir", PathRootParser.ExtractRoot("C:dir"));
			Assert.Equal(@"\dir", PathRootParser.ExtractRoot(@"\\server\share\dir"));
			Assert.Equal(@"\dir", PathRootParser.ExtractRoot(@"\dir"));
			Assert.Null(PathRootParser.ExtractRoot(null));
			Assert.Equal("", PathRootParser.ExtractRoot(""));

			// The drive is removed, ? and : become _, and the trailing separator is dropped.
			Assert.Equal("dir/a_b_c", new SafePath().Apply("C:/dir/a?b:c/"));
			// Reverting a lone separator throws, with WinApiHelpers as the exception type.
			Assert.Throws<WinApiHelpers>(() => new SafePath().Revert("/"));
		}
	}
}
