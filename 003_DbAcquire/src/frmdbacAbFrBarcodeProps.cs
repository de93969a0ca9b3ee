/*
 * Edits the ABBYY barcode settings through the shared barcode dialog and adds no extra rows, since
 * it passes an extra height of 0. The constructor copies the enabled flag, the back-side flag and
 * the coding mask into the controls. UpdateSettings, which the base calls only when OK is clicked,
 * writes the same three values back.
 */
using DbAcqCommon;

namespace DbAcquire
{
    /// <summary>
    /// Edits the ABBYY barcode module settings of a source.
    /// </summary>
    internal class frmdbacAbFrBarcodeProps : frmdbacBarcodeProps
    {
        private AbFrBarcodeProps m_props;

        public frmdbacAbFrBarcodeProps(AcqSource acqsource, AbFrBarcodeProps props)
            : base(acqsource, COA.Globalization.MessageFactory.GetString("DbAcquire_AbFrBarcodes_Title", "ABBYY Barcodes"), 0)
        {
            m_props = props;
            COA.Globalization.UIFactory.Instance.AddForm(this);
            chkEnabled.Checked = props.BarcodeModuleEnabled;
            chkReverseSide.Checked = props.BarcodeReverseSide;
            TypeMask = props.BarcodeType;
        }

        protected override void UpdateSettings()
        {
            m_props.BarcodeModuleEnabled = chkEnabled.Checked;
            m_props.BarcodeReverseSide = chkReverseSide.Checked;
            m_props.BarcodeType = TypeMask;
        }
    }
}
