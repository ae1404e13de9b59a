/*
 * Zips the application's log files and uploads the archive to the configured log upload URL.
 * UploadLogs has the signature of a BackgroundWorker DoWork handler and returns a message for the
 * user through e.Result. It zips the logs beside the log file, POSTs the archive, then deletes it.
 * Every failure is caught and logged, so the handler does not throw and e.Result always holds a
 * message. Web failures get a generic retry message, and other failures include the exception's
 * message.
 */
using System;
using System.ComponentModel;
using System.IO;
using Mivolin.Common.IO;
using Mivolin.Common.Utility;
using Mivolin.Common.Utility.CompactFramework.Hacks;

namespace Mivolin.Integ.Domain.Utilities
{
    public class LogUploader : ILogUploader
    {
        private readonly IWebRequestHelper _webRequestHelper;
        private readonly ILogProvider _logProvider;
        private readonly IMivolinConfigurationProvider _config;
        private readonly IFileZipper _fileZipper;
       
        public LogUploader(IWebRequestHelper webRequestHelper, ILogProvider logProvider, IMivolinConfigurationProvider config, IFileZipper fileZipper)
        {
            _webRequestHelper = webRequestHelper;
            _logProvider = logProvider;
            _config = config;
            _fileZipper = fileZipper;
        }

        public void UploadLogs(object sender, DoWorkEventArgs e)
        {
            FileInfo fileInfo = null;
            string resultMessage;
            try
            {
                // If zipping throws, fileInfo stays null and no upload is attempted.
                fileInfo = ZipLogs();
                _webRequestHelper.PostFileWebRequest(_config.LogFileUploadUrl, fileInfo);
                resultMessage = "Logs uploaded successfully";
                _logProvider.Logger.InfoFormat("Uploaded Logs To Mivolin Support ({0}).", _config.LogFileUploadUrl);
            }
            catch(WebRequestException webRequestException)
            {
                _logProvider.Logger.InfoFormat("There was a problem uploading the logs to {0}.\r\nHTTP Status: {1}\r\nStacktrace: \r\n{2}", _config.LogFileUploadUrl, webRequestException.GetHttpExceptionStatus(), webRequestException.StackTrace);
                resultMessage = string.Format("There was a problem uploading the logs. Please try again later.");
            }
            catch (Exception exception)
            {
                _logProvider.Logger.InfoFormat("There was a problem uploading the logs to {0}.\r\n{1}\r\n{2}", _config.LogFileUploadUrl, exception.Message, exception.StackTrace);           
                resultMessage = string.Format("There was a problem uploading the logs. ({0})", exception.Message);
            }
            
            // Runs after success and failure alike; when fileInfo is null the resulting exception
            // is caught and logged inside DeleteFile.
            DeleteFile(fileInfo);
            e.Result = resultMessage;
        }

        private void DeleteFile(FileInfo fileName)
        {
            // A failure to delete the archive is only logged, so it never replaces the upload
            // result.
            try { fileName.Delete(); }
            catch (Exception ex) { _logProvider.Logger.InfoFormat("Failed to delete logs zip file ({0})", ex.Message);}
        }

        private FileInfo ZipLogs()
        {
            var logFileDirectoryInfo = new DirectoryInfo(Path.GetDirectoryName(_logProvider.LogFileLocation()));
            string zipFile;
            // Both IDs must be non-empty to name the archive
            // "<MerchantID>-<TerminalID>-dd-MM-yyyy_HH-mm-ss.zip"; otherwise the default POS name
            // takes their place.
            if (!string.IsNullOrEmpty(_config.MerchantID) && !string.IsNullOrEmpty(_config.TerminalID))
                zipFile = string.Format("{0}-{1}-{2:dd-MM-yyyy_HH-mm-ss}.zip", _config.MerchantID, _config.TerminalID,
                                    DateTime.Now);
            else
                zipFile = string.Format("{0}-{1:dd-MM-yyyy_HH-mm-ss}.zip", Env.DefaultPOSName,
                                    DateTime.Now);
            string zipFileFullPath = logFileDirectoryInfo.FullName + Dir.Sep +
                                     zipFile;
            // The wildcard matches the log file and any file whose name begins with "TTALog.txt"
            // in the same directory.
            return _fileZipper.ZipFiles(logFileDirectoryInfo, "TTALog.txt*", zipFileFullPath);       
        }
    }
}
