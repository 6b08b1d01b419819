using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    partial class MainTab
    {
        /// <summary>
        /// Draws the tab at index into tabs[index]: the left, middle and right slices of its state,
        /// then its TabName. The state is taken in this order: disabled, pressed, hover, selected
        /// (the focused slices, with a focus rectangle while the control has focus), normal. An
        /// index of -1 draws nothing.
        /// </summary>
        protected virtual void drawTab(Graphics g, int index)
        {
            if (index < 0 || tabs == null || index >= tabs.Length || index >= TabPages.Count)
                return;

            bool enabled = Enabled && TabPages[index].Enabled;
            Bitmap left, middle, right;
            if (!enabled)
            {
                left = TabDisabledL; middle = TabDisabledM; right = TabDisabledR;
            }
            else if (index == pressedIndex)
            {
                left = TabPressedL; middle = TabPressedM; right = TabPressedR;
            }
            else if (index == hoveredIndex)
            {
                left = TabHoverL; middle = TabHoverM; right = TabHoverR;
            }
            else if (index == selectedIndex)
            {
                left = TabFocusedL; middle = TabFocusedM; right = TabFocusedR;
            }
            else
            {
                left = TabNormalL; middle = TabNormalM; right = TabNormalR;
            }

            Rectangle rect = tabs[index];
            g.DrawImage(left, rect.X, rect.Y, left.Width, rect.Height);
            g.DrawImage(middle, rect.X + left.Width, rect.Y, rect.Width - left.Width - right.Width, rect.Height);
            g.DrawImage(right, rect.Right - right.Width, rect.Y, right.Width, rect.Height);

            Color textColor = Common.commonDisabledTextColor;
            if (enabled)
                textColor = (Common.SkinStyle == Common.SkinEnum.Consumer) ? Common.consumerEnabledTextColor : Common.commercialEnabledTextColor;
            Rectangle textRect = new Rectangle(rect.X + tabPadding, rect.Y + textUpperPadding, rect.Width - (tabPadding << 1), rect.Height - textUpperPadding);
            using (SolidBrush brush = new SolidBrush(textColor))
            using (StringFormat format = Utility.Drawing.GetStringFormat(ContentAlignment.TopCenter))
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(TabPages[index].TabName, Font, brush, textRect, format);
            }

            if (index == selectedIndex && Focused)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(rect, -3, -3));
        }
    }
}
