/*
 * Lays out ticks and converts between data values and pixels for a waveform plot's X and Y axes,
 * and picks SI-prefixed label formats. CreateWaveformAxis resets the X record (style 0) and the Y
 * record (style 1). SetPicWfmAxis or the single-field setters then load each axis's data range,
 * pixel span and character size. SetIntervals sizes the data gap one label needs, snaps it up to a
 * 2, 2.5, 5 or 10 step, places the first tick and splits the step into minor ticks. LabelFormat
 * and LabelTimeFormat map a value's decimal exponent to a prefix letter, a power-of-thousand base
 * and a digit pattern.
 */
using System;
using System.Drawing;

namespace DisplayComponent
{
	public class AutoAxis
	{
		public AutoAxis() {}

		/// <summary>
		/// Per-axis state: the data range m_nMinVal..m_nMaxVal maps linearly onto pixels
		/// m_nMinPos..m_nMaxPos, and the tick fields are outputs of SetIntervals.
		/// </summary>
		public struct WaveformAxis1
		{
			public bool		m_bValidData;
			/// <summary>
			/// 0 for X and 1 for Y. Style 1 spaces labels by 1.5 character heights and keeps minor
			/// ticks at least 5 pixels apart instead of 7.
			/// </summary>
			public int		m_nStyle;
			public long		m_nXChar;
			public long		m_nYChar;
			public int		m_nExponent;
			public int		m_nDecimals;
			public double		m_nMajorStart;
			public double		m_nMajorInterval;
			public double		m_nMinorInterval;
			public double		m_nMinVal;		
			public double		m_nMaxVal;	
			public long		m_nMinPos;	
			public long		m_nMaxPos;		

			public WaveformAxis1(int p_nAxisStyle)
			{
				m_bValidData = false;				
				m_nStyle = p_nAxisStyle;				
				m_nXChar = 0;				
				m_nYChar = 0;				
				m_nExponent = 0;				
				m_nDecimals = 0;				
				m_nMajorStart = 0;				
				m_nMajorInterval = 0;				
				m_nMinorInterval = 0;				
				m_nMinVal = 0;				
				m_nMaxVal = 0;				
				m_nMinPos = 0;				
				m_nMaxPos = 0;			
			}
		}
		
		public WaveformAxis1	m_objWfmXAxis1;
		public WaveformAxis1	m_objWfmYAxis1;

		/// <summary>
		/// Y maps m_nMinVal to the rectangle's Top. Font size is truncated to whole pixels. Styles
		/// are not set here, so without CreateWaveformAxis both records keep style 0.
		/// </summary>
		public void SetPicWfmAxis(Waveform p_objWfmData, 
			Rectangle p_nBoundingRect, SizeF p_objFontSize)
		{
			try
			{
				m_objWfmXAxis1.m_nMinVal = p_objWfmData.xMin; 			
				m_objWfmXAxis1.m_nMaxVal = p_objWfmData.xMax;			
				m_objWfmXAxis1.m_nMinPos = p_nBoundingRect.Left;				
				m_objWfmXAxis1.m_nMaxPos = p_nBoundingRect.Width + p_nBoundingRect.Left;
				m_objWfmXAxis1.m_nXChar = (long) p_objFontSize.Width;
				m_objWfmXAxis1.m_nYChar = (long) p_objFontSize.Height;

				m_objWfmYAxis1.m_nMinVal = p_objWfmData.yMin; 			
				m_objWfmYAxis1.m_nMaxVal = p_objWfmData.yMax;			
				m_objWfmYAxis1.m_nMinPos = p_nBoundingRect.Top;				
				m_objWfmYAxis1.m_nMaxPos = p_nBoundingRect.Height + p_nBoundingRect.Top;
				m_objWfmYAxis1.m_nXChar = (long) p_objFontSize.Width;
				m_objWfmYAxis1.m_nYChar = (long) p_objFontSize.Height;
			}
			catch {}
		}

