/*
 * Provides ArbBase, a class of public shared fields and virtual instrument operations whose
 * defaults do no work. Void members are empty, bool members return false and string members return
 * an empty string. Uint members return m_nFail, except CheckAWGSeries and GetModelNum, which
 * return 0. A derived class overrides only the operations its instrument supports, and callers
 * reach them through an ArbBase reference, so a call that is not overridden reports failure
 * instead of throwing. The public fields hold connection state, instrument details, resource names
 * and limits, which derived classes and callers read and write directly.
 */
using System;



using System.Collections;



namespace ArbConnect

{
    /// <summary>
    /// The class is not abstract, so it can be created directly; such an instance answers every
    /// call with the defaults below.
    /// </summary>
    public class ArbBase

    {

        // Definition included in every interconnect

        public const uint m_nFail = 0xBA3E;

        #region Member

        /// <summary>
        /// The list is untyped, so items come out as object and the reader must cast them; nothing
        /// stops items of mixed types being added.
        /// </summary>
        public ArrayList m_catlogAList = new ArrayList();
        /// <summary>
        /// Because InstrDetails is a struct held in a field, callers can set its members in place,
        /// as in obj.l_InstrDetails.Index = 1; copying it into a local first changes only the copy.
        /// A fresh value has Index 0, flags false and strings null.
        /// </summary>
        public InstrDetails l_InstrDetails = new InstrDetails();
        
        // Connection Status
        public bool m_bConnectionStatus;

        // Instrument name
        public string m_strInstrName;

        //Interface string for opening the instrument
        public string m_sInterfaceString;
        
        /// <summary>
        /// It is not initialised here, so it starts at 0 until a caller or derived class sets it.
        /// </summary>
        public uint m_nTotalBufferSize;

        /// <summary>
        /// Every limit in this struct starts at 0 until something assigns it, so any range read
        /// before then has zero width.
        /// </summary>
        public MinMaxValues objMinMaxValues = new MinMaxValues();

        /// <summary>
        /// The array has a fixed 256 slots and each is null until assigned, so readers must skip
        /// null entries, and more than 256 resources cannot be stored without replacing the array.
        /// </summary>
        public string[] m_strResourceList = new string[256];

        /// <summary>
        /// It is a long, so point counts above the uint range still fit.
        /// </summary>
        public long m_nTotalFileDataPoints = 0;

        /// <summary>
        /// It starts false, and nothing in this class sets it, so it stays false unless a caller or
        /// derived class changes it.
        /// </summary>
        public bool option6Available = false;

        #endregion



        #region Methods

        public struct InstrDetails
        {
            /// <summary>
            /// Being const, this value is fixed for the type and shared by every InstrDetails
            /// value. It cannot differ per instrument, and it is read as
            /// InstrDetails.ConnectionType, not through an instance.
            /// </summary>
            public const int ConnectionType = 2;     //VISA (or) DIRECTLY i/f (0), VXI (1), GPIB-VXI (2) DIRECT-IO-TO-LAN (3)
            public uint Index;
            public bool InstrConnectStatus;
            public string InstrumentName;
            public string IPAddress;
            public bool FileXferSelectedFlag;//for multi instrument
            public uint TransferType;//local to remote or remote to local
        }
        /// <summary>
        /// Amplitude, offset and marker limits are float while clock limits are double, so clock
        /// values keep more precision.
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
        /// Void defaults such as this one do nothing, so calling them on a class without an
        /// override is silently a no-op.
        /// </summary>
        public virtual void Disconnect() { }
        //Added to call Disconnect method for 54845 scope as it contains two channels
        public virtual void Disconnect(string p_str) { }
        /// <summary>
        /// Returns m_nFail, the shared failure code; callers compare a uint result against it to
        /// tell whether an override did the work. The ref argument is left as the caller passed it.
        /// </summary>
        public virtual uint OpenDefaultRM(ref uint p_nDefaultRM) { return m_nFail; }

        public virtual uint ReadFileData1(string p_strFileName,string p_strListVFilePath) { return m_nFail; }
        
        // For MMEM option file transfer
        public virtual bool GetAFGFreqMinMax(short p_nCh, out string p_sMinFreq, out string p_sMaxFreq)
        {
            // C# requires every out parameter to be assigned before returning, so each of these
            // defaults writes "0.0"; the false result tells callers not to treat these strings as
            // real limits.
            p_sMinFreq = "0.0";
            p_sMaxFreq = "0.0";
            return false;
        }
        public virtual bool GetAFGAmplitudeMinMax(short p_nCh, out string p_sMinAmpl, out string p_sMaxAmpl)
        {
            p_sMinAmpl = "0.0";
            p_sMaxAmpl = "0.0";
            return false;
        }
        public virtual bool GetAFGOffsetMinMax(short p_nCh, out string p_sMinOffset, out string p_sMaxOffset)
        {
            p_sMinOffset = "0.0";
            p_sMaxOffset = "0.0";
            return false;
        }
        public virtual bool GetAFGPhaseMinMax(short p_nCh, out string p_sMinPhase, out string p_sMaxPhase)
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
        /// Like the other transfer defaults, this returns m_nFail when not overridden.
        /// </summary>
        public virtual uint ReadFileAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath)
        {
            return m_nFail;
        }

