/*
 * Carries a value the user entered for an existing transaction. The transaction passed in replaces
 * the default one from Request, and the input value is read-only.
 */
using System;
using Mivolin.Common.Settings;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class SendInputRequest : Request
    {
        private readonly string _inputValue = String.Empty;

        public SendInputRequest(Transaction transaction, string inputValue)
            : base(transaction)
        {
            _inputValue = inputValue;
        }

        public string InputValue
        {
            get { return _inputValue; }
        }
    }
}
