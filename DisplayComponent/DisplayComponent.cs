using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;

using ElmeVel;

namespace DisplayComponent
{
	 public partial class ArbDisplayWfm : Panel
   {

	//Declaration of delegates
	public delegate void ArbWfmFitWndEventHandler(object sender, ArbWfmFitWndEventHandlerArgs e);
	public delegate void ArbWfmCursorEventHandler(object sender, ArbWfmCursorEventHandlerArgs e);
	public delegate void ArbWfmCursorShowHideEventHandler(object sender, ArbWfmCursorShowHideEventHandlerArgs e);
	public delegate void ArbCursorSetupEventHandler(object sender, ArbCursorSetupEventHandlerArgs e);
	public delegate void ArbWfmMouseMoveEventHandler(object sender, ArbWfmMouseMoveEventHandlerArgs e);
	public delegate void ArbDispContextMenuEventHandler(object sender, ArbDispContextMenuEventHandlerArgs e);
	public delegate void ArbWfmEnableGraticuleEventHandler(object sender, ArbWfmEnableGraticuleEventHandlerArgs e);
	public delegate void ArbWfmFhandEventHandler(object sender, ArbWfmFhandEventHandlerArgs e);
	public delegate void ArbMkrEventHandler(object sender, ArbMkrEventHandlerArgs e);
	public delegate void ArbMkrEditEventHandler(object sender, ArbMkrEditEventHandlerArgs e);	
	public delegate void ArbActiveWfmEventHandler(object sender, ArbActiveWfmEventHandlerArgs e);
	public delegate void ArbWfmPDModeHandler(object sender, ArbWfmPDModeHandlerArgs e);
		
	//Structure for coordinate of cursor.
	public struct CursorPosition
	{
	    /// <summary>
	    /// The sample index is X. Cursor type 0 is a simple cursor and 1 is a point-draw cursor.
	    /// </summary>
	    public long  m_nSamplingIndex;	// Sampling Point i.e. X-Ordinate
	    public int  m_nCursorType;		// Cursor Type = 0 then its simple cursor
                                    // Cursor Type = 1 then its pd cursor
	    public string m_sTimeValue;		// Time Value i.e. Time For X-Ordinate in time mode
	    public double  m_nAmplitude;	// Amplitude i.e. Y-Ordinate
	    
	    public CursorPosition(long p_nSamplingIndex, int p_nCursorType, double p_nAmplitude)
	    {
		m_nSamplingIndex = p_nSamplingIndex;
		m_nCursorType = p_nCursorType;
		m_sTimeValue = "";
		m_nAmplitude = p_nAmplitude;
	    }
	}

	//Structure use to provide coordinate .
	public struct Coordinate
	{
	    /// <summary>
	    /// The same fields hold time and voltage values for a time axis, or frequency and power
	    /// values for a frequency axis.
	    /// </summary>
	    public long m_nSamplingIndex;	// m_nSamplingIndex is sampling point on time based axis and if freq based then it
	                                // contain freguency information.
	    public double m_nVoltValue;		// contains voltage value for time based and power( DBMW or DBM) for frequency based
	    public string m_sTimeValue;		// contain time for time based, freguency for freq based axis.
	    
	    public Coordinate(long p_nSamplingIndex, double p_nVoltValue)
	    {
		m_nSamplingIndex = p_nSamplingIndex;
		m_nVoltValue = p_nVoltValue;
		m_sTimeValue = "";
	    }
	}

	//Notification event for graticule show and hide.
	public class ArbWfmEnableGraticuleEventHandlerArgs : EventArgs
	{
	    private bool l_bEnableGraticule;

	    public ArbWfmEnableGraticuleEventHandlerArgs(bool p_bEnableGraticule)
	    {
		l_bEnableGraticule = p_bEnableGraticule;
	    }
	
	    public bool GraticuleShowHide
	    {
		get 
		{ 
		    return l_bEnableGraticule; 
		}
		set 
		{ 
		    l_bEnableGraticule = value; 
		}
	    }
	}
	
	//Notification event for x axis unit change
	public class ArbWfmXAxisUnitEventHandlerArgs : EventArgs
	{
	    private int l_nUnitType; //0: Time Unit, 1:sample point

	    public ArbWfmXAxisUnitEventHandlerArgs(int p_nUnitType)
	    {
		l_nUnitType = p_nUnitType;
	    }

	    public int XAxisUnitChange
	    {
		get 
		{ 
		    return l_nUnitType; 
		}
		set 
		{ 
		    l_nUnitType = value; 
		}
	    }

	}

	//Structure to provide cursor position after the cursor is released.
	public class ArbWfmCursorEventHandlerArgs : EventArgs
	{
	    private CursorPosition m_objCurPos;

	    public ArbWfmCursorEventHandlerArgs(CursorPosition p_objCurPos)
	    {
		m_objCurPos.m_nSamplingIndex = p_objCurPos.m_nSamplingIndex;
		m_objCurPos.m_nCursorType = p_objCurPos.m_nCursorType;
		m_objCurPos.m_sTimeValue = p_objCurPos.m_sTimeValue;
		m_objCurPos.m_nAmplitude = p_objCurPos.m_nAmplitude;
	    }

