/*
 * Runs one card transaction per request file and writes the terminal's answers back as numbered
 * response files. ProcessRequest renames the file to .inprogress, locks it and parses it. It then
 * either sends the request to the terminal or, for ContinueLastTransaction, writes a resume
 * response, and blocks on a ManualResetEvent. The terminal manager's events queue response writes
 * on the thread pool. Completion and error writes set that event, after which the file is unlocked
 * and renamed to its final state. StartWatching must run first, since it wires the terminal events
 * and sets the folder.
 */
using System;
using System.Threading;
using Interface.FW.Domain;
using Mivolin.Common.IO;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using log4net;
using Mivolin.Common.Utility.CompactFramework.Hacks;
using System.IO;
using Path = System.IO.Path;
using FileNames = Interface.FW.Common.FileNames;

namespace Interface.FW.Presenter
{
    public class FolderWatcherPresenter : IFolderWatcherPresenter
    {
        private readonly IFileManager _fileManager;
        private readonly IFileWriter _fileWriter;
        private readonly IFolderWatcher _folderWatcher;
        private readonly IRequestFileParser _requestFileParser;
        private readonly ITTAManager _ttaManager;
        private readonly object _locker = new object();
        /// <summary>
        /// Sequence number of response files within the current request. ProcessRequest resets it
        /// to 0 and each write handler increments it, so a receipt followed by a completion are
        /// numbered 1 and 2.
        /// </summary>
        private int _eventNumber;
        /// <summary>
        /// Defaults to a no-op logger, so logging calls work before the Logger property is set.
        /// </summary>
        private ILog _logger = NullLogger.Instance;
        /// <summary>
        /// The request in progress. Its PosFileNameReference names the response files and is read
        /// by the background writers, and it is kept for a following ContinueLastTransaction
        /// request.
        /// </summary>
        private Request _request = new Request();
        /// <summary>
        /// Set by the completion or error writer once its response file is written. It is replaced
        /// for each request, so a signal left by a previous transaction cannot end the next wait
        /// early.
        /// </summary>
        private ManualResetEvent _transactionCompletedReset = new ManualResetEvent(false);
        private ManualResetEvent _continueLastTransactionReset = new ManualResetEvent(false);
        /// <summary>
        /// Stream returned by LockFile, held while a request is in progress and released by
        /// FinishTransaction; the field holds one stream, matching one request at a time.
        /// </summary>
        private FileStream _lockedFileStream;
        /// <summary>
        /// Set by a background writer that could not write its response file, so the request ends
        /// as error rather than complete.
        /// </summary>
        private bool _responseWriteFailed;
        
        private string _folderPath = string.Empty;
        private bool _watching = false;

        public FolderWatcherPresenter(IFileWriter fileWriter,IRequestFileParser requestFile,ITTAManager ttaManager,IFileManager fileManager,IFolderWatcher folderWatcher)
        {
            _fileWriter = fileWriter;
            _requestFileParser = requestFile;
            _ttaManager = ttaManager;
            _fileManager = fileManager;            
            _folderWatcher = folderWatcher;
        }

        public ILog Logger
        {
            set { _logger = value; }
        }

        public ManualResetEvent TransactionCompletedReset
        {
            get { return _transactionCompletedReset; }
        }

        public Request Request
        {
            get { return _request; }
            // Copies the current PosFileNameReference onto the incoming request before replacing
            // it, so a reference such as sale42, set on the old object, stays on the newly parsed
            // request; a null value throws here.
            set
            {
                value.PosFileNameReference = _request.PosFileNameReference;
                _request = value;                
            }
        }

        /// <summary>
        /// Only stored here; StartWatching overwrites it with the path it is given.
        /// </summary>
        public string FolderPath
        {
            set { _folderPath = value; }
        }

