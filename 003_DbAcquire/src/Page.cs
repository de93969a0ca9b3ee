using System.Collections.Generic;
using System.Xml.Serialization;

namespace DbAcquire
{
  /* An object holding information about a single page, both the front side and back side.
   * 
   * The 'SourceFileName' field holds the name of the original image file (TIFF, etc).
   */
  public class Page
  {

    /// <summary>
    /// Strings default to empty rather than null, so an unset name reads back as "".
    /// </summary>
    private string m_sourcefilename = "";
    private string m_frontfilename = "";
    private bool m_frontdiscarded = false;
    private bool m_frontbarcoded = false;
    private List<Barcode> m_frontbarcodes = new List<Barcode>();
    private string m_backfilename = "";
    private bool m_backdiscarded = false;
    private bool m_backbarcoded = false;
    private List<Barcode> m_backbarcodes = new List<Barcode>();

    /// <summary>
    /// Internal, so XmlSerializer skips this flag and the one below; they are never written out or
    /// read back.
    /// </summary>
    internal bool FrontBarcoded
    {
      get { return m_frontbarcoded; }
      set { m_frontbarcoded = value; }
    }

    internal bool BackBarcoded
    {
      get { return m_backbarcoded; }
      set { m_backbarcoded = value; }
    }


    /// <summary>
    /// destination filename of front face of document
    /// </summary>
    public string FrontFileName
    {
      get { return m_frontfilename; }
      set { m_frontfilename = value; }
    }

    /// <summary>
    /// indicates whether or not the front of the page has been discarded
    /// </summary>
    public bool FrontDiscarded
    {
      get { return m_frontdiscarded; }
      set { m_frontdiscarded = value; }
    }

    /// <summary>
    /// stores barcodes for this page
    /// </summary>
    public List<Barcode> FrontBarcodes
    {
      get { return m_frontbarcodes; }
      set { m_frontbarcodes = value; }
    }

    /// <summary>
    /// destination filename of back face of document
    /// </summary>
    public string BackFileName
    {
      get { return m_backfilename; }
      set { m_backfilename = value; }
    }

    /// <summary>
    /// indicates whether or not the back of the page has been discarded
    /// </summary>
    public bool BackDiscarded
    {
      get { return m_backdiscarded; }
      set { m_backdiscarded = value; }
    }

    /// <summary>
    /// stores barcodes for this page
    /// </summary>
    public List<Barcode> BackBarcodes
    {
      get { return m_backbarcodes; }
      set { m_backbarcodes = value; }
    }

    /// <summary>
    /// the name of the original image file that this page came from
    /// </summary>
    public string SourceFileName
    {
      get { return m_sourcefilename; }
      set { m_sourcefilename = value; }
    }

    /// <summary>
    /// generate a deep copy of the Page object
    /// </summary>
    /// <returns>a copy with no residual references</returns>
    public Page Copy()
    {
      // Each barcode goes through Barcode.Copy into the copy's own new lists, so adding to or
      // removing from either list never affects this page. A list set to null makes this loop
      // throw.
      Page p = new Page();
      p.FrontFileName = m_frontfilename;
      p.FrontDiscarded = m_frontdiscarded;
      p.SourceFileName = m_sourcefilename;
      p.BackFileName = m_backfilename;
      p.BackDiscarded = m_backdiscarded;
      foreach (Barcode b in m_frontbarcodes)
      {
        p.FrontBarcodes.Add(b.Copy());
      }
      foreach (Barcode u in m_backbarcodes)
      {
        p.BackBarcodes.Add(u.Copy());
      }
      return p;
    }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild a Page when reading it
    /// back.
    /// </summary>
    public Page()
    {
    }
  }
}
