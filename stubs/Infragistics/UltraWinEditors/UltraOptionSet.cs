// Stand-in for Infragistics.Win.UltraWinEditors.UltraOptionSet (third-party UI library): one radio button
// per value-list item, flowing down and then across; the checked item gives the Value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public partial class UltraOptionSet : FlowLayoutPanel, ISupportInitialize
    {
        private readonly ValueListItemsCollection items = new ValueListItemsCollection();
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private UIElementBorderStyle borderStyle;
        private ValueListItem checkedItem;
        private int spacingHorizontal, spacingVertical;
        private bool syncing;

        public UltraOptionSet()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = true;
            items.Changed += Items_Changed;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // Raised when the checked item changes, by the user or by code.
        public event EventHandler ValueChanged;

        public ValueListItemsCollection Items { get { return items; } }

        public int CheckedIndex
        {
            get { return checkedItem == null ? -1 : items.IndexOf(checkedItem); }
            set { SetCheckedItem(value >= 0 && value < items.Count ? items[value] : null); }
        }

        public ValueListItem CheckedItem
        {
            get { return checkedItem; }
            set { SetCheckedItem(value != null && items.IndexOf(value) >= 0 ? value : null); }
        }

        // The data value of the checked item, or null when none is checked.
        public object Value
        {
            get { return CheckedItem == null ? null : CheckedItem.DataValue; }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public int ItemSpacingHorizontal
        {
            get { return spacingHorizontal; }
            set { spacingHorizontal = value; ApplySpacing(); }
        }

        public int ItemSpacingVertical
        {
            get { return spacingVertical; }
            set { spacingVertical = value; ApplySpacing(); }
        }

        // The spacing goes between the items of a column and between the columns, the latter only as far as the
        // control's width allows, so that each item lies inside the control (Mono's radio buttons are wider than
        // the designer reckoned with).
        private void ApplySpacing()
        {
            int perColumn = buttons.Count == 0 ? 1 : Math.Max(1, (ClientSize.Height + spacingVertical) / (buttons[0].PreferredSize.Height + spacingVertical));
            int columns = (buttons.Count + perColumn - 1) / perColumn, width = 0;
            for (int i = 0; i < buttons.Count; i += perColumn)
                width += buttons.GetRange(i, Math.Min(perColumn, buttons.Count - i)).Max(b => b.PreferredSize.Width);
            int gap = columns < 2 ? 0 : Math.Max(0, Math.Min(spacingHorizontal, (ClientSize.Width - width) / (columns - 1)));
            for (int i = 0; i < buttons.Count; i++)
                buttons[i].Margin = new Padding(i < perColumn ? 0 : gap, i % perColumn == 0 ? 0 : spacingVertical, 0, 0);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            ApplySpacing();
            base.OnResize(eventargs);
        }

        private void SetCheckedItem(ValueListItem item)
        {
            if (item == checkedItem)
                return;
            checkedItem = item;
            ShowChecked();
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        private void ShowChecked()
        {
            syncing = true;
            foreach (RadioButton button in buttons)
                button.Checked = button.Tag == checkedItem;
            syncing = false;
        }

        // Builds one radio button per item; the checked item stays checked while it is in the list, else
        // the item marked Checked becomes checked.
        private void Items_Changed(object sender, EventArgs e)
        {
            SuspendLayout();
            foreach (RadioButton button in buttons)
            {
                Controls.Remove(button);
                button.Dispose();
            }
            buttons.Clear();
            ValueListItem target = checkedItem != null && items.IndexOf(checkedItem) >= 0 ? checkedItem : null;
            foreach (ValueListItem item in items)
            {
                RadioButton button = new RadioButton();
                button.AutoSize = true;
                button.Text = item.ToString();
                button.Tag = item;
                button.CheckedChanged += Button_CheckedChanged;
                button.Click += Button_Click;
                buttons.Add(button);
                Controls.Add(button);
                if (target == null && item.CheckState == CheckState.Checked)
                    target = item;
            }
            ApplySpacing();
            ResumeLayout(true);
            ShowChecked();
            SetCheckedItem(target);
        }

        private void Button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (!syncing && button.Checked)
                SetCheckedItem((ValueListItem)button.Tag);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }
    }
}
