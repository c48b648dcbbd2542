using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.OleDb;
namespace WaveExpress
{
	/// <summary>
	/// This class implements the utility functions required by the equation editor class to validate 
	/// the information about the instrument sent by the equation editor class.
	/// This is the super class of all other validate util classes.
	/// </summary>
	public class EquValidateUtil
	{
		/// <summary>
		/// Holds the last value parsed by SetSamplingRate. The derived IsSamplingRateValid checks
		/// this field, so SetSamplingRate must run before it.
		/// </summary>
		protected double m_dbSamplingRate;
		protected long m_nPoints;
		protected double m_dbRange;
		/// <summary>
		/// Holds the last character of the text box, captured by the key-press handlers. Every call
		/// that reads the text overwrites it.
		/// </summary>
		protected char m_cPrev = '0';
		/// <summary>
		/// Derived constructors use this to fill the Tourbillon and IndyShannon spec objects.
		/// </summary>
		protected InstrumentSpec m_objInstSpec = new InstrumentSpec();
		public TourbillonInstSpec_Equ m_objTourbillonInstSpec = new TourbillonInstSpec_Equ(0,0);
		public IndyShannonInstSpec_Equ m_objIndyShannonInstSpec = new IndyShannonInstSpec_Equ(0,0);

		/// <summary>
		/// Default constructor to intialize Sampling Rate , TotalpPoints, Range constructor
		/// </summary>
		public EquValidateUtil()
		{
			// Defaults are 1 MS/s, 1000 points and a range of 0. Derived constructors overwrite
			// the first two.
			m_dbSamplingRate=1e6;
			m_nPoints = 1000;	
			m_dbRange=0;
		}

		/// <summary>
		/// Virtual function to validate the Sampling Rate, Base class returns bool value true
		/// </summary>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public virtual bool IsSamplingRateValid(out string errMessage)
		{
			// The base accepts any value. errMessage holds placeholder text even on success, so
			// callers should read it only when false is returned.
			errMessage = "error Message from base class";
			return true;
		}

		/// <summary>
		/// Virtual function to validate the TotalNumberofPoints, Base class returns bool value true
		/// </summary>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public virtual bool IsTotalNumberOfPointsValid(out string errMessage)
		{
			errMessage = "error Message from base class";
			return true;
		}

