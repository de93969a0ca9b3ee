/*
 * Shows a fixed dialog in which the user picks a scan mode and hands back the choice as an index.
 * The constructor replaces the designer's placeholder items with either Front, Back and Both or
 * Simplex and Duplex and checks the option at defaultValue; the OK handler copies the checked
 * index into valueSelected and closes, so callers read that field afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using COA.Globalization;

namespace DbScanner
{
    /// <summary>
    /// Dialog for choosing the scan mode.
    /// </summary>
    public class frmSelectDuplex : BaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private UltraOptionSet DuplexOptionSet;

        /// <summary>
        /// Zero-based position of the chosen option in the list the constructor built; stays 0
        /// unless OK is used.
        /// </summary>
        public int valueSelected;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this branch is
            // skipped.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.DuplexOptionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.DuplexOptionSet)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(117, 86);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(74, 25);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DuplexOptionSet
            // 
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "Default Item";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem3.DataValue = "ValueListItem2";
            this.DuplexOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.DuplexOptionSet.Location = new System.Drawing.Point(12, 12);
            this.DuplexOptionSet.Name = "DuplexOptionSet";
            this.DuplexOptionSet.Size = new System.Drawing.Size(285, 68);
            this.DuplexOptionSet.TabIndex = 4;
            // 
            // frmSelectDuplex
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(308, 118);
            this.ControlBox = false;
            this.Controls.Add(this.DuplexOptionSet);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmSelectDuplex";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan Mode";
            ((System.ComponentModel.ISupportInitialize)(this.DuplexOptionSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion



        public frmSelectDuplex(bool singlePage, int defaultValue)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            UIFactory.Instance.AddForm(this);
            // Drops the three placeholder items the designer added.
            DuplexOptionSet.Items.Clear();
            if (singlePage == true)
			{
                DuplexOptionSet.Items.Add("Front", MessageFactory.GetString("FRONT","Front"));
                DuplexOptionSet.Items.Add("Back", MessageFactory.GetString("BACK", "Back"));
                DuplexOptionSet.Items.Add("Both", MessageFactory.GetString("Both", "Both"));
			}
			else
			{
                DuplexOptionSet.Items.Add("Simplex", MessageFactory.GetString("SIMPLEX", "Simplex"));
                DuplexOptionSet.Items.Add("Duplex", MessageFactory.GetString("DUPLEX", "Duplex"));
			}
            // Used as an index into the list just built, so meaningful values are 0 to 2 when
            // singlePage is true and 0 to 1 otherwise.
            DuplexOptionSet.CheckedIndex = defaultValue;
        }



		private void btnOK_Click(object sender, System.EventArgs e)
		{
			valueSelected = DuplexOptionSet.CheckedIndex;
			Close();
		}
    }
}
