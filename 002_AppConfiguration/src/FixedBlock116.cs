using ICSharpCode.SharpZipLib.Zip;

namespace App.Configuration
{
	/// <summary>
	/// One entry of an archive read by DescriptionText.
	/// </summary>
	internal sealed class FixedBlock116
	{
		private readonly ZipEntry m_cEntry;

		internal FixedBlock116(ZipEntry cEntry)
		{
			m_cEntry = cEntry;
		}

		public bool IsFile()
		{
			return m_cEntry.IsFile;
		}

		public string GetName()
		{
			return m_cEntry.Name;
		}
	}
}
