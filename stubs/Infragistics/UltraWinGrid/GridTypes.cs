// Stand-in for the Infragistics.Win.UltraWinGrid enumerations, event arguments, delegates and settings
// classes (Infragistics UI library) used by DbScanner's grids. Most layout settings are kept but not shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

    public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }

    public enum ScrollStyle { Default, Deferred, Immediate }

    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }

    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

    public enum SelectType { Default, None, Single, Extended, ExtendedAutoDrag }

    public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }

    public enum ViewStyle { SingleBand, MultiBand }

    public enum FilterUIType { Default, HeaderIcons, FilterRow }

    public enum SortIndicator { None, Ascending, Descending, Disabled }

    public enum FilterClearButtonLocation { Default, None, Row, Cell, RowAndCell }

    public enum ColumnStyle { Default, Edit, DropDown, DropDownList, Double, Integer }

    public enum HeaderPlacement { Default, FixedOnTop, OncePerGroupedRowIsland }

    public enum SupportDataErrorInfo { Default, None, RowsAndCells }

    public enum RowSizing { Default, Fixed, Free }

    public enum HeaderCheckBoxVisibility { Default, Never, Always, WhenUsingCheckEditor }

    public enum FixedRowStyle { Default, Top, Bottom }

    public enum FilterOperatorLocation { Default, WithOperand, Hidden }

    public enum AllowColSwapping { Default, NotAllowed }

    public enum AllowColMoving { Default, NotAllowed }

    public enum AllowAddNew { Default, No, Yes }

    public enum GridRowType { DataRow }

    public enum ChildRow { First }

    public enum PerformAutoSizeType { None, VisibleRows }

    public enum UltraGridAction { AboveCell, BelowCell, NextCell, EnterEditMode, EnterEditModeAndDropdown, ExitEditMode }

    [Flags]
    public enum UltraGridState { InEdit = 1 }

    // Settings for all bands (DisplayLayout.Override) or one band (band.Override); a band's own setting wins.
    public partial class UltraGridOverride
    {
        public Infragistics.Win.Appearance ActiveCellAppearance { get; set; }

        public Infragistics.Win.Appearance ActiveRowAppearance { get; set; }

        public AllowAddNew AllowAddNew { get; set; }

        public AllowColMoving AllowColMoving { get; set; }

        public AllowColSwapping AllowColSwapping { get; set; }

        public DefaultableBoolean AllowDelete { get; set; }

        public DefaultableBoolean AllowRowFiltering { get; set; }

        // False makes the cells of the grid read-only.
        public DefaultableBoolean AllowUpdate { get; set; }

        public UIElementBorderStyle BorderStyleCell { get; set; }

        public UIElementBorderStyle BorderStyleRow { get; set; }

        public Infragistics.Win.Appearance CardAreaAppearance { get; set; }

        public Infragistics.Win.Appearance CellAppearance { get; set; }

        // What a click on a cell does: select the row, select the cell, or start editing it.
        public CellClickAction CellClickAction { get; set; }

        public DefaultableBoolean CellMultiLine { get; set; }

        public int CellPadding { get; set; }

        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }

        public FilterOperatorLocation FilterOperatorLocation { get; set; }

        public FilterUIType FilterUIType { get; set; }

        public FixedRowStyle FixedRowStyle { get; set; }

        public Infragistics.Win.Appearance GroupByRowAppearance { get; set; }

        public Infragistics.Win.Appearance HeaderAppearance { get; set; }

        public HeaderClickAction HeaderClickAction { get; set; }

        public HeaderPlacement HeaderPlacement { get; set; }

        public HeaderStyle HeaderStyle { get; set; }

        public Infragistics.Win.Appearance RowAppearance { get; set; }

        public DefaultableBoolean RowSelectors { get; set; }

        public RowSizing RowSizing { get; set; }

        public SelectType SelectTypeCell { get; set; }

        public SelectType SelectTypeCol { get; set; }

        // Single or none allows one selected row only; the others allow several.
        public SelectType SelectTypeRow { get; set; }

        // RowsAndCells shows the data rows' column errors on the cells.
        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }

        public Infragistics.Win.Appearance TemplateAddRowAppearance { get; set; }

        public DefaultableBoolean WrapHeaderText { get; set; }
    }

    public partial class GroupByBox
    {
        public Infragistics.Win.Appearance Appearance { get; set; }

        public Infragistics.Win.Appearance BandLabelAppearance { get; set; }

        public UIElementBorderStyle BorderStyle { get; set; }

        public bool Hidden { get; set; }

        public Infragistics.Win.Appearance PromptAppearance { get; set; }
    }

    public partial class ColScrollRegion
    {
        /// <summary>
        /// The position is ignored in this stub, and the region keeps no state; in Infragistics the
        /// position sets where the new column scroll region begins.
        /// </summary>
        public ColScrollRegion(int position)
        {
        }
    }

    public partial class ColScrollRegionsCollection
    {
        private readonly List<ColScrollRegion> regions = new List<ColScrollRegion>();

        /// <summary>
        /// Adding only stores the region here, so the grid still scrolls as one piece; in
        /// Infragistics each added column scroll region splits the grid into side-by-side areas
        /// that scroll on their own.
        /// </summary>
        public void Add(ColScrollRegion region)
        {
            regions.Add(region);
        }
    }

    public partial class UltraGridColumnHeader
    {
        private readonly UltraGridColumn column;
        private string caption;
        private int visiblePosition;

        internal UltraGridColumnHeader(UltraGridColumn column)
        {
            this.column = column;
        }

        internal bool CaptionSet { get { return caption != null; } }

        internal bool PositionSet { get; private set; }

        // The header text; the column key when none is set.
        public string Caption
        {
            get { return caption ?? column.Key; }
            set { caption = value; column.LayoutChanged(); }
        }

        public HeaderCheckBoxVisibility CheckBoxVisibility { get; set; }

        // The display order of the column within its band.
        public int VisiblePosition
        {
            get { return visiblePosition; }
            set { visiblePosition = value; PositionSet = true; column.LayoutChanged(); }
        }
    }

    // The sort order of a band's rows: column keys with their direction, first key sorting first.
    public partial class SortedColumnsCollection
    {
        private readonly UltraGridBand band;

        internal SortedColumnsCollection(UltraGridBand band)
        {
            this.band = band;
            Keys = new List<KeyValuePair<string, bool>>();
        }

        internal List<KeyValuePair<string, bool>> Keys { get; private set; }

        public void Add(string key, bool descending)
        {
            Keys.RemoveAll(k => string.Equals(k.Key, key, StringComparison.OrdinalIgnoreCase));
            Keys.Add(new KeyValuePair<string, bool>(key, descending));
            band.SortChanged();
        }
    }

    public partial class ValueListsCollection
    {
        private readonly List<ValueList> lists = new List<ValueList>();

        public ValueList Add()
        {
            ValueList list = new ValueList();
            lists.Add(list);
            return list;
        }

        /// <summary>
        /// The key is ignored in this stub, so the list cannot be found by it later; in
        /// Infragistics the new list takes that key and can be looked up by it in the collection.
        /// </summary>
        public ValueList Add(string key)
        {
            return Add();
        }

        // Forgets the lists; cells keep the lists they were given.
        public void Clear()
        {
            lists.Clear();
        }
    }

    // The bands a designer declared, with the column settings applied to the bound bands at the same position.
    public partial class BandsSerializer
    {
        internal readonly List<UltraGridBand> Bands = new List<UltraGridBand>();

        public void Add(UltraGridBand band)
        {
            Bands.Add(band);
        }

        public void AddRange(UltraGridBand[] bands)
        {
            Bands.AddRange(bands);
        }
    }

    public partial class RowScrollRegion
    {
        private readonly UltraGrid grid;

        internal RowScrollRegion(UltraGrid grid)
        {
            this.grid = grid;
        }

        public void ScrollRowIntoView(UltraGridRow row)
        {
            grid.ScrollIntoView(row);
        }
    }

    // Target of a `using UltraGridGroup = ...` alias in the code; never used otherwise.
    public partial class UltraGridGroup
    {
    }

    public partial class CancelableRowEventArgs : CancelEventArgs
    {
        internal CancelableRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public partial class CellDataErrorEventArgs : EventArgs
    {
        internal CellDataErrorEventArgs()
        {
            RaiseErrorEvent = true;
            StayInEditMode = true;
        }

        // Whether the grid shows its error message.
        public bool RaiseErrorEvent { get; set; }

        // Whether the cell stays in edit mode with the bad text; otherwise the old value comes back.
        public bool StayInEditMode { get; set; }
    }

    public partial class CellEventArgs : EventArgs
    {
        internal CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public partial class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public partial class DoubleClickCellEventArgs : EventArgs
    {
        internal DoubleClickCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public partial class DoubleClickRowEventArgs : EventArgs
    {
        internal DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public partial class DoubleClickHeaderEventArgs : EventArgs
    {
    }

    public partial class InitializeLayoutEventArgs : EventArgs
    {
        internal InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }

    public partial class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public partial class AfterSelectChangeEventArgs : EventArgs
    {
    }

    public partial class BeforeUltraGridPerformActionEventArgs : CancelEventArgs
    {
        internal BeforeUltraGridPerformActionEventArgs(UltraGridAction action)
        {
            UltraGridAction = action;
        }

        public UltraGridAction UltraGridAction { get; private set; }
    }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);

    public delegate void CellDataErrorEventHandler(object sender, CellDataErrorEventArgs e);

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public delegate void BeforeUltraGridPerformActionEventHandler(object sender, BeforeUltraGridPerformActionEventArgs e);

    public delegate void DoubleClickHeaderEventHandler(object sender, DoubleClickHeaderEventArgs e);

    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    // Marks a namespace the code imports with `using` but takes nothing from.
    public static partial class ExcelExportNamespace
    {
    }
}
