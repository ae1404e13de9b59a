using System;
using System.Windows.Forms;
using Mivolin.Integ.UI;

namespace Mivolin.Terminal.Adapter.Config
{
    /// <summary>
    /// The adapter's configuration program: it shows the preferences window.
    /// </summary>
    public static class ConfigStart
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new PreferencesForm());
        }
    }
}
