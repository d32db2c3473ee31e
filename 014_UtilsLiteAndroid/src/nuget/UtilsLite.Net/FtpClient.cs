namespace UtilsLite.Net.Ftp {
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using UtilsLite.Diagnostics;

    /// <summary>
    /// The server base URI and login are readonly and fixed at construction. The request settings
    /// (Timeout, Proxy, PassiveMode, KeepAlive) stay mutable and are read again for every new
    /// request, so a change affects only requests created afterwards.
    /// </summary>
    public class FtpClient : DisposableObject {
        const string k_crLf = "\r\n";
        const char   k_lf = '\n';
        /// <summary>
        /// Used as the user name when a constructor receives null; it is paired with an empty
        /// password in that case.
        /// </summary>
        const string k_anonymousUser = "anonymous";
        readonly string m_password;
        readonly string m_hostName;
        readonly string m_userName;


        /// <summary>
        /// A stopwatch that starts running as soon as it is constructed and reports IsTimeout once
        /// its elapsed time reaches the limit given in milliseconds. The async operations check it
        /// inside their callbacks to learn whether the deadline armed in
        /// _CreateTaskCompletionSource has already passed.
        /// </summary>
        public class StopwatchEx : Stopwatch {
            readonly int m_timeout;
            public StopwatchEx( int timeout ) {
                Check.That<PreCondition>().WithId( "180315112659" ).IsTrue( timeout > 0 );
                m_timeout = timeout;
                Start();
            }

            public bool IsTimeout {
                get {
                    // The comparison is inclusive: with a 30000 ms limit, exactly 30000 elapsed ms
                    // already counts as timed out.
                    return ElapsedMilliseconds >= m_timeout;
                }
            }

        }

        /// <summary>
        /// Uses port 21, anonymous login and an empty password.
        /// </summary>
        public FtpClient( IPAddress ipAddress )
            : this( ipAddress, 21, null, null )
        {
        }
        public FtpClient( IPAddress ipAddress, int ftpPort, string userName, string password )
        {
            Check.That<PreCondition>().WithId( "710102000833" ).IsNotNull<IPAddress>( ipAddress );
            Check.That<PreCondition>().WithId( "710102000834" ).IsTrue( ftpPort > 0 );
            m_hostName = _NormalizeHostName( ipAddress?.ToString() + ":" + ftpPort );
            m_userName = userName ?? k_anonymousUser;
            m_password = password ?? string.Empty;
            // Passive mode is on by default; setting PassiveMode later affects only requests built
            // after the change.
            PassiveMode = true;

        }

        public FtpClient( string hostName )
            : this( hostName, 21, null, null )
        {
        }

        public FtpClient( string hostName, int ftpPort, string userName, string password )
        {
            Check.That<PreCondition>().WithId( "710102000835" ).IsNotNull<string>( hostName );
            Check.That<PreCondition>().WithId( "710102000836" ).IsTrue( ftpPort > 0 );
            m_hostName = _NormalizeHostName( hostName + ":" + ftpPort );
            m_userName = userName ?? k_anonymousUser;
            m_password = password ?? string.Empty;
            PassiveMode = true;
        }

        /// <summary>
        /// Creates the completion source for one async operation and arms its deadline. The limit
        /// is Timeout when it lies in 1..90000 ms, and 90000 ms otherwise: null, 0, -5 and 120000
        /// all give 90000, while 30000 stays 30000. The stopwatch handed back uses the same limit,
        /// so the callback can tell whether the deadline passed.
        /// </summary>
        TaskCompletionSource<T> _CreateTaskCompletionSource<T>( out StopwatchEx stopwatch ) {
            var tcs = new TaskCompletionSource<T>();
            int timeoutMs = (int)TimeSpan.FromSeconds( 90 ).TotalMilliseconds;
            int t = Timeout ?? timeoutMs;
            if (t > timeoutMs || t <= 0) {
                t = timeoutMs;
            }

            stopwatch = new StopwatchEx( t );
            // When the delay elapses, the task is cancelled unless a callback completed it first;
            // in that case TrySetCanceled returns false and changes nothing. A caller awaiting a
            // cancelled task gets a TaskCanceledException.
            Task.Delay(t).ContinueWith(t2 => {
                return tcs.TrySetCanceled();
            });

            stopwatch.Start();
            return tcs;
        }

        /// <summary>
        /// Sends a delete for the given server path, blocks until the reply arrives and writes the
        /// reply text to the debug log. If the request fails, the exception leaves
        /// _GetStringResponse and nothing is logged.
        /// </summary>
        void _FtpDeleteFile( string filePath )
        {
            string uri = _GetFullPathUri(filePath);
            FtpWebRequest request = _GetRequest(uri);
            request.Method = WebRequestMethods.Ftp.DeleteFile;
            string response = _GetStringResponse(request);
            var sb = new StringBuilder();
            sb.AppendLine(string.Format("Deleting file [{0}] FTP server reply the following:", filePath));
            sb.AppendLine(response);
            Logger.WriteDebug(sb.ToString());
        }

        /// <summary>
        /// Same steps as _FtpDeleteFile, but the reply is awaited. A deadline overrun therefore
        /// surfaces as cancellation of the returned task, and a request failure as its exception.
        /// </summary>
        async Task _FtpDeleteFileAsync( string filePath )
        {
            string uri = _GetFullPathUri(filePath);
            FtpWebRequest request = _GetRequest(uri);
            request.Method = WebRequestMethods.Ftp.DeleteFile;
            string response = await this._GetStringResponseAsync(request);
            var sb = new StringBuilder();
            sb.AppendLine(string.Format("Deleting file [{0}] FTP server reply the following:", filePath));
            sb.AppendLine(response);
            Logger.WriteDebug(sb.ToString());
        }

        string _GetFullPathUri( string ftpPath )
        {
            return m_hostName + ftpPath;
        }

        /// <summary>
        /// Blocks on the response, reads the whole body as text and disposes the response and its
        /// stream. A response without a stream yields string.Empty, so this method never returns
        /// null.
        /// </summary>
        static string _GetStringResponse( WebRequest ftpRequest ) {
            using (WebResponse downloadResponse = ftpRequest.GetResponse()) {
                using (Stream responseStream = downloadResponse.GetResponseStream()) {
                    if (responseStream == null) {
                        return string.Empty;
                    }

                    using (var streamReader = new StreamReader(responseStream)) {
                        string result = streamReader.ReadToEnd();
                        streamReader.Close();
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Async counterpart of _GetStringResponse. The task ends with the text on success, with
        /// string.Empty when there is no stream, or with null when the callback runs after the
        /// deadline. It faults when EndGetResponse or reading fails, and it is cancelled by the
        /// timer. Whichever TrySet call happens first decides the outcome; later ones are ignored.
        /// </summary>
        Task<string> _GetStringResponseAsync( WebRequest ftpRequest ) {
            Check.That<PreCondition>().WithId( "180315111835" ).IsNotNull<WebRequest>( ftpRequest );
            StopwatchEx stopwatch;
            var tcs = _CreateTaskCompletionSource<string>(out stopwatch);
            AsyncCallback asyncCallback = (asyncResult) => {
                stopwatch.Stop();
                // Stopping first freezes the elapsed time, so this deadline check is stable. If
                // the timer has already cancelled the task, TrySetResult returns false and the
                // task stays cancelled; the response is then never ended or read.
                if (stopwatch.IsTimeout) {
                    // the task already timeout for whatever reason
                    tcs.TrySetResult(null);
                    return;
                }

                try {
                    using (WebResponse downloadResponse = ftpRequest.EndGetResponse(asyncResult)) {
                        using (Stream responseStream = downloadResponse.GetResponseStream()) {
                            if (responseStream == null) {
                                tcs.TrySetResult(string.Empty);
                                return;
                            }

                            using (var streamReader = new StreamReader(responseStream)) {
                                string result = streamReader.ReadToEnd();
                                streamReader.Close();
                                tcs.TrySetResult(result);
                            }
                        }
                    }
                } catch (Exception ex) {
                    // The exception goes to the task first, so an awaiting caller sees it, and is
                    // then handed to ExceptionManager for logging.
                    tcs.TrySetException(ex);
                    // manage the exception logging
                    ExceptionManager.Manage(ex);
                }
            };
            // The request starts only after the callback and the deadline are in place, and the
            // task is returned at once without waiting.
            ftpRequest.BeginGetResponse(asyncCallback, ftpRequest);
            return tcs.Task;
        }

        /// <summary>
        /// Builds a request for one URI from the current client settings. Timeout is copied only
        /// when it is positive; otherwise the request keeps its default. The request value is not
        /// capped at 90000 ms, unlike the task deadline: with a Timeout of 120000 the request may
        /// wait 120000 ms, while the task is cancelled after 90000.
        /// </summary>
        FtpWebRequest _GetRequest( string uri ) {
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = _GetCredentials();
            request.KeepAlive = KeepAlive;
            request.UsePassive = PassiveMode;
            request.Proxy = Proxy;
            if (Timeout != null) {
                if (Timeout.Value > 0) {
                    request.Timeout = Timeout.Value;
                }
            }
            return request;
        }

        /// <summary>
        /// Downloads one server file in binary mode into targetFileInfo and blocks throughout. The
        /// precondition accepts an existing target only when permitOverwrite is true; '|' evaluates
        /// both sides but gives the same result as '||'.
        /// </summary>
        void _DownloadFile( string sourceFilePath, FileInfo targetFileInfo, bool permitOverwrite )
        {
            Check.That<PreCondition>().WithId( "710102000837" ).IsNotNull<string>( sourceFilePath );
            Check.That<PreCondition>().WithId( "710102000838" ).IsTrue( !targetFileInfo.Exists | permitOverwrite );
            string filePath = sourceFilePath;
            string uri = m_hostName + filePath;
            FtpWebRequest ftpRequest = _GetRequest(uri);
            ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            ftpRequest.UseBinary = true;
            using (var response = (FtpWebResponse)ftpRequest.GetResponse()) {
                Check.That<Assertion>().WithId( "180315125534" ).IsNotNull<FtpWebResponse>( response );
                using (Stream responseStream = response.GetResponseStream()) {
                    Check.That<Assertion>().WithId( "180315141222" ).IsNotNull<Stream>( responseStream );
                    // FileInfo.OpenWrite opens an existing file without truncating it. Deleting
                    // first keeps a shorter download from leaving the tail of the old content
                    // behind.
                    if (targetFileInfo.Exists) {
                        targetFileInfo.Delete();
                    }

                    using (FileStream localFileStream = targetFileInfo.OpenWrite()) {
                        try {
                            var buffer = new byte[k_bufferSize];
                            int read;
                            // Copies in 2048-byte chunks until Read returns 0, and the last pass
                            // writes zero bytes. For example, a 5000-byte file is read as 2048,
                            // 2048, 904 and then 0.
                            do {
                                read = responseStream.Read(buffer, 0, buffer.Length);
                                localFileStream.Write(buffer, 0, read);
                            } while (read != 0);

                            responseStream.Close();
                            localFileStream.Flush();
                            localFileStream.Close();
                        } catch (Exception ex) {
                            ExceptionManager.Manage(ex);
                            localFileStream.Close();
                            throw;
                        }
                    }
                    responseStream.Close();
                }
                response.Close();
            }
        }

        /// <summary>
        /// The task returns true once the file is fully written. It returns false when the callback
        /// runs past the deadline or the server sends no stream. It faults on error and is
        /// cancelled if the timer fires first. The preconditions run synchronously, so they throw
        /// from the call itself, not through the task.
        /// </summary>
        Task<bool> _DownloadFileAsync( string sourceFilePath, FileInfo targetFileInfo, bool permitOverwrite )
        {
            Check.That<PreCondition>().WithId( "180315122510" ).IsNotNull<string>( sourceFilePath );
            Check.That<PreCondition>().WithId( "180315122514" ).IsTrue( !targetFileInfo.Exists | permitOverwrite );
            string filePath = sourceFilePath;
            string uri = m_hostName + filePath;
            FtpWebRequest ftpRequest = _GetRequest(uri);
            ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            ftpRequest.UseBinary = true;

            StopwatchEx stopwatch;
            var source = _CreateTaskCompletionSource<bool>(out stopwatch);
            AsyncCallback asyncCallback = (asyncResult) => {
                stopwatch.Stop();
                if (stopwatch.IsTimeout) {
                    // the task already timeout for whatever reason
                    source.TrySetResult(false);
                    return;
                }

                try {
                    using (var response = (FtpWebResponse)ftpRequest.EndGetResponse(asyncResult)) {
                        using (Stream responseStream = response.GetResponseStream()) {
                            if (responseStream == null) {
                                source.TrySetResult(false);
                                return;
                            }

                            // Deleted before OpenWrite for the same reason as in _DownloadFile:
                            // OpenWrite does not truncate an existing file.
                            if (targetFileInfo.Exists) {
                                targetFileInfo.Delete();
                            }

                            using (FileStream localFileStream = targetFileInfo.OpenWrite()) {
                                try {
                                    var buffer = new byte[k_bufferSize];
                                    int read;
                                    do {
                                        read = responseStream.Read(buffer, 0, buffer.Length);
                                        localFileStream.Write(buffer, 0, read);
                                    } while (read != 0);

                                    responseStream.Close();
                                    localFileStream.Flush();
                                    localFileStream.Close();
                                    source.TrySetResult(true);

                                } catch (Exception ex) {
                                    source.TrySetException(ex);
                                    ExceptionManager.Manage(ex);
                                    localFileStream.Close();
                                }
                            }
                            responseStream.Close();
                        }
                        response.Close();
                    }
                } catch (Exception error) {
                    ExceptionManager.Manage(error);
                    source.TrySetException(error);
                }
            };
            ftpRequest.BeginGetResponse(asyncCallback, ftpRequest);

            return source.Task;
        }

        static string _NormalizeHostName( string hostName )
        {
            if (hostName.StartsWith("ftp://")) {
                return hostName;
            }
            return "ftp://" + hostName;
        }

        /// <summary>
        /// A new credential is built for every request from the stored user name and password.
        /// </summary>
        ICredentials _GetCredentials()
        {
            return new NetworkCredential(Username, Password);
        }

        /// <summary>
        /// Converts CRLF line ends to LF and strips trailing LFs, so splitting yields no empty last
        /// element: 'a\r\nb\r\n' becomes 'a\nb'. Null passes through unchanged.
        /// </summary>
        static string _ToUnixFormat( string response )
        {
            if (response == null) {
                return null;
            }
            return response.Replace(k_crLf, k_lf.ToString()).TrimEnd(k_lf);
        }

        /// <summary>
        /// Walks the tree depth-first: it lists a directory, then recurses into each listed child.
        /// A File entry ends the recursion without any request, so each directory in the subtree
        /// costs one listing request. Any entry whose Kind is not File must be an
        /// FtpDirectoryEntry, or the cast throws.
        /// </summary>
        void _FillDescendants( FtpEntry entry )
        {
            if (entry.Kind == eFtpEntryKind.File) {
                return;
            }
            var directoryEntry = (FtpDirectoryEntry)entry;
            _FillChildren(directoryEntry);
            foreach (FtpEntry child in directoryEntry.Children) {
                _FillDescendants(child);
            }
        }

        /// <summary>
        /// Same walk as _FillDescendants, but each listing is awaited before the next starts, so
        /// requests go out one at a time in depth-first order.
        /// </summary>
        async Task _FillDescendantsAsync( FtpEntry entry ) {
            if (entry.Kind == eFtpEntryKind.File) {
                return;
            }
            var directoryEntry = (FtpDirectoryEntry)entry;
            await this._FillChildrenAsync(directoryEntry);
            foreach (FtpEntry child in directoryEntry.Children) {
                await this._FillDescendantsAsync(child);
            }
        }
        /// <summary>
        /// Lists one directory with ListDirectoryDetails and replaces its children with the entries
        /// parsed from the reply, one line per candidate. Lines for which FtpEntry.TryParse returns
        /// null are skipped.
        /// </summary>
        void _FillChildren( FtpDirectoryEntry directoryEntry )
        {
            Check.That<PreCondition>().WithId( "710102000839" ).IsNotNull<FtpDirectoryEntry>( directoryEntry );
            var uri = _GetFullPathUri(directoryEntry.FullPath());
            if (!new UriBuilder(uri).Path.EndsWith("/", StringComparison.Ordinal)) {
                uri += "/";
            }
            var request = _GetRequest(uri);
            request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
            var response = _GetStringResponse(request);
            var unixResponse = _ToUnixFormat(response);
            string[] lines = unixResponse.Split(k_lf);
            // Children are cleared only after the reply has arrived, so a failed request throws
            // before the existing children are touched. Refilling the same directory replaces its
            // children instead of duplicating them.
            directoryEntry.ClearChildren();
            foreach (string line in lines) {
                FtpEntry child = FtpEntry.TryParse(line);
                if (child != null) {
                    directoryEntry.AddChild(child);
                    // Each accepted child is linked back to this client.
                    child.FtpClient = this;
                }
            }
        }

        /// <summary>
        /// Same steps as _FillChildren with the listing awaited. If the awaited task is cancelled
        /// or faults, the exception is raised before ClearChildren, so the current children are
        /// kept.
        /// </summary>
        async Task _FillChildrenAsync( FtpDirectoryEntry directoryEntry ) {
            Check.That<PreCondition>().WithId( "180315113220" ).IsNotNull<FtpDirectoryEntry>( directoryEntry );
            var uri = _GetFullPathUri(directoryEntry.FullPath());
            if (!new UriBuilder(uri).Path.EndsWith("/", StringComparison.Ordinal)) {
                uri += "/";
            }

            var request = _GetRequest(uri);
            request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
            var response = await this._GetStringResponseAsync(request);
            var unixResponse = _ToUnixFormat(response);
            string[] lines = unixResponse.Split(k_lf);
            directoryEntry.ClearChildren();
            foreach (string line in lines) {
                FtpEntry child = FtpEntry.TryParse(line);
                if (child != null) {
                    directoryEntry.AddChild(child);
                    child.FtpClient = this;
                }
            }
        }

        /// <summary>
        /// A recursive call fills the whole subtree below directoryEntry; otherwise only its direct
        /// children are listed.
        /// </summary>
        internal void FillChildren( FtpDirectoryEntry directoryEntry, bool recursively )
        {
            Check.That<PreCondition>().WithId( "710102000840" ).IsNotNull<FtpDirectoryEntry>( directoryEntry );
            if (recursively) {
                _FillDescendants(directoryEntry);
            } else {
                _FillChildren(directoryEntry);
            }
        }

        internal async Task FillChildrenAsync(FtpDirectoryEntry directoryEntry, bool recursively) {
            Check.That<PreCondition>().WithId( "180315113957" ).IsNotNull<FtpDirectoryEntry>( directoryEntry );
            if (recursively) {
                await this._FillDescendantsAsync(directoryEntry);
            } else {
                await _FillChildrenAsync(directoryEntry);
            }
        }

        /// <summary>
        /// In milliseconds. It is copied to each new request when positive, and it also sets the
        /// deadline of async operations, capped at 90000 ms by _CreateTaskCompletionSource.
        /// </summary>
        public int? Timeout { get; set; }
        /// <summary>
        /// Copied to each request as is; null means requests use no proxy.
        /// </summary>
        public IWebProxy Proxy { get; set; }

        public bool PassiveMode { get; set; }

        /// <summary>
        /// True by default and copied into every new request; _DoDispose switches it off.
        /// </summary>
        bool m_keepAlive = true;
        public bool KeepAlive {
            get { return m_keepAlive; }
            set {
                m_keepAlive = value;
            }
        }

        public string HostName {
            get { return m_hostName; }
        }

        public string Username {
            get { return m_userName; }
        }

        public string Password {
            get { return m_password; }
        }

        /// <summary>
        /// Creates the target's parent directory when it is missing, then downloads synchronously.
        /// The directory is created before _DownloadFile checks the overwrite precondition, so it
        /// remains even if that check fails.
        /// </summary>
        [Obsolete("Use DownloadFileAsync")]
        public void DownloadFile( FtpEntry entry, string targetFile, bool permitOverride )
        {
            Check.That<PreCondition>().WithId( "710102000841" ).IsNotNull<FtpEntry>( entry );
            Check.That<PreCondition>().WithId( "710102000842" ).IsTrue( entry.Kind != eFtpEntryKind.Directory );
            var fileInfo = new FileInfo(targetFile);
            Check.That<Assertion>().WithId( "180315122429" ).IsNotNull<DirectoryInfo>( fileInfo.Directory );
            if (!fileInfo.Directory.Exists) {
                fileInfo.Directory.Create();
            }
            _DownloadFile(entry.FullPath(), fileInfo, permitOverride);
        }

        /// <summary>
        /// The parent directory of the target is created synchronously before the task is returned;
        /// only the transfer itself runs asynchronously.
        /// </summary>
        public Task<bool> DownloadFileAsync(FtpEntry entry, string targetFile, bool permitOverride) {
            Check.That<PreCondition>().WithId( "180315123035" ).IsNotNull<FtpEntry>( entry );
            Check.That<PreCondition>().WithId( "180315123038" ).IsTrue( entry.Kind != eFtpEntryKind.Directory );
            var fileInfo = new FileInfo(targetFile);
            Check.That<Assertion>().WithId( "180315123045" ).IsNotNull<DirectoryInfo>( fileInfo.Directory );
            if (!fileInfo.Directory.Exists) {
                fileInfo.Directory.Create();
            }
            return this._DownloadFileAsync(entry.FullPath(), fileInfo, permitOverride);
        }


        /// <summary>
        /// Resolves the entry's full path and uploads into it, with the same checks as the string
        /// overload.
        /// </summary>
        [Obsolete("Use UploadFileAsync")]
        public void UploadFile( FileInfo localFile, FtpDirectoryEntry ftpDirectory )
        {
            Check.That<PreCondition>().WithId( "710102000843" ).IsNotNull<FileInfo>( localFile );
            Check.That<PreCondition>().WithId( "710102000844" ).IsTrue( localFile.Exists );
            Check.That<PreCondition>().WithId( "710102000845" ).IsNotNull<FtpDirectoryEntry>( ftpDirectory );
            UploadFile(localFile, ftpDirectory.FullPath());
        }

        /// <summary>
        /// Uploads the file under its local name into ftpDirectoryPath, which must be non-empty and
        /// start with '/': local 'a.txt' and '/pub' give '/pub/a.txt' on the server. The local file
        /// is opened with FileShare.Read, so other readers may keep it open during the transfer.
        /// </summary>
        [Obsolete("Use UploadFileAsync")]
        public void UploadFile( FileInfo localFile, string ftpDirectoryPath )
        {
            Check.That<PreCondition>().WithId( "710102000846" ).IsNotNull<FileInfo>( localFile );
            Check.That<PreCondition>().WithId( "710102000847" ).IsTrue( localFile.Exists );
            Check.That<PreCondition>().WithId( "710102000848" ).IsNotNullOrEmpty( ftpDirectoryPath, true );
            Check.That<PreCondition>().WithId( "710102000849" ).IsTrue( ftpDirectoryPath.StartsWith("/") );
            string path = ftpDirectoryPath + "/" + localFile.Name;
            string url = _GetFullPathUri(path);
            FtpWebRequest ftpRequest = _GetRequest(url);
            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            ftpRequest.UseBinary = true;

            using (Stream stream = ftpRequest.GetRequestStream()) {
                using (var fileStream = new FileStream(localFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    var buffer = new byte[k_bufferSize];
                    int bytesRead = fileStream.Read(buffer, 0, k_bufferSize);
                    while (bytesRead != 0) {
                        stream.Write(buffer, 0, bytesRead);
                        bytesRead = fileStream.Read(buffer, 0, k_bufferSize);
                    }
                }
            }
        }

        /// <summary>
        /// Chunk size shared by all download and upload copy loops.
        /// </summary>
        const int k_bufferSize = 2048;

        /// <summary>
        /// Resolves the directory entry's full path and delegates to the string overload.
        /// </summary>
        public Task<bool> UploadFileAsync(FileInfo localFile, FtpDirectoryEntry ftpDirectory) {
            Check.That<PreCondition>().WithId( "180315100621" ).IsNotNull<FileInfo>( localFile );
            Check.That<PreCondition>().WithId( "180315100624" ).IsTrue( localFile.Exists );
            Check.That<PreCondition>().WithId( "180315100627" ).IsNotNull<FtpDirectoryEntry>( ftpDirectory );
            return UploadFileAsync(localFile, ftpDirectory.FullPath());
        }


        /// <summary>
        /// The task returns true once the whole file has been written and the request stream
        /// closed; the server's final reply is not read. It returns false if the callback runs past
        /// the deadline, faults on error, and is cancelled if the timer fires first.
        /// </summary>
        public Task<bool> UploadFileAsync(FileInfo localFile, string ftpDirectoryPath) {
            Check.That<PreCondition>().WithId( "180315100208" ).IsNotNull<FileInfo>( localFile );
            Check.That<PreCondition>().WithId( "180315100212" ).IsTrue( localFile.Exists );
            Check.That<PreCondition>().WithId( "180315100216" ).IsNotNullOrEmpty( ftpDirectoryPath, true );
            Check.That<PreCondition>().WithId( "180315100219" ).IsTrue( ftpDirectoryPath.StartsWith("/") );
            StopwatchEx stopwatch;
            var source = _CreateTaskCompletionSource<bool>(out stopwatch);

            string path = ftpDirectoryPath + "/" + localFile.Name;
            string url = _GetFullPathUri(path);
            FtpWebRequest ftpRequest = _GetRequest(url);
            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            ftpRequest.UseBinary = true;

            AsyncCallback asyncCallback = (asyncResult) => {
                stopwatch.Stop();
                if (stopwatch.IsTimeout) {
                    // the task already timeout for whatever reason
                    source.TrySetResult(false);
                    return;
                }

                try {
                    using (Stream stream = ftpRequest.EndGetRequestStream(asyncResult)) {
                        using (var fileStream = new FileStream(localFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                            var buffer = new byte[k_bufferSize];
                            int bytesRead = fileStream.Read(buffer, 0, k_bufferSize);
                            while (bytesRead != 0) {
                                stream.Write(buffer, 0, bytesRead);
                                bytesRead = fileStream.Read(buffer, 0, k_bufferSize);
                            }
                        }
                    }
                    source.TrySetResult(true);
                } catch (Exception error) {
                    ExceptionManager.Manage(error);
                    source.TrySetException(error);
                }
            };
            stopwatch.Start();
            ftpRequest.BeginGetRequestStream(asyncCallback, ftpRequest);
            return source.Task;
        }

        /// <summary>
        /// Rejects directory entries, then deletes the file synchronously through _FtpDeleteFile.
        /// </summary>
        [Obsolete("Use DeleteFileAsync")]
        public void DeleteFile( FtpEntry entry ) {
            Check.That<PreCondition>().WithId( "710102000850" ).IsNotNull<FtpEntry>( entry );
            Check.That<PreCondition>().WithId( "710102000851" ).IsTrue( entry.Kind != eFtpEntryKind.Directory );
            _FtpDeleteFile(entry.FullPath());
        }

        /// <summary>
        /// Preconditions are checked synchronously; the delete itself is awaited through
        /// _FtpDeleteFileAsync.
        /// </summary>
        public Task DeleteFileAsync( FtpEntry entry ) {
            Check.That<PreCondition>().WithId( "180315142055" ).IsNotNull<FtpEntry>( entry );
            Check.That<PreCondition>().WithId( "180315142059" ).IsTrue( entry.Kind != eFtpEntryKind.Directory );
            return _FtpDeleteFileAsync(entry.FullPath());
        }

        /// <summary>
        /// Creates directoryName, trimmed, under parent and blocks until the reply arrives: parent
        /// '/pub' and ' new ' create '/pub/new'. A server error surfaces as a WebException from
        /// GetResponse.
        /// </summary>
        public void CreateDirectory( FtpDirectoryEntry parent, string directoryName )
        {
            Check.That<PreCondition>().WithId( "710102000852" ).IsNotNull<FtpDirectoryEntry>( parent );
            Check.That<PreCondition>().WithId( "710102000853" ).IsNotNullOrEmpty( directoryName, true );
            string fullPath = parent.FullPath() + "/" + directoryName.Trim();
            string url = _GetFullPathUri(fullPath);
            FtpWebRequest ftpRequest = _GetRequest(url);
            ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
            ftpRequest.UseBinary = true;
            using (var response = (FtpWebResponse)ftpRequest.GetResponse()) {
                response.Close();
            }
        }

        /// <summary>
        /// Case-insensitive lookup.
        /// </summary>
        [Obsolete("Use TryGetEntryAsync")]
        public FtpEntry TryGetEntry( string entryPath ) 
        {
            return this.TryGetEntry(entryPath, false);
        }

        /// <summary>
        /// Looks up an entry by server path. Backslashes are rejected and surrounding whitespace is
        /// trimmed. A path equal to the root's name returns the root directly; any other path is
        /// resolved by the root entry, honouring caseSensitive.
        /// </summary>
        [Obsolete("Use TryGetEntryAsync")]
        public FtpEntry TryGetEntry( string entryPath, bool caseSensitive )
        {
            Check.That<PreCondition>().WithId( "710102000854" ).IsNotNullOrEmpty( entryPath );
            Check.That<PreCondition>().WithId( "710102000855" ).IsTrue( entryPath.IndexOf('\\') == -1 );
            entryPath = entryPath.Trim();
            FtpDirectoryEntry root = FtpDirectoryEntry.Root(this);
            if (entryPath == root.Name) {
                return root;
            }
            return root.TryGetEntry(this, entryPath, caseSensitive);
        }

        /// <summary>
        /// Case-insensitive lookup.
        /// </summary>
        public Task<FtpEntry> TryGetEntryAsync(string entryPath) {
            return this.TryGetEntryAsync(entryPath, false);
        }

        /// <summary>
        /// Same checks as TryGetEntry, with the lookup below the root awaited.
        /// </summary>
        public async Task<FtpEntry> TryGetEntryAsync(string entryPath, bool caseSensitive) {
            Check.That<PreCondition>().WithId( "180315114559" ).IsNotNullOrEmpty( entryPath );
            Check.That<PreCondition>().WithId( "180315114602" ).IsTrue( entryPath.IndexOf('\\') == -1 );
            entryPath = entryPath.Trim();
            FtpDirectoryEntry root = FtpDirectoryEntry.Root(this);
            if (entryPath == root.Name) {
                return root;
            }
            return await root.TryGetEntryAsync(this, entryPath, caseSensitive);
        }


        /// <summary>
        /// Delegates to FtpDirectoryEntry.Root with this client.
        /// </summary>
        public FtpDirectoryEntry Root() {
            return FtpDirectoryEntry.Root(this);
        }

        /// <summary>
        /// When disposing, KeepAlive is switched off, and if it was on before, the root listing is
        /// loaded once more. Any request _GetRequest builds from this point carries KeepAlive
        /// false. The method is async void, so Dispose returns before that listing completes.
        /// Failures are handed to ExceptionManager and never reach the caller.
        /// </summary>
        protected override async void _DoDispose(bool disposing) {
            if (disposing) {
                bool oldKeepAlive = KeepAlive;
                KeepAlive = false;
                try {
                    if (oldKeepAlive) {
                        try {
                            var directoryEntry = FtpDirectoryEntry.Root(this);
                            await directoryEntry.LoadChildrenAsync();
                        } catch (Exception ex) {
                            ExceptionManager.Manage(ex);
                        }
                    }
                } catch (Exception ex) {
                    ExceptionManager.Manage(ex);
                }
            }
        }
    }
}
