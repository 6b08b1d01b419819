/*
 * Provides a base dialog with three buttons kept in a row at its bottom-right corner, and passes
 * their clicks on to subscribers. Each public event stores its handlers in a private delegate
 * field, and the private click handlers invoke that field. If nothing subscribed, the left and
 * right buttons throw, while the extended button does nothing. Text changes, resizes and
 * visibility changes all call RelocateButtonLocation, which places the right button from the form
 * edges and lines the other two up to its left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Framework.Library;

namespace Framework.UIComponent
{
    public class DialogTemplate : Dialog
    {
        //###############################################################
        public enum AcceptButtonEnum
        {
            RightButton,
            LeftButton,
            ExtendedButton
        }

        //###############################################################
        int btnBottomOffset = 35;
        /// <summary>
        /// Gap between the form's right edge and the right button, and (next field) the gap between
        /// neighbouring buttons.
        /// </summary>
        int btnRightOffset = 20;
        int btnDistance = 6;

        //###############################################################
        #region Event
        public event EventHandler OnLeftButtonClick
        {
            // Handlers go into private fields rather than a field-like event, so the click
            // handlers can test for no subscriber.
            add { OnLeftButtonClickEventHandler += value; }
            remove { OnLeftButtonClickEventHandler -= value; }
        }

        public event EventHandler OnRightButtonClick
        {
            add { OnRightButtonClickEventHandler += value; }
            remove { OnRightButtonClickEventHandler -= value; }
        }

        public event EventHandler OnExtendedButtonClick
        {
            add { OnExtendedButtonClickEventHandler += value; }
            remove { OnExtendedButtonClickEventHandler -= value; }
        }

        public event EventHandler OnDialogClosed
        {
            // Despite the name, this is raised from the Disposed event, not from FormClosed.
            add { OnFormClosedEventHandler += value; }
            remove { OnFormClosedEventHandler -= value; }
        }
        #endregion

        //###############################################################
        #region Behavior Controller
        public bool LeftButtonEnable
        {
            get { return leftButton.Enabled; }
            set { leftButton.Enabled = value; }
        }

        public bool RightButtonEnable
        {
            get { return rightButton.Enabled; }
            set { rightButton.Enabled = value; }
        }

        public bool ExtendedButtonEnable
        {
            get { return extendedButton.Enabled; }
            set { extendedButton.Enabled = value; }
        }

        public bool LeftButtonVisible
        {
            get { return leftButton.Visible; }
            set { leftButton.Visible = value; }
        }

        public bool RightButtonVisible
        {
            get { return rightButton.Visible; }
            set { rightButton.Visible = value; }
        }

        public bool ExtendedButtonVisible
        {
            get { return extendedButton.Visible; }
            set { extendedButton.Visible = value; }
        }
        #endregion

        //###############################################################
        #region Display Controller
        [LocalizableAttribute(true)]
        public string LeftButtonText
        {
            get { return leftButton.Text; }
            set
            {
                leftButton.Text = value;
                // Lays the row out again so the other buttons follow any change in this button's
                // width.
                RelocateButtonLocation();
            }
        }

        [LocalizableAttribute(true)]
        public string RightButtonText
        {
            get { return rightButton.Text; }
            set
            {
                rightButton.Text = value;
                RelocateButtonLocation();
            }
        }

        [LocalizableAttribute(true)]
        public string ExtendedButtonText
        {
            get { return extendedButton.Text; }
            set
            {
                extendedButton.Text = value;
                RelocateButtonLocation();
            }
        }
        #endregion

        //###############################################################
        public AcceptButtonEnum DefaultAcceptButton
        {
            set
            {
                // Values outside the enum leave AcceptButton unchanged; there is no getter.
                switch (value)
                {
                    case AcceptButtonEnum.RightButton:
                        AcceptButton = rightButton;
                        break;
                    case AcceptButtonEnum.LeftButton:
                        AcceptButton = leftButton;
                        break;
                    case AcceptButtonEnum.ExtendedButton:
                        AcceptButton = extendedButton;
                        break;
                }
            }
        }

        //###############################################################
        public DialogTemplate()
            : base()
        {
            // Must run first: it creates the buttons that the next lines subscribe to.
            InitializeComponent();

            leftButton.Click += new EventHandler(leftButton_Click);
            rightButton.Click += new EventHandler(rightButton_Click);
            extendedButton.Click += new EventHandler(extendedButton_Click);
            this.Disposed += new EventHandler(Dialog_Disposed);

            // When Helper.IsOSSupported returns false, the bottom offset depends on the current
            // scaling DPI: 96 gives 40, while 120 gives 50.
            if(!Helper.IsOSSupported())
            {
                int dpi = (int)this.CurrentAutoScaleDimensions.ToPointF().X;
                btnBottomOffset = (dpi < 97) ? 40 : 50;
            }
        }

        //###############################################################
        private void leftButton_Click(object sender, EventArgs e)
        {
            // A left or right click with no subscriber throws from inside the click event, so
            // callers must handle both when those buttons can be clicked.
            if (null != OnLeftButtonClickEventHandler)
                OnLeftButtonClickEventHandler(sender, e);
            else
                throw new Exception("Left button event handler is not implemented.");
        }

        //###############################################################
        private void rightButton_Click(object sender, EventArgs e)
        {
            if (null != OnRightButtonClickEventHandler)
                OnRightButtonClickEventHandler(sender, e);
            else
                throw new Exception("Right button event handler is not implemented.");
        }

        //###############################################################
        private void extendedButton_Click(object sender, EventArgs e)
        {
            // The extended button is optional: a click with no subscriber is ignored.
            if (null != OnExtendedButtonClickEventHandler)
                OnExtendedButtonClickEventHandler(sender, e);
        }

        //###############################################################
        private void Dialog_Disposed(object sender, EventArgs e)
        {
            if (null != OnFormClosedEventHandler)
                OnFormClosedEventHandler(sender, e);
        }

        //###############################################################
        protected override void OnResize(EventArgs e)
        {
            // Positions depend on Width and Height, so the row is recomputed before the base
            // raises Resize.
            RelocateButtonLocation();
            base.OnResize(e);
        }

        //###############################################################
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Also lays out on show or hide, so the row matches the size the form has at that
            // moment.
            RelocateButtonLocation();
            base.OnVisibleChanged(e);
        }

        //###############################################################
        private void RelocateButtonLocation()
        {
            // Skips layout until all three buttons exist, since these overrides can run before
            // InitializeComponent has assigned them.
            if ((null != rightButton && null != leftButton && null != extendedButton))
            {
                // Width and Height include the borders. For a 400x341 form with 105x26 buttons,
                // the right button lands at X 400-20-105=275 and Y 341-35-26=280. The left button
                // goes to 275-6-105=164 and the extended button to 164-6-105=53. Visibility is not
                // checked, so a hidden button still keeps its slot.
                rightButton.Location = new Point(this.Width - btnRightOffset - rightButton.Width,
                    this.Height - btnBottomOffset - rightButton.Height);

                leftButton.Location = new Point(rightButton.Location.X - btnDistance - leftButton.Width,
                    rightButton.Location.Y);

                extendedButton.Location = new Point(leftButton.Location.X - btnDistance -
                    extendedButton.Width, rightButton.Location.Y);
            }
        }

        #region Auto-generated Code

        /// <summary>
        /// Created in InitializeComponent and used by every layout and property member above.
        /// </summary>
        private Button leftButton;
        private Button rightButton;
        private Button extendedButton;

        /// <summary>
        /// Backing delegates for the public events; null means no subscriber.
        /// </summary>
        EventHandler OnLeftButtonClickEventHandler = null;
        EventHandler OnRightButtonClickEventHandler = null;
        EventHandler OnExtendedButtonClickEventHandler = null;
        EventHandler OnFormClosedEventHandler = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and the buttons go with the Controls
            // collection through the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.leftButton = new Framework.UIComponent.Button();
            this.rightButton = new Framework.UIComponent.Button();
            this.extendedButton = new Framework.UIComponent.Button();
            this.SuspendLayout();
            // 
            // leftButton
            // 
            this.leftButton.AutoResizeWithText = true;
            this.leftButton.ButtonIcon = null;
            this.leftButton.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.leftButton.DocksOnTranslucentParent = false;
            this.leftButton.EnabledTextColor = System.Drawing.Color.White;
            this.leftButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.leftButton.ForeColor = System.Drawing.Color.White;
            this.leftButton.Location = new System.Drawing.Point(156, 266);
            this.leftButton.Name = "leftButton";
            this.leftButton.SetTransparency = false;
            this.leftButton.Size = new System.Drawing.Size(105, 26);
            this.leftButton.TabIndex = 9;
            this.leftButton.Text = "Cancel";
            this.leftButton.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.leftButton.UseVisualStyleBackColor = true;
            // 
            // rightButton
            // 
            this.rightButton.AutoResizeWithText = true;
            this.rightButton.ButtonIcon = null;
            this.rightButton.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.rightButton.DocksOnTranslucentParent = false;
            this.rightButton.EnabledTextColor = System.Drawing.Color.White;
            this.rightButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.rightButton.ForeColor = System.Drawing.Color.White;
            this.rightButton.Location = new System.Drawing.Point(267, 266);
            this.rightButton.Name = "rightButton";
            this.rightButton.SetTransparency = false;
            this.rightButton.Size = new System.Drawing.Size(105, 26);
            this.rightButton.TabIndex = 10;
            this.rightButton.Text = "OK";
            this.rightButton.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.rightButton.UseVisualStyleBackColor = true;
            // 
            // extendedButton
            // 
            this.extendedButton.AutoResizeWithText = true;
            this.extendedButton.ButtonIcon = null;
            this.extendedButton.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.extendedButton.DocksOnTranslucentParent = false;
            this.extendedButton.EnabledTextColor = System.Drawing.Color.White;
            this.extendedButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.extendedButton.ForeColor = System.Drawing.Color.White;
            this.extendedButton.Location = new System.Drawing.Point(45, 266);
            this.extendedButton.Name = "extendedButton";
            this.extendedButton.SetTransparency = false;
            this.extendedButton.Size = new System.Drawing.Size(105, 26);
            this.extendedButton.TabIndex = 8;
            this.extendedButton.Text = "Yes";
            this.extendedButton.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.extendedButton.UseVisualStyleBackColor = true;
            // 
            // DialogTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(384, 302);
            this.Controls.Add(this.extendedButton);
            this.Controls.Add(this.rightButton);
            this.Controls.Add(this.leftButton);
            this.Name = "DialogTemplate";
            this.Text = "DialogTemplate";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
