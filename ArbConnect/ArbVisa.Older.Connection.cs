using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

namespace ArbConnect
{
    public partial class ArbVisa : ArbBase
    {
        /// <summary>
        /// Constant named for an aborted read code.
        /// </summary>
        const uint m_nAbortRd = 2736;
        
        private bool bCancelTransfer = false;
        /// <summary>
        /// Byte size of the buffer that VISA fills with a string attribute; the reply must end with
        /// a null inside it.
        /// </summary>
        const int m_nBUS_TYPE_LEN = 64;
        const uint m_nFILEEXTNERROR = 3;
        const uint m_nFileEmptyError = 4;
        const uint m_nAFGDataPointSizeError = 5;
        const int m_nVI_SUCCESS = 0;
        const uint m_nFAIL = 255;
        const uint m_nSuccess = 0;

        /// <summary>
        /// Number of digits in AFG memory size
        /// </summary>
        public const int m_nAFGEMEMSIZE_NoOfDigits = 5;  

        #region WFM2 INITIALISATION

        /// <summary>
        /// Structure for file information
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct INFO_WFM2
        {
            /// <summary>
            /// Size of header
            /// </summary>
            public int unHeaderSize;
            /// <summary>
            /// No of DAC bits (8 or 10)
            /// </summary>
            public int unDataSize;
            /// <summary>
            /// Unique key to recognize self format
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string szKey;
            /// <summary>
            /// Version number for checking whether 3 character or 4 character.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string szVersion;
            /// <summary>
            /// Copyright id
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
            public string szCopyright;
            /// <summary>
            /// File size
            /// </summary>
            public int unFileSize;
            /// <summary>
            /// Checksum of total file;checksum field of this
            /// </summary>
            public ushort unCheckSum;

            #region  other variables

            /// <summary>
            /// Project name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szName;
            /// <summary>
            /// File creation date
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string szCreateData;
            /// <summary>
            /// File Update date
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string szUpdateData;
            /// <summary>
            /// Waveform data point size
            /// </summary>
            public uint unWfmDataSize;
            /// <summary>
            /// Waveform Thumbnail size
            /// </summary>
            public uint unWfmThumbnailSize;
            /// <summary>
            /// Waveform Setup data size
            /// </summary>
            public uint unWfmSetupSize;
            /// <summary>
            /// Application Specific Data area size
            /// </summary>
            public uint unWfmAppSpecific;

            // WFM2 Segment Variables            
            /// <summary>
            /// No of Segments supported by Waveform file
            /// </summary>
            public ushort unSegmntNum;
            /// <summary>
            /// Total Amount of Segmented Waveform
            /// </summary>
            public uint unSegmntDataSize;

            #endregion

            #region Part-end WFM2 extended filed
            /// <summary>
            /// Y axis value when DAC value=0
            /// </summary>
            public double dbYZero;
            /// <summary>
            /// Y scale
            /// </summary>
            public double dbYScale;
            /// <summary>
            /// Y increment
            /// </summary>
            public double dbYIncrement;
            /// <summary>
            /// Y Data offset points
            /// </summary>
            public int unYOffset;
            public short unCycles;
            public short unStep;
            #endregion
            /// <summary>
            /// Fixed 512-element array, so native code sees a struct of constant size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public short[] szPartEndSpace;

        }
        /// <summary>
        /// WFM2  structure assignments
        /// </summary>
        public INFO_WFM2 wfm2 = new INFO_WFM2();
        /// <summary>
        /// WFM2  structure assignments
        /// </summary>
        public INFO_WFM2 pwfm2 = new INFO_WFM2();

        public CATALOG catlogStruct = new CATALOG();



        #endregion

        private uint m_nVI_ATTR_TERMCHAR_EN;
        private uint m_nVI_ATTR_INTF_INST_NAME;
        private uint m_nVI_ATTR_TERMCHAR;
        private uint m_nVI_ATTR_SEND_END_EN;
        private uint m_nVI_ATTR_TCPIP_ADDR;
        private uint m_nVI_ATTR_GPIB_PRIMARY_ADDR;
        private FileStream m_fileStream;
        private uint m_nFileDataSizeDigits;
        private int m_nCmdLen;
        private uint m_nBufForFileSIZE;
        private int m_nWfmNrPt;
        private int m_nYPtOffset;
        private double m_nYZero;
        private double m_nXIncr;
        private double m_nYMult;
        private double m_nYOff;
        private bool m_bIgnoreviStatus;
        private AWGHeaderInfo m_structAWGHeader;
        public uint m_nDefaultRM;
        public uint m_nviAWGSession;
        public uint m_nBUFFERSIZE;
        public uint m_nIDN_BUFFERSIZE;
        public uint m_nFILENAMESIZE;
        public uint m_nTotalFileDataBytes;
        public string m_strUsrSelectedFile;
        public string m_strSelectedFileName;
        public uint m_nFileCount;
        public uint m_nResrcLen;
        public uint m_nFolderCount;
        public string m_strSavedFileName;
        public uint m_nNumofConnections;
        public uint m_nInstrModelNumber;
        private byte[] m_byteMarkerbuf;
        private bool m_bVisaPresent = false;
        public byte[] m_cReadBuffDest = null;
        public uint m_nCurrentReadCount = 0;
        private double[] WfmData = null;
        private int[] Marker1 = null;
        private int[] Marker2 = null;

        #region VISA imports

        [DllImport("Visa32.dll")]
        protected static extern unsafe uint viGetAttribute(uint visesn, uint VI_ATTR_RSRC_NAME, byte* attrValue);

        [DllImport("Visa32.dll")]
        protected static extern uint viSetAttribute(uint visesn, uint VI_ATTR_TERMCHAR_EN, bool attrValue);

        [DllImport("Visa32.dll")]
        protected static extern uint viSetAttribute(uint visesn, uint VI_ATTR_TERMCHAR, long termChar);

        [DllImport("Visa32.dll")]
        protected static extern uint viOpenDefaultRM(ref uint VipSession);

        [DllImport("Visa32.dll")]
        protected static extern uint viOpen(uint VipSession, byte[] l_name, uint mode, uint timeout, ref uint vi);

        [DllImport("Visa32.dll")]
        protected static extern uint viWrite(uint visesn, byte[] p_buf, uint length, ref uint RetCnt);

        [DllImport("Visa32.dll")]
        protected static extern uint viRead(uint visesn, byte[] p_buf, uint length, ref uint RetCnt);

