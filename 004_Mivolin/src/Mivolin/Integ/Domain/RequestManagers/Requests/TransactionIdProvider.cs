/*
 * Generates each transaction ID as a new GUID in N format: 32 hex digits with no hyphens.
 */
using System;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class TransactionIdProvider : ITransactionIdProvider
    {
        public string GenerateTransactionId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
