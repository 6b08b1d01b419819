using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class MenuTests : ControlTest
    {
        [Fact]
        public void BaseMenuShowsAndHidesWithItsTitleHeaderAndInnerPanel()
        {
            BaseMenu menu = new BaseMenu();
            menu.Size = new Size(220, 200);
            menu.AppName = "Title";
            menu.ShowMenu(1u, BaseMenu.InsideLayout.Normal);
            Application.DoEvents();
            Assert.True(menu.Visible);
            // Without desktop composition the menu is opaque.
            Assert.Equal(1.0, menu.Opacity);

            Bitmap bmp = Paint(menu);
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(5, 33).ToArgb());
            Assert.Equal(menu.BackColor.ToArgb(), bmp.GetPixel(5, 40).ToArgb());
            Color inner = bmp.GetPixel(20, 70);
            Assert.True(inner.R > menu.BackColor.R + 20);
            int left = bmp.Width, right = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < 34; y++)
                    if (bmp.GetPixel(x, y).R > 128)
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                    }
            Assert.InRange((left + right) / 2, menu.Width / 2 - 3, menu.Width / 2 + 4);

            menu.HideMenu();
            Assert.False(menu.Visible);
            menu.ShowMenu(1u, BaseMenu.InsideLayout.None);
            Assert.Equal(menu.BackColor.ToArgb(), Paint(menu).GetPixel(20, 70).ToArgb());
            menu.Close();
        }

        [Fact]
        public void ReadyMenusOnlyWidenToFitTheirButtonsAndTitle()
        {
            MenuTYPE1 menu1 = new MenuTYPE1();
            Button open = (Button)Field(menu1, "button");
            // Its long title widened it; the shorter caption did not narrow it back.
            Assert.Equal("Open", open.Text);
            Assert.Equal(((Label)Field(menu1, "titleLabel")).Right + 15, menu1.Width);
            int width = menu1.Width;
            open.Text = "A far longer caption for the button, longer than the title of the menu";
            Assert.Equal(open.Right + 15, menu1.Width);
            open.Text = "Open";
            Assert.True(menu1.Width > width);

            MenuTYPE2 menu2 = new MenuTYPE2();
            Button bottom = (Button)Field(menu2, "bottomBtn");
            bottom.Text = "A far longer caption for the button";
            Assert.Equal(bottom.Right + 15, menu2.Width);
            MenuTYPE3 menu3 = new MenuTYPE3();
            menu3.ShowMenu(1u, BaseMenu.InsideLayout.Normal);
            Application.DoEvents();
            Assert.True(menu3.Visible);
            menu3.HideMenu();
            menu1.Dispose();
            menu2.Dispose();
            menu3.Dispose();
        }

        [Fact]
        public void MenuType4ListsEntriesReportsTheClickedOneAndEmptiesOnTitleClick()
        {
            MenuTYPE4 menu = new MenuTYPE4();
            menu.ShowMenu(1u, BaseMenu.InsideLayout.Normal);
            Application.DoEvents();
            ListBoxEx list = (ListBoxEx)Field(menu, "listbox");
            Assert.Equal(menu.InnerBorderPosition, list.Location);
            Assert.Equal(6, list.Items.Count);
            Assert.Equal("More...", list.Items[5].Text);
            for (int i = 1; i < list.Items.Count; i++)
                Assert.Equal(list.Items[i - 1].Bottom, list.Items[i].Top);

            string message = null;
            WhenDialogShows(delegate(object sender, EventArgs e)
            {
                message = (string)Field(sender, "m_strMessage");
                ((Form)sender).Close();
            });
            Call(list.Items[2], "OnClick", EventArgs.Empty);
            Assert.Equal("Item 2 is selected", message);

            Label title = (Label)Field(menu, "titleLabel");
            Call(title, "OnClick", EventArgs.Empty);
            Assert.Equal(0, list.Items.Count);
            Assert.StartsWith("1111", title.Text);
            // A second click finds the list empty.
            Call(title, "OnClick", EventArgs.Empty);
            Assert.Equal(0, list.Items.Count);
            menu.Close();
        }
    }
}