        [DllImport("Visa32.dll")]
        protected static extern uint viClose(uint visesn);

        [DllImport("Visa32.dll")]
        protected static extern uint viFindRsrc(uint visesn, string expr, ref uint list, ref uint RetCnt, byte[] desc);

        [DllImport("Visa32.dll")]
        protected static extern uint viFindNext(uint list, byte[] desc);

        [DllImport("Visa32.dll")]
        protected static extern uint viClear(uint sesn);

        #endregion

        #region 3000: Level where Waveform data saving takes place, call inside ARBFILEX.DLL

        /// <summary>
        /// This function is used to load data from a file into the storage area.
        /// </summary>
        /// <param name="CFileName">File name</param>
        /// <param name="InfoWfm2">Structure for file information</param>
        /// <returns>
        /// When succeed, return count of save data.
        /// When fail, return <0.
        /// </returns>
        [DllImport("ArbFile.dll")]
        protected static extern int arbLoadWfmDataSize(ref int lType, string CFileName, ref INFO_WFM2 InfoWfm2);

        /// <summary>
        /// This function is used to load data from a file into the storage area.
        /// </summary>
        /// <param name="CFileName">File name</param>
        /// <param name="InfoWfm2">Structure for file information</param>
        /// <param name="WfmData">Pointer to data of waveform</param>
        /// <returns>When succeed, return count of save data.</returns>
        [DllImport("ArbFile.dll")]
        protected static extern int arbLoadWfmData(int lType, String CFileName, [MarshalAs(UnmanagedType.Struct)] ref INFO_WFM2 InfoWfm2, double[] WfmData, int[] lMarker1, int[] lMarker2, long lSkip);
 
        /// <summary>
        /// This function is used to output arbWfmData as a file.
        /// </summary>
        /// <param name="cFilename">Absolute path and file name</param>
        /// <param name="infoWfm2">Structure for file information</param>
        /// <param name="wfmData">pointer to arb waveform data</param>
        /// <param name="ThumbnailBuffer">thumbnail buffer</param>
        /// <returns>When succeed, return count of save data.</returns>
        [DllImport("ArbFile.dll")]
        protected static extern int arbSave3000WfmData(StringBuilder cFilename, ref INFO_WFM2 infoWfm2, double[] wfmData, UInt16[] ThumbnailBuffer);

        [DllImport("ArbFile.dll")]
        protected static extern long arbSaveA2000ToA2000(int lType, String cFilename, float[] wfmData,
        double l_dblClock, double nAmp, double nOffst, double dbFilter,
        long l_nlSize, Int32[] lMarker1, Int32[] lMarker2);
        #endregion

        #region  MainClass Loading and Initialization

        public ArbVisa()
        {
            m_nTotalBufferSize = 204800;
            m_nBUFFERSIZE = 2000;
            m_nIDN_BUFFERSIZE = 100;
            m_nFILENAMESIZE = 100;
            m_nTotalFileDataBytes = 0;
            m_strUsrSelectedFile = string.Empty;

            m_nFileCount = 0;
            m_nFolderCount = 0;
            m_strSavedFileName = string.Empty;

            ResetResourceList();

            m_nFileDataSizeDigits = 100;
            m_nCmdLen = 0;
            m_nWfmNrPt = 0;
            m_nYPtOffset = 0;
            m_nYZero = 0;
            m_nXIncr = 0;
            m_nYMult = 0;
            m_nYOff = 0;
            m_strInstrName = string.Empty;

            m_nBufForFileSIZE = 100;

            //TerminationCharacter, TerminationCharacterEnabled attribute for SendEnd
            m_nVI_ATTR_TERMCHAR_EN = 0x3FFF0038;
            m_nVI_ATTR_INTF_INST_NAME = 0xBFFF00E9;
            m_nVI_ATTR_SEND_END_EN = 0x3FFF0016;
            m_nVI_ATTR_TERMCHAR = 0x3FFF0018;
            m_nVI_ATTR_TCPIP_ADDR = 0xBFFF0195;
            m_nVI_ATTR_GPIB_PRIMARY_ADDR = 0x3FFF0172;

            m_nNumofConnections = 0;
            m_bIgnoreviStatus = false;
            m_bConnectionStatus = false;
            m_nInstrModelNumber = 0;
        }

        /// <summary>
        /// The finalizer closes the instrument session and resource manager only when
        /// CheckVisa32dll found the library.
        /// </summary>
        ~ArbVisa()
        {
            if (m_bVisaPresent == true)
            {
                viClose(m_nviAWGSession);
                viClose(m_nDefaultRM);
            }
        }

        public override void SetRMSesion(uint p_nRMSession)
        {
            m_nDefaultRM = p_nRMSession;
        }

        public override void SetInstrSesion(uint p_nInstrSession)
        {
            m_nviAWGSession = p_nInstrSession;
        }

        public override String GetConnectionType()
        {
            return "VISA";
        }

        public override void SetConnectStatus(bool p_bConnectStatus)
        {
            m_bConnectionStatus = p_bConnectStatus;
        }

        /// <summary>
        /// Assumes m_strResourceList has at least 256 entries.
        /// </summary>
        void ResetResourceList()
        {
            for (int nCount = 0; nCount < 256; nCount++)

                m_strResourceList[nCount] = string.Empty;
        }

        /// <summary>
        /// Checks whether Visa32.dll is present in the system directory
        /// </summary>
        /// <returns></returns>
        public override bool CheckVisa32dll()
        {
            try
            {
                //Get the system directory
                string strSystemdirectory = System.Environment.SystemDirectory;
                // Looks for Visa32.dll only in the system directory; a copy elsewhere on the load
                // path is not detected.
                if ((Directory.Exists(strSystemdirectory)) && File.Exists(strSystemdirectory + @"\Visa32.dll"))
                {
                    m_bVisaPresent = true;
                }
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in CheckVisa32dll()");
                m_bVisaPresent = false;
            }
            // Stays false unless the file was found, so later code can skip VISA calls.
            return m_bVisaPresent;
        }

