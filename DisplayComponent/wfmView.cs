/*
 * Declares cursor modes for the waveform display and the four-coefficient record PointDrawMath
 * keeps per spline point. It also declares the event-handler delegate types ArbDisplayWfm uses for
 * axis-unit change, undo, redo and zoom.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using ElmeVel;
using DisplayComponent;

namespace DisplayComponent
{
	public enum SystemCursor
	{
		CURSOR_DEFAULT	= 0,
		CURSOR_CROSS	= 1,		
		CURSOR_ZOOM	= 2,		
		CURSOR_FH_DRAW	= 3,		
		CURSOR_HOR_DRAW	= 4,		
		CURSOR_VER_DRAW	= 5,	
		CURSOR_POINT_DRAW	= 6,
		CURSOR_CROSSHAIR	= 7
	}

	/// <summary>
	/// c0..c3 change meaning between steps: they hold system terms in wfmSplineCalc and cubic
	/// coefficients in wfmSplinePlot.
	/// </summary>
	struct SplineBuf
	{
		public	double c0;
		public	double c1;
		public	double c2;
		public	double c3;
	}

	public partial class ArbDisplayWfm : System.Windows.Forms.Panel
	{
		public delegate void ArbWfmXAxisUnitEventHandler(object sender, ArbWfmXAxisUnitEventHandlerArgs e);
		public delegate void ArbWfmUndoEventHandler(object sender, ArbWfmUndoEventHandlerArgs e);
		public delegate void ArbWfmRedoEventHandler(object sender, ArbWfmRedoEventHandlerArgs e);
		public delegate void ArbWfmZoomInEventHandler(object sender, ArbWfmZoomInEventHandlerArgs e);
		public delegate void ArbWfmZoomOutEventHandler(object sender, ArbWfmZoomOutEventHandlerArgs e);
	}
}
