/*
 * Parses, stores and cross-checks the parameters of a waveform that a user types as text into
 * Windows Forms controls. Each Set method turns one text value, often with a metric suffix such as
 * k, M, m or u, into a protected field. On failure it returns false with a message shaped
 * "code:\ntext". The Is methods then compare fields that are already stored, so the values they
 * depend on must be set first. The function name stored by SetFunction picks the formula that
 * derives total points from cycles, points per cycle, sampling rate, duration, time delay or tone
 * spacing. Key press handlers filter typed characters through KeyPressEventArgs.Handled, and a
 * last group checks grid cell text and turns suffixed strings into numbers, the reverse of
 * FormatValue.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	///  Validation Utility class. Contains methods to validate the data that is input from the user
	///</summary> 
	public class ValidateUtil
	{
		#region Member Variable Declaration

		/// <summary>
		/// Amplitude is the full span between the limits: CalcMaxMinVoltage puts half of it above
		/// the offset and half below.
		/// </summary>
		protected	double		m_nAmplitude;
		/// <summary>
		/// The min and max voltages match amplitude and offset only after CalcMaxMinVoltage or
		/// CalcAmplitudeOffset runs; the setters for either pair do not update the other pair.
		/// </summary>
		protected	double		m_nMinVoltage;
		protected	double		m_nMaxVoltage;
		protected	double		m_nOffset; 
		protected	double		m_dbFrequency; 
		protected	double		m_dbSamplingRate; 
		/// <summary>
		/// Points per cycle is a double, so fractional values are kept; the product with the cycle
		/// count is rounded to the nearest whole number when total points are derived.
		/// </summary>
		protected	double		m_nPointsPerCycle; 
		protected	long		m_nCycles; 
		protected	double		m_nPhase; 
		/// <summary>
		/// Total points are rewritten by SetTotalNumOfPoints, SetPointPerCycleValue, SetCycleValue,
		/// GetTotalNumOfPoints and CalculateTotalPoints, and most cross-checks read them, so the
		/// value depends on which of these ran last.
		/// </summary>
		protected	long		m_nTotalPoints; 
		protected	double		m_dbDutyCycle; 
		protected	long		m_nRiseTime; 
		protected	long		m_nFallTime; 
		/// <summary>
		/// Delay is held as a double, but the pulse checks add it to pulse width, rise time and
		/// fall time and compare the sum with total points, so there it counts points.
		/// </summary>
		protected	double		m_nDelay; 
		/// <summary>
		/// Time delay is multiplied by the sampling rate and the cycle count to give a number of
		/// points, both in SetTimeDelayValue and in the Lorentz total-points formula.
		/// </summary>
		protected	double		m_nTimeDelay; 
		protected	long		m_nPulseWidth; 
		protected	int			m_nNumOfZeroCrossings; 
		protected	double		m_dbDampFactor; 
		protected	double		m_dbHalfWidth; 
		protected    double      m_dbStartFrequency;
		protected    double		m_dbEndFrequency; 
		/// <summary>
		/// Both SetDurationValue, which accepts suffixes, and SetTimeDurationValue, which does not,
		/// write this field; whichever ran last decides its value.
		/// </summary>
		protected	double		m_dbDuration; 
		protected	double		m_dbToneSpacing;
		/// <summary>
		/// Scratch value for the key press handlers; each handler reloads it from the last
		/// character of the current text before testing it.
		/// </summary>
		protected   char        m_cPrev;
		/// <summary>
		/// The switches and if-chains below match this name exactly and case-sensitively; a name
		/// they do not list leaves total points unchanged.
		/// </summary>
		protected	string		m_sSelFunction;
		/// <summary>
		/// Padding factor; SetPaddFactor keeps it at zero or above.
		/// </summary>
		protected    long       m_nPaddFactor;
		protected    InstrumentSpec m_objInstSpec = new InstrumentSpec();
		/// <summary>
		/// SetInstrumentSpec reads text values from indexes 1 through 8 of this array; this class
		/// does not read index 0.
		/// </summary>
		protected    string[]   m_aInstDetails;
		/// <summary>
		/// SetInstrumentSpec fills these limits, and SetTimeDelayValue reads MaxPTS. The field has
		/// no initializer here, so it has to be assigned before those calls.
		/// </summary>
		public		ArbInstSpec m_objArbInstSpec;
        public TourbillonInstSpec m_objTourbillonInstSpec;
        protected	string		m_sErrCode;
		/// <summary>
		/// When true, total points are not recomputed and the time delay memory check is skipped,
		/// so m_nTotalPoints keeps whatever value was set last.
		/// </summary>
		protected   bool        IsTourbillon;
		protected	string		m_sInstrumentName;
		protected   double      m_dbRepeatFrequency=0;
		public      bool        m_bBasicMode = true;

		#endregion


		/// <summary>
		/// Converts the input string into long value.
		/// This function will be used to get the String which is converted ie., "M","K" "m"
		/// </summary>
		/// <param name="p_sDataStr">String value input by user.
		/// Input double value may be suffixed with units like "M","K" for mega, kilo and "m" for milli</param>
		/// <returns>Long value</returns>
		private long GetConvertedValue(string p_sDataStr)
		{
			// The input must not be empty: with length zero the Substring calls below throw before
			// any try block. Callers such as SetTotalNumOfPoints test the length first.
			int nLen = p_sDataStr.Length;
			// Splits the text into a number part and a last character, which is then tested as a
			// unit suffix.
			string sData = p_sDataStr.Substring(0,nLen-1);
			string sZero = p_sDataStr.Substring(nLen-1);
			long nValue = 0;
			// Only these letters count as suffixes; any other last character sends the whole text
			// to the plain conversion in the else branch.
			if((sZero == "M")  || (sZero == "K")  || (sZero == "G")  || (sZero == "T") || (sZero == "m") || (sZero == "u") || (sZero == "n" || (sZero == "k")))
			{
				try
				{                   
					// Exceptions from a malformed number part are caught below, and the method
					// then returns 0 instead of throwing; SetTotalNumOfPoints turns that 0 into
					// its "enter a value" message.
					double value = Convert.ToDouble (sData);
					switch(sZero) 
					{
						case "K":
							// Adding 0.5 before Floor rounds positive values to the nearest
							// integer: "2.5K" gives 2500.5, floored to 2500, and "1.2345K" gives
							// 1235.
							nValue = (long)Math.Floor(value*1000+0.5);
							break;
						case "k":
							nValue = (long)Math.Floor(value*1000+0.5);
							break;
						case "M":
							nValue = (long)Math.Floor(value*1000000+0.5);
							break;
						case "G":
							nValue = (long)Math.Floor(value*1000000000+0.5);
							break;
						case "T":
							nValue = (long)Math.Floor(value*1000000000000+0.5);
							break;
						case "m":
							// Dividing makes small inputs round to zero: "1.5m" gives 0.0015 +
							// 0.5, floored to 0.
							nValue = (long)Math.Floor(value/1000+0.5);
							break;
						case "u":
							nValue = (long)Math.Floor(value/1000000+0.5);
							break;
						case "n":
							nValue = (long)Math.Floor(value/1000000000+0.5);
							break;
						case "p":
							nValue = (long)Math.Floor(value/1000000000000+0.5);
							break;
					}
					
				}
				catch
				{
					System.Diagnostics.Trace.WriteLine("Exception in Getconverted value validateutil");
				}
				return nValue;
			}
			else
			{
				try
				{
					// Without a suffix the double is cast straight to long, which truncates toward
					// zero instead of rounding: "2.7" gives 2, while "2.7K" gives 2700.
					nValue = (long)Convert.ToDouble(p_sDataStr);
				}
				catch
				{
					System.Diagnostics.Trace.WriteLine("Exception in Getconverted value validateutil");
				}
				return nValue;
			}
		}

		/// <summary>
		/// This function is used to deformat the string value into double value. 
		/// This function will be used to get the String which is converted ie., "M","K" "m"
		/// </summary>
		/// <param name="p_sDataStr">String value input by user.
		/// Input double value may be suffixed with units like "M","K" for mega, kilo and "m" for milli</param>
		/// <returns>Double value</returns>
		public	double GetDeFormattedValue(string p_sDataStr)
		{
			// Works like GetConvertedValue but keeps the fractional result and has no try block,
			// so malformed text throws to the caller. Every Set method that calls it wraps the
			// call in its own try and turns the exception into the 1202 message.
			int nLen = p_sDataStr.Length;
			string sData = p_sDataStr.Substring(0,nLen-1);
			string sZero = p_sDataStr.Substring(nLen-1);
			double nValue;
			if((sZero == "M")  || (sZero == "K")  || (sZero == "G") || (sZero == "m") || (sZero == "u") || (sZero == "n" || (sZero == "p") || (sZero == "k")))
			{                   
				nValue = Convert.ToDouble (sData);
				switch(sZero) 
				{
					case "K":
						// Examples: "2.5M" gives 2500000, "10m" gives 0.01 and "47n" gives
						// 4.7E-08.
						nValue *= 1000;
						break;
					case "k":
						nValue *= 1000;
						break;
					case "M":
						nValue *= 1000000;
						break;
					case "G":
						nValue *= 1000000000;
						break;
					case "m":
						nValue /= 1000;
						break;
					case "u":
						nValue /= 1000000;
						break;
					case "n":
						nValue /= 1000000000;
						break;
					case "p":
						nValue /= 1000000000000;
						break;
				}
				return nValue;
			}
			// Without a recognised suffix the whole text must parse as a number, which also allows
			// a leading sign in the current culture's number format.
			nValue = Convert.ToDouble(p_sDataStr);
			return nValue;
		}

		/// <summary>
		/// This function returns the double value based on the units and number of digits to be seen
		/// </summary>
		/// <param name="p_ndataValue">double value which is to be formatted.</param>
		/// <returns>String value of the formatted double</returns>
		public string FormatValue(double p_ndataValue)
		{
			// i ends as the decimal exponent of the input, and that exponent picks both the suffix
			// letter and the power of ten to divide or multiply by.
			int i = 0;
			int nUnits = 0;
			string sUnit="";
			int nBitWidth = 0;
			double m_dbPow;
			double dValue = p_ndataValue;
			double dbData = p_ndataValue;
			string sData="";
			// Index 12 + i gives the suffix for a non-negative exponent i. The fifteen leading
			// spaces cover exponents 0 to 2, which get no suffix, and three each of k, M, G and T
			// follow for exponents 3 to 14.
			string sCheck="               kkkMMMGGGTTT";
			try
			{	
				if(dValue!=0)
				{
					// The exponent comes from the magnitude while dbData keeps the sign, so -2500
					// comes out as "-2.5k".
					dValue = Math.Abs(dValue);
					// These two loops bring the magnitude into the range from 1 up to 10 while
					// counting shifts. 2500 is divided four times to 0.25 and multiplied once back
					// to 2.5, which leaves i = 3; 0.0025 is multiplied three times to 2.5, which
					// leaves i = -3. An input of exactly 1 leaves i at 0.
					while (dValue > 1)
					{
						dValue = dValue/10;
						i++;
					}
					while (dValue < 1)
					{
						dValue = dValue * 10;
						i--;
					}
					if (i < 0)
					{
						// Negative exponents count back from the end of this table: exponents -1
						// to -3 pick m, -4 to -6 pick u, -7 to -9 pick n and -10 to -12 pick p.
						sCheck = "pppnnnuuummm";
						sUnit = sCheck.Substring(sCheck.Length+i,1);
						if(sUnit == "m")
						{
							nUnits = 3;
						}
						else if(sUnit == "u")
						{
							nUnits = 6;
						}
						else if(sUnit == "n")
						{
							nUnits = 9;
						}
						else if(sUnit == "p")
						{
							nUnits = 12;
						}
						// Multiplying by 10^nUnits rescales the value into the suffix's unit:
						// 0.0025 × 1000 = 2.5, shown as "2.5m", and 0.00025, with exponent -4,
						// picks u and becomes "250u".
						m_dbPow = Math.Pow(10,nUnits);

						dbData = dbData * (m_dbPow);
						// Rounding to four decimals limits the digits shown, so 0.00123456 becomes
						// 1.23456 and then "1.2346m".
						dbData = Math.Round(dbData,4);
						sData = dbData.ToString ();

					}
					else
					{
						nBitWidth = i;
						if((nBitWidth+12)<=sCheck.Length)
						{
							sUnit = sCheck.Substring(nBitWidth+12,1);
							// Integer division floors the exponent to a multiple of three, so
							// exponents 3, 4 and 5 all divide by 1000: 25000 has exponent 4 and
							// becomes "25k".
							nUnits = nBitWidth/3;
							nUnits *= 3;
							m_dbPow = Math.Pow(10,nUnits);
							dbData = dbData / (m_dbPow);
							dbData = Math.Round(dbData,4);
						}
						else
						{
							// Beyond the table's range the last letter, T, is used with a fixed
							// divisor of 10^12.
							sUnit = sCheck.Substring(sCheck.Length-1,1);
							m_dbPow = Math.Pow(10,12);
							dbData = dbData / (m_dbPow);
							dbData = Math.Round(dbData,4);
						}

						// Every branch of this switch yields the text of the rounded dbData.
						switch ((nBitWidth+11)/3)
						{
							case 3:
								sData = dbData.ToString ();
								break;
							case 4:
								sData = string.Format(dbData.ToString (),"0");
								break;
							case 5:
								sData = string.Format(dbData.ToString(),"0.000");
								break;
							case 6:
								sData = string.Format(dbData.ToString(),"0.000000");
								break;
							case 7:
								sData = string.Format(dbData.ToString(),"0.000000000");
								break;
							case 8:
								sData = string.Format(dbData.ToString(),"0.000000000000");
								break;
							default:
								sData = dbData.ToString ();
								break;
						}
					}
				}
				// After the loops a non-zero input leaves dValue between 1 and 10, so this branch
				// runs only for zero input, which is returned as "0" with no suffix.
				if(dValue == 0)
				{
					sData = dbData.ToString ();
				}

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in FormatValue in ValidateUtil");
			}
			// Exponents 0 to 2 pick a space from the table, so the number is returned alone: 250
			// gives "250". Other exponents append their letter, so 2500000 gives "2.5M".
			if (sUnit == " ")
			{
				return sData;
			}
			else
			{
				return sData + sUnit;
			}
		}

		/// <summary>
		/// This function is used to set the frequency value
		/// </summary>
		/// <param name="p_sFreqValue"> Frequency Value input by the user</param>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public bool SetFrequencyValue(string p_sFreqValue,out string errMessage)
		{
			// Messages start with a numeric code and a newline: 1201 marks missing or zero input
			// and 1202 marks text that does not parse.
			string  strFreqValue = p_sFreqValue;
			int length=strFreqValue.Length;
			try
			{	
				// Empty text, a lone "0" or ".", and a bare suffix letter are refused before
				// conversion, so they report 1201 instead of failing the parse with 1202.
				if(length==0 || strFreqValue==null  || strFreqValue=="0" || strFreqValue=="." || strFreqValue=="M" || strFreqValue=="K" || strFreqValue=="G" || strFreqValue =="m" || strFreqValue=="k")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				m_dbFrequency = GetDeFormattedValue(strFreqValue); 
				// Text such as "0.0" or "0k" gets past the checks above and converts to 0; this
				// test gives it the same 1201 message.
				if(m_dbFrequency==0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message+ "Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Follows the rules of SetFrequencyValue but writes m_dbStartFrequency, which
		/// IsStartFrquencyValid, IsEndFrquencyValid and IsToneSpacingValid later compare with
		/// m_dbEndFrequency.
		/// </summary>
		public bool SetStartFrequencyValue(string p_sFreqValue,out string errMessage)
		{
			string  strFreqValue = p_sFreqValue;
			int length=strFreqValue.Length;
			try
			{	
				if(length==0 || strFreqValue==null  || strFreqValue=="0" || strFreqValue=="." || strFreqValue=="M" || strFreqValue=="K" || strFreqValue=="G" || strFreqValue =="m" || strFreqValue=="k")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				m_dbStartFrequency = GetDeFormattedValue(strFreqValue); 
			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message+ "Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			if(m_dbStartFrequency==0)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}

			errMessage = "";
			return true;
		}

		/// <summary>
		/// Counterpart that writes m_dbEndFrequency. IsEndFrquencyValid later requires it to be
		/// above the start frequency and at most half the sampling rate.
		/// </summary>
		public bool SetEndFrequencyValue(string p_sFreqValue,out string errMessage)
		{
			string  strFreqValue = p_sFreqValue;
			int length=strFreqValue.Length;
			try
			{	
				if(length==0 || strFreqValue=="0" || strFreqValue=="." || strFreqValue=="M" || strFreqValue=="K" || strFreqValue=="G" || strFreqValue =="m" || strFreqValue=="k")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				m_dbEndFrequency = GetDeFormattedValue(strFreqValue); 
			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message+ "Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			if(m_dbEndFrequency==0)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// This function is used to set Amplitude value.
		/// </summary>
		/// <param name="p_sAmpValue"></param>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public bool SetAmplitudeValue(string p_sAmpValue,out string errMessage)
		{
			string  strAmpValue = p_sAmpValue;
			int length = strAmpValue.Length;
			try
			{
				
				// Only a lone m, u or "." is refused up front. Other text goes to
				// GetDeFormattedValue, which also accepts k, M and the other suffixes, as well as
				// a leading minus sign.
				if(length==0 || strAmpValue=="m" || strAmpValue=="u" || strAmpValue==".")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				// No range is checked here; IsAmplitudeValid is the separate hook for limits and
				// returns true in this class.
				m_nAmplitude = GetDeFormattedValue(strAmpValue); 
				if(m_nAmplitude==0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message +"Standard Waveform");
				errMessage ="1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// This function is used to set Offset value.
		/// </summary>
		/// <param name="p_sOffsetValue"></param>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public bool SetOffsetValue(string p_sOffsetValue,out string errMessage)
		{
			// Zero and negative offsets are valid; only empty text, "." and a lone "-" are refused
			// up front.
			string strOffsetValue = p_sOffsetValue;
			int length = strOffsetValue.Length;
			try
			{
				if(length==0 || strOffsetValue=="." || strOffsetValue==null || strOffsetValue=="-")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

				string sData = strOffsetValue.Substring(0,length-1);
				string sZero = strOffsetValue.Substring(length-1);
				double dbData;
				if((sZero == "u") || (sZero == "m") )
				{
					dbData = Convert.ToDouble(sData);
					if(sZero == "u")
					{
						dbData /= 1000000;
					}

					else if(sZero=="m")
					{
						dbData /= 1000;	
					}


					// The suffixed branch returns directly and skips the plain conversion below.
					m_nOffset = (double)dbData;
					errMessage = "";
					return true;
				}
				m_nOffset = Convert.ToDouble(strOffsetValue); 
			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message +"Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;		
		}

		/// <summary>
		/// Handles suffixes like SetOffsetValue, limited to u and m. IsMaxMinValid later checks the
		/// two limits together, and CalcAmplitudeOffset can turn them into amplitude and offset.
		/// </summary>
		public bool SetMaxVoltage (string p_sMaxVoltage, out string errMessage)
		{
			string strMaxVoltage = p_sMaxVoltage;
			int length = strMaxVoltage.Length;
			try
			{
				if(length==0 || strMaxVoltage=="." || strMaxVoltage=="m" || strMaxVoltage=="u")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

				string sData = strMaxVoltage.Substring(0,length-1);
				string sZero = strMaxVoltage.Substring(length-1);
				double dbData;
				if((sZero == "u") || (sZero == "m") )
				{
					dbData = Convert.ToDouble(sData);
					if(sZero == "u")
					{
						dbData /= 1000000;
					}
					else if(sZero == "m")
					{
						dbData /= 1000;
					}

					m_nMaxVoltage = (double)dbData;
					errMessage="";
					return true;
				}
				m_nMaxVoltage = Convert.ToDouble(strMaxVoltage);

			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message+"Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Mirror of SetMaxVoltage for the lower limit; a negative value such as "-500m" converts
		/// to -0.5.
		/// </summary>
		public bool SetMinVoltage (string p_sMinVoltage , out string errMessage)
		{
			string strMinVoltage = p_sMinVoltage;
			int length = strMinVoltage.Length;
			try
			{
				if(length==0 || strMinVoltage=="." || strMinVoltage=="m" || strMinVoltage=="u" || strMinVoltage=="null")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

				string sData = strMinVoltage.Substring(0,length-1);
				string sZero = strMinVoltage.Substring(length-1);
				double dbData;
				if((sZero == "u") || (sZero == "m") )
				{
					dbData = Convert.ToDouble(sData);
					if(sZero == "u")
					{
						dbData /= 1000000;
					}
					else if(sZero == "m")
					{
						dbData /= 1000;
					
					}

					m_nMinVoltage  = (double)dbData;
					errMessage="";
					return true;
				}
				m_nMinVoltage = Convert.ToDouble(strMinVoltage);
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message+"Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Accepts plain numbers only, with no suffix, within 1 to 99.9 inclusive: "0.5" and "100"
		/// give 1236, while "50" is stored.
		/// </summary>
		public bool SetDutyCycleValue(string p_sData,out string p_sErrMessage)
		{
			string dutyCycle = p_sData;
			try
			{
				if(dutyCycle.Length==0)
				{
					p_sErrMessage = "1201:\nenter a value";
					return false;
				}
				double dbData = Convert.ToDouble(dutyCycle);
				if(dbData <1 || dbData > 99.9)
				{
					p_sErrMessage = "1236:\nvalue range 1 - 99.9 ";
					return false;
				}
				m_dbDutyCycle = dbData;
			}	
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message +"Standard Waveform");
				p_sErrMessage = "Invalid Value";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		/// <summary>
		/// Pulse width must be a whole number of points. It is checked against the delay and total
		/// points already stored, so those need to be set before this call.
		/// </summary>
		public bool SetPulseWidthValue(string p_sPulseWidth,out string p_sErrMessage)
		{
			string sPulseWidth = p_sPulseWidth;
			try
			{
				if(sPulseWidth.Length==0)
				{
					p_sErrMessage = "1201:\nenter a value";
					return false;
				}
				long nValue = Convert.ToInt64(sPulseWidth);
				// Example: with 1000 total points and a delay of 200, a width of 800 reaches
				// exactly 1000 and is accepted, but 801 is refused.
				if(nValue + m_nDelay > m_nTotalPoints)
				{
					p_sErrMessage = "1249:\nHalf Width + Delay > Total Points\nThe value given cause the waveform to greater than total points ";
					return false;
				}
				m_nPulseWidth = nValue;
			}
			catch
			{
				p_sErrMessage = "1202:\nInvalid Value";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		/// <summary>
		/// Rise time is a whole number of points, so Convert.ToInt64 refuses a fraction such as
		/// "1.5" with 1202. Its range is checked only later, by IsRiseFallTimeValid or the square
		/// and pulse checks.
		/// </summary>
		public bool SetRiseTime(string p_sRiseTime,out string p_sErrMessage)
		{
			string sRiseTime = p_sRiseTime;
			try
			{
				if(sRiseTime.Length==0 || sRiseTime==null)
				{
					p_sErrMessage = "1201:\nenter a value";
					return false;
				}
				m_nRiseTime = Convert.ToInt64(sRiseTime);
			}
			catch
			{
				p_sErrMessage = "1202:\nInvalid Value";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		/// <summary>
		/// Same rules as SetRiseTime, for the fall time.
		/// </summary>
		public bool SetFallTime(string p_sFallTime,out string p_sErrMessage)
		{
			string sFallTime = p_sFallTime;
			try
			{
				if(sFallTime.Length==0 || sFallTime==null)
				{
					p_sErrMessage = "1201:\nenter a value";
					return false;
				}
				m_nFallTime = Convert.ToInt64(sFallTime);
			}
			catch
			{
				p_sErrMessage = "1202:\nInvalid Value";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		/// <summary>
		/// Stores any number, including values outside 0 to 360; IsPhaseValid is the separate range
		/// check, and it works on the raw text.
		/// </summary>
		public bool SetPhaseValue(string p_sPhaseValue,out string errMessage) 
		{
			string strPhase = p_sPhaseValue;
			if(strPhase.Length==0)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{
				m_nPhase = Convert.ToDouble(strPhase);
			}
			catch(Exception)
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		public bool SetTotalNumOfPoints(string p_sTotalNumOfPoints,out string errMessage)
		{
			string strPoints = p_sTotalNumOfPoints;
			// Empty text, "0" and a bare suffix letter are refused before conversion.
			if(strPoints.Length==0 || strPoints=="" || strPoints=="K" || strPoints=="M" || strPoints=="G" || strPoints=="0" || strPoints=="k")
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{
				// GetConvertedValue catches parse errors and returns 0, so text such as "abc" ends
				// with this 1201 message instead of 1202. "4K" stores 4000, and "1.5m" rounds to 0
				// and is also refused.
				m_nTotalPoints = GetConvertedValue(strPoints);
				if(m_nTotalPoints == 0 )
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch(Exception)
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		public bool SetSamplingRateValue(string p_sSamplingRateValue,out string errMessage)
		{
			string strSamplingRateValue = p_sSamplingRateValue;
			int length = strSamplingRateValue.Length;
			try
			{	
				// A lone "0" is not in this list, but it still ends as 1201 through the zero test
				// after conversion.
				if(length==0 || strSamplingRateValue==null || strSamplingRateValue=="." || strSamplingRateValue=="M" || strSamplingRateValue=="K" || strSamplingRateValue=="G" || strSamplingRateValue=="k")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				// Suffixes scale the rate: "1G" converts to 1000000000 and "500k" to 500000.
				m_dbSamplingRate = GetDeFormattedValue(strSamplingRateValue); 
				if(m_dbSamplingRate==0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message +"Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// This function is used to set the points per cycle value
		/// and recalculates the total points from the cycles.
		/// </summary>
		/// <param name="p_sPtsperCycleValue"></param>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public bool SetPointPerCycleValue(string p_sPtsperCycleValue,out string errMessage)
		{
			string  strData = p_sPtsperCycleValue;
			if(strData.Length==0 || strData=="0")
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{
				// No suffix is accepted here, so "2k" fails with 1202.
				m_nPointsPerCycle = Convert.ToDouble (strData);
				if(m_nPointsPerCycle!=0 )
				{
					// Total points are recomputed from the cycle count already stored: 3 cycles of
					// 100.4 points give 301.2, rounded to 301. If cycles have not been set,
					// m_nCycles is 0 and total points become 0.
					m_nTotalPoints = (long)Math.Floor(m_nCycles * m_nPointsPerCycle + 0.5);
				}
				else
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch(Exception )
			{
				System.Diagnostics.Trace.WriteLine("Exception in SetPointsPerCycle - validateutil");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Stores a whole number that fits in an int, negative values included;
		/// IsNumberOfZeroCrossingsValid later compares it with total points.
		/// </summary>
		public bool SetNumOfZeroCrossingValue(string p_sNumOfZeroCrossingsValue,out string errMessage)
		{
			string strNumOfZeroCrossings = p_sNumOfZeroCrossingsValue;
			if(strNumOfZeroCrossings.Length==0 || strNumOfZeroCrossings =="0")
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{
				m_nNumOfZeroCrossings = Convert.ToInt32(strNumOfZeroCrossings);
				if(m_nNumOfZeroCrossings == 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage ="";
			return true;
		}

		/// <summary>
		/// Accepts suffixes, so "10m" stores 0.01. For Sweep, duration times sampling rate gives
		/// total points, and IsDurationValid limits the duration to total points divided by
		/// sampling rate.
		/// </summary>
		public bool SetDurationValue(string p_sDurationValue,out string errMessage)
		{
			string strDurationValue = p_sDurationValue;
			int length=p_sDurationValue.Length;
			if(strDurationValue.Length==0 || strDurationValue=="0" || strDurationValue ==null || strDurationValue=="m" || strDurationValue == "u" || strDurationValue == ".")
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{
				m_dbDuration = GetDeFormattedValue(strDurationValue);
				if(m_dbDuration==0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
		
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
				errMessage = "1202:\nInvalid value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Plain number with no suffix; any non-zero value, negative ones included, is stored.
		/// </summary>
		public bool SetDampFactorValue(string p_sDampFactorValue,out string errMessage)
		{
			string strDampFactorValue = p_sDampFactorValue;
			if(strDampFactorValue.Length==0 || strDampFactorValue=="0")
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{
				m_dbDampFactor = Convert.ToDouble(strDampFactorValue);
				if(m_dbDampFactor==0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// For Multi Tone, tone spacing divides the sampling rate to give total points.
		/// IsToneSpacingValid limits it to the gap between the start and end frequencies.
		/// </summary>
		public bool SetToneSpacingValue(string p_sToneSpacingValue,out string errMessage)
		{
			string strToneSpacingValue = p_sToneSpacingValue;
			int length=strToneSpacingValue.Length;
			try
			{	
				if(length==0 || strToneSpacingValue=="0" || strToneSpacingValue==null  || strToneSpacingValue=="." || strToneSpacingValue=="M" || strToneSpacingValue=="K" || strToneSpacingValue=="G" || strToneSpacingValue =="m" || strToneSpacingValue == "k")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				m_dbToneSpacing = GetDeFormattedValue(strToneSpacingValue);
			}
			catch(Exception  e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message+ "Standard Waveform");
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			// The field has already been written at this point, so a refused zero spacing stays
			// stored as 0.
			if(m_dbToneSpacing==0)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Zero is allowed here, unlike in most setters, and no range is checked.
		/// SetPulseWidthValue, IsDelayValid and IsParametersValidForPulse compare it with point
		/// counts later.
		/// </summary>
		public bool SetDelayValue(string p_sDelayValue,out string errMessage)
		{
			string strDelayValue = p_sDelayValue;
			int length=strDelayValue.Length;
			try
			{	
				if(length==0 || strDelayValue =="m" || strDelayValue == "u" || strDelayValue==".")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				m_nDelay = GetDeFormattedValue(strDelayValue); 
			}
			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		public bool SetTimeDelayValue(string p_sTimeDelay,out string errMessage)
		{
			string strTimeDelay = p_sTimeDelay;
			int length=strTimeDelay.Length;
			try
			{	
				// A lone "0" is refused up front, but text that converts to 0, such as "0.0", gets
				// through because there is no later zero test.
				if(length==0 || strTimeDelay =="m" || strTimeDelay == "u" || strTimeDelay=="." || strTimeDelay =="0")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				// The value is stored before the memory check, so a refused delay stays in
				// m_nTimeDelay.
				m_nTimeDelay = GetDeFormattedValue(strTimeDelay); 
				if(IsTourbillon==false)
				{
					// This check runs only when IsTourbillon is false and uses the sampling rate
					// and cycles already stored. A delay of 1m at 1000000 samples per second over
					// 10 cycles gives 0.001 × 1000000 × 10 = 10000 points, which is compared with
					// MaxPTS. Any exception here is reported as 1202.
					if(((m_nTimeDelay*m_dbSamplingRate)*m_nCycles)>m_objArbInstSpec.MaxPTS)
					{
						errMessage = "1249:\nTotal Points = Delay * Sampling Rate * Cycles\nFor given delay total points exceeds maximum memory limit";
						return false;
					}
				}
			}
			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Accepts suffixes and refuses zero; IsHalfWidthValid later requires the value not to
		/// exceed the time delay.
		/// </summary>
		public bool SetHalfPulseWidthValue(string p_sHalfWidthValue,out string errMessage)
		{
			string strHalfWidthValue = p_sHalfWidthValue;
			int length=strHalfWidthValue.Length;
			try
			{	
				if(length==0 || strHalfWidthValue =="m" || strHalfWidthValue == "u" || strHalfWidthValue=="." || strHalfWidthValue=="0")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				m_dbHalfWidth = GetDeFormattedValue(strHalfWidthValue); 
				if(m_dbHalfWidth == 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}
			catch
			{
				errMessage = "1202:\nInvalid Value ";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Plain-number variant of SetDurationValue that writes the same field; "10m" fails here
		/// with 1202.
		/// </summary>
		public bool SetTimeDurationValue(string p_sTimeDurationValue, out string errMessage)
		{
			string strTimeDurationValue = p_sTimeDurationValue;
			if(strTimeDurationValue.Length==0 || strTimeDurationValue=="0" || strTimeDurationValue==null)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			try
			{           
				m_dbDuration = Convert.ToDouble (strTimeDurationValue);
				if(m_dbDuration==0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
			}

			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";	
			return true;
		}

		/// <summary>
		/// The name is stored without any check; the later switches compare it exactly with names
		/// such as "Sine" or "Multi Tone".
		/// </summary>
		public  void SetFunction(string p_sFunSelected)
		{
			m_sSelFunction = p_sFunSelected;
		}

		/// <summary>
		/// Returns success with an empty message in this class; being virtual, it can be replaced
		/// in a subclass, as can the other Is methods below that return true unconditionally.
		/// </summary>
		public virtual bool IsAmplitudeValid(out string errMessage)
		{
			errMessage="";
			return true;
		}

		public virtual bool IsMaxMinValid(out string errMessage)
		{
			// The lower bound is tested on text. The span is formatted with Convert.ToString, and
			// "0.02".CompareTo orders the two strings by the current culture. A span of 0.01 gives
			// "0.01", which sorts before "0.02", so it is refused; a span of 1 gives "1", which
			// sorts after, so it passes.
			string sp1 = System.Convert.ToString(m_nMaxVoltage - m_nMinVoltage);
			string sp2 = "0.02";
			int temp = sp2.CompareTo (sp1);
			// The numeric test refuses only a span above 2.0, so a span of exactly 2 passes.
			if(((m_nMaxVoltage-m_nMinVoltage)>2.0)|| temp>0)
			{
				errMessage = "1203:\nInvalid Amplitude  \nVoltage range supported is 20mV - 2V ";
				return false;
			}
			errMessage="";
			return true;
		}

		public virtual bool SetCycleValue(string p_sCycleValue,out string errMessage) 
		{
			string strCycleValue = p_sCycleValue;
			try
			{
				if(strCycleValue.Length == 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				// The cycle count is a whole number and is assigned before the limits below, so a
				// refused count stays stored.
				m_nCycles = Convert.ToInt64(strCycleValue);
				if(m_nCycles == 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

				// Names not listed here, such as Sweep or Multi Tone, only store the count.
				switch(m_sSelFunction)
				{
					case "Sine":
					case "Triangle":
					case "Square":
					case "Pulse":
						// Uses the points per cycle already stored, so SetPointPerCycleValue has
						// to run first for this limit to apply. 1000 points per cycle over 40000
						// cycles give 40000000, which is above 32000000 and refused.
						if((m_nPointsPerCycle*m_nCycles)>32000000)
						{
							errMessage = "1208:\nPoints per Cycle* Cycle, exceeds the maximum memory limit of the instrument";
							return false;
						}
						m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
						break;
					case "Sinc":
					case "Lorentz":
					case "Exponential Rise":
					case "Exponential Decay":
						// For these functions only the cycle count is limited, to 16000000, and
						// total points are not recomputed.
						if(m_nCycles>16000000)
						{
							errMessage = "1237:\nCycles exceeds the maximum memory limit of the instrument";
							return false;
						}
						break;
				}
			}

			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage = "";
			return true;
		}

		public virtual bool IsOffsetValid(out string errMessage)
		{
			errMessage="";
			return true;
		}

		public virtual bool IsFrequencyValid(out string errMessage)
		{
			errMessage="";
			return true;
		}

		public virtual bool IsNumberOfPointsValid(out string errMessage, out string Data)
		{
			errMessage="";
			Data="";
			return true;
		}

		public virtual bool IsPointsPerCycleValid(out string errMessage)
		{
			errMessage="";
			return true;
		}

		public virtual bool IsSamplingRateValid(out string errMessage)
		{
			errMessage="";
			return true;
		}

		/// <summary>
		/// This function is used to set the Common values to the class
		/// Frequency, Amplitude, Offset, Cycles, PointsPerCyle, Phase
		/// SR, totPts, MinVolt, MaxVolt, DutyCycle, Rise, Fall
		/// Delay,PulseWidth,NumOfZero,DampFactor,Start&EndFreq,Duration
		/// ToneSpacing
		/// </summary>
		public virtual void SetDefaultValues()
		{
		}

        /// <summary>
        /// This function checks for valid amplitude input key press.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p_nCaretPos"></param>
        public void IsValidKeyPressforAmp(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
        {
            int nCaretPos = p_nCaretPos;

            try
            {
                // At the start of the text only a digit, a backspace (character code 8) or a
                // decimal point is accepted; setting Handled to true keeps the character out of
                // the control.
                if (nCaretPos == 0)
                {
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8) || (e.KeyChar == '.'))
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else if (nCaretPos > 0)
                {
                    // Only the last character of the whole text is examined, not the one before
                    // the caret.
                    char[] arr = p_sText.ToCharArray((p_sText.Length) - 1, 1);
                    m_cPrev = arr[0];
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'm' || e.KeyChar == 'u' || e.KeyChar == 'n' || e.KeyChar == 'p') || e.KeyChar == '.' || e.KeyChar == 8)
                    {
                        if (e.KeyChar != 8)
                        {
                            // Nothing can be appended after a suffix letter: typing "5" at the end
                            // of "10m" is refused. With the caret inside the text, for example at
                            // position 1, a digit or point is accepted, so "10m" can become
                            // "150m".
                            if ((m_cPrev == 'm') || (m_cPrev == 'u') || (m_cPrev == 'n') || m_cPrev == 'p')
                            {
                                if (nCaretPos < p_sText.Length)
                                {
                                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.')
                                    {
                                        e.Handled = false;
                                        return;
                                    }
                                }
                                e.Handled = true;
                                return;
                            }
                            else if (m_cPrev == '.')
                            {
                                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'm' || e.KeyChar == 'u' || e.KeyChar == 'n' || e.KeyChar == 'p'))
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }
                            // A point is refused only right after another point. A second point
                            // elsewhere, as in "1.5.", reaches the later conversion and fails
                            // there.
                            if (m_cPrev == '.' && e.KeyChar == '.')
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception e1)
            {
                System.Diagnostics.Trace.WriteLine(e1.Message + "Standard Waveform");
            }

        }

        /// <summary>
        /// function to handle advanced waveform amplitude
        /// </summary>
        public void IsValidKeyAmp(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
        {
            // Same rules as IsValidKeyPressforAmp, but K, M, G and T also count as suffix letters,
            // so "2K" and "1.5G" can be typed.
            int nCaretPos = p_nCaretPos;

            try
            {
                if (nCaretPos == 0)
                {
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8) || (e.KeyChar == '.'))
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else if (nCaretPos > 0)
                {
                    char[] arr = p_sText.ToCharArray((p_sText.Length) - 1, 1);
                    m_cPrev = arr[0];
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'm' || e.KeyChar == 'u' || e.KeyChar == 'n' || e.KeyChar == 'p') || e.KeyChar == '.' || e.KeyChar == 8
                        || (e.KeyChar == 'K') || (e.KeyChar == 'M') || (e.KeyChar == 'G') || (e.KeyChar == 'T'))
                    {
                        if (e.KeyChar != 8)
                        {
                            // Any of the eight suffix letters closes the end of the text: nothing
                            // more can be appended after "2K".
                            if ((m_cPrev == 'm') || (m_cPrev == 'u') || (m_cPrev == 'n') || m_cPrev == 'p' || m_cPrev == 'K' || m_cPrev == 'M'
                                || m_cPrev == 'G' || m_cPrev == 'T')
                            {
                                if (nCaretPos < p_sText.Length)
                                {
                                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.')
                                    {
                                        e.Handled = false;
                                        return;
                                    }
                                }
                                e.Handled = true;
                                return;
                            }
                            else if (m_cPrev == '.')
                            {
                                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'm' || e.KeyChar == 'u' || e.KeyChar == 'n' || e.KeyChar == 'p' || e.KeyChar == 'K' || e.KeyChar == 'M' || e.KeyChar == 'G' || e.KeyChar == 'T'))
                                {
                                    e.Handled = false;
                                    return;
                                }
                            }
                            if (m_cPrev == '.' && e.KeyChar == '.')
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception e1)
            {
                System.Diagnostics.Trace.WriteLine(e1.Message + "Standard Waveform");
            }
        }

        /// <summary>
        /// This function checks for valid amplitude input key press.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p_nCaretPos"></param>
        public void IsValidKeyPressforMaxMinAmp(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos,string p_sText)
		{
			// A leading minus sign is allowed here so that negative voltage limits can be typed.
			int nCaretPos = p_nCaretPos;
			if(nCaretPos == 0  )
			{
				if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9)||(e.KeyChar==8) || (e.KeyChar=='.') || e.KeyChar=='-')
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCaretPos>0)
			{
				char[] arr = p_sText.ToCharArray((p_sText.Length)-1,1);
				m_cPrev = arr[0];
				// Apart from digits, m, u, point and backspace, a minus sign is also accepted at
				// any later position.
				if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || (e.KeyChar=='m' || e.KeyChar=='u' || e.KeyChar=='.') || e.KeyChar == 8 || e.KeyChar == '-')
				{
					if(e.KeyChar!=8)
					{
						// When the caret is at or before the end of the text, a digit takes this
						// branch and is accepted, even after m or u; a point is refused only right
						// after another point.
						if((nCaretPos <= p_sText.Length && e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || e.KeyChar=='.')
						{
							if(m_cPrev == '.' && e.KeyChar == '.')
							{
								e.Handled = true;
							}
							else
							{
								e.Handled = false;
							}
							return;
						}
						// A suffix letter cannot follow m or u.
						if(m_cPrev =='m' || m_cPrev =='u' ) 
						{
							e.Handled = true;
							return;
						}
						if((m_cPrev == '.' && e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || e.KeyChar =='m' || e.KeyChar =='u')
						{
							e.Handled = false;
							// The next call reloads m_cPrev from the text when the caret is past
							// position 0, so this assignment lasts only until then.
							m_cPrev = e.KeyChar;
							return;
						}
						if(m_cPrev == '.' && e.KeyChar == '.')
						{
							e.Handled = true;
							return;
						}
					}
					e.Handled = false;
					m_cPrev = e.KeyChar;
				}
				else
				{
					e.Handled = true;
				}
			}
		}

        /// <summary>
        /// This function checks for valid frequency input key press.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p_nCaretPos"></param>
        /// <param name="p_sText"></param>
        public void IsValidKeyPressforFreq(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
        {
            // Frequency text accepts K, M, G, k and m as suffixes. Otherwise the rules match the
            // amplitude handler: a digit or point first, nothing appended after a suffix, and no
            // point right after a point.
            int nCaretPos = p_nCaretPos;
            string sText = p_sText;

            try
            {
                if (nCaretPos == 0)
                {
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8) || (e.KeyChar == '.'))
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else if (nCaretPos > 0)
                {
                    char[] arr = sText.ToCharArray((sText.Length) - 1, 1);
                    m_cPrev = arr[0];
                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'K' || e.KeyChar == 'M' || e.KeyChar == 'G' || e.KeyChar == '.') || e.KeyChar == 8 ||
                        (e.KeyChar == 'm' || e.KeyChar == 'k'))
                    {
                        if (e.KeyChar != 8)
                        {
                            // Example: at the end of "2.5k" a "0" is refused, while with the caret
                            // at position 1 it is accepted.
                            if ((m_cPrev == 'K') || (m_cPrev == 'M') || (m_cPrev == 'G') || m_cPrev == 'm' || m_cPrev == 'k')
                            {
                                if (nCaretPos < sText.Length)
                                {
                                    if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.')
                                    {
                                        e.Handled = false;
                                        return;
                                    }
                                }
                                e.Handled = true;
                                return;
                            }
                            else if (m_cPrev == '.')
                            {
                                if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'K' || e.KeyChar == 'M' || e.KeyChar == 'G' || e.KeyChar == 'm' || e.KeyChar == 'k'))
                                {
                                    e.Handled = false;
                                    m_cPrev = e.KeyChar;
                                    return;
                                }
                            }
                            if (m_cPrev == '.' && e.KeyChar == '.')
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                        e.Handled = false;
                        m_cPrev = e.KeyChar;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Exception in IsValidKeyPressforFrequency");
            }
        }

		/// <summary>
		/// This function checks for valid duty Cycle input key press.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p_nCaretPos"></param>
		public void IsValidKeyPressforDutyCycle(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos)
		{
			// The caret position is not used. Only digits, backspace and point are accepted, so
			// signs and suffixes cannot be typed, which matches the plain conversion in
			// SetDutyCycleValue.
			if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || (e.KeyChar == 8) || (e.KeyChar == '.'))
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// This function checks for valid Damp Factor input key press.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p_nCaretPos"></param>
		public void IsValidKeyPressforDampFactor(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos)
		{
			// Same filter as the duty cycle handler: no sign and no suffix can be typed.
			if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || (e.KeyChar == 8) || (e.KeyChar == '.'))
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// This function checks for valid Offset input key press.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p_nCaretPos"></param>
		public void IsValidKeyPressforOffset(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos, string p_sText)
		{
			// Unlike the min and max handler, this one accepts a minus sign only as the first
			// character.
			int nCaretPos = p_nCaretPos;
			if(nCaretPos == 0  )
			{
				if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9)||(e.KeyChar==8) || (e.KeyChar=='.' || e.KeyChar=='-'))
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCaretPos>0)
			{
				char[] arr = p_sText.ToCharArray((p_sText.Length)-1,1);
				m_cPrev = arr[0];
				// Later characters are limited to digits, point, m, u and backspace.
				if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || (e.KeyChar=='.' || e.KeyChar=='m' || e.KeyChar == 'u') || e.KeyChar == 8)
				{
					if(e.KeyChar!=8)
					{
						// With the caret inside the text, digits and a point are accepted even
						// after a suffix; at the end of the text, a suffix blocks any further
						// character.
						if(nCaretPos < p_sText.Length)
						{
							if(e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9 || e.KeyChar=='.')
							{
								e.Handled = false;
								return;
							}
						}
						if((m_cPrev =='m') || (m_cPrev == 'u'))
						{
							e.Handled = true;
							return;
						}
						else if(m_cPrev == '.' && e.KeyChar == '.')
						{
							e.Handled = true;
							return;
						}
					}

					e.Handled = false;
					return;
				}
				else
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// This function check for valid Integer input key press.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p_nCaretPos"></param>
		public void IsValidKeyPress(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos)
		{
			// Whole positive numbers only: the first character must be 1 to 9, so a leading zero
			// or a minus sign cannot be typed, and later characters are digits or backspace.
			int nCaretPos = p_nCaretPos;
			if(nCaretPos == 0  )
			{
				if(((e.KeyChar-'0'>=1 && e.KeyChar-'0'<=9) || (e.KeyChar==8)))
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCaretPos>0)
			{
                if ((e.KeyChar - '0' >= 0 && e.KeyChar - '0' <= 9) || (e.KeyChar == 8))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
			}
		}

		/// <summary>
		/// This function checks for valid points per cycle input key press.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p_nCaretPos"></param>
		public void IsValidKeyPressForPoints(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos,string p_sText)
		{
			// Like IsValidKeyPress, but K, M, G and k are also accepted so that values such as
			// "4K" can be typed; GetConvertedValue expands them in SetTotalNumOfPoints.
			int nCaretPos = p_nCaretPos;
			
			if(nCaretPos == 0  )
			{
				if(((e.KeyChar-'0'>=1 && e.KeyChar-'0'<=9) || (e.KeyChar==8)))
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCaretPos>0)
			{
				char[] arr = p_sText.ToCharArray((p_sText.Length)-1,1);
				m_cPrev = arr[0];
				if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || (e.KeyChar == 8 || e.KeyChar=='M' || e.KeyChar=='G' || e.KeyChar=='K' || e.KeyChar=='k'))
				{
					if(e.KeyChar!=8)
					{
						if(m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G'|| m_cPrev == 'k') 
						{
							// Because && binds tighter than ||, this test is already true when the
							// last character is K, M or G. After k it needs the key itself to be a
							// suffix letter, and otherwise a digit is accepted by the check below
							// while the caret is within the text.
							if(m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G' || m_cPrev == 'k' && (e.KeyChar=='K' || e.KeyChar=='M' || e.KeyChar=='G' || e.KeyChar=='k'))
							{
								e.Handled = false;
								return;
							}
							else
							{
								if(nCaretPos <= p_sText.Length )
								{
									if(e.KeyChar >= '0' && e.KeyChar <= '9' ||  e.KeyChar == '.' )
									{
										e.Handled = false;
										return;
									}
								}
								e.Handled = true;
								return;
							}
						}
					}
					
					e.Handled = false;
					return;
				}
				else
				{
					// Every sub-case here leaves Handled true, so any key outside the allowed set
					// is refused.
					e.Handled = true;
					if(m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G' || m_cPrev == 'k') 
					{
						e.Handled = true;
					}
					else if(m_cPrev == '.' && e.KeyChar == '.')
					{
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// This function checks for valid Phase input key press.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="p_nCaretPos"></param>
		public void IsValidKeyPressforPhase(System.Windows.Forms.KeyPressEventArgs e,int p_nCaretPos)
		{
			// Only digits, point and backspace are accepted, so a minus sign cannot be typed;
			// IsPhaseValid still checks the 0 to 360 range.
			if((e.KeyChar-'0'>=0 && e.KeyChar-'0'<=9) || (e.KeyChar == 8 || e.KeyChar=='.'))
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}

		}

		/// <summary>
		/// This function validates the Phase and returns false if there is a validation error
		/// </summary>
		/// <param name="p_sData"></param>
		/// <param name="p_sErrMessage"></param>
		/// <returns></returns>
		public bool IsPhaseValid(string p_sData, out string p_sErrMessage)
		{
			string strData = p_sData;
			double nValue;
			try
			{
				// Checks the text passed in, not the stored m_nPhase.
				if(strData.Length==0 || strData.Equals("."))
				{
					p_sErrMessage = "1201:\nenter a value";
					return false;
				}
				nValue = Convert.ToDouble(strData);
				// The range is inclusive: 0 and 360 pass, while -1 and 360.5 are refused with
				// 1230.
				if(nValue<0 || nValue>360)
				{
					p_sErrMessage = "1230:\nvalue range 0 - 360 degree";
					return false;		
				}
			}
			catch
			{
				p_sErrMessage = "1202:\nInvalid Value";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		/// <summary>
		/// This function returns false if the Tone Spacing is greater than 
		/// difference between the frequencies
		/// </summary>
		/// <param name="p_sErrMessage"></param>
		/// <returns></returns>
		public bool IsToneSpacingValid(out string p_sErrMessage)
		{
			// Uses the stored fields. With a start of 1k and an end of 5k the gap is 4000, so a
			// spacing of 5000 is refused and 4000 passes.
			if(m_dbToneSpacing > (m_dbEndFrequency - m_dbStartFrequency))
			{
				p_sErrMessage = "1233:\nTone Spacing is greater than difference between the frequencies";
				return false;
			}
			p_sErrMessage = "";
			return true;		
		}

		public bool IsDurationValid(out string p_sErrMessage)
		{
			// Total points divided by sampling rate is the time the points cover, computed in
			// double. 1000 points at 1000000 per second allow at most 0.001, so a duration of
			// 0.002 is refused.
			if(m_dbDuration > (m_nTotalPoints/m_dbSamplingRate))
			{
				p_sErrMessage = "1234:\nTotal Range = Total Points/Sampling Rate \nDuration greater than total range";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		public bool IsNumberOfZeroCrossingsValid(string p_sData,out string p_sErrMessage)
		{
			// Compares the stored count with the stored total points; equal values pass.
			if(m_nNumOfZeroCrossings > m_nTotalPoints)
			{
				p_sErrMessage = "1215:\nNumber of zero crossings greater than total number of points";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		public bool IsStartFrquencyValid(string p_sData,out string p_sErrMessage)
		{
			// Equal start and end frequencies pass here; IsEndFrquencyValid is the check that
			// refuses them.
			if(m_dbStartFrequency > m_dbEndFrequency)
			{
				p_sErrMessage = "1207:\nStart Frequency greater than End Frequency";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		public bool IsEndFrquencyValid(string p_sData,out string p_sErrMessage)
		{
			if(m_dbEndFrequency <= m_dbStartFrequency)
			{
				p_sErrMessage = "1235:\nEnd Frequency should be greater than start frequency";
				return false;
			}
			// The sampling rate must be at least twice the end frequency. An end of 600k at
			// 1000000 per second gives 1200000, which is refused, while 500k passes.
			if((2*m_dbEndFrequency) > m_dbSamplingRate)
			{
				p_sErrMessage = "1232:\nSampling Rate must be atleast \ntwice that of the highest frequency component";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		public bool IsParametersValidForSquare(out string p_sErrMessage)
		{
			// The sum must stay strictly below total points: a duty cycle of 50 with rise and fall
			// times of 10 each gives 70, refused at 70 total points and accepted at 71.
			if((m_dbDutyCycle + m_nFallTime + m_nRiseTime)>=m_nTotalPoints)
			{
				p_sErrMessage = "1229:\nRiseTime + FallTime + Duty Cycle should be less than total points";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		public bool IsParametersValidForPulse(out string p_sErrMessage)
		{
			// Also strict: a delay of 100, a width of 500 and rise and fall times of 50 each give
			// 700, refused when total points are 700.
			if((m_nDelay + m_nPulseWidth + m_nFallTime + m_nRiseTime)>=m_nTotalPoints)
			{
				p_sErrMessage = "1227:\nRiseTime + FallTime + Delay + Pulse Width should be less than total points";
				return false;
			}
			p_sErrMessage = "";
			return true;
		}

		public bool IsRiseFallTimeValid(string p_sData , out string p_sErrMessage)
		{
			string strData = p_sData;
			long nValue;
			try
			{
				// Parses the given text as a whole number, which on its own must not exceed total
				// points.
				nValue = Convert.ToInt64(strData);
			}
			catch
			{
				p_sErrMessage = "1202:\nInvalid Value";
				return false;
			}

			if(nValue > m_nTotalPoints)
			{
				p_sErrMessage = "1213:\nThe value exceeds total number of points";
				return false;
			}
			
			// The stored rise and fall times are then checked together, so a value that has been
			// parsed but not yet stored through SetRiseTime or SetFallTime is not part of this
			// sum.
			if((m_nRiseTime+m_nFallTime) >= m_nTotalPoints)
			{
				p_sErrMessage = "1214:\nRiseTime + FallTime of the waveform should be less than the total number of points";
				return false;
			}
			p_sErrMessage =" ";
			return true;
		}

		public bool IsDelayValid(string p_sDelayValue,out string errMessage)
		{
			// Only the Pulse function is checked, and any other name passes. Unlike
			// IsParametersValidForPulse, this test lets the sum equal total points.
			switch(m_sSelFunction)
			{
				case "Pulse":
					if((m_nDelay+m_nPulseWidth>m_nTotalPoints))
					{
						errMessage = "1228:\nDelay+ PulseWidth exceeds total number of points";
						return false;
					}
					break;
			}
			errMessage="";
			return true;
		}

		public bool IsHalfWidthValid(out string errMessage)
		{
			// A half width equal to the time delay passes.
			if(m_dbHalfWidth>m_nTimeDelay)
			{
				errMessage = "1232:\nHalfWidth exceeds Delay";
				return false;
			}
			errMessage="";
			return true;
		}

	#region GetFunctions

		public double GetFreqencyValue()
		{
			return m_dbFrequency;
		}

		public double GetAmplitudeValue()
		{ 
			return m_nAmplitude;
		}

		public double GetOffsetValue()
		{ 
			return m_nOffset; 
		}

		public double GetCycleValue()
		{ 
			// The long cycle count is returned widened to a double.
			return m_nCycles;
		}

		public double GetPointsPerCycle()
		{ 
			return m_nPointsPerCycle; 
		}

		public double GetTotalNumOfPoints()
		{
			try
			{
				// For functions that have a formula, total points are recomputed and stored when
				// IsTourbillon is false. Other functions, and the IsTourbillon case, return the
				// stored value unchanged.
				switch(m_sSelFunction)
				{
					case "Sine":
					case "Triangle":
					case "Square":
					case "Pulse":
						// Sine, Triangle, Square and Pulse: 10 cycles of 250 points give 2500.
						if(IsTourbillon==false)
							m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
						break;
					case "Lorentz":
						// Lorentz: a time delay of 0.001 at 1000000 per second over 5 cycles gives
						// 5000 points.
						if(IsTourbillon==false)
							m_nTotalPoints = (long)Math.Floor(m_nTimeDelay*m_dbSamplingRate*m_nCycles + 0.5);
						break;
					case "Sweep":
						// Sweep: a duration of 0.01 at 1000000 per second gives 10000 points.
						if(IsTourbillon==false)
							m_nTotalPoints = (long)Math.Floor(m_dbDuration * m_dbSamplingRate + 0.5);
						break;
					case "Multi Tone":
						// Multi Tone: 1000000 per second over a tone spacing of 1000 gives 1000
						// points.
						if(IsTourbillon==false)
							m_nTotalPoints = (long)Math.Floor(m_dbSamplingRate/m_dbToneSpacing+0.5);
						break;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in GetTotalNumOfPoints -validateutil");
			}
			return m_nTotalPoints;
		}

		public double GetPhaseValue() 
		{
			return m_nPhase; 
		}	

		public double GetSamplingRate()
		{
			return m_dbSamplingRate;
		}

		public double GetMaxVoltage()
		{
			return this.m_nMaxVoltage;
		}

		public double GetMinVoltage()
		{
			return this.m_nMinVoltage;
		}

		public double GetDutyCycle()
		{
			return m_dbDutyCycle;	
		}

		public double GetDampFactor()
		{
			return m_dbDampFactor;
		}

		public int GetNumberOfZeroCrossings()
		{
			return m_nNumOfZeroCrossings;
		}

		public double GetDelay()
		{
			return m_nDelay; 
		}

		public double GetTimeDelay()
		{
			return m_nTimeDelay;
		}
		
		public long GetPulseWidth()
		{
			return m_nPulseWidth;
		}

		public double GetStartFrquency()
		{
			return m_dbStartFrequency;
		}
			
		public double GetEndFrquency()
		{
			return m_dbEndFrequency;
		}
			
		public double GetDuration()
		{
			return this.m_dbDuration;
		}
			
		public double GetToneSpacing()
		{
			return this.m_dbToneSpacing;
		}

		public long GetRiseTime()
		{
			return m_nRiseTime;
		}

		public long GetFallTime()
		{
			return m_nFallTime;
		}

		public double GetHalfWidth()
		{
			return this.m_dbHalfWidth;
		}
		#endregion

		public void CalcMaxMinVoltage()
		{
			// An amplitude of 2 with an offset of 0.5 gives a maximum of 1.5 and a minimum of
			// -0.5.
			m_nMaxVoltage = m_nOffset + (m_nAmplitude/2);
			m_nMinVoltage = m_nOffset - (m_nAmplitude/2);
		}

		/// <summary>
		/// Function to calculate the amplitude and offset from the given min max values
		/// </summary>
		public void CalcAmplitudeOffset()
		{
			// Both branches give the same result, and the absolute value keeps the amplitude
			// positive when the limits come in swapped. A maximum of 1.5 and a minimum of -0.5
			// give an amplitude of 2 and an offset of 0.5, which reverses CalcMaxMinVoltage.
			if(m_nMaxVoltage > m_nMinVoltage)
			{
				m_nAmplitude = Math.Abs(m_nMaxVoltage - m_nMinVoltage);
				m_nOffset = (m_nMaxVoltage+m_nMinVoltage)/2;
			}
			else
			{
				m_nAmplitude = Math.Abs(m_nMinVoltage - m_nMaxVoltage);
				m_nOffset = (m_nMinVoltage+m_nMaxVoltage)/2;
			}
		}

		/// <summary>
		/// Calculates the total number of points of the selected waveform
		/// </summary>
		public void CalculateTotalPoints()
		{
			// Uses the same formulas as GetTotalNumOfPoints but returns nothing. Sinc, Exponential
			// Rise and Exponential Decay are not listed, so their total points stay as previously
			// set.
			if(m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" ||  m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
			{
				if(IsTourbillon==false)
				{
					m_nTotalPoints = (long)Math.Floor(m_nCycles * m_nPointsPerCycle + 0.5);
				}
			}
			else if(m_sSelFunction == "Sweep")
			{
				if(IsTourbillon==false)
				{
					m_nTotalPoints = (long)Math.Floor(m_dbDuration * m_dbSamplingRate + 0.5);
				}
			}
			else if(m_sSelFunction == "Lorentz")
			{
				if(IsTourbillon==false)
				{
					m_nTotalPoints = (long)Math.Floor(m_nTimeDelay*m_dbSamplingRate*m_nCycles + 0.5);
				}
			}
			else if( m_sSelFunction == "Multi Tone")
			{
				if(IsTourbillon==false)
				{
					m_nTotalPoints = (long)Math.Floor(m_dbSamplingRate/m_dbToneSpacing+0.5);
				}
			}
		}

        public string GetErrMsgForTotalPoints()
        {
            // Returns the message that names the formula for the selected function. The Sine group
            // without IsTourbillon has no numeric code in front, unlike the other messages.
            if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
            {
                if (IsTourbillon == false)
                {
                    return "Total Points = Cycles * Points per cycle \nTotal points exceeds the maximum memory limit of the instrument";
                }
                else
                {
                    return "1222:\nTotal points exceeds the maximum memory limit of the instrument";
                }
            }
            else if (m_sSelFunction == "Sweep")
            {
                return "1216:\nTotal Points = Duration*SamplingRate \nTotal points exceeds the maximum memory limit of the instrument";
            }
            else if (m_sSelFunction == "Lorentz")
            {
                return "1217:\nTotal Points = Delay * SamplingRate * Cycles \nTotal points exceeds the maximum memory limit of the instrument";
            }
            else if (m_sSelFunction == "Multi Tone")
            {
                return "1218:\nTotal Points = SamplingRate/ToneSpacing \nTotal points exceeds the maximum memory limit of the instrument";
            }
            else
            {
                return "1222:\nTotal points exceeds the maximum memory limit of the instrument";
            }
        }

        public string GetErrMsgForZeroTotalPoints()
        {
            // Companion text for a total of zero, naming the inputs to change for the selected
            // function.
            if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
            {
                if (IsTourbillon == false)
                {
                    return "Total Points = Cycles * Points per cycle" + "\nChange cycles or points per cycle";
                }
                else
                {
                    return "Total Points zero, change total points";
                }
            }
            else if (m_sSelFunction == "Sweep")
            {
                return "1219:\nTotal Points = Duration*SamplingRate \nChange duration or sampling rate";
            }
            else if (m_sSelFunction == "Lorentz")
            {
                return "1220:\nTotal Points = Delay * SamplingRate * Cycles \nChange delay or sampling rate";
            }
            else if (m_sSelFunction == "Multi Tone")
            {
                return "1221:\nTotal Points = SamplingRate/ToneSpacing \nChange sampling rate or tone spacing";
            }
            else 
            {
                return "Total Points zero change total points";
            }
        }


		public virtual bool IsAdvFrequencyValid(out string errMessage)
		{
			errMessage="";
			return true;
		}

		/// <summary>
		/// This function sets the Padding Factor value
		/// </summary>
		/// <param name="p_nFactor"></param>
		public void SetPaddFactor (long p_nFactor)
		{
			// Negative factors are clamped to zero, so -5 is stored as 0.
			if(p_nFactor <= 0)
			{
				p_nFactor = 0;
			}
			m_nPaddFactor = p_nFactor;
		}

		/// <summary>
		/// This function is used to get the Instrument specification and
		/// set it in this class.
		/// </summary>
		protected void SetInstrumentSpec()
		{
            // The array needs at least nine entries. Amplitude and offset limits are parsed as
            // doubles, and sampling rate and point limits as whole numbers; nothing here catches a
            // bad entry, so the exception reaches the caller.
            m_objArbInstSpec.MaxAMP=Convert.ToDouble(m_aInstDetails[1]);
            m_objArbInstSpec.MinAMP = Convert.ToDouble(m_aInstDetails[2]);
            m_objArbInstSpec.MaxOFFSET = Convert.ToDouble(m_aInstDetails[3]);
            m_objArbInstSpec.MinOFFSET = Convert.ToDouble(m_aInstDetails[4]);
            m_objArbInstSpec.MaxSR = Convert.ToInt64(m_aInstDetails[5]);
            m_objArbInstSpec.MinSR = Convert.ToInt64(m_aInstDetails[6]);
            m_objArbInstSpec.MaxPTS = Convert.ToInt64(m_aInstDetails[7]);
            m_objArbInstSpec.MinPTS = Convert.ToInt64(m_aInstDetails[8]);


		}

        /// <summary>
        /// This function validates the cell text together with the clipboard text for the given column.
        /// </summary>
        /// <param name="p_sCellText"></param>
        /// <param name="p_nColumn"></param>
        public bool ValidateInputString(string p_sCellText, int p_nColumn)
        {
           
            bool bResult = false;
            string sData = string.Empty;
            IDataObject iData = null;
            try
            {
                // Clipboard text, when present, is appended to the cell text first, so the check
                // covers the cell text followed by the clipboard text.
                iData = Clipboard.GetDataObject();
                if (iData.GetDataPresent(DataFormats.Text))
                {
                    sData = (string)iData.GetData(DataFormats.Text);
                    p_sCellText+=sData;
                }
              

                // Column 1 uses the amplitude rules and column 0 the sample rules; any other
                // column leaves the result false.
                if (p_nColumn == 1)
                {
                    
                        bResult = ValidateAmpInputString(p_sCellText);
                }
                if(p_nColumn == 0)
                {
                    bResult = ValidateSampleInputString(p_sCellText);

                }

            }
            catch
            {
                // Any exception, for example from clipboard access, leaves the result false.
                ;
            }
            return bResult;
        }

        /// <summary>
        /// This function validates an amplitude cell value.
        /// </summary>
        /// <param name="p_sCellValue"></param>
        public bool ValidateAmpInputString(string p_sCellValue)
        {
            // True only when the text has at least one digit and otherwise only digits, at most
            // one point and at most one minus sign; empty text is false. "-1.5" passes, while
            // "1.5.2" and "1.5m" fail. The minus sign's position is not checked, so "1-2" passes.
            bool bResult = false;
            int nDecimalCounter = 0;
            int nNegativeCounter = 0;
            int nCharCount = 0;
            for (int i = 0; i < p_sCellValue.Length; i++)
            {
                if (!Char.IsDigit(p_sCellValue[i]))
                {
                    if (p_sCellValue[i] == '.')
                    {
                        nDecimalCounter++;
                        if (nDecimalCounter > 1)
                        {
                            bResult = false;
                            return bResult;
                        }
                    }
                    else if (p_sCellValue[i] == '-')
                    {
                        nNegativeCounter++;
                        if (nNegativeCounter > 1)
                        {
                            bResult = false;
                            return bResult;
                        }
                    }
                    else if (p_sCellValue[i] == 'm' || p_sCellValue[i] == 'n' || p_sCellValue[i] == 'u' || p_sCellValue[i] == 'K' || p_sCellValue[i] == 'M' || p_sCellValue[i] == 'G' || p_sCellValue[i] == 'T')
                    {
                        // The counter is tested right after it is raised, so any suffix letter
                        // makes the text fail.
                        nCharCount++;
                        if (nCharCount >= 1)
                        {
                            bResult = false;
                            return bResult;
                        }
                    }
                    else
                    {
                        bResult = false;
                        return bResult;
                    }
                    
                }
                else
                { bResult = true; 
                }


            }
            return bResult;

        }


        /// <summary>
        /// This function validates a sample cell value.
        /// </summary>
        /// <param name="p_sCellValue"></param>
        public bool ValidateSampleInputString(string p_sCellValue)
        {
            int nCharCounter = 0;
            bool bResult = true;
            // Empty text passes.
            if (p_sCellValue.Length == 0)
            {
                return bResult;
            }
            
            for (int i = 0; i < p_sCellValue.Length; i++)
            {
                if (!Char.IsDigit(p_sCellValue[i]))
                {
                    // A suffix letter M, K, k, G or T passes only as the last character, and only
                    // once: "4K" passes and "4K2" fails.
                    if ((p_sCellValue[i] == 'M' || p_sCellValue[i] == 'K' || p_sCellValue[i] == 'k' || p_sCellValue[i] == 'G' || p_sCellValue[i] == 'T')  )
                    {
                        if (nCharCounter >= 1)
                        {
                            bResult = false;
                            return bResult;
                        }
                        else if (i < p_sCellValue.Length -1) 
                        {
                            bResult = false;
                            return bResult;
                        }
                        else
                        {
                            nCharCounter++;
                        }
                    }
                    else
                    {
                        bResult = true;
                    }
                }
                else
                {
                    
                    bResult = true;
                }


            }
            return bResult;

        }

        /// <summary>
        /// Recognises the same suffixes as GetDeFormattedValue plus T: "3.3k" gives 3300, "47n"
        /// gives 4.7E-08 and "2T" gives 2E+12.
        /// </summary>
        public double GetValueFromString(string p_Str)
        {
            string sData = "";
            string sUnit = "";
            double result = 0;
            try
            {
                if (p_Str.Length > 0)
                {
                    sData = p_Str.Substring(0, p_Str.Length - 1);
                    sUnit = p_Str.Substring(p_Str.Length - 1);

                }
                if ((sUnit == "M") || (sUnit == "K") || (sUnit == "k") || (sUnit == "G") || (sUnit == "T") || (sUnit == "m") || (sUnit == "u") || (sUnit == "n") || (sUnit == "p"))
                {
                    result = Convert.ToDouble(sData);
                    switch (sUnit)
                    {
                        case "K":
                            result *= 1E3;
                            break;
                        case "k":
                            result *= 1E3;
                            break;
                        case "M":
                            result *= 1E6;
                            break;
                        case "G":
                            result *= 1E9;
                            break;
                        case "T":
                            result *= 1E12;
                            break;
                        case "m":
                            result /= 1E3;
                            break;
                        case "u":
                            result /= 1E6;
                            break;
                        case "n":
                            result /= 1E9;
                            break;
                        case "p":
                            result /= 1E12;
                            break;
                    }
                    return result;
                }
                else
                {
                    result = Convert.ToDouble(p_Str);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n Exception in GetValueFromString ");
            }
            return result;
           
        }

        public bool ValidateInput(char p_cInput, int p_nPos, string p_sCellValue)
        {
            int nLen = p_sCellValue.Length;
            bool bResult = false;
            int nCharCounter = 0;
            // Digits and backspace (code 8) return false at once; every other key is examined
            // below, and true marks a key that is refused.
            if (Char.IsDigit(p_cInput) || Convert.ToInt16(p_cInput) == 8)
            {
                return bResult;
            }
            
            // Counts every non-digit already in the cell, including points and signs.
            for(int i=0;i<nLen;i++)
            {
                if(!Char.IsDigit(p_sCellValue[i]) )
                {
                    nCharCounter++;
                }
            }
            if (!Char.IsDigit(p_cInput))
            {
                // A suffix letter is refused when the cell already holds any non-digit or the
                // position is before the last character. In "25", 'K' at position 1 or 2 gives
                // false and at position 0 gives true; in "2.5" it gives true.
                if (p_cInput == 'M' || p_cInput == 'K' || p_cInput == 'k' || p_cInput == 'G' || p_cInput == 'T')
                {
                    if (nCharCounter >= 1)
                    {
                        bResult = true;
                        return bResult;
                    }
                    else if (p_nPos < nLen-1)
                    {
                        bResult = true;
                        return bResult;
                    }
                    
                }
                else
                {
                    // Any other non-digit key gives true.
                    bResult = true;
                    return bResult;
                }
            }

            return bResult;
        }

    }
}