        public virtual uint ReadFileData2(string p_strFileName, string p_strLocalFFilePath) { return m_nFail; }

        public virtual uint SendRealWfmToIndyShannon(string p_strFileName) { return m_nFail; }

        public virtual void SetIgnoreviStatusFlag(bool p_bIgnoreviStatus) { }
        
        // Set Instument session
        public virtual void SetInstrSesion(uint p_nInstrSession) { }

        //Set Instrument Name
        public virtual void SetInstrumentName(ref string p_str) { }

        // Set RM 
        public virtual void SetRMSesion(uint p_nRMSession) { }

        // Sets file to an instrument folder
        public virtual uint WriteFile2(string p_strRFolderName, string p_sFileName) { return m_nFail; }

        // Write from PC to the instrumnet
        public virtual uint Write(byte[] p_buf) { return m_nFail; }

        // Read the buffer
        public virtual uint Read(byte[] p_ByteBuf, short p_nBUFFERSIZE, ref short p_nRetCount) { return m_nFail; }

        // For gettting firmware revision
        public virtual uint Read(ref byte[] p_buf, uint p_nLength, ref uint p_nRetCount) { return m_nFail; }

        // Open 
        public virtual uint Open(byte[] p_byteInterface, ref uint p_nviAWGSession) { return m_nFail; }

        // Find the resources like VISA, VXI or GPIB
        public virtual void FindResource() { }

        /// <summary>
        /// Returns false, so a caller that checks the result treats a class without an override as
        /// unable to reach any address.
        /// </summary>
        public virtual bool ConnectToServer(string p_sIPAddr) { return false; }

        public virtual bool CheckVisa32dll() { return false; }

        // For IO Libraries
        public virtual uint Open(byte[] name, uint mode, uint timeout, ref uint p_nviAWGSession) { return m_nFail; }

        // Get the interface string of the selected instrument
        public virtual uint GetInterfaceString(ref string p_strIntfName) { return m_nFail; }
        
        // Returns the Connection Status
        public virtual bool GetConnectionStatus() { return false; }

        // Get the Identification of the instrument
        public virtual uint GetIDN(ref string p_sInstrModel) { return m_nFail; }

        // Set the connection Status
        public virtual void SetConnectStatus(bool p_bConnectStatus) { }

        //Get the bus type (TCPIP,VXI,GPIB) 
        public virtual uint GetBusType(ref string p_strBusType) { return m_nFail; }

        // Indentify connection type (VISA, VXI or DIRECT-IO-TO-LAN)

        public virtual string GetConnectionType()
        {
            // The default is an empty string, not null, so callers can compare or concatenate the
            // result without a null check.
            return "";
        }

        // Gets Disk presence
        public virtual bool checkFloppyPresence() { return false; }

        // Returns MSIS string
        public virtual string GetDefaultMSIS()
        {
            // This default is also empty, not null.
            return "";
        }

        // Get default directory
        public virtual uint GetDefaultDirectory(ref string p_strDefaultDir) { return m_nFail; }

        // Sets the folder to the root dir
        public virtual uint SetDefaultDirToRoot() { return m_nFail; }

        // Change the instrument folder
        public virtual uint ChDir(string p_strInstrFolderName) { return m_nFail; }

        /// <summary>
        /// The argument is ignored here and m_nFail is returned.
        /// </summary>
        public virtual uint GetFileList(string p_strInstrName) { return m_nFail; }

        public virtual uint SetDISKDefaultDirToRoot2000(string p_strInstrFolderName) { return m_nFail; }

        public virtual uint SetHeader2000(uint p_nState) { return m_nFail; }

        /// <summary>
        /// The voltage and offset setters take the value as a string before a short channel number;
        /// the defaults ignore both and return false.
        /// </summary>
        public virtual bool SetVoltage(string Voltage, short nCh) { return false; }

        /// <summary>
        /// Getters pass results through a ref string, which the defaults leave exactly as the
        /// caller supplied it, so a caller should preset it or check the bool first.
        /// </summary>
        public virtual bool GetVoltage(short nCh, ref string str) { return false; }

        public virtual bool SetOffset(string Offset, short nCh) { return false; }

        public virtual bool GetOffset(short nCh, ref string str) { return false; }

