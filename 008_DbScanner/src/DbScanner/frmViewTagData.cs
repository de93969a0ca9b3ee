/*
 * Builds a fixed read-only-style dialog of tag fields whose Close button returns
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace DbScanner
{
    public partial class frmViewTagData : BaseForm
    {
        public frmViewTagData()
        {
            // Creates the designer controls, so it must run before any field is touched.
            InitializeComponent();
        }

        private void lblCustomerPORef_Click(object sender, EventArgs e)
        {

        }
    }
}
