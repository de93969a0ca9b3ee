// Stand-in for Infragistics.Win.Appearance (third-party UI library): a bag of display settings that one or
// more owners read; owners that can show a setting listen to Changed.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public partial class Appearance
    {
        private Color backColor, backColor2, borderColor, foreColor;
        private object image;
        private HAlign textHAlign;
        private VAlign textVAlign;

        public Appearance()
        {
            FontData = new FontData(this);
        }

        // Raised when a setting an owner may show changes (colours, image, alignment, bold).
        internal event EventHandler Changed;

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }

        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }

        public GradientAlignment BackGradientAlignment { get; set; }

        public GradientStyle BackGradientStyle { get; set; }

        public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }

        public FontData FontData { get; private set; }

        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }

        public object Image { get { return image; } set { image = value; OnChanged(); } }

        public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; OnChanged(); } }

        public VAlign TextVAlign { get { return textVAlign; } set { textVAlign = value; OnChanged(); } }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        public string TextVAlignAsString
        {
            get { return TextVAlign.ToString(); }
            set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
        }

        public TextTrimming TextTrimming { get; set; }

        // The image as a drawable Image, or null when none is set.
        internal Image ImageValue { get { return image as Image; } }

        // Text alignment for a WinForms control, or the given fallback when left at Default.
        internal ContentAlignment GetContentAlignment(ContentAlignment fallback)
        {
            if (textHAlign == HAlign.Default && textVAlign == VAlign.Default)
                return fallback;
            int col = textHAlign == HAlign.Default ? ColumnOf(fallback) : (int)textHAlign - 1;
            int row = textVAlign == VAlign.Default ? RowOf(fallback) : (int)textVAlign - 1;
            // ContentAlignment values are 1 << (row * 4 + col).
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        private static int ColumnOf(ContentAlignment a)
        {
            int v = (int)a;
            return (v & 0x111) != 0 ? 0 : (v & 0x222) != 0 ? 1 : 2;
        }

        private static int RowOf(ContentAlignment a)
        {
            int v = (int)a;
            return (v & 0x7) != 0 ? 0 : (v & 0x70) != 0 ? 1 : 2;
        }
    }

    public partial class FontData
    {
        private readonly Appearance owner;
        private DefaultableBoolean bold;

        internal FontData(Appearance owner)
        {
            this.owner = owner;
        }

        internal DefaultableBoolean Bold { get { return bold; } set { bold = value; owner.OnChanged(); } }

        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }
    }
}