		public void CreateWaveformAxis()
		{
			try
			{
				m_objWfmXAxis1 = new WaveformAxis1(0);
				m_objWfmYAxis1 = new WaveformAxis1(1);
			}
			catch {}
		}

		public void SetXAxisMinValue(double p_nXm_nMinVal) 
		{
			m_objWfmXAxis1.m_nMinVal = p_nXm_nMinVal;
		}
		
		public void SetXAxisMaxValue(double p_nXMinPos) 
		{
			m_objWfmXAxis1.m_nMaxVal = p_nXMinPos;
		}
		
		public void SetXAxisMinPos(long p_nXMinPos) 
		{
			m_objWfmXAxis1.m_nMinPos = p_nXMinPos;
		}
		
		public void SetXAxisMaxPos(long p_nXMaxPos) 
		{
			m_objWfmXAxis1.m_nMaxPos = p_nXMaxPos;
		}

		public void SetXAxisCharWidth(long p_nWidth, long p_nHeight) 
		{
			m_objWfmXAxis1.m_nXChar = p_nWidth;
			m_objWfmXAxis1.m_nYChar = p_nHeight;
		}

		public void SetYAxisMinValue(double p_nYMinVal) 
		{
			m_objWfmYAxis1.m_nMinVal = p_nYMinVal;
		}
		
		public void SetYAxisMaxValue(double p_nYMaxVal) 
		{
			m_objWfmYAxis1.m_nMaxVal = p_nYMaxVal;
		}
		
		public void SetYAxisMinPos(long p_nYMinPos) 
		{
			m_objWfmYAxis1.m_nMinPos = p_nYMinPos;
		}
		
		public void SetYAxisMaxPos(long p_nYMaxPos) 
		{
			m_objWfmYAxis1.m_nMaxPos = p_nYMaxPos;
		}

		public void SetYAxisCharWidth(long p_nWidth, long p_nHeight) 
		{
			m_objWfmYAxis1.m_nXChar = p_nWidth;
			m_objWfmYAxis1.m_nYChar = p_nHeight;
		}
		
		/// <summary>
		/// Takes the axis by ref because WaveformAxis1 is a struct. The order matters: SetStart and
		/// SetMinorInterval both read the m_nMajorInterval that SetMajorInterval has just written.
		/// </summary>
		public void SetIntervals(ref WaveformAxis1 p_objAxis)
		{
			try
			{
				// An empty or reversed range gets a start and major interval of 0 but is still
				// marked valid, and the minor interval keeps its old value.
				if (p_objAxis.m_nMinVal >= p_objAxis.m_nMaxVal)
				{ 
					p_objAxis.m_nMajorStart = 0;
					p_objAxis.m_nMajorInterval = 0;
					p_objAxis.m_bValidData = true;
					return;
				}

				double l_nMinInterval = MinimumInterval(ref p_objAxis);

				SetMajorInterval(ref p_objAxis, l_nMinInterval);
				SetStart(ref p_objAxis);
				SetMinorInterval(ref p_objAxis);

				p_objAxis.m_bValidData = true;
			}
			catch {}
		}
		
		/// <summary>
		/// Snaps the interval up by its mantissa: below 2 becomes 2, below 2.5 becomes 2.5, below 5
		/// becomes 5, and anything else becomes 10. Example: 0.37 has exponent −1 and mantissa 3.7,
		/// so it becomes 5 × 10⁻¹ = 0.5.
		/// </summary>
		public void SetMajorInterval(ref WaveformAxis1 p_objAxis, double p_nInterval)
		{
			int l_nExponent = 0;

			try
			{
				l_nExponent = ScaleExponent(p_nInterval);

				int l_nCount = 0 - l_nExponent;

				p_nInterval = Exponate(ref p_nInterval, l_nCount);
                
				if (p_nInterval < 2)
				{
					p_nInterval = 2;
				}
				else if (p_nInterval < 2.5) 
				{
					p_nInterval = 25.0;
					l_nExponent--;
				}
				else if (p_nInterval < 5) 
				{
					p_nInterval = 5;
				}
				else 
				{
					p_nInterval = 1;
					l_nExponent++;
				}

				p_objAxis.m_nMajorInterval = Exponate(ref p_nInterval, l_nExponent);

				// Integer division truncates toward zero, so only exponents of magnitude 3 or more
				// shift m_nDecimals, and the shift is applied to its current value.
				p_objAxis.m_nDecimals = p_objAxis.m_nDecimals - l_nExponent / 3;
				p_objAxis.m_nExponent = l_nExponent + p_objAxis.m_nDecimals;
			}
			catch {}
		}
		
