using System;
using System.Text;

namespace ArbConnect
{
	/// <summary>
	/// Summary description for ArbVisa.
	/// </summary>
	public partial class ArbVisa : ArbBase
	{
		#region  #	Function Implementation for AWGXXXX or AFGXXXX. #
#if false // older copies of SetAFGOperatingMode .. GetAFGFreq: ArbVisa.AfgSettings.cs holds the built ones
		/// <summary>
		/// Builds one text command for the channel from the detected series and sends it. Returns
		/// false on a channel below 1, an empty mode, an unknown series or a failed write.
		/// </summary>
		public override bool SetAFGOperatingMode(short p_nCh, string p_sOprtgMode)
		{

			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffwrite = new byte[100];
			byte[] SndBuffread = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			string l_strCmdBU = "";
			try
			{
				// Channels are numbered from 1, so zero and negative values never reach the
				// instrument.
				if ((p_nCh <=0) || (p_sOprtgMode == ""))
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
						// On the AWG series the mode name goes through unchanged, e.g. channel 2
						// and "Triggered" give "Mode2:Type Triggered".
						l_strCmd = "Mode" + Convert.ToString(p_nCh) + ":Type " + p_sOprtgMode;
						break;
					case CONSTANTS.nAFG:
						// On the AFG series the display name is mapped to a command. A name not
						// listed here leaves the command empty, and that empty command is still
						// written below.
						switch (p_sOprtgMode)
						{
							case "Continuous":
								// "Continuous" has no command of its own and maps to the CW
								// frequency mode.
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Freq:Mode CW";	
								break;
							case "Sweep":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Freq:Mode " + p_sOprtgMode;	
								break;
							case "Fixed":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Freq:Mode " + p_sOprtgMode;	
								break;
							case "Modulation AM":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":AM:State ON";	
								break;
							case "Modulation FM":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":FM:State ON";	
								break;
							case "Modulation PM":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":PM:State ON";	
								break;
							case "Modulation FSK":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":FSK:State ON";	
								break;

							// Burst modes need two commands: the trigger mode first, then the
							// cycle count and state. Both go to the same channel.
							case "Burst 1-Cycle":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Burst:Mode Triggered";
								l_strCmdBU = "Source" + Convert.ToString(p_nCh) + ":Burst:NCycles 1;State On";
								break;

							case "Burst N-Cycles":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Burst:Mode Triggered";
								// "N-Cycles" always sends a count of 5; the caller cannot pick the
								// number through this method.
								l_strCmdBU = "Source" + Convert.ToString(p_nCh) + ":Burst:NCycles 5;State On";
								break;

							case "Burst Inf-Cycles":
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Burst:Mode Triggered";
								l_strCmdBU = "Source" + Convert.ToString(p_nCh) + ":Burst:NCycles Infinity;State On";
								break;

							case "Burst Gated":
								// Gated burst sets mode and state in one command, so no second
								// command follows.
								l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Burst:Mode Gated;State On";
								break;
						}
						break;
					default:
						return false;
				}
				SndBuffread = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffread);
				// The second command is sent only for the triggered burst cases. Its result
				// overwrites the first write's result, so only the last write's status is checked.
				if(l_strCmdBU != "")
				{
					SndBuffread = System.Text.Encoding.ASCII.GetBytes(l_strCmdBU);
					nRes = Write(SndBuffread);	
					l_strCmdBU = "";
				}

				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true; 
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("SetAFGOperatingMode exception in ArbVisa");				
			} 
			return false;
		}

		/// <summary>
		/// Queries the channel's phase and returns the trimmed reply text in p_sPhase. The reply is
		/// read into a 100-byte buffer, so a longer reply is cut at that size.
		/// </summary>
		public override bool GetAFGPhase(short p_nCh, ref string p_sPhase)
		{
			uint nRes = CApp.VI_SUCCESS;				
			uint nRet = 0;
			byte[] SndBuffread = new byte[100];
			byte[] SndBuffWrite = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			try
			{
				if (p_nCh <=0)
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Phase:Adjust?";
						break;
					default:
						return false;
				}
				ConvertStrToByteArray(l_strCmd, ref SndBuffWrite);
				nRes = Write(SndBuffWrite);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				// A query is two steps: the write sends the question and this read collects the
				// answer. A failed write returns before any read.
				nRes = Read(ref SndBuffread, (uint)SndBuffread.Length, ref nRet);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sPhase, SndBuffread);
				Trim(ref p_sPhase);		
				return true; 
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetAFGPhase");
			}  
			return false;
		}

		/// <summary>
		/// p_sMode is the phase value as text; "DEG" is appended, so "90" becomes
		/// "Source1:Phase:Adjust 90DEG".
		/// </summary>
		public override bool SetAFGPhase(short p_nCh, string p_sMode)
		{
			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffWrite = new byte[100];
			byte[] SndBuffread = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			try
			{
				if (p_sMode == "" || p_nCh <=0)
				{
					return false;
				}

				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Phase:Adjust " + p_sMode + "DEG";
						break;
					default:
						return false;
				}
				SndBuffread = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffread);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true; 
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine(" Arbvisa exception in SetAFGPhase");
			} 
			return false;
		}

		/// <summary>
		/// Queries the waveform shape of the channel and returns the trimmed reply.
		/// </summary>
		public override bool GetAFGFunction(short p_nCh, ref string p_sFunction)
		{
			uint nRes = CApp.VI_SUCCESS;				
			uint nRet = 0;
			byte[] SndBuffRead = new byte[100];
			byte[] SndBuffWrite = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			try
			{
				if (p_nCh <=0)
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Function:Shape?";
						break;
					default:
						return false;
				}
				SndBuffWrite = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffWrite);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				nRes = Read(ref SndBuffRead, (uint)SndBuffRead.Length, ref nRet);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sFunction, SndBuffRead);
				Trim(ref p_sFunction);
				return true; 
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetAFGFunction");
			} 
			return false;
		}

		/// <summary>
		/// Sends the shape name as given, e.g. "Source1:Function:Shape SIN". The text is not
		/// checked against a list here.
		/// </summary>
		public override bool SetAFGFunction(short p_nCh, string p_sFunction)
		{
			uint nRes = CApp.VI_SUCCESS;		
			byte[] SndBuffWrite = new byte[100];
			byte[] SndBuffRead = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			try
			{
				if (p_sFunction == "" || p_nCh <=0)
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Function:Shape " + p_sFunction;
						break;
					default:
						return false;
				}
				SndBuffRead = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffRead);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in SetAFGFunction");
			} 
			return false;
		}
	
		/// <summary>
		/// Queries the channel's frequency mode. GetAFGFreq takes the reply as its mode argument.
		/// </summary>
		public override bool GetAFGFreqMode(short p_nCh, ref string p_sFreqMode)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			byte[] SndbuffRead = new byte[100];
			byte[] SndBuffWrite = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			try
			{
				if (p_nCh <=0)
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Frequency:Mode?";
						break;
					default:
						return false;
				}
				ConvertStrToByteArray(l_strCmd, ref SndBuffWrite);

				nRes = Write(SndBuffWrite);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sFreqMode, SndbuffRead);
				Trim(ref p_sFreqMode);
				return true; 
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetAFGFreqMode");
			} 
			return false;
		}

		/// <summary>
		/// The mode text is passed through as given, so it must be a form the instrument accepts.
		/// </summary>
		public override bool SetAFGFreqMode(short p_nCh, string p_sFreqMode)
		{
			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffWrite = new byte[100];
			byte[] SndBuffRead = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			try
			{
				if (p_nCh <=0 || p_sFreqMode == "")
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Frequency:Mode " + p_sFreqMode;
						break;
					default:
						return false;
				}
				SndBuffRead = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffRead);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in SetAFGFreqMode");
			}
			return false;
		}

		/// <summary>
		/// p_sFreqMode picks which frequency is queried: "FIX", "CW" or "SWE". The match is exact
		/// and case-sensitive, so any other value leaves the suffix empty and sends
		/// "Source1:Frequency:".
		/// </summary>
		public override bool GetAFGFreq(short p_nCh, ref string p_sFreq, string p_sFreqMode)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			byte[] SndbuffRead = new byte[100];
			byte[] SndBuffWrite = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty,l_strFreqMode = string.Empty;
			
			try
			{
				if (p_nCh <=0)
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						if (p_sFreqMode.CompareTo("FIX") == 0)
						{
							l_strFreqMode="FIX?";
						}
						if (p_sFreqMode.CompareTo("CW") == 0)
						{
							l_strFreqMode="CW?";
						}
						if (p_sFreqMode.CompareTo("SWE")== 0)
						{
							l_strFreqMode="Sweep?";
						}
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Frequency:" + l_strFreqMode;
						break;
					default:
						return false;
				}
				ConvertStrToByteArray(l_strCmd, ref SndBuffWrite);
				nRes = Write(SndBuffWrite);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sFreq, SndbuffRead);
				Trim(ref p_sFreq);
				return true; 
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetAFGFreq");
			} 
			return false;
		}
