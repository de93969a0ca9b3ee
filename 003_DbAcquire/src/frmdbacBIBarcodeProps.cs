/*
 * Edits the Black Ice barcode settings through the shared barcode dialog, adding a label and a
 * numeric box for each tuning value below the coding list. TuningNames fixes both the row order
 * and the index each value is read back from in UpdateSettings. The names array, the values array
 * in the constructor and the m_tuning indexes must therefore stay in the same order.
 */
using System.Windows.Forms;
using DbAcqCommon;

namespace DbAcquire
{
    /// <summary>
    /// Edits the Black Ice barcode module settings of a source, with the six detection values
    /// the module is tuned by.
    /// </summary>
    internal class frmdbacBIBarcodeProps : frmdbacBarcodeProps
    {
        private static readonly string[] TuningNames = { "DilationSize", "MinimalBarNumber",
            "MinimalSideLengthRatio", "MaxDistanceRatio", "EnlargePercent", "MaxAngleDifference" };

        private BIBarcodeProps m_props;
        private NumericUpDown[] m_tuning = new NumericUpDown[TuningNames.Length];

        public frmdbacBIBarcodeProps(AcqSource acqsource, BIBarcodeProps props)
            : base(acqsource, COA.Globalization.MessageFactory.GetString("DbAcquire_BIBarcodes_Title", "Black Ice Barcodes"), TuningNames.Length * 26)
        {
            m_props = props;
            short[] values = { props.DilationSize, props.MinimalBarNumber, props.MinimalSideLengthRatio,
                props.MaxDistanceRatio, props.EnlargePercent, props.MaxAngleDifference };
            for (int i = 0; i < TuningNames.Length; i++)
            {
                Label label = new Label();
                // The resource key is DbAcquire_BI_ followed by the tuning name, with the bare
                // name as the fallback text.
                label.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_BI_" + TuningNames[i], TuningNames[i]);
                // Rows start at 222, where the base would otherwise place its buttons; extraheight
                // moves the buttons below the last row.
                label.SetBounds(12, 222 + i * 26, 170, 20);
                m_tuning[i] = new NumericUpDown();
                m_tuning[i].Name = "nud" + TuningNames[i];
                // The range runs from the default Minimum of 0 to short.MaxValue, so the casts
                // back to short in UpdateSettings cannot overflow. A stored value outside this
                // range is rejected by the Value setter.
                m_tuning[i].Maximum = short.MaxValue;
                m_tuning[i].Value = values[i];
                m_tuning[i].SetBounds(192, 220 + i * 26, 80, 20);
                Controls.Add(label);
                Controls.Add(m_tuning[i]);
            }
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
            m_props.DilationSize = (short)m_tuning[0].Value;
            m_props.MinimalBarNumber = (short)m_tuning[1].Value;
            m_props.MinimalSideLengthRatio = (short)m_tuning[2].Value;
            m_props.MaxDistanceRatio = (short)m_tuning[3].Value;
            m_props.EnlargePercent = (short)m_tuning[4].Value;
            m_props.MaxAngleDifference = (short)m_tuning[5].Value;
        }
    }
}
