using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElmeVel
{
  /// <summary>
  /// Drawing helpers of the ElmeVel controls.
  /// </summary>
  public class Utility
  {
    /// <summary>
    /// Outline of a GradientButton. p_nAllign (GradientButton.ButtonAllign) picks the side whose
    /// two corners are rounded: 0 left, 1 top, 2 right, 3 down; 4 gives a circle (an ellipse in
    /// the rectangle). p_nCurveLength is the diameter of the rounded corners; 0 or less leaves
    /// them square.
    /// </summary>
    public static GraphicsPath GetRoundedPath(Rectangle p_objRect, int p_nCurveLength, int p_nAllign)
    {
      GraphicsPath objPath = new GraphicsPath();

      if (p_nAllign == 4)
      {
        objPath.AddEllipse(p_objRect);
        return objPath;
      }

      bool bLeft = (p_nAllign == 0), bTop = (p_nAllign == 1);
      bool bRight = (p_nAllign == 2), bDown = (p_nAllign == 3);
      int d = p_nCurveLength;
      int nLeft = p_objRect.Left, nTop = p_objRect.Top;
      int nRight = p_objRect.Right - 1, nBottom = p_objRect.Bottom - 1;

      // Corners clockwise from top-left; each is an arc when one of its two sides is rounded.
      AddCorner(objPath, bLeft || bTop, nLeft, nTop, d, 180);
      AddCorner(objPath, bTop || bRight, nRight - d, nTop, d, 270);
      AddCorner(objPath, bRight || bDown, nRight - d, nBottom - d, d, 0);
      AddCorner(objPath, bDown || bLeft, nLeft, nBottom - d, d, 90);
      objPath.CloseFigure();
      return objPath;
    }

    private static void AddCorner(GraphicsPath p_objPath, bool p_bRound, int p_nX, int p_nY, int p_nCurve, float p_fStartAngle)
    {
      if (p_bRound && p_nCurve > 0)
      {
        p_objPath.AddArc(p_nX, p_nY, p_nCurve, p_nCurve, p_fStartAngle, 90);
        return;
      }
      // The square corner point: the arc box's corner that the arc would round off.
      Point objCorner = new Point(p_nX, p_nY);
      if (p_fStartAngle == 270 || p_fStartAngle == 0)
        objCorner.X += Math.Max(p_nCurve, 0);
      if (p_fStartAngle == 0 || p_fStartAngle == 90)
        objCorner.Y += Math.Max(p_nCurve, 0);
      p_objPath.AddLine(objCorner, objCorner);
    }
  }
}
