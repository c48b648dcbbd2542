/*
 * Fills a waveform's Data array from drawn points, each a sampling index and a voltage, read from
 * the PointDrawData given to the constructor. PointDrawInterpolation picks the path from
 * m_PD_Mode. Linear and staircase modes pass adjacent point pairs to wfmDDAForDraw. Spline mode
 * runs wfmDoSpline, which solves for each point's second derivative and then writes one cubic per
 * segment. PointDrawInterpolation_Spline is a separate spline fill that evaluates a fitted curve
 * at every index.
 */
using System.Windows.Forms;
using ElmeVel;

namespace DisplayComponent
{
	enum PD_INTERPOLATION_MODE
	{
		PD_LINEAR		= 0,
		PD_SPLINE		= 1,
		PD_STAIRCASE	= 2
	}

	public class PointDrawMath
	{
		/// <summary>
		/// Defaults to spline, and only the two-argument constructor changes it.
		/// </summary>
		private int m_PD_Mode = (int) PD_INTERPOLATION_MODE.PD_SPLINE; 
		private PointDrawData m_objPD_Data = null;
		public PointDrawMath() {}
		
		public PointDrawMath(PointDrawData p_objPD, int p_Mode)
		{
			m_objPD_Data = p_objPD;
			m_PD_Mode = p_Mode;
		}


		#region GENERAL INTERPOLATION
		/// <summary>
		/// Fewer than two points leave the waveform untouched. Spline mode goes to wfmDoSpline, and
		/// any other mode draws each adjacent pair in list order. An exception on one pair abandons
		/// the remaining pairs.
		/// </summary>
		public void PointDrawInterpolation(Waveform p_objWfm) 
		{
			long x1 = 0;
			long x2 = 0;

			double y1 = 0;
			double y2 = 0;

			try
			{
				PointDraw l_Pd = new PointDraw(0, 0, 0);

				if (m_objPD_Data.GetItemCount() < 2) 
				{ 
					// At least two points are required.
					return;
				}

				if (m_PD_Mode != (int) PD_INTERPOLATION_MODE.PD_SPLINE)
				{
					for (int i = 0; i < m_objPD_Data.GetItemCount() - 1; i++)
					{
						if (i + 1 > m_objPD_Data.GetItemCount()) 
						{ 
							// Space for interpolation is not available.
							break; 
						}                

						m_objPD_Data.GetPointDrawArrayItem(i, ref l_Pd);
						x1 = l_Pd.m_nSamplingIndex;
						y1 = l_Pd.m_nVoltValue;                
						
						m_objPD_Data.GetPointDrawArrayItem(i + 1, ref l_Pd);
						x2 = l_Pd.m_nSamplingIndex;
						y2 = l_Pd.m_nVoltValue;                
						
						wfmDDAForDraw(p_objWfm, x1, y1, x2, y2);
					}
				} 
				else
				{
					wfmDoSpline(p_objWfm);				
				}
			} 
			catch {}
		}

		// DDA (Digital Differential Analyzer) Linear, Stair Step
		public void wfmDDAForDraw(Waveform p_objWfm, long p_nX0, double p_nY0, long p_nX1, double p_nY1) 
		{
			try
			{
				// Ordering the pair by index lets drawLine and drawStairCase step forward only.
				if (p_nX0 > p_nX1) 
				{
					SwapPoints(ref p_nX0, ref p_nY0, ref p_nX1, ref p_nY1);
				}

				if (m_PD_Mode == (int) PD_INTERPOLATION_MODE.PD_LINEAR)
				{
					drawLine(p_objWfm, p_nX0, p_nY0, p_nX1, p_nY1);
				}
				else if (m_PD_Mode == (int) PD_INTERPOLATION_MODE.PD_STAIRCASE)
				{
					drawStairCase(p_objWfm, p_nX0, p_nY0, p_nX1, p_nY1);
				}
			}
			catch  {}
		}
		
		/// <summary>
		/// Fills both endpoints and everything between them. Example: x 10→14 with y 0→2 gives a
		/// step of 0.5 and writes 0, 0.5, 1, 1.5, 2 to indices 10..14.
		/// </summary>
		private void drawLine(Waveform p_objWfm, long point1X, double point1Y, long point2X, double point2Y) 
		{
			double delta_X = point2X - point1X;
			double delta_Y = point2Y - point1Y;    

			double delta_Step = delta_Y / delta_X;

			// One to Many
			for (long i = 0; i < (point2X - point1X + 1); i++)
			{ 
				p_objWfm.Data[point1X + i] = (point1Y + i * delta_Step);
			}
		}

