namespace DbAcquire
{
  /// <summary>
  /// The engine that read a barcode.
  /// </summary>
  public enum BarcodeDetectSource
  {
    KOFAX,
    BLACKICE,
    ABBYY
  }

  /// <summary>
  /// A barcode found on a page side: its text, its type as the engine names it, where it starts
  /// on the image (pixels from the left and top) and the engine that read it.
  /// </summary>
  public class Barcode
  {
    private string m_value = "";
    private string m_type = "";

    public string Value
    {
      get { return m_value; }
      set { m_value = value; }
    }

    public string Type
    {
      get { return m_type; }
      set { m_type = value; }
    }

    public int Left { get; set; }

    public int Top { get; set; }

    public BarcodeDetectSource RecognitionSource { get; set; }

    public Barcode Copy()
    {
      return (Barcode)MemberwiseClone();
    }
  }
}
