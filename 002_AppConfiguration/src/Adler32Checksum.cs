/*
 * Keeps a running Adler-32 checksum of the bytes written to it, as two sums modulo 65521: the byte
 * sum sits in the low 16 bits and the sum of those sums in the high 16 bits. Flush resets the
 * state, the Write overloads fold bytes in, and Length reads the packed result. The static helpers
 * each forward to a single framework call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.Win32;

namespace App.Configuration
{
	public sealed class Adler32Checksum : IStreamWriter
	{
		private const uint Modulus = 65521;

		/// <summary>
		/// Starts at 1 (low sum 1, high sum 0), so the value before any byte is written is 1.
		/// </summary>
		private uint checksum;

		public long Length
		{
			get { return checksum; }
		}

		public Adler32Checksum()
		{
			Flush();
		}

		public void Flush()
		{
			checksum = 1u;
		}

		/// <summary>
		/// Adds one byte. From the start value 1, writing 0x61 gives low 1+97=98 and high 0+98=98,
		/// so the checksum becomes 0x00620062.
		/// </summary>
		public void Write(int value)
		{
			uint low = checksum & 0xFFFF;
			uint high = checksum >> 16;
			// Only the low 8 bits of value count, so 0x161 adds the same amount as 0x61.
			low = (uint)((int)low + (value & 0xFF)) % Modulus;
			high = (low + high) % Modulus;
			checksum = (high << 16) + low;
		}

		public void Write(byte[] buffer)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException(ItemSet.LookupString(1999541636, 14, 3));
			}
			Write(buffer, 0, buffer.Length);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException(ItemSet.LookupString(1999541633, count, 6));
			}
			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException(RegistryInstallInfo.DecryptString('N', 1640683521, null, 2), ItemSet.LookupString(1999541660, 10, 2));
			}
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException(DescriptionText.ႥႠ(1043015718, 6, null), ItemSet.LookupString(1999541654, offset, 8));
			}
			if (offset >= buffer.Length)
			{
				throw new ArgumentOutOfRangeException(RegistryInstallInfo.DecryptString('\'', 1640683524, null, 7), ItemSet.LookupString(1999541665, 11, 4));
			}
			if (offset + count > buffer.Length)
			{
				throw new ArgumentOutOfRangeException(DescriptionText.ႥႠ(1043015712, 0, null), ProductDescriptor.DecodeLookupString(null, 1, 749892300));
			}

			// The two sums are unpacked once before the loop and packed again after it, not once
			// per byte.
			uint low = checksum & 0xFFFF;
			uint high = checksum >> 16;
			while (count > 0)
			{
				// Taking the modulus only every 3800 bytes keeps both sums within uint range. With
				// every byte 255 and both sums starting near 65520, high reaches about 2.09
				// billion, which is under the uint limit.
				int blockSize = 3800;
				if (blockSize > count)
				{
					blockSize = count;
				}
				count -= blockSize;
				while (--blockSize >= 0)
				{
					low += buffer[offset++] & 0xFFu;
					high += low;
				}
				low %= Modulus;
				high %= Modulus;
			}
			checksum = (high << 16) | low;
		}

		[System.Security.SecuritySafeCritical]
		static Adler32Checksum()
		{
			Bootstrap.Ⴃ();
		}

		/// <summary>
		/// These helpers pass their leading arguments to one framework member and do not read the
		/// trailing parameters.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal static bool IsGreaterOrEqual(Version left, Version right, char unused1, int unused2)
		{
			return left >= right;
		}

		[System.Security.SecuritySafeCritical]
		internal static DirectoryInfo EnsureDirectory(string path, short unused1, int unused2)
		{
			return Directory.CreateDirectory(path);
		}

		[System.Security.SecuritySafeCritical]
		internal static object GetRegistryValue(string keyName, string valueName, object defaultValue, int unused1, char unused2)
		{
			return Registry.GetValue(keyName, valueName, defaultValue);
		}

		[System.Security.SecuritySafeCritical]
		internal static void DrawImageAt(Graphics graphics, Image image, int x, int y, int unused1, char unused2)
		{
			graphics.DrawImage(image, x, y);
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetRequestMethod(WebRequest request, string method, int unused1, char unused2)
		{
			request.Method = method;
		}

		[System.Security.SecuritySafeCritical]
		internal static XName ToXName(string name, int unused1, short unused2)
		{
			return (XName)name;
		}

		/// <summary>
		/// Auto layout lets the runtime choose the order and packing of the two fields.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		internal struct ValuePair
		{
			internal ItemKey First;

			internal FixedBlock116 Second;
		}
	}
}