        public void ProcessRequest(string requestFilePath)
        {
            // Response numbering restarts at 1 for each request file.
            _eventNumber = 0;
            _responseWriteFailed = false;
            _logger.InfoFormat("FileWatcher: New request - Filename: {0}", requestFilePath);
            // Despite its name, this holds the incoming file's own base name, e.g.
            // C:\pos\sale42.request gives sale42. It names this file's responses in the catch
            // block and in the continue path.
            string previousPosFileNameReference = GetPosFileNameReference(requestFilePath);
            try
            {
                // The file is renamed to .inprogress and locked before parsing, and the renamed
                // path is used from here on; FinishTransaction renames that path again at the end.
                requestFilePath = _fileWriter.ModifyFileExtension(requestFilePath, FileNames.REQUEST_IN_PROGRESS);
                _lockedFileStream = _fileManager.LockFile(requestFilePath);
                
                Request request = _requestFileParser.ParseRequest(requestFilePath);               
                
                // A new transaction takes over the reference. It is set on the current Request and
                // copied onto the parsed one by the assignment below, and older files for that
                // reference are removed before new numbered responses start.
                if (request.RequestType != RequestType.ContinueLastTransaction)
                {
                    SetPosFileNameReference(requestFilePath);
                    _fileWriter.DeletePreviousFilesWithSamePosFileNameReference(this.Request.PosFileNameReference);
                }

                if (request.RequestType == RequestType.ContinueLastTransaction)
                {
                    // ContinueLastTransaction keeps the previous Request, so its reference points
                    // to the earlier request file; it stays null until some request has set it.
                    if (Request.PosFileNameReference == null)
                    {
                        throw new RequestException("No previous transaction has been started.");
                    }

                    // The event is created before the write is queued, so the background writer's
                    // Set reaches the same event this thread waits on.
                    _continueLastTransactionReset = new ManualResetEvent(false);

                    // Writes a resume response linking the earlier reference to this file's name,
                    // then waits until that write has finished.
                    WriteContinueLastTransactionEvent(Request.PosFileNameReference, previousPosFileNameReference);
                    _continueLastTransactionReset.WaitOne();
                }
                else
                {
                    // Replaced before sending, so only this transaction's completion or error
                    // write can release the wait.
                    _transactionCompletedReset = new ManualResetEvent(false);
                    // Assigned before SendRequest because the event handlers read
                    // Request.PosFileNameReference and ReturnTipAmount when they write responses.
                    Request = request;
                    _ttaManager.SendRequest(request);
                    _transactionCompletedReset.WaitOne();
                }                
                
                // Reached only after a response has been written, or its write has failed; the file
                // is unlocked and renamed to complete, or to error after a failed write.
                FinishTransaction(requestFilePath);
            }
            catch (RequestException e)
            {
                // Points the reference back at this file's base name so any error response is
                // written under it. Only Standard errors produce an error file, and the
                // exception's FileExtension sets the final name of the request file.
                SetPosFileNameReference(previousPosFileNameReference);
                if (e.ErrorType == RequestError.Standard) WriteErrorOccurred(new Error(e.Message, false));
                FinishTransaction(requestFilePath, e.FileExtension);
            }
        }       

        public void ProcessRequestOrig(string requestFilePath)
        {
            _transactionCompletedReset = new ManualResetEvent(false);
            _eventNumber = 0;


            // set the PosFileNameReference in the request
            // so that we can send this response back to the pos.
            _logger.InfoFormat("FileWatcher: New request - Filename: {0}", requestFilePath);
            SetPosFileNameReference(requestFilePath);

            try
            {
                _fileWriter.DeletePreviousFilesWithSamePosFileNameReference(this.Request.PosFileNameReference);
                requestFilePath = _fileWriter.ModifyFileExtension(requestFilePath, FileNames.REQUEST_IN_PROGRESS);
                _logger.InfoFormat("requestFilePath = {0}", requestFilePath);
                _lockedFileStream = _fileManager.LockFile(requestFilePath);
                Request = _requestFileParser.ParseRequest(requestFilePath);
                _ttaManager.SendRequest(_request);
                _logger.Info("Before wait");
                _transactionCompletedReset.WaitOne();
                _logger.Info("After wait");
                FinishTransaction(requestFilePath);
            }
            catch (RequestException e)
            {
                // if this is a file based request exception, write an error occurred
                // back to the pos, containing the exception message.
                // Otherwise, just finish this transaction.
                if (e.ErrorType == RequestError.Standard) WriteErrorOccurred(new Error(e.Message, false));
                FinishTransaction(requestFilePath, e.FileExtension);
            }
        }

        /// <summary>
        /// Deletes the SHUTDOWN file from the watched folder, then raises ShutDown to its
        /// listeners.
        /// </summary>
        public void StopWatching(string message)
        {
            _logger.InfoFormat("FileWatcher: Stopped watching folder - Reason: {0}", message);
            _fileManager.DeleteFile(_folderPath + FileNames.SHUTDOWN_FILENAME);
            Thread.Sleep(0);
            RaiseShutDownEvent();
            
        }

        public void StartWatching(string path)
        {
            // Later calls return here, so StartWatching never attaches the TTA handlers twice,
            // which would write every response twice.
            if(_watching) return;
            _watching = true;
            HookUpTTAEvents();
            path = Dir.AddSeparatorAtEnd(path);
            _folderPath = path;
            
            _fileWriter.FolderPath = path;
            
            // The folder is deleted and recreated before watching starts, so files left from an
            // earlier session are not picked up as requests.
            _fileManager.DeleteFolder(_folderPath, true);
            _fileManager.CreateFolder(_folderPath);
            _logger.InfoFormat("FileWatcher: Started by user: {0}, watching for .request files in {1}", Env.UserName, path);
            _folderWatcher.StartWatching(path);
        }

        public event ShutDownEventHandler ShutDown;

