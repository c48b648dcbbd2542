using System.Drawing;
using ElmeVel;


namespace DisplayComponent
{
	#region // Structures

	/// <summary>
	/// Value type, but Data, mrkr1 and mrkr2 are arrays, so copies of a Waveform share the same
	/// array contents.
	/// </summary>
	public struct Waveform
    {
		#region // Variable Declarations
        
		/* The mrkr1, mrkr2 is used to store the marker values; 
			Marker values are integers that indicate the position of the marker
			The marker positions are related to the data points.
			In other words, all points before the marker will be included in the 
			marker paid.
		*/

		#region // Variable Declarations
		
        public bool m_bExistWfm; // To indicate existence of a waveform
		public double[] Data;
		public int[] mrkr1, mrkr2;
        public long xMin, xMax;
		public double yMin,yMax, yMinReal,yMaxReal, dblClock;
		public Color m_Color;
		public int m_nLineStyle;
		public int m_nLineWidth;
		public PointDrawData m_PointDrawData;
		public int m_nActivePDPoint;

		#endregion
		#endregion

        #region // Constructor and destructor
		/// <summary>
		/// default(Waveform) leaves the arrays and m_PointDrawData null. This constructor instead
		/// gives one-element Data and marker arrays, with m_bExistWfm false until a waveform is
		/// set.
		/// </summary>
		public Waveform(int i, int y)
		{
            m_bExistWfm = false;
			xMin = 0;
			xMax = 0;
			yMin = 0;
			yMax = 0;
			yMinReal = 0.0;
			yMaxReal = 0.0;
			dblClock = 0.0;
			Data = new double[1];
			mrkr1 = new int[1];
			mrkr2 = new int[1];
			m_Color = Color.LightGreen;
			m_nLineStyle = Const.SOLID;
			m_nLineWidth = 4;
			m_PointDrawData = new PointDrawData();
			m_nActivePDPoint = 0;
		}
		#endregion

    }

	/// <summary>
	/// Zoom window: x bounds are long positions, y bounds are in volts.
	/// </summary>
	public struct ZoomPositionInfo
	{
		#region // Variable Declarations
		public long m_nXMinPos;
		public long m_nXMaxPos;
		public double m_nYMinVolt;
		public double m_nYMaxVolt;
		#endregion

		#region // Constructor and destructor
		public ZoomPositionInfo(long p_nXMinPos, long p_nXMaxPos, double p_nYMinVolt, double p_nYMaxVolt)
		{
			m_nXMinPos = p_nXMinPos;
			m_nXMaxPos = p_nXMaxPos;
			m_nYMinVolt = p_nYMinVolt;
			m_nYMaxVolt = p_nYMaxVolt;
		}
		#endregion
	}

	public struct PDModeInfo
	{
		#region // Variable Declarations
		public bool m_bDynamicCompile;
		public int m_nInterpolationMode;
		#endregion

		#region // Constructor and destructor
		public PDModeInfo(bool p_bDynamicCompile, int p_nInterpolationMode)
		{
			m_bDynamicCompile = p_bDynamicCompile;
			m_nInterpolationMode = p_nInterpolationMode;
		}
		#endregion
	}
	#endregion
}
