/*
 * Moves waveform data between the PC and arbitrary waveform, function generator and MDO
 * instruments over a VISA session, building SCPI commands as byte arrays and sending them through
 * Write, Read and viRead. AWG2K reads decode the Curve? and Marker:Data? replies into scaled
 * samples and marker bits and save them with the channel's amplitude, offset and filter. Other
 * reads fill m_fileStream, either in fixed-size blocks until a short read or one edit-memory point
 * per query. WriteFile2 picks a path by instrument series, and for the AWG2K, AWG500_520 and
 * AWG5K_7K paths wraps m_cReadBuffDest in a '#' definite-length block after a command prefix,
 * relying on m_nTotalFileDataBytes, m_nTotalBufferSize and m_nTotalFileDataPoints being set
 * beforehand. A shared cancel flag is checked and reset by both read and write paths.
 */
using System;
using System.Text;
using System.IO;

using System.Diagnostics;
namespace ArbConnect
{
    /// <summary>
    ///      This class is specific VISA implimentation of ArbBase class.
    ///      This class is used used to connect to and communicate with 
    ///      AWG series instruments.
    /// </summary>
    public partial class ArbVisa : ArbBase
    {
        /// <summary>
        /// Reads one AWG2K waveform and its markers from the instrument and saves them under
        /// strListVFilePath. Returns 0 on success, and the failure code on a write or read error or
        /// on any exception. The header sizes mark where sample bytes begin in each reply, and the
        /// buffer sizes bound how far each reply is decoded.
        /// </summary>
        private uint ReadAWG2KFileToPC(string strFileName, string strListVFilePath, int l_nWfmheadersize, int l_nWfmbufsize,
            int l_nMarkerheadersize, int l_nMarkerbufsize, long l_nlSize, double l_dblClock)
        {
            uint nRtn = m_nFail;
            uint Err;
            uint l_nRdCnt = 0;

            // Eight spare bytes beyond the expected size give room for the reads below, which
            // request bufsize + 2 bytes.
            byte[] l_cWfmbuf = new byte[l_nWfmbufsize + 8];

            byte[] l_cMarkerbuf = new byte[l_nMarkerbufsize + 8];

            float[] l_fData = new float[l_nWfmbufsize];
            int[] l_szMarker1data = new int[l_nMarkerbufsize];

            int[] l_szMarker2data = new int[l_nMarkerbufsize];

            byte[] cSendRDCMD = new byte[100];

            byte[] cSendMarkerCmd = new byte[100];

            string strSetCmd = "Curve?";

            int nDataLSB;
            int nDataMSB;
            int nData;
            long index;
            int k;
            double dbFilter = 0, dbAmp = 1, dbOffst = 0;

            try
            {
                // Records the waveform size, the clock and a 12-bit sample width in pwfm2.
                pwfm2.lSize = l_nlSize;
                pwfm2.dblClock = l_dblClock;
                pwfm2.lDataBit = 12;


                // Curve? asks for the sample data, whose reply lands in l_cWfmbuf with its header
                // first.
                ConvertStrToByteArray(strSetCmd, ref cSendRDCMD);

                Err = Write(cSendRDCMD);
                if (Err != 0)
                    return m_nFAIL;

                Err = Read(ref l_cWfmbuf, (uint)l_nWfmbufsize + 2, ref l_nRdCnt);
                if (Err != 0)
                    return m_nFAIL;

                k = 0;
                ushort[] mydata = new ushort[2];
                // Each sample is a byte pair, low byte first, starting right after the header. k
                // counts output samples from 0, so l_fData gets one entry per byte pair.
                for (index = l_nWfmheadersize; index < l_nWfmbufsize; index += 2)
                {
                    mydata[0] = l_cWfmbuf[index];
                    mydata[1] = l_cWfmbuf[index + 1];

                    // Only the low four bits of the second byte count, giving a 12-bit code: bytes
                    // 0xFF, 0x0F give 4095, and 0x00, 0x08 give 2048.
                    nDataMSB = (int)((mydata[1] << 8) & 0x0F00);
                    nDataLSB = mydata[0] & 0x0FF;
                    nData = (int)(nDataMSB | nDataLSB);
                    // Subtracting 2047 puts the code midpoint near zero before scaling by m_nYMult
                    // and adding m_nYZero, so code 4095 becomes 2048 * m_nYMult + m_nYZero.
                    l_fData[k] = (nData - 2047.0f) * (float)m_nYMult + (float)m_nYZero;
                    k++;
                }

                // Read Marker data
                strSetCmd = "Marker:Data?";
                ConvertStrToByteArray(strSetCmd, ref cSendMarkerCmd);

                Err = Write(cSendMarkerCmd);
                if (Err != 0)
                    return m_nFAIL;

                // The marker reply goes into its own buffer, one byte per point after
                // l_nMarkerheadersize header bytes.
                Err = Read(ref l_cMarkerbuf, (uint)l_nMarkerbufsize + 2, ref l_nRdCnt);
                if (Err != 0)
                    return m_nFAIL;
                CheckAWGSeries();
                bool isSeries2000;
                // Model 2005 keeps only marker 1 and zeroes marker 2, while every other model
                // keeps both marker bits.
                if (m_nInstrModelNumber == 2005)
                {
                    isSeries2000 = false;
                }
                else
                {
                    isSeries2000 = true;
                }

                for (index = l_nMarkerheadersize; index < l_nMarkerbufsize; index++)
                {
                    // Bit 1 feeds marker 1 and bit 0 feeds marker 2, so a byte of 0x02 gives
                    // marker1 = 1 and marker2 = 0. The output index is shifted by the header size
                    // so the marker arrays start at 0.
                    nData = l_cMarkerbuf[index] & 0x03;
                    l_szMarker1data[index - l_nMarkerheadersize] = (nData & 0x02) != 0 ? 1 : 0;
                    if (isSeries2000)
                        l_szMarker2data[index - l_nMarkerheadersize] = nData & 0x01;
                    else
                        l_szMarker2data[index - l_nMarkerheadersize] = 0;
                }

                // The values start at amplitude 1, offset 0 and filter 0, and they keep these
                // defaults if the helper returns early or throws.
                Get2kCH1AmpOffstFilter(ref dbAmp, ref dbOffst, ref dbFilter, strFileName);

                // The C# literal "\\\\" puts two backslash characters between the folder and the
                // file name.
                string strFileWithPath = strListVFilePath + "\\\\"  + strFileName;

                int lType = 6;

                /* saving A2000 based arb file in A2000 limits */
                arbSaveA2000ToA2000(lType, strFileWithPath, l_fData, l_dblClock, dbAmp, dbOffst, dbFilter,
                                                                     l_nlSize, l_szMarker1data, l_szMarker2data);

                nRtn = 0;
            }

            catch
            {
                // Any exception from the calls above is logged and turned into the failure code.
                Trace.WriteLine("Fileconnectivity exception in ReadAWG2KFileToPC()");
                nRtn = m_nFail;
            }

            return nRtn;
        }
        /// <summary>
        /// Loads strFileName into channel 1 and reads back its filter, amplitude and offset,
        /// converting each non-empty reply to a number. Any value it does not obtain keeps the
        /// caller's default.
        /// </summary>
        private void Get2kCH1AmpOffstFilter(ref double dbAmp, ref double dbOffst, ref double dbFilter, 
                                            string strFileName)
        {
            string strFilter = "";
            string strAmp = "";
            string strOffset = "";
            bool bRet = false;
            double fMultFactor = 1000000.0;

            try
            {


                // An empty name skips the instrument entirely and leaves all three values
                // untouched.
                if (strFileName == "")
                {
                    return;
                }

                bRet = LoadFile(1, strFileName);
                bRet = GetFilter(1, ref strFilter);

                // Only GetFilter's result is checked, and a failed filter query also skips the
                // amplitude and offset queries.
                if (!bRet)
                {
                    return;
                }

                if ((bRet) && (strFilter != ""))
                {
                    // THRU means no filter and maps to 0.
                    if (strFilter.CompareTo("THRU") == 0)
                    {
                        dbFilter = 0;
                    }
                    else
                    {
                        // A leading "k" scales the rest of the string by 1000, and any other
                        // leading character scales it by 1,000,000, so "k500" gives 500000.
                        if (strFilter.Substring(0, 1) == "k")
                        {
                            fMultFactor = 1000.0;
                        }

                        dbFilter = fMultFactor * Convert.ToDouble(strFilter.Substring(1));
                    }

                }

                bRet = GetVoltage(1, ref strAmp);
                if ((bRet) && (strAmp != ""))
                {
                    // The amplitude and offset strings are parsed as they stand, using the current
                    // culture.
                    dbAmp = Convert.ToDouble(strAmp);
                }
                bRet = GetOffset(1, ref strOffset);

                if ((bRet) && (strOffset != ""))
                {
                    dbOffst = Convert.ToDouble(strOffset);
                }
            }

            catch
            {
                Trace.WriteLine("Arbvisa exception in Get2kCH1AmpOffstFilter");
            }

        }

