/*
 * Draws a skinned push button from three bitmap slices (a left cap, a stretched middle and a right
 * cap), chosen by a state machine that mouse events drive, and draws its text either alone or
 * beside an icon for each state. Mouse handlers assign AlririoButtonState, whose setter picks the
 * slice set through calculateButtonFace and rebuilds the clip region. OnPaint then picks the face
 * again, fills the background and draws the face and the text. The slice bitmaps live in static
 * arrays shared by every instance. While AutoResizeWithText is on, the width follows the text in
 * fixed steps from a standard size scaled by a DPI factor, and on a translucent parent the control
 * can cut triangular corners out of its Region.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using Framework.Utility;

namespace Framework.UIComponent
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public partial class Button : System.Windows.Forms.Button, ITransparentUIComponent
    {
        /// <summary>
        /// True between a left press (or re-entering while captured) and the click or a drag out of
        /// the client area; OnMouseMove uses it so one captured drag re-enters PRESSED only once.
        /// </summary>
        private bool canClick;
        /// <summary>
        /// Inset in pixels on every side of the text area; also added twice to the measured text
        /// width and height when auto sizing.
        /// </summary>
        private int textMargin;
        /// <summary>
        /// Pixels trimmed off the bottom of the client area before text and icon layout.
        /// </summary>
        private int bottomShadowHeight;
        /// <summary>
        /// Shift applied to the text rectangle while PRESSED; with (1,1) the text moves one pixel
        /// right and one down.
        /// </summary>
        private Point positionOffset;
        /// <summary>
        /// Unscaled base size; AutoCalculateSize multiplies it by factor and only grows the width
        /// from there.
        /// </summary>
        private Size sizeStandard;
        /// <summary>
        /// Destination rectangles for the three slices, filled by calcButtonRect from the current
        /// slice widths and the control size.
        /// </summary>
        private Rectangle rectLeft;
        private Rectangle rectRight;
        private Rectangle rectMid;
        /// <summary>
        /// Source rectangles inside each slice bitmap, filled by calculateButtonFace.
        /// </summary>
        private Rectangle mapLeftSrc;
        private Rectangle mapRightSrc;
        private Rectangle mapMidSrc;
        /// <summary>
        /// Text box filled by calcTextRect: client area minus the bottom shadow, inset by
        /// textMargin and shifted when pressed.
        /// </summary>
        private Rectangle rectText;
        private Color disabledTextColor = Color.Empty;
        /// <summary>
        /// Points at one of the static slice arrays, not a copy, so it always holds whatever
        /// bitmaps that getter loaded last.
        /// </summary>
        private Bitmap[] faces = null;

        // for transparent

        private bool isImageButton = false;

        /// <summary>
        /// When true and the button is not an image button, calcRegion clips the control to a
        /// region with cut corners and drawBG fills a dark backdrop first.
        /// </summary>
        private bool docksOnTranslucentParent = false;
        /// <summary>
        /// Size multiplier used by AutoCalculateSize; ScaleControl sets it to 1.25 when the system
        /// DPI setting is Normal_125.
        /// </summary>
        private double factor = 1;
        /// <summary>
        /// Static, so a change affects the icon-to-text gap of every Button.
        /// </summary>
        public static int textImageMargin = 3;
        private bool transparency = false;
        /// <summary>
        /// When true, OnPaint skips filling the background, and InvalidateParent forwards repaints
        /// to the parent.
        /// </summary>
        public bool SetTransparency { get { return transparency; } set { transparency = value; } }
        /// <summary>
        /// Does nothing unless transparency is on and the parent implements ITransparent; Bounds is
        /// given in the parent's coordinates.
        /// </summary>
        public void InvalidateParent()
        {
            if (SetTransparency && (Parent != null))
            {
                ITransparent parent = Parent as ITransparent;
                if (parent != null)
                {
                    parent.OnPaint(Bounds);
                }
            }
        }

        // for dpi
        private bool autoResize = true;

        /// <summary>
        /// The values serve as indices into every slice array, and Count sets the array length.
        /// </summary>
        private enum ButtonFaceSections
        {
            Left = 0,
            Middle = 1,
            Right = 2,
            Count = 3,
        }

        /// <summary>
        /// Static, so every Button instance shares the same arrays and bitmaps.
        /// </summary>
        private static Bitmap[] faceNormal = null;
        private static Bitmap[] faceDisabled = null;
        private static Bitmap[] faceHover = null;
        private static Bitmap[] faceFocused = null;
        private static Bitmap[] facePressed = null;

        /// <summary>
        /// Each read disposes the three current slices and replaces them, in the same array, with
        /// preRender results for the Consumer skin resources or, for any other skin, the "1"
        /// resources. Because the array object is kept, any instance whose faces field points here
        /// sees the new bitmaps.
        /// </summary>
        private static Bitmap[] FaceNormal
        {
            get
            {
                if (faceNormal == null) faceNormal = new Bitmap[(int)ButtonFaceSections.Count];

                if (faceNormal != null)
                {
                    foreach (Bitmap slice in faceNormal)
                        if (slice != null) slice.Dispose();
                    if (Common.SkinStyle == Common.SkinEnum.Consumer)
                    {
                        faceNormal[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_NL);
                        faceNormal[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_NM);
                        faceNormal[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_NR);
                    }
                    else
                    {
                        faceNormal[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_NL1);
                        faceNormal[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_NM1);
                        faceNormal[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_NR1);
                    }
                }

                return faceNormal;
            }
        }

        /// <summary>
        /// Same reload-on-every-read pattern as FaceNormal, using the disabled slice resources.
        /// </summary>
        private static Bitmap[] FaceDisabled
        {
            get
            {
                if (faceDisabled == null) faceDisabled = new Bitmap[(int)ButtonFaceSections.Count];

                if (faceDisabled != null)
                {
                    foreach (Bitmap slice in faceDisabled)
                        if (slice != null) slice.Dispose();
                    if (Common.SkinStyle == Common.SkinEnum.Consumer)
                    {
                        faceDisabled[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_DL);
                        faceDisabled[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_DM);
                        faceDisabled[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_DR);
                    }
                    else
                    {
                        faceDisabled[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_DL1);
                        faceDisabled[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_DM1);
                        faceDisabled[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_DR1);
                    }
                }

                return faceDisabled;
            }
        }

        /// <summary>
        /// Same reload-on-every-read pattern as FaceNormal, using the hover slice resources.
        /// </summary>
        private static Bitmap[] FaceHover
        {
            get
            {
                if (faceHover == null) faceHover = new Bitmap[(int)ButtonFaceSections.Count];

                if (faceHover != null)
                {
                    foreach (Bitmap slice in faceHover)
                        if (slice != null) slice.Dispose();
                    if (Common.SkinStyle == Common.SkinEnum.Consumer)
                    {
                        faceHover[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_HL);
                        faceHover[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_HM);
                        faceHover[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_HR);
                    }
                    else
                    {
                        faceHover[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_HL1);
                        faceHover[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_HM1);
                        faceHover[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_HR1);
                    }
                }
                return faceHover;
            }
        }

        /// <summary>
        /// Same reload-on-every-read pattern as FaceNormal, using the focused slice resources.
        /// </summary>
        private static Bitmap[] FaceFocused
        {
            get
            {
                if (faceFocused == null) faceFocused = new Bitmap[(int)ButtonFaceSections.Count];

                if (faceFocused != null)
                {
                    foreach (Bitmap slice in faceFocused)
                        if (slice != null) slice.Dispose();
                    if (Common.SkinStyle == Common.SkinEnum.Consumer)
                    {
                        faceFocused[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_FL);
                        faceFocused[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_FM);
                        faceFocused[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_FR);
                    }
                    else
                    {
                        faceFocused[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_FL1);
                        faceFocused[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_FM1);
                        faceFocused[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_FR1);
                    }
                }

                return faceFocused;
            }
        }

        /// <summary>
        /// Same reload-on-every-read pattern as FaceNormal, using the pressed slice resources.
        /// </summary>
        private static Bitmap[] FacePressed
        {
            get
            {
                if (facePressed == null) facePressed = new Bitmap[(int)ButtonFaceSections.Count];

                if (facePressed != null)
                {
                    foreach (Bitmap slice in facePressed)
                        if (slice != null) slice.Dispose();
                    if (Common.SkinStyle == Common.SkinEnum.Consumer)
                    {
                        facePressed[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_PL);
                        facePressed[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_PM);
                        facePressed[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_PR);
                    }
                    else
                    {
                        facePressed[(int)ButtonFaceSections.Left] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_PL1);
                        facePressed[(int)ButtonFaceSections.Middle] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_PM1);
                        facePressed[(int)ButtonFaceSections.Right] = Utility.Drawing.preRender(Framework.UIComponent.ButtonRes.Button_PR1);
                    }
                }
                return facePressed;
            }
        }

        private Color enabledTextColor = Color.Empty;
        public Color EnabledTextColor
        {
            get
            {
                // Color.Empty acts as "unset": storing Empty makes the next read return White.
                if (enabledTextColor == Color.Empty) enabledTextColor = Color.White;
                return enabledTextColor;
            }
            set
            {
                enabledTextColor = value;
                // Also pushed into ForeColor, because drawText paints enabled text with ForeColor.
                ForeColor = enabledTextColor;
            }
        }

        public bool DocksOnTranslucentParent
        {
            get { return docksOnTranslucentParent; }
            set
            {
                docksOnTranslucentParent = value;
                // Only a true value rebuilds the region; setting false leaves any Region that is
                // already in place.
                if (docksOnTranslucentParent) calcRegion();
            }
        }

        private int widthPadding = 0;

        #region Properties

        /// <summary>
        /// Icon per state for drawText: [0] is the fallback and also sets the layout width, [1]
        /// hover, [2] pressed, [3] enabled normal. Index 0 must hold a bitmap whenever the array is
        /// non-empty, because its Width is read.
        /// </summary>
        private Bitmap[] iconList = null;

        [Category("AlririoEmpowering")]
        public Bitmap[] ButtonIcon
        {
            get { return iconList; }
            set
            {
                iconList = value;
                Invalidate();
            }
        }

        [Category("AlririoEmpowering")]
        public Color DisableTextColor
        {
            get { return disabledTextColor; }
            set
            {
                disabledTextColor = value;
                Invalidate();
            }
        }

        [Category("AlririoEmpowering")]
        public bool AutoResizeWithText
        {
            get { return autoResize; }
            set
            {
                // Turning auto sizing off keeps the current size; only turning it on resizes at
                // once.
                autoResize = value;
                if (autoResize)
                {
                    AutoCalculateSize();
                    Invalidate();
                }
            }
        }

        TextRenderingHint textRenderingHint;
        [Category("AlririoEmpowering")]
        public TextRenderingHint TextRendering
        {
            get { return textRenderingHint; }
            set
            {
                textRenderingHint = value;
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// A true argument marks an image button: calculateButtonFace, calcButtonRect, calcRegion
        /// and AutoCalculateSize all return without work for it, so faces stays null and no slices
        /// are drawn.
        /// </summary>
        public Button(bool disableCalcRegion)
        {
            // for transparent

            isImageButton = disableCalcRegion;

            // for resource designer			
            InitializeComponent();

            // put any stuff under here.			
            AlririoButtonState = Common.ControlStateEnum.NORMAL;
            // Setting AlririoButtonState just above loads the face slices first, and
            // calcButtonRect and the paint path read them.
            disabledTextColor = Color.FromArgb(90, 90, 90);
            textMargin = 2;
            bottomShadowHeight = 2;
            positionOffset = new Point(1, 1);
            Size = new Size(105, 26);
            sizeStandard = new Size(105, 26);
            // Step by which AutoCalculateSize widens the button until the text fits.
            widthPadding = (int)(52);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            ForeColor = EnabledTextColor;
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Attached after the initial Size assignment, so that assignment does not run
            // Button_SizeChanged.
            SizeChanged += new EventHandler(Button_SizeChanged);
        }

        public Button()
            : this(false)
        {
        }

        #region Layout part
        private GraphicsPath topLeft = null;
        private GraphicsPath topRight = null;
        private GraphicsPath bottomLeft = null;
        private GraphicsPath bottomRight = null;

        /// <summary>
        /// Drops the cached corner paths so that genExcludePath rebuilds them for the new size. The
        /// region is rebuilt before base raises SizeChanged, whose handler may set Size again
        /// through AutoCalculateSize. That nested call stops because the width then already
        /// matches.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (topLeft != null)
            {
                topLeft.Dispose();
                topRight.Dispose();
                bottomLeft.Dispose();
                bottomRight.Dispose();
            }
            topLeft = null;
            topRight = null;
            bottomLeft = null;
            bottomRight = null;
            calcRegion();
            Invalidate();
            base.OnSizeChanged(e);
        }

        private bool scaled = false;
        /// <summary>
        /// factor is assigned after the base call, so it affects later AutoCalculateSize runs, not
        /// any size changes the base scaling itself triggers.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            scaled = true;
            if (Framework.Utility.eAPHelper.GetDPISetting() == Framework.Library.Enum.DPISetting.Normal_125)
            {
                if (scaled)
                {
                    this.factor = 1.25;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Adds four quarter arcs clockwise from the top-left, each in a box 2*cornerRadius square
        /// inset by margin. For (0,0,105,26) with radius 4 and margin 1, the top-left arc box is at
        /// (1,1) and the top-right one at x = 105 - 1 - 8 = 96.
        /// </summary>
        private GraphicsPath RoundedRectangle(Rectangle boundingRect, int cornerRadius, int margin)
        {
            GraphicsPath roundRect = new GraphicsPath();

            roundRect.AddArc(boundingRect.X + margin, boundingRect.Y + margin, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundRect.AddArc(boundingRect.X + boundingRect.Width - margin - cornerRadius * 2, boundingRect.Y + margin, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundRect.AddArc(boundingRect.X + boundingRect.Width - margin - cornerRadius * 2, boundingRect.Y + boundingRect.Height - margin - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundRect.AddArc(boundingRect.X + margin, boundingRect.Y + boundingRect.Height - margin - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundRect.CloseFigure();

            return roundRect;
        }

        /// <summary>
        /// Builds the clip region only for non-image buttons on a translucent parent; the old
        /// Region is disposed and cleared before a new one replaces it.
        /// </summary>
        private void calcRegion()
        {
            if (isImageButton || !docksOnTranslucentParent)
            {
                return;
            }

            if (Region != null)
            {
                this.Region.Dispose();
                this.Region = null;
            }

            if (this.Region == null)
            {
                if (this.Region == null)
                {
                    // For a 105x26 button this is (1,0,104,23): one column off the left, one off
                    // the right and three rows off the bottom.
                    Rectangle PanelWindowRect = new Rectangle(1, 0, this.Width - 2, this.Height - 3);
                    Region r = new Region(PanelWindowRect);

                    this.genExcludePath();

                    r.Exclude(topLeft);
                    r.Exclude(topRight);
                    r.Exclude(bottomLeft);
                    r.Exclude(bottomRight);

                    this.Region = r;
                }
            }
        }

        /// <summary>
        /// Builds the four corner triangles only when one of them is missing, so after the first
        /// call they are reused until OnSizeChanged clears them.
        /// </summary>
        private void genExcludePath()
        {
            if (topLeft == null || topRight == null || bottomLeft == null || bottomRight == null)
            {
                int m = 3;
                int n = 5;

                topLeft = new System.Drawing.Drawing2D.GraphicsPath();
                topRight = new System.Drawing.Drawing2D.GraphicsPath();
                bottomLeft = new System.Drawing.Drawing2D.GraphicsPath();
                bottomRight = new System.Drawing.Drawing2D.GraphicsPath();

                topLeft.Reset();
                topRight.Reset();
                bottomLeft.Reset();
                bottomRight.Reset();

                // Top triangles have legs of m = 3 pixels: (0,0), (3,0), (0,3) on the left,
                // mirrored from Width on the right.
                topLeft.AddLine(0, 0, m, 0);
                topLeft.AddLine(m, 0, 0, m);
                topLeft.AddLine(0, m, 0, 0);

                topRight.AddLine(this.Width, 0, this.Width - m, 0);
                topRight.AddLine(this.Width - m, 0, this.Width, m);
                topRight.AddLine(this.Width, m, this.Width, 0);

                // Bottom triangles have legs of n = 5 pixels. The left one sits on y = Height -
                // 1.5 and the right one on y = Height - 2; for Height 26 that is 24.5 and 24.
                bottomLeft.AddLine(0, this.Height - 1.5f, 0, this.Height - 1.5f - n);
                bottomLeft.AddLine(0, this.Height - 1.5f - n, n, this.Height - 1.5f);
                bottomLeft.AddLine(n, this.Height - 1.5f, 0, this.Height - 1.5f);

                bottomRight.AddLine(this.Width, this.Height - 2, this.Width - n, this.Height - 2);
                bottomRight.AddLine(this.Width - n, this.Height - 2, this.Width, this.Height - 2 - n);
                bottomRight.AddLine(this.Width, this.Height - 2 - n, this.Width, this.Height - 2);
            }
        }
        #endregion

        #region Drawing part

        /// <summary>
        /// Slice rectangles are refreshed first. AutoCalculateSize may then set Size, which raises
        /// the size handlers and redoes calcButtonRect for the new width before the text box is
        /// recomputed.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            calcButtonRect();
            AutoCalculateSize();
            calcTextRect();
            base.OnTextChanged(e);
        }

        /// <summary>
        /// A new font changes the measured text width, so the size may need to grow or shrink back.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            AutoCalculateSize();
            base.OnFontChanged(e);
        }

        /// <summary>
        /// Paints in a fixed order: the background fill (unless transparency is on), face
        /// selection, the slices and then the text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            if (!SetTransparency)
            {
                if (this.BackColor == Color.Transparent)
                {
                    // Replaces a Transparent BackColor with the parent's color for good, so the
                    // fill below paints a solid color.
                    if (this.Parent != null && this.BackColor != this.Parent.BackColor) this.BackColor = this.Parent.BackColor;
                }

                using (Brush b = new SolidBrush(this.BackColor))
                {
                    try
                    {
                        // A GDI+ ExternalException from the fill is swallowed, so painting goes on
                        // to the face and text.
                        g.FillRectangle(b, this.ClientRectangle);
                    }
                    catch (ExternalException e)
                    {
                        // swallow the exception if g.FillRectangle failed, but the application should continue to run
                    }
                }
            }

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Chosen again on every paint, so Focused and Enabled changes show without a state
            // change; each time this reloads the slice bitmaps through the Face getters.
            calculateButtonFace();

            drawBG(pe);
            drawText(pe);
        }
        #endregion

        #region Button step changes

        /// <summary>
        /// Releases capture and clears canClick before base raises Click, and leaves HOVER or
        /// NORMAL depending on where the cursor is now.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Capture = false;
            canClick = false;
            if (ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
            {
                AlririoButtonState = Common.ControlStateEnum.HOVER;
            }
            else
            {
                AlririoButtonState = Common.ControlStateEnum.NORMAL;
            }
            Invalidate();
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            AlririoButtonState = Common.ControlStateEnum.HOVER;
            Invalidate();
        }

        /// <summary>
        /// Only the left button arms a click and shows the pressed face; other buttons just run
        /// base handling.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (mevent.Button == MouseButtons.Left)
            {
                canClick = true;
                AlririoButtonState = Common.ControlStateEnum.PRESSED;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);
            Rectangle rect = this.ClientRectangle;
            if (rect.Contains(mevent.X, mevent.Y))
            {
                // Re-pressing happens only while the mouse is captured from an earlier press that
                // was dragged out; that drag left the state at HOVER with canClick false.
                if (AlririoButtonState == Common.ControlStateEnum.HOVER && Capture && !canClick)
                {
                    canClick = true;
                    AlririoButtonState = Common.ControlStateEnum.PRESSED;
                    Invalidate();
                }
            }
            else
            {
                // Dragging out while pressed falls back to the hover face and disarms canClick;
                // the button keeps capture.
                if (AlririoButtonState == Common.ControlStateEnum.PRESSED)
                {
                    canClick = false;
                    AlririoButtonState = Common.ControlStateEnum.HOVER;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Leaving always resets to NORMAL, even while a press is held.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            AlririoButtonState = Common.ControlStateEnum.NORMAL;
            Invalidate();
        }
        #endregion

        #region Mouse status events, and button states

        /// <summary>
        /// Each assignment reselects the face slices, and for non-image buttons it also rebuilds
        /// the region; calcRegion itself still returns early unless the button docks on a
        /// translucent parent.
        /// </summary>
        private Common.ControlStateEnum AlririoButtonState
        {
            get { return this.alririoButtonState; }
            set
            {
                this.alririoButtonState = value;
                calculateButtonFace();
                if (!isImageButton)
                    calcRegion();
            }
        }

        private Common.ControlStateEnum alririoButtonState;

        /// <summary>
        /// Picks the slice array for the state and then derives the destination and source
        /// rectangles. Image buttons return at once and keep faces null.
        /// </summary>
        private void calculateButtonFace()
        {
            if (isImageButton)
            {
                return;
            }
            switch (alririoButtonState)
            {
                // Only NORMAL looks at Enabled and Focused: disabled wins over focused. HOVER and
                // PRESSED use their own faces whether or not the control is enabled.
                case Common.ControlStateEnum.NORMAL:
                    /* Set face */
                    if (this.Enabled)
                    {
                        /* Focused */
                        if (this.Focused)
                        {
                            faces = FaceFocused;
                        }
                        else
                        {
                            faces = FaceNormal;
                        }
                    }
                    else
                    {
                        faces = FaceDisabled;
                    }
                    break;
                case Common.ControlStateEnum.HOVER:
                    /* Set face */
                    faces = FaceHover;
                    break;
                case Common.ControlStateEnum.PRESSED:
                    /* Set face */
                    faces = FacePressed;
                    break;
            }
            calcButtonRect();

            /* Set image map source rectangle */
            mapLeftSrc = new Rectangle(0, 0, faces[(int)ButtonFaceSections.Left].Width, faces[(int)ButtonFaceSections.Left].Height);
            // The middle source width is one pixel less than the bitmap, so its last column is
            // left out of the stretch across rectMid.
            mapMidSrc = new Rectangle(0, 0, faces[(int)ButtonFaceSections.Middle].Width - 1, faces[(int)ButtonFaceSections.Middle].Height);
            mapRightSrc = new Rectangle(0, 0, faces[(int)ButtonFaceSections.Right].Width, faces[(int)ButtonFaceSections.Right].Height);
        }

        /// <summary>
        /// The caps keep their bitmap widths and the middle fills the gap, all shifted one pixel
        /// right. If both caps were 5 wide on a 105-wide button, the left cap spans x 1 to 6, the
        /// middle 6 to 101 and the right cap 101 to 106.
        /// </summary>
        private void calcButtonRect()
        {
            if (!isImageButton)
            {
                rectLeft = new Rectangle(1, 0, faces[(int)ButtonFaceSections.Left].Width, this.Size.Height);
                rectRight = new Rectangle((this.Size.Width - faces[(int)ButtonFaceSections.Right].Width + 1), 0, faces[(int)ButtonFaceSections.Right].Width, this.Size.Height);
                rectMid = new Rectangle(faces[(int)ButtonFaceSections.Left].Width + 1, 0, (this.Size.Width - faces[(int)ButtonFaceSections.Left].Width - faces[(int)ButtonFaceSections.Right].Width), this.Size.Height);
            }
        }
        #endregion

        #region Draw functions
        /// <summary>
        /// The dark fill under the slices is drawn only when docking on a translucent parent,
        /// inside the cut region from calcRegion.
        /// </summary>
        protected void drawBG(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (docksOnTranslucentParent)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(39, 39, 39)))
                    g.FillRectangle(b, this.ClientRectangle);
            }

            /* Draw button face */
            if (faces != null && faces.Length == 3)
            {
                // Each slice is scaled from its source rectangle into its destination rectangle in
                // pixel units; the middle one is stretched horizontally.
                g.DrawImage(faces[(int)ButtonFaceSections.Left], rectLeft, mapLeftSrc, GraphicsUnit.Pixel);
                g.DrawImage(faces[(int)ButtonFaceSections.Middle], rectMid, mapMidSrc, GraphicsUnit.Pixel);
                g.DrawImage(faces[(int)ButtonFaceSections.Right], rectRight, mapRightSrc, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Two layouts: with icons, the text and icon are centered together as one block; without
        /// icons, the text alone is centered with GDI+ DrawString.
        /// </summary>
        protected void drawText(PaintEventArgs e)
        {
            TextFormatFlags flag = TextFormatFlags.ExpandTabs |
                TextFormatFlags.HorizontalCenter |
                TextFormatFlags.SingleLine |
                TextFormatFlags.VerticalCenter;
            // With auto sizing off the text may be wider than the button, so an ellipsis is
            // allowed.
            if (!autoResize)
                flag |= TextFormatFlags.WordEllipsis;
            Graphics g = e.Graphics;
            if (iconList != null && iconList.Length > 0)
            {
                Rectangle rect = new Rectangle(this.ClientRectangle.Location.X, this.ClientRectangle.Location.Y,
                    this.ClientRectangle.Size.Width, this.ClientRectangle.Size.Height - bottomShadowHeight);
                rect.Inflate(-1 * textMargin, -1 * textMargin);

                Size textSize = TextRenderer.MeasureText(Text, Font, Size.Empty, flag);
                // Centers a block that is text width + 1 + textImageMargin + icon width wide. On a
                // 105x26 client, the inset box is (2,2,101,20). With text 60 and icon 16, left = 2
                // + 50 - 30 - 1 - 8 - 1 = 12 and width = 80, so the block ends at 92.
                rect = new Rectangle(rect.Left + rect.Width / 2 - textSize.Width / 2 - textImageMargin / 2 - iconList[0].Width / 2 - 1, rect.Top, textSize.Width + 1 + textImageMargin + iconList[0].Width, rect.Height);

                Rectangle bgRect = new Rectangle(rect.Left, rect.Top, rect.Width - textImageMargin - iconList[0].Width+1, rect.Height);

                // Set text color
                if (AlririoButtonState == Common.ControlStateEnum.PRESSED)
                {
                    // Only the text shifts when pressed; the icon rectangle is computed from the
                    // unshifted rect.
                    bgRect.Offset(positionOffset);
                }
                Color textColor = Enabled ? ForeColor : disabledTextColor;
                TextRenderer.DrawText(g, Text, Font, bgRect, textColor, flag);

                // Draw buttons for icons/etc..
                Bitmap icon = iconList[0];
                // Falls back to iconList[0] when the state's entry is missing, and for NORMAL
                // while disabled.
                switch (AlririoButtonState)
                {
                    case Common.ControlStateEnum.NORMAL:
                        if (Enabled)
                        {
                            if (iconList.Length > 3)
                            {
                                icon = iconList[3];
                            }
                        }
                        break;
                    case Common.ControlStateEnum.HOVER:
                        if (iconList.Length > 1)
                        {
                            icon = iconList[1];
                        }
                        break;
                    case Common.ControlStateEnum.PRESSED:
                        if (iconList.Length > 2)
                        {
                            icon = iconList[2];
                        }
                        break;
                }

                if (icon != null)
                {
                    // Right-aligned in the block and vertically centered: in the example above, x
                    // = 92 - 16 = 76 and y = 2 + 10 - 8 = 4.
                    Rectangle iconRect = new Rectangle(rect.Right - icon.Width, rect.Top + rect.Height / 2 - icon.Height / 2, icon.Width, icon.Height);
                    Utility.Drawing.DrawTexture(g, iconRect, icon);
                }
            }
            else
            {
                Color textColor = Enabled ? ForeColor : disabledTextColor;
                //// Justify text-align
                StringFormat sFormat = new StringFormat();
                sFormat.Alignment = StringAlignment.Center;
                SolidBrush SolidColorBrush = new SolidBrush(textColor);
                // Horizontal centering comes from the Center alignment at Width/2; y leaves 2
                // pixels at the bottom. For Height 26 and a measured height of 16, y = (26 - 2 -
                // 16) / 2 = 4.
                g.DrawString(Text, Font, SolidColorBrush, new Point(Width / 2, (int)((Height - 2 - measureString(Text).Height) / 2)), sFormat);
                SolidColorBrush.Dispose();
                sFormat.Dispose();
            }
        }

        /// <summary>
        /// Measures with a Graphics created on the control, a 500-pixel maximum width, and trailing
        /// spaces counted.
        /// </summary>
        protected SizeF measureString(string t)
        {
            using (Graphics g = this.CreateGraphics())
            using (System.Drawing.StringFormat sFormat = new StringFormat())
            {
                sFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                return g.MeasureString(t, Font, 500, sFormat);
            }
        }
        #endregion

        /// <summary>
        /// Same inset as the icon layout in drawText, stored in rectText with the pressed offset
        /// already applied.
        /// </summary>
        private void calcTextRect()
        {
            rectText = new Rectangle(this.ClientRectangle.Location.X, this.ClientRectangle.Location.Y,
                this.ClientRectangle.Size.Width, this.ClientRectangle.Size.Height - bottomShadowHeight);

            rectText.Inflate(-1 * textMargin, -1 * textMargin);

            if (AlririoButtonState == Common.ControlStateEnum.PRESSED)
            {
                rectText.Offset(positionOffset);
            }
        }

        /// <summary>
        /// Widens from the scaled standard width in widthPadding steps until the padded text fits,
        /// and resets the height to the scaled standard height. Size is written only when the width
        /// differs.
        /// </summary>
        protected void AutoCalculateSize()
        {
            if (!autoResize || isImageButton)
                return;
            TextFormatFlags flag = TextFormatFlags.ExpandTabs |
                TextFormatFlags.HorizontalCenter |
                TextFormatFlags.SingleLine |
                TextFormatFlags.VerticalCenter;
            Size size = TextRenderer.MeasureText(Text, Font, Size.Empty, flag);
            size.Width = size.Width + 2 * textMargin;
            size.Height = size.Height + 2 * textMargin;
            int actualWidth = (int)(sizeStandard.Width * factor);
            // With text measuring 150, the padded width is 154; starting from 105, one step gives
            // 157, which fits. At factor 1.25 it starts from 131 and the height becomes 32.
            while (size.Width > actualWidth)
            {
                actualWidth += widthPadding;
            }
            if (Size.Width != actualWidth)
                this.Size = new Size(actualWidth, (int)(sizeStandard.Height * factor));
        }

        /// <summary>
        /// Runs after OnSizeChanged has rebuilt the region: the slice rectangles follow the new
        /// width, then auto sizing may round the width to its step again.
        /// </summary>
        private void Button_SizeChanged(object sender, EventArgs e)
        {
            calcButtonRect();
            if (autoResize)
                AutoCalculateSize();
        }
    }
}
