using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent.Utility;

namespace Framework.UIComponent
{
    /// <summary>
    /// Base of the skinned bars: Bar_Paint draws the border, then the chunk, then the edge, each
    /// left to the derived bar.
    /// </summary>
    public class ProgressBar : UserControl
    {
        protected int minWidth = 0;
        protected int minHeight = 0;

        /// <summary>
        /// Indexes into the border image array.
        /// </summary>
        protected enum BarImageIndex
        {
            LeftIndex = 0,
            RightIndex = 1,
            MiddleIndex = 2,
        }

        protected void Bar_Paint(object sender, PaintEventArgs e)
        {
            DrawBorder(e);
            DrawChunk(e);
            DrawEdge(e);
        }

        protected virtual void DrawBorder(PaintEventArgs e)
        {
        }

        protected virtual void DrawChunk(PaintEventArgs e)
        {
        }

        protected virtual void DrawEdge(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Returns copies of the border images ready for drawing, in the same order.
        /// </summary>
        protected static Bitmap[] ConvertBarImage(Bitmap[] images)
        {
            Bitmap[] converted = new Bitmap[images.Length];
            for (int i = 0; i < images.Length; i++)
            {
                converted[i] = Drawing.preRender(images[i]);
            }
            return converted;
        }
    }
}