        /// <summary>
        /// Function to open default resource manager
        /// </summary>
        /// <returns>ViStatus value for failure</returns>
        public override uint OpenDefaultRM(ref uint p_nDefaultRM)
        {
            // Any VISA error is folded into 1, so callers can't tell which failure happened.
            uint nStatus = 1;
            try
            {
                nStatus = viOpenDefaultRM(ref p_nDefaultRM);

                if (nStatus != (uint)m_nVI_SUCCESS)
                {
                    nStatus = 1;
                }
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in OpenDefaultRM()");
                nStatus = 1;
            }

            return nStatus;
        }
	    /// <summary>
	    /// Function to find type of Bus Ethernet, USB, GPIB
        ///  Temporary: Uses default RM created
	    /// </summary>
	    /// <param name="p_nDefaultRM">resource manager session</param>
	    /// <param name="p_desc">identity of the resource</param>
	    /// <param name="p_strBusType">type of the bus the instrument is connected to</param>
	    /// <returns></returns>
        public override unsafe uint GetBusType_Temp(uint p_nDefaultRM, byte[] p_desc,
                                             ref String p_strBusType)
        {
            uint nStatus = 0;
            uint temp = 0;
            uint nGetStatus = m_nFAIL;
            // make your buffer
            string str = "";
            byte[] b = new byte[m_nBUS_TYPE_LEN];
            // built a StringBuilder to mingle with the 0s
            StringBuilder sb = new StringBuilder(m_nBUS_TYPE_LEN);
            try
            {
                b[0] = 0;
                // Opens a short-lived session only to read the attribute; every exit after a
                // successful open must close it.
                nStatus = viOpen(p_nDefaultRM, p_desc, 0, 20000, ref temp);

                // stop if error
                if (nStatus != m_nVI_SUCCESS)
                {
                    // Nothing is open yet when viOpen fails, so returning without viClose is
                    // correct here.
                    return m_nFail;
                }
                // call VISA and pass it the internal C# *bytes* pointer
                fixed (Byte* bVal = &b[0])
                {
                    nStatus = viGetAttribute(temp, m_nVI_ATTR_INTF_INST_NAME, bVal);
                }
                // if VISA gave an error then close the session and abort
                if (nStatus != (uint)m_nVI_SUCCESS)
                {
                    nGetStatus = m_nFAIL;
                    viClose(temp);
                    return nGetStatus;
                }

                // filter out the 0s from the bytes array using a stringbuilder
                int nCount = 0;
                char cchar;

                // Copies up to and including the first null; carriage return, tab and newline are
                // dropped. The attribute value must end with a null inside the 64 bytes or the
                // index runs past the array.
                do
                {
                    cchar = (char)b[nCount];
                    if ((cchar != '\r') && (cchar != '\t') && (cchar != '\n'))
                    {
                        sb.Append(cchar);
                    }
                    nCount++;
                } while (cchar != 0);

                // make the stringbuilder back into a String so we can work with it
                str = sb.ToString();
                // check for supported interface types
                if (str.StartsWith("LAN"))
                {
                    p_strBusType = "Ethernet";
                }
                else if (str.StartsWith("GPIB"))
                {
                    p_strBusType = "GPIB";
                }
                else if (str.StartsWith("USB"))
                {
                    p_strBusType = "USB";
                }

                nGetStatus = m_nVI_SUCCESS;
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in GetBusType()");
                nGetStatus = m_nFAIL;
            }

            // Runs on success and after an exception; an error return further up has already
            // closed the session.
            viClose(temp);

            return nGetStatus;
        }
        /// <summary>
        /// Function to read a VISA attribute of a resource
        /// </summary>
        /// <param name="p_nATTR__NAME">attribute to be read</param>
        /// <param name="p_nDefaultRM">resource manager session</param>
        /// <param name="p_desc">identity of the resource</param>
        /// <param name="p_strBusType">value of the attribute</param>
        /// <returns></returns>
        unsafe uint GetVisaAttr(uint p_nATTR__NAME, uint p_nDefaultRM, byte[] p_desc,
            ref String p_strBusType)
        {
            uint nStatus = 0;
            uint temp = 0;
            uint nGetStatus = m_nFAIL;
            // make your buffer
            byte[] b = new byte[m_nBUS_TYPE_LEN];
            // built a StringBuilder to mingle with the 0s
            StringBuilder sb = new StringBuilder(m_nBUS_TYPE_LEN);
            try
            {
                b[0] = 0;
                nStatus = viOpen(p_nDefaultRM, p_desc, 0, 20000, ref temp);

                // stop if error
                if (nStatus != m_nVI_SUCCESS)
                {
                    return m_nFail;
                }
                // call VISA and pass it the internal C# *bytes* pointer
                fixed (Byte* bVal = &b[0])
                {
                    nStatus = viGetAttribute(temp, p_nATTR__NAME, bVal);
                }
                // if VISA gave an error then close the session and abort
                if (nStatus != (uint)m_nVI_SUCCESS)
                {
                    nGetStatus = m_nFAIL;
                    viClose(temp);
                    return nGetStatus;
                }

                // The GPIB primary address is a 16-bit number, not text, so its digits are
                // converted instead.
                if (p_nATTR__NAME == m_nVI_ATTR_GPIB_PRIMARY_ADDR)
                {
                    b = System.Text.Encoding.ASCII.GetBytes(BitConverter.ToUInt16(b, 0) + "\0");
                }
                // filter out the 0s from the bytes array using a stringbuilder
                int nCount = 0;
                char cchar;

                // Same null-terminated copy as in GetBusType_Temp; the trailing null is kept in
                // the result, which is why callers call RemoveNullChar.
                do
                {
                    cchar = (char)b[nCount];
                    if ((cchar != '\r') && (cchar != '\t') && (cchar != '\n'))
                    {
                        sb.Append(cchar);
                    }
                    nCount++;
                } while (cchar != 0);

                // make the stringbuilder back into a String so we can work with it
                p_strBusType = sb.ToString();

                nGetStatus = m_nVI_SUCCESS;
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in GetBusType()");
                nGetStatus = m_nFAIL;
            }

            viClose(temp);

            return nGetStatus;
        }

        public override bool GetConnectionStatus()
        {
            return m_bConnectionStatus;
        }
 
        #endregion

