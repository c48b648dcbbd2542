/*
 * A button that paints its own face: a framed color swatch, a two-tone divider and a small down
 * arrow. Clicking it opens a ColorPaletteDialog just below it on screen. The shown color lives in
 * m_objInnerRectColor; InnerRectColor and SetButtonColor change it and request a repaint, while
 * ColorChange is raised only when FireColorChangeEvent is called. Resizing, enabling and mouse
 * events each just invalidate, so the Paint handler redraws from current state. Setting Readonly
 * disables the button, but painting still shows the swatch, unlike a plain disabled state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElmeVel
{
	public class ColorPickCtrl : System.Windows.Forms.Button
	{
		/// <summary>
		/// Set only through Readonly; the Paint handler reads it to tell a read-only button from a
		/// merely disabled one.
		/// </summary>
		public bool m_bReadOnlyFlag;
		/// <summary>
		/// Mirrors Enabled, refreshed by the EnabledChanged handler.
		/// </summary>
		public bool m_bEnabledFlag ;
		public class ColorButtonEventHandlerArgs : EventArgs
		{
			private Color m_nSelColor;
			public ColorButtonEventHandlerArgs(Color p_nSelColor)
			{
				m_nSelColor = p_nSelColor;
			}
			public Color SelColor
			{
				set
				{
					m_nSelColor = value;
				}
				get
				{
					return(m_nSelColor);
				}
			}
		}
	
		public Color m_objInnerRectColor = Color.Aqua;
		public  event ColorButtonEventHandler ColorChange;
		public delegate void ColorButtonEventHandler(object sender, ColorButtonEventHandlerArgs e);
		private System.ComponentModel.Container components = null;
		private Pen ArrowPen = new Pen(Color.Black);
		
		//Enable/Disable readonly.
		[Browsable(true)]
		public bool Readonly
		{
			set
			{
				m_bReadOnlyFlag = value;
				// Read-only also sets Enabled to false, so clicks no longer open the palette.
				if (m_bReadOnlyFlag == true)
				{
					this.FlatStyle = FlatStyle.Popup;
					this.Enabled = false;
				}
				else
				{
					this.FlatStyle = FlatStyle.Standard;
					this.Enabled = true;
				}
			}
			get
			{
				return(m_bReadOnlyFlag);
			}
		}
		//Change the button color to external.
		public void SetButtonColor(Color p_DlgColor)
		{
			// Changes only the drawing; ColorChange is not raised here, so call
			// FireColorChangeEvent if listeners must know.
			m_objInnerRectColor = p_DlgColor;
			this.Invalidate();

		}
		//Property change
		
		[Browsable(true)]		
		public Color InnerRectColor
		{
			set
			{
				m_objInnerRectColor = value;
				this.Invalidate();				
			}
			get
			{
				return m_objInnerRectColor;
			}
		}
		public ColorPickCtrl()
		{
			InitializeComponent();
			this.Text = "";
			this.BackColor = System.Drawing.SystemColors.Control;
			this.FlatStyle = FlatStyle.Standard;
		}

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

		private void InitializeComponent()
		{
			this.Name = "ColorPickCtrl";
			this.Size = new System.Drawing.Size(95, 18);
			this.Click += new System.EventHandler(ColorPickCtrl_Click);
			this.EnabledChanged += new System.EventHandler(ColorPickCtrl_EnabledChanged);
			this.Resize += new System.EventHandler(ColorPickCtrl_Resize);
			this.SizeChanged += new System.EventHandler(ColorPickCtrl_SizeChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(ColorPickCtrl_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(ColorPickCtrl_Paint);
			this.MouseEnter += new System.EventHandler(ColorPickCtrl_MouseEnter);
			this.MouseLeave += new System.EventHandler(ColorPickCtrl_MouseLeave);

		}
		
		/// <summary>
		/// The swatch, divider and arrow positions all come from the client size, so any size
		/// change needs a full repaint.
		/// </summary>
		private void ColorPickCtrl_SizeChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void ColorPickCtrl_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void ColorPickCtrl_EnabledChanged(object sender, EventArgs e)
		{
			if(((Control)(sender)).Enabled)
			{
				m_bEnabledFlag = true;
			}
			else
			{
				m_bEnabledFlag = false;
			}
			Invalidate();

		}

		//Call the FireColorChangeEvent.
		public void FireColorChangeEvent()
		{
			// The event carries the color current at call time; with no subscribers nothing
			// happens.
			ColorButtonEventHandlerArgs ev = new ColorButtonEventHandlerArgs(m_objInnerRectColor);
			if(ColorChange != null)
				ColorChange(this,ev);
		}

		private void ColorPickCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//Variable declataion.
			int nTop = 4;
			int nLeft = 5;
			int nArrowWidth = 24;
			int nArrowHeight = 10;
			int nArrowPolyPtnYPos = 0;
			
			//Pen object declaration.
			Pen PenBlack = new Pen(Color.Black);
			Pen PenTopLine = new Pen(Color.FromArgb(128,128,128));
			Pen PenBottomLine = new Pen(Color.White);
			
			//Point and rectangle objects for drawing midle belt.
			Point m_objStPt;
			Point m_objEndPt;
			Rectangle m_objInnerRect;

			// Get the area of the control.
			Rectangle r = this.ClientRectangle;

			// Draw middle line.
			m_objStPt = new Point(r.Width - nArrowWidth + 9,nTop);
			// For the default 95 by 18 area, the dark divider runs at x 80 from y 4 to 12 and the
			// white one at x 81. The arrow centre is at y (18-10)/2+4 = 8, giving points (84,7),
			// (88,7), (86,9). The frame is drawn at (5,4), 71 by 8, and the swatch fills (6,5), 70
			// by 7, just inside it.
			m_objEndPt = new Point(r.Width - nArrowWidth + 9,r.Height-nArrowHeight + nTop);
			m_objInnerRect = new Rectangle(nLeft + 1 ,nTop + 1,r.Width - nArrowWidth - 1,r.Height-nArrowHeight-1);
			e.Graphics.DrawLine(PenTopLine,m_objStPt,m_objEndPt);
			m_objStPt.X = r.Width - nArrowWidth + 10;
			m_objStPt.Y = nTop;
			m_objEndPt.X = r.Width - nArrowWidth + 10;
			m_objEndPt.Y = r.Height-nArrowHeight + nTop;
			e.Graphics.DrawLine(PenBottomLine,m_objStPt,m_objEndPt);
			nArrowPolyPtnYPos = ((r.Height - nArrowHeight)/2) + nTop; 
			Point[] ptsDownArrow = new Point[3] { new Point(r.Width - nArrowWidth + 13, nArrowPolyPtnYPos - 1), new Point(r.Width - nArrowWidth + 17,nArrowPolyPtnYPos - 1), new Point(r.Width - nArrowWidth  + 15, nArrowPolyPtnYPos + 1)};
			e.Graphics.DrawPolygon(ArrowPen, ptsDownArrow);
			
			//Change Ply line and arrow color according to the button selection and also to state(enable/disable).
			if((!this.Enabled && !m_bReadOnlyFlag))
			{
				// Disabled and not read-only: only a gray arrow is filled; the frame and swatch
				// are left out.
				e.Graphics.FillPolygon(new SolidBrush(Color.Gray),ptsDownArrow);
			}
			else
			{
				
				// Enabled, or read-only: black arrow, black frame and the color swatch.
				e.Graphics.FillPolygon(new SolidBrush(Color.Black),ptsDownArrow);

				//Draw button rect.
				e.Graphics.DrawRectangle(PenBlack,nLeft,nTop,r.Width - nArrowWidth ,r.Height - nArrowHeight);
				//Dispaly the color.
				e.Graphics.FillRectangle(new SolidBrush(m_objInnerRectColor),m_objInnerRect);
			}
		}
		private void ColorPickCtrl_Click(object sender, System.EventArgs e)
		{
			//Create Instance of Color pallete to popup.
			ColorPaletteDialog objClrPaletteDlg = new ColorPaletteDialog(this);
			Rectangle rect; 
			Point m_objDlgPosition;

			//Position of the button.
			rect = this.ClientRectangle;

			//Set the position of the dialog.
			m_objDlgPosition = new Point(rect.Left,this.ClientRectangle.Top+this.ClientRectangle.Height);

			// Display the color dialog at the bottom left of the bottom combo control.
			m_objDlgPosition = this.PointToScreen(m_objDlgPosition);
			// The position is the control's bottom-left corner in screen coordinates. Show is
			// modeless, so this handler returns while the dialog stays open.
			objClrPaletteDlg.m_objDlgPosition = m_objDlgPosition;
			objClrPaletteDlg.Show();

		}
		//Mouse Leave
		private void ColorPickCtrl_MouseLeave(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		//Mouse enter
		private void ColorPickCtrl_MouseEnter(object sender, System.EventArgs e)
		{
			Invalidate();
		}
		
		//Mouse up.
		private void ColorPickCtrl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Invalidate();

		}
	}
}