	    public CursorPosition CursorDragEvent
	    {
		get 
		{ 
		    return m_objCurPos; 
		}
		set 
		{ 				
		    m_objCurPos.m_nSamplingIndex = value.m_nSamplingIndex;
		    m_objCurPos.m_nCursorType = value.m_nCursorType;
		    m_objCurPos.m_sTimeValue = value.m_sTimeValue;
		    m_objCurPos.m_nAmplitude = value.m_nAmplitude;
		}
	    }
	}
	
	//Notification event for cursor show and hide.
	public class ArbWfmCursorShowHideEventHandlerArgs : EventArgs
	{
	    private bool m_bShowCursor;

	    public ArbWfmCursorShowHideEventHandlerArgs(bool p_bShowCursor)
	    {
		m_bShowCursor = p_bShowCursor;
	    }

	    public bool CursorShowHide
	    {
		get 
		{ 
		    return m_bShowCursor; 
		}
		set 
		{ 
		    m_bShowCursor = value; 
		}
	    }
	    
	}

	//Notification event for cursor setup.
	public class ArbCursorSetupEventHandlerArgs : EventArgs
	{
	    private Point l_CursorSetupPos = new Point(0, 0);

	    public ArbCursorSetupEventHandlerArgs(Point p_CursorSetupPos)
	    {
		l_CursorSetupPos = p_CursorSetupPos;
	    }

	    public Point CursorSetupEvent
	    {
		get 
		{ 
		    return l_CursorSetupPos; 
		}
		set 
		{ 
		    l_CursorSetupPos = value; 
		}
	    }
	}

	//Used to provide mouse coordinates in voltage and sampling point.
	public class ArbWfmMouseMoveEventHandlerArgs : EventArgs
	{
	    private Coordinate m_objCoord;

	    public ArbWfmMouseMoveEventHandlerArgs(Coordinate p_nobjCoord)
	    {
		m_objCoord.m_nSamplingIndex = p_nobjCoord.m_nSamplingIndex;
		m_objCoord.m_nVoltValue = p_nobjCoord.m_nVoltValue;
	    }

	    public Coordinate MouseMoveEvent
	    {
		get 
		{ 
		    return m_objCoord; 
		}
		set 
		{ 
		    m_objCoord.m_nSamplingIndex = value.m_nSamplingIndex;
		    m_objCoord.m_nVoltValue = value.m_nVoltValue;
		}
	    }
	}

	//Notification that undo is enabled or disabled
	public class ArbWfmUndoEventHandlerArgs : EventArgs
	{
	    private bool m_bEnableUndo;

	    public ArbWfmUndoEventHandlerArgs(bool p_bEnableUndo)
	    {
		m_bEnableUndo = p_bEnableUndo;
	    }

	    public bool UndoEvent
	    {
		get 
		{ 
		    return m_bEnableUndo; 
		}
		set 
		{ 
		    m_bEnableUndo = value; 
		}
	    }
	}
	
	//Notification that redo is enabled or disabled
	public class ArbWfmRedoEventHandlerArgs : EventArgs
	{
	    private bool m_bEnableRedo;

	    public ArbWfmRedoEventHandlerArgs(bool p_bEnableRedo)
	    {
		m_bEnableRedo = p_bEnableRedo;
	    }

	    public bool RedoEvent
	    {
		get 
		{ 
		    return m_bEnableRedo; 
		}
		set 
		{ 
		    m_bEnableRedo = value; 
		}
	    }

	}
		
	//Notification that zoom in is enabled/disabled, if disabled then reason is provided.
	public class ArbWfmZoomInEventHandlerArgs : EventArgs
	{
	    private bool l_bEnableDisableZoom;
	    private int l_nZoomMode;

	    public ArbWfmZoomInEventHandlerArgs(int p_nZoomMode, bool p_bEnableDisableZoom)
	    {
		l_nZoomMode = p_nZoomMode;
		l_bEnableDisableZoom = p_bEnableDisableZoom;
	    }

	    public bool EnableDisableZoom
	    {
		get { return l_bEnableDisableZoom; }
		set { l_bEnableDisableZoom = value; }
	    }	

	    public int ZoomMode
	    {
		get { return l_nZoomMode; }
		set { l_nZoomMode = value; }
	    }
	}
	
	//Notification that fhand is enabled or disabled or its mode has changed.
	public class ArbWfmFhandEventHandlerArgs : EventArgs
	{
	    private int  l_nFhandMode;
	    private bool l_bEnableFhand;

	    public ArbWfmFhandEventHandlerArgs(int p_nMode, bool p_bEnableFhand)
	    {
		l_nFhandMode = p_nMode;
		l_bEnableFhand = p_bEnableFhand;
	    }

	    public bool FhandEvent
	    {
		get 
		{ 
		    return l_bEnableFhand; 
		}
		set 
		{ 
		    l_bEnableFhand = value; 
		}
	    }
	    
	    public int FhandMode
	    {
		get 
		{ 
		    return l_nFhandMode; 
		}
		set 
		{ 
		    l_nFhandMode = value; 
		}
	    }
	}
	
	//Notification that ZoomOut is enabled and disabled. 
	public class ArbWfmZoomOutEventHandlerArgs : EventArgs
	{
	    private bool l_bEnableZoomOut;

	    public ArbWfmZoomOutEventHandlerArgs(bool p_bEnableZoomOut)
	    {
		l_bEnableZoomOut = p_bEnableZoomOut;
	    }

