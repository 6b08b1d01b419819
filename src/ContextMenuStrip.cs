/*
 * Provides a skinned Windows Forms context menu whose look comes from a nested renderer. The
 * renderer paints a flat grey background, a two-tone border, a caption band made of two bitmaps
 * with an optional title image, hover colours, and custom text, arrows, separators and check
 * marks. Caption bitmaps are loaded lazily into static fields that every instance shares, and the
 * resource set is chosen from Common.SkinStyle at first access. The renderer hooks the strip's
 * Opening event so that, if no strip has reached it yet, it initializes itself and each top-level
 * item before the first show.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Framework.UIComponent.Utility;

namespace Framework.UIComponent
{
    public class ContextMenuStrip : System.Windows.Forms.ContextMenuStrip
    {
        /// <summary>
        /// Indices into the captionImages array; Count sizes that array so the Left (1) and Rigth
        /// (2) indices fit.
        /// </summary>
        private enum CaptionSections
        {
            Left = 1,
            Rigth = 2,
            Count = 3,
        }

        /// <summary>
        /// Each caption bitmap is drawn into a 126x21 cell, and the two cells sit side by side; the
        /// renderer's Initialize sets the strip's minimum width to captionWidth * 2, which is 252.
        /// </summary>
        private static int captionWidth = 126;
        private static int captionHeight = 21;
        /// <summary>
        /// Size of the cell the title image is drawn into, at (vSpacing, captionHeight / 4), which
        /// is (5, 5).
        /// </summary>
        private static int captiontitleWidth = 117;
        private static int captiontitleHeight = 15;

        /// <summary>
        /// Static and shared by all instances; each constructor overwrites it with its own
        /// MinimumSize width.
        /// </summary>
        private static int minimumItemWidth = 0;

        private static Bitmap captionTitle = null;
        private static Bitmap[] captionImages = null;
        private static Bitmap captionM = null;

        /// <summary>
        /// Pre-renders the title bitmap on first access and caches it for every instance.
        /// </summary>
        private static Bitmap CaptionTitle
        {
            get
            {
                if (captionTitle == null)
                {
                    captionTitle = Drawing.preRender(ContextMenuStripRes.MenuTitle);
                }
                return captionTitle;
            }
        }

        /// <summary>
        /// Fills the array on first access only, so the skin in effect at that moment decides the
        /// caption resources for every later menu; a later SkinStyle change does not reload them.
        /// The Consumer skin also loads captionM here.
        /// </summary>
        private static Bitmap[] CaptionImages
        {
            get
            {
                if (captionImages == null)
                {
                    captionImages = new Bitmap[(int)CaptionSections.Count];
                    if (captionImages != null)
                    {
                        if (Common.SkinStyle != Common.SkinEnum.Consumer)
                        {
                            captionImages[(int)CaptionSections.Left] = Drawing.preRender(ContextMenuStripRes.MenuCaption_L);
                            captionImages[(int)CaptionSections.Rigth] = Drawing.preRender(ContextMenuStripRes.MenuCaption_R);
                        }
                        else
                        {
                            captionImages[(int)CaptionSections.Left] = Drawing.preRender(ContextMenuStripRes.MenuCaption_L1);
                            captionImages[(int)CaptionSections.Rigth] = Drawing.preRender(ContextMenuStripRes.MenuCaption_R1);
                            captionM = Drawing.preRender(ContextMenuStripRes.MenuCaption_M);
                        }
                    }
                }
                return captionImages;
            }
        }

        /// <summary>
        /// A zero-width, 30-pixel-high transparent host added as the first item, so real items are
        /// laid out below the 21-pixel caption band that the renderer paints at the top.
        /// </summary>
        private Label placeHolderLabel = new Label();
        private ToolStripControlHost placeHolder;

        public ContextMenuStrip()
        {
            InitializeComponent();
            // Layout is suspended while the renderer, size and placeholder are set, so all of them
            // are applied in one pass at ResumeLayout.
            SuspendLayout();
            BackColor = Color.FromArgb(234, 234, 234);
            // The renderer subscribes to this strip's Opening event in its own constructor, so it
            // has to be built with this instance.
            this.Renderer = new AlririoContextMenuStripRenderer(this);
            this.DropShadowEnabled = false;
            // Minimum width is the sum of the two caption bitmap widths less 2; if both were 126
            // pixels wide this gives 250. The renderer's Initialize sets MinimumSize again, to
            // 252, whenever it runs.
            MinimumSize = new Size(CaptionImages[(int)CaptionSections.Left].Width + CaptionImages[(int)CaptionSections.Rigth].Width - 2, 0);
            minimumItemWidth = MinimumSize.Width;

            placeHolderLabel.Size = new Size(0, 30);
            placeHolderLabel.BackColor = Color.Transparent;
            placeHolder = new ToolStripControlHost(placeHolderLabel, "PlaceHolder");
            placeHolder.Size = new Size(0, 30);
            placeHolder.BackColor = Color.Transparent;
            this.Items.Add(placeHolder);


            this.ResumeLayout();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then registers the menu with the designer
        /// container so the container disposes it.
        /// </summary>
        public ContextMenuStrip(IContainer container)
            : this()
        {
            container.Add(this);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container built by InitializeComponent before disposing the base strip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// When true, OnRenderToolStripBackground still draws the caption band but skips the
        /// built-in title image.
        /// </summary>
        private bool userDefinedTitle = false;
        public bool UserDefinedTitle
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return userDefinedTitle;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                userDefinedTitle = value;
            }
        }

        /// <summary>
        /// Reports the width stored by the most recently constructed instance, not a per-menu
        /// value.
        /// </summary>
        public static int MinimumItemWidth
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return minimumItemWidth;
            }
        }

        /// <summary>
        /// Paints the whole strip in OnRenderToolStripBackground, including the caption and title,
        /// which sit under the placeholder item. Hover colour is applied both from the MouseEnter
        /// and MouseLeave handlers and from the Selected check in OnRenderMenuItemBackground.
        /// </summary>
        internal class AlririoContextMenuStripRenderer : ToolStripRenderer
        {
            /// <summary>
            /// Color.Empty marks the value as not yet computed; on first use it becomes the same
            /// grey that the strip constructor assigns to BackColor.
            /// </summary>
            private static Color _backgroundColor = Color.Empty;

            private static Color backgroundColor
            {
                get
                {
                    if (_backgroundColor == Color.Empty)
                    {
                        _backgroundColor = Color.FromArgb(234, 234, 234);
                    }
                    return _backgroundColor;
                }
            }

            /// <summary>
            /// Picked from the skin on first use, then cached for the life of this renderer.
            /// </summary>
            private Color enabledTextColor
            {
                get
                {
                    if (_enabledTextColor == Color.Empty)
                    {
                        _enabledTextColor = (Common.SkinStyle == Common.SkinEnum.Consumer)
                        ? Common.consumerEnabledTextColor
                        : Common.commercialEnabledTextColor;
                    }
                    return _enabledTextColor;
                }
            }

            private Color hoveredItemBGColor
            {
                get
                {
                    if (_hoveredItemBGColor == Color.Empty)
                    {
                        _hoveredItemBGColor = (Common.SkinStyle == Common.SkinEnum.Consumer)
                        ? Color.FromArgb(164, 218, 161)
                        : Color.FromArgb(119, 207, 247);
                    }
                    return _hoveredItemBGColor;
                }
            }

            /// <summary>
            /// Stays null until Initialize runs; ContextMenuStrip_Opening relies on this to perform
            /// the hand-over only once.
            /// </summary>
            private ToolStrip toolStrip = null;
            /// <summary>
            /// Scratch rectangle that is reused for the caption and title cells in
            /// OnRenderToolStripBackground and filled by drawBorderPart.
            /// </summary>
            private Rectangle backgroundRect = new Rectangle();
            private readonly int vSpacing = 5;
            private Color disabledTextColor = Common.commonDisabledTextColor;
            private Color _enabledTextColor = Color.Empty;
            private Color _hoveredItemBGColor = Color.Empty;
            private Label placeHolderLabel = new Label();
            private ToolStripControlHost placeHolder = null;
            private ContextMenuStrip contextMenuStrip = null;

            /// <summary>
            /// Reads minimumItemWidth as it stands when the renderer is built; the owning
            /// constructor assigns that field only after it has created the renderer.
            /// </summary>
            public AlririoContextMenuStripRenderer(ContextMenuStrip ctxmenustrip)
            {
                placeHolderLabel.Size = new Size(minimumItemWidth, 30);
                placeHolderLabel.BackColor = Color.Transparent;
                placeHolder = new ToolStripControlHost(placeHolderLabel, "Place Holder");
                placeHolder.BackColor = Color.Transparent;
                placeHolder.Size = new Size(minimumItemWidth, 30);
                contextMenuStrip = ctxmenustrip;
                contextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            }

            /// <summary>
            /// Some runtimes (Mono) never hand a custom renderer its strip and items; they are
            /// handed over here before the first show instead.
            /// </summary>
            private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
            {
                // The null check limits this to the first opening, so items added to the menu
                // later are not passed through InitializeItem by this handler.
                if (toolStrip == null)
                {
                    Initialize(contextMenuStrip);
                    foreach (ToolStripItem item in contextMenuStrip.Items)
                    {
                        InitializeItem(item);
                    }
                }
            }

            /// <summary>
            /// Keeps the strip for OnRenderSeparator, which needs its width, then sets Segoe UI 9pt
            /// and a minimum width of 2 × 126 = 252 so both caption cells fit.
            /// </summary>
            protected override void Initialize(ToolStrip toolStripP)
            {
                this.toolStrip = toolStripP;
                this.toolStrip.SuspendLayout();
                base.Initialize(toolStrip);
                toolStrip.Font = new Font("Segoe UI", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

                toolStrip.MinimumSize = new Size(captionWidth * 2, 0);
                
                this.toolStrip.ResumeLayout();
            }

            /// <summary>
            /// Acts only on ToolStripMenuItem items, so separators and the placeholder host are
            /// left unchanged. Sub-items get only the hover handlers, and their own drop-downs are
            /// not wired. Because every hook uses +=, initializing the same item twice attaches
            /// each handler twice.
            /// </summary>
            protected override void InitializeItem(ToolStripItem item)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.AutoSize = true;

                    menuItem.MouseEnter += new EventHandler(MenuItem_MouseEnter);
                    menuItem.MouseLeave += new EventHandler(MenuItem_MouseLeave);
                    menuItem.EnabledChanged += new EventHandler(MenuItem_EnabledChanged);
                    // The Paint handler is added on each opening and removed on closing, so it
                    // runs only while the sub-menu is shown and does not pile up over repeated
                    // openings.
                    menuItem.DropDown.Opening += new CancelEventHandler(DropDown_Opening);
                    menuItem.DropDown.Closing += new ToolStripDropDownClosingEventHandler(DropDown_Closing);
                    menuItem.DropDown.DropShadowEnabled = false;

                    if (menuItem.HasDropDownItems)
                    {
                        foreach (ToolStripItem subItem in menuItem.DropDownItems)
                        {
                            subItem.MouseEnter += new EventHandler(MenuItem_MouseEnter);
                            subItem.MouseLeave += new EventHandler(MenuItem_MouseLeave);
                        }
                    }
                }
            }

            /// <summary>
            /// Copies the item's Enabled state to its drop-down, but only for items that have
            /// sub-items when the change happens.
            /// </summary>
            private void MenuItem_EnabledChanged(object sender, EventArgs e)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null && item.HasDropDownItems)
                {
                    //! Disable the drop-down list when the item is disabled
                    if (!item.Enabled)
                    {
                        item.DropDown.Enabled = false;
                    }
                    else
                    {
                        item.DropDown.Enabled = true;
                    }
                }
            }

            /// <summary>
            /// Restores the normal background colour.
            /// </summary>
            private void MenuItem_MouseLeave(object sender, EventArgs e)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null)
                {
                    item.BackColor = backgroundColor;
                    item.Invalidate();
                }
            }

            /// <summary>
            /// The hover colour is stored in BackColor; OnRenderMenuItemBackground paints the
            /// selected item, chosen by mouse or keys, in the same colour.
            /// </summary>
            private void MenuItem_MouseEnter(object sender, EventArgs e)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null)
                {
                    item.BackColor = hoveredItemBGColor;
                    item.Invalidate();
                }
            }

            private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
            {
                ToolStripDropDownMenu menu = sender as ToolStripDropDownMenu;
                if (menu != null)
                {
                    menu.Paint -= new PaintEventHandler(DropDownMenu_Paint);
                }
            }

            private void DropDown_Opening(object sender, CancelEventArgs e)
            {
                ToolStripDropDownMenu menu = sender as ToolStripDropDownMenu;
                if (menu != null)
                {
                    menu.Paint += new PaintEventHandler(DropDownMenu_Paint);
                }
            }

            private Rectangle rect = Rectangle.Empty;
            /// <summary>
            /// Fills the clip region with the background grey, then draws the border around the
            /// menu's full client area. If the sender is not a ToolStripDropDownMenu, the border
            /// uses the clip rectangle instead. The rect field is also written by
            /// OnRenderToolStripBackground.
            /// </summary>
            private void DropDownMenu_Paint(object sender, PaintEventArgs e)
            {
                using (Brush colorBrush = new SolidBrush(backgroundColor))
                {
                    // A GDI+ ExternalException from the fill is swallowed, so painting still goes
                    // on to draw the border.
                    try
                    {
                        rect = e.ClipRectangle;
                        e.Graphics.FillRectangle(colorBrush, rect);
                    }
                    catch (System.Runtime.InteropServices.ExternalException e1) { }
                }

                ToolStripDropDownMenu menu = sender as ToolStripDropDownMenu;
                if (menu != null)
                {
                    rect = menu.ClientRectangle;
                }
                DrawBorder(e.Graphics, rect);
            }

            /// <summary>
            /// Draws two nested frames: a black outline at the edge, then a skin-coloured one inset
            /// by 1. The -1 and -3 keep both frames inside rectP, because DrawRectangle covers
            /// width+1 by height+1 pixels. For a 200x100 area the black frame is (0,0,199,99) and
            /// the coloured one is (1,1,197,97).
            /// </summary>
            private void DrawBorder(Graphics g, Rectangle rectP)
            {
                g.DrawRectangle(Pens.Black, rectP.X, rectP.Y, rectP.Width - 1, rectP.Height - 1);
                if (Common.SkinStyle == Common.SkinEnum.Consumer)
                {
                    using (Pen pen = new Pen(System.Drawing.Color.FromArgb(80, 147, 31)))
                        g.DrawRectangle(pen, rectP.X + 1, rectP.Y + 1, rectP.Width - 3, rectP.Height - 3);
                }
                else
                {
                    using (Pen pen = new Pen(System.Drawing.Color.FromArgb(15, 122, 153)))
                        g.DrawRectangle(pen, rectP.X + 1, rectP.Y + 1, rectP.Width - 3, rectP.Height - 3);
                }
            }

            /// <summary>
            /// Does nothing for a null texture. Otherwise it tiles the texture from rectP's origin
            /// but fills the current backgroundRect field rather than rectP.
            /// </summary>
            private void drawBorderPart(Graphics graphic, Bitmap texture, Rectangle rectP)
            {
                if (texture == null)
                {
                    return;
                }

                using (TextureBrush brush2 = new TextureBrush(texture, WrapMode.Tile))
                {
                    brush2.TranslateTransform(rectP.X, rectP.Y);
                    try
                    {
                        graphic.FillRectangle(brush2, backgroundRect);
                    }
                    catch (System.Runtime.InteropServices.ExternalException e) { }
                }
            }

            /// <summary>
            /// Steps in order: grey fill and border over AffectedBounds, then the Left bitmap at
            /// (0,0) and the Rigth bitmap at (126,0), each 126x21, then the title at (5,5), 117x15.
            /// Because the caption is drawn after the border, it covers the top of the border.
            /// </summary>
            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                using (Brush colorBrush = new SolidBrush(backgroundColor))
                {
                    try
                    {
                        rect = e.AffectedBounds;
                        e.Graphics.FillRectangle(colorBrush, rect);
                    }
                    catch (System.Runtime.InteropServices.ExternalException e1) { }
                }

                Graphics graphic = e.Graphics;
                DrawBorder(graphic, rect);

                //draw top
                backgroundRect.X = 0;
                backgroundRect.Y = 0;
                backgroundRect.Width = captionWidth;
                backgroundRect.Height = captionHeight;
                graphic.DrawImage(CaptionImages[(int)CaptionSections.Left], backgroundRect);

                // Shifts right by one cell width so the second bitmap starts at x = 126.
                backgroundRect.X += backgroundRect.Width;
                graphic.DrawImage(CaptionImages[(int)CaptionSections.Rigth], backgroundRect);

                //draw title
                backgroundRect.X = vSpacing;
                // Integer division: 21 / 4 is 5.
                backgroundRect.Y = captionHeight / 4;
                backgroundRect.Height = captiontitleHeight;
                if (!contextMenuStrip.userDefinedTitle)
                {
                    backgroundRect.Width = captiontitleWidth;
                    graphic.DrawImage(CaptionTitle, backgroundRect);
                }
            }

            /// <summary>
            /// Any item narrower than the strip width less 2 loses AutoSize, becomes the strip
            /// width less 1 wide and one pixel shorter. For a 252-wide strip, a 200x22 item becomes
            /// 251x21. On the next paint 251 is not below 250, so the resize happens only once.
            /// </summary>
            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                if(e.Item.Size.Width < (e.ToolStrip.Size.Width - 2))
                {
                    e.Item.AutoSize = false;
                    e.Item.Size = new Size(e.ToolStrip.Size.Width - 1, e.Item.Size.Height - 1);
                }

                // The fill is inset by one pixel on the left and top. Only an item that is both
                // selected and enabled is filled; any other item paints nothing here.
                Rectangle itemRect = new Rectangle(e.Item.ContentRectangle.X + 1,
                    e.Item.ContentRectangle.Y + 1,
                    e.Item.ContentRectangle.Width - 1,
                    e.Item.ContentRectangle.Height - 1);
                if (e.Item.Selected && e.Item.Enabled)
                {
                    using (Brush colorBrush = new SolidBrush(hoveredItemBGColor))
                    {
                        try
                        {
                            Graphics g = e.Graphics;
                            g.FillRectangle(colorBrush, itemRect);
                        }
                        catch (System.Runtime.InteropServices.ExternalException e1) { }
                    }
                }
            }

            /// <summary>
            /// Moves a non-empty arrow so it ends 7 pixels before the item's right edge, keeping
            /// its size and Y. For an item 240 wide with an arrow 8 wide, X becomes 225. A
            /// zero-width arrow is passed on unchanged.
            /// </summary>
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                if (e.ArrowRectangle.Width > 0)
                {
                    e.ArrowRectangle = new Rectangle(
                        e.Item.Size.Width - e.ArrowRectangle.Width - 7,
                        e.ArrowRectangle.Y,
                        e.ArrowRectangle.Width, e.ArrowRectangle.Height);
                }

                base.OnRenderArrow(e);
            }

            /// <summary>
            /// The colour is chosen from the enabled state and the current skin on every call, not
            /// from the cached enabledTextColor. The text box starts at x=16, y=1 and is 20 pixels
            /// narrower than the content area, so content of 240x20 gives (16,1,220,20). A new font
            /// is created for each call and disposed after the base draws the text.
            /// </summary>
            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                //! Set the font color
                if (e.Item.Enabled)
                {
                    if (Common.SkinStyle != Common.SkinEnum.Consumer)
                    {
                        e.TextColor = Common.commercialEnabledTextColor;
                    }
                    else
                    {
                        e.TextColor = Common.consumerEnabledTextColor;
                    }
                }
                else
                {
                    e.TextColor = Common.commonDisabledTextColor;
                }

                e.TextRectangle = new Rectangle(
                    16,
                    1,
                    e.Item.ContentRectangle.Width - 20,
                    e.Item.ContentRectangle.Height);
                e.TextFont = new Font("Segoe UI", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

                base.OnRenderItemText(e);
                e.TextFont.Dispose();
            }

            /// <summary>
            /// Draws a black line with a white line one pixel below it, at the item's vertical
            /// middle, from x=6 to 15 pixels short of the strip width. It reads toolStrip, so
            /// Initialize must already have run.
            /// </summary>
            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                try
                {
                    Graphics g = e.Graphics;
                    g.DrawLine(Pens.Black, 6, e.Item.Height / 2, toolStrip.Width - 15, e.Item.Height / 2);
                    g.DrawLine(Pens.White, 6, e.Item.Height / 2 + 1, toolStrip.Width - 15, e.Item.Height / 2 + 1);
                }
                catch (System.Runtime.InteropServices.ExternalException e1) { }
            }

            /// <summary>
            /// Draws the check bitmap at a fixed (7,6) at its own size, ignoring e.ImageRectangle
            /// and e.Image.
            /// </summary>
            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
            {
                Rectangle itemRect = new Rectangle(7, 6,
                    ContextMenuStripRes.Check_P.Width, ContextMenuStripRes.Check_P.Height);
                Graphics g = e.Graphics;
                g.DrawImage(ContextMenuStripRes.Check_P, itemRect);
            }
        }
    }
}
