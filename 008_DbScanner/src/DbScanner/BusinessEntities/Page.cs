/*
 * Models one scanned page of a document: a name, an expand flag, OCR flags and a ScanImage that
 * holds the front and back image files. Sides and Status are recomputed on every read from the
 * ScanImage file names and image-ok flags. Read and Write move a page to and from a line-based
 * text form, and Read advances a line index shared by reference with the caller. Delete lets the
 * ScanImage delete its files first and drops the page from its parent document only when that
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DbScanner.BusinessEntities
{
    [Serializable()]
    public class Page
    {
        public string ImportFileName { get; set; }
        public string Name { get; set; }

        public bool Expanded { get; set; }

        public int Sides
        {
            get
            {
                // Gives 2 when both file names are set, 1 when exactly one is, 0 when neither;
                // e.g. front "a.tif" with an empty back gives 1.
                if ((!(string.IsNullOrEmpty(ScanImage.FrontFileName))) && (!(string.IsNullOrEmpty(ScanImage.BackFileName))))
                {
                    return 2;
                }
                if ((!(string.IsNullOrEmpty(ScanImage.FrontFileName)) && (string.IsNullOrEmpty(ScanImage.BackFileName))) || (string.IsNullOrEmpty(ScanImage.FrontFileName)) && (!(string.IsNullOrEmpty(ScanImage.BackFileName))))
                {
                    return 1;
                }
                return 0;
            }
        }

        public int Status
        {
            get
            {
                int statusValue = 0;
                // 4 means no front image; 3 means every present side is ok (front alone with
                // FrontImageOk, or front and back both ok); anything else stays 0, e.g. a back
                // image that is not ok.
                if (string.IsNullOrEmpty(ScanImage.FrontFileName))
                    statusValue = 4;
                else
                {
                    if (((string.IsNullOrEmpty(ScanImage.BackFileName)) && (ScanImage.FrontImageOk)) || ((!(string.IsNullOrEmpty(ScanImage.BackFileName))) && (ScanImage.FrontImageOk) && (ScanImage.BackImageOk)))
                        statusValue = 3;
                }
                return statusValue;
            }
        }

        public bool OCRFrontEnabled { get; set; }
        public bool OCRBackEnabled { get; set; }
        public bool OCRFrontProcessed { get; set; }
        public bool OCRBackProcessed { get; set; }
        public Document ParentDocument { get; set; }
        public ScanImage ScanImage { get; set; }

        public Page(Document document)
        {
            ParentDocument = document;
            this.ScanImage = new ScanImage();
        }

        #region Read/Write file

        public void Read(String[] lines, ref int fhandle)
        {
            // On entry fhandle points at the last consumed line; each field comes from the next
            // line, and the index is handed on by ref to ScanImage.ReadFile.
            fhandle = fhandle + 1;
            Name = lines[fhandle];
            fhandle = fhandle + 1;
            // ToUpper makes the match case-insensitive; any other text reads as false.
            Expanded = (lines[fhandle].ToUpper() == "#TRUE#" ? true: false);
            ScanImage = ScanImage.ReadFile(lines, ref fhandle);
        }

        public void Write(ref StringBuilder sb)
        {
            // Lines are written in the order Read consumes them: name, expand flag, then image
            // data. ImportFileName and the OCR flags are not written.
            sb.AppendLine(DbScanner.Helpers.Ultils.BuildStringValue(Name));
            sb.AppendLine((Expanded ? "#TRUE#" : "#FALSE#"));
            ScanImage.WriteFile(ref sb);
        }

        #endregion

        public void Delete(bool removeFiles, bool moveFiles)
        {
            Batch batch = ParentDocument.ParentBatch;

            // Needs ParentDocument and its ParentBatch set; if ScanImage.Delete returns false the
            // page stays in Pages.
            if (ScanImage.Delete(removeFiles,moveFiles,batch,"Page"))
            {
                ParentDocument.Pages.Remove(this);
            }
        }

    }
}
