// Stand-in for the Infragistics.Win.IGControls menus (third-party UI library): plain WinForms context menus
// and menu items that keep the styling settings.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
    public enum MenuStyle { Default, Office2000, OfficeXP, WindowsXP }

    public partial class IGContextMenu : ContextMenu
    {
        public ImageList ImageList { get; set; }

        public MenuStyle Style { get; set; }
    }

    public partial class IGMenuItem : MenuItem
    {
        public IGMenuItem()
        {
        }

        public IGMenuItem(string text) : base(text)
        {
        }
    }
}
