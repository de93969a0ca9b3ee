using System.Linq;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;
namespace Security.Tests.Scanning
{
    [Collection("DbScanner statics")]
    public class ZzProbe
    {
        [Fact]
        public void Probe()
        {
            using (MainWindow window = new MainWindow("Kofax", ScanTests.Barcodes()))
            {
                string text = "";
                Run(() =>
                {
                    window.Start();
                    UltraToolbarsManager m = window.Get<UltraToolbarsManager>("tbmMainToolbar");
                    foreach (UltraToolbar t in m.Toolbars)
                        text += t.Text + " visible=" + t.Visible + ": " + string.Join(", ", t.Tools.Cast<ToolBase>().Select(x => x.Key + (x.SharedProps.Visible ? "" : "(h)") + (x.SharedProps.Enabled ? "" : "(d)") + "'" + x.SharedProps.Caption + "'")) + "\n";
                    text += "missing=" + window.Get<bool>("m_missingServer");
                    window.Form.Close();
                });
                System.IO.File.WriteAllText("/tmp/scan14/probe.txt", text);
            }
        }
    }
}
