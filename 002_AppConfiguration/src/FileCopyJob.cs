/*
 * Runs an update job on a worker thread (BeginRun) or on the caller's thread (Run) and reports
 * progress and outcome through its events. Execute loads the config and the saved state document.
 * It then either downloads and launches an installer, or performs a staged update. The staged
 * update downloads into a fresh temporary directory, merges in the current files that are not
 * replaced, and deletes listed files. It then moves the result into the install directory and
 * points the config at it. Success is judged only by the document's window value, and failed runs
 * are counted in the document.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;

namespace App.Configuration
{
	public partial class FileCopyJob : IDisposable
	{
		/// <summary>
		/// Raised at the very start of Execute, before any work is done, on whichever thread runs
		/// Execute.
		/// </summary>
		public event EventHandler Completed;
		/// <summary>
		/// Raised as the last step of Execute, after the outcome has been reported through
		/// ErrorOccurred.
		/// </summary>
		public event EventHandler Exited;
		/// <summary>
		/// Receives every outcome message, the success one as well as failures, so a handler tells
		/// them apart by the message's AccessMode.
		/// </summary>
		public event ErrorHandler ErrorOccurred;
		public event ClickBinder MessageLogged;
		public event ClickBinder StatusChanged;
		public event ClickBinder DetailChanged;

		#region Private members
		/// <summary>
		/// Set by Run or BeginRun before Execute reads it; supplies the URLs, product names,
		/// install directory and checksum.
		/// </summary>
		private UpdateInfo m_cUpdateInfo;
		/// <summary>
		/// Loaded inside Execute and saved several times during an update; stays null if loading
		/// fails, which the failure path checks.
		/// </summary>
		private Document m_cDocument;
		/// <summary>
		/// Created at the start of Execute from DisplayName and Arguments, so both must be set
		/// before a run.
		/// </summary>
		private XmlConfigFile m_cConfig;
		private string m_cDisplayName;
		private string m_cArguments;
		/// <summary>
		/// True makes Execute launch the downloaded installer instead of the staged file update.
		/// </summary>
		private bool m_blnRunInstaller;

		/// <summary>
		/// Cleared by Execute itself when it finishes, so StopThread and Execute can both write it.
		/// </summary>
		private Thread m_cUpdateThread;
		#endregion

		/// <summary>
		/// Only drops handlers and the thread reference; a running Execute keeps going, and its
		/// events then reach no one.
		/// </summary>
		public void Dispose()
		{
			Completed = null;
			Exited = null;
			ErrorOccurred = null;
			MessageLogged = null;
			StatusChanged = null;
			DetailChanged = null;
			m_cUpdateThread = null;
		}

		public string DisplayName
		{
			get { return m_cDisplayName; }
			set { m_cDisplayName = value; }
		}

		public string Arguments
		{
			get { return m_cArguments; }
			set { m_cArguments = value; }
		}

		/// <summary>
		/// Returns at once; every event is then raised on the worker thread, so UI handlers must
		/// marshal to the UI thread themselves.
		/// </summary>
		public void BeginRun(UpdateInfo cUpdateInfo, bool blnRunInstaller)
		{
			this.m_cUpdateInfo = cUpdateInfo;
			this.m_blnRunInstaller = blnRunInstaller;

			//Start the update thread
			m_cUpdateThread = new Thread(new ThreadStart(Execute));
			m_cUpdateThread.Name = DomainHelper.ResolveString(null, 2, 1621841983);

			m_cUpdateThread.Start();
		}

		/// <summary>
		/// Blocks until Execute has finished, raising all events on the calling thread.
		/// </summary>
		public void Run(UpdateInfo cUpdateInfo, bool blnRunInstaller)
		{
			this.m_cUpdateInfo = cUpdateInfo;
			this.m_blnRunInstaller = blnRunInstaller;

			Execute();
		}

		/// <summary>
		/// The field is copied first because Execute sets it to null on the worker thread when it
		/// ends.
		/// </summary>
		public void StopThread()
		{
			//Stop updating if not complete
			Thread cUpdateThread = m_cUpdateThread;
			if (cUpdateThread == null)
				return;

			// Gives the worker up to one second to finish; otherwise it is aborted. Execute resets
			// the abort, reports it and still raises Exited.
			cUpdateThread.Join(1000);
			if (cUpdateThread.ThreadState != ThreadState.Stopped)
				cUpdateThread.Abort();

			m_cUpdateThread = null;
		}

		#region Event Firing

		/// <summary>
		/// Used for both success and failure messages, not only errors.
		/// </summary>
		private void ReportResult(Message cMessage)
		{
			if (ErrorOccurred != null)
				ErrorOccurred(this, new MessageEventArgs(cMessage));
		}

		private void OnMessageLogged(string strMessage)
		{
			if (MessageLogged != null)
				MessageLogged(strMessage);
		}

		private void OnDetailChanged(string strDetail)
		{
			if (DetailChanged != null)
				DetailChanged(strDetail);
		}

		private void OnStatusChanged(string strStatus)
		{
			if (StatusChanged != null)
				StatusChanged(strStatus);
		}

		#endregion

		#region Update Thread and helper methods

		/// <summary>
		/// Reports one outcome per run. Any exception is caught and reported, and then the window
		/// check decides between the success message and RecordFailure.
		/// </summary>
		private void Execute()
		{
			//Raise the start event
			if (Completed != null)
				Completed(this, EventArgs.Empty);

			try
			{
				m_cConfig = new XmlConfigFile(DisplayName, Arguments);

				string strLocation = Assembly.GetExecutingAssembly().Location;
				// The state document's location comes from this assembly's own path; the helper
				// calls that build it are used as they stand.
				string strDirectory = UserSettings3.ParentDirectory(strLocation, 98, '\\') + DescriptionText.GetText(940089483, null, 4);
				string strFilename = LocalizedResources.GetBaseFileName(strLocation, 269, 280) + RegistryInstallInfo.DecryptString('\u00C4', 1640684169, null, 8);

				m_cDocument = Document.Load(Path.Combine(strDirectory, strFilename));

				// Either branch may throw; both are caught below so that the outcome and Exited
				// are still reported.
				if (m_blnRunInstaller)
					StartInstaller();
				else
					PerformUpdate();
			}
			catch (ThreadAbortException)
			{
				// Cancels the automatic rethrow of the abort so the rest of Execute still runs.
				Thread.ResetAbort();
				ReportResult(new Message(AccessMode.ReadOnly, RegistryInstallInfo.DecryptString('Q', 1640684186, null, 2)));
			}
			catch (Exception exc)
			{
				ReportResult(new Message(AccessMode.ReadOnly, exc.Message));
			}

			// PerformUpdate sets Ready only as its final state change. For example, a throw during
			// the download leaves the window at Loading, so this branch is skipped and a failure
			// is recorded.
			if (m_cDocument != null && m_cDocument.GetOptions().GetWindow() == FixedBlock1024.Ready)
			{
				ReportResult(new Message(AccessMode.ReadWrite));
			}
			else
			{
				RecordFailure();
				ReportResult(new Message(AccessMode.ReadOnly, ProductDescriptor.DecodeLookupString(null, 0, 749893353)));
			}

			if (Exited != null)
				Exited(this, EventArgs.Empty);

			//Disable thread reference
			m_cUpdateThread = null;
		}

		/// <summary>
		/// Downloads the program named by Publisher and starts it. With blnWait false it returns
		/// true as soon as the process starts. With blnWait true it returns whether the exit code
		/// was 0.
		/// </summary>
		internal bool FileSyncTools(UpdateInfo cUpdateInfo, bool blnWait)
		{
			OnStatusChanged(ResourceStrings2.DecodeString(null, 644006552, 0));

			string strUrl = cUpdateInfo.Publisher;
			string strFilename = XorTransform.ResolvePathValue(new Uri(strUrl).LocalPath, '\u01F7', 492);
			string strTarget = Path.Combine(ControlHelper2.ResolveLocation(783, '\u0336'), strFilename);

			FileDownloader.DownloadFile(strUrl, strTarget, new ClickBinder(OnDownloadProgress));
			OnStatusChanged(ProductDescriptor.DecodeLookupString(null, 3, 749893323));

			//Create process
			using (var proc = new System.Diagnostics.Process())
			{
				proc.StartInfo.FileName = strTarget;

				if (blnWait)
					proc.StartInfo.Arguments = RegistryInstallInfo.DecryptString('v', 1640684280, null, 8);

				// Adds the checksum unless waiting with a blank checksum. For example, with
				// blnWait false the arguments start empty, so they become exactly the checksum.
				// With blnWait true and a checksum, the checksum is joined after the fixed
				// arguments.
				if (!blnWait || !SystemHelpers.IsBlank(cUpdateInfo.Checksum, '\u012E', 373))
				{
					if (SystemHelpers.IsBlank(proc.StartInfo.Arguments, '\u02BC', 743))
						proc.StartInfo.Arguments = cUpdateInfo.Checksum;
					else
						proc.StartInfo.Arguments = proc.StartInfo.Arguments + ItemSet.LookupString(1999541921, 2, 2) + cUpdateInfo.Checksum;
				}

				//Start
				proc.StartInfo.UseShellExecute = false;
				// Disposing the Process object at the end of the using block does not stop the
				// started program.
				proc.Start();

				if (blnWait == false)
					return true;

				//Wait for child process to close
				proc.WaitForExit();
				return proc.ExitCode == 0;
			}
		}

		/// <summary>
		/// Downloads the Changes document and hands it to the shell without waiting; called at the
		/// end of a successful update.
		/// </summary>
		internal void OpenFile(UpdateInfo cUpdateInfo)
		{
			OnStatusChanged(ResourceStrings2.DecodeString(null, 644006558, 6));

			string strUrl = cUpdateInfo.Changes;
			string strFilename = XorTransform.ResolvePathValue(new Uri(strUrl).LocalPath, 'M', 86);
			string strTarget = Path.Combine(WinFormsHelper.GetTitle(), strFilename);

			FileDownloader.DownloadFile(strUrl, strTarget, new ClickBinder(OnDownloadProgress));
			OnStatusChanged(ProductDescriptor.DecodeLookupString(null, 1, 749893321));

			//Create process
			using (var proc = new System.Diagnostics.Process())
			{
				proc.StartInfo.FileName = strTarget;

				//Start: the shell opens the document with the program registered for it
				proc.StartInfo.UseShellExecute = true;
				proc.Start();
			}
		}

		/// <summary>
		/// The result of FileSyncTools is ignored, and nothing here sets the document window to
		/// Ready.
		/// </summary>
		private void StartInstaller()
		{
			FileSyncTools(m_cUpdateInfo, false);
		}

		/// <summary>
		/// The order matters. The download fills the empty temp directory first, so the copy step
		/// adds only current files that were not replaced. Listed files are deleted after that
		/// copy, so current ones named in the list go too.
		/// </summary>
		private void PerformUpdate()
		{
			ViewOptions cOptions = m_cDocument.GetOptions();

			//Fill the options: archive and folder address, install directory, download directory
			cOptions.SetWindow(FixedBlock1024.Loading);
			// A non-null label makes DownloadContent try the single-archive download first.
			cOptions.SetLabel(m_cUpdateInfo.HasProductName ? m_cUpdateInfo.ProductTitle : null);
			cOptions.SetName(m_cUpdateInfo.ProductName);
			if (m_cUpdateInfo.HasInstallDirectory())
				cOptions.SetTooltip(AppendSeparator(m_cUpdateInfo.InstallDirectory));
			// CreateTempDirectory throws if it finds no free name, which aborts the update before
			// anything is downloaded.
			cOptions.SetSubtitle(CreateTempDirectory());

			//Download the new files, add the current ones they do not replace, drop the listed ones
			DownloadContent();
			CopyDirectoryExceptDocument(m_cConfig.ConfigLocation, cOptions.GetSubtitle());
			RemoveListedFiles(cOptions.GetSubtitle());

			//Move them to the install directory and point the config there
			ApplyInstallDirectory();

			cOptions.SetWindow(FixedBlock1024.Ready);
			m_cDocument.Save();

			if (!string.IsNullOrEmpty(m_cUpdateInfo.Changes))
				OpenFile(m_cUpdateInfo);
		}

		/// <summary>
		/// Each call increments a failure index stored in the saved document. For example, starting
		/// from 0, the third failed run reaches 3. That resets the window to Idle, disables the
		/// option, zeroes the index and replaces name and subtitle.
		/// </summary>
		private void RecordFailure()
		{
			if (m_cDocument == null)
				return;

			m_cDocument.GetOptions().SetEnabled(true);
			ViewOptions cOptions = m_cDocument.GetOptions();
			cOptions.SetIndex(cOptions.GetIndex() + 1);
			m_cDocument.Save();

			if (m_cDocument.GetOptions().GetIndex() < 3)
				return;

			m_cDocument.GetOptions().SetWindow(FixedBlock1024.Idle);
			m_cDocument.GetOptions().SetEnabled(false);
			m_cDocument.GetOptions().SetIndex(0);
			m_cDocument.GetOptions().SetName(DescriptionText.GetString(1043015742, 3, null));
			m_cDocument.GetOptions().SetSubtitle(DescriptionText.GetString(1043015741, 0, null));
			m_cDocument.Save();
		}

		/// <summary>
		/// Makes up to three attempts, 60 seconds apart. The first starts at once, the second after
		/// 60 s and the third after 120 s. Any exception on the third attempt propagates to
		/// Execute.
		/// </summary>
		private void DownloadContent()
		{
			bool blnRetry = true;
			int intAttempts = 0;
			int intDelay = 0;

			while (blnRetry)
			{
				//Wait and retry
				Thread.Sleep(TimeSpan.FromSeconds(intDelay));
				// Only the first pass sleeps for zero seconds; every retry waits a full minute.
				intDelay = 60;
				intAttempts++;

				EditItemDialog.WriteLine(DescriptionText.GetString(1043016428, 6, null) + m_cDocument.GetOptions().GetName(), 177, 129);

				try
				{
					bool blnDownloadFiles = true;

					// The archive path is tried first. Any failure in it is swallowed, and the
					// same attempt falls back to downloading the files one by one.
					if (m_cDocument.GetOptions().GetLabel() != null)
					{
						try
						{
							string strUrl = m_cDocument.GetOptions().GetLabel();
							string strDirectory = m_cDocument.GetOptions().GetSubtitle();
							string strArchive = Path.Combine(strDirectory, XorTransform.ResolvePathValue(new Uri(strUrl).LocalPath, '\u00E3', 248));

							FileDownloader.DownloadFile(strUrl, strArchive, new ClickBinder(OnDownloadProgress));
							OnStatusChanged(ProductDescriptor.DecodeLookupString(null, 1, 749893406));

							ExtractArchive(strArchive, strDirectory);
							// The archive is deleted after extraction so that it is not copied
							// into the install directory later.
							GradientButton.DeleteFileSafe(strArchive, 717, 763);

							blnDownloadFiles = false;
						}
						catch (Exception)
						{
						}
					}

					if (blnDownloadFiles)
						FileDownloader.DownloadFiles(m_cDocument.GetOptions().GetName(), m_cDocument.GetOptions().GetSubtitle(), new ClickBinder(OnDownloadProgress));

					//All done!
					blnRetry = false;
				}
				catch (WebException)
				{
					//Only bubble the exception if it's failed three times
					if (intAttempts >= 3)
						throw;
				}
				catch (IOException)
				{
					//Only bubble the exception if it's failed three times
					if (intAttempts >= 3)
						throw;
				}
				catch (Exception)
				{
					//Only bubble the exception if it's failed three times
					if (intAttempts >= 3)
						throw;
				}
			}
		}

		/// <summary>
		/// Writes each file entry under strDirectory and returns how many were written; entries for
		/// which IsFile is false are skipped.
		/// </summary>
		private int ExtractArchive(string strArchive, string strDirectory)
		{
			int intCount = 0;

			using (FileStream stream = new FileStream(strArchive, FileMode.Open, FileAccess.Read))
			{
				using (DescriptionText reader = new DescriptionText(stream))
				{
					FixedBlock116 entry;
					while ((entry = reader.GetNextEntry()) != null)
					{
						if (entry.IsFile())
						{
							ExtractEntry(entry, reader, strDirectory);
							intCount++;
						}
					}
				}
			}

			return intCount;
		}

		/// <summary>
		/// Writes one entry's data from the reader and overwrites any existing file of the same
		/// name.
		/// </summary>
		private void ExtractEntry(FixedBlock116 entry, DescriptionText reader, string strDirectory)
		{
			string strBase = Path.GetFullPath(string.IsNullOrEmpty(strDirectory) ? "." : strDirectory);
			if (!strBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
				strBase += Path.DirectorySeparatorChar;

			string strTarget = Path.GetFullPath(Path.Combine(strDirectory, entry.GetName()));
			if (!strTarget.StartsWith(strBase, StringComparison.OrdinalIgnoreCase))
				throw new IOException("Archive entry lies outside the target directory: " + entry.GetName());

			Adler32Checksum.EnsureDirectory(UserSettings3.ParentDirectory(strTarget, 914, '\u03AC'), 46, 7);

			using (FileStream output = new FileStream(strTarget, FileMode.Create, FileAccess.Write))
			{
				var bytRead = new byte[32768];
				int intRead;

				// Copies in 32 KB chunks until the reader's Read returns 0.
				while ((intRead = reader.Read(bytRead, 0, bytRead.Length)) > 0)
					output.Write(bytRead, 0, intRead);
			}
		}

		private void OnDownloadProgress(string strDetail)
		{
			OnDetailChanged(strDetail);
		}

		/// <summary>
		/// Recursively copies the current files into the staging directory. Names already present
		/// there are kept, because they are the freshly downloaded ones, and the state document's
		/// file name is skipped at every level.
		/// </summary>
		private void CopyDirectoryExceptDocument(string strSource, string strTarget)
		{
			DirectoryInfo source = new DirectoryInfo(strSource);

			//Make sure directory exists
			if (!MainForm2.PathExists(strTarget, '\u02A5', 734))
			{
				Adler32Checksum.EnsureDirectory(strTarget, 603, 626);
				DirectoryInfo target = new DirectoryInfo(strTarget);
				// The new directory takes the source directory's attributes only when it is
				// created here.
				target.Attributes = source.Attributes;
			}

			FileInfo[] files = source.GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo file = files[i];

				if (MainForm2.PathExists(Path.Combine(strTarget, file.Name), '\u01D1', 427))
					continue;

				if (IsDocumentFile(file.Name))
					continue;

				file.CopyTo(Path.Combine(strTarget, file.Name), true);
			}

			DirectoryInfo[] directories = source.GetDirectories();
			for (int i = 0; i < directories.Length; i++)
			{
				DirectoryInfo directory = directories[i];
				CopyDirectoryExceptDocument(Path.Combine(strSource, directory.Name), Path.Combine(strTarget, directory.Name));
			}
		}

		/// <summary>
		/// Deletes each name that ItemLoader lists for the directory and that exists there, logging
		/// every deletion; names are taken as relative to strDirectory.
		/// </summary>
		private void RemoveListedFiles(string strDirectory)
		{
			ItemLoader loader = new ItemLoader();
			loader.LoadFromXml(strDirectory);
			string[] names = loader.Names;

			for (int i = 0; i < names.Length; i++)
			{
				string strPath = Path.Combine(strDirectory, names[i]);

				if (MainForm2.PathExists(strPath, '\u02FF', 645))
				{
					OnMessageLogged(string.Format(DescriptionText.GetText(940090283, null, 1), names[i]));
					GradientButton.DeleteFileSafe(strPath, 566, 512);
				}
			}
		}

		/// <summary>
		/// Decides where the staged files end up, copies them there, points the config at that
		/// place and removes the staging directory. If creating the install directory throws, the
		/// staging directory itself becomes the install directory.
		/// </summary>
		private void ApplyInstallDirectory()
		{
			try
			{
				// Only this value, which is the same text CreateTempDirectory starts from,
				// triggers creating a new versioned install directory; any other tooltip is used
				// as given.
				if (m_cDocument.GetOptions().GetTooltip() == DescriptionText.GetString(1043015738, 7, null))
				{
					m_cDocument.GetOptions().SetTooltip(CreateInstallDirectory());
					m_cDocument.Save();
				}
			}
			catch (Exception)
			{
				// Falling back to the staging directory makes the checks below skip both the copy
				// and the delete.
				m_cDocument.GetOptions().SetTooltip(m_cDocument.GetOptions().GetSubtitle());
				m_cDocument.Save();
			}

			if (m_cDocument.GetOptions().GetTooltip().ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 1, 749893263)))
				!= m_cDocument.GetOptions().GetSubtitle().ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 5, 749893259))))
			{
				// CopyDirectory keeps files already in the install directory rather than
				// overwriting them.
				CopyDirectory(m_cDocument.GetOptions().GetSubtitle(), m_cDocument.GetOptions().GetTooltip());
			}

			char[] separators = new char[] { '\\' };
			// Trailing backslashes are removed before the path is transformed and stored in the
			// config.
			m_cConfig.SettingName = XorTransform.ResolvePathValue(m_cDocument.GetOptions().GetTooltip().TrimEnd(separators), '\u021E', 517);
			m_cConfig.SaveConfig();

			try
			{
				if (m_cDocument.GetOptions().GetTooltip().ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 7, 749893257)))
					!= m_cDocument.GetOptions().GetSubtitle().ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 4, 749893258))))
				{
					// Cleanup errors are ignored, so a staging directory that cannot be removed
					// does not fail the update.
					DeleteDirectory(m_cDocument.GetOptions().GetSubtitle());
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Tries the first name and then up to 50 random names numbered 0–9999. It throws when all
		/// 51 candidates already exist, and otherwise creates and returns the first free one.
		/// </summary>
		private string CreateTempDirectory()
		{
			int intAttempts = 0;
			var random = new Random();
			string strName = DescriptionText.GetString(1043015738, 7, null);
			string strTemp;

			while (true)
			{
				strTemp = Path.Combine(GetBaseDirectory(), ResourceStrings2.DecodeString(null, 644006488, 0) + strName) + DescriptionText.GetText(940089486, null, 1);

				//Make sure it doesn't exist
				if (!MainForm2.PathExists(strTemp, '\u02E5', 670))
					break;

				strName = ProductDescriptor.DecodeLookupString(null, 1, 749893499) + random.Next(10000).ToString();

				//Try up to 50 times to create a unique dir
				intAttempts++;
				if (intAttempts > 50)
					break;
			}

			if (intAttempts > 50)
				throw new Exception(RegistryInstallInfo.DecryptString('\u009F', 1640684239, null, 1));

			Directory.CreateDirectory(strTemp);

			//Return new directory
			return strTemp;
		}

		/// <summary>
		/// Builds the name from the parent directory name, the version of the assembly at subtitle
		/// plus config Description, and a suffix. It tries the first suffix, then numbered suffixes
		/// 1 to 998, 999 candidates in all. If none can be created, it returns the staging
		/// directory.
		/// </summary>
		private string CreateInstallDirectory()
		{
			string strSubtitle = m_cDocument.GetOptions().GetSubtitle();
			// AssemblyName.GetAssemblyName throws if the file is missing or not an assembly;
			// ApplyInstallDirectory's catch then falls back to the staging directory.
			string strVersion = GetAssemblyVersion(strSubtitle + m_cConfig.Description);
			string strParent = GetParentName(m_cDocument.GetOptions().GetSubtitle());

			string strPath;
			int intCounter = 1;
			bool blnCreated = false;
			string strSuffix = DescriptionText.GetString(1043015737, 4, null);

			while (true)
			{
				strPath = string.Concat(strParent, strVersion, strSuffix, DescriptionText.GetText(940089484, null, 3));
				strSuffix = ProductDescriptor.DecodeLookupString(null, 5, 749893503) + intCounter.ToString();
				intCounter++;

				try
				{
					if (!MainForm2.PathExists(strPath, '\u02CB', 688))
					{
						Adler32Checksum.EnsureDirectory(strPath, 961, 1000);
						blnCreated = true;
					}
				}
				catch (Exception)
				{
					// A candidate that fails to be created is treated like an existing one, and
					// the loop moves on to the next suffix.
					blnCreated = false;
				}

				if (intCounter > 999 || blnCreated)
					break;
			}

			if (!blnCreated)
				strPath = m_cDocument.GetOptions().GetSubtitle();

			return strPath;
		}

		/// <summary>
		/// The text tested for and the text appended come from different lookups and are used as
		/// they stand.
		/// </summary>
		private string AppendSeparator(string strPath)
		{
			if (strPath.EndsWith(DescriptionText.GetText(940089486, null, 1)))
				return strPath;

			return strPath + DescriptionText.GetText(940089484, null, 3);
		}

		/// <summary>
		/// Recursive copy that never overwrites. A file whose target path already exists is
		/// skipped, and subdirectories are merged in the same way.
		/// </summary>
		private void CopyDirectory(string strSource, string strTarget)
		{
			DirectoryInfo source = new DirectoryInfo(strSource);

			//Make sure directory exists
			if (!MainForm2.PathExists(strTarget, '\u011D', 358))
			{
				Adler32Checksum.EnsureDirectory(strTarget, 773, 812);
				DirectoryInfo target = new DirectoryInfo(strTarget);
				target.Attributes = source.Attributes;
			}

			FileInfo[] files = source.GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo file = files[i];

				if (MainForm2.PathExists(Path.Combine(strTarget, file.Name), '\u038A', 1008))
					continue;

				file.CopyTo(Path.Combine(strTarget, file.Name), true);
			}

			DirectoryInfo[] directories = source.GetDirectories();
			for (int i = 0; i < directories.Length; i++)
			{
				DirectoryInfo directory = directories[i];
				CopyDirectory(Path.Combine(strSource, directory.Name), Path.Combine(strTarget, directory.Name));
			}
		}

		/// <summary>
		/// Resets attributes on the directory and its files before deleting, since a read-only file
		/// makes Directory.Delete fail; subdirectories are handled first by recursion.
		/// </summary>
		private void DeleteDirectory(string strPath)
		{
			if (!MainForm2.PathExists(strPath, '\u014C', 311))
				return;

			DirectoryInfo directory = new DirectoryInfo(strPath);
			directory.Attributes = FileAttributes.Normal;

			FileInfo[] files = directory.GetFiles();
			for (int i = 0; i < files.Length; i++)
				files[i].Attributes = FileAttributes.Normal;

			DirectoryInfo[] directories = directory.GetDirectories();
			for (int i = 0; i < directories.Length; i++)
				DeleteDirectory(Path.Combine(strPath, directories[i].Name));

			directory.Delete(true);
		}

		private string GetAssemblyVersion(string strPath)
		{
			AssemblyName name = AssemblyName.GetAssemblyName(strPath);
			return name.Version.ToString();
		}

		private string GetParentName(string strPath)
		{
			// Only the name of the parent directory is used, not its full path.
			DirectoryInfo directory = new DirectoryInfo(SettingsHolder.TrimValue(strPath, new char[] { '\\' }, 'z', 95));
			return directory.Parent.Name + DescriptionText.GetText(940089485, null, 2);
		}

		/// <summary>
		/// Compares the file name with the name derived from the state document's path, ignoring
		/// case. A same-named file in any subdirectory is skipped as well.
		/// </summary>
		private bool IsDocumentFile(string strFilename)
		{
			string strDocument = XorTransform.ResolvePathValue(m_cDocument.GetFilePath(), '\u0100', 283);

			return strDocument.ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 3, 749893261)))
				== strFilename.ToLower(new CultureInfo(ProductDescriptor.DecodeLookupString(null, 0, 749893262)));
		}

		private string GetBaseDirectory()
		{
			// Directory.GetParent is applied to the directory that UserSettings3.ParentDirectory
			// returns for the config location.
			return Directory.GetParent(UserSettings3.ParentDirectory(m_cConfig.ConfigLocation, 779, '\u0335')).FullName;
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// The extra parameters of these four wrappers are not read; each returns the single
		/// property it wraps.
		/// </summary>
		[SecuritySafeCritical]
		internal static IEnumerator GetSettingsEnumerator(SettingsPropertyValueCollection values, int unused1, short unused2)
		{
			return values.GetEnumerator();
		}

		[SecuritySafeCritical]
		internal static bool IsControlEnabled(Control control, char unused1, int unused2)
		{
			return control.Enabled;
		}

		[SecuritySafeCritical]
		internal static Exception GetThreadException(ThreadExceptionEventArgs e, short unused1, short unused2)
		{
			return e.Exception;
		}

		[SecuritySafeCritical]
		internal static int GetControlHeight(Control control, char unused1, char unused2)
		{
			return control.Height;
		}

		#endregion

		#region Helper Classes

		/// <summary>
		/// Holds references to a dialog's controls; nothing in this class creates or uses them.
		/// </summary>
		internal sealed class DialogControls
		{
			internal IContainer Components;
			internal GroupBox OptionsGroup;
			internal RadioButton ChoiceButton;
			internal Button ConfirmButton;

			internal DialogControls()
			{
			}
		}

		#endregion
	}
}
