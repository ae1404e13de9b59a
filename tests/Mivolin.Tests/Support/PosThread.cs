using System;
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
        private static SynchronizationContext _context;

        public static void Start()
        {
            if (_thread != null) return;
            var ready = new ManualResetEventSlim();
            _thread = new Thread(() =>
            {
                _context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(_context);
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            ready.Wait();
        }

        /// <summary>
        /// Runs a call on the POS's UI thread, where a POS program makes its calls and gets its events.
        /// </summary>
        public static T Run<T>(Func<T> call)
        {
            var result = default(T);
            _context.Send(state => result = call(), null);
            return result;
        }
    }
}