        #region IOCommands
        public override uint GetIDN(ref string p_sInstrModel)
        {
            uint status = m_nFAIL;
            uint temp = 0;
            uint nGetStatus = m_nFAIL;
            try
            {
                string _idn_cmd = "*IDN?";

                byte[] cmdbuf = new byte[6];
                cmdbuf = System.Text.Encoding.ASCII.GetBytes(_idn_cmd);

                // The length passed is that of the encoded command, so the five-byte "*IDN?"
                // goes out as five.
                status = viWrite(m_nviAWGSession, cmdbuf, (uint)cmdbuf.Length, ref temp);
                if (status != m_nVI_SUCCESS)
                {
                    nGetStatus = m_nFAIL;
                    return nGetStatus;
                }

                // fill the read buffer with zeros, needed to parse leading white spaces, if any
                byte[] rb = new byte[m_nIDN_BUFFERSIZE];
                // The buffer is freshly allocated and all zero, so bytes past the reply stay zero
                // and FormatString sees them as trailing nulls.
                status = viRead(m_nviAWGSession, rb, m_nIDN_BUFFERSIZE, ref temp);
                if (status != m_nVI_SUCCESS)
                {
                    nGetStatus = m_nFAIL;
                    return nGetStatus;
                }

                string strTemp = "";
                strTemp = System.Text.Encoding.ASCII.GetString(rb);
                FormatString(ref strTemp);
                p_sInstrModel = strTemp;
                nGetStatus = m_nVI_SUCCESS;
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in GetIDN()");
                nGetStatus = m_nFAIL;
            }


            return nGetStatus;
        }

        /// <summary>
        /// Event called when connection is established.
        /// </summary>
        /// <param name="p_bVal"></param>
        private void FireInstrConnect(bool p_bVal, String p_sInstrName)
        {
            try
            {
                ArbConnectParam conParam = new ArbConnectParam(true, p_sInstrName);

                if (VisaConnectEvent != null)
                {
                    VisaConnectEvent(this, conParam);
                }
            }
            catch
            {
                Trace.WriteLine("ArbVisa EXCEPTION:- in FiringInstrConnect event");
            }
        }

        public event ArbVisaStatusHandler VisaConnectEvent;

        public event ArbVisaFileTransferEventHandler VisaFileTransferEvent;

        private void FireFileTransfer(uint p_nFileSize)
        {
            try
            {
                ArbVisaFileTransferEventArgs e = new ArbVisaFileTransferEventArgs(p_nFileSize);

                if (VisaFileTransferEvent != null)
                {
                    VisaFileTransferEvent(this, e);
                }
            }
            catch
            {
                Trace.WriteLine("ArbVisa EXCEPTION:- in FireFileTransfer event");
            }
        }

        public override void FindResource()
        {
            try
            {
                byte[] desc = new byte[256];
                uint count = 0;
                uint ResList = 0;
                uint sesn = 0;
                uint instr = 0;
                int MarkLen = 3;

                uint status = OpenDefaultRM(ref sesn);
                if (status != m_nVI_SUCCESS)
                {
                    return;
                }

                // Lists only GPIB instruments; the first match is already in desc when the loop
                // starts.
                status = viFindRsrc(sesn, "GPIB?*INSTR", ref ResList, ref count, desc);
                if (status != m_nVI_SUCCESS)
                {
                    viClose(sesn);
                    return;
                }

                string temp = " ";
                uint nRetCount = 0;
                int nCount = 0;
                for (int i = 0; i < count; i++)
                {
                    status = viOpen(sesn, desc, 0, 20000, ref instr);
                    if (status == m_nVI_SUCCESS)
                    {
                        string cmd = "*IDN?";
                        int cmdlen;
                        cmdlen = cmd.Length;

                        byte[] c = new byte[cmdlen];

                        AssignByteArray(cmd, ref c);

                        status = viWrite(instr, c, (uint)c.Length, ref nRetCount);
                        if (status == m_nVI_SUCCESS)
                        {
                            byte[] r = new byte[200];

                            status = viRead(instr, r, 200, ref nRetCount);
                            // Warning codes are not rejected here; any status at or above success
                            // is taken.
                            if (status >= m_nVI_SUCCESS)
                            {
                                int nLength;
                                nLength = r.GetLength(0);
                                // r is always 200 bytes long, so this length check always passes.
                                if (nLength >= 20)
                                {
                                    ConvertByteArrayToString(ref temp, r);
                                    FormatString(ref temp);

                                    temp += ";";
                                    for (int j = 0; j < desc.GetLength(0); j++)
                                    {
                                        if (System.Convert.ToChar(desc[j]) == 0)
                                        {
                                            break;
                                        }
                                        temp += System.Convert.ToChar(desc[j]);
                                    }
                                    if (temp.Length >= MarkLen)
                                    {
                                        // Only replies starting with "afg" or "awg" in any case
                                        // are kept, and the resource name follows after ";".
                                        if ((temp.Substring(0, MarkLen).ToLower() == "afg")
                                            || (temp.Substring(0, MarkLen).ToLower() == "awg"))
                                        {
                                            m_strResourceList[nCount] = temp;
                                            nCount++;
                                        }
                               
                                    }
                                }

                            }
                        }
                    }
                    // Closed on every pass, whether or not the open and query worked.
                    viClose(instr);

                    // Moves desc to the next match; the loop stops at count matches or at the
                    // first failure.
                    status = viFindNext(ResList, desc);
                    if (status != m_nVI_SUCCESS)
                    {
                        break;
                    }
                }
                viClose(sesn);
            }
            catch
            {
            }
        }

        public override uint GetModelNum(String p_sIDN)
        {
            string sModelNum = "";
            UInt32 nModelNum = 0;
            int nCount = 0;
            try
            {
                // An empty string returns 0 before parsing.
                if (p_sIDN == "")
                {
                    return 0;
                }
                // Takes only the first run of digits in the string; for example
                // "AFG3021,C0" gives 3021.
                while (nCount < p_sIDN.Length)
                {
                    if (char.IsDigit(p_sIDN, nCount))
                        sModelNum += p_sIDN[nCount];
                    else if (sModelNum != "")
                        break;
                    nCount++;

                }
                // With no digits, or more digits than fit in a UInt32, this throws and 0 is
                // returned.
                nModelNum = System.Convert.ToUInt32(sModelNum);
            }
            catch
            {
                Trace.WriteLine("GetModelNum exception in ArbVisa");
            }
            return nModelNum;
        }

