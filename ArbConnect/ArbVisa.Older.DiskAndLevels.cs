/*
 * Drives a waveform generator over a VISA session by building text commands, sending them with
 * Write and, for queries, reading the reply with Read and turning it into a string. It covers
 * mass-storage selection, directory changes and catalog listing, and amplitude, offset, sample
 * clock and marker levels. Most methods pick the command syntax from the series number returned by
 * CheckAWGSeries, which uses the values 2, 7 and 8. The amplitude and offset methods use
 * CheckAWGSeries_NEW instead, which uses a different numbering from 0 to 4. Queries always write
 * the command before reading, and several query paths call HeaderOff first so the reply holds only
 * the value. The floppy check raises m_bIgnoreviStatus around its reads and lowers it again
 * afterwards.
 */
using System;
using System.Text;

namespace ArbConnect
{
	public partial class ArbVisa:ArbBase
	{
		#region Local Methods

        #region Floppy Related Methods
        /// <summary>
        /// Returns true when the alternate storage answers. Series 2 counts any successful read of
        /// a disk directory query as present. Series 7 first selects "FLOP". Models 500 to 699 then
        /// confirm the selection through the error queue, and other models confirm it by reading
        /// the selection back. Every other series returns false without sending anything. On some
        /// negative outcomes the storage is switched back to "NVRam" (series 2) or "MAIN" (series
        /// 7).
        /// </summary>
        public override bool checkFloppyPresence()
        {
            string strCmd = "";
            string strReply = "";
            byte[] cmdBuffer = new byte[m_nBUFFERSIZE];
            uint nErr = 0;
            uint nBytesRead = 0;
            // Without an instrument name no command is sent.
            if (m_strInstrName == null)
            {
                return false;
            }
            // The series is read once and reused by both switches, so the command sent and the
            // handling of its reply always match.
            UInt32 nSeriesNumber = this.CheckAWGSeries();

            switch (nSeriesNumber)
            {
                case 2: // AWG5000 Series
                    strCmd = "DISK:DIR?";
                    // Replaces the m_nBUFFERSIZE buffer with a 10-byte one for the 9-character
                    // query; AssignByteArray fills it further down.
                    cmdBuffer = new byte[10];
                    break;
                case 7:
                    // For series 7 the selection command is written right here. The shared
                    // write/read section below only sends the follow-up query.
                    strCmd = "MMEM:MSIS \"FLOP\"";
                    byte[] msisCmd = new byte[strCmd.Length];
                    AssignByteArray(strCmd, ref msisCmd);
                    nErr = Write(msisCmd);
                    if (nErr != 0)
                    {
                        return false;
                    }
                    // WaitAI followed by a fixed 2000 ms pause gives the instrument time to finish
                    // switching storage before the next command.
                    nErr = WaitAI();
                    System.Threading.Thread.Sleep(2000);
                    if (m_nInstrModelNumber >= 500 && m_nInstrModelNumber < 700)// M8190
                    {
                        //M8190 floppy fix (sending "MMEM:MSIS"Floppy" doesn't gives error
                        //clearing the buffer before continuing so that the thread work fine.
                        string temp_strg = "*CLS";
                        // *CLS empties the status and error queue. The SYSTEM:ERROR? issued later
                        // can then only report errors caused by the storage selection and the
                        // catalog read.
                        byte[] temp_byteArrary1 = new byte[temp_strg.Length];
                        AssignByteArray(temp_strg, ref temp_byteArrary1);
                        nErr = Write(temp_byteArrary1);
                        if (nErr != 0)
                        {
                            return false;
                        }
                        // The catalog reply is read into catReply and never inspected. Only an
                        // error it may leave in the queue matters for the decision below.
                        temp_strg = "MMEM:CAT?";
                        byte[] temp_byteArray2 = new byte[temp_strg.Length];
                        byte[] catReply = new byte[100];
                        AssignByteArray(temp_strg, ref temp_byteArray2);
                        nErr = Write(temp_byteArray2);
                        if (nErr != 0)
                        {
                            return false;
                        }
                        // The flag is raised only for this one read and lowered again right after
                        // it.
                        m_bIgnoreviStatus = true;
                        SetIgnoreviStatusFlag(m_bIgnoreviStatus);
                        nErr = Read(ref catReply, m_nBUFFERSIZE, ref nBytesRead);
                        m_bIgnoreviStatus = false;
                        SetIgnoreviStatusFlag(m_bIgnoreviStatus);
                        //Clearing the buffer
                        viClear(m_nviAWGSession);//Clearing the buffer
                        temp_strg = "SYSTEM:ERROR?";
                        // The buffer is one byte longer than the command, and that last byte stays
                        // zero.
                        byte[] temp_byteArray3 = new byte[temp_strg.Length + 1];
                        for (int i = 0; i < temp_strg.Length + 1; i++)
                        {
                            temp_byteArray3[i] = 0;
                        }
                        AssignByteArray("SYSTEM:ERROR?", ref temp_byteArray3);
                        nErr = Write(temp_byteArray3);
                        if (nErr != 0)
                        {
                            return false;
                        }
                        byte[] temp_byteArray4 = new byte[100];
                        nErr = Read(ref temp_byteArray4, m_nBUFFERSIZE, ref nBytesRead);
                        if (nErr != 0)
                        {
                            return false;
                        }
                        string temp_strg1 = string.Empty;
                        ConvertByteArrayToString(ref temp_strg1, temp_byteArray4);
                        // GetErrNum extracts the error number from the reply. Zero is treated as
                        // "no error", so the floppy selection counts as accepted and the method
                        // returns true.
                        int temp_num1 = GetErrNum(temp_strg1);
                        if (temp_num1 == 0)
                        {
                            return true;
                        }
                        else
                        {
                            // A queued error switches storage back to "MAIN". The method returns
                            // false whatever this write returns.
                            temp_strg = "MMEM:MSIS \"MAIN\"";
                            byte[] temp_byteArray5 = new byte[temp_strg.Length];
                            AssignByteArray(temp_strg, ref temp_byteArray5);
                            nErr = Write(temp_byteArray5);
                            return false;
                        }
                    }
                    // Other series-7 models read the current selection back, and the second switch
                    // compares it.
                    strCmd = "MMEM:MSIS?";
                    break;
            }
            // Any series other than 2 and 7 reaches this point with strCmd still empty, so nothing
            // is queried.
            if (strCmd == "")
            {
                return false;
            }
            // For series 7 cmdBuffer is still the m_nBUFFERSIZE array created at the top.
            AssignByteArray(strCmd, ref cmdBuffer);
            nErr = Write(cmdBuffer);
            if (nErr != 0)
            {
                return false;
            }
            byte[] replyBuffer = new byte[m_nBUFFERSIZE];
            // The nErr from this read is what decides the series-2 result in the default branch
            // below.
            m_bIgnoreviStatus = true;
            SetIgnoreviStatusFlag(m_bIgnoreviStatus);
            nErr = Read(ref replyBuffer, m_nBUFFERSIZE, ref nBytesRead);
            m_bIgnoreviStatus = false;
            SetIgnoreviStatusFlag(m_bIgnoreviStatus);

            switch (nSeriesNumber)
            {
                case 7:
                    ConvertByteArrayToString(ref strReply, replyBuffer);
                    // The reply must have at least five characters. Characters 1 to 4 are compared
                    // and the first one is skipped, so a reply such as "\"FLOP\"" yields FLOP and
                    // the method returns true.
                    const Int32 j = 4;
                    if (strReply == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (strReply.Length >= j + 1)
                            strReply = strReply.Substring(1, j);
                        else
                            return false;
                    }
                    if (strReply == "FLOP")
                    {
                        return true;
                    }
                    else
                    {
                        //M8190 floppy fix (sending "MMEM:MSIS"Floppy" doesn't gives error
                        string temp_strg = "MMEM:MSIS \"MAIN\"";
                        byte[] temp_byteArray = new byte[temp_strg.Length];
                        AssignByteArray(temp_strg, ref temp_byteArray);
                        nErr = Write(temp_byteArray);
                        if (nErr != 0)
                        {
                            return false;
                        }
                    }
                    break;
                default:
                    // For series 2, a failed read means no disk: storage is switched to NVRam and
                    // the method returns false. A successful read returns true no matter what the
                    // reply says.
                    if (nErr != 0)
                    {

                        strCmd = "MMEM:MSIS \"NVRam\"";
                        byte[] nvramCmd = new byte[strCmd.Length];
                        AssignByteArray(strCmd, ref nvramCmd);
                        nErr = Write(nvramCmd);
                        return false;
                    }
                    return true;
            }
            // Reached only by series 7 when the readback was not FLOP and the write back to MAIN
            // succeeded.
            return false;
        }
        #endregion Floppy

