/*
 * Implements a transparent label that can draw up to two 16x16 icons side by side before its text.
 * ImageCount caps the icon count and fixes where the text starts; Image2's setter places the
 * second icon after the first. OnPaint grows the label to fit its text, centers the icons
 * vertically and draws the text without wrapping. WidthNeeded reports the width the icons and text
 * require.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Framework.UIComponent.Utility;

namespace Framework.UIComponent
{
    [ToolboxBitmap(typeof(Label))]
    class LabelInComboBox : Label
    {
        private int imageCount = 0;
        private int imageGap = 3;
        private int textGap = 6;
        private int widthNeeded = 0;
        /// <summary>
        /// Set to imageGap in the constructor, so the first icon starts 3 pixels in.
        /// </summary>
        private int image1LeftOffset = 0;      //maximum = 2
        private int image2LeftOffset = 0;
        private int textLeftOffset = 0;

        private Image image2 = null;        

        // separate control item and image item attributes
        internal ImageItem item = null; 

        // [Control Attributes]
        // image number
        [Category("AlririoEmpowering")]
        [Description("Number of images to display, maximum = 2")]
        public int ImageCount
        {
            get { return imageCount; }
            set
            {
                // Values above 2 are clamped; the text offset stays 0 until this setter runs.
                if (value > 2)
                {
                    value = 2;
                }

                imageCount = value;

                // Each icon takes 16 pixels plus the gap, then the text gap follows: 2 icons give
                // 2 * 19 + 6 = 44.
                textLeftOffset = (imageCount * (16 + imageGap)) + textGap;
            }
        }

        // image 2
        public Image Image2
        {
            get { return image2; }
            set 
            { 
                image2 = value;
                
                if (value != null)
                {
                    // The offset is only recalculated for a non-null image; with the defaults it
                    // is 3 + 16 + 3 = 22.
                    image2LeftOffset = image1LeftOffset + 16 + imageGap;                    
                }
            }
        }

        // width needed 
        public int WidthNeeded
        {
            get
            {
                int imageWith = (imageCount * (16 + imageGap)) + textGap;
                
                Size size = TextRenderer.MeasureText(this.Text, this.Font);
                
                // Uses the same icon formula plus 3 spare pixels; one icon and 80-pixel text need
                // 19 + 6 + 80 + 3 = 108.
                widthNeeded = imageWith + size.Width + 3;
                
                return widthNeeded;
            }
        }

        public LabelInComboBox()
        {
            this.Font = new Font("Segoe UI", 12, FontStyle.Regular, GraphicsUnit.Point);
            this.BackColor = Color.Transparent;
            this.ForeColor = (Common.SkinStyle == Common.SkinEnum.Consumer) ? Common.consumerEnabledTextColor : Common.commercialEnabledTextColor;
            this.TextAlign = ContentAlignment.MiddleLeft;

            image1LeftOffset = imageGap;
        }

        public void CalculateHeight()
        {
            Size size = TextRenderer.MeasureText(this.Text, this.Font);

            if (size.Height > this.Height)
            {
                this.Height = size.Height;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int topOffset = 0;
            Size size = TextRenderer.MeasureText(this.Text, this.Font);

            // Growing only, never shrinking, so the label stays at least as tall as its text.
            if (size.Height > this.Height)
            {
                this.Height = size.Height;
            }
            
            if (this.Height > 16)
            {
                // Centers the 16-pixel icons; a 30-pixel-tall label gives (30 - 16) / 2 = 7.
                topOffset = ( this.Height - 16 ) / 2;
            }

            Graphics g = e.Graphics;            
            
            // An icon is drawn only when ImageCount allows it and the image is set.
            if (imageCount > 0 && Image != null)
            {
                g.DrawImage(Image, image1LeftOffset, topOffset, 16, 16);              
            }

            if (imageCount > 1 && Image2 != null)
            {
                g.DrawImage(Image2, image2LeftOffset, topOffset, 16, 16);
            }
            
            using (Brush flagBrush = new SolidBrush(this.ForeColor))
            {
                // The text area starts after the icons, and its alignment comes from TextAlign
                // with wrapping turned off.
                Rectangle rect = new Rectangle(textLeftOffset, 0, this.Width - textLeftOffset, this.Height);
                StringFormat sFormat = Drawing.GetStringFormat(this.TextAlign);
                sFormat.FormatFlags |= StringFormatFlags.NoWrap;
                
                g.DrawString(this.Text, this.Font, flagBrush, rect, sFormat);
            }
        }
    }
}
