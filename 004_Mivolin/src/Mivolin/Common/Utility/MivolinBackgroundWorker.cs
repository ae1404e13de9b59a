/*
 * The worker a transaction runs on; the transaction window reports its events through it as
 * progress, with the MivolinEvent as the percentage and the payload as the user state.
 */
namespace Mivolin.Common.Utility
{
    [CoverageEx]
    public class MivolinBackgroundWorker : System.ComponentModel.BackgroundWorker
    {
    }
}
