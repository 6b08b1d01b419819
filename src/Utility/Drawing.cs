using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Framework.UIComponent.Utility
{
    /// <summary>
    /// Helpers for drawing the skin art.
    /// </summary>
    public class Drawing
    {
        /// <summary>
        /// Returns a 32bpp premultiplied copy of the bitmap, the format GDI+ draws fastest.
        /// </summary>
        public static Bitmap preRender(Bitmap source)
        {
            Bitmap bmp = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
            }
            return bmp;
        }

        /// <summary>
        /// Fills the rectangle with the bitmap, tiled from the rectangle's top-left corner.
        /// </summary>
        public static void DrawTexture(Graphics g, Rectangle rect, Bitmap texture)
        {
            using (TextureBrush brush = new TextureBrush(texture, WrapMode.Tile))
            {
                brush.TranslateTransform(rect.X, rect.Y);
                g.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// A new StringFormat that places text as the ContentAlignment does.
        /// </summary>
        public static StringFormat GetStringFormat(ContentAlignment alignment)
        {
            StringFormat format = new StringFormat();
            // ContentAlignment holds one bit per cell: rows are 0x00F, 0x0F0 and 0xF00, columns
            // are the masks 0x111 (left), 0x222 (centre) and 0x444 (right).
            int value = (int)alignment;
            if ((value & 0x111) != 0)
                format.Alignment = StringAlignment.Near;
            else if ((value & 0x222) != 0)
                format.Alignment = StringAlignment.Center;
            else
                format.Alignment = StringAlignment.Far;

            if (value < 0x10)
                format.LineAlignment = StringAlignment.Near;
            else if (value < 0x100)
                format.LineAlignment = StringAlignment.Center;
            else
                format.LineAlignment = StringAlignment.Far;
            return format;
        }
    }
}
