// Stand-in for Infragistics.Win.UltraWinEditors.UltraComboEditor (third-party UI library): a ComboBox whose
// items are value-list items (data value + display text) and whose Value is the selected data value.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public partial class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private readonly ValueListItemsCollection items = new ValueListItemsCollection();
        private DropDownStyle dropDownStyle;
        private bool rebuilding;

        public UltraComboEditor()
        {
            items.Changed += Items_Changed;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // Raised when the selected item changes, by the user or by code.
        public event EventHandler SelectionChanged;

        public new ValueListItemsCollection Items { get { return items; } }

        public new ValueListItem SelectedItem
        {
            get { return SelectedIndex >= 0 ? items[SelectedIndex] : null; }
            set { SelectedIndex = value == null ? -1 : items.IndexOf(value); }
        }

        // The data value of the selected item (the typed text when nothing is selected in an editable
        // combo); setting it selects the item with that data value.
        public object Value
        {
            get
            {
                ValueListItem item = SelectedItem;
                if (item != null)
                    return item.DataValue;
                if (dropDownStyle != DropDownStyle.DropDownList && !string.IsNullOrEmpty(Text))
                    return Text;
                return null;
            }
            set
            {
                int index = items.IndexOfDataValue(value);
                SelectedIndex = index;
                if (index < 0 && dropDownStyle != DropDownStyle.DropDownList)
                    Text = value == null ? string.Empty : value.ToString();
            }
        }

        public new DropDownStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set
            {
                dropDownStyle = value;
                base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public int DropDownListWidth
        {
            get { return DropDownWidth; }
            set
            {
                if (value > 0)
                    DropDownWidth = value;
            }
        }

        // Shows the item list again after each change, keeping the selected item when it is still there;
        // SelectionChanged is raised only if the selected item is gone.
        private void Items_Changed(object sender, EventArgs e)
        {
            object selected = SelectedIndex >= 0 && SelectedIndex < base.Items.Count ? base.Items[SelectedIndex] : null;
            rebuilding = true;
            BeginUpdate();
            base.Items.Clear();
            foreach (ValueListItem item in items)
                base.Items.Add(item);
            EndUpdate();
            int index = selected == null ? -1 : base.Items.IndexOf(selected);
            if (index >= 0)
                SelectedIndex = index;
            rebuilding = false;
            if (selected != null && index < 0)
                OnSelectionChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!rebuilding)
                OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
