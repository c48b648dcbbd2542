/*
 * Computes tick layout and label formatting for the two axes of a waveform plot. Each axis is a
 * WaveformAxis1 value that pairs a data range (m_nMinVal..m_nMaxVal) with a pixel range
 * (m_nMinPos..m_nMaxPos). CreateWaveformAxis builds both axes, and SetPicWfmAxis or the single
 * setters fill them. SetIntervals then derives the first major tick and the major and minor
 * spacing from that state. RealValue, PixelValue, ScaledPixel and ScaledReal convert between the
 * two ranges, and LabelFormat turns a tick value into a divisor, a prefix letter and a number
 * format.
 */
using System;
using System.Drawing;
namespace PreviewComponent
{

	public class AutoAxis
	{

    /// <summary>
    /// These are public struct fields, so callers can pass them by ref to SetIntervals and the
    /// results land in this object; a copy taken out of them does not see later changes.
    /// </summary>
    public AutoAxis.WaveformAxis1 m_objWfmXAxis1;
    public AutoAxis.WaveformAxis1 m_objWfmYAxis1;

    public AutoAxis()
    {
		}

    /// <summary>
    /// X gets xMin..xMax over Left..Left+Width and Y gets yMin..yMax over Top..Top+Height; both
    /// keep the font cell truncated to whole pixels. Call this after CreateWaveformAxis, because
    /// that method resets every field.
    /// </summary>
    public void SetPicWfmAxis(Waveform p_objWfmData, Rectangle p_nBoundingRect, SizeF p_objFontSize)
    {
      m_objWfmXAxis1.m_nMinVal	= p_objWfmData.xMin;
      m_objWfmXAxis1.m_nMaxVal	= p_objWfmData.xMax;
      m_objWfmXAxis1.m_nMinPos	= p_nBoundingRect.Left;
      m_objWfmXAxis1.m_nMaxPos	= p_nBoundingRect.Width + p_nBoundingRect.Left;
      m_objWfmXAxis1.m_nXChar		= (long)(p_objFontSize.Width);
      m_objWfmXAxis1.m_nYChar		= (long)(p_objFontSize.Height);

      m_objWfmYAxis1.m_nMinVal	= p_objWfmData.yMin;
      m_objWfmYAxis1.m_nMaxVal	= p_objWfmData.yMax;
      m_objWfmYAxis1.m_nMinPos	= p_nBoundingRect.Top;
      m_objWfmYAxis1.m_nMaxPos	= p_nBoundingRect.Height + p_nBoundingRect.Top;
      m_objWfmYAxis1.m_nXChar		= (long)(p_objFontSize.Width);
      m_objWfmYAxis1.m_nYChar		= (long)(p_objFontSize.Height);
    }
    
    /// <summary>
    /// Every field starts zero or false except the style, which later chooses between the vertical
    /// and horizontal rules.
    /// </summary>
    public void CreateWaveformAxis()
    {
      m_objWfmXAxis1 = new AutoAxis.WaveformAxis1(Const.X_AXIS);
      m_objWfmYAxis1 = new AutoAxis.WaveformAxis1(Const.Y_AXIS);
    }

    public void Dummy(Waveform l)
    {
    }

    public void SetXAxisMinValue(long p_nXm_nMinVal)
    {
      m_objWfmXAxis1.m_nMinVal	= p_nXm_nMinVal;
    }

    public void SetXAxisMaxValue(long p_nXMinPos)
    {
      m_objWfmXAxis1.m_nMaxVal	= p_nXMinPos;
    }
 
    public void SetXAxisMinPos(long p_nXMinPos)
    {
      m_objWfmXAxis1.m_nMinPos	= p_nXMinPos;
    }

    public void SetXAxisMaxPos(long p_nXMaxPos)
    {
      m_objWfmXAxis1.m_nMaxPos	= p_nXMaxPos;
    }

