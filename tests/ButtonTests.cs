using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class ButtonTests : ControlTest
    {
        private static int Face(Button button)
        {
            // A point on the middle slice, clear of the text.
            return Paint(button).GetPixel(15, 3).ToArgb();
        }

        [Fact]
        public void ShowsTheFaceOfEachStateAndSkin()
        {
            Common.SkinStyle = Common.SkinEnum.Commercial;
            Button button = new Button();
            button.Text = "OK";
            Form form = Host(button);
            Assert.True(button.Focused);
            Assert.Equal(Argb(ButtonRes.Button_FM1), Face(button));
            Button other = new Button();
            form.Controls.Add(other);
            other.Focus();
            Assert.Equal(Argb(ButtonRes.Button_NM1), Face(button));

            Call(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Argb(ButtonRes.Button_HM1), Face(button));
            // Only the left button presses it.
            Call(button, "OnMouseDown", Mouse(MouseButtons.Right, 5, 5));
            Assert.Equal(Argb(ButtonRes.Button_HM1), Face(button));
            Call(button, "OnMouseDown", Mouse(MouseButtons.Left, 5, 5));
            Assert.Equal(Argb(ButtonRes.Button_PM1), Face(button));
            // Dragged out of the button while pressed, it shows hover again.
            Call(button, "OnMouseMove", Mouse(MouseButtons.Left, 200, 5));
            Assert.Equal(Argb(ButtonRes.Button_HM1), Face(button));
            Call(button, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Argb(ButtonRes.Button_NM1), Face(button));

            Common.SkinStyle = Common.SkinEnum.Consumer;
            Assert.Equal(Argb(ButtonRes.Button_NM), Face(button));
            button.Enabled = false;
            Assert.Equal(Argb(ButtonRes.Button_DM), Face(button));
            Common.SkinStyle = Common.SkinEnum.Commercial;
            form.Close();

            // Each read renders the slices anew and frees the ones it replaces.
            PropertyInfo faceNormal = typeof(Button).GetProperty("FaceNormal", BindingFlags.NonPublic | BindingFlags.Static);
            Bitmap slice = ((Bitmap[])faceNormal.GetValue(null, null))[1];
            faceNormal.GetValue(null, null);
            Assert.Throws<ArgumentException>(delegate { return slice.Width; });
        }

        [Fact]
        public void WidthGrowsIn52PixelStepsAndSnapsBack()
        {
            Button button = new Button();
            Form form = Host(button);
            button.Text = "OK";
            Assert.Equal(new Size(105, 26), button.Size);

            button.Text = "A much longer caption on this button";
            TextFormatFlags flags = TextFormatFlags.ExpandTabs | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            int needed = TextRenderer.MeasureText(button.Text, button.Font, Size.Empty, flags).Width + 4;
            Assert.Equal(0, (button.Width - 105) % 52);
            Assert.True(button.Width >= needed && button.Width - 52 < needed);

            int width = button.Width;
            button.Width = 400;
            Assert.Equal(width, button.Width);

            button.AutoResizeWithText = false;
            button.Width = 350;
            Assert.Equal(350, button.Width);
            form.Close();
        }

        [Fact]
        public void DrawsTheIconOfItsState()
        {
            Color disabled = Color.FromArgb(1, 2, 3), hover = Color.FromArgb(4, 5, 6), pressed = Color.FromArgb(7, 8, 9), normal = Color.FromArgb(10, 11, 12);
            Button button = new Button();
            button.Text = "Go";
            button.ButtonIcon = new Bitmap[] { Flat(disabled, 8), Flat(hover, 8), Flat(pressed, 8), Flat(normal, 8) };
            Form form = Host(button);
            Assert.True(Contains(Paint(button), normal));
            Call(button, "OnMouseEnter", EventArgs.Empty);
            Bitmap bmp = Paint(button);
            Assert.True(Contains(bmp, hover));
            Assert.False(Contains(bmp, normal));
            Call(button, "OnMouseLeave", EventArgs.Empty);

            // Widened after its text was set, the text still sits just left of the icon.
            button.AutoResizeWithText = false;
            button.Width = 300;
            bmp = Paint(button);
            int text = bmp.Width;
            for (int x = 0; x < bmp.Width && text == bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == Color.White.ToArgb())
                        text = x;
            Assert.InRange(text, 120, 150);

            button.Enabled = false;
            Assert.True(Contains(Paint(button), disabled));
            form.Close();
        }

        [Fact]
        public void ClipsItsCornersOnATranslucentParent()
        {
            Button button = new Button();
            Assert.Null(button.Region);
            button.DocksOnTranslucentParent = true;
            Assert.True(button.Region.IsVisible(52, 12));
            Assert.False(button.Region.IsVisible(1, 0));
            Assert.False(button.Region.IsVisible(0, 12));
            Assert.False(button.Region.IsVisible(52, 24));
        }
    }
}