        public override Boolean GetResList1(ArrayList ResList, ref uint p_ntempRMSesn)
        {
            uint nStatus = m_nFail;
            byte[] rsrcDesc = new byte[256];
            uint retCount = 0;
            uint pHandle = 0;
            string sTempResName = "";
            try
            {
                ResList.Clear();
                nStatus = OpenDefaultRM(ref p_ntempRMSesn);
                if (nStatus != m_nVI_SUCCESS)
                {
                    return false;
                }
                // Matches instruments on any interface; the first name arrives in rsrcDesc with
                // the find call.
                nStatus = viFindRsrc(p_ntempRMSesn, "?*INSTR", ref pHandle, ref retCount, rsrcDesc);
                if (nStatus != m_nVI_SUCCESS)
                {
                    viClose(p_ntempRMSesn);
                    return false;
                }

                // The first entry is added as found, without the alias check used for the rest.
                ConvertByteArrayToString(ref sTempResName, rsrcDesc);
                //Add the first resource name to arraylist
                if (rsrcDesc != null)
                {
                    if (sTempResName != null)
                    {
                        ResList.Add(sTempResName);
                    }
                }
                //Search for the other resources and add to arraylist
                for (int i = 1; i < retCount; i++)
                {
                    nStatus = viFindNext(pHandle, rsrcDesc);
                    if (nStatus != m_nVI_SUCCESS)
                    {
                        // A failure partway leaves the names found so far in ResList and does not
                        // close the session.
                        return false;
                    }
                    if (rsrcDesc != null)
                    {
                        ConvertByteArrayToString(ref sTempResName, rsrcDesc);
                        if (IsAlias(sTempResName))
                        {
                            sTempResName = BuildInterfceName(sTempResName, rsrcDesc, p_ntempRMSesn);
                        }
                        if (sTempResName != null)
                        {
                            ResList.Add(sTempResName);
                        }
                    }
                }
            }
            catch
            {
                Trace.WriteLine("GetResList exception in ArbVisa");
            }
            // True is returned even when an exception cut the list short.
            return true;
        }

        void RemoveNullChar(ref string p_strBusType)
        {
            int nRetVal = 0;
            int nIndxCnt = 0;
            try
            {
                nRetVal = p_strBusType.IndexOf('\0');
                nIndxCnt = 1;
                if (nRetVal != -1)
                {
                    // Removes only the first null character, not all of them.
                    p_strBusType = p_strBusType.Remove(nRetVal, nIndxCnt);
                }
            }
            catch
            {
                Trace.WriteLine("RemoveNullChar exception in ArbVisa");
            }

        }


        /// <summary>
        /// Building the complete interface name from its Alias name
        /// </summary>
        /// <param name="l_strInterface">Short interface name</param>
        /// <param name="p_desc">description of the Resource</param>
        /// <param name="p_nRMSesn">Instrument session identity</param>
        /// <returns></returns>
        string BuildInterfceName(string l_strInterface, byte[] p_desc, uint p_nRMSesn)
        {
            string strTcpipAddr = "";
            string strTempIntfName = "";
            uint uiAddr = 0;
            try
            {
                if ((l_strInterface == null))
                {
                    return l_strInterface;
                }
                // Asks the resource for its interface name to choose which address attribute to
                // read next.
                GetVisaAttr(m_nVI_ATTR_INTF_INST_NAME, p_nRMSesn, p_desc, ref strTcpipAddr);
                RemoveNullChar(ref strTcpipAddr);
                if (strTcpipAddr.StartsWith("LAN"))
                {
                    strTcpipAddr = "TCPIP";
                    uiAddr = m_nVI_ATTR_TCPIP_ADDR;

                }
                else if ((strTcpipAddr.StartsWith("GPIB")) || (strTcpipAddr.StartsWith("USB")))
                {
                    // GPIB and USB both read the GPIB primary address attribute here.
                    uiAddr = m_nVI_ATTR_GPIB_PRIMARY_ADDR;
                }

                // If the interface was not LAN, GPIB or USB, uiAddr is 0 and the read fails,
                // leaving the name empty so the alias is returned.
                GetVisaAttr(uiAddr, p_nRMSesn, p_desc, ref strTempIntfName);
                RemoveNullChar(ref strTempIntfName);

                if (strTempIntfName != "")
                {
                    // The result has the form prefix::address::INSTR, for example
                    // "TCPIP::addr::INSTR".
                    l_strInterface = strTcpipAddr + "::" + strTempIntfName + "::INSTR";
                }
            }
            catch
            {
                Trace.WriteLine("BuildInterfceName exception in ArbVisa");
            }
            return l_strInterface;
        }

        bool IsAlias(string p_strIntfcName)
        {
            bool bRetVal = false;
            int nLenLocation = 0;
            int nOffset = 0;
            try
            {
                // A resource name without "::" is taken as an alias.
                nLenLocation = p_strIntfcName.IndexOf("::", nOffset);
                if (nLenLocation == -1)
                {
                    bRetVal = true;//Alias exists
                }
                else
                {
                    bRetVal = false;//Not a Alias
                }
            }
            catch
            {
                Trace.WriteLine("IsAlias exception in ArbVisa");
            }
            return bRetVal;
        }

        public override Boolean Identity(uint p_nDefaultRM, byte[] p_desc, ref string p_strIDN)
        {
            uint nStatus = 0;
            uint sesn = 0;
            uint numWritten = 0;
            string IDNCmd = "";
            string tempresponse = "";
            int nLenIDNCmd = 0;
            byte[] cmdbuf = null;
            byte[] r = new byte[200];
            bool bRetStatus = false;
            try
            {
                nStatus = viOpen(p_nDefaultRM, p_desc, 0, 20000, ref sesn);
                if (nStatus == m_nVI_SUCCESS)
                {
                    IDNCmd = "*IDN?";
                    nLenIDNCmd = IDNCmd.Length;
                    cmdbuf = new byte[nLenIDNCmd];
                    AssignByteArray(IDNCmd, ref cmdbuf);

                    // Unlike GetIDN, the length here is exactly the command length.
                    nStatus = viWrite(sesn, cmdbuf, (uint)nLenIDNCmd, ref numWritten);

                    if (nStatus != m_nVI_SUCCESS)
                    {
                        viClose(sesn);
                        return false;
                    }
                    nStatus = viRead(sesn, r, (uint)r.Length, ref numWritten);

                    if (nStatus != m_nVI_SUCCESS)
                    {
                        viClose(sesn);
                        return false;
                    }

                    int nLength = r.GetLength(0);
                    ConvertByteArrayToString(ref tempresponse, r);
                    FormatString(ref tempresponse);

                    // An empty reply after formatting counts as failure.
                    if (tempresponse == "")
                    {
                        viClose(sesn);
                        return false;
                    }
                    p_strIDN = tempresponse;
                    bRetStatus = true;
                }
                else
                {
                    bRetStatus = false;
                }
            }
            catch
            {
                Trace.WriteLine("Identity exception in ArbVisa");
                bRetStatus = false;
            }
            finally
            {
                //Adding a 200 milli-second delay to fix the Agilnet Visa problem
                System.Threading.Thread.Sleep(200);
            }
            // Runs after every path that did not return early, including a failed open and an
            // exception.
            viClose(sesn);
            return (bRetStatus);
        }

