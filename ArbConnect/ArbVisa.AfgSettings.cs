/*
 * Reads and changes output, filter, option, run-state and function-generator settings on a
 * connected instrument by sending ASCII command strings and parsing the replies. Most methods
 * first classify the instrument through CheckAWGSeries_NEW, or CheckAWGSeries for the filter,
 * run-state and catalog calls, and pick a command spelling for that family. The command is then
 * sent with Write, and queries read a fixed-size reply buffer with Read, which is converted and
 * trimmed into the caller's ref string. A status of 0 counts as success; any other status, or a
 * family with no matching case, makes the method return false. GetConfiguration instead opens its
 * own VISA session through viOpen and closes it again.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;

namespace ArbConnect
{
	public partial class ArbVisa:ArbBase
	{		
		/// <summary>
		/// Family codes compared against the result of CheckAWGSeries_NEW; SERIES_UNKNOWN is also
		/// used as the starting value of the result locals.
		/// </summary>
		private const int SERIES_AWG_A            = 0;
		private const int SERIES_AWG_HEADER       = 1;
		private const int SERIES_AFG_MODE         = 2;
		private const int SERIES_AFG_SOURCE       = 3;
		private const int SERIES_AWG_B            = 4;
		private const int SERIES_MDO3K       = 5;
		private const int SERIES_MDO4K = 6;
		private const int SERIES_AFG_SOURCE_ARBB  = 7;
		private const int SERIES_UNKNOWN          = 8;

		/// <summary>
		/// Family codes compared against the result of CheckAWGSeries, which the filter, run-state
		/// and catalog methods use instead of CheckAWGSeries_NEW.
		/// </summary>
		private const uint AWG_SERIES_HEADER   = 2;
		private const uint AWG_SERIES_AFG      = 3;
		private const uint AWG_SERIES_RSTATE_A = 7;
		private const uint AWG_SERIES_RSTATE_B = 8;

		/// <summary>
		/// Passed as the open-timeout argument of viOpen in GetConfiguration, in milliseconds, so
		/// opening the session may wait up to 20 s.
		/// </summary>
		private const uint IO_TIMEOUT_MS = 20000;


		/// <summary>
		/// Reads the output on/off state of channel l_nCh into p_strState as the instrument reports
		/// it after trimming. Returns false for channel 0 or below, an unrecognised family, a
		/// failed Header OFF, or a failed write or read. An exception is traced and also gives
		/// false.
		/// </summary>
		public override bool 
		GetChannelState(
			short   l_nCh,
			ref string p_strState)
		{
			uint     l_nStatus   = 1;
			uint     l_nRetCnt   = 0;
			byte[]  l_sendbtarray         = new byte[100];
			byte[]  l_rdbtarray          = new byte[50];
			int 	l_iResult		=SERIES_UNKNOWN;
			string 	l_sCmdString	= string.Empty;
			
			 try
			{
				if( l_nCh <= 0)	
				{
				 return false;
				}
				
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{ 
					case SERIES_AWG_A:
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AWG_B:
					case SERIES_AFG_SOURCE_ARBB:
							// Channel 2 gives "Output2:State?" here, while the header family gives
							// "Output:CH2:State?".
							l_sCmdString = "Output"  + Convert.ToString(l_nCh) + ":State?";   
							break;
                    case SERIES_AWG_HEADER:
							// On this family the query is not sent unless Header OFF was written
							// successfully.
							if(!HeaderOff())
								return false;
							l_sCmdString = "Output:CH"  + Convert.ToString(l_nCh) + ":State?";   
							break;
                    case SERIES_MDO3K:
                    case SERIES_MDO4K:
							// The MDO families take no channel number, so l_nCh only has to pass
							// the positive check.
							l_sCmdString = ":AFG:OUTPUT:STATE?";   
							break;

					default:
						return false;
				}

				l_sendbtarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_sendbtarray);
				if(l_nStatus != 0)
				{
				 return false;
				}
				// The reply is limited to the 50-byte buffer.
				l_nStatus =Read(ref l_rdbtarray ,(uint)l_rdbtarray.Length ,ref l_nRetCnt);
				if(l_nStatus != 0)
				{
				 return false;
				}
				ConvertByteArrayToString(ref p_strState, l_rdbtarray);	
				Trim(ref p_strState);
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in GetChannelState");
			}
			return false;
		}
		/// <summary>
		/// Opens a separate session on resource p_desc and asks ":CONFIGURATION:&lt;CONFIG&gt;?",
		/// for example config "awg" gives ":CONFIGURATION:AWG?". hasConfig is set only when the
		/// reply converts to the integer 1. The return value reports whether the exchange
		/// succeeded, not whether the configuration exists. Write and Read are not used here.
		/// </summary>
		public bool GetConfiguration(uint p_nDefaultRM, byte[] p_desc, string config,ref bool hasConfig)
		{
			uint l_nStatus=0;
			uint vi=0;
			uint l_nRetCnt=0;
			string		strWR		=	"";
			int			nStrRLen	=	0;
			byte[]		wb			=	null;
			byte[]		temp		=	new byte[200];
			bool		bResult		=	false;
			int			iResult		=	0;
			
						
			// Cleared first so that every false return, and any reply other than 1, leaves
			// hasConfig false.
			hasConfig	=	false;

			try
			{
				l_nStatus = viOpen(p_nDefaultRM, p_desc, 0, IO_TIMEOUT_MS, ref vi);
				if(l_nStatus == 0)
				{					
					// ToUpper means the caller's casing of config does not matter.
					strWR = ":CONFIGURATION:"+config.ToUpper()+"?";
					nStrRLen = strWR.Length;
					wb = new byte[nStrRLen];
					AssignByteArray(strWR, ref wb );
					l_nStatus = viWrite(vi, wb,(uint)nStrRLen, ref l_nRetCnt);
					// On a write or read failure the session is closed here and the method returns
					// at once, so the viClose after the finally block runs only on the other
					// paths.
					if(l_nStatus != 0 )
					{
						viClose(vi);
						return false;
					}						
					l_nStatus =viRead(vi, temp, (uint)temp.Length, ref l_nRetCnt);
					if(l_nStatus !=0)
					{
						viClose(vi);
						return false;
					}							
					
					// The reply is converted from the start of the 200-byte buffer; only a value
					// of exactly 1 counts as present.
					ConvertByteArrayToInt(ref iResult, temp, 0);
					if(iResult == 1)
					{
						hasConfig	=	true;
					}
					bResult = true;
				}
				else
				{
					bResult = false;
				}
			}
			catch
			{
				Trace.WriteLine("GetConfiguration exception in ArbVisa");
				bResult = false;
			}
			finally
			{
				// Runs on every exit from the try block, including the early returns, so each call
				// takes at least 200 ms.
				System.Threading.Thread.Sleep(200);
			}
			viClose(vi);
			return bResult;

		}
		/// <summary>
		/// Reads the installed-option string into p_strOpt with "*Opt?" or "*OPT?", and turns a
		/// reply of NONE in any letter case into an empty string. For SERIES_MDO4K it returns true
		/// before anything is sent, so p_strOpt keeps the value the caller passed in. Unlike the
		/// other readers it has no try/catch.
		/// </summary>
		public override bool
		GetOption(ref string p_strOpt)
		{
			uint     l_nStatus   = 1;
			uint     l_nRetCnt   = 0;
			byte[]  l_sendbtarray         = new byte[10];
			byte[]  l_rdbtarray          = new byte[50];
			int		l_iResult		=0;
			string	l_sCmdString	=	string.Empty;

			l_iResult =CheckAWGSeries_NEW();
			switch(l_iResult)
			{
				
				case SERIES_AWG_A:
				case SERIES_AFG_MODE:
				case SERIES_AFG_SOURCE:
				case SERIES_AWG_B:
				case SERIES_AFG_SOURCE_ARBB:
					l_sCmdString = "*Opt?";   
					break;

				case SERIES_AWG_HEADER:
						// Called only on the header family before the query; its result is not
						// checked.
						SetHeader2000(0);
						l_sCmdString = "*Opt?";   
						break;

				case SERIES_MDO3K:
				case SERIES_MDO4K:
						l_sCmdString = "*OPT?";   
						break;

				default:
					return false;
			}
			if (l_iResult == SERIES_MDO4K)
			{
				return true;
			}
			
			l_sendbtarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
			l_nStatus = Write(l_sendbtarray);
			if(l_nStatus != 0)
			{
				return false;
			}
			l_nStatus =Read(ref l_rdbtarray ,(uint)l_rdbtarray.Length ,ref l_nRetCnt);
			if(l_nStatus != 0)
			{
			 return false;
			}
			ConvertByteArrayToString(ref p_strOpt, l_rdbtarray);
			Trim(ref p_strOpt);
			if (p_strOpt.ToUpper().Equals("NONE"))
			{
				p_strOpt = string.Empty;
			}
			return true;

		}
		/// <summary>
		/// Writes "Header ON" and reports only whether the write status was 0.
		/// </summary>
		public override bool 
		HeaderOn()
		{
			uint     l_nStatus   = 1;
			byte[]  l_sendbtarray         = new byte[100];

			string  l_sCmdString = "Header ON";   
			l_sendbtarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);

			l_nStatus = Write(l_sendbtarray);
			if(l_nStatus != 0)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Writes "Header OFF". The header-family branches of the query methods call it before
		/// their query and give up if it fails.
		/// </summary>
		public override bool 
		HeaderOff()
		{
			uint     l_nStatus   = 1;
			byte[]  l_sendbtarray         = new byte[100];

			string  l_sCmdString = "Header OFF";   
			l_sendbtarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);

			l_nStatus = Write(l_sendbtarray);
			if(l_nStatus != 0)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Sets the low-pass cutoff of channel p_nCh to p_strLPCutOff, which is copied into the
		/// command unchecked, except for "Through". That value becomes "INF" on the RSTATE
		/// families, giving for channel 1 "Output1:Filter:LPass:Frequency INF", and "THRU" on the
		/// header family, giving ":CH1:Filter THRU". Other families return false.
		/// </summary>
		public override bool 
		SetFilter(
			short    p_nCh,
			string	 p_strLPCutOff)
		{	
			uint      l_nStatus   = 1;
			byte[]   l_btarray           = new byte[100];
			uint     l_iResult    = 0;
			string   l_sCmdString = string.Empty;

			l_iResult = CheckAWGSeries();
			switch(l_iResult)
			{
				case AWG_SERIES_RSTATE_A:
				case AWG_SERIES_RSTATE_B:
					// CompareTo is an exact culture-sensitive comparison, so "through" in lower
					// case is passed on unchanged.
					if (p_strLPCutOff.CompareTo("Through") == 0) p_strLPCutOff = "INF";

					l_sCmdString = "Output" + Convert.ToString(p_nCh) + ":Filter:LPass:Frequency " + p_strLPCutOff;   
					break;

				case AWG_SERIES_HEADER:
					if(!HeaderOff())
						return false;
					if (p_strLPCutOff.CompareTo("Through") == 0) p_strLPCutOff = "THRU";

					l_sCmdString = ":CH"  + Convert.ToString(p_nCh) + ":Filter " + p_strLPCutOff;   
					break;

				default:
					return false;
			}
			
			l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
			l_nStatus = Write(l_btarray);
			if(l_nStatus != 0)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Reads the filter setting of channel p_nCh into p_strLPCutOff, using the same two command
		/// forms as SetFilter. The reply is returned as the instrument sends it, so "Through" is
		/// not mapped back from INF or THRU.
		/// </summary>
		public override bool 
		GetFilter(
			short   p_nCh,
			ref string p_strLPCutOff)
		{
			uint      l_nStatus   = 1;
			uint      l_nCnt      = 0;
			byte[]    l_btarray          = new byte[100];
			byte[]    l_rdbtarray          = new byte[50];
			uint      l_iResult    = 0;
			string    l_sCmdString = string.Empty;

			l_iResult = CheckAWGSeries();
			switch(l_iResult)
			{
				case AWG_SERIES_RSTATE_A:
				case AWG_SERIES_RSTATE_B	:
					l_sCmdString = "Output" + Convert.ToString(p_nCh) + ":Filter:LPass:Frequency?";  
					break;

				case AWG_SERIES_HEADER		:
					if(!HeaderOff())
						return false;
					l_sCmdString = ":CH"  + Convert.ToString(p_nCh) + ":Filter?";   
					break;
				default 	: 		return false;
			}

            l_btarray = Encoding.ASCII.GetBytes(l_sCmdString);
			l_nStatus = Write(l_btarray);
			if(l_nStatus != 0)
			{
				return false;
			}
            l_nStatus = Read(ref l_rdbtarray, (uint)l_rdbtarray.Length, ref l_nCnt);
			if(l_nStatus != 0)
			{
				return false;
			}
            ConvertByteArrayToString(ref p_strLPCutOff, l_rdbtarray);	
			Trim(ref p_strLPCutOff);
			return true;
		}
		
		/// <summary>
		/// Reads whether the instrument is running into p_strRunState. The RSTATE families ask
		/// "AwgControl:RState?" and return the trimmed reply. The header and AFG families instead
		/// ask for the output state of channels 1 and 2 and report "1" when either reply starts
		/// with "1". When both replies are non-empty and neither starts with "1", the method
		/// returns false without setting p_strRunState.
		/// </summary>
		public override bool 
		GetRunningState(ref string p_strRunState)
		{
			uint     l_nStatus   = 1;
			uint     l_nCnt   = 0;
			byte[]  l_btarray         = new byte[10];
			byte[]  l_rdbtarray          = new byte[50];
			byte[]  l_btarray1         = new byte[10];
			byte[]  l_rdbtarray1          = new byte[10];
			uint     l_iResult    = 0;

            
            l_iResult = CheckAWGSeries();
			string l_sCmdString = string.Empty;
			// Header OFF is sent once, before any query, and only on the header family.
			if(l_iResult == AWG_SERIES_HEADER && !HeaderOff())
			{
				return false;
			}
			switch(l_iResult)
			{
				case AWG_SERIES_RSTATE_A:
				case AWG_SERIES_RSTATE_B:
						l_sCmdString = "AwgControl:RState?";
						break;

				case AWG_SERIES_HEADER:
				case AWG_SERIES_AFG:
				// Both families share one branch; only the spelling of the channel query differs,
				// for example "Output:CH1:State?" against "Output1:State?".
				if(l_iResult == AWG_SERIES_HEADER)
				{
					l_sCmdString = "Output:CH1:State?";
				}
				else
				{
					l_sCmdString = "Output1:State?";
				}
				l_btarray1 = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray1);
				if(l_nStatus != 0)
				{
					return false;
				}
				// The two channel replies are read into a 10-byte buffer, which is enough for the
				// leading digit tested below.
				l_nStatus =Read(ref l_rdbtarray1 ,(uint)l_rdbtarray1.Length ,ref l_nCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				string s1 = string.Empty ;
				ConvertByteArrayToString(ref s1, l_rdbtarray1);
				if(l_iResult == AWG_SERIES_HEADER)
				{
					l_sCmdString = "Output:CH2:State?";
				}
				else
				{
					l_sCmdString = "Output2:State?";
				}
				l_btarray1 = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray1);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus =Read(ref l_rdbtarray1 ,(uint)l_rdbtarray1.Length ,ref l_nCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				string s2 = string.Empty ;
				ConvertByteArrayToString(ref s2, l_rdbtarray1);

				// Only the first character of each reply is compared. For example replies "0" and
				// "1" give p_strRunState "1" and true, while "0" and "0" give false.
				if(s1.Length > 0 && s2.Length > 0)
				{
					string str1 = s1.Substring(0, 1);
					string str2 = s2.Substring(0, 1);
					if(str1 == "1" || str2 == "1")
					{
					    p_strRunState = "1";
						return true;
					}
					return false;
				}
				// Reached only when a channel reply is empty. The switch is then left with
				// l_sCmdString still holding the channel 2 query, which is sent again below, and
				// its reply becomes p_strRunState.
				break;
				
				default:
						return false;
				

			}
            l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
			l_nStatus = Write(l_btarray);
			if(l_nStatus != 0)
			{
				return false;
			}
			l_nStatus =Read(ref l_rdbtarray ,(uint)l_rdbtarray.Length ,ref l_nCnt);
			if(l_nStatus != 0)
			{
				return false;
			}
			ConvertByteArrayToString(ref  p_strRunState, l_rdbtarray);	
			Trim(ref p_strRunState);
			return true;
		}
		
		/// <summary>
		/// Reads the output of "Data:Catalog?" into p_sCatalog; only the AFG family from
		/// CheckAWGSeries is handled. The reply is cut to the 100-byte buffer.
		/// </summary>
		public override bool 
		GetAFGCatalog(ref string p_sCatalog)
		{
			uint     l_nStatus   = 1;
			uint     l_nRetCnt   = 0;
			byte[]  l_rdbtarray          = new byte[100];
			byte[]  l_sendbtarray         = new byte[100];
			uint     l_iResult    = 0;
			string   l_sCmdString = string.Empty;

			l_iResult = CheckAWGSeries();
			switch(l_iResult)
			{
				case AWG_SERIES_AFG:
						l_sCmdString = "Data:Catalog?";
						break;

				default:
						return false;
			}

            l_sendbtarray = Encoding.ASCII.GetBytes(l_sCmdString);
			l_nStatus = Write(l_sendbtarray);
			if(l_nStatus != 0)
			{
				return false;
			}
			l_nStatus =Read(ref l_rdbtarray ,(uint)l_rdbtarray.Length ,ref l_nRetCnt);
			if(l_nStatus != 0)
			{
				return false;
			}
			ConvertByteArrayToString(ref p_sCatalog, l_rdbtarray);	
			Trim(ref p_sCatalog);
			return true;
		}

		/// <summary>
		/// Reads the edit-memory point count into p_sEmemSize. With has2EMEM, the channel number is
		/// appended to the memory name, so channel 2 gives "Data:Points? Emem2" or "Data:Points?
		/// Arbb2". Without it the bare name is used. The MDO families use one fixed query and
		/// ignore l_nCh.
		/// </summary>
		public override bool 
		GetAFG_EMEMSize(ref string p_sEmemSize,short l_nCh,bool has2EMEM)
		{
			uint     l_nStatus   = 1;
			uint     l_nRetCnt   = 0;
			byte[]  l_rdbtarray          = new byte[100];
			byte[]  l_sendbtarray         = new byte[100];
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			
			try
			{
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
						if(has2EMEM)
								l_sCmdString = "Data:Points? Emem"  + l_nCh ; 
						else l_sCmdString = "Data:Points? Emem"; 
						break;
					case SERIES_AFG_SOURCE_ARBB:
						if(has2EMEM)
								l_sCmdString = "Data:Points? Arbb"  + l_nCh ; 
						else l_sCmdString = "Data:Points? Arbb"; 
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						l_sCmdString = ":AFG:ARB:EMEM:NUMPOINTS?";
						break;
					default:
						return false;
				}				
				// Unlike most methods here, the command goes through ConvertStrToByteArray into
				// the preallocated 100-byte array rather than through Encoding.ASCII.GetBytes.
				ConvertStrToByteArray(l_sCmdString,ref l_sendbtarray);
				l_nStatus = Write(l_sendbtarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus =Read(ref l_rdbtarray ,(uint)l_rdbtarray.Length ,ref l_nRetCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sEmemSize, l_rdbtarray);	
				Trim(ref p_sEmemSize);
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in GetAFG_EMEMSize");
			}
			return false;
		}
		
		/// <summary>
		/// Sets the edit-memory point count. An empty p_sEmemSize returns false before the
		/// instrument is classified. Only the AFG_MODE and AFG_SOURCE families are handled, so ARBB
		/// and MDO instruments return false even though GetAFG_EMEMSize supports them.
		/// </summary>
		public override bool 
		SetAFG_EMEMSize(
			string    p_sEmemSize,
			short    p_nCh,
			bool	 has2EMEM)
		{
			uint      l_nStatus   = 1;
			byte[]   l_btarray           = new byte[100];
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			
			try
			{
				if(p_sEmemSize == "")
				{
					return false;
				}
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
						// The value follows a comma, for example channel 1 with "4096" gives
						// "Data:Points Emem1,4096" when has2EMEM is set, and "Data:Points
						// Emem,4096" when it is not.
						if(has2EMEM)
								l_sCmdString = "Data:Points Emem"  + p_nCh  + "," +p_sEmemSize; 
						else
							l_sCmdString = "Data:Points Emem," + p_sEmemSize;   
						break;

					default			:
						return false;

				}
				l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in SetAFG_EMEMSize");
			}
			return false;
		}
		
		/// <summary>
		/// Reports the operating mode of channel p_nCh as one of the names SetAFGOperatingMode
		/// accepts, for example "Burst 1-Cycle" or "Modulation AM". On other replies the raw
		/// frequency-mode reply is used, such as a CW reply. The AFG_MODE family sends
		/// "ModeN:Type?" and returns its reply unchanged. The source families work out the mode
		/// from several queries, and every path through that case returns, so the query at the end
		/// is reached only for AFG_MODE.
		/// </summary>
		public override bool 
		GetAFGOperatingMode(
			short   p_nCh,
			ref string p_sOprtgMode)
		{
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			bool		l_bResult	=	false;
			
			string		l_strBurst,l_strBurstNCycle, l_strBurstMode;
			l_strBurst = l_strBurstNCycle = l_strBurstMode = "";
			try
			{
				if(p_nCh <= 0)
				{
					return false;
				}
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
							l_sCmdString = "Mode"  + Convert.ToString(p_nCh) + ":Type?"; 
							break;
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
							l_strBurst = "";
							l_strBurstNCycle = "";
							l_strBurstMode	=	"";
							l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Burst:State?"; 
							l_bResult = GetResponse(l_sCmdString, ref l_strBurst);
							if(!l_bResult)
							{
								return false;
							}
							// Burst takes priority: when the burst state reply starts with "1",
							// modulation and frequency mode are not checked at all.
							if(l_strBurst.StartsWith("1"))
							{
								p_sOprtgMode = "Burst";
								
								l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Burst:MODe?";
								
								l_bResult = GetResponse(l_sCmdString, ref l_strBurstMode);
								
								if(!l_bResult)
								{
									return false;
								}
								// Gated burst ends here because the cycle count is not queried for
								// it; the result is "Burst Gated".
								if(l_strBurstMode.StartsWith("GAT"))
								{
									p_sOprtgMode = p_sOprtgMode + " Gated";
									return true;
								}
								
								l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Burst:NCYCles?"; 
								
								l_bResult = GetResponse(l_sCmdString, ref l_strBurstNCycle);
								
								if(!l_bResult)
								{
									return false;
								}
								// An infinite count may come back as "INF..." or as the number
								// 9.9E37 in either exponent case; both give "Burst Inf-Cycle".
								// Otherwise a reply starting with "1" gives "Burst 1-Cycle", and
								// any other count gives "Burst N-Cycles".
								if(l_strBurstNCycle.StartsWith("INF") || l_strBurstNCycle.Equals("9.9E37") || l_strBurstNCycle.Equals("9.9e37"))	
								{
									p_sOprtgMode = p_sOprtgMode + " Inf-Cycle"; 		
								}
								else if(l_strBurstNCycle.StartsWith("1"))
								{
									p_sOprtgMode = p_sOprtgMode + " 1-Cycle";
								}
								else
								{
									p_sOprtgMode = p_sOprtgMode + " N-Cycles";
								}
								return true;
							
							}
							else
							{
								string l_strModType = "";
								// With burst off, an active modulation wins and gives for example
								// "Modulation FM". Only when the helper returns "NONE" is the
								// frequency mode asked.
								l_strModType =  GetActiveModulationType_AFG3xxx(p_nCh) ;
								
								if(l_strModType != "NONE")
								{
									p_sOprtgMode = "Modulation " + l_strModType;
									return true;
								}
									
								l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Freq:Mode?"; 
								
								l_bResult = GetResponse(l_sCmdString, ref  l_strBurst);

								if(!l_bResult)
								{
									return false;
								}

								// An empty frequency-mode reply gives false, even though the query
								// itself succeeded.
								if(l_strBurst != "")
								{
									p_sOprtgMode = l_strBurst ;
									return true;
								}
								return false;
							}
					
					default				:
							return false;

				}
                l_bResult = GetResponse(l_sCmdString, ref  p_sOprtgMode);

				if(!l_bResult)
				{
					return false;
				}
				return true;
			}
			catch
			{
                Trace.WriteLine("GetAFGOperatingMode exception in ArbVisa");
			}
			return false;
		}
		//===================================================================================
		// Function Name	:	GetActiveModulationType_AFG3xxx
		// Interface Name	: 	GEM (AFG3000) family
		// Input			: 	<p_nCh> Channel number
		// Out Params		:	None
		// return type		:	Type of modulation active for AFG3000 series instruments.
		//===================================================================================
		private string GetActiveModulationType_AFG3xxx(short p_nCh)
		{
			string l_sCmdString = "";
			string l_strResp = "";
			bool l_bResult = false;

			try
			{
				l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":AM:State?";
                                
				l_bResult = GetResponse(l_sCmdString, ref  l_strResp);
				if(!l_bResult)
				{
					return  "NONE";
				}
				if(l_strResp.StartsWith("1"))
				{
					return  "AM";
				}
				l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":FM:State?";
                                
				l_bResult = GetResponse(l_sCmdString, ref  l_strResp);
				if(!l_bResult)
				{
					return  "NONE";
				}
				if(l_strResp.StartsWith("1"))
				{
					return  "FM";
				}
				l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":PM:State?";
                                
				l_bResult = GetResponse(l_sCmdString, ref  l_strResp);
				if(!l_bResult)
				{
					return  "NONE";
				}
				if(l_strResp.StartsWith("1"))
				{
					return  "PM";
				}
                                
				l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":FSK:State?";
                                
				l_bResult = GetResponse(l_sCmdString, ref  l_strResp);
				if(!l_bResult)
				{
					return  "NONE";
				}
				if(l_strResp.StartsWith("1"))
				{
					return  "FSK";
				}
                                
				l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":PSK:State?";
                                
				l_bResult = GetResponse(l_sCmdString, ref  l_strResp);
				if(!l_bResult)
				{
					return  "NONE";
				}
				if(l_strResp.StartsWith("1"))
				{
					return  "PSK";
				}
                                
				l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":PWM:State?";
                                
				l_bResult = GetResponse(l_sCmdString, ref  l_strResp);
				if(!l_bResult)
				{
					return  "NONE";
				}
				if(l_strResp.StartsWith("1"))
				{
					return  "PWM";
				}
				return  "NONE";
			}
			catch
			{
                Trace.WriteLine("GetActiveModulationType_AFG3xxx exception in ArbVisa");
			}
			return  "NONE";
		}

		/// <summary>
		/// Sends one query and returns its trimmed reply through p_strRes. An empty command string
		/// returns false without any I/O, and replies are cut to the 100-byte buffer. The
		/// operating-mode and modulation methods use it for each of their queries.
		/// </summary>
		private bool GetResponse(string p_strGpib2k, ref string p_strRes)
		{
			uint      l_nStatus   = 1;
			uint      l_nRetCnt   = 0;
			byte[]   l_sendbtarray         = new byte[100];
			byte[]   l_rdbtarray          = new byte[100];
			
			try
			{
				if(p_strGpib2k == "")
				{
					return false;
				}
				
				ConvertStrToByteArray(p_strGpib2k , ref l_sendbtarray);
				l_nStatus = Write(l_sendbtarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus =Read(ref l_rdbtarray ,(uint)l_rdbtarray.Length ,ref l_nRetCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_strRes, l_rdbtarray);	
				Trim(ref p_strRes);
				return true;
			}
			catch
			{
                Trace.WriteLine("GetResponse exception in ArbVisa");
				   
			}
			return false;
		}
		
		/// <summary>
		/// Switches channel p_nCh into the named operating mode. The accepted names match those
		/// GetAFGOperatingMode produces, and any other name returns false on the source families.
		/// The AFG_MODE family instead passes p_sOprtgMode unchecked into "ModeN:Type".
		/// </summary>
		public override bool 
		SetAFGOperatingMode(
			short    p_nCh,
			string	 p_sOprtgMode)
		{	
			uint      l_nStatus   = 1;
			byte[]   l_btarray           = new byte[100];
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			string l_sCmdString1 = "";
			string l_sCmdString2 = "";
			
			try
			{
				if(p_nCh <= 0 || p_sOprtgMode == "")
				{
					return false;
				}
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
						l_sCmdString = "Mode"  + Convert.ToString(p_nCh) + ":Type " +  p_sOprtgMode;   
						break;

					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						switch(p_sOprtgMode)
						{
							case "Continuous":
								// "Continuous" is sent as CW, while "Sweep" and "Fixed" are copied
								// into the command unchanged.
								l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Freq:Mode CW";   
								break;
							case "Sweep":
							case "Fixed":
								l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Freq:Mode " + p_sOprtgMode;   
								break;

							case "Modulation AM":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":AM:State ON";   
									break;
							case "Modulation FM":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":FM:State ON";   
									break;
							case "Modulation PM":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":PM:State ON";   
									break;
							case "Modulation FSK":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":FSK:State ON";   
									break;
							case "Modulation PSK":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":PSK:State ON";   
									break;
							case "Modulation PWM":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":PWM:State ON";   
									break;
							// Burst modes need up to three commands, sent in this order: burst on,
							// trigger mode, then cycle count. For example "Burst N-Cycles" on
							// channel 1 ends with "Source1:BURSt:NCYCles 5", so N is always 5
							// here. "Burst Gated" sets only the state and the mode.
							case "Burst 1-Cycle":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":BURST:STAT ON";   
									l_sCmdString1 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:MODE TRIG";
									l_sCmdString2 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:NCYCles 1";							
									break;
							case "Burst N-Cycles":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":BURST:STAT ON";   
									l_sCmdString1 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:MODE TRIG";
									l_sCmdString2 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:NCYCles 5";							
									break;
							case "Burst Inf-Cycle":
							case "Burst Inf-Cycles":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":BURST:STAT ON";   
									l_sCmdString1 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:MODE TRIG";
									l_sCmdString2 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:NCycles INFinity";							
									break;
							case "Burst Gated":
									l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":BURST:STAT ON";   
									l_sCmdString1 = "Source"  + Convert.ToString(p_nCh) + ":BURSt:MODE Gated";
									break;
							default:
									return false;
							
						}						
						break;
							
					default			:
							return false;
				}
				l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				// Extra commands are sent only when a burst case filled them in. Only the first
				// write ends the method at once on failure; the check below sees the status of the
				// last write performed.
				if(l_sCmdString1 != "")
				{
					l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString1);
					l_nStatus = Write(l_btarray);
					l_sCmdString1 = "";
				}
				if(l_sCmdString2 != "")
				{
					l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString2);
					l_nStatus = Write(l_btarray);
					l_sCmdString2 = "";
				}
				if(l_nStatus != 0)
				{
					return false;
				}
				return true;
			}
			catch
			{
                Trace.WriteLine("SetAFGOperatingMode exception in ArbVisa");
			}
			return false;
		}
		
		/// <summary>
		/// Reads the phase of channel p_nCh into p_sPhase, using "SourceN:Phase:Adjust?" on the AFG
		/// families and ":AFG:PHASE?" without a channel on the MDO families.
		/// </summary>
		public override bool 
		GetAFGPhase(
			short   p_nCh,
			ref string p_sPhase)
		{
			uint      l_nStatus   = 1;
			uint      l_nCnt      = 0;
			byte[]    l_btarray          = new byte[100];
			byte[]    l_rdbtarray          = new byte[100];
			int      l_iResult    = SERIES_UNKNOWN;
			string    l_sCmdString = string.Empty;
			
			try
			{
				if(p_nCh <= 0)	
				{
				 return false;
				}
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Phase:Adjust?"; 
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						l_sCmdString = ":AFG:PHASE?"; 
						break;

					default			:
							return false;
				}

				ConvertStrToByteArray(l_sCmdString , ref l_btarray);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus = Read(ref l_rdbtarray, (uint)l_rdbtarray.Length, ref l_nCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sPhase, l_rdbtarray);	
				Trim(ref p_sPhase);
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in GetAFGPhase");
			}
			return false;
		}
		
		/// <summary>
		/// Sets the phase. On the AFG families "DEG" is appended to p_sMode, so "90" on channel 1
		/// gives "Source1:Phase:Adjust 90DEG". The MDO families send the value with no unit. An
		/// empty value or a channel of 0 or below returns false before any I/O.
		/// </summary>
		public override bool 
		SetAFGPhase(
			short    p_nCh,
			string	 p_sMode)
		{	
			uint      l_nStatus   = 1;
			byte[]   l_btarray           = new byte[100];
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			
			try
			{
				if(p_sMode == "" || p_nCh <= 0)
				{
					return false;
				}
				
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						l_sCmdString = "Source"+ Convert.ToString(p_nCh)+ ":Phase:Adjust " +  p_sMode + "DEG";  
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						l_sCmdString = ":AFG:PHASE " + p_sMode; 
						break;

					default			:
							return false;
				}
				l_btarray = Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				return true;
			}
			catch
			{
                Trace.WriteLine(" Arbvisa exception in SetAFGPhase");
			}
			return false;
		}
		
		/// <summary>
		/// Reads the waveform shape of channel p_nCh into p_sFunction, using
		/// "SourceN:Function:Shape?" on the AFG families and the channel-less ":AFG:FUNCTION?" on
		/// the MDO families.
		/// </summary>
		public override bool 
		GetAFGFunction(
			short   p_nCh,
			ref string p_sFunction)
		{
			uint      l_nStatus   = 1;
			uint      l_nCnt      = 0;
			byte[]    l_rdbtarray = new byte[100];
			byte[]    l_btarray   = new byte[100];
			int       l_iResult    = SERIES_UNKNOWN;
			string    l_sCmdString = string.Empty;
			
			
			try
			{
				if(p_nCh <= 0)
				{
					return false;
				}
				
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Function:Shape?"; 
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						l_sCmdString = ":AFG:FUNCTION?"; 
						break;

					default			:
							return false;
				}
				
				l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus = Read(ref l_rdbtarray, (uint)l_rdbtarray.Length, ref l_nCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sFunction, l_rdbtarray);	
				Trim(ref p_sFunction);
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in GetAFGFunction");
			}
			return false;
		}
		
		/// <summary>
		/// Sets the waveform shape by copying p_sFunction into the command. On the MDO families any
		/// name starting with "EMEM" or "EDIT" is replaced by "ARBITRARY" first, so "EMEM1" is sent
		/// as ":AFG:FUNCTION ARBITRARY".
		/// </summary>
		public override bool 
		SetAFGFunction(
			short    p_nCh,
			string	 p_sFunction)
		{	
			uint      l_nStatus   = 1;
			byte[]   l_btarray           = new byte[100];
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			
			try
			{
				if(p_sFunction == "" || p_nCh <= 0)
				{
					return false;
				}
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
							l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Function:Shape " +  p_sFunction;   
						break;
					case SERIES_AFG_SOURCE_ARBB:
						l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Function:Shape " +  p_sFunction;
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						if (p_sFunction.StartsWith("EMEM") || p_sFunction.StartsWith("EDIT"))
							p_sFunction = "ARBITRARY";
						l_sCmdString = ":AFG:FUNCTION " + p_sFunction; 
						break;
					default:
						return false;
				}
				l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in SetAFGFunction");
			}
			return false;
		}
		
		/// <summary>
		/// Reads the frequency mode of channel p_nCh. The MDO families are not queried and always
		/// report "CW" with true.
		/// </summary>
		public override bool 
		GetAFGFreqMode(
			short   p_nCh,
			ref string p_sFreqMode)
		{
			uint      l_nStatus   = 1;
			uint      l_nCnt      = 0;
			byte[]    l_rdbtarray = new byte[100];
			byte[]    l_btarray   = new byte[100];
			int       l_iResult    = SERIES_UNKNOWN;
			string    l_sCmdString = string.Empty;
			
			
			try
			{
				if(p_nCh <= 0)
				{
					return false;
				}
				
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Frequency:Mode?"; 
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						p_sFreqMode = "CW";
						return true; 

					default			:
							return false;
				}
				
				ConvertStrToByteArray(l_sCmdString , ref l_btarray);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus = Read(ref l_rdbtarray, (uint)l_rdbtarray.Length, ref l_nCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sFreqMode, l_rdbtarray);	
				Trim(ref p_sFreqMode);
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in GetAFGFreqMode");
			}
			return false;
		}
		
		/// <summary>
		/// Sets the frequency mode by copying p_sFreqMode into "SourceN:Frequency:Mode". On the MDO
		/// families nothing is sent and true is returned, which matches the fixed "CW" that
		/// GetAFGFreqMode reports for them.
		/// </summary>
		public override bool 
		SetAFGFreqMode(
			short    p_nCh,
			string	 p_sFreqMode)
		{	
			uint      l_nStatus   = 1;
			byte[]   l_btarray           = new byte[100];
			int     l_iResult    = SERIES_UNKNOWN;
			string   l_sCmdString = string.Empty;
			
			try
			{
				if(p_nCh <= 0 || p_sFreqMode == "")
				{
					return false;
				}				
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Frequency:Mode " +  p_sFreqMode;   
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						return true;

					default			:
							return false;
				}


				l_btarray = System.Text.Encoding.ASCII.GetBytes(l_sCmdString);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in SetAFGFreqMode");
			}
			return false;
		}
		
		/// <summary>
		/// Reads the frequency of channel p_nCh for the given frequency mode into p_sFreq. The MDO
		/// families ignore both the channel and the mode and ask ":AFG:FREQUENCY?".
		/// </summary>
		public override bool 
		GetAFGFreq(
			short   p_nCh,
			ref string p_sFreq,
			string  p_sFreqMode)
		{
			uint      l_nStatus   = 1;
			uint      l_nCnt      = 0;
			byte[]    l_rdbtarray = new byte[100];
			byte[]    l_btarray   = new byte[100];
			int       l_iResult    = SERIES_UNKNOWN;
			string    l_sCmdString = string.Empty;
			string    l_sTemp = string.Empty;
			
			try
			{
				if(p_nCh <= 0)
				{
					return false;
				}
				l_iResult = CheckAWGSeries_NEW();
				switch(l_iResult)
				{
					case SERIES_AFG_MODE:
					case SERIES_AFG_SOURCE:
					case SERIES_AFG_SOURCE_ARBB:
						// The mode picks the query suffix by exact match, for example "CW" on
						// channel 2 gives "Source2:Frequency:CW?" and "SWE" gives
						// "...:Frequency:Sweep?". Any other mode leaves l_sTemp empty, and the
						// command ends in "Frequency:" with no question mark.
						if(p_sFreqMode.CompareTo("FIX") == 0) l_sTemp = "FIX?";
						if(p_sFreqMode.CompareTo("CW") == 0) l_sTemp = "CW?";
						if(p_sFreqMode.CompareTo("SWE") == 0) l_sTemp = "Sweep?";

						l_sCmdString = "Source"  + Convert.ToString(p_nCh) + ":Frequency:" + l_sTemp;   
						break;
					case SERIES_MDO3K:
					case SERIES_MDO4K:
						l_sCmdString = ":AFG:FREQUENCY?";
						break;

					default			:
							return false;
				}
				ConvertStrToByteArray(l_sCmdString , ref l_btarray);
				l_nStatus = Write(l_btarray);
				if(l_nStatus != 0)
				{
					return false;
				}
				l_nStatus = Read(ref l_rdbtarray, (uint)l_rdbtarray.Length, ref l_nCnt);
				if(l_nStatus != 0)
				{
					return false;
				}
				ConvertByteArrayToString(ref p_sFreq, l_rdbtarray);	
				Trim(ref p_sFreq);
				return true;
			}
			catch
			{
                Trace.WriteLine("Arbvisa exception in GetAFGFreq");
			}
			return false;
		}
	}
}