	    public bool ZoomOutEvent
	    {
		get 
		{ 
		    return l_bEnableZoomOut; 
		}
		set 
		{ 
		    l_bEnableZoomOut = value; 
		}
	    }
	}
	
	//Notification that FitWnd is enabled and disabled.
	public class ArbWfmFitWndEventHandlerArgs : EventArgs
	{
	    private bool l_bEnableFitWnd;

	    public ArbWfmFitWndEventHandlerArgs(bool p_bEnableFitWnd)
	    {
		l_bEnableFitWnd = p_bEnableFitWnd;
	    }

	    public bool FitWndEvent
	    {
		get 
		{ 
		    return l_bEnableFitWnd; 
		}
		set 
		{ 
		    l_bEnableFitWnd = value; 
		}
	    }
	}

	//Display Context Menu event
	public class ArbDispContextMenuEventHandlerArgs : EventArgs
	{
	    private Point l_MenuPos = new Point(0, 0);
	    public ArbDispContextMenuEventHandlerArgs(Point p_MenuPos)
	    {
		l_MenuPos = p_MenuPos;
	    }
	
	    public Point DisplayContextMenuEvent
	    {
		get 
		{ 
		    return l_MenuPos; 
		}
		set 
		{ 
		    l_MenuPos = value; 
		}
	    }

	}
	
	//Notification that Mkr is enabled and disabled.
	public class ArbMkrEventHandlerArgs : EventArgs
	{
	    private bool l_bEnableMkr;

	    public ArbMkrEventHandlerArgs(bool p_bEnableMkr)
	    {
		l_bEnableMkr = p_bEnableMkr;
	    }
	    
	    public bool MarkerEvent
	    {
		get 
		{ 
		    return l_bEnableMkr; 
		}
		set 
		{ 
		    l_bEnableMkr = value; 
		}
	    }
	}
	
	//Notification that Mkr edit is active
	public class ArbMkrEditEventHandlerArgs : EventArgs
	{
	    private bool l_bEditMkr;

	    public ArbMkrEditEventHandlerArgs(bool p_bEditMkr)
	    {
		l_bEditMkr = p_bEditMkr;
	    }
	    
	    public bool MarkerEditEvent
	    {
		get 
		{ 
		    return l_bEditMkr; 
		}
		set 
		{ 
		    l_bEditMkr = value; 
		}
	    }
	}
	
	//Notification that active waveform index has been changed.
	public class ArbActiveWfmEventHandlerArgs : EventArgs
	{
	    private int l_nIndex;

	    public ArbActiveWfmEventHandlerArgs(int p_nIndex)
	    {
		l_nIndex = p_nIndex;
	    }

	    public int ActiveWfmEvent
	    {
		get 
		{ 
		    return l_nIndex; 
		}
		set 
		{ 
		    l_nIndex = value; 
		}
	    }
	}

	//Notification argument that PDmode has changed.
	public class ArbWfmPDModeHandlerArgs : EventArgs
	{
	    PDModeInfo   m_objPDInfo;

            // Constructor
	    public ArbWfmPDModeHandlerArgs(PDModeInfo p_objPDInfo)
            {
                m_objPDInfo.m_bDynamicCompile = p_objPDInfo.m_bDynamicCompile;
                m_objPDInfo.m_nInterpolationMode = p_objPDInfo.m_nInterpolationMode;
	    }
	    

            // Properties
            public PDModeInfo PDMode
            {
                get
                {
                    return m_objPDInfo;
                }
                set
                {
                    m_objPDInfo = value;
                }
            }
	}

	//structure use to hold cursor information.
        public struct WfmCursor
        {    
            public bool m_bSelected;
            public int  m_nStyle;
            /// <summary>
            /// A priority of 0 makes this cursor the default one to move with the arrow keys; see
            /// MoveCursorLeft.
            /// </summary>
            public int  m_nPriority;	//0 for high, 1 for low
            public int  m_nYPos;
            public Color m_nColor;

	    public long  m_nSamplingIndex;
	    public double  m_nAmplitude;
	    
	    public WfmCursor(long p_nSamplingIndex, double p_nAmplitude)
	    {
		m_bSelected = false;
		m_nStyle = 0;
		m_nPriority = 0;
		m_nYPos = 0;
		m_nColor = Color.Red;
		m_nSamplingIndex = p_nSamplingIndex;
		m_nAmplitude = p_nAmplitude;
	    }
	}
	
	//Structure use to hold FHEWfm information.	    
	private struct FHEWfm
	{
	    public  bool   m_bDrag;		      // Flag to decide whther wfm has been dragged
	    public  bool   m_bEdit;		      // Whether to keep original wfm or user copied wfm
	    public  double  m_nMax;		      // x-max sample
	    public  double  m_nMin;		      // x-min sample
	    public  long    m_nPnt;
	    
	    public FHEWfm( int i, int y )
	    {
	        m_bDrag  = false;
	        m_bEdit  = false;
		m_nMax   = 0;
		m_nMin	 = 0;
		m_nPnt   = 0;
	    }
        }
    
        //Structure use to hold edits information for undo, redo of waveform
   	public struct EditWaveform
	{
	    public  long     m_nStart;
	    public  long     m_nEnd;	    
	    public  int     m_nWfmID;
						
