using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class ImageButtonTests : ControlTest
    {
        private static readonly Color Normal = Color.FromArgb(10, 20, 30), Hover = Color.FromArgb(40, 50, 60),
            Pressed = Color.FromArgb(70, 80, 90), Disabled = Color.FromArgb(100, 110, 120), Logo = Color.FromArgb(130, 140, 150);

        private static ImageButton Create()
        {
            ImageButton button = new ImageButton();
            button.NormalImage = Flat(Normal, 24);
            button.HoverImage = Flat(Hover, 24);
            button.PressedImage = Flat(Pressed, 24);
            button.DisabledImage = Flat(Disabled, 24);
            return button;
        }

        [Fact]
        public void ShowsTheImageOfItsStateWithTheLogoOverIt()
        {
            ImageButton button = Create();
            button.AppImage = Flat(Logo, 8);
            Form form = Host(button);
            Assert.Equal(new Size(24, 24), button.Size);
            Assert.Equal(Normal.ToArgb(), Paint(button).GetPixel(2, 2).ToArgb());
            // The logo is centred on the image, one pixel up and left.
            Assert.Equal(Logo.ToArgb(), Paint(button).GetPixel(8, 8).ToArgb());

            Call(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Hover.ToArgb(), Paint(button).GetPixel(2, 2).ToArgb());
            Call(button, "OnMouseDown", Mouse(MouseButtons.Left, 2, 2));
            Assert.Equal(Pressed.ToArgb(), Paint(button).GetPixel(2, 2).ToArgb());
            button.Enabled = false;
            Assert.Equal(Disabled.ToArgb(), Paint(button).GetPixel(2, 2).ToArgb());
            button.Enabled = true;
            Assert.Equal(Normal.ToArgb(), Paint(button).GetPixel(2, 2).ToArgb());
            form.Close();
        }

        [Fact]
        public void SizesItselfToTheImageAndItsText()
        {
            ImageButton button = Create();
            Form form = Host(button);
            button.Text = "Caption";
            Assert.Equal(new Size(24, 24), button.Size);

            button.TextVisible = true;
            Size text;
            using (Graphics g = button.CreateGraphics())
                text = g.MeasureString(button.Text, button.Font).ToSize();
            Assert.Equal(24 + text.Width + 1, button.Width);
            Assert.Equal(Math.Max(24, text.Height), button.Height);
            Assert.True(Contains(Paint(button), button.ForeColor));
            form.Close();
        }
    }
}
