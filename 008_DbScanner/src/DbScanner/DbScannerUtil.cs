/*
 * Declares the reload callback delegates and the enumerations shared across the scanner for
 * grouping, batch and verification state, destinations, scanning and image viewing. Several enums
 * carry XmlEnum attributes, so XML serialisation stores their numeric text instead of member
 * names.
 */
using System;
using System.Collections.Generic;
using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using System.Windows.Forms;
using System.Xml.Serialization;
using DbCapAdmin;

namespace DbScanner
{
    #region Public Delegates
    public delegate void ReloadScanProfiles(ScanProfiles profiles);
    public delegate void ReloadDocuments(List<DocumentSetDetail> documentList);
    public delegate void ReloadDocumentSets(DocumentSets docSets);
    #endregion

    #region Public Enums


    /// <summary>
    /// Values start at 1, so a GroupBy left at the default 0 names no member.
    /// </summary>
    public enum GroupBy
    {
        Batch = 1,
        Document = 2,
        Profile = 3,
        Destination = 4,
        Page = 5
    }
    #endregion

}

namespace DbScanner.Helpers
{
    #region Public Enums

    /// <summary>
    /// Document.Status yields Invalid, Validated, or the default 0, which is Unchecked.
    /// </summary>
    public enum BatchState
    {
        Unchecked = 0,
        Reviewed = 1,
        Checked = 2,
        Validated = 3,
        Invalid = 4
    }

    [Serializable]
    public enum DestinationType
    {
        /// <summary>
        /// XmlEnum makes XML hold "0" to "3", whereas Document's text format stores the member name
        /// through DestinationId.
        /// </summary>
        [XmlEnum("0")]
        DbArchive = 0,
        [XmlEnum("1")]
        DbCapture = 1,
        [XmlEnum("2")]
        Indeterminate = 2,
        [XmlEnum("3")]
        DocumentSet = 3
    }

    [Serializable]
    public enum FieldInputType
    {
        [XmlEnum("0")]
        Text = 0,
        [XmlEnum("1")]
        Date = 1,
        [XmlEnum("2")]
        DropdownCombo = 2,
        [XmlEnum("3")]
        DropdownList = 3
    }

    public enum ScanMode
    {
        AppendToBatch = 0,
        AppendToDocument = 1,
        AppendToPage = 2,
        CreateNewBatch = 3,
        OneClick = 4
    }

    [Serializable]
    public enum ScanRotation
    {
        /// <summary>
        /// The values count quarter turns, 0 to 3, not degrees.
        /// </summary>
        [XmlEnum("0")]
        Rotation_0 = 0,
        [XmlEnum("1")]
        Rotation_90 = 1,
        [XmlEnum("2")]
        Rotation_180 = 2,
        [XmlEnum("3")]
        Rotation_270 = 3
    }

    [Serializable]
    public enum SeparationType
    {
        [XmlEnum("0")]
        Barcode = 0,
        [XmlEnum("1")]
        PageNum = 1,
        [XmlEnum("2")]
        None = 2
    }

    public enum StatusCode
    {
        /// <summary>
        /// These match the lDocVerified values checked by Document.GetDocVerificationCode: 0, 1 and
        /// 3, with any other value treated as a failure.
        /// </summary>
        NOT_VERIFIED = 0,
        VERIFIED_SUCCESS = 1,
        INVALID = 2,
        VERIFIED_AUTO = 3
    }

    [Serializable]
    public enum TagValidationType
    {
        [XmlEnum("0")]
        Manual = 0,
        [XmlEnum("1")]
        Auto = 1,
        [XmlEnum("2")]
        Both = 2,
        [XmlEnum("3")]
        None = 3
    }

    internal enum TransformCommands
    {
        TCMD_UNKNOWN = 0,
        TCMD_ADD_DOC = 1,
        TCMD_FAX = 2,
        TCMD_EMAIL = 3,
        TCMD_PRINT = 4,
        TCMD_LOOKUP = 5,
        TCMD_VALIDATE = 6,
        TCMD_MILTIPRINT = 7
    }

    public enum ViewImageMode
    {
        Batch = 0,
        Document = 1,
        Page = 2
    }
    #endregion
}
