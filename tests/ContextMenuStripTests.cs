using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class ContextMenuStripTests : ControlTest
    {
        private static Bitmap Background(ContextMenuStrip menu)
        {
            Bitmap bmp = new Bitmap(menu.Width, menu.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                menu.Renderer.DrawToolStripBackground(new ToolStripRenderEventArgs(g, menu, new Rectangle(Point.Empty, menu.Size), Color.Empty));
            return bmp;
        }

        [Fact]
        public void ShowsCaptionTitleAndThemedItems()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            Assert.Equal("PlaceHolder", menu.Items[0].Name);
            ToolStripMenuItem item = (ToolStripMenuItem)menu.Items.Add("Item");
            item.Checked = true;
            ToolStripSeparator separator = new ToolStripSeparator();
            menu.Items.Add(separator);
            ToolStripMenuItem disabled = (ToolStripMenuItem)menu.Items.Add("Disabled");
            disabled.Enabled = false;
            Form form = Host(new Control());
            menu.Show(form, new Point(10, 10));
            Application.DoEvents();
            Assert.Equal(252, menu.MinimumSize.Width);

            Bitmap bmp = Background(menu);
            Color caption = ((Bitmap[])Field(menu, "captionImages"))[1].GetPixel(0, 0);
            Assert.Equal(caption.ToArgb(), bmp.GetPixel(200, 3).ToArgb());
            Assert.Equal(Argb(ContextMenuStripRes.MenuTitle), bmp.GetPixel(20, 10).ToArgb());
            Assert.Equal(Color.FromArgb(234, 234, 234).ToArgb(), bmp.GetPixel(50, menu.Height - 5).ToArgb());
            menu.UserDefinedTitle = true;
            Assert.Equal(caption.ToArgb(), Background(menu).GetPixel(20, 10).ToArgb());

            Call(item, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Color.FromArgb(119, 207, 247), item.BackColor);
            Call(item, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Color.FromArgb(234, 234, 234), item.BackColor);
            // An item chosen with the keys shows the hover colour too.
            item.Select();
            using (Graphics g = Graphics.FromImage(bmp))
                menu.Renderer.DrawMenuItemBackground(new ToolStripItemRenderEventArgs(g, item));
            Assert.Equal(Color.FromArgb(119, 207, 247).ToArgb(), bmp.GetPixel(item.ContentRectangle.X + 5, item.ContentRectangle.Y + 5).ToArgb());

            using (Graphics g = Graphics.FromImage(bmp))
            {
                ToolStripItemTextRenderEventArgs text = new ToolStripItemTextRenderEventArgs(g, item, "Item", item.ContentRectangle, Color.Red, item.Font, TextFormatFlags.Default);
                menu.Renderer.DrawItemText(text);
                Assert.Equal(Common.commercialEnabledTextColor, text.TextColor);
                text = new ToolStripItemTextRenderEventArgs(g, disabled, "Disabled", disabled.ContentRectangle, Color.Red, disabled.Font, TextFormatFlags.Default);
                menu.Renderer.DrawItemText(text);
                Assert.Equal(Common.commonDisabledTextColor, text.TextColor);

                g.Clear(Color.White);
                menu.Renderer.DrawItemCheck(new ToolStripItemImageRenderEventArgs(g, item, new Rectangle(0, 0, 16, 16)));
                menu.Renderer.DrawSeparator(new ToolStripSeparatorRenderEventArgs(g, separator, false));
            }
            Assert.Equal(Argb(ContextMenuStripRes.Check_P), bmp.GetPixel(8, 7).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(100, separator.Height / 2).ToArgb());
            menu.Dispose();
            form.Close();
        }

        [Fact]
        public void TakesItsMinimumWidthFromTheCaptionArt()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            Bitmap[] caption = (Bitmap[])Field(menu, "captionImages");
            Assert.Equal(caption[1].Width + caption[2].Width - 2, menu.MinimumSize.Width);
            Assert.Equal(menu.MinimumSize.Width, ContextMenuStrip.MinimumItemWidth);
        }

        [Fact]
        public void ASubMenuFollowsItsItemsEnabledState()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem parent = new ToolStripMenuItem("Parent");
            parent.DropDownItems.Add("Child");
            menu.Items.Add(parent);
            Form form = Host(new Control());
            menu.Show(form, new Point(10, 10));
            Application.DoEvents();
            parent.Enabled = false;
            Assert.False(parent.DropDown.Enabled);
            parent.Enabled = true;
            Assert.True(parent.DropDown.Enabled);
            menu.Dispose();
            form.Close();
        }
    }
}
