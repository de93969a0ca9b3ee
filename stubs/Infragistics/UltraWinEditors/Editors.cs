// Stand-in for the Infragistics.Win.UltraWinEditors controls (third-party UI library): text, check,
// numeric, currency and date editors built on their WinForms counterparts.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType { Integer, Double, Decimal }

    public partial class UltraTextEditor : TextBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public partial class UltraCheckEditor : CheckBox
    {
    }

    public partial class UltraNumericEditor : NumericUpDown
    {
        private NumericType numericType;

        public UltraNumericEditor()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public object MinValue
        {
            get { return Minimum; }
            set { Minimum = Convert.ToDecimal(value); }
        }

        public object MaxValue
        {
            get { return Maximum; }
            set { Maximum = Convert.ToDecimal(value); }
        }

        public object SpinIncrement
        {
            get { return Increment; }
            set { Increment = Convert.ToDecimal(value); }
        }

        public NumericType NumericType
        {
            get { return numericType; }
            set
            {
                numericType = value;
                DecimalPlaces = value == NumericType.Integer ? 0 : 2;
            }
        }

        // Whether an empty entry is allowed.
        public bool Nullable { get; set; }

        /// <summary>
        /// PromptChar and SpinButtonDisplayStyle are only stored, as is Nullable above.
        /// NumericUpDown always holds a number and keeps its own spin buttons, while the library's
        /// editor can be empty when Nullable is true.
        /// </summary>
        public char PromptChar { get; set; }

        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
    }

    public partial class UltraCurrencyEditor : NumericUpDown
    {
        public UltraCurrencyEditor()
        {
            DecimalPlaces = 2;
            ThousandsSeparator = true;
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public decimal MinValue
        {
            get { return Minimum; }
            set { Minimum = value; }
        }

        public decimal MaxValue
        {
            get { return Maximum; }
            set { Maximum = value; }
        }

        /// <summary>
        /// MaskInput and AlwaysInEditMode are only stored. The display stays at the constructor's
        /// two decimal places with thousands separators, where the library's editor formats by its
        /// mask.
        /// </summary>
        public string MaskInput { get; set; }

        public bool AlwaysInEditMode { get; set; }
    }

    public partial class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        private object value;
        private string maskInput;
        private bool showing;

        public UltraDateTimeEditor()
        {
            ShowValue();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // The edited date/time, or null when empty.
        public new object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                ShowValue();
            }
        }

        public DateTime DateTime
        {
            get { return value is DateTime ? (DateTime)value : DateTime.MinValue; }
            set { Value = value; }
        }

        // Input mask; a mask with hours and no day or year edits a time of day.
        public string MaskInput
        {
            get { return maskInput; }
            set
            {
                maskInput = value;
                string m = (value ?? string.Empty).ToLowerInvariant().Replace("{loc}", "");
                ShowUpDown = m.Contains("h") && !m.Contains("d") && !m.Contains("y");
                ShowValue();
            }
        }

        /// <summary>
        /// PromptChar and the three settings below it are only stored, so the picker keeps its own
        /// spin or drop-down button. The library's editor shows or hides those buttons by these
        /// settings.
        /// </summary>
        public char PromptChar { get; set; }

        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }

        public bool SpinWrap { get; set; }

        // Shows the value, or a blank field when it is empty or outside the dates the picker can show.
        private void ShowValue()
        {
            showing = true;
            try
            {
                if (value is DateTime && (DateTime)value >= MinDate && (DateTime)value <= MaxDate)
                {
                    Format = ShowUpDown ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
                    base.Value = (DateTime)value;
                }
                else
                {
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                }
            }
            finally
            {
                showing = false;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            if (!showing)
            {
                value = base.Value;
                ShowValue();
            }
            base.OnValueChanged(eventargs);
        }
    }
}
