using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DbAcquire
{
    /// <summary>
    /// Shows a scanned preview page with a text of what was found on it.
    /// </summary>
    internal class frmPreview : Form
    {
        private PictureBox picPage;
        private TextBox txtInfo;

        public frmPreview()
        {
            InitializeComponent();
            COA.Globalization.UIFactory.Instance.AddForm(this);
        }

        private void InitializeComponent()
        {
            this.picPage = new PictureBox();
            this.txtInfo = new TextBox();
            this.picPage.Name = "picPage";
            this.picPage.Dock = DockStyle.Fill;
            this.picPage.SizeMode = PictureBoxSizeMode.Zoom;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Dock = DockStyle.Bottom;
            this.txtInfo.Height = 120;
            this.txtInfo.Multiline = true;
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = ScrollBars.Vertical;
            this.Controls.Add(this.picPage);
            this.Controls.Add(this.txtInfo);
            this.ClientSize = new Size(500, 640);
            this.Name = "frmPreview";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Preview";
        }

        /// <summary>Shows the first page of the image; the file is read into memory, so it stays free.</summary>
        public void LoadFile(string filename)
        {
            using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(filename))))
            {
                picPage.Image = new Bitmap(image);
            }
        }

        public void AppendText(string text)
        {
            txtInfo.AppendText(text);
        }
    }
}