        /// <summary>
        /// Sets every element of the passed array to zero in place.
        /// </summary>
        private void InitializeBufToZero(ref byte[] p_cbuf)
        {
            int p_nSize = p_cbuf.GetLength(0);
            for (int i = 0; i < p_nSize; i++)
            {
                p_cbuf[i] = 0;
            }
        }


        /// <summary>
        /// Turns p_nTotalBytes single-byte samples from the file at p_strPath into (time, voltage)
        /// double pairs, written to a new file named p_strPath + "Temp1". The stream passed in is
        /// replaced by a fresh read stream on p_strPath before any reading.
        /// </summary>
        private void ConvertASCIIDataPointstoVoltage(ref System.IO.FileStream p_fileStream,
                                                        uint p_nTotalBytes,
                                                        string p_strPath)

        {
            int nPtNum = 0;
            double dbTime = 0;
            double dbData = 0;
            double doubleData = 0;
            p_fileStream =
               new System.IO.FileStream(p_strPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);


            int myInt;


            System.IO.FileStream filestream =
                  new System.IO.FileStream(p_strPath + "Temp1", System.IO.FileMode.Create,
                  System.IO.FileAccess.Write);
            System.IO.BinaryWriter binwriter = new System.IO.BinaryWriter(filestream);

            binwriter.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

            for (uint i = 0; i < p_nTotalBytes; i++)
            {
                // Each byte is taken as one raw sample code, and no text parsing takes place.
                myInt = p_fileStream.ReadByte();
                doubleData = Convert.ToDouble(myInt);
                // Time is the point index minus m_nYPtOffset, times m_nXIncr. With an offset of 10
                // and an increment of 1e-6, point 12 sits at about 2e-6.
                dbTime = (nPtNum - m_nYPtOffset) * (float)m_nXIncr;
                // Voltage is (code - m_nYOff) * m_nYMult, narrowed to float precision before it is
                // stored as a double. Code 200 with m_nYOff 128 and m_nYMult 0.01 gives about
                // 0.72.
                dbData = (float)(((float)doubleData - (float)m_nYOff) * m_nYMult);
                binwriter.Write(dbTime);
                binwriter.Write(dbData);


                myInt = 0;
                doubleData = 0;
                nPtNum++;
            }

            // A single trailing 0.0 follows the last pair, so the output holds 2 * p_nTotalBytes +
            // 1 doubles.
            binwriter.Write(0.0);

            p_fileStream.Flush();
            p_fileStream.Equals(filestream);
            filestream.Close();

        }

