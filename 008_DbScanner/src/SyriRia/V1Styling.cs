/*
 * Picks a visual style folder from registry settings and applies the control and form styles found
 * in it. Controls.isl goes to the Infragistics StyleManager. Forms.vssf goes to SkinSoft
 * VisualStyler, but only when a license object can be read from the given resource. It also stores
 * the style's favicon and logo paths in the app settings under the ApplicationIcon and BranchLogo
 * keys.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using System.Resources;
using System.IO;
using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using SkinSoft.VisualStyler;
using Infragistics.Win.UltraWinToolbars;

using DBQuery.BusinessLogic;
using DBQuery.BusinessEntity;

namespace SyriRia
{
    public class V1Styling
    {
        public static bool ApplyStyling(string resourceName, bool loadFavIcon)
        {
            RegistryKey SubKey = Registry.CurrentUser.CreateSubKey("Styles");
            
            // The default is the Styles folder under the shared Common Program Files location,
            // with the style name "Current".
            string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            string styleDir = Path.Combine(baseDir, "ElviRa Shared\\Styles");
            string stylename = "Current";
            SubKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ElviRa\\Style");
            if (SubKey != null)
            {
                styleDir = (string)SubKey.GetValue("StylePath", styleDir);
                stylename = (string)SubKey.GetValue("Style", stylename);
                SubKey.Close();
            }
            // The current user's key is read after the machine key, so per-user values override
            // machine-wide values, and both override the defaults.
            SubKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\ElviRa\\Style");
            if (SubKey != null)
            {
                styleDir = (string)SubKey.GetValue("StylePath", styleDir);
                stylename = (string)SubKey.GetValue("Style", stylename);
                SubKey.Close();
            }
            // An empty path or style name in the registry skips all styling and leaves the app
            // settings unchanged.
            if (!string.IsNullOrEmpty(styleDir) && !string.IsNullOrEmpty(stylename))
            {
                styleDir = Path.Combine(styleDir, stylename);
                string island = Path.Combine(styleDir, "Controls.isl");
                string vssf = Path.Combine(styleDir, "Forms.vssf");

                // Each style file is optional; whichever of the two exists is applied on its own.
                if (File.Exists(island))
                {
                    Infragistics.Win.AppStyling.StyleManager.Load(island);
                }
                if (File.Exists(vssf))
                {
                    SkinSoft.VisualStyler.VisualStyler script = new SkinSoft.VisualStyler.VisualStyler();
                    ResourceManager myApp = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());
                    if ((script != null) && (myApp != null))
                    {
                        // The license is read from the resource named by resourceName in the
                        // executing assembly; without it, Forms.vssf is not loaded.
                        script.License = (SkinSoft.VisualStyler.Licensing.VisualStylerLicense)myApp.GetObject("visualStyler1.License");
                        if (script.License != null)
                        {
                            //If you want to explicitly specify controls to which to apply styling, do this by
                            //omitting TargetControls.All flag, and passing enumeration flags that identifies
                            //controls to which to apply the style specified in a VS file.
                            script.TargetControls = TargetControls.All;
                            script.LoadVisualStyle(vssf);
                        }
                    }
                }
                // The paths are stored without checking that the files exist; frmAboutBox checks
                // the BranchLogo file before loading it.
                if (loadFavIcon)
                    ConfigurationManager.AppSettings.Set("ApplicationIcon", Path.Combine(styleDir, "favicon.ico"));

                ConfigurationManager.AppSettings.Set("BranchLogo", Path.Combine(styleDir, "masterlogo.jpg"));
            }

            // The result is false on every path, so callers cannot tell from it whether any style
            // was applied.
            return false;
        }
    }
}
