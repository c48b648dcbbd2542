/*
 * Shared constants, plus the plain data records for waveforms and cursors. Of these constants, the
 * shown code uses X_AXIS and Y_AXIS as an axis's style. HMINORSPACE, VMINORSPACE and HPAD feed
 * AutoAxis's spacing calculations, and SOLID is a new Waveform's line style.
 */
namespace PreviewComponent
{
	public class Const
	{	
		public const int UNIT_TIME		= 0;
		public const int UNIT_POINT		= 1;
		/// <summary>
		/// Stored in WaveformAxis1.m_nStyle, where any value other than Y_AXIS takes the horizontal
		/// rules.
		/// </summary>
		public const int X_AXIS			  = 0;
		public const int Y_AXIS			  = 1;
		public const int HMINORSPACE	= 7;
		public const int VMINORSPACE	= 5;
		public const int X_TIC_LENGTH	= 5;
		public const int Y_TIC_LENGTH	= 10;
		public const int X_MINOR_TIC_LENGTH = 3;
		public const int Y_MINOR_TIC_LENGTH = 6;
		public const int VERTICAL_CURSOR1 = 0;
		public const int VERTICAL_CURSOR2 = 1;

		public const double VPAD		= 1.5;
		/// <summary>
		/// Extra character widths added to each horizontal label's digit estimate, so one digit
		/// becomes 7.5 characters.
		/// </summary>
		public const double HPAD		= 6.5;	
		public const int ARROW_WIDTH	= 10;
		public const int ARROW_HEIGHT	= 10;
		public const int VSCROLL_ABS_RANGE	= 100;
		public const int VSCROLL_WIDTH		 = 15;
		public const int HSCROLL_HEIGHT		 = 10;
		public const int NAME_RECT_HEIGHT	= 10;
		public const int VSCROLL_FREE_HAND = 10;
		public const int DASH 		      = 0;
		public const int DASHDOT 	      = 1;
		public const int DASHDOTDOT	    = 2;
		public const int DOT 		        = 3;
		public const int SOLID 		      = 4;
		public const int MARKER_HEIGHT	  = 60;
		public const int MARKER_TOP_OFFSET	= 10;
		public const int MARKER_TOP_OFFSET2	= 10;
		public const int MAX_ZOOM_LEVEL	= 4;
		public const int CURSOR1_POS_ERROR	= -1;
		public const int CURSOR2_POS_ERROR	= -2;
		public const int TRACT_RECT_ERROR	= -3;
		public const int DISPLAY_CONTROL	= 0;
		public const int MAIN_PANEL			  = 1;
		public const int MARKER_CONTROL		= 2;
		public const int FREEHAND_EDIT		= 0;
		public const int HORIZ_EDIT			= 1;
		public const int VERTICAL_EDIT		= 2;
		public const int POSITIVE_OFFSET	= 1;
		public const int NEGATIVE_OFFSET	= -1;
	}//end of Const

	/// <summary>
	/// SetPicWfmAxis reads xMin/xMax as the X value range and yMin/yMax as the Y value range.
	/// </summary>
	public struct Waveform		
	{		
    public bool m_bExistWfm;

    public long lnPoints;
    public double[] Data;
    public int[] mrkr1;
    public int[] mrkr2;

    public double yMinReal;
    public double yMaxReal;			
    public long xMin;
    public long xMax;
    public double yMin;
    public double yMax;

    public long lType;			
    public double dblClock;
    public int nDataBit;

    public System.Drawing.Color m_Color;
    public int m_nLineStyle;
    public int m_nLineWidth;

    /// <summary>
    /// Starts with no waveform present, zero ranges, one-element data and marker arrays, and a
    /// light-green solid line of width 2.
    /// </summary>
    public Waveform(int i, int y)
    {
      m_bExistWfm	= false;
      lnPoints	= 0;	
      yMinReal	= 0.0;	
      yMaxReal	= 0.0;		
      xMin		= 0;	
      xMax		= 0;			
      yMin		= 0.0;			
      yMax		= 0.0;	
      lType		= 0;	
      dblClock	= 0.0;		
      nDataBit	= 0;
      Data 		= new double[1];
      mrkr1 		= new int[1];
      mrkr2 		= new int[1];
      m_Color = System.Drawing.Color.LightGreen;
      m_nLineStyle = Const.SOLID;
      m_nLineWidth = 2;
    }
	}// end of Waveform

	public struct WfmCursor
	{
		public bool m_bSelected;
		public int m_nStyle;
		public int m_nPriority;
		public int m_nYPos;
		public System.Drawing.Color m_nColor;
		public long m_nSamplingIndex;

		/// <summary>
		/// Creates an unselected red cursor at the given sample index, with style, priority and Y
		/// position at zero.
		/// </summary>
		public WfmCursor(long p_nSamplingIndex) 
		{
			m_bSelected = false;
			m_nStyle = 0;
			m_nPriority = 0;					
			m_nYPos = 0;
			m_nColor = System.Drawing.Color.Red;
			m_nSamplingIndex = p_nSamplingIndex;
		}
	}// end of WfmCursor
}// end of namespace