        /// <summary>
        /// Unlike SetVoltage and SetOffset, the channel comes first here and the value is a double;
        /// the four marker setters below follow the same order.
        /// </summary>
        public virtual bool SetClock(short l_nCh, double Clock) { return false; }

        public virtual bool GetClock(short l_nCh, ref string p_strSampleClock) { return false; }

        public virtual bool SetMarker1High(short l_nCh, double Offset) { return false; }

        public virtual bool SetMarker2High(short l_nCh, double Offset) { return false; }

        public virtual bool SetMarker1Low(short l_nCh, double Offset) { return false; }

        public virtual bool SetMarker2Low(short l_nCh, double Offset) { return false; }

        public virtual bool GetMarker2Low(short l_nCh, ref string p_nMarkerLowVoltg) { return false; }

        public virtual bool GetMarker1Low(short l_nCh, ref string p_nMarkerLowVoltg) { return false; }

        public virtual bool GetMarker2High(short l_nCh, ref string p_nMarkerLowVoltg) { return false; }

        public virtual bool GetMarker1High(short l_nCh, ref string p_nMarkerLowVoltg) { return false; }

        public virtual bool GetMode(ref string str) { return false; }

        // Sets Mode
        public virtual bool SetMode(string Mode) { return false; }

        // Load file to instrument
        public virtual bool LoadFile(short l_nCh, string FileName) { return false; }

        public virtual bool GetCurrentFile(short l_nCh, ref string str) { return false; }

        // Run command
        public virtual bool Run() { return false; }

        // Stop command
        public virtual bool Stop() { return false; }

        public virtual bool GetChannelState(short l_nCh, ref string p_strState) { return false; }

        public virtual bool OpenChannel(short l_nCh) { return false; }

        public virtual bool CloseChannel(short l_nCh) { return false; }

        public virtual bool GetOption(ref string str) { return false; }

        public virtual bool HeaderOn() { return false; }

        public virtual bool HeaderOff() { return false; }

        public virtual bool GetFilter(short p_nCh, ref string p_strLPCutOff) { return false; }

        public virtual bool GetRunningState(ref string p_strRunState) { return false; }

        public virtual bool SetFilter(short p_nCh, string p_strLPCutOff) { return false; }
        /*+++++MSIS+++++*/
        public virtual uint SetMSIS(string p_sRootDir) { return m_nFail; }

        /// <summary>
        /// Returns 0 rather than m_nFail, so a caller testing for m_nFail will not see this default
        /// as a failure.
        /// </summary>
        public virtual uint CheckAWGSeries() { return 0; }

        // porting for 81160 emem size query for AFG instruments 
        public virtual bool GetAFGCatalog(ref string p_sCatalog)
        {
            return false;
        }

        public virtual bool GetAFG_EMEMSize(ref string p_sEmemSize)
        {
            return false;
        }
        public virtual bool GetAFGOperatingMode(short p_nCh, ref string p_sEmemSize)
        {
            return false;
        }

        public virtual bool SetAFGOperatingMode(short p_nCh, string p_sEmemSize)
        {
            return false;
        }

        // Function for AFG33500
        public virtual bool GetAFGFunction(short p_nCh, ref string p_sEmemSize)
        {
            return false;
        }

        public virtual bool SetAFGFunction(short p_nCh, string p_sEmemSize)
        {
            return false;
        }

        public virtual bool GetAFGFreqMode(short p_nCh, ref string p_sEmemSize)
        {
            return false;
        }

        public virtual bool SetAFGFreqMode(short p_nCh, string p_sEmemSize)
        {
            return false;
        }

        // Freq setting and acquiring

        public virtual bool GetAFGFreq(short p_nCh, ref string p_sEmemSize, string p_sFreqMode)
        {
            return false;
        }

        /// <summary>
        /// The frequency mode is passed as a third string alongside the value, matching GetAFGFreq;
        /// the default ignores all three arguments.
        /// </summary>
        public virtual bool SetAFGFreq(short p_nCh, string p_sEmemSize, string p_sFreqMode)
        {
            return false;
        }

        // Phase setting and acquiring
        public virtual bool GetAFGPhase(short p_nCh, ref string p_sPhase)
        {
            return false;
        }

        public virtual bool SetAFGPhase(short p_nCh, string p_sPhase)
        {
            return false;
        }

        // Transfer emem to memx
        public virtual bool AFG_XferEMEM_To_USERX(string p_sUserX)
        {
            return false;
        }

        // Virtual Aux methods
        public virtual void SetInterfaceName(ref string p_str) { }
        public virtual bool SetAFG_EMEMSize(string p_sEmemSize)
        {
            return false;
        }
        public virtual uint WriteToAFG_USER(string p_sUserMem) { return m_nFail; }

        public virtual bool SetDefaultMSISMain() { return false; }