		/// <summary>
		/// The major step in pixels is divided by 7 (by 5 for style 1), and the largest divisor not
		/// above that whole number is used. Example: a 70-pixel step on X gives 10, so there are
		/// ten minor ticks 7 pixels apart.
		/// </summary>
		public void SetMinorInterval(ref WaveformAxis1 p_objAxis)
		{
			double l_nMultiplier = 0;
			double l_nPixelInterval = 0;
			int l_Loop = 0;
            int[] l_nDivisor = new int[5];

			l_nDivisor[0] = 1;
			l_nDivisor[1] = 2;
			l_nDivisor[2] = 4;
			l_nDivisor[3] = 5;
			l_nDivisor[4] = 10;

			try
			{
				l_nPixelInterval = (System.Math.Abs(PixelValue(p_objAxis.m_nMajorInterval, 
					p_objAxis)));

				if (p_objAxis.m_nStyle == 1)
				{
					l_nMultiplier = l_nPixelInterval / 5;
				}
				else
				{
					l_nMultiplier = l_nPixelInterval / 7;
				}

				for (l_Loop = 4; l_Loop >= 0; l_Loop--)
				{
					if (l_nDivisor[l_Loop] <= (int) l_nMultiplier) 
					{ 
						break;
					}
				}
				// A quotient below 1 fits no divisor, so divisor 1 makes the minor interval equal
				// to the major one.
				if (l_Loop == -1) 
				{ 
					l_Loop = 0;
				}
				l_nMultiplier = l_nPixelInterval / l_nDivisor[l_Loop];
				p_objAxis.m_nMinorInterval = (System.Math.Abs(RealValue(l_nMultiplier, 
					p_objAxis)));
			}
			catch {}
		}
		
		/// <summary>
		/// Estimates the data distance one label needs. Y uses 1.5 character heights. X takes the
		/// larger |log10| of the two ends (1 for a zero end), subtracts the exponent of half the
		/// range, rounds up, adds 6.5 and multiplies by character width. Example: 0..100 over 600
		/// pixels with 8-pixel characters gives ceil(2 − 1) = 1 and (1 + 6.5) × 8 = 60 pixels.
		/// RealValue turns that into 10, and SetMajorInterval then picks 20.
		/// </summary>
		public double MinimumInterval(ref WaveformAxis1 p_objAxis)
		{				
			int l_nExponent;
			double l_Temp, l_DTemp;
			double l_Value = 0;

			try
			{
				l_nExponent = ScaleExponent((p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal) / 2);
				if (p_objAxis.m_nStyle == 1)
				{
					l_Temp = 1.5 * p_objAxis.m_nYChar;					
				}
				else
				{
					if (p_objAxis.m_nMinVal == 0)
					{
						l_Temp = 1;
					}
					else
					{
						l_Temp = System.Math.Abs(System.Math.Log10(System.Math.Abs(p_objAxis.m_nMinVal)));
					}
					
					if (p_objAxis.m_nMaxVal == 0)
					{
						l_Temp = MaxValue(l_Temp, 1);
					}
					else
					{
						l_Temp = MaxValue(l_Temp, System.Math.Abs(System.Math.Log10(System.Math.Abs(p_objAxis.m_nMaxVal))));
					}
					
					l_Temp = (System.Math.Ceiling(l_Temp -l_nExponent));
					l_Temp += 6.5;
					l_Temp *= p_objAxis.m_nXChar;
				}

				l_DTemp = RealValue(l_Temp, p_objAxis);
				l_Value = (System.Math.Abs(l_DTemp));
			}
			catch {}
			return l_Value;
		}