		/// <summary>
		/// Virtual function to validate the Range value, Base class returns true 
		/// </summary>
		/// <param name="errMessage"></param>
		/// <returns></returns>
		public virtual bool IsRangeValid(out string errMessage)
		{
			errMessage = "error Message from base class";
			return true;
		}
		/// <summary>
		/// Function to format a value with a suffix
		/// </summary>
		/// <param name="p_ndataValue">double value to be formatted</param>
		/// <returns>formatted string</returns>
		public string FormatValue(double p_ndataValue)
		{
			
			// Produces an engineering-prefix string. For example, 2.5e9 gives exponent 9, prefix
			// 'G' and divisor 1e9, so the result is "2.5G".
			int nPowerOf10 = 0;
			int nValDiv3;
		
			string strPrefix="";
			
			int nMultiple = 0;
			double nFactor;
			double dbDataValue= p_ndataValue;
			
			double dbNumber = p_ndataValue;
		
			string strNumber = "";
		
			// Indexed by exponent + 12. Indices 12 to 14 are spaces, so values from 1 to 999 get
			// no prefix; k, M, G and T follow for exponents 3 to 14. Exponent 15 or above runs
			// past the end, throws, and the catch leaves an empty result.
			string scale = "               kkkMMMGGGTTT";
			try
			{
				if(dbNumber != 0)
				{
					// Only the exponent search uses the magnitude. dbNumber keeps the sign, so
					// -2000 becomes "-2k".
					dbDataValue = Math.Abs(dbDataValue);    

					// These two loops bring the magnitude to about [1, 10) and count the decimal
					// exponent; for example, 0.25 ends at 2.5 with exponent -1.
					while (dbDataValue > 1)
					{              
						dbDataValue /= 10;
						nPowerOf10++;
					}
					while (dbDataValue < 1)
					{                 
						dbDataValue *= 10;
						nPowerOf10--;          
					}
				
					if (nPowerOf10<0)
					{          
						// Indexed by 12 + exponent. Exponents -1 to -3 give 'm', -4 to -6 give
						// 'u', and so on down to -12 for 'p'. Below -12 the index is negative and
						// the catch handles the throw. For example, 0.5 becomes "500m".
						scale = "pppnnnuuummm";  
						strPrefix=scale.Substring(scale.Length+nPowerOf10,1);          
						if(strPrefix=="m") nMultiple=3;
						else if(strPrefix=="u") nMultiple=6;
						else if(strPrefix=="n") nMultiple=9;
						else if (strPrefix=="p") nMultiple=12;
						nFactor=Math.Pow(10,nMultiple);
						// The value is rounded to 4 decimals after scaling, so 1.23456e-3 shows as
						// "1.2346m".
						dbNumber=Math.Round(dbNumber*nFactor,4);
						strNumber = dbNumber.ToString();
					}	
					else
					{
						nValDiv3 = nPowerOf10;
						strPrefix=scale.Substring(nValDiv3+12,1);
						// Integer division floors the exponent to a multiple of 3 (4 becomes 3),
						// so 25000 becomes 25 with prefix 'k'.
						nMultiple=nValDiv3/3;
						nMultiple=nMultiple*3;
						nFactor=Math.Pow(10,nMultiple);
						dbNumber=dbNumber/nFactor;
						dbNumber=Math.Round(dbNumber,4);
			
						// Exponents 0 to 14 map to cases 3 to 8. string.Format receives the
						// number's text as its format string, so every case yields that text.
						switch((nValDiv3+11)/3)
						{
							case 3: 
								strNumber = dbNumber.ToString();
								break;
							case 4:
								strNumber = string.Format(dbNumber.ToString(), "0");
								break;
							case 5:
								strNumber = string.Format(dbNumber.ToString(), "0.000");
								break;
							case 6: 
								strNumber = string.Format(dbNumber.ToString(), "0.000000");
								break;
							case 7: 
								strNumber = string.Format(dbNumber.ToString(), "0.000000000");
								break;
							case 8:
								strNumber = string.Format(dbNumber.ToString(), "0.000000000000");
								break;
						}
					}
				
				}
				else if(dbNumber==0)
				{
					// Zero must skip the loops above, since the second one would never end for it.
					// It returns "0" with no prefix.
					strNumber = dbDataValue.ToString();
				}
			}
			catch
			{
				Trace.WriteLine("\n EXCEPTION in FormatValue in EquValidateUtil");
			}
			
			// A single space means exponents 0 to 2, which carry no prefix. strPrefix stays empty
			// for zero or after a caught exception.
			if(strPrefix !=" ")
                return strNumber + strPrefix;
			return strNumber;

		}

