using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class MainTabTests : ControlTest
    {
        private static MainTab Create(Form form, params string[] names)
        {
            MainTab tab = new MainTab();
            tab.Size = new Size(400, 200);
            form.Controls.Add(tab);
            foreach (string name in names)
            {
                TabPage page = new TabPage();
                page.TabName = name;
                tab.Controls.Add(page);
            }
            return tab;
        }

        private static int TabFace(MainTab tab, int index)
        {
            return Paint(tab).GetPixel(index * 160 + 3, 3).ToArgb();
        }

        [Fact]
        public void SelectsATabOnClickAndShowsOnlyItsPage()
        {
            Form form = Host(new Control());
            MainTab tab = Create(form, "One", "Two", "Three");
            Assert.Equal(2, tab.SelectedIndex);
            int changed = -1;
            tab.TabPageChangedEvent += delegate(object sender, int index) { changed = index; };

            Call(tab, "OnMouseMove", Mouse(MouseButtons.None, 200, 10));
            Call(tab, "OnClick", EventArgs.Empty);
            Assert.Equal(1, tab.SelectedIndex);
            Assert.Equal(1, changed);
            Assert.False(tab.TabPages[0].Visible);
            Assert.True(tab.TabPages[1].Visible);
            Assert.False(tab.TabPages[2].Visible);

            Assert.Equal(Argb(MainTabRes.MainTab_F_M), TabFace(tab, 1));
            Assert.Equal(Argb(MainTabRes.MainTab_N_M), TabFace(tab, 0));
            Call(tab, "OnMouseMove", Mouse(MouseButtons.None, 10, 10));
            Assert.Equal(Argb(MainTabRes.MainTab_H_M), TabFace(tab, 0));
            Call(tab, "OnMouseDown", Mouse(MouseButtons.Left, 10, 10));
            Assert.Equal(Argb(MainTabRes.MainTab_P_M), TabFace(tab, 0));
            Call(tab, "OnMouseUp", Mouse(MouseButtons.Left, 10, 10));
            tab.TabPages[2].Enabled = false;
            Assert.Equal(Argb(MainTabRes.MainTab_D_M), TabFace(tab, 2));
            form.Close();
        }

        [Fact]
        public void ArrowKeysWrapAroundTheTabs()
        {
            Form form = Host(new Control());
            MainTab tab = Create(form, "One", "Two", "Three");
            tab.SelectedIndex = 0;
            tab.Focus();
            Application.DoEvents();
            Assert.True(tab.Focused);
            Call(tab, "ProcessDialogKey", Keys.Left);
            Assert.Equal(2, tab.SelectedIndex);
            Call(tab, "ProcessDialogKey", Keys.Down);
            Assert.Equal(0, tab.SelectedIndex);
            Call(tab, "ProcessDialogKey", Keys.Right);
            Assert.Equal(1, tab.SelectedIndex);
            form.Close();
        }

        [Fact]
        public void RemovingAPageSelectsTheFirst()
        {
            Form form = Host(new Control());
            MainTab tab = Create(form, "One", "Two", "Three");
            TabPage last = tab.TabPages[2];
            tab.Controls.Remove(tab.TabPages[1]);
            Assert.Equal(2, tab.TabPages.Count);
            Assert.Equal(0, tab.SelectedIndex);
            Assert.True(tab.TabPages[0].Visible);
            Assert.False(last.Visible);
            form.Close();
        }

        [Fact]
        public void HitTestsTabsAndShowsTheirNameAsTooltip()
        {
            Form form = Host(new Control());
            MainTab tab = Create(form, "One", "Two");
            Assert.Equal(1, tab.TestTab(new Point(170, 10)));
            Assert.Equal(0, tab.TestTab(new Point(0, 0)));
            Assert.Equal(-1, tab.TestTab(new Point(170, 100)));
            Assert.Equal(-1, tab.TestTab(new Point(330, 10)));

            Call(tab, "OnMouseMove", Mouse(MouseButtons.None, 170, 10));
            Call(tab, "tooltipTimer_Tick", null, EventArgs.Empty);
            Assert.Equal("Two", ((ToolTip)Field(tab, "tooltip")).GetToolTip(tab));
            form.Close();
        }

        [Fact]
        public void DesignerVerbsAddAndRemoveTabs()
        {
            DesignSurface surface = new DesignSurface();
            surface.BeginLoad(typeof(Form));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            MainTab tab = (MainTab)host.CreateComponent(typeof(MainTab));
            tab.Size = new Size(400, 200);
            IDesigner designer = host.GetDesigner(tab);
            Assert.False(designer.Verbs[1].Enabled);

            designer.Verbs[0].Invoke();
            designer.Verbs[0].Invoke();
            Assert.Equal(2, tab.TabPages.Count);
            Assert.Equal(1, tab.SelectedIndex);
            Assert.True(designer.Verbs[1].Enabled);

            designer.Verbs[1].Invoke();
            Assert.Equal(1, tab.TabPages.Count);
            Assert.Equal(0, tab.SelectedIndex);
            surface.Dispose();
        }
    }
}
