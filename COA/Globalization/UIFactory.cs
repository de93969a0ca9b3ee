using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace COA.Globalization
{
    /// <summary>
    /// Culture of the user interface. Registered forms take their texts from the library's
    /// string table under "FormName.Text" and "FormName.ControlName.Text" (a key the table lacks
    /// leaves the designer text); values typed in the user's culture are turned into the
    /// culture-independent form the archive takes.
    /// </summary>
    public sealed class UIFactory
    {
        private static readonly UIFactory instance = new UIFactory();
        // The cultures the program started with; an empty culture name means these ("use Windows default").
        internal static readonly CultureInfo StartCulture = CultureInfo.CurrentCulture;
        internal static readonly CultureInfo StartUICulture = CultureInfo.CurrentUICulture;
        private readonly List<Form> forms = new List<Form>();

        public static UIFactory Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Makes the culture of the starting thread the default of every thread, so worker
        /// threads format and parse as the user interface does.
        /// </summary>
        public static void SetLocalization()
        {
            CultureInfo.DefaultThreadCurrentCulture = StartCulture;
            CultureInfo.DefaultThreadCurrentUICulture = StartUICulture;
        }

        /// <summary>Gives the registered forms the texts of the current culture.</summary>
        public void InitializeResource()
        {
            foreach (Form form in forms.ToArray())
            {
                ApplyTexts(form);
            }
        }

        /// <summary>Gives the form its texts now and again on every culture change, until it is closed.</summary>
        public void AddForm(Form form)
        {
            forms.Add(form);
            form.FormClosed += delegate { forms.Remove(form); };
            ApplyTexts(form);
        }

        /// <summary>Switches the program to the culture and gives the open forms its texts.</summary>
        public void ApplyCulture(CultureInfo culture)
        {
            CultureInfo format = culture.Name.Length == 0 ? StartCulture : culture;
            Thread.CurrentThread.CurrentCulture = format;
            CultureInfo.DefaultThreadCurrentCulture = format;
            MessageFactory.Instance.ApplyCulture(culture);
            CultureInfo.DefaultThreadCurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            InitializeResource();
        }

        /// <summary>
        /// The value typed in the current culture, in the form the archive takes for the field
        /// type (lower-case type name): dates as dd/MM/yyyy, times as HH:mm:ss, numbers without
        /// group separators and with "." as decimal point. A value that does not parse as the
        /// type (for example the "##DATE##" placeholder) and other types come back unchanged.
        /// </summary>
        public static string GetCorrectValue(string type, string value)
        {
            CultureInfo current = CultureInfo.CurrentCulture;
            CultureInfo invariant = CultureInfo.InvariantCulture;
            DateTime date;
            long integer;
            decimal number;
            switch (type)
            {
                case "date":
                    return DateTime.TryParse(value, current, DateTimeStyles.None, out date) ? date.ToString("dd/MM/yyyy", invariant) : value;
                case "time":
                    return DateTime.TryParse(value, current, DateTimeStyles.NoCurrentDateDefault, out date) ? date.ToString("HH:mm:ss", invariant) : value;
                case "integer":
                case "int32":
                case "int16":
                case "int8":
                case "byte":
                case "word":
                case "dword":
                    return long.TryParse(value, NumberStyles.Integer | NumberStyles.AllowThousands, current, out integer) ? integer.ToString(invariant) : value;
                case "floating_point":
                case "currency":
                    return decimal.TryParse(value, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, current, out number) ? number.ToString(invariant) : value;
                default:
                    return value;
            }
        }

        /// <summary>Input mask of a currency editor, with the decimals of the current culture.</summary>
        public static string GetCurrencyMask()
        {
            int decimals = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
            return "{LOC}-nnn,nnn,nnn,nnn" + (decimals > 0 ? "." + new string('n', decimals) : "");
        }

        private static void ApplyTexts(Form form)
        {
            string text = MessageFactory.GetString(form.Name + ".Text", null);
            if (!string.IsNullOrEmpty(text))
                form.Text = text;
            ApplyTexts(form.Name, form.Controls);
        }

        private static void ApplyTexts(string formName, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string text = MessageFactory.GetString(formName + "." + control.Name + ".Text", null);
                if (!string.IsNullOrEmpty(text))
                    control.Text = text;
                ApplyTexts(formName, control.Controls);
            }
        }
    }
}
