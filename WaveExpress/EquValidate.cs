using System;
using System.Diagnostics;

namespace WaveExpress
{
	public struct TourbillonInstSpec_Equ
	{
		public long StepTwo_SR;
		public long StepOne_SR;
		public long StepTwo_MaxPTS;
		public long StepOne_MaxPTS;
		public long MinPTS;

		public TourbillonInstSpec_Equ(int i,int j)
		{
			StepTwo_SR = 0;
			StepOne_SR = 0;
			StepTwo_MaxPTS = 0;
			StepOne_MaxPTS = 0;
			MinPTS = 0;
		}
	}//End of TourbillonInstSpec

	public struct IndyShannonInstSpec_Equ
	{
		public long MaxSR;
		public long MinSR;
		public long MaxPTS;
		public long MinPTS;

		public IndyShannonInstSpec_Equ(int i,int j)
		{
			MaxSR = 0;
			MinSR = 0;
			MaxPTS = 0;
			MinPTS = 0;
		}
	}//End of IndyShannonInstSpec

#if false // older copies of EquValidateUtil and the per-model validators: EquValidateUtil.cs and the *EquValidate.cs files are built
	#region Base Class EquValidateUtil
	public class EquValidateUtil
	{
		protected double m_dbSamplingRate;
		protected long m_nPoints ;
		protected char m_cPrev;
		protected double m_dbRange;				//range will be store in seconds 
		protected InstrumentSpec m_objInstSpec;
		public TourbillonInstSpec_Equ m_objTourbillonInstSpec; 
		public IndyShannonInstSpec_Equ m_objIndyShannonInstSpec; 



		public virtual bool IsSamplingRateValid(out string errMessage)
		{
			//each derived class overrides this method
			errMessage = "error Message from base class";
			return true; 

		}

		public virtual bool IsTotalNumberOfPointsValid(out string errMessage)
		{
			//each derived class overrides this method
			errMessage = "error Message from base class";
			return true; 
		}

		public virtual bool IsRangeValid(out string errMessage)
		{
			errMessage = "error Message from base class";
			return true; 
		}

