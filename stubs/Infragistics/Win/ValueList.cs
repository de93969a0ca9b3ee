// Stand-in for Infragistics.Win.ValueList, ValueListItem and their item collection (third-party UI library):
// the data value / display text pairs that combos, option sets and grid cells offer to pick from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public partial class ValueList
    {
        public ValueList()
        {
            ValueListItems = new ValueListItemsCollection();
        }

        public ValueList(int id) : this()
        {
            Id = id;
        }

        internal int Id { get; private set; }

        public ValueListItemsCollection ValueListItems { get; private set; }

        public void Reset()
        {
            ValueListItems.Clear();
        }

        public void ResetValueListItems()
        {
            ValueListItems.Clear();
        }
    }

    public partial class ValueListItem
    {
        public ValueListItem()
        {
        }

        internal ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public CheckState CheckState { get; set; }

        public object DataValue { get; set; }

        public string DisplayText { get; set; }

        // The text shown for the item: its display text, else its data value.
        public override string ToString()
        {
            if (DisplayText != null)
                return DisplayText;
            return DataValue == null ? string.Empty : DataValue.ToString();
        }
    }

    public partial class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();

        // Raised after every change of the list so an owning control can re-render it.
        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public ValueListItem Add(object dataValue)
        {
            return Add(dataValue, null);
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            items.Add(item);
            OnChanged();
            return item;
        }

        public void AddRange(ValueListItem[] newItems)
        {
            items.AddRange(newItems);
            OnChanged();
        }

        public void Clear()
        {
            items.Clear();
            OnChanged();
        }

        public int Count { get { return items.Count; } }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            OnChanged();
        }

        public ValueListItem this[int index] { get { return items[index]; } }

        internal int IndexOf(ValueListItem item)
        {
            return items.IndexOf(item);
        }

        // Index of the first item whose data value equals the given value (compared also as text), or -1.
        internal int IndexOfDataValue(object dataValue)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (Equals(items[i].DataValue, dataValue))
                    return i;
            }
            if (dataValue != null)
            {
                string text = dataValue.ToString();
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].DataValue != null && items[i].DataValue.ToString() == text)
                        return i;
                }
            }
            return -1;
        }

        public IEnumerator<ValueListItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