        /// <summary>
        /// Selects the default mass storage for the series. Series 2 gets unquoted NVRam, series 7
        /// gets "MAIN" and series 8 gets "c:". Other series send nothing and still return true.
        /// False comes only from a failed write.
        /// </summary>
        public override bool SetDefaultMSISMain()
        {		
            UInt32 temp_nSeriesOpt = this.CheckAWGSeries();
            string temp_strg = string.Empty;
            uint result = 0;
            switch (temp_nSeriesOpt)
            {
                 case 2: // AWG5000 Series
                    temp_strg = "MMEM:MSIS NVRam";
                    byte[]  temp_byteArray1 = new byte[temp_strg.Length];
                    AssignByteArray(temp_strg, ref temp_byteArray1);
                    result = Write(temp_byteArray1);
                    if (result != 0)
                    {
                        return false;
                    }
                    break;
                case 7:
                    temp_strg = "MMEM:MSIS \"MAIN\"";
                    byte[] temp_byteArray2 = new byte[temp_strg.Length];
                    AssignByteArray(temp_strg, ref temp_byteArray2);
                    result = Write(temp_byteArray2);
                    if (result != 0)
                    {
                        return false;
                    }
                    break;
                case 8:
                    temp_strg = "MMEM:MSIS \"c:\"";
                    byte[] temp_byteArray4 = new byte[temp_strg.Length];
                    AssignByteArray(temp_strg, ref temp_byteArray4);
                    result = Write(temp_byteArray4);
                    if (result != 0)
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }
			return true;
        }

