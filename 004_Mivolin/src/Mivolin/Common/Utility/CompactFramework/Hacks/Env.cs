/*
 * Exposes the newline sequence and the user name, both captured once when the class initialises,
 * and the computer name, which is read fresh on each get.
 */
using System;
using System.Windows.Forms;
using Mivolin.Common.IO;
using Microsoft.Win32;

namespace Mivolin.Common.Utility.CompactFramework.Hacks
{
    [CoverageEx]
    public class Env
    {
        public static readonly string NewLine = Environment.NewLine;
        public static readonly string UserName = Environment.UserName;

        public static string DefaultPOSName
        {
            get { return SystemInformation.ComputerName; }
        }
    }
}
