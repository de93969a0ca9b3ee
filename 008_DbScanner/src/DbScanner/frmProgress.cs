/*
 * Shows a fixed progress bar with no control box, so only the caller can close it; max and value
 * pass straight through to the bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DbScanner
{
    /// <summary>
    /// A modeless progress bar; the caller sets max, steps value and calls Refresh.
    /// </summary>
    public class frmProgress : BaseForm
    {
        private ProgressBar progressBar;

        public frmProgress()
        {
            this.progressBar = new ProgressBar();
            this.progressBar.Location = new Point(12, 12);
            this.progressBar.Size = new Size(360, 23);
            this.ClientSize = new Size(384, 47);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmProgress";
        }

        public int max
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }

        public int value
        {
            get { return progressBar.Value; }
            // The bar throws ArgumentOutOfRangeException for a value outside 0 to max, so set max
            // before stepping value.
            set { progressBar.Value = value; }
        }
    }
}