		/// <summary>
		/// Writes point2Y to the indices after point1X up to point2X. Example: x 10→14 with point2Y
		/// = 3 fills indices 11..14, and index 10 keeps whatever the previous segment or earlier
		/// contents left there.
		/// </summary>
		private void drawStairCase(Waveform p_objWfm, long point1X, double point1Y, long point2X, double point2Y) 
		{
			// One to Many
			for (long i = point1X + 1; i < (point2X + 1); i++)
			{ 
				p_objWfm.Data[i] = (point2Y);
			}
		}
		#endregion "GENERAL INTERPOLATION"

		#region WFM_SPLINE
		/// <summary>
		/// A separate spline fill that uses natural-end second derivatives and a bracketing search
		/// for each sample. Unlike the segment paths, it writes every index of Data and
		/// extrapolates beyond the end points from the nearest segment.
		/// </summary>
		public void PointDrawInterpolation_Spline(Waveform p_objWfm) 
		{
			long l_Value, l_TotalPointCount;
			double[]	l_Y2_1DArray		= null;
			long[]	l_X_1DArray		= null;
			double[]	l_Y_1DArray		= null;

			long l_loop;

			l_Value = 0;
			l_TotalPointCount = m_objPD_Data.GetItemCount();

			try
			{
				l_Y2_1DArray = new double[l_TotalPointCount];
				l_X_1DArray = new long [l_TotalPointCount];
				l_Y_1DArray = new double[l_TotalPointCount];

				PointDraw l_PD = new PointDraw(0, 0, 0);

				l_loop = 0;
				for (; l_loop < l_TotalPointCount; l_loop++)
				{
					m_objPD_Data.GetPointDrawArrayItem((int) l_loop, ref l_PD);
					l_X_1DArray[l_loop] = l_PD.m_nSamplingIndex;
					l_Y_1DArray[l_loop] = l_PD.m_nVoltValue;
				}
			
				double l_nYP1 = 1e30;
				double l_nYPN = 1e30;
					
				GetSpline2ndDerivative(l_X_1DArray, l_Y_1DArray, l_nYP1, l_nYPN, l_Y2_1DArray);

				l_loop = 0;
				for (; l_loop < p_objWfm.Data.Length; l_loop++)
				{
					p_objWfm.Data[l_loop] = (double) GetEstimateSplineValue(l_X_1DArray, l_Y_1DArray, l_Y2_1DArray, l_TotalPointCount - 1, l_loop);
				}
			} 
			catch {}

			l_Y2_1DArray = null;
		}

		private void GetPDPoints_1DArray(ref long[] p_nX, ref double[] p_nY) 
		{
			PointDraw l_PD = new PointDraw(0, 0, 0);
			try
			{
				if (p_nX == null || p_nY == null) 
				{ 
					return;
				} 			
			
				if (m_objPD_Data.GetItemCount() < 2) 
				{ 
					// At least two points are required.
					return;
				}

				for (int i = 0; i < m_objPD_Data.GetItemCount(); i++)
				{
					m_objPD_Data.GetPointDrawArrayItem(i, ref l_PD);
					p_nX[i] = l_PD.m_nSamplingIndex;
					p_nY[i] = l_PD.m_nVoltValue;                
				}
			}
			catch 
			{
			}		
		}

