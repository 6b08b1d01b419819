/*
 * A Windows Forms button drawn from bitmaps rather than the standard button look. Mouse, click and
 * enabled-state overrides move a private state through its setter, which picks one of four state
 * bitmaps as the current background. ReSize then sets the control's size to that bitmap, widened
 * for the measured text when text is shown, and OnPaint draws the background, a centred foreground
 * image and the text. Size, text and font changes all run ReSize and Invalidate, so the control's
 * size follows its images and text rather than the layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

namespace Framework.UIComponent
{
	[ToolboxBitmap(typeof(Button))]
	[Description("Image Button")]
	public class ImageButton : Button, ITransparentUIComponent
	{
		private bool transparency = false;
		private bool textVisible = false;
		private int ImageTextDistance = 0;
		private int textOffset = 1;

		/// <summary>
		/// The setter always calls SetBackgroundMap, so assigning a state is enough to swap the
		/// current background bitmap; callers only need to Invalidate afterwards.
		/// </summary>
		private Common.ControlStateEnum BtnState
		{
			get
			{
				return btnState;
			}
			set
			{
				btnState = value;
				SetBackgroundMap();
			}
		}


		public bool TextVisible
		{
			get
			{
				return textVisible;
			}
			set
			{
				textVisible = value;
				// Raising TextChanged here reaches ImageButton_TextChanged, which re-runs ReSize
				// and repaints. The layout then adds or drops the text area even though the text
				// itself is unchanged.
				OnTextChanged(new System.EventArgs());
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				ReSize();
				this.Invalidate();
			}
		}

		public Bitmap NormalImage
		{
			get
			{
				return bmpNormal;
			}
			set
			{
				bmpNormal = value;
				// SetBackgroundMap must run before ReSize, because ReSize reads the current
				// background bitmap. The new image only affects size and painting if it belongs to
				// the current state.
				SetBackgroundMap();
				ReSize();
				this.Invalidate();
			}
		}

		public Bitmap HoverImage
		{
			get
			{
				return bmpHover;
			}
			set
			{
				bmpHover = value;
				SetBackgroundMap();
				ReSize();
				this.Invalidate();
			}
		}

		public Bitmap PressedImage
		{
			get
			{
				return bmpPressed;
			}
			set
			{
				bmpPressed = value;
				SetBackgroundMap();
				ReSize();
				this.Invalidate();
			}
		}

		public Bitmap DisabledImage
		{
			get
			{
				return bmpDisabled;
			}
			set
			{
				bmpDisabled = value;
				SetBackgroundMap();
				ReSize();
				this.Invalidate();
			}
		}


		public Bitmap AppImage
		{
			get
			{
				return bmpFGImage;
			}
			set
			{
				// Only a repaint follows, because ReSize ignores this image and OnPaint draws it
				// inside the background's bounds.
				bmpFGImage = value;
				this.Invalidate();
			}
		}

		public Bitmap AppNameImage
		{
			get
			{
				return bmpNameImage;
			}
			set
			{
				bmpNameImage = value;
				this.Invalidate();
			}
		}

		private Common.ControlStateEnum btnState = Common.ControlStateEnum.NORMAL;
		private Bitmap bmpNormal = null; 
		private Bitmap bmpHover = null; 
		private Bitmap bmpPressed = null; 
		private Bitmap bmpDisabled  = null; 
		private Bitmap bmpBGImage = null;
		private Bitmap bmpFGImage = null;
		private Bitmap bmpNameImage = null;

		private System.ComponentModel.IContainer components = null;

		#region constructor
		public ImageButton():base(true)
		{
			InitializeComponent();

			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			base.Text = "";			
			BackColor = System.Drawing.Color.Transparent;
		    // The text colour is fixed once from the skin style and the enabled state at
		    // construction. OnEnabledChanged switches the bitmap but does not touch ForeColor.
		    if(this.Enabled)
			{
				ForeColor = (Common.SkinStyle== Common.SkinEnum.Consumer)? Common.consumerEnabledTextColor :  Common.commercialEnabledTextColor;
			}
			else
			{
				ForeColor = Common.commonDisabledTextColor;
			}

			// At this point every bitmap is still null, so the current background is null and
			// ReSize would give a 0x0 size until NormalImage is assigned.
			BtnState = Common.ControlStateEnum.NORMAL;
			this.SizeChanged += new EventHandler(ImageButton_SizeChanged);
			this.TextChanged += new EventHandler(ImageButton_TextChanged);
			this.FontChanged += new EventHandler(ImageButton_FontChanged);
			this.Invalidated += new InvalidateEventHandler(ImageButton_Invalidated);
		}
		#endregion

		#region property change event handler
		private void ImageButton_SizeChanged(object sender, EventArgs e)
		{
			ReSize();
			this.Invalidate();
		}

		private void ImageButton_TextChanged(object sender, EventArgs e)
		{
			ReSize();
			this.Invalidate();
		}

		private void ImageButton_FontChanged(object sender, EventArgs e)
		{
			ReSize();
			this.Invalidate();
		}

		private void ImageButton_Invalidated(object sender, InvalidateEventArgs e)
		{
			InvalidateParent();
		}
		#endregion

		#region private Method
		/// <summary>
		/// Any state without its own case falls back to the normal bitmap. A state whose bitmap was
		/// never assigned leaves the background null, and OnPaint then draws nothing.
		/// </summary>
		private void SetBackgroundMap()
		{
			switch (btnState)
			{
				case Common.ControlStateEnum.NORMAL:
					bmpBGImage = bmpNormal;
					break;
				case Common.ControlStateEnum.HOVER:
					bmpBGImage = bmpHover;
					break;
				case Common.ControlStateEnum.PRESSED:
					bmpBGImage = bmpPressed;
					break;
				case Common.ControlStateEnum.DISABLED:
					bmpBGImage = bmpDisabled;
					break;
				default:
					bmpBGImage = bmpNormal;
					break;
			}
		}

		/// <summary>
		/// Example: a 40x32 background, visible text measured at 60x16, and a gap of 0 gives a
		/// width of 40+0+60+1 = 101. The height stays 32, since 16+1 is not above 32. Text measured
		/// at 40 high would set the height to 40.
		/// </summary>
		private void ReSize()
		{
			Size sz = new Size(0,0);
			bool condition = false;
			if(bmpBGImage != null)
			{
				sz.Width = bmpBGImage.Width;
				sz.Height = bmpBGImage.Height;
			}

			condition = textVisible && Text != "";
			if(condition)
			{
				// calculate size
				sz.Width += ImageTextDistance;			
				Graphics g = this.CreateGraphics();
				try
				{
					condition = g != null;
					if(condition)
					{
						Size szText = g.MeasureString(this.Text, this.Font).ToSize();
						sz.Width += szText.Width + textOffset;
					
						condition = (szText.Height + textOffset) > sz.Height;
						if (condition)
						{
							sz.Height = szText.Height;
						}
					}
				}
				finally
				{
					condition = g != null;
					if (condition)
						g.Dispose();
				}
				
			}
			// Assigning Size inside the SizeChanged handler path overrides any size set from
			// outside with the computed one.
			this.Size = sz;				
		}
		#endregion

		#region event overridden functions handler
		protected override void OnMouseEnter(EventArgs e)
		{
			if(this.Visible && this.Enabled)
			{
				BtnState = Common.ControlStateEnum.HOVER;
				this.Invalidate();
			}
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if(this.Visible && this.Enabled)
			{
				BtnState = Common.ControlStateEnum.NORMAL;
				this.Invalidate();
			}
			base.OnMouseLeave (e);
		}

		/// <summary>
		/// A click ends the pressed look. The state becomes hover if the pointer is still over the
		/// control and normal otherwise, since nothing else resets it after OnMouseDown.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			bool condition = this.Visible && Enabled ;

			if (condition)
			{
				condition = this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition));
				if (condition)
					BtnState = Common.ControlStateEnum.HOVER;
				else 
					BtnState = Common.ControlStateEnum.NORMAL;
				
				Invalidate();
			}
			base.OnClick (e);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent)
		{
			bool condition = this.Visible && Enabled ;

			if (condition)
			{
				// Only the left button shows the pressed bitmap. Other buttons leave the state
				// unchanged.
				condition = mevent.Button == MouseButtons.Left;
				if (condition)
				{
					BtnState = Common.ControlStateEnum.PRESSED;
					Invalidate();
				}
			}
			base.OnMouseDown (mevent);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{			
			// Disabling shows the disabled bitmap, and re-enabling always returns to normal even
			// if the pointer is over the control.
			BtnState = this.Enabled ? Common.ControlStateEnum.NORMAL : Common.ControlStateEnum.DISABLED;
			InvalidateParent();
			base.OnEnabledChanged (e);				
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			InvalidateParent();
			base.OnVisibleChanged (e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{			

		   if(!transparency)
				this.OnPaintBackground(pe);

			bool condition = bmpBGImage != null;

			if(condition)
			{
				// Vertical centring example: a client height of 32 and a bitmap 24 high give
				// top+(16-12) = top+4. The background is always drawn at the left edge at its own
				// size, not stretched.
				int width = 0, height = 0, top = 0 , left = 0, bgWidth = 0, bgHeight = 0;
				int fgWidth = 0, fgHeight = 0;
			
				left = this.ClientRectangle.Left;
				top = this.ClientRectangle.Top;
				height = this.ClientRectangle.Height;
				bgHeight = bmpBGImage.Height;
				bgWidth = bmpBGImage.Width;

				Graphics gfx = pe.Graphics;

				// draw Button
				gfx.DrawImage(bmpBGImage , new Rectangle(left , top+(height/2 - bgHeight/2) , bgWidth , bgHeight));

				//Draw application logo
				condition = bmpFGImage != null;
				if(condition)
				{
					fgWidth = bmpFGImage.Width;
					fgHeight = bmpFGImage.Height;
					// The foreground is centred over the background, not over the whole client
					// area, and shifted one pixel up and left.
					gfx.DrawImage (bmpFGImage , new Rectangle(left+ (bgWidth/2)-(fgWidth/2) - 1, (top+(height/2 - fgHeight/2))-1 , fgWidth , fgHeight));
				}

				// draw text
				condition = textVisible &&  Text != "";

				if (condition)
				{
					// The rendering hint is saved and restored after the text is drawn, so that
					// any later drawing on this Graphics keeps its original hint.
					System.Drawing.Text.TextRenderingHint tempHint = gfx.TextRenderingHint;  
					gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

					StringFormat drawFormat = new StringFormat();
					try
					{
						drawFormat.LineAlignment = StringAlignment.Center;
						drawFormat.Alignment = StringAlignment.Near;
						drawFormat.Trimming = StringTrimming.EllipsisWord;
						SolidBrush brush = new SolidBrush(ForeColor);
						try
						{
							width = this.ClientRectangle.Width;

							// The text box starts right after the background bitmap and the gap
							// and fills the remaining width. It is vertically centred, with word
							// ellipsis when it does not fit.
							gfx.DrawString(Text ,Font , brush , new Rectangle(left+ bgWidth + ImageTextDistance,top,width- bgWidth - ImageTextDistance, height),drawFormat);
						}
						finally
						{
							condition = brush != null;
							if (condition)
								brush.Dispose();
						}
					}
					finally
					{
						condition = drawFormat != null;
						if (condition)
							drawFormat.Dispose();
					}
					gfx.TextRenderingHint = tempHint;
				}
	
			}
		}


		#endregion

		#region destructor
		/// <summary>
		/// Only the container built in InitializeComponent is released here. The state bitmaps are
		/// not disposed by this class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
