using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public delegate void TabPageChangedHandler(object sender, int index);

    /// <summary>
    /// A page of MainTab: added through MainTab.Controls.Add, shown while its tab is selected.
    /// </summary>
    [ToolboxItem(false)]
    public class TabPage : Panel
    {
        private string tabName = "";

        public TabPage()
        {
        }

        /// <summary>
        /// The text on this page's tab.
        /// </summary>
        public string TabName
        {
            get { return tabName; }
            set
            {
                tabName = value;
                if (Parent != null)
                    Parent.Invalidate();
            }
        }

        /// <summary>
        /// Moves the focus to the first control of the page that takes it.
        /// </summary>
        public void SetFocus()
        {
            SelectNextControl(null, true, true, true, false);
        }
    }

    /// <summary>
    /// The pages of a MainTab, in tab order.
    /// </summary>
    public class TabPageCollection : CollectionBase
    {
        public TabPage this[int index]
        {
            get { return (TabPage)List[index]; }
        }

        public int Add(TabPage page)
        {
            return List.Add(page);
        }

        public void Remove(TabPage page)
        {
            List.Remove(page);
        }

        public int IndexOf(TabPage page)
        {
            return List.IndexOf(page);
        }
    }
}