		public double MaxValue(double p_nValue1, double p_nValue2)
		{
			double l_result = 0;

			if (p_nValue1 > p_nValue2)
			{ 
				l_result = p_nValue1;
			}
			else
			{ 
				l_result = p_nValue2;
			}

			return l_result;
		}
		
		/// <summary>
		/// Converts a pixel length to a data length with no offset, as p × range / span. A zero
		/// span gives 0.
		/// </summary>
		public double RealValue(double p_nValue, WaveformAxis1 p_objAxis)
		{
			int l_Temp = 0;
			double l_Value = 0;

			try
			{
				l_Temp = (int) (p_objAxis.m_nMaxPos - p_objAxis.m_nMinPos);
				if (l_Temp != 0)
				{
					l_Value = p_nValue * (p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal) / l_Temp;
				}
				else
				{
					l_Value = 0;
				}
			}
			catch {}

			return l_Value;
		}

		/// <summary>
		/// Finds the decimal exponent of |p_nValue| by stepping the mantissa into [1, 10): 0.0047
		/// gives −3, 4700 gives 3, and 0 gives 0.
		/// </summary>
		private int ScaleExponent(double p_nValue)
		{
			int l_Value = 0;

			try
			{
				double l_Temp = System.Math.Abs(p_nValue);
				if (l_Temp == 0)
				{
					return l_Value;
				}				
				
				while (l_Temp > 1)
				{
					l_Temp /= 10;
					l_Value++;
				}

				while (l_Temp < 1) 
				{
					l_Temp *= 10;
					l_Value--;
				}
			}
			catch {}
			return l_Value;
		}
		
		/// <summary>
		/// Rounds the minimum down to a multiple of 10^ceil(log10 major), then steps up by the
		/// major interval until it reaches the minimum. Example: with minimum 37 and major 20, 37
		/// rounds down to 0, then steps 0 → 20 → 40.
		/// </summary>
		private void SetStart(ref WaveformAxis1 p_objAxis)
		{
			try
			{
				int l_Temp = 0;
				l_Temp = (int) System.Math.Ceiling(System.Math.Log10(p_objAxis.m_nMajorInterval));
				int	l_Temp1 = 0 - l_Temp;
	
				// Exponate scales its ref argument in place, which is why the minimum is saved
				// here and restored after the call.
				double l_Temp2 = p_objAxis.m_nMinVal;
				p_objAxis.m_nMajorStart = System.Math.Floor(Exponate(ref p_objAxis.m_nMinVal, l_Temp1));
				p_objAxis.m_nMinVal = l_Temp2;
				p_objAxis.m_nMajorStart = Exponate(ref	p_objAxis.m_nMajorStart, l_Temp);
				while (p_objAxis.m_nMajorStart < p_objAxis.m_nMinVal)
				{
					p_objAxis.m_nMajorStart = p_objAxis.m_nMajorStart + p_objAxis.m_nMajorInterval;
				}
			}
			catch {}
		}

		private double Exponate(ref double p_nMantissa, int p_nExponent)
		{
			double l_DTemp = 0;

			try
			{
				while (p_nExponent > 0)
				{
					p_nMantissa *= 10;
					p_nExponent--;
				}
        
				while (p_nExponent < 0)
				{
					p_nMantissa /= 10;
					p_nExponent++;
				}

				l_DTemp = p_nMantissa;
			}
			catch {}
			return l_DTemp;
		}

