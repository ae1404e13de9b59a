/*
 * Wraps a Transaction for COM callers, exposing it and its Error through interface-typed getters.
 * The error is captured once at construction, and ErrorOccurred reports that captured value.
 */
using System.Runtime.InteropServices;

namespace Mivolin.Integ.Domain
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D13B084F-0FB1-4290-8FB6-D5930A9351E2")]
    [ComVisible(true)]
    public class TransactionResult : ITransactionResult
    {
        readonly Error _error;
        readonly Transaction _transaction;

        public TransactionResult(Transaction transaction)
        {
            // Snapshot of the transaction's error at construction; a later change to
            // transaction.Error is not seen by Error or ErrorOccurred, although Transaction still
            // returns the live object.
            _error = transaction.Error;
            _transaction = transaction;
        }

        public Error Error
        {
            get { return _error; }
        }

        public Transaction Transaction
        {
            get { return _transaction; }
        }

        public bool ErrorOccurred()
        {
            return _error != null;
        }

        public ITransaction GetTransaction()
        {
            return Transaction;
        }

        public IError GetError()
        {
            return Error;
        }
    }
}
