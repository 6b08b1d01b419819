/*
 * A slide-menu panel with a title over two stacked action buttons, which widens itself as the
 * button texts grow. Both buttons share Btn_TextChanged, which passes the sender's right edge to
 * CalculteClientSize. When that edge is beyond the width last recorded, the method sets the panel
 * width to the edge plus 15 pixels. The title text is set before any handler is attached, so that
 * assignment never resizes the panel.
 */
namespace Framework.UIComponent {
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent.Utility;
using Framework.Utility;
/**
 * SlideMenu/MenuTYPE2: «img.png»
 *                     »»»»»»»»»Title|>>>>>>>>>>>Clickable Function1##############
 *                                   »»»»»»»»»Clickable Function2##############
 */
public class MenuTYPE2 : BaseMenu {
    private Framework.UIComponent.Label titleLabel;
    private Framework.UIComponent.Button topBtn;
    private Framework.UIComponent.Button bottomBtn;
    /// <summary>
    /// Starts at 0 rather than the panel width, so the first button text change sets Width to that
    /// button's right edge plus leftOffset, even when this is below the designer's 202.
    /// </summary>
    private int maxWidth = 0;
    private int leftOffset = 15;
    
    public MenuTYPE2() : base() {
        this.Size = new Size(202, 122);
        InitializeComponent();       
        titleLabel.Text = "2222222222222222222222222222222222222222";
        
        // One handler serves both buttons; the sender cast picks out whichever one changed.
        topBtn.TextChanged += new System.EventHandler(Btn_TextChanged);
        bottomBtn.TextChanged += new System.EventHandler(Btn_TextChanged);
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
    
    private void Btn_TextChanged(object sender, EventArgs e) 
    {
        // "as" yields null for a sender that is not a Button, and then the call does nothing.
        Button btn = sender as Button;
        if (btn != null)
        {
            int btnRightBound = btn.Left + btn.Width;
            CalculteClientSize(btnRightBound);
        }
    }
    
    private void CalculteClientSize(int width) 
    {
        // Example: a right edge of 180 with maxWidth 0 sets Width to 195 and maxWidth to 195; a
        // later edge of 170 is ignored.
        if (width > maxWidth) {
            this.Width = width + leftOffset;
            maxWidth = this.Width;
        }
    }
    
    public override void ShowMenu(uint edge,BaseMenu.InsideLayout insideLayout) {
        base.ShowMenu(edge, insideLayout);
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
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuTYPE2));
            this.titleLabel = new Framework.UIComponent.Label();
            this.topBtn = new Framework.UIComponent.Button();
            this.bottomBtn = new Framework.UIComponent.Button();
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
            // topBtn
            // 
            this.topBtn.AutoResizeWithText = true;
            this.topBtn.ButtonIcon = null;
            this.topBtn.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.topBtn.DocksOnTranslucentParent = false;
            this.topBtn.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.topBtn, "topBtn");
            this.topBtn.ForeColor = System.Drawing.Color.White;
            this.topBtn.Name = "topBtn";
            this.topBtn.SetTransparency = true;
            this.topBtn.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.topBtn.UseVisualStyleBackColor = true;
            // 
            // bottomBtn
            // 
            this.bottomBtn.AutoResizeWithText = true;
            this.bottomBtn.ButtonIcon = null;
            this.bottomBtn.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.bottomBtn.DocksOnTranslucentParent = false;
            this.bottomBtn.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.bottomBtn, "bottomBtn");
            this.bottomBtn.ForeColor = System.Drawing.Color.White;
            this.bottomBtn.Name = "bottomBtn";
            this.bottomBtn.SetTransparency = true;
            this.bottomBtn.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.bottomBtn.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.bottomBtn);
            this.Controls.Add(this.topBtn);
            this.Controls.Add(this.titleLabel);
            this.DoubleBuffered = true;
            this.Name = "MenuTYPE2";
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
    #endregion
}
}
