/*
 * Declares the subtract/divide math operation codes and the four selection states of two cursors.
 */
using System.Windows.Forms;
using DisplayComponent;
using ElmeVel;

namespace DisplayComponent
{
	public enum MathOperation
	{
		FUNC_SUB	= 0,		
		FUNC_DIV	= 1
	}

	public enum CursorSelection
	{
		CURSOR1_SELECTED	= 0,		
		CURSOR2_SELECTED	= 1,		
		BOTH_CURSOR_SELECTED	= 2,
		CURSOR_NOT_SELECTED	= 3
	}
}
