/*
 * An animated bar that slides a textured chunk across a skinned track on a timer. The constructor
 * picks chunk and border images for the current skin, then starts a Timer whose ticks move pos by
 * Step, wrap it at either end, and repaint. OnSizeChanged keeps the height fixed and the width at
 * or above a minimum, and clips off the four corner pixels. DrawBorder paints a left cap, a tiled
 * middle and a right cap. DrawChunk paints the chunk at pos and wraps any part that runs past the
 * right end back to the left start. The images are static, so each new instance replaces the ones
 * all instances draw.
 */
namespace Framework.UIComponent {

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.UIComponent.Utility;

/// <summary>
/// Shows the standard ProgressBar icon for this control in the designer toolbox.
/// </summary>
[ToolboxBitmap(typeof(System.Windows.Forms.ProgressBar))]
public class SearchBar : ProgressBar {
    /// <summary>
    /// Pixels that pos moves per tick; timerProc reads it on each tick, so a change applies from
    /// the next tick.
    /// </summary>
    [Category("AlririoEmpowering"),
     Description("Specify the step of SearchBar movement.")]
    public int Step {
        get { return step; }
        set { step = value;  }
    }
    
    [Category("AlririoEmpowering"),
     Description("Specify the SearchBar refresh rate (in milli-second).")]
    public int UpdateInterval {
        // Reads and writes the live timer. After Dispose has nulled the timer, the getter returns
        // 0 and the setter is ignored; updateInterval is only the starting value.
        get {
            return (myTimer == null) ? 0 : myTimer.Interval;
        }

        set {
            if (myTimer != null)
                myTimer.Interval = value;
        }
    }
    
    [Category("AlririoEmpowering"),
     Description("Default moving direction is from left to right, " + 
                 "set this option to \"true\" can reverse the direction.")]
    public bool Reverse {
        get { return reverse; }
        set { reverse = value; }
    }
    
    /// <summary>
    /// Chunk offset from the track's left, kept between 0 and Width - borderWidth by timerProc.
    /// </summary>
    private int pos = 0;
    private int step = 5;
    private int updateInterval = 25;
    private bool reverse = false;
    private Timer myTimer = new Timer();

    /// <summary>
    /// Static, so each constructor overwrites it and every instance draws with the images of the
    /// most recently built one.
    /// </summary>
    private static Bitmap[] searchBarImages;

    public SearchBar() {
        // Set the dimensions to the minimum defined
        this.minWidth = borderWidth + 100;
        // OnSizeChanged holds the height at this value; minWidth gives 100 pixels of travel beyond
        // the border allowance.
        this.minHeight = 20;             
        this.Size = new Size(this.minWidth, this.minHeight);

        this.Paint += new PaintEventHandler(Bar_Paint);
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        
        // Load progress-bar chunk and border images
        searchBarImages = new Bitmap[3];
        // Any skin other than Consumer uses the first image set.
        if (Common.SkinStyle != Common.SkinEnum.Consumer)
        {//Commercial
            //Load progress-bar chunk
            thumb = (Bitmap)Drawing.preRender(SearchBarRes.SerachChunk);
            //Load progress-bar border
            searchBarImages[(int)BarImageIndex.LeftIndex] = SearchBarRes.SearchBar_L;
            searchBarImages[(int)BarImageIndex.RightIndex] = SearchBarRes.SearchBar_R;
            searchBarImages[(int)BarImageIndex.MiddleIndex] = SearchBarRes.SearchBar_M;
        }
        else
        {//Consumer
            //Load progress-bar chunk
            thumb = (Bitmap)Drawing.preRender(SearchBarRes.SerachChunk1);
            //Load progress-bar border           
            searchBarImages[(int)BarImageIndex.LeftIndex] = SearchBarRes.SearchBar_L1;
            searchBarImages[(int)BarImageIndex.RightIndex] = SearchBarRes.SearchBar_R1;
            searchBarImages[(int)BarImageIndex.MiddleIndex] = SearchBarRes.SearchBar_M1;
        }
        //Convert Bar Image depend on current theme       
        searchBarImages = SearchBar.ConvertBarImage(searchBarImages);
        /**
         * Config-ing the Timer
         */
        myTimer.Interval = this.updateInterval;
        // The bar animates from construction onward; Suspend and Resume stop and restart it.
        myTimer.Tick += new EventHandler(timerProc);
        myTimer.Enabled = true;   
        myTimer.Start();
        
    }

    private void timerProc(object sender, EventArgs e) 
    {
        // Example with Width 107: the wrap limit is 100. Moving forward by 5, pos goes 95 to 100,
        // which reaches the limit, so it resets to 0. In reverse, 0 goes to -5 and becomes 100.
        if (!reverse) 
        {
            pos += step;
            if (pos >= this.Width - borderWidth) // Position offset is set to 0 if reached right most position
                pos = 0;
        } 
        else 
        {
            pos -= step;
            if (pos < 0) // Position offset is set to the right most position if reached left most position
                pos = this.Width - borderWidth;
        }
        // Repaints on every tick, so the chunk is redrawn at the new pos.
        this.Invalidate();
    }
    
