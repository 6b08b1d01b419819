using System.Drawing;

namespace Framework.UIComponent
{
    /// <summary>
    /// A control that can leave its background unpainted and ask its parent to repaint the area
    /// behind it.
    /// </summary>
    public interface ITransparentUIComponent
    {
        bool SetTransparency { get; set; }
        void InvalidateParent();
    }

    /// <summary>
    /// A container that repaints the area behind a transparent child on request.
    /// </summary>
    public interface ITransparent
    {
        void OnPaint(Rectangle rect);
    }
}
