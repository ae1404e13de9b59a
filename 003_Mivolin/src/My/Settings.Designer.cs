using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Configuration;
using global::System.Diagnostics;
using global::System.Linq;
using global::System.Text;
using global::System.Text.RegularExpressions;
using global::Microsoft.VisualBasic;
using global::Microsoft.VisualBasic.CompilerServices;
namespace My
{

    [CoverageExAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static MySettings defaultInstance = (MySettings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings());

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}

namespace My
{
    [global::Microsoft.VisualBasic.HideModuleName()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModule()]
    [CoverageExAttribute]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal static class MySettingsProperty
    {
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::My.MySettings Settings
        {
            get
            {
                return global::My.MySettings.Default;
            }
        }
    }
}
