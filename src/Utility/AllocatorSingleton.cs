using System.Collections;
using System.Drawing;

namespace Framework.UIComponent.Utility
{
    /// <summary>
    /// A shared pool of brushes, so painting does not create a brush for every fill. A brush
    /// taken with GetSolidBrush goes back with ReturnSolidBrush instead of being disposed.
    /// </summary>
    public class AllocatorSingleton
    {
        private static Stack solidBrushes = new Stack();

        public static SolidBrush GetSolidBrush(Color color)
        {
            lock (solidBrushes)
            {
                if (solidBrushes.Count > 0)
                {
                    SolidBrush brush = (SolidBrush)solidBrushes.Pop();
                    brush.Color = color;
                    return brush;
                }
            }
            return new SolidBrush(color);
        }

        public static void ReturnSolidBrush(SolidBrush brush)
        {
            lock (solidBrushes)
            {
                solidBrushes.Push(brush);
            }
        }
    }
}