    protected override void OnSizeChanged(EventArgs e) {
        // Assigning Width or Height here raises SizeChanged again, and that second pass finds the
        // size already valid.
        if (this.Width < this.minWidth) this.Width = this.minWidth;
        this.Height = this.minHeight;
        
        // A new region is built on every resize, so the previous one is disposed first.
        if (this.Region != null) 
        {
            this.Region.Dispose();
            this.Region = null;
        }

        if (this.Region == null) 
        {
            if (this.Region == null) {
                // The full client rectangle minus the single pixel at each corner, which leaves
                // the corners slightly rounded.
                Region reg = new Region(new Rectangle(0, 0, this.Width, this.Height));
                        
                reg.Exclude(new Rectangle(0, 0, 1, 1));
                reg.Exclude(new Rectangle(0, this.Height - 1, 1, 1));
                reg.Exclude(new Rectangle(this.Width - 1, 0, 1, 1));
                reg.Exclude(new Rectangle(this.Width - 1, this.Height - 1, 1, 1));
                
                this.Region = reg;
            }
        }
        
        this.Invalidate();
        base.OnSizeChanged(e);
    }
    
    protected override void DrawBorder(PaintEventArgs e) 
    {
       
        //Draw Border 
        TextureBrush tb = new TextureBrush((Bitmap)searchBarImages[(int)BarImageIndex.MiddleIndex]);   
        
        //Fill color in rectangle
        Rectangle recForFillWithImage = new Rectangle(searchBarImages[0].Width, 
                0, 
                this.ClientRectangle.Width - 
                searchBarImages[0].Width - 
                searchBarImages[1].Width, 
                this.ClientRectangle.Height);
        // The middle fill spans from the left cap's width to Width minus the right cap's width;
        // for example, caps 3 and 4 wide on a 107-pixel bar give x 3 and width 100.
        Graphics g=e.Graphics;
        g.DrawImage(searchBarImages[0], 0, 0);
        g.FillRectangle(tb, recForFillWithImage);
        g.DrawImage(searchBarImages[1], this.ClientRectangle.Width - searchBarImages[1].Width, 0);
        // A new brush is made and disposed on each paint.
        tb.Dispose();
        
    }
    
            
    /// <summary>
    /// Shared by all instances and replaced by each constructor, like searchBarImages.
    /// </summary>
    private static Bitmap thumb = null;
    /// <summary>
    /// Subtracted from Width to give the range pos travels through.
    /// </summary>
    private static int borderWidth = 7; //each has 3 pixels from left and right borders 
    private static int leftOffset = 3;  //texture offset from left-border
    
    protected override void DrawChunk(PaintEventArgs e) {
        int height = thumb.Height;
        int width = thumb.Width;
        // Centres the chunk vertically; for example, Height 20 and a chunk 10 high give y 5.
        int y = (int)System.Math.Round((this.Height - height) / 2d);
        // Room left between pos and the right end of the travel range.
        int remainderValue = this.Width - SearchBar.borderWidth - pos;               

        // If the whole chunk fits, it is drawn once at full width.
        if (remainderValue > width)
        {
            remainderValue = width;
        }

        
        //fill traced color
        Rectangle re = new Rectangle(pos + 2 + SearchBar.leftOffset, y, remainderValue, height);       
        TextureBrush tb = new TextureBrush(thumb,System.Drawing.Drawing2D.WrapMode.Tile);
        // Moving the brush origin to the rectangle's corner makes the texture begin at its first
        // column at the chunk's left edge.
        tb.TranslateTransform(re.X, re.Y);
        // GDI+ failures during this fill are swallowed, so a failed frame draws no chunk and the
        // next tick repaints.
        try
        {
            e.Graphics.FillRectangle(tb, re);
        }
        catch (System.Runtime.InteropServices.ExternalException)
        {
        }
       
        // Wrap example: Width 107, pos 90 and a chunk 20 wide give remainderValue 10. The first
        // piece is drawn 10 wide at x 95, and this piece is drawn 10 wide at x 2.
        if (remainderValue != width)
        {//append remainder value 
            re = new Rectangle(0 + SearchBar.leftOffset - 1, y, width-remainderValue, height);       
            tb.Dispose();
            tb = new TextureBrush(thumb, System.Drawing.Drawing2D.WrapMode.Tile);
            // Shifting the origin left by remainderValue makes this piece continue the texture
            // from the column where the first piece stopped; in the example the origin is -8, so
            // the texture at x 2 starts at column 10.
            tb.TranslateTransform(re.X-remainderValue, re.Y);
        
            try
            {
                e.Graphics.FillRectangle(tb, re);
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
            }         
                    
        }
        
        
        
        tb.Dispose();
    }

    protected override void DrawEdge(PaintEventArgs e) {}
    
    /// <summary>
    /// The timer is stopped and nulled after base disposal, which turns UpdateInterval, Suspend and
    /// Resume into no-ops.
    /// </summary>
    protected override void Dispose(bool disposing) {
        base.Dispose(disposing);

        if (myTimer != null) {
            myTimer.Stop();
            myTimer.Dispose();
            myTimer = null;
        }
    }
    
    /// <summary>
    /// Stops the ticks, so pos stays where it is and the bar stops repainting; Resume continues
    /// from the same pos.
    /// </summary>
    public void Suspend() { 
        if(myTimer != null)
            this.myTimer.Stop();
    }

    public void Resume() { 
        if(myTimer != null)
            this.myTimer.Start();
    }
    
    /// <summary> 
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        //
        // SearchBar
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Name = "SearchBar";
        this.ResumeLayout(false);

    }
    
}
}
