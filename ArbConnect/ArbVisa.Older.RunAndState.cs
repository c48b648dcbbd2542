/*
 * Turns generator operations (marker level, run mode, waveform loading, run and stop, channel
 * output, filter, run state, edit-memory size, catalog and operating mode) into ASCII command
 * strings and sends them with Write. For queries it reads the reply with Read and turns the bytes
 * into a trimmed string. Most public methods ask CheckAWGSeries or CheckAWGSeries_NEW for an
 * instrument code on every call. The two classifiers are matched by different case labels, so a
 * method's switch only makes sense against the classifier it calls. A Write or Read status other
 * than 0 ends the method with false, and results go back through ref strings.
 */
namespace ArbConnect
{
    using System;

    public partial class ArbVisa : ArbBase
    {
        /// <summary>
        /// Reads the low level of marker 2 on channel l_nCh as raw reply text. Series 7 and 8 use
        /// the long source-marker query. Series 2 is accepted only when m_strInstrName is exactly
        /// AWG2040 or AWG2041, and every other series yields false. The whole exchange sits in a
        /// try block, so an exception is traced and also reported as false.
        /// </summary>
        public override bool GetMarker2Low(short l_nCh, ref string p_sMarkerLowVoltg)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            bool flag = false;
            try
            {
                uint nOpCode;
                string sGPIB2K = string.Empty;
                nOpCode = 0;
                nOpCode = this.CheckAWGSeries();
                switch (nOpCode)
                {
                    case 7:
                    case 8:
                        sGPIB2K = "Source" + Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:Low?";
                        break;

                    case 2:
                        // Header OFF is sent before the name check, so a code 2 instrument with
                        // any other name still receives it before the method gives up.
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        if ((this.m_strInstrName == "AWG2040") || (this.m_strInstrName == "AWG2041"))
                        {
                            sGPIB2K = "ch" + Convert.ToString(l_nCh) + ":Markerlevel2:low?";
                        }
                        else
                        {
                            return false;
                        }
                        break;

                    default:
                        return false;
                }
                // The 100-byte array allocated above is replaced here, because GetBytes returns an
                // array sized to the command text.
                buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                pViSession = this.Write(buffer);
                if (pViSession != 0)
                {
                    return false;
                }
                pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref ReturnCount);
                if (pViSession != 0)
                {
                    return false;
                }
                string str2 = string.Empty;
                // The reply is converted into a local and copied to the ref parameter only after
                // Write and Read both succeeded, so an early false return leaves the caller's
                // string as it was.
                this.ConvertByteArrayToString(ref str2, buffer2);
                p_sMarkerLowVoltg = str2;
                this.Trim(ref p_sMarkerLowVoltg);
                flag = true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception GetMarker2Low()");
                flag = false;
            }
            return flag;
        }
        
        /// <summary>
        /// Queries the run mode: series 7 and 8 use AWGControl:RMODe?, while series 2 sends Header
        /// OFF and then MODE?. Unlike GetMarker2Low there is no try block, so exceptions from the
        /// helpers propagate to the caller.
        /// </summary>
        public override bool GetMode(ref string p_strMode)
        {
            uint nOpCode;
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            string sGPIB2K = string.Empty;
            nOpCode = 0;
            nOpCode = this.CheckAWGSeries();
            switch (nOpCode)
            {
                case 7:
                case 8:
                    sGPIB2K = "AWGControl:RMODe?";
                    break;

                case 2:
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    sGPIB2K = "MODE?";
                    break;

                default:
                    return false;
            }
            // Here buffer2 carries the command and buffer the reply, the reverse of the roles in
            // GetMarker2Low.
            buffer2 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer2);
            if (pViSession != 0)
            {
                return false;
            }
            pViSession = this.Read(ref buffer, (uint)buffer.Length, ref ReturnCount);
            if (pViSession != 0)
            {
                return false;
            }
            // The reply is converted straight into p_strMode, which is only written once Write and
            // Read have both returned 0.
            this.ConvertByteArrayToString(ref p_strMode, buffer);
            this.Trim(ref p_strMode);
            return true;
        }
        
        /// <summary>
        /// Sets the run mode by appending Mode, unchecked, to the series-specific command, so the
        /// caller must pass a keyword the instrument accepts for that series. The result reflects
        /// only the write status, not whether the instrument took the value.
        /// </summary>
        public override bool SetMode(string Mode)
        {
            uint nOpCode;
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            string sGPIB2K = string.Empty;
            nOpCode = 0;
            nOpCode = this.CheckAWGSeries();
            switch (nOpCode)
            {
                case 7:
                case 8:
                    sGPIB2K = "AWGControl:RMODe " + Mode;
                    break;

                case 2:
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    sGPIB2K = "MODE " + Mode;
                    break;

                default:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Loads the waveform file FileName onto channel l_nCh and, except on series 8, checks the
        /// result by reading the channel's current file back. Series 7 selects the file as the
        /// channel's user function. Series 8 imports it and then assigns it by name. Series 2 loads
        /// it from mass memory and then assigns it to the channel. Completion is awaited by a
        /// bounded number of QueryOPC polls, so a slow load is caught only by the read-back
        /// comparison.
        /// </summary>
        public override bool LoadFile(short l_nCh, string FileName)
        {
            uint pViSession = 1;
            bool flag = false;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            byte[] buffer3 = new byte[100];
            uint nOp_MMEMType = 0;
            string sGPIB2K = string.Empty;
            string strFileName_Old = string.Empty;
            string ss2 = string.Empty;
            nOp_MMEMType = this.CheckAWGSeries();
            int nCount = 0;
            // num2 is the poll limit: 0x2d (45) QueryOPC calls for the series 2 mass-memory load,
            // later reset to 0x69 (105) for the final command.
            int num2 = 0x2d;
            string s = string.Empty;
            switch (nOp_MMEMType)
            {
                case 7:
                    sGPIB2K = "Source" + Convert.ToString(l_nCh) + ":Function:User \"" + FileName + "\"";
                    break;

                case 8:
                {
                    System.Text.StringBuilder sGPIB33K = new System.Text.StringBuilder(0x100);
                    // Drops the last four characters as the extension, so FileName must be at
                    // least four characters long or Substring throws, and nothing in this method
                    // catches it. Example: "sine.wfm" gives s = "sine", which names the waveform
                    // both in the import and in the later Source:Waveform command.
                    s = FileName.Substring(0, FileName.Length - 4);
                    // sprintf is given s and FileName for the two %s placeholders of the import
                    // command.
                    this.sprintf(sGPIB33K, "MMEMory:IMPort \"%s\", \"%s\",WFM", s, FileName);
                    sGPIB2K = sGPIB33K.ToString();
                    break;
                }
                case 2:
                {
                    int length = FileName.Length;
                    byte[] buffer4 = new byte[100];
                    // Shortens the base name to eight characters. Example: "longwaveform.wfm" has
                    // its dot at index 12, so it becomes "longwave.wfm". A dot at index 8 or lower
                    // leaves the name alone. A name with no dot and more than eight characters is
                    // cut to eight and given ".wfm".
                    int num4 = FileName.LastIndexOf(".");
                    if ((num4 != -1) && (num4 > 8))
                    {
                        FileName = FileName.Substring(0, 8) + FileName.Substring(num4);
                    }
                    if ((num4 == -1) && (length > 8))
                    {
                        FileName = FileName.Substring(0, 8) + ".wfm";
                    }
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    // The shortened FileName is used in both series 2 commands and in the later
                    // read-back comparison, so the check is made against the eight-character form.
                    sGPIB2K = "MMEM:Load \"" + FileName + "\"";
                    this.AssignByteArray(sGPIB2K, ref buffer3);
                    // The status of this Write is overwritten by QueryOPC below. For series 2,
                    // success of the load is therefore judged only by the read-back after the
                    // final command.
                    pViSession = this.Write(buffer3);
                    flag = false;
                    nCount = 0;
                    // Polls until QueryOPC sets flag or 45 polls have been made. Reaching the
                    // limit does not fail the method.
                    do
                    {
                        pViSession = this.QueryOPC(ref flag);
                        nCount++;
                    }
                    while ((nCount != num2) && !flag);
                    sGPIB2K = "ch" + Convert.ToString(l_nCh) + ":waveform \"" + FileName + "\"";
                    break;
                }
                default:
                    return false;
            }
            // All three series meet here to send their last prepared command: the channel
            // assignment for series 2, the user-function selection for series 7, or the import for
            // series 8.
            this.AssignByteArray(sGPIB2K, ref buffer);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            // Second wait, up to 105 polls. Because it is a do-while loop, QueryOPC runs at least
            // once even when flag is already true from the series 2 loop above.
            nCount = 0;
            num2 = 0x69;
            do
            {
                pViSession = this.QueryOPC(ref flag);
                nCount++;
            }
            while ((nCount != num2) && !flag);
            // Read-back check. GetCurrentFile returns the channel's file name, reduced by Format
            // for these series, and it must equal FileName exactly, including case and any
            // truncation made above. A mismatch or a failed query returns false.
            if (nOp_MMEMType != 8)
            {
                if (!this.GetCurrentFile(l_nCh, ref strFileName_Old) || (strFileName_Old != FileName))
                {
                    return false;
                }
            }
            // Series 8 skips the read-back and instead assigns the imported waveform, named by the
            // extension-less s, to the channel. The status of this last Write does not affect the
            // true result.
            if (nOp_MMEMType == 8)
            {
                ss2 = "Source" + Convert.ToString(l_nCh) + ":Waveform \"" + s + "\"";
                this.AssignByteArray(ss2, ref buffer2);
                pViSession = this.Write(buffer2);
            }
            return true;
        }
        
        /// <summary>
        /// Queries the waveform or user-function file assigned to channel l_nCh. Series 7 asks for
        /// the user function, series 8 for the source waveform, and series 2 for the channel
        /// waveform after Header OFF; series 3 returns false. For every series except 8, the raw
        /// reply is reduced by Format to a bare file name before trimming, and LoadFile compares
        /// against that form.
        /// </summary>
        public override bool GetCurrentFile(short l_nCh, ref string p_strFileName)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            uint nOp_MMEMType = 0;
            string sGPIB2K = string.Empty;
            nOp_MMEMType = this.CheckAWGSeries();
            switch (nOp_MMEMType)
            {
                case 7:
                    sGPIB2K = "Source" + Convert.ToString(l_nCh) + ":Function:User?";
                    break;

                case 8:
                    sGPIB2K = "Source" + Convert.ToString(l_nCh) + ":Waveform?";
                    break;

                case 2:
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    sGPIB2K = "ch" + Convert.ToString(l_nCh) + ":Waveform?";
                    break;

                case 3:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref ReturnCount);
            if (pViSession != 0)
            {
                return false;
            }
            this.ConvertByteArrayToString(ref p_strFileName, buffer2);
            if (nOp_MMEMType != 8)
            {
                // Series 8 skips Format, so its waveform reply is returned as received, apart from
                // Trim.
                p_strFileName = this.Format(p_strFileName);
            }
            this.Trim(ref p_strFileName);
            return true;
        }
        
        /// <summary>
        /// Extracts a file name from a quoted instrument reply, choosing the parsing rule by
        /// CheckAWGSeries_NEW rather than by the CheckAWGSeries code its caller tested. Codes with
        /// no case return an empty string. Any exception from the index arithmetic is traced, and
        /// the method returns ss as it stood when the exception occurred.
        /// </summary>
        private string Format(string p_strState)
        {
            string ss = "";
            try
            {
                int num2 = 0;
                int index = 5;
                index = this.CheckAWGSeries_NEW();
                switch (index)
                {
                    // Case 0 expects an opening quote, a slash, a path whose last segment is the
                    // name, a closing quote and then a comma. An empty quoted pair returns empty.
                    case 0:
                        num2 = 2;
                        if (p_strState.Length >= num2)
                        {
                            ss = p_strState.Substring(0, 2);
                        }
                        if (ss == "\"\"")
                        {
                            return "";
                        }
                        // Example: "/dir/wave.wfm","x" has its last slash at index 5 and its comma
                        // at 15, so num5 becomes 13 and Substring(6, 8) yields wave.wfm. With no
                        // slash past index 2, as in "/wave.wfm",..., the comma at 11 gives num5 =
                        // 9, and Substring(2, 8) again yields wave.wfm.
                        if (ss == "\"/")
                        {
                            int ipStartIndex = 3;
                            int num3 = 0;
                            int sTYPE = 0;
                            num3 = 2;
                            // The scan starts at index 3 and keeps overwriting sTYPE, so it ends
                            // at the final slash, or stays 0 when no slash follows index 2.
                            while (p_strState.Length > ipStartIndex)
                            {
                                if (p_strState[ipStartIndex] == '/')
                                {
                                    sTYPE = ipStartIndex;
                                }
                                ipStartIndex++;
                            }
                            int num5 = 0;
                            // Stepping back two from the comma skips the closing quote and lands
                            // on the last character of the name.
                            num5 = p_strState.IndexOf(",");
                            num5--;
                            num5--;
                            if (sTYPE > num3)
                            {
                                ss = p_strState.Substring(sTYPE + 1, num5 - sTYPE);
                            }
                            else
                            {
                                ss = p_strState.Substring(num3, num5 - (num3 - 1));
                            }
                        }
                        break;

                    // Case 1 returns the text between the first and last double quote; for example
                    // "wave.wfm" gives wave.wfm. A reply with only one quote gives a length of -1,
                    // so Substring throws and the catch returns empty. A reply with no quote also
                    // returns empty.
                    case 1:
                    {
                        if (p_strState == "\"\"")
                        {
                            return "";
                        }
                        int num6 = 0;
                        int num7 = 0;
                        num6 = p_strState.IndexOf("\"");
                        if (num6 != -1)
                        {
                            num7 = p_strState.LastIndexOf("\"");
                            if (num7 != -1)
                            {
                                ss = p_strState.Substring(num6 + 1, (num7 - num6) - 1);
                            }
                        }
                        break;
                    }
                    // Case 4 takes the text from index 1 up to two characters before the first
                    // comma, dropping both quotes. Example: "wave.wfm","x" has its comma at 10, so
                    // Substring(1, 8) yields wave.wfm. Without a comma, IndexOf returns -1 and the
                    // negative length sends control to the catch.
                    case 4:
                    {
                        int num8 = p_strState.IndexOf(",", 0, p_strState.Length);
                        ss = p_strState.Substring(1, num8 - 2);
                        break;
                    }
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("CArbEther Exception in Format()");
            }
            return ss;
        }
        
        /// <summary>
        /// Starts output. Series 7 and 8 send a single AWGControl:Run. Series 2 reads the output
        /// state of channels 1 and 2 and sends per-channel Output:CHn:State 1 commands chosen from
        /// the first character of each reply. Other series return false.
        /// </summary>
        public override bool Run()
        {
            uint nOpCode;
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            byte[] buffer3 = new byte[100];
            uint code = 0;
            string sGPIB2K = string.Empty;
            nOpCode = 0;
            nOpCode = this.CheckAWGSeries();
            switch (nOpCode)
            {
                case 2:
                {
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    // Header OFF is sent first; the tests below look only at the first character
                    // of each state reply.
                    sGPIB2K = "Output:CH1:State?";
                    buffer3 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                    pViSession = this.Write(buffer3);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref code);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    string ss = string.Empty;
                    this.ConvertByteArrayToString(ref ss, buffer2);
                    // From here sGPIB2K holds the channel 2 query text and doubles as a marker: it
                    // is replaced only if a channel 2 command is chosen below.
                    sGPIB2K = "Output:CH2:State?";
                    buffer3 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                    pViSession = this.Write(buffer3);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref code);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    string str2 = string.Empty;
                    this.ConvertByteArrayToString(ref str2, buffer2);
                    // If either reply converted to an empty string, no command is chosen, and the
                    // marker check below ends the method with true.
                    if ((ss.Length > 0) && (str2.Length > 0))
                    {
                        string str3 = ss.Substring(0, 1);
                        string str4 = str2.Substring(0, 1);
                        // The channel 1 command is written at once. The channel 2 command is left
                        // in sGPIB2K for the common Write after the switch.
                        if (str3 == "1")
                        {
                            sGPIB2K = "Output:CH1:State 1";
                            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                            pViSession = this.Write(buffer);
                            if (pViSession != 0)
                            {
                                return false;
                            }
                        }
                        if (str4 != "0")
                        {
                            sGPIB2K = "Output:CH2:State 1";
                        }
                    }
                    // If the query text is still there, no channel 2 command was chosen and
                    // nothing is left to send.
                    if (sGPIB2K == "Output:CH2:State?")
                    {
                        return true;
                    }
                    break;
                }
                case 7:
                case 8:
                    sGPIB2K = "AWGControl:Run";
                    break;

                default:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Stops output, mirroring Run. Series 7 and 8 send AWGControl:Stop. Series 2 reads both
        /// channel output states and issues Output:CHn:State 0 commands from their first
        /// characters. It uses the same query-text marker to decide whether a final write is
        /// needed.
        /// </summary>
        public override bool Stop()
        {
            uint nOpCode;
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            byte[] buffer3 = new byte[100];
            uint code = 0;
            string sGPIB2K = string.Empty;
            nOpCode = 0;
            nOpCode = this.CheckAWGSeries();
            switch (nOpCode)
            {
                case 2:
                {
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    sGPIB2K = "Output:CH1:State?";
                    buffer3 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                    pViSession = this.Write(buffer3);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref code);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    string ss = string.Empty;
                    this.ConvertByteArrayToString(ref ss, buffer2);
                    sGPIB2K = "Output:CH2:State?";
                    buffer3 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                    pViSession = this.Write(buffer3);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref code);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    string str2 = string.Empty;
                    this.ConvertByteArrayToString(ref str2, buffer2);
                    if ((ss.Length > 0) && (str2.Length > 0))
                    {
                        // As in Run, the channel 1 command is written immediately, and the channel
                        // 2 command waits in sGPIB2K for the common Write.
                        string str3 = ss.Substring(0, 1);
                        string str4 = str2.Substring(0, 1);
                        if (str3 == "1")
                        {
                            sGPIB2K = "Output:CH1:State 0";
                            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                            pViSession = this.Write(buffer);
                            if (pViSession != 0)
                            {
                                return false;
                            }
                        }
                        if (str4 != "0")
                        {
                            sGPIB2K = "Output:CH2:State 0";
                        }
                    }
                    if (sGPIB2K == "Output:CH2:State?")
                    {
                        return true;
                    }
                    break;
                }
                case 7:
                case 8:
                    sGPIB2K = "AWGControl:Stop";
                    break;

                default:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Turns on the output of channel l_nCh and rejects channel numbers of 0 or less before any
        /// traffic. Codes 0, 2, 3 and 4 of CheckAWGSeries_NEW use the OutputN:State form, and code
        /// 1 uses the Output:CHn form after Header OFF. The last command chosen is written by the
        /// common block after the switch. Each path therefore either writes early and leaves a
        /// second command for that block, or leaves its only command there.
        /// </summary>
        public override bool OpenChannel(short l_nCh)
        {
            uint pViSession =1;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            int nOp_Temp =5;
            string sGPIB2K = string.Empty;
            string strData = string.Empty;
            bool bStatus = false;
            try
            {
                if (l_nCh <= 0)
                {
                    return false;
                }
                nOp_Temp = this.CheckAWGSeries_NEW();
                switch (nOp_Temp)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        sGPIB2K = "Output" + Convert.ToString(l_nCh) + ":State ON";
                        // For model numbers 301 to 399 the option string is read first, and a
                        // failed option query fails the whole call. With option 05 the case breaks
                        // at once, so only State ON is written, by the common block.
                        if ((this.m_nInstrModelNumber > 300) && (this.m_nInstrModelNumber < 400))
                        {
                            bStatus = this.GetOption(ref strData);
                            if (!bStatus)
                            {
                                return false;
                            }
                            if (strData.CompareTo("05") == 0)
                            {
                                break;
                            }
                        }
                        // Code 2 skips this block and gets only State ON from the common block.
                        // Code 3 writes State ON here and returns. Codes 0 and 4 write State ON
                        // here and leave IState ON for the common block.
                        if (nOp_Temp != 2)
                        {
                            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                            pViSession = this.Write(buffer);
                            if (pViSession != 0)
                            {
                                return false;
                            }
                            if (nOp_Temp == 3)
                            {
                                return true;
                            }
                            sGPIB2K = "Output" + Convert.ToString(l_nCh) + ":IState ON";
                        }
                        break;

                    case 1:
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        sGPIB2K = "Output:CH" + Convert.ToString(l_nCh) + ":State 1";
                        // For these two model numbers, State 1 is written here without checking
                        // its status. The common block then writes the inverted-output command,
                        // which names channel 1 whatever l_nCh is.
                        if ((this.m_nInstrModelNumber == 0x7f8) || (this.m_nInstrModelNumber == 0x7f9))
                        {
                            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                            pViSession = this.Write(buffer);
                            sGPIB2K = "Output:CH1:Inverted:State ON";
                        }
                        break;

                    default:
                        return false;
                }
                buffer2 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                pViSession = this.Write(buffer2);
                if (pViSession != 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in OpenChannel");
                return false;
            }
        }
        
        /// <summary>
        /// Turns off the output of channel l_nCh with the same structure as OpenChannel, but the
        /// extra command is skipped for code 3 rather than code 2. Code 3, and any model with
        /// option 05, gets only State OFF from the common block. Codes 0, 2 and 4 otherwise write
        /// State OFF here and IState OFF after the switch.
        /// </summary>
        public override bool CloseChannel(short l_nCh)
        {
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            int nOp_Temp = 5;
            string sGPIB2K = string.Empty;
            string strData = string.Empty;
            bool bStatus = false;
            try
            {
                if (l_nCh <= 0)
                {
                    return false;
                }
                nOp_Temp = this.CheckAWGSeries_NEW();
                switch (nOp_Temp)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        sGPIB2K = "Output" + Convert.ToString(l_nCh) + ":State OFF";
                        if ((this.m_nInstrModelNumber > 300) && (this.m_nInstrModelNumber < 400))
                        {
                            bStatus = this.GetOption(ref strData);
                            if (!bStatus)
                            {
                                return false;
                            }
                            if (strData.CompareTo("05") == 0)
                            {
                                break;
                            }
                        }
                        if (nOp_Temp != 3)
                        {
                            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                            pViSession = this.Write(buffer);
                            if (pViSession != 0)
                            {
                                return false;
                            }
                            sGPIB2K = "Output" + Convert.ToString(l_nCh) + ":IState OFF";
                        }
                        break;

                    case 1:
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        sGPIB2K = "Output:CH" + Convert.ToString(l_nCh) + ":State 0";
                        // As in OpenChannel, these two model numbers get State 0 written here
                        // unchecked, followed by the channel 1 inverted-output OFF command.
                        if ((this.m_nInstrModelNumber == 0x7f8) || (this.m_nInstrModelNumber == 0x7f9))
                        {
                            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                            pViSession = this.Write(buffer);
                            sGPIB2K = "Output:CH1:Inverted:State OFF";
                        }
                        break;

                    default:
                        return false;
                }
                buffer2 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                pViSession = this.Write(buffer2);
                if (pViSession != 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in CloseChannel");
                return false;
            }
        }
        
        /// <summary>
        /// Reads the output state of channel l_nCh into p_strState as trimmed reply text. Codes 0,
        /// 2, 3 and 4 use OutputN:State?, and code 1 uses Output:CHn:State? after Header OFF. Read
        /// is asked for at most 50 bytes. Channel numbers of 0 or less and other codes return
        /// false, and exceptions are traced and returned as false.
        /// </summary>
        public override bool GetChannelState(short l_nCh, ref string p_strState)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[50];
            int nOp_Temp= 5;
            string sGPIB2K = string.Empty;
            try
            {
                if (l_nCh <= 0)
                {
                    return false;
                }
                nOp_Temp = this.CheckAWGSeries_NEW();
                switch (nOp_Temp)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        sGPIB2K = "Output" + Convert.ToString(l_nCh) + ":State?";
                        break;

                    case 1:
                        if (!this.HeaderOff())
                        {
                            return false;
                        }
                        sGPIB2K = "Output:CH" + Convert.ToString(l_nCh) + ":State?";
                        break;

                    default:
                        return false;
                }
                buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                pViSession = this.Write(buffer);
                if (pViSession != 0)
                {
                    return false;
                }
                pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref ReturnCount);
                if (pViSession != 0)
                {
                    return false;
                }
                this.ConvertByteArrayToString(ref p_strState, buffer2);
                this.Trim(ref p_strState);
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetChannelState");
                return false;
            }
        }
        
        /// <summary>
        /// Reads the installed options with *Opt? into p_strOpt. OpenChannel and CloseChannel
        /// compare this trimmed text with "05" for models 301 to 399. For code 1 the header is
        /// switched off through SetHeader2000(0) rather than HeaderOff, and its outcome is not
        /// checked. There is no try block, so exceptions reach the channel methods, which trace
        /// them.
        /// </summary>
        public override bool GetOption(ref string p_strOpt)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[10];
            byte[] buffer2 = new byte[50];
            int nOp_Temp = 5;
            string sGPIB2K = string.Empty;
            nOp_Temp = this.CheckAWGSeries_NEW();
            switch (nOp_Temp)
            {
                case 0:
                case 2:
                case 3:
                case 4:
                    sGPIB2K = "*Opt?";
                    break;

                case 1:
                    this.SetHeader2000(0);
                    sGPIB2K = "*Opt?";
                    break;

                default:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref ReturnCount);
            if (pViSession != 0)
            {
                return false;
            }
            this.ConvertByteArrayToString(ref p_strOpt, buffer2);
            this.Trim(ref p_strOpt);
            return true;
        }
        
        /// <summary>
        /// Sends Header ON, the counterpart of HeaderOff, and reports only whether the write status
        /// was 0.
        /// </summary>
        public override bool HeaderOn()
        {
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            string sGPIB2K = "Header ON";
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Sends Header OFF. Every series 2 path of CheckAWGSeries, and the code 1 paths of the
        /// channel methods, call this before building their command. It is sent again on each call
        /// rather than tracked, and a non-zero write status makes the caller return false.
        /// </summary>
        public override bool HeaderOff()
        {
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            string sGPIB2K = "Header OFF";
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the low-pass filter of channel p_nCh. The word Through, matched exactly by a
        /// case-sensitive, culture-aware CompareTo, becomes INF for series 7 and 8 and THRU for
        /// series 2. Any other value passes through unchanged, so it must already be in the
        /// instrument's syntax.
        /// </summary>
        public override bool SetFilter(short p_nCh, string p_strLPCutOff)
        {
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            uint nOp_MMEMType = 0;
            string sGPIB2K = string.Empty;
            nOp_MMEMType = this.CheckAWGSeries();
            switch (nOp_MMEMType)
            {
                case 7:
                case 8:
                    if (p_strLPCutOff.CompareTo("Through") == 0)
                    {
                        p_strLPCutOff = "INF";
                    }
                    sGPIB2K = "Output" + Convert.ToString(p_nCh) + ":Filter:LPass:Frequency " + p_strLPCutOff;
                    break;

                case 2:
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    if (p_strLPCutOff.CompareTo("Through") == 0)
                    {
                        p_strLPCutOff = "THRU";
                    }
                    sGPIB2K = ":CH" + Convert.ToString(p_nCh) + ":Filter " + p_strLPCutOff;
                    break;

                default:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Reads the filter setting of channel p_nCh as reply text. The reply is not translated
        /// back, so a filter set with Through comes back in the instrument's own wording rather
        /// than as Through.
        /// </summary>
        public override bool GetFilter(short p_nCh, ref string p_strLPCutOff)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[50];
            uint nOp_MMEMType = 0;
            string sGPIB2K = string.Empty;
            nOp_MMEMType = this.CheckAWGSeries();
            switch (nOp_MMEMType)
            {
                case 7:
                case 8:
                    sGPIB2K = "Output" + Convert.ToString(p_nCh) + ":Filter:LPass:Frequency?";
                    break;

                case 2:
                    if (!this.HeaderOff())
                    {
                        return false;
                    }
                    sGPIB2K = ":CH" + Convert.ToString(p_nCh) + ":Filter?";
                    break;

                default:
                    return false;
            }
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref ReturnCount);
            if (pViSession != 0)
            {
                return false;
            }
            this.ConvertByteArrayToString(ref p_strLPCutOff, buffer2);
            this.Trim(ref p_strLPCutOff);
            return true;
        }

        /// <summary>
        /// Reports whether the instrument is running. Series 7 and 8 return the trimmed reply of
        /// AwgControl:RState?. Series 2 and 3 read the output state of channels 1 and 2 instead. If
        /// either reply starts with 1, p_strRunState becomes "1" and true is returned. If both
        /// start with something else, false is returned and p_strRunState is left unchanged, so
        /// false covers both a stopped instrument and a failed exchange.
        /// </summary>
        public override bool GetRunningState(ref string p_strRunState)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[10];
            byte[] buffer2 = new byte[50];
            byte[] buffer3 = new byte[10];
            byte[] buffer4 = new byte[10];
            uint nOp_MMEMType = 0;
            string sGPIB2K = string.Empty;
            nOp_MMEMType = this.CheckAWGSeries();
            // Header OFF is sent once before the switch, ahead of all series 2 queries.
            if ((nOp_MMEMType == 2) && !this.HeaderOff())
            {
                return false;
            }
            switch (nOp_MMEMType)
            {
                case 7:
                case 8:
                    sGPIB2K = "AwgControl:RState?";
                    break;

                case 2:
                case 3:
                    if (nOp_MMEMType == 2)
                    {
                        sGPIB2K = "Output:CH1:State?";
                    }
                    else
                    {
                        sGPIB2K = "Output1:State?";
                    }
                    buffer3 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                    pViSession = this.Write(buffer3);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    // Each state reply is read into the 10-byte buffer4, and the same buffer is
                    // reused for both channels.
                    pViSession = this.Read(ref buffer4, (uint)buffer4.Length, ref ReturnCount);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    string ss = string.Empty;
                    this.ConvertByteArrayToString(ref ss, buffer4);
                    if (nOp_MMEMType == 2)
                    {
                        sGPIB2K = "Output:CH2:State?";
                    }
                    else
                    {
                        sGPIB2K = "Output2:State?";
                    }
                    buffer3 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                    pViSession = this.Write(buffer3);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    pViSession = this.Read(ref buffer4, (uint)buffer4.Length, ref ReturnCount);
                    if (pViSession != 0)
                    {
                        return false;
                    }
                    string str2 = string.Empty;
                    this.ConvertByteArrayToString(ref str2, buffer4);
                    if ((ss.Length > 0) && (str2.Length > 0))
                    {
                        string str3 = ss.Substring(0, 1);
                        string str4 = str2.Substring(0, 1);
                        if ((str3 == "1") || (str4 == "1"))
                        {
                            p_strRunState = "1";
                            return true;
                        }
                        return false;
                    }
                    // Reached only when one of the two replies converted to an empty string.
                    // sGPIB2K still holds the channel 2 query, so the common block below sends it
                    // once more and returns that reply as the run state.
                    break;

                default:
                    return false;
            }
            // Common path for series 7 and 8 and for the fallback above; Read is asked for at most
            // 50 bytes.
            buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer);
            if (pViSession != 0)
            {
                return false;
            }
            pViSession = this.Read(ref buffer2, (uint)buffer2.Length, ref ReturnCount);
            if (pViSession != 0)
            {
                return false;
            }
            this.ConvertByteArrayToString(ref p_strRunState, buffer2);
            this.Trim(ref p_strRunState);
            return true;
        }

        /// <summary>
        /// Reads the data-memory catalog with Data:Catalog?, accepted only for CheckAWGSeries code
        /// 3. Only one Read of up to 100 bytes is made, and its trimmed text is returned.
        /// </summary>
        public override bool GetAFGCatalog(ref string p_sCatalog)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            uint nOp_MMEMType = 0;
            string sGPIB2K = string.Empty;
            nOp_MMEMType = this.CheckAWGSeries();
            uint num2 = nOp_MMEMType;
            if (num2 == 3)
            {
                sGPIB2K = "Data:Catalog?";
            }
            else
            {
                return false;
            }
            buffer2 = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
            pViSession = this.Write(buffer2);
            if (pViSession != 0)
            {
                return false;
            }
            pViSession = this.Read(ref buffer, (uint)buffer.Length, ref ReturnCount);
            if (pViSession != 0)
            {
                return false;
            }
            this.ConvertByteArrayToString(ref p_sCatalog, buffer);
            this.Trim(ref p_sCatalog);
            return true;
        }
        
        /// <summary>
        /// Reads the number of points in edit memory with Data:Points? Emem, for CheckAWGSeries_NEW
        /// codes 2 and 3. The reply is returned as trimmed text, so the caller must parse the
        /// number. Exceptions are traced and returned as false.
        /// </summary>
        public override bool GetAFG_EMEMSize(ref string p_sEmemSize)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            int nOp_Temp = 5;
            string sGPIB2K = string.Empty;
            try
            {
                nOp_Temp = this.CheckAWGSeries_NEW();
                switch (nOp_Temp)
                {
                    case 2:
                    case 3:
                        sGPIB2K = "Data:Points? Emem";
                        break;

                    default:
                        return false;
                }
                
                this.ConvertStrToByteArray(sGPIB2K, ref buffer2);
                
                pViSession = this.Write(buffer2);
                if (pViSession != 0)
                {
                    return false;
                }
                
                pViSession = this.Read(ref buffer, (uint)buffer.Length, ref ReturnCount);
                if (pViSession != 0)
                {
                    return false;
                }
                
                this.ConvertByteArrayToString(ref p_sEmemSize, buffer);
                this.Trim(ref p_sEmemSize);
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetAFG_EMEMSize");
                return false;
            }
        }

        /// <summary>
        /// Sets the edit-memory point count by appending p_sEmemSize after a comma, for codes 2 and
        /// 3. Only the empty string is rejected: a null value passes the check and concatenates as
        /// empty. No range or number format is checked, so the caller must pass a count the
        /// instrument accepts.
        /// </summary>
        public override bool SetAFG_EMEMSize(string p_sEmemSize)
        {
            uint pViSession = 1;
            byte[] buffer = new byte[100];
            int nOp_Temp = 5;
            string sGPIB2K = string.Empty;
            try
            {
                if (p_sEmemSize == "")
                {
                    return false;
                }
                nOp_Temp = this.CheckAWGSeries_NEW();
                switch (nOp_Temp)
                {
                    case 2:
                    case 3:
                        sGPIB2K = "Data:Points Emem," + p_sEmemSize;
                        break;

                    default:
                        return false;
                }
                buffer = System.Text.Encoding.ASCII.GetBytes(sGPIB2K);
                pViSession = this.Write(buffer);
                if (pViSession != 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in SetAFG_EMEMSize");
                return false;
            }
        }
        
        /// <summary>
        /// Describes what channel p_nCh is doing as a text label. Code 2 returns the reply of
        /// ModeN:Type? through the common GetResponse call after the switch. Code 3 builds the
        /// label itself by checking burst state, then active modulation, then frequency mode, and
        /// returns at the first that applies. Every code 3 path returns inside its case, so only
        /// code 2 reaches the common call.
        /// </summary>
        public override bool GetAFGOperatingMode(short p_nCh, ref string p_sOprtgMode)
        {
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            int nOp_Temp = 5;
            string sGPIB2K = string.Empty;
            bool flag = false;
            try
            {
                if (p_nCh <= 0)
                {
                    return false;
                }
                nOp_Temp = this.CheckAWGSeries_NEW();
                switch (nOp_Temp)
                {
                    case 2:
                        sGPIB2K = "Mode" + Convert.ToString(p_nCh) + ":Type?";
                        break;

                    case 3:
                    {
                        string p_strGpib2k = "";
                        string p_strRes = "";
                        string str4 = "";
                        sGPIB2K = "Source" + Convert.ToString(p_nCh) + ":Burst:State?";
                        // Each sub-query goes through GetResponse, and a failure at any step
                        // returns false for the whole method.
                        flag = this.GetResponse(sGPIB2K, ref p_strGpib2k);
                        if (!flag)
                        {
                            return false;
                        }
                        // Burst takes precedence over everything else. Gated mode returns Burst
                        // Gated at once; otherwise the cycle count decides the suffix.
                        if (p_strGpib2k.StartsWith("1"))
                        {
                            p_sOprtgMode = "Burst";
                            sGPIB2K = "Source" + Convert.ToString(p_nCh) + ":Burst:MODe?";
                            flag = this.GetResponse(sGPIB2K, ref str4);
                            if (!flag)
                            {
                                return false;
                            }
                            if (str4.StartsWith("GAT"))
                            {
                                p_sOprtgMode = p_sOprtgMode + " Gated";
                                return true;
                            }
                            sGPIB2K = "Source" + Convert.ToString(p_nCh) + ":Burst:NCYCles?";
                            flag = this.GetResponse(sGPIB2K, ref p_strRes);
                            if (!flag)
                            {
                                return false;
                            }
                            // Infinite cycles may come back as text starting with INF or as
                            // 9.9E37, the value SCPI uses for infinity, and both give Inf-Cycle.
                            // Example: a reply of 5 gives Burst N-Cycles.
                            if (p_strRes.StartsWith("INF") || p_strRes.Equals("9.9E37"))
                            {
                                p_sOprtgMode = p_sOprtgMode + " Inf-Cycle";
                            }
                            else if (p_strRes.StartsWith("1"))
                            {
                                p_sOprtgMode = p_sOprtgMode + " 1-Cycle";
                            }
                            else
                            {
                                p_sOprtgMode = p_sOprtgMode + " N-Cycles";
                            }
                            return true;
                        }
                        // Without burst, the first enabled modulation type gives a label such as
                        // Modulation FM. A failed modulation query also yields NONE, so the method
                        // then goes on to the frequency-mode query.
                        string activeModulationType_AFG3xxx = "";
                        activeModulationType_AFG3xxx = this.GetActiveModulationType_AFG3xxx(p_nCh);
                        if (activeModulationType_AFG3xxx != "NONE")
                        {
                            p_sOprtgMode = "Modulation " + activeModulationType_AFG3xxx;
                            return true;
                        }
                        sGPIB2K = "Source" + Convert.ToString(p_nCh) + ":Freq:Mode?";
                        flag = this.GetResponse(sGPIB2K, ref p_strGpib2k);
                        if (!flag)
                        {
                            return false;
                        }
                        // An empty frequency-mode reply counts as failure, so code 3 never returns
                        // true with an empty label.
                        if (p_strGpib2k != "")
                        {
                            p_sOprtgMode = p_strGpib2k;
                            return true;
                        }
                        return false;
                    }
                    default:
                        return false;
                }
                flag = this.GetResponse(sGPIB2K, ref p_sOprtgMode);
                if (!flag)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("GetAFGOperatingMode exception in ArbVisa");
                return false;
            }
        }

        /// <summary>
        /// Returns the first modulation found enabled on channel p_nCh, checking AM, FM, PM and FSK
        /// in that order, or NONE. A reply counts as enabled when it starts with 1. Any failed
        /// query or exception stops the search and returns NONE, so the caller cannot tell a
        /// communication failure from an unmodulated channel, and later types are not checked.
        /// </summary>
        private string GetActiveModulationType_AFG3xxx(short p_nCh)
        {
            string p_strGpib2k = "";
            string p_strRes = "";
            bool flag = false;
            try
            {
                p_strGpib2k = "Source" + Convert.ToString(p_nCh) + ":AM:State?";
                // p_strRes is reused for all four queries, and each successful GetResponse
                // overwrites it before the test.
                flag = this.GetResponse(p_strGpib2k, ref p_strRes);
                if (!flag)
                {
                    return "NONE";
                }
                if (p_strRes.StartsWith("1"))
                {
                    return "AM";
                }
                p_strGpib2k = "Source" + Convert.ToString(p_nCh) + ":FM:State?";
                flag = this.GetResponse(p_strGpib2k, ref p_strRes);
                if (!flag)
                {
                    return "NONE";
                }
                if (p_strRes.StartsWith("1"))
                {
                    return "FM";
                }
                p_strGpib2k = "Source" + Convert.ToString(p_nCh) + ":PM:State?";
                flag = this.GetResponse(p_strGpib2k, ref p_strRes);
                if (!flag)
                {
                    return "NONE";
                }
                if (p_strRes.StartsWith("1"))
                {
                    return "PM";
                }
                p_strGpib2k = "Source" + Convert.ToString(p_nCh) + ":FSK:State?";
                flag = this.GetResponse(p_strGpib2k, ref p_strRes);
                if (!flag)
                {
                    return "NONE";
                }
                if (p_strRes.StartsWith("1"))
                {
                    return "FSK";
                }
                return "NONE";
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("GetActiveModulationType_AFG3xxx exception in ArbVisa");
            }
            return "NONE";
        }
        
        /// <summary>
        /// Sends one command and reads its reply into p_strRes, trimmed; the operating-mode methods
        /// use it for every query. An empty command returns false before any write. A failed Write
        /// or Read leaves p_strRes as it was, and exceptions are traced and turned into false.
        /// </summary>
        private bool GetResponse(string p_strGpib2k, ref string p_strRes)
        {
            uint pViSession = 1;
            uint ReturnCount = 0;
            byte[] buffer = new byte[100];
            byte[] buffer2 = new byte[100];
            try
            {
                if (p_strGpib2k == "")
                {
                    return false;
                }
                this.ConvertStrToByteArray(p_strGpib2k, ref buffer2);
                pViSession = this.Write(buffer2);
                if (pViSession != 0)
                {
                    return false;
                }
                // Read is asked for at most the 100 bytes of buffer.
                pViSession = this.Read(ref buffer, (uint)buffer.Length, ref ReturnCount);
                if (pViSession != 0)
                {
                    return false;
                }
                this.ConvertByteArrayToString(ref p_strRes, buffer);
                this.Trim(ref p_strRes);
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("GetResponse exception in ArbVisa");
            }
            return false;
        }
    }
}
