using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace ArbConnect
{
	/// <summary>
	/// One oscilloscope over VISA: finds and connects scopes, looks the identified model up in
	/// the table of known scopes, sets record length, acquisition and run modes, and reads a
	/// channel, reference or math trace to save it as a waveform file.
	/// </summary>
	public class ScopeVisa : VISA
	{
		public delegate uint ScopeVisaFileTransferEventHandler(object sender, ScopeVisaFileTransferEventArgs e);

		/// <summary>
		/// Progress of GetWaveform and ConvertToA500Wfm: 1 when the read starts, then the points
		/// done, up to twice the record length once the file is saved.
		/// </summary>
		public event ScopeVisaFileTransferEventHandler VisaFileTransferEvent;

		#region Variable declaration
		/// <summary>Model field of *IDN?, without spaces, e.g. "TDS2024".</summary>
		public string Model = "";
		/// <summary>Digits of the model, e.g. 2024.</summary>
		public long nModelNum = 0;
		public int fileFormat = 0;
		/// <summary>Number of blocks GetWaveform splits the record into.</summary>
		public int nNumBlocks = 1;

		//File type of the AWG500 waveform file (.wfm) as ArbFile.dll numbers it
		private const int m_nFILE_AWG500WFM = 2;
		//ArbFile.dll save functions return this on failure
		private const int m_nSAVE_FAIL = 47710;
		private const int m_nBUS_TYPE_LEN = 64;

		private string m_strResource = "";
		private int m_nMatch = -1;
		private Scope_t m_objScope = new Scope_t();
		private double m_dbXIncr = 0;
		private bool m_bCancelTransfer = false;
		#endregion

		#region Known scopes
		private static string[] s_arrRecLen2500 = { "2500" };
		private static string[] s_arrRecLenTDS3K = { "500", "10K" };
		private static string[] s_arrRecLenTDS5K = { "500", "1K", "2500", "5K", "10K", "25K", "50K", "100K", "250K", "500K", "1M", "2M", "4M", "8M" };
		private static string[] s_arrRecLenTDS7K = { "500", "1K", "2500", "5K", "10K", "25K", "50K", "100K", "200K", "400K" };
		private static string[] s_arrRecLenDPO3K = { "1K", "10K", "100K", "1M", "5M" };
		private static string[] s_arrRecLenDPO4K = { "1K", "10K", "100K", "1M", "10M" };

		/// <summary>
		/// Model, channels, references, maths, bandwidth and record lengths of each scope the
		/// program works with. A model matches the first entry it starts with, so "TDS2024B"
		/// is a TDS2024.
		/// </summary>
		private static Scope_t[] s_arrScopes =
		{
			new Scope_t("TDS210", 2, 2, 1, "60 MHz", s_arrRecLen2500),
			new Scope_t("TDS220", 2, 2, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TDS224", 4, 4, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TDS1001", 2, 2, 1, "40 MHz", s_arrRecLen2500),
			new Scope_t("TDS1002", 2, 2, 1, "60 MHz", s_arrRecLen2500),
			new Scope_t("TDS1012", 2, 2, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TDS2002", 2, 2, 1, "60 MHz", s_arrRecLen2500),
			new Scope_t("TDS2004", 4, 4, 1, "60 MHz", s_arrRecLen2500),
			new Scope_t("TDS2012", 2, 2, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TDS2014", 4, 4, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TDS2022", 2, 2, 1, "200 MHz", s_arrRecLen2500),
			new Scope_t("TDS2024", 4, 4, 1, "200 MHz", s_arrRecLen2500),
			new Scope_t("TPS2012", 2, 2, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TPS2014", 4, 4, 1, "100 MHz", s_arrRecLen2500),
			new Scope_t("TPS2024", 4, 4, 1, "200 MHz", s_arrRecLen2500),
			new Scope_t("TDS3012", 2, 4, 1, "100 MHz", s_arrRecLenTDS3K),
			new Scope_t("TDS3014", 4, 4, 1, "100 MHz", s_arrRecLenTDS3K),
			new Scope_t("TDS3032", 2, 4, 1, "300 MHz", s_arrRecLenTDS3K),
			new Scope_t("TDS3034", 4, 4, 1, "300 MHz", s_arrRecLenTDS3K),
			new Scope_t("TDS3052", 2, 4, 1, "500 MHz", s_arrRecLenTDS3K),
			new Scope_t("TDS3054", 4, 4, 1, "500 MHz", s_arrRecLenTDS3K),
			new Scope_t("TDS5034", 4, 4, 4, "350 MHz", s_arrRecLenTDS5K),
			new Scope_t("TDS5054", 4, 4, 4, "500 MHz", s_arrRecLenTDS5K),
			new Scope_t("TDS5104", 4, 4, 4, "1 GHz", s_arrRecLenTDS5K),
			new Scope_t("TDS7054", 4, 4, 4, "500 MHz", s_arrRecLenTDS7K),
			new Scope_t("TDS7104", 4, 4, 4, "1 GHz", s_arrRecLenTDS7K),
			new Scope_t("TDS7154", 4, 4, 4, "1.5 GHz", s_arrRecLenTDS7K),
			new Scope_t("TDS7254", 4, 4, 4, "2.5 GHz", s_arrRecLenTDS7K),
			new Scope_t("TDS7404", 4, 4, 4, "4 GHz", s_arrRecLenTDS7K),
			new Scope_t("TDS7704", 4, 4, 4, "7 GHz", s_arrRecLenTDS7K),
			new Scope_t("CSA7154", 4, 4, 4, "1.5 GHz", s_arrRecLenTDS7K),
			new Scope_t("CSA7404", 4, 4, 4, "4 GHz", s_arrRecLenTDS7K),
			new Scope_t("DPO3012", 2, 2, 1, "100 MHz", s_arrRecLenDPO3K),
			new Scope_t("DPO3014", 4, 4, 1, "100 MHz", s_arrRecLenDPO3K),
			new Scope_t("DPO3032", 2, 2, 1, "300 MHz", s_arrRecLenDPO3K),
			new Scope_t("DPO3034", 4, 4, 1, "300 MHz", s_arrRecLenDPO3K),
			new Scope_t("DPO3052", 2, 2, 1, "500 MHz", s_arrRecLenDPO3K),
			new Scope_t("DPO3054", 4, 4, 1, "500 MHz", s_arrRecLenDPO3K),
			new Scope_t("DPO4032", 2, 2, 1, "350 MHz", s_arrRecLenDPO4K),
			new Scope_t("DPO4034", 4, 4, 1, "350 MHz", s_arrRecLenDPO4K),
			new Scope_t("DPO4054", 4, 4, 1, "500 MHz", s_arrRecLenDPO4K),
			new Scope_t("DPO4104", 4, 4, 1, "1 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO4032", 2, 2, 1, "350 MHz", s_arrRecLenDPO4K),
			new Scope_t("MSO4034", 4, 4, 1, "350 MHz", s_arrRecLenDPO4K),
			new Scope_t("MSO4054", 4, 4, 1, "500 MHz", s_arrRecLenDPO4K),
			new Scope_t("MSO4104", 4, 4, 1, "1 GHz", s_arrRecLenDPO4K),
			new Scope_t("DPO7054", 4, 4, 4, "500 MHz", s_arrRecLenTDS7K),
			new Scope_t("DPO7104", 4, 4, 4, "1 GHz", s_arrRecLenTDS7K),
			new Scope_t("DPO7254", 4, 4, 4, "2.5 GHz", s_arrRecLenTDS7K),
			new Scope_t("DPO7354", 4, 4, 4, "3.5 GHz", s_arrRecLenTDS7K),
			new Scope_t("DPO70404", 4, 4, 4, "4 GHz", s_arrRecLenDPO4K),
			new Scope_t("DPO70604", 4, 4, 4, "6 GHz", s_arrRecLenDPO4K),
			new Scope_t("DPO70804", 4, 4, 4, "8 GHz", s_arrRecLenDPO4K),
			new Scope_t("DPO71254", 4, 4, 4, "12.5 GHz", s_arrRecLenDPO4K),
			new Scope_t("DPO71604", 4, 4, 4, "16 GHz", s_arrRecLenDPO4K),
			new Scope_t("DPO72004", 4, 4, 4, "20 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO70404", 4, 4, 4, "4 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO70604", 4, 4, 4, "6 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO70804", 4, 4, 4, "8 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO71254", 4, 4, 4, "12.5 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO71604", 4, 4, 4, "16 GHz", s_arrRecLenDPO4K),
			new Scope_t("MSO72004", 4, 4, 4, "20 GHz", s_arrRecLenDPO4K)
		};
		#endregion

		#region Variables defined for ARBFILE.DLL
		[DllImport("ArbFile.dll")]
		protected static extern Int32 arbSaveWfmData(int lType, StringBuilder CFileName, ref ArbVisa.INFO_WFM2 InfoWfm2,
			double[] WfmData, int[] lMarker1, int[] lMarker2);
		#endregion

		public ScopeVisa()
		{
		}

		#region Connection
		/// <summary>
		/// Adds every VISA resource found ("?*INSTR") to p_alResList.
		/// </summary>
		public void GetResList1(ref ArrayList p_alResList)
		{
			ArrayList l_alFound;
			if (FindResources("?*INSTR", out l_alFound))
			{
				p_alResList.AddRange(l_alFound);
			}
		}

		/// <summary>
		/// Opens the resource, identifies the scope and, when the model is known, takes its
		/// channels, references, maths and record lengths from the table.
		/// </summary>
		public bool Connect(string p_strResource)
		{
			m_strResource = p_strResource;
			if (!Open(p_strResource))
			{
				return false;
			}
			Identify();
			if (MatchScopes())
			{
				InitConnectedScope();
			}
			return true;
		}

		public void Disconnect(string p_strResource)
		{
			Close();
		}

		public bool IsConnected()
		{
			return (Session != 0);
		}

		/// <summary>
		/// Reads *IDN? and keeps its model field ("MAKER,TDS 2024B,..." gives "TDS2024B") in
		/// Model and its digits in nModelNum. Returns the model, or "" when the scope does not
		/// answer.
		/// </summary>
		public string Identify()
		{
			string l_strIdn = QueryString("*IDN?\n");
			string[] l_arrFields = l_strIdn.Split(',');
			Model = (l_arrFields.Length > 1) ? l_arrFields[1].Replace(" ", "") : "";
			nModelNum = GetModelNum(Model);
			return Model;
		}

		/// <summary>
		/// The first run of digits in the model: "TDS210" gives 210, "DPO70404C" gives 70404, and
		/// a model without digits gives 0.
		/// </summary>
		public long GetModelNum(string p_strModel)
		{
			int l_nStart = p_strModel.IndexOfAny("0123456789".ToCharArray());
			if (l_nStart < 0)
			{
				return 0;
			}
			int l_nEnd = l_nStart;
			while (l_nEnd < p_strModel.Length && Char.IsDigit(p_strModel[l_nEnd]))
			{
				l_nEnd++;
			}
			return Convert.ToInt64(p_strModel.Substring(l_nStart, l_nEnd - l_nStart));
		}

		/// <summary>
		/// GPIB, Ethernet or USB, from the interface of the open session; "" for any other.
		/// </summary>
		public string GetBusType()
		{
			string l_strIntfName;
			GetAttribute(VISADefs.Attributes.INTF_INST_NAME, m_nBUS_TYPE_LEN, out l_strIntfName);
			if (l_strIntfName.StartsWith("LAN"))
				return "Ethernet";
			else if (l_strIntfName.StartsWith("GPIB"))
				return "GPIB";
			else if (l_strIntfName.StartsWith("USB"))
				return "USB";
			return "";
		}

		/// <summary>
		/// The VISA address of the open session, for a resource known by a friendly name: the
		/// primary address on GPIB, the IP address on Ethernet, else the resource string itself.
		/// </summary>
		public string GetDescriptor(string p_strBusType)
		{
			string l_strIntfName;
			if (p_strBusType == "GPIB")
			{
				ushort l_nAddr;
				GetAttribute(VISADefs.Attributes.INTF_INST_NAME, m_nBUS_TYPE_LEN, out l_strIntfName);
				if (GetAttribute(VISADefs.Attributes.GPIB_PRIMARY_ADDR, out l_nAddr))
					return l_strIntfName + "::" + l_nAddr + "::INSTR";
			}
			else if (p_strBusType == "Ethernet")
			{
				string l_strAddr;
				GetAttribute(VISADefs.Attributes.TCPIP_ADDR, m_nBUS_TYPE_LEN, out l_strAddr);
				if (l_strAddr != "")
					return "TCPIP::" + l_strAddr + "::INSTR";
			}
			return m_strResource;
		}
		#endregion

		#region Scope table
		/// <summary>
		/// True when the identified model is in the table of known scopes.
		/// </summary>
		public bool MatchScopes()
		{
			m_nMatch = -1;
			for (int i = 0; i < s_arrScopes.Length && Model != ""; i++)
			{
				if (Model.StartsWith(s_arrScopes[i].Model))
				{
					m_nMatch = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the matched table entry as the connected scope's description.
		/// </summary>
		public void InitConnectedScope()
		{
			m_objScope = (m_nMatch >= 0) ? s_arrScopes[m_nMatch] : new Scope_t();
		}

		public int GetChannelNumbers()
		{
			return m_objScope.nChs;
		}

		public int GetRefNumbers()
		{
			return m_objScope.nRefs;
		}

		public int GetMathNumbers()
		{
			return m_objScope.nMaths;
		}

		public string GetBandWidth()
		{
			return m_objScope.strBandWidth;
		}

		/// <summary>
		/// The record lengths of the scope as digit strings, e.g. "500", "10000".
		/// </summary>
		public void GetRecLengthList(out ArrayList p_alRecLen)
		{
			p_alRecLen = m_objScope.l_RecLenList;
		}

		public long GetMaxRecLen()
		{
			long l_nMax = 0;
			foreach (string l_strRecLen in m_objScope.l_RecLenList)
			{
				l_nMax = Math.Max(l_nMax, Convert.ToInt64(l_strRecLen));
			}
			return l_nMax;
		}
		#endregion

		#region Acquisition settings
		public long GetRecLength()
		{
			return QueryNR1("HEADER OFF;:HORIZONTAL:RECORDLENGTH?\n");
		}

		public void SetRecLength(long p_nRecLen)
		{
			Write(":HORIZONTAL:RECORDLENGTH " + p_nRecLen + "\n");
		}

		/// <summary>
		/// Sets the record length and returns the one the scope settled on.
		/// </summary>
		public long SetRecLength2(long p_nRecLen)
		{
			SetRecLength(p_nRecLen);
			return GetRecLength();
		}

		/// <summary>
		/// SAMPLE, PEAKDETECT, AVERAGE, HIRES or ENVELOPE.
		/// </summary>
		public string GetAcqMode()
		{
			return QueryString("HEADER OFF;:ACQUIRE:MODE?\n");
		}

		public void SetAcqMode(string p_strAcqMode)
		{
			Write(":ACQUIRE:MODE " + p_strAcqMode + "\n");
		}

		/// <summary>
		/// Sets the acquisition state: RUN or STOP.
		/// </summary>
		public void SetMode(string p_strMode)
		{
			Write(":ACQUIRE:STATE " + p_strMode + "\n");
		}

		public void Stop()
		{
			SetMode("STOP");
		}

		/// <summary>
		/// RUNSTOP or SEQUENCE.
		/// </summary>
		public string GetStopAfterState()
		{
			return QueryString("HEADER OFF;:ACQUIRE:STOPAFTER?\n");
		}

		/// <summary>
		/// True when the scope reports the stop-after state asked for.
		/// </summary>
		public bool SetStopAfterState(string p_strState)
		{
			Write(":ACQUIRE:STOPAFTER " + p_strState + "\n");
			return GetStopAfterState().ToUpper() == p_strState.ToUpper();
		}

		/// <summary>
		/// True when the channel, reference or math trace (CH1, REF2, MATH1) is displayed.
		/// </summary>
		public bool GetChState(string p_strCh)
		{
			return (QueryNR1("HEADER OFF;:SELECT:" + p_strCh + "?\n") == 1);
		}

		/// <summary>
		/// The math definition as the scope sends it, quotes included, e.g. "\"CH1+CH2\""; a
		/// math trace with no equation gives "\" \"".
		/// </summary>
		public string MathOperation(string p_strMath)
		{
			string l_strDefine;
			Query("HEADER OFF;:" + p_strMath + ":DEFINE?\n", 256, out l_strDefine);
			return l_strDefine;
		}

		/// <summary>
		/// True when the math trace is a spectrum (its definition is an FFT).
		/// </summary>
		public bool IsFrequencyDomain(string p_strMath)
		{
			return (MathOperation(p_strMath).ToUpper().IndexOf("FFT") >= 0);
		}
		#endregion

		#region Waveform transfer
		/// <summary>
		/// Called by the progress dialog; GetWaveform stops at the next block when it is set.
		/// </summary>
		public void SetCancelState(bool p_bState)
		{
			lock (this)
			{
				m_bCancelTransfer = p_bState;
			}
		}

		private bool GetCancelState()
		{
			lock (this)
			{
				return m_bCancelTransfer;
			}
		}

		private void FireFileTransfer(uint p_nSize)
		{
			try
			{
				if (VisaFileTransferEvent != null)
				{
					VisaFileTransferEvent(this, new ScopeVisaFileTransferEventArgs(p_nSize));
				}
			}
			catch
			{
				Trace.WriteLine("ScopeVisa EXCEPTION:- in FireFileTransfer event");
			}
		}

		/// <summary>
		/// Reads the trace p_strCh (CH1, REF1, MATH1) through WaveformDef and fills p_dbData with
		/// its values in the scope's units, nNumBlocks blocks at a time, reporting progress after
		/// each block. p_dbXStart gets the time of the first point. Returns false when nothing was
		/// read or the transfer was cancelled.
		/// </summary>
		public bool GetWaveform(double[] p_dbData, string p_strCh, ref double p_dbXStart)
		{
			try
			{
				FireFileTransfer(1);
				WaveformDef l_objWfm = new WaveformDef(nModelNum, Model);
				VISA l_objVisa = this;
				l_objWfm.GetData(ref l_objVisa, p_strCh);
				long l_nLen = Math.Min(l_objWfm.RecLen, p_dbData.Length);
				if (l_nLen <= 0)
				{
					return false;
				}
				m_dbXIncr = l_objWfm.XIncr;
				p_dbXStart = l_objWfm.XZero - l_objWfm.PtOff * l_objWfm.XIncr;

				int l_nBlocks = (nNumBlocks > 0) ? nNumBlocks : 1;
				long l_nBlockLen = (l_nLen + l_nBlocks - 1) / l_nBlocks;
				for (long l_nStart = 0; l_nStart < l_nLen; l_nStart += l_nBlockLen)
				{
					if (GetCancelState())
					{
						SetCancelState(false);
						return false;
					}
					long l_nEnd = Math.Min(l_nStart + l_nBlockLen, l_nLen);
					for (long i = l_nStart; i < l_nEnd; i++)
					{
						l_objWfm.GetAt((int)i, l_objWfm.Width, out p_dbData[i]);
					}
					FireFileTransfer((uint)l_nEnd);
				}
				return true;
			}
			catch
			{
				Trace.WriteLine("ScopeVisa exception in GetWaveform");
				return false;
			}
		}

		/// <summary>
		/// Saves the acquired trace as an AWG500 waveform file (.wfm) at p_strPath, its clock
		/// being the scope's sample rate. The file holds no start time, so p_dbXStart is not
		/// stored.
		/// </summary>
		public bool ConvertToA500Wfm(double[] p_dbData, double p_dbXStart, string p_strPath)
		{
			try
			{
				ArbVisa.INFO_WFM2 l_objInfo = new ArbVisa.INFO_WFM2();
				l_objInfo.lSize = p_dbData.Length;
				l_objInfo.dblClock = (m_dbXIncr > 0) ? 1.0 / m_dbXIncr : 0;
				l_objInfo.lDataBit = 0;
				int[] l_nMarker1 = new int[p_dbData.Length];
				int[] l_nMarker2 = new int[p_dbData.Length];
				int l_nResult = arbSaveWfmData(m_nFILE_AWG500WFM, new StringBuilder(p_strPath), ref l_objInfo,
					p_dbData, l_nMarker1, l_nMarker2);
				if (l_nResult == m_nSAVE_FAIL)
				{
					return false;
				}
				FireFileTransfer((uint)(2 * p_dbData.Length));
				return true;
			}
			catch
			{
				Trace.WriteLine("ScopeVisa exception in ConvertToA500Wfm");
				return false;
			}
		}
		#endregion
	}
}
