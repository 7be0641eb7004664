using System;
using System.IO;
using System.Security;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace App.Configuration
{
	/// <summary>
	/// Reads a zip archive entry by entry (through SharpZipLib), and decodes hidden strings.
	/// </summary>
	internal sealed class DescriptionText : IDisposable
	{
		private readonly ZipInputStream m_cStream;

		public DescriptionText(Stream stream)
		{
			m_cStream = new ZipInputStream(stream);
		}

		/// <summary>
		/// Advances to the next entry; null marks the end of the archive.
		/// </summary>
		public FixedBlock116 GetNextEntry()
		{
			ZipEntry entry = m_cStream.GetNextEntry();
			return entry == null ? null : new FixedBlock116(entry);
		}

		/// <summary>
		/// Reads from the current entry only. 0 means that entry is exhausted, so call GetNextEntry
		/// to move on.
		/// </summary>
		public int Read(byte[] buffer, int offset, int count)
		{
			return m_cStream.Read(buffer, offset, count);
		}

		/// <summary>
		/// Closing the zip stream also closes the stream passed to the constructor.
		/// </summary>
		public void Dispose()
		{
			m_cStream.Dispose();
		}

		/// <summary>
		/// Each of these overloads hands only the key to HiddenText.Get; the other arguments do not
		/// change the result.
		/// </summary>
		internal static string ReadText(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string ReadString(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string GetString(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string GetText(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string GetText(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string Decode(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string Decode(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string DecodeString(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string DecodeValue(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string ResolveText(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string ResolveValue(int key, int unused1, object unused2) => HiddenText.Get(key);

		internal static string Ⴃ(int key, object unused1, int unused2) => HiddenText.Get(key);

		internal static string ႥႠ(int key, int unused1, object unused2) => HiddenText.Get(key);

		[SecuritySafeCritical]
		internal static void SetStartPosition(Form form, FormStartPosition position, int unused1, int unused2)
		{
			form.StartPosition = position;
		}
	}
}