        private void SetPosFileNameReference(string requestFilePath)
        {
            // Writes to the current Request object; when ProcessRequest then assigns a newly
            // parsed request, the Request setter copies this value onto it.
            Request.PosFileNameReference = GetPosFileNameReference(requestFilePath);
        }

        private static string GetPosFileNameReference(string requestFilePath)
        {
            // Strips only the folder and the final extension, so sale42.inprogress and
            // sale42.request both give sale42.
            return Path.GetFileNameWithoutExtension(requestFilePath);
        }

        private void RaiseShutDownEvent()
        {
            if (ShutDown != null) ShutDown();
        }

        private void FinishTransaction(string requestFilePath)
        {
            FinishTransaction(requestFilePath, _responseWriteFailed ? FileNames.REQUEST_ERROR : FileNames.REQUEST_COMPLETE);
        }        

        /// <summary>
        /// Releases the stream taken by LockFile before renaming the request file to its final
        /// extension; the one-argument overload passes complete, or error once a response could not
        /// be written.
        /// </summary>
        private void FinishTransaction(string requestFilePath, string fileExtension)
        {
            _fileManager.UnLockFile(_lockedFileStream);
            _fileWriter.ModifyFileExtension(requestFilePath, fileExtension);
        }

        /// <summary>
        /// Called from StartWatching; these handlers turn each terminal event into a numbered
        /// response file.
        /// </summary>
        public  void HookUpTTAEvents()
        {
            _ttaManager.ErrorOccurred += WriteErrorOccurred;
            _ttaManager.TransactionCompleted += WriteTransactionCompleted;
            _ttaManager.ReceiptReturned += WriteReceiptReturned;
        }

        private void WriteReceiptReturned(Receipt receipt)
        {
            _logger.InfoFormat("FileWatcher: Receipt Returned - SignatureRequired: {0}", receipt.SignatureRequired);
            // The number is taken on the raising thread and captured, so the queued write uses the
            // value at raise time even if another event bumps the counter first.
            int seqNumber = _eventNumber = _eventNumber + 1;
            // A receipt does not set the completion event, so ProcessRequest keeps waiting for the
            // completed transaction or an error.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    _fileWriter.ReceiptReturned(receipt, Request.PosFileNameReference, seqNumber);
                }
                catch (Exception ex)
                {
                    _logger.Info("Error occured while writing recipt returned message", ex);
                    _responseWriteFailed = true;
                }
            });
        }

        private void WriteTransactionCompleted(Transaction transaction)
        {
            _logger.InfoFormat("FileWatcher: Transaction Complete - Ref Num: {0}", transaction.ReferenceNumber);
            int seqNumber = _eventNumber = _eventNumber + 1;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // The response file is written before the event is set, so the request is
                    // renamed to complete only after its response exists.
                    _fileWriter.TransactionComplete(transaction, Request.PosFileNameReference,
                        Request.ReturnTipAmount, seqNumber);
                }
                catch (Exception ex)
                {
                    _logger.Info("Error occured while writing transaction completed message", ex);
                    _responseWriteFailed = true;
                }
                _transactionCompletedReset.Set();
            });
        }

        private void WriteErrorOccurred(Error error)
        {
            _logger.InfoFormat("FileWatcher: Error occurred - ErrorMessage: {0}", error.ErrorMessage);
            int seqNumber = _eventNumber = _eventNumber + 1;
            // Taken now, so a write that runs once the next request has begun still answers this
            // one and cannot end the next one's wait.
            string posFileNameReference = Request.PosFileNameReference;
            ManualResetEvent transactionCompletedReset = _transactionCompletedReset;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    _fileWriter.ErrorOccurred(error, posFileNameReference, seqNumber);
                }
                catch (Exception ex)
                {
                    _logger.Info("Error occured while writing transaction error message", ex);
                    _responseWriteFailed = true;
                }
                // An error ends the wait just as a completion does; when called from the catch
                // block in ProcessRequest, nothing is waiting on it.
                transactionCompletedReset.Set();
            });
        }

        private void WriteContinueLastTransactionEvent(string posFileNameReferenceToContinue, string posFileNameReference)
        {
            _logger.InfoFormat("FileWatcher: Last Transaction Resumed - posFileNameReference: {0} posFileNameReferenceToContinue: {1}"
                , posFileNameReference, posFileNameReferenceToContinue);
            int seqNumber = _eventNumber = _eventNumber + 1;
            ThreadPool.QueueUserWorkItem(delegate 
            {
                try
                {
                    _fileWriter.ContinueLastTransaction(posFileNameReferenceToContinue, posFileNameReference, seqNumber);
                }
                catch (Exception ex)
                {
                    _logger.Info("Error occured while writing last transaction resumed message", ex);
                    _responseWriteFailed = true;
                }
                // Releases the wait in the ContinueLastTransaction branch of ProcessRequest,
                // not the completion event.
                _continueLastTransactionReset.Set();
            });
        }
    }
}