        /// <summary>
        /// To open a session for the current context
        /// </summary>
        /// <returns>ViStatus value for failure</returns>
        public override uint Open(byte[] name, uint mode, uint timeout, ref uint p_nviAWGSession)
        {
            uint status = 1;
            try
            {
                // The mode and timeout parameters are not used; 0 and 10000 ms are always passed.
                status = viOpen(m_nDefaultRM, name, 0, 10000, ref p_nviAWGSession);
                if (status == m_nVI_SUCCESS)
                {
                    m_nNumofConnections += 1;
                }
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in Open()");
                status = 1;
            }


            return status;
        }

        /// <summary>
        /// Write a block of data synchronously to device or interface specified in call to open.
        /// </summary>
        /// <param name="p_buf">contains the write data</param>
        /// <returns>status indicating success or failure ViStatus</returns>
        /// <remark>
        /// viWrite requests that a VISA formatted I/O write operation be initiated.
        ///  This operation transfers data from the user buffer to the formatted IO write buffer.
        ///  If count is greater than the formatted IO write buffer size,
        ///  then multiple transfers to viOut32() occur...normal operation mode.
        ///  If count is greater than the formatted IO write buffer size and VI_ATTR_FLUSH_ON_ACCESS is enabled,
        ///  then multiple transfers to viOut32() are made with the specified byte order occurring.
        /// </remark>
        public override uint Write(byte[] p_buf)
        {
            uint nStatus = 1;
            try
            {
                uint nRetCount = 0;
                // Sends the whole array; the caller must size it to the exact message.
                nStatus = viWrite(m_nviAWGSession, p_buf, (uint)(p_buf.Length), ref nRetCount);
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in Write()");
                nStatus = 1;
            }
            return nStatus;
        }
        /// <summary>
        /// Write a block of Memory catalog data synchronously to device or interface specified in call to open.
        /// </summary>
        /// <returns>status indicating success or failure ViStatus</returns>
        /// <remark>
        /// viWrite requests that a VISA formatted I/O write operation be initiated.
        ///  This operation transfers data from the user buffer to the formatted IO write buffer.
        ///  Takes the command length and sends that amount of data.
        /// </remark>
        public uint WriteAWGFILE(byte[] p_buf)
        {
            uint nStatus = 1;
            try
            {
                uint nRetCount = 0;
                // Sends m_nCmdLen bytes, not the array length; the caller must set m_nCmdLen first
                // and keep it within the array.
                nStatus = viWrite(m_nviAWGSession, p_buf, (uint)m_nCmdLen, ref nRetCount);
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in WriteAWGFile()");
                nStatus = 1;
            }
            return nStatus;
        }

        /// <summary>
        /// Read data synchronously, and store the transferred data in buf.
        /// </summary>
        /// <param name="p_buf">used to store the formatted data read from the instrument</param>
        /// <param name="p_nLength">number of bytes to be read</param>
        /// <param name="p_nRetCount">number of bytes actually transferred</param>
        /// <returns>status indicating success or failure ViStatus</returns>
        /// <remark>
        /// viRead requests that a VISA formatted I/O read operation be initiated.
        /// This operation reads data from the device or interface and stores the results to buffer.
        /// The amount of data that is read per call is either count bytes of data or the amount of
        /// data received until the termination character is read, 
        /// whichever comes first.
        /// </remark>
        public override uint Read(ref byte[] p_buf, uint p_nLength, ref uint p_nRetCount)
        {
            uint nStatus = 1;
            try
            {
                nStatus = viRead(m_nviAWGSession, p_buf, p_nLength, ref p_nRetCount);
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in Read()");
                nStatus = 1;
            }
            return nStatus;

        }
        //brief	close a session to free resources allocated and destroy session info for the current context
        //a session is returned with the Open call. It is invalid after this function
        public override void Disconnect()
        {
            // The session handle is kept after closing; it is invalid from here on.
            viClose(m_nviAWGSession);
        }

        public override void DisConnect_Temp(uint p_nRMSesn)
        {
            try
            {
                viClose(p_nRMSesn);
            }
            catch
            {
                Trace.WriteLine("DisConnect_Temp exception");
            }
        }

        public override uint GetFileIndex(string p_strFileName, ref int p_nFileIndx)
        {
            uint rStatus = m_nFail;
            try
            {
                p_nFileIndx = 0;
                int nNoOfFiles = m_catlogAList.Count;

                // The index check comes after the list access, so a name not in the list runs past
                // the last entry and ends in the catch with m_nFail rather than the early return.
                while (p_strFileName !=
                    ((CATALOG)m_catlogAList[p_nFileIndx]).strFileName)
                {

                    if (nNoOfFiles == p_nFileIndx)
                    {
                        return rStatus;
                    }
                    p_nFileIndx++;
                }

                rStatus = m_nSuccess;
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in GetFileIndex()");
                rStatus = m_nFail;
            }
            return rStatus;
        }

        uint GetFileSize(int p_nFileIndx, ref uint p_nFileSize)
        {
            uint rStatus = m_nFail;
            try
            {
                int nNoOfFiles = m_catlogAList.Count;

                // The check admits p_nFileIndx equal to Count, and that index throws into the
                // catch and returns m_nFail.
                if (nNoOfFiles >= p_nFileIndx)
                {
                    p_nFileSize = ((CATALOG)m_catlogAList[p_nFileIndx]).nSize;
                }
                rStatus = m_nSuccess;
            }
            catch
            {
                Trace.WriteLine("ArbVisa exception in GetFileSize()");
                rStatus = m_nFail;
            }
            return rStatus;
        }

       /// <summary>
       /// This function gets the memory file names stored in the instruments memory 
       ///and stores it in the catalog list
       /// </summary>
       /// <returns></returns>

