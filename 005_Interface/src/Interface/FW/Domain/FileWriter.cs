/*
 * Writes the response files that answer one request, keyed by its POS file name reference, into a
 * single folder. The folder is read from the registry at construction and can be replaced through
 * FolderPath. Each event method builds the name "<folder><reference>.<NNNN>.event", gets the text
 * from one of the INI converters, and passes both to the IFileManager before logging. The class
 * also renames request files to a new state extension and clears out earlier files that share a
 * reference before a new request is handled.
 */
using System;
using System.IO;
using Interface.FW.Common;
using FileNames = Interface.FW.Common.FileNames;
using log4net;
using Mivolin.Common.IO;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public class FileWriter : IFileWriter
    {
        /// <summary>
        /// Starts as NullLogger, so logging calls work even before Logger is set.
        /// </summary>
        private ILog _logger = NullLogger.Instance;
        public ILog Logger { set { _logger = value; } }

        private readonly IFileManager _fileManager;

        private String _folderPath;
        public string FolderPath { set { _folderPath = value; } }

        public FileWriter(IFileManager fileManager)
        {
            // Read once at construction; a later FolderPath assignment overrides it for all file
            // names built afterwards.
            _folderPath = new RegistryEditor().GetRegistryValueOrDefault(RegistryKeys.FileWatcher.FOLDER_PATH, RegistryDefaults.FOLDER_PATH);
            _fileManager = fileManager;
        }

        /// <summary>
        /// If building the event file name or creating the file throws, it writes
        /// "&lt;folder&gt;&lt;reference&gt;.error" with ConvertToErrorIni instead. An exception
        /// from that fallback write is not caught.
        /// </summary>
        public void ErrorOccurred(Error error, string posFileNameReference, int eventNumber)
        {
            string eventFileName;
            try
            {
                eventFileName = GetEventFileName(posFileNameReference, eventNumber);
                _fileManager.CreateFile(eventFileName, ErrorToIniConverter.ConvertToEventIni(error, eventNumber));
                _logger.InfoFormat("Error event for File Name Reference: {0}, response file created: {1}", posFileNameReference, eventFileName);
            }
            catch (Exception)
            {
                // Example: folder "C:/F/" and reference "ABC" give "C:/F/ABC.error".
                eventFileName = string.Format("{0}{1}.{2}", _folderPath, posFileNameReference, FileNames.REQUEST_ERROR);
                _fileManager.CreateFile(eventFileName, ErrorToIniConverter.ConvertToErrorIni(error));
                _logger.InfoFormat("Error event for File Name Reference: {0}, response file created: {1}", posFileNameReference, eventFileName);
            }
        }

        public void TransactionComplete(Transaction transaction, string posFileNameReference, int eventNumber)
        {
            // Keeps the old signature working by passing false for returnTipAmount.
            TransactionComplete(transaction, posFileNameReference, false, eventNumber);
        }

        public void TransactionComplete(Transaction transaction, string posFileNameReference, bool returnTipAmount, int eventNumber)
        {
            var eventFileName = GetEventFileName(posFileNameReference, eventNumber);

            _fileManager.CreateFile(eventFileName, TransactionToIniConverter.ConvertToEventIni(transaction, returnTipAmount, eventNumber));

            _logger.InfoFormat("Transaction completed event for File Name Reference: {0}, response file created: {1}", posFileNameReference, eventFileName);
        }

        public void ReceiptReturned(Receipt receipt, string posFileNameReference, int eventNumber)
        {
            var eventFileName = GetEventFileName(posFileNameReference, eventNumber);

            _fileManager.CreateFile(eventFileName, ReceiptToIniConverter.ConvertToEventIni(receipt, eventNumber));

            _logger.InfoFormat("Receipt event for File Name Reference: {0}, response file created: {1}", posFileNameReference, eventFileName);
        }

        public void ContinueLastTransaction(string posFileNameReferenceToContinue, string posFileNameReference, int eventNumber)
        {
            var eventFileName = GetEventFileName(posFileNameReference, eventNumber);
            _fileManager.CreateFile(eventFileName, ContinueLastTransactionToIniConverter.ConvertToEventIni(posFileNameReferenceToContinue, eventNumber));
            _logger.InfoFormat("LastTransactionResumed event for File Name Reference: {0}, response file created: {1}", posFileNameReference, eventFileName);
        }

        /// <summary>
        /// Example: "C:\d\a.request" with "inprogress" becomes "C:\d\a.inprogress". Only the last
        /// extension is replaced, so "a.b.request" becomes "a.b.inprogress". GetDirectoryName
        /// returns the folder without a trailing separator, which is why the separator character is
        /// inserted.
        /// </summary>
        public String ModifyFileExtension(string filePath, string newExtension)
        {
            _logger.Info("Renaming to ." + newExtension);
            string targetFilePath = string.Format("{0}{1}{2}.{3}",
                System.IO.Path.GetDirectoryName(filePath),
                System.IO.Path.DirectorySeparatorChar,
                System.IO.Path.GetFileNameWithoutExtension(filePath),
                newExtension);

            _fileManager.MoveFile(filePath, targetFilePath);
            return targetFilePath;
        }

        /// <summary>
        /// Matches "&lt;reference&gt;.*" in the configured folder and deletes every match except
        /// files whose extension is ".inprogress". A failure while listing or deleting is reported
        /// as a RequestException that the caller writes with the error extension.
        /// </summary>
        public void DeletePreviousFilesWithSamePosFileNameReference(string posFileNameReference)
        {
            var dir = new DirectoryInfo(_folderPath);
            // Keeps the last file visited so the error message can name it. If listing fails
            // before any file is reached, the message shows "Unknown" resolved against the current
            // directory.
            var filePossibleToBeRemoved = new FileInfo("Unknown");
            try
            {
                var filesWithSameFileName = dir.GetFiles(string.Format("{0}.*", posFileNameReference));
                foreach (var fileInfo in filesWithSameFileName)
                {
                    filePossibleToBeRemoved = fileInfo;
                    // FileInfo.Extension includes the leading dot, so the dot is added before
                    // comparing.
                    if (fileInfo.Extension == "." + FileNames.REQUEST_IN_PROGRESS)
                    {
                    }
                    else
                    {
                        _fileManager.DeleteFile(fileInfo.FullName);
                    }
                }
            }
            catch (Exception)
            {
                var exception = new RequestException("There already exists a file with the same Pos File Name Reference ({0}) that can't be removed. Please manually delete file '{1}' and try again.",
                    posFileNameReference, filePossibleToBeRemoved.FullName);
                exception.FileExtension = FileNames.REQUEST_ERROR;
                exception.ErrorType = RequestError.SamePosFileNameReference;
                throw exception;
            }
        }

        private String GetEventFileName(string posFileNameReference, int eventNumber)
        {
            // Example: event number 7, folder "C:/F/" and reference "ABC" give
            // "C:/F/ABC.0007.event". Numbers of four or more digits are left unpadded.
            string paddedEventNumber = eventNumber.ToString().PadLeft(4, '0');
            return string.Format("{0}{1}.{2}.{3}", _folderPath, posFileNameReference, paddedEventNumber, FileNames.REQUEST_EVENT);
        }
    }
}
