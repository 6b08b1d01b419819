using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public delegate void SelectedIndexChangedEventHandler(object sender, IndexChangedEventArgs args);

    public class IndexChangedEventArgs : EventArgs
    {
        private int selectedIndex;

        public IndexChangedEventArgs(int selectedIndex)
        {
            this.selectedIndex = selectedIndex;
        }

        /// <summary>
        /// Zero-based position of the clicked entry in Items.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
        }
    }

    /// <summary>
    /// A list of Label entries inside a slide menu, shown one under another in the order they
    /// were added. A click on an entry raises SelectedIndexChanged.
    /// </summary>
    public class ListBoxEx : Panel
    {
        public event SelectedIndexChangedEventHandler SelectedIndexChanged;

        public ListBoxEx()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            AutoScroll = true;
        }

        /// <summary>
        /// The entries, in the order they were added.
        /// </summary>
        public ControlCollection Items
        {
            get { return Controls; }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            BaseMenu menu = Parent as BaseMenu;
            if (menu != null)
            {
                // Fills the menu's inner panel, below its title, with BaseMenu's 9-pixel bottom
                // margin.
                Location = menu.InnerBorderPosition;
                Size = new Size(menu.ClientSize.Width - 2 * Left, menu.ClientSize.Height - Top - 9);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Click += new EventHandler(Item_Click);
            LayoutItems();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            e.Control.Click -= new EventHandler(Item_Click);
            LayoutItems();
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            LayoutItems();
        }

        private void LayoutItems()
        {
            int top = AutoScrollPosition.Y;
            foreach (Control item in Controls)
            {
                item.SetBounds(0, top, ClientSize.Width, item.PreferredSize.Height);
                top += item.Height;
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, new IndexChangedEventArgs(Controls.IndexOf((Control)sender)));
            }
        }
    }
}
