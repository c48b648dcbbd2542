/*
 * Uploads waveform and marker data to several instrument families over a VISA session, and reads
 * generator EMEM data back into PC files. WriteFile2K_Marker picks a family with
 * CheckAWGSeries_NEW and sends that family's setup commands. It then frames m_cReadBuffDest as a
 * command prefix plus a "#<digit count><byte count><data>" block and hands it to WriteArb500 or
 * WriteAWGFILE; for AWG2K it also sends marker bytes that GetMarker2K and setMarkerbit leave in
 * m_byteMarkerbuf. AFG3XX samples instead go through WriteToAFG_EMEM2, which encodes WfmData in
 * chunks with the Build*BinaryWfm helpers while the END attribute is held off.
 * ReadFileAFG_EMEM_To_PC_Shared does the reverse: it queries the trace, parses the block header
 * byte by byte, reads the payload with TERMCHAR_EN off, converts it to doubles and saves it. Every
 * early return after a session attribute change restores END or the line-feed terminator first,
 * and the shared cancel flag is cleared after a cancelled transfer.
 */
using System;
using System.Text;
using System.IO;
using System.Collections; //to use arraylist
using System.Diagnostics;

namespace ArbConnect
{
    /// <summary>
    /// Class for operating instrument based on Visa interface.
    /// 
    /// Provide read/write routines
    /// Waveform transfer and query command set
    /// </summary>    
    public partial class ArbVisa : ArbBase
    {
        #region WriteFile2K_Marker
        /// <summary>
        /// Uploads the waveform held in m_cReadBuffDest. AWG2K gets a Curve block after its
        /// waveform preamble is set, and AWG500_520 gets an mmem:data file block. AFG3XX is
        /// streamed to EMEM and returns early. Returns 0 on success or cancel, and m_nFAIL on any
        /// failed write.
        /// </summary>
        public override uint WriteFile2K_Marker(string srcPath, string p_strRFolderName, string p_sFileName, short l_nCh, bool has2EMEM)
        {
            string cCommand = string.Empty;
            string fname = string.Empty;
            int nWfmLen = 0;
            uint retVal;
            // Bytes per sample point; for AWG2K it multiplies the point count to give the byte
            // count written in the block header.
            uint nWaveDataWidth = 2;
            double dbSampRate = 0.0;
            // Index in m_cReadBuffDest where sample bytes begin. AWG2K may replace it from the
            // file header, and AWG500_520 and AFG3XX set it to 0.
            int nDataOffset = 102;
            bool isSameCh = false;
            string Ch = string.Empty;
            cCommand = string.Empty;
            // isSameCh is set true here and is not changed later in this method, so each isSameCh
            // test below takes its true path.
            isSameCh = true;

            // Each case below either returns, or leaves cCommand and nDataOffset for the shared
            // block-framing code after the switch.
            int nInstrIndex = CheckAWGSeries_NEW();

            bool bvalue = false;

            switch (nInstrIndex)
            {
                case (int)InstrumentId.AWG2K:
                    {
                        string strWFMData = String.Empty;
                        // fname keeps the name as passed, because p_sFileName may be shortened
                        // below, and the local marker source is later loaded from srcPath plus
                        // fname.
                        fname = p_sFileName;
                        int nLength = p_sFileName.Length;
                        byte[] byteWaveFilebuf = new byte[100];
                        // Keeps at most 8 characters before the extension. For example,
                        // "longwaveform.wfm" has its dot at 12, so it becomes "longwave.wfm". A
                        // name with no dot that is longer than 8 characters is cut to 8 and given
                        // ".wfm". A dotless name of 8 characters or fewer is left unchanged, with
                        // no extension added.
                        int found = p_sFileName.LastIndexOf(".");
                        if (found != -1)
                        {
                            if (found > 8)
                            {
                                p_sFileName = p_sFileName.Substring(0, 8) + p_sFileName.Substring(found);
                            }
                        }
                        else//extension is not available, so add the extension as ".wfm"
                        {
                            if (nLength > 8) //if extension is not there and file name length >8
                            {
                                p_sFileName = p_sFileName.Substring(0, 8) + ".wfm";
                            }
                        }
                        // Names the instrument-side destination; the same shortened name is later
                        // passed to SendMarker2K and SaveFileToDestn.
                        strWFMData = "data:destination " + "\"" + p_sFileName + "\"";
                        ConvertStrToByteArray(strWFMData, ref byteWaveFilebuf);
                        // Each setup write returns m_nFAIL on a nonzero status and stops there;
                        // commands already sent are not undone.
                        retVal = Write(byteWaveFilebuf);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        //set width to 2
                        strWFMData = string.Empty;
                        byte[] szStr = new byte[100];
                        // The width of 2 sent here must match nWaveDataWidth, because the block
                        // length below is computed as points times that width.
                        strWFMData = "data:width 2";
                        nWaveDataWidth = 2;
                        ConvertStrToByteArray(strWFMData, ref szStr);
                        retVal = Write(szStr);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        //Set encoding to binary
                        strWFMData = string.Empty;
                        szStr = new byte[100];
                        strWFMData = ":data:encdg rpbinary";
                        ConvertStrToByteArray(strWFMData, ref szStr);
                        retVal = Write(szStr);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        strWFMData = string.Empty;
                        // The sample clock is read through the header reader with 56 as its
                        // position argument. If that fails, 100000000 is used, which gives an
                        // xincr of 1E-08.
                        bvalue = GetClockFromFileHeader(ref dbSampRate, 56);
                        if (!bvalue)
                        {
                            dbSampRate = 100000000;
                        }

                        //Set X increment: 1/clockfrequency
                        szStr = new byte[100];
                        // The horizontal increment is the reciprocal of the clock and is sent as a
                        // single-precision value.
                        strWFMData = ":wfmpre:xincr " + Convert.ToSingle(1.0 / dbSampRate);
                        ConvertStrToByteArray(strWFMData, ref szStr);
                        retVal = Write(szStr);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        //Set vertical scale
                        double dbAmp = 1;
                        // The amplitude comes from the header at 68, or 1 if it can't be read.
                        // ymult is amplitude / 4096, so an amplitude of 2 sends 0.00048828125.
                        bvalue = GetAmpOROffsetFromFileHeader(ref dbAmp, 68);
                        if (!bvalue)
                        {
                            dbAmp = 1;
                        }

                        szStr = new byte[100];
                        strWFMData = ":wfmpre:ymult " + Convert.ToSingle(dbAmp / 4096.0);
                        ConvertStrToByteArray(strWFMData, ref szStr);
                        retVal = Write(szStr);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        //Set offset
                        double dbOff = 0.0;
                        // The offset comes from the header at 76, or 0 if it can't be read. yzero
                        // sends half of it, so an offset of 0.5 sends 0.25.
                        bvalue = GetAmpOROffsetFromFileHeader(ref dbOff, 76);
                        if (!bvalue)
                        {
                            dbOff = 0;
                        }

                        szStr = new byte[100];
                        strWFMData = ":wfmpre:yzero " + Convert.ToSingle(dbOff / 2.0);
                        ConvertStrToByteArray(strWFMData, ref szStr);
                        retVal = Write(szStr);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        // For AWG2K the block follows "Curve ". The data start is read from the
                        // header at 50, and the method falls back to 102 when that read fails.
                        cCommand = "Curve ";
                        bvalue = GetDataOffsetFromFileHeader(ref nDataOffset, 50);
                        if (!bvalue)//by default make it C# array format
                            nDataOffset = 102;
                        break;
                    }
                case (int)InstrumentId.AWG500_520:
                    {
                        // AWG500_520 sends the buffer from its first byte, with no header skipped.
                        nDataOffset = 0;
                        byte[] byteDest = new byte[100];
                        // A bare "mmem:cdir" goes first. For any folder other than "MAIN"
                        // (compared case-sensitively), a second cdir switches to "/<folder>"
                        // before the file block is written.
                        string strDest = "mmem:cdir";
                        ConvertStrToByteArray(strDest, ref byteDest);
                        retVal = Write(byteDest);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }
                        strDest = string.Empty;
                        //Now create a new folder to copy all files
                        if (p_strRFolderName != "MAIN")
                        {
                            strDest = "mmem:cdir \"" + "/" + p_strRFolderName + "\"";
                            byte[] byteDestnFolder = new byte[((string)strDest).Length + 1];
                            ConvertStrToByteArray(strDest, ref byteDestnFolder);
                            retVal = Write(byteDestnFolder);
                            if (retVal != 0)
                            {
                                return m_nFAIL;
                            }
                        }
                        //Source=>Current directory
                        string CMD_GETSOURFILE = "mmem:data ";
                        // The block framed below follows directly after the trailing comma of
                        // mmem:data "<name>",.
                        cCommand = CMD_GETSOURFILE + "\"" + p_sFileName + "\",";
                        break;
                    }
                case (int)InstrumentId.AFG3XX:
                    {
                        // AFG3XX resets the instrument, sets swapped byte order and sizes EMEM,
                        // then streams the samples itself and never reaches the shared framing
                        // code.
                        nDataOffset = 0;
                        string wfmData = "";
                        wfmData = "*RST\r\n";
                        byte[] buff = new byte[wfmData.Length + 1];
                        ConvertStrToByteArray(wfmData, ref buff);
                        retVal = Write(buff);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }

                        wfmData = "";
                        // For AFG3XX the totals are set to the point count before DATA:POINTS
                        // sizes EMEM.
                        m_nTotalFileDataBytes = (uint)(m_nTotalFileDataPoints);
                        m_nTotalBufferSize = m_nTotalFileDataBytes;
                        wfmData = "Format:Border Swapped\r\n";
                        buff = new byte[wfmData.Length + 1];
                        ConvertStrToByteArray(wfmData, ref buff);
                        retVal = Write(buff);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }
                        wfmData = "";
                        // Sizes EMEM to the point count just copied into m_nTotalFileDataBytes.
                        wfmData = "DATA:POINTS EMEM," + Convert.ToString(m_nTotalFileDataBytes) + "\r\n";
                        buff = new byte[wfmData.Length + 1];
                        ConvertStrToByteArray(wfmData, ref buff);
                        retVal = Write(buff);
                        wfmData = "*RST\r\n";
                        byte[] buffRST = new byte[wfmData.Length + 1];
                        // If sizing EMEM fails, a second *RST is sent. The method returns m_nFAIL
                        // whether or not that reset write succeeds.
                        if (retVal != 0)
                        {
                            ConvertStrToByteArray(wfmData, ref buffRST);
                            retVal = Write(buffRST);
                            if (retVal != 0)
                            {
                                return m_nFAIL;
                            }
                            return m_nFAIL;
                        }
                        wfmData = "";
                        //Source=>Current directory
                        string CMD_GETSOURFILE = "DATA:DATA:Value Emem,";
                        cCommand = CMD_GETSOURFILE;

