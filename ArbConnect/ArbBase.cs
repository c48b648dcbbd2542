/*
 * Defines the common base for instrument connection classes: connection state, instrument details,
 * value limits and resource lists, plus a virtual method for each connection, file transfer,
 * channel setting and storage operation. Each virtual body is a failure default. Methods returning
 * uint return m_nFail, except for a few that return 0 or another fixed number. Methods returning
 * bool return false, and methods returning string return an empty string. A subclass overrides
 * only the operations its instrument supports; any call it does not override reports failure. The
 * non-virtual overloads at the end call the virtual ones, so an override still runs when they are
 * used.
 */
using System;

namespace ArbConnect
{
	/// <summary>
	/// Summary description for ArbBase
	/// </summary>
	public class ArbBase
	{
        #region Members
        /// <summary>
        /// Holds allowed ranges for amplitude, offset, sample clock and marker high/low levels. The
        /// clock bounds are double and the rest are float. GetMinMaxVoltageValuesFromConnInstr
        /// fills a copy of this struct by ref.
        /// </summary>
        public struct MinMaxValues
        {
            public float AmpMin;
            public float AmpMax;
            public float OffsetMin;
            public float OffsetMax;
            public double ClockMin;
            public double ClockMax;
            public float MkrHighMin;
            public float MkrHighMax;
            public float MkrLowMin;
            public float MkrLowMax;
        }
        /// <summary>
        /// Status code that the default uint methods return. It is public and const, so callers can
        /// compare a result against it without an instance.
        /// </summary>
        public const uint m_nFail = 0xBA5E;
        /// <summary>
        /// Describes one instrument. ConnectionType is a const, so it has the same value for every
        /// InstrDetails and takes no storage in the struct.
        /// </summary>
        public struct InstrDetails
        {
            public const int ConnectionType = 2;
            public uint Index;
            public bool InstrConnectStatus;
            public string InstrumentName;    
            public string IPAddress;         
            public bool FileXferSelectedFlag;
            public uint TransferType;
        }

        /// <summary>
        /// Starts false, and nothing in this class changes it.
        /// </summary>
        public bool option6Available = false;
        public bool m_bConnectionStatus;       //Indicates connection status
        public string m_strInstrName;
        /// <summary>
        /// Created empty for each instance and holds untyped objects. Nothing in this class adds to
        /// it.
        /// </summary>
        public System.Collections.ArrayList  m_catlogAList = new System.Collections.ArrayList();
        public string m_sInterfaceString;      //Interface bus identifier	
        public long m_nTotalFileDataPoints;    //Indicate the total data count in Local file.	
        /// <summary>
        /// Uses uint while the file data point count above is long, so the two totals have
        /// different ranges.
        /// </summary>
        public uint m_nTotalBufferSize;
        //declaring the Instrument Global Structure.	
        public ArbBase.InstrDetails l_InstrDetails = new ArbBase.InstrDetails();
        /// <summary>
        /// A default struct, so every limit is 0 until something assigns it.
        /// </summary>
        public ArbBase.MinMaxValues objMinMaxValues = new ArbBase.MinMaxValues();
        /// <summary>
        /// Has 256 fixed slots that start as null. This class never writes to them.
        /// </summary>
        public string[] m_strResourceList = new string[256];
		#endregion

