/*
 * Replaces DomainUpDown's item-list stepping with numeric stepping over the control's own text, in
 * either a double mode or an int mode. SetMaxMinStep picks the mode and its bounds. UpButton and
 * DownButton read Text and expand a trailing m, k/K, M or G multiplier through IsSIUintPresent and
 * SetValue. They then add or subtract the step, clamp the result to the bound and write Text back.
 * A parse failure is caught and traced, which leaves Text as it was.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
	public class domainUpDown : DomainUpDown
	{
		private const double m_dbCtoff = 10000;
		private bool m_bINTFlag = false;
		private string m_sCtlVal;
		/// <summary>
		/// Format for a clamped double; it is switched to m_sExpFormat when the range exceeds 1000,
		/// so a maximum of 5000 shows as 5.000000e+003.
		/// </summary>
		private string m_sFloatFormat = "f3";
		private string m_sExpFormat = "e";

		/// <summary>
		/// Double-mode bounds, which are public and read by the buttons only while m_bINTFlag is
		/// false.
		/// </summary>
		public double m_dbMax, m_dbMin, m_dbStep;
		public int m_nMax, m_nMin, m_nStep;

		#region domainUpDown
		public domainUpDown()
		{
			m_sCtlVal = "1.000"; 
			m_dbMax = 2;
			m_dbMin = 0;
			m_dbStep = 0.001;
			m_nMax = 2;
			m_nMin = 0;
			m_nStep = 1;		
		}
		#endregion domainUpDown

		#region SetControlVal
		/// <summary>
		/// Only sets the cached value; each button press overwrites it from Text before using it.
		/// </summary>
		public void SetControlVal(string p_strCtlVal)
		{
			m_sCtlVal = p_strCtlVal;
		}
		#endregion SetControlVal

		#region SetMaxMinStep
		public void SetMaxMinStep(double p_dbMax, double p_dbMin, double p_dbStep)
		{
			m_dbStep = p_dbStep;
			m_dbMax = p_dbMax;
			m_dbMin = p_dbMin;
			// Selects double mode; the int fields keep their values but are ignored from now on.
			m_bINTFlag = false;
		}
		public void SetMaxMinStep(int p_nMax, int p_nMin, int p_nStep)
		{
			m_nStep = p_nStep;
			m_nMax = p_nMax;
			m_nMin = p_nMin;
			m_bINTFlag = true;
		}
		#endregion SetMaxMinStep

		#region DownButton
		public override void DownButton()
		{
			try
			{
				m_sCtlVal = this.Text;
				string sResult = string.Empty;
				double dbConversion = 0;
				int nConversion = 0;
				string FormatFloat = m_sFloatFormat;
				bool bFlagSuccess = false;

				//Parse for SI units
				if (IsSIUintPresent(m_sCtlVal))
				{
					bFlagSuccess = SetValue(m_sCtlVal, ref sResult);
					if (bFlagSuccess)
					{
						m_sCtlVal = sResult;
					}
				}

				//for INT
				if (m_bINTFlag == false)
				{
					//If it is too large numbers
					if (((m_dbMax - m_dbMin) > 1000))
						FormatFloat = m_sExpFormat;

					dbConversion = Convert.ToDouble(m_sCtlVal);

					// A value below the minimum is clamped to it in the chosen format; otherwise
					// the difference uses plain ToString, so with the defaults 1.000 becomes
					// 0.999.
					if ((dbConversion - m_dbStep) < m_dbMin)
						this.Text = m_dbMin.ToString(FormatFloat);
					else
						this.Text = ((dbConversion) - m_dbStep).ToString();
				}
				else
				{
					// In int mode, text such as 1.000 throws here; the catch logs it and Text
					// stays unchanged.
					nConversion = Convert.ToInt32(m_sCtlVal);

					if ((nConversion - m_nStep) < m_nMin)
						this.Text = m_nMin.ToString();
					else
						this.Text = ((nConversion) - m_nStep).ToString();
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("DownButton exception in domainUpDown.cs");
			}
		}

		#endregion DownButton

		#region UpButton
		public override void UpButton()
		{
			try
			{
				m_sCtlVal = this.Text;
				string sResult = string.Empty;
				double dbConversion = 0;
				int nConversion = 0;
				bool bFlagSuccess = false;
				string FormatFloat = m_sFloatFormat;

				//Parse for SI units
				if (IsSIUintPresent(m_sCtlVal))
				{
					bFlagSuccess = SetValue(m_sCtlVal, ref sResult);
					if (bFlagSuccess)
					{
						m_sCtlVal = sResult;
					}
				}

				if (m_bINTFlag == false)
				{
					//If it is too large numbers
					if (((m_dbMax - m_dbMin) > 1000))
						FormatFloat = m_sExpFormat;

					dbConversion = Convert.ToDouble(m_sCtlVal);

					// With the defaults, 2.5k expands to 2500, and 2500.001 exceeds 2, so Text
					// becomes 2.000.
					if ((dbConversion + m_dbStep) > m_dbMax)
						this.Text = m_dbMax.ToString(FormatFloat);
					else
						this.Text = ((dbConversion) + m_dbStep).ToString();
				}
				else
				{
					nConversion = Convert.ToInt32(m_sCtlVal);

					if ((nConversion + m_nStep) > m_nMax)
						this.Text = m_nMax.ToString();
					else
						this.Text = ((nConversion) + m_nStep).ToString();
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("UpButton exception in domainUpDown.cs");
			}
		}

		#endregion UpButton
		
		#region SetValue

		/// <summary>
		/// Treats the last character as a multiplier: k or K multiplies by 1000, m divides by 1000,
		/// and M and G scale by a million and a billion. Any other ending passes the input through
		/// unchanged and still returns true; a number that cannot be parsed returns false.
		/// </summary>
		private bool SetValue(string p_sValue, ref string p_sFormattedValue)
		{
			string sControlValue = p_sValue;

			int nIndex = 0;
			bool parseSucceeded = false;
			double dbValue = 0;

			try
			{
				if (sControlValue == "")
				{
					return false;
				}

				nIndex = sControlValue.Length;
				string sValueWithoutUnits = sControlValue.Substring(0, nIndex-1);
				string sCharUnits = sControlValue.Substring(nIndex-1);

				//Check for Units
				if (sCharUnits == "m" || sCharUnits == "k" || sCharUnits == "K" || sCharUnits == "M" || sCharUnits == "G")
				{
					dbValue = Convert.ToDouble(sValueWithoutUnits);
					//Do the Division Part
					switch(sCharUnits)
					{					
						case "k":
                        case "K":
							dbValue *= 1000;
							break;
						case "m":
							dbValue /= 1000;
							break;
						case "M":
							dbValue *= 1000000;
							break;
						case "G":
							dbValue *= 1000000000;
							break;
					}
					p_sFormattedValue = dbValue.ToString();
					return true;
				}
				else
				{
					p_sFormattedValue = p_sValue;
					parseSucceeded = true;
				}

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("SetValue() exception in domainUpDown.cs");
				parseSucceeded = false;
			}

			return parseSucceeded;
		}
		#endregion SetValue

		#region IsSIUintPresent
		/// <summary>
		/// Matches these letters anywhere in the text, whereas SetValue acts only on a final one; a
		/// true result just routes the text into SetValue.
		/// </summary>
		private bool IsSIUintPresent(string p_sCtlVal)
		{
			int i = -1;
			try
			{
				if (p_sCtlVal == "")
				{
					return false;
				}

				i = p_sCtlVal.IndexOf("m");
				if (i != -1)
					return true;
				i = p_sCtlVal.IndexOf("k");
				if (i != -1)
					return true;
				i = p_sCtlVal.IndexOf("K");
				if (i != -1)
					return true;
				i = p_sCtlVal.IndexOf("G");
				if (i != -1)
					return true;
				i = p_sCtlVal.IndexOf("M");
				if (i != -1)
					return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("IsSIUintPresent exception in domainUpDown.cs");
			}
			return false;
		}
		#endregion IsSIUintPresent

	}
}
