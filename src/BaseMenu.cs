/*
 * Implements a borderless, topmost menu form that slides into view through the Win32 AnimateWindow
 * call whenever its visibility changes. ShowMenu must run before the menu appears: it records the
 * dock edge and inner-panel layout that the visibility handler and OnPaint later read. OnPaint
 * draws a three-sided border chosen by that edge, a translucent inner panel sized from the current
 * form size, a black header bar and an optional centered application name. Child controls
 * implementing ITransparentUIComponent are switched to transparent backgrounds as they are added.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Framework.UIComponent.Utility;

namespace Framework.UIComponent
{
    /// <summary>	
    /// Summary description for SlideMenuForm.
    /// </summary>
    public class BaseMenu : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                return cp;
            }
        }

        /// <summary>
        /// Static, so one setting governs the animation speed of every menu instance.
        /// </summary>
        public static bool slideOutMenu = true;
        /// <summary>
        /// Written by ShowMenu; OnPaint and the visibility handler pick border lines and animation
        /// flags from it, with 1 and 3 as the only values given animations.
        /// </summary>
        private uint dockEdge = 1u;
        private bool drawInnerBG = true;
        private Rectangle innerBorderRect = new Rectangle(8 , 60, 206, 132);
        private Color menuInnerBackColor = Color.FromArgb(51, 255, 255, 255);
        private string appName = null;
        private float appNamePos;
        private Point innerBorderPosition = new Point(8, 60);
        private int innerBorderReducedHeight = 0;
        
        public enum InsideLayout
        {
            None,
            Normal,
            Extended
        };

        public string AppName
        {
            get { return appName; }
            set
            {
                appName = value;
                // The centering offset is computed only here, so a later width change leaves the
                // name where it was until AppName is set again; e.g. width 202 and a text 100 wide
                // give 51.
                appNamePos = (this.Width - measureString(appName).Width) / 2.0f;
            }
        }

        public Point InnerBorderPosition
        {
            get
            {
                return innerBorderPosition;
            }
            set
            {
                innerBorderPosition = value;
            }
        }

        public bool IsReduceInnerBorderHeight
        {
            set
            {
                // The reduction depends on the form's autoscale dimension: 35 pixels at 96,
                // otherwise 44; false always clears it to 0.
                if (this.CurrentAutoScaleDimensions.ToPointF().X == 96.0f)
                    innerBorderReducedHeight = value ? 35 : 0;
                else
                    innerBorderReducedHeight = value ? 44 : 0;
            }
        }

        public BaseMenu()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.FromArgb(39, 39, 39);
            // With "or without" transparency-effect (Transparency/ AeroGlass)
            // Suggest reduce opacity
            this.Opacity = 0.93;

            // Hooked before InitializeComponent so controls added from then on receive the
            // transparency treatment.
            this.ControlAdded += new ControlEventHandler(BaseMenu_ControlAdded);

            InitializeComponent();
            this.VisibleChanged += new EventHandler(BaseMenu_VisibleChanged);
            // Controls already present at this point never raised the handler above, so they are
            // made transparent directly.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].BackColor = Color.Transparent;
            }

            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

            
        }

        private void BaseMenu_ControlAdded(object sender, ControlEventArgs e)
        {
            ITransparentUIComponent iUC = e.Control as ITransparentUIComponent;
            if (iUC != null)
            {
                iUC.SetTransparency = true;
                e.Control.BackColor = Color.Transparent;
            }
        }

        private void BaseMenu_VisibleChanged(object sender, EventArgs e)
        {
            // 210 ms for a slide-out, 10 ms for a near-instant change; each edge uses one flag
            // pair for showing and another for hiding.
            int duration = BaseMenu.slideOutMenu ? 210 : 10;
            if (dockEdge == 1u)
            {
                if (this.Visible == true)
                    WIN32.AnimateWindow(this.Handle, duration, 0x60004);
                else
                    WIN32.AnimateWindow(this.Handle, duration, 0x70008);
            }
            else if (dockEdge == 3u)
            {
                if (this.Visible == true)
                    WIN32.AnimateWindow(this.Handle, duration, 0x60008);
                else
                    WIN32.AnimateWindow(this.Handle, duration, 0x70004);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
         
            base.OnPaint(pe);
            Color borderColor = Color.FromArgb(182, 226, 226, 226);
            Graphics g = pe.Graphics;
            Pen borderPen = new Pen(borderColor);
            // Edge 1 omits the top line; every other edge omits the bottom line instead.
            if (dockEdge == 1u)
            {
                g.DrawLine(borderPen, 0, 0, 0, this.Height - 1);// | LEFT |
                g.DrawLine(borderPen, 0, this.Height - 1, this.Width - 1, this.Height - 1);   // bottom
                g.DrawLine(borderPen, this.Width - 1, this.Height - 1, this.Width - 1, 0);// | RIGHT | 
            }
            else // (dockEdge == RIGHT || LEFT)
            {
                g.DrawLine(borderPen, 0, 0, 0, this.Height - 1);// | LEFT |
                g.DrawLine(borderPen, 0, 0, this.Width - 1, 0);                      // top
                g.DrawLine(borderPen, this.Width - 1, this.Height - 1, this.Width - 1, 0);// | RIGHT |
            }
            borderPen.Dispose();

            //draw Menu Backgroxund
            if (drawInnerBG)
            {
                this.innerBorderRect.Width = this.Width - 16;
                // Y is read before Location is replaced, so it is the previous rectangle's Y; e.g.
                // height 300, Y 60 and a 35 reduction leave 300 - 9 - 60 - 35 = 196.
                this.innerBorderRect.Height = this.Height - 9 - innerBorderRect.Y - innerBorderReducedHeight;
                this.innerBorderRect.Location = innerBorderPosition;
                using (SolidBrush innerBrush = new SolidBrush(menuInnerBackColor))
                    g.FillRectangle(innerBrush, innerBorderRect);
            }

            Rectangle headerBounds;

            // The header grows from 34 to 41 pixels on any DPI setting other than 100 percent; the
            // 1-pixel inset keeps the border lines visible.
            if (Framework.Utility.eAPHelper.GetDPISetting() == Library.Enum.DPISetting.Setting_100)
            {
                headerBounds = new Rectangle(1, 1, this.Width - 2, 34);
            }
            else
            {
                headerBounds = new Rectangle(1, 1, this.Width - 2, 41);
            }
            
            g.FillRectangle(Brushes.Black, headerBounds);

            if (appName != null)
            {
                // Drawn at the offset cached by the AppName setter, nudged 2.5 pixels right and 8
                // down into the header.
                g.DrawString(appName, this.Font, Brushes.White, new PointF(appNamePos + 2.5f, 8));

            }

        }

        /// <summary>
        /// Uses a temporary Graphics from the form, a 500-pixel layout width and counts trailing
        /// spaces, so the AppName centering includes them.
        /// </summary>
        protected SizeF measureString(String t)
        {
            using (Graphics g = this.CreateGraphics())
            using (StringFormat f = new StringFormat())
            {
                f.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                return g.MeasureString(t, this.Font, 500, f);
            }
        }

        public virtual void ShowMenu(uint edge, InsideLayout insideLayout)
        {
            this.dockEdge = edge;
            // None turns off the inner panel but still falls through to the taller rectangle
            // below; Normal and Extended differ only in height.
            if (insideLayout == InsideLayout.None)
            {
                this.drawInnerBG = false;
            }
            if (insideLayout == InsideLayout.Normal)
            {
                this.innerBorderRect = new Rectangle(8, 60, 206, 132);
            }
            else
            {
                this.innerBorderRect = new Rectangle(8, 60, 206, 242);
            }

            // Slight transparency only when desktop composition is on; otherwise fully opaque.
            this.Opacity = ( Framework.UIComponent.Utility.WIN32.DwmIsCompositionEnabled()) ? 0.93: 1;
            this.Show();
        }

        public virtual void HideMenu()
        {
            this.Hide();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
       

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            
            this.ClientSize = new System.Drawing.Size(202, 122);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SlideMenuForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

    }
}