        public uint ReadAWGMemCatalog()
        {
            uint nStatus = m_nFail;
            try
            {
                string strMemCatalog = "";
                uint nAWGSeries = CheckAWGSeries();
                
             //Reads the catalog of files from thr instruments memory and stores in Catalog string
                nStatus = ReadCatalogStr(ref strMemCatalog);
                if (nStatus == m_nFail)
                {
                    return m_nFail;
                }

                //Parses the catalog string into a structure CATALOG and add to catalog list(clist)
                ParseCatalogStr(nAWGSeries, strMemCatalog);

                // Success is returned even if parsing found no entries.
                nStatus = m_nVI_SUCCESS;
            }
            catch
            {
                Trace.WriteLine("Exception in ReadAWGMemCatalog()");
                nStatus = m_nFail;
            }
            return nStatus;
        }

        /// <summary>
        /// Action to read the instruments memory catalog and store in a string
        /// </summary>
        /// <param name="p_strCatalog">Catalog of the files and folders in the instrument</param>
        uint ReadCatalogStr(ref string p_strCatalog)
        {
            uint nStatus = m_nFail;
            try
            {
                uint nCount = 10000;
                uint nRetCnt = 0;
                uint nReadStatus = 0;
                // Buffer size and nCount must stay equal to the 10000 in the loop test below.
                byte[] rb = new byte[10000];

                string strCatLoc = "";
                int nChktemp = 0;
                do
                {
                    nReadStatus = viRead(m_nviAWGSession, rb, nCount, ref nRetCnt);

                    if ((int)nReadStatus < m_nVI_SUCCESS)
                    {
                        return m_nFail;
                    }

                    for (nChktemp = 0; nChktemp < nRetCnt; nChktemp++)
                    {
                        // Each byte maps to the char of the same code, so the catalog is handled
                        // as single-byte text.
                        strCatLoc += System.Convert.ToChar(rb[nChktemp]).ToString();
                    }
                    p_strCatalog += strCatLoc;
                    strCatLoc = "";

                } while (nRetCnt == 10000);

                nStatus = m_nVI_SUCCESS;
            }
            catch
            {
                Trace.WriteLine("Exception in ReadCatalogStr");
            }
            return nStatus;

        }

        /// <summary>
        /// This function parses the catalog string to get the file names and folder names.
        /// </summary>
        /// <param name="p_strCatalog"></param>
        void ParseCatalogStr(uint p_nAWGSeries, string p_strCatalog)
        {
            string strTemp = p_strCatalog;
            string QuoteStr = "\"";
            string CommaStr = ",";
            string strTemp1 = ",,";
            string sTempFileName = "";
            string sFileSize = "";
            string sDateTime = "";
            int nCatMaxLength = 0;
            try
            {
                if (p_strCatalog == "")
                {
                    return;
                }
                nCatMaxLength = p_strCatalog.Length;
                int nSelQuoteLoc = 0;
                int nQuoteLoc = 0;
                int nCommaLoc = 0;
                int nCommaLoc1 = 0;
                int nOffset = 0;
                int nTempLength = 0;

                m_catlogAList.Clear();

                // Series codes 7 and 8 share one parser, code 2 has its own, and any other code
                // leaves the catalog list empty.
                switch (p_nAWGSeries)
                {
                    //For 2021/2041
                    case 7:
                    case 8:
                        {
                            do
                            {
                                nSelQuoteLoc = strTemp.IndexOf(QuoteStr, nOffset);
                                if (nSelQuoteLoc == -1)
                                {
                                    return;
                                }
                                nOffset = nSelQuoteLoc;//StartIndex

                                if (nCatMaxLength >= (nSelQuoteLoc + 1))
                                {
                                    nQuoteLoc = strTemp.IndexOf(QuoteStr, nSelQuoteLoc + 1);
                                }

                                if (nQuoteLoc == -1)
                                {
                                    return;
                                }

                                // Length of the text between the opening and closing quote of this
                                // entry, used to limit the ",," folder search to that entry.
                                nTempLength = nQuoteLoc - nSelQuoteLoc - 1;

                                nCommaLoc = strTemp.IndexOf(CommaStr, nSelQuoteLoc);

                                if (nCommaLoc == -1)
                                {
                                    //no files or empty list string
                                    return;
                                }

                                nOffset = nCommaLoc;//StartIndex for next stage, NextCommenaLoc

                                if (nCatMaxLength >= (nSelQuoteLoc + 1))
                                {
                                    // The file name runs from just after the opening quote up to
                                    // the first comma, not up to the closing quote.
                                    sTempFileName = strTemp.Substring(nSelQuoteLoc + 1, (nCommaLoc - nSelQuoteLoc - 1));
                                }
                                if (sTempFileName == "")
                                {
                                    return; //no files or empty list string
                                }
                                catlogStruct.strFileName = sTempFileName;

                                // In this format an entry holding ",," inside its quotes is marked
                                // as a folder; any other entry is a file.
                                if (strTemp.IndexOf(strTemp1, nSelQuoteLoc, nTempLength) == -1)
                                {
                                    //Its a File
                                    catlogStruct.bFileFlag = false;
                                }
                                else
                                {
                                    //Its a Folder
                                    catlogStruct.bFileFlag = true;
                                }

                                if (nCatMaxLength >= (nCommaLoc + 1))
                                {
                                    nCommaLoc1 = strTemp.IndexOf(CommaStr, nCommaLoc + 1);
                                }

                                if (nCommaLoc1 == -1)
                                {
                                    return;
                                }

                                if (nCatMaxLength >= (nCommaLoc1 + 1))
                                {
                                    // The size is the text after the second comma up to the
                                    // closing quote; for example "A,x,1024" gives "1024".
                                    sFileSize = strTemp.Substring(nCommaLoc1 + 1,
                                        (nQuoteLoc - nCommaLoc1 - 1));
                                }
                                if (sFileSize.Length == 0)
                                {
                                    return; //no files or empty list string
                                }
                                // A size that is not a whole number throws here, ending parsing in
                                // the catch with the entries read so far kept.
                                catlogStruct.nSize = Convert.ToUInt32(sFileSize);


                                // CATALOG is added by value if it is a struct; the one shared
                                // catlogStruct field is reused for every entry.
                                m_catlogAList.Add(catlogStruct);
                                
                                // Skip the closing quote and the comma after it to start the next
                                // entry.
                                nOffset = (int)(nQuoteLoc + 1 + 1);//("\"" and ",")
                            } while (nOffset < nCatMaxLength);

                            break;
                        }


                    //case for 2002
                    case 2:
                        {

                            int nStartingQuoteFileModification = 0;
                            int nStartingQuoteDateModification = 0;
                            do
                            {
                                nSelQuoteLoc = strTemp.IndexOf(QuoteStr, nOffset);
                                if (nSelQuoteLoc == -1)
                                {
                                    return;
                                }

                                nOffset = nSelQuoteLoc;//StartIndex
                                if (nCatMaxLength >= (nSelQuoteLoc + 1))
                                {
                                    nQuoteLoc = strTemp.IndexOf(QuoteStr, nSelQuoteLoc + 1);
                                }
                                if (nQuoteLoc == -1)
                                {
                                    return;
                                }
                                sTempFileName = strTemp.Substring(nSelQuoteLoc + 1, nQuoteLoc - nSelQuoteLoc - 1);

                                if (sTempFileName == "")
                                {
                                    return; //no files or empty list string
                                }

                                // In the series 2 format, a name containing ".DIR" marks a folder,
                                // which gets bFileFlag false here; the other parser uses the
                                // opposite flag meaning.
                                if (sTempFileName.IndexOf(".DIR") != -1)
                                {
                                    //Its a Folder
                                    catlogStruct.bFileFlag = false;
                                    //Format the string, to remove ".DIR"
                                    FormatSelRFolderName_2K(ref sTempFileName);
                                }
                                else
                                {
                                    //Its a File
                                    catlogStruct.bFileFlag = true;
                                }

                                catlogStruct.strFileName = sTempFileName;

                                // Series 2 entries have the form "name",size,"date"; the size sits
                                // between the first two commas after the name.
                                nCommaLoc = strTemp.IndexOf(CommaStr, nQuoteLoc);
                                if (nCommaLoc == -1)
                                {
                                    return;
                                }
                                if (nCatMaxLength >= (nCommaLoc + 1))
                                {
                                    nCommaLoc1 = strTemp.IndexOf(CommaStr, nCommaLoc + 1);
                                }
                                if (nCommaLoc1 == -1)
                                {
                                    return;
                                }

                                nOffset = nCommaLoc1;
                                if (nCatMaxLength >= (nCommaLoc + 1))
                                {
                                    sFileSize = strTemp.Substring(nCommaLoc + 1, (nCommaLoc1 - nCommaLoc - 1));
                                }

                                catlogStruct.nSize = Convert.ToUInt32(sFileSize);

                                if (nCatMaxLength >= (nCommaLoc1 + 1))
                                {
                                    nStartingQuoteDateModification = strTemp.IndexOf("\"", nCommaLoc1 + 1);
                                }
                                if (nStartingQuoteDateModification == -1)
                                {
                                    return;
                                }

                                if (nCatMaxLength >= (nStartingQuoteDateModification + 1))
                                {
                                    nStartingQuoteFileModification = strTemp.IndexOf("\"",
                                        (nStartingQuoteDateModification + 1));
                                }

                                if (nStartingQuoteFileModification == -1)
                                {
                                    return;
                                }

                                sDateTime = strTemp.Substring(nStartingQuoteDateModification + 1,
                                    (nStartingQuoteFileModification - nStartingQuoteDateModification - 1));

                                catlogStruct.DateTime = sDateTime;
                                m_catlogAList.Add(catlogStruct);

                                // Step past the closing date quote and the following separator to
                                // reach the next entry.
                                nOffset = (int)(nStartingQuoteFileModification + 2);//(("\"" and ",")
                            } while (nOffset < nCatMaxLength);
                            break;
                        }
                    default:
                        break;

                }
            }
            catch
            {

                Trace.WriteLine("Exception in ParseCatalogStr() in ArbVisa");
            }
        }