        // Porting of File Size
        public virtual uint GetFileSizeFromUI(string p_strFileName, ref int p_nsize) { return m_nFail; }

        // Below Read() is used to query only one string buffer
        // For Ex : "*IDN?" ,
        //          "ARBio?"
        public virtual uint Read1(byte[] p_ByteBuf, short p_nBUFFERSIZE, ref short p_nRetCount) { return m_nFail; }

        // Get Folder/File Index
        public virtual uint GetFileIndex(string p_strFileName, ref int p_nFileIndx) { return m_nFail; }

        /// <summary>
        /// Marker on and off take only a channel, while GetMarkerState reports through a ref string
        /// that the default leaves unchanged.
        /// </summary>
        public virtual bool SetMarkerON(short l_nCh) { return false; }
        public virtual bool SetMarkerOFF(short l_nCh) { return false; }
        public virtual bool GetMarkerState(short l_nCh, ref string p_sMarkerState) { return false; }

        // Porting from binary
        public virtual uint QueryOPC(ref bool p_bState) { return m_nFail; }

        // Fires event
        public virtual void FireToMainform(bool p_bConnectState) { }

        // Adding for DiskImage
        public virtual bool GetAWGDirect_Normal(short l_nCh, ref string p_strState) { return false; }

        /// <summary>
        /// The default stores nothing, so GetCancelState still returns false after
        /// SetCancelState(true) unless both are overridden.
        /// </summary>
        public virtual void SetCancelState(bool bState) { }

        public virtual bool GetCancelState() { return false; }

        /// <summary>
        /// The long size and the byte buffer are separate arguments, and nothing here checks that
        /// they agree.
        /// </summary>
        public virtual bool SendMarker2K(string l_sFileName, long size, byte[] Markerbuf) { return false; }

        // porting of Write function (write30)

        public virtual uint WriteFile2K_Marker(string srcPath, string p_strRFolderName, string p_sFileName) { return m_nFail; }
        public virtual uint GetDiskDefaultDirectory_AWG2K(ref string p_strDefaultDir) { return m_nFail; }
        /// <summary>
        /// Setup numbers are passed as strings, not integers.
        /// </summary>
        public virtual bool RecalAFGSetup(string p_nSetupNum) { return false; }
        public virtual bool SaveAFGSetup(string p_nSetupNum) { return false; }
        /// <summary>
        /// Returns 5 on every call, and GetInstrType below returns 2 for any name, so without an
        /// override callers get these fixed values rather than m_nFail.
        /// </summary>
        public virtual int CheckAWGSeries_NEW() { return 5; }
        public virtual int GetInstrType(string p_strInstrName) { return 2; }

        //  Get resource(VISA or VXI) - (used in IoConnect)
        public virtual bool GetResList1(ArrayList ResList, ref uint p_nRMSessn) { return false; }
        /// <summary>
        /// Identity and GetBusType_Temp take the resource-manager session and the descriptor bytes
        /// as arguments rather than reading stored fields. By default, Identity returns false and
        /// leaves p_strIDN unchanged.
        /// </summary>
        public virtual bool Identity(uint p_nDefaultRM, byte[] p_desc, ref string p_strIDN) { return false; }
        /// <summary>
        /// Returns 0, not m_nFail, for any IDN string.
        /// </summary>
        public virtual uint GetModelNum(string p_sIDN) { return 0; }
        public virtual uint GetBusType_Temp(uint p_ntempRMSesn, byte[] p_desc, ref string p_strResource) { return m_nFail; }
        public virtual void DisConnect_Temp(uint p_nRMSesn) { }

        // Virtual functions for folder management
        public virtual bool CreateFolder(string p_sRoot, string p_sFolderName) { return false; }
        /// <summary>
        /// The folder and file operations return false by default, and the root or path arguments
        /// are ignored.
        /// </summary>
        public virtual bool DeleteFolder(string p_sRoot, string p_sFolderName) { return false; }
        public virtual bool RenameFolder(string p_sRoot, string p_sFolderName) { return false; }
        public virtual bool DeleteFile(string p_sPath, string p_sFileName) { return false; }
        public virtual bool RenameFile(string p_sPath, string p_sFileName) { return false; }

        //Alignment (Offset, Amplitude, Clock, Marker1High,Marker1Low,Marker2High,Marker2Low ) Values
        public virtual uint GetMinMaxVoltageValuesFromConnInstr(ref MinMaxValues p_MinMaxValues, int Channel)
        {
            // The ref struct lets an override fill the caller's MinMaxValues directly; this
            // default leaves it untouched and returns m_nFail.
            return m_nFail;
        }

        public virtual uint SetInterleaveOn(int val)
        {
            // Returns m_nFail for any val.
            return m_nFail;
        }
        #endregion

    }  // end of class ArbBase

}