		public string  FormatValue(double p_ndataValue)
		{
			int nDecimalPointpos=0;
			int nPosOfPowerOfTen = 0 ;
			string objUnitOfMeasure = "";
			
			int nUnitsdigit=0;
			double nFactor ;	//the factor for the power of ten
			double nResult = p_ndataValue;
			double nInput = p_ndataValue;
			string txtResult = "";


			// Prefix table for exponents 0 to 15. Index is the decimal exponent plus 12, so
			// exponents 0 to 2 land on a space, which means no suffix.
			string sConversionString = "               kkkMMMGGGTTT";

			try
			{

				if(nResult !=  0.0)
				{

					// The sign is dropped only to find the exponent. nInput keeps the sign, so
					// negative values still format with a minus.
					nResult = Math.Abs(nResult);
					// These two loops leave nResult in [1, 10] and nDecimalPointpos as its power
					// of ten. For 2500000 the first loop runs 7 times to 0.25, then the second
					// runs once to 2.5, so the exponent is 6.
					while(nResult >1.0)
					{
						nResult = nResult/10 ;
						nDecimalPointpos++;

					}
					while(nResult < 1.0)
					{
						nResult = nResult*10 ;
						nDecimalPointpos--;
					}
			
					// Values below 1 use the sub-unit table. Its index is its length plus the
					// negative exponent, so -1 to -3 pick "m" and -10 to -12 pick "p". For 0.0005
					// the exponent is -4, the index is 8 and the letter is "u", giving 500u.
					if(nDecimalPointpos<0)
					{
						// Exponents below -12 give a negative index, so Substring throws and the
						// catch below handles it.
						sConversionString = "pppnnnuuummm";
						objUnitOfMeasure = sConversionString.Substring((sConversionString.Length + nDecimalPointpos) , 1 );
						if(objUnitOfMeasure == "m")
							nUnitsdigit = 3;
						else if(objUnitOfMeasure == "u" )
							nUnitsdigit = 6;
						else if(objUnitOfMeasure == "n")
							nUnitsdigit = 9;
						else if(objUnitOfMeasure == "p" )
							nUnitsdigit = 12;				

						nFactor = Math.Pow(10 , nUnitsdigit);	
						nInput = nInput*nFactor ;
						// Keeps at most four decimals in the number shown before the prefix.
						nInput = Math.Round(nInput, 4);
						txtResult =  nInput.ToString() ;

						return txtResult + objUnitOfMeasure ;
					}
                   
					nPosOfPowerOfTen = nDecimalPointpos ;
					// For 2500000 the exponent is 6, so the index is 18, which is "M". An exponent
					// above 15 runs past the table and throws.
					objUnitOfMeasure = sConversionString.Substring((nPosOfPowerOfTen + 12) , 1 );

					// Rounds the exponent down to a multiple of 3 so the mantissa stays in 1..999.
					// For exponent 6 the divisor is 10^6 and 2500000 becomes 2.5, shown as "2.5M".
					nUnitsdigit = (nPosOfPowerOfTen / 3) * 3 ;			


					nFactor = Math.Pow(10 , nUnitsdigit);
					nInput = nInput / nFactor ;					//convert to a double with units dig

					nInput = Math.Round(nInput, 4);

					// Selects only on the exponent group. Every branch starts from the already
					// rounded nInput text.
					switch ( (nPosOfPowerOfTen + 11) / 3 )
					{
						case 3 : // format the result string
							txtResult =  nInput.ToString() ;
							break ;
						case 4 :
							txtResult= string.Format (nInput.ToString() , "0");
							break ;
						case 5 :
							txtResult = string.Format (nInput.ToString() , "0.000");
							break ; 
						case 6 :
							txtResult = string.Format (nInput.ToString() , "0.000000");
							break;
						case 7 :
							txtResult = string.Format (nInput.ToString() , "0.000000000");
							break ;
						case 8 :
							txtResult = string.Format (nInput.ToString() , "0.000000000000");
							break ;
					}	// Switch Loop is over	
				}

				// Zero skips all scaling and prints as plain "0" with no suffix.
				if(nResult == 0.0)
					txtResult = nInput.ToString();

			}// try block is over

			catch
			{
				Trace.WriteLine("\n EXCEPTION in FormatValue in EquValidateUtil");
			}

			// A space from the prefix table means no unit. Only a real prefix letter is appended.
			if(objUnitOfMeasure != " ")
				return txtResult + objUnitOfMeasure ;
			
			return txtResult ;
		}

		/// <summary>
		/// Parses a point count with an optional one-letter suffix. The result is rounded half up
		/// to a whole number, so "1.5k" gives 1500 and "2.4M" gives 2400000. Any parse failure is
		/// swallowed and returns 0, which callers treat as an invalid entry.
		/// </summary>
		private long GetConvertedValue(string p_sDataStr)
		{
			int nSizeOfStr = p_sDataStr.Length ;
			// The last character is always taken as the suffix candidate. A string with no suffix
			// falls through to parsing the whole text below.
			string sNumericPart = p_sDataStr.Substring(0 , nSizeOfStr - 1 );
			string sUnits = p_sDataStr.Substring(nSizeOfStr - 1) ;

			long nValue = 0 ;

			if(sUnits=="M" || sUnits == "K" || sUnits == "G" || sUnits == "m" || sUnits == "u" || sUnits == "n" ||  sUnits == "k" )
			{ 
				try
				{
					double nNumericValue = Convert.ToDouble(sNumericPart);
				
					switch(sUnits)
					{
						case "K":
						case "k":
							// Adding 0.5 before Floor rounds to the nearest whole point instead of
							// truncating, so 1.0005k gives 1001.
							nValue = (long)Math.Floor((nNumericValue) * 1000 + 0.5);
							break;

						case "M":
							nValue = (long)Math.Floor((nNumericValue) * 1000000 + 0.5);
							break;

						case "G":
							nValue = (long)Math.Floor((nNumericValue) * 1000000000 + 0.5);
							break;

						case "m":
							// Sub-unit suffixes scale the value down. A point count such as "400m"
							// rounds to 0, and 0 is rejected as invalid.
							nValue = (long)Math.Floor((nNumericValue) /1000  + 0.5);
							break;

						case "u":
							nValue = (long)Math.Floor((nNumericValue) /1000000  + 0.5);
							break;

						case "n":
							nValue = (long)Math.Floor((nNumericValue) /1000000000 + 0.5);
							break;

						case "p":
							nValue = (long)Math.Floor((nNumericValue) /1000000000000 + 0.5);
							break;
				
					}
				}
				catch
				{
					Trace.WriteLine("Exception in Getconverted value equation editor");

				}
				return nValue;
			}

			else
			{
				try
				{
					// With no suffix the value is cast, so it is truncated toward zero: "1000.9"
					// gives 1000.
					nValue = (long)Convert.ToDouble(p_sDataStr);
				}
				catch
				{
					Trace.WriteLine("Exception in Getconverted value equation editor");
				}
				return nValue;
			}
		}

