/*
 * Turns a CompletionResponse into a result object that holds either the response's error or its
 * result text; the Get methods and ErrorOccurred read those same fields.
 */
using System.Runtime.InteropServices;
using Mivolin.Integ.Domain.RequestManagers.Responses;

namespace Mivolin.Integ.Domain
{
    
    public class CompletionResult : ICompletionResult
    {
        private IError _error;
        private string _result = string.Empty;

        /// <summary>
        /// On error, Result keeps its empty-string default; otherwise Error stays null.
        /// </summary>
        public CompletionResult(CompletionResponse response)
        {
            if (response.ErrorOccurred) Error = response.Error;
            else
                Result = response.Result;
        }

        public string Result
        {
            get { return _result; }
            set { _result = value; }                
        }

        public IError Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public string GetResult()
        {
            return _result;
        }

        public IError GetError()
        {
            return _error;
        }

        /// <summary>
        /// Checks the stored error, not the response's ErrorOccurred flag.
        /// </summary>
        public bool ErrorOccurred()
        {
            return (_error != null);
        }
    }
}
