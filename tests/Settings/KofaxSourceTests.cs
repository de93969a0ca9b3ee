using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbAcquire;
using Security.Tests.DbAcquire;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Settings
{
    /// <summary>
    /// The scanner settings of a Kofax source, through DbAcquire's source manager as the main window's Manage Source
    /// opens it (the Kofax runtime must be registered, so these run with the device tests).
    /// </summary>
    [Collection("Device paper")]
    public class KofaxSourceTests
    {
        private static void Configure(Form form)
        {
            foreach (ListViewItem item in Find<ListView>(form, "lvSources").Items)
                item.Selected = item.Text == "Desk";
            Click(form, "btnConfig");
        }

        // The device's own dialog (the stand-in's property window): sets a property of the device it edits.
        private static Step Device(string property, object value)
        {
            return On("Form", f =>
            {
                object device = f.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                device.GetType().GetProperty(property).SetValue(device, value);
                f.Close();
            });
        }

        private static bool Ready(Form form)
        {
            return Find<Button>(form, "cmdOK").Visible && Find<Button>(form, "cmdOK").Enabled;
        }

        /// <summary>
        /// Scanner page set-up (Device Properties), Barcodes and, under Advanced, Storage Format open the
        /// device's dialogs; OK saves their settings into the source's settings file, and configuring the source
        /// again loads them.
        /// </summary>
        [Fact]
        public void PageSetUpBarcodeAndStorageFormatAreSavedAndLoadedAgain()
        {
            using (AcquireSetup setup = new AcquireSetup())
            {
                setup.Source("Acquire1", "Desk", "Kofax", "<KofaxChannelName>" + Kofax.KScanDevice.ScannerChannel + "</KofaxChannelName>");
                float left = 0;

                Run(() => new DbImageAcquire(new Container()).ManageSources(setup.Sources, setup.Import, true),
                    On("frmdbacScanSourcesConfig", Configure),
                    On("frmdbacScanSourceConfig", f => Click(f, "btnDeviceProperties"), Ready),
                    Device("DevicePickingLeft", 2f),
                    On("frmdbacScanSourceConfig", f => Click(f, "btnBarcodes"), Ready),
                    Device("BarMax", (short)3),
                    On("frmdbacScanSourceConfig", f => { Click(f, "btnAdvanced"); Click(f, "btnStorageFormat"); }, Ready),
                    Device("IOStgFlt", "JPEG"),
                    On("frmdbacScanSourceConfig", f => Click(f, "cmdOK"), Ready),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));
                // A program started again reads them from the source's settings file.
                Run(() => new DbImageAcquire(new Container()).ManageSources(setup.Sources, setup.Import, true),
                    On("frmdbacScanSourcesConfig", Configure),
                    On("frmdbacScanSourceConfig", f => Click(f, "btnDeviceProperties"), Ready),
                    On("Form", f =>
                    {
                        left = ((Kofax.KScanDevice)f.Controls.OfType<PropertyGrid>().Single().SelectedObject).DevicePickingLeft;
                        f.Close();
                    }),
                    On("frmdbacScanSourceConfig", f => Click(f, "cmdCancel"), Ready),
                    On("frmdbacScanSourcesConfig", f => Click(f, "btnClose")));

                string settings = File.ReadAllText(Directory.GetFiles(Path.Combine(setup.Sources, "Acquire1"), "*.ini").Single());
                Assert.Contains("DevicePickingLeft=2", settings);
                Assert.Contains("BarMax=3", settings);
                Assert.Contains("IOStgFlt=JPEG", settings);
                Assert.Equal(2f, left);
            }
        }
    }
}