        /// <summary>
        /// Does nothing, because every field is set by its initializer or left at its default.
        /// </summary>
        public ArbBase()
        {
        }
        #region userdefined Virtual methods
		/// <summary>
		/// This overload and the one taking a string are both no-ops here. Calling them on the base
		/// type has no effect.
		/// </summary>
		public virtual void  Disconnect()
		{
		}
		public virtual void  Disconnect(string p_str)
		{
		}
		/// <summary>
		/// Leaves p_nDefaultRM unchanged, so the caller keeps whatever value it passed in.
		/// </summary>
		public virtual uint OpenDefaultRM(ref uint p_nDefaultRM)
		{
			return m_nFail;
		}		
		public virtual uint ReadFileData1(string p_strFileName, string p_strListVFilePath, short l_nCh, bool has2EMEM)
		{
            return m_nFail;
		}
		/// <summary>
		/// An out parameter must be assigned before returning, so this writes "0.0" to both outputs
		/// and returns false. Check the bool before using the strings. The Amplitude, Offset, Phase
		/// and EMEM size versions below follow the same pattern.
		/// </summary>
		public virtual bool GetAFGFreqMinMax(short p_nCh, out string p_sMinFreq, out string p_sMaxFreq)
		{
			p_sMinFreq = "0.0";
			p_sMaxFreq= "0.0";
			return false;
		}
		public virtual bool GetAFGAmplitudeMinMax(short p_nCh, out string p_sMinAmpl, out string p_sMaxAmpl)
		{
			p_sMinAmpl = "0.0";
			p_sMaxAmpl = "0.0";
			return false;
		}
		public virtual bool GetAFGOffsetMinMax(short p_nCh , out string p_sMinOffset, out string p_sMaxOffset)
		{
			p_sMinOffset = "0.0";
			p_sMaxOffset = "0.0";
			return false;			
		}
		public virtual bool GetAFGPhaseMinMax(short p_nCh , out string p_sMinPhase, out string p_sMaxPhase)
		{
			p_sMinPhase = "0.0";
			p_sMaxPhase = "0.0";			
			return false;			
		}
		public virtual bool GetAFGEMEMSizeMinMax(short p_nCh, out string p_sMinSize, out string p_sMaxSize)
		{
			p_sMinSize = "0.0";
			p_sMaxSize = "0.0";			
			return false;			
		}
		/// <summary>
		/// Returns 0, not m_nFail. A caller that tests only against m_nFail will not see a failure
		/// here. The same holds for ReadFileAFG_EMEM_To_PC below.
		/// </summary>
		public virtual uint ReadFileScopeAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath, short l_nCh, bool has2EMEM)
		{
			return 0;
		}
		public virtual uint ReadFileAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath, short l_nCh, bool has2EMEM)
		{
			return 0;
		}
		public virtual uint ReadFileData2(string p_strFileName, string p_strLocalFFilePath)
		{
            return m_nFail;
		}
		public virtual uint SendRealWfmToIndyShannon(string p_strFileName)
		{
			return m_nFail;
		}
        public virtual void  SetIgnoreviStatusFlag(bool p_bIgnoreviStatus)
		{
		}
		public virtual void  SetInstrSesion(uint p_nInstrSession)
		{
		}
		public virtual void SetInstrumentName(ref string p_str)
		{
		}
		public virtual void SetRMSesion(uint p_nRMSession)
		{
		}
		public virtual uint WriteFile2(string p_strRFolderName, string p_sFileNameWriteFile2, short l_nCh, bool has2EMEM)
		{
            return m_nFail;
		}
		/// <summary>
		/// Leaves the buffer unread and returns m_nFail.
		/// </summary>
		public virtual uint Write(byte[] p_buf)
		{
            return m_nFail;
		}
		/// <summary>
		/// This Read takes a short buffer size and count, and the overload below takes uint ones.
		/// Neither default touches the buffer or the count.
		/// </summary>
		public virtual uint Read(byte[] p_ByteBuf, short p_nBUFFERSIZE, ref short p_nRetCount)
		{
            return m_nFail;
		}
		public virtual uint Read(ref byte[] p_buf, uint p_nLength, ref uint p_nRetCount)
		{
            return  m_nFail;
		}
		/// <summary>
		/// The second Open overload adds mode and timeout. Both defaults leave p_nviAWGSession as
		/// passed.
		/// </summary>
		public virtual uint Open(byte[] p_byteInterface, ref uint p_nviAWGSession)
		{
            return m_nFail;
		}
		public virtual void  FindResource()
		{
		}
		public virtual bool ConnectToServer(string p_sIPAddr)
		{
			return false;
		}
		/// <summary>
		/// Returns false, so the base type always reports the check as not met.
		/// </summary>
		public virtual bool CheckVisa32dll()
		{
			return false;
		}
		public virtual uint Open(byte[] name, uint mode, uint timeout, ref uint p_nviAWGSession)
		{
            return m_nFail;
		}
		public virtual uint GetInterfaceString(ref string p_strIntfName)
		{
            return m_nFail;
		}
		public virtual bool GetConnectionStatus()
		{
            return false;
		}
		public virtual uint GetIDN(ref string p_sInstrModel)
		{
            return m_nFail;
		}
		public virtual uint GetIDNVersion(ref string p_sInstrVersion)
		{
            return m_nFail;
		}
		public virtual void  SetConnectStatus(bool p_bConnectStatus)
		{
		}
		public virtual uint GetBusType(ref string p_strBusType)
		{
            return m_nFail;
		}
		/// <summary>
		/// Returns an empty string. This is separate from the const InstrDetails.ConnectionType.
		/// </summary>
		public virtual string GetConnectionType()
		{
			return "";
		}
		public virtual bool checkFloppyPresence()
		{
			return false;
        }
		public virtual string GetDefaultMSIS()
		{
			return "";
		}
		public virtual uint GetDefaultDirectory(ref string p_strDefaultDir)
		{
            return m_nFail;
		}
		public virtual uint SetDefaultDirToRoot()
		{
            return m_nFail;
		}
		public virtual uint ChDir(string p_strInstrFolderName)
		{
            return m_nFail;
		}
		public virtual uint GetFileList(string p_strInstrName)
		{
            return m_nFail;
        }
        public virtual uint SetDISKDefaultDirToRoot2000(string p_strInstrFolderName)
        {
            return m_nFail;
        }
        public virtual uint SetHeader2000(uint p_nState)
        {
            return m_nFail;
        }
		/// <summary>
		/// Setters take the value as a string, or as a double for clock and marker levels. Getters
		/// return text through a ref string that the defaults leave unchanged.
		/// </summary>
		public virtual bool SetVoltage(string Voltage, short nCh)
		{
			return false;
		}
		public virtual bool GetVoltage(short nCh, ref string str)
		{
			return false;
		}
		public virtual bool SetOffset(string Offset, short nCh)
		{
			return false;
		}
		public virtual bool GetOffset(short nCh, ref string str)
		{
			return false;
		}	
		public virtual bool SetClock(short l_nCh, double Clock)
		{
			return false;
		}
		public virtual bool GetClock(short l_nCh, ref string p_strSampleClock)
		{
			return false;
		}
		/// <summary>
		/// Marker 1 and 2 each have separate high and low setters and getters. All of them return
		/// false here.
		/// </summary>
		public virtual bool SetMarker1High(short l_nCh, double l_fVolts)
		{
			return false;
		}
		public virtual bool SetMarker2High(short l_nCh, double l_fVolts)
		{
			return false;
		}
		public virtual bool SetMarker1Low(short l_nCh, double l_fVolts)
		{
			return false;
		}
		public virtual bool SetMarker2Low(short l_nCh, double l_fVolts)
		{
			return false;
		}
		public virtual bool GetMarker2Low(short l_nCh, ref string p_nMarkerLowVoltg)
		{
			return false;
		}
		public virtual bool GetMarker1Low(short l_nCh, ref string p_nMarkerLowVoltg)
		{
			return false;
		}
		public virtual bool GetMarker2High(short l_nCh, ref string p_sMarkerHighVoltg)
		{
			return false;
		}
		public virtual bool GetMarker1High(short l_nCh, ref string p_sMarkerHighVoltg)
		{
			return false;
		}		
		/// <summary>
		/// GetMode and SetMode act on the whole instrument and take no channel argument.
		/// </summary>
		public virtual bool GetMode(ref string str)
		{
			return false;
		}
		public virtual bool SetMode(string Mode)
		{
			return false;
		}
		public virtual bool LoadFile(short l_nCh, string FileName)
		{
			return false;
		}
		public virtual bool GetCurrentFile(short l_nCh, ref string str)
		{
			return false;
		}
		/// <summary>
		/// Run and Stop take no channel and return false here.
		/// </summary>
		public virtual bool Run()
		{
			return false;
		}
		public virtual bool Stop()
		{
			return false;
		}
		public virtual bool GetChannelState(short l_nCh, ref string p_strState)
		{
			return false;
		}
		public virtual bool OpenChannel(short l_nCh)
		{
			return false;
		}
		public virtual bool CloseChannel(short l_nCh)
		{
			return false;
		}
		public virtual bool GetOption(ref string str)
		{	
			return false;
		}
		public virtual bool HeaderOn()
		{
			return false;
		}
		public virtual bool HeaderOff()
		{
			return false;
		}
		public virtual bool GetFilter(short p_nCh, ref string p_strLPCutOff)
		{
			return false;
		}
		public virtual bool GetRunningState(ref string p_strRunState)
		{
			return false;
		}
		public virtual bool SetFilter(short p_nCh, string p_strLPCutOff)
		{
			return false;
		}
		/// <summary>
		/// Returns m_nFail, while the similar SetDefaultMSISMain further down returns a bool.
		/// </summary>
		public virtual uint SetMSIS(string p_sRootDir)
		{
            return m_nFail;

		}
		/// <summary>
		/// Returns 0 regardless of state, not m_nFail.
		/// </summary>
		public virtual uint CheckAWGSeries()	
		{
			return 0;
		}
		public virtual bool GetAFGCatalog(ref string p_sCatalog)
		{
			return false;
		}
		public virtual bool GetAFG_EMEMSize(ref string p_sEmemSize, short l_nCh, bool has2EMEM)
		{
			return false;
		}
		public virtual bool GetAFGOperatingMode(short p_nCh, ref string p_sOprtgMode)
		{
			return false;
		}
		public virtual bool SetAFGOperatingMode(short p_nCh, string p_sOprtgMode)
		{
			return false;
		}
		public virtual bool GetAFGFunction(short p_nCh, ref string p_sFunction)
		{
			return false;
		}
		public virtual bool SetAFGFunction(short p_nCh, string p_sFunction)
		{
			return false;
		}
		public virtual bool GetAFGFreqMode(short p_nCh, ref string p_sFreqMode)
		{
			return false;
		}
		public virtual bool SetAFGFreqMode(short p_nCh, string p_sFreqMode)
		{
			return false;
		}
		/// <summary>
		/// Frequency get and set both receive the frequency mode string along with the channel.
		/// </summary>
		public virtual bool GetAFGFreq(short p_nCh, ref string p_sFreq, string p_sFreqMode)
		{
			return false;
		}
		public virtual bool SetAFGFreq(short p_nCh, string p_sFreq, string p_sFreqMode)
		{
			return false;
		}
		public virtual bool GetAFGPhase(short p_nCh, ref string p_sPhase)
		{
			return false;
		}
		public virtual bool SetAFGPhase(short p_nCh, string p_sPhase)
		{
			return false;
		}
		public virtual bool AFG_XferEMEM_To_USERX(string p_sUserX)
		{
			return false;
		}
		public virtual void SetInterfaceName(ref string p_str)
		{
		}
		public virtual bool SetAFG_EMEMSize(string p_sEmemSize, short p_nCh, bool has2EMEM)
		{
			return false;
		}
		public virtual uint WriteToAFG_USER(string p_sUserMem, short n_lch, bool has2EMEM)
		{
            return m_nFail;
		}
		public virtual bool SetDefaultMSISMain()
		{
			return false;
		}	
		/// <summary>
		/// Leaves p_nsize unchanged. GetFileIndex below does the same with p_nFileIndx.
		/// </summary>
		public virtual uint GetFileSizeFromUI(string p_strFileName, ref int p_nsize)
		{
            return m_nFail;
		}
		public virtual uint Read1(byte[] p_ByteBuf, short p_nBUFFERSIZE, ref short p_nRetCount)
		{
            return m_nFail;
		}
		public virtual uint GetFileIndex(string p_strFileName, ref int p_nFileIndx)
		{
            return m_nFail;
		}
		public virtual bool SetMarkerON(short l_nCh)
		{
			return false;
		}
		public virtual bool SetMarkerOFF(short l_nCh)
		{
			return false;
		}
		public virtual bool GetMarkerState(short l_nCh, ref string p_sMarkerState)
		{
			return false;
		}			
		/// <summary>
		/// Leaves p_bState as passed, so it is only meaningful when the return value is not
		/// m_nFail.
		/// </summary>
		public virtual uint QueryOPC(ref bool p_bState)
		{
            return m_nFail;
		}
		public virtual void FireToMainform(bool p_bConnectState)
		{
		}
		public virtual bool GetAWGDirect_Normal(short l_nCh, ref string p_strState)
		{
			return false;
		}
		/// <summary>
		/// Stores nothing, so on the base type GetCancelState still returns false after
		/// SetCancelState(true).
		/// </summary>
		public virtual void SetCancelState(bool bState)
		{
		}
		public virtual bool GetCancelState()
		{
			return false;
		}
        /// <summary>
        /// The marker buffer and size are passed separately. The default reads neither.
        /// </summary>
        public virtual bool SendMarker2K(string l_sFileName, long size, byte[] Markerbuf)
        {
            return false;
        }
        public virtual uint WriteFile2K_Marker(string srcPath, string p_strRFolderName, string p_sFileName, short l_nCh, bool has2EMEM)
        {
            return m_nFail;
        }
        public virtual uint GetDiskDefaultDirectory_AWG2K(ref string p_strDefaultDir)
        {
            return m_nFail;
        }
		/// <summary>
		/// The setup number is passed as a string for both recall and save.
		/// </summary>
		public virtual bool RecalAFGSetup(string p_nSetupNum)
		{
			return false;
		}

		public virtual bool SaveAFGSetup(string p_nSetupNum)
		{
			return false;
		}

        /// <summary>
        /// Returns a fixed int, 8, and GetInstrType below returns 3 whatever name it is given. A
        /// subclass that does not override these gets those numbers, not m_nFail.
        /// </summary>
        public virtual int CheckAWGSeries_NEW()
        {
            return 8;
        }
        public virtual int GetInstrType(string p_strInstrName)
        {
            return 3;
        }
        /// <summary>
        /// Leaves the list unchanged and does not touch p_nRMSessn.
        /// </summary>
        public virtual bool GetResList1(System.Collections.ArrayList ResList, ref uint p_nRMSessn)
        {
            return false;
        }
        public virtual bool Identity(uint p_nDefaultRM, byte[] p_desc, ref string p_strIDN)
        {
            return false;
        }
        /// <summary>
        /// Returns 0 for any IDN string.
        /// </summary>
        public virtual uint GetModelNum(string p_sIDN)
        {
            return 0;
        }
        /// <summary>
        /// Leaves p_strResource unchanged and returns m_nFail. The matching DisConnect_Temp below
        /// is a no-op.
        /// </summary>
        public virtual uint GetBusType_Temp(uint p_ntempRMSesn, byte[] p_desc, ref string p_strResource)
        {
            return m_nFail;
        }
        public virtual void DisConnect_Temp(uint p_nRMSesn)
        {
        }
        /// <summary>
        /// The folder and file operations that follow return false without touching any path.
        /// </summary>
        public virtual bool CreateFolder(string p_sRoot, string p_sFolderName)
        {
            return false;
        }
        public virtual bool DeleteFolder(string p_sRoot, string p_sFolderName)
        {
            return false;
        }
        public virtual bool RenameFolder(string p_sRoot, string p_sFolderName)
        {
            return false;
        }
        public virtual bool DeleteFile(string p_sPath, string p_sFileName)
        {
            return false;
        }
        public virtual bool RenameFile(string p_sPath, string p_sFileName)
        {
            return false;
        }
        /// <summary>
        /// MinMaxValues is a value type, so passing it by ref lets an override write into the
        /// caller's own copy. The default leaves it as passed.
        /// </summary>
        public virtual uint GetMinMaxVoltageValuesFromConnInstr(ref ArbBase.MinMaxValues p_MinMaxValues, int Channel)
        {
            return m_nFail;
        }
        /// <summary>
        /// Returns m_nFail for any val.
        /// </summary>
        public virtual uint SetInterleaveOn(int val)
        {
            return m_nFail;
        }
		// Single edit-memory call forms of the older file transfer dialog: channel 1, one EMEM.
		public uint ReadFileData1(string p_strFileName, string p_strListVFilePath) { return ReadFileData1(p_strFileName, p_strListVFilePath, 1, false); }
		/// <summary>
		/// These wrappers are not virtual. Each one calls the virtual overload, so a subclass
		/// override of the full form still handles the call.
		/// </summary>
		public uint ReadFileAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath) { return ReadFileAFG_EMEM_To_PC(p_strFileName, p_sLocalListVFilePath, 1, false); }
		public uint WriteFile2(string p_strRFolderName, string p_sFileName) { return WriteFile2(p_strRFolderName, p_sFileName, 1, false); }
		public uint WriteFile2K_Marker(string srcPath, string p_strRFolderName, string p_sFileName) { return WriteFile2K_Marker(srcPath, p_strRFolderName, p_sFileName, 1, false); }
		public bool GetAFG_EMEMSize(ref string p_sEmemSize) { return GetAFG_EMEMSize(ref p_sEmemSize, 1, false); }
		public bool SetAFG_EMEMSize(string p_sEmemSize) { return SetAFG_EMEMSize(p_sEmemSize, 1, false); }
		public uint WriteToAFG_USER(string p_sUserMem) { return WriteToAFG_USER(p_sUserMem, 1, false); }
		#endregion
    }
}