        /// <summary>
        /// Drains the instrument's reply into m_fileStream in blocks of m_nBUFFERSIZE, reporting
        /// the running byte total through FireFileTransfer after each block. Returns m_nAbortRd if
        /// a cancel was requested, and otherwise the status of the last viRead.
        /// </summary>
        private uint ReadFileDataString()
        {
            uint nRtn;

            uint nRetCount = 0;
            uint m_nTotalBufferCount = 0;

            byte[] cdata = new byte[m_nBUFFERSIZE];

            do
            {
                // A read that fills the whole buffer means more may follow. A shorter read ends
                // the loop once its bytes are saved.
                nRtn = viRead(m_nviAWGSession, cdata, this.m_nBUFFERSIZE, ref nRetCount);

                //Fix for IN 3489 (Did not adhere to VISA100 standard for checking return value)
                if (nRetCount == 0)
                    break;

                // This total is a local that starts at 0 on each call, so progress counts only the
                // current transfer.
                m_nTotalBufferCount += nRetCount;
                FireFileTransfer(m_nTotalBufferCount);
                int m_nRetCountInt = Convert.ToInt32(nRetCount);
                m_fileStream.Write(cdata, 0, m_nRetCountInt);
                if (GetCancelState() == true)
                {
                    // On cancel, line feed (0x0A) becomes the termination character and
                    // termination is enabled. The next viRead then stops at a line feed instead of
                    // filling the buffer, which lets the loop end.
                    nRtn = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 0xa);
                    nRtn = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                }

            }
            while (nRetCount == m_nBUFFERSIZE);