        /// <summary>
        /// Turns headers off so the reply carries only the storage name, then queries the current
        /// selection. The reply is returned as converted, without going through Trim. A header
        /// failure, a write or read error, or an exception all return an empty string.
        /// </summary>
        public override string GetDefaultMSIS()
        {
            #region Try
            try
            {
                if (this.HeaderOff() == false)
                {
                    return "";
                }
                uint err;
                string temp_strg = "MMEM:MSIS?";
                // The command buffer is one byte longer than the query text.
                byte[] temp_byteArray = new byte[temp_strg.Length + 1];
                int Size = temp_strg.Length;
                this.AssignByteArray(temp_strg, ref temp_byteArray);
                err = Write(temp_byteArray);
                if (err != 0)
                {
                    return "";
                }
                byte[] temp_byteArray_D = new byte[m_nBUFFERSIZE];
                uint temp_unt_bytesRead = 0;
                err = Read(ref temp_byteArray_D, m_nBUFFERSIZE, ref temp_unt_bytesRead);
                if (err != 0)
                {
                    return "";
                }
                string temp_CurrDir0 = "";
                ConvertByteArrayToString(ref temp_CurrDir0, temp_byteArray_D);
                return temp_CurrDir0;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetDefaultMSIS-ArbVisa.cs");
            }
            return "";
            #endregion Try
        }

        /// <summary>
        /// Sends the same directory query for every series and converts the reply into
        /// p_strDefaultDir. Returns 0 on success and m_nFAIL on a write or read error or an
        /// exception. On failure p_strDefaultDir is left as the caller passed it.
        /// </summary>
        public override uint GetDefaultDirectory(ref string p_strDefaultDir)
        {
            uint nerr = m_nFAIL;
            uint nBytesRead = 0;
            uint temp_nseriesOpt = m_nFAIL;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[m_nBUFFERSIZE];

            string temp_strg = "mmem:cdir?";

            try
            {
                this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                nerr = Write(lcl_cmd);
                if (nerr != 0)
                {
                    return m_nFAIL;
                }
                // The read asks for at most 200 bytes, even though the buffer holds m_nBUFFERSIZE.
                nerr = Read(ref lcl_result, 200,ref nBytesRead);
                if (nerr != 0)
                {
                    return m_nFAIL;
                }

                this.ConvertByteArrayToString(ref p_strDefaultDir,lcl_result);
                // temp_nseriesOpt carries only the return code here.
                temp_nseriesOpt = 0;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa exception in GetDefaultDirectory()");
                temp_nseriesOpt = m_nFAIL;
            }

            return temp_nseriesOpt;
        }

        /// <summary>
        /// Selects mass storage by name and returns 0 after a successful write or m_nFAIL after a
        /// failed one. The command form depends on the series.
        /// </summary>
        public override uint SetMSIS(string l_sRootDir)
        {
            uint nerr = m_nFAIL;
          
            string temp_strg = string.Empty;
             
            byte[] lcl_cmd = new byte[100];
             
            uint nseriesNum = CheckAWGSeries();
             
            uint nRV = m_nFail;
            try
            {
                switch (nseriesNum)
                {
                    case 7:
                    case 8:
                        // Series 7 and 8 send the name in quotes: for example "C:" becomes
                        // mmem:msis "C:".
                        temp_strg = "mmem:msis " + "\""+l_sRootDir+"\"";
                        this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                        nerr = Write(lcl_cmd);
                        if (nerr != 0)
                        {
                            return m_nFAIL;
                        }
                        nRV = 0;
                        break;
                #region Old 5k Related Code
                    case 2: //AWG5000 series
                        // Series 2 passes through only the exact, case-sensitive text DISK,
                        // unquoted. Any other value, including "disk", selects NVRAM.
                        if (l_sRootDir == "DISK")
                        {
                            temp_strg = "mmem:msis " + l_sRootDir;
                        }
                        else
                        {
                            temp_strg = "mmem:msis " + "NVRAM";
                        }
                        this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                        nerr = Write(lcl_cmd);
                        if (nerr != 0)
                        {
                            return m_nFAIL;
                        }
                        nRV = 0;
                        break;
                        #endregion
                    // Other series send nothing, and exceptions are only traced. In both cases the
                    // method returns nRV's initial value, m_nFail.
                    default:
                        break;
                }

            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception in SetMSIS()");
            }

            return nRV;

        }
    
        /// <summary>
        /// Sends a bare mmem:cdir whatever the series. Returns nerr: 0 after a successful write, or
        /// m_nFAIL after a write failure or an exception.
        /// </summary>
        public override uint SetDefaultDirToRoot()
        {

            uint nRV = m_nFAIL;
            uint nerr = m_nFAIL;

            try
            {
                nRV = 0;
                #region Config 7k
                {
                    byte[] lcl_cmd = new byte[100];
                    string temp_strg = "mmem:cdir";
                    this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                    nerr = Write(lcl_cmd);
                    if (nerr != 0)
                    {
                        return m_nFAIL;
                    }
                }
                #endregion
                nerr = 0;

            }
            catch
            {

                System.Diagnostics.Trace.WriteLine("ArbVisa exception in SetDefaultDirToRoot()");

                nerr = m_nFAIL;
            }
            return nerr;
        }