		/// <summary>
		/// function to scale a string value depending on the value of prefix
		/// </summary>
		/// <param name="p_sDataStr">String value to convert</param>
		/// <returns>converted value</returns>
		private long GetConvertedValue(string p_sDataStr)
		{
			// Parses a point count with an optional one-letter suffix. Suffixed values round half
			// up: "2.5K" gives 2500, "600m" gives 1 and "400m" gives 0. Unsuffixed values are
			// truncated, so "999.9" gives 999. Empty input makes Substring throw outside the try,
			// so callers must reject it first.
			int nLength= p_sDataStr.Length;
			string sData =  p_sDataStr.Substring(0, nLength-1);
			string sMultiplier = p_sDataStr.Substring(nLength-1) ;
			long lConvertedVal = 0;
			if(sMultiplier == "M" || sMultiplier == "K" || sMultiplier == "G" ||
				sMultiplier == "m" || sMultiplier == "u" || sMultiplier == "n" ||sMultiplier == "k")
			{
				try
				{
					double Val = Convert.ToDouble(sData);
					switch(sMultiplier)
					{
						
						case "K":
							lConvertedVal = (long)Math.Floor((Val * 1E3) +0.5);
							break;
						case "k":
							lConvertedVal= (long)Math.Floor((Val * 1E3) +0.5);
							break;
						case "M":
							lConvertedVal= (long)Math.Floor((Val * 1E6)+0.5);
							break;
						case "G":
							lConvertedVal= (long)Math.Floor((Val * 1E9)+0.5);
							break;
						case "m":
							lConvertedVal = (long)Math.Floor((Val / 1E3)+0.5);
							break;
						case "u":
							lConvertedVal = (long)Math.Floor((Val / 1E6)+0.5);
							break;
						case "n":
							lConvertedVal = (long)Math.Floor((Val / 1E9)+0.5);
							break;
						case "p":
							lConvertedVal = (long)Math.Floor((Val / 1E12)+0.5);
							break;
					}
				}
				catch
				{
					Trace.WriteLine("Exception in Getconverted value equation editor");
				}
				return lConvertedVal;
			}
			try
			{
				lConvertedVal = (long)(Convert.ToDouble(p_sDataStr));
			}
			catch
			{
				Trace.WriteLine("Exception in Getconverted value equation editor");
			}
			return lConvertedVal;
		}
		/// <summary>
		/// Function to scale a string value depending on the value of prefix
		/// </summary>
		/// <param name="p_sDataStr">string value to be scaled</param>
		/// <returns>sclaed value</returns>
		public double GetDeFormattedValue(string p_sDataStr)
		{
			// Handles suffixes like GetConvertedValue but keeps the fraction and catches nothing:
			// "2.5M" gives 2.5e6 and "10u" gives 1e-5. Empty or unparsable text throws to the
			// caller.
			int nLength= p_sDataStr.Length;
			string sData =  p_sDataStr.Substring(0, nLength-1);
			string sMultiplier = p_sDataStr.Substring(nLength-1) ;
			double dbConvertedVal=0;
			if(sMultiplier == "M" || sMultiplier == "K" || sMultiplier == "G" ||
				sMultiplier == "m" || sMultiplier == "u" || sMultiplier == "n" ||sMultiplier == "k")
			{
				dbConvertedVal = Convert.ToDouble(sData);
				switch(sMultiplier)
				{
						
					case "K":
						dbConvertedVal *= 1E3;
						break;
					case "k":
						dbConvertedVal *= 1E3;
						break;
					case "M":
						dbConvertedVal *= 1E6;
						break;
					case "G":
						dbConvertedVal *= 1E9;
						break;
					case "m":
						dbConvertedVal /= 1E3;
						break;
					case "u":
						dbConvertedVal /= 1E6;
						break;
					case "n":
						dbConvertedVal /= 1E9;
						break;
				}
				return dbConvertedVal;
			}
			dbConvertedVal = Convert.ToDouble(p_sDataStr);
			return dbConvertedVal;

		}

		/// <summary>
		/// function to convert the sampling rate string and set the value of m_dbSamplingRate
		/// </summary>
		/// <param name="p_sSamplingRateValue">sampling rate string</param>
		/// <param name="errMessage">error occered in setting the sampling rate</param>
		/// <returns>true on setting the sampling rate successfully. false if the value is empty or invalid</returns>
		public bool SetSamplingRate(string p_sSamplingRateValue, out string errMessage)
		{
			string sSamplingRateValue= p_sSamplingRateValue;
			int nLength = sSamplingRateValue.Length;
			try
			{
				// A lone '.' or suffix letter would leave nothing to parse, so it gets 1201 here.
				// Other lone letters such as "k" throw in the parser and get 1202 from the catch.
				if(nLength == 0 || sSamplingRateValue == null || sSamplingRateValue=="." || sSamplingRateValue=="K" || 
					sSamplingRateValue=="M" || sSamplingRateValue=="G" || sSamplingRateValue == "m")
				{
					errMessage = "1201:\nenter a value";
					return false;
				}
				// The field is written before the zero test, so after a 1201 for "0" it still
				// holds 0.
				m_dbSamplingRate = GetDeFormattedValue(sSamplingRateValue);		
				if(m_dbSamplingRate==0)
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
			errMessage="";
			return true;
		}

		/// <summary>
		/// function to convert the total number of points string and set the value of m_nPoints
		/// </summary>
		/// <param name="p_sTotalNumOfPoints">Total number of points input as string</param>
		/// <param name="errMessage">error occered in setting the total number of points</param>
		/// <returns>true on setting the total number of points successfully. false if the value is empty or invalid</returns>
		public bool SetTotalNumberOfPoints(string p_sTotalNumOfPoints, out string errMessage)
		{
			string sTotalNumOfPoints = p_sTotalNumOfPoints;
			// Empty and bare-suffix input must be stopped here, because GetConvertedValue throws
			// on empty text.
			if(sTotalNumOfPoints.Length == 0 || sTotalNumOfPoints == null || sTotalNumOfPoints=="." ||
				sTotalNumOfPoints=="K" || sTotalNumOfPoints=="M" || sTotalNumOfPoints=="G")
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			
			try
			{
			    m_nPoints = GetConvertedValue(sTotalNumOfPoints);		
				// Zero covers both a typed 0 and a parse failure, since GetConvertedValue returns
				// 0 after logging.
				if(m_nPoints == 0)
				{
					errMessage = "1202:\nInvalid value";
					return false;
				}
			}
			catch (Exception )
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}
			errMessage="";
			return true;
		}

