namespace DbAcquire
{
  /// <summary>
  /// Points back to where an on-screen image came from: the file by name and index, and the page
  /// within that file.
  /// </summary>
  internal class FimpRef
  {
    /* FimpRef - used to store references to images displayed in the Fimp object
     * 
     * FimpRef stores references to the filename that the image came from and the specific
     * page within that image file.
     * 
     */

    private string m_filename = "";
    private int m_fileindex;
    private int m_pageindex;

    public string FileName
    {
      get { return m_filename; }
      set { m_filename = value; }
    }

    public int FileIndex
    {
      get { return m_fileindex; }
      set { m_fileindex = value; }
    }

    public int PageIndex
    {
      get { return m_pageindex; }
      set { m_pageindex = value; }
    }

  }
}