		/// <summary>
		/// Fills y2 with second derivatives by the tridiagonal algorithm, with u holding the
		/// forward factors between the two passes. Any end slope above 0.99e30 selects a zero
		/// second derivative at that end.
		/// </summary>
		private void GetSpline2ndDerivative(long[] x, double[] y, 
			double yp1, double ypn, double[] y2) 
		{
			long		l_Loop = 0;
			
			double		l_Sig = 0;
			double		l_P = 0;
			double		l_Sig_DivValue = 0;
			double		l_UN = 0;

			try
			{
				long n = m_objPD_Data.GetItemCount();
				double[] u = new double[n];
        
				if (yp1 > 0.99e30)  // The lower boundary condition is set either to be ???naturaln
				{
					y2[1] = u[1] = 0;
				}
				else    // or else to have a specified first derivative.
				{
					y2[1] = -0.5;
					u[1] = 3 / (x[2]-x[1]) * ((y[2]-y[1]) / (x[2]-x[1]) - yp1);
				}
          
				for (l_Loop = 2; l_Loop < n-1; l_Loop++) 
				{ 
					// This is the decomposition loop of the tridiagonal algorithm.
					l_Sig_DivValue = (x[l_Loop] - x[l_Loop-1]) / (x[l_Loop+1] - x[l_Loop-1]);
					l_Sig = l_Sig_DivValue * y2[l_Loop-1] + 2.0;  // y2 and u are used for temporary storage of the decomposed factors

					y2[l_Loop] = (l_Sig_DivValue - 1) / l_Sig;
					u[l_Loop] = (y[l_Loop+1]-y[l_Loop]) / (x[l_Loop+1]-x[l_Loop]) -   // of the tridiagonal alogorithm.
						(y[l_Loop] - y[l_Loop-1]) / (x[l_Loop] - x[l_Loop-1]);

					u[l_Loop] = (6 * u[l_Loop] / (x[l_Loop + 1] - x[l_Loop - 1]) - l_Sig_DivValue * u[l_Loop-1]) / l_Sig;
				}
            
				if (ypn > 0.99e30) 
				{ 
					l_P = l_UN = 0.0;
				}
				else    // The upper boundary condition is set either to be ???naturaln
				{
					l_P = 0.5;
					l_UN = (3 / (x[n] - x[n-1])) * (ypn - (y[n]-y[n-1]) / (x[n] - x[n-1]));	// or else to have a specified first derivative
				}
            
				// At a natural end l_P and l_UN are 0, so this last second derivative is 0.
				y2[n-1] = (l_UN - l_P * u[n-2]) / (l_P * y2[n-2] + 1.0);

				l_Loop = n-2;
				for (; l_Loop >= 1; l_Loop--)    // This is the backsubstitution loop of the tridiagonal algorithm
				{
					y2[l_Loop] = y2[l_Loop] * y2[l_Loop+1] + u[l_Loop];
				}
			}
			catch {}
		}

		/// <summary>
		/// Evaluates the spline at index x, where n is the last array index. The search narrows to
		/// two adjacent bracketing points: for xa = {0, 10, 20} and x = 13 it ends with l_lo = 1
		/// and l_HighValue = 2.
		/// </summary>
		private double GetEstimateSplineValue(long[] xa, double[] ya, double[] y2a, long n, long x) 
		{
			double	l_Value = 0;

			long	kloop = 0, l_lo = 0;
			long	l_HighValue = n;

			try
			{
				while ((l_HighValue - l_lo) > 1)
				{
					kloop = (l_HighValue + l_lo) >> 1;

					if (xa[kloop] > x)
						l_HighValue = kloop;
					else
						l_lo = kloop;
				}

				long	l_XA_Value = xa[l_HighValue] - xa[l_lo];

				if (l_XA_Value == 0)
				{
					return (0);
				}

				long	l_XA_Value1 = xa[l_HighValue] - x;
				double	l_Point = (double) l_XA_Value1 / l_XA_Value ;
				long	l_Value1 = x - xa[l_lo];
				double l_Value2 = (double) l_Value1 / l_XA_Value;

				// A = (xhi − x)/h and B = (x − xlo)/h, which are 0.7 and 0.3 here with h = 10. The
				// cubic terms A³ − A and B³ − B vanish at both ends, so the curve passes through
				// both points.
				l_Value = l_Point * ya[l_lo]
					+ l_Value2 * ya[l_HighValue]
					+ ( ( (l_Point * l_Point * l_Point - l_Point) * y2a[l_lo])
					+ ((l_Value2 * l_Value2 * l_Value2 - l_Value2) * y2a[l_HighValue])
					) * (l_XA_Value * l_XA_Value) / 6;
			} 
			catch {}

			return l_Value;
		}

		public void SwapPoints(ref long p_nX1, ref double p_nY1, ref long p_nX2, ref double p_nY2)
		{
			long l_X;
			double l_Y;
			l_X = p_nX1;
			p_nX1 = p_nX2;
			p_nX2 = l_X;
			l_Y = p_nY1;
			p_nY1 = p_nY2;
			p_nY2 = l_Y;
		}
		#endregion "WFM_SPLINE"

		#region WFM_SPLINE_NEW
		/// <summary>
		/// The spline path of PointDrawInterpolation: it allocates one SplineBuf per point, solves,
		/// then plots, and discards exceptions from either step.
		/// </summary>
		private void wfmDoSpline(Waveform p_objWfm)
		{
			try
			{
				long l_ItemCount = m_objPD_Data.GetItemCount();
				SplineBuf[] l_vBufer = new SplineBuf[l_ItemCount];
				if (l_ItemCount < 2) 
				{ 
					// At least two points are required.
					return;
				}
				wfmSplineCalc(ref l_vBufer);
				wfmSplinePlot(ref l_vBufer, ref p_objWfm);
				l_vBufer = null;
			}
			catch {}
		}