#endif

		/// <summary>
		/// Returns the instrument's frequency limits. The outputs start as 50000000 and 0.001, and
		/// each is overwritten only after its own reply arrives.
		/// </summary>
		public override bool GetAFGFreqMinMax(short p_nCh, out string p_sMinFreq, out string p_sMaxFreq)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			// The reply buffer is only 32 bytes, so each limit reply must fit in that size.
			byte[] SndbuffRead = new byte[32];
			byte[] SndBuffWrite = new byte[32];
			string DataBuff = new string('\0',32);
			string sCmd;
			p_sMaxFreq = "50000000";
			p_sMinFreq = "0.001";
			sCmd = "Source" + p_nCh.ToString() + ":Frequency? MINimum";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			ConvertByteArrayToString(ref p_sMinFreq, SndbuffRead);
			Trim(ref p_sMinFreq);
			

			// If the minimum query succeeds but this one fails, the method returns false with the
			// minimum already filled in from the instrument and the maximum still at its default.
			sCmd = "Source" + p_nCh.ToString() + ":Frequency? MAXimum";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			ConvertByteArrayToString(ref p_sMaxFreq, SndbuffRead);
			Trim(ref p_sMaxFreq);
			return true;
		}

		/// <summary>
		/// Works like GetAFGFreqMinMax for amplitude, with defaults of 0.01 and 10 and a 1024-byte
		/// buffer.
		/// </summary>
		public override bool GetAFGAmplitudeMinMax(short p_nCh, out string p_sMinAmpl, out string p_sMaxAmpl)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			byte[] SndbuffRead = new byte[1024];
			byte[] SndBuffWrite = new byte[1024];
			string DataBuff = new string('\0',1024);
			string sCmd;
			p_sMaxAmpl = "10";
		    p_sMinAmpl = "0.01";
			sCmd = "Source" + p_nCh.ToString() + ":Voltage:Level:Immediate:Amplitude? MINimum";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			
			ConvertByteArrayToString(ref p_sMinAmpl, SndbuffRead);
			Trim(ref p_sMinAmpl);
			sCmd = "Source" + p_nCh.ToString() + ":Voltage:Level:Immediate:Amplitude? MAXimum";			
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			ConvertByteArrayToString(ref p_sMaxAmpl, SndbuffRead);
			Trim(ref p_sMaxAmpl);
			return true;
		}

		/// <summary>
		/// Works like GetAFGFreqMinMax for offset, with defaults of 0.01 and 5.0.
		/// </summary>
		public override bool GetAFGOffsetMinMax(short p_nCh, out string p_sMinOffset, out string p_sMaxOffset)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			byte[] SndbuffRead = new byte[1024];
			byte[] SndBuffWrite = new byte[1024];
			string Databuff = new string('\0',1024);
			string sCmd;
			p_sMinOffset = "0.01";
			p_sMaxOffset = "5.0";
			sCmd = "Source" + p_nCh.ToString() + ":Voltage:Level:Immediate:Offset? MINimum";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			
			ConvertByteArrayToString(ref p_sMinOffset, SndbuffRead);
			Trim(ref p_sMinOffset);
			sCmd = "Source" + p_nCh.ToString() + ":Voltage:Level:Immediate:Offset? MAXimum";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			
			ConvertByteArrayToString(ref p_sMaxOffset, SndbuffRead);
			Trim(ref p_sMaxOffset);
			return true;
		}

		/// <summary>
		/// Works like GetAFGFreqMinMax for phase, with defaults of -180.00 and 180.00. The replies
		/// are read into 32 bytes.
		/// </summary>
		public override bool GetAFGPhaseMinMax(short p_nCh, out string p_sMinPhase, out string p_sMaxPhase)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			byte[] SndbuffRead = new byte[32];
			byte[] SndBuffWrite = new byte[32];
			string DataBuff = new string('\0',32);
			string sCmd;

			p_sMinPhase = "-180.00";
			p_sMaxPhase = "180.00";
			sCmd = "Source" + p_nCh.ToString() + ":Phase? MIN";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			
			ConvertByteArrayToString(ref p_sMinPhase, SndbuffRead);
			Trim(ref p_sMinPhase);
			sCmd = "Source" + p_nCh.ToString() + ":Phase? MAX";
			ConvertStrToByteArray(sCmd, ref SndBuffWrite);
			nRes = Write(SndBuffWrite);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffRead, (uint)SndbuffRead.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			
			ConvertByteArrayToString(ref p_sMaxPhase, SndbuffRead);
			Trim(ref p_sMaxPhase);
			return true;
		}
 
		/// <summary>
		/// No query is made; both limits come back as "0.0" with success.
		/// </summary>
		public override bool GetAFGEMEMSizeMinMax(short p_nCh, out string p_sMinSize, out string p_sMaxSize)
		{
			p_sMinSize = "0.0";
			p_sMaxSize = "0.0";
			return true;
		}

		/// <summary>
		/// The mode text becomes part of the command path, e.g. mode "FIX" and "1000" give
		/// "Source1:Frequency:FIX 1000".
		/// </summary>
		public override bool SetAFGFreq(short p_nCh, string p_sFreq, string p_sFreqMode)
		{
			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffWrite = new byte[100];
			byte[] SndBuffRead = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			try
			{
				if (p_nCh <=0 || p_sFreq =="" || p_sFreqMode == "")
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "Source" + Convert.ToString(p_nCh) + ":Frequency:" + p_sFreqMode + " " +  p_sFreq;
						break;
					default:
						return false;
				}
				SndBuffRead = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffRead);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine(" Arbvisa exception in SetAFGFreq()");
			}
			return false;
		}

		/// <summary>
		/// Recalls a stored setup with "*RCL &lt;n&gt;". The number is passed as text and is not
		/// range-checked here.
		/// </summary>
		public override bool RecalAFGSetup(string p_nSetupNum)
		{
			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffRead = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			try
			{
				if (p_nSetupNum == "")
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "*RCL " +  p_nSetupNum;
						break;
					default:
						return false;
				}
				SndBuffRead = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffRead);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine(" Arbvisa exception in RecalSetup");
			}
			return false;
		}

		/// <summary>
		/// Saves the current setup with "*SAV &lt;n&gt;". A later "*RCL" with the same number
		/// recalls it.
		/// </summary>
		public override bool SaveAFGSetup(string p_nSetupNum)
		{
			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffRead = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			try
			{
				if (p_nSetupNum == "")
				{
					return false;
				}
				l_nSeriesChk = CheckAWGSeries_NEW();
				switch(l_nSeriesChk)
				{
					case CONSTANTS.nAWG:
					case CONSTANTS.nAFG:
						l_strCmd = "*SAV " +  p_nSetupNum;
						break;
					default:
						return false;
				}
				SndBuffRead = System.Text.Encoding.ASCII.GetBytes(l_strCmd);
				nRes = Write(SndBuffRead);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine(" Arbvisa exception in SaveAFGSetup");
			}
			return false;
		}

		/// <summary>
		/// Copies edit memory (EMEM) to the named user memory. Only the AFG series is handled. This
		/// method uses CheckAWGSeries, while the others use CheckAWGSeries_NEW.
		/// </summary>
		public override bool AFG_XferEMEM_To_USERX(string p_sUserX)
		{
			uint nRes = CApp.VI_SUCCESS;				
			byte[] SndBuffRead = new byte[100];
			uint l_nSeriesChk = 0xFFFFFFFF;
			
			l_nSeriesChk = CheckAWGSeries();
			string l_sCmd = string.Empty;
			switch(l_nSeriesChk)
			{
				case CONSTANTS.nAFG:
					l_sCmd = "Data:Copy " + p_sUserX + ",EMEM";
					break;
				default:
					return false;
			}
			SndBuffRead = System.Text.Encoding.ASCII.GetBytes(l_sCmd);
			nRes = Write(SndBuffRead);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the direct-output state of the channel. Series 0 and 4 use different spellings of
		/// the command. Any other series returns true without a query and leaves p_strState
		/// unchanged.
		/// </summary>
		public override bool GetAWGDirect_Normal(short l_nCh, ref string p_strState)
		{
			uint nRes = CApp.VI_SUCCESS;						
			uint nRet = 0;
			byte[] SndbuffRead = new byte[100];
			byte[] SndbuffWrite = new byte[100];
			int l_nSeriesChk = CONSTANTS.UNKNOWN;
			string l_strCmd = string.Empty;
			
			l_nSeriesChk = CheckAWGSeries_NEW();
			switch(l_nSeriesChk)
			{
				case 0:
					l_strCmd = "AWGControl:DOutput" + Convert.ToString(l_nCh) + ":State?";
					break;
				case 4:
					l_strCmd = "AWGControl:DOUTput" + Convert.ToString(l_nCh) + ":State?";
					break;
				default:
					return true;
			}
			
			SndbuffRead = System.Text.Encoding.ASCII.GetBytes(l_strCmd);			
			nRes = Write(SndbuffRead);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			nRes = Read(ref SndbuffWrite, (uint)SndbuffWrite.Length, ref nRet);
			if (nRes != CApp.VI_SUCCESS)
			{
				return false;
			}
			ConvertByteArrayToString(ref p_strState, SndbuffWrite);
			// Series 0 replies are passed through Format and then trimmed. Other replies lose
			// their last character, which assumes the reply is at least one character long.
			if (l_nSeriesChk == 0)
			{
				p_strState = Format(p_strState);
			   Trim(ref p_strState);
			}
			else
			{
				p_strState = p_strState.Substring(0,p_strState.Length-1);
			}
			return true;
		}

		/// <summary>
		/// Locks on the instance so a transfer on another thread sees the new flag value.
		/// </summary>
		public override void SetCancelState(bool bState)
		{
			lock(this)
			{
				bCancelTransfer = bState;
			}
		}

		public override bool GetCancelState()
		{
			lock (this)
			{
				return bCancelTransfer;
			}
		}

		/// <summary>
		/// Sends marker data to the named file as an IEEE 488.2 definite-length block. The header
		/// gives the digit count, then the byte count: a size of 2000 has 4 digits and gives
		/// "MARKER:DATA #42000".
		/// </summary>
		public override bool SendMarker2K(string l_sFileName, long size, byte[] Markerbuf)
		{
			bool bSuccessState = false;
			uint nRes = CApp.VI_SUCCESS;
			string l_sCmd = "";

			try
			{
				l_sCmd = "DATA:DESTINATION \"" + l_sFileName + "\"";
				byte[] strCmd = new Byte[l_sCmd.Length + 1];
				strCmd = System.Text.Encoding.ASCII.GetBytes(l_sCmd);

				nRes = Write(strCmd);

				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				// END is turned off so the header is sent without a terminator and the binary data
				// that follows joins it as one message.
				nRes = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
				if (nRes != CApp.VI_SUCCESS)
				{
					return false;
				}
				int title_length = Convert.ToString(size).Length;
				l_sCmd = "MARKER:DATA #" + Convert.ToString(title_length) + Convert.ToString(size);
				byte[] strCmd1 = new Byte[l_sCmd.Length + 1];
				strCmd1 = System.Text.Encoding.ASCII.GetBytes(l_sCmd);

				nRes = Write(strCmd1);
				if (nRes != CApp.VI_SUCCESS)
				{					
					return false;
				}

				// END is turned back on before the data, so the last byte of the data block ends
				// the message.
				nRes = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);

				if (nRes != CApp.VI_SUCCESS)
				{					
					return false;
				}
				
				nRes = Write(Markerbuf);

				if (nRes != CApp.VI_SUCCESS)
				{					
					nRes = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
					return false;
				}
				// Polls *OPC until the instrument reports done or a query fails. There is no
				// timeout, so a device that never reports done keeps this loop running.
				do
				{
					nRes = QueryOPC(ref bSuccessState);
				}while (nRes == CApp.VI_SUCCESS && !bSuccessState);

				nRes = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
				return true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in SendMarker2K()");
			}
			return false;

		}

		/// <summary>
		/// Returns 0 on success and m_nFAIL on failure. Headers are turned off first so the reply
		/// holds only the directory text.
		/// </summary>
		public override uint GetDiskDefaultDirectory_AWG2K(ref string p_strDefaultDir)
		{
			uint nRes = m_nFAIL;
			uint nResult = 0;
			uint ret=m_nFAIL;
			byte[] byteOutput=new byte[100];
			byte[] byteInput=new byte[m_nBUFFERSIZE];
			try
			{
				if (!HeaderOff())//enable  ON/OFF HEADER
				{
					return m_nFAIL;
				}
				string cmd = "disk:dir?";
				ConvertStrToByteArray(cmd,ref byteOutput);
				nRes=Write(byteOutput);
				if (nRes!=0)
				{
					return m_nFAIL;
				}
				// At most 200 bytes are read, whatever the size of byteInput.
				nRes=Read(ref byteInput,200,ref nResult);
				if (nRes!=0)
				{
					return m_nFAIL;
				}
				ConvertByteArrayToString(ref p_strDefaultDir, byteInput);
				ret=0;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in GetDiskDefaultDirectory_AWG2K()");
				ret=m_nFAIL;
			}
			return ret;
		}

		/// <summary>
		/// Series 0 creates the folder under p_sRoot on "MAIN". Series 1 uses disk:mdir and waits
		/// on *OPC every 100 ms. The method returns false in every case, so its result cannot show
		/// success.
		/// </summary>
		public override bool CreateFolder(string p_sRoot, string p_sFolderName)
		{
			int l_nSeriesChk=0;
			byte[] outputBuffer;
			string l_sCmd=string.Empty;
			try
			{
				l_nSeriesChk = CheckAWGSeries_NEW();
				outputBuffer = new byte[100];

				switch(l_nSeriesChk)
				{
					case 0:
						l_sCmd = "mmem:mdir \"" + p_sRoot + p_sFolderName + "\",\"MAIN\"";
						ConvertStrToByteArray(l_sCmd, ref outputBuffer);
						Write(outputBuffer);
						break;
					case 1:
						l_sCmd = "disk:mdir \"" + p_sFolderName + "\"";
						ConvertStrToByteArray(l_sCmd,ref outputBuffer);
						Write(outputBuffer);
						bool bState = false;
						// A failed QueryOPC ends the wait, since bState would otherwise stay
						// false and the loop would never end.
						do 
						{
							if (QueryOPC(ref bState) != CApp.VI_SUCCESS) break;
							System.Threading.Thread.Sleep(100);
						}while (bState == false);
					break;
					default:
					break;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Series 0 deletes p_sMSIS within p_sRoot. Series 1 deletes "&lt;root&gt;.DIR" and waits
		/// on *OPC. The result is always false.
		/// </summary>
		public override bool DeleteFolder(string p_sRoot, string p_sMSIS)
		{
			int l_nSeriesChk=0;
			byte[] outputBuffer;
			string l_sCmd=string.Empty;
			try
			{
				l_nSeriesChk = CheckAWGSeries_NEW();
				outputBuffer = new byte[100];
				
				switch(l_nSeriesChk)
				{
					case 0:
						l_sCmd = "mmem:del \"/" + p_sRoot + "\",\"" + p_sMSIS + "\"";
						ConvertStrToByteArray(l_sCmd, ref outputBuffer);
						Write(outputBuffer);
						break;
					case 1:
						l_sCmd = "mmem:del \"" + p_sRoot + ".DIR\"";
						ConvertStrToByteArray(l_sCmd ,ref outputBuffer);
						Write(outputBuffer);
						bool bState = false;
						do 
						{
							if (QueryOPC(ref bState) != CApp.VI_SUCCESS) break;
							System.Threading.Thread.Sleep(100);
						}while (bState == false);
						break;
					default:
						break;
				}
				return false;
			}
			catch
			{
			}
			return false;
		}

		public override bool RenameFolder(string p_sRoot, string p_sFolderName)
		{
			return false;
		}

		/// <summary>
		/// Both series send the same delete command for p_sFileName, and p_sPath is not used. Only
		/// series 1 waits on *OPC. The result is always false.
		/// </summary>
		public override bool DeleteFile(string p_sPath, string p_sFileName)
	    {
			
			try
			{
			    int l_nSeriesChk=0;
				byte[] outputBuffer;
				string l_sCmd=string.Empty;
				
				try
				{
					l_nSeriesChk = CheckAWGSeries_NEW();
					outputBuffer = new byte[100];
					
				    switch(l_nSeriesChk)
					{
						case 0:
						    l_sCmd = "mmem:del \"" + p_sFileName + "\"";
						    ConvertStrToByteArray(l_sCmd, ref outputBuffer);
						    Write(outputBuffer);
						break;
					    case 1:
						    l_sCmd = "mmem:del \"" + p_sFileName + "\"";
						    ConvertStrToByteArray(l_sCmd ,ref outputBuffer);
						    Write(outputBuffer);
						    bool bState = false;
						    do 
						    {
								if (QueryOPC(ref bState) != CApp.VI_SUCCESS) break;
								System.Threading.Thread.Sleep(100);
						    }while (bState == false);
						break;
					    default:
						break;
					}
				}
				catch
				{
				}
			    return false;
			}
			catch
			{
				return false;
			}
		}
		public override bool RenameFile(string p_sPath, string p_sFileName)
	    {
			return false;
		}
		/// <summary>
		/// Fills objMinMaxValues with the limits of channel Ch. A failed amplitude, clock or marker
		/// query returns m_nFAIL. A failed offset query is skipped and leaves that field unchanged.
		/// </summary>
		public override uint GetMinMaxVoltageValuesFromConnInstr(ref ArbBase.MinMaxValues objMinMaxValues,int Ch)
		{
			string strMin,strMax,cmd;
			strMin=strMax=cmd="";
			uint ret=m_nFAIL,result=0;
			byte[] cmd1;
			byte[] bufA=new byte[m_nBUFFERSIZE];
			string temp="";
			try
			{
				temp="SOURCE"+Convert.ToString(Ch)+":VOLTAGE? MAX"; 
				cmd1=new byte[temp.Length + 1];
				ConvertStrToByteArray(temp,ref cmd1);
				ret=Write(cmd1);
				if (ret!=0)
				{
					return m_nFAIL;
				}
				ret=Read(ref bufA,200,ref result);
				if (ret!=0)
				{
					return m_nFAIL;
				}
				ConvertByteArrayToString(ref strMax,bufA);
				// Convert.ToSingle parses with the invariant culture. A reply it cannot parse
				// throws, is caught below, and the method returns m_nFAIL.
				objMinMaxValues.AmpMax=Convert.ToSingle(strMax, System.Globalization.CultureInfo.InvariantCulture);
				//For MIn
				temp="SOURCE"+Convert.ToString(Ch)+":VOLTAGE? MIN"; 
				cmd1=new byte[temp.Length + 1];
				ConvertStrToByteArray(temp,ref cmd1);
				ret=Write(cmd1);
				if (ret!=0)
				{
					return m_nFAIL;
				}
				ret=Read(ref bufA,200,ref result);
				if (ret!=0)
				{
					return m_nFAIL;
				}
				ConvertByteArrayToString(ref strMin,bufA);
				objMinMaxValues.AmpMin=Convert.ToSingle(strMin, System.Globalization.CultureInfo.InvariantCulture);			
			
				temp="SOURCE"+Convert.ToString(Ch)+":VOLTAGE:Level:Immediate:Offset? MAX"; 
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.OffsetMax = Convert.ToSingle(cmd, System.Globalization.CultureInfo.InvariantCulture);

				temp="SOURCE"+Convert.ToString(Ch)+":VOLTAGE:Level:Immediate:Offset? MIN"; 
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.OffsetMin = Convert.ToSingle(cmd, System.Globalization.CultureInfo.InvariantCulture);
			
				// The clock limits come from the fixed-frequency limits of the channel, parsed as
				// double.
				temp="SOURCE"+Convert.ToString(Ch)+":FREQ:FIXED? MAX";
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.ClockMax = Convert.ToDouble(cmd, System.Globalization.CultureInfo.InvariantCulture);
				else
					return m_nFAIL;
				temp="SOURCE"+Convert.ToString(Ch)+":FREQ:FIXED? MIN";
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.ClockMin = Convert.ToDouble(cmd, System.Globalization.CultureInfo.InvariantCulture);
				else
					return m_nFAIL;


				// Only Marker1 limits are read, and they are used for the marker high and low
				// ranges.
				temp="SOURCE"+Convert.ToString(Ch)+":Marker1:Voltage:Level:Immediate:High? MAX"; 
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.MkrHighMax = Convert.ToSingle(cmd, System.Globalization.CultureInfo.InvariantCulture);
				else
					return m_nFAIL;
				temp="SOURCE"+Convert.ToString(Ch)+":Marker1:Voltage:Level:Immediate:High? MIN"; 
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.MkrHighMin = Convert.ToSingle(cmd, System.Globalization.CultureInfo.InvariantCulture);
				else
					return m_nFAIL;
			
				temp="SOURCE"+Convert.ToString(Ch)+":Marker1:Voltage:Level:Immediate:Low? MAX"; 
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.MkrLowMax = Convert.ToSingle(cmd, System.Globalization.CultureInfo.InvariantCulture);
				else
					return m_nFAIL;
				temp="SOURCE"+Convert.ToString(Ch)+":Marker1:Voltage:Level:Immediate:Low? MIN"; 
				if (SendCmd(temp, ref cmd)==0)
					objMinMaxValues.MkrLowMin = Convert.ToSingle(cmd, System.Globalization.CultureInfo.InvariantCulture);
				else
					return m_nFAIL;
			
			}
			catch(System.Exception )
			{
				return m_nFAIL;
			}
			
			// This point is reached only after the last query succeeds, so 0 is returned.
			ret=0;
			return (ret);
		}
		#endregion
	}
}
