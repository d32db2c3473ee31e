namespace UtilsLite.IO {
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Text;
  using JetBrains.Annotations;

  using UtilsLite.Diagnostics;
  using UtilsLite.Extensions;

  /// <summary>
  /// Represents a text file that allows to:
  /// - append lines of text and, once an threshold size is reached, a historic file is created.
  /// - set the maximum allowed number of historic files.
  /// </summary>
  public class TxtFileAppender : DisposableObject, ITxtFileAppender {

    protected readonly object   m_locker            = new object();
    public const int            KiloByte            = 1024;
    public const int            MegaByte            = 1048576;
    public const int            DefaultMaxFileSize  = 256 * KiloByte;
    public const int            DefaultMaxFilesToKeep = 5;

    protected             FileInfo      m_fileInfo;
    private readonly      FileInfo      m_metaFileInfo;
    private               string        m_baseFileName;
    private readonly      string        m_baseFileExtension;
    private               StreamWriter  m_writer;
    private               Stream        m_stream;
    private               DateTime?     m_creationTime;
    private               int           m_maxFileSize;
    private               int           m_maxFilesToKeep;
    private               bool          m_forceNewFileCreation;

    public TxtFileAppender(string filePath) : this(new FileInfo(filePath)) {

    }

    public TxtFileAppender(FileInfo fileInfo) {

      Check.That<PreCondition>()
        .WithId("710102000830")
        .IsNotNull(fileInfo);

      m_fileInfo = fileInfo;
      m_metaFileInfo = new FileInfo(m_fileInfo.FullName + ".meta");

      m_baseFileName                = m_fileInfo.GetNameWithoutExtension();
      m_baseFileExtension           = m_fileInfo.Extension;

      m_maxFilesToKeep              = DefaultMaxFilesToKeep;
      m_maxFileSize                 = DefaultMaxFileSize;

			// Create the file create time if it does not exist.
			m_creationTime = _TryLoadCreationTime();
			// A log that already exists without a meta file keeps a null creation time, so it can
			// rotate only by size until it is first rotated.
			if (m_creationTime == null && !m_fileInfo.Exists) {
				m_creationTime = DateTime.Now;
				_SaveCreationTime(m_creationTime.Value);
			}

			_CreateStream();
    }

    [NotNull]
    private DirectoryInfo _ParentFolder { get { return m_fileInfo.Directory; } }

		private void _CreateStream() {

			var fullFilePath = m_fileInfo.FullName;

			// Tries the configured path first, then up to 99 fallback names when it cannot be
			// opened, e.g. "app.log" becomes "app~01.log", then "app~02.log". A base name that
			// already has a "~" suffix is cut back at the tilde first, so suffixes never pile up.
			for (int fileNo = 1; fileNo < 100; ++fileNo) {

				try {
					m_stream = new FileStream(fullFilePath, FileMode.Append, FileAccess.Write, FileShare.Read);
				} catch (Exception) {
					// File could not be created (probably file being used by another process).
					m_stream = null;

					var baseFileName = m_baseFileName;
					var tildeIndex = baseFileName.IndexOf('~');
					
					if (tildeIndex >= 0) {
						baseFileName = baseFileName.Substring(0, tildeIndex);
					}

					fullFilePath = Path.Combine(_ParentFolder.FullName, baseFileName + "~" + fileNo.ToString("00") + m_baseFileExtension);
					m_fileInfo = new FileInfo(fullFilePath);
					// Historic file names and the pruning search pattern follow this fallback
					// name. The meta file stays tied to the path given to the constructor.
					m_baseFileName = m_fileInfo.GetNameWithoutExtension();
					continue;
				}

				break;
			}

			// Reached with a null stream only when all 99 fallback names failed as well.
			Check.That<Assertion>()
				.WithId("160317152105")
				.IsNotNull(m_stream)
			;

			lock (m_locker) {
				// AutoFlush is off, so lines reach disk only in Flush or on dispose. Those are
				// also the only places where rotation is checked.
				m_writer = new StreamWriter(m_stream, Encoding.UTF8) {
					AutoFlush = false,
				};
			}
		}

		private void _DisposeStream() {
			lock(m_locker) {
				m_writer.Flush();
				m_writer.Dispose();
				m_stream.Dispose();
			}
		}

		private string _GetHistoricFilePath() {
			
			// In theory this cannot be null, because when the *.log file is created it will record the file creation time in
			// a meta file. But we can never be sure..
			var logFileCreatedOn = TryGetFileCreationTime();

			if (logFileCreatedOn == null) {
				logFileCreatedOn = DateTime.Now;
			}

			// For example "app@<sortable time>.log". On a clash, seq is raised before use, so the
			// first alternative is "app@<sortable time>~002.log".
			string fileName = "{0}@{1}".FormatMe(m_baseFileName, logFileCreatedOn.Value.ToSortableString()) + m_baseFileExtension;
			var seq = 1;

			// Make sure the file name is unique.
			while (File.Exists(Path.Combine(_ParentFolder.FullName, fileName))) {
				seq += 1;
				fileName = "{0}@{1}~{2}".FormatMe(m_baseFileName, logFileCreatedOn.Value.ToSortableString(), seq.ToString("000")) + m_baseFileExtension;
			}

			return Path.Combine(_ParentFolder.FullName, fileName);
		}
    
		// Gets all historic log files for the current log.
		private IList<FileInfo> _GetHistoricLogFiles() {

			var searchPattern = "{0}@*{1}".FormatMe(m_baseFileName, m_baseFileExtension);
			return _ParentFolder.GetFiles(searchPattern);
		}

		private void _SaveCreationTime(DateTime creationTime) {

			// Opening a hidden file with FileMode.Create fails on Windows, so the attribute is
			// removed before rewriting and set again afterwards.
			m_metaFileInfo.RemoveAttribute(FileAttributes.Hidden);

			var iFileStream = new FileStream(m_metaFileInfo.FullName, FileMode.Create, FileAccess.Write, FileShare.Read);

			using (iFileStream) {
				// Save the creation date and time.
				using (var iFileStreamWriter = new StreamWriter(iFileStream)) {
					iFileStreamWriter.Write(creationTime.ToGeneralLongTimeString(CultureInfo.InvariantCulture));
					iFileStreamWriter.Flush();
				}
			}
      
			m_metaFileInfo.AddAttribute(FileAttributes.Hidden);
		}

		// Tries to load last save time for the file.
		private DateTime? _TryLoadCreationTime() {

			try {
				m_metaFileInfo.Refresh();

				if (m_metaFileInfo.Exists) {

					// Load the creation date and time.
					using (var iFileStream = m_metaFileInfo.OpenRead()) {
						using (var iFileStreamReader = new StreamReader(iFileStream)) {
							return DateTime.Parse(iFileStreamReader.ReadLine(), CultureInfo.InvariantCulture);
						}
					}
				}

			} catch (Exception ex) {
				// A missing, unreadable or unparsable meta file yields null instead of an
				// exception.
				ExceptionManager.ManageWith<IgnorePolicy>(ex);
			}

			return default(DateTime?);
		}

    private void _CreateNewFileIfNeeded() {

			m_fileInfo.Refresh();

			// && binds tighter than ||, so a forced rotation skips both the existence check and
			// the size/date check.
			if (m_fileInfo.Exists && _DoNeedCreateNewFile() || m_forceNewFileCreation) {

				m_forceNewFileCreation = false;

				if (m_stream != null) {
					// Must come before File.Move: it flushes pending lines into the old file and
					// releases the handle that would block the move.
					_DisposeStream();
				}

				var historicLogFilePath = _GetHistoricFilePath();

				File.Move(m_fileInfo.FullName, historicLogFilePath);
				m_creationTime = DateTime.Now;
				_SaveCreationTime(m_creationTime.Value);

				// Create a new file, with a new StreamWriter..
				_CreateStream();

				var logFiles = _GetHistoricLogFiles();
				var nDiff = logFiles.Count - m_maxFilesToKeep;

				if (nDiff > 0) {
					// Sorting by name puts the oldest historic files first, because the names
					// carry sortable creation times. Only the surplus is deleted, e.g. 7 files
					// with a limit of 5 deletes 2.
					logFiles.OrderBy(f => f.Name)
						.Take(nDiff)
						.Each(f => f.Delete());
				}
			}
		}

		/// <summary>
		/// Forces the creation of a new file on the next flushing to the file underlying stream.
		/// </summary>
		public void ForceNewFileCreation() {
			m_forceNewFileCreation = true;
		}

		/// <summary>
		/// Determines whether is needed to create a new log file and save the old one as an historic file.
		/// It verifies if the actual creation time is different than today, and if the actual file is bigger than the maximum
		/// accepted size.. if the answer is yeas to any of these question then a new file is created.
		/// </summary>
		protected virtual bool _DoNeedCreateNewFile() {

			var creationTime = TryGetFileCreationTime();
			var rslt = creationTime.HasValue && creationTime.Value.Date != DateTime.Today;

			if (rslt == false) {
				// Strictly greater: with the default 262144 bytes, a file of 262145 bytes rotates.
				// Length is the size on disk, so buffered lines are not counted.
				rslt = m_fileInfo.Length > m_maxFileSize;
			}

			return rslt;
		}

		/// <summary>
		/// Tries to get the log file creation time.
		/// </summary>
		public DateTime? TryGetFileCreationTime() {
			if (m_creationTime == null) {
				m_creationTime = _TryLoadCreationTime();
			}
			return m_creationTime;
		}

		/// <summary>
		/// Gets the current file size.
		/// </summary>
		public long GetFileSize() {
			m_fileInfo.Refresh();
			return m_fileInfo.Length;
		}

		public int MaxFilesToKeep {
			get { return m_maxFilesToKeep; }
			set {
				Check.That<PreCondition>()
					.WithId("710102000831")
					.IsTrue(value >= 1);

				m_maxFilesToKeep = value;
			}
		}
    
    public int MaxFileSize {
      get { return m_maxFileSize; }
      set {
        Check.That<PreCondition>()
          .WithId("710102000832")
          .IsTrue(value > 0);

        m_maxFileSize = value;
      }
    }

    public TxtFileAppender WithMaxFilesToKeep(int value) {
      MaxFilesToKeep = value;
      return this;
    }
    
    public TxtFileAppender WithMaxFileSize(int value) {
      MaxFileSize = value;
      return this;
    }

    protected override void _DoDispose(bool disposing) {
      
      // NOTA: libertar aqui todos os recursos que este objecto aloca.
      if (!disposing || Disposed) {
        return;
      }
      _DisposeStream();
    }

    /// <summary>
    /// Writes the specified line.
    /// </summary>
    /// <param name="line">The line to write.</param>
    public void WriteLine(string line) {
			lock (m_locker) {
				m_writer.WriteLine(line);
			}
    }

    /// <summary>
    /// Writes an empty line.
    /// </summary>
    public void WriteLine() {
			lock (m_locker) {
				m_writer.WriteLine();
			}
    }

    /// <summary>
    /// Flushes the appender causing the appended lines to be written to the disk.
    /// </summary>
    public void Flush() {
			lock (m_locker) {
				// Rotates before flushing, so the lines buffered since the last flush never count
				// toward the size check.
				_CreateNewFileIfNeeded();
				m_writer.Flush();
			}
    }
  }
}
