/*
 * A Question preset in error state, with Stop and Try Again answers, that routes the chosen answer
 * to one of two caller-supplied delegates.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [ComVisible(true)]
    [Guid("BE4A30D4-FE75-4EE5-8A4B-97ACAB33095D")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RetryQuestion : Question, IRetryQuestion
    {
        public const string STOP_ANSWER = "Stop";
        public const string RETRY_ANSWER = "Try Again";
        private readonly Error _error;
        private readonly RetryDelegate _retryDelegate;
        private readonly StopDelegate _stopDelegate;

        public RetryQuestion(string text, Error error, RetryDelegate retryDelegate, StopDelegate stopDelegate)
            : base(text)
        {
            _error = error;
            _retryDelegate = retryDelegate;
            _stopDelegate = stopDelegate;

            _answers = new List<string>();
            _answers.Add(STOP_ANSWER);
            _answers.Add(RETRY_ANSWER);

            _errorState = true;
        }

        public void CallDelegate(string inputText)
        {
            // Only an exact, case-sensitive match of "Stop" calls the stop delegate with the
            // stored error; any other input, including null, triggers a retry.
            if (inputText == STOP_ANSWER) _stopDelegate(_error);
            else _retryDelegate();
        }

        public Question ConvertToNormalQuestion()
        {
            // The new Question shares this instance's answer list and keeps the error flag, but
            // drops the delegates and the error.
            return new Question(_text, _answers, _errorState);
        }

        public delegate void RetryDelegate();

        public delegate void StopDelegate(Error error);
    }
}