    public void SetXAxisCharWidth(long p_nWidth, long p_nHeight)
    {
      m_objWfmXAxis1.m_nXChar = p_nWidth;
      m_objWfmXAxis1.m_nYChar	= p_nHeight;
    }

    public void SetYAxisMinValue(double p_nYMinVal)
    {
      m_objWfmYAxis1.m_nMinVal = p_nYMinVal;
    }

    public void SetYAxisMaxValue(double p_nYMaxVal)
    {
      m_objWfmYAxis1.m_nMaxVal	= p_nYMaxVal;
    }

    public void SetYAxisMinPos(long p_nYMinPos)
    {
      m_objWfmYAxis1.m_nMinPos	= p_nYMinPos;
    }

    public void SetYAxisMaxPos(long p_nYMaxPos)
    {
      m_objWfmYAxis1.m_nMaxPos	= p_nYMaxPos;
    }

    public void SetYAxisCharWidth(long p_nWidth, long p_nHeight)
    {
      m_objWfmYAxis1.m_nXChar		= p_nWidth;
      m_objWfmYAxis1.m_nYChar		= p_nHeight;
    }

    /// <summary>
    /// An empty or reversed range gets zero start and interval but is still flagged valid. The call
    /// order matters: SetStart and SetMinorInterval both read the major interval that
    /// SetMajorInterval stores.
    /// </summary>
    public void SetIntervals(ref AutoAxis.WaveformAxis1 p_objAxis)
    {
      if		(p_objAxis.m_nMinVal >= p_objAxis.m_nMaxVal)
      {
        p_objAxis.m_nMajorStart 	= 0;
        p_objAxis.m_nMajorInterval = 0;
        p_objAxis.m_bValidData		= true;
        return;
      }
      double dSize = MinimumInterval(ref p_objAxis);
      SetMajorInterval(ref p_objAxis, dSize);
      SetStart(ref p_objAxis);
      SetMinorInterval(ref p_objAxis);
      p_objAxis.m_bValidData = true;
    }

    /// <summary>
    /// Rounds the minimum spacing up to a round step. For 0.37 the exponent is -1 and the mantissa
    /// 3.7, which becomes 5, giving 0.5. A mantissa of 2.3 becomes 25 with the exponent one lower
    /// (2.5), and 6 becomes 1 with the exponent one higher (10).
    /// </summary>
    public void SetMajorInterval(ref AutoAxis.WaveformAxis1 p_objAxis, double p_nInterval)
    {
      int nBasicExp		= 0;

      nBasicExp = ScaleExponent(p_nInterval);
      p_nInterval = Exponate(ref p_nInterval, -nBasicExp);

      if			(p_nInterval < 2.0)
          p_nInterval = 2;
      else if (p_nInterval < 2.5)				
      {
          p_nInterval = 25;
          --nBasicExp;
      }
      else if (p_nInterval < 5.0)
          p_nInterval = 5;
      else								
      {
          p_nInterval = 1;
          ++nBasicExp;
      }

      p_objAxis.m_nMajorInterval = Exponate(ref p_nInterval, nBasicExp);

      // Integer division truncates toward zero, so an exponent of 2 leaves the count unchanged and
      // -3 adds one; the value is adjusted from what was stored before rather than assigned.
      p_objAxis.m_nDecimals = p_objAxis.m_nDecimals - nBasicExp/3;
      p_objAxis.m_nExponent = nBasicExp + p_objAxis.m_nDecimals;
    }

