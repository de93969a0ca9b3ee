/*
 * Holds a scanning source's name, path and sources folder with a list of scanned pages, where each
 * page records front and back file names, discard flags and barcodes. The constructor with
 * arguments fills the three strings and starts an empty page list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DBQuery.BusinessEntity;

namespace DbAcquire1
{
    public class UserControl
    {
        public string SourceName { get; set; } 
        public string SourcePath { get; set; } 
        public string SourcesFolder { get; set; } 
        public List<Page> ListPage { get; set; }
	    /// <summary>
	    /// Leaves every property null, ListPage included, so a caller using this constructor must
	    /// assign ListPage before adding pages.
	    /// </summary>
	    public UserControl()
	    {
	    }

        // Class UserControl
        public UserControl(string pSourceName, string pSourcePath, string pSourcesFolder)
	    {
		    SourceName = pSourceName;
		    SourcePath = pSourcePath;
		    SourcesFolder = pSourcesFolder;
		    ListPage = new List<Page>();
	    } // UserControl

        // Method ManageSources
        public void ManageSources(string SourcesFolder, bool ColourPermitted)
	    {
		    
	    } // ManageSources

        // Method DeviceSettings
        public void DeviceSettings(string SourcesFolder, string SourceName, bool ColourPermitted)
	    {
		    
	    } // DeviceSettings

        // Method Barcodes
        public void Barcodes(string SourcesFolder, string SourceName)
	    {
		    
	    } // Barcodes

        // Method ImageAcquire
        public int ImageAcquire(string SourcesFolder, string SourceName, bool Duplex, bool Barcodes, bool SinglePage, string TargetFolder, bool ColourPermitted)
	    {
		    // Returns 0 whatever arguments are passed.
		    return 0;
	    } // ImageAcquire

        // Method GetSources
        public List<string> GetSources(string SourcesFolder)
	    {
		    // Returns null rather than an empty list, so callers must check for null before
		    // iterating.
		    return null;
	    } // GetSources

    }
    public class Page
    {
        public string FrontFileName { get; set; }
        public bool FrontDiscarded { get; set; }
        public List<Barcode> FrontBarcodes { get; set; }
        public string BackFileName { get; set; }
        public bool BackDiscarded { get; set; }
        public List<Barcode> BackBarcodes { get; set; }
        /// <summary>
        /// Both barcode lists start empty so barcodes can be added without a null check; file names
        /// stay null and discard flags false until set.
        /// </summary>
        public Page()
        {
            FrontBarcodes = new List<Barcode>();
            BackBarcodes = new List<Barcode>();
        }
    }
    public class Barcode
    {
        public string Value { get; set; }
        public string Type { get; set; }
        public DBQuery.Common.Rect Size { get; set; }
        public int RecognitionSource{ get; set; }
        public Barcode()
        {

        }
    }
}
