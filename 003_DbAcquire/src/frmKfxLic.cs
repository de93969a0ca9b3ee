using System;
using System.Windows.Forms;

namespace DbAcquire
{
    /// <summary>
    /// Hidden form that hosts the Kofax scanner and image-processing controls and hands them to
    /// DbImageAcquire. A control that cannot be created is left null, which the caller reports as
    /// Kofax not being available.
    /// </summary>
    internal class frmKfxLic : Form
    {
        public AxKScanLib.AxKScan axKScan1;
        public AxKimgpLib.AxKImgp axKImgp1;

        public frmKfxLic()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            try
            {
                this.axKScan1 = new AxKScanLib.AxKScan();
                this.axKImgp1 = new AxKimgpLib.AxKImgp();
            }
            catch (Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
                return;
            }
            this.axKScan1.Name = "axKScan1";
            this.axKImgp1.Name = "axKImgp1";
            this.Controls.Add(this.axKScan1);
            this.Controls.Add(this.axKImgp1);
            this.Name = "frmKfxLic";
            this.ShowInTaskbar = false;
        }
    }
}
