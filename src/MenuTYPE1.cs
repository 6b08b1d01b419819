/*
 * A slide-menu panel with a title, an action button and a picture that widens itself as the title
 * and button texts grow. The constructor builds the designer controls and records the starting
 * width as the widest bound seen so far. It then hooks both text-change events, so each new text
 * passes that control's right edge to CalculteClientSize. That method only ever grows the panel,
 * keeping a 15-pixel margin past the rightmost edge. ShowMenu and HideMenu defer entirely to
 * BaseMenu.
 */
namespace Framework.UIComponent {
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Utility;

/**
 * SlideMenu/MenuTYPE1: «img.png»
 *                     »»»»»»»»»|img|      |img
 *                          Title         Clickable Function##############
 */
public class MenuTYPE1 : BaseMenu {
    private Framework.UIComponent.Label titleLabel;
    private Framework.UIComponent.Button button;
    private Framework.UIComponent.PictureBox pictureBox;
    /// <summary>
    /// Widest panel width reached so far; control right edges are compared with it, so the panel
    /// can grow but never shrink.
    /// </summary>
    private int maxWidth = 0;
    /// <summary>
    /// Margin in pixels added past the rightmost control edge when the panel grows.
    /// </summary>
    private int leftOffset = 15;
    
    public MenuTYPE1() : base() {
        this.Size = new Size(202, 88);
        InitializeComponent();
        // Seeds the bound with the designer width, so a text whose right edge stays inside the
        // panel leaves its size alone.
        maxWidth = this.Width;
        // With Manual, the form appears wherever its Location puts it, not at a position Windows
        // picks.
        this.StartPosition = FormStartPosition.Manual;  
        // Set after InitializeComponent, so it overrides the designer's false: the title then
        // takes the width of its text before the handler below reads it.
        titleLabel.Sizable = true;
        // Attached after InitializeComponent, so designer text does not trigger them, but the text
        // set next does.
        button.TextChanged += new EventHandler(button_TextChanged);
        titleLabel.TextChanged += new EventHandler(titleLabel_TextChanged);
        
        // Raises titleLabel_TextChanged, which widens the panel if the title's right edge now
        // passes maxWidth.
        titleLabel.Text = "Personal Secure Disk22222222222222222222222222222222222222";
        // If this longer text pushes the button's right edge past maxWidth, the panel keeps that
        // width after the shorter text on the next line, because CalculteClientSize never shrinks
        // it.
        button.Text = "Open1111111111111";
        button.Text = "Open";
        pictureBox.Image = SlideMenuRes.Commercial_SecureDisk_Open;
    }
    
    private void button_TextChanged(object sender, EventArgs e) 
    {
        Button btn = sender as Button;
        if (btn != null)
        {
            // Right edge of the button within the panel, in pixels.
            int btnRightBound = btn.Left + btn.Width;
            CalculteClientSize(btnRightBound);
        }
    }
    
    
    private void titleLabel_TextChanged(object sender, EventArgs e) 
    {
        Label lable = sender as Label;
        if (lable != null)
        {
            int btnRightBound = lable.Left + lable.Width;
            CalculteClientSize(btnRightBound);
        }       
    }
    
    private void CalculteClientSize(int width) 
    {
        // Example: with maxWidth 202, a right edge of 250 sets Width to 265 and maxWidth to 265; a
        // later edge of 260 is below 265 and changes nothing.
        if (width > maxWidth) {
            this.Width = width + leftOffset;
            // Stores the Width read back from the form rather than the computed value, so later
            // edges are compared with the width that actually applied.
            maxWidth = this.Width;
        }
    }
    
    public override void ShowMenu(uint edge,BaseMenu.InsideLayout insideLayout) {
        base.ShowMenu(edge,insideLayout);
    }

    public override void HideMenu() {
        base.HideMenu();
    }
    
    #region Component Designer generated code
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing && (components != null) )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuTYPE1));
        this.titleLabel = new Framework.UIComponent.Label();
        this.button = new Framework.UIComponent.Button();
        this.pictureBox = new Framework.UIComponent.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // titleLabel
        // 
        resources.ApplyResources(this.titleLabel, "titleLabel");
        this.titleLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
        this.titleLabel.DrawLine = false;
        this.titleLabel.EllipsisWord = false;
        this.titleLabel.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
        this.titleLabel.ForeColor = System.Drawing.Color.White;
        this.titleLabel.Image = null;
        this.titleLabel.ImageCount = 0;
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.SecondImage = null;
        this.titleLabel.SetTransparency = true;
        this.titleLabel.Sizable = false;
        this.titleLabel.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Level0;
        this.titleLabel.ThirdImage = null;
        // 
        // button
        // 
        this.button.AutoResizeWithText = true;
        this.button.BackColor = System.Drawing.SystemColors.Control;
        this.button.ButtonIcon = null;
        this.button.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
        this.button.DocksOnTranslucentParent = false;
        this.button.EnabledTextColor = System.Drawing.Color.White;
        resources.ApplyResources(this.button, "button");
        this.button.ForeColor = System.Drawing.Color.White;
        this.button.Name = "button";
        this.button.SetTransparency = true;
        this.button.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
        this.button.UseVisualStyleBackColor = false;
        // 
        // pictureBox
        // 
        this.pictureBox.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this.pictureBox, "pictureBox");
        this.pictureBox.Name = "pictureBox";
        this.pictureBox.SetTransparency = true;
        this.pictureBox.TabStop = false;
        // 
        // $this
        // 
        this.AcceptButton = this.button;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.pictureBox);
        this.Controls.Add(this.button);
        this.Controls.Add(this.titleLabel);
        this.DoubleBuffered = true;
        this.Name = "MenuTYPE1";
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    #endregion
}
}
