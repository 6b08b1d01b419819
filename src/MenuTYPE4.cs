/*
 * A slide-menu panel with a title above a ListBoxEx of labels that carry icons. The constructor
 * fills the list with six TransparentLabel entries, each built from text and zero to two images
 * and set to Level3 alignment. It also hooks two events. Choosing an entry shows a message box
 * with that entry's index. Clicking the title rewrites the title and the second entry's text, then
 * runs add, remove-at, remove and clear on the list, leaving it empty. TransparentLabel is an
 * alias for this namespace's Label, which also types the title.
 */
namespace Framework.UIComponent {
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Utility;
using TransparentLabel = Framework.UIComponent.Label;

/**
 * SlideMenu/MenuTYPE4: «img.png»
 *                     »»»»»»»»»Title
 *                     |img|               Clickable Function111111111111
 *                     |img|               Clickable Function22222222222222222
 *                     |img|               Clickable Function33
 *                     »»»»»»»»»Clickable Function4444444444
 *                     »»»»»»»»»Clickable Function555
 *                     »»»»»»»»»More...
 */
public class MenuTYPE4 : BaseMenu {
    
    private Framework.UIComponent.Label titleLabel;
    /// <summary>
    /// Created as the field is initialised, before the constructor body runs, and absent from
    /// InitializeComponent; the constructor attaches it to the panel.
    /// </summary>
    private ListBoxEx listbox = new ListBoxEx();
    
    public MenuTYPE4() : base() {
        this.Size = new Size(229, 187);
        
        InitializeComponent();
        // Replaces the designer's false value, because the designer code has already run.
        titleLabel.Sizable = true;
        // The list is not created by the designer code, so this is the step that places it on this
        // panel.
        listbox.Parent = this;
        // This event uses ListBoxEx's own delegate and argument types, and the handler reads the
        // chosen index from args.
        listbox.SelectedIndexChanged += new SelectedIndexChangedEventHandler(listbox_SelectedIndexChanged);
        TransparentLabel label1 = new TransparentLabel("MIS-11FD1", SlideMenuRes.NetworkIcon_g, SlideMenuRes.NetworkIcon_Lock);
        TransparentLabel label2 = new TransparentLabel("MIS-11FD2 ABCD111111111111111111111111111222222222222222", SlideMenuRes.NetworkIcon_b);
        TransparentLabel label3 = new TransparentLabel("MIS-11FD3", SlideMenuRes.NetworkIcon_a, SlideMenuRes.NetworkIcon_Lock);
        TransparentLabel label4 = new TransparentLabel("MIS-12FD1", SlideMenuRes.NetworkIcon_g);
        TransparentLabel label5 = new TransparentLabel("MIS-11FD2", SlideMenuRes.NetworkIcon_a);
        TransparentLabel label6 = new TransparentLabel("More...");
        
        // Every entry gets Level3 alignment, while the title keeps the Level0 set by the designer.
        label1.TextAlignmentLevel = TransparentLabel.AlignmentLevel.Level3;
        label2.TextAlignmentLevel = TransparentLabel.AlignmentLevel.Level3;
        label3.TextAlignmentLevel = TransparentLabel.AlignmentLevel.Level3;
        label4.TextAlignmentLevel = TransparentLabel.AlignmentLevel.Level3;
        label5.TextAlignmentLevel = TransparentLabel.AlignmentLevel.Level3;
        label6.TextAlignmentLevel = TransparentLabel.AlignmentLevel.Level3;
      
        // The order of insertion fixes indices 0 to 5, which the index in the selection message
        // and the index 1 used in titleLabel_Click refer to.
        listbox.Items.Add(label1);
        listbox.Items.Add(label2);
        listbox.Items.Add(label3);
        listbox.Items.Add(label4);
        listbox.Items.Add(label5);
        listbox.Items.Add(label6);
        this.titleLabel.Click += new EventHandler(titleLabel_Click);
    }

    private void listbox_SelectedIndexChanged(object sender, IndexChangedEventArgs args) 
    {           
        // Reports only the index carried in args, not the entry's text.
        MessageBox.Show(string.Format("Item {0} is selected", args.SelectedIndex));
    }
    
    private void titleLabel_Click(object sender, EventArgs e) 
    {           
        // Set on every click, so repeated clicks leave the same title.
        titleLabel.Text = "111111111111111111111111111111111111111111111111222222222222222222222";
        // Index 1 is the second entry added in the constructor; after a first click the list is
        // empty and there is none to rename.
        if (listbox.Items.Count > 1)
        {
            TransparentLabel label1 = (TransparentLabel)listbox.Items[1];
            label1.Text = "11111111111111111111111111";
        }
        // Appends a seventh entry, removes the first by index and then the appended one by
        // reference, and finally clears the list. Only the empty list remains, so a later click
        // skips the rename and only repeats the add and removals.
        TransparentLabel label2 = new TransparentLabel("More more...");
        listbox.Items.Add(label2);
        listbox.Items.RemoveAt(0);
        listbox.Items.Remove(label2);
        listbox.Items.Clear();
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuTYPE4));
        this.titleLabel = new Framework.UIComponent.Label();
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
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.titleLabel);
        this.DoubleBuffered = true;
        this.Name = "MenuTYPE4";
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #endregion
}
}
