using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Framework.UIComponent.Utility;

namespace Framework.UIComponent
{
    [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.RadioButton))]
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        // Offset between text and radio button
        private int textOffset = 6;
        // Offset between text and border
        private int textMargin = 2;

        // Width of radio button
        private int radioBtnBmpWidth = 13;
        // Flag indicating whether auto calculate size
        private bool autoResize = false;

        // Current state of current control
        private Common.ControlStateEnum currentState = Common.ControlStateEnum.NORMAL;

        // Color of normal text
        private Color enabledTextColor = Color.Empty;

        // Currently draw radio button picture
        private Bitmap radioBtnBmp = null;

        // Returned radio button picture according current statement while control is disabled
        private static Bitmap SelectedDisabledImage = Drawing.preRender(RadioButtonRes.RadioButtonD);

        // Returned check mark for selected radio button
        private static Bitmap RadioButtonCheckedImage = Drawing.preRender(RadioButtonRes.RadioButtonCheck);

        // Returned radio button picture according current statement
        private static Bitmap[] unselectedImages = null;
        /// <summary>
        /// The getter rebuilds all four entries on every access, so a skin change between paints is
        /// picked up; index 0 is normal, 1 hover, 2 pressed, 3 disabled, and that mapping must
        /// match the switch statements in OnPaint.
        /// </summary>
        private static Bitmap[] UnSelectedImages
        {
            get
            {
                if (unselectedImages == null)
                    unselectedImages = new Bitmap[4];
                if (unselectedImages != null)
                {
                    foreach (Bitmap image in unselectedImages)
                        if (image != null) image.Dispose();
                    // Only the Consumer skin uses the "1" image set; every other skin falls back
                    // to the default set.
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                    {
                        unselectedImages[2] = Drawing.preRender(RadioButtonRes.UnRadioButtonP);
                        unselectedImages[1] = Drawing.preRender(RadioButtonRes.UnRadioButtonH);
                        unselectedImages[0] = Drawing.preRender(RadioButtonRes.UnRadioButtonN);
                    }
                    else
                    {
                        unselectedImages[2] = Drawing.preRender(RadioButtonRes.UnRadioButtonP1);
                        unselectedImages[1] = Drawing.preRender(RadioButtonRes.UnRadioButtonH1);
                        unselectedImages[0] = Drawing.preRender(RadioButtonRes.UnRadioButtonN1);
                    }
                    // The disabled image is shared by both skins, so it is assigned outside the
                    // skin branch.
                    unselectedImages[3] = Drawing.preRender(RadioButtonRes.UnRadioButtonD);
                }
                return unselectedImages;
            }
        }

        #region Properties
        /// <summary>
        /// Get or set text color of current control
        /// </summary>
        public Color EnabledTextColor
        {
            get 
            {
                // Color.Empty marks "not set yet": the skin default is resolved on first read and
                // then cached, so a later skin change does not update it unless the property is
                // reset to Color.Empty.
                if (enabledTextColor == Color.Empty)
                {
                    enabledTextColor = Common.SkinStyle == Common.SkinEnum.Consumer ? Common.consumerEnabledTextColor : Common.commercialEnabledTextColor;
                }
                return enabledTextColor; 
            }
            set 
            { 
                enabledTextColor = value; 
            }
        }

        /// <summary>
        /// Get or set a flag indicating whether auto calculate size
        /// </summary>
        public bool AutoResize
        {
            get { return autoResize; }
            set
            {
                autoResize = value;
                if (autoResize)
                {
                    AutoCalculateSize();
                    Invalidate();
                }
            }
        }
        #endregion

        /// <summary>
        /// Auto calculate size of current control
        /// </summary>
        protected void AutoCalculateSize()
        {
            if (!autoResize)
            {
                return;
            }
            // Example: text measuring 60x15 with the defaults gives 60+13+6+50 = 129 wide and
            // 15+2*2 = 19 high.
            Size s = TextRenderer.MeasureText(this.Text, this.Font);
            s.Width += radioBtnBmpWidth + textOffset + 50;
            s.Height += 2 * textMargin;
            // The size is assigned only when it differs, because assigning it raises
            // OnSizeChanged, which calls back into this method; the check is what stops that loop.
            if (!s.Equals(this.Size))
            {
                this.Size = new Size(s.Width, s.Height);
            }
        }

        #region Constructors
        /// <summary>
        /// Initiates a new instance of RadioButton
        /// </summary>
        public RadioButton()
            : base()
        {
            SetStyle(ControlStyles.UserPaint, true);
            this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point);
            // A parent is not attached yet while the constructor runs, so in practice the common
            // back color is used here.
            this.BackColor = this.Parent != null ? this.Parent.BackColor : Common.commonBackColor;
            // Reading the property also seeds enabledTextColor.
            this.ForeColor = EnabledTextColor;
        }
        #endregion

        /// <summary>
        /// Occurs when current RadioButton control redraw itself
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Keeps the base control from resizing itself, so only AutoResize controls the size.
            this.AutoSize = false;
            SolidBrush brush;
            // A transparent back color is imitated by filling with the parent's color; without a
            // parent, the transparent color itself is used.
            if (BackColor != Color.Transparent || Parent == null)
            {
                brush = AllocatorSingleton.GetSolidBrush(BackColor);
            }
            else
            {
                brush = AllocatorSingleton.GetSolidBrush(Parent.BackColor);
            }
            Graphics g = e.Graphics;
            try
            {
                // GDI+ errors during the fill are swallowed so the radio image and text are still
                // drawn.
                g.FillRectangle(brush, e.ClipRectangle);
            }
            catch (ExternalException)
            {
            }
            // Brushes come from a shared allocator and must be returned after use, not disposed.
            AllocatorSingleton.ReturnSolidBrush(brush);
            if (Checked)
            {
                // A checked control reuses the unselected images as its base; the check mark is
                // overlaid afterwards.
                if (Enabled)
                {
                    switch (currentState)
                    {
                        case Common.ControlStateEnum.NORMAL:
                            {
                                radioBtnBmp = UnSelectedImages[0];
                            }
                            break;
                        case Common.ControlStateEnum.PRESSED:
                            {
                                radioBtnBmp = UnSelectedImages[2];
                            }
                            break;
                        case Common.ControlStateEnum.HOVER:
                            {
                                radioBtnBmp = UnSelectedImages[1];
                            }
                            break;
                    }
                }
                else
                {
                    radioBtnBmp = SelectedDisabledImage;
                }
                // The image is centered vertically: with Height 19 and a 13-pixel image the top is
                // (19-13)/2 = 3.
                g.DrawImage(radioBtnBmp, 0, (Height - radioBtnBmp.Height) / 2, radioBtnBmp.Width, radioBtnBmp.Height);
                if (Enabled)
                {
                    // The check mark uses the base image's vertical offset, so it lines up when
                    // both images share a height; disabled checked controls get no overlay because
                    // SelectedDisabledImage is used instead.
                    g.DrawImage(RadioButtonCheckedImage, 0, (Height - radioBtnBmp.Height) / 2, RadioButtonCheckedImage.Width, RadioButtonCheckedImage.Height);
                }
            }
            else
            {
                if (Enabled)
                {
                    switch (currentState)
                    {
                        case Common.ControlStateEnum.NORMAL:
                            {
                                radioBtnBmp = UnSelectedImages[0];
                            }
                            break;
                        case Common.ControlStateEnum.PRESSED:
                            {
                                radioBtnBmp = UnSelectedImages[2];
                            }
                            break;
                        case Common.ControlStateEnum.HOVER:
                            {
                                radioBtnBmp = UnSelectedImages[1];
                            }
                            break;
                    }
                }
                else
                {
                    // Index 3 is the disabled image, used only for unchecked disabled controls.
                    radioBtnBmp = UnSelectedImages[3];
                }
                g.DrawImage(radioBtnBmp, 0, (Height - radioBtnBmp.Height) / 2, radioBtnBmp.Width, radioBtnBmp.Height);
            }
            StringFormat stringFormat = Drawing.GetStringFormat(this.TextAlign);
            SolidBrush testBrush = Enabled ? AllocatorSingleton.GetSolidBrush(EnabledTextColor) : AllocatorSingleton.GetSolidBrush(Common.commonDisabledTextColor);
            // The text area starts after the image plus textOffset and fills the rest of the
            // width, e.g. 13+6 = 19 pixels from the left.
            g.DrawString(this.Text, this.Font, testBrush, new Rectangle(radioBtnBmp.Width + textOffset, 0, this.Width - radioBtnBmp.Width - textOffset, Height), stringFormat);
            // The StringFormat is owned here and disposed; the brush is returned to the pool
            // instead.
            stringFormat.Dispose();
            AllocatorSingleton.ReturnSolidBrush(testBrush);
        }

        /// <summary>
        /// Occurs when current control become focused
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is shown with the same image as mouse hover.
            currentState = Common.ControlStateEnum.HOVER;
            // Refresh paints synchronously, so the state change shows at once instead of waiting
            // for the next paint message.
            this.Refresh();
        }

        /// <summary>
        /// Occurs when current control lost focus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            currentState = Common.ControlStateEnum.NORMAL;
            this.Refresh();
        }

        /// <summary>
        /// Occurs when Text property of current control change
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            AutoCalculateSize();
        }

        /// <summary>
        /// Occurs when font property of current control change
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AutoCalculateSize();
        }

        /// <summary>
        /// Occurs when size of current control changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Guards the call so no size is measured unless AutoResize is on; when it is on, a
            // manual size change is overridden by the measured size.
            if (autoResize)
            {
                AutoCalculateSize();
            }
        }

        /// <summary>
        /// Occurs when enabled property of current control change
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Refresh();
        }

        /// <summary>
        /// Occurs when mouse hover current control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            currentState = Common.ControlStateEnum.HOVER;
            this.Refresh();
        }

        /// <summary>
        /// Occurs when mouse leave current control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            currentState = Common.ControlStateEnum.NORMAL;
            this.Refresh();
        }

        /// <summary>
        /// Occurs when mouse key down
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            currentState = Common.ControlStateEnum.PRESSED;
            this.Refresh();
        }

        /// <summary>
        /// Occurs when mouse key up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // After release the pointer is taken to still be over the control, so the state goes
            // back to hover, not normal.
            currentState = Common.ControlStateEnum.HOVER;
            this.Refresh();
        }
    }
}