		private double PixelValue(double l_nValue, WaveformAxis1 p_objAxis)
		{
			double l_Temp = 0;
			double l_Value = 0;

			try
			{
				l_Temp = p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal;
				if (l_Temp != 0)
				{
					l_Value = l_nValue * (p_objAxis.m_nMaxPos - p_objAxis.m_nMinPos) / l_Temp;
				}
				else
				{
					l_Value = 0;
				}
			} 
			catch {}
			return l_Value;
		}

		/// <summary>
		/// Maps a data value to an absolute pixel position. Example: for range 0..100 on pixels
		/// 50..650, the value 25 gives 25 × 600 / 100 + 50 = 200.
		/// </summary>
		public double ScaledPixel(double p_nValue, WaveformAxis1 p_objAxis)
		{
			double l_Temp = 0;
			double l_Value = 0;

			try
			{
				l_Temp = p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal;
				if (l_Temp != 0)
				{
					l_Value = (p_nValue - p_objAxis.m_nMinVal) 
						* (p_objAxis.m_nMaxPos - p_objAxis.m_nMinPos) / l_Temp + p_objAxis.m_nMinPos;
				}
				else
				{
					l_Value = 0;
				}
			} 
			catch {}
			return l_Value;
		}

		public double ScaledPixel(double p_nValue, double p_nMaxVal, double p_nMinVal, 
			long p_nMaxPos, long p_nMinPos)
		{
			double l_Temp = 0;
			double l_Value = 0;

			try
			{
				l_Temp = p_nMaxVal - p_nMinVal;
				if (l_Temp != 0)
				{
					l_Value = (p_nValue - p_nMinVal) * (p_nMaxPos - p_nMinPos) / l_Temp + p_nMinPos;
				}
				else
				{
					l_Value = 0;
				}
			} 
			catch {}
			return l_Value;
		}

		public double ScaledReal(double p_nValue, WaveformAxis1 p_objWfmAxis)
		{
			int l_Temp = 0;
			double l_Value = 0;

			try
			{
				l_Temp = (int) (p_objWfmAxis.m_nMaxPos - p_objWfmAxis.m_nMinPos);
				if (l_Temp != 0)
				{
					l_Value = (p_nValue - p_objWfmAxis.m_nMinPos) 
						* (p_objWfmAxis.m_nMaxVal - p_objWfmAxis.m_nMinVal) / l_Temp + p_objWfmAxis.m_nMinVal;
				}
				else
				{
					l_Value = 0;
				}
			}
			catch {}
			return l_Value;
		}
		
		/// <summary>
		/// Returns the prefix letter, base and number format without dividing the value itself.
		/// Zero, and magnitudes below 1e-12 or above 9.999e14, get format 0, a blank unit and base
		/// 1. These limits also keep the exponent inside the prefix tables.
		/// </summary>
		public void LabelFormat(ref double l_nVoltValue, ref double p_nBaseValue, 
			ref String p_sFormat, ref string p_sUnitsString)
		{
			double l_nFormatValue = 0;
			int ExpIndex = 0;
			try
			{
				p_sUnitsString = " ";
				p_sFormat = "";
				if( l_nVoltValue == 0) 
				{ 
					p_sFormat = "0"; 
					p_sUnitsString = " "; 
					p_nBaseValue = 1;
					return;
				}

				l_nFormatValue = System.Math.Abs(l_nVoltValue);

				if (l_nFormatValue < .000000000001/*1e-12*/)
				{
					p_sFormat = "0";
					p_sUnitsString = " ";
					p_nBaseValue = 1;			
					return;				
				}

				if (l_nFormatValue > 9.999e14)
				{
					p_sFormat = "0";
					p_sUnitsString = " ";
					p_nBaseValue = 1;					
					return;
				}

				ExpIndex = 	ScaleExponent(l_nVoltValue);

				GetUnitsString(ExpIndex, ref p_sUnitsString);
				GetBaseValue(ExpIndex, ref p_nBaseValue);

				GetFormatString(ExpIndex, ref p_sFormat);
			}
			catch {}
		}