            public  long     m_nCursor1Pos;
	    public  long     m_nCursor2Pos;
	    public  long     m_nEditXMin;
	    public  long     m_nEditXMax;

	    public  double[]     m_aWfmData;	     // Store edited data.
	    public  int[]     m_aMkr1Data;
	    public  int[]     m_aMkr2Data;
 	    
	    public  int     m_nOperationType;

            /// <summary>
            /// The replace fields are filled only when an edit overrides earlier edits. They cover
            /// the range m_nReplaceStart to m_nReplaceEnd.
            /// </summary>
            public  long     m_nReplaceStart;
	    public  long     m_nReplaceEnd;
	    public  double[]     m_aReplacWfmData; 	     // Store edits are overriden in particular case.
	    public  int[]     m_aReplacMkr1Data; 	     // The edits overriden is replace edits which are stored, which 
	    public  int[]     m_aReplacMkr2Data; 	     // have range from m_nReplaceStart to m_nReplaceEnd
	                                              // Not set any other time.
	    public  long     m_nReplaceCursor1Pos;
	    public  long     m_nReplaceCursor2Pos;

	    public EditWaveform(int i, int y)
	    {
	       m_nStart           = 0; 
	       m_nEnd             = 0;	  
	       m_nWfmID           = 0;

	       m_nCursor1Pos      = 0;  
	       m_nCursor2Pos      = 0;  
	       m_nEditXMin	  = 0;
	       m_nEditXMax	  = 0;

	       // The arrays start empty rather than null, so a fresh edit can be read without null
	       // checks.
	       m_aWfmData         = new double[0]{};  
	       m_aMkr1Data        = new int[0]{};  
	       m_aMkr2Data        = new int[0]{};  
 	    
	       m_nOperationType   = 0;  
	       m_nReplaceStart    = 0;  	 
	       m_nReplaceEnd      = 0;  
	
	       m_aReplacWfmData   = new double[0]{};  
	       m_aReplacMkr1Data  = new int[0]{};  
	       m_aReplacMkr2Data  = new int[0]{};  

	       m_nReplaceCursor1Pos = 0;
	       m_nReplaceCursor2Pos = 0;
	   }
	}
	
	//Return positions of labels using snap to edge algorithm. 
	private string GetCursorLablePos(WfmCursor p_objCursor)
	{
	    float nTop	    = 40;
	    
	    PointF curPos   = new PointF(GetLocfromPoint( p_objCursor.m_nSamplingIndex ),0);
	    float nRight   = curPos.X + 60 + 10;

	    RectangleF tempRect = new RectangleF(nRight - 5, (int)nTop, 10, 10);
	    Point tempPoint = new Point((int)tempRect.Right, (int)nTop);

	    string sTipInfo = String.Empty;
	    string sTemp    = String.Empty;

	    // The amplitude is rounded to 4 decimal places before it is formatted.
	    double nAmpRounder = Math.Round(p_objCursor.m_nAmplitude,4);

	    // The label has two lines: "X: value" and "Y: valueV". In time mode, X is the sample index
	    // divided by the clock value, shown with an "s" suffix. In sample mode, X is the raw
	    // sample index.
	    if(m_nUnitType == 0) //Time Mode
	    {
		sTemp = "X:";
				
		m_objAutoAxis.LabelTimeFormat(p_objCursor.m_nSamplingIndex/m_nClockValue, ref sTipInfo); 
		sTipInfo += "s";
		sTemp += " ";
		sTemp += sTipInfo;
	    }
	    else //Sample Point Mode
	    {
		sTemp = "X:";
		sTemp += " ";
                sTemp += p_objCursor.m_nSamplingIndex.ToString();		
	    }	    
	    
	    sTemp += "\r\n";
	    sTemp += "Y:";
	    sTemp += " ";
						
	    m_objAutoAxis.LabelTimeFormat(nAmpRounder, ref sTipInfo); 
	    sTemp += sTipInfo;
	    sTemp += "V";

	    return sTemp;
	}
	
	//Show and set cursor tooltip text visible. 
	private void ShowCursorLable(string p_sTipInfo)
	{
	    m_CursorTipBorder.Color = Color.Orange;
	    m_CursorTipBrush        = new SolidBrush(SystemColors.Info); 
	    
	    m_sCursorInfoTip  = p_sTipInfo;
	    m_CursorTextBrush = new SolidBrush(Color.Black); 
	}
	
	//Hide and set cursor tooltip text visible. 
	private void HideCursorLable()
	{
	    // The label is hidden by painting its border, fill and text in the back colour. The
	    // drawing code still runs while the label is hidden.
	    m_CursorTipBorder.Color = this.BackColor;
            m_CursorTipBrush        = new SolidBrush(BackColor);

	    m_sCursorInfoTip     = String.Empty;
    	    m_CursorTextBrush    = new SolidBrush(BackColor);
	}

	//Workaround to have vertical scrollbar
	public void button_Up_Click()
	{
	    UP = true;
	    ArbWfmInvert();
	}
	
	//Workaround to have vertical scrollbar
	public void button_Down_Click()
	{
	    DOWN = true;
	    ArbWfmInvert();
	}
	  
	public void Set_MkrSettings_From_Registry()
	{}