		/// <summary>
		/// Solves for the second derivative M at each point and leaves it in p_buf[k].c2 for
		/// wfmSplinePlot.
		/// </summary>
		private void wfmSplineCalc(ref SplineBuf[] p_buf)
		{
			double l_ValueX1, l_ValueY1, l_ValueX2, l_ValueY2;

			double l_nPointX = 0;
			double l_nPointY = 0;
			double l_nPoint2X = 0;
			double l_nPoint2Y = 0;
			long l_TotalPointCount = 0;
			long l_loop = 0;
			PointDraw l_PD = new PointDraw(0, 0, 0);

			try
			{
				l_TotalPointCount = m_objPD_Data.GetItemCount();

				for(l_loop = 0; l_loop < l_TotalPointCount - 2; l_loop++)
				{
					m_objPD_Data.GetPointDrawArrayItem((int) l_loop, ref l_PD);
					l_nPointX = l_PD.m_nSamplingIndex;
					l_nPointY = l_PD.m_nVoltValue;
					
					m_objPD_Data.GetPointDrawArrayItem((int) l_loop + 1, ref l_PD);
					l_nPoint2X = l_PD.m_nSamplingIndex;
					l_nPoint2Y = l_PD.m_nVoltValue;
					
					l_ValueX1 = (double) l_nPoint2X - l_nPointX;
					l_ValueY1 = l_nPoint2Y - l_nPointY;

					m_objPD_Data.GetPointDrawArrayItem((int) l_loop + 1, ref l_PD);
					l_nPointX = l_PD.m_nSamplingIndex;
					l_nPointY = l_PD.m_nVoltValue;

					m_objPD_Data.GetPointDrawArrayItem((int) l_loop + 2, ref l_PD);
					l_nPoint2X = l_PD.m_nSamplingIndex;
					l_nPoint2Y = l_PD.m_nVoltValue;

					l_ValueX2 = (double) l_nPoint2X - l_nPointX;
					l_ValueY2 = l_nPoint2Y - l_nPointY;

					// Row i is h1·M[i] + 2(h1+h2)·M[i+1] + h2·M[i+2] = 6(s2 − s1), divided by h1,
					// where h1 and h2 are the gaps and s1 and s2 the slopes. c1 is the diagonal,
					// c2 the upper term and c3 the right side, with M[i] having coefficient 1.
					p_buf[l_loop].c1 = 2.0 * (1 + l_ValueX2 / l_ValueX1);
					p_buf[l_loop].c2 = l_ValueX2 / l_ValueX1;
					p_buf[l_loop].c3 = 6.0 * ((l_ValueY2 / l_ValueX2) - (l_ValueY1 / l_ValueX1)) / l_ValueX1;
				}
			
				l_loop = 0;
				l_ValueX1 = 0;
				p_buf[0].c0 = 0;
				l_ValueX2 = 0;

				l_loop = 0 ;
				for (; l_loop < l_TotalPointCount - 3; l_loop++)
				{
					p_buf[l_loop + 1].c0 = - p_buf[l_loop].c0 / p_buf[l_loop].c1;
					p_buf[l_loop + 1].c1 -= p_buf[l_loop].c2 / p_buf[l_loop].c1;
					p_buf[l_loop + 1].c3 -= p_buf[l_loop].c3 / p_buf[l_loop].c1;
				}
			
				l_ValueX2 = p_buf[l_loop].c3 / (p_buf[l_loop].c1 + l_ValueX1 + l_ValueX2 + p_buf[l_loop].c0);
				p_buf[l_TotalPointCount - 2].c2 = l_ValueX2;
				l_loop--;

				l_ValueX1 = l_ValueX2;
				// Back substitution: each row yields M[i+1] from the M[i+2] just found.
				for (; l_loop >= 0; l_loop--)
				{
					l_ValueX1 =  (p_buf[l_loop].c3 - p_buf[l_loop].c2 * l_ValueX1 - p_buf[l_loop].c0 * l_ValueX2) / p_buf[l_loop].c1;
					p_buf[l_loop + 1].c2 = l_ValueX1;
				}

				// Both end second derivatives are set to 0, making a natural spline. With only two
				// points no rows exist and every c2 ends at 0, so the plot is a straight line.
				p_buf[l_TotalPointCount - 1].c2 = 0;
				p_buf[0].c2 = 0;
			}
			catch {}
		}


