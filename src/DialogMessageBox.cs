/*
 * Shows a fixed-size message dialog whose buttons, button captions, icon and message text are
 * chosen by setting the internal fields before calling ShowDialog. Each ShowDialog overload first
 * runs AdjustFunction, which fills lstButton and sets captions and results, and then
 * LocationButton, which lays out the buttons in lstButton from the right. OnPaintBackground draws
 * the icon and message text into a content area computed from the form size. A button click copies
 * that button's DialogResult onto the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Framework.UIComponent
{
	internal class DialogMessageBox : Dialog
	{
		/// <summary>
		/// Set by the caller before ShowDialog; AdjustFunction uses it to decide which buttons
		/// appear, in what order, and which result each one returns.
		/// </summary>
		internal System.Windows.Forms.MessageBoxButtons m_buttons = MessageBoxButtons.OK;
		internal MessageBoxIcon m_icon = MessageBoxIcon.None;
		/// <summary>
		/// Drawn after any bitmap chosen from m_icon, so setting both places this icon just to the
		/// right of that bitmap.
		/// </summary>
		internal Icon m_hIcon = null;
		internal String m_strMessage = "";
		private const int m_nBtnDis = 5;
		private const int m_nIconTextDis = 12;
		private const TextRenderingHint m_renderHint = TextRenderingHint.AntiAliasGridFit;
		/// <summary>
		/// Left and top insets of the content area; OnPaintBackground subtracts both this point and
		/// m_posContentRightBottom from the form size.
		/// </summary>
		private Point m_posContentLeftTop = new Point(29, 0);
		/// <summary>
		/// Right and bottom insets: the bottom 50 pixels are left free for the button row.
		/// </summary>
		private Point m_posContentRightBottom = new Point(29, 50);
		/// <summary>
		/// X is the gap between the last button and the right edge, and Y is the distance from the
		/// form's bottom edge to the bottom of the buttons, both measured against the outer Size.
		/// </summary>
		private Point m_btnMargin = new Point(20, 45);
		/// <summary>
		/// Buttons in layout order from right to left, filled by AdjustFunction and read by
		/// LocationButton.
		/// </summary>
		private ArrayList lstButton = new ArrayList(3);
		private Button m_btn1;
		private Button m_btn2;
		private Button m_btn3;
		private System.ComponentModel.Container components = null;
    private string culture = "en";
		public DialogMessageBox()
		{
      // Resource keys use the parent UI culture name, with the two Chinese names written with an
      // underscore, giving keys such as "OK_zh_CHT".
      culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name;
      if (culture.Equals("zh-CHT")) culture = "zh_CHT";
      else if (culture.Equals("zh-CHS")) culture = "zh_CHS";
      
      //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_btn1.Click += new System.EventHandler(this.Btn_Click);
			m_btn2.Click += new System.EventHandler(this.Btn_Click);
			m_btn3.Click += new System.EventHandler(this.Btn_Click);

			this.BackColor = Color.FromArgb(242,242,242);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;

			// Overrides the button back colour set in InitializeComponent.
			m_btn1.BackColor = Color.Transparent;
			m_btn2.BackColor = Color.Transparent;
			m_btn3.BackColor = Color.Transparent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogMessageBox));
            this.m_btn1 = new Button();
            this.m_btn2 = new Button();
            this.m_btn3 = new Button();
            this.SuspendLayout();
            // 
            // m_btn1
            // 
            this.m_btn1.AutoResizeWithText = true;
            this.m_btn1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.m_btn1.ButtonIcon = null;
            this.m_btn1.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.m_btn1.DocksOnTranslucentParent = false;
            this.m_btn1.EnabledTextColor = System.Drawing.Color.White;
            this.m_btn1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.m_btn1.ForeColor = System.Drawing.Color.White;
            this.m_btn1.Location = new System.Drawing.Point(304, 148);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.SetTransparency = false;
            this.m_btn1.Size = new System.Drawing.Size(105, 26);
            this.m_btn1.TabIndex = 1;
            this.m_btn1.Text = "m_btn1";
            this.m_btn1.TextRendering = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.m_btn1.UseVisualStyleBackColor = false;
            // 
            // m_btn2
            // 
            this.m_btn2.AutoResizeWithText = true;
            this.m_btn2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.m_btn2.ButtonIcon = null;
            this.m_btn2.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.m_btn2.DocksOnTranslucentParent = false;
            this.m_btn2.EnabledTextColor = System.Drawing.Color.White;
            this.m_btn2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.m_btn2.ForeColor = System.Drawing.Color.White;
            this.m_btn2.Location = new System.Drawing.Point(160, 148);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.SetTransparency = false;
            this.m_btn2.Size = new System.Drawing.Size(105, 26);
            this.m_btn2.TabIndex = 2;
            this.m_btn2.Text = "m_btn2";
            this.m_btn2.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.m_btn2.UseVisualStyleBackColor = false;
            // 
            // m_btn3
            // 
            this.m_btn3.AutoResizeWithText = true;
            this.m_btn3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(207)))), ((int)(((byte)(218)))));
            this.m_btn3.ButtonIcon = null;
            this.m_btn3.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.m_btn3.DocksOnTranslucentParent = false;
            this.m_btn3.EnabledTextColor = System.Drawing.Color.White;
            this.m_btn3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.m_btn3.ForeColor = System.Drawing.Color.White;
            this.m_btn3.Location = new System.Drawing.Point(16, 148);
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.SetTransparency = false;
            this.m_btn3.Size = new System.Drawing.Size(105, 26);
            this.m_btn3.TabIndex = 3;
            this.m_btn3.Text = "m_btn3";
            this.m_btn3.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.m_btn3.UseVisualStyleBackColor = false;
            // 
            // DialogMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(444, 183);
            this.Controls.Add(this.m_btn3);
            this.Controls.Add(this.m_btn2);
            this.Controls.Add(this.m_btn1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(450, 215);
            this.MinimumSize = new System.Drawing.Size(450, 215);
            this.Name = "DialogMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Empowering Technology";
            this.Load += new System.EventHandler(this.DialogMessageBox_Load);
            this.SizeChanged += new System.EventHandler(this.DialogMessageBox_SizeChanged);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Hides Form.ShowDialog instead of overriding it, so a call through a Form or Dialog
		/// reference skips the button setup below.
		/// </summary>
		public DialogResult ShowDialog()
		{
			// Must run before LocationButton, because LocationButton only positions what
			// AdjustFunction put into lstButton.
			AdjustFunction();
			LocationButton();
			return base.ShowDialog();
		}
		public DialogResult ShowDialog(IWin32Window owner)
		{
			Form win32 = null;
			// A null owner or one with no window handle falls back to the ownerless overload.
			if(owner != null && owner.Handle != IntPtr.Zero)
			{
				win32 = Control.FromHandle(owner.Handle) as Form;
			}
			else
			{
				return this.ShowDialog();
			}
			AdjustFunction();
			LocationButton();
			return base.ShowDialog(owner);
		}
		/// <summary>
		/// Hides all three buttons, then for m_buttons adds the used ones to lstButton (rightmost
		/// first), sets Enter and Esc buttons, results and captions; a MessageBoxButtons value with
		/// no case leaves no buttons.
		/// </summary>
		protected void AdjustFunction()
		{
			lstButton.Clear();
			m_btn1.Visible = false;
			m_btn2.Visible = false;
			m_btn3.Visible = false;
			switch(m_buttons)
			{
				case MessageBoxButtons.OK :
					lstButton.Add(m_btn1);
					this.AcceptButton = m_btn1;
					try
					{
						// Looks up a key such as "OK_en"; an empty caption falls back to the
						// English word, and an exception from the lookup falls back to the enum
						// name.
						m_btn1.Text = DialogMessageBoxRes.ResourceManager.GetString(
							String.Format("{0}_{1}", DialogResult.OK.ToString(), culture));
            if (m_btn1.Text == "") m_btn1.Text = "OK";
					}
					catch
					{
						m_btn1.Text = DialogResult.OK.ToString();
					}
					m_btn1.DialogResult = DialogResult.OK;
					break;
				case MessageBoxButtons.OKCancel :
					// m_btn2 is added first, so Cancel sits at the far right and OK to its left.
					lstButton.Add(m_btn2);
					lstButton.Add(m_btn1);
					this.AcceptButton = m_btn1;
					this.CancelButton = m_btn2;
					m_btn1.DialogResult = DialogResult.OK;
					m_btn2.DialogResult = DialogResult.Cancel;
					try
					{
						m_btn1.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.OK.ToString(), culture));
						m_btn2.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.Cancel.ToString(), culture));
            if (m_btn1.Text == "") m_btn1.Text = "OK";
            if (m_btn2.Text == "") m_btn2.Text = "Cancel";
					}
					catch
					{
						m_btn1.Text = DialogResult.OK.ToString();
						m_btn2.Text = DialogResult.Cancel.ToString();
					}
					break;
				case MessageBoxButtons.YesNo :
					lstButton.Add(m_btn2);
					lstButton.Add(m_btn1);
					this.AcceptButton = m_btn1;
					this.CancelButton = m_btn2;
					m_btn1.DialogResult = DialogResult.Yes;
					m_btn2.DialogResult = DialogResult.No;
					try
					{
						m_btn1.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.Yes.ToString(), culture));
						m_btn2.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.No.ToString(), culture));
            if (m_btn1.Text == "") m_btn1.Text = "Yes";
            if (m_btn2.Text == "") m_btn2.Text = "No";
					}
					catch
					{
						m_btn1.Text = DialogResult.Yes.ToString();
						m_btn2.Text = DialogResult.No.ToString();
					}
					break;
				case MessageBoxButtons.YesNoCancel :
					// Lays out Cancel at the right, No in the middle and Yes at the left.
					lstButton.Add(m_btn3);
					lstButton.Add(m_btn2);
					lstButton.Add(m_btn1);
					this.AcceptButton = m_btn1;
					this.CancelButton = m_btn3;
					m_btn1.DialogResult = DialogResult.Yes;
					m_btn2.DialogResult = DialogResult.No;
					m_btn3.DialogResult = DialogResult.Cancel;
					try
					{
						m_btn1.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.Yes.ToString(), culture));
						m_btn2.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.No.ToString(), culture));
						m_btn3.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.Cancel.ToString(), culture));
            if (m_btn1.Text == "") m_btn1.Text = "Yes";
            if (m_btn2.Text == "") m_btn2.Text = "No";
            if (m_btn3.Text == "") m_btn3.Text = "Cancel";
					}
					catch
					{
						m_btn1.Text = DialogResult.Yes.ToString();
						m_btn2.Text = DialogResult.No.ToString();
						m_btn3.Text = DialogResult.Cancel.ToString();
					}
					break;
				case MessageBoxButtons.RetryCancel :
					lstButton.Add(m_btn2);
					lstButton.Add(m_btn1);
					// Here m_btn2 is Retry and takes Enter, while m_btn1 is Cancel and takes Esc.
					this.AcceptButton = m_btn2;
					this.CancelButton = m_btn1;
					m_btn1.DialogResult = DialogResult.Cancel;
					m_btn2.DialogResult = DialogResult.Retry;
					try
					{
						m_btn1.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.Cancel.ToString(), culture));
						m_btn2.Text = DialogMessageBoxRes.ResourceManager.GetString(
              String.Format("{0}_{1}", DialogResult.Retry.ToString(), culture));
            if (m_btn1.Text == "") m_btn1.Text = "Cancel";
            if (m_btn2.Text == "") m_btn2.Text = "Retry";
					}
					catch
					{
						m_btn1.Text = DialogResult.Cancel.ToString();
						m_btn2.Text = DialogResult.Retry.ToString();
					}
					break;
				case MessageBoxButtons.AbortRetryIgnore :
					lstButton.Add(m_btn3);
					lstButton.Add(m_btn2);
					lstButton.Add(m_btn1);
					this.AcceptButton = m_btn2;
					this.CancelButton = m_btn1;
					// Captions in this case are the enum names and are not looked up.
					m_btn1.Text = DialogResult.Ignore.ToString();
					m_btn1.DialogResult = DialogResult.Ignore;
					m_btn2.Text = DialogResult.Retry.ToString();
					m_btn2.DialogResult = DialogResult.Retry;
					m_btn3.Text = DialogResult.Abort.ToString();
					m_btn3.DialogResult = DialogResult.Abort;
					break;
			}
		}
		protected void LocationButton()
		{
			m_btn1.Visible = false;
			m_btn2.Visible = false;
			m_btn3.Visible = false;
			// Starts at the bottom-right corner less the margins: on the fixed 450x215 size, pos
			// is (430, 170).
			Point pos = new Point(Size.Width - m_btnMargin.X, Size.Height - m_btnMargin.Y);
			for(int i=0; i<lstButton.Count; i++)
			{
				Control ctrl = lstButton[i] as Control;
				if(ctrl != null)
				{
					// Each button's bottom-right corner is placed at pos, and pos moves left by
					// the button width plus a 5 pixel gap: two 105x26 buttons land at (325, 144)
					// and (215, 144).
					ctrl.Location = new Point(pos.X - ctrl.Width, pos.Y - ctrl.Height);
					pos.X -= (ctrl.Width + DialogMessageBox.m_nBtnDis);
					ctrl.Visible = true;
				}
			}
		}
		protected override void OnPaintBackground(PaintEventArgs pea)
		{
			base.OnPaintBackground (pea);
			// On a 450x215 form this is (29, 0, 392, 165); the message is vertically centred in
			// it.
			Rectangle rTol = new Rectangle(m_posContentLeftTop.X, m_posContentLeftTop.Y,
				Size.Width - m_posContentLeftTop.X - m_posContentRightBottom.X,
				Size.Height - m_posContentLeftTop.Y - m_posContentRightBottom.Y);
			if(rTol.Width < 0 || rTol.Height < 0)
			{
				// When the form is too small for a content area, nothing is drawn and another
				// repaint is requested.
				this.Invalidate();
				return;
			}
			else
			{
				Bitmap hFill = null;           
				// Only Hand, Asterisk, Exclamation and Question select a bitmap;
				// MessageBoxIcon.None and other values draw none.
				switch(m_icon)
				{
					case MessageBoxIcon.Hand : 
						hFill = DialogMessageBoxRes.IconE;
						break;
					case MessageBoxIcon.Asterisk : 
						hFill = DialogMessageBoxRes.IconI;
						break;
					case MessageBoxIcon.Exclamation : 
						hFill = DialogMessageBoxRes.IconW;
						break;
					case MessageBoxIcon.Question : 
						hFill = DialogMessageBoxRes.IconQ;
						break;
				}
				Graphics paint = pea.Graphics;
				if(hFill != null)
				{
					Rectangle rIcon = new Rectangle(rTol.Left,
						rTol.Top + (rTol.Height/2) - (hFill.Height/2),
						hFill.Width,
						hFill.Height
						);
					Utility.Drawing.DrawTexture(paint,
						rIcon,
						hFill);
					// Inflate shrinks both sides by half the icon width plus 6 and Offset moves
					// right by the same amount, so the left edge moves past the icon and 12-pixel
					// gap while the right edge stays put: a 32-wide icon moves the left from 29 to
					// 73, keeping the right at 421.
					rTol.Inflate(-(rIcon.Width/2 + DialogMessageBox.m_nIconTextDis/2), 0);
					rTol.Offset(rIcon.Width/2 + DialogMessageBox.m_nIconTextDis/2, 0);
				}
				if(m_hIcon != null)
				{
					Rectangle rIcon = new Rectangle(rTol.Left,
						rTol.Top + (rTol.Height/2) - (m_hIcon.Height/2),
						m_hIcon.Width,
						m_hIcon.Height
						);
					paint.DrawIcon(m_hIcon, rIcon);
					rTol.Inflate(-(rIcon.Width/2 + DialogMessageBox.m_nIconTextDis/2), 0);
					rTol.Offset(rIcon.Width/2 + DialogMessageBox.m_nIconTextDis/2, 0);
				}
				if(m_strMessage.Length > 0)
				{
					StringFormat format = StringFormat.GenericDefault;
					format.FormatFlags = StringFormatFlags.NoClip;
					format.Trimming = StringTrimming.EllipsisWord;
					format.LineAlignment = StringAlignment.Center;
					format.Alignment = StringAlignment.Near;
					// The current rendering hint is saved so it can be restored after the message
					// is drawn.
					TextRenderingHint render = paint.TextRenderingHint;
					paint.TextRenderingHint = DialogMessageBox.m_renderHint;
          // The text colour follows the current skin style in Common.
          SolidBrush brush = new SolidBrush(Common.SkinStyle == Common.SkinEnum.Consumer ? Common.consumerEnabledTextColor : Common.commercialEnabledTextColor);
					paint.DrawString(m_strMessage, 
						this.Font,
            brush,
						rTol,
						format);
          Console.WriteLine("{0}, is bold {1}", this.Font, this.Font.Bold);
					brush.Dispose();
					format.Dispose();
					paint.TextRenderingHint = render;
				}
			}
		}
		private void DialogMessageBox_Load(object sender, EventArgs e)
		{
		}
		private void DialogMessageBox_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the buttons anchored to the bottom-right corner whenever the size changes.
			LocationButton();
		}
		private void Btn_Click(object sender, EventArgs e)
		{
			// The form is detached from its owner before the result is set.
			this.Owner = null;
			System.Windows.Forms.Button btn = sender as System.Windows.Forms.Button;
			if(btn != null)
			{
				// Setting DialogResult on a modal form closes it and makes ShowDialog return this
				// value.
				this.DialogResult = btn.DialogResult;
			}
		}
		protected override void OnBtnClose(object sender, EventArgs e)
		{
			// Detaches the owner before the base close handling runs, as a button click does.
			this.Owner = null;
			base.OnBtnClose (sender, e);
		}
	}
}