        /// <summary>
        /// Changes the instrument's current directory using the series-specific command. The result
        /// is nerr, which is 0 only when a write was made and succeeded. Unknown series and
        /// exceptions return m_nFAIL.
        /// </summary>
        public override uint ChDir(string p_strInstrFolderName)
        {

            uint nerr = m_nFAIL;
            uint nRV = m_nFAIL;


            uint nseriesNum = CheckAWGSeries();

            byte[] lcl_cmd = new byte[100];
            string temp_strg = string.Empty;
            try
            {

                switch (nseriesNum)
                {
                    case 7:
                        // RemoveAWGxxxxstrg drops the first four characters for series 7. For
                        // example "MAIN\\wave" becomes "\\wave" and is sent as mmem:cdir "\wave".
                        // A null path throws there and is caught below.
                        p_strInstrFolderName = RemoveAWGxxxxstrg(p_strInstrFolderName);
                        // A path that is empty after stripping, such as "MAIN", sends mmem:cdir
                        // with no argument.
                        if (p_strInstrFolderName == "")
                        {
                            temp_strg = temp_strg = "mmem:cdir";
                        }
                        else
                        {
                            temp_strg = "mmem:cdir " + "\"" + p_strInstrFolderName + "\"";
                        }
                        this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                        nerr = Write(lcl_cmd);
                        if (nerr != 0)
                        {
                            return m_nFAIL;
                        }
                        nRV = 0;
                        break;
                    case 8:
                        // Series 8 uses the folder name exactly as given, with no prefix
                        // stripping.
                        if (p_strInstrFolderName == "")
                        {
                            temp_strg = "mmem:cdir";
                        }
                        else
                        {
                            temp_strg = "mmem:cdir " + "\"" + p_strInstrFolderName + "\"";
                        }
                        this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                        nerr = Write(lcl_cmd);
                        if (nerr != 0)
                        {
                            return m_nFAIL;
                        }
                        nRV = 0;
                        break;
                    case 2: // AWG5000 Series
                        // Series 2 uses the same stripping helper, but with its own rules for
                        // four-character and five-character prefixes.
                        p_strInstrFolderName = RemoveAWGxxxxstrg(p_strInstrFolderName);
                        if (p_strInstrFolderName == "")
                        {
                            // When nothing is left after stripping, the command targets the root:
                            // disk:cdir "\".
                            temp_strg = temp_strg = "disk:cdir \"\\\"";
                        }
                        else
                        {
                            temp_strg = "disk:cdir " + "\"" + p_strInstrFolderName + "\"";
                        }
                        this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                        nerr = Write(lcl_cmd);
                        if (nerr != 0)
                        {
                            return m_nFAIL;
                        }
                        nRV = 0;
                        break;

                    default:
                        break;
                }
            }

            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa exception in ChDir()");
                nerr = m_nFAIL;
            }

            // nerr is still m_nFAIL for a series with no case, because no write happened.
            return nerr;


        }
   
        /// <summary>
        /// Writes the catalog query, then leaves reading and handling the reply to
        /// ReadAWGMemCatalog. The query has to be written first, because that read expects its
        /// reply. Returns 0 on success and m_nFAIL on any failure or exception.
        /// </summary>
        public override uint GetFileList(string p_strInstrName)
        {
            uint temp_padding = m_nFAIL;
            uint nerr = m_nFAIL;
            uint nseriesNum = this.CheckAWGSeries();
            try
            {
                byte[] temp_cmd = new byte[100];
                string temp_strg = "mmem:cat?";
                this.ConvertStrToByteArray(temp_strg, ref temp_cmd);
                nerr = Write(temp_cmd);
                if (nerr != 0)
                {
                    return m_nFAIL;
                }
                nerr = ReadAWGMemCatalog();
                if (nerr != 0)
                {
                    return m_nFAIL;
                }
                temp_padding = 0;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa exception in GetFileList()");
                temp_padding = m_nFAIL;
            }
            return temp_padding;
        }

        public override uint SetDISKDefaultDirToRoot2000(string p_strInstrFolderName)
        {
            uint nerr = m_nFAIL;
            uint temp_padding = m_nFAIL;
            try
            {

                string temp_strg = string.Empty;
                byte[] temp_cmd = new byte[100];
                // The command is always the root path, :disk:cdir "\", whatever folder name is
                // passed in.
                temp_strg = ":disk:cdir \"\\\"";
                this.ConvertStrToByteArray(temp_strg, ref temp_cmd);
                nerr = Write(temp_cmd);
                if (nerr != 0)
                {
                    return m_nFAIL;
                }
                temp_padding = 0;
            }
            catch
            {
             
                System.Diagnostics.Trace.WriteLine("ArbVisa exception in SetDiskDefaultDirToRoot()");
                temp_padding = m_nFAIL;
            }


            return temp_padding;
        }

        /// <summary>
        /// A state of 1 sends header on; any other value, including 0, sends header off. Returns 0
        /// on success and m_nFAIL on a write error or an exception.
        /// </summary>
        public override uint SetHeader2000(uint p_nState)
            {
                uint lcl_padding = m_nFAIL;
                uint temp_padding = m_nFAIL;
                try
                {

                    string temp_strg;
                    byte[] lcl_cmd = new byte[100];
            if (p_nState == 1)
            {
                        temp_strg = "header on";
                        }
            else
            {
                temp_strg = "header off";
                }
            this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
            lcl_padding = Write(lcl_cmd);
            if (lcl_padding != 0)
            {
                return m_nFAIL;
                    }
            temp_padding = 0;
                    }
catch
            {
              
                System.Diagnostics.Trace.WriteLine("ArbVisa exception in SetHeader2000()");
                temp_padding = m_nFAIL;
            }

            return temp_padding;
        }
        #endregion Local Methods
        #region private methods

