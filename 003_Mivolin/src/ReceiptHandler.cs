/*
 * Copies receipt text from a transaction into a numbered variable of the sale session. Session
 * must be assigned first, because every access to it is late-bound. The registry sets the variable
 * index and chooses between all receipts and only the newest. New text is appended after whatever
 * the variable already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Terminal.Adapter.RMS.Interface.Utility;

namespace Mivolin.Terminal.Adapter.RMS.Interface
{
    public class ReceiptHandler : IReceiptHandler
    {
        public ILog LoggerProperty{set{Logger = value;}
    }

        private IRegistryHelper _registryHelper;
        private object _session;
        private int _index;
        /// <summary>
        /// The separator is a newline, dashes and another newline. It goes between receipts and between
        /// old and new text.
        /// </summary>
        private string _sep = string.Format("{0} ------- {0}", Environment.NewLine);
        ILog Logger;

        public object Session
        {
            set{_session = value;}
        }

        public ReceiptHandler(IRegistryHelper RegistryHelper)
        {
            Logger = new NullLogger();
            _registryHelper = RegistryHelper;
        }

        public void PutReceiptsInSession(Mivolin.Integ.Domain.Transaction transaction)
        {
            // An index outside 1 to 10, including the default -1 when the registry has no value,
            // leaves the session untouched.
            if (ValidIndexGiven())
            {
                if (AllReceiptsNeeded())
                    UpdateSessionVariable(_index, JoinAllReceipts(transaction.Receipts));
                else
                {
                    if (transaction.NewestReceipt != null)
                        UpdateSessionVariable(_index, transaction.NewestReceipt.Text);
                }
            }
        }

        private bool ValidIndexGiven()
        {
            // Sets _index as a side effect, so this call must run before _index is read.
            _index = IndexGiven();
            return _index > 0 && _index <= 10;
        }

        private int IndexGiven()
        {
            return Convert.ToInt32(_registryHelper.GetIntegerAmount(RegistryKeysVB.RMS_RECEIPT_VARIABLE, -1));
        }

        private bool AllReceiptsNeeded()
        {
            return _registryHelper.IsRegistryLocationTurnedOn(RegistryKeysVB.RMS_RECEIPT_INCLUDE_ALL, "false");
        }

        private string JoinAllReceipts(List<Mivolin.Integ.Domain.Receipt> receipts)
        {
            string allReceipts = "";
            foreach (var receipt in receipts)
            {
                allReceipts += receipt.Text;
                // Adds the separator after every receipt except the last, so receipts A, B and C give
                // A, separator, B, separator, C.
                if (receipts.IndexOf(receipt) + 1 != receipts.Count)
                    allReceipts += _sep;
            }

            return allReceipts;
        }

        private void UpdateSessionVariable(int index, string value)
        {
            object OldValue = NewLateBinding.LateGet(_session, null, "Variable", new object[] { index }, null, null, null);
            // An empty variable gets no leading separator.
            if (OldValue != null)
                OldValue += _sep;
            UpdateSessionVariable_WithConsiderationForC(index, OldValue + value);
            Logger.InfoFormat("RMS: Put receipt/s in session variable {0}", index);
        }

        private void UpdateSessionVariable_WithConsiderationForC(int index, string value)
        {
            try
            {
                NewLateBinding.LateSet(_session, null, "Variable", new object[] { index, value }, null, null);
            }
            catch (Exception e)
            {
                // If setting Variable as an indexed property throws, Variable is called as a method
                // with the same index and value.
                NewLateBinding.LateCall(_session, null, "Variable", new object[] { index, value }, null, null, null, true);
            }
        }
    }
}