    public void SetMinorInterval(ref AutoAxis.WaveformAxis1 p_objAxis)
    {
      double dMinorInterval = 0;
      double dMinInterval   = 0;
      int nIndex = 0;
      int[] nMinSize = {1, 2, 4, 5, 10};
    
      // The major spacing in pixels; RealValue maps the chosen pixel width back to data units, and
      // Abs keeps both positive when a range runs backwards.
      dMinInterval          = System.Math.Abs(PixelValue(p_objAxis.m_nMajorInterval, p_objAxis));

      if (p_objAxis.m_nStyle == Const.Y_AXIS)
        dMinorInterval      = dMinInterval / Const.VMINORSPACE;
      else
        dMinorInterval      = dMinInterval / Const.HMINORSPACE;

      if (nIndex == -1)
        nIndex			= 0;
      dMinorInterval		= dMinInterval / nMinSize[nIndex];
      p_objAxis.m_nMinorInterval = System.Math.Abs(RealValue(dMinorInterval, p_objAxis));
    }

    /// <summary>
    /// Estimates, in data units, the smallest spacing at which labels fit. A Y label needs 1.5
    /// character heights. An X label needs the larger base-10 magnitude of the two ends, less the
    /// half-range exponent, plus HPAD characters. For example, 0..1000 over 400 pixels with 8-pixel
    /// characters gives nGap 2 and magnitude 3, so ceil(1)+6.5 = 7.5 characters, which is 60 pixels
    /// or 150 in data units.
    /// </summary>
    public double MinimumInterval(ref AutoAxis.WaveformAxis1 p_objAxis)
    {
      int nGap		= 0;
      double dResult	= 0.0;
      double dSize	= 0.0;

      nGap		= ScaleExponent((p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal)/2.0);
    
      if (p_objAxis.m_nStyle == Const.Y_AXIS)
        dSize	= 1.5 * p_objAxis.m_nYChar;
      else 
      {
        // Horizontal Axis
        if (p_objAxis.m_nMinVal == 0)
          dSize = 1;
        else
          dSize	= System.Math.Abs(System.Math.Log10(System.Math.Abs(p_objAxis.m_nMinVal)));

        if (p_objAxis.m_nMaxVal == 0)
          dSize	= MaxValue(dSize, 1);
        else
          dSize	= MaxValue(dSize, System.Math.Abs(System.Math.Log10(System.Math.Abs(p_objAxis.m_nMaxVal))));

        dSize = System.Math.Ceiling(dSize - nGap);
        dSize += Const.HPAD;
        dSize *= p_objAxis.m_nXChar;
      }

      dSize = RealValue(dSize, p_objAxis);
      dResult = System.Math.Abs(dSize);//in case of negative

      return dResult;
    }

    public double MaxValue(double p_nValue1, double p_nValue2)
    {
      double dResult	= 0;

      dResult		= p_nValue1 > p_nValue2 ? p_nValue1 : p_nValue2; 
      return dResult;
    }

    /// <summary>
    /// Converts a pixel distance to a data distance without offset: 60 pixels on a 400-pixel axis
    /// spanning 1000 gives 150. The pixel span is cast to int, and a zero span returns 0.
    /// </summary>
    public double RealValue(double p_nValue, AutoAxis.WaveformAxis1 p_objAxis)
    {
      int nCoordinate	= 0;
      double dResult1	= 0.0;

      nCoordinate	= (int)(p_objAxis.m_nMaxPos - p_objAxis.m_nMinPos);

      if (nCoordinate != 0)
          dResult1	= p_nValue * (p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal) / nCoordinate;
      else
          dResult1	= 0;

      return(dResult1);
    }

    /// <summary>
    /// Returns e such that |value| / 10^e falls in [1,10), for example 0.0031 gives -3 and 3100
    /// gives 3. An exact power of ten above 1 lands on mantissa 1 with the exponent one higher. A
    /// zero input returns 0.
    /// </summary>
    private int ScaleExponent(double p_nValue)
    {
      int nResult	= 0;
      double dResult	= 0.0;

      dResult		= System.Math.Abs(p_nValue);

      while (dResult > 1)
      {
        dResult /= 10;
        ++nResult;
      }

      while (dResult < 1 && dResult > 0)
      {
        dResult *= 10;
        --nResult;
      }
      return nResult;
    }