        /// <summary>
        /// Removes the leading drive prefix from the specified path.
        /// </summary>
        private string RemoveAWGxxxxstrg(string p_path)
        {
            // The series is looked up again on every call, not passed in by the caller.
            UInt32 nSeriesNumber = this.CheckAWGSeries();
            // An empty path comes back unchanged. A null path passes this check and throws at
            // Length.
            if (p_path == "")
            {
                return p_path;
            }
            int lcl_len = p_path.Length;
            // Paths shorter than four characters, such as "ab", are returned as they are.
            if (lcl_len < 4)
            {
                return p_path;
            }
            switch (nSeriesNumber)
            {
                case 2:
                    {
                        // For series 2, a case-insensitive DISK prefix is cut off, so "disk\\x"
                        // becomes "\\x".
                        string lcl_strdr = p_path.Substring(0, 4);
                        if (lcl_strdr.ToUpper().CompareTo("DISK") == 0)
                        {
                            return p_path.Substring(4, (lcl_len - 4));
                        }
                        else
                        {
                            // Any other prefix removes five characters, so "ABCDE\\x" becomes
                            // "\\x". A four-character path that is not DISK falls through and is
                            // returned unchanged.
                            if (lcl_len >= 5)
                            {
                                return p_path.Substring((4 + 1), (lcl_len - (4 + 1)));
                            }
                            break;
                        }
                    }

                case 7:
                    // For series 7 the first four characters are always removed, so "MAIN" becomes
                    // "" and "MAIN\\x" becomes "\\x".
                    return p_path.Substring(4, (lcl_len - 4));

                default:
                    break;
            }
            return p_path;
        }

        /// <summary>
        /// Removes only the first '\n' in the string. Later newlines and any '\r' stay. A null
        /// string makes IndexOf throw; that is caught and traced, and the string stays null.
        /// </summary>
        private void Trim(ref string p_sString)
        {
            try
            {
                int temp_int = p_sString.IndexOf('\n');
                if (temp_int != -1)
                {
                    p_sString = p_sString.Remove(temp_int, 1);//Remove is from System.String
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in Trim");
            }
        }
        #endregion private methods

        #region public methods
        /// <summary>
        /// Sets channel amplitude using the CheckAWGSeries_NEW numbering. Series 1 uses the :CH
        /// form after HeaderOff, series 0, 2, 3 and 4 use the SOURCE form, and any other value
        /// returns false. Exceptions are traced and give false.
        /// </summary>
        public override bool SetVoltage(string Voltage, short nCh)
        {
            uint nerr = 1;
            string temp_strg = string.Empty;
            byte[] lcl_cmd = new byte[100];

            #region Error Checking
            try
            {
                if (Voltage == "")
                {
                    return false;
                }
                // Channels start at 1, so zero or negative numbers are rejected before any I/O.
                if (nCh <= 0)
                {
                    return false;
                }

                // The conversion only checks that the text is a number in the current culture.
                // Non-numeric text throws FormatException, which the catch turns into false. The
                // original string, not the converted value, is what gets sent.
                Double temp_db = Convert.ToDouble(Voltage);

                int nseriesnum = this.CheckAWGSeries_NEW();

                #region Config Dependent

                switch (nseriesnum)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        // For example channel 2 with "0.5" sends
                        // SOURCE2:VOLTAGE:LEVEL:IMMEDIATE:AMPLITUDE 0.5.
                        temp_strg = "SOURCE" + nCh.ToString() + ":VOLTAGE:LEVEL:IMMEDIATE:AMPLITUDE " + Voltage;
                        break;

                    case 1: // AWG5000 Series
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        // Only this form adds an explicit "\n", so ":CH2:AMPLITUDE 0.5\n" is what
                        // goes out.
                        temp_strg = ":CH" + nCh.ToString() + ":AMPLITUDE " + Voltage + "\n";
                        break;
                    default:
                        return false;
                }

                #endregion

                this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                nerr = Write(lcl_cmd);
                if (nerr != 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine(" Arbvisa exception in SetVoltage()");
            }
            #endregion Error Checking

            return false;
        }

        /// <summary>
        /// Queries channel amplitude with the same series mapping as SetVoltage and writes the
        /// reply, minus its first newline, into p_strVolt. Returns false for a bad channel, an
        /// unknown series, an I/O error or an exception.
        /// </summary>
        public override bool GetVoltage(short nCh, ref string p_strVolt)
        {
            uint nerr = 1;
            uint nbytesRead = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            string temp_strg = string.Empty;
            #region Error Checking
            try
            {
                if (nCh <= 0)
                {
                    return false;
                }
                int nseriesnum = this.CheckAWGSeries_NEW();
                #region Config Dependent
                switch (nseriesnum)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        temp_strg = "SOURCE" + System.Convert.ToString(nCh) + ":VOLTAGE:LEVEL:IMMEDIATE:AMPLITUDE?";
                        break;

                    case 1: // AWG5000 Series
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        temp_strg = ":CH" + System.Convert.ToString(nCh) + ":AMPLITUDE?";
                        break;
                    default:
                        return false;
                }
                #endregion
                this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                nerr = Write(lcl_cmd);
                if (nerr != 0)
                {
                    return false;
                }
                // The reply is limited to the 100-byte buffer.
                nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref nbytesRead);

                if (nerr != 0)
                {
                    return false;
                }

                this.ConvertByteArrayToString(ref p_strVolt,lcl_result);
                Trim(ref p_strVolt);
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetVoltage");
            }
            #endregion Error Checking

