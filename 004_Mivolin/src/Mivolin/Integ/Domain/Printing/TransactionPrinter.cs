/*
 * Declares the printer-type values LOCAL ("POS") and TERMINAL that the configured printer type is
 * compared against, and a printer class that keeps the configuration provider it is given.
 */
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.Printing
{
    [CoverageEx]
    public class TransactionPrinter : ITransactionPrinter
    {
        #region Constants

        /// <summary>
        /// COMPrinter compares the configured printer type with this value to decide whether to
        /// print through COM.
        /// </summary>
        public const string LOCAL = "POS";
        public const string TERMINAL = "TERMINAL";

        #endregion

        private readonly IMivolinConfigurationProvider _config;

        public TransactionPrinter(IMivolinConfigurationProvider config)
        {
            _config = config;
        }
        
        public void PrintReceipt(Receipt receipt)
        {           
        }
    }
}
