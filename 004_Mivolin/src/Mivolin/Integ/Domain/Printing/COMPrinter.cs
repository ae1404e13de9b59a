/*
 * Prints a receipt through a COM call, but only when the configured printer type equals
 * TransactionPrinter.LOCAL; for any other value Print does nothing. Both dependencies come in
 * through the constructor and are used on each call.
 */
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Common.Utility;

namespace Mivolin.Integ.Domain.Printing
{
    public class COMPrinter : ICOMPrinter
    {
        private readonly ICOMCaller _comCaller;
        private readonly IMivolinConfigurationProvider _config;

        public COMPrinter(IMivolinConfigurationProvider config, ICOMCaller comCaller)
        {
            _config = config;
            _comCaller = comCaller;
        }

        public void Print(Receipt receipt)
        {
            if (_config.PrinterType == TransactionPrinter.LOCAL)
                _comCaller.Call("MivolinTerminalCOMPrinter", "Print", receipt);
        }
    }
}