		/// <summary>
		/// Like GetConvertedValue but keeps the fraction. Unlike it, a parse failure is not caught
		/// here and propagates to the caller. The input must be at least one character long, or
		/// Substring(0, -1) throws.
		/// </summary>
		public double GetDeFormattedValue(string p_sDataStr)
		{
			int nSizeOfStr = p_sDataStr.Length ;
			string sNumericPart = p_sDataStr.Substring(0 , nSizeOfStr - 1 );
			string sUnits = p_sDataStr.Substring(nSizeOfStr - 1) ;


			// "p" is not accepted here, so a value ending in "p" goes to the whole-string parse
			// below and fails there.
			if(sUnits=="M" || sUnits == "K" || sUnits == "G" || sUnits == "m" || sUnits == "u" || sUnits == "n" ||  sUnits == "k" )
			{ 
				double nNumericValue = Convert.ToDouble(sNumericPart);
				
				switch(sUnits)
				{
					case "K":
					case "k":
						nNumericValue *= 1000;
						break;

					case "M":
						nNumericValue *= 1000000;
						break;

					case "G":
						nNumericValue *= 1000000000;
						break;

					case "m":
						nNumericValue /= 1000 ;
						break;

					case "u":
						nNumericValue /= 1000000  ;
						break;

					case "n":
						nNumericValue /= 1000000000 ;
						break;
				
				}

				return nNumericValue;
			}

			else
			{
				double nResult = Convert.ToDouble(p_sDataStr);
				return nResult;
			}
		}

		public bool SetSamplingRate(string p_sSamplingRateValue, out string errMessage)
		{
			//User May enter M or K after sampling rate value 
			//check for the last character of the string 

			string sSamplingRateStr = p_sSamplingRateValue;
			int nLengthOfStr = sSamplingRateStr.Length ;

			try
			{
				// Empty text and a lone suffix or point are rejected first, because they leave
				// nothing numeric to parse.
				if(nLengthOfStr ==0 || sSamplingRateStr == null || sSamplingRateStr == "." || sSamplingRateStr == "K" || sSamplingRateStr == "M" || sSamplingRateStr == "G" || sSamplingRateStr == "m")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}	
				
				// Stored in plain samples per second, so "2.5G" is kept as 2500000000. The model
				// limits are checked later in IsSamplingRateValid, not here.
				m_dbSamplingRate = GetDeFormattedValue(sSamplingRateStr);		//protected data member will contain Unformatted value

				// Zero is reported as a missing value rather than as out of range.
				if(m_dbSamplingRate == 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

			}
			catch
			{
				Trace.WriteLine("Exception in setsampling rate in eq editor");
				errMessage = "1202:\nInvalid value";	
				return false;
			}

			errMessage = "";
			return true;
		}//End of SetSamplingRate