		/// <summary>
		/// First converts each segment's end second derivatives into polynomial coefficients. It
		/// then writes y + c1·t + c2·t² + c3·t³ for offsets t from the segment start.
		/// </summary>
		private void wfmSplinePlot(ref SplineBuf[] buf, ref Waveform p_objWfm)
		{
			long l_loop_Temp = 0;

			long l_buffer_Value = 0;
			long l_X;
			long l_step = 0, l_index, l_LastIndex;

			long l_TotalPointCount;

			double l_valueTemp;
			long l_nPointX = 0;
			double l_nPointY = 0;
			long l_nPoint2X = 0;
			double l_nPoint2Y = 0;

			double l_DX1 = 0, l_DY = 0;

			long l_loop;
			l_loop_Temp = 0;

			l_TotalPointCount = m_objPD_Data.GetItemCount();

			PointDraw l_PD = new PointDraw(0, 0, 0);
			PointDraw l_PD2 = new PointDraw(0, 0, 0);

			for (l_loop = 0; l_loop < l_TotalPointCount - 1; l_loop++)
			{
				m_objPD_Data.GetPointDrawArrayItem((int) l_loop, ref l_PD);
				m_objPD_Data.GetPointDrawArrayItem((int) l_loop + 1, ref l_PD2);

				l_nPointX = l_PD.m_nSamplingIndex;
				l_nPointY = l_PD.m_nVoltValue;

				l_nPoint2X = l_PD2.m_nSamplingIndex;
				l_nPoint2Y = l_PD2.m_nVoltValue;

				if (l_loop_Temp < l_TotalPointCount - 1) 
				{
					l_DX1 = l_nPoint2X - l_nPointX;
					l_DY = l_nPoint2Y - l_nPointY;
				}

				// Two points at the same index end the method before any sample is written,
				// because all writing happens in the second loop.
				if (0 == l_DX1) 
				{ 
					return;
				}
			
				// c3 and c1 read buf[k].c2 and buf[k+1].c2 as second derivatives, so buf[k].c2 is
				// halved only afterwards. The next iteration still finds buf[k+1].c2 unhalved.
				buf[l_loop].c3 = (buf[l_loop + 1].c2 - buf[l_loop].c2) / (6 * l_DX1);
				buf[l_loop].c1 = l_DY / l_DX1 - l_DX1 * buf[l_loop].c2 / 3 - l_DX1 * buf[l_loop + 1].c2 / 6;
				buf[l_loop].c2 = buf[l_loop].c2 / 2;
			}

			l_buffer_Value = 0;
			l_LastIndex = l_TotalPointCount - 1;
			for (l_loop = l_buffer_Value; l_loop < l_LastIndex; l_loop++)
			{
				m_objPD_Data.GetPointDrawArrayItem((int) l_loop, ref l_PD);
				m_objPD_Data.GetPointDrawArrayItem((int) l_loop + 1, ref l_PD2);

				l_nPointX = l_PD.m_nSamplingIndex;
				l_nPointY = l_PD.m_nVoltValue;

				l_nPoint2X = l_PD2.m_nSamplingIndex;
				l_nPoint2Y = l_PD2.m_nVoltValue;
										
				l_DY = l_nPointY;
                    
				if (l_loop_Temp < l_TotalPointCount - 1) 
				{
					l_step = l_nPoint2X - l_nPointX;
				}
				// t runs up to the gap inclusive, so shared points are written twice and the later
				// segment wins. Example: (0,0) and (4,8) alone give c1 = 2 and c2 = c3 = 0,
				// writing 0, 2, 4, 6, 8 to indices 0..4.
				for (l_X = 0; l_X <= l_step; l_X++)
				{
					double l_X1 = (double) l_X;
					l_valueTemp = l_DY + buf[l_loop].c1 * l_X1;

					double l_X2 = l_X1 * l_X1;
					l_valueTemp = l_valueTemp + buf[l_loop].c2 * l_X2;

					l_X2 *= l_X1;
					l_valueTemp = l_valueTemp + buf[l_loop].c3 * l_X2;
					
					l_index = l_nPointX + l_X; 
					p_objWfm.Data[l_index] = l_valueTemp;
				}
			}
		}
		#endregion "WFM_SPLINE_NEW"
	}
}