                        // AFG3XX samples come from WfmData, not m_cReadBuffDest, and the method
                        // returns here.
                        retVal = WriteToAFG_EMEM2(WfmData, m_nTotalFileDataPoints, l_nCh, has2EMEM);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }
                        return 0;
                    }
                case (int)InstrumentId.MDO3K:
                    System.Diagnostics.Trace.TraceError("Don't know how to operate on MDO3k");
                    break;
                case (int)InstrumentId.MDO4K:
                    System.Diagnostics.Trace.TraceError("Don't know how to operate on MDO4k");
                    break;
                // AWG5K_7K is rejected outright.
                case (int)InstrumentId.AWG5K_7K:
                    return m_nFAIL;
            }

            // 100 spare bytes leave room for the command prefix, '#', the digit count and the
            // length digits ahead of the sample bytes.
            byte[] writeBuffer = new byte[m_nTotalBufferSize + 100];
            int l = cCommand.Length;
            int nIndex = 0;
            // Copies the prefix one char per byte. Convert.ToByte throws OverflowException for a
            // char above 255, and nothing in this method catches it.
            while (nIndex <= l - 1)
            {
                if (nIndex < m_nTotalBufferSize)
                {
                    writeBuffer[nIndex] = Convert.ToByte(cCommand[nIndex]);
                }
                nIndex = nIndex + 1;
            }
            // '#' opens an IEEE 488.2 definite-length block: one ASCII digit giving how many
            // length digits follow, then the length, then the data.
            if (nIndex < m_nTotalBufferSize)
            {
                writeBuffer[nIndex] = Convert.ToByte('#');
                nIndex = nIndex + 1;
            }


            byte[] bufTmp = null;
            uint dwVal = 0;
            uint count = 0;
            if (nInstrIndex == (int)InstrumentId.AWG2K)
            {
                if (isSameCh == true)
                {
                    // The AWG2K byte count is points times width. For example, 1000 points become
                    // 2000 bytes; 2000 has 4 digits, so 48 + 4 writes ASCII '4'. This single-digit
                    // form needs a count of 9 or fewer.
                    dwVal = GetAwg2KDataPoint(m_cReadBuffDest);
                    dwVal = dwVal * nWaveDataWidth;
                    GetNumofDigitd(dwVal, ref count);
                    bufTmp = new byte[count];
                    writeBuffer[nIndex] = Convert.ToByte(48 + count);
                    nIndex = nIndex + 1;
                }
            }
            if (nInstrIndex == (int)InstrumentId.AWG500_520 && (isSameCh == false))
            {
                uint nStart, nDataSize, dwNorm, nTemp;
                nStart = 0;
                uint index = GetIndex(nStart, m_cReadBuffDest, 35);
                nStart = index + 1;
                nDataSize = GetFileDataSize(nStart, ref count);
                dwNorm = ((nWaveDataWidth * count) + 1) + 1 + 12;
                nTemp = count - 5;
                dwVal = nDataSize + 42 + nTemp;
                bufTmp = new byte[m_nFileDataSizeDigits];
            }
            if (isSameCh == true && nInstrIndex != (int)InstrumentId.AWG2K)
            {
                // Here the length is m_nTotalFileDataBytes and the copy starts at 0. For 20000
                // bytes the header becomes "#520000".
                nDataOffset = 0;
                dwVal = m_nTotalFileDataBytes;
                GetNumofDigitd(dwVal, ref count);
                bufTmp = new byte[count];
                writeBuffer[nIndex] = Convert.ToByte(48 + count);
                nIndex = nIndex + 1;
            }
            // ConvertIntToByteArray writes dwVal's digits into bufTmp, and the do-while copies
            // count of them after the digit-count byte. The do-while runs its body at least once.
            ConvertIntToByteArray(dwVal, ref bufTmp, 0);
            int cnt = 0;
            do
            {
                if (nIndex < m_nTotalBufferSize + 100)
                {
                    writeBuffer[nIndex] = bufTmp[cnt];
                }
                nIndex = nIndex + 1;
                cnt = cnt + 1;
            } while (cnt < count);
            // nWfmLen is the header length (prefix, '#', digit count and length digits), which
            // WriteArb500 receives separately from the full buffer.
            nWfmLen = nIndex;


            //Shift to file data byte pos after header
            int nSkip = nDataOffset;
            do
            {
                if (nIndex < m_nTotalBufferSize + 100)
                {
                    writeBuffer[nIndex] = m_cReadBuffDest[nSkip];
                }
                nIndex = nIndex + 1;
                nSkip = nSkip + 1;
            } while (nSkip < m_nTotalFileDataBytes);


            // Records the framed length in the shared field m_nCmdLen.
            m_nCmdLen = nIndex;

            if (nInstrIndex == (int)InstrumentId.AWG500_520)
            {
                // AWG500_520 is sent here and returns. Only AWG2K goes on to the marker steps
                // below.
                retVal = WriteArb500(writeBuffer, nWfmLen, count);
                if (retVal != 0)
                {
                    return m_nFAIL;
                }
                return 0;
            }
            long size = 0;
            if (nInstrIndex == (int)InstrumentId.AWG2K)
            {
                // Progress is reported as the buffer capacity before the write. Order matters:
                // GetMarker2K must fill m_byteMarkerbuf and size before SendMarker2K runs, and the
                // curve is written before the markers.
                FireFileTransfer(m_nTotalBufferSize + 100);
                if (GetCancelState() == false)
                {
                    GetMarker2K(srcPath + "\\" + fname, m_strInstrName, ref size);
                    retVal = WriteAWGFILE(writeBuffer);
                    if (retVal != 0)
                    {
                        return m_nFAIL;
                    }
                    //save the wfm file first to the path of the instrument
                    SendMarker2K(p_sFileName, size, m_byteMarkerbuf);
                    //now get that WFM to the local listView path
                    retVal = SaveFileToDestn(p_sFileName);
                    if (retVal != 0)
                    {
                        return m_nFAIL;
                    }
                }
                // Clearing the flag lets the next transfer start uncancelled. A cancelled AWG2K
                // upload still returns 0.
                if (GetCancelState() == true)
                {
                    SetCancelState(false);
                }
            }
            // Families with no write branch above also come here and return 0.
            return 0;
        }
        #endregion //WriteFile2K_Marker

        #region GetMarker2K
        ///<summary>To Get the Marker file size in 2K</summary>
        ///<param name="p_sWfmPath">The waveform file from which get the Marker </param>
        ///<param name="p_sInstrName">The instrument name </param>
        ///<param name="size">Where the output MarkerFilesize is given </param>
        private void GetMarker2K(string p_sWfmPath, string p_sInstrName, ref long size)
        {
            int Result;
            // nType is passed by reference to the loader and by value to the data load.
            int nType = 6;
            try
            {
                INFO_WFM2 szWavDescEx;
                szWavDescEx = new INFO_WFM2();

                // The first call only fills szWavDescEx, whose lSize sizes the sample and marker
                // arrays. The second call loads samples and both marker arrays. Neither Result is
                // checked; only a thrown exception is logged.
                Result = arbLoadWfmDataSize(ref nType, p_sWfmPath, ref szWavDescEx);
                size = szWavDescEx.lSize;

                double[] newArray = new double[size];
                int[] lMarker1 = new int[size];
                int[] lMarker2 = new int[size];

                Result = arbLoadWfmData(nType, p_sWfmPath, ref szWavDescEx, newArray, lMarker1, lMarker2, 0);

                // The marker buffer takes the loaded length before the clamp below, so the clamp
                // changes only the size reported to the caller.
                m_byteMarkerbuf = new byte[size];

                switch (p_sInstrName)
                {
                    // AWG2021 clamps size to 64..262144 and AWG2005 to 16..65536; any other name
                    // leaves it as loaded. For example, a 10-point file on an AWG2021 reports 64
                    // while m_byteMarkerbuf holds 10 bytes.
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
                    default:
                        break;
                }
                // Packs the two loaded marker arrays into m_byteMarkerbuf, which
                // WriteFile2K_Marker later sends with SendMarker2K.
                setMarkerbit(szWavDescEx, p_sInstrName, lMarker1, lMarker2);
            }
            catch
            {
                Trace.WriteLine("Exception in GetMarker2K()");
            }
        }
        #endregion //GetMarker2K

        private void setMarkerbit(INFO_WFM2 l_wfm, string p_sInstrName, int[] lMarker1, int[] lMarker2)
        {
            try
            {
                // Loops over the loaded point count, so it writes one byte per loaded point
                // whatever the clamped size is.
                for (int i = 0; i < l_wfm.lSize; i++)
                {
                    int mark1;
                    int mark2;
                    // Only "AWG2021" keeps marker 2. Every other instrument name gets marker 2
                    // forced to 0.
                    if (p_sInstrName == "AWG2021")
                    {
                        mark1 = lMarker1[i];
                        mark2 = lMarker2[i];
                    }
                    else
                    {
                        mark1 = lMarker1[i];
                        mark2 = 0;
                    }
                    // Marker 1 goes to bit 1 and marker 2 to bit 0, masked to two bits. For
                    // example, m1=1 and m2=1 give 3, and m1=1 and m2=0 give 2; a marker value of 2
                    // would be dropped by the mask.
                    int mark1and2 = (mark1 << 1) | (mark2);
                    m_byteMarkerbuf[i] = System.Convert.ToByte((long)(mark1and2) & 3);
                }
            }
            catch
            {
                Trace.WriteLine("Exception in setMarkerbit()");
            }

        }

        #region AFG Format
        /// <summary>
        /// Creates AFG to AWG compatible data in selected Marker format
        /// </summary>
        ///<param name="val">A double value of waveform data (-1 to +1)</param>
        ///<param name="data">The value converted into two byte AWG data </param>
        private void AfgFormat(double val, ref byte[] data)
        {
            try
            {
                long tempNum;
                // Maps -1..+1 onto 12-bit codes 0..4094 with 2047 as centre; the cast truncates
                // toward zero. For example, 0.0 gives 2047, which is stored as data[0]=0xFF and
                // data[1]=0x07, low byte first.
                tempNum = (long)((val + 1) * (2048 - 1));

                // Inputs below -1 go negative and are clamped to 0, and codes above 4094 are held
                // at 4094. data needs at least two bytes, or the exception is logged and data is
                // left partly written.
                if (tempNum < 0)
                {
                    tempNum = 0;
                }
                else if (tempNum > (4096 - 2))
                {
                    tempNum = (4096 - 2);
                }

                data[0] = System.Convert.ToByte(tempNum & 0xFF);
                data[1] = System.Convert.ToByte((tempNum >> 8) & 0x0F);
            }
            catch
            {
                Trace.WriteLine("AfgFormat exception");
            }

        }
        #endregion AFG Format

        #region Afg3KFormat
        /// <summary>
        /// Creates AFG to AWG compatible data in selected Marker format
        /// </summary>
        ///<param name="val">A double value of waveform data (-1 to +1)</param>
        ///<param name="data">The value converted into two byte AWG data </param>
        private void Afg3KFormat(double val, ref byte[] data)
        {
            try
            {
                long tempNum;
                // 14-bit version: -1..+1 becomes 0..16382 with centre 8191. For example, 0.0 gives
                // 8191 = 0x1FFF, stored high byte first as 0x1F then 0xFF, the reverse order from
                // AfgFormat.
                tempNum = (long)((val + 1) * (8192 - 1));

                if (tempNum < 0)
                {
                    tempNum = 0;
                }
                else if (tempNum > (16384 - 2))
                {
                    tempNum = (16384 - 2);
                }

                data[0] = System.Convert.ToByte((tempNum >> 8) & 0x3F); /* MSB */
                data[1] = System.Convert.ToByte(tempNum & 0xFF);/* LSB */
            }
            catch
            {
                Trace.WriteLine("Afg3kFormat exception");
            }

        }
        #endregion Afg3KFormat

        #region BuildAwgScopeBinaryWfm
        private void BuildAwgScopeBinaryWfm(long nStartPoint, long nStopPoint, ref byte[] szWfmBuf, double[] lpData)
        {
            try
            {
                // nStartPoint..nStopPoint is inclusive, and output offsets are relative to
                // nStartPoint, so szWfmBuf needs 4 * (stop - start + 1) bytes.
                for (long i = nStartPoint; i <= nStopPoint; i++)
                {
                    double val;

                    val = lpData[i];
                    // Samples are clamped to [-1, 1] before narrowing to float. For example, 1.7
                    // is sent as 1.0f.
                    if (val < -1.0)
                    {
                        val = -1.0;
                    }
                    else if (1.0 < val)
                    {
                        val = 1.0;
                    }

                    float fval = (float)val;

                    // BitConverter gives the float's bytes in machine order, and they are copied
                    // unchanged. Convert_byte_to_float_scope_afg reads them back with BitConverter
                    // in the same order.
                    byte[] ary = BitConverter.GetBytes(fval);

                    szWfmBuf[4 * (i - nStartPoint) + 3] = ary[3];
                    szWfmBuf[4 * (i - nStartPoint) + 2] = ary[2];
                    szWfmBuf[4 * (i - nStartPoint) + 1] = ary[1];
                    szWfmBuf[4 * (i - nStartPoint)] = ary[0];
                }
            }
            catch
            {
                Trace.WriteLine("BuildAwgScopeBinaryWfm exception");
            }
        }
        #endregion BuildAwgScopeBinaryWfm

        #region BuildAwg3KBinaryWfm
        private void BuildAwg3KBinaryWfm(long nStartPoint, long nStopPoint, ref byte[] szWfmBuf, double[] lpData)
        {
            try
            {
                for (long i = nStartPoint; i <= nStopPoint; i++)
                {
                    long tempNum;
                    // Same 14-bit mapping as Afg3KFormat, with two bytes per point, high six bits
                    // first. The inclusive range needs 2 * (stop - start + 1) bytes; a short
                    // buffer is logged and left partly filled.
                    tempNum = (long)((lpData[i] + 1) * (8192 - 1));
                    if (tempNum < 0)
                    {
                        tempNum = 0;
                    }
                    else if (tempNum > (16384 - 2))
                    {
                        tempNum = (16384 - 2);
                    }
                    // Point i lands at offset (i - start) * 2. With start 1024, point 1030 goes to
                    // bytes 12 and 13.
                    szWfmBuf[((i - nStartPoint) * 2) + 1] = Convert.ToByte((tempNum) & 0xFF);
                    szWfmBuf[(i - nStartPoint) * 2] = Convert.ToByte(((tempNum >> 8) & 0x3F));
                }
            }
            catch
            {
                Trace.WriteLine("BuildAwg3KBinaryWfm exception");
            }
        }
        #endregion BuildAwg3KBinaryWfm

        #region BuildAwgBinaryWfm
        /// <summary>
        /// Builds the AWG data
        /// </summary>
        /// <param name="nStartPoint">Start point of the data </param>
        /// <param name="nStopPoint">Ending point of the data </param>
        /// <param name="szWfmBuf">converts each data point as AWG data two bytes </param>
        /// <param name="lpData">The waveform data </param>
        public void BuildAwgBinaryWfm(long nStartPoint, long nStopPoint, ref byte[] szWfmBuf, double[] lpData)
        {
            // 12-bit encoding, high nibble first. This method has no try block, so an index past
            // lpData or szWfmBuf throws to the caller.
            for (long i = nStartPoint; i <= nStopPoint; i++)
            {
                long tempNum;
                // For example, 0.5 gives (1.5 * 2047) = 3070 = 0x0BFE, stored as 0x0B then 0xFE;
                // 1.0 gives 4094, and anything below -1 clamps to 0.
                tempNum = (long)((lpData[i] + 1) * (2048 - 1));

                if (tempNum > (4096 - 2))
                {
                    tempNum = (4096 - 2);
                }

                if (tempNum < 0)
                {
                    tempNum = 0;
                }

                szWfmBuf[((i - nStartPoint) * 2) + 1] = Convert.ToByte((tempNum) & 0xFF);
                szWfmBuf[(i - nStartPoint) * 2] = Convert.ToByte(((tempNum >> 8) & 0x0F));
            }
        }
        #endregion BuildAwgBinaryWfm

        #region WriteToAFG_EMEM2
        //This is the newly added function to improve speed for transfering data to channel EMEM.
        private uint WriteToAFG_EMEM2(double[] p_WfmData, long p_nSize, short l_nCh, bool has2EMEM)
        {
            int family;
            bool bWait = false;
            uint retVal;
            uint nRetCnt = 0;
            uint nDataSize = 0;
            uint nDataSizeDigits = 0;

            byte[] buffer1 = new byte[3];//2
            string _tmpBuf = "";

            try
            {

                family = CheckAWGSeries_NEW();

                int bytesPerDataPt = 2;
                // MDO scopes use a float block of 4 bytes per point. The other families send
                // 2-byte integer codes.
                if (family == (int)InstrumentId.MDO3K || family == (int)InstrumentId.MDO4K)
                {
                    _tmpBuf = ":AFG:ARB:EMEM:POINTS:ENCDG BINARY;:AFG:ARB:EMEM:POINTS #";
                    bytesPerDataPt = 4;
                }
                else
                    if (family == (int)InstrumentId.AFG3000_3000X)
                    {
                        // AFG3000_3000X with two EMEMs writes to ARBB<channel>; otherwise it
                        // writes to EMEM.
                        if (has2EMEM == true)
                        {
                            _tmpBuf = "TRACE:DATA ARBB" + l_nCh + ",#";
                        }
                        else
                            _tmpBuf = "TRACE:DATA EMEM,#";
                    }
                    else
                    {
                        // For other families with two EMEMs, channel 0 selects EMEMTEMP and any
                        // other channel selects EMEM<channel>.
                        if (has2EMEM == true)
                        {
                            if (l_nCh == 0)
                            {
                                _tmpBuf = "TRACE:DATA EMEMTEMP,#";
                            }
                            else
                            {
                                _tmpBuf = "TRACE:DATA EMEM" + l_nCh + ",#";
                            }
                        }
                        else
                        {
                            _tmpBuf = "TRACE:DATA EMEM" + ",#";
                        }
                    }

                // Example: 5000 points at 2 bytes are 10000 bytes, which has 5 digits, so the
                // prefix ends "#510000" and is followed by exactly 10000 data bytes.
                nDataSize = (uint)(bytesPerDataPt * p_nSize);

                GetNumofDigitd(nDataSize, ref nDataSizeDigits);
                _tmpBuf = _tmpBuf + nDataSizeDigits.ToString() + nDataSize.ToString();

                // Only these families transmit anything; any other family skips straight to the
                // final pause and returns 0.
                if (family == (int)InstrumentId.AFG3XX || family == (int)InstrumentId.AWG4K || family == (int)InstrumentId.AFG3000_3000X || family == (int)InstrumentId.MDO3K || family == (int)InstrumentId.MDO4K)
                {
                    // END is turned off so that the header and every chunk reach the instrument as
                    // one message. Each failure path below turns it back on before returning.
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
                    if (retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    byte[] byteWaveFileName1 = new byte[_tmpBuf.Length + 1];
                    byteWaveFileName1 = Encoding.ASCII.GetBytes(_tmpBuf);
                    retVal = viWrite(m_nviAWGSession, byteWaveFileName1, (uint)_tmpBuf.Length, ref nRetCnt);
                    if ((int)retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }

                    // Waits two seconds after the header before sending sample data.
                    System.Threading.Thread.Sleep(2000);
                    buffer1[2] = 0x00;

                    long remainPoints = p_nSize;
                    int increment1 = 1024;
                    long maxIncrement = 0;
                    long lowIncrement = 0;// A new extra index is required to track progress bar and save correctly.
                    long incrementCount = 0;
                    uint tCumulative = 0;
                    byte[] buffer;
                    while (remainPoints > 0)
                    {
                        // Sends at most 1024 points per write. For example, 2500 points go out as
                        // 1024, 1024 and 452, and tCumulative reaches 5000 bytes.
                        incrementCount = (remainPoints > increment1) ? (increment1) : remainPoints;

                        tCumulative += (uint)(bytesPerDataPt * incrementCount);

                        buffer = new byte[incrementCount * bytesPerDataPt + 1];
                        maxIncrement = lowIncrement + incrementCount - 1;
                        // END is re-enabled before the last chunk is written, so that write
                        // terminates the block.
                        if ((remainPoints - incrementCount) <= 0)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        }
                        remainPoints -= incrementCount;
                        // AFG3000_3000X and AWG4K use 14-bit codes, MDO uses floats, and the rest,
                        // including AFG3XX, use 12-bit codes through BuildAwgBinaryWfm.
                        if (family == (int)InstrumentId.AFG3000_3000X || family == (int)InstrumentId.AWG4K)
                        {
                            BuildAwg3KBinaryWfm(lowIncrement, maxIncrement, ref buffer, p_WfmData);
                        }
                        else if (family == (int)InstrumentId.MDO3K || family == (int)InstrumentId.MDO4K)
                        {
                            BuildAwgScopeBinaryWfm(lowIncrement, maxIncrement, ref buffer, p_WfmData);
                        }
                        else
                        {
                            BuildAwgBinaryWfm(lowIncrement, maxIncrement, ref buffer, p_WfmData);
                        }
                        lowIncrement = maxIncrement + 1;
                        // Each chunk buffer has one extra zero byte that is not sent, because the
                        // write length excludes it.
                        buffer[incrementCount * bytesPerDataPt] = 0;
                        retVal = viWrite(m_nviAWGSession, buffer, (uint)(bytesPerDataPt * incrementCount), ref nRetCnt);
                        if (retVal != 0)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                            return m_nFAIL;
                        }
                        // Progress is reported in cumulative bytes after each chunk.
                        FireFileTransfer(tCumulative);
                    }
                    bWait = false;

                    // Cancel is checked only after every chunk has been sent; a cancel clears the
                    // flag and still returns 0.
                    if (GetCancelState() == true)
                    {
                        SetCancelState(false);
                        return 0;
                    }

                    // Except on USB, the method polls QueryOPC every 200 ms and loops until it
                    // reports true. USB interfaces skip the poll.
                    if (m_sInterfaceString.StartsWith("USB") == false)
                    {
                        do
                        {
                            retVal = QueryOPC(ref bWait);
                            System.Threading.Thread.Sleep(200);
                        }
                        while (bWait == false);
                    }
                    else
                    {
                        bWait = true;
                    }
                }
                System.Threading.Thread.Sleep(500);
                return 0;
            }
            catch
            {
                Trace.WriteLine("WriteToAFG_EMEM2 exception");
                return m_nFail;
            }
        }
        #endregion WriteToAFG_EMEM2

        #region WriteToAFG_EMEM2_Temp
        //This is the newly added function to improve speed for transfering data to channel EMEM.
        private uint WriteToAFG_EMEM2_Temp(double[] p_WfmData, long p_nSize)
        {
            int family;
            bool bWait = false;
            uint retVal;
            uint nRetCnt = 0;
            uint nDataSize = 0;
            uint nDataSizeDigits = 0;
            double data;
            int i;
            // Only the single EMEM target is used here, and the header is built before the family
            // check.
            string _tmpBuf = "TRACE:DATA EMEM,#";
            byte[] buffer1 = new byte[3];
            uint tCumulative = 0;

            try
            {
                nDataSize = (uint)(2 * p_nSize);

                GetNumofDigitd(nDataSize, ref nDataSizeDigits);
                _tmpBuf = _tmpBuf + nDataSizeDigits.ToString() + nDataSize.ToString();

                family = CheckAWGSeries_NEW();

                // Sends one 2-byte point per viWrite, using 14-bit codes for AFG3000_3000X and
                // AWG4K, and 12-bit low-byte-first codes from AfgFormat for the rest.
                if (family == (int)InstrumentId.AFG3XX || family == (int)InstrumentId.AWG4K || family == (int)InstrumentId.AFG3000_3000X)
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
                    if (retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    byte[] byteWaveFileName1 = new byte[_tmpBuf.Length + 1];
                    byteWaveFileName1 = Encoding.ASCII.GetBytes(_tmpBuf);
                    retVal = viWrite(m_nviAWGSession, byteWaveFileName1, (uint)_tmpBuf.Length, ref nRetCnt);
                    if ((int)retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }

                    System.Threading.Thread.Sleep(2000);
                    buffer1[2] = 0x00;

                    // The loop stops early once the cancel flag is set. i counts from 1, so
                    // p_WfmData[i - 1] is the current point.
                    for (i = 1; (i <= p_nSize) && (GetCancelState() == false); i++)
                    {
                        data = p_WfmData[i - 1];
                        if (family == (int)InstrumentId.AFG3000_3000X || family == (int)InstrumentId.AWG4K)
                        {
                            Afg3KFormat(data, ref buffer1);
                        }
                        else
                        {
                            AfgFormat(data, ref buffer1);
                        }
                        // END goes back on just before the final point's write, so that write ends
                        // the block.
                        if (i == p_nSize)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        }
                        retVal = viWrite(m_nviAWGSession, buffer1, 2, ref nRetCnt);
                        if (retVal != 0)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                            return m_nFAIL;
                        }
                        tCumulative += 2;
                        FireFileTransfer(tCumulative);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }
                    }
                    bWait = false;

                    if (GetCancelState() == true)
                    {
                        SetCancelState(false);
                        return 0;
                    }
                    // Polls QueryOPC every 200 ms on every interface until it reports true.
                    do
                    {
                        retVal = QueryOPC(ref bWait);
                        System.Threading.Thread.Sleep(200);
                    }
                    while (bWait == false);
                }
                System.Threading.Thread.Sleep(500);
                return 0;
            }
            catch
            {
                Trace.WriteLine("WriteToAFG_EMEM2 exception");
                return m_nFail;
            }
        }
        #endregion WriteToAFG_EMEM2_Temp

        #region ReadFileScopeAFG_EMEM_To_PC

        public override uint ReadFileScopeAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath, short l_nCh, bool has2EMEM)
        {
            // Scope variant: queries the scope generator's EMEM as 4-byte floats and saves a CSV
            // through the shared reader.
            return ReadFileAFG_EMEM_To_PC_Shared(p_strFileName, p_sLocalListVFilePath, l_nCh, has2EMEM, true);
        }
        #endregion ReadFileScopeAFG_EMEM_To_PC

        #region ReadFileAFG_EMEM_To_PC
        /// <summary>
        /// Reads the EMEM data of the instrument and saves it as a file on the PC
        /// </summary>
        /// <param name="p_strFileName">The destination file name (PC) </param>
        /// <param name="p_sLocalListVFilePath">The destination folder (PC) </param>
        /// <param name="l_nCh">To read the data of the selected channel </param>
        /// <param name="has2EMEM">To read from the EMEM of the selected channel or from EMEM</param>
        /// <returns>0 - Success (File has been read from instrument)</returns>
        /// <returns>m_nFail - Fail (File has not been read from instrument)</returns>
        public override uint ReadFileAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath, short l_nCh, bool has2EMEM)
        {
            // Generator variant: reads 2-byte codes and saves a waveform file through the shared
            // reader.
            return ReadFileAFG_EMEM_To_PC_Shared(p_strFileName, p_sLocalListVFilePath, l_nCh, has2EMEM, false);
        }
        #endregion ReadFileAFG_EMEM_To_PC

        #region ReadFileAFG_EMEM_To_PC (shared)
        /// <summary>
        /// Reads the EMEM data of the instrument and saves it as a file on the PC
        /// </summary>
        /// <param name="p_strFileName">The destination file name (PC) </param>
        /// <param name="p_sLocalListVFilePath">The destination folder (PC) </param>
        /// <param name="l_nCh">To read the data of the selected channel </param>
        /// <param name="has2EMEM">To read from the EMEM of the selected channel or from EMEM</param>
        /// <param name="isScopeAfg">True to read the generator EMEM of a scope and save it as CSV</param>
        /// <returns>0 - Success (File has been read from instrument)</returns>
        /// <returns>m_nFail - Fail (File has not been read from instrument)</returns>
        private uint ReadFileAFG_EMEM_To_PC_Shared(string p_strFileName, string p_sLocalListVFilePath, short l_nCh, bool has2EMEM, bool isScopeAfg)
        {
            uint nRetVal = m_nFail;
            // Sentinel result; a save that returns this same value is treated as failure.
            const int INVALID_HANDLE_VALUE = 47710;
            int result = INVALID_HANDLE_VALUE;
            uint nRetCnt = 0;
            uint totalCnt = 0;
            string sCmd = "";
            byte[] bArray;
            byte[] readBuffDest = new byte[m_nBUFFERSIZE];
            byte[] sBuf1 = new byte[1];
            ArrayList listArray = new ArrayList();

            INFO_WFM2 wavInfo;
            wavInfo = new INFO_WFM2();
            double[] pfData = null;
            long size = 0;
            ushort[] pwThumbnail;
            double dbAmp = 0.5;
            double dbOff = 0;
            try
            {
                // An empty destination folder fails before anything is sent to the instrument.
                if (p_sLocalListVFilePath == "")
                {
                    return (m_nFail);
                }
                int nInstrIndex = CheckAWGSeries_NEW();

                StringBuilder szWfmFile = new System.Text.StringBuilder(p_sLocalListVFilePath + "\\" + p_strFileName);

                // The scope query is used whatever the family. AFG3000_3000X reads ARBB<channel>;
                // other families read EMEM<channel> when has2EMEM is set, and EMEM otherwise.
                if (isScopeAfg)
                {
                    sCmd = ":AFG:ARB:EMEM:POINTS:ENCDG BINARY;:AFG:ARB:EMEM:POINTS?";
                }
                else if (nInstrIndex == (int)InstrumentId.AFG3000_3000X)
                {
                    if (has2EMEM == true)
                    {
                        sCmd = "Trace:Data? ARBB" + l_nCh;
                    }
                    else
                        sCmd = "Trace:Data? EMEM";
                }
                else
                {
                    if (has2EMEM == true)
                    {
                        sCmd = "Trace:Data? EMEM" + l_nCh;
                    }
                    else
                    {
                        sCmd = "Trace:Data? EMEM";
                    }
                }

                bArray = new byte[sCmd.Length];
                AssignByteArray(sCmd, ref bArray);
                nRetVal = Write(bArray);

                if (nRetVal != 0)
                {
                    return m_nFail;
                }

                uint nLen;
                long nDataBytes = 0;
                long len2 = 0;
                string str1 = "";
                byte[] readArray;
                //Retrieve 1st bype=># char
                if (GetCancelState() == true)
                {
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                    return (0);
                }
                // The reply is parsed byte by byte. The first byte must be '#' (0x23), or the read
                // fails.
                nRetVal = viRead(m_nviAWGSession, readBuffDest, 1, ref nRetCnt);
                if (nRetVal >= 0)
                {

                    if (readBuffDest[0] == 0x23)
                    {
                        if (GetCancelState() == true)
                        {
                            nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                            nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                            return (0);
                        }
                        // The next byte is one ASCII digit giving how many length digits follow.
                        nRetVal = viRead(m_nviAWGSession, readBuffDest, 1, ref nRetCnt);
                        if (nRetVal >= 0)
                        {
                            ConvertByteArrayToString(ref str1, readBuffDest);

                            // For example, the reply "#520000..." gives nLen 5, and then a 5-byte
                            // read yields 20000 data bytes.
                            nLen = Convert.ToUInt32(str1);
                            //Retrieve file size
                            if (GetCancelState() == true)
                            {
                                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                                return (0);
                            }
                            nRetVal = viRead(m_nviAWGSession, readBuffDest, nLen, ref nRetCnt);
                            if (nRetVal >= 0)
                            {
                                ConvertByteArrayToString(ref str1, readBuffDest);

                                len2 = Convert.ToInt64(str1);
                                nDataBytes = len2;
                                readArray = new byte[nDataBytes];
                            }
                            else
                            {
                                return (m_nFail);
                            }
                        }
                        else
                        {
                            return (m_nFail);
                        }
                    }
                    else
                    {
                        return (m_nFail);
                    }
                }
                else
                {
                    return (m_nFail);
                }

                if (GetCancelState() == true)
                {
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                    return (0);
                }
                // The terminator is disabled so that payload bytes equal to a line feed don't end
                // the binary read early.
                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, false);

                uint nBytesRead = 0;

                // The payload is taken in one viRead. Zero bytes read restores the terminator and
                // fails.
                nRetVal = viRead(m_nviAWGSession, readArray, (uint)nDataBytes, ref nBytesRead);
                if (nBytesRead == 0)
                {
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                    return (m_nFail);
                }

                totalCnt += nBytesRead;
                FireFileTransfer(totalCnt);//ScopeApp file transfer progress update
                // With the terminator back on, one more byte is read to consume what follows the
                // block.
                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                viRead(m_nviAWGSession, sBuf1, 1, ref nRetCnt);

                if (GetCancelState() == true)
                {
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                    nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                }

                if (nRetVal < 0)
                {
                    return (nRetVal);
                }

                // Scope data is 4 bytes per point and generator data 2 bytes. So 20000 bytes give
                // 5000 scope points or 10000 generator points.
                if (isScopeAfg)
                {
                    size = nDataBytes / 4; // long32 divide - size>=0
                }
                else
                {
                    size = nDataBytes / 2; // long32 divide - size>=0
                }

                wavInfo.lSize = size;
                wavInfo.dblClock = 0;
                wavInfo.lDataBit = 0;
                pfData = new double[size];

                if (isScopeAfg)
                {
                    Convert_byte_to_float_scope_afg(readArray, (int)nDataBytes, ref pfData);

                    String dblClockStr = "";
                    String dbAmpStr = "", dbOffStr = "";

                    // The clock comes from the channel's CW frequency query; if that query fails
                    // it stays 0.
                    if (GetAFGFreq(l_nCh, ref dblClockStr, "CW") == true)
                    {
                        wavInfo.dblClock = Convert.ToDouble(dblClockStr);
                    }

                    dbAmp = 0.5;
                    dbOff = 0.0;

                    // Amplitude and offset replace the 0.5 and 0.0 defaults only when both queries
                    // succeed.
                    if (GetVoltage(l_nCh, ref dbAmpStr) == true)
                    {
                        if (GetOffset(l_nCh, ref dbOffStr) == true)
                        {
                            dbAmp = Convert.ToDouble(dbAmpStr);
                            dbOff = Convert.ToDouble(dbOffStr);
                        }
                    }

                    result = arbSaveScopeCsvWfmData(szWfmFile, ref wavInfo, pfData, dbAmp, dbOff);
                }
                else
                {
                    Convert_byte_to_float(readArray, (int)nDataBytes, ref pfData);
                    pwThumbnail = new ushort[pfData.Length];
                    // The thumbnail array is created at the point count and passed unfilled.
                    result = arbSave3000WfmData(szWfmFile, ref wavInfo, pfData, pwThumbnail);
                }

                if (result == INVALID_HANDLE_VALUE)
                {
                    return (m_nFail);
                }

                // Restores line feed as the enabled terminator, so later reads of text replies end
                // normally.
                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);

                return (0);
            }

            catch
            {
                Trace.WriteLine("ReadFileAFG_EMEM_To_PC exception in ArbVisa");
                // The exception path also restores the terminator settings before returning
                // failure.
                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, (long)10);
                nRetVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                return (m_nFail);
            }
        }
        #endregion ReadFileAFG_EMEM_To_PC (shared)

        #region Convert_byte_to_float_scope_afg
        private void Convert_byte_to_float_scope_afg(byte[] p_byteRdBuf, int p_nDataSize, ref double[] p_dbWavefmData)
        {
            int j = 0;
            try
            {
                if (p_byteRdBuf.Length <= 0)
                {
                    return;
                }

                // Reads one float per 4 bytes in machine order. A p_nDataSize that is not a
                // multiple of 4 makes the last ToSingle throw; that is logged and the earlier
                // points are kept.
                for (int i = 0; i < p_nDataSize; i = i + 4)
                {
                    p_dbWavefmData[j] = (double)(System.BitConverter.ToSingle(p_byteRdBuf, i));
                    j = j + 1;
                }
            }
            catch
            {
                Trace.WriteLine("Convert_byte_to_float exception in ArbVisa");
            }
        }
        #endregion Convert_byte_to_float_scope_afg

        #region Convert_byte_to_float
        private void Convert_byte_to_float(byte[] p_byteRdBuf, int p_nDataSize, ref double[] p_dbWavefmData)
        {
            double dbVal = 0.0;
            byte lByte, uByte;
            short r;
            int j = 0;

            try
            {
                if (p_byteRdBuf.Length <= 0)
                {
                    return;
                }



                for (int i = 0; i < p_nDataSize; i = i + 2)
                {


                    uByte = p_byteRdBuf[i];//UByte
                    lByte = p_byteRdBuf[i + 1];//LByte 
                    // Rebuilds each code high byte first, the layout BuildAwg3KBinaryWfm writes. A
                    // first byte of 0x80 or more makes the short negative.
                    r = (short)((uByte << 8) | (lByte));

                    // Inverse of the 14-bit mapping: code 0 gives -1.0, code 8191 gives 0.0 and
                    // code 16382 gives 1.0.
                    dbVal = ((float)r - 8191.0f) / 8191.0f;
                    p_dbWavefmData[j] = dbVal;
                    j = j + 1;
                }
            }
            catch
            {
                Trace.WriteLine("Convert_byte_to_float exception in ArbVisa");
            }
        }
        #endregion Convert_byte_To_float

        #region FillRdBuf
        /// <summary>
        /// To process the arraylist of data read form EMEM channel
        /// </summary>
        /// <param name="p_byteRdBuf">To store the read contents </param>
        /// <param name="p_bytArrList">Arraylist</param>
        private void FillRdBuf(ref byte[] p_byteRdBuf, System.Collections.ArrayList p_bytArrList)
        {
            int p_arrList_len = 0;
            int j = 0;
            byte[] bArr = null;
            int nSkip = 0;
            int p_byteRdBuf_len = 0;

            try
            {

                // Concatenates the listed byte arrays into p_byteRdBuf in order and skips empty
                // ones. The caller must size p_byteRdBuf; an overflow is logged and leaves it
                // partly filled.
                p_byteRdBuf_len = p_bytArrList.Count;
                if (p_byteRdBuf_len <= 0)
                {
                    return;
                }
                //fill the arraylist data into byte buffer
                for (int i = 0; i < p_byteRdBuf_len; i++)
                {
                    bArr = (byte[])p_bytArrList[i];

                    if (bArr.Length <= 0)
                    {
                        continue;
                    }
                    nSkip = 0;
                    // Only the first array carries the block header, so only it gets a header
                    // skip.
                    if (i == 0)
                    {
                        nSkip = GetNumOfDigitsToSkip(bArr);
                    }

                    while (nSkip < ((byte[])p_bytArrList[i]).Length)
                    {
                        p_byteRdBuf[j] = ((byte[])p_bytArrList[i])[nSkip];
                        j = j + 1;
                        nSkip = nSkip + 1;
                    }
                }


            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in FillRdBuf");
            }
        }


        /// <summary>To get the number of digits to be skipped using # value</summary>
        ///<param name="p_bytArrList">Byte arry buffer</param>
        private int GetNumOfDigitsToSkip(byte[] p_bytArrList)
        {
            int nSkipDigits = 0;

            int nSkip = 0;
            try
            {
                if (p_bytArrList.Length > 0)
                {
                    if (p_bytArrList[nSkip] == 0x23)
                    {
                        // Reads the raw byte after '#' and adds 2, then subtracts the code of '0'
                        // at the end. For example, "#5..." gives 0x35 + 2 - 48 = 7, which skips
                        // '#', '5' and 5 length digits. With no leading '#', the result is -48.
                        nSkipDigits = p_bytArrList[nSkip + 1];
                        nSkip = nSkip + (nSkipDigits + 2);
                    }

                }
            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in GetNumOfDigitsToSkip");
            }
            nSkip = nSkip - Convert.ToChar("0");

            return nSkip;
        }
        #endregion FillRdBuf


    }//End of class

}//End of namespace
