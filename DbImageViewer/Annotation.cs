using System.Drawing;

namespace DbImageViewer
{
    /// <summary>
    /// One annotation on a page as stored with the archive (DBQuery.DataAccess.AnnotationDAC):
    /// its kind, box in image pixels, colours, text and font, the user who made it and the date
    /// text (day-first, UK culture).
    /// </summary>
    public class Annotation
    {
        public int Type { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public string Text { get; set; }
        public string FontName { get; set; }
        public int FontSize { get; set; }
        public string UserData { get; set; }
        public string Date { get; set; }
    }
}
