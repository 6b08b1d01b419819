/*
 * Provides a base form for dialogs with a fixed dialog border, manual start position, the common
 * background colour, white Segoe UI 9pt text, DPI scaling from 96 and no maximize box. Derived
 * forms override the virtual close, minimize and help handlers. WndProc sets results for the
 * session-end messages and closes the form when the session ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public class Dialog : Form 
    {   
        new public bool HelpButton
        { 
            get 
            { 
                return base.HelpButton; 
            }
            set 
            { 
                base.HelpButton = value; 
            } 
        }

        new public bool MinimizeBox
        {
            get 
            { 
                return base.MinimizeBox; 
            }
            set 
            { 
                base.MinimizeBox = value; 
            }
        }

        public Dialog()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();

            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.BackColor = Common.commonBackColor;
            // Clicks on the title-bar help button go to OnBtnHelp, which is empty here for derived
            // forms to fill in.
            this.HelpButtonClicked += new CancelEventHandler(OnBtnHelp);
        }

        new public DialogResult ShowDialog()
        {
            return base.ShowDialog();
        }

        new public DialogResult ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Sets DialogResult to Cancel before closing, so a modal ShowDialog call returns Cancel.
        /// </summary>
        protected virtual void OnBtnClose(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected virtual void OnBtnMinimize(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        protected virtual void OnBtnHelp(object sender, EventArgs e)
        {

        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // 0x11 is WM_QUERYENDSESSION; the result is set here before base.WndProc handles
                // the message.
                case 0x00000011: //! Query end session
                    m.Result = (IntPtr)1;
                    break;

                // Closes the form when the session ends (a non-zero WParam); base.WndProc still
                // runs afterwards.
                case 0x00000016: //! Window System Close
                    // 0x16 is WM_ENDSESSION; a zero WParam means the session is not ending, and
                    // then the form stays open.
                    m.Result = (IntPtr)0;
                    if (m.WParam != IntPtr.Zero)
                        Close();
                    break;

                default:
                    break;
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Dialog
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(331, 304);
            
            this.Font = new Font("Segoe UI", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "Dialog";
            this.Text = "Dialog";
            this.ResumeLayout(false);
        }
    }
}
