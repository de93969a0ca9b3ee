// Stand-in for the Infragistics.Win.Misc controls (third-party UI library): label, button, group box and
// panel, built on their WinForms counterparts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public partial class UltraLabel : Label
    {
        private Appearance appearance;

        // Display settings; colours, text alignment, bold and image are shown by the label.
        public Appearance Appearance
        {
            get { return appearance; }
            set
            {
                if (appearance != null)
                    appearance.Changed -= Appearance_Changed;
                appearance = value;
                if (appearance != null)
                    appearance.Changed += Appearance_Changed;
                ApplyAppearance();
            }
        }

        private void Appearance_Changed(object sender, EventArgs e)
        {
            ApplyAppearance();
        }

        private void ApplyAppearance()
        {
            if (appearance == null)
                return;
            if (!appearance.BackColor.IsEmpty)
                BackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty)
                ForeColor = appearance.ForeColor;
            TextAlign = appearance.GetContentAlignment(TextAlign);
            if (appearance.FontData.Bold != DefaultableBoolean.Default)
                Font = new Font(Font, appearance.FontData.Bold == DefaultableBoolean.True ? FontStyle.Bold : FontStyle.Regular);
            if (appearance.ImageValue != null)
                Image = appearance.ImageValue;
        }
    }

    public partial class UltraButton : Button
    {
    }

    public partial class UltraGroupBox : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public partial class UltraPanel : Panel
    {
        // The area holding the panel's child controls: the panel itself.
        public Panel ClientArea { get { return this; } }
    }
}