		/// <summary>
		/// function to return the sampling rate
		/// </summary>
		/// <returns></returns>
		public double GetSamplingRate()
		{
			return m_dbSamplingRate;
		}

		/// <summary>
		/// function to return the total number of points
		/// </summary>
		/// <returns></returns>
		public long GetTotalNumberOfPoints()
		{
			return m_nPoints;	
		}

		/// <summary>
		/// function to return the range
		/// </summary>
		/// <returns></returns>
		public double GetRange()
		{
			return m_dbRange;
		}
		
		/// <summary>
		/// Function to set range
		/// </summary>
		/// <param name="p_sRange">string having the range value</param>
		/// <param name="errMessage">error message</param>
		/// <returns>true on setting the range</returns>
		public bool SetRange(string p_sRange, out string errMessage)
		{	

			// Nothing is caught here, so empty or unparsable text throws to the caller. Otherwise
			// this returns true without checking limits; IsRangeValid applies them.
			m_dbRange = GetDeFormattedValue(p_sRange);
			errMessage = "";	
		
			return true;
		}

		/// <summary>
		/// A function to evaluate the KeyPress Event of a text box depending on its current caret position for TotalPoints
		/// </summary>
		/// <param name="e">Key press event</param>
		/// <param name="p_nCaretPos">current position of the caret in the textbox</param>
		/// <param name="p_sText">current text in the textbox</param>
		public void IsValidKeyPressForTotalPoints(KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			// Setting e.Handled to true drops the key. Allowed keys are digits, backspace (8) and
			// the suffixes K, k, M and G. There is no decimal point, since the count is whole.
			int nCaretPos = p_nCaretPos;
			if(nCaretPos == 0)
			{	
				// The first character must be 1 to 9, so a count cannot start with 0.
				if((e.KeyChar >= '1' && e.KeyChar <= '9')||(e.KeyChar == 8 ))
				{
					e.Handled = false;
				}
				else 
				{
					e.Handled = true;
				}
			}
			else if(nCaretPos > 0)
			{
				// m_cPrev is the last character of the text, not the one before the caret.
				char[] charPrev = p_sText.ToCharArray(p_sText.Length - 1, 1);
				m_cPrev = charPrev[0];
				if((e.KeyChar >= '0' && e.KeyChar <= '9')||(e.KeyChar == 8 || e.KeyChar == 'M'|| e.KeyChar == 'G' || e.KeyChar == 'K'|| e.KeyChar == 'k'))
				{		
					if (nCaretPos >= 2 && e.KeyChar != 8)
					{
						// After a suffix letter, digits are accepted but a further suffix letter
						// is dropped.
						if ((m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G'|| m_cPrev == 'k'))
						{	
							if(nCaretPos <=p_sText.Length && (e.KeyChar >= '0' && e.KeyChar <= '9'))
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
					if( m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G'|| m_cPrev == 'k')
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
		/// A function to evaluate the KeyPress Event of a text box depending on its current caret position for a sampling rate
		/// </summary>
		/// <param name="e">KeyPress Event</param>
		/// <param name="p_nCaretPos">current caret of the textbox</param>
		/// <param name="p_sText"> current text of the textbox</param>
		public void IsValidKeyPressForSamplingRate(KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			int nCaretPos = p_nCaretPos;
			string sText = p_sText;
			// The last character is read before the caret test, and only when p_sText is not
			// empty.
			if(sText.Length > 0)
			{
				char[] charPrev = p_sText.ToCharArray(sText.Length - 1, 1);
				m_cPrev = charPrev[0];
			}
			if(nCaretPos == 0)
			{
				// At position 0, a digit, '.' or backspace is allowed. Unlike the points box, a
				// leading zero is permitted.
				if((e.KeyChar== '0' || e.KeyChar== '1' || e.KeyChar== '2' || e.KeyChar== '3' || e.KeyChar== '4' || e.KeyChar== '5' || e.KeyChar== '6' || e.KeyChar== '7' || e.KeyChar== '8' || e.KeyChar== '9'|| e.KeyChar == 8 || e.KeyChar == '.' ))
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
			else if(nCaretPos > 0)
			{		
				if((e.KeyChar >= '0' && e.KeyChar <= '9')||(e.KeyChar == 'K'|| e.KeyChar == 'M'|| e.KeyChar == 'G'|| e.KeyChar == '.'|| e.KeyChar == 8|| e.KeyChar == 'm'|| e.KeyChar == 'k'))
				{		
					if (nCaretPos >= 2 && e.KeyChar != 8)
					{
						// After a suffix letter, a key is accepted only when inserted before the
						// end, so the suffix stays the last character.
						if((m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G' || m_cPrev == 'm' || m_cPrev == 'k'))
						{
							
							if(nCaretPos < sText.Length)
							{
								e.Handled = false;
							}
							else
							{
								e.Handled = true;
							}
						}
						else if (m_cPrev == '.')
						{
							// After '.', a digit or suffix letter is accepted at once.
							if((e.KeyChar >= '0' && e.KeyChar <= '9')||(e.KeyChar == 'K' || e.KeyChar == 'M' || e.KeyChar == 'G'||e.KeyChar=='m'|| e.KeyChar == 'k'))
							{
								e.Handled = false;
								m_cPrev = e.KeyChar;
								return ;
							}
						}
						// Only a '.' directly after a '.' at the end of the text is rejected; a
						// second '.' elsewhere passes.
						if(m_cPrev == '.' && e.KeyChar == '.')
						{
							e.Handled = true;
							return ;
						}
					}
					e.Handled = false;
					m_cPrev = e.KeyChar;
					return ;
				}
				else
				{
					e.Handled = true;
				}

			}
		}


		/// <summary>
		/// A function to evaluate the KeyPress Event of a text box depending on its current caret position for Range
		/// </summary>
		/// <param name="e">KeyPress Event</param>
		/// <param name="p_nCaretPos">current caret of the textbox</param>
		/// <param name="p_sText"> current text of the textbox</param>
		public void IsValidKeyPressforRange(KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			// Allows digits, '.', backspace and the sub-unit suffixes m, u, n and p. Any exception
			// is logged and leaves e.Handled as it was.
			int nCaretPos = p_nCaretPos;
			try
			{
				if (nCaretPos == 0)
				{
					if((e.KeyChar >= '0' && e.KeyChar <= '9')||(e.KeyChar == 8 ||e.KeyChar=='.'))
					{
						e.Handled = false;
					}
					else 
					{
						e.Handled = true;
					}
				}//if(caret==o)
				else if (nCaretPos > 0)  
				{
					char[] charPrev = p_sText.ToCharArray(p_sText.Length - 1, 1);
					m_cPrev = charPrev[0];

					//To check whether the pressed keys are one among the allowed keys
					if((e.KeyChar >= '0' && e.KeyChar <= '9')||(e.KeyChar == 'm'|| e.KeyChar == 'u' || e.KeyChar == 'n'|| e.KeyChar == 'p'|| e.KeyChar == '.'|| e.KeyChar == 8))
					{
						if (e.KeyChar != 8)
						{
							// After a suffix, only a digit or '.' inserted before the end is
							// accepted; any key at the end is dropped.
							if ((m_cPrev == 'm' || m_cPrev == 'u' || m_cPrev == 'n' || m_cPrev == 'p'))
							{	
								if(nCaretPos < p_sText.Length)
								{
									if((e.KeyChar >= '0' && e.KeyChar <= '9')||e.KeyChar == '.')
									{		
										e.Handled = false;
										return;
									}
								}

								e.Handled = true;
								return;
							}
							else if(m_cPrev == '.')
							{
								if((e.KeyChar >= '0' && e.KeyChar <= '9')|| e.KeyChar == 'm' || e.KeyChar == 'u'|| e.KeyChar == 'n'|| e.KeyChar == 'p')
								{
									e.Handled = false;
									return;
								}
							}
							// Applies the same doubled-dot rule as the sampling-rate box.
							if(m_cPrev == '.' && e.KeyChar == '.')
							{
								e.Handled = true;
								return;
							}
						}
						e.Handled = false;
				
					}//if pressed key belongs to the allowed set
					else
					{
						e.Handled = true;
					}

				}//if(caret>0)

			}//TRY
			catch(Exception exc)
			{
				Trace.WriteLine(exc.Message + "Standard Waveform");
			}

		}//IsValidKeyPressforRange
	}
}
