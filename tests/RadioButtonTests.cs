/*
 * Checks how RadioButton paints and sizes itself. Each test hosts the control on a form and drives
 * it, either by calling its protected handlers by name or by setting properties. It then compares
 * pixels of the painted bitmap with the resource image expected for each state. Common.SkinStyle
 * is static shared state, so the tests set it before relying on it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class RadioButtonTests : ControlTest
    {
        /// <summary>
        /// Reads one pixel of the painted control, 6 pixels in and halfway down, as an ARGB integer
        /// so it can be compared with the Argb value of a state image.
        /// </summary>
        private static int Mark(RadioButton radio)
        {
            return Paint(radio).GetPixel(6, radio.Height / 2).ToArgb();
        }

        [Fact]
        public void ShowsTheImageOfItsStateAndTheCheckMark()
        {
            Common.SkinStyle = Common.SkinEnum.Commercial;
            RadioButton radio = new RadioButton();
            radio.Text = "Choice";
            Form form = Host(radio);
            Call(radio, "OnLostFocus", EventArgs.Empty);
            Assert.Equal(Argb(RadioButtonRes.UnRadioButtonN), Mark(radio));
            Call(radio, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Argb(RadioButtonRes.UnRadioButtonH), Mark(radio));
            Call(radio, "OnMouseDown", Mouse(MouseButtons.Left, 6, 6));
            Assert.Equal(Argb(RadioButtonRes.UnRadioButtonP), Mark(radio));
            Call(radio, "OnMouseLeave", EventArgs.Empty);

            // Only the skin changes here, with no new event, so a different image proves the
            // picture is picked from Common.SkinStyle at paint time. The skin is then set back
            // because the later checks expect Commercial images.
            Common.SkinStyle = Common.SkinEnum.Consumer;
            Assert.Equal(Argb(RadioButtonRes.UnRadioButtonN1), Mark(radio));
            Common.SkinStyle = Common.SkinEnum.Commercial;

            radio.Checked = true;
            Assert.Equal(Argb(RadioButtonRes.RadioButtonCheck), Mark(radio));
            radio.Enabled = false;
            Assert.Equal(Argb(RadioButtonRes.RadioButtonD), Mark(radio));
            radio.Checked = false;
            Assert.Equal(Argb(RadioButtonRes.UnRadioButtonD), Mark(radio));
            form.Close();

            // Each read renders the images anew and frees the ones it replaces.
            PropertyInfo images = typeof(RadioButton).GetProperty("UnSelectedImages", BindingFlags.NonPublic | BindingFlags.Static);
            Bitmap image = ((Bitmap[])images.GetValue(null, null))[0];
            images.GetValue(null, null);
            // Reading Width of a disposed Bitmap throws ArgumentException, which shows the image
            // from the first read was freed.
            Assert.Throws<ArgumentException>(delegate { return image.Width; });
        }

        [Fact]
        public void DrawsItsTextInTheSkinColourOnceTheColourIsReset()
        {
            Common.SkinStyle = Common.SkinEnum.Commercial;
            RadioButton radio = new RadioButton();
            radio.Text = "IIII";
            // The large bold text in a 200 by 60 control leaves broad text strokes in the bitmap
            // for Contains to find.
            radio.Font = new Font(radio.Font.FontFamily, 30, FontStyle.Bold);
            radio.Size = new Size(200, 60);
            radio.EnabledTextColor = Color.Empty;
            Form form = Host(radio);
            Assert.True(Contains(Paint(radio), Common.commercialEnabledTextColor));
            form.Close();
        }

        [Fact]
        public void AutoResizeFitsTheTextAndKeepsThatSize()
        {
            RadioButton radio = new RadioButton();
            radio.Text = "A longer choice";
            radio.Size = new Size(30, 10);
            Form form = Host(radio);
            Assert.Equal(new Size(30, 10), radio.Size);

            radio.AutoResize = true;
            Size text = TextRenderer.MeasureText(radio.Text, radio.Font);
            // The image, the text offset and 50 pixels beside the text; 2 pixels above and below.
            Size expected = new Size(text.Width + 13 + 6 + 50, text.Height + 4);
            // For example, text measured at 90 by 15 gives 90 + 13 + 6 + 50 = 159 by 15 + 4 = 19.
            Assert.Equal(expected, radio.Size);
            radio.Width = 300;
            // While AutoResize is on, a width set by hand is replaced by the fitted size.
            Assert.Equal(expected, radio.Size);
            form.Close();
        }
    }
}
