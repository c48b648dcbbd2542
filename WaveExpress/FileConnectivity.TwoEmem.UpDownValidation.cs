/*
 * Validates and applies the numeric entries on the instrument-connection form: marker voltages,
 * AFG amplitude and offset, edit memory size, phase, output frequency and clock. Most controls
 * follow one pattern: a TextChanged handler parses the text into a shared field such as m_dbFreq,
 * m_nEMEMSize or m_nPhase and flags parse errors, a Validating handler checks the parsed value
 * against the control's m_dbMax/m_dbMin or m_nMax/m_nMin and cancels the focus change, and
 * Validated clears the error. Amplitude and offset each reset the other control's limits after
 * validation. All handlers share m_sErrorMsg and errorProvider1. The form also closes on Escape
 * and keeps the two marker check boxes in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using ArbConnect;
using DevComponents.DotNetBar;
using ArbExpress.Common;

namespace WaveExpress
{
	public partial class FileConnectivity : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
	{
		/// <summary>
		/// Setting e.Cancel keeps focus in the control until the marker voltage check passes, with
		/// the message shown beside it; an exception is only traced, so a throwing check lets focus
		/// leave with no error shown.
		/// </summary>
		private void Marker1HighdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserMrkrVoltageValid(Marker1HighdomainUpDown.m_dbMax, Marker1HighdomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(Marker1HighdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in Marker1HighdomainUpDown_Validating");
			}
		}

		/// <summary>
		/// WinForms raises Validated only when Validating was not cancelled, so this removes any
		/// message left by an earlier TextChanged or Validating call.
		/// </summary>
		private void Marker1HighdomainUpDown_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(Marker1HighdomainUpDown, "");
		}

		/// <summary>
		/// When an instrument is connected and IsMarkerSupported rejects its name, the text is
		/// ignored; with m_ObjInstr null the check is skipped and the text is still parsed.
		/// </summary>
		private void Marker1LowdomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_ObjInstr != null)
					if (!IsMarkerSupported(m_ObjInstr.m_strInstrName))
						return;
				// Cleared before parsing so a corrected entry removes the old message;
				// SetVoltageValue reports its reason through the shared m_sErrorMsg.
				this.errorProvider1.SetError(Marker1LowdomainUpDown, "");
				if(!SetVoltageValue(Marker1LowdomainUpDown.Text, out m_sErrorMsg))
				{
					this.errorProvider1.SetError(Marker1LowdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in Marker1LowdomainUpDown_TextChanged");
			}
		}

		private void Marker1LowdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserMrkrVoltageValid(Marker1LowdomainUpDown.m_dbMax, Marker1LowdomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(Marker1LowdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in Marker1LowdomainUpDown_Validating");
			}
		}

		private void Marker1LowdomainUpDown_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(Marker1LowdomainUpDown, "");
		}

		/// <summary>
		/// Same flow as the low marker 1 handler, applied to the high marker 2 control.
		/// </summary>
		private void Marker2HighdomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_ObjInstr != null)
					if(!IsMarkerSupported(m_ObjInstr.m_strInstrName))
						return;
				this.errorProvider1.SetError(Marker2HighdomainUpDown, "");
				if(!SetVoltageValue(Marker2HighdomainUpDown.Text, out m_sErrorMsg))
				{
					this.errorProvider1.SetError(Marker2HighdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in Marker2HighdomainUpDown_TextChanged");
			}

		}

		private void Marker2HighdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserMrkrVoltageValid(Marker2HighdomainUpDown.m_dbMax, Marker2HighdomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(Marker2HighdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in Marker2HighdomainUpDown_Validating");
			}
		}

		private void Marker2HighdomainUpDown_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(Marker2HighdomainUpDown, "");
		}

		private void Marker2LowdomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_ObjInstr != null)
					if(!IsMarkerSupported(m_ObjInstr.m_strInstrName))
						return;
				this.errorProvider1.SetError(Marker2LowdomainUpDown, "");
				if(!SetVoltageValue(Marker2LowdomainUpDown.Text, out m_sErrorMsg))
				{
					this.errorProvider1.SetError(Marker2LowdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in Marker2LowdomainUpDown_TextChanged");
			}
		}

		private void Marker2LowdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserMrkrVoltageValid(Marker2LowdomainUpDown.m_dbMax, Marker2LowdomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(Marker2LowdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in Marker2LowdomainUpDown_Validating");
			}
		}

		private void Marker2LowdomainUpDown_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(Marker2LowdomainUpDown, "");
		}

		/// <summary>
		/// Checks the AFG amplitude with IsUserVoltageValid against this control's own limits.
		/// </summary>
		private void AFGVoltagedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserVoltageValid(AFGVoltagedomainUpDown.m_dbMax, AFGVoltagedomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(AFGVoltagedomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in AFGVoltagedomainUpDown_Validating");
			}
		}

		/// <summary>
		/// After an amplitude is accepted, recomputes the offset control's range from it; empty
		/// text leaves the offset limits unchanged.
		/// </summary>
		private void AFGVoltagedomainUpDown_Validated(object sender, System.EventArgs e)
		{
			try
			{
				this.errorProvider1.SetError(AFGVoltagedomainUpDown, "");
				double maxVal = 5;
				double minVal = -5;
				double ampVal = 1;
				if(AFGVoltagedomainUpDown.Text != "")
				{
					ampVal = Convert.ToDouble(AFGVoltagedomainUpDown.Text);
					// Amplitudes of at least 0.505 leave room of 5 minus half the amplitude, e.g.
					// amplitude 2 gives offset limits of -4 to 4; smaller amplitudes get a fixed
					// range of -0.75 to 0.75.
					if(ampVal>=0.505)
					{
						maxVal = 5 - ampVal/2;
						minVal = -1*maxVal;
					}
					else
					{
						maxVal = .75;
						minVal = -.75;
					}//end if

					// maxVal and minVal are bounded by the model's offset limits.
					if(maxVal > m_dbAFGMAXOFFSET)  
							maxVal = m_dbAFGMAXOFFSET;

					// A maximum pushed below the model's minimum offset is raised to that minimum,
					// so the range does not invert.
					if(maxVal < m_dbAFGMINOFFSET)  
						maxVal = m_dbAFGMINOFFSET;

					if(minVal < m_dbAFGMINOFFSET)
						minVal = m_dbAFGMINOFFSET;

					// For series outside the four listed, the computed range with a 0.005 step is
					// applied and the method ends; for the listed series the instrument's own
					// offset limits for the selected channel replace the computed ones, with a
					// 0.01 step.
					int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
					switch(nSeries)
					{
						case (int)ArbSeries.AWG710: 
						case (int)ArbSeries.AWG710B: 
						case (int)ArbSeries.AWG610: 
						case (int)ArbSeries.AWG420:
							break;
						default:
							AFGVOffsetdomainUpDown.SetMaxMinStep(maxVal, minVal, 0.005);
							return;
					}
					string minval = "";
					string maxval = "";
					short nIndex = this.GetChannelSelected();
					m_ObjInstr.GetAFGOffsetMinMax(nIndex, out minval, out maxval);
					maxVal = Convert.ToDouble(maxval);
					minVal = Convert.ToDouble(minval);
					AFGVOffsetdomainUpDown.SetMaxMinStep(maxVal, minVal, 0.01);
				}//end if
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("AFGVoltagedomainUpDown_Validated exception");
			}
		}

		/// <summary>
		/// Parses the offset text through SetOffsetValue and shows its error, in the same pattern
		/// as the other TextChanged handlers.
		/// </summary>
		private void AFGVOffsetdomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.errorProvider1.SetError(AFGVOffsetdomainUpDown, "");

				if(!SetOffsetValue(AFGVOffsetdomainUpDown.Text, out m_sErrorMsg))
				{
					this.errorProvider1.SetError(AFGVOffsetdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in AFGVOffsetdomainUpDown_TextChanged");
			}
		}

		/// <summary>
		/// Rejects an offset outside the offset control's current limits, which
		/// AFGVoltagedomainUpDown_Validated sets from the amplitude.
		/// </summary>
		private void AFGVOffsetdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try{
				if(!IsUserVOffsetValid(AFGVOffsetdomainUpDown.m_dbMax, AFGVOffsetdomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(AFGVOffsetdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in AFGVOffsetdomainUpDown_Validating");
			}

		}

		/// <summary>
		/// Mirror of the amplitude case: once an offset is accepted, the amplitude control's range
		/// is recomputed from it.
		/// </summary>
		private void AFGVOffsetdomainUpDown_Validated(object sender, System.EventArgs e)
		{
			try
			{
				this.errorProvider1.SetError(AFGVOffsetdomainUpDown, "");
				double maxVal = 10;
				double minVal = 0.05;
				double offset = 1;
				double step = 0.005;

				if(AFGVOffsetdomainUpDown.Text != "")
				{
					offset = Convert.ToDouble(AFGVOffsetdomainUpDown.Text);
					// The amplitude may swing to twice the headroom left by the offset, e.g.
					// offset 1.5 gives 2*(5-1.5) = 7, then capped at m_dbAFGMAXAMP; the minimum is
					// always m_dbAFGMINAMP.
					maxVal = 2*(5 - Math.Abs(offset));
					if(maxVal > m_dbAFGMAXAMP)  
							maxVal = m_dbAFGMAXAMP;
		
					minVal = m_dbAFGMINAMP;
					// For the four listed series, the instrument's amplitude limits for the
					// selected channel override the computed range.
					int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
					switch(nSeries)
					{
						case (int)ArbSeries.AWG710: 
						case (int)ArbSeries.AWG710B: 
						case (int)ArbSeries.AWG610: 
						case (int)ArbSeries.AWG420:
							break;
						default:
							AFGVoltagedomainUpDown.SetMaxMinStep(maxVal, minVal, step);
							return;
					}
					string minval = "";
					string maxval = "";
					short nIndex = this.GetChannelSelected();
					m_ObjInstr.GetAFGAmplitudeMinMax(nIndex, out minval, out maxval);
					maxVal = Convert.ToDouble(maxval);
					minVal = Convert.ToDouble(minval);
					AFGVoltagedomainUpDown.SetMaxMinStep(maxVal, minVal, 0.01);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("AFGVOffsetdomainUpDown_Validated exception");
			}
		}

		/// <summary>
		/// Parses the memory size into m_nEMEMSize on every keystroke.
		/// </summary>
		private void EMEMSizedomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.errorProvider1.SetError(EMEMSizedomainUpDown, "");

				if(!SetEMEMSizeValue(EMEMSizedomainUpDown.Text, out m_sErrorMsg))
				{
					this.errorProvider1.SetError(EMEMSizedomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in EMEMSizedomainUpDown_TextChanged");
			}

		}
		/// <summary>
		/// Accepts a plain point count or a count with a K/k suffix multiplied by 1000, e.g. "4K"
		/// gives 4000 and "2500" gives 2500. Empty text, "0" or a bare suffix gives "Enter a
		/// value", and text Convert.ToUInt32 cannot read, including negative numbers, gives 1620.
		/// On any failure before the assignment, m_nEMEMSize keeps its previous value, so later
		/// range checks see the last good size.
		/// </summary>
		private bool SetEMEMSizeValue(string p_strEMEMSize, out string errMessage)
		{
			string strVal = p_strEMEMSize;
			int length = strVal.Length;

			try
			{
				if(length == 0 || strVal == "0" || strVal == "K" || strVal == "k")
				{
					errMessage = "1612 : Enter a value";
					return false;
				}
				// The last character is split off as a possible suffix; for a one-character entry
				// such as "5", startVal is empty and the whole string is parsed as a count in the
				// else branch.
				string startVal = strVal.Substring(0, length - 1);
				string endVal = strVal.Substring(length - 1);
				UInt32 mem;
				if(endVal == "K" || endVal == "k")  // size is KByte or kByte
				{
					mem = Convert.ToUInt32(startVal);
					if(endVal == "K" || endVal == "k")  
						mem = mem *1000;
					m_nEMEMSize = mem;
					if(m_nEMEMSize==0)
					{
						errMessage = "1612 : Enter a value";
						return false;
					}
					errMessage = "";
					return true;
				}
				else	// size is npoints
				{	
					m_nEMEMSize = Convert.ToUInt32(strVal);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in SetEMEMSizeValue()");
				errMessage = "1620 : Invalid Edit Memory Size";
				return false;
			}
			// Zero can also come from a plain "00", which this check rejects the same way as the
			// suffix branch.
			if(m_nEMEMSize==0)
			{
				errMessage = "1612 : Enter a value";
				return false;
			}
			errMessage = "";
			return true;
		}


		/// <summary>
		/// Checks the last parsed size against the control's integer limits, not against the
		/// current text.
		/// </summary>
		private void EMEMSizedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserEMEMValid(EMEMSizedomainUpDown.m_nMax, EMEMSizedomainUpDown.m_nMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(EMEMSizedomainUpDown, m_sErrorMsg);
				}

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in EMEMSizedomainUpDown_Validating");
			}
		}

		private void EMEMSizedomainUpDown_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(EMEMSizedomainUpDown, "");
		}

		/// <summary>
		/// Builds a range message from the supplied limits, e.g. limits 256 and 8000 give "256  -
		/// 8000points". The catch returns false with an empty message, so the caller blocks focus
		/// without showing any text.
		/// </summary>
		private bool IsUserEMEMValid(int p_nMax, int p_nMin, out string errMessage)
		{	
			string ememval;
			bool ret;
			try
			{
				ememval = Convert.ToString(this.m_nEMEMSize);
				string strMin = Convert.ToString(p_nMin);
				if (m_nEMEMSize > p_nMax || m_nEMEMSize < p_nMin)
				{
					errMessage = "1620 : Invalid Edit Memory Size\nPoint range supported is "+ strMin + "  -  " + Convert.ToString(p_nMax) + "points";
					return false;
				}
				errMessage = "";
				ret = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in IsUserEMEMValid");
				errMessage = "";
				return false;
			}
			return ret;
		}

		/// <summary>
		/// Reads a signed whole number of degrees into m_nPhase; empty text or a lone sign asks for
		/// a value, while a decimal such as "1.5" makes Convert.ToInt32 throw and gives 1618. A
		/// failed parse leaves m_nPhase unchanged.
		/// </summary>
		private bool SetPhaseValue(string p_strPhase, out string errMessage)
		{
			string strVal = p_strPhase;
			int length = strVal.Length;

			try
			{
				if(length == 0 || strVal == "+" || strVal == "-")
				{
					errMessage = "1612 : Enter a value";
					return false;
				}
				m_nPhase = Convert.ToInt32(strVal);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in SetPhaseValue()");
				errMessage = "1618 : Invalid phase.";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// For the four listed series the phase is checked against the control's double limits, for
		/// other series against its integer limits; if CheckAWGSeries_NEW throws, no check runs and
		/// focus may leave.
		/// </summary>
		private void PhasedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			int nSeries = 0;
			try
			{
				nSeries =  m_ObjInstr.CheckAWGSeries_NEW();
				switch(nSeries)
				{
					case (int)ArbSeries.AWG710: 
					case (int)ArbSeries.AWG710B: 
					case (int)ArbSeries.AWG610: 
					case (int)ArbSeries.AWG420:
						if(!IsUserPhaseValid2(PhasedomainUpDown.m_dbMax, PhasedomainUpDown.m_dbMin, out m_sErrorMsg))
						{
							e.Cancel = true;
							this.errorProvider1.SetError(PhasedomainUpDown, m_sErrorMsg);
						}
						break;
					default:
						if(!IsUserPhaseValid(PhasedomainUpDown.m_nMax, PhasedomainUpDown.m_nMin, out m_sErrorMsg))
						{
							e.Cancel = true;
							this.errorProvider1.SetError(PhasedomainUpDown, m_sErrorMsg);
						}
						break;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in PhasedomainUpDown_Validating");
			}
		}
		/// <summary>
		/// Same range test as IsUserPhaseValid, taking double limits, which are also printed as
		/// doubles in the message.
		/// </summary>
		private bool IsUserPhaseValid2(double p_dbMax, double p_dbMin, out string errMessage)
		{	
			string phase;
			bool ret;
			try
			{		
				phase = Convert.ToString(this.m_nPhase);
				string strMin = Convert.ToString(p_dbMin);
				if (m_nPhase > p_dbMax || m_nPhase < p_dbMin)
				{
					errMessage = "1618 : Invalid phase.\nRange supported is "+ strMin + "  -  " + Convert.ToString(p_dbMax) + "degrees";
					return false;
				}
				errMessage = "";
				ret = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in IsUserPhaseValid2");
				errMessage = "";
				return false;
			}
			return ret;
		}
		private bool IsUserPhaseValid(int p_nMax, int p_nMin, out string errMessage)
		{	
			string phase;
			bool ret;
			try
			{		
				phase = Convert.ToString(this.m_nPhase);
				string strMin = Convert.ToString(p_nMin);
				if (m_nPhase > p_nMax || m_nPhase < p_nMin)
				{
					errMessage = "1618 : Invalid phase.\nRange supported is "+ strMin + "  -  " + Convert.ToString(p_nMax) + "degrees";
					return false;
				}
				errMessage = "";
				ret = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in IsUserPhaseValid");
				errMessage = "";
				return false;
			}
			return ret;
		}

		/// <summary>
		/// On the four listed series, sweep mode or a DC or PRN function returns before any parsing
		/// or error clearing, so the frequency text may be empty there. GetChannelSelected runs
		/// outside the try, so an exception from it is not caught here.
		/// </summary>
		private void OutputFrequencydomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			string strOperatingMode = "";
			string strFunction = "";
			short nIndex = this.GetChannelSelected();
			try
			{
				int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
				m_ObjInstr.GetAFGOperatingMode(nIndex, ref strOperatingMode);
				m_ObjInstr.GetAFGFunction(nIndex, ref strFunction);
				switch(nSeries)
				{
					case (int)ArbSeries.AWG710: 
					case (int)ArbSeries.AWG710B: 
					case (int)ArbSeries.AWG610:
					case (int)ArbSeries.AWG420:
						if(strOperatingMode.Equals("SWE") || strFunction.StartsWith("DC") || strFunction.StartsWith("PRN"))
							return;  // these allow output freq text to be empty
						break;
					default:
						break;
				}

				// A disabled control is never parsed, so m_dbFreq keeps the value from the last
				// enabled edit.
				if(this.OutputFrequencydomainUpDown.Enabled == true)
				{
					this.errorProvider1.SetError(OutputFrequencydomainUpDown, "");
					if(!SetFrequencyValue(this.OutputFrequencydomainUpDown.Text, out m_sErrorMsg))
					{
						this.errorProvider1.SetError(OutputFrequencydomainUpDown, m_sErrorMsg);
					}
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in OutputFrequencydomainUpDown_TextChanged");
			}
		}

		/// <summary>
		/// Converts text with an optional suffix into hertz in m_dbFreq: M multiplies by 1E+06, K
		/// or k by 1000, lowercase m divides by 1000 and G multiplies by 1E+09. For example "2.5M"
		/// gives 2500000 and "500m" gives 0.5. Any parse failure reports "Enter a value".
		/// </summary>
		private bool SetFrequencyValue(string p_sFreqValue, out string errMessage)
		{
			string strVal = p_sFreqValue;
			int length = strVal.Length;
			try
			{
				// Exact matches only: "0" and lone suffix or sign characters are refused, but a
				// plain "0.0" reaches the else branch and is stored as zero with success.
				if(length == 0 || strVal == "0" || strVal == "." || strVal == "e" || strVal == "+" || 
					strVal == "K" || strVal == "k" || strVal == "M" || strVal == "G" || strVal == "m")
				{
					errMessage = "1612 : Enter a value";
					return false;
				}
				else
				{
					string startVal = strVal.Substring(0, length - 1);
					string endVal = strVal.Substring(length - 1);
					double freq;
					if(endVal == "K" || endVal == "M" || endVal == "G"  || endVal == "k" || endVal == "m")
					{
						freq = Convert.ToDouble(startVal);
						if(endVal == "M")
							freq = freq * 1E+006;
						else if(endVal == "K" || endVal == "k")
							freq = freq*1000;
						else if(endVal == "m")
							freq = freq / 1000;
						else
							freq = freq * 1E+009;
						// Only in the suffix branch is a resulting zero refused, e.g. "0K".
						m_dbFreq = freq;
						if(m_dbFreq==0)
						{
							errMessage = "1612 : Enter a value";
							return false;
						}
						errMessage = "";
						return true;
					}
					else
					{
						m_dbFreq = Convert.ToDouble(strVal);
					}
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in SetFrequencyValue()");
				errMessage = "1612 : Enter a value";
				return false;
			}
			errMessage = "";
			return true;
		}

		/// <summary>
		/// Empty body: no error clearing is done after phase validation.
		/// </summary>
		private void PhasedomainUpDown_Validated(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Sets the output frequency range for the detected series, then checks m_dbFreq against
		/// it. With no instrument connected, no check runs.
		/// </summary>
		private void OutputFrequencydomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			int nSeries;
			string maxval,minval;
			double maxVal=16E+06;
			double minVal=0;
			double minSpin = 0;
			double minStep= 0;
			if (m_ObjInstr == null)
				return;
			nSeries =  m_ObjInstr.CheckAWGSeries_NEW();
			// AWG520 uses a fixed 0.01 minimum and step; its maximum is set only below when the
			// function is EDIT.
			if(nSeries == (int)ArbSeries.AWG520)
			{
				minVal = 16E+06;
				minSpin = 0.01;
				minStep = 0.01;
			}
			else if ((nSeries ==(int)ArbSeries.AWG710)||(nSeries == (int)ArbSeries.AWG710B))
			{
				short nIndex = this.GetChannelSelected();
				// Here minVal receives the instrument's maximum and minSpin its minimum; both are
				// passed as maximum and minimum to SetMaxMinStep below.
				m_ObjInstr.GetAFGFreqMinMax(nIndex, out minval, out maxval);
				minVal = Convert.ToDouble(maxval);
				minSpin = Convert.ToDouble(minval);
				minStep = 1E-03;
			}
			else if ((nSeries ==(int)ArbSeries.AWG610) || (nSeries == (int)ArbSeries.AWG420))
			{
				short nIndex = this.GetChannelSelected();
				m_ObjInstr.GetAFGFreqMinMax(nIndex, out minval, out maxval);
				minVal = Convert.ToDouble(maxval);
				minSpin = Convert.ToDouble(minval);
				minStep = 1E-01;
			}
			string strMemSize = "";
			int offset = 0;
			try
			{
				if (OutputFrequencydomainUpDown.Text != "")
				{
					if (m_ObjInstr == null)
						return;
					nSeries =  m_ObjInstr.CheckAWGSeries_NEW();
					if (nSeries == (int)ArbSeries.AWG520)
					{
						// In EDIT mode the memory size text is parsed again so the limit follows
						// the current entry: 16E+06 divided by the size, e.g. "4K" gives 4000
						// points and a 4000 Hz maximum. A failed parse leaves the previous
						// m_nEMEMSize in use.
						if(FunctionComboBox.Text=="EDIT")
						{
							strMemSize = EMEMSizedomainUpDown.Text;							
							if(strMemSize == "")
								return;
							string strOut;
							SetEMEMSizeValue(strMemSize, out strOut);
							strMemSize = Convert.ToString(m_nEMEMSize);
							if(strMemSize == "")
								return;
							offset = Convert.ToInt32(strMemSize);
							maxVal = 16E+06/offset;
							OutputFrequencydomainUpDown.SetMaxMinStep(maxVal, minSpin, minStep);	
						}						
					}									
					else if ((nSeries ==(int)ArbSeries.AWG710)
						||(nSeries == (int)ArbSeries.AWG710B) ||(nSeries == (int)ArbSeries.AWG610)
						||(nSeries == (int)ArbSeries.AWG420))
					{
						OutputFrequencydomainUpDown.SetMaxMinStep(minVal, minSpin, minStep);
					}				
				}
				// Runs even when the text is empty, using the limits already on the control and
				// the last parsed m_dbFreq.
				if (!IsUserFreqValid(OutputFrequencydomainUpDown.m_dbMax, OutputFrequencydomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(OutputFrequencydomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in OutputFrequencydomainUpDown_Validating");
			}
		}

		/// <summary>
		/// The message shows the minimum in KHz and the maximum in GHz, e.g. limits 1000 and 1E+09
		/// read "1KHz  -  1GHz".
		/// </summary>
		private bool IsUserClockValid(double p_dbMax, double p_dbMin, out string errMessage)
		{	
			string freq;
			bool ret;
			try
			{
				freq = Convert.ToString(m_dbFreq);
				string strMin = Convert.ToString(p_dbMin/1000);
				if (m_dbFreq > p_dbMax || m_dbFreq < p_dbMin)
				{
					errMessage = "1617 : Invalid Clock\nFrequency range supported is "+ strMin + "KHz  -  " + Convert.ToString(p_dbMax/1E+09) + "GHz";
					return false;
				}
				errMessage = "";
				ret = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in IsUserFreqValid");
				errMessage = "";
				return false;
			}
			return ret;
		}

		private bool IsUserFreqValid(double p_dbMax, double p_dbMin, out string errMessage)
		{	
			string freq;
			string maxval;
			bool ret;
			double d = 1E+06;
			double d1 = 1000;
			try
			{
				freq = Convert.ToString(m_dbFreq);
				string strMin = Convert.ToString(p_dbMin);
				// A maximum under 1 MHz is shown in KHz, otherwise in MHz, e.g. 4000 gives "4KHz"
				// and 16E+06 gives "16MHz"; the minimum is always shown in plain hertz.
				if((p_dbMax/d) < 1)
					maxval = Convert.ToString(p_dbMax/d1) +"KHz";				
				else
					maxval = Convert.ToString(p_dbMax/d) +"MHz";

				if (m_dbFreq > p_dbMax || m_dbFreq < p_dbMin)
				{
					errMessage = "1619 : Invalid output frequency.\nFrequency range supported is "+ strMin + "Hz  -  " + maxval;				
					return false;
				}
				errMessage = "";
				ret = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in IsUserFreqValid");
				errMessage = "";
				return false;
			}
			return ret;
		}

		private void OutputFrequencydomainUpDown_Validated(object sender, System.EventArgs e)
		{
			try
			{
				this.errorProvider1.SetError(OutputFrequencydomainUpDown, "");
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity.cs exception in OutputFrequencydomainUpDown_Validated");
			}
		}

		/// <summary>
		/// Writes the same m_dbFreq field as the output frequency control, so the value later
		/// validated is whichever of the two controls changed its text last.
		/// </summary>
		private void ClockdomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.errorProvider1.SetError(ClockdomainUpDown, "");

				if(!SetFrequencyValue(ClockdomainUpDown.Text, out m_sErrorMsg))
				{
					this.errorProvider1.SetError(ClockdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in ClockdomainUpDown_TextChanged");
			}
		}

		/// <summary>
		/// Compares m_dbFreq with the clock control's limits and keeps focus while it is outside
		/// them.
		/// </summary>
		private void ClockdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!IsUserClockValid(ClockdomainUpDown.m_dbMax, ClockdomainUpDown.m_dbMin, out m_sErrorMsg))
				{
					e.Cancel = true;
					this.errorProvider1.SetError(ClockdomainUpDown, m_sErrorMsg);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in ClockdomainUpDown_Validating");
			}
		}

		private void ClockdomainUpDown_Validated(object sender, System.EventArgs e)
		{
			this.errorProvider1.SetError(ClockdomainUpDown, "");
		}

		/// <summary>
		/// Opens the file-transfer topic of the compiled help file, with the clicked button as
		/// parent.
		/// </summary>
		private void awgHelpButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelp((Control)sender, "ArbExpress.chm", "/Communicate_with_instruments_AWG_AFG_File_Transfer.htm");
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in awgHelpButton_Click");
			}
		}
		
		public bool PreFilterMessage(ref  Message m)
		{
			// The key code of a key-down message is taken from WParam, and Escape closes the
			// form.
			const int WM_KEYDOWN = 0x100;
			System.Windows.Forms.Keys keyCode = (Keys)(m.WParam.ToInt64()) & Keys.KeyCode;
			if(m.Msg == WM_KEYDOWN && keyCode == System.Windows.Forms.Keys.Escape)
			{
				Close();
			}

			// Returning false lets every message, Escape included, continue to normal dispatch;
			// the filter is consulted only once the form is registered with
			// Application.AddMessageFilter.
			return false;
		}

		/// <summary>
		/// Keeps marker 2 in step with marker 1, then on an AWG710B switches the instrument's
		/// markers on or off. With no instrument connected nothing is synced.
		/// </summary>
		private void ckMarker1On_CheckedChanged(object sender, System.EventArgs e)
		{
			try{
				if(m_ObjInstr == null)
					return;

				if(ckMarker1On.Checked == true)
				{	
					// Changing marker 2 raises its handler, which sets marker 1 to the value it
					// already has; CheckedChanged fires only on an actual change, so the exchange
					// stops there.
					ckMarker2On.Checked = true;
				}
				else
				{	
					ckMarker2On.Checked = false;
				}
				switch (m_ObjInstr.m_strInstrName)
				{
					case "AWG710B":
						if (ckMarker1On.Checked || ckMarker2On.Checked)
						{
							SetMarkerON();
						}
						else
						{
							SetMarkerOFF();
						}
						break;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in ckMarker1On_CheckedChanged");
			}
		}

		/// <summary>
		/// Toggling marker 2 sets marker 1, whose handler then sends the instrument update, so
		/// either box drives the instrument through ckMarker1On_CheckedChanged.
		/// </summary>
		private void ckMarker2On_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(ckMarker2On.Checked == true)
				{	
					ckMarker1On.Checked = true;
				}
				else
				{	
					ckMarker1On.Checked = false;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fileconnectivity Exception in ckMarker2On_CheckedChanged");
			}
		}
	}
}
