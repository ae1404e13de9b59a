/*
 * Exception for a rejected or failed request. Besides the message, it carries the error type and
 * the file extension to use when its result is written out. The defaults are the Standard error
 * type and the "complete" extension, which callers may overwrite through the properties.
 */
using System;
using Interface.FW.Common;

namespace Interface.FW.Domain
{
    public class RequestException : Exception
    {
        private readonly string _message;

        public RequestError _errorType = RequestError.Standard;
        private string _fileExtension = FileNames.REQUEST_COMPLETE;

        /// <summary>
        /// A call with only a string resolves to this overload, so braces in the text are kept and
        /// not treated as format items.
        /// </summary>
        public RequestException(string message)
        {
            _message = message;
        }

        public RequestException(string messageToBeFormated, params object[] objects)
        {
            // The arguments fill the numbered placeholders, as in FileWriter's message with {0}
            // and {1}.
            _message = string.Format(messageToBeFormated, objects);
        }

        public RequestError ErrorType { get { return _errorType; } set { _errorType = value; } }
        public String FileExtension { get { return _fileExtension; } set { _fileExtension = value; } }

        /// <summary>
        /// Always adds the "Invalid Request: " prefix to the stored text; the base Exception
        /// message is not used.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("Invalid Request: {0}", _message);
            }
        }
    }
}
