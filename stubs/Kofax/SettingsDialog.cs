// Stands in for the Kofax controls' DIALOG action: the device's own dialogs are replaced by one
// window that edits the device's properties.
using System.Windows.Forms;

namespace Kofax
{
    internal static class SettingsDialog
    {
        public static void Show(object device, string title)
        {
            using (Form form = new Form())
            {
                PropertyGrid grid = new PropertyGrid();
                grid.Dock = DockStyle.Fill;
                grid.SelectedObject = device;
                form.Text = title;
                form.Controls.Add(grid);
                form.ShowDialog();
            }
        }
    }
}
