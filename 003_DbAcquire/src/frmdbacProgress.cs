/*
 * Shows acquisition progress in a dialog whose layout depends on the mode passed to the
 * constructor. In scanning mode only the status line and the Abort button are shown. In file
 * import mode the bar and a percentage are shown. In barcode mode the bar and caller-supplied text
 * are shown, with no Abort button. Callers set Caption, MinValue and MaxValue before the form
 * loads, because the Load handler copies them into the title and bar only once. Progress then
 * moves through the UpdateProgress overloads, and Abort invokes the handlers subscribed to
 * InterventionAction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DbAcquire
{
    internal class frmdbacProgress : System.Windows.Forms.Form
    {
        #region Enumeration
        /// <summary>
        /// Chosen in the constructor, which hides controls per mode; setting Mode later stores the
        /// value but changes no visibility.
        /// </summary>
        public enum ProgressMode
        {
            PROG_SCANNING,
            PROG_FILEIMPORT,
            PROG_BARCODES
        };
        #endregion Enumeration

        #region Private Members
        private System.ComponentModel.IContainer components;
        private Button btnClose;
        private Label lblStatus;
        private ProgressBar progAcquisition;
        private Label lblProgDescription;
        /// <summary>
        /// Defaults to 10 and is the divisor for the percentage; it reaches the progress bar only
        /// in the Load handler.
        /// </summary>
        private int m_maxvalue = 10;
        private string m_caption = "";
        /// <summary>
        /// Multicast delegate behind the InterventionAction event; null while nobody is subscribed.
        /// </summary>
        private InterventionAction m_interventionaction = null;
        private frmdbacProgress.ProgressMode m_mode;
        private int m_minvalue;
        private int m_value;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.progAcquisition = new System.Windows.Forms.ProgressBar();
            this.lblProgDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(163, 82);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Abort";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(145, 18);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(118, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Scanning in progress ...";

            // 
            // progAcquisition
            // 
            this.progAcquisition.Location = new System.Drawing.Point(12, 39);
            this.progAcquisition.Name = "progAcquisition";
            this.progAcquisition.Size = new System.Drawing.Size(389, 23);
            this.progAcquisition.TabIndex = 2;
            // 
            // lblProgDescription
            // 
            this.lblProgDescription.AutoSize = true;
            this.lblProgDescription.Location = new System.Drawing.Point(12, 18);
            this.lblProgDescription.Name = "lblProgDescription";
            this.lblProgDescription.Size = new System.Drawing.Size(68, 13);
            this.lblProgDescription.TabIndex = 3;
            this.lblProgDescription.Text = "0% Complete";

            // 
            // frmdbacProgress
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(413, 114);
            this.ControlBox = false;
            this.Controls.Add(this.lblProgDescription);
            this.Controls.Add(this.progAcquisition);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DbAcquire";

            this.Load += new System.EventHandler(this.frmdbacProgress_Load);

            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Private Members

        #region Public Members
        public event InterventionAction InterventionAction
        {
            add
            {
                // Locks the form instance so that concurrent add and remove calls do not lose a
                // subscription while delegates are combined.
                lock (this)
                {
                    m_interventionaction += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_interventionaction -= value;
                }
            }
        }
        /// <summary>
        /// Allows you to set the Caption of the Progress Window
        /// </summary>
        public string Caption
        {
            // Applied to the title only at Load and only when non-empty, where it replaces the
            // barcode title set in the constructor.
            get { return m_caption; }
            set { m_caption = value; }
        }

        /// <summary>
        /// Sets the MinValue for the progress bar
        /// </summary>
        public int MinValue
        {
            get
            {
                return m_minvalue;
            }
            set
            {
                m_minvalue = value;
            }
        }

        /// <summary>
        /// Sets the maximum value that you can obtain from the progress bar
        /// </summary>
        public int MaxValue
        {
            get
            {
                return m_maxvalue;
            }
            set
            {
                m_maxvalue = value;
            }

        }

        /// <summary>
        /// Sets the current value of the progress bar
        /// </summary>
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Stores the number only; the bar itself moves only through UpdateProgress.
                m_value = value;
            }
        }

        /// <summary>
        /// Sets the mode of operation
        /// </summary>
        public ProgressMode Mode
        {
            get
            {
                return m_mode;
            }
            set
            {              
                m_mode = value;
            }
        }
        #endregion Public Members
        
        public frmdbacProgress(ProgressMode mode)
        {
            m_mode = mode;
            InitializeComponent();

            COA.Globalization.UIFactory.Instance.AddForm(this);

            // Each mode check is independent; the barcode branch also forces the percentage label
            // visible and replaces the title.
            if (mode == ProgressMode.PROG_SCANNING)
            {
                progAcquisition.Visible = false;
                lblProgDescription.Visible = false;
            }
            if (mode == ProgressMode.PROG_FILEIMPORT)
            {
                lblStatus.Visible = false;
            }
            if (mode == ProgressMode.PROG_BARCODES)
            {
                this.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Progress_Barcode_Title", "Retrieving barcode data");
                btnClose.Visible = false;
                lblStatus.Visible = false;
                lblProgDescription.Visible = true;
            }
        }
        /// <summary>
        /// Handles the button click of closing the progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception, including the one raised when no handler is subscribed, is caught
                // and ignored, so Abort never propagates an error.
                m_interventionaction();
            }
            catch { }
        }
        /// <summary>
        /// Sets the progress indicators when the form is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmdbacProgress_Load(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_caption))
            {
                this.Text = m_caption;
            }

            progAcquisition.Minimum = m_minvalue;
            progAcquisition.Maximum = m_maxvalue;
            // The bar starts at the minimum; these settings are read only here, so later changes
            // to MinValue or MaxValue do not reach the bar.
            progAcquisition.Value = m_minvalue;
        }
        /// <summary>
        /// Allows outside callers to change the status description before calling updateprogress
        /// </summary>
        /// <param name="value"></param>
        public void SetStatusDescription(string value)
        {
            lblStatus.Text = value;
        }

        /// <summary>
        /// Shows the progress
        /// </summary>
        /// <param name="value"></param>
        public void UpdateProgress(int value)
        {
            int nValue = Convert.ToInt32(value);
            // Before Load the bar still has the ProgressBar defaults of 0 to 100; out-of-range
            // values are ignored and change neither the labels, the bar nor Value.
            if (nValue >= progAcquisition.Minimum &&
                nValue <= progAcquisition.Maximum)
            {
                // Integer percentage against MaxValue only: with MaxValue 10 and value 3, 300 / 10
                // gives 30; the minimum is not subtracted.
                int nPercentComplete = Convert.ToInt32((value * 100) / m_maxvalue);               
                string desc = string.Format(COA.Globalization.MessageFactory.GetString("DbAcquire_Progress_Percent_Complete","{0}% complete"), nPercentComplete.ToString());
                lblProgDescription.Text = desc;
                progAcquisition.Value = nValue;
                // Requests a repaint of the bar.
                progAcquisition.Invalidate();
                m_value = value;
            }                      
        }
        /// <summary>
        /// Used to update barcode progression
        /// </summary>
        /// <param name="value"></param>
        /// <param name="status"></param>
        public void UpdateProgress(int value, string status)
        {
            int nValue = Convert.ToInt32(value);
            if (nValue >= progAcquisition.Minimum &&
                nValue <= progAcquisition.Maximum)
            {                
                // Shows the caller's text in place of a percentage; barcode mode is the mode that
                // forces this label visible.
                lblProgDescription.Text = status;
                progAcquisition.Value = nValue;
                progAcquisition.Invalidate();
                m_value = value;
            }
        }





    }
}
