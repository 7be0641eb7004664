/*
 * Parses and rebuilds a flagged block of file times, each stored as a 32-bit count of seconds
 * since 1970. Read fills the flags and the three times from a byte slice, and GetBytes writes the
 * flags byte followed by one seconds count per set flag, in the order modified, accessed, created.
 * Both share the flags field, which only Read sets, so GetBytes on a fresh instance writes the
 * single byte 0. The trailing static methods are one-line WinForms wrappers whose tag and code
 * arguments go unused.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace App.Configuration
{
    /// <summary>
    /// Holds the modified, accessed and created times of a file as a flagged block of seconds since 1970.
    /// </summary>
    public class TimestampPacket : IBlockReader
    {
        /// <summary>
        /// Marks which of the times are present in the block.
        /// </summary>
        [Flags]
        enum TransferableStoreEntry : byte
        {
            TheLastModifiedDateTime = 1,
            TheLastAccessedDateTime = 2,
            TheCreatedAtDateTime = 4
        }

        /// <summary>
        /// Flags from the last Read; GetBytes writes exactly the times whose bit is set here.
        /// </summary>
        TransferableStoreEntry defaultNodeSetup;

        /// <summary>
        /// Times that Read skips keep their earlier values, which is 1970-01-01 on a fresh
        /// instance.
        /// </summary>
        FileDownloader.DateInfo extendedDateTime;

        public TimestampPacket()
        {
            extendedDateTime = new FileDownloader.DateInfo();
            extendedDateTime.Modified = new DateTime(1970, 1, 1);
            extendedDateTime.Accessed = new DateTime(1970, 1, 1);
            extendedDateTime.Created = new DateTime(1970, 1, 1);
        }

        public short Level
        {
            // A fixed value; neither Read nor GetBytes uses it.
            get { return 21589; }
        }

        public void Read(byte[] data, int offset, int count)
        {
            // The stream covers only data[offset..offset+count), so Position counts bytes consumed
            // from the block.
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data, offset, count, false))
            using (ForwardingStream reader = new ForwardingStream(stream))
            {
                defaultNodeSetup = (TransferableStoreEntry)XPathQuery.ReadByte(reader, 'ȅ', 526);

                DateTime epoch;
                int seconds;

                // Each time is read only when the block still holds its 32-bit count, so a
                // central directory block that flags all three but holds only the modified time
                // reads that one.
                if ((defaultNodeSetup & TransferableStoreEntry.TheLastModifiedDateTime) != 0 && count >= 5)
                {
                    seconds = reader.ReadInt32();
                    epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                    DateTime modified = StyledLinkLabel.AddInterval(SymmetricCipher.ConvertTime(ref epoch, 489, 432), new TimeSpan(0, 0, 0, seconds, 0), 656, 664);
                    extendedDateTime.Modified = SymmetricCipher.ConvertTime(ref modified, 391, 477);
                }
                // count - Position is the bytes left. With count 5 and flags 7, Position is 5
                // here, so accessed and created are skipped.
                if ((defaultNodeSetup & TransferableStoreEntry.TheLastAccessedDateTime) != 0 && count - stream.Position >= 4)
                {
                    seconds = reader.ReadInt32();
                    epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                    DateTime accessed = StyledLinkLabel.AddInterval(SymmetricCipher.ConvertTime(ref epoch, 580, 541), new TimeSpan(0, 0, 0, seconds, 0), 77, 69);
                    extendedDateTime.Accessed = SymmetricCipher.ConvertTime(ref accessed, 826, 864);
                }
                if ((defaultNodeSetup & TransferableStoreEntry.TheCreatedAtDateTime) != 0 && count - stream.Position >= 4)
                {
                    seconds = reader.ReadInt32();
                    epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                    // Unlike the other two, this adds the seconds with the + operator and converts
                    // with ToLocalTime directly.
                    extendedDateTime.Created = (SymmetricCipher.ConvertTime(ref epoch, 930, 1019) + new TimeSpan(0, 0, 0, seconds, 0)).ToLocalTime();
                }
            }
        }

        public byte[] GetBytes()
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (ForwardingStream writer = new ForwardingStream(stream))
                {
                    // The memory stream is disposed by its own outer using block, and ToArray runs
                    // inside both blocks.
                    writer.SetOwnsStream(false);

                    WriterHelper.WriteByte(writer, (byte)defaultNodeSetup, '·', 'Ύ');

                    // With all three flags set the block is 13 bytes: one flags byte and three
                    // 4-bit-aligned 32-bit counts.
                    if ((defaultNodeSetup & TransferableStoreEntry.TheLastModifiedDateTime) != 0)
                    {
                        DateTime modified = SymmetricCipher.ConvertTime(ref extendedDateTime.Modified, 610, 571);
                        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                        TimeSpan elapsed = ControlHelpers.GetElapsed(modified, SymmetricCipher.ConvertTime(ref epoch, 23, 78), 602, 529);
                        // The cast to int truncates any fractional seconds.
                        int seconds = (int)FileDownloader.GetTotalSeconds(ref elapsed, 'ž', 'ě');
                        writer.WriteInt32(seconds);
                    }
                    if ((defaultNodeSetup & TransferableStoreEntry.TheLastAccessedDateTime) != 0)
                    {
                        DateTime accessed = SymmetricCipher.ConvertTime(ref extendedDateTime.Accessed, 672, 761);
                        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                        TimeSpan elapsed = ControlHelpers.GetElapsed(accessed, SymmetricCipher.ConvertTime(ref epoch, 383, 294), 983, 924);
                        int seconds = (int)FileDownloader.GetTotalSeconds(ref elapsed, '͍', '̨');
                        writer.WriteInt32(seconds);
                    }
                    if ((defaultNodeSetup & TransferableStoreEntry.TheCreatedAtDateTime) != 0)
                    {
                        DateTime created = SymmetricCipher.ConvertTime(ref extendedDateTime.Created, 426, 499);
                        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                        // The epoch is passed through ToUniversalTime before the subtraction, and
                        // TotalSeconds is truncated to an int.
                        int seconds = (int)(created - epoch.ToUniversalTime()).TotalSeconds;
                        writer.WriteInt32(seconds);
                    }

                    // Returns the whole buffer, so its length is 1 plus 4 per set flag.
                    return stream.ToArray();
                }
            }
        }

        internal static void SetBackColor(Control control, Color color, int tag, int code)
        {
            control.BackColor = color;
        }

        internal static int GetClassStyle(CreateParams createParams, int tag, short code)
        {
            return createParams.ClassStyle;
        }

        internal static void DrawOutline(Graphics graphics, Pen pen, GraphicsPath path, short tag, short code)
        {
            graphics.DrawPath(pen, path);
        }

        internal static bool GetUseVisualStyle(ButtonBase button, int tag, short code)
        {
            return button.UseVisualStyleBackColor;
        }

        internal static void SetColumnCount(TableLayoutPanel panel, int columnCount, short tag, short code)
        {
            panel.ColumnCount = columnCount;
        }

        /// <summary>
        /// Carries one Message value in a mutable field.
        /// </summary>
        internal sealed class Holder
        {
            internal Message Content;

            internal Holder()
            {
            }
        }
    }
}
