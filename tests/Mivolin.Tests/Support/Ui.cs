using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Mivolin.Tests.Support
{
    /// <summary>
    /// Drives a window on its own thread as a user would: clicks its buttons, or those of a window
    /// it opened, and reads its controls.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Shows the window on a thread of its own, with its own message loop, as a program's Main would.
        /// </summary>
        public static T Show<T>(Func<T> create) where T : Form
        {
            T window = null;
            var shown = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                window = create();
                window.Shown += (sender, e) => shown.Set();
                Application.Run(window);
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(shown.Wait(30000), "The window did not open.");
            return window;
        }

        public static TResult On<TResult>(Control window, Func<TResult> read)
        {
            return (TResult)window.Invoke(read);
        }

        /// <summary>
        /// A window it opened, such as Afterpay's or the pairing one, comes first. The click does
        /// not wait, since it may open a modal window.
        /// </summary>
        public static void Click(Control window, string text)
        {
            for (var attempt = 0; attempt < 300; attempt++)
            {
                Thread.Sleep(100);
                // Mono makes a window's handle anew while it first shows.
                if (!window.IsHandleCreated) continue;
                var clicked = On(window, () =>
                {
                    var button = Find(window, text);
                    if (button == null || !button.Enabled || !button.Visible) return false;
                    window.BeginInvoke(new Action(button.PerformClick));
                    return true;
                });
                if (clicked) return;
            }
            throw new TimeoutException("No button '" + text + "' to click.");
        }

        public static bool Shows(Control window, string text)
        {
            return On(window, () =>
            {
                var button = Find(window, text);
                return button != null && button.Visible;
            });
        }

        public static bool Enabled(Control window, string text)
        {
            return On(window, () =>
            {
                var button = Find(window, text);
                return button != null && button.Enabled;
            });
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            for (var attempt = 0; attempt < 300 && !condition(); attempt++) Thread.Sleep(100);
            Assert.True(condition(), what);
        }

        public static void Close(Form window)
        {
            On(window, () => { window.Close(); return true; });
        }

        public static string Text(Control window, string controlName)
        {
            return On(window, () => window.Controls.Find(controlName, true)[0].Text);
        }

        private static Button Find(Control window, string text)
        {
            var windows = new List<Control>();
            foreach (Form form in Application.OpenForms)
                if (form != window && !form.InvokeRequired) windows.Add(form);
            windows.Add(window);
            foreach (var candidate in windows)
            {
                var button = FindIn(candidate, text);
                if (button != null) return button;
            }
            return null;
        }

        private static Button FindIn(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                var button = control as Button;
                if (button != null && button.Text == text) return button;
                var found = FindIn(control, text);
                if (found != null) return found;
            }
            return null;
        }
    }
}
