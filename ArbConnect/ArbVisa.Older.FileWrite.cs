/*
 * Moves arbitrary-waveform files between the PC and several instrument series over a VISA session.
 * On the read side, waveform and marker bytes are pulled back from a 2000-series instrument,
 * decoded into voltages and marker bits, and handed to arbSaveA2000ToA2000. Files can also be
 * streamed into m_fileStream chunk by chunk or point by point. On the write side, WriteFile2 and
 * WriteFile2K_Marker ask CheckAWGSeries_NEW for the series and send that series' setup commands,
 * then build a single block command from shared fields (m_cReadBuffDest, m_nTotalFileDataBytes,
 * m_nTotalBufferSize) and record its length in m_nCmdLen. The cancel flag read by GetCancelState
 * is reset with SetCancelState(false) once a transfer has noticed it.
 */
using System;
using System.Text;
using SPT;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace ArbConnect
{
    public partial class ArbVisa : ArbBase
    {
        #region Arbitrary Base

        /// <summary>
        /// Queries the waveform with "Curve?" and then the markers with "Marker:Data?". Each query
        /// is a Write followed by a Read, so each reply is read before the next command is sent.
        /// Any failed Write or Read returns m_nFAIL at once and nothing is saved. Returns 0 only
        /// after the decoded data have been passed to arbSaveA2000ToA2000.
        /// </summary>
        private uint ReadAWG2KFileToPC(string strFileName, string strListVFilePath, int l_nWfmheadersize, int l_nWfmbufsize,
                                        int l_nMarkerheadersize, int l_nMarkerbufsize, long l_nlSize, double l_dblClock)
        {
            uint result = m_nFail;
            uint nbytes;
            uint retCount = 0;
            // The read buffers have 8 spare bytes, while each Read asks for only the buffer size
            // plus 2. That leaves room for the 2-byte sample loop to index l + 1 at its last step.
            byte[] WfmReadBuff = new byte[l_nWfmbufsize + 8];
            byte[] MarkerReadBuff = new byte[l_nMarkerbufsize + 8];
            float[] DestBuffer = new float[l_nWfmbufsize];
            int[] MarkerHighbufDest = new int[l_nMarkerbufsize];
            int[] MarkerLowbufDest = new int[l_nMarkerbufsize];
            byte[] cCmdBuff = new byte[100];
            byte[] cReadCmdBuff = new byte[100];
            string strCmd = "Curve?";
            int nDataVal = 0;
            int nDataValUpper = 0;
            int nDataValLower = 0;
            long l, m;
            double p_dbAmp = 1.0;
            double p_dbOffset = 0.0;
            double p_dbFilter = 0.0;
            try
            {
                // pwfm2 is shared state, filled with the caller's size and clock and a fixed
                // 12-bit sample width before any I/O takes place.
                pwfm2.lSize = l_nlSize;
                pwfm2.dblClock = l_dblClock;
                pwfm2.lDataBit = 12;
                ConvertStrToByteArray(strCmd, ref cCmdBuff);
                nbytes = Write(cCmdBuff);
                if (nbytes != 0)
                {
                    return m_nFAIL;
                }
                nbytes = Read(ref WfmReadBuff, (uint)l_nWfmbufsize + 2, ref retCount);
                if (nbytes != 0)
                {
                    return m_nFAIL;
                }
                int j = 0;
                ushort[] usData = new ushort[2];
                // Samples are two bytes each with the low byte first, and decoding starts just
                // past the header. Output index j therefore equals (l - l_nWfmheadersize) / 2, so
                // DestBuffer is never filled beyond about half its length.
                for (l = l_nWfmheadersize; l < l_nWfmbufsize; l = l + 2)
                {

                    usData[0] = (ushort)WfmReadBuff[l];
                    usData[1] = (ushort)WfmReadBuff[l + 1];
                    // Only the low 4 bits of the second byte are kept, which limits each value to
                    // 12 bits (0..4095). For example, bytes 0xFF, 0x0A give 0xA00 | 0xFF = 2815.
                    nDataValUpper = (usData[1] << 8) & 0x00000F00;
                    nDataValLower = (usData[0] & 0x000000FF);
                    nDataVal = nDataValUpper | nDataValLower;
                    // The value 2047 is treated as zero volts. Continuing the example, 2815
                    // becomes (2815 - 2047) * m_nYMult + m_nYZero = 768 * m_nYMult + m_nYZero.
                    DestBuffer[j] = ((float)nDataVal - 2047) * (float)m_nYMult + (float)m_nYZero;
                    j++;
                }

                strCmd = "Marker:Data?";
                ConvertStrToByteArray(strCmd, ref cReadCmdBuff);
                nbytes = Write(cReadCmdBuff);
                if (nbytes != 0)
                {
                    return m_nFAIL;
                }
                nbytes = Read(ref MarkerReadBuff, (uint)l_nMarkerbufsize + 2, ref retCount);
                if (nbytes != 0)
                {
                    return m_nFAIL;
                }
                // CheckAWGSeries is called just before m_nInstrModelNumber is tested, so the
                // marker layout is chosen only after that call.
                CheckAWGSeries();
                bool bMarkHighLow = false;
                // Model 2005 uses only bit 1 of each marker byte, for the high marker. Every other
                // model also takes bit 0 as the low marker.
                if (m_nInstrModelNumber == 2005)
                    bMarkHighLow = false;
                else
                    bMarkHighLow = true;
                // Only the two lowest bits of each byte after the marker header count. Both marker
                // arrays are indexed from 0 by subtracting the header size.
                for (m = l_nMarkerheadersize; m < l_nMarkerbufsize; m++)
                {
                    nDataVal = MarkerReadBuff[m];
                    nDataVal &= 0x00000003;

                    if (bMarkHighLow)
                    {
                        // Both bits are used: bit 1 sets the high marker and bit 0 the low marker,
                        // so 3 sets both and 1 sets only the low one.
                        switch (nDataVal)
                        {
                            case 0:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 0;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;

                            case 1:

                                MarkerHighbufDest[m - l_nMarkerheadersize] = 0;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 1;
                                break;

                            case 2:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 1;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;

                            case 3:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 1;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 1;
                                break;
                            default:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 0;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;
                        }
                    }
                    else
                    {
                        // For model 2005 the low marker stays 0 in every case, and the high marker
                        // is 1 only when bit 1 is set (values 2 and 3).
                        switch (nDataVal)
                        {
                            case 0:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 0;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;

                            case 1:

                                MarkerHighbufDest[m - l_nMarkerheadersize] = 0;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;

                            case 2:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 1;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;

                            case 3:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 1;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;
                            default:
                                MarkerHighbufDest[m - l_nMarkerheadersize] = 0;
                                MarkerLowbufDest[m - l_nMarkerheadersize] = 0;
                                break;
                        }
                    }
                }


                // Leaves amplitude 1.0, offset 0.0 and filter 0.0 as they are if the
                // instrument-side lookup fails or strFileName is empty.
                Get2kCH1AmpOffstFilter(ref p_dbAmp, ref p_dbOffset, ref p_dbFilter, strFileName);
                // The path is joined with the literal "\\\\", which places two backslash
                // characters between folder and file name.
                string filename = strListVFilePath + "\\\\" + strFileName;
                // Uses the same channel value, 6, that GetMarker2K passes to the arb load
                // routines.
                int channel = 6;
                arbSaveA2000ToA2000(channel, filename, DestBuffer, l_dblClock, p_dbAmp, p_dbOffset, p_dbFilter, l_nlSize, MarkerHighbufDest, MarkerLowbufDest);
                result = 0;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in ReadAWG2KFileToPC()");
                result = m_nFail;
            }
            return result;
        }

        /// <summary>
        /// Loads strFileName into slot 1 and then queries that slot's filter, voltage and offset
        /// strings, writing each value only when its query succeeds and returns text. A failed
        /// filter query returns before voltage and offset are read. Any parse exception is traced,
        /// and values already written are kept.
        /// </summary>
        private void Get2kCH1AmpOffstFilter(ref double dbAmp, ref double dbOffst, ref double dbFilter, string strFileName)
        {
            string strGetFilter = "";
            string strGetVoltage = "";
            string strGetLevel = "";
            bool bFlag = false;
            double lMultiplyer = 1000000;
            try
            {
                // An empty name returns before any instrument call, so all three ref values keep
                // what the caller passed in.
                if (strFileName == "")
                    return;
                bFlag = LoadFile(1, strFileName);
                bFlag = GetFilter(1, ref strGetFilter);
                if (bFlag == false)
                    return;
                if (bFlag == true)
                {
                    if (strGetFilter != "")
                    {
                        // "THRU" means no filter and gives 0. Any other text is read as a
                        // one-character prefix followed by a number.
                        if (strGetFilter.CompareTo("THRU") == 0)
                        {
                            dbFilter = 0;
                        }
                        else
                        {
                            // A leading "k" scales by 1000, and any other first character keeps
                            // the 1,000,000 multiplier. For example, "k500" gives 1000 * 500 =
                            // 500000.
                            if (strGetFilter.Substring(0, 1) == "k")
                                lMultiplyer = 1000;

                            dbFilter = (lMultiplyer) * (Convert.ToDouble(strGetFilter.Substring(1)));
                        }
                    }
                }
                // Amplitude and offset are parsed as plain doubles with no unit prefix. Empty
                // replies leave the caller's values unchanged.
                bFlag = GetVoltage(1, ref strGetVoltage);
                if (bFlag == true)
                    if (strGetVoltage != "")
                        dbAmp = Convert.ToDouble(strGetVoltage);

                bFlag = GetOffset(1, ref strGetLevel);
                if (bFlag == true)
                    if (strGetLevel != "")
                        dbOffst = Convert.ToDouble(strGetLevel);

            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in Get2kCH1AmpOffstFilter");
            }
        }

        /// <summary>
        /// Sets every element to zero in place. An empty array is left as it is.
        /// </summary>
        private void InitializeBufToZero(ref byte[] p_cbuf)
        {
            int n = p_cbuf.GetLength(0);
            for (int i = 0; i < n; i++)
            {
                p_cbuf[i] = 0;
            }
        }

        /// <summary>
        /// Reopens p_strPath for reading and hands that stream back through the ref parameter. For
        /// each of p_nTotalBytes input bytes it writes an (x, y) pair of doubles, 16 bytes per
        /// point, to the file p_strPath + "Temp1", and then writes a single trailing 0.0.
        /// </summary>
        private void ConvertASCIIDataPointstoVoltage(ref FileStream p_fileStream, uint p_nTotalBytes, string p_strPath)
        {
            int n;
            int i = 0;
            int nIndex = 0;
            double m_dblXCoordinate;
            double m_dblYCoordinate;
            double m_nASCIIVal;
            FileStream p_fileStreamTemp;
            p_fileStream = new FileStream(p_strPath, FileMode.Open, FileAccess.Read);
            p_fileStreamTemp = new FileStream((p_strPath + "Temp1"), FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(p_fileStreamTemp);
            bw.BaseStream.Seek(00, SeekOrigin.Begin);
            for (uint nof = 0; nof < p_nTotalBytes; nof++)
            {
                // ReadByte returns -1 past the end of the file. If p_nTotalBytes is larger than
                // the file, -1 is converted like any other sample.
                n = p_fileStream.ReadByte();
                m_nASCIIVal = Convert.ToDouble(n);
                i++;
                // x is the point index shifted by m_nYPtOffset and scaled by m_nXIncr. For
                // example, index 10 with offset 0 and increment 1e-8 gives 1e-7.
                m_dblXCoordinate = ((nIndex - m_nYPtOffset) * (float)m_nXIncr);
                // y is the raw byte minus m_nYOff times m_nYMult. For example, byte 200, offset
                // 128 and multiplier 0.01 give 0.72.
                m_dblYCoordinate = (float)(((float)m_nASCIIVal - (float)m_nYOff) * m_nYMult);
                bw.Write(m_dblXCoordinate);
                bw.Write(m_dblYCoordinate);

                n = 0;
                m_nASCIIVal = 0.0;
                nIndex++;
            }
            bw.Write(0.0);
            p_fileStream.Flush();
            p_fileStream.Equals(p_fileStreamTemp);
            // Only the temporary output stream is closed here. The input stream stays open for the
            // caller through the ref parameter.
            p_fileStreamTemp.Close();
        }

        /// <summary>
        /// Reads from m_nviAWGSession in m_nBUFFERSIZE chunks and appends each chunk to the shared
        /// m_fileStream, reporting the running total through FireFileTransfer. The loop continues
        /// only while a read fills the whole buffer, so the first short or empty read ends it.
        /// </summary>
        private uint ReadFileDataString()
        {
            uint result = m_nFail;
            uint nbytes = 0;
            uint nCurByteReadCnt = 0;
            byte[] cBuff = new byte[m_nBUFFERSIZE];
            do
            {
                result = viRead(m_nviAWGSession, cBuff, m_nBUFFERSIZE, ref nbytes);
                // An empty read ends the loop before the count or the stream is touched.
                if (nbytes == 0)
                {
                    break;
                }
                nCurByteReadCnt = nCurByteReadCnt + nbytes;
                FireFileTransfer(nCurByteReadCnt);
                int y = Convert.ToInt32(nbytes);
                m_fileStream.Write(cBuff, 0, y);

                // On cancel, the line-feed character (10) is set as the termination character and
                // enabled. A later read can then stop at a line feed, and that short read ends the
                // loop.
                if (GetCancelState())
                {
                    result = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                    result = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);

                }
            } while (nbytes == m_nBUFFERSIZE);
            // After a cancelled transfer, termination is turned off again, the session is cleared
            // and the cancel flag is reset. The method returns m_nAbortRd instead of the read
            // status.
            if (GetCancelState())
            {
                result = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, false);
                viClear(m_nviAWGSession);
                SetCancelState(false);
                return m_nAbortRd;
            }
            // Without a cancel, the status of the last viRead is returned whether or not it is 0.
            if (result != 0)
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Fetches edit memory one point per query, sending "DATA:VALUE? EMEM,n" with n counting up
        /// from 1. Each query reads up to 2 bytes into m_fileStream and updates
        /// m_nCurrentReadCount. It stops once at least p_nEMEMSize bytes have arrived or a read
        /// returns nothing.
        /// </summary>
        private uint ReadFileDataStringAFG(Int16 p_nEMEMSize)
        {
            uint result = m_nFail;
            uint nbytes = 0;
            uint nCurByteReadCnt = 0;
            byte[] m_mBuff = new byte[p_nEMEMSize];
            byte[] cBuff = new byte[2];
            uint nCurBinByte = 1;
            uint nTotalBytesToRead = 2;
            // When each reply is 2 bytes, a p_nEMEMSize of 4 takes two queries, for points 1 and
            // 2, before the byte count reaches the limit.
            do
            {
                byte[] cCmdBuff = new byte[100];
                string strCmd = "DATA:VALUE? EMEM," + Convert.ToString(nCurBinByte);
                ConvertStrToByteArray(strCmd, ref cCmdBuff);
                result = Write(cCmdBuff);
                // A failed query Write returns its status immediately. Bytes already written to
                // m_fileStream are kept.
                if (result != 0)
                {
                    return result;
                }
                result = viRead(m_nviAWGSession, cBuff, nTotalBytesToRead, ref nbytes);
                if (nbytes == 0)
                {
                    break;
                }
                nCurBinByte = nCurBinByte + 1;
                nCurByteReadCnt = nCurByteReadCnt + nbytes;
                m_nCurrentReadCount = nCurByteReadCnt;

                int y = Convert.ToInt32(nbytes);
                m_fileStream.Write(cBuff, 0, y);
            } while (nCurByteReadCnt < p_nEMEMSize);

            if (result != 0)
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Takes bytes 30 to 33 of the buffer as one big-endian unsigned number, which WriteFile2
        /// uses as the point count. The buffer must hold at least 34 bytes.
        /// </summary>
        private uint GetAwg2KDataPoint(byte[] p_cReadBuffDest)
        {
            int i = 0;
            int nCnt = 30;
            byte[] lt = new byte[4];

            for (i = 0; i < 4; i++)
            {
                lt[i] = p_cReadBuffDest[nCnt];
                nCnt = nCnt + 1;
            }
            // For example, bytes 00 00 04 00 give (4 << 8) = 1024.
            uint result1 = (uint)((lt[0] << 24) + (lt[1] << 16) + (lt[2] << 8) + (lt[3]));

            return result1;
        }
        #endregion


        #region Destination Protocol Specific


        #region Query OPC
        /// <summary>
        /// Sets p_bState from the reply to "*opc?" and returns 0 whether the reply is "1" or not.
        /// m_nFAIL is returned only when the Write or the Read fails.
        /// </summary>
        public override uint QueryOPC(ref bool p_bState)
        {
            byte[] CmdBuf = new byte[10];
            byte[] ReadBuf = new byte[6];
            uint retCount = 0;
            p_bState = false;
            // USB interfaces report completion at once without sending any query.
            if (m_sInterfaceString.StartsWith("USB"))
            {
                p_bState = true;
                return 0;
            }
            string strCmd = "*opc?";
            ConvertStrToByteArray(strCmd, ref CmdBuf);
            uint res = Write(CmdBuf);
            if (res != 0)
            {
                return m_nFAIL;
            }
            // The reply is read into a 6-byte buffer, trimmed, and compared with "1".
            res = Read(ref ReadBuf, (uint)ReadBuf.Length, ref retCount);
            if (res != 0)
            {
                return m_nFAIL;
            }
            string sReadBuf = string.Empty;
            ConvertByteArrayToString(ref sReadBuf, ReadBuf);
            Trim(ref sReadBuf);
            if (sReadBuf.CompareTo("1") == 0)
                p_bState = true;
            return 0;
        }
        #endregion

        #region Send CLS
        /// <summary>
        /// Sends "*cls" with CR LF. The 6 characters fit in the 10-byte buffer.
        /// </summary>
        private uint SendCLS()
        {
            byte[] CmdBuf = new byte[10];
            string strCmd = "*cls\r\n";
            ConvertStrToByteArray(strCmd, ref CmdBuf);
            uint res = Write(CmdBuf);
            if (res != 0)
            {
                return m_nFAIL;
            }
            return 0;
        }
        #endregion

        #region WriteToAFG_USER
        /// <summary>
        /// Asks the instrument to copy edit memory into the named user memory. It waits a fixed 4
        /// seconds and returns 0 without asking whether the copy finished. An exception returns
        /// m_nFail.
        /// </summary>
        public override uint WriteToAFG_USER(string p_sUserMem)
        {
            uint result = m_nFail;
            uint rs = 0;
            try
            {
                //Sending Command to transfer file to USER
                byte[] cCmdBuff = new byte[100];
                string strCmd = "DATA:COPY " + p_sUserMem + ",EMEM";
                ConvertStrToByteArray(strCmd, ref cCmdBuff);
                rs = Write(cCmdBuff);
                if (rs != 0)
                {
                    return m_nFAIL;
                }
                System.Threading.Thread.Sleep(4000); // Sleep for 4 Seconds
                result = 0;
            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in WriteToAFG_USER()");
            }
            return result;
        }
        #endregion


        #region Write File
        /// <summary>
        /// Picks a path by the series that CheckAWGSeries_NEW reports. The 2K, 500 and 400 series
        /// get setup commands and then one assembled block command built from m_cReadBuffDest. The
        /// AFG and PC series hand the data to WriteToAFG_EMEM2 and return. Returns 0 on success and
        /// m_nFAIL on any failed write.
        /// </summary>
        public override uint WriteFile2(string p_strRFolderName, string p_sFileName)
        {

            string strWrite;
            int i = 0;
            uint res;
            uint l_nBitVal = 2;
            double dblClock = 0.0;
            int nOffset = 102; // Default for 6 series
            bool bFlag = false;
            string m_strCmdString = string.Empty;
            strWrite = string.Empty;
            // bFlag is set to true here and not changed later in this method. That choice decides
            // which length-field branch runs below.
            bFlag = true;
            int n2KV3K_Instr = CheckAWGSeries_NEW();
            bool bGetAWGData = false;
            switch (n2KV3K_Instr)
            {
                case _AWG_2KSERIES_:
                    strWrite = string.Empty;
                    int nLen = p_sFileName.Length;
                    byte[] cCmdBuf = new byte[100];
                    // With a dot past position _MAX_CHAR_EXT, the base name is cut to that length
                    // and the extension is kept. If _MAX_CHAR_EXT is 8, "longwaveform.wfm" becomes
                    // "longwave.wfm".
                    int nSubStr = p_sFileName.LastIndexOf(".");
                    if (nSubStr != -1)
                    {
                        if (nSubStr > _MAX_CHAR_EXT)
                        {
                            p_sFileName = p_sFileName.Substring(0, _MAX_CHAR_EXT) + p_sFileName.Substring(nSubStr); // file name will be of 8 characters
                        }
                    }
                    // A name without a dot that is too long is cut and given ".wfm". A name whose
                    // dot lies at or before the limit is left unchanged.
                    if (nSubStr == -1)
                    {
                        if (nLen > _MAX_CHAR_EXT)
                        {
                            p_sFileName = p_sFileName.Substring(0, _MAX_CHAR_EXT) + ".wfm"; // file name will be of 8 characters
                        }
                    }
                    strWrite = "data:destination \"" + p_sFileName + "\"";
                    ConvertStrToByteArray(strWrite, ref cCmdBuf);
                    res = Write(cCmdBuf);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    strWrite = string.Empty;
                    byte[] cDataDataWidth = new byte[100];
                    strWrite = "data:width 2";
                    // Width 2 also sets l_nBitVal, the bytes per point used later to turn the
                    // header's point count into a byte count.
                    l_nBitVal = 2;
                    ConvertStrToByteArray(strWrite, ref cDataDataWidth);
                    res = Write(cDataDataWidth);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strWrite = string.Empty;
                    byte[] cDataEnc = new byte[100];
                    strWrite = ":data:encdg rpbinary";
                    ConvertStrToByteArray(strWrite, ref cDataEnc);
                    res = Write(cDataEnc);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strWrite = string.Empty;
                    // The clock is read from header offset 56 and falls back to 100 MHz. That
                    // fallback gives an x increment of 1 / 100e6 = 1E-08 seconds.
                    bGetAWGData = GetClockFromFileHeader(ref dblClock, 56);
                    if (bGetAWGData == false)
                        dblClock = 100.0 * 1000000.0;
                    byte[] cWfmpreXincr = new byte[100];
                    strWrite = ":wfmpre:xincr " + Convert.ToSingle(1.0 / dblClock);
                    ConvertStrToByteArray(strWrite, ref cWfmpreXincr);
                    res = Write(cWfmpreXincr);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    double dbAmp = 1.0;
                    bGetAWGData = GetAmpOROffsetFromFileHeader(ref dbAmp, 68);
                    if (bGetAWGData == false)
                        dbAmp = 1.0;

                    byte[] cCmdAmp = new byte[100];
                    // The y multiplier is the amplitude divided into 4096 steps. For example, an
                    // amplitude of 2.0 gives about 0.000488 per step.
                    strWrite = ":wfmpre:ymult " + Convert.ToSingle(dbAmp / 4096.0);
                    ConvertStrToByteArray(strWrite, ref cCmdAmp);
                    res = Write(cCmdAmp);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    double dbOffst = 0.0;
                    bGetAWGData = GetAmpOROffsetFromFileHeader(ref dbOffst, 76);
                    if (bGetAWGData == false)
                        dbOffst = 0.0;

                    byte[] cCmdOffset = new byte[100];
                    // The y zero sent is half the header offset. For example, 0.5 is sent as 0.25.
                    strWrite = ":wfmpre:yzero " + Convert.ToSingle(dbOffst / 2);
                    ConvertStrToByteArray(strWrite, ref cCmdOffset);
                    res = Write(cCmdOffset);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    m_strCmdString = "Curve ";
                    // If the header lookup fails, nOffset falls back to 102, and data copying
                    // later starts at that byte of m_cReadBuffDest.
                    bGetAWGData = GetDataOffsetFromFileHeader(ref nOffset, 50); // Data offset starts after 50th Byte
                    if (bGetAWGData == false)
                        nOffset = 102;
                    break;
                // These series have no file header, so copying starts at byte 0. A bare
                // "mmem:cdir" is sent first, and then, unless the folder is "main" in any letter
                // case, a second cdir into that folder.
                case _AWG_500SERIES_:
                case _AWG_400SERIES_: // 500 and 400 Series
                    nOffset = 0; // No Header in 500 Series

                    byte[] cmdBuffDir = new byte[100];
                    string strCmdDir = "mmem:cdir";
                    ConvertStrToByteArray(strCmdDir, ref cmdBuffDir);
                    res = Write(cmdBuffDir);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strCmdDir = string.Empty;
                    if (p_strRFolderName.ToLower().CompareTo("main") != 0)
                    {
                        // The 500 series path gets a leading "/" and the 400 series path does not.
                        // For example, folder "wave" becomes "/wave" or "wave".
                        if (n2KV3K_Instr == _AWG_500SERIES_)
                        {
                            strCmdDir = "mmem:cdir \"/" + p_strRFolderName + "\"";

                        }
                        else if (n2KV3K_Instr == _AWG_400SERIES_)
                        {
                            strCmdDir = "mmem:cdir \"" + p_strRFolderName + "\"";

                        }
                        byte[] cDirBuff = new byte[strCmdDir.Length + 1];
                        ConvertStrToByteArray(strCmdDir, ref cDirBuff);
                        res = Write(cDirBuff);
                        if (res != 0)
                        {
                            return m_nFAIL;
                        }

                    }


                    string strTempWrite = "mmem:data ";
                    // The block command will begin with mmem:data "name", and the length header
                    // follows right after it.
                    m_strCmdString = strTempWrite + "\"" + p_sFileName + "\",";
                    break;
                case _AWG_AFGSERIES_://AFG Series
                    // For the AFG series, the byte total is set to the point count, and both
                    // shared size fields change before the byte order and point count are sent.
                    m_nTotalFileDataBytes = (uint)m_nTotalFileDataPoints;
                    m_nTotalBufferSize = m_nTotalFileDataBytes;
                    strWrite = "Format:Border NORMal\r\n";
                    byte[] cCmdBorder = new byte[strWrite.Length + 1];
                    ConvertStrToByteArray(strWrite, ref cCmdBorder);
                    res = Write(cCmdBorder);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    //Sending Command to update file to standard source Emem in .arb format
                    strWrite = string.Empty;
                    strWrite = "DATA:POINTS EMEM," + Convert.ToString(m_nTotalFileDataBytes) + "\r\n";
                    byte[] cCmdPts = new byte[strWrite.Length + 1];
                    ConvertStrToByteArray(strWrite, ref cCmdPts);
                    res = Write(cCmdPts);
                    strWrite = string.Empty;
                    strTempWrite = "DATA:DATA:Value Emem,";
                    m_strCmdString = strTempWrite;
                    // The data go to WriteToAFG_EMEM2 and the method returns here, so the shared
                    // block buffer below is not built for AFG.
                    res = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints); //function to transfer .arb file
                    if (res != 0)
                    {

                        return m_nFAIL;
                    }
                    return 0;

                // The PC series skips all setup commands and sends only the waveform data through
                // WriteToAFG_EMEM2.
                case _AWG_PCSERIES_:
                    {
                        res = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints); //function to transfer .arb file
                        if (res != 0)
                        {
                            return m_nFAIL;
                        }
                        return 0;
                    }


                // A series value of 5 returns m_nFAIL without sending anything.
                case 5:
                    return m_nFAIL;
            }





            // Builds the block command: the command text, '#' (byte 35), one ASCII digit giving
            // how many length digits follow, the length digits, and then the file bytes. For
            // example, 1024 points times 2 gives 2048, so the header reads "Curve #42048" before
            // the data.
            byte[] m_cbuffDest = new byte[m_nTotalBufferSize + 100]; // To handle ':' and '#'
            int l = m_strCmdString.Length;
            // Characters are copied only while i stays below m_nTotalBufferSize. After the loop, i
            // equals the command length either way.
            for (i = 0; i <= l - 1; i++)
            {
                if (i < m_nTotalBufferSize)
                {
                    m_cbuffDest[i] = Convert.ToByte(m_strCmdString[i]);
                }
            }
            if (i < m_nTotalBufferSize)
            {
                m_cbuffDest[i] = 35;
                i = i + 1;
            }
            byte[] m_cbuffDigit = null;
            uint l_nDataPoint = 0;
            uint l_nCount = 0;
            if (n2KV3K_Instr == _AWG_2KSERIES_)
            {
                if (bFlag)
                {
                    // For the 2K series, the point count from header bytes 30 to 33 is multiplied
                    // by the bytes per point to give the length field.
                    l_nDataPoint = GetAwg2KDataPoint(m_cReadBuffDest); // File data points
                    l_nDataPoint = l_nDataPoint * l_nBitVal;
                    GetNumofDigitd(l_nDataPoint, ref l_nCount);
                    m_cbuffDigit = new byte[l_nCount];
                    // 48 + l_nCount is the ASCII digit for the count. For example, 4 digits become
                    // '4'.
                    m_cbuffDest[i] = Convert.ToByte(48 + l_nCount);
                    i++;
                }

            }
            if ((n2KV3K_Instr == _AWG_500SERIES_ && bFlag == false) || (n2KV3K_Instr == _AWG_400SERIES_ && bFlag == false))
            {
                uint p_nStartIndex, p_nIndex = 0, p_nFileLength;
                p_nStartIndex = GetIndex(p_nIndex, m_cReadBuffDest, 35);
                p_nIndex = p_nStartIndex + 1;
                p_nFileLength = GetFileDataSize(p_nIndex, ref l_nCount);
                uint l_nStringFileLength = 2 * l_nCount + 1 + 1 + 12;
                uint l_nArbSmplSzDrtn = l_nCount - 5;
                l_nDataPoint = p_nFileLength + 42 + l_nArbSmplSzDrtn;
                m_cbuffDigit = new byte[m_nFileDataSizeDigits];
            }
            // Every non-2K path that gets this far uses m_nTotalFileDataBytes as the length and
            // copies the data from byte 0.
            if ((bFlag == true && n2KV3K_Instr != _AWG_2KSERIES_) || ((n2KV3K_Instr == _AWG_AFGSERIES_) && bFlag == true))
            {
                nOffset = 0;
                l_nDataPoint = m_nTotalFileDataBytes;
                GetNumofDigitd(l_nDataPoint, ref l_nCount);
                m_cbuffDigit = new byte[l_nCount];
                m_cbuffDest[i] = Convert.ToByte(48 + l_nCount);
                i = i + 1;
            }
            int j = 0;


            // ConvertIntToByteArray fills m_cbuffDigit from l_nDataPoint. The next loop copies its
            // l_nCount bytes straight after the count digit.
            ConvertIntToByteArray(l_nDataPoint, ref m_cbuffDigit, j);// For checking purpose
            int k = 0;
            for (k = 0; k < l_nCount; k++)
            {
                if (i < m_nTotalBufferSize + 100)
                    m_cbuffDest[i] = m_cbuffDigit[k];
                i++;
            }
            // nHeaderLen marks where file data start in m_cbuffDest, and WriteArb500 receives it.
            int nHeaderLen = i;

            // Copies file bytes from nOffset up to m_nTotalFileDataBytes. Writes past the array
            // are skipped, but i still counts them.
            for (j = nOffset; j < m_nTotalFileDataBytes; j++)
            {
                if (i < m_nTotalBufferSize + 100)
                {
                    m_cbuffDest[i] = m_cReadBuffDest[j];
                }
                i++;

            }
            // The full command length, including any skipped bytes, is stored in the shared
            // m_nCmdLen.
            m_nCmdLen = i;
            if (n2KV3K_Instr == _AWG_500SERIES_ || n2KV3K_Instr == _AWG_400SERIES_)
            {
                res = WriteArb500(m_cbuffDest, nHeaderLen, l_nCount);
                if (res != 0)
                {
                    return m_nFAIL;
                }
                return 0;
            }
            else if (n2KV3K_Instr == _AWG_2KSERIES_)//AWG2KSeries
            {
                // Progress is reported as the whole buffer size before sending. Cancelling skips
                // the write and the save, and the flag is reset afterwards.
                FireFileTransfer(m_nTotalBufferSize + 100);
                if (!GetCancelState())
                {
                    res = WriteAWGFILE(m_cbuffDest);

                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    // The instrument is told to save to the shortened p_sFileName only after the
                    // block write succeeds.
                    res = SaveFileToDestn(p_sFileName);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                }
                if (GetCancelState())
                    SetCancelState(false);
            }
            return 0;

        }
        #endregion

        #region Send Real Wfm
        /// <summary>
        /// Sends a local file to the instrument's fixed folder "c:\New Folder" as an MMEMory:DATA
        /// block, named by the wfmname string, in about ten chunks of at most 500000 bytes. END is
        /// raised only on the last chunk. Exceptions from the header or first chunk are rethrown to
        /// the caller.
        /// </summary>
        public override uint SendRealWfmToIndyShannon(string wfmname)
        {
            byte[] cCmdBuff = new byte[100];
            uint result = 0;
            var cmdBuf = new System.Text.StringBuilder(256);

            var stringres = new System.Text.StringBuilder(256);

            {
                long size = 0;
                int ckSize = 1;
                int bufSize = 10;                         //初始默认10
                int bufMaxSize = 500000;


                //执行命令管理文件 

                string strCmd = "mmem:cdir \"c:\\New Folder\"";

                ConvertStrToByteArray(strCmd, ref cCmdBuff);
                result = Write(cCmdBuff);
                if (result != 0)
                {
                    return m_nFAIL;
                }
                FileStream fileStream = new FileStream(wfmname, FileMode.Open, FileAccess.Read);             //文件流文件
                BinaryReader br = new BinaryReader(fileStream);            //二进制流

                //获得文件流大小，并确定分批读写

                size = fileStream.Length;

                // Files larger than 10 bytes are split into size/10-byte chunks. For example, 95
                // bytes give 9-byte chunks.
                if (size > bufSize)
                {
                    ckSize = (int)size / bufSize;
                }
                if (ckSize > bufMaxSize)
                {
                    ckSize = bufMaxSize;
                }

                // Files smaller than 10 bytes go out as one chunk, and END is enabled from the
                // start because ckSize then equals size.
                if (size < bufSize)
                {
                    bufSize = 1;
                    ckSize = (int)size;
                }

                // END stays off for every chunk except the last, so the instrument sees one
                // continuous message.
                if (ckSize != size)
                {
                    viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
                }
                else
                {
                    viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                }
                //记录缓冲分批（固定）

                string str = size.ToString();

                try
                {
                    //传送文件头

                    sprintf(cmdBuf, "MMEMory:DATA \"%s\",#%d%s", wfmname, (str.Length), str); //"%l" long format ok

                    byte[] headBuff = new byte[cmdBuf.Length];
                    byte[] buff = new byte[ckSize];
                    string strh = cmdBuf.ToString();

                    // The formatted header is copied into headBuff character by character, with
                    // each character converted to a byte.
                    for (int fi = 0; fi < strh.Length; fi++)
                    {
                        headBuff[fi] = Convert.ToByte(strh[fi]);
                    }

                    result = Write(headBuff);
                    if (result != 0)
                    {
                        return m_nFAIL;
                    }


                    //传送文件开始部分

                    buff = br.ReadBytes(ckSize);
                    result = Write(buff);
                    if (result != 0)
                    {
                        return m_nFAIL;
                    }
                }
                catch (Exception)
                {

                    throw;
                }

                //分批传输剩余部分

                int n = ckSize;
                bool temp = false;
                // For 95 bytes, the first chunk and nine loop chunks carry 90 bytes. Once n + 9
                // reaches 95, END is enabled and ckSize becomes 5, so the last write sends 5 bytes
                // and the loop ends at n = 95.
                while (n < size)
                {
                    byte[] buff2 = new byte[ckSize];
                    buff2 = br.ReadBytes(ckSize);
                    result = Write(buff2);
                    if (result != 0)
                    {
                        return m_nFAIL;
                    }
                    n = n + ckSize;
                    // temp makes sure the last-chunk switch happens only once. A 10-byte file
                    // keeps the default chunk size of 1 and is sent as ten 1-byte writes.
                    if (n + ckSize >= size && !temp)
                    {
                        temp = true;
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        ckSize = (int)size - n;
                    }

                }
                return 0;
            }


        }
        #endregion
        #endregion


        #region Source Protocol Specific Functions

        #region Write File 2K Marker
        /// <summary>
        /// Follows the same series switch and block assembly as WriteFile2. The differences: only
        /// the 500 series takes the mmem path, the AFG path resets the instrument first and uses
        /// swapped byte order, and the 2K path sends marker data between the waveform write and the
        /// save.
        /// </summary>
        public override uint WriteFile2K_Marker(string srcPath, string p_strRFolderName, string p_sFileName)
        {

            string strWrite;
            string strFileName = string.Empty;
            int i = 0;
            uint res;
            uint l_nBitVal = 2;
            double dblClock = 0.0;
            int nOffset = 102; // Default for 6 series
            bool bFlag = false;
            string m_strCmdString = string.Empty;
            strWrite = string.Empty;
            bFlag = true;
            int n2KV3K_Instr = CheckAWGSeries_NEW();
            bool bGetAWGData = false;
            switch (n2KV3K_Instr)
            {
                case _AWG_2KSERIES_:
                    strWrite = string.Empty;
                    // The name before shortening is kept so the local marker file can be found
                    // later under its full name.
                    strFileName = p_sFileName;
                    int nLen = p_sFileName.Length;
                    byte[] cCmdBuf = new byte[100];
                    int nSubStr = p_sFileName.LastIndexOf(".");
                    if (nSubStr != -1)
                    {
                        if (nSubStr > _MAX_CHAR_EXT)
                        {
                            p_sFileName = p_sFileName.Substring(0, _MAX_CHAR_EXT) + p_sFileName.Substring(nSubStr); // file name will be of 8 characters
                        }
                    }
                    if (nSubStr == -1)
                    {
                        if (nLen > _MAX_CHAR_EXT)
                        {
                            p_sFileName = p_sFileName.Substring(0, _MAX_CHAR_EXT) + ".wfm"; // file name will be of 8 characters
                        }
                    }
                    strWrite = "data:destination \"" + p_sFileName + "\"";
                    ConvertStrToByteArray(strWrite, ref cCmdBuf);
                    res = Write(cCmdBuf);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strWrite = string.Empty;
                    byte[] cDataDataWidth = new byte[100];
                    strWrite = "data:width 2";
                    l_nBitVal = 2;
                    ConvertStrToByteArray(strWrite, ref cDataDataWidth);
                    res = Write(cDataDataWidth);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strWrite = string.Empty;
                    byte[] cDataEnc = new byte[100];
                    strWrite = ":data:encdg rpbinary";
                    ConvertStrToByteArray(strWrite, ref cDataEnc);
                    res = Write(cDataEnc);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strWrite = string.Empty;
                    bGetAWGData = GetClockFromFileHeader(ref dblClock, 56);
                    if (bGetAWGData == false)
                        dblClock = 100.0 * 1000000.0;
                    byte[] cCmdClock = new byte[100];
                    strWrite = ":wfmpre:xincr " + Convert.ToSingle(1.0 / dblClock);
                    ConvertStrToByteArray(strWrite, ref cCmdClock);
                    res = Write(cCmdClock);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    double dbAmp = 1.0;
                    bGetAWGData = GetAmpOROffsetFromFileHeader(ref dbAmp, 68);
                    if (bGetAWGData == false)
                        dbAmp = 1.0;

                    byte[] cCmdAmp = new byte[100];
                    strWrite = ":wfmpre:ymult " + Convert.ToSingle(dbAmp / 4096.0);
                    ConvertStrToByteArray(strWrite, ref cCmdAmp);
                    res = Write(cCmdAmp);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    double dbOffst = 0.0;
                    bGetAWGData = GetAmpOROffsetFromFileHeader(ref dbOffst, 76);
                    if (bGetAWGData == false)
                        dbOffst = 0.0;
                    byte[] cCmdOffset = new byte[100];
                    strWrite = ":wfmpre:yzero " + Convert.ToSingle(dbOffst / 2);
                    ConvertStrToByteArray(strWrite, ref cCmdOffset);
                    res = Write(cCmdOffset);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    m_strCmdString = "Curve ";
                    bGetAWGData = GetDataOffsetFromFileHeader(ref nOffset, 50); // Data offset starts after 50th Byte
                    if (bGetAWGData == false)
                        nOffset = 102;
                    break;
                case _AWG_500SERIES_://500 Series
                    nOffset = 0; // No Header in 500 Series

                    byte[] cmdBuffDir = new byte[100];
                    string strTemp = "mmem:cdir";
                    ConvertStrToByteArray(strTemp, ref cmdBuffDir);
                    res = Write(cmdBuffDir);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strTemp = string.Empty;
                    // The folder test is case-sensitive here, so only exactly "MAIN" skips the
                    // change of directory.
                    if (p_strRFolderName != "MAIN")
                    {
                        strTemp = "mmem:cdir \"/" + p_strRFolderName + "\"";
                        byte[] cDirBuff = new byte[strTemp.Length + 1];
                        ConvertStrToByteArray(strTemp, ref cDirBuff);
                        res = Write(cDirBuff);
                        if (res != 0)
                        {
                            return m_nFAIL;
                        }
                    }


                    string strTempWrite = "mmem:data ";
                    m_strCmdString = strTempWrite + "\"" + p_sFileName + "\",";
                    break;
                case _AWG_AFGSERIES_://AFG Series
                    nOffset = 0;
                    // The AFG is reset with "*RST" before its byte order and point count are set.
                    strWrite = "*RST\r\n";
                    byte[] cClr = new byte[strWrite.Length + 1];
                    ConvertStrToByteArray(strWrite, ref cClr);
                    res = Write(cClr);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }

                    strWrite = string.Empty;
                    m_nTotalFileDataBytes = (uint)m_nTotalFileDataPoints;
                    m_nTotalBufferSize = m_nTotalFileDataBytes;
                    strWrite = "Format:Border Swapped\r\n";//Datacorrection for .wfm file
                    byte[] cCmdBorder = new byte[strWrite.Length + 1];
                    ConvertStrToByteArray(strWrite, ref cCmdBorder);
                    res = Write(cCmdBorder);
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    //Sending Command to update file to standard source Emem in .arb format
                    strWrite = string.Empty;
                    strWrite = "DATA:POINTS EMEM," + Convert.ToString(m_nTotalFileDataBytes) + "\r\n";
                    byte[] cCmdPts = new byte[strWrite.Length + 1];
                    ConvertStrToByteArray(strWrite, ref cCmdPts);
                    res = Write(cCmdPts);

                    strWrite = "*RST\r\n";
                    byte[] cCmdClr = new byte[strWrite.Length + 1];
                    // If sending the point count fails, "*RST" is sent again. The method returns
                    // m_nFAIL whatever that reset returns.
                    if (res != 0)
                    {
                        ConvertStrToByteArray(strWrite, ref cCmdClr);
                        res = Write(cCmdClr);
                        if (res != 0)
                        {
                            return m_nFAIL;
                        }
                        return m_nFAIL;
                    }
                    strWrite = string.Empty;
                    strTempWrite = "DATA:DATA:Value Emem,";
                    m_strCmdString = strTempWrite;
                    res = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints); //function to transfer .arb file
                    if (res != 0)
                    {
                        return m_nFAIL;
                    }
                    return 0;

                case 5:
                    return m_nFAIL;
            }





            // Same block layout as in WriteFile2: command text, '#', digit count, length digits,
            // then file bytes from nOffset.
            byte[] m_cbuffDest = new byte[m_nTotalBufferSize + 100]; // To handle ':' and '#'
            int l = m_strCmdString.Length;
            for (i = 0; i <= l - 1; i++)
            {
                if (i < m_nTotalBufferSize)
                {
                    m_cbuffDest[i] = Convert.ToByte(m_strCmdString[i]);
                }
            }
            if (i < m_nTotalBufferSize)
            {
                m_cbuffDest[i] = 35;
                i = i + 1;
            }
            byte[] m_cbuffDigit = null;
            uint l_nDataPoint = 0;
            uint l_nCount = 0;
            if (n2KV3K_Instr == _AWG_2KSERIES_)
            {
                if (bFlag)
                {
                    l_nDataPoint = GetAwg2KDataPoint(m_cReadBuffDest); // File data points
                    l_nDataPoint = l_nDataPoint * l_nBitVal;
                    GetNumofDigitd(l_nDataPoint, ref l_nCount);
                    m_cbuffDigit = new byte[l_nCount];
                    m_cbuffDest[i] = Convert.ToByte(48 + l_nCount);
                    i++;
                }

            }
            if ((n2KV3K_Instr == _AWG_500SERIES_ && bFlag == false)
                )
            {
                uint p_nStartIndex, p_nIndex = 0, p_nFileLength;
                p_nStartIndex = GetIndex(p_nIndex, m_cReadBuffDest, 35);
                p_nIndex = p_nStartIndex + 1;
                p_nFileLength = GetFileDataSize(p_nIndex, ref l_nCount);
                uint l_nStringFileLength = 2 * l_nCount + 1 + 1 + 12;
                uint l_nArbSmplSzDrtn = l_nCount - 5;
                l_nDataPoint = p_nFileLength + 42 + l_nArbSmplSzDrtn;
                m_cbuffDigit = new byte[m_nFileDataSizeDigits];
            }
            // For the 500 series this branch sets the length to m_nTotalFileDataBytes and copies
            // from byte 0.
            if ((bFlag == true && n2KV3K_Instr != _AWG_2KSERIES_) || ((n2KV3K_Instr == _AWG_AFGSERIES_) && bFlag == true))
            {
                nOffset = 0;
                l_nDataPoint = m_nTotalFileDataBytes;
                GetNumofDigitd(l_nDataPoint, ref l_nCount);
                m_cbuffDigit = new byte[l_nCount];
                m_cbuffDest[i] = Convert.ToByte(48 + l_nCount);
                i = i + 1;
            }
            int j = 0;
            ConvertIntToByteArray(l_nDataPoint, ref m_cbuffDigit, j);// For checking purpose
            int k = 0;
            for (k = 0; k < l_nCount; k++)
            {
                if (i < m_nTotalBufferSize + 100)
                    m_cbuffDest[i] = m_cbuffDigit[k];
                i++;
            }
            // nHeaderLen is where the waveform bytes begin. It is passed to WriteArb500 with the
            // digit count.
            int nHeaderLen = i;

            for (j = nOffset; j < m_nTotalFileDataBytes; j++)
            {
                if (i < m_nTotalBufferSize + 100)
                {
                    m_cbuffDest[i] = m_cReadBuffDest[j];
                }
                i++;

            }
            // As in WriteFile2, m_nCmdLen receives the full counted length.
            m_nCmdLen = i;
            if (n2KV3K_Instr == _AWG_500SERIES_)
            {

                res = WriteArb500(m_cbuffDest, nHeaderLen, l_nCount);
                if (res != 0)
                {
                    return m_nFAIL;
                }
                return 0;
            }
            else
                if (n2KV3K_Instr == _AWG_2KSERIES_)//AWG2KSeries
            {
                long wrsize = 0;
                if (n2KV3K_Instr == _AWG_2KSERIES_)
                {
                    FireFileTransfer(m_nTotalBufferSize + 100);
                    if (!GetCancelState())
                    {
                        // Markers are loaded from the local file srcPath plus the unshortened
                        // name. This fills m_byteMarkerbuf and wrsize before the waveform block is
                        // written.
                        GetMarker2K(srcPath + "\\" + strFileName, m_strInstrName, ref wrsize);
                        res = WriteAWGFILE(m_cbuffDest);
                        if (res != 0)
                        {
                            return m_nFAIL;
                        }
                        // Markers go to the instrument under the shortened name after the waveform
                        // write and before SaveFileToDestn.
                        SendMarker2K(p_sFileName, wrsize, m_byteMarkerbuf);
                        res = SaveFileToDestn(p_sFileName);
                        if (res != 0)
                        {
                            return m_nFAIL;
                        }
                    }
                    if (GetCancelState())
                        SetCancelState(false);
                }

            }
            return 0;

        }
        #endregion

        #region Get Marker in 2K Format
        /// <summary>
        /// Loads the local waveform on channel 6 to learn its size and marker arrays. It allocates
        /// m_byteMarkerbuf at the loaded size and clamps the reported size to the model's limits.
        /// setMarkerbit then receives the high and low marker arrays. Exceptions are traced and
        /// swallowed.
        /// </summary>
        private void GetMarker2K(string p_sWfmPath, string p_sInstrName, ref long size)
        {
            int nChannel = 6;
            try
            {
                INFO_WFM2 pWfm;
                pWfm = new INFO_WFM2();
                arbLoadWfmDataSize(ref nChannel, p_sWfmPath, ref pWfm);
                size = pWfm.lSize;
                double[] dblDestBuffer = new double[size];
                int[] m_nMarkerHighbufDest = new int[size];
                int[] m_nMarkerLowbufDest = new int[size];
                arbLoadWfmData(nChannel, p_sWfmPath, ref pWfm, dblDestBuffer, m_nMarkerHighbufDest, m_nMarkerLowbufDest, 0);

                // m_byteMarkerbuf is sized before clamping. A 40-point file on an AWG2021 gives a
                // 40-byte buffer while size is reported as 64.
                m_byteMarkerbuf = new byte[size];
                switch (p_sInstrName)
                {
                    // AWG2021 sizes are held between 64 and 262144, and AWG2005 sizes between 16
                    // and 65536. Any other instrument name keeps the loaded size.
                    case "AWG2021":
                        if (size < 64)
                        {
                            size = 64;
                        }
                        if (size > 262144)
                        {
                            size = 262144;
                        }
                        break;
                    case "AWG2005":
                        if (size < 16)
                        {
                            size = 16;
                        }
                        if (size > 65536)
                        {
                            size = 65536;
                        }
                        break;
                }
                setMarkerbit(pWfm, p_sInstrName, m_nMarkerHighbufDest, m_nMarkerLowbufDest);
            }
            catch
            {
                Trace.WriteLine("Exception in GetMarker2K()");
            }
        }
        #endregion
        #endregion

    }

}
