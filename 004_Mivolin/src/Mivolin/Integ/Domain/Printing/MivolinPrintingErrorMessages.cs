/*
 * Builds error texts for failed printing by inserting the printer name into a fixed message for
 * OPOS or Windows printers; for example, WindowsPrinterError("Front") puts "(Front)" after
 * "Windows printer".
 */
namespace Mivolin.Integ.Domain.Printing
{
    [CoverageEx]
    public static class MivolinPrintingErrorMessages
    {        
        public static string OPOSPrinterError(string printerName)
        {
            return string.Format("There was an error printing to the OPOS printer ({0}). Please check configuration.", printerName);
        }

        public static string WindowsPrinterError(string printerName)
        {
            return string.Format("There was an error printing to the Windows printer ({0}). Please check configuration.", printerName);
        }        
    }
}