            return false;
        }

        /// <summary>
        /// Sets channel offset with the same series mapping as SetVoltage. Unlike SetVoltage, there
        /// is no numeric check: any non-empty text is sent as given.
        /// </summary>
        public override bool SetOffset(string Offset, short nCh)
        {
            uint nerr = 1;
            byte[] lcl_cmd = new byte[100];

            string temp_strg = string.Empty;
            #region Error Checking
            try
            {
                if (Offset == "")
                {
                    return false;
                }
                if (nCh <= 0)
                {
                    return false;
                }
                int nseriesnum = this.CheckAWGSeries_NEW();
                #region Config Dependent
                switch (nseriesnum)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        // For example channel 1 with "-0.1" sends
                        // SOURCE1:VOLTAGE:LEVEL:IMMEDIATE:OFFSET -0.1.
                        temp_strg = "SOURCE" + nCh.ToString() + ":VOLTAGE:LEVEL:IMMEDIATE:OFFSET " + Offset;
                        break;

                    case 1: // AWG5000 Series
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        temp_strg = ":CH" + nCh.ToString() + ":OFFSET " + Offset;
                        break;
                    default:
                        return false;
                }
                #endregion
                this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                nerr = Write(lcl_cmd);
                if (nerr != 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in SetOffset");
            }
            #endregion Error Checking
            return false;
        }

        /// <summary>
        /// Queries channel offset the same way GetVoltage queries amplitude and stores the trimmed
        /// reply in p_strOffset. Any failure or exception returns false.
        /// </summary>
        public override bool GetOffset(short nCh, ref string p_strOffset)
        {
            uint nerr = 1;
            uint nbytesRead = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            string temp_strg = string.Empty;
            #region Error Checking
            try
            {
                if (nCh <= 0)
                {
                    return false;
                }
                int nseriesnum = this.CheckAWGSeries_NEW();
                #region Config Dependent
                switch (nseriesnum)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        temp_strg = "SOURCE" + System.Convert.ToString(nCh) + ":VOLTAGE:LEVEL:IMMEDIATE:OFFSET?";
                        break;

                    case 1: // AWG5000 Series
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        temp_strg = ":CH" + System.Convert.ToString(nCh) + ":OFFSET?";
                        break;
                    default:
                        return false;
                }
                #endregion
                this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
                nerr = Write(lcl_cmd);
                if (nerr != 0)
                {
                    return false;
                }
                nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref nbytesRead);
                if (nerr != 0)
                {
                    return false;
                }

                this.ConvertByteArrayToString(ref p_strOffset,lcl_result);
                Trim(ref p_strOffset);
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetOffset");
            }
            #endregion Error Checking
            return false;
        }

        /// <summary>
        /// Sets the sample clock. Only exactly zero is rejected, so negative values are passed on.
        /// The method has no try/catch, so exceptions from the helpers reach the caller.
        /// </summary>
        public override bool SetClock(short l_nChNo, double Clock)
        {
            uint temp_nerr = 1;
            if (Clock == 0)
            {
                return false;
            }
            byte[] lcl_cmd1 = new byte[100];
            byte[] lcl_cmd2 = new byte[100];
            uint nseriesNum = 0;
            string temp_strg = string.Empty;
            nseriesNum = CheckAWGSeries();

            switch (nseriesNum)
            {
                case 7://Added new case for 7k singlechannel
                    // For example channel 1 with 1.2e9 sends Source1:FREQ:FIXED 1200000000.
                    // Clock.ToString follows the current culture.
                    temp_strg = "Source" + System.Convert.ToString(l_nChNo) + ":FREQ:FIXED " + Clock.ToString();
                    break;
                case 8:
                    // Series 8 always addresses Source1, whatever l_nChNo is.
                    temp_strg = "Source1:FREQ:FIXED " + Clock.ToString();
                    break;
                case 2: // AWG5000 Series
                    #region Config Dependent ...

                    if (!this.HeaderOff())
                    {
                        return false;
                    }

                    // The clock source is set to internal before the frequency. That write's
                    // result is overwritten by the frequency write, so only the second write
                    // decides the return value.
                    temp_strg = "Clock:Source Internal";
                   
                    lcl_cmd1 = System.Text.Encoding.ASCII.GetBytes(temp_strg);
                    temp_nerr = Write(lcl_cmd1);
                    temp_strg = "Clock:Freq " + Clock.ToString();
                #endregion
                    break;
                default:
                    return false;
            }
            // The ASCII bytes are exactly as long as the command, with no trailing byte added.
            lcl_cmd1 = System.Text.Encoding.ASCII.GetBytes(temp_strg);

            temp_nerr = Write(lcl_cmd1);
            if (temp_nerr != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Queries the sample clock with the same series mapping as SetClock and stores the trimmed
        /// reply in p_strSampleClock. The method has no try/catch.
        /// </summary>
        public override bool GetClock(short l_nCh, ref string p_strSampleClock)
        {
            uint lcl_nerr = 1;
            uint bytes_read = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            uint nseriesNum = 0;
            string temp_strg = string.Empty;
            #region Config Dependent

            nseriesNum = CheckAWGSeries();
            switch (nseriesNum)
            {
                case 7://Added new case for 7k singlechannel
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":FREQ:FIXED?";
                    break;
                case 8:
                    // Series 8 always queries Source1, whatever l_nCh is.
                    temp_strg = "Source1:FREQ:FIXED?";
                    break;

                case 2: // AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    temp_strg = "Clock:Freq?";
                    #endregion
                    break;
                default:
                    return false;
            }

            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            lcl_nerr = Write(lcl_cmd);

            if (lcl_nerr != 0)
            {
                return false;
            }
            lcl_nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref bytes_read);
            if (lcl_nerr != 0)
            {
                return false;
            }
            this.ConvertByteArrayToString(ref p_strSampleClock,lcl_result);
            Trim(ref p_strSampleClock);

            return true;
        }

        /// <summary>
        /// Turns a channel's marker output on. The same command goes to every series, without a
        /// series check or HeaderOff. Returns false only on a write error.
        /// </summary>
        public override bool SetMarkerON(short l_nCh)
        {
            uint nerr = 1;
            string temp_strg = string.Empty;
            temp_strg = "Output" + System.Convert.ToString(l_nCh) + ":Marker:State ON";
            // The buffer is one byte longer than the text before ConvertStrToByteArray fills it.
            byte[] lcl_cmd = new byte[temp_strg.Length + 1];
            this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
            nerr = Write(lcl_cmd);
            #region EndRegion
            if (nerr != 0)
            {
                return false;
            }
            return true;
            #endregion
        }

        /// <summary>
        /// Turns a channel's marker output off, in the same way SetMarkerON turns it on.
        /// </summary>
        public override bool SetMarkerOFF(short l_nCh)
        {
            uint nerr = 1;
            string temp_strg = string.Empty;
            temp_strg = "Output" + System.Convert.ToString(l_nCh) + ":Marker:State OFF";
            byte[] lcl_cmd = new byte[temp_strg.Length + 1];
            this.ConvertStrToByteArray(temp_strg, ref lcl_cmd);
            nerr = Write(lcl_cmd);
            #region EndRegion
            if (nerr != 0)
            {
                return false;
            }

            return true;
            #endregion
        }

        /// <summary>
        /// Queries the marker state for every series and stores the reply, with its first newline
        /// removed, in p_sMarkerState. There is no HeaderOff call here, so the reply comes back in
        /// whatever header mode is currently set.
        /// </summary>
        public override bool GetMarkerState(short l_nCh, ref string p_sMarkerState)
        {
            uint nerr = 1;
            uint nbytesRead = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            string temp_strg = string.Empty;
            // Inconsistency observed in GUI side where it will disable marker though PSU has marker on.
            temp_strg = "Output" + System.Convert.ToString(l_nCh) + ":Marker:State?";
            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);

            if (nerr != 0)
            {
                return false;
            }
            nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref nbytesRead);
            if (nerr != 0)
            {
                return false;
            }

            string temp_strg1 = string.Empty;
            ConvertByteArrayToString(ref temp_strg1, lcl_result);
            p_sMarkerState = temp_strg1;
            Trim(ref p_sMarkerState);
            return true;
        }

        /// <summary>
        /// Sets the high level of marker 1. Series 7 and 8 use the Source form and series 2 uses
        /// the :CH MarkerLevel form. Every other series returns false.
        /// </summary>
        public override bool SetMarker1High(short l_nCh, double l_fVolts)
        {
            uint nerr = 1;
            byte[] lcl_cmd = new byte[100];
            UInt32 nseriesnum = 0;
            string temp_strg = string.Empty;

            nseriesnum = CheckAWGSeries();

            switch (nseriesnum)
            {
                case 7:
                case 8:
                    // For example channel 1 at 1.5 V sends
                    // Source1:Marker1:Voltage:Level:Immediate:high 1.5.
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:high " + System.Convert.ToString(l_fVolts);
                    break;
                case 2: // AWG5000 Series
                    // Series 2 turns headers off first, then accepts only an instrument name that
                    // is exactly AWG2040 or AWG2041. Any other name returns false, with headers
                    // already off.
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        temp_strg = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel1:High " + System.Convert.ToString(l_fVolts);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the low level of marker 1, using the same series and instrument-name rules as
        /// SetMarker1High.
        /// </summary>
        public override bool SetMarker1Low(short l_nCh, double l_fVolts)
        {
            uint nerr = 1;
            byte[] lcl_cmd = new byte[100];
            UInt32 temp_padding = 0;
            temp_padding = CheckAWGSeries();
            string temp_strg = string.Empty;

            switch (temp_padding)
            {
                case 7:
                case 8:

                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:Low " + System.Convert.ToString(l_fVolts);
                    break;
                case 2: // AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        temp_strg = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel1:Low " + System.Convert.ToString(l_fVolts);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries the high level of marker 1 and stores the trimmed reply. Failures return false
        /// from inside the try; an exception is traced and also gives false.
        /// </summary>
        public override bool GetMarker1High(short l_nCh, ref string p_sMarkerHighVoltg)
        {
            bool bRV = true;
        #region Try
        try
        {
        #endregion Try

                uint nerr = 1;
            uint nbytesRead = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            UInt32 temp_padding = 0;
            string temp_strg = string.Empty;

            temp_padding = CheckAWGSeries();

            switch (temp_padding)
            {
                case 7:
                case 8:
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:high?";
                    break;
                case 2:  //AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        // The series-2 query starts with lowercase "ch" and no leading colon,
                        // unlike the setter's ":CH".
                        temp_strg = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel1:high?";
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }
            nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref nbytesRead);

            if (nerr != 0)
            {
                return false;
            }
            string temp_strg1 = string.Empty;
            ConvertByteArrayToString(ref temp_strg1, lcl_result);
            p_sMarkerHighVoltg = temp_strg1;
            Trim(ref p_sMarkerHighVoltg);
            bRV = true;
            #region Catch
        }
        catch
        {
            System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetMarker1High()");
            bRV = false;
        }
        #endregion Catch
        return bRV;
        }

        /// <summary>
        /// Queries the low level of marker 1, with the same series rules and error handling as
        /// GetMarker1High.
        /// </summary>
        public override bool GetMarker1Low(short l_nCh, ref string p_sMarkerLowVoltg)
        {
            bool bRV = true;

        #region Try
        try
        {
        #endregion Try
                uint nerr = 1;
            uint nbytesRead = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            UInt32 temp_padding = 0;
            string temp_strg = string.Empty;


            temp_padding = CheckAWGSeries();

            switch (temp_padding)
            {
                case 7:
                case 8:
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:Low?";
                    break;
                case 2: // AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        // For example channel 2 on series 2 sends ch2:Markerlevel1:Low?.
                        temp_strg = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel1:Low?";
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }
            nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref nbytesRead);

            if (nerr != 0)
            {
                return false;
            }
            string temp_strg1 = string.Empty;
            ConvertByteArrayToString(ref temp_strg1, lcl_result);
            p_sMarkerLowVoltg = temp_strg1;
            Trim(ref p_sMarkerLowVoltg);
            bRV = true;
            #region Catch
        }
        catch
        {
            System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetMarker1Low()");
            bRV = false;
        }
        #endregion Catch

        return bRV;
        }

        /// <summary>
        /// Sets the high level of marker 2, using the same series and instrument-name rules as the
        /// marker 1 setters.
        /// </summary>
        public override bool SetMarker2High(short l_nCh, double l_fVolts)
        {
            uint nerr = 1;
            byte[] lcl_cmd = new byte[100];
            UInt32 temp_padding = 0;
            temp_padding = CheckAWGSeries();
            string temp_strg = string.Empty;
            switch (temp_padding)
            {
                case 7:
                case 8:
                    // For example channel 2 at 0.8 V sends
                    // Source2:Marker2:Voltage:Level:Immediate:High 0.8. System.Convert.ToString
                    // follows the current culture.
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:High " + System.Convert.ToString(l_fVolts);
                    break;
                case 2: // AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        temp_strg = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel2:High " + System.Convert.ToString(l_fVolts);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the low level of marker 2. Series 7 and 8 use the Source form; series 2 requires
        /// AWG2040 or AWG2041 after HeaderOff.
        /// </summary>
        public override bool SetMarker2Low(short l_nCh, double l_fVolts)
        {
            uint nerr = 1;
            byte[] lcl_cmd = new byte[100];
            UInt32 temp_padding = 0;
            temp_padding = CheckAWGSeries();
            string temp_strg = string.Empty;

            switch (temp_padding)
            {
                
                case 7:
                case 8:
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:Low " + System.Convert.ToString(l_fVolts);
                    break;
                case 2: // AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        temp_strg = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel2:Low " + System.Convert.ToString(l_fVolts);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Queries the high level of marker 2 and stores the reply, with its first newline removed,
        /// in p_sMarkerHighVoltg. Early failures return false, and a caught exception also yields
        /// false.
        /// </summary>
        public override bool GetMarker2High(short l_nCh, ref string p_sMarkerHighVoltg)
        {
            bool bRV = true;

        #region Try
        try
        {
        #endregion Try

                uint nerr = 1;
            uint nbytesRead = 0;
            byte[] lcl_cmd = new byte[100];
            byte[] lcl_result = new byte[100];
            UInt32 temp_padding = 0;
            string temp_strg = string.Empty;

            temp_padding = CheckAWGSeries();

            switch (temp_padding)
            {
                case 7:
                case 8:
                    temp_strg = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:high?";
                    break;
                case 2: //AWG5000 Series
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    //For AWG2040 / AWG2041
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        // The series-2 form is ch<n>:Markerlevel2:high?, so channel 1 sends
                        // ch1:Markerlevel2:high?.
                        temp_strg = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel2:high?";
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            lcl_cmd = System.Text.Encoding.ASCII.GetBytes(temp_strg);
            nerr = Write(lcl_cmd);
            if (nerr != 0)
            {
                return false;
            }
            nerr = Read(ref lcl_result, (uint)(lcl_result.Length), ref nbytesRead);

            if (nerr != 0)
            {
                return false;
            }
            string temp_strg1 = string.Empty;
            ConvertByteArrayToString(ref temp_strg1, lcl_result);
            p_sMarkerHighVoltg = temp_strg1;
            Trim(ref p_sMarkerHighVoltg);
            bRV = true;
            #region Catch
        }
        catch
        {
            System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetMarker2High()");
            bRV = false;
        }
        #endregion Catch
        return bRV;
        }

        #endregion
    }
}
