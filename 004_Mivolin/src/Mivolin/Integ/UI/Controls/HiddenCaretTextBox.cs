using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Mivolin.Integ.UI.Controls {
    /// <summary>
    /// TextBox control that hides the text caret to prevent display of the cursor.
    /// </summary>
    public class HiddenCaretTextBox : TextBox
    {
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        public static extern bool HideCaret(IntPtr handle);

        /// <summary>
        /// Windows can show the caret again while handling many messages, so it is hidden after
        /// each one.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) HideCaret(Handle); // hide it again after every WndProc call; Mono has no user32
        }
    }
}
