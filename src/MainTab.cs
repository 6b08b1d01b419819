/*
 * Draws a skinned tab strip whose TabPage children are shown one at a time, and provides a
 * designer that adds and removes pages at design time. Adding or removing a TabPage child goes
 * through AddTabPage or RemoveTabPage, which call updateTab to lay out the tab rectangles, group
 * them in the page array and then set SelectedIndex. The SelectedIndex setter does most of the
 * work: it hides the old page, wraps the index, finds the group holding it, shows the new page,
 * raises TabPageChangedEvent and repaints. Mouse handlers track hoveredIndex and pressedIndex and
 * redraw single tabs, and a timer shows the hovered tab's name as a tooltip. Skin bitmaps are
 * static, loaded lazily and shared by every instance.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Reflection;
using System.Xml.Serialization;
using Framework.UIComponent.Utility;
using System.Drawing.Drawing2D;

namespace Framework.UIComponent
{
	[Designer(typeof(TabControlDesigner))]
	[ToolboxBitmapAttribute(typeof(TabControl))]
	public partial class MainTab : System.Windows.Forms.Control
	{
		/// <summary>
		/// Static caches for the left, middle and right pieces of each tab state, shared by all
		/// MainTab instances. Each stays null until its property is first read.
		/// </summary>
		private static Bitmap tabFocusedL = null;
		private static Bitmap tabFocusedM = null;
		private static Bitmap tabFocusedR = null;

		private static Bitmap tabHoverL = null;
		private static Bitmap tabHoverM = null;
		private static Bitmap tabHoverR = null;

		private static Bitmap tabNormalL = null;
		private static Bitmap tabNormalM = null;
		private static Bitmap tabNormalR = null;

		private static Bitmap tabPressedL = null;
		private static Bitmap tabPressedM = null;
		private static Bitmap tabPressedR = null;

        private static Bitmap tabDisabledL = null;
        private static Bitmap tabDisabledM = null;
        private static Bitmap tabDisabledR = null;

		/// <summary>
		/// Loads and pre-renders the piece the first time it is read. The skin variant is picked
		/// from Common.SkinStyle at that moment and then kept for the life of the process, so a
		/// later skin change does not reload it. The hover and pressed properties below work the
		/// same way.
		/// </summary>
		private static Bitmap TabFocusedL
		{
			get
			{
				if (tabFocusedL == null)
				{
                    if(Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabFocusedL = Utility.Drawing.preRender(MainTabRes.MainTab_F_L);
                    else
                        tabFocusedL = Utility.Drawing.preRender(MainTabRes.MainTab_F_L1);
				}
				return tabFocusedL;
			}
		}

		private static Bitmap TabFocusedM
		{
			get
			{
				if (tabFocusedM == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabFocusedM = Utility.Drawing.preRender(MainTabRes.MainTab_F_M);
                    else
                        tabFocusedM = Utility.Drawing.preRender(MainTabRes.MainTab_F_M1);
				}
				return tabFocusedM;
			}
		}

		private static Bitmap TabFocusedR
		{
			get
			{
				if (tabFocusedR == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabFocusedR = Utility.Drawing.preRender(MainTabRes.MainTab_F_R);
                    else
                        tabFocusedR = Utility.Drawing.preRender(MainTabRes.MainTab_F_R1);
				}
				return tabFocusedR;
			}
		}

		private static Bitmap TabHoverL
		{
			get
			{
				if (tabHoverL == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabHoverL = Utility.Drawing.preRender(MainTabRes.MainTab_H_L);
                    else
                        tabHoverL = Utility.Drawing.preRender(MainTabRes.MainTab_H_L1);
				}
				return tabHoverL;
			}
		}

		private static Bitmap TabHoverM
		{
			get
			{
				if (tabHoverM == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabHoverM = Utility.Drawing.preRender(MainTabRes.MainTab_H_M);
                    else
                        tabHoverM = Utility.Drawing.preRender(MainTabRes.MainTab_H_M1);
				}
				return tabHoverM;
			}
		}

		private static Bitmap TabHoverR
		{
			get
			{
				if (tabHoverR == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabHoverR = Utility.Drawing.preRender(MainTabRes.MainTab_H_R);
                    else
                        tabHoverR = Utility.Drawing.preRender(MainTabRes.MainTab_H_R1);
				}
				return tabHoverR;
			}
		}

		/// <summary>
		/// Normal and disabled pieces have a single resource each, so they do not depend on
		/// Common.SkinStyle.
		/// </summary>
		private static Bitmap TabNormalL
		{
			get
			{
				if (tabNormalL == null)
				{
					tabNormalL = Utility.Drawing.preRender(MainTabRes.MainTab_N_L);
				}
				return tabNormalL;
			}
		}

		private static Bitmap TabNormalM
		{
			get
			{
				if (tabNormalM == null)
				{
					tabNormalM = Utility.Drawing.preRender(MainTabRes.MainTab_N_M);
				}
				return tabNormalM;
			}
		}

		private static Bitmap TabNormalR
		{
			get
			{
				if (tabNormalR == null)
				{
                    tabNormalR = Utility.Drawing.preRender(MainTabRes.MainTab_N_R);
				}
				return tabNormalR;
			}
		}

		private static Bitmap TabPressedL
		{
			get
			{
				if (tabPressedL == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabPressedL = Utility.Drawing.preRender(MainTabRes.MainTab_P_L);
                    else
                        tabPressedL = Utility.Drawing.preRender(MainTabRes.MainTab_P_L1);
				}
				return tabPressedL;
			}
		}

		private static Bitmap TabPressedM
		{
			get
			{
				if (tabPressedM == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabPressedM = Utility.Drawing.preRender(MainTabRes.MainTab_P_M);
                    else
                        tabPressedM = Utility.Drawing.preRender(MainTabRes.MainTab_P_M1);
				}
				return tabPressedM;
			}
		}

		private static Bitmap TabPressedR
		{
			get
			{
				if (tabPressedR == null)
				{
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        tabPressedR = Utility.Drawing.preRender(MainTabRes.MainTab_P_R);
                    else
                        tabPressedR = Utility.Drawing.preRender(MainTabRes.MainTab_P_R1);
				}
				return tabPressedR;
			}
		}

        private static Bitmap TabDisabledL
        {
            get
            {
                if (tabDisabledL == null)
                {
                    tabDisabledL = Utility.Drawing.preRender(MainTabRes.MainTab_D_L);
                }
                return tabDisabledL;
            }
        }

        private static Bitmap TabDisabledM
        {
            get
            {
                if (tabDisabledM == null)
                {
                    tabDisabledM = Utility.Drawing.preRender(MainTabRes.MainTab_D_M);
                }
                return tabDisabledM;
            }
        }

        private static Bitmap TabDisabledR
        {
            get
            {
                if (tabDisabledR == null)
                {
                    tabDisabledR = Utility.Drawing.preRender(MainTabRes.MainTab_D_R);
                }
                return tabDisabledR;
            }
        }

		[Category("AlririoEmpowering"), Description("The collection of TabPges.")]
		public TabPageCollection TabPages
		{
			get
			{
				return tabPages;
			}
		}

		/// <summary>
		/// Setting this reruns updateTab, which raises any value below minWidthOfTab (120) to 120.
		/// </summary>
		[Category("AlririoEmpowering"), Description("The Width of Tabs.")]
		public int WidthOfTab
		{
			get
			{
				return widthOfTab;
			}
			set
			{
				widthOfTab = value;
				updateTab();
			}
		}

		/// <summary>
		/// A value smaller than the normal middle bitmap's height is raised to that height by
		/// updateTab.
		/// </summary>
		[Category("AlririoEmpowering"), Description("The Height of Tabs.")]
		public int HeightOfTab
		{
			get
			{
				return heigthOfTab;
			}
			set
			{
				heigthOfTab = value;
				updateTab();
			}
		}

		/// <summary>
		/// The setter wraps out-of-range values. With 3 tabs, 3 becomes 0 and -1 becomes 2, and
		/// this is how the arrow keys cycle. With no tabs the index becomes -1.
		/// </summary>
		[Category("AlririoEmpowering"), Description("Index of currently selected tab.")]
		public virtual int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				// Hides the currently shown page using the old index, before that index is
				// overwritten below.
				if (TabPages != null && selectedIndex != -1)
				{
					if (selectedIndex != -1 && selectedIndex < TabPages.Count)
						TabPages[selectedIndex].Visible = false;
				}
				// Clears the hover and pressed state so no tab keeps a highlight from before the
				// change.
				cleanUpAllControl();
				selectedIndex = value;
				// With no pages both indices reset to -1, and the event still fires, carrying -1.
				if (TabPages.Count <= 0)
				{
					selectedIndex = pageIndex = -1;
					Refresh();
					if(s != null)
						s(this, selectedIndex);
				}
				else
				{
					if (selectedIndex >= TabPages.Count)
						selectedIndex = 0;
					else if (selectedIndex < 0)
						selectedIndex = TabPages.Count - 1;
					// page is built by updateTab, and until it exists the selection stays at -1.
					if (page == null || page.Length == 0
						|| selectedIndex == -1)
					{
						selectedIndex = -1;
						pageIndex = -1;
					}
					else
					{
						if (TabPages.Count == 1)
							pageIndex = 0;
						else
						{
							// Walks the per-group tab counts in page to find the group holding
							// selectedIndex. Example: with page {4,3} and selectedIndex 5, group 0
							// covers 0 to 3 and group 1 covers 4 to 6, so the loop breaks at ii 1
							// and pageIndex becomes 1.
							int ii = 0, firstindex = 0;
							for (; ii < TabPages.Count; ii++)
							{
								int ttt = firstindex + page[ii];
								if (selectedIndex >= firstindex && selectedIndex < ttt)
									break;
								firstindex = ttt;
							}
							pageIndex = ii;
						}
					}
					if (selectedIndex != -1)
					{
						TabPages[selectedIndex].Visible = true;
					}
					
					// Subscribers run before the repaint below, with the new index.
					if(s != null)
						s(this, selectedIndex);
							
					// Paints immediately through a new Graphics instead of waiting for
					// invalidation.
					using (Graphics g = CreateGraphics())
						OnPaint(new PaintEventArgs(g, ClientRectangle));
				}
			}
		}

		protected override System.Windows.Forms.CreateParams CreateParams 
		{

			get 
			{
				// Adds one bit to the extended window style from the base CreateParams and keeps
				// the other flags as they are.
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x20; 
				return cp;
			}
		}

		/// <summary>
		/// Backing delegate for TabPageChangedEvent. The SelectedIndex setter invokes it directly.
		/// </summary>
		private TabPageChangedHandler s;

		[Category("AlririoEmpowering"), Description("This event is fired when tab index has been changed.")]
		public event TabPageChangedHandler TabPageChangedEvent
		{
			add 
			{
				// Adding and removing handlers both lock on the control instance, so they do not
				// run at the same time.
				lock (this) 
				{
					s += value;
				}
			}
			remove 
			{
				lock (this) 
				{
					s -= value;
				}
			}
			
		}

		protected const int minWidthOfTab = 120;
		/// <summary>
		/// hoveredIndex and pressedIndex hold tab indices, with -1 meaning none.
		/// </summary>
		protected int hoveredIndex = -1;
		/// <summary>
		/// These initializers read TabNormalM, so constructing the first MainTab loads that bitmap.
		/// </summary>
		protected int minHeightOfTab = TabNormalM.Height;
		protected System.Drawing.Rectangle next = new System.Drawing.Rectangle(0, 0, 0, 0);
		protected Bitmap offScreenBmp = null;
		/// <summary>
		/// page holds the number of tabs in each group, and pageIndex is the group currently drawn.
		/// </summary>
		protected int[] page = null;
		protected int pageIndex = -1;
		protected int pressedIndex = -1;
		protected System.Drawing.Rectangle prev = new System.Drawing.Rectangle(0, 0, 0, 0);
		protected int selectedIndex = -1;
		protected System.Drawing.Rectangle slash = new System.Drawing.Rectangle(0, 0, 0, 0);
		protected int tabPadding = 10;
		protected TabPageCollection tabPages = new TabPageCollection();
		/// <summary>
		/// One rectangle per TabPage, rebuilt by updateTab and used by TestTab for hit testing and
		/// by OnPaint for drawing.
		/// </summary>
		protected System.Drawing.Rectangle[] tabs = null;
		protected int textUpperPadding = 6;
		protected System.Drawing.Rectangle totalPage = new System.Drawing.Rectangle(0, 0, 0, 0);
		protected int widthOfTab = 160;
		protected int heigthOfTab = TabNormalM.Height;
		protected SizeF measureString(string t)
		{
			using (Graphics g = CreateGraphics())
			using (StringFormat format = new StringFormat())
			{
				// Counts trailing spaces in the measured width, and the layout width passed below
				// is 500.
				format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				return g.MeasureString(t, Font,500, format);
			}
		}
		/// <summary>
		/// Updates all tabs in the MainTab control.
		/// </summary>
		/// <remarks>
		/// This method should be called every time a the MainTab control is resized, or we want to force a complete update.
		/// Do not call this method unless required because of performance considerations.
		/// </remarks>
		public virtual void updateTab()
		{
			int perPageTabW = 0;
			if (widthOfTab < minWidthOfTab)
				widthOfTab = minWidthOfTab;
			// Assigning through HeightOfTab calls updateTab again. The nested call passes this
			// check because the height now equals the minimum.
			if (HeightOfTab < minHeightOfTab)
				HeightOfTab = minHeightOfTab;
			// TabPage正常長度(一個Page能放幾個tab)
			// Calculate each Tab's coordinate
			if (TabPages == null || TabPages.Count == 0)
			{
				pageIndex = -1;
				selectedIndex = -1;
				return;
			}
			// Each tab is placed right after the previous one, widthOfTab wide and HeightOfTab
			// tall. With widthOfTab 160 the X positions are 0, 160, 320 and so on.
			tabs = new Rectangle[TabPages.Count];
			int i = 0;
			for (; i < TabPages.Count; i++)
			{
				TabPage t = TabPages[i];
				//Fix the Tabe Name's Length
				SizeF sz = measureString(t.TabName);
				tabs[i] = new System.Drawing.Rectangle(i > 0 ? tabs[i - 1].X + tabs[i - 1].Width : 0, 0, (int)Math.Round(sz.Width) + (tabPadding << 1), minHeightOfTab);
				tabs[i].Width = widthOfTab;
				tabs[i].Height = HeightOfTab;
			}

			// Calculate each Tab's Page's coordinate
			int CurW = Width;
			if (perPageTabW < CurW)
			{
				page = new int[1];
				page[0] = TabPages.Count;
			}
			else
			{
				// Wraps tabs into groups. A tab that would overflow the remaining width starts a
				// new group at X 0, and the finished group's count is appended to page. Example:
				// Width 400 and three 160-wide tabs give page {2,1}, with the third tab moved to X
				// 0.
				int itemInLine = 0;
				CurW = Width;
				page = null;
				for (i = 0; i < TabPages.Count; i++)
				{
					if (CurW - tabs[i].Width < 0)
					{
						if (page == null || page.Length == 0)
						{
							page = new int[1];
							page[0] = itemInLine;
						}
						else
						{
							int[] p = new int[page.Length + 1];
							for (int ii = 0; ii < page.Length; ii++)
								p[ii] = page[ii];
							p[page.Length] = itemInLine;
							page = p;
						}
						itemInLine = 1;
						CurW = Width - tabs[i].Width;
						tabs[i].X = 0;
						continue;
					}
					CurW -= tabs[i].Width;
					itemInLine++;
					if (itemInLine == 1)
						tabs[i].X = 0;
					else
						tabs[i].X = tabs[i - 1].X + tabs[i - 1].Width;
				}
				// Appends the count of the last group. The array grows by copying into a new array
				// one slot longer.
				if (page == null || page.Length == 0)
				{
					page = new int[1];
					page[0] = itemInLine;
				}
				else
				{
					int[] p = new int[page.Length + 1];
					for (int ii = 0; ii < page.Length; ii++)
						p[ii] = page[ii];
					p[page.Length] = itemInLine;
					page = p;
				}
			}
			// Reassigning SelectedIndex, even to its own value, reruns the setter so the group,
			// page visibility, event and paint follow the new layout. An index outside the range
			// resets to 0.
			if (SelectedIndex < 0 || SelectedIndex >= TabPages.Count)
				SelectedIndex = 0;
			else
			{
				int ind = SelectedIndex;
				SelectedIndex = ind;
			}
		}

		/// <summary>
		/// After removal the layout is rebuilt and the first page is selected.
		/// </summary>
		protected virtual void RemoveTabPage(TabPage t)
		{
			if (t == null)
				return;
			// The selected page is hidden while its index still points at it.
			if (selectedIndex >= 0)
				TabPages[selectedIndex].Visible = false;
			TabPages.Remove(t);
			updateTab();
			SelectedIndex = 0;
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			// Only the exact TabPage type is handled here, so a subclass of TabPage takes the base
			// path like any other control. For a TabPage the base method is not called.
			if (e.Control.GetType() == (typeof(TabPage)))
			{
				RemoveTabPage((TabPage)e.Control);
			}
			else
				base.OnControlRemoved(e);
		}

		protected virtual void AddTabPage(TabPage t)
		{
			if (t == null)
				return;
			TabPages.Add(t);
			// Places the page below the tab strip with a 1 pixel inset for the frame that OnPaint
			// draws. Example: a 400x300 control with HeightOfTab 30 gives location (1,31) and size
			// 398x268.
			t.Location = new Point(1, HeightOfTab + 1);
			t.Size = new Size(Width - 2, (Height - t.Location.Y) - 1);
			t.BackColor = Common.commonBackColor;
			t.Enabled = true;
			updateTab();
			// The newly added page becomes the selected one.
			SelectedIndex = TabPages.IndexOf(t);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			if (e.Control.GetType() == (typeof(TabPage)))
			{
				AddTabPage((TabPage)e.Control);
                e.Control.TabStop = false;
			}
			else
				base.OnControlAdded(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Keeps the control at least one tab wide.
			if (Width < widthOfTab)
				Width = widthOfTab;
			foreach (TabPage t in TabPages)
			{
				t.Width = Width - 2;
				t.Height = Height - t.Location.Y - 1;
			}
			updateTab();
			// The back buffer was created at the old size, so it is dropped here and OnPaint
			// builds a new one at the current size.
			if (offScreenBmp != null)
			{
				offScreenBmp.Dispose();
				offScreenBmp = null;
			}
			Refresh();
		}

		/// <summary>
		/// Fills the strip to the right of the tabs. The normal middle piece, stretched to tab
		/// height, is tiled from just past the last tab, and the normal right piece is drawn
		/// against the right edge. Example: Width 600, three 160-wide tabs and a right piece 8 wide
		/// give a tiled area from X 481, 112 wide, and the right piece at X 592.
		/// </summary>
		protected virtual void paintBG(Graphics g)
		{
            if (!this.Visible)
            {
                return;
            }
			if (pageIndex == -1 || SelectedIndex == -1)
				return;

            Image img_ini = TabNormalM;
            Bitmap img = new Bitmap(img_ini, img_ini.Width, tabs[0].Height);
            Rectangle rc = new Rectangle(tabs[0].Width * TabPages.Count + 1,
                1, this.Width - tabs[0].Width * TabPages.Count - TabNormalR.Width, tabs[0].Height);
            TextureBrush br = new TextureBrush(img, WrapMode.Tile);
            // Moves the brush origin to the rectangle so the tile pattern starts at its corner.
            br.TranslateTransform(rc.X, rc.Y);
            g.FillRectangle(br, rc);

            Image imgr_ini = TabNormalR;
            Bitmap imgr = new Bitmap(imgr_ini, imgr_ini.Width, tabs[0].Height);
            Rectangle rect = new Rectangle(this.Width - imgr_ini.Width, 1, imgr_ini.Width, tabs[0].Height);
            TextureBrush tr = new TextureBrush(imgr, WrapMode.Tile);
            tr.TranslateTransform(rect.X, rect.Y);
            g.FillRectangle(tr, rect);

            // The stretched bitmaps and brushes are created on every call and released here.
            tr.Dispose();
            imgr.Dispose();
            br.Dispose();
            img.Dispose();
		}

		/// <summary>
		/// Renders into offScreenBmp and then copies it to the screen in one DrawImage call.
		/// Nothing is drawn while the control is hidden, has zero size or has no selection.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!this.Visible)
			{
				return;
			}
			if (Width == 0 || Height == 0)
				return;
			if (pageIndex == -1 || SelectedIndex == -1)
				return;
			if (offScreenBmp == null)
				offScreenBmp = new Bitmap(Width, Height);
			Graphics g = Graphics.FromImage(offScreenBmp);

			// Draws only the tabs of the current group: from its first index, page[pageIndex]
			// tabs.
			for (int bb = firstTabIndexOfPage(pageIndex), be = bb + page[pageIndex]; bb < be; bb++)
			{
				paintBG(g);
				drawTab(g, bb);
			}

			try
			{
				Graphics gg = e.Graphics;
				gg.DrawImage(offScreenBmp, 0, 0);
				// This 1 pixel frame around the control is what AddTabPage and OnSizeChanged inset
				// the pages from.
				using (Pen pen = new Pen(Color.FromArgb(0, 65, 94)))
					gg.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
			}

			g.Dispose();
		}
        protected override void Dispose(bool disposing)
        {
            // Along with the designer container, this disposes the tooltip, its timer and the back
            // buffer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                tooltip.Dispose();
                tooltipTimer.Dispose();
                if (offScreenBmp != null)
                    offScreenBmp.Dispose();
            }
            base.Dispose(disposing);
        }
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Sums the tab counts of earlier groups. With page {4,3}, group 1 starts at index 4.
		/// </summary>
		private int firstTabIndexOfPage(int pageIndexP)
		{
			int ret = 0;
			for (int i = 0; i < pageIndexP; i++)
				ret += page[i];
			return ret;
		}

		/// <summary>
		/// Resets the hover and pressed state, redraws those two tabs, then repaints the whole
		/// control. It returns early when neither is set.
		/// </summary>
		protected virtual void cleanUpAllControl()
		{
			if (hoveredIndex == -1 && pressedIndex == -1)
				return;
			Graphics g = CreateGraphics();
			int tempIndex = hoveredIndex;
			hoveredIndex = -1;
			drawTab(g, tempIndex);
			tempIndex = pressedIndex;
			pressedIndex = -1;
			drawTab(g, tempIndex);
			OnPaint(new PaintEventArgs(g, ClientRectangle));
			g.Dispose();
		}

		//返回值為被該Point所包含的索引，大於等於零表示有內含，而非-1。
		public int TestTab(Point p)
		{
			// Any failure, such as page or tabs not yet built or pageIndex still -1, is reported
			// as -1. Only tabs in the current group are tested.
			try
			{
				for (int i = firstTabIndexOfPage(pageIndex), ii = i + page[pageIndex]; i < ii; i++)
				{
					if (tabs[i].Contains(p))
					{
                        // Side effect: the hit tab's name becomes the text that the tooltip timer
                        // shows.
                        tooltipText = TabPages[i].TabName;
						return i;
					}
				}
			}
			catch
			{
				return -1;
			}
			return -1;
		}

		/// <summary>
		/// The tooltip shows tooltipText, which TestTab sets, after tooltipTimer fires.
		/// </summary>
		System.Windows.Forms.ToolTip tooltip = new System.Windows.Forms.ToolTip();
		System.Windows.Forms.Timer tooltipTimer = null;
		string tooltipText = "";

        /// <summary>
        /// Cleared on the first hover change, which sets the tooltip text at once without waiting
        /// for the timer.
        /// </summary>
        private bool isFirstTimeHoverOnTab = true;

        /// <summary>
        /// Need a constructor that sets the tooltip create's timer
        /// And raises its "Tick" handler which is "ShowToolTip":
        /// </summary>
        public MainTab()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, true);
            Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point);

            BackColor = Common.commonBackColor;
            // Delays the tooltip by 400 ms after the hovered tab changes. The tick handler stops
            // the timer, so it fires once per start.
            tooltipTimer = new System.Windows.Forms.Timer();
            tooltipTimer.Interval = 400;
            tooltipTimer.Tick += new EventHandler(tooltipTimer_Tick);
        }

        /// <summary>
        /// Then write the handler for its "Tick" event
        /// In this we are stopping the tooltip creator timer (otherwise it will call the event every X seconds)
        /// And then creating the tooltip. The "ShowAlways=true" means the tooltip will retain its visibility
        /// State even when the tooltip's host form is not in active state.
        /// </summary>
        void tooltipTimer_Tick(object sender, EventArgs e)
        {
            tooltipTimer.Stop();
            tooltip.ShowAlways = true;
            tooltip.SetToolTip(this, tooltipText);
        }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			int tempIndex = TestTab(p);

            if (tempIndex == -1) tooltip.Hide(this);    // when the mouse is not on a tab, the tooltip should be hidden.

			// Redraws only when the tab under the pointer changes: the old hovered tab is drawn
			// without hover, and the new one is drawn with it.
			if (hoveredIndex != tempIndex)
			{
                if (isFirstTimeHoverOnTab)
                {
                    tooltip.ShowAlways = true;
                    tooltip.SetToolTip(this, tooltipText); // If no tooltip, tooltipText will be empty.
                    isFirstTimeHoverOnTab = false;
                }

				Graphics g = CreateGraphics();
				int tempIndex1 = hoveredIndex;
				hoveredIndex = tempIndex;
				drawTab(g, tempIndex1);
				drawTab(g, hoveredIndex);
				g.Dispose();
                
                tooltipTimer.Start();   //This line will call "tooltipTimer_Tick" sub function.
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point p = new Point(e.X, e.Y);
				int tempIndex = TestTab(p);
				// Records the tab under the pointer as pressed and redraws the previously pressed
				// tab and the hovered tab.
				if (pressedIndex != tempIndex)
				{
					Graphics g = CreateGraphics();
					int tempIndex1 = pressedIndex;
					pressedIndex =
							tempIndex;
					drawTab(g, tempIndex1);
					drawTab(g, hoveredIndex);
					g.Dispose();
				}
			}
            else
            {
                // Any button other than left sets the flag that OnClick checks and clears.
                isRightMouseDown = true;
            }
		}

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the left button clears both the pressed and the hover highlight.
                cleanUpAllControl();
            }
        }

		protected override void OnMouseLeave(EventArgs e)
		{
            // Leaving the control cancels a pending tooltip and hides any tooltip already shown.
            tooltipTimer.Stop();
            tooltip.Hide(this);
			cleanUpAllControl();
		}

        private bool isRightMouseDown = false;  //When customer clicks right mouse, there is no "click event" to trigger "OnClick()",
                                                //therefor, we use test to ensure whether the mouse is right button down when "OnClick()";

		protected override void OnClick(EventArgs e)
		{
            if (isRightMouseDown == false)
            {
                isRightMouseDown = false;
                // Selection changes only through the tab under the pointer. Clicking the tab that
                // is already selected only redraws it without hover.
                if (hoveredIndex != -1)
                {
                    if (SelectedIndex != hoveredIndex)
                    {
                        SelectedIndex = hoveredIndex;
                        hoveredIndex = -1;
                    }
                    else
                    {
                        Graphics g = CreateGraphics();
                        int tempIndex1 = hoveredIndex;
                        hoveredIndex = -1;
                        drawTab(g, tempIndex1);
                        g.Dispose();
                    }
                    // Takes focus because ProcessDialogKey handles the arrow keys only while
                    // Focused.
                    Focus();
                    return;
                }
            }
            else
            {
                isRightMouseDown = false;
            }
		}

		/// <summary>
		/// https://stackoverflow.com/questions/8333714/usercontrol-focus-lost-after-second-attempt
		/// When you pass input through to a child control, you must return the result from the 
		/// control's ProcessDialogKey or the control will never see the input and therefore keyboard focus will be lost (I believe).
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				// Left/Up and Right/Down move the selection by one. The SelectedIndex setter wraps
				// at both ends.
				case Keys.Left:
				case Keys.Up:
					if (Focused)
					{
						SelectedIndex--;
						return false;
					}
					else
						break;
				case Keys.Right:
				case Keys.Down:
					if (Focused)
					{
						SelectedIndex++;
						return false;
					}
					else
						break;
				// When focus is not already inside the control, Tab moves focus into the selected
				// page.
				case Keys.Tab:
					if (!ContainsFocus)
					{
						TabPages[SelectedIndex].SetFocus();
						return false;
					}
					break;
				default:
					break;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Redraws the selected tab when focus arrives or leaves.
			using (Graphics g = CreateGraphics())
				drawTab(g, SelectedIndex);
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			using (Graphics g = CreateGraphics())
				drawTab(g, SelectedIndex);
			base.OnLostFocus(e);
		}
		protected override void InitLayout()
		{
			// Hides every page, then reassigns SelectedIndex so that only the selected page is
			// shown again.
			foreach (TabPage t in TabPages)
				t.Visible = false;
			SelectedIndex = SelectedIndex;
			base.InitLayout();
		}
	}
	/// <summary>
	/// Design-time designer for MainTab that offers Add Tab and Remove Tab verbs and hides some
	/// properties from the property grid.
	/// </summary>
	internal class TabControlDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		public TabControlDesigner()
		{
			// The same two verb objects are reused. The Verbs getter only wraps them in a new
			// collection after updating their enabled state.
			verbs = new DesignerVerb[2];
			verbs[0] = new DesignerVerb("Add Tab", new EventHandler(OnAddPage));
			verbs[1] = new DesignerVerb("Remove Tab", new EventHandler(OnRemovePage));
		}

		public override DesignerVerbCollection Verbs
		{
			get
			{
				setVerbs();
				return new DesignerVerbCollection(verbs);
			}
		}

		private IDesignerHost m_DesignerHost;
		private ISelectionService m_SelectionService;

		/// <summary>
		/// The designer host and selection service are fetched from the site once and then cached.
		/// </summary>
		public IDesignerHost DesignerHost
		{
			get
			{
				if (m_DesignerHost == null)
				{
					m_DesignerHost = (IDesignerHost)
						this.GetService(typeof(IDesignerHost));
				}
				return m_DesignerHost;
			}
		}

		public ISelectionService SelectionService
		{
			get
			{
				if (m_SelectionService == null)
				{
					m_SelectionService = (ISelectionService)
						this.GetService(typeof(ISelectionService));
				}
				return m_SelectionService;
			}
		}

		protected override void PostFilterProperties(System.Collections.IDictionary properties)
		{
			// Removes these three properties so the property grid does not offer them for MainTab.
			properties.Remove("BackgroundImage");
			properties.Remove("BackColor");
			properties.Remove("RightToLeft");
		}
		private void setVerbs()
		{
			// Remove Tab is disabled while the control has no pages.
			if (((MainTab)Control).TabPages.Count == 0)
			{
				verbs[1].Enabled = false;
			}
			else
			{
				verbs[1].Enabled = true;
			}
		}

		/// <summary>
		/// The page is created through the designer host so it is sited. Controls.Add then reaches
		/// OnControlAdded and AddTabPage, which lay the page out and select it.
		/// </summary>
		private void OnAddPage(object sender, EventArgs e)
		{
			// Get the control for this designer (TabControl).
			MainTab tc = (MainTab)Control;
			TabPageCollection tpc = tc.TabPages;

			// Announce we're changing the TabPages property.  Announcing
			// causes the Undo system to save a copy of the old value.
			RaiseComponentChanging(TypeDescriptor.GetProperties(tc)["TabPages"]);
		
			// Create a new tab.  This will be sited and added to the Undo
			// system.
            TabPage tabPage = (TabPage)DesignerHost.CreateComponent(typeof(TabPage));

			// Add the tab, which then appears in the TabControl.
            tc.Controls.Add(tabPage);

			// Announce we're done changing TabPages.  This makes the property
			// browser re-read the property value, and causes the Undo system
			// to note the change.
			RaiseComponentChanged(TypeDescriptor.GetProperties(tc)["TabPages"],
				tpc, tc.TabPages);
			setVerbs();
		}

        /// <summary>
        /// Returning true for every point lets the control receive mouse input at design time, so
        /// clicking a tab switches pages in the designer.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            return true;
        }

		/// <summary>
		/// Removes the selected page. Controls.Remove reaches RemoveTabPage through
		/// OnControlRemoved, which selects page 0 before the component is destroyed.
		/// </summary>
		private void OnRemovePage(object sender, EventArgs e)
		{
			// Get the control for this designer (TabControl).
			MainTab tc = (MainTab)Control;
            System.Windows.Forms.Control.ControlCollection ctlC = tc.Controls;

			// If there's no selection then there's no work to do.
			if (tc.SelectedIndex < 0)
			{
				return;
			}

			// Get the TabPage for the selected index.
            TabPage tabPage = tc.TabPages[tc.SelectedIndex];

			// Announce the change to the TabPages property, so Undo saves the old value.
			RaiseComponentChanging(TypeDescriptor.GetProperties(tc)["TabPages"]);

			// Remove the tab, which removes it from the visible TabControl.
			tc.Controls.Remove(tabPage);

			// Destroy the tab, which removes it from the undo system, and
			// also releases all resources associated with the page.
            DesignerHost.DestroyComponent(tabPage);

			// Announce the TabPages property is changing.
            RaiseComponentChanged(TypeDescriptor.GetProperties(tc)["TabPages"],
				ctlC, tc.TabPages);

			// Select the parent tab control so the user can double click the
			// next tab they wish to edit.
			SelectionService.SetSelectedComponents(
				new IComponent[] { tc },
				SelectionTypes.Auto);

			setVerbs();
		}

		private DesignerVerb[] verbs;
	}
}