        void FormatSelRFolderName_2K(ref string m_strRemoteSelectedItem)
        {
            try
            {
                int nCutPointer = m_strRemoteSelectedItem.IndexOf(".DIR");
                if (nCutPointer == -1)
                {
                    return;
                }
                // Keeps only the part before ".DIR"; for example "WAVES.DIR" becomes "WAVES".
                m_strRemoteSelectedItem = m_strRemoteSelectedItem.Substring(0, nCutPointer);
            }
            catch
            {
            }
        }

        /// <summary>this function is to get the file size from the instrument
        ///The file size will be present in fixed location char array. So read the file/Folder size|
        ///from specific location using While loop until we get a \' char 
        ///in char array.
        /// </summary>
        /// <param name="p_cbuf">Catalog buffer to be searched</param>
        /// <param name="p_nj">Partion of catalog buffer to retrieve file size</param>
        /// <param name="p_nRetCount">Size of catalog in bytes</param>
        /// <param name="p_bEOStrgIndictr"></param>
        /// <returns></returns>
        string GetFileFolderSize(byte[] p_cbuf, ref int p_nj, uint p_nRetCount,
            ref Boolean p_bEOStrgIndictr)
        {
            string strLocFileDirSize = "";
            char[] cTempFileDirSize = new char[m_nBufForFileSIZE];
            int nFileDirSizeCount = 0;
            p_bEOStrgIndictr = false;

            // Copies bytes until a double quote, the end of the received data, or
            // m_nBufForFileSIZE characters, whichever comes first.
            for (; ((p_nj < (p_nRetCount)) && (p_cbuf[p_nj] != '\"')
                && (nFileDirSizeCount < (m_nBufForFileSIZE))); nFileDirSizeCount++)
            {
                cTempFileDirSize[nFileDirSizeCount] = (char)p_cbuf[p_nj];
                p_nj++;
            }

            // Flags that the scan stopped on a quote, not on the end of data or the size limit.
            if ((p_nj < (p_nRetCount)) && (p_cbuf[p_nj] == '\"'))
            {
                p_bEOStrgIndictr = true;
            }

            // A terminator is written only when there is room; a full buffer is instead cut off by
            // the array length in the copy loop below.
            if (nFileDirSizeCount < (m_nBufForFileSIZE))
            {
                cTempFileDirSize[nFileDirSizeCount] = '\0';
            }

            // Builds the result only up to the first null, so the unused tail of the char array is
            // dropped.
            for (int j = 0; j < cTempFileDirSize.GetLength(0); j++)
            {
                if (cTempFileDirSize[j] == '\0')
                {
                    break;
                }
                else
                {
                    strLocFileDirSize += cTempFileDirSize[j];
                }
            }
            return strLocFileDirSize;
        }
        #endregion
    }
}