            if (GetCancelState() == true)
            {
                // After a cancel, the termination setting is undone and the session is cleared of
                // pending I/O. The flag is reset before the abort code is returned.
                nRtn = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, false);
                viClear(m_nviAWGSession);
                SetCancelState(false);
                return m_nAbortRd;
            }
            if (nRtn != 0x0000)
            {
                return nRtn;
            }
            return nRtn;

        }

        /// <summary>
        /// Reads edit memory one point per query: each pass sends DATA:VALUE? EMEM,n for n = 1, 2,
        /// ..., reads up to 2 bytes and appends them to m_fileStream. The loop stops on an empty
        /// read or once the byte total reaches p_nEMEMSize, and a failed write returns at once.
        /// </summary>
        private uint ReadFileDataStringAFG(short p_nEMEMSize)
        {
            uint nRtn = 0;
            uint nRetCount = 0;
            uint nIndex = 1;
            uint nNoOfBytes = 2;
            uint nTotalBufferCount = 0;

            byte[] cdata = new byte[2];

            do
            {
                byte[] cmdBuf = new byte[100];
                string cmd = "DATA:VALUE? EMEM," + Convert.ToString(nIndex);
                ConvertStrToByteArray(cmd, ref cmdBuf);
                nRtn = Write(cmdBuf);
                if (nRtn != 0x0000)
                {
                    return nRtn;
                }

                nRtn = viRead(m_nviAWGSession, cdata, nNoOfBytes, ref nRetCount);
                if (nRetCount == 0)
                    break;

                nIndex += 1;
                nTotalBufferCount += nRetCount;
                // m_nCurrentReadCount is updated on each pass with the running byte total.
                m_nCurrentReadCount = nTotalBufferCount;
                int myInt = Convert.ToInt32(nRetCount);
                m_fileStream.Write(cdata, 0, myInt);


            }
            while (nTotalBufferCount < p_nEMEMSize);
            if (nRtn != 0x0000)
            {

                return nRtn;

            }
            return nRtn;
        }
        /// <summary>
        /// Reads the 4 bytes at offsets 30 to 33 of the buffer as a big-endian unsigned count, so
        /// the buffer must hold at least 34 bytes. Bytes 00 00 0F A0 give 4000.
        /// </summary>
        private uint GetAwg2KDataPoint(byte[] p_cReadBuffDest)
        {
            int i = 0;
            int j = 30;
            byte[] l_cNumDigits = new byte[4];



            for (i = 0; i < 4; i++)
            {
                l_cNumDigits[i] = p_cReadBuffDest[j];
                j++;
            }

            uint nDataPt = (uint)((l_cNumDigits[0] << 24) + (l_cNumDigits[1] << 16) +
                                      (l_cNumDigits[2] << 8) + (l_cNumDigits[3]));

            return nDataPt;

        }
        /// <summary>
        /// Asks whether pending operations are complete. For a USB interface string it skips the
        /// query and reports true at once; otherwise p_bState is true only when the trimmed reply
        /// is exactly "1". Returns 0 whenever the exchange works, whatever the state, and the
        /// failure code if the write or read fails.
        /// </summary>
        public override uint QueryOPC(ref bool p_bState)
        {
            byte[] cDataByte = new byte[10];
            byte[] cReadByte = new byte[6];
            uint nRdCnt = 0;

            p_bState = false;
            if (m_sInterfaceString.StartsWith("USB") == true)
            {
                p_bState = true;
                return 0;
            }

            string commandString = "*opc?";

            ConvertStrToByteArray(commandString, ref cDataByte);

            uint Err = Write(cDataByte);
            if (Err != 0)
                return m_nFAIL;

            Err = Read(ref cReadByte, (uint)cReadByte.Length, ref nRdCnt);
            if (Err != 0)
                return m_nFAIL;

            string commandStatus = string.Empty;

            ConvertByteArrayToString(ref commandStatus, cReadByte);
            Trim(ref commandStatus);

            if (0 == commandStatus.CompareTo("1"))
                p_bState = true;

            return 0;
        }

        /// <summary>
        /// Sends *cls with its own CR LF ending, and returns 0 or the failure code.
        /// </summary>
        private uint SendCLS()
        {

            byte[] cDataByte = new byte[10];
            string commandString = "*cls\r\n";
            ConvertStrToByteArray(commandString, ref cDataByte);


            uint Err = Write(cDataByte);
            if (Err != 0)
                return m_nFAIL;
            return 0;
        }

        /// <summary>
        /// Copies a user memory into edit memory with one DATA command. With two edit memories,
        /// channel 0 targets EMEMTEMP, a source of EMEM1 or EMEM2 uses DATA:EMEMCOPY, and anything
        /// else uses DATA:COPY. For example, "USER1" on channel 2 gives DATA:COPY USER1,EMEM2. With
        /// one edit memory the target is plain EMEM.
        /// </summary>
        public override uint WriteToAFG_USER(string p_sUserMem, short n_lch, bool has2EMEM)
        {
            uint nRtn = m_nFail;
            uint Err = 0;
            try
            {
                byte[] cDataByte = new byte[100];
                string cmdStr;

                if (has2EMEM == true)
                {
                    if (n_lch == 0)
                    {
                        cmdStr = "DATA:COPY " + p_sUserMem + ",EMEMTEMP";
                    }
                    else
                    {
                        if (p_sUserMem == "EMEM1" || p_sUserMem == "EMEM2")
                            cmdStr = "DATA:EMEMCOPY " + p_sUserMem + ",EMEM" + n_lch;
                        else
                            cmdStr = "DATA:COPY " + p_sUserMem + ",EMEM" + n_lch;

                    }
                }
                else
                {
                    cmdStr = "DATA:COPY " + p_sUserMem + ",EMEM";
                }

                ConvertStrToByteArray(cmdStr, ref cDataByte);
                Err = Write(cDataByte);
                if (Err != 0)
                {
                    return m_nFAIL;
                }




                // No completion query is made, so this fixed 4-second pause is the only wait after
                // the copy command.
                System.Threading.Thread.Sleep(4000);
                nRtn = 0;
            }
            catch
            {
                // Exceptions are logged, and the method returns the initial failure code.
                Trace.WriteLine("Arbvisa exception in WriteToAFG_USER()");
            }

            return nRtn;
        }
        /// <summary>
        /// Sends the waveform held in m_cReadBuffDest or WfmData, with commands chosen by the
        /// series from CheckAWGSeries_NEW. The AFG, AWG4K and MDO series finish inside the switch
        /// through WriteToAFG_EMEM2. AWG2K, AWG500_520 and AWG5K_7K put a command prefix in l_str
        /// and share the block-building code after the switch. Returns 0 on success or cancel, and
        /// the failure code otherwise.
        /// </summary>
        public override uint WriteFile2(string p_strRFolderName,
                                        string p_sFileName, short l_nCh, bool has2EMEM)
        {
            string l_str;
            int j = 0;
            uint l_nIntialCnt;
            uint Err;
            uint l_nNoofDigit = 2;
            double l_lfMultiply = 0;
            // l_nOffset is the number of leading bytes of m_cReadBuffDest that are skipped when
            // the payload is copied.
            int l_nOffset = 102;
            bool l_bWfm2KFile = false;

            l_str = string.Empty;
            // l_bWfm2KFile is set to true here and never changed later, and this decides which
            // header branches below run.
            l_bWfm2KFile = true;

            int awgSeries = CheckAWGSeries_NEW();
            bool bvalid = false;


            switch (awgSeries)
            {
                case (int)InstrumentId.AWG2K:
                    {
                        l_str = string.Empty;
                        int l_nLength = p_sFileName.Length;
                        byte[] cSendLenCmd = new byte[100];
                        // AWG2K names are cut to 8 characters before the last dot, so
                        // "longwaveform.wfm" becomes "longwave.wfm". A name like "longwaveform"
                        // with no dot becomes "longwave.wfm". Names of 8 characters or fewer pass
                        // unchanged.
                        int pos = p_sFileName.LastIndexOf(".");
                        if (pos != -1)
                        {
                            if (pos > 8)
                                p_sFileName = p_sFileName.Substring(0, 8) + p_sFileName.Substring(pos);
                        }

                        if (pos == -1)
                        {
                            if (l_nLength > 8)
                                p_sFileName = p_sFileName.Substring(0, 8) + ".wfm";
                        }

                        l_str = "data:destination \"" + p_sFileName + "\"";

                        ConvertStrToByteArray(l_str, ref cSendLenCmd);
                        Err = Write(cSendLenCmd);
                        if (Err != 0)
                            return m_nFAIL;


                        l_str = string.Empty;
                        byte[] cSendDataCmd = new byte[100];
                        l_str = "data:width 2";
                        // l_nNoofDigit is reused below as the number of bytes per point when the
                        // block length is computed.
                        l_nNoofDigit = 2;

                        ConvertStrToByteArray(l_str, ref cSendDataCmd);
                        Err = Write(cSendDataCmd);
                        if (Err != 0)
                            return m_nFAIL;


                        l_str = string.Empty;
                        byte[] ucSendDigitCmd = new byte[100];
                        l_str = ":data:encdg rpbinary";

                        ConvertStrToByteArray(l_str, ref ucSendDigitCmd);
                        Err = Write(ucSendDigitCmd);
                        if (Err != 0)
                            return m_nFAIL;

                        l_str = string.Empty;
                        // The clock comes from the file header at offset 56, or 100 MHz if it is
                        // missing. xincr is its reciprocal, so 100000000 gives 1e-08 s.
                        bvalid = GetClockFromFileHeader(ref l_lfMultiply, 56);
                        if (bvalid == false)
                            l_lfMultiply = 100000000; //default

                        byte[] cSendData = new byte[100];

                        l_str = ":wfmpre:xincr " + System.Convert.ToSingle(1 / l_lfMultiply);

                        ConvertStrToByteArray(l_str, ref cSendData);
                        Err = Write(cSendData);
                        if (Err != 0)
                            return m_nFAIL;

                        l_lfMultiply = 1;
                        // The amplitude from header offset 68 (default 1) is divided by 4096 to
                        // give ymult, so 2.0 gives 0.00048828125 per code.
                        bvalid = GetAmpOROffsetFromFileHeader(ref l_lfMultiply, 68);
                        if (bvalid == false)
                            l_lfMultiply = 1; //default


                        byte[] cSendVoltsCmd = new byte[100];

                        l_str = ":wfmpre:ymult " + System.Convert.ToSingle(l_lfMultiply / 4096.0);
                        ConvertStrToByteArray(l_str, ref cSendVoltsCmd);
                        Err = Write(cSendVoltsCmd);
                        if (Err != 0)
                            return m_nFAIL;

                        l_lfMultiply = 0;
                        // The offset from header offset 76 (default 0) is halved to give yzero, so
                        // 0.5 gives 0.25.
                        bvalid = GetAmpOROffsetFromFileHeader(ref l_lfMultiply, 76);
                        if (bvalid == false)
                            l_lfMultiply = 0; //default



                        byte[] cSendOffsetCmd = new byte[100];

                        l_str = ":wfmpre:yzero " + System.Convert.ToSingle(l_lfMultiply / 2);
                        ConvertStrToByteArray(l_str, ref cSendOffsetCmd);
                        Err = Write(cSendOffsetCmd);
                        if (Err != 0)
                            return m_nFAIL;


                        l_str = "Curve ";

                        // Header offset 50 gives where the sample bytes start in m_cReadBuffDest,
                        // or 102 if it cannot be read.
                        bvalid = GetDataOffsetFromFileHeader(ref l_nOffset, 50);
                        if (bvalid == false)
                            l_nOffset = 102; //default



                        break;

                    }
                case (int)InstrumentId.AWG500_520:
                case (int)InstrumentId.AWG5K_7K:
                    {

                        // AWG500_520 and AWG5K_7K send the buffer from its first byte.
                        l_nOffset = 0;

                        byte[] cSendPathCmd = new byte[100];

                        string strCmd = "mmem:cdir";
                        ConvertStrToByteArray(strCmd, ref cSendPathCmd);
                        Err = Write(cSendPathCmd);
                        if (Err != 0)
                            return m_nFAIL;


                        strCmd = string.Empty;

                        // Folder "main", in any case, stays in the directory left by the plain
                        // mmem:cdir above. AWG500_520 paths get a leading slash and AWG5K_7K
                        // paths do not.
                        if ((p_strRFolderName.ToLower().CompareTo("main") != 0))
                        {

                            if (awgSeries == Convert.ToInt32(InstrumentId.AWG500_520))
                            {
                                strCmd = "mmem:cdir \"/" + p_strRFolderName + "\"";
                            } else if (awgSeries == Convert.ToInt32(InstrumentId.AWG5K_7K))
                            {
                                strCmd = "mmem:cdir \"" + p_strRFolderName + "\"";
                            }

                            byte[] cPathName = new byte[strCmd.Length + 1];

                            ConvertStrToByteArray(strCmd, ref cPathName);
                            Err = Write(cPathName);
                            if (Err != 0)
                                return m_nFAIL;

                        }


                        // The prefix names the file in quotes followed by a comma, ready for the
                        // '#' block header appended after the switch.
                        l_str = "mmem:data ";
                        l_str = l_str + "\"" + p_sFileName + "\",";
                        break; //from switch statement
                    }


                case (int)InstrumentId.AFG3XX:
                    {
                        // For AFG3XX the byte total is set equal to the point count, and the
                        // buffer size follows it.
                        m_nTotalFileDataBytes = (uint)m_nTotalFileDataPoints;

                        m_nTotalBufferSize = m_nTotalFileDataBytes;



                        l_str = ("Format:Border NORMal\r\n");
                        byte[] cSendFormatCmd = new byte[l_str.Length + 1];
                        ConvertStrToByteArray(l_str, ref cSendFormatCmd);

                        Err = Write(cSendFormatCmd);
                        if (Err != 0)
                            return m_nFAIL;


                        l_str = string.Empty;

                        // DATA:POINTS sets the edit-memory point count before the samples are
                        // written.
                        l_str = "DATA:POINTS EMEM," + Convert.ToString(m_nTotalFileDataBytes) + "\r\n";
                        byte[] cSendSamplesData = new byte[l_str.Length + 1];
                        ConvertStrToByteArray(l_str, ref cSendSamplesData);
                        Err = Write(cSendSamplesData);
                        l_str = string.Empty;
                        l_str = ("DATA:DATA:Value Emem,");
                        Err = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints, l_nCh, has2EMEM);
                        if (Err != 0)
                            return m_nFAIL;
                        return 0;


                    }

                case (int)InstrumentId.AFG3000_3000X:
                case (int)InstrumentId.AWG4K:
                    {
                        Err = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints, l_nCh, has2EMEM);
                        if (Err != 0)
                            return m_nFAIL;
                        return 0;
                    }

                case (int)InstrumentId.MDO3K:
                case (int)InstrumentId.MDO4K:
                    {
                        double ampl;
                        double offst;

                        // Amplitude is the span and offset the midpoint of l_dbMaxVal and
                        // l_dbMinVal, so max 1.5 and min -0.5 give 2 and 0.5.
                        ampl = (l_dbMaxVal - l_dbMinVal);
                        offst = ((l_dbMaxVal + l_dbMinVal) / 2);

                        // The MDO series always write with has2EMEM false, whatever the caller
                        // passed.
                        Err = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints, l_nCh, false);
                        if (Err != 0)
                            return m_nFAIL;

                        // Voltage, offset and frequency are set only when the two extremes are not
                        // both zero.
                        if (l_dbMaxVal != 0.0f || l_dbMinVal != 0.0f)
                        {
                            if (!SetVoltage(ampl.ToString(), l_nCh))
                            {
                                return m_nFAIL;
                            }

                            if (!SetOffset(offst.ToString(), l_nCh))
                            {
                                return m_nFAIL;
                            }

                            double myClock;
                            myClock = 100000.0;
                            // A zero clock in scopeWfm falls back to 100000.
                            if (this.scopeWfm.dblClock != 0)
                            {
                                myClock = this.scopeWfm.dblClock;
                            }

                            if (!SetAFGFreq(l_nCh, myClock.ToString(), "CW"))
                            {
                                return m_nFAIL;
                            }
                        }

                        return 0;
                    }
                case (int)InstrumentId.Unknown:
                    {
                        return m_nFAIL;
                    }

            }

            // Only AWG2K, AWG500_520 and AWG5K_7K reach here; the other series return inside the
            // switch.
            byte[] cDataArray = new byte[m_nTotalBufferSize + 100];
            int size = 0;
            int i = 0;

            // l_str holds the command prefix: "Curve " for AWG2K, or mmem:data "name", for the
            // other two series.
            size = l_str.Length;


            // Prefix characters are copied only while they fit below m_nTotalBufferSize. A '#'
            // then starts the IEEE 488.2 definite-length block.
            for (i = 0; i <= size - 1; i++)
            {
                if (i < m_nTotalBufferSize)
                    cDataArray[i] = Convert.ToByte(l_str[i]);
            }
            if (i < m_nTotalBufferSize)
            {
                cDataArray[i] = Convert.ToByte('#');
                i++;
            }

            byte[] cNoOfDigits = null;
            uint ulIntialcnt = 0;
            uint numOfDigits = 0;
            if (awgSeries == Convert.ToInt32(InstrumentId.AWG2K))
            {
                if (l_bWfm2KFile == true)
                {
                    // The AWG2K block length is the point count at bytes 30 to 33 of
                    // m_cReadBuffDest times 2 bytes per point. 1000 points give 2000, which with a
                    // digit count of 4 makes the header #42000.
                    ulIntialcnt = GetAwg2KDataPoint(m_cReadBuffDest);

                    ulIntialcnt = ulIntialcnt * l_nNoofDigit;

                    GetNumofDigitd(ulIntialcnt, ref numOfDigits);
                    cNoOfDigits = new byte[numOfDigits];
                    // The digit count is written as a single ASCII character, so it has to fall
                    // between 1 and 9.
                    cDataArray[i] = Convert.ToByte('0' + numOfDigits);
                    i++;
                }
            }
            if ((awgSeries == Convert.ToInt32(InstrumentId.AWG500_520)
               || awgSeries == Convert.ToInt32(InstrumentId.AWG5K_7K))
               && l_bWfm2KFile == false)
            {
                ulIntialcnt = GetIndex(0, m_cReadBuffDest, (byte)'#');
                l_nIntialCnt = ulIntialcnt + 1;

                uint l_nFileDataSize = GetFileDataSize(l_nIntialCnt, ref numOfDigits);

                uint SizeofExtraByte = numOfDigits - 5;

                ulIntialcnt = l_nFileDataSize + 42 + SizeofExtraByte;
                cNoOfDigits = new byte[m_nFileDataSizeDigits];
            }
            // AWG500_520 and AWG5K_7K take this branch, so no bytes are skipped and the length
            // field is m_nTotalFileDataBytes.
            if (l_bWfm2KFile == true && awgSeries != Convert.ToInt32(InstrumentId.AWG2K))
            {
                l_nOffset = 0;
                ulIntialcnt = m_nTotalFileDataBytes;
                GetNumofDigitd(ulIntialcnt, ref numOfDigits);
                cNoOfDigits = new byte[numOfDigits];
                cDataArray[i] = Convert.ToByte('0' + numOfDigits);
                i++;
            }
            int start = 0;
            // cNoOfDigits receives the length digits, which are copied right after the count
            // character.
            ConvertIntToByteArray(ulIntialcnt, ref cNoOfDigits, start);

            int count = 0;
            // Writes past the end of cDataArray are skipped while i still advances, so i keeps
            // counting the full logical length.
            do
            {
                if (i < m_nTotalBufferSize + 100)
                    cDataArray[i] = cNoOfDigits[count];
                i++;
                count++;
            }
            while (count < numOfDigits);

            // j marks where the payload starts, after the prefix and the block header, and
            // WriteArb500 receives it along with the digit count.
            j = i;
            // Copying runs from l_nOffset up to m_nTotalFileDataBytes, so the first l_nOffset
            // bytes (102 by default for AWG2K) are not sent.
            int k = l_nOffset;

            do
            {
                if (i < m_nTotalBufferSize + 100)
                    cDataArray[i] = m_cReadBuffDest[k];
                i++; k++;
            }
            while (k < m_nTotalFileDataBytes);

            // m_nCmdLen keeps the full logical command length, which can exceed what cDataArray
            // actually holds.
            m_nCmdLen = i;
            if (awgSeries == Convert.ToInt32(InstrumentId.AWG500_520)
                || awgSeries == Convert.ToInt32(InstrumentId.AWG5K_7K))
            {
                Err = WriteArb500(cDataArray, j, numOfDigits);
                if (Err != 0)
                {
                    return m_nFAIL;
                }

                return 0;
            }
            else if (awgSeries == Convert.ToInt32(InstrumentId.AWG2K))
            {
                // Progress is reported once, with the full size, before sending. A cancel seen
                // here skips both the transfer and the save and then resets the flag, yet the
                // method still returns 0.
                FireFileTransfer(m_nTotalBufferSize + 100);
                if (GetCancelState() == false)
                {
                    Err = WriteAWGFILE(cDataArray);
                    if (Err != 0)
                    {
                        return m_nFAIL;
                    }
                    // SaveFileToDestn gets the name as possibly shortened above.
                    Err = SaveFileToDestn(p_sFileName);
                    if (Err != 0)
                    {
                        return m_nFAIL;
                    }
                }

                if (GetCancelState() == true)
                    SetCancelState(false);

                return 0;

            }

            return 0;
        }

        /// <summary>
        /// Copies a local file onto the instrument with MMEMory:DATA after changing the current
        /// directory, using wfmname both as the local path and as the name in the command. The
        /// header is a definite-length block such as #71000005 for a 1,000,005-byte file, and the
        /// bytes follow in chunks of about a tenth of the file, capped at 500000.
        /// </summary>
        public override uint SendRealWfmToIndyShannon(string wfmname)
        {
            byte[] cSendDataCmd = new byte[100];
            uint Err = 0;
            StringBuilder m_StrBuilder = new StringBuilder(256);
            Int64 n_len = 0;
            int n_NoOfBytes = 1;
            int n_MaxTransPerBytes = 10;
            int n_NoOandOfTrans = 500000; // try increasing max bytes if transfer is slow.

            // The target directory is fixed, and the C# literal yields c:\New Folder inside
            // quotes.
            string value = "mmem:cdir \"c:\\New Folder\"";
            ConvertStrToByteArray(value, ref cSendDataCmd);
            Err = Write(cSendDataCmd);
            if (Err != 0)
            {
                return m_nFAIL;
            }
            System.IO.FileStream m_fileStream = new System.IO.FileStream(wfmname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader m_binaryReader = new System.IO.BinaryReader(m_fileStream);
            n_len = m_fileStream.Length;

            // The chunk size is the length divided by 10 in integer arithmetic, so 1,000,005 bytes
            // give 100000-byte chunks.
            if (n_len > n_MaxTransPerBytes)
                n_NoOfBytes = (int)n_len / n_MaxTransPerBytes;


            if (n_NoOfBytes > n_NoOandOfTrans)
                n_NoOfBytes = n_NoOandOfTrans;

            // Files under 10 bytes go out as one chunk holding the whole file, while a file of
            // exactly 10 bytes keeps the initial chunk size of 1.
            if (n_len < n_MaxTransPerBytes)
            {
                n_MaxTransPerBytes = 1;
                n_NoOfBytes = (int)n_len;

            }

            if (n_NoOfBytes != n_len)// because these can handle the last byte w/ the prev block, we'll set EOI on only as needed
            {
                viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
            }
            else
            {
                viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
            }
            String num2Str = n_len.ToString();

            try
            {
                // The header holds the digit count of the length, followed by the length itself.
                sprintf(m_StrBuilder, "MMEMory:DATA \"%s\",#%d%s", wfmname, num2Str.Length, num2Str);

                byte[] cbuffer1 = new byte[m_StrBuilder.Length];
                byte[] cbufferz = new byte[n_NoOfBytes];

                string str = m_StrBuilder.ToString();

                for (int k = 0; k < str.Length; k++)
                {
                    cbuffer1[k] = Convert.ToByte(str[k]);
                }
                Err = Write(cbuffer1);

                // The first chunk is read and sent right after the header, and only this second
                // Write's status is kept in Err.
                cbufferz = m_binaryReader.ReadBytes(n_NoOfBytes);
                Err = Write(cbufferz);
            }
            catch (Exception)
            {
                Err = m_nFAIL;
            }

            int iBufferPos = n_NoOfBytes;
            bool bEOIset = false;


            // A failed write ends the loop; END is switched back on below.
            while (iBufferPos < n_len && Err == 0)
            {
                byte[] cbuffer1 = new byte[n_NoOfBytes];
                cbuffer1 = m_binaryReader.ReadBytes(n_NoOfBytes);

                Err = Write(cbuffer1);
                iBufferPos += n_NoOfBytes;
                //MAKE SURE THE LAST WRITE SETS BIT 1!!
                if (iBufferPos + n_NoOfBytes >= n_len && !bEOIset)
                {
                    // When the next chunk would reach the end, END is turned on and the chunk
                    // shrinks to the remainder. With 1,000,005 bytes, once 1,000,000 have been
                    // sent the last write carries 5 bytes with END.
                    bEOIset = true;
                    viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                    n_NoOfBytes = (int)n_len - iBufferPos;
                }
            }

            // Closing the reader also closes the file stream it wraps.
            m_binaryReader.Close();
            if (Err != 0)
            {
                // END is switched back on after a failure so that later writes on the session end
                // normally.
                viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                return m_nFAIL;
            }
            return 0;
        }

    }
}
