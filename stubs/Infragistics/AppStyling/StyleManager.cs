// Stand-in for Infragistics.Win.AppStyling.StyleManager (third-party UI library). Style library files of
// that library are not applied here: Load keeps the name of the file last given.
namespace Infragistics.Win.AppStyling
{
    public static partial class StyleManager
    {
        internal static string LoadedFile { get; private set; }

        public static void Load(string fileName)
        {
            LoadedFile = fileName;
        }
    }
}
