/*
 * Builds a Panel-based waveform display control. The constructors first create two picture boxes:
 * the waveform view, and a marker strip that starts hidden. They then run InitializeComponent and
 * Initilize, which sets up the axis object, two display cursors, undo, redo and zoom stacks,
 * fonts, pens and brushes, and finally load the zoom and drawing mouse cursors from embedded
 * resources. Color, visibility and line-width properties read and write fields that other code
 * uses for drawing, and public events let the host react to user actions. CreateEventhandlers
 * connects paint and mouse handlers on the panel and both picture boxes, so those boxes must exist
 * before it runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ElmeVel;

namespace DisplayComponent
{
	public partial class ArbDisplayWfm : Panel
	{
        # region Eventhandler declartion

        /// <summary>
        /// Events the control offers to its host. An event field stays null until the host attaches
        /// a handler, so any code that raises one has to check for null first.
        /// </summary>
        public event ArbWfmUndoEventHandler ArbUndoEvent;
        public event ArbWfmRedoEventHandler ArbRedoEvent;
        public event ArbWfmMouseMoveEventHandler ArbMouseMoveEvt;
        public event ArbWfmCursorEventHandler cursorDragBegin;
        public event ArbWfmZoomInEventHandler ArbZoomInEvent;
        public event ArbWfmZoomOutEventHandler ArbZoomOutEvent;
        public event ArbWfmFitWndEventHandler ArbFitWndEvent;
        public event ArbWfmFhandEventHandler ArbFhandEvent;
        public event ArbWfmCursorShowHideEventHandler ArbCursorShowHideTrackStateChanged;
        public event ArbDispContextMenuEventHandler ArbDispContextMenuEvt;
        public event ArbCursorSetupEventHandler CursorSetupEvent;
        public event ArbWfmEnableGraticuleEventHandler ArbGraticuleTrackStateChanged;
        /// <summary>
        /// ArbEditTrackStateChanged reuses the graticule delegate type. Its bool carries the edit-enable state,
        /// not graticule visibility.
        /// </summary>
        public event ArbWfmEnableGraticuleEventHandler ArbEditTrackStateChanged;
        public event ArbWfmPDModeHandler ArbPDModeEvent;
        public event ArbWfmXAxisUnitEventHandler ArbXAxisUnitChangeEvent;
        public event ArbMkrEventHandler ArbMkrEvent;
        public event ArbMkrEditEventHandler ArbEditMkrEvent;
        public event ArbActiveWfmEventHandler ArbActiveWfmEvent;
        

        # endregion Eventhandler declartion

        # region CONSTANTS
        /// <summary>
        /// Layout offsets kept as compile-time constants, so they are the same for every instance
        /// and cannot be set at run time.
        /// </summary>
        private const int m_nFormLeftOffset = 0;
		private const int m_nFormTopOffset = 5;
		private const int m_nFormRightOffset = 20;
		private const int m_nFormBottomOffset = 20;
		private const int m_nTopOffset = 60;
		private const int m_nBottomOffset = 60;
		private const int m_nRightOffset = 20;
		private const int m_nLeftOffset = 60;
		private const int m_nHScrollLocationOffset = 20;
		/// <summary>
		/// Edit operation codes. EDIT_NONE is -1 so it can never be confused with a real operation,
		/// whose codes run from 0 (cut) to 5 (resize).
		/// </summary>
		private const int EDIT_NONE = -1;
		private const int EDIT_CUT = 0;
		private const int EDIT_COPY = 1;
		private const int EDIT_PASTE = 2;
		private const int EDIT_GENERIC = 3;
		private const int EDIT_REPLACE = 4;
		private const int EDIT_RESIZE = 5;
		private const int m_nPDRectWidth = 8;
        private const int MAX_PD_COUNT = 100;
		/// <summary>
		/// Marker state codes 0 to 3, with MARKER_STATE_INVALID placed after the low, high and
		/// mixed states.
		/// </summary>
		private const int MARKER_STATE_LO = 0;
		private const int MARKER_STATE_HI = 1;
		private const int MARKER_STATE_MIX = 2;
		private const int MARKER_STATE_INVALID = 3;
        # endregion CONSTANTS

        #region Private_Pub_Member_Variables_

        /// <summary>
        /// Main drawing surface, public so the host can reach it. CreatePicBox creates it before
        /// InitializeComponent and Initilize run.
        /// </summary>
        public System.Windows.Forms.PictureBox m_WfmDisplayPicCtrl;
        /// <summary>
        /// Marker picture box; CreatePicBox gives it a single-line border and hides it.
        /// </summary>
        private System.Windows.Forms.PictureBox m_MarkerPicCtrl;
        public System.Windows.Forms.VScrollBar vScrollBar1;

        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem ZeroOnePatMenuItem;
        private System.Windows.Forms.MenuItem RndPatMenuItem;
        private System.Windows.Forms.MenuItem ClearPatMenuItem;
        private System.Windows.Forms.MenuItem InvertPatMenuItem;
        private System.Windows.Forms.MenuItem FhndmenuItem;
        private System.Windows.Forms.MenuItem ShiftLmenuItem;
        private System.Windows.Forms.MenuItem RotateRmenuItem;
        private System.Windows.Forms.MenuItem RotateLmenuItem;
        private System.Windows.Forms.MenuItem ShiftmenuItem;
        private System.Windows.Forms.MenuItem ShiftRmenuItem;
        private System.Windows.Forms.MenuItem RotatemenuItem;
        private System.Windows.Forms.MenuItem SetPatternmenuItem;
        private System.Windows.Forms.MenuItem MakeHighMenuItem;
        private System.Windows.Forms.MenuItem MakeLowMenuItem;
        private System.Windows.Forms.ToolTip ButtontoolTip;
        private System.ComponentModel.IContainer components;

        private System.Drawing.Color m_WfmDisplayPicCtrlBorder = System.Drawing.Color.LightGray;
        private System.Drawing.Color m_BGColor = System.Drawing.Color.Black;
        private bool m_bEnableGraticule = true;
        public bool m_bCursorVisible = true;
        // True while UpdateState reports the undo and redo state again, which is no edit.
        public bool m_bReportingState;
        private bool m_bRestoreCursor = true;
		private float m_nZeroLineStart;
		private float xInc;
        private float yInc;
		private long wfmStep;
        private float yOffset ;
        private int m_nCurrentWfmIndex;
		private int m_nWfmCount;
        private int m_nFileSize;
		private bool m_bDrawGrid;
		private double m_nAxisMinValue;
		private double m_nAxisMaxValue;
		/// <summary>
		/// Undo and redo history held in non-generic stacks of object. Initilize creates both
		/// empty, so neither is null after construction.
		/// </summary>
		private Stack m_objUndoStack;
		private Stack m_objRedoStack;
		private System.Drawing.Point ptOriginal = new System.Drawing.Point();
		private System.Drawing.Point ptLast = new System.Drawing.Point();
		private Region m_objCursorRegion;
		private Region m_objArrowRegion;
	
        private System.Windows.Forms.Panel panel_cur;
        private System.Windows.Forms.Panel panel_wfm;
        private System.Windows.Forms.RadioButton radioButton_wfm1;
        private System.Windows.Forms.RadioButton radioButton_wfm2;
        private System.Windows.Forms.Label label_cur1;
        private System.Windows.Forms.TextBox textBox_cur1;
        private System.Windows.Forms.TextBox textBox_cur2;
        private System.Windows.Forms.Label label_cur2;
		private bool UP = false;
		private bool DOWN = false;
		/// <summary>
		/// Starts as null and is replaced by an empty stack in Initilize, which both constructors
		/// call.
		/// </summary>
		private Stack m_objZoomPosStack = null;
		private bool m_bUserRectVisible = false;
		/// <summary>
		/// Corners of the zoom rectangle. InitilizeZoomVar sets all four to 0, and
		/// InitZoomRectPoint sets both corners to the same point.
		/// </summary>
		private int m_nRectStartXPoint = 0;
		private int m_nRectStartYPoint = 0;
		private int m_nRectEndXPoint = 0;
		private int m_nRectEndYPoint = 0;
		private bool m_bIsDragging = false;
		private bool m_bRestoreEdit = true;
		private bool m_bZoom = false;
		private bool m_bMaxZoomLevelReached = false;
		private bool bHaveMouse;
		private HScrollBar hScrollBar1;
		private int m_nScrollYOffset = 0;
		private int m_nPrevScrollValue = 0;
		private bool m_bFreeHandEdit = false;
		private bool m_bHorizEdit = false;
		private bool m_bVerticalEdit = false;
		public bool m_bPointDraw = false;
		public bool m_bPointDrawDrag = false;
        private System.Drawing.Pen m_PDCross;
        private System.Drawing.Pen m_ActivePDCross;
		private bool m_bRestoreFreeHandEdit = false;
		private bool m_bRestoreHorizEdit = false;
		private bool m_bRestoreVerticalEdit = false;
		private bool m_bRestorePDEdit = false;
		private double m_nEditStartVolt = 0;
		private long m_nEditSampleIndex = 0;
		private long m_nEndSampleIndex = 0;
		private double[] m_FHEBackUp;
		private int pos1 = 0;
		private int pos2 = 0;
		private int m_nMkrFHStartPos = 0;
		private int m_nMkrFHEndPos = 0;
		private int[] m_FHEMkrBackUp;
		private System.Drawing.Point m_PanelMouseDown = new System.Drawing.Point();
		private int m_nUnitType;
		private bool m_bFileOpen;
		private System.Drawing.Font m_objLabelFont;
		private System.Drawing.Font m_objUnitFont;
		private System.Drawing.Font m_objMkrLabelFont;
		private System.Drawing.Color m_TickColor;
		private int m_nMarkerHeight;
		/// <summary>
		/// These marker colors are separate from m_nMkr1Color and m_nMkr2Color below. Initilize
		/// sets this pair to Lime, while the Marker1Color and Marker2Color properties read and
		/// write the LimeGreen pair.
		/// </summary>
		private System.Drawing.Color m_nMarker1Color;
		private System.Drawing.Color m_nMarker2Color;
		private bool m_bPointDrawMode;
		private bool m_bDynamicCompile;
		private ElmeVel.PointDrawData m_PointDrawData;
		private System.Drawing.Point m_nCurrentPoint;
		private long m_nSampleIndex;
		public bool m_bCursorMoveMode;
		private Region m_objMkr1Rgn;
		private Region m_objMkr2Rgn;
		private int m_nMkrSelected;
		private Rectangle m_objMkr1Rect;
		private Rectangle m_objMkr2Rect;
		private bool m_bHorizontalZoom;
		private bool m_bVerticalZoom;
		private bool m_bHZoomFlag;
		private double m_dbOffset_To_Shift = 0.0;
		private char m_cPrev;
		private bool m_nCursor_cross;     
        private AutoAxis m_objAutoAxis;
        private System.Drawing.Pen m_CursorTipBorder;
        private System.Drawing.Brush m_CursorTipBrush;
        private string m_sCursorInfoTip;
        private System.Drawing.Font m_CursorInfoFont;
        private System.Drawing.Brush m_CursorTextBrush;
        public SystemCursor m_objCurrentSystemCursorType;
        private ArbDisplayWfm.Coordinate m_objMouseMoveCoord;
		private long m_nPoints_To_Shift = 10;		
        private System.Windows.Forms.Form m_objParent;
		private FHEWfm m_objFHEWfm;        
		/// <summary>
		/// The two display cursors are public and created in Initilize. Cursor1Color and
		/// Cursor2Color forward to their m_nColor fields.
		/// </summary>
		public WfmCursor m_objCursor1;
        public WfmCursor m_objCursor2;
		private System.Windows.Forms.ImageList CursorImageList;        
		private EditWaveform m_objCopyWfm;
		private EditWaveform m_objDrawEditWfm;
		private FHEWfm m_objFHEMkr;
		private MouseEventArgs mouseEvent;
        /// <summary>
        /// Two waveform slots, index 0 and 1, drawn in m_nWfm1Color and m_nWfm2Color.
        /// WaveformLineWidth and Initilize write into both slots.
        /// </summary>
        private Waveform[] m_objWfmData = new Waveform[2];
        private System.Drawing.Color m_nWfm1Color = System.Drawing.Color.Yellow;
        private System.Drawing.Color m_nWfm2Color = System.Drawing.Color.Blue;
        private System.Drawing.Color m_nMkr1Color = System.Drawing.Color.LimeGreen;
        private System.Drawing.Color m_nMkr2Color = System.Drawing.Color.LimeGreen;
		private double m_nClockValue;
		private Pattern_Dlg m_objPattern;
 
        private bool m_bMarkerVisible = true;
        private int _PD_Inter_Mode=1;
        private System.Windows.Forms.Cursor ZoomCursor;
		private System.Windows.Forms.Cursor HorDrawCursor;
		private System.Windows.Forms.Cursor VerDrawCursor;
        private System.Windows.Forms.Cursor FreeDrawCursor;
        private System.Windows.Forms.Cursor PointDrawCursor;
        private System.Windows.Forms.Cursor CrossHairCursor;

        #endregion
        
        #region Main_functions
        /// <summary>
        /// Default constructor; markers stay visible. CreatePicBox runs first so both picture boxes
        /// exist before InitializeComponent and Initilize. CreateCursors comes last and only loads
        /// mouse cursors.
        /// </summary>
        public ArbDisplayWfm()
			
		{
			CreatePicBox();
			InitializeComponent();
			Initilize();
			CreateCursors();
		}
		/// <summary>
		/// Same setup as the default constructor, then replaces the marker visibility default of
		/// true with the caller's value.
		/// </summary>
		public ArbDisplayWfm(bool p_bMkrVisible)
		{
			CreatePicBox();
			InitializeComponent();
			Initilize();
			CreateCursors();
			m_bMarkerVisible = (bool)p_bMkrVisible;
		}
        
        /// <summary>
        /// Loads the zoom, horizontal draw, vertical draw, free-hand and point-draw mouse cursors
        /// from resources embedded in this assembly, in that order, inside one try. If one load
        /// throws, the empty catch drops the error and every cursor after it stays unassigned. The
        /// finally block then closes objStream through objStream3 if they were opened.
        /// </summary>
        void CreateCursors()
        {
            System.IO.Stream objStream = null; 
            System.IO.Stream objStream1 = null;
            System.IO.Stream objStream2 = null;
            System.IO.Stream objStream3 = null;
            System.IO.Stream objStream4 = null;
            try
            {
                // A manifest resource name is the default namespace, the folder and the file name
                // joined with dots, so renaming the folder or the file changes the name that has
                // to be passed here.
                string resourcePath = "DisplayComponent.Res.ZoomPlus_White.cur";
                objStream = GetType().Assembly.GetManifestResourceStream(resourcePath);
                ZoomCursor = new System.Windows.Forms.Cursor(objStream); 
                string resourcePath1 = "DisplayComponent.Res.HD.ico";
                objStream1 = GetType().Assembly.GetManifestResourceStream(resourcePath1);
                HorDrawCursor = new System.Windows.Forms.Cursor(objStream1);
                string resourcePath2 = "DisplayComponent.Res.VD.ico";
                objStream2 = GetType().Assembly.GetManifestResourceStream(resourcePath2);
                VerDrawCursor = new System.Windows.Forms.Cursor(objStream2);
                string resourcePath3 = "DisplayComponent.Res.FH.ico";
                objStream3 = GetType().Assembly.GetManifestResourceStream(resourcePath3);
                FreeDrawCursor = new System.Windows.Forms.Cursor(objStream3);
                string resourcePath4 = "DisplayComponent.Res.PD.cur";
                objStream4 = GetType().Assembly.GetManifestResourceStream(resourcePath4);
                PointDrawCursor = new System.Windows.Forms.Cursor(objStream4);             
            }
            catch(Exception)
            { 
                  
            }
            finally
            {
                if(objStream != null)
                    objStream.Close();
                if(objStream1 != null)
                    objStream1.Close();
                if(objStream2 != null)
                    objStream2.Close();
                if(objStream3 != null)
                    objStream3.Close();
            }
        }
		/// <summary>
		/// Forwards to m_objCursor1, so it needs Initilize to have run first; both constructors
		/// make sure of that.
		/// </summary>
		public System.Drawing.Color Cursor1Color
		{
			set
			{
				m_objCursor1.m_nColor = (System.Drawing.Color)value;
			}
			get
			{
				return (System.Drawing.Color)m_objCursor1.m_nColor;
			}
		}

        public System.Drawing.Color Cursor2Color
		{
			set
			{
				m_objCursor2.m_nColor = (System.Drawing.Color)value;
			}
			get
			{
				return (System.Drawing.Color)m_objCursor2.m_nColor;
			}
		}

		/// <summary>
		/// Plain field access: setting a color stores it and does not trigger a repaint.
		/// </summary>
		public System.Drawing.Color Waveform1Color
		{
			set
			{
				m_nWfm1Color = (System.Drawing.Color)value;
			}
			get
			{
				return (System.Drawing.Color)m_nWfm1Color;
			}
		}

		public System.Drawing.Color Waveform2Color
		{
			set
			{
				m_nWfm2Color = (System.Drawing.Color)value;
			}
			get
			{
				return(System.Drawing.Color)m_nWfm2Color;
			}
		}

		public System.Drawing.Color Marker1Color
		{
			set
			{
				m_nMkr1Color = (System.Drawing.Color)value;
			}
			get
			{
				return (System.Drawing.Color)m_nMkr1Color; 
			}
		}


		public System.Drawing.Color Marker2Color
		{
			set
			{
				m_nMkr2Color = (System.Drawing.Color)value;
			}
			get
			{
				return (System.Drawing.Color)m_nMkr2Color;
			}
		}

		/// <summary>
		/// Only stores the flag; it neither shows or hides the marker picture box nor repaints
		/// anything.
		/// </summary>
		public bool MarkerVisible
		{
			set
			{
				m_bMarkerVisible = value;
			}
			get
			{
				return m_bMarkerVisible;
			}
		}

		/// <summary>
		/// Setting writes the same width into both waveform slots, while getting reads only slot 0.
		/// The two agree unless other code changes one slot on its own.
		/// </summary>
		public int WaveformLineWidth
		{
			set
			{
				m_objWfmData[0].m_nLineWidth = (int)value;
                m_objWfmData[1].m_nLineWidth = (int)value; 
			}
           get
            {
                return m_objWfmData[0].m_nLineWidth;
            }

		}

		/// <summary>
		/// Makes the panel paint itself, do all painting in the WM_PAINT handler with double
		/// buffering, and repaint fully on resize. Together these reduce flicker.
		/// </summary>
		public void SetAllStyles()
		{
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			
		}

		/// <summary>
		/// Hooks paint, mouse and double-click handlers on the panel, the waveform picture box and
		/// the marker picture box. Both boxes must already exist, which CreatePicBox ensures. Each
		/// call adds another subscription, so calling it twice makes every handler run twice.
		/// </summary>
		private void CreateEventhandlers()
		{
			this.Paint += new System.Windows.Forms.PaintEventHandler(ArbPanel_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(ArbPanel_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(ArbPanel_MouseDown);
			this.MouseUp +=new System.Windows.Forms.MouseEventHandler(ArbPanel_MouseUp);
			this.DoubleClick +=new System.EventHandler(ArbPanel_DoubleClick);

            m_WfmDisplayPicCtrl.MouseUp +=new System.Windows.Forms.MouseEventHandler(ArbDisplayWfm_MouseUp);
            m_WfmDisplayPicCtrl.MouseMove +=new System.Windows.Forms.MouseEventHandler(ArbDisplayWfm_MouseMove);
			m_WfmDisplayPicCtrl.MouseDown +=new System.Windows.Forms.MouseEventHandler(ArbDisplayWfm_MouseDown);
			m_WfmDisplayPicCtrl.Paint +=new System.Windows.Forms.PaintEventHandler(ArbDisplayPicCtrl_Paint);
			m_WfmDisplayPicCtrl.DoubleClick +=new System.EventHandler(ArbDisplayWfm_DoubleClick);

			m_MarkerPicCtrl.Paint +=new System.Windows.Forms.PaintEventHandler(ArbMarkerPicCtrl_Paint);
			m_MarkerPicCtrl.MouseDown +=new System.Windows.Forms.MouseEventHandler(ArbMarkerPicCtrl_MouseDown);
			m_MarkerPicCtrl.MouseUp +=new System.Windows.Forms.MouseEventHandler(ArbMarkerPicCtrl_MouseUp);
			m_MarkerPicCtrl.MouseMove +=new System.Windows.Forms.MouseEventHandler(ArbMarkerPicCtrl_MouseMove);
		}
		
		/// <summary>
		/// Builds the default state: the axis, the two display cursors, zero-size regions, undo,
		/// redo and zoom stacks, edit buffers, fonts, pens and brushes. It only assigns fields;
		/// nothing is drawn here.
		/// </summary>
		private  void Initilize()
		{           
			//Initilizie Axis
			m_objAutoAxis = new AutoAxis();
			m_objAutoAxis.CreateWaveformAxis();			
			m_nUnitType = 1;

            m_TickColor = System.Drawing.Color.Black; 
			// Both cursors start with the arguments 0 and 0.0. Cursor 1 gets priority 1, while
			// cursor 2 gets priority 0 and style 1, and each has its own color.
			m_objCursor1 = new WfmCursor(0, 0.0);
			m_objCursor1.m_nPriority = 1;
			m_objCursor1.m_nColor = System.Drawing.Color.LightGreen;   
			m_objCursor2 = new WfmCursor(0, 0.0);
			m_objCursor2.m_nStyle = 1;
			m_objCursor2.m_nPriority = 0;
			m_objCursor2.m_nColor = System.Drawing.Color.Red;
			// Zero-size regions, so these fields are not null before a cursor or arrow region is
			// first assigned.
			m_objCursorRegion = new Region(new Rectangle(0,0,0,0));
			m_objArrowRegion = new Region(new Rectangle(0,0,0,0));
			m_objUndoStack = new Stack();
			m_objRedoStack = new Stack();
			m_objMouseMoveCoord = new Coordinate(0,  0.0);
			m_objCopyWfm = new EditWaveform(1, 1);
			m_objDrawEditWfm = new EditWaveform(1, 1);
			m_objFHEWfm = new FHEWfm(0, 0);
			m_objFHEWfm.m_bEdit = false;
			m_bHorizEdit = false;
			m_bVerticalEdit = false;
			m_bPointDraw = false;
			// Label, unit and marker label fonts, with sizes given in points.
			m_objLabelFont = new System.Drawing.Font("Arial", (float)6.8, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0 )));
			m_objUnitFont = new System.Drawing.Font("Arial", (float)9.2, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0 )));
			m_objMkrLabelFont = new System.Drawing.Font("Arial", (float)7.8, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0 )));			  
			m_objZoomPosStack  = new Stack();			
			m_objFHEMkr = new FHEWfm(0, 0);
			m_nMarker1Color = System.Drawing.Color.Lime;
			m_nMarker2Color = System.Drawing.Color.Lime;
			m_objPattern = new Pattern_Dlg();
            // Each waveform slot gets its own PointDrawData object, so point-draw data for one
            // waveform is kept apart from the other.
            m_objWfmData[0].m_PointDrawData = new ElmeVel.PointDrawData();
            m_objWfmData[1].m_PointDrawData = new ElmeVel.PointDrawData(); 
            //PointDraw Variables.
            m_PDCross = new System.Drawing.Pen(System.Drawing.Color.Cyan, 2);
            m_ActivePDCross = new System.Drawing.Pen(System.Drawing.Color.Magenta, 2);
            m_bDynamicCompile = true;

            // The border, fill and text of the cursor info tip all use the same RGB color.
            m_CursorTipBorder = new Pen(Color.FromArgb(167, 185, 231), 2F);
            m_CursorTipBrush = new SolidBrush(Color.FromArgb(167, 185, 231)); 
            m_sCursorInfoTip = string.Empty;
            m_CursorInfoFont = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            m_CursorTextBrush = new SolidBrush(Color.FromArgb(167, 185, 231));

		}

		/// <summary>
		/// Resets both corners of the zoom rectangle to 0, 0, which gives an empty rectangle.
		/// </summary>
		private void InitilizeZoomVar()
		{			
			m_nRectStartXPoint = 0;
			m_nRectStartYPoint = 0;
			m_nRectEndXPoint = 0;
			m_nRectEndYPoint = 0;
		}

		/// <summary>
		/// Starts a zoom rectangle at one point, with equal start and end corners, so width and
		/// height are 0 until the end moves. For example, a click at (250, 40) sets the X fields to
		/// 250 and the Y fields to 40. Each coordinate is then passed by reference to
		/// ValidateTractXPos or ValidateTractYPos, which may rewrite it in place.
		/// </summary>
		private void InitZoomRectPoint(System.Drawing.Point p_nPoint)
		{
			m_nRectStartXPoint = p_nPoint.X;
			m_nRectStartYPoint = p_nPoint.Y;
			m_nRectEndXPoint = p_nPoint.X;
			m_nRectEndYPoint = p_nPoint.Y;

			ValidateTractXPos( ref m_nRectStartXPoint);
			ValidateTractXPos( ref m_nRectEndXPoint);
			ValidateTractYPos( ref m_nRectStartYPoint);
			ValidateTractYPos( ref m_nRectEndYPoint);
		}

		/// <summary>
		/// Creates the waveform and marker picture boxes, calls CreateCursorLabel, adds both boxes
		/// to the panel's Controls and hides the marker box. Any exception is caught and dropped,
		/// so construction carries on with whatever was set up by then.
		/// </summary>
		private void CreatePicBox()
		{
			try
			{				
				m_WfmDisplayPicCtrl = new System.Windows.Forms.PictureBox();
				m_MarkerPicCtrl = new System.Windows.Forms.PictureBox();
				m_MarkerPicCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				CreateCursorLabel();
				Controls.Add(m_WfmDisplayPicCtrl);				
				Controls.Add(m_MarkerPicCtrl);
				// The marker strip starts hidden; setting MarkerVisible only changes a flag and
				// does not show it.
				m_MarkerPicCtrl.Hide();

			}
			catch
			{
			}
		}
		#endregion
	}
}
