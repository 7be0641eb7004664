using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	/// <summary>
	/// Passes every call on to the stream it wraps and adds little-endian Int32 reads and writes.
	/// Closing it closes the wrapped stream too, unless SetOwnsStream(false) was called.
	/// </summary>
	internal sealed class ForwardingStream : Stream
	{
		private readonly Stream stream;

		private bool ownsStream = true;

		public ForwardingStream(Stream stream)
		{
			this.stream = stream;
		}

		public void SetOwnsStream(bool value)
		{
			ownsStream = value;
		}

		public override bool CanRead
		{
			get { return stream.CanRead; }
		}

		public override bool CanSeek
		{
			get { return stream.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return stream.CanWrite; }
		}

		public override long Length
		{
			get { return stream.Length; }
		}

		public override long Position
		{
			get { return stream.Position; }
			set { stream.Position = value; }
		}

		public override void Flush()
		{
			stream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			stream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			stream.Write(buffer, offset, count);
		}

		/// <summary>
		/// Reads four bytes, lowest first; throws EndOfStreamException when fewer remain.
		/// </summary>
		public int ReadInt32()
		{
			// For example, bytes 01 02 00 00 give 0x0201 = 513. A last byte of 0x80 or more makes
			// the result negative.
			int value = 0;
			for (int shift = 0; shift < 32; shift += 8)
			{
				int b = stream.ReadByte();
				// Bytes read before the end are consumed and lost.
				if (b < 0)
				{
					throw new EndOfStreamException();
				}
				value |= b << shift;
			}
			return value;
		}

		public void WriteInt32(int value)
		{
			// The byte cast keeps the low eight bits, so 513 is written as 01 02 00 00, matching
			// ReadInt32.
			for (int shift = 0; shift < 32; shift += 8)
			{
				stream.WriteByte((byte)(value >> shift));
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Base disposal runs either way; only the wrapped stream is spared.
			if (disposing && ownsStream)
			{
				stream.Dispose();
			}
			base.Dispose(disposing);
		}

		[SecuritySafeCritical]
		internal static void SetAnchor(Control control, AnchorStyles anchor, int unused1, int unused2)
		{
			control.Anchor = anchor;
		}

		[SecuritySafeCritical]
		internal static int ReadBytes(Stream stream, byte[] buffer, int offset, int count, int unused1, int unused2)
		{
			return stream.Read(buffer, offset, count);
		}

		[SecuritySafeCritical]
		internal static void DisposeContainer(IContainer container, char unused1, int unused2)
		{
			container.Dispose();
		}
	}
}