	//To handle drag of points in PointDrawMode.
	private void UpdatePDDragEvent(int p_nX, int p_nY)
	{	
	    try 
	    {
		int  nIndex=0;
		bool bResult;
		int nPointDrawItemCount;
		PointDraw objPD = new PointDraw();
		objPD.m_nIndex = 0;
		objPD.m_nSamplingIndex = 0;
		objPD.m_nVoltValue = 0;
		
		// The mouse position is turned into a sample index and a voltage. The drag is ignored when
		// the sample lies outside the waveform data, or when another hand-drawn point already sits
		// on that sample.
		m_nSampleIndex = GetPointfromLoc(p_nX);
		double nVoltfrmPix = GetVoltfromPix(p_nY);
		if((m_nSampleIndex >= 0) && (m_nSampleIndex < m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)))
		{
		    bResult = m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.IsSampleIndexUnique(m_nSampleIndex, ref nIndex);
		    if(bResult || nIndex == m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint)
		    {
			m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint,
										  m_nSampleIndex, nVoltfrmPix);
			nPointDrawItemCount = m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount();
			// After the point is moved, its index is searched again by sample, because moving it
			// may change its position in the list. This keeps m_nActivePDPoint on the point being
			// dragged.
			for(int i=0; i<nPointDrawItemCount; i++)
			{
			    m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(i, ref objPD);
			    if(objPD.m_nSamplingIndex == m_nSampleIndex)
			    {
				m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = i;
				break;
			    }
			}
			
			CompilePointDrawAndPaint();
		    }
		}
	    }
	    catch(Exception e)
	    {
		Debug.WriteLine(e.ToString());
	    }
	}

	//To update position of dragged PD point
	private void UpdateDragPDPoint(int p_nX, int p_nY)
	{
	}


	
	//Function to provide location of Point Draw point on display component.
	private float GetPDLocfromPoint(long p_nSampleIndex)
	{
	    float nLocFromSP = 0;

	    try
	    {	
		// nLength is the visible span xMax - xMin. An empty or inverted span returns 0, which
		// avoids a divide by zero.
		long nLength = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
		if(nLength <= 0) //where nLength is total visible data
		    return 0;

		System.Math.Round((decimal)(nLength/this.Width));
		// FloatPixelWidth is pixels per sample. Example: xMin 100, xMax 300 and a width of 400 px
		// give 2 px per sample, so sample 150 is drawn at 100 px.
		float FloatPixelWidth = (float)((float)m_WfmDisplayPicCtrl.Width/(double)nLength);
		long nCalcIndex = m_objWfmData[m_nCurrentWfmIndex].xMin;
		
		// Samples at or left of xMin are placed at the left edge, which is 0.
		if(p_nSampleIndex <= m_objWfmData[m_nCurrentWfmIndex].xMin)
		    return 0;
		
		if(wfmStep > 1)
		{
		    nLocFromSP = (p_nSampleIndex - m_objWfmData[m_nCurrentWfmIndex].xMin) * FloatPixelWidth;
		}
		else
		{
		    // When wfmStep is 1 or less, the position is built by adding one pixel width per
		    // sample. A sample past xMax stops at xMax, so it lands on the right edge.
		    nCalcIndex = m_objWfmData[m_nCurrentWfmIndex].xMin + 1;
		    for(; nCalcIndex<=m_objWfmData[m_nCurrentWfmIndex].xMax; nCalcIndex++)
		    {
			nLocFromSP = nLocFromSP + FloatPixelWidth;
			if(nCalcIndex == p_nSampleIndex)
			{
			    break;
			}
		    }
		}
	    }
	    catch(Exception e1)
	    {
		Debug.WriteLine(e1.ToString());
	    }

	    return nLocFromSP;
	}

		
	//Function to provide pixel value for y co-ordinate based on voltage input for PD display.				
	private float GetPDPixfromVolt(double p_nVoltValue)
	{
	    float nPixfromVolt = 0;
	    float FloatHeight  = 0;
	    float nMin	       = 0;
	    try
	    {
		long nLength = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;

		if(nLength<=0) //where nLength is total visible data
		    return 0;

		System.Math.Round((decimal)(nLength/this.Width));

		// nVol is the visible Y-axis range in volts. Example: an axis from -1 V to 1 V and a
		// height of 200 px give 100 px per volt, so 0.5 V is drawn at 200 - 1.5*100 = 50 px.
		double nVol = m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal - m_objAutoAxis.m_objWfmYAxis1.m_nMinVal; //Top-Bottom Amplitude Value

		// When the waveform is flat (yMax equals yMin), the scale is 0, so every point is drawn at
		// the bottom edge.
		if (m_objWfmData[m_nCurrentWfmIndex].yMax != m_objWfmData[m_nCurrentWfmIndex].yMin)
		    FloatHeight = (float)(m_WfmDisplayPicCtrl.Height/nVol);
		else
		    FloatHeight = 0;
		nMin =  (float)m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;
		
		nPixfromVolt = (float)((m_WfmDisplayPicCtrl.Height)- ((p_nVoltValue - nMin) * FloatHeight));
	    }
	    catch(Exception e1)
	    {
		Debug.WriteLine(e1.ToString());
	    }

	    return nPixfromVolt;
	}
	
		
        //Function to move cursor to left
	private void MoveCursorLeft()
	{
	    bool bIsCrossed = false;
	    long nPos1 = 0;
	    long nPos2 = 0;
	    long nTmpPos = 0;
	    try
	    {	
		// When the cursors have crossed, the two positions are swapped so that nPos1 and nPos2
		// keep matching cursor 1 and cursor 2 when they are passed to SetCursorPosition.
		GetCursorPoint(ref nPos1, ref nPos2, ref bIsCrossed);
		if(bIsCrossed == true)
		{
		    nTmpPos = nPos1;
		    nPos1 = nPos2;
		    nPos2 = nTmpPos;
		}
		
		// Cursor 2 moves only when cursor 1 is not selected and has priority 0. In every other
		// case cursor 1 moves one sample. The same rule is used in MoveCursorRight.
		if(!m_objCursor1.m_bSelected && m_objCursor1.m_nPriority == 0)
		    nPos2 --;
		else 
		    nPos1 --;

		SetCursorPosition(nPos1, nPos2);
		InvalidateDispComp();
	    }
	    catch(Exception e)
	    {
		Debug.WriteLine(e.ToString());
	    }
	}
	    
	// Function to move cursor to right
	private void MoveCursorRight()
	{
	    bool bIsCrossed = false;
	    long nPos1 = 0;
	    long nPos2 = 0;
	    long nTmpPos = 0;
	    try
	    {	
		GetCursorPoint(ref nPos1, ref nPos2, ref bIsCrossed);
		if(bIsCrossed == true)
		{
		    nTmpPos = nPos1;
		    nPos1 = nPos2;
		    nPos2 = nTmpPos;
		}
		
		if(!m_objCursor1.m_bSelected && m_objCursor1.m_nPriority == 0)
		    nPos2 ++;
		else 
		    nPos1 ++;
		
		SetCursorPosition(nPos1, nPos2);
		InvalidateDispComp();
	    }
	    catch(Exception e)
	    {
		Debug.WriteLine(e.ToString());
	    }
	}  
	

	//Used to pass Pagedown, Pageup, Down, Up, Right, Left to Keydown event. This function 
	//will only take Pagedown, Pageup, Down, Up, Right, Left to OnKeydown event, rest are ignored
	protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyCode)
	{
	    // Arrow keys are consumed here when the vertical scrollbar does not have focus. This stops
	    // WinForms from using them to move focus between controls. When the scrollbar has focus,
	    // false is returned and the scrollbar keeps its normal arrow behaviour.
	    switch(keyCode)
	    {
	    case Keys.Left:
		{
		    if(!(vScrollBar1.Focused))
		    {
			return true; //If ProcessDialogKey returns true, KeyDown is called before child controls
		    }
		}
		break;

	    case Keys.Right:
		{
		    if(!(vScrollBar1.Focused))
		    {
			return true;
		    }
		}
		break;

	    case Keys.Up:
		{
		    if(!(vScrollBar1.Focused))
		    {
			return true;
		    }
		}
		break;

	    case Keys.Down:
		{
		    if(!(vScrollBar1.Focused))
		    {
			return true;
		    }
		}
		break;

	    default:
	    {
		return base.ProcessDialogKey(keyCode);
            }
	    }

	    return false; //If ProcessDialogKey returns false, OnKeyDown is NOT called before child controls
	}


	//To handle KeyDown event.
	protected override void OnKeyDown(KeyEventArgs e)
	{
	    base.OnKeyDown(e);
	}
	
       
	//function call before calling onkeydown()	
	protected override bool IsInputKey(Keys key)
	{
	    // Arrow keys are marked as input keys so that they reach the key events of this panel and
	    // are not taken for dialog navigation.
	    switch (key)
	    {
	    case Keys.Left:               // the children know how to use the keys that are left over
	    case Keys.Up:                 // don't let the ProcessDialogKeys have this function
	    case Keys.Right:
	    case Keys.Down:
		return true;           
	    default:
		return base.IsInputKey(key);    // normal processing
	    }
	}

	// to implement the DEL and key left, right, up and down key
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
	protected override bool ProcessCmdKey(ref Message m, System.Windows.Forms.Keys KeyData)
	{
		int i = 0;
		int nActivePointDrawItemIndex = 0;
		// Any key release ends cursor move mode. This happens before the key-down handling below,
		// whatever key was released.
		if(m.Msg == Win32.WM_KEYUP)
		{
			m_bCursorMoveMode = false;
		}


		if((m.Msg == Win32.WM_KEYDOWN || m.Msg == Win32.WM_SYSKEYDOWN))
		{

			System.Windows.Forms.Keys KeyCode = KeyData & System.Windows.Forms.Keys.KeyCode;

			switch(KeyCode) 
			{
			case Keys.Up:
				
				break;
			case Keys.Left:
				// Shift+Left moves the active hand-drawn point 10 samples to the left and keeps
				// its voltage. Example: a point at sample 7 goes to sample 0, because the result
				// is clamped at 0.
				if(System.Windows.Forms.Control.ModifierKeys == Keys.Shift)
				{
					nActivePointDrawItemIndex = m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint;	
					i = 0;
					PointDraw objPointDraw = new PointDraw(0,0,0);
					m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(nActivePointDrawItemIndex, ref objPointDraw);
					objPointDraw.m_nSamplingIndex = objPointDraw.m_nSamplingIndex - 10;
					if(objPointDraw.m_nSamplingIndex < 0)
						objPointDraw.m_nSamplingIndex = 0;

					// If no other point already sits at the new sample, the active point is moved
					// there. GetPointDrawItem then looks its index up again, because the points
					// may be stored in a new order after the move.
					if(m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.IsSampleIndexUnique(objPointDraw.m_nSamplingIndex, ref i))
					{
						m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(nActivePointDrawItemIndex, objPointDraw.m_nSamplingIndex, objPointDraw.m_nVoltValue);
						m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawItem(objPointDraw.m_nSamplingIndex, ref m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);
					}
					else
					{
						m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = i;

						if(nActivePointDrawItemIndex != i)
						{
							DeletePDPoint();
							m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(i, objPointDraw.m_nSamplingIndex, objPointDraw.m_nVoltValue);
						}
						else
							m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(nActivePointDrawItemIndex, objPointDraw.m_nSamplingIndex, objPointDraw.m_nVoltValue);
					}
					CompilePointDrawAndPaint();
				}
				else
				{
					// Without Shift, the arrow key steps to the previous hand-drawn point in point
					// draw mode and moves a cursor when cursors are shown. Both can happen on one
					// key press.
					if(m_bPointDraw)
					{
						SetPreviousPDPoint();
					}
					if(m_bCursorVisible)
					{
						MoveCursorLeft();
					}
				}
				break;
			case Keys.Right:
				// Shift+Right is the same as Shift+Left, but it moves 10 samples to the right. It
				// is clamped to the last sample index, which is the data length minus 1. Example:
				// with 1000 samples, a point at 995 goes to 999.
				if(System.Windows.Forms.Control.ModifierKeys == Keys.Shift)
				{
					nActivePointDrawItemIndex = m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint;	
					PointDraw objPointDraw = new PointDraw(0,0,0);
					m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(nActivePointDrawItemIndex, ref objPointDraw);
					objPointDraw.m_nSamplingIndex = objPointDraw.m_nSamplingIndex + 10;
					
					if(objPointDraw.m_nSamplingIndex >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
						objPointDraw.m_nSamplingIndex = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1;
					
					if(m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.IsSampleIndexUnique(objPointDraw.m_nSamplingIndex, ref i))
					{
						m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(nActivePointDrawItemIndex, objPointDraw.m_nSamplingIndex, objPointDraw.m_nVoltValue);
						m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawItem(objPointDraw.m_nSamplingIndex, ref m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);
					}
					else
					{
						m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = i;

						if(nActivePointDrawItemIndex != i)
						{
							DeletePDPoint();
							m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(nActivePointDrawItemIndex, objPointDraw.m_nSamplingIndex, objPointDraw.m_nVoltValue);
						}
						else
							m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(nActivePointDrawItemIndex, objPointDraw.m_nSamplingIndex, objPointDraw.m_nVoltValue);
					}
					CompilePointDrawAndPaint();
				}
				else
				{
					if(m_bPointDraw)
					{
						SetNextPDPoint();
					}
					if(m_bCursorVisible)
					{
						MoveCursorRight();
					}
				}
			
				break;
			case Keys.Delete :
				if(m_bPointDraw)
				{
					DeletePDPoint();
				}
				break;
			default:
				break;
			}
		}

		// The base handler is always called, so keys handled here are also passed on to the normal
		// key processing.
		return base.ProcessCmdKey(ref m, KeyData);
	}
	
        //Pass x axes type to calling function
	public int GetXUnitType()
	{
	   return m_nUnitType;
	}

   //Push the whole waveform to undo stack before it is resized.
   public void PushDatatoStack_Resize(int p_nWfmIndex)
   {
      bool bFlag;
      // The whole waveform, from sample 0 to the last sample, is stored together with both marker
      // arrays and the view range. Operation type 5 marks it as a resize edit, so undo can bring
      // back the full previous length.
      EditWaveform objWfmEdit = new EditWaveform();
      try
      {
	 bFlag = false;
	 objWfmEdit = new EditWaveform(1, 1);
	 objWfmEdit.m_aWfmData = null;
	 objWfmEdit.m_nStart = 0;
	 objWfmEdit.m_nEnd = m_objWfmData[p_nWfmIndex].Data.GetLength(0) - 1;
	 objWfmEdit.m_nOperationType = 5;
	 objWfmEdit.m_aWfmData = GetEditedData(0, objWfmEdit.m_nEnd, p_nWfmIndex);
	 objWfmEdit.m_aMkr1Data = GetEditedMkr1Data(0, objWfmEdit.m_nEnd, p_nWfmIndex);
	 objWfmEdit.m_aMkr2Data = GetEditedMkr2Data(0, objWfmEdit.m_nEnd, p_nWfmIndex);
	 objWfmEdit.m_nEditXMax = m_objWfmData[p_nWfmIndex].xMax;
	 objWfmEdit.m_nEditXMin = m_objWfmData[p_nWfmIndex].xMin;
	 objWfmEdit.m_nWfmID = p_nWfmIndex;
	 SetCursorPosinStack(ref objWfmEdit, bFlag, 0, objWfmEdit.m_nEnd);

	 // Undo is enabled and the state is pushed before the redo stack is cleared. A resize starts a
	 // new edit history.
	 FireEnableUndoEvent(true);
	 m_objUndoStack.Push(objWfmEdit);

	 //A new edit clears the redo history.
	 if(m_objRedoStack.Count > 0)
	 {
	    while(m_objRedoStack.Count > 0)
	    {
	       m_objRedoStack.Pop();
	    }
	    FireEnableRedoEvent(false);
	 }

	 // With no zoom history, the view is set to cover the whole waveform. When zoomed, xMax is
	 // only clamped so it stays inside the data.
	 if(m_objZoomPosStack.Count == 0)
	 {
	    m_objWfmData[p_nWfmIndex].xMax = m_objWfmData[p_nWfmIndex].Data.GetLength(0) - 1;
	 }
	 else if(m_objWfmData[p_nWfmIndex].xMax > m_objWfmData[p_nWfmIndex].Data.GetLength(0) - 1)
	 {
	    m_objWfmData[p_nWfmIndex].xMax = m_objWfmData[p_nWfmIndex].Data.GetLength(0) - 1;
	 }
      }
      catch(Exception ex)
      {
	 Debug.WriteLine(ex.ToString());      
      }
   }

   //Swap the stored waveform of a resize edit with the current one for undo and redo.
   private void ArbWfmUndoRedoResize(ref EditWaveform p_objWfmEdit, int p_nWfmIndex)
   {
      try
      {
	 // The current arrays are kept before SetWaveformData replaces them. They are then stored in
	 // the edit, so the same record can be used again the other way: undo turns into redo, and
	 // redo into undo.
	 double[] aOldData = new double[m_objWfmData[p_nWfmIndex].Data.GetLength(0)];
	 int[] aOldMkr1 = new int[m_objWfmData[p_nWfmIndex].mrkr1.GetLength(0)];
	 int[] aOldMkr2 = new int[m_objWfmData[p_nWfmIndex].mrkr2.GetLength(0)];
	 aOldData = m_objWfmData[p_nWfmIndex].Data;
	 aOldMkr1 = m_objWfmData[p_nWfmIndex].mrkr1;
	 aOldMkr2 = m_objWfmData[p_nWfmIndex].mrkr2;

	 SetWaveformData(p_objWfmEdit.m_aWfmData.GetLength(0), p_objWfmEdit.m_aWfmData, p_objWfmEdit.m_aMkr1Data, p_objWfmEdit.m_aMkr2Data, p_objWfmEdit.m_nWfmID);
	 // After the swap the view is reset to the full length of the restored waveform, because the
	 // old xMin and xMax may not fit the new length.
	 m_objWfmData[p_nWfmIndex].xMax = m_objWfmData[p_nWfmIndex].Data.GetLength(0) - 1;
	 m_objWfmData[p_nWfmIndex].xMin = 0;

	 p_objWfmEdit.m_aWfmData = aOldData;
	 p_objWfmEdit.m_aMkr1Data = aOldMkr1;
	 p_objWfmEdit.m_aMkr2Data = aOldMkr2;
	 p_objWfmEdit.m_nWfmID = p_nWfmIndex;
      }
      catch(Exception ex)
      {
	 Debug.WriteLine(ex.ToString());      
      }
   }

   public int PointDrawInterpolationMode
   {
      get
      {
         return _PD_Inter_Mode;
      }
      set    
      {
         _PD_Inter_Mode = value;
      }
   }

   //Used to dynamically update PD wfm informtion
   public void SetDynamicCompile(bool p_bDynamicCompile)
   {
      try
      {
	 m_bDynamicCompile = p_bDynamicCompile;
      }
      catch(Exception ex)
      {
	 Debug.WriteLine(ex.ToString());      
      }
   }

   public void CompilePointDrawAndPaint()
   {
      // With dynamic compile on, every change to the points rebuilds the curve and saves undo
      // data. With it off, only the points are redrawn and the waveform data stays as it was.
      if(m_bDynamicCompile)
      {
	 //It only compiles PD data and sets YAXis Param
	 //and invalidate Disp Comp is call in that function
	 CompilePointDraw();
      }
      else
      {
	 //This function is used to maintain the PD points displ in dynamically also
	 InvalidateDispComp();
      }
   }

   public void CompilePointDraw()
   {
      bool bFlag = false;

      try
      {
	 //Push the current screen view into the undostack else you will not be 
	 //able to compile the data and undo the same.
	 PushDataToStack(m_objWfmData[m_nCurrentWfmIndex].xMin, m_objWfmData[m_nCurrentWfmIndex].xMax, bFlag);
	 
	 PointDrawMath objPDmath = new PointDrawMath(m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData, PointDrawInterpolationMode);
	 objPDmath.PointDrawInterpolation(m_objWfmData[m_nCurrentWfmIndex]);
	 // The Y-axis range is set again because the interpolated curve can go past the old amplitude
	 // range.
	 SetYAxisParam();
	 
	 InvalidateDispComp();
      }
      catch(Exception ex)
      {
	 Debug.WriteLine(ex.ToString());      
      }
   }

   public void CompilePointDrawAndPaint_Test()
   {
      try
      {
	 // This version interpolates and repaints without saving undo data or changing the Y axis.
	 PointDrawMath objPDmath = new PointDrawMath(m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData, PointDrawInterpolationMode);
	 objPDmath.PointDrawInterpolation(m_objWfmData[m_nCurrentWfmIndex]);

	 InvalidateDispComp();

      }
      catch(Exception ex)
      {
	 Debug.WriteLine(ex.ToString());      
      }
   }
}
}
