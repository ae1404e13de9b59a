/*
 * Holds a prompt text, its list of possible answers and an error flag, for COM callers through
 * IQuestion; RetryQuestion builds on the protected fields.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    
    [ComVisible(true)]
    [Guid("FFC1A86E-30E1-4446-9C86-D3BDC1D798A0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Question : IQuestion
    {
        protected readonly string _text;
        protected bool _errorState;

        protected List<string> _answers = new List<string>();

        public Question(string text, List<string> answers)
        {
            _text = text;
            // Keeps the caller's list itself rather than a copy, so later changes to that list
            // show up in Answers and GetAnswers.
            _answers = answers;
        }

        public Question(string text, List<string> answers, bool errorState)
        {
            _text = text;
            _answers = answers;
            _errorState = errorState;
        }

        public Question(string text, params string[] args)
        {
            _text = text;
            // The params form copies the arguments into a new list; for example,
            // Question("Continue?", "Yes", "No") stores two answers.
            _answers = new List<string>(args);
        }

        public Question(string text)
        {
            _text = text;
        }

        public List<string> Answers
        {
            get { return _answers; }
        }

        public string Text
        {
            get { return _text; }
        }

        public bool ErrorState
        {
            get { return _errorState; }
            set { _errorState = value; }
        }

        [ComVisible(true)]
        public string GetText()
        {
            return _text;
        }

        [ComVisible(true)]
        public bool IsInErrorState()
        {
            return _errorState;
        }

        [ComVisible(true)]
        public string[] GetAnswers()
        {
            return _answers.ToArray();
        }

        [ComVisible(true)]
        public string GetAnswersCommaDelimited()
        {
            // With answers "Yes" and "No" this returns "Yes,No"; an empty list gives an empty
            // string.
            return string.Join(",", _answers.ToArray());
        }
    }
}
