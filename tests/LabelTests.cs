using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class LabelTests : ControlTest
    {
        private static readonly Color Icon = Color.FromArgb(200, 0, 0);

        /// <summary>
        /// The leftmost column where the label paints neither its background nor an icon.
        /// </summary>
        private static int TextStart(Label label)
        {
            Bitmap bmp = Paint(label);
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.ToArgb() != label.BackColor.ToArgb() && c.ToArgb() != Icon.ToArgb())
                        return x;
                }
            return -1;
        }

        [Fact]
        public void IndentsItsTextPastItsIcons()
        {
            Label label = new Label("Text", Flat(Icon, 16));
            label.Width = 200;
            Form form = Host(label);
            Bitmap bmp = Paint(label);
            Assert.Equal(Icon.ToArgb(), bmp.GetPixel(3, 8).ToArgb());
            // One icon: 16 + 3 for the icon, then the 6-pixel text gap.
            int start = TextStart(label);
            Assert.InRange(start, 25, 28);

            label.ImageCount = 7;
            Assert.Equal(3, label.ImageCount);
            Assert.InRange(TextStart(label), 63, 66);
            label.ImageCount = -2;
            Assert.Equal(0, label.ImageCount);
            Assert.InRange(TextStart(label), 6, 9);

            // A text alignment level indents by whole icon slots, whatever the count.
            label.TextAlignmentLevel = Label.AlignmentLevel.Level2;
            Assert.InRange(TextStart(label), 44, 47);

            // The default MiddleLeft centres the icon in a taller label.
            label.Height = 60;
            bmp = Paint(label);
            Assert.Equal(Icon.ToArgb(), bmp.GetPixel(3, 30).ToArgb());
            Assert.NotEqual(Icon.ToArgb(), bmp.GetPixel(3, 8).ToArgb());
            form.Close();
        }

        [Fact]
        public void DrawsItsTextInTheSkinColour()
        {
            Label label = new Label("IIII");
            label.Font = new Font(label.Font.FontFamily, 30, FontStyle.Bold);
            label.Size = new Size(200, 60);
            Form form = Host(label);
            Common.SkinStyle = Common.SkinEnum.Consumer;
            Assert.True(Contains(Paint(label), Common.consumerEnabledTextColor));
            Common.SkinStyle = Common.SkinEnum.Commercial;
            Assert.True(Contains(Paint(label), Common.commercialEnabledTextColor));
            label.Enabled = false;
            Assert.True(Contains(Paint(label), Common.commonDisabledTextColor));
            // A colour of the caller's own is kept.
            label.Enabled = true;
            label.EnabledTextColor = Color.FromArgb(200, 0, 100);
            Assert.True(Contains(Paint(label), Color.FromArgb(200, 0, 100)));
            form.Close();

            // Without a parent, a transparent label still draws its text.
            Label loose = new Label("IIII");
            loose.Font = label.Font;
            loose.Size = label.Size;
            loose.BackColor = Color.Transparent;
            Assert.True(Contains(Paint(loose), Common.commercialEnabledTextColor));
        }

        [Fact]
        public void SizesItselfOnlyWhenAutoSizeAndSizable()
        {
            Label label = new Label("Some text");
            label.Size = new Size(20, 10);
            label.Sizable = true;
            Form form = Host(label);
            label.Text = "Some longer text";
            Assert.Equal(new Size(20, 10), label.Size);

            label.AutoSize = true;
            label.Text = "Some other text";
            int textWidth;
            using (Graphics g = label.CreateGraphics())
                textWidth = g.MeasureString(label.Text, label.Font).ToSize().Width;
            // With no icon set, the text and one pixel.
            Assert.Equal(textWidth + 1, label.Width);
            label.ImageCount = 2;
            label.RecalculateSize();
            // At Level0 the indent already holds the icons.
            Assert.Equal(44 + textWidth + 1, label.Width);
            form.Close();
        }

        [Fact]
        public void DrawsARuleOnlyWithoutAutoSize()
        {
            Label label = new Label("Text");
            label.AutoSize = true;
            label.DrawLine = true;
            Assert.False(label.DrawLine);

            label.AutoSize = false;
            label.DrawLine = true;
            label.Size = new Size(200, 24);
            Form form = Host(label);
            Assert.Equal(Color.FromArgb(32, 66, 95).ToArgb(), Paint(label).GetPixel(190, 24 - 4).ToArgb());
            form.Close();
        }

        [Fact]
        public void ShowsTheFullTextAsATooltipWhenClipped()
        {
            Label label = new Label("A text far too long for the label");
            label.Width = 40;
            Label fits = new Label("Fits");
            fits.Width = 200;
            Form form = Host(label);
            form.Controls.Add(fits);

            Call(fits, "OnMouseEnter", EventArgs.Empty);
            Assert.False(((Timer)Field(fits, "tooltipTimer")).Enabled);

            Call(label, "OnMouseEnter", EventArgs.Empty);
            Timer timer = (Timer)Field(label, "tooltipTimer");
            Assert.True(timer.Enabled);
            Call(label, "tooltipTimer_Tick", timer, EventArgs.Empty);
            Assert.False(timer.Enabled);
            Assert.Equal(label.Text, ((ToolTip)Field(label, "tooltip")).GetToolTip(label));
            form.Close();
        }
    }
}
