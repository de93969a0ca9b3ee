using DbImageViewer;

namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// An annotation together with the index of the page it belongs to.
    /// </summary>
    public class DocumentAnnotation
    {
        public Annotation GraphicalData { get; set; }

        public int PageIdx { get; set; }
    }
}
