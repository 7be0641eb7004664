/*
 * Stores the state of one settings file and persists it with SOAP serialization. Load returns the
 * deserialized object when the path exists. On a missing file or any exception it returns a new
 * default instance for the same path. Save clears a read-only flag and then overwrites the file.
 * The path is not serialized, so Load reattaches it after reading, and Save depends on it being
 * set.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security;
using System.Windows.Forms;

namespace App.Configuration
{
	[Serializable]
	internal sealed class Document
	{
		/// <summary>
		/// NonSerialized, so a deserialized instance holds null here until Load assigns it the path
		/// it read from.
		/// </summary>
		[NonSerialized] private string filePath;

		private ListViewEnabler layout;

		private SettingsForm.LayoutPair viewPair;

		public string GetFilePath()
		{
			return filePath;
		}

		public void SetFilePath(string value)
		{
			filePath = value;
		}

		public void SetViewState(ItemConverter value)
		{
			viewPair.First = value;
		}

		public void SetLayout(ListViewEnabler value)
		{
			layout = value;
		}

		public ViewOptions GetOptions()
		{
			return viewPair.Second;
		}

		public void SetOptions(ViewOptions value)
		{
			viewPair.Second = value;
		}

		/// <summary>
		/// Fills the converter, the options and the layout with new defaults, so a fallback
		/// Document from Load has them set.
		/// </summary>
		public Document(string path)
		{
			SetFilePath(path);
			SetViewState(new ItemConverter());
			SetOptions(new ViewOptions());
			SetLayout(new ListViewEnabler());
		}

		/// <summary>
		/// Failures never reach the caller: a corrupt file yields a fresh default Document with the
		/// same path, and the bad file stays on disk until Save overwrites it.
		/// </summary>
		public static Document Load(string path)
		{
			Document result;
			Stream stream = null;
			try
			{
				if (!MainForm2.PathExists(path, 'Ŷ', 268))
				{
					result = new Document(path);
				}
				else
				{
					IFormatter formatter = new SoapFormatter();
					stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
					var loaded = (Document) formatter.Deserialize(stream);
					// Required because filePath was skipped during serialization.
					loaded.SetFilePath(path);
					UserSettings.CloseStream(stream, 84, '\u0015');
					result = loaded;
				}
			}
			catch (Exception)
			{
				// stream is still null if the exception came before the FileStream opened.
				if (stream != null)
				{
					UserSettings.CloseStream(stream, 980, 'Ε');
				}

				result = new Document(path);
			}

			return result;
		}

		/// <summary>
		/// FileMode.Create truncates any existing file. Unlike Load, errors are rethrown after the
		/// stream is closed.
		/// </summary>
		public void Save()
		{
			Stream stream = null;
			try
			{
				var file = new FileInfo(GetFilePath());
				if (FileExists(file, 'ͤ', 'ͣ'))
				{
					if ((SymmetricCipher.GetAttributes(file, 633, 630) & FileAttributes.ReadOnly) != 0)
					{
						// Only the ReadOnly bit is removed, so the FileStream can open for writing
						// while the other attributes stay as they were.
						XorTransform.SetFileAttributes(file, SymmetricCipher.GetAttributes(file, 748, 739) & ~FileAttributes.ReadOnly, '˧', 764);
					}
				}

				IFormatter formatter = new SoapFormatter();
				stream = new FileStream(GetFilePath(), FileMode.Create, FileAccess.Write, FileShare.None);
				formatter.Serialize(stream, this);
				stream.Close();
			}
			catch (Exception)
			{
				if (stream != null)
				{
					stream.Close();
				}

				throw;
			}
		}

		[SecuritySafeCritical]
		static Document()
		{
			Bootstrapper.Ⴃ();
		}

		[SecuritySafeCritical]
		internal static bool FileExists(FileSystemInfo file, char unusedA, char unusedB)
		{
			return file.Exists;
		}

		[SecuritySafeCritical]
		internal static DateTime GetCreationTime(FileSystemInfo file, char unusedA, int unusedB)
		{
			return file.CreationTime;
		}

		[SecuritySafeCritical]
		internal static string GetStackTrace(Exception exception, short unusedA, char unusedB)
		{
			return exception.StackTrace;
		}

		[SecuritySafeCritical]
		internal static int GetPaddingLeft(ref Padding padding, char unusedA, int unusedB)
		{
			return padding.Left;
		}
	}
}
