using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DbImageViewer
{
    /// <summary>
    /// Shows one page of an image file (TIFF pages included), turned by quarter turns and zoomed.
    /// The file is read into memory, so it is never held open and can be moved or deleted while
    /// or after it is shown. RefreshImage loads the file named by FileName; CloseImage drops it.
    /// </summary>
    public class uctlImageViewer : UserControl
    {
        #region Enums
        /// <summary>Quarter turns to the right; (int) of the value is the stored rotation 0 to 3.</summary>
        public enum RotationEnums
        {
            None = 0,
            Rotate000 = 0,
            Right90 = 1,
            Right180 = 2,
            Right270 = 3
        }

        /// <summary>What a drag with the left mouse button does: ZoomMode zooms to the dragged box.</summary>
        public enum BandingEnums
        {
            None,
            AnnotationMode,
            ZoomMode
        }

        public enum AnnotationEnum
        {
            Underline
        }
        #endregion

        #region Vars
        private string _fileName = "";
        private string _loadedName = "";
        private MemoryStream _stream;
        private Image _image;
        private Bitmap _shown;
        private int _pageIdx;
        private int _pagesCount;
        private bool _multiPage;
        private RotationEnums _rotation = RotationEnums.None;
        private float _zoom = 1f;
        private bool _fitPage;
        private bool _fitWidth;
        private bool _displayHeader = true;
        private BandingEnums _bandingMode = BandingEnums.None;
        private InterpolationMode _interpolationMode = InterpolationMode.Default;
        private Point _bandStart;
        private Rectangle _band = Rectangle.Empty;
        #endregion

        public uctlImageViewer()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.AutoScroll = true;
            this.BackColor = SystemColors.ControlLight;
            this.AnnotationContextMenu = true;
            this.FontName = "Arial";
            this.FontSize = 20;
            this.HighlightAlpha = 100;
            this.NoteBackColor = Color.Yellow;
            this.NoteForeColor = Color.Black;
        }

        #region Properties
        /// <summary>The file to show; it is read by the next RefreshImage.</summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value ?? ""; }
        }

        public RotationEnums Rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                ShowPage();
            }
        }

        /// <summary>The shown page, 0-based.</summary>
        public int PageIdx
        {
            get { return _pageIdx; }
            set
            {
                _pageIdx = value;
                ShowPage();
            }
        }

        /// <summary>The number of pages of the loaded file, set by RefreshImage.</summary>
        public int PagesCount
        {
            get { return _pagesCount; }
            set { _pagesCount = value; }
        }

        /// <summary>True when the loaded file has more than one page.</summary>
        public bool MultiPage
        {
            get { return _multiPage; }
            set { _multiPage = value; }
        }

        /// <summary>Scales the page to fit the window whole; a zoom turns it off.</summary>
        public bool FitPage
        {
            get { return _fitPage; }
            set
            {
                _fitPage = value;
                if (value)
                    _fitWidth = false;
                UpdateView();
            }
        }

        public bool DisplayHeader
        {
            get { return _displayHeader; }
            set
            {
                _displayHeader = value;
                UpdateView();
            }
        }

        public BandingEnums BandingMode
        {
            get { return _bandingMode; }
            set
            {
                _bandingMode = value;
                _band = Rectangle.Empty;
            }
        }

        public InterpolationMode InterpolationMode
        {
            get { return _interpolationMode; }
            set
            {
                _interpolationMode = value;
                Invalidate();
            }
        }

        public bool AnnotationContextMenu { get; set; }
        public bool DisplayAnnotations { get; set; }
        public bool HighlightAnnotations { get; set; }
        public int HighlightAlpha { get; set; }
        public AnnotationEnum NewAnnotationMode { get; set; }
        public Color NoteBackColor { get; set; }
        public Color NoteForeColor { get; set; }
        public string FontName { get; set; }
        public int FontSize { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Loads FileName into memory when it is not the file already shown (an empty name or a
        /// missing file shows nothing), then redraws with the current page, rotation and zoom.
        /// </summary>
        public void RefreshImage()
        {
            if (_fileName != _loadedName || _image == null)
            {
                Unload();
                if (_fileName != "" && File.Exists(_fileName))
                {
                    _stream = new MemoryStream(File.ReadAllBytes(_fileName));
                    _image = Image.FromStream(_stream);
                    _loadedName = _fileName;
                    _pagesCount = 1;
                    foreach (Guid dimension in _image.FrameDimensionsList)
                    {
                        if (dimension == FrameDimension.Page.Guid)
                            _pagesCount = _image.GetFrameCount(FrameDimension.Page);
                    }
                    _multiPage = _pagesCount > 1;
                }
            }
            ShowPage();
        }

        /// <summary>Drops the shown image and its file name, so the file can be moved or deleted.</summary>
        public void CloseImage()
        {
            Unload();
            _fileName = "";
            UpdateView();
        }

        /// <summary>Turns the page a quarter turn to the right, or to the left.</summary>
        public void Rotate(bool right)
        {
            Rotation = (RotationEnums)(((int)_rotation + (right ? 1 : 3)) % 4);
        }

        /// <summary>Multiplies the shown scale by factor; fitting is turned off.</summary>
        public void ZoomBy(float factor)
        {
            _zoom = CurrentScale() * factor;
            _fitPage = false;
            _fitWidth = false;
            UpdateView();
        }

        public void FitToWidth()
        {
            _fitWidth = true;
            _fitPage = false;
            UpdateView();
        }

        /// <summary>Shows the page one image pixel to one screen pixel.</summary>
        public void ActualSize()
        {
            _zoom = 1f;
            _fitPage = false;
            _fitWidth = false;
            UpdateView();
        }

        private void Unload()
        {
            if (_shown != null)
                _shown.Dispose();
            if (_image != null)
                _image.Dispose();
            if (_stream != null)
                _stream.Dispose();
            _shown = null;
            _image = null;
            _stream = null;
            _loadedName = "";
            _pageIdx = 0;
            _pagesCount = 0;
            _multiPage = false;
        }

        /// <summary>Makes the bitmap of the current page with the rotation applied.</summary>
        private void ShowPage()
        {
            if (_image != null)
            {
                if (_pagesCount > 1)
                    _image.SelectActiveFrame(FrameDimension.Page, _pageIdx);
                Bitmap page = new Bitmap(_image.Width, _image.Height);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.DrawImage(_image, 0, 0, _image.Width, _image.Height);
                }
                switch (_rotation)
                {
                    case RotationEnums.Right90:
                        page.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case RotationEnums.Right180:
                        page.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case RotationEnums.Right270:
                        page.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                }
                if (_shown != null)
                    _shown.Dispose();
                _shown = page;
            }
            UpdateView();
        }

        private int HeaderHeight
        {
            get { return _displayHeader ? Font.Height + 4 : 0; }
        }

        private Size PictureArea()
        {
            return new Size(ClientSize.Width, Math.Max(1, ClientSize.Height - HeaderHeight));
        }

        private float CurrentScale()
        {
            if (_shown == null)
                return _zoom;
            Size area = PictureArea();
            if (_fitPage)
                return Math.Min((float)area.Width / _shown.Width, (float)area.Height / _shown.Height);
            if (_fitWidth)
                return (float)area.Width / _shown.Width;
            return _zoom;
        }

        private Size ScaledSize()
        {
            float scale = CurrentScale();
            return new Size(Math.Max(1, (int)(_shown.Width * scale)), Math.Max(1, (int)(_shown.Height * scale)));
        }

        /// <summary>Where the page is drawn: centred when smaller than the window, else scrolled.</summary>
        private Rectangle PageBounds()
        {
            Size size = ScaledSize();
            Size area = PictureArea();
            int x = size.Width < area.Width ? (area.Width - size.Width) / 2 : AutoScrollPosition.X;
            int y = size.Height < area.Height ? (area.Height - size.Height) / 2 : AutoScrollPosition.Y;
            return new Rectangle(x, y + HeaderHeight, size.Width, size.Height);
        }

        private void UpdateView()
        {
            if (_shown == null || _fitPage)
                AutoScrollMinSize = Size.Empty;
            else if (_fitWidth)
                AutoScrollMinSize = new Size(0, ScaledSize().Height + HeaderHeight);
            else
                AutoScrollMinSize = new Size(ScaledSize().Width, ScaledSize().Height + HeaderHeight);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_fitPage || _fitWidth)
                UpdateView();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_shown != null)
            {
                e.Graphics.InterpolationMode = _interpolationMode;
                e.Graphics.DrawImage(_shown, PageBounds());
            }
            if (!_band.IsEmpty)
            {
                using (Pen pen = new Pen(Color.Blue))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, _band);
                }
            }
            if (_displayHeader)
            {
                Rectangle header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
                e.Graphics.FillRectangle(SystemBrushes.Control, header);
                string text = Path.GetFileName(_loadedName);
                if (_multiPage)
                    text += "  " + (_pageIdx + 1) + " / " + _pagesCount;
                TextRenderer.DrawText(e.Graphics, text, Font, header, SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_bandingMode == BandingEnums.ZoomMode && _shown != null && e.Button == MouseButtons.Left)
                _bandStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_bandingMode == BandingEnums.ZoomMode && _shown != null && e.Button == MouseButtons.Left)
            {
                _band = Rectangle.FromLTRB(Math.Min(_bandStart.X, e.X), Math.Min(_bandStart.Y, e.Y), Math.Max(_bandStart.X, e.X), Math.Max(_bandStart.Y, e.Y));
                Invalidate();
            }
        }

        /// <summary>Zooms so that the dragged box fills the window, scrolled to its corner.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_band.Width > 4 && _band.Height > 4)
            {
                Rectangle page = PageBounds();
                float scale = CurrentScale();
                PointF corner = new PointF((_band.X - page.X) / scale, (_band.Y - page.Y) / scale);
                Size area = PictureArea();
                ZoomBy(Math.Min((float)area.Width / _band.Width, (float)area.Height / _band.Height));
                AutoScrollPosition = new Point((int)(corner.X * _zoom), (int)(corner.Y * _zoom));
            }
            _band = Rectangle.Empty;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Unload();
            base.Dispose(disposing);
        }
        #endregion
    }
}