		/// <summary>
		/// Example: −0.047 has exponent −2, which gives letter m, base 1e-3 and pattern 0.0, so the
		/// text is −47.0m. Magnitudes above 9.999e14 yield a single space.
		/// </summary>
		public void LabelTimeFormat(double l_nValue, ref string p_sTimeStr)
		{
			double l_nFormatValue = 0;
			int ExpIndex = 0;

			double l_Base = 0;
			string l_SI_Str = "";
			string l_UnitStr = "";

			try
			{
				p_sTimeStr = " ";
				if( l_nValue == 0) 
				{ 
					p_sTimeStr = "0";
					return;
				}

				l_nFormatValue = System.Math.Abs(l_nValue);

				if (l_nFormatValue < .000000000001/*1e-12*/)
				{
					p_sTimeStr = "0";
					return;
				}

				if (l_nFormatValue > 9.999e14)
				{
					p_sTimeStr = " ";
					return;
				}

				ExpIndex = 	ScaleExponent(l_nValue);

				GetUnitsString(ExpIndex, ref l_UnitStr);
				GetBaseValue(ExpIndex, ref l_Base);	// Base.. (1e-3 or 1e-6 or 1e-9 or 1e-12 ...)

				l_nFormatValue /= l_Base;

				GetFormatString(ExpIndex, ref l_SI_Str);
				
				p_sTimeStr = string.Empty;
				if (l_nValue < 0)
				{
					p_sTimeStr = "-";
				}
				
				p_sTimeStr += l_nFormatValue.ToString(l_SI_Str);

				if (l_UnitStr != "")
				{
					p_sTimeStr += l_UnitStr;
				}
			}
			catch {}
		}
		
		private void GetBaseValue(int p_nExpIndex, ref double p_nBaseVlaue)
		{
			double l_Divisor = 0;
			try
			{
				p_nBaseVlaue = 0;
				// Dividing by 3.0 lets Floor round negative exponents down, so −1 gives 1e-3 where
				// integer division would give 1. An exponent of 4 gives 1e3.
				l_Divisor = System.Math.Floor(p_nExpIndex / 3.0);
				l_Divisor *= 3;
				p_nBaseVlaue = System.Math.Pow(10, (int) l_Divisor);
			}
			catch {}
		}
		
		/// <summary>
		/// Uses three letters per power of thousand. Negative exponents count back from the end of
		/// the pico-to-milli table, so −1..−3 give m. Other exponents index from the start, so 0..2
		/// give a space and 3..5 give k.
		/// </summary>
		private void GetUnitsString(int p_nExpIndex, ref string p_sUnits)
		{
			int l_UnitPos = 0;
			string l_UnitStr = "";
			try
			{
				if (p_nExpIndex < 0)
				{
					l_UnitStr = "pppnnnuuummm";
					l_UnitPos = (l_UnitStr.Length + p_nExpIndex);
				}
				else
				{					  
					l_UnitStr = "   kkkMMMGGGTTT";
					l_UnitPos = p_nExpIndex;
				}

				if (l_UnitPos < l_UnitStr.Length)
				{
					p_sUnits = l_UnitStr[l_UnitPos].ToString();
				}
				else
				{
					p_sUnits = "";
				}
			}
			catch {}
		}
		
		private void GetFormatString(int p_nExpIndex, ref string p_sFormat)
		{
			p_sFormat = " ";
			try
			{
				// Adding 12 keeps the remainder non-negative, since C# % takes the dividend's
				// sign. After dividing by the base, this keeps three significant digits: 4.70,
				// 47.0, 470.
				switch ((p_nExpIndex + 12) % 3)
				{
					case 0:
						p_sFormat = "0.00";
						break;
					
					case 1:
						p_sFormat = "0.0";
						break;
							
					case 2:
						p_sFormat = "0";
						break;
				}
			}
			catch {}
		}
	} // End of Class
}
