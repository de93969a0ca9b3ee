/*
 * Builds the dialog layout shared by the barcode module editors and turns the ticked codings into
 * a bit mask. Subclasses pass a title and the extra height their own rows need, fill the controls
 * from their settings object, and override UpdateSettings to write the controls back. Clicking OK
 * calls UpdateSettings, sets OKClicked and closes the dialog. Cancel only closes it, leaving the
 * settings object as it was.
 */
using System;
using System.Windows.Forms;
using DbAcqCommon;

namespace DbAcquire
{
    /// <summary>
    /// Base of the barcode module dialogs: module on or off, reading of back sides, and the
    /// codings looked for (the DbAcqCommon.BarcodeType bits). The settings object is changed only
    /// when OK is clicked; a closed dialog is not disposed, so OKClicked stays readable.
    /// </summary>
    internal class frmdbacBarcodeProps : Form
    {
        protected CheckBox chkEnabled;
        protected CheckBox chkReverseSide;
        protected CheckedListBox clbTypes;
        protected Button btnOK;
        protected Button btnCancel;
        protected AcqSource m_acqsource;
        /// <summary>
        /// Set by btnOK_Click only after UpdateSettings has run, or through the public setter.
        /// </summary>
        private bool m_okclicked = false;

        public bool OKClicked
        {
            get { return m_okclicked; }
            set { m_okclicked = value; }
        }

        protected frmdbacBarcodeProps(AcqSource acqsource, string title, int extraheight)
        {
            m_acqsource = acqsource;
            this.chkEnabled = new CheckBox();
            this.chkReverseSide = new CheckBox();
            this.clbTypes = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_BarcodeModule_Enable", "Barcode module enabled");
            this.chkEnabled.SetBounds(12, 12, 260, 20);
            this.chkReverseSide.Name = "chkReverseSide";
            this.chkReverseSide.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_BarcodeReverseSide", "Read barcodes on the back");
            this.chkReverseSide.SetBounds(12, 36, 260, 20);
            this.clbTypes.Name = "clbTypes";
            this.clbTypes.CheckOnClick = true;
            this.clbTypes.SetBounds(12, 62, 260, 150);
            // The list holds the BarcodeType member names in declaration order, so TypeMask can
            // parse each item back to its value. The items must stay untranslated for that parse
            // to work.
            foreach (string name in Enum.GetNames(typeof(BarcodeType)))
            {
                this.clbTypes.Items.Add(name);
            }
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            // extraheight pushes the buttons below any rows a subclass adds. With 0 they sit at
            // 222, just under the list, which ends at 62 + 150 = 212.
            this.btnOK.SetBounds(116, 222 + extraheight, 75, 23);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            // A modal dialog closes on its own through this DialogResult; the click handler also
            // closes a modeless one.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(197, 222 + extraheight, 75, 23);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.AddRange(new Control[] { chkEnabled, chkReverseSide, clbTypes, btnOK, btnCancel });
            // Enter performs a click on btnOK and Escape performs one on btnCancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 257 + extraheight);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // The title ends with the source name, for example "ABBYY Barcodes - Scanner1".
            this.Text = title + " - " + acqsource.Name;
        }

        /// <summary>The ticked codings as a BarcodeType mask.</summary>
        protected int TypeMask
        {
            get
            {
                // Each ticked name is parsed back to its BarcodeType value and ORed in, and
                // nothing ticked gives 0. For example, ticking members with values 1 and 4 gives
                // 5.
                int mask = 0;
                foreach (string name in clbTypes.CheckedItems)
                {
                    mask |= (int)Enum.Parse(typeof(BarcodeType), name);
                }
                return mask;
            }
            set
            {
                for (int i = 0; i < clbTypes.Items.Count; i++)
                {
                    // An item is ticked when any bit of its value is set in the mask. A member
                    // whose value is 0 is never ticked, and mask bits with no matching member are
                    // lost the next time the mask is read back.
                    clbTypes.SetItemChecked(i, (value & (int)Enum.Parse(typeof(BarcodeType), (string)clbTypes.Items[i])) != 0);
                }
            }
        }

        /// <summary>Writes the controls into the settings object.</summary>
        protected virtual void UpdateSettings()
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Settings are written before OKClicked is set and the form closes, so anything
            // reacting to the close sees the updated object.
            UpdateSettings();
            m_okclicked = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing any settings.
            this.Close();
        }
    }
}
