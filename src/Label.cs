/*
 * Draws a WinForms label with up to three 16-pixel icons in a row before its text, and paints the
 * background, icons, text and an optional rule itself instead of leaving them to the base label.
 * The image setters, ImageCount and TextAlignmentLevel keep the icon x positions and textStartPos,
 * the left edge of the text, in step; OnPaint reads them, and CalculateTextRect sets the string
 * format and the icons' vertical offset before each draw. Text or font changes rerun the layout,
 * resize the control when AutoSize and Sizable are both on, and in transparent mode ask an
 * ITransparent parent to repaint the area underneath. Hovering over text wider than the control
 * starts a two-second timer that then shows the full text as a tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Framework.Utility;

namespace Framework.UIComponent
{
    /// <summary>
    /// Label.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public class Label : System.Windows.Forms.Label, ITransparentUIComponent
    {
        #region Public Property

        /// <summary>
        /// When true, OnPaint fills no background unless a BackgroundImage is set, and
        /// InvalidateParent passes repaints on to the parent, which draws what shows through.
        /// </summary>
        private bool transparency = false;

        public bool SetTransparency
        {
            get
            {
                return transparency;
            }
            set
            {
                transparency = value;
            }
        }

        /// <summary>
        /// redraw parent
        /// </summary>
        public void InvalidateParent()
        {
            // Only a parent implementing ITransparent is told; other parents get no call. Bounds
            // is in parent coordinates, so the parent repaints just the area this label covers.
            if (SetTransparency && Parent != null)
            {
                ITransparent parent = Parent as ITransparent;
                if (parent != null)
                {
                    parent.OnPaint(this.Bounds);
                }
            }
        }

        /// <summary>
        /// Gates only whether hovering starts the tooltip timer; turning it off does not clear
        /// tooltip text already set by an earlier tick.
        /// </summary>
        private bool toolTipEnabled = true;
        public bool ToolTipEnabled
        {
            get
            {
                return toolTipEnabled;
            }
            set
            {
                toolTipEnabled = value;
            }
        }

        /// <summary>
        /// Color.Empty means not yet chosen: the getter then takes the current skin's enabled
        /// colour from Common and caches it, so a later skin change is not picked up unless
        /// Color.Empty is assigned again.
        /// </summary>
        private Color enabledTextColor = Color.Empty;
        public Color EnabledTextColor
        {
            get
            {
                if (enabledTextColor == Color.Empty)
                {
                    enabledTextColor = Common.SkinStyle == Common.SkinEnum.Consumer ? Common.consumerEnabledTextColor : Common.commercialEnabledTextColor;
                }
                return enabledTextColor;
            }
            set
            {
                // Setting also pushes the colour into ForeColor, which OnPaint uses while the
                // label is enabled.
                enabledTextColor = value;
                ForeColor = enabledTextColor;
            }
        }

        /// <summary>
        /// Number of icon slots in use, 0 to 3. Each slot is imageSize.Width + imageGap = 19 pixels
        /// wide.
        /// </summary>
        private int imageCount = 0;
        public int ImageCount
        {
            get
            {
                return imageCount;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected, so subtracting 1 at a
                // count of 0 leaves 0.
                if (value < 0)
                    value = 0;
                if (value > 3)
                    value = 3;
                // At Level0 the text follows the icons: with 2 images textStartPos = Left + 2 * 19
                // + 6 = 44. At any other level the indent comes from the level and the count is
                // ignored, so Level1 gives 19 + 6 = 25.
                if (textAlignmentLevel == AlignmentLevel.Level0)
                    textStartPos = ClientRectangle.Left + value * (imageSize.Width + imageGap) + textGap;
                else
                    textStartPos = (imageSize.Width + imageGap) * (int)textAlignmentLevel + textGap;
                imageCount = value;
            }
        }

        public Image Image
        {
            get
            {
                return firstImage;
            }
            // A null value takes one from ImageCount if an image was set. A non-null
            // value sets the count to exactly 1, even if a second or third image is present.
            set
            {
                if (value == null)
                {
                    if (firstImage != null)
                        ImageCount -= 1;
                    // Clears the local field and the base label's Image in one assignment.
                    firstImage = base.Image = null;
                }
                else
                {
                    ImageCount = 1;
                    firstImage = value;
                    base.Image = firstImage;
                    // The first slot sits imageGap from the left edge, so x = Left + 3.
                    firstImageStartPos = ClientRectangle.Left + imageGap;
                }
            }
        }

        public Image SecondImage
        {
            get
            {
                return secondImage;
            }
            set
            {
                // Clearing lowers the count by one only when an image was present; the remaining
                // icons keep their x positions.
                if (value == null)
                {
                    if (secondImage != null)
                        ImageCount -= 1;
                    secondImage = null;
                }
                else
                {
                    // Setting the second image forces the count to 2 even when no first image is
                    // set, so the text still leaves room for two slots.
                    ImageCount = 2;
                    secondImage = value;
                    // Computed after the count is 2: 16 + 3 * 2 = 22, one 19-pixel slot to the
                    // right of the first icon at 3.
                    secondImageStartPos = imageSize.Width + imageGap * ImageCount;
                }
            }
        }

        public Image ThirdImage
        {
            get
            {
                return thirdImage;
            }
            set
            {
                if (value == null)
                {
                    if (thirdImage != null)
                        ImageCount -= 1;
                    thirdImage = null;
                }
                else
                {
                    // Forces the count to 3 regardless of which other images are set.
                    ImageCount = 3;
                    thirdImage = value;
                    // 16 * 2 + 3 * 3 = 41, the next 19-pixel slot after 3 and 22.
                    thirdImageStartPos = imageSize.Width * (ImageCount - 1) + imageGap * ImageCount;
                }
            }
        }

        /// <summary>
        /// Draws a 2-pixel rule from the end of the text to the right edge near the bottom; the
        /// setter ignores changes while AutoSize is on, and OnPaint checks AutoSize again before
        /// drawing.
        /// </summary>
        private bool drawLine = false;
        public bool DrawLine
        {
            set
            {
                if (!this.AutoSize)
                {
                    drawLine = value;
                }
            }
            get
            {
                return drawLine;
            }
        }

        /// <summary>
        /// How far the text is indented, in icon slots. Level0 follows the actual image count;
        /// Level1 to Level3 fix the indent at 1 to 3 slots whether or not images are set.
        /// </summary>
        private AlignmentLevel textAlignmentLevel = AlignmentLevel.Level0;
        public AlignmentLevel TextAlignmentLevel
        {
            get
            {
                return textAlignmentLevel;
            }
            set
            {
                textAlignmentLevel = value;
                // Uses one formula for every level, so choosing Level0 here yields 6 until
                // ImageCount is assigned again and applies the image-based indent.
                textStartPos = (imageSize.Width + imageGap) * (int)textAlignmentLevel + textGap;
            }
        }

        /// <summary>
        /// Read by CalculateTextRect: true trims overflowing text with an ellipsis character, false
        /// draws it untrimmed.
        /// </summary>
        private bool ellipsisWord = false;
        public bool EllipsisWord
        {
            get
            {
                return ellipsisWord;
            }
            set
            {
                ellipsisWord = value;
            }
        }

        private bool sizable = false;
        /// <summary>
        /// Holds the size last worked out by RecalculateSize; it stays Size.Empty until that runs,
        /// and GetPreferredSize returns it only while Sizable is true.
        /// </summary>
        private Size sizableSize = Size.Empty;
        public bool Sizable
        {
            get
            {
                return sizable;
            }
            set
            {
                sizable = value;
            }
        }

        /// <summary>
        /// Width of Text in pixels measured with GDI+, plus 1, or 0 for empty text. Reading Handle
        /// creates the window handle if the control has none yet.
        /// </summary>
        public int MeasureStringLength
        {
            get
            {
                int length = 0;
                if (Text != "")
                {
                    Graphics gc = Graphics.FromHwnd(this.Handle);
                    try
                    {
                        if (gc != null)
                        {
                            length = gc.MeasureString(this.Text, Font).ToSize().Width;
                            // One extra pixel, matching the +1 added in RecalculateSize.
                            length++;
                        }
                    }
                    finally
                    {
                        if (gc != null)
                            gc.Dispose();
                    }
                }
                return length;
            }
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// Vertical offset shared by all three icons, set by CalculateTextRect from TextAlign and
        /// the client height.
        /// </summary>
        private int top = 0;
        /// <summary>
        /// Layout constants in pixels: 3 between icons, 6 between the last slot and the text, icons
        /// drawn at 16 by 16, giving 19 per slot.
        /// </summary>
        private int imageGap = 3;
        private int textGap = 6;
        private Size imageSize = new Size(16, 16);
        /// <summary>
        /// Left edge of the text box in OnPaint and the starting width in RecalculateSize; updated
        /// by ImageCount and TextAlignmentLevel.
        /// </summary>
        private int textStartPos = 0;
        /// <summary>
        /// X positions of the icons, set when each image is assigned; OnPaint draws only the
        /// non-null images.
        /// </summary>
        private int firstImageStartPos = 0;
        private int secondImageStartPos = 0;
        private int thirdImageStartPos = 0;

        private Image firstImage = null;
        private Image secondImage = null;
        private Image thirdImage = null;

        /// <summary>
        /// A single StringFormat reused for every paint and changed in place by CalculateTextRect;
        /// disposed in Dispose.
        /// </summary>
        private StringFormat stringFormat = null;
        private RectangleF textRectF = RectangleF.Empty;

        /// <summary>
        /// Created on first use inside components, so it is disposed together with the container.
        /// </summary>
        private ToolTip Tooltip
        {
            get
            {
                if (tooltip == null)
                    tooltip = new ToolTip(components);
                return tooltip;
            }
        }

        private ToolTip tooltip = null;
        /// <summary>
        /// One-shot two-second delay before the tooltip appears; MouseEnter starts it, and leaving,
        /// clicking or the tick itself stop it.
        /// </summary>
        private System.Windows.Forms.Timer tooltipTimer = null;

        /// <summary>
        /// Created by InitializeComponent; it must exist before the timer and tooltip are created
        /// in it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        public Label()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering hands all drawing to
            // OnPaint; SupportsTransparentBackColor allows BackColor to be Color.Transparent.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            // Handlers are attached before Font and Text are set, so those assignments already run
            // the layout and sizing in Label_TextFontChanged.
            this.FontChanged += new EventHandler(Label_TextFontChanged);
            this.TextChanged += new EventHandler(Label_TextFontChanged);
            this.Invalidated += new InvalidateEventHandler(Label_Invalidated);
            this.MouseEnter += new EventHandler(Label_MouseEnter);
            this.MouseLeave += new EventHandler(Label_MouseLeave);
            this.MouseDown += new MouseEventHandler(Label_MouseDown);

            Font = new Font("Segoe UI", 9.00f, FontStyle.Regular, GraphicsUnit.Point);
            // A newly constructed control has no parent yet, so this takes Common.commonBackColor.
            BackColor = Parent != null ? Parent.BackColor : Common.commonBackColor;
            // ForeColor is chosen once here; later Enabled changes are handled in OnPaint, which
            // swaps in the disabled colour.
            ForeColor = Enabled ? EnabledTextColor : Common.commonDisabledTextColor;
            TextAlign = ContentAlignment.MiddleLeft;

            tooltipTimer = new System.Windows.Forms.Timer(components);
            tooltipTimer.Interval = 2000;
            tooltipTimer.Tick += new EventHandler(tooltipTimer_Tick);

            // Ensures stringFormat exists and top is set even if no change event ran the layout
            // above.
            CalculateTextRect();
        }

        /// <summary>
        /// Same set-up as the parameterless constructor, with Text assigned after the handlers so
        /// the change lays out and sizes the label.
        /// </summary>
        public Label(string text)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            this.FontChanged += new EventHandler(Label_TextFontChanged);
            this.TextChanged += new EventHandler(Label_TextFontChanged);
            this.Invalidated += new InvalidateEventHandler(Label_Invalidated);
            this.MouseEnter += new EventHandler(Label_MouseEnter);
            this.MouseLeave += new EventHandler(Label_MouseLeave);
            this.MouseDown += new MouseEventHandler(Label_MouseDown);

            Font = new Font("Segoe UI", 9.00f, FontStyle.Regular, GraphicsUnit.Point);
            BackColor = Parent != null ? Parent.BackColor : Common.commonBackColor;
            ForeColor = Enabled ? EnabledTextColor : Common.commonDisabledTextColor;
            TextAlign = ContentAlignment.MiddleLeft;

            Text = text;

            tooltipTimer = new System.Windows.Forms.Timer(components);
            tooltipTimer.Interval = 2000;
            tooltipTimer.Tick += new EventHandler(tooltipTimer_Tick);

            CalculateTextRect();
        }

        /// <summary>
        /// Image is assigned before Text so that when TextChanged runs RecalculateSize,
        /// textStartPos already leaves room for the icon.
        /// </summary>
        public Label(string text, Image image)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            this.FontChanged += new EventHandler(Label_TextFontChanged);
            this.TextChanged += new EventHandler(Label_TextFontChanged);
            this.Invalidated += new InvalidateEventHandler(Label_Invalidated);
            this.MouseEnter += new EventHandler(Label_MouseEnter);
            this.MouseLeave += new EventHandler(Label_MouseLeave);
            this.MouseDown += new MouseEventHandler(Label_MouseDown);

            Font = new Font("Segoe UI", 9.00f, FontStyle.Regular, GraphicsUnit.Point);
            BackColor = Parent != null ? Parent.BackColor : Common.commonBackColor;
            ForeColor = Enabled ? EnabledTextColor : Common.commonDisabledTextColor;
            TextAlign = ContentAlignment.MiddleLeft;

            Image = image;
            Text = text;

            tooltipTimer = new System.Windows.Forms.Timer(components);
            tooltipTimer.Interval = 2000;
            tooltipTimer.Tick += new EventHandler(tooltipTimer_Tick);

            CalculateTextRect();
        }

        /// <summary>
        /// Images go in slot order; a non-null image2 forces the count to 2 even when image is
        /// null.
        /// </summary>
        public Label(string text, Image image, Image image2)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);


            InitializeComponent();

            this.FontChanged += new EventHandler(Label_TextFontChanged);
            this.TextChanged += new EventHandler(Label_TextFontChanged);
            this.Invalidated += new InvalidateEventHandler(Label_Invalidated);
            this.MouseEnter += new EventHandler(Label_MouseEnter);
            this.MouseLeave += new EventHandler(Label_MouseLeave);
            this.MouseDown += new MouseEventHandler(Label_MouseDown);

            Font = new Font("Segoe UI", 9.00f, FontStyle.Regular, GraphicsUnit.Point);
            BackColor = Parent != null ? Parent.BackColor : Common.commonBackColor;
            ForeColor = Enabled ? EnabledTextColor : Common.commonDisabledTextColor;
            TextAlign = ContentAlignment.MiddleLeft;

            Image = image;
            SecondImage = image2;
            Text = text;

            tooltipTimer = new System.Windows.Forms.Timer(components);
            tooltipTimer.Interval = 2000;
            tooltipTimer.Tick += new EventHandler(tooltipTimer_Tick);

            CalculateTextRect();
        }

        /// <summary>
        /// A non-null image3 forces the count to 3; passing null for it leaves the count set by the
        /// first two.
        /// </summary>
        public Label(string text, Image image, Image image2, Image image3)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);


            InitializeComponent();

            this.FontChanged += new EventHandler(Label_TextFontChanged);
            this.TextChanged += new EventHandler(Label_TextFontChanged);
            this.Invalidated += new InvalidateEventHandler(Label_Invalidated);
            this.MouseEnter += new EventHandler(Label_MouseEnter);
            this.MouseLeave += new EventHandler(Label_MouseLeave);
            this.MouseDown += new MouseEventHandler(Label_MouseDown);

            Font = new Font("Segoe UI", 9.00f, FontStyle.Regular, GraphicsUnit.Point);
            BackColor = Parent != null ? Parent.BackColor : Common.commonBackColor;
            ForeColor = Enabled ? EnabledTextColor : Common.commonDisabledTextColor;
            TextAlign = ContentAlignment.MiddleLeft;

            Image = image;
            SecondImage = image2;
            ThirdImage = image3;
            Text = text;

            tooltipTimer = new System.Windows.Forms.Timer(components);
            tooltipTimer.Interval = 2000;
            tooltipTimer.Tick += new EventHandler(tooltipTimer_Tick);

            CalculateTextRect();
        }

        #endregion

        #region Events

        private void Label_VisibleChanged(object sender, EventArgs e)
        {
            this.InvalidateParent();
        }

        /// <summary>
        /// Runs on every Invalidate of this label, so in transparent mode each repaint of the label
        /// also repaints the parent area beneath it.
        /// </summary>
        private void Label_Invalidated(object sender, InvalidateEventArgs e)
        {
            this.InvalidateParent();
        }

        /// <summary>
        /// Order matters: format and icon offset first, then the new size, then the parent repaint
        /// over the updated bounds.
        /// </summary>
        private void Label_TextFontChanged(object sender, System.EventArgs e)
        {
            CalculateTextRect();
            RecalculateSize();
            this.InvalidateParent();
        }

        private void Label_MouseEnter(object sender, EventArgs e)
        {
            if (Visible && Enabled)
            {
                // The timer is armed only when the text would be clipped. At Level0 with one
                // image, 80-pixel text needs 81 + 6 + 19 = 106, so a 100-pixel-wide label starts
                // it.
                if (MeasureLabelSize().Width > Width && toolTipEnabled)
                {
                    tooltipTimer.Enabled = true;
                }
            }
        }

        private void Label_MouseLeave(object sender, EventArgs e)
        {
            if (Visible && Enabled)
            {
                // Cancels the pending delay if the pointer leaves before two seconds pass.
                tooltipTimer.Enabled = false;
            }
        }

        private void Label_MouseDown(object sender, MouseEventArgs e)
        {
            if (Visible && Enabled)
            {
                // A click also cancels the pending delay.
                tooltipTimer.Enabled = false;
            }
        }

        private void tooltipTimer_Tick(object sender, EventArgs e)
        {
            // Disabling first makes the timer fire once per hover; the tooltip then carries the
            // full Text.
            tooltipTimer.Enabled = false;
            Tooltip.SetToolTip(this, Text);
        }
        /// <summary>
        /// The width is textStartPos + measured text width + 1, and 19 per image above Level0. The
        /// height takes the measured text height. Nothing happens unless AutoSize and Sizable are
        /// true and Text is non-empty.
        /// </summary>
        public void RecalculateSize()
        {
            Size virtualSize = new Size(textStartPos, 0);
            if (AutoSize && Sizable && Text != "")
            {

                Graphics g = this.CreateGraphics();
                try
                {
                    if (g != null)
                    {
                        Size textSize = g.MeasureString(Text, Font).ToSize();
                        virtualSize.Width += textSize.Width + 1;
                        // Height starts at 0, so this test always passes and the height becomes
                        // the measured text height.
                        if (textSize.Height + 1 > virtualSize.Height)
                        {
                            virtualSize.Height = textSize.Height;
                        }
                    }
                }
                finally
                {
                    if (g != null)
                        g.Dispose();
                }

                // At Level0 textStartPos already counts the images.
                if (textAlignmentLevel != AlignmentLevel.Level0)
                    virtualSize.Width += (imageSize.Width + imageGap) * imageCount;
                // Stored so GetPreferredSize returns this size for later AutoSize layouts. Example
                // at Level1 with two images and 60-pixel text: 25 + 61 + 2 * 19 = 124.
                sizableSize = virtualSize;
                Size = virtualSize;
            }
        }

        /// <summary>
        /// While Sizable, AutoSize keeps the size RecalculateSize worked out, not the plain text
        /// size.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Until RecalculateSize has run, sizableSize is Empty and the base label's own
            // measurement is used.
            if (Sizable && sizableSize != Size.Empty)
                return sizableSize;
            return base.GetPreferredSize(proposedSize);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Updates the shared stringFormat in place and recomputes top, the icons' offset, for the
        /// alignment. OnPaint calls this before every draw, so ClientRectangle changes are picked
        /// up.
        /// </summary>
        private void CalculateTextRect()
        {
            // Created lazily because the first call can come from a FontChanged handler before the
            // constructor's own call.
            if (stringFormat == null)
                stringFormat = new StringFormat();

            // Trimming is refreshed on every call, so a new EllipsisWord value takes effect at the
            // next paint.
            stringFormat.Trimming = EllipsisWord ? StringTrimming.EllipsisCharacter : StringTrimming.None;

            // Alignment sets the horizontal placement and LineAlignment the vertical. Bottom and
            // Middle cases move the icons only when the client area is taller than an icon,
            // otherwise top keeps its previous value; MiddleLeft at height 30 gives top = (30 -
            // 16) / 2 = 7, BottomLeft gives 14.
            switch (TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    if (ClientRectangle.Height > imageSize.Height)
                        top = ClientRectangle.Height - imageSize.Height;
                    break;
                case ContentAlignment.MiddleCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    if (ClientRectangle.Height > imageSize.Height)
                        top = (ClientRectangle.Height - imageSize.Height) / 2;
                    break;
                case ContentAlignment.TopCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    top = ClientRectangle.Top;
                    break;
                case ContentAlignment.BottomLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    if (ClientRectangle.Height > imageSize.Height)
                        top = ClientRectangle.Height - imageSize.Height;
                    break;
                case ContentAlignment.MiddleLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    if (ClientRectangle.Height > imageSize.Height)
                        top = (ClientRectangle.Height - imageSize.Height) / 2;
                    break;
                case ContentAlignment.TopLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    top = ClientRectangle.Top;
                    break;
                case ContentAlignment.BottomRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    if (ClientRectangle.Height > imageSize.Height)
                        top = ClientRectangle.Height - imageSize.Height;
                    break;
                case ContentAlignment.MiddleRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    if (ClientRectangle.Height > imageSize.Height)
                        top = (ClientRectangle.Height - imageSize.Height) / 2;
                    break;
                case ContentAlignment.TopRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    top = ClientRectangle.Top;
                    break;
            }
        }
        #endregion

        #region Override Functions
        /// <summary>
        /// Paints the background, icons, text and optional rule in that order; the brush variable
        /// serves background and text and is disposed at the end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            SolidBrush brush = null;

            Graphics g = pe.Graphics;

            if (this.BackgroundImage != null)
            {
                // The image is tiled from the client origin; GDI+ failures while filling are
                // ignored so the icons and text are still drawn.
                TextureBrush tb = new TextureBrush(this.BackgroundImage, WrapMode.Tile);
                tb.TranslateTransform(this.ClientRectangle.X, this.ClientRectangle.Y);
                try
                {
                    g.FillRectangle(tb, this.ClientRectangle);
                }
                catch (ExternalException)
                {

                }
                tb.Dispose();
            }
            else
            {
                // In transparent mode nothing is filled here; the parent is asked to repaint this
                // area through InvalidateParent.
                if (!SetTransparency)
                {
                    if (this.BackColor == Color.Transparent)
                    {
                        // A Transparent BackColor is painted with the parent's colour. Without a
                        // parent, brush stays null here and nothing is filled.
                        if (Parent != null)
                            brush = new SolidBrush(this.Parent.BackColor);
                    }
                    else
                    {
                        brush = new SolidBrush(this.BackColor);
                    }
                    try
                    {
                        // Only the clip rectangle, the area being repainted, is filled.
                        if (brush != null)
                            g.FillRectangle(brush, pe.ClipRectangle);
                    }
                    catch (ExternalException)
                    {
                    }
                }
            }

            // Rerun before drawing so top follows the current client height and TextAlign.
            CalculateTextRect();

            if (firstImage != null)
                g.DrawImage(Image, firstImageStartPos, top, imageSize.Width, imageSize.Height);
            if (SecondImage != null)
                g.DrawImage(SecondImage, secondImageStartPos, top, imageSize.Width, imageSize.Height);
            if (thirdImage != null)
                g.DrawImage(thirdImage, thirdImageStartPos, top, imageSize.Width, imageSize.Height);
            // The text brush depends on the parent: a BaseMenu parent gets white text, any other
            // parent gets ForeColor, or the skin's colour while ForeColor is a skin's default, and
            // the disabled colour. With no parent, the background brush from above is kept; with
            // neither, the text takes ForeColor.
            if (Parent != null || brush == null)
            {
                BaseMenu items = Parent as BaseMenu;
                if (items == null)
                {
                    if (brush != null)
                        brush.Color = Enabled ? ForeColor : Common.commonDisabledTextColor;
                    else
                        brush = new SolidBrush(Enabled ? ForeColor : Common.commonDisabledTextColor);

                    // A ForeColor equal to either skin default is treated as the skin's colour, so
                    // the current SkinStyle decides; any other ForeColor is used as set.
                    if (ForeColor == Common.consumerEnabledTextColor || ForeColor == Common.commercialEnabledTextColor)
                    {
                        if (Common.SkinStyle == Common.SkinEnum.Consumer)
                            brush.Color = Enabled ? Common.consumerEnabledTextColor : Common.commonDisabledTextColor;
                        else
                            brush.Color = Enabled ? Common.commercialEnabledTextColor : Common.commonDisabledTextColor;
                    }
                }
                else
                {
                    if (brush != null)
                        brush.Dispose();
                    // Menu parents always get white text, whether enabled or not.
                    brush = new SolidBrush(Color.White);
                }
            }
            // The text box starts after the icons or indent and ends at the right edge.
            textRectF = new RectangleF(textStartPos, ClientRectangle.Top, ClientRectangle.Width - textStartPos, ClientRectangle.Height);
            // Every branch above leaves brush non-null here. The text box spans from textStartPos
            // to the right edge, for example from 44 with two icons at Level0.
            g.DrawString(this.Text, this.Font, brush, textRectF, stringFormat);

            if (!this.AutoSize && drawLine)
            {
                Size size = System.Windows.Forms.TextRenderer.MeasureText(this.Text, this.Font);
                // The rule starts where the measured text ends and runs to the right edge 4 pixels
                // above the bottom.
                int startLine = this.textStartPos + size.Width;
                Rectangle rect = new Rectangle(startLine, this.ClientRectangle.Bottom - 4, this.ClientSize.Width - startLine, 2);
                // The text brush is recoloured and reused for the pen, which is why this comes
                // after DrawString.
                brush.Color = Color.FromArgb(32, 66, 95);
                Pen pen = new Pen(brush, 2.00f);
                try
                {
                    g.DrawLine(pen, startLine, this.ClientRectangle.Bottom - 4, this.ClientRectangle.Width, this.ClientRectangle.Bottom - 4);
                }
                finally
                {
                    if (pen != null)
                        pen.Dispose();
                }
            }

            // Disposes whichever brush the branches above left in place.
            if (brush != null)
                brush.Dispose();
        }
        #endregion

        #region Measure Functions
        /// <summary>
        /// Width needed to show Text unclipped: text plus 1, the 6-pixel gap and the icon slots,
        /// counted by level or, at Level0, by ImageCount. The height is just the current Height.
        /// </summary>
        private Size MeasureLabelSize()
        {
            Size size = new Size(0, Height);
            size.Width += MeasureStringLength;
            size.Width += this.textGap;
            if (textAlignmentLevel != AlignmentLevel.Level0)
                size.Width += (this.imageGap + this.imageSize.Width) * (int)textAlignmentLevel;
            else
                size.Width += (this.imageGap + this.imageSize.Width) * this.ImageCount;
            return size;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // stringFormat is disposed whatever the disposing flag; components, holding the timer
            // and tooltip, only when disposing is true.
            if (stringFormat != null)
            {
                stringFormat.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Text indent in icon slots of 19 pixels; the integer value is the slot count used in the
        /// textStartPos and measurement formulas.
        /// </summary>
        public enum AlignmentLevel
        {
            Level0,
            Level1,
            Level2,
            Level3,
        }
    }
}
