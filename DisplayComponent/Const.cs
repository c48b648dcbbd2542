using System.Drawing; // To use draw rectangle


namespace DisplayComponent
{
	public class Const
	{
        public const int UNIT_TIME = 0;
        public const int UNIT_POINT = 1;
		
		public const int X_AXIS = 0;
        public const int Y_AXIS = 1;

        public const string STR_POINT = "Points";
        public const string STR_TIME = "seconds";
        public const string STR_VOLT = "V";

		#region // Coordinate Related Constants
		public const int HMINORSPACE = 7;
		public const int VMINORSPACE = 5;
		public const int X_TIC_LENGTH = 5; // X-Axis tic length (caled twice the X_TIC_LENGTH)
		public const int Y_TIC_LENGTH = 10; // Y - axis
		public const int X_MINOR_TIC_LENGTH = 3; // X-axis minor tics length
		public const int Y_MINOR_TIC_LENGTH = 6; // Y-axis
		#endregion

        #region // Marker Related Constants
		/// <summary>
		/// Index of each bar within a marker pair; a pair has exactly these two bars.
		/// </summary>
		public const int VERTICAL_CURSOR1 = 0; // Vertical bar1 for each marker pair
		public const int VERTICAL_CURSOR2 = 1;
        #endregion

		#region // Margin Attributes
		public const double VPAD = 1.5;
		public const double HPAD = 6.5;
		#endregion
		
        #region // Constants used in VScrollBar
		public const int ARROW_WIDTH = 10;
		public const int ARROW_HEIGHT = 10;
		public const int VSCROLL_ABS_RANGE = 100;
		public const int VSCROLL_WIDTH = 15;
		public const int HSCROLL_HEIGHT =  10;
		public const int NAME_RECT_HEIGHT = 10;
		public const int VSCROLL_FREE_HAND = 10;
		public const int NORM_RANGE = 2;
        #endregion
		
		/// <summary>
		/// Line style codes stored in Waveform.m_nLineStyle; the Waveform constructor starts with
		/// SOLID.
		/// </summary>
		public const int DASH = 0;
        public const int DASHDOT = 1;
        public const int DASHDOTDOT = 2;
        public const int DOT = 3;
		public const int SOLID = 4;

		/// <summary>
		/// Fixed height of the marker cursors; the note at the end of this class says it cannot be
		/// modified.
		/// </summary>
		public const int MARKER_HEIGHT = 60; 
		public const int MARKER_TOP_OFFSET = 10; // The height pixels from display top that the scale lines start from
		public const int MARKER_TOP_OFFSET2 = 10; // To reserve space for Actual values

		#region // Constants used in ZoomHistoryQueue
		/// <summary>
		/// Bound used by the zoom history queue.
		/// </summary>
		public const int MAX_ZOOM_LEVEL = 4;
		#endregion

        #region // Constants related to SetWaveform function
		public const int APPEND = 0; // Add to the existing waveform
		public const int PREPEND = 1;
		public const int ACTIVE_CURSOR = 2; // Attach to curosr data position; cursor value should be 
										// set before calling this command
		public const int REPLACE = 3; // Replace the original waveform
		#endregion

		#region // Constants related to Marker Positioning Functions
		/// <summary>
		/// Negative and distinct, so a caller can tell which check failed.
		/// </summary>
		public const int CURSOR1_POS_ERROR = -1;
		public const int CURSOR2_POS_ERROR = -2;
		public const int TRACT_RECT_ERROR = -3;
		#endregion

        #region // Constants used to send RefreshNeeded message
		/// <summary>
		/// Target codes carried by a RefreshNeeded message.
		/// </summary>
		public const int DISPLAY_CONTROL = 0;
		public const int MAIN_PANEL = 1;
		public const int MARKER_CONTROL = 2;
        #endregion

        #region // Enumerations for Edit Mode

        /// <summary>
        /// CLEAR_EDIT at -1 means no edit mode; the active modes are numbered from 0.
        /// </summary>
        public const int CLEAR_EDIT = -1;
        public const int FREEHAND_EDIT = 0;
        public const int HORIZ_EDIT = 1;
        public const int VERTICAL_EDIT = 2;
        public const int POINT_DRAW = 3;

        #endregion

        #region // Zoom Details

        public const int NORMAL_ZOOM = 0;
        public const int HORIZONTAL_ZOOM = 1;
        public const int VERTICAL_ZOOM = 2;

        #endregion

        #region // Comments
        /*	A small note about Markers

        Here a marker simply means a pair of vertical cursors. Markers are used for
        zooming functions. The entire zooming of the waveform is done the marked
        portion. The two cursors pair up in a marker and the height of the cursors
        is a fixed height. It can't be modified.
        All the markers" vertical pairs are moved together on unit x movement of 
        any one marker pair.
        */
		#endregion
    }
}
