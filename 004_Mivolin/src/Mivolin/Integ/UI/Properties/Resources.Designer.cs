namespace Mivolin.Integ.UI.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images in Resources.resx.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Mivolin.Integ.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap icon_backspace_small {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_backspace_small"); }
        }

        internal static global::System.Drawing.Bitmap mivolin_logo_80_113 {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mivolin_logo_80_113"); }
        }
    }
}
