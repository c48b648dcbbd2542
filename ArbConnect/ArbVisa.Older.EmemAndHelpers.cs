/*
 * Converts waveform samples between doubles in the range -1 to 1 and 12-bit or 14-bit instrument
 * codes, and moves them to and from the instrument's edit memory over a VISA session as IEEE 488.2
 * definite-length blocks of the form #, digit count, byte count, data. On upload, a SCPI header is
 * sent with the END attribute off, the samples follow in encoded chunks, END is switched back on
 * just before the final write, and the operation-complete state is then polled. On download, the
 * block header is parsed byte by byte, the payload is read with the termination character
 * disabled, and the decoded samples are saved to a local file. The shared session, its SEND_END_EN
 * and TERMCHAR attributes and the cancel flag are the state these methods hand between one
 * another, so each exit path restores END and the termination character. The remaining helpers
 * parse header fields and convert between strings, digits and byte arrays.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.IO;

namespace ArbConnect
{
    public partial class ArbVisa : ArbConnect.ArbBase
    {
        /// <summary>
        /// Packs two marker streams into the low two bits of m_byteMarkerbuf for each of lSize
        /// samples, with marker 1 in bit 1 and marker 2 in bit 0. Marker 2 is used only when the
        /// instrument name is exactly "AWG2021"; otherwise it is forced to 0. For example m1=1,
        /// m2=1 gives 3, while m1=1 on another model gives 2. Any exception, such as a marker array
        /// shorter than lSize, is traced and swallowed, leaving the buffer filled only up to the
        /// failing index.
        /// </summary>
        private void setMarkerbit(INFO_WFM2 l_wfm, string p_sInstrName, int [] lMarker1 , int [] lMarker2 )
        {
            try
            {
                for (int i = 0; i < l_wfm.lSize; i++)
                {
                    int iMarker1;
                    int iMarker2;
					if (p_sInstrName == "AWG2021")
                    {
                        iMarker1 = lMarker1[i];
                        iMarker2 = lMarker2[i];
                    }
                    else
                    {
                        iMarker1 = lMarker1[i];
                        iMarker2 = 0;
                    }
                    int iMarker = (iMarker1 << 1) | (iMarker2);
                    m_byteMarkerbuf[i] = (byte)((iMarker) & 0x03);
                }
            }
			catch
			{
				Trace.WriteLine("Exception in setMarkerbit()");
			}
        }

        /// <summary>
        /// Maps one sample to a 12-bit code: (val + 1) * 2047, truncated by the cast and clamped to
        /// 0..0xFFE (4094). The result goes out low byte first: data[0] holds the low 8 bits and
        /// data[1] the top 4. For example, val 0 gives 2047 = 0x7FF, so data[0]=0xFF and
        /// data[1]=0x07; val 1 gives 0xFFE, and val -1 or below gives 0.
        /// </summary>
        private void AfgFormat(double val, ref byte[] data)
        {
            try
            {
                long ret = (long)((val + 1.0) * 2047);

                if (ret < 0)
                    ret = 0;
                else if (ret > 0xffe)
                    ret = 0xffe;

                data[0] = (byte)((ret) & 0xff);

                data[1] = (byte)((ret >> 8) & 0x0f);
            }
            catch
            {
                Trace.WriteLine("AfgFormat exception");
            }
        }

        /// <summary>
        /// Maps one sample to a 14-bit code: (val + 1) * 8191, clamped to 0..0x3FFE (16382). Unlike
        /// AfgFormat, this writes the high byte first: data[0] holds the top 6 bits and data[1] the
        /// low 8. For example, val 0 gives 8191 = 0x1FFF, so data[0]=0x1F and data[1]=0xFF.
        /// Convert_byte_to_float applies the inverse of this mapping.
        /// </summary>
        private void Afg3KFormat(double val, ref byte[] data)
        {
            try
            {
                long ret = (long)((val + 1.0) * 8191);

                
                if (ret < 0)
                    ret = 0;
                else if (ret > 0x3FFE)
                    ret = 0x3FFE;

                data[1] = (byte)((ret) & 0xff);

                data[0] = (byte)((ret >> 8) & 0x3f);
            }
            catch
            {
                Trace.WriteLine("Afg3kFormat exception");
            }
        }

        /// <summary>
        /// Encodes the inclusive sample range nStartPoint..nStopPoint with the same 14-bit,
        /// high-byte-first scheme as Afg3KFormat. Each sample goes to offset (index - nStartPoint)
        /// * 2, so szWfmBuf needs at least 2 * (nStopPoint - nStartPoint + 1) bytes. An index error
        /// is traced and swallowed, leaving the rest of the buffer unwritten.
        /// </summary>
        private void BuildAwg3KBinaryWfm(long nStartPoint, long nStopPoint, ref byte[] szWfmBuf, double[] lpData)
        {
            try
            {
                for (long lIndex = nStartPoint; lIndex <= nStopPoint; lIndex++)
                {
                    long ret = (long)((lpData[lIndex] + 1.0) * 8191);
                    if (ret < 0)
                        ret = 0;
                    else if (ret > 0x3FFE)
                        ret = 0x3FFE;
                    szWfmBuf[(lIndex - nStartPoint) * 2 + 1] = (byte)((ret) & 0xff);
                    szWfmBuf[(lIndex - nStartPoint) * 2] = (byte)((ret >> 8) & 0x3f);
                }
            }
            catch
            {
                Trace.WriteLine("BuildAwg3KBinaryWfm exception");
            }
        }

        /// <summary>
        /// Encodes the inclusive range with the 12-bit scale (0..0xFFE). Here the high nibble comes
        /// first at the even offset and the low byte follows, which is the reverse of AfgFormat's
        /// order. This method has no try/catch, so index errors propagate to the caller;
        /// WriteToAFG_EMEM2 catches them and returns failure.
        /// </summary>
        public void BuildAwgBinaryWfm(long nStartPoint, long nStopPoint, ref byte[] szWfmBuf, double[] lpData)
        {
            for (long lIndex = nStartPoint; lIndex <= nStopPoint; lIndex++)
            {
                long ret = (long)((lpData[lIndex] + 1.0) * 2047);
                if (ret > 0xffe)
                    ret = 0xffe;
                if (ret < 0)
                    ret = 0;
                szWfmBuf[(lIndex - nStartPoint) * 2 + 1] = (byte)((ret) & 0xff);
                szWfmBuf[(lIndex - nStartPoint) * 2] = (byte)((ret >> 8) & 0x0f);
            }
        }
        /// <summary>
        /// Uploads p_nSize samples as one definite-length block, for example "TRACE:DATA
        /// EMEM,#42000" followed by 2000 data bytes for 1000 samples. The work runs only when
        /// CheckAWGSeries_NEW reports series 2 or 3; for any other series the method just sleeps
        /// and returns 0. Series 3 gets the 14-bit encoding and other series the 12-bit one. Each
        /// early failure re-enables SEND_END_EN before returning, so the session is not left with
        /// END off.
        /// </summary>
        private uint WriteToAFG_EMEM2(double[] p_WfmData, long p_nSize)
        {
            int iAFGseries;
            bool p_bCompleted = false;
            uint retVal;
            uint l_nWrtCnt = 0;
            uint l_nTotalDatSize = 0;
            uint l_nDigitCnt = 0;
            byte[] l_cCommand_dest = new byte[3];
            string p_csCommand;
            p_csCommand = "TRACE:DATA EMEM,#";

            try
            {
                // Two bytes per sample; this count is what the header announces, so the chunks
                // sent below must add up to exactly this many bytes.
                l_nTotalDatSize = (uint)(2 * p_nSize);
                // Fills in how many decimal digits the byte count has, which is the single digit
                // that follows '#' in the block header.
                GetNumofDigitd(l_nTotalDatSize, ref l_nDigitCnt);
                p_csCommand = p_csCommand + l_nDigitCnt.ToString() + l_nTotalDatSize.ToString();
                iAFGseries = CheckAWGSeries_NEW();
                if ((iAFGseries == 2) || (iAFGseries == 3))
                {
                    // Turning END off keeps the header and all following chunks in one message;
                    // END is turned back on only before the final chunk.
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
                    if (retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    byte[] l_BufferCmd = new byte[((p_csCommand).Length) + 1];
                    l_BufferCmd = Encoding.ASCII.GetBytes(p_csCommand);
                    retVal = viWrite(m_nviAWGSession, l_BufferCmd, (uint)(p_csCommand).Length, ref l_nWrtCnt);
                    if (retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    System.Threading.Thread.Sleep(2000);
                    l_cCommand_dest[2] = 0;

                    long lDataSize;
                    lDataSize = p_nSize;
                    int nMaxDataSize = 1024;
                    long lDataStart;
                    long lstopDataSize;
                    long lLoopCnt;
                    uint RetCount = 0;
                    lDataStart = 0;

                    while (lDataSize > 0)
                    {
                        // Chunks are at most 1024 samples (2048 bytes). For 2500 samples the
                        // chunks are 1024, 1024 and 452, and RetCount reports 2048, 4096 and then
                        // 5000.
                        if (lDataSize > nMaxDataSize)
                            lLoopCnt = nMaxDataSize;
                        else
                            lLoopCnt = lDataSize;
                        RetCount += (uint)(lLoopCnt * 2);
                        // The buffer has one spare byte for the zero written below; that byte is
                        // not sent, because the write length is 2 * lLoopCnt.
                        byte[] l_cCommand_dest_temp = new byte[lLoopCnt * 2 + 1];
                        //Reduce data size unitl it becomes zero
                        lstopDataSize = lDataStart + lLoopCnt - 1;

                        // This is true only for the last chunk, so END is asserted on the last
                        // byte of the block and nowhere else.
                        if ((lDataSize - lLoopCnt) <= 0)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        }

                        lDataSize -= lLoopCnt;
                        //if we have completed all data issue a EOI
                        //Write the 2 byte binary values
                        if (iAFGseries != 3)
                        {
                            BuildAwgBinaryWfm(lDataStart, lstopDataSize, ref l_cCommand_dest_temp, p_WfmData);
                        }
                        else
                        {
                            BuildAwg3KBinaryWfm(lDataStart, lstopDataSize, ref l_cCommand_dest_temp, p_WfmData);
                        }

                        //Increment the start location of DataStartAPg;
                        lDataStart += lLoopCnt;
                        //Write a aextra Null char - Needed by Viwrite but not counted
                        l_cCommand_dest_temp[lLoopCnt * 2] = 0;
                        retVal = viWrite(m_nviAWGSession, l_cCommand_dest_temp, (uint)(2 * lLoopCnt), ref l_nWrtCnt);
                        if (retVal != 0)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                            return m_nFAIL;
                        }
                        // Reports the cumulative byte count, not the size of this chunk.
                        FireFileTransfer(RetCount);
                    }
                    p_bCompleted = false;
                    // Cancel is checked only after every chunk has been sent; a cancel clears the
                    // flag and reports success without waiting for completion.
                    if (GetCancelState() == true)
                    {
                        SetCancelState(false);
                        return 0;
                    }
                    // Interfaces whose name does not start with "USB" poll *OPC? every 200 ms, up
                    // to 1000 times (about 200 s). A USB interface skips the poll.
                    if (m_sInterfaceString.StartsWith("USB")==false)
                    {
                        int nOpcCnt = 0;
                        do
                        {
                            retVal = QueryOPC(ref p_bCompleted);
                            if (retVal != 0)
                            {
                                return m_nFAIL;
                            }
                            System.Threading.Thread.Sleep(200);
                            nOpcCnt++;
                        } while ((p_bCompleted == false) && (nOpcCnt < 1000));
                    }
                    else
                    {
                        p_bCompleted = true;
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

        /// <summary>
        /// Sends the same header as WriteToAFG_EMEM2, but writes each sample as its own 2-byte
        /// viWrite through AfgFormat or Afg3KFormat. Cancel is checked before every sample, and the
        /// operation-complete poll runs on every interface. For non-3 series the bytes go low-first
        /// here, whereas the chunked method writes high-first.
        /// </summary>
        private uint WriteToAFG_EMEM2_Temp(double[] p_WfmData, long p_nSize)
        {
            int iAFGseries;
            bool p_bCompleted = false;
            uint retVal;
            uint l_nWrtCnt = 0;
            uint l_nTotalDatSize = 0;
            uint l_nDigitCnt = 0;
            double pg_Data;
            byte[] l_cCommand_dest = new byte[3];
            string p_csCommand;
            uint l_nWrittenBytes = 0;
            p_csCommand = "TRACE:DATA EMEM,#";

            try
            {
                l_nTotalDatSize = (uint)(2 * p_nSize);
                GetNumofDigitd(l_nTotalDatSize, ref l_nDigitCnt);
                p_csCommand = p_csCommand + l_nDigitCnt.ToString() + l_nTotalDatSize.ToString();
                iAFGseries = CheckAWGSeries_NEW();
                if ((iAFGseries == 2) || (iAFGseries == 3))
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
                    if (retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    byte[] l_BufferCmd = new byte[(p_csCommand.Length) + 1];
                    l_BufferCmd = Encoding.ASCII.GetBytes(p_csCommand);
                    retVal = viWrite(m_nviAWGSession, l_BufferCmd, (uint)p_csCommand.Length, ref l_nWrtCnt);
                    if (retVal != 0)
                    {
                        viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    System.Threading.Thread.Sleep(2000);
                    l_cCommand_dest[2] = 0;
                    // i runs from 1 to p_nSize and reads sample i - 1, so i == p_nSize identifies
                    // the final sample.
                    for (int i = 1; i <= p_nSize; i++)
                    {
                        if (GetCancelState() == true)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                            break;
                        }
                        pg_Data = p_WfmData[i - 1];
                        if (iAFGseries != 3)
                        {
                            AfgFormat(pg_Data, ref l_cCommand_dest);
                        }
                        else
                        {
                            Afg3KFormat(pg_Data, ref l_cCommand_dest);
                        }
                        // If cancel breaks the loop earlier, END is turned back on in the cancel
                        // branch before leaving the loop.
                        if (i == p_nSize)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        }
                        retVal = viWrite(m_nviAWGSession, l_cCommand_dest, 2, ref l_nWrtCnt);
                        if (retVal != 0)
                        {
                            viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                            return m_nFAIL;
                        }
                        // Progress is counted in bytes, two per sample, to match the size
                        // announced in the header.
                        l_nWrittenBytes += 2;
                        FireFileTransfer(l_nWrittenBytes);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }
                    }
                    p_bCompleted = false;
                    if (GetCancelState() == true)
                    {
                        SetCancelState(false);
                        return 0;
                    }
                    // Polls operation complete up to 1000 times, 200 ms apart. A query failure
                    // returns failure without touching SEND_END_EN, which is already back on by
                    // this point.
                    int nOpcCnt = 0;
                    do
                    {
                        retVal = QueryOPC(ref p_bCompleted);
                        if (retVal != 0)
                        {
                            return m_nFAIL;
                        }
                        System.Threading.Thread.Sleep(200);
                        nOpcCnt++;
                    } while ((p_bCompleted == false) && (nOpcCnt < 1000));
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

		
        /// <summary>
        /// Queries the edit memory and parses the definite-length reply: a '#', one digit n, then n
        /// digits giving the byte count, then the data. The data is read with the termination
        /// character disabled, decoded as 14-bit samples and saved with arbSave3000WfmData to the
        /// folder plus file name. A cancel seen at any check returns 0 after restoring line feed as
        /// an enabled termination character; parse and read failures return m_nFail.
        /// </summary>
        public override uint ReadFileAFG_EMEM_To_PC(string p_strFileName, string p_sLocalListVFilePath)
        {
            uint retVal = m_nFail;
            // A save result equal to this starting value is treated as failure further down.
            int iRetVal = 47710;
            uint l_nRdCnt = 0;
            uint p_nTotalRdCntAll = 0;
            string p_csCommand = "";
            byte[] l_cCommand_dest=null;
            byte[] l_byteRD = new byte[m_nBUFFERSIZE];
            byte[] l_byte1Rd = new byte[1];
            ArrayList l_bytArrList = new ArrayList();
            INFO_WFM2 wfminfo = new INFO_WFM2();
            double[] l_dbWfmData = null;
            long l_nWfmLength = 0;
            
            try
            {
                // Only an empty folder string is rejected; the path is otherwise joined with a
                // backslash and not checked.
                if (p_sLocalListVFilePath == "")
                {
                    return m_nFail;
                }
                StringBuilder filepath = new StringBuilder(p_sLocalListVFilePath + @"\" + p_strFileName);
                p_csCommand = "Trace:Data? EMEMory";
                // The buffer holds the command characters only; AssignByteArray adds no
                // terminator, so no extra byte is sent.
                l_cCommand_dest = new byte[p_csCommand.Length];
                AssignByteArray(p_csCommand,ref l_cCommand_dest);

                retVal = Write(l_cCommand_dest);
                if (retVal != 0)
                {
                    return m_nFail;
                }
                
                long lHeaderLen = 0;
                long lDataLen = 0;
                string offset = "";

                if (GetCancelState() == true)
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                    return 0;
                }
                retVal = viRead(m_nviAWGSession, l_byteRD, 1, ref l_nRdCnt);
                if (retVal >= 0)
                {
                    if (l_byteRD[0] == '#')
                    {
                        if (GetCancelState() == true)
                        {
                            retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                            retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                            return 0;
                        }
                        // Each read lands at index 0 of the zero-filled buffer, and
                        // ConvertByteArrayToString stops at the first zero. For the reply
                        // "#42000", the buffer first holds "#", then "4" (4 length digits), then
                        // "2000", because each read is at least as long as the text before it.
                        retVal = viRead(m_nviAWGSession, l_byteRD, 1, ref l_nRdCnt);
                        if (retVal >= 0)
                        {
                            ConvertByteArrayToString(ref offset, l_byteRD);
                            lHeaderLen = Convert.ToInt64(offset);

                            if (GetCancelState() == true)
                            {
                                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                                return 0;
                            }
                            retVal = viRead(m_nviAWGSession, l_byteRD, (uint)lHeaderLen, ref l_nRdCnt);
                            if (retVal >= 0)
                            {
                                ConvertByteArrayToString(ref offset, l_byteRD);
                                lDataLen = Convert.ToInt64(offset); //Data Length +1
                                l_cCommand_dest = new byte[lDataLen];
                            }
                            else
                            {
                                return m_nFail;
                            }
                        }
                        else
                        {
                            return m_nFail;
                        }
                    }
                    else
                    {
                        return m_nFail;
                    }
                }
                else
                {
                    return m_nFail;
                }

                if (GetCancelState() == true)
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                    return 0;
                }
                // With the termination character enabled, a data byte equal to it would end the
                // read early, so it stays off for the binary payload.
                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, false);
                l_nRdCnt = 0;
                retVal = viRead(m_nviAWGSession, l_cCommand_dest, (uint)lDataLen, ref l_nRdCnt);
                // Only a read of zero bytes counts as failure; a shorter read still goes on to
                // conversion with the full length.
                if (l_nRdCnt == 0)
                {
                    viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                    return m_nFail;
                }
                p_nTotalRdCntAll += l_nRdCnt;
                FireFileTransfer(p_nTotalRdCntAll);
                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                // Consumes the single byte that follows the block, with termination re-enabled.
                viRead(m_nviAWGSession, l_byte1Rd, 1, ref l_nRdCnt);

                // A cancel here restores the attributes but does not return, so the data read so
                // far is still saved.
                if (GetCancelState() == true)
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                }
                if (retVal < 0)
                {
                    return retVal;
                }
                // Two bytes per sample, so 2000 bytes give 1000 samples.
                l_nWfmLength = lDataLen / 2;

                wfminfo.lSize = l_nWfmLength;
                wfminfo.dblClock = 0;
                wfminfo.lDataBit = 0;
                l_dbWfmData = new double[l_nWfmLength];

                Convert_byte_to_float(l_cCommand_dest, (int)lDataLen, ref l_dbWfmData);
                // The thumbnail buffer is passed all zeros.
                ushort[] ThumbnailBuffer = new ushort[l_dbWfmData.Length];

                iRetVal = arbSave3000WfmData(filepath, ref wfminfo, l_dbWfmData, ThumbnailBuffer);

                if (iRetVal == 47710)
                {
                    return m_nFail;
                }
                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                return 0;
            }
            catch
            {
                // Every failure path in the try body restores line feed as an enabled termination
                // character before returning.
                Trace.WriteLine("ReadFileAFG_EMEM_To_PC exception in ArbVisa");
                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR, 10);
                retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_TERMCHAR_EN, true);
                return m_nFail;
            }
        }

        /// <summary>
        /// Decodes big-endian 2-byte codes into doubles with (code - 8191) / 8191. For example,
        /// 0x1F 0xFF gives 8191 and so 0.0, 0x3F 0xFE gives 16382 and so 1.0, and 0x00 0x00 gives
        /// -1.0. An odd p_nDataSize or a short output array throws on the last access; the
        /// exception is traced and the samples decoded so far are kept.
        /// </summary>
        private void Convert_byte_to_float(byte[] p_byteRdBuf, int p_nDataSize, ref double[] p_dbWavefmData)
        {
            double value = 0.0;
            byte byte11;
            byte byte22;
            short testVal = 0;
            int l_noffst = 0;
            try
            {
                if (p_byteRdBuf.Length <= 0)
                {
                    return;
                }
                for (int i = 0; i < p_nDataSize; i += 2)
                {
                    byte11 = p_byteRdBuf[i];
                    byte22 = p_byteRdBuf[i + 1];

                    testVal = (short)(byte11 << 8 | byte22);
                    value = (testVal - 8191f) / 8191f;
                    p_dbWavefmData[l_noffst] = value;
                    l_noffst++;
                }
            }
            catch
            {
                Trace.WriteLine("Convert_byte_to_float exception in ArbVisa");
            }
        }

        /// <summary>
        /// Concatenates the byte arrays in the list into p_byteRdBuf in order. Only the first array
        /// has its leading block header skipped, through GetNumOfDigitsToSkip. The caller must size
        /// p_byteRdBuf for the total payload, since an overrun is caught, traced and leaves a
        /// partial copy.
        /// </summary>
        private void FillRdBuf(ref byte[] p_byteRdBuf, ArrayList p_bytArrList)
        {
            int i = 0;
            int nCount = 0;
            byte[] bystTmp = null;
            int j = 0;
            int Numcnt = 0;
            int nRdIndex = 0;
            try
            {
                Numcnt = p_bytArrList.Count;
                nCount = Numcnt;
                if (Numcnt <= 0)
                {
                    return;
                }

                for (i = 0; i < nCount; i++)
                {
                    bystTmp = (byte[])p_bytArrList[i];
                    if (bystTmp.Length > 0)
                    {
                        j = 0;
                        if (i == 0)    //i==0 we have to go the index i.e the next data . Packet #nxxxxFF11FFF22----> 1st packet (0,1,2)
                        {
                            j = GetNumOfDigitsToSkip(bystTmp);
                        }
                        //--i need to find the start of the buffer data
                        while (j < ((byte[])p_bytArrList[i]).Length)
                        {
                            p_byteRdBuf[nRdIndex] = ((byte[])p_bytArrList[i])[j];
                            nRdIndex = nRdIndex + 1;
                            j = j + 1;
                        }
                    }
                }
            }

            catch
            {
                Trace.WriteLine("Arbvisa exception in FillRdBuf");
            }
        }

        /// <summary>
        /// Returns the length of a "#n..." header, including the '#' and the digit n. The digit
        /// byte is used as its character code and the '0' offset is removed at the end. For
        /// "#42000…", the byte '4' (52) plus 2 gives 54, and 54 - 48 gives 6, the length of
        /// "#42000".
        /// </summary>
        private int GetNumOfDigitsToSkip(byte[] p_bytArrList)
        {
            int numOfdigits = 0;
            int Num = 0;
            try
            {
                if ((p_bytArrList.Length > 0) && (p_bytArrList[Num] == '#'))
                {
                    numOfdigits = (int)(p_bytArrList[Num + 1]);
                    Num = Num + (numOfdigits + 2);    //to search after # and numOfDigits
                }
            }

            catch
            {
                Trace.WriteLine("Arbvisa exception in GetNumOfDigitsToSkip");
            }

            Num = Num - Convert.ToChar("0");
            return Num;
        }

        /// <summary>
        /// Sends the first m_nCmdLen bytes of l_cCommand_dest as one message split over several
        /// viWrite calls, with END off until the end. The first write uses the caller's myWrtCnt.
        /// The second write sends 12 (the length of l_strEmemHdr) + l_nDigitCnt + 2 bytes, and
        /// later writes send 10000 bytes each. When fewer than 10000 bytes remain, the final
        /// fragment is sent with END on, followed by *WAI and an *OPC? poll.
        /// </summary>
        private uint WriteArb500(byte[] l_cCommand_dest, int myWrtCnt, uint l_nDigitCnt)
        {
            uint retVal;
            uint l_uWriteRetCnt = 0;
            byte[] wrtBuf = new byte[10000];
            int chkcnt = 0;
            int mychkcnt = 0;
            bool startFragment = false;
            bool lastFragment = false;
            bool opcCompleted = false;
            uint wrt = 0;
            uint fragCnt = 0;
            string l_strEmemHdr = "MAGIC 1000\r\n";

            int support_64bit_frag = l_strEmemHdr.Length;
            retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, false);
            if (retVal != 0)
            {
                return m_nFAIL;
            }
            // chk25 marks a command shorter than 10000 bytes. It holds off the last-fragment
            // branch until the second pass clears it at fragCnt == 1.
            bool chk25 = false;
            if (m_nCmdLen < 10000)
            {
                chk25 = true;
            }
            do
            {
                chkcnt = 0;
                // Trace for m_nCmdLen 25000, caller count 20 and 5 digits: the writes are 20, 19,
                // 10000 and 10000 bytes, and the remaining 4961 bytes go as the last fragment.
                if ((chk25 == false) && ((m_nCmdLen - wrt) < 10000))
                {
                    myWrtCnt = (int)(m_nCmdLen - wrt);
                    startFragment = false;
                    lastFragment = true;
                }

                if (fragCnt == 1)
                {
                    chk25 = false;
                    myWrtCnt = support_64bit_frag + (int)l_nDigitCnt + 2;   //for fragstart string: TRACE:DATA"EMEM",#xxxxx,
                }
                if (startFragment == true && fragCnt > 1)   //startFragment = true will ensure it goes one time for each loop fragCnt != 1; 
                {
                    myWrtCnt = 10000;
                }
                // mychkcnt is the position in the source and carries across fragments, while
                // chkcnt restarts at 0 for each fragment. Positions past m_nCmdLen are left as
                // they were in wrtBuf.
                while ((chkcnt < myWrtCnt))
                {
                    if (chkcnt < 10000)
                    {
                        if (mychkcnt < m_nCmdLen)
                        {
                            wrtBuf[chkcnt] = l_cCommand_dest[mychkcnt];
                        }
                    }
                    chkcnt++;
                    mychkcnt++;

                }
                if (lastFragment == true)
                {
                    // The final byte sent is forced to a line feed, overwriting whatever data byte
                    // was there.
                    if (wrtBuf[chkcnt - 1] != '\n')
                    {
                        wrtBuf[chkcnt - 1] = (byte)'\n';
                    }
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true); //this is just renabling it again
                    retVal = viWrite(m_nviAWGSession, wrtBuf, (uint)myWrtCnt, ref l_uWriteRetCnt);

                    if (retVal != 0)
                    {
                        retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;
                    }
                    wrt = wrt + l_uWriteRetCnt;
                    FireFileTransfer(wrt);
                    int i = 0;
                    do
                    {
                        retVal = WaitAI();
                        i++;
                    } while ((retVal != 0) && (i < 1000));
                    opcCompleted = false;
                    i = 0;
                    do
                    {
                        retVal = QueryOPC(ref opcCompleted);
                        i++;
                        if (retVal != 0)
                        {
                            retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                            break;
                        }
                    } while ((opcCompleted == false) && (i < 1000));
                    if (retVal != 0)
                    {
                        return m_nFAIL;
                    }
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                    return 0;
                }
                retVal = viWrite(m_nviAWGSession, wrtBuf, (uint)myWrtCnt, ref l_uWriteRetCnt);

                fragCnt = fragCnt + 1;
                startFragment = true;
                if (retVal != 0)
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                    return m_nFAIL;
                }
                wrt = wrt + l_uWriteRetCnt;
                FireFileTransfer(wrt);
                // This branch is reached when a non-final write has already covered the whole
                // command. It then sends a single byte 0x10 with END on to close the message.
                if (wrt >= m_nCmdLen)
                {
                    byte[] cwrt = new byte[2];
                    cwrt[1] = 0;
                    cwrt[0] = 0x10;
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                    retVal = viWrite(m_nviAWGSession, cwrt, 1, ref l_uWriteRetCnt);

                    if (retVal == 0)
                        break;
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                    return m_nFAIL;
                }
            } while (wrt < m_nCmdLen && (GetCancelState() == false));
            if (GetCancelState() == true)
            {
                SetCancelState(false);
            }
            // This poll has no retry limit and stops only on completion or on a query error.
            do
            {
                retVal = QueryOPC(ref opcCompleted);
            } while ((retVal == 0) && (opcCompleted == false));
            retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
            if (retVal != 0)
            {
                return m_nFAIL;
            }
            return 0;
        }

        /// <summary>
        /// The 5-byte buffer fits the 4 characters of "*WAI" plus the zero that
        /// ConvertStrToByteArray appends.
        /// </summary>
        private uint WaitAI()
        {
            byte[] buffer = new byte[5];

            string strcmd = "*WAI";
            ConvertStrToByteArray(strcmd, ref buffer);
            uint retVal = Write(buffer);
            if (retVal != 0)
            {
                return m_nFAIL;
            }
            return 0;
        }
        /// <summary>
        /// Builds an int from four bytes of m_cReadBuffDest at p_nIndex, each as two hex digits,
        /// then parses the joined text as hex.
        /// </summary>
        private bool GetDataOffsetFromFileHeader(ref int p_nVal, int p_nIndex)
        {
            int i = p_nIndex;
            string data = string.Empty;
            bool status = false;
            try
            {
                // Reads four bytes big-endian. For example, 00 00 01 F4 becomes "000001f4", which
                // is 500.
                for (; i < (p_nIndex + 4); i++)
                {
                    data = data + Convert.ToString(m_cReadBuffDest[i], 16).PadLeft(2, '0');
                }
                // Any exception, such as reading past m_cReadBuffDest, returns false and leaves
                // p_nVal unchanged.
                p_nVal = Convert.ToInt32(data, 16);
                status = true;
            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in GetDataOffsetFromHeader()");
            }
            return status;
        }

        /// <summary>
        /// Reads 8 header bytes from m_cReadBuffDest, reorders them into skledBuffer through
        /// OffsetSwapPhx, and reinterprets the result as a double. BinaryReader.ReadDouble reads
        /// IEEE 754 little-endian. The bytes make the round trip through Temp2.txt in the working
        /// directory, which is deleted before writing, after reading and in the catch block. On
        /// failure the method returns false and p_nVal is unchanged.
        /// </summary>
        private bool GetAmpOROffsetFromFileHeader(ref double p_nVal, int p_nIndex)
        {
            int i = p_nIndex;
            int j = 0;
            string data = string.Empty;
            bool status = false;
            byte[] Amplitude = new byte[8];
            try
            {
                while (i < (p_nIndex + 8))
                {
                    Amplitude[j] = m_cReadBuffDest[i];
                    i++;
                    j++;
                }
                byte[] skledBuffer = new byte[8];
                OffsetSwapPhx(skledBuffer, Amplitude, 0, 8);
                if (System.IO.File.Exists("Temp2.txt") == true)
                {
                    System.IO.File.Delete("Temp2.txt");

                }
                System.IO.FileStream fileTemp = new System.IO.FileStream("Temp2.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.BinaryWriter binWrite = new System.IO.BinaryWriter(fileTemp);
                binWrite.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                binWrite.Write(skledBuffer);
                fileTemp.Close();
                fileTemp = new System.IO.FileStream("Temp2.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binRead = new System.IO.BinaryReader(fileTemp);
                binRead.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                p_nVal = binRead.ReadDouble();
                binRead.Close();
                fileTemp.Close();
                if (System.IO.File.Exists("Temp2.txt") == true)
                {
                    System.IO.File.Delete("Temp2.txt");

                }
                status = true;
            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in GetAmpOROffsetFromFileHeader()");
                if (System.IO.File.Exists("Temp2.txt") == true)
                {
                    System.IO.File.Delete("Temp2.txt");

                }
            }
            return status;
        }

        /// <summary>
        /// Works the same way as GetAmpOROffsetFromFileHeader but uses Temp1.txt, so each of the
        /// two methods uses its own temporary file.
        /// </summary>
        private bool GetClockFromFileHeader(ref double p_nVal, int p_nIndex)
        {
            int i = p_nIndex;
            int j = 0;
            string data = string.Empty;
            bool status = false;
            byte[] Amplitude = new byte[8];
            try
            {
                while (i < (p_nIndex + 8))
                {
                    Amplitude[j] = m_cReadBuffDest[i];
                    i++;
                    j++;
                }
                byte[] skledBuffer = new byte[8];
                OffsetSwapPhx(skledBuffer, Amplitude, 0, 8);
                if (System.IO.File.Exists("Temp1.txt") == true)
                {
                    System.IO.File.Delete("Temp1.txt");

                }
                System.IO.FileStream fileTemp = new System.IO.FileStream("Temp1.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.BinaryWriter binWrite = new System.IO.BinaryWriter(fileTemp);
                binWrite.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                binWrite.Write(skledBuffer);
                fileTemp.Close();
                fileTemp = new System.IO.FileStream("Temp1.txt", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binRead = new System.IO.BinaryReader(fileTemp);
                binRead.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                p_nVal = binRead.ReadDouble();
                binRead.Close();
                fileTemp.Close();
                if (System.IO.File.Exists("Temp1.txt") == true)
                {
                    System.IO.File.Delete("Temp1.txt");

                }
                status = true;
            }
            catch
            {
                Trace.WriteLine("Arbvisa exception in GetDataOffsetFromHeader()");
                if (System.IO.File.Exists("Temp1.txt") == true)
                {
                    System.IO.File.Delete("Temp1.txt");

                }
            }
            return status;
        }
        /// <summary>
        /// Sends MMEM:SAVE with the name in double quotes, and any quotes inside the name are
        /// doubled as SCPI string syntax requires. The 100-byte buffer limits the command to 99
        /// characters plus the terminator; anything longer throws out of ConvertStrToByteArray, and
        /// nothing here catches it. After sending, it retries *WAI, then polls *OPC? up to 1000
        /// times with no delay, and finally clears the session. The method returns 0 even if the
        /// poll failed.
        /// </summary>
        private uint SaveFileToDestn(string p_strFileName)
        {
            uint retVal = m_nFail;
            bool p_bCompleted = false;
            string myCmd = string.Empty;

            if (p_strFileName == "")
            {
                return m_nFAIL;
            }
            byte[] l_cCommand_dest = new byte[100];
            myCmd = "MMEM:SAVE \"" + p_strFileName.Replace("\"", "\"\"") + "\"";
            ConvertStrToByteArray(myCmd, ref l_cCommand_dest);
            retVal = Write(l_cCommand_dest);
            if (retVal != 0)
            {
                return m_nFAIL;
            }
            int i = 0;
            do
            {
                retVal = WaitAI();
                i++;
            } while ((retVal != 0) && (i < 1000));
            i = 0;
            p_bCompleted = false;
            do
            {
                retVal = QueryOPC(ref p_bCompleted);
                if (retVal != 0)
                {
                    retVal = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                    break;
                }
                i++;
            } while ((p_bCompleted == false) && (i < 1000));
            viClear(m_nviAWGSession); // This is been done to clear the queue
            return 0;
        }


        private void ConvertWFMdataToAFGScale(uint l_nDataSize)
        {
            long ret = 0;
            for (int i = 0; i < l_nDataSize; i++)
            {
                ret = (long)((m_cReadBuffDest[i] + 1.0) * 2047);

                if (ret < 0)
                    ret = 0;
                else if (ret > 0xffe)
                    ret = 0xffe;

            }

        }
        /// <summary>
        /// Reads consecutive ASCII digits from m_cReadBuffDest starting at p_nOffset and stopping
        /// at m_nTotalBufferSize. It returns their value and sets p_nDigitCnt to how many there
        /// were. For example, "2000," gives 2000 with 4 digits. With no digits it returns 0 and
        /// leaves p_nDigitCnt as it was; more digits than a uint can hold make Convert.ToUInt32
        /// throw.
        /// </summary>
        private uint GetFileDataSize(uint p_nOffset, ref uint p_nDigitCnt)
        {
            string l_strTemp = "";
            uint l_nDigitCnt = 0;
            uint l_dwFileSize = 0;

            while (p_nOffset < m_nTotalBufferSize && (Convert.ToChar(m_cReadBuffDest[p_nOffset]) >= '0' && Convert.ToChar(m_cReadBuffDest[p_nOffset]) <= '9'))
            {
                l_strTemp += Convert.ToChar(m_cReadBuffDest[p_nOffset]);
                l_nDigitCnt++;
                p_nOffset++;
            }

            if (l_strTemp == "")
            {
                return 0;
            }
            l_dwFileSize = Convert.ToUInt32(l_strTemp);
            p_nDigitCnt = l_nDigitCnt;

            return l_dwFileSize;
        }
        /// <summary>
        /// Counts decimal digits by writing the number's ASCII text into a zeroed buffer and
        /// scanning until the first non-digit; for example, 2000 gives 4. The scan depends on the
        /// byte after the last digit being zero. m_nFileDataSizeDigits must therefore exceed the
        /// digit count, or the scan indexes past the end.
        /// </summary>
        private void GetNumofDigitd(uint p_nTotalDataSize, ref uint p_nDigitCnt)
        {
            uint l_nNumCnt = 0;
            uint l_nDigitCnt = 0;
            byte[] l_cTempBuffer = new byte[m_nFileDataSizeDigits];

            ConvertIntToByteArray(p_nTotalDataSize, ref l_cTempBuffer, 0);

            while (Convert.ToChar(l_cTempBuffer[l_nNumCnt]) >= '0' && Convert.ToChar(l_cTempBuffer[l_nNumCnt]) <= '9')
            {
                l_nDigitCnt++;
                l_nNumCnt++;
            }
            p_nDigitCnt = l_nDigitCnt;
        }

        /// <summary>
        /// Linear search from p_nOffset. It returns p_cReadBuffDest.Length when the byte is not
        /// found, so callers must compare the result against the length.
        /// </summary>
        private uint GetIndex(uint p_nOffset, byte[] p_cReadBuffDest, byte p_byte)
        {
            uint m_nBuffoffset = p_nOffset;
            while (m_nBuffoffset < p_cReadBuffDest.Length && (p_byte != p_cReadBuffDest[m_nBuffoffset]))
            {
                m_nBuffoffset++;
            }
            return m_nBuffoffset;
        }

        /// <summary>
        /// Writes the decimal text of p_number as ASCII bytes. The same index i is used for the
        /// string and for the array, so a non-zero p_noffst skips leading digits instead of
        /// shifting where they land. Callers here pass 0.
        /// </summary>
        private void ConvertIntToByteArray(uint p_number, ref byte[] p_bytearray, int p_noffst)
        {
            string l_strnumber = Convert.ToString(p_number);
            int i = p_noffst;
            int Total = l_strnumber.Length;
            while (l_strnumber[i] >= '0' && l_strnumber[i] <= '9')
            {
                p_bytearray[i] = Convert.ToByte(l_strnumber[i]);
                i++;
                if (i >= Total)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Parses the run of ASCII digits that starts at p_noffst; for example, "123\n" gives 123.
        /// If the first byte is not a digit, p_number stays 0. A run too long for an int makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void ConvertByteArrayToInt(ref int p_number, byte[] p_bytearray, int p_noffst)
        {

            string value = string.Empty;
            int underCnt = p_noffst;
            int totalbyteCnt = p_bytearray.GetLength(0);
            p_number = 0;

            while ((p_bytearray[underCnt] >= 0x30) && (p_bytearray[underCnt] <= 0x39))
            {
                if (p_bytearray[underCnt] == 0x0A)
                {
                    break;
                }
                value += Convert.ToString(p_bytearray[underCnt] - 48);
                underCnt++;
                if (underCnt >= totalbyteCnt)
                {
                    break;
                }
            }
            if (value != "")
            {
                p_number = Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Maps each byte to the char with the same code and stops at the first zero byte or at the
        /// end of the array.
        /// </summary>
        private void ConvertByteArrayToString(ref string p_str, byte[] p_bytearray)
        {
            string l_strTemp = "";
            int rdCnts = p_bytearray.GetLength(0);
            for (int i = 0; i < rdCnts; i++)
            {
                if (p_bytearray[i] == 0)
                {
                    break;
                }
                l_strTemp = l_strTemp + Convert.ToChar(p_bytearray[i]);
            }
            p_str = l_strTemp;
        }

        /// <summary>
        /// Copies each character as one byte and then writes a zero at index Length, so the array
        /// needs Length + 1 bytes. A character above 255 makes Convert.ToByte throw. An empty
        /// string writes nothing, not even the zero.
        /// </summary>
        private void ConvertStrToByteArray(string p_str, ref byte[] p_byteArray)
        {
            int underCnt = 0;
            int strCnt = p_str.Length;
            if (strCnt == 0)
            {
                return;
            }
            for (; underCnt <= (strCnt - 1); underCnt++)
            {
                p_byteArray[underCnt] = Convert.ToByte(p_str[underCnt]);
            }
            //The NULL is already accounted for
            p_byteArray[underCnt] = Convert.ToByte('\0');
        }

        /// <summary>
        /// Same copy as ConvertStrToByteArray without the trailing zero, so Length bytes are
        /// enough.
        /// </summary>
        private void ConvertStrToByteArray1(string p_str, ref byte[] p_byteArray)
        {
            int underCnt = 0;
            int strCnt = p_str.Length;
            if (strCnt == 0)
            {
                return;
            }
            for (; underCnt <= (strCnt - 1); underCnt++)
            {
                p_byteArray[underCnt] = Convert.ToByte(p_str[underCnt]);
            }
            //The NULL is already accounted for
        }
        public override void SetInstrumentName(ref string p_str)
        {
            m_strInstrName = p_str;
        }
        /// <summary>
        /// The connect event reports m_strInstrName as it stands now, so SetInstrumentName must run
        /// first for the event to carry the right name.
        /// </summary>
        public override void SetInterfaceName(ref string p_str)
        {
            m_sInterfaceString = p_str;
            FireInstrConnect(true, m_strInstrName);
        }

        public override void SetIgnoreviStatusFlag(bool p_bIgnoreviStatus)
        {
            m_bIgnoreviStatus = p_bIgnoreviStatus;
        }
        /// <summary>
        /// Copies characters as bytes with no terminator and no length check, so p_buf must hold at
        /// least p_str.Length bytes.
        /// </summary>
        private void AssignByteArray(string p_str, ref byte[] p_buf)
        {
            for (int i = 0, strcnt = p_str.Length; i <= (strcnt - 1); i++)
            {
                p_buf[i] = Convert.ToByte(p_str[i]);
            }
        }

        private void FormatString(ref string p_str)
        {
            // Keeps only the text between the first and second commas; for example, "a,b,c"
            // becomes "b". With fewer than two commas the string is left unchanged.
            int FirstToken = p_str.IndexOf(",");
            if (FirstToken == -1)
            {
                return;
            }
            int secondToken = p_str.IndexOf(",", FirstToken + 1);
            if (secondToken == -1)
            {
                return;
            }
            int SearchSize = secondToken - (FirstToken + 1);
            p_str = p_str.Substring(FirstToken + 1, SearchSize);
        }

        /// <summary>
        /// Function to check if the file type is of .wfm or .pat or .csv or .txt or .equ
        /// if so return true else false
        /// </summary>
        /// <param name="p_strFileName"></param>
        /// <returns></returns>
        private bool WFMPATCSVTXTFilter(string p_strFileName)
        {
            int nPos = p_strFileName.LastIndexOf(".");
            if (nPos == -1)
            {
                return false;
            }
            int FileLen = p_strFileName.Length;
            // Only the text after the last dot is compared, ignoring case. "Data.WFM" matches, and
            // a name ending in a dot has an empty extension and does not match.
            p_strFileName = p_strFileName.ToLower();
            if (("wfm" == (p_strFileName.Substring(nPos + 1))) || ("pat" == (p_strFileName.Substring(nPos + 1))) || ("csv" == (p_strFileName.Substring(nPos + 1))) || ("txt" == (p_strFileName.Substring(nPos + 1))) || ("equ" == (p_strFileName.Substring(nPos + 1))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the integer before the first comma of an error reply; for example, "-222,…" gives
        /// -222. An empty string or one with no comma returns -1. A non-numeric prefix makes
        /// Convert.ToInt32 throw, and nothing here catches it.
        /// </summary>
        private int GetErrNum(string p_strErr)
        {
            int l_nToken = -1;
            if (p_strErr == "")
            {
                return -1;
            }
            l_nToken = p_strErr.IndexOf(",");
            if (l_nToken == -1)
            {
                return -1;
            }
            int l_strErrLen = p_strErr.Length;
            string l_strErrNum = "";
            l_strErrNum = p_strErr.Substring(0, l_nToken);
            return Convert.ToInt32(l_strErrNum);
        }
    }
}