    private void SetStart(ref AutoAxis.WaveformAxis1 p_objAxis)
    {
      int nExponent 	= 0;
      int nOffset	= 0;
      double nOffVal	= 0.0;

      nExponent = (int)(System.Math.Ceiling(System.Math.Log10(p_objAxis.m_nMajorInterval)));
      nOffset = -nExponent;
      // Exponate scales its ref argument in place, so the minimum is saved here and restored right
      // after.
      nOffVal = p_objAxis.m_nMinVal;
      p_objAxis.m_nMajorStart 	= (System.Math.Floor(Exponate(ref p_objAxis.m_nMinVal, nOffset)));
      p_objAxis.m_nMinVal = nOffVal;
      p_objAxis.m_nMajorStart 	= Exponate(ref p_objAxis.m_nMajorStart, nExponent);

      // With interval 200 and minimum -130, the power is 1000 and the floor -1000, and stepping up
      // stops at 0, the first tick at or above the minimum.
      while (p_objAxis.m_nMajorStart < p_objAxis.m_nMinVal)
        p_objAxis.m_nMajorStart += p_objAxis.m_nMajorInterval;
    }

    /// <summary>
    /// Scales by ten one step at a time and writes the result back into the caller's variable as
    /// well as returning it.
    /// </summary>
    private double Exponate(ref double p_nMantissa, int p_nExponent)
    {
      double dResult = 0.0;

      for (; p_nExponent > 0; --p_nExponent)
        p_nMantissa *= 10;

      for (; p_nExponent < 0; ++p_nExponent)
        p_nMantissa /= 10;

      dResult = p_nMantissa;
      return (dResult);
    }

    /// <summary>
    /// The reverse of RealValue: a data distance becomes a pixel distance; a zero data span returns
    /// 0.
    /// </summary>
    private double PixelValue(double l_nValue, AutoAxis.WaveformAxis1 p_objAxis)
    {
      double dVoltDiff 	= 0.0;
      double dResult		= 0.0;

      dVoltDiff			= p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal;

      if (dVoltDiff != 0)
          dResult		= l_nValue * (p_objAxis.m_nMaxPos - p_objAxis.m_nMinPos) / dVoltDiff;
      else
          dResult		= 0;

      return(dResult);
    }

    /// <summary>
    /// 250 on a 0..1000 axis drawn over 100..500 lands at 250*400/1000 + 100 = 200.
    /// </summary>
    public double ScaledPixel(double p_nValue, AutoAxis.WaveformAxis1 p_objAxis)
    {
      double dVoltDiff	= 0;
      double dResult		= 0;

      dVoltDiff			= p_objAxis.m_nMaxVal - p_objAxis.m_nMinVal;

      if (dVoltDiff != 0)
          dResult = ((p_nValue - p_objAxis.m_nMinVal)
          * (p_objAxis.m_nMaxPos - p_objAxis.m_nMinPos) / dVoltDiff)
          + p_objAxis.m_nMinPos;
      else
          dResult = 0;

      return(dResult);
    }

    /// <summary>
    /// The reverse of ScaledPixel, so position 200 on that axis gives back 250.
    /// </summary>
    public double ScaledReal(double p_nValue, AutoAxis.WaveformAxis1 p_objWfmAxis)
    {
      int nCoordinate		= 0;
      double dResult1		= 0;

      nCoordinate = (int)(p_objWfmAxis.m_nMaxPos - p_objWfmAxis.m_nMinPos);

      if (nCoordinate != 0)
          dResult1 = ((p_nValue - p_objWfmAxis.m_nMinPos)
          * (p_objWfmAxis.m_nMaxVal - p_objWfmAxis.m_nMinVal) / nCoordinate)
          + p_objWfmAxis.m_nMinVal;
      else
          dResult1	= 0;

      return(dResult1);
    }

