// Stand-in for the Infragistics.Win.UltraWinToolbars enumerations, event arguments and small settings classes
// (Infragistics UI library) used by DbScanner's menus and toolbars.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }

    public enum ToolDisplayStyle { Default, ImageAndText, TextOnlyAlways, TextOnlyInMenus, DefaultForToolType }

    public enum ToolbarEventIds { ToolClick, ToolValueChanged, ComboBoxToolSelectionChanged }

    [Flags]
    public enum RuntimeCustomizationOptions { None = 0, AllowToolbarsListDropdown = 1 }

    public enum VerticalDisplayStyle { Default, Hide }

    public partial class ToolClickEventArgs : EventArgs
    {
        internal ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public partial class ToolEventArgs : EventArgs
    {
        internal ToolEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public partial class ToolDropdownEventArgs : EventArgs
    {
        internal ToolDropdownEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public partial class BeforeToolDropdownEventArgs : CancelEventArgs
    {
        internal BeforeToolDropdownEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    // Settings of one toolbar (UltraToolbar.Settings) or the defaults of all toolbars (manager.ToolbarSettings).
    public partial class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }

        public DefaultableBoolean AllowFloating { get; set; }

        public DefaultableBoolean AllowHiding { get; set; }

        public DefaultableBoolean FillEntireRow { get; set; }

        public ToolDisplayStyle ToolDisplayStyle { get; set; }

        public DefaultableBoolean UseLargeImages { get; set; }
    }

    // A group of state buttons of which one is checked; the code's state buttons use none, so it only exists.
    public partial class OptionSet
    {
        public OptionSet(string key)
        {
        }
    }

    public partial class OptionSetsCollection
    {
        private readonly System.Collections.Generic.List<OptionSet> sets = new System.Collections.Generic.List<OptionSet>();

        public void Add(OptionSet optionSet)
        {
            sets.Add(optionSet);
        }
    }

    // Switches the manager's events off and on; a switched-off event is not raised at all.
    public partial class ToolbarsEventManager
    {
        private readonly System.Collections.Generic.HashSet<ToolbarEventIds> disabled = new System.Collections.Generic.HashSet<ToolbarEventIds>();

        internal ToolbarsEventManager()
        {
        }

        public void SetEnabled(ToolbarEventIds eventId, bool enabled)
        {
            if (enabled)
                disabled.Remove(eventId);
            else
                disabled.Add(eventId);
        }

        internal bool IsEnabled(ToolbarEventIds eventId)
        {
            // A combo's selection change is its value change, so either id switches it off.
            if (eventId == ToolbarEventIds.ToolValueChanged && disabled.Contains(ToolbarEventIds.ComboBoxToolSelectionChanged))
                return false;
            return !disabled.Contains(eventId);
        }
    }
}
