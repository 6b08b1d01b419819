/*
 * A slide-menu panel with a title and one action button, which widens as the button's text grows.
 * The constructor sets the title text and then hooks the button's text-change event. That event
 * passes the button's right edge to CalculteClientSize. Whenever the edge exceeds the width last
 * set, the method sets the width to the edge plus 15 pixels, so the panel never shrinks through
 * it.
 */
namespace Framework.UIComponent {
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Utility;

/**
 * SlideMenu/MenuTYPE3: «img.png»
 *                     »»»»»»»»»Title>|img.extral|Clickable Function##############
 */
 
public class MenuTYPE3 : BaseMenu {
    private Framework.UIComponent.Label titleLabel;
    private Framework.UIComponent.Button button;
    /// <summary>
    /// Starts at 0, so the first button text change sets Width to the button's right edge plus
    /// leftOffset, whether that is above or below the designer's 202.
    /// </summary>
    private int maxWidth = 0;
    private int leftOffset = 15;
    
    public MenuTYPE3() : base() {
        this.Size = new Size(202, 88);  
        InitializeComponent();
        
        // Set before the button handler is attached, and no handler is attached to the title, so
        // this does not resize the panel.
        titleLabel.Text = "111111111";
        button.TextChanged += new EventHandler(button_TextChanged);
        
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
    
    private void button_TextChanged(object sender, EventArgs e) 
    {
        Button btn = sender as Button;
        if (btn != null)
        {
            int btnRightBound = btn.Left + btn.Width;
            CalculteClientSize(btnRightBound);
        }
    }
    
    private void CalculteClientSize(int width) 
    {
        // Example: a right edge of 230 exceeds 0, so Width becomes 245 and maxWidth 245; only
        // edges above 245 change it after that.
        if (width > maxWidth) {
            this.Width = width + leftOffset;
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuTYPE3));
        this.titleLabel = new Framework.UIComponent.Label();
        this.button = new Framework.UIComponent.Button();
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
        this.button.ButtonIcon = null;
        this.button.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
        this.button.DocksOnTranslucentParent = false;
        this.button.EnabledTextColor = System.Drawing.Color.White;
        resources.ApplyResources(this.button, "button");
        this.button.ForeColor = System.Drawing.Color.White;
        this.button.Name = "button";
        this.button.SetTransparency = true;
        this.button.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
        this.button.UseVisualStyleBackColor = true;
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ControlBox = false;
        this.Controls.Add(this.button);
        this.Controls.Add(this.titleLabel);
        this.DoubleBuffered = true;
        this.Name = "MenuTYPE3";
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #endregion
}
}
