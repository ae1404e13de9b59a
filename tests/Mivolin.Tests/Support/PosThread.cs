using System.Threading;
using System.Windows.Forms;

namespace Mivolin.Tests.Support
{
    /// <summary>
    /// The POS program's UI thread, with its message loop. Mono's Windows Forms runs every posted
    /// callback (the workers' completions) on the thread that made the first
    /// WindowsFormsSynchronizationContext, so, as in a POS program, that thread has to be one that
    /// keeps pumping messages.
    /// </summary>
    public static class PosThread
    {
        private static Thread _thread;

        public static void Start()
        {
            if (_thread != null) return;
            var ready = new ManualResetEventSlim();
            _thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            ready.Wait();
        }
    }
}