    /// <summary>
    /// Zero, magnitudes below 1e-12 and magnitudes above 9.999e14 fall back to format "0", base 1
    /// and a blank unit. Otherwise the decade picks all three outputs: 0.0031 has exponent -3 and
    /// gives 'm', base 0.001 and "0.00" (3.10), while 31000 gives 'k', 1000 and "0.0" (31.0).
    /// </summary>
    public void LabelFormat(ref double l_nVoltValue, ref double p_nBaseValue, 
      ref string p_sFormat, ref string p_sUnitsString)
    {
      int nExpIndex	= 0;
      double dExpIndex	= 0.0;

      p_sUnitsString  = " ";
      p_sFormat	= "";

      if			(l_nVoltValue == 0)
        {p_sFormat = "0"; p_sUnitsString = " "; p_nBaseValue = 1; return;}

      dExpIndex 	= System.Math.Abs(l_nVoltValue);

      if			(dExpIndex < 0.000000000001)
        {p_sFormat = "0"; p_sUnitsString = " "; p_nBaseValue = 1; return;}

      if (dExpIndex > 9.999e+14)
        {p_sFormat = "0"; p_sUnitsString = " "; p_nBaseValue = 1; return;}

      nExpIndex = ScaleExponent(l_nVoltValue);

      GetUnitsString(nExpIndex, ref p_sUnitsString);

      GetBaseValue(nExpIndex, ref p_nBaseValue);

      GetFormatString(nExpIndex, ref p_sFormat);
    }

    private void GetBaseValue(int p_nExpIndex, ref double p_nBaseVlaue)
    {
      double dResult  = 0;

      p_nBaseVlaue = 0;
      // Floor instead of integer division makes negative exponents round down, so -1 gives 10^-3
      // rather than 10^0.
      dResult = System.Math.Floor((double)p_nExpIndex / 3);
      dResult *= 3;
      p_nBaseVlaue = System.Math.Pow(10, dResult);
    }

    private void GetUnitsString(int p_nExpIndex, ref string p_sUnits)
    {
      int nExponent 	= 0;
      string sTemp		= "";

      if (p_nExpIndex < 0)
      {
        sTemp = "pppnnnuuummm";
        // Counting back from the end of the table, -1..-3 select 'm', -4..-6 'u', and so on down
        // to 'p' for -10..-12.
        nExponent = sTemp.Length + p_nExpIndex;
      }
      else
      {
        sTemp = "   kkkMMMGGGTTT";
        // The exponent indexes directly, so exponents 0..2 select a blank and 3..5 select 'k'.
        // Exponents at or beyond the table give an empty unit.
        nExponent = p_nExpIndex;
      }

      if  (nExponent < sTemp.Length)
        p_sUnits = System.Convert.ToString(sTemp[nExponent]);
      else
        p_sUnits = "";
    }

    private void GetFormatString(int p_nExpIndex, ref string p_sFormat)
    {	
      p_sFormat 		= " ";

      // Adding 12 keeps the dividend non-negative for exponents down to -12, because C#'s % gives
      // a negative remainder for a negative dividend.
      switch ((p_nExpIndex + 12) % 3)
      {
        case 0:
          p_sFormat 	= "0.00";
          break;
        case 1:
          p_sFormat 	= "0.0";
          break;
        case 2:
          p_sFormat 	= "0";
          break;
        default:
          break;
      }
    }

		/// <summary>
		/// As a struct it is copied on assignment and when passed by value, so the interval
		/// routines take it by ref while the conversion helpers only read it.
		/// </summary>
		public struct WaveformAxis1
		{
			public bool m_bValidData;
			public int m_nStyle;
			public long m_nXChar;
			public long m_nYChar;
			public int m_nExponent;
			public int m_nDecimals;
			public double m_nMajorStart;
			public double m_nMajorInterval;
			public double m_nMinorInterval;
			public double m_nMinVal;
			public double m_nMaxVal;
			public long m_nMinPos;
			public long m_nMaxPos;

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
		}// end of WaveformAxis1

	} // end of AutoAxis
} // end of namespace PreviewComponent
