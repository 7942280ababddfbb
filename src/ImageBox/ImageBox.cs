using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.ImageBox
{
    public class ImageBox : Control
    {
        #region Fields
        /// <summary>
        /// An event fires whenever the source image is changed.
        /// </summary>
        public event EventHandler ImageChanged;

        /// <summary>
        /// An event fires whenever the the image size on display is changed.
        /// </summary>
        public event EventHandler ImageSizeChanged;

        /// <summary>
        /// An event fires whenever the image location is moved by user.
        /// </summary>
        public event EventHandler ImageMoved;

        public event EventHandler LoadingBegun;
        public event EventHandler LoadingEnded;

        // Zoom percentage setting flags
        private bool _isZoomLocked = false;

        // Sample image used for the performance during resizing/panning
        private Image _sampleImage;

        // The source image and drawing placement
        private Image _sourceImage;
        private Size _drawnImageSize;
        private Point _drawnImageLocation;

        // The state of panning
        private Boolean _isPanning = false;
        private Point _grabbingPoint;

        // Flag to render the sample image during resizing/panning
        private Boolean _useSampleImage = false;

        // Text switch
        private bool _textEnabled = true;

        // Pixel grid color
        public Color PixelGridColor { get; set; } = Color.FromArgb(50, 255, 255, 255);

        // Sample image size
        private ImageBoxSampleImageSize _sampleImageSize = ImageBoxSampleImageSize.Tiny;

        // Displayed zoom percentage
        private decimal _zoomPercentage = 100;

        // Size calculation mode
        private ImageBoxSizeMode _resizeMode;

        // Flags to indicate space bar usage
        private bool _spaceBarDown = false;
        #endregion

        #region Properties
        /// <summary> Gets or sets the size of the sample image used for faster rendering. </summary>
        public ImageBoxSampleImageSize SampleImageSize
        {
            get
            {
                return _sampleImageSize;
            }
            set
            {
                _sampleImageSize = value;

                if (_sourceImage != null)
                {
                    // Generate image sets according to the size
                    _sampleImage = GenerateSampleImage(_sourceImage);
                }
            }
        }

        /// <summary> Gets or sets the mode of size calculation when zoom or retrieve new content. </summary>
        public ImageBoxSizeMode SizeMode
        {
            get
            {
                return _resizeMode;
            }
            set
            {
                _resizeMode = value;
                switch (value)
                {
                    case ImageBoxSizeMode.Fit:
                        FitImage();
                        break;
                    case ImageBoxSizeMode.Fill:
                        FillImage();
                        break;
                    case ImageBoxSizeMode.Center:
                        CenterImage();
                        break;
                }
            }
        }

        /// <summary> Gets or sets a bool value indicates whether the text output enabled. </summary>
        public bool TextEnabled {
            get
            {
                return _textEnabled;
            }
            set {
                if (!value)
                {
                    Text= string.Empty;
                }
                _textEnabled = value;
            }
        }

        /// <summary> Gets or sets the image for display. </summary>
        public Image Image
        {
            get
            {
                return _sourceImage;
            }
            set
            {
                LoadingBegun?.Invoke(this, EventArgs.Empty);

                // The old image leaves the animator before it is let go.
                if (_sourceImage != null && ImageAnimator.CanAnimate(_sourceImage))
                {
                    ImageAnimator.StopAnimate(_sourceImage, new EventHandler(this.OnFrameChanged));
                }

                // Clean up the actual image
                _sourceImage = null;
                _sampleImage = null;

                // Clean up memory immediately in sequence
                GC.Collect();
                GC.WaitForPendingFinalizers();

                if (value != null)
                {
                    _sourceImage = value;

                    // With the zoom locked, the new image keeps the old percentage and is centred
                    // instead of refitted.
                    if (_isZoomLocked)
                    {
                        ZoomPercentage = this._zoomPercentage;
                        CenterImage();
                    }
                    else
                    {
                        // Reassigning the same mode reruns its fit, fill or centre step for the
                        // new image.
                        SizeMode = SizeMode;
                    }

                    // Generate image sets according to the size
                    _sampleImage = GenerateSampleImage(_sourceImage);

                    // Animation Setting
                    if (ImageAnimator.CanAnimate(_sourceImage))
                    {
                        // Animated images such as GIFs raise OnFrameChanged per frame so the
                        // control repaints.
                        ImageAnimator.Animate(_sourceImage, new EventHandler(this.OnFrameChanged));
                    }

                    // Fire event
                    ImageChanged?.Invoke(this, EventArgs.Empty);
                }

                LoadingEnded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary> Gets or sets the location of the image. </summary>
        public Point DrawnImageLocation
        {
            get
            {
                return _drawnImageLocation;
            }

            private set
            {
                _drawnImageLocation = ClampImageLocation(value);
            }
        }

        /// <summary> Gets or sets the value of the zoom lock. </summary>
        public bool IsLockZoom
        {
            get { return _isZoomLocked; }
            set
            {
                _isZoomLocked = value;
            }
        }
        /// <summary> Gets the full information of the loaded file. </summary>
        public System.IO.FileInfo LoadedFile { get; private set; }

        /// <summary>
        /// Gets or sets the a decimal value of zoom percentage of the image (100 means 100%).
        /// </summary>
        public decimal ZoomPercentage
        {
            get

            {
                return this._zoomPercentage;
            }
            set
            {
                // Check if all conditions are set
                if (_sourceImage != null && Created)
                {
                    // Zooms around the mouse, converted to this control's coordinates; this setter
                    // runs only once the control is created and an image is loaded.
                    this.Zoom(value, this.PointToClient(Cursor.Position));
                }
                else
                {
                    // Zoom stores the percentage it applies, which may differ from the value.
                    this._zoomPercentage = value;
                }
            }
        }
        #endregion
        #region Operations

        public void LoadFromFile(string path)
        {
            // The Image setter raises LoadingBegun and LoadingEnded.
            LoadedFile = new System.IO.FileInfo(path);
            // Assigning
            Image = Image.FromFile(path);

        }

        private Image GenerateSampleImage(Image image)
        {
            return image;
        }

        // Clamp the image location so that there will be no missing edges and center the image if the zoom level is not enough
        private Point ClampImageLocation(Point imageLocation)
        {
            // Boring clamping
            if (_drawnImageSize.Width >= Width)
            {
                // Example: control 800 wide, image 2000 wide keeps X between -1600 and 400.
                if (imageLocation.X > Width / 2)
                {
                    imageLocation.X = Width / 2;
                }
                else if (imageLocation.X < -(_drawnImageSize.Width - Width / 2))
                {
                    imageLocation.X = -(_drawnImageSize.Width - Width / 2);
                }
            }
            else
            {
                // A smaller side may move until half of it leaves the control on either side.
                if (imageLocation.X + _drawnImageSize.Width / 2 > Width)
                {
                    imageLocation.X = Width - _drawnImageSize.Width / 2;
                }
                else if (imageLocation.X < -(_drawnImageSize.Width / 2))
                {
                    imageLocation.X = -(_drawnImageSize.Width / 2);
                }
            }

            if (_drawnImageSize.Height >= Height)
            {
                if (imageLocation.Y > Height / 2)
                {
                    imageLocation.Y = Height / 2;
                }
                else if (imageLocation.Y < -(_drawnImageSize.Height - Height / 2))
                {
                    imageLocation.Y = -(_drawnImageSize.Height - Height / 2);
                }
            }
            else
            {
                if (imageLocation.Y + _drawnImageSize.Height / 2 > Height)
                {
                    imageLocation.Y = Height - _drawnImageSize.Height / 2;
                }
                else if (imageLocation.Y < -(_drawnImageSize.Height / 2))
                {
                    imageLocation.Y = -(_drawnImageSize.Height / 2);
                }
            }
            return imageLocation;
        }

        #endregion
        #region Event Handlers
        public ImageBox()
        {
            DoubleBuffered = true;
            BackgroundImageLayout = ImageLayout.Tile;

            #region Event Wiring
            ParentChanged += ImageBox_ParentChanged;
            SizeChanged += ImageBox_OnSizeChanged;
            KeyDown += ImageBox_KeyDown;
            KeyUp += ImageBox_KeyUp;
            MouseDoubleClick += ImageBox_MouseDoubleClick;
            MouseWheel += ImageBox_MouseWheel;
            MouseDown += ImageBox_MouseDown;
            MouseUp += ImageBox_MouseUp;
            MouseMove += ImageBox_MouseMove;
            #endregion

        }

        private void ImageBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                _spaceBarDown = false;
            }
        }

        private void ImageBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Space bar down
            if (e.KeyCode == Keys.Space)
            {
                _spaceBarDown = true;
            }
        }

        private void ImageBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click at or above 100% fits; if fitting leaves the zoom unchanged it fills
            // instead. Below 100% it jumps to 100% at the cursor. With no image it does nothing.
            if (Image == null)
            {
                return;
            }
            if (_zoomPercentage >= 100)
            {
                decimal previousZoom = _zoomPercentage;
                SizeMode = ImageBoxSizeMode.Fit;

                // if the zoom percentage not change, reset it to "Fill" mode
                if (_zoomPercentage == previousZoom)
                {
                    SizeMode = ImageBoxSizeMode.Fill;
                }
            }
            else
            {
                Zoom(100, e.Location);
            }
        }

        private void ImageBox_ParentChanged(object sender, EventArgs e)
        {
            // Ignore if is in the design mode
            if (DesignMode == false)
            {
                if (Parent is Form)
                {
                    Form parentForm = Parent as Form;

                    // While the form is being resized the lighter sample image is drawn; ResizeEnd
                    // repaints with the full image.
                    parentForm.ResizeBegin += delegate (object s, EventArgs ea)
                    {
                        _useSampleImage = true;
                    };
                    parentForm.ResizeEnd += delegate (object s, EventArgs ea)
                    {
                        _useSampleImage = false;
                        Invalidate();
                    };
                }
            }
        }

        // The true point of control to source image
        public Point PointToDrawnImage(Point p)
        {
            int x = p.X - _drawnImageLocation.X;
            int y = p.Y - _drawnImageLocation.Y;
            return new Point(x, y);
        }

        public Point PointToFullImage(Point p)
        {
            // Drawn-to-source scale per axis; a 200 pixel drawn width of a 100 pixel image gives
            // 2, so control offset 50 maps to source pixel 25. Throws when no image is loaded.
            decimal widthRatio = (decimal)_drawnImageSize.Width / _sourceImage.Width;
            decimal heightRatio = (decimal)_drawnImageSize.Height / _sourceImage.Height;

            // Truncation toward zero sends offsets between -1 and 0 to pixel 0, so points just
            // left or above the image read as its first row or column.
            int x = (int)(PointToDrawnImage(p).X / widthRatio);
            int y = (int)(PointToDrawnImage(p).Y / heightRatio);
            return new Point(x, y);
        }

        // Zoom function
        private void ImageBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Ignore events when there is no image on display
            if (Image == null)
            {
                return;
            }

            if (e.Delta != 0)
            {
                // Holds "ALT" down to scroll for Y axis
                if (ModifierKeys == Keys.Alt)
                {
                    // Alt alone pans vertically by 16 pixels per wheel notch, wheel up moves the
                    // image down; the setter clamps the result.
                    DrawnImageLocation = new Point(_drawnImageLocation.X, (e.Delta <= 0) ? _drawnImageLocation.Y - 16 : _drawnImageLocation.Y + 16);
                    Invalidate();
                }
                // Holds "ALT+CONTROL" down to scroll for X axis
                else if (ModifierKeys == (Keys.Alt | Keys.Control))
                {
                    // Alt+Control pans horizontally by 16 pixels; ModifierKeys is compared for
                    // equality, so extra modifiers such as Shift fall through to zoom.
                    DrawnImageLocation = new Point((e.Delta <= 0) ? _drawnImageLocation.X - 16 : _drawnImageLocation.X + 16, _drawnImageLocation.Y);
                    Invalidate();
                }
                else // Just scrolling -> Zoom
                {
                    // Wheel zoom steps by 10% of the current percentage, rounded away from the
                    // current value so small zooms still move: 5% goes to 6% or 4%, 100% to 110%
                    // or 90%.
                    Zoom((e.Delta > 0) ? (int)Math.Ceiling((double)_zoomPercentage * 1.1) : (int)Math.Floor((double)_zoomPercentage * 0.9), e.Location);
                }
            }
            return;
        }

        public void CenterImage()
        {
            // Ignore events when there is no image on display
            if (_sourceImage == null)
            {
                return;
            }

            DrawnImageLocation = new Point((Width / 2) - (_drawnImageSize.Width / 2), (Height / 2) - (_drawnImageSize.Height / 2));
            Invalidate();
        }

        public void FillImage()
        {
            // Ignore events when there is no image on display
            if (_sourceImage == null)
            {
                return;
            }

            // Ignore events when the size is zero
            if (Height < 1 || Width < 1)
            {
                return;
            }

            // Store the previous image size
            Size previousImageSize = _drawnImageSize;

            // Calculate the sacled size
            decimal horizontalRatio = (decimal)_sourceImage.Width / Width;
            decimal verticalRatio = (decimal)_sourceImage.Height / Height;
            decimal scalingRatio = Math.Max(horizontalRatio, verticalRatio);

            // Fill divides by the larger ratio, so an image smaller than the control is scaled up:
            // 400x200 in 800x800 becomes 800x400 at 200%.
            Size scaledImageSize = new Size((int)(_sourceImage.Width / scalingRatio), (int)(_sourceImage.Height / scalingRatio));

            // Set the result to the actual displaying variable
            _drawnImageSize = scaledImageSize;
            _zoomPercentage = (decimal)_drawnImageSize.Width / _sourceImage.Width * 100;

            CenterImage();
            Invalidate();

            // Fire image size changed event if the size really changed
            if (_drawnImageSize != previousImageSize)
            {
                ImageSizeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public void FitImage()
        {

            // Ignore events when there is no image on display
            if (_sourceImage == null)
            {
                return;
            }

            // Ignore events when the size is zero
            if (Height < 1 || Width < 1)
            {
                return;
            }

            // Store the previous image size
            Size previousImageSize = _drawnImageSize;

            // Calculate the sacled size
            Size scaledImageSize = _sourceImage.Size;
            decimal scalingRatio = 1;
            // Fit only ever shrinks; an image already inside the control stays at 100%.
            if (_sourceImage.Width > Width || _sourceImage.Height > Height)
            {
                decimal horizontalRatio = (decimal)_sourceImage.Width / Width;
                decimal verticalRatio = (decimal)_sourceImage.Height / Height;
                scalingRatio = Math.Max(horizontalRatio, verticalRatio);

                scaledImageSize = new Size((int)(_sourceImage.Width / scalingRatio), (int)(_sourceImage.Height / scalingRatio));
            }

            // Set the result to the actual displaying variable
            _drawnImageSize = scaledImageSize;
            _zoomPercentage = (decimal)_drawnImageSize.Width / _sourceImage.Width * 100;

            // Centering
            DrawnImageLocation = new Point((Width / 2) - (_drawnImageSize.Width / 2), (Height / 2) - (_drawnImageSize.Height / 2));

            Invalidate();

            // Fire image size changed event if the size really changed
            if (_drawnImageSize != previousImageSize)
            {
                ImageSizeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
        private void Zoom(decimal zoomPercentage)
        {
            // Avoid zooming without fixed point, zoom with center as fixed point automatically
            Point Center = new Point(Width / 2, Height / 2);
            Zoom(zoomPercentage, Center);
        }

        // zoomPercentage is capped at 7500 (7500%)
        private void Zoom(decimal zoomPercentage, Point fixedPoint)
        {
            // Zoom mode validation
            if (zoomPercentage <= 0 && zoomPercentage < _zoomPercentage)
            {
                return;
            }

            // Once either drawn side is under 64 pixels, further zoom-out is refused so the image
            // cannot shrink to nothing.
            if (_drawnImageSize.Width < 64 || _drawnImageSize.Height < 64)
            {
                if (zoomPercentage < this._zoomPercentage)
                {
                    return;
                }
            }

            // Zoom-in is capped at 7500%; a request above the cap while already there still resets
            // to 7500.
            if (zoomPercentage >= 7500 && zoomPercentage > _zoomPercentage)
            {
                zoomPercentage = 7500;
            }

            // If validation pass
            // Scaling for actual image to make things work
            var scalingRatio = zoomPercentage / 100;
            // Ratio of new to old zoom, e.g. 100% to 200% gives 2; the fixed point is scaled by it
            // so the pixel under it stays under it.
            var scalingFixedRatio = 1 - (_zoomPercentage - zoomPercentage) / _zoomPercentage;
            // Must run before the drawn size changes, since only the location is used and the
            // offset is measured from the old image origin.
            fixedPoint = PointToDrawnImage(fixedPoint);
            _drawnImageSize.Width = (int)(_sourceImage.Width * scalingRatio);
            _drawnImageSize.Height = (int)(_sourceImage.Height * scalingRatio);

            // Shift of the fixed point caused by scaling; at ratio 2 a point 50 pixels into the
            // image moves 50 further, so the location moves back 50.
            int newOffsetX = (int)(fixedPoint.X * scalingFixedRatio) - fixedPoint.X;
            int newOffsetY = (int)(fixedPoint.Y * scalingFixedRatio) - fixedPoint.Y;

            DrawnImageLocation = new Point(_drawnImageLocation.X - newOffsetX, _drawnImageLocation.Y - newOffsetY);
            // Stored after the offsets are computed because the ratio above reads the previous
            // percentage.
            _zoomPercentage = zoomPercentage;
            Invalidate();

            // Fire events
            ImageSizeChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ImageBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle || (e.Button == MouseButtons.Left && _spaceBarDown == true))
            {
                _grabbingPoint = PointToDrawnImage(e.Location);
                // Panning starts only when the press lands strictly inside the drawn image;
                // presses on the border row or column are ignored.
                if (_grabbingPoint.X > 0 && _grabbingPoint.Y > 0 && _grabbingPoint.X < _drawnImageSize.Width && _grabbingPoint.Y < _drawnImageSize.Height)
                {
                    _isPanning = true;
                    _useSampleImage = true;
                }
            }
        }

        private void ImageBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle || e.Button == MouseButtons.Left)
            {
                _isPanning = false;
                _useSampleImage = false;
                Invalidate();

                // return the corresponding cursor
                if (Cursor != Cursors.WaitCursor)
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private void ImageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isPanning)
            {
                // The location shifts by how far the pointer moved from the grabbed image point,
                // so that point stays under the cursor.
                Point newImageLocation = new Point(_drawnImageLocation.X + PointToDrawnImage(e.Location).X - _grabbingPoint.X,
                                                _drawnImageLocation.Y + PointToDrawnImage(e.Location).Y - _grabbingPoint.Y);
                DrawnImageLocation = newImageLocation;

                // image moved event
                ImageMoved?.Invoke(this, EventArgs.Empty);

                // override the default cursors
                Cursor = Cursors.SizeAll;

                // Refresh the control

                Invalidate();
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            // Refresh the control when the frame changed, which means there is an animating image in the control
            Invalidate();
        }

        private void ImageBox_OnSizeChanged(object sender, EventArgs e)
        {
            // Reapplies the current size mode so the image refits when the control resizes.
            SizeMode = SizeMode;
        }
        #endregion
        #region Overrides
        protected override void OnPaint(PaintEventArgs pe)
        {

            // Determine whether it should change the rendering flag
            pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;

            // Above 100% nearest-neighbour with half-pixel offset keeps pixels square and aligned
            // with the grid.
            if (_zoomPercentage > 100)
            {
                pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            }
            else
            {
                pe.Graphics.InterpolationMode = InterpolationMode.Default;
                pe.Graphics.PixelOffsetMode = PixelOffsetMode.Default;
            }

            ImageAnimator.UpdateFrames();

            Image displayingImage = _sourceImage;

            // higher performance rendering under following conditions
            if (_useSampleImage || (_sampleImage != null && _drawnImageSize.Width <= _sampleImage.Width && _drawnImageSize.Height <= _sampleImage.Height))
            {
                displayingImage = _sampleImage;
            }

            // Basic image
            if (displayingImage != null)
            {
                pe.Graphics.DrawImage(displayingImage, _drawnImageLocation.X, _drawnImageLocation.Y, _drawnImageSize.Width, _drawnImageSize.Height);
            }

            // Drawing holes
            using SolidBrush holeBrush = new SolidBrush(BackColor);
            pe.Graphics.FillRectangle(holeBrush,
                0,
                0,
                _drawnImageLocation.X,
                Height);

            pe.Graphics.FillRectangle(holeBrush,
                _drawnImageLocation.X,
                0,
                _drawnImageSize.Width,
                _drawnImageLocation.Y);

            pe.Graphics.FillRectangle(holeBrush,
                _drawnImageLocation.X,
                _drawnImageLocation.Y + _drawnImageSize.Height,
                _drawnImageSize.Width,
                Height - (_drawnImageLocation.Y + _drawnImageSize.Height));

            pe.Graphics.FillRectangle(holeBrush,
                _drawnImageLocation.X + _drawnImageSize.Width,
                0,
                Width - (_drawnImageLocation.X + _drawnImageSize.Width),
                Height);

            // Draw pixel grid

            using Pen whitePen = new Pen(PixelGridColor);

            // Ignore the line settings for zoom level is too low
            if (_zoomPercentage > 1000)
            {
                decimal scalingRatio = _zoomPercentage / 100;

                for (decimal x = 1;
                    x <= _drawnImageSize.Width;
                    x += scalingRatio)
                {
                    pe.Graphics.DrawLine(whitePen, (int)(_drawnImageLocation.X + x), _drawnImageLocation.Y, (int)(_drawnImageLocation.X + x), _drawnImageLocation.Y + _drawnImageSize.Height);
                }

                for (decimal y = 1;
                    y <= _drawnImageSize.Height;
                    y += scalingRatio)
                {
                    pe.Graphics.DrawLine(whitePen, _drawnImageLocation.X, (int)(_drawnImageLocation.Y + y), _drawnImageLocation.X + _drawnImageSize.Width, (int)(_drawnImageLocation.Y + y));

                }

                // Draw the right and bottom bounds
                pe.Graphics.DrawLine(whitePen, _drawnImageLocation.X + _drawnImageSize.Width, _drawnImageLocation.Y, _drawnImageLocation.X + _drawnImageSize.Width, _drawnImageLocation.Y + _drawnImageSize.Height);
                pe.Graphics.DrawLine(whitePen, _drawnImageLocation.X, _drawnImageLocation.Y + _drawnImageSize.Height, _drawnImageLocation.X + _drawnImageSize.Width, _drawnImageLocation.Y + _drawnImageSize.Height);
            }
            base.OnPaint(pe);
        }
        #endregion

        #region Miscellaneous
        public Color GetPixelColorAtPoint(Point p)
        {
            var fullImagePoint = PointToFullImage(p);

            // Points outside the source bounds yield Color.Empty instead of letting GetPixel
            // throw.
            if (fullImagePoint.X >= _sourceImage.Width || fullImagePoint.Y >= _sourceImage.Height || fullImagePoint.X < 0 || fullImagePoint.Y < 0)
            {
                return Color.Empty;
            }

            // The cast requires the loaded image to be a Bitmap; a metafile would throw here.
            return ((Bitmap)_sourceImage).GetPixel(fullImagePoint.X, fullImagePoint.Y);
        }
        #endregion
    }
}