		public bool SetTotalNumberOfPoints(string p_sTotalNumOfPoints, out string errMessage)
		{

			//User may enter M or K after the value for total number of points
			//check for the last character of the string 
			string sTotalNumOfPointsStr = p_sTotalNumOfPoints;

			// Same early rejection as for the sampling rate. A lone "m" is not listed, so it
			// reaches parsing and ends as 0, which is rejected as invalid.
			if(sTotalNumOfPointsStr.Length == 0 || sTotalNumOfPointsStr == null || sTotalNumOfPointsStr == "." || sTotalNumOfPointsStr == "K" || sTotalNumOfPointsStr == "M" || sTotalNumOfPointsStr == "G" )
			{
				errMessage = "1201:\nenter a value" ;
				return false;
			}
		
			try
			{
				m_nPoints = GetConvertedValue(sTotalNumOfPointsStr);

				// 0 covers both a genuine zero and a failed parse inside GetConvertedValue.
				if(m_nPoints == 0)
				{
					errMessage = "1202:\nInvalid value" ;
					return false;
				}
			}
			catch(Exception)
			{
				errMessage = "1202:\nInvalid Value" ;
				return false;
			}
			errMessage = "";
			return true;
		}//End of SetTotalNumberOfPoints


		//Method to fetch the Sampling Rate
		public double GetSamplingRate()
		{
			return m_dbSamplingRate;
		}

		//Method to fetch the total number of Points
		public long GetTotalNumberOfPoints()
		{
			return m_nPoints;
		}//End of GetTotalNumberOfPoints

		public double GetRange()
		{
			return m_dbRange;
		}

		/// <summary>
		/// Stores the range in seconds with no checks. A parse failure throws to the caller, and
		/// limits are applied only by IsRangeValid.
		/// </summary>
		public bool SetRange(string p_sRange, out string errMessage)
		{
			m_dbRange = GetDeFormattedValue(p_sRange);
			
			errMessage = "" ;
			return true;

		}//End of SetRange

