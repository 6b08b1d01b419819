using System.Drawing;

namespace Framework.UIComponent
{
    [ToolboxBitmap(typeof(System.Windows.Forms.PictureBox))]
    public class PictureBox : System.Windows.Forms.PictureBox, ITransparentUIComponent
    {
        private bool transparency = false;

        public bool SetTransparency
        {
            get { return transparency; }
            set { transparency = value; }
        }

        public void InvalidateParent()
        {
            if (SetTransparency && Parent != null)
            {
                ITransparent parent = Parent as ITransparent;
                if (parent != null)
                {
                    parent.OnPaint(Bounds);
                }
            }
        }
    }
}
