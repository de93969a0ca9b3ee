// Stand-in for SkinSoft.VisualStyler (a third-party form-skinning library). It needs a licence object; with
// one, LoadVisualStyle takes a style file that exists. Style files of that library are not applied here.
using System;
using System.ComponentModel;
using System.IO;
using SkinSoft.VisualStyler.Licensing;

namespace SkinSoft.VisualStyler
{
    [Flags]
    public enum TargetControls
    {
        None = 0,
        Forms = 1,
        Controls = 2,
        All = Forms | Controls
    }

    public partial class VisualStyler : Component
    {
        public VisualStylerLicense License { get; set; }

        public TargetControls TargetControls { get; set; }

        // The style file last loaded.
        internal string StyleFile { get; private set; }

        public void LoadVisualStyle(string fileName)
        {
            if (License == null)
                throw new LicenseException(typeof(VisualStyler), this, "No licence is set.");
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Style file not found.", fileName);
            StyleFile = fileName;
        }
    }
}

namespace SkinSoft.VisualStyler.Licensing
{
    // A licence read from the application's resources; this stand-in makes none.
    [Serializable]
    public sealed partial class VisualStylerLicense
    {
        private VisualStylerLicense()
        {
        }
    }
}