		/// <summary>
		/// Keystroke filter for the points box. Setting e.Handled to true discards the key. Key
		/// codes: 48 to 57 are digits, 8 is Backspace, 75 and 107 are K and k, 77 is M and 71 is G.
		/// </summary>
		public void IsValidKeyPressForTotalPoints(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			int nCursorLocation = p_nCaretPos;

			if(nCursorLocation == 0)
			{			
				// At the start only 1 to 9 or Backspace are allowed, so a count cannot begin with
				// 0 or with a suffix.
				if(((e.KeyChar >=49) && (e.KeyChar <= 57)) || (e.KeyChar == 8))
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCursorLocation > 0)
			{
				// m_cPrev is the last character of the whole text, not the one before the caret.
				// This branch assumes the text is not empty whenever the caret is past 0.
				char[] ChkText = p_sText.ToCharArray((p_sText.Length - 1) , 1);
				m_cPrev = ChkText[0];

				if(((e.KeyChar >=48 && e.KeyChar <= 57)) || 
					e.KeyChar == 8 || e.KeyChar == 77 || e.KeyChar == 71 || e.KeyChar == 75 || e.KeyChar == 107)
				{
					if(nCursorLocation >= 2 && e.KeyChar != 8)
					{
						// Once the text ends in a suffix, only digits typed before its end are
						// allowed, so nothing can follow the suffix.
						if(m_cPrev == 75 || m_cPrev == 77 || m_cPrev == 71 || m_cPrev == 107 )
						{
							if((nCursorLocation <= p_sText.Length && e.KeyChar >= 48 && e.KeyChar <= 57))
							{
								e.Handled = false;
							}
							else 
							{
								e.Handled = true;
							}
						}
						else
						{
							e.Handled = false;
						}
					}
					else
					{
						e.Handled = false;
					}
				}
				else
				{
					e.Handled = true;
					if(m_cPrev == 75 || m_cPrev == 77 || m_cPrev == 71 || m_cPrev == 107 )
					{
						e.Handled = true;
					}
					else if( (m_cPrev == 46) && e.KeyChar == 46)
					{
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Same filter for the sampling rate box, which also allows "." (46) and "m" (109). When
		/// the text is not empty, its last character is read before the caret is checked.
		/// </summary>
		public void IsValidKeyPressForSamplingRate(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			int  nCursorLocation = p_nCaretPos;
			string sText = p_sText ;

			if(sText.Length > 0)
			{
				char[] ChkText = p_sText.ToCharArray((sText.Length -1) , 1);
				m_cPrev = ChkText[0];
			}

			if(nCursorLocation == 0)
			{
				if(e.KeyChar == 48 || e.KeyChar == 49 || e.KeyChar == 50 || e.KeyChar == 51 || e.KeyChar == 52 || e.KeyChar == 53 || e.KeyChar == 54
					   	|| e.KeyChar == 55 || e.KeyChar == 56 || e.KeyChar == 57 || e.KeyChar == 8  || e.KeyChar == 46)
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCursorLocation > 0)
			{	
				if(((e.KeyChar >=48 && e.KeyChar <= 57)) || 
					(e.KeyChar == 75 
					|| e.KeyChar == 77 || e.KeyChar == 71 
					|| e.KeyChar == 46 || e.KeyChar == 8  
					||  e.KeyChar == 109 ||  e.KeyChar == 107 ))
				{
					if(nCursorLocation >= 2 && e.KeyChar != 8)
					{
						// After a suffix, input is allowed only when the caret is inside the text,
						// so nothing can be appended after the suffix.
						if(m_cPrev == 75 || m_cPrev == 77 || m_cPrev == 71 || m_cPrev == 109 || m_cPrev == 107 )
						{
							if(nCursorLocation < sText.Length )
							{
								e.Handled = false;
							}
							else
							{
								e.Handled =  true;
							}
							return;
						}
						else if(m_cPrev == 46)
						{
							if((e.KeyChar >=48 && e.KeyChar <= 57) || (e.KeyChar == 75 
								|| e.KeyChar == 77 || e.KeyChar == 71 
								|| e.KeyChar == 109 || e.KeyChar == 107 ))
							{
								e.Handled = false;
								m_cPrev = e.KeyChar ;
							}

						}
						// Blocks a second point typed straight after a point at the end of the
						// text.
						if( (m_cPrev == 46) && e.KeyChar == 46)
						{
							e.Handled = true;
							return;
						}
						e.Handled = false;
						m_cPrev = e.KeyChar ;
					}
					else
					{
						e.Handled = false;
						m_cPrev = e.KeyChar ;
					}
				}
				else
				{
					e.Handled = true;
				}
			}

		}

		/// <summary>
		/// Filter for the range box. Only the sub-unit suffixes m (109), u (117), n (110) and p
		/// (112) are allowed, since the range is a time in seconds.
		/// </summary>
		public void IsValidKeyPressforRange(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			int nCursorLocation = p_nCaretPos;

			try
			{
				//Handle if this is the first character being entered
			
				if (nCursorLocation == 0)
				{
					if(((e.KeyChar >=48) && (e.KeyChar <= 57)) || (e.KeyChar == 8) || (e.KeyChar == 46))
					{
						e.Handled = false;
					}
					else
					{	
						e.Handled = true;
					}
				}
				else if (nCursorLocation > 0)
				{
					char[] ChkText = p_sText.ToCharArray((p_sText.Length -1) , 1);
					m_cPrev = ChkText[0];

					if(((e.KeyChar >=48) && (e.KeyChar <= 57)) || 
						(e.KeyChar == 109 || e.KeyChar == 117 || e.KeyChar == 110 || e.KeyChar == 112 ||
						e.KeyChar == 46 ||   e.KeyChar == 8))
					{
						if((e.KeyChar != 8))
						{
							// If the text ends in a suffix, only digits or a point typed before
							// the end are allowed.
							if(m_cPrev == 109 || m_cPrev == 117 || m_cPrev == 110 || m_cPrev == 112)
							{
								if(nCursorLocation < p_sText.Length )
								{
									if((e.KeyChar >=48 && e.KeyChar <= 57) || (e.KeyChar == 46 ))
									{
										e.Handled = false;
									}
									else
									{
										e.Handled = true;
									}
								}
								else
								{
									e.Handled = true;
								}
							}
							else if(m_cPrev == 46)
							{
								if((e.KeyChar >=48 && e.KeyChar <= 57) || (e.KeyChar == 109 || e.KeyChar == 117 || e.KeyChar == 110 || e.KeyChar == 112  ))
								{
									e.Handled = false;
								}

							}
							// Stops a second point directly after a trailing point.
							if( (m_cPrev == 46) && e.KeyChar == 46)
							{
								e.Handled = true;
							}
						}//endof NOT 8
						else
						{
							e.Handled = false;
						}	
					}
					else
					{
						e.Handled = true;
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message + "Standard Waveform");
			}		
		}
	}//End of EquValidateutil

	#endregion


	#region AWG710Class
	/// <summary>
	/// Limits for the AWG710. The default of 1 MS/s and 1000 points passes both checks.
	/// </summary>
	public class AWG710EquValidate:EquValidateUtil
	{

		public AWG710EquValidate()
		{
			m_dbSamplingRate = 1000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both ends are inclusive: 50 kS/s to 4 GS/s, in samples per second.
			if( m_dbSamplingRate <= 4000000000.0 && m_dbSamplingRate >= 50000.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 4GS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 960 to 32400000 points inclusive. The multiple-of-4 rule is checked only inside this
			// range, so 961 fails as "not a multiple of 4" rather than as too small.
			if(m_nPoints > 959 && m_nPoints < 32400001 ) 
			{
 
				if(m_nPoints % 4 == 0 )
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4 \nFor AWG710 total number of points should be a multiple of 4";
					return false;
				}

			}
			else if (m_nPoints < 960)
			{
				errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required for AWG 710 is 960 " ;
				return false;
			}
			else if(m_nPoints > 32400000)
			{
				errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument\n Maximum memory limit 32,400,000";
				return false;
			}
			else 
			{
				errMessage = "";
				return true;
			}
		}
	}
	#endregion

	#region AWG710BClass
	public class AWG710BEquValidate:EquValidateUtil
	{

		public AWG710BEquValidate()
		{
			m_dbSamplingRate = 4200000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 4200000000.0 && m_dbSamplingRate >= 50000.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 4.2GS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			if(m_nPoints > 959 && m_nPoints < 64800001 ) 
			{
 
				if(m_nPoints % 4 == 0 )
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4\nFor AWG710B total points should be a multiple of 4";
					return false;
				}

			}
			else if (m_nPoints < 960)
			{
				errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 960 " ;
				return false;
			}
			else if(m_nPoints > 64800000)
			{
				errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 64,800,000";
				return false;
			}
			else 
			{
				errMessage = "";
				return true;
			}
		}
	}//End of AWG710B Class
	#endregion

	#region AWG615Class
	public class AWG615EquValidate:EquValidateUtil
	{

		public AWG615EquValidate()
		{
			m_dbSamplingRate = 2700000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 2700000000.0 && m_dbSamplingRate >= 50000.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 2.6GS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			if(m_nPoints > 959 && m_nPoints < 64800001 ) 
			{
 
				if(m_nPoints % 4 == 0 )
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4 \nFor AWG615 total points should be a multiple of 4";
					return false;
				}

			}
			else if (m_nPoints < 960)
			{
				errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 960 " ;
				return false;
			}
			else if(m_nPoints > 64800000)
			{
				errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 64,800,000";
				return false;
			}
			else 
			{
				errMessage = "";
				return true;
			}
		}
	}//End of AWG615 Class
	#endregion

	#region AWG610Class
	public class AWG610EquValidate:EquValidateUtil
	{

		public AWG610EquValidate()
		{
			m_dbSamplingRate = 2600000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 2600000000.0 && m_dbSamplingRate >= 50000.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 2.6GS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 512 to 8100032 points, and the count must be a multiple of 8.
			if(m_nPoints > 511 && m_nPoints < 8100033 ) 
			{
 
				if(m_nPoints % 8 == 0 )
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1226:\nTotal Points not a multiple of 8 \nFor AWG610 total points should be a multiple of 8";
					return false;
				}

			}
			else if (m_nPoints < 512)
			{
				errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required for AWG 610 is 5120 " ;
				return false;
			}
			else if(m_nPoints > 8100033)
			{
				errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 8,100,032";
				return false;
			}
			else 
			{
				errMessage = "";
				return true;
			}
		}
	}//End of AWG610 Class
	#endregion

	#region AWG5X0Class
	public class AWG5X0EquValidate:EquValidateUtil
	{

		public AWG5X0EquValidate()
		{
			m_dbSamplingRate = 1000000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 1000000000.0 && m_dbSamplingRate >= 50000.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 1GS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 256 to 4194048 points, and the count must be a multiple of 4.
			if(m_nPoints > 255 && m_nPoints < 4194049 ) 
			{
 
				if(m_nPoints % 4 == 0 )
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4 \nTotal number of points should be a multiple of 4";
					return false;
				}
			}
			else if (m_nPoints < 256)
			{
				errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 256 " ;
				return false;
			}
			else if(m_nPoints > 4194048)
			{
				errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 4,194,048" ;
				return false;
			}
			else 
			{
				errMessage = "";
				return true;
			}
		}
	}//End of AWG5X0 Class
	#endregion

	#region AWG4X0Class
	public class AWG4X0EquValidate:EquValidateUtil
	{

		public AWG4X0EquValidate()
		{
			m_dbSamplingRate = 200000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 200000000.0 && m_dbSamplingRate >= 10000.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10KS/s - 200MS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 64 to 16200000 points inclusive, with no multiple rule for this model.
			if(m_nPoints > 63 && m_nPoints <= 16200000) 
			{
				errMessage = "";
				return true;
			}
			else
			{
				if(m_nPoints < 64)
				{
					errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 64 " ;
					return false;
				}
				else if(m_nPoints > 16200000)
				{
					errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 16,200,000";
					return false;
				}
				else
				{
					errMessage = "";
					return true;
				}
			}

	
		}
	}//End of AWG4X0 Class
	#endregion

	#region AWG2021Class
	public class AWG2021EquValidate:EquValidateUtil
	{

		public AWG2021EquValidate()
		{
			m_dbSamplingRate = 250000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 250000000.0 && m_dbSamplingRate >= 10.0)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10S/s - 250MS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 64 to 262144 points, and the count must be a multiple of 8.
			if(m_nPoints > 63 && m_nPoints <= 262144 ) 
			{
 
				if(m_nPoints % 8 == 0 )
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage =  " 1226:\nTotal Points not a multiple of 8\nFor AWG2021 total number of points should be a multiple of 8";
					return false;
				}

			}
			else if (m_nPoints < 64)
			{
				errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 64 " ;
				return false;
			}
			else if(m_nPoints > 262144)
			{
				errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 262,144";
				return false;
			}
			else 
			{
				errMessage = "";
				return true;
			}
		}
	}//End of AWG2021 Class
	#endregion

	#region AWG2005Class
	public class AWG2005EquValidate:EquValidateUtil
	{

		public AWG2005EquValidate()
		{
			m_dbSamplingRate = 20000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			// The lower bound .01 means 10 mS/s, so fractional rates are accepted here.
			if( m_dbSamplingRate <= 20000000.0 && m_dbSamplingRate >= .01)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10mS/s - 20MS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 16 to 65536 points inclusive, with no multiple rule.
			if(m_nPoints > 15 && m_nPoints <= 65536 ) 
			{
				errMessage = "";
				return true;
			}
			else
			{
				if(m_nPoints < 16)
				{
					errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 16 " ;
					return false;
				}
				else if(m_nPoints > 65536)
				{
					errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 65,536" ;
					return false;
				}
				else
				{
					errMessage = "";
					return true;
				}
			}
		}
		
	}//End of AWG2005 Class
	#endregion

	#region AFG3X0Class
	public class AFG3X0EquValidate:EquValidateUtil
	{

		public AFG3X0EquValidate()
		{
			m_dbSamplingRate = 16000000.0 ;
			m_nPoints = 1000;
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			if( m_dbSamplingRate <= 16000000.0 && m_dbSamplingRate >=.01)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10mS/s - 16MS/s";
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{

			// 10 to 16384 points inclusive, with no multiple rule.
			if(m_nPoints > 9 && m_nPoints <= 16384 ) 
			{
				errMessage = "";
				return true;
			}
			else
			{
				if(m_nPoints < 10)
				{
					errMessage =  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 10 " ;
					return false;
				}
				else if(m_nPoints > 16384)
				{
					errMessage =  "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 16,384" ;
					return false;
				}
				else
				{
					errMessage = "";
					return true;
				}
			}
		}
	}//End of AFG3X0 Class
	#endregion

	#region TourbillonClass
	/// <summary>
	/// Limits here come from the spec that GetTourbillonSpecForEquEditor fills for the selected
	/// model name, not from constants.
	/// </summary>
	public class TourbillonEquValidate:EquValidateUtil
	{
		private string m_sInstrumentSelection;

		public TourbillonEquValidate(string p_sInstSelected)
		{

			m_sInstrumentSelection = p_sInstSelected;
			

			try
			{
				// The spec must be filled before the defaults below, because the default rate is
				// the spec's StepOne_SR. If this throws, the rate and range stay unset.
				m_objInstSpec.GetTourbillonSpecForEquEditor(ref m_objTourbillonInstSpec , m_sInstrumentSelection);

				m_dbSamplingRate = m_objTourbillonInstSpec.StepOne_SR;
				m_nPoints = 1000;
				// The default range is the time for 1000 points at the default rate: at 250 MS/s
				// that is 1000 / 250000000 = 4 us.
				m_dbRange = m_nPoints / m_dbSamplingRate;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		public override bool IsRangeValid(out string errMessage)
		{
			// Model names must match these strings exactly, including the space. Any other name
			// accepts every range.
			switch(m_sInstrumentSelection)
			{
				case "AFG 3021" :
				case "AFG 3021B" :
				case "AFG 3022" :
				case "AFG 3022B" :
					if(m_dbRange < 0.00001 || m_dbRange >100.0)
					{
						errMessage = "1203:\nInvalid Range  \n Range supported is 100s - 10us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}
				case "AFG 3101" :
				case "AFG 3102" :
					if(m_dbRange > 100.0 || m_dbRange < 0.00005)
					{
						errMessage = "1203:\nInvalid Range  \nRange supported is 100s - 50us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}
				case "AFG 3251" :
				case "AFG 3252" :
					if(m_dbRange > 100.0 || m_dbRange < 0.00005)
					{
						errMessage = "1203:\nInvalid Range  \nRange supported is 100s - 50us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}
				default :
					errMessage = "";
					return true;
			}
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			// The upper rate is StepOne_SR, while the point limit below uses StepTwo_MaxPTS. The
			// lower bound .001 is in samples per second.
			if(m_dbSamplingRate >= .001 && m_dbSamplingRate <= m_objTourbillonInstSpec.StepOne_SR)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nSampling Rate supported by the instrument is " + FormatValue(m_objTourbillonInstSpec.StepOne_SR);
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{
			// Both bounds are inclusive and come from the loaded spec. With the struct left at its
			// zero default, only a count of 0 would pass.
			if(m_nPoints >= (m_objTourbillonInstSpec.MinPTS) && m_nPoints <= m_objTourbillonInstSpec.StepTwo_MaxPTS)
			{
				errMessage = "";
				return true;
			}
			else if (m_nPoints < m_objTourbillonInstSpec.MinPTS)
			{
				errMessage=  "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is " +  m_objTourbillonInstSpec.MinPTS  ;
				return false;
			}
			else if(m_nPoints > m_objTourbillonInstSpec.StepTwo_MaxPTS)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit " + m_objTourbillonInstSpec.StepTwo_MaxPTS;
				return false;
			}
			else 
			{
				errMessage="";
				return true;
			}
		}
	}//End of TourbillonClass
	#endregion
#endif
}//End of Namespace
