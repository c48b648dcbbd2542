/*
 * Builds instrument command strings for channel offset, sample clock, marker state and levels, run
 * mode, waveform loading, run/stop and channel output, and sends them with Write, reading replies
 * with Read for queries. Each method first asks which instrument series is connected, through
 * CheckAWGSeries (compared with SeriesNumber members) or CheckAWGSeries_NEW (compared with raw
 * integer codes), and picks a command form per series, returning false for series it does not
 * handle. Query methods share one path: Write the query, Read into a 100-byte buffer, convert it
 * with ConvertByteArrayToString and Trim the result in place. A status from Write or Read counts
 * as success only when it is zero. LoadFile relies on QueryOPC polling and on GetCurrentFile,
 * which in turn uses Format, to confirm that a load took effect.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Globalization;

namespace ArbConnect
{
   public partial class ArbVisa: ArbBase
    {
        /// <summary>
        /// Sends an offset command for channel nCh. Offset is passed through as text and never
        /// parsed, so any unit or format check is left to the instrument. An empty Offset or a
        /// channel of zero or below returns false before any instrument traffic; otherwise true
        /// means only that Write returned status 0.
        /// </summary>
        public override bool SetOffset(string Offset, System.Int16 nCh)
        {
            uint l_rStatus = 1;
            // Passed by ref to ConvertStrToByteArray below, which fills it from Buffer before it
            // is written.
            byte[] OutputString = new byte[100];
            int l_nSeries = 8;
            string Buffer = string.Empty;
            try
            {
                if ((Offset == "") || (nCh <= 0))
                    return (false);
                // The conversion is checked, so a series value that does not fit an int throws
                // OverflowException; the catch below turns that into a false return.
                l_nSeries = checked((int)CheckAWGSeries_NEW());
                // Raw codes from CheckAWGSeries_NEW choose the syntax. Example: code 0 with nCh 1
                // and Offset "0.5" builds "SOURCE1:VOLTAGE:LEVEL:IMMEDIATE:OFFSET 0.5".
                switch (l_nSeries)
                {
                    case 0: //AWG520
                    case 2: //TekExpress
                    case 3: //AWG610
                    case 4: //AWG5000
                    case 7: //AWG600
                        {
                            Buffer = "SOURCE" + nCh.ToString() + ":VOLTAGE:LEVEL:IMMEDIATE:OFFSET " + Offset;
                            break;
                        }
                    case 1:     //AWG400
                        {
                            // HeaderOff is called before the command is built; if it fails the
                            // method returns false and nothing is written.
                            if (!(HeaderOff()))
                                return false;
                            // Example: nCh 2 and Offset "0.25" give ":CH2:OFFSET 0.25".
                            Buffer = ":CH" + nCh.ToString() + ":OFFSET " + Offset;
                            break;
                        }
                    case 5: //AWG710
                    case 6: //AWG710B
                        {
                            // This form carries no channel field, so nCh only has to pass the
                            // check above and does not choose a channel.
                            Buffer = ":AFG:OFFSET " + Offset;
                            break;
                        }
                    default:
                        return (false);
                }
                ConvertStrToByteArray(Buffer, ref OutputString);
                l_rStatus = Write(OutputString);
                // A nonzero status from Write is reported only as false; the status value itself
                // is not passed on.
                if (l_rStatus != 0)
                {
                    return (false);
                }
                return (true);
            }
            catch
            {
                // Any exception is traced and swallowed, and the method falls through to return
                // false.
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in SetOffset");
            }
            return false;
        }
        /// <summary>
        /// Queries the offset for channel nCh and stores the trimmed reply text in p_strOffset.
        /// p_strOffset is assigned only after both Write and Read return 0, so every early false
        /// leaves the caller's value in place. The reply is not parsed into a number.
        /// </summary>
        public override bool GetOffset(System.Int16 nCh, ref string p_strOffset)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            int l_nSeries = 8;
            string Buffer = string.Empty;
            try
            {
                if (nCh <= 0)
                    return (false);
                l_nSeries = checked((int)CheckAWGSeries_NEW());
                switch (l_nSeries)
                {
                    case 0: //AWG520
                    case 2: //TekExpress
                    case 3: //AWG610
                    case 4: //AWG5000
                    case 7: //AWG600
                        {
                            Buffer = "SOURCE" + System.Convert.ToString(nCh) + ":VOLTAGE:LEVEL:IMMEDIATE:OFFSET?";
                            break;
                        }
                    case 1:     //AWG400
                        {
                            // Same HeaderOff precondition as in SetOffset: a failure returns false
                            // before any query is sent.
                            if (!(HeaderOff()))
                                return false;
                            Buffer = ":CH" + System.Convert.ToString(nCh) + ":OFFSET?";
                            break;
                        }
                    case 5: //AWG710
                    case 6: //AWG710B
                        {
                            // No channel appears in this query, so every valid nCh reads the same
                            // value.
                            Buffer = ":AFG:OFFSET?";
                            break;
                        }
                    default:
                        return (false);
                }
                ConvertStrToByteArray(Buffer, ref OutputString);
                l_rStatus = Write(OutputString);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                // Reads up to the buffer length of 100 bytes. l_Retcnt receives the returned count
                // but is not used afterwards; the converter is given the whole buffer, not the
                // count.
                l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_Retcnt);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                ConvertByteArrayToString(ref p_strOffset, InputString);
                // Trim works through ref, replacing p_strOffset with its trimmed form.
                Trim(ref p_strOffset);
                return true;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetOffset");
            }
            return false;
        }
       /*
            Set Clock 
       */
        public override bool SetClock(System.Int16 l_nChNo, double Clock)
        {
            // Unlike SetOffset this method has no try block, so exceptions from the helpers reach
            // the caller instead of becoming false.
            uint l_rStatus = 1;
            // Only exactly zero is refused, so negative values pass through. Clock is formatted
            // with the invariant culture, so the decimal separator is always a point.
            if (Clock == 0)
                return false;
            byte[] OutputString = new byte[100];
            byte[] aReadBuf = new byte[100];
            uint l_nSeries;
            string sStr = string.Empty;

            // Series values outside the three cases below return false without writing anything.
            l_nSeries = CheckAWGSeries();

            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                    // Example: l_nChNo 1 and Clock 1e9 give "Source1:FREQ:FIXED 1000000000".
                    sStr = "Source" + System.Convert.ToString(l_nChNo) + ":FREQ:FIXED " + Clock.ToString(CultureInfo.InvariantCulture);
                    break;

                case (uint)SeriesNumber.AWG400:
                    // The channel argument is ignored in this series; Source1 is always addressed.
                    sStr = "Source1:FREQ:FIXED " + Clock.ToString(CultureInfo.InvariantCulture);
                    break;

                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // The clock source is switched to internal first. The status of that write is
                    // overwritten by the frequency write below, so only a failure of the second
                    // write is reported.
                    sStr = "Clock:Source Internal";
                    OutputString = Encoding.ASCII.GetBytes(sStr);
                    l_rStatus = Write(OutputString);
                    sStr = "Clock:Freq " + Clock.ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    return (false);
            }
            // Encoding.ASCII.GetBytes sizes the array to the command exactly, replacing the
            // 100-byte buffer made at the top.
            aReadBuf = Encoding.ASCII.GetBytes(sStr);

            l_rStatus = Write(aReadBuf);
            if (l_rStatus != 0)
            {
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// Queries the sample clock and returns the trimmed reply text in p_strSampleClock; the
        /// text is not parsed into a number. The series checks and the Write then Read order match
        /// SetClock's command forms. Like SetClock it has no try block.
        /// </summary>
        public override bool GetClock(short l_nCh, ref string p_strSampleClock)
        {
            uint l_rStatus = 1;
            uint l_Retcount = 0;
            byte[] OutputString = new byte[100];
            byte[] aReadBuf = new byte[100];
            uint l_nSeries;
            string sStr = string.Empty;

            l_nSeries = CheckAWGSeries();

            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                    sStr = "Source" + System.Convert.ToString(l_nCh) + ":FREQ:FIXED?";
                    break;

                case (uint)SeriesNumber.AWG400:
                    // As in SetClock, the channel argument is ignored in this series.
                    sStr = "Source1:FREQ:FIXED?";
                    break;

                case (uint)SeriesNumber.TEKEXPRESS:
                    // HeaderOff must succeed before the query is sent; a failure returns false
                    // with p_strSampleClock unchanged.
                    if (!(HeaderOff()))
                        return false;
                    sStr = "Clock:Freq?";
                    break;

                default:
                    return (false);
            }
            aReadBuf = Encoding.ASCII.GetBytes(sStr);

            l_rStatus = Write(aReadBuf);
            if (l_rStatus != 0)
            {
                return (false);
            }
            // The reply is read into OutputString, the buffer made for 100 bytes at the top;
            // l_Retcount is filled but not consulted.
            l_rStatus = Read(ref OutputString, checked((uint)unchecked(OutputString.Length)), ref l_Retcount);
            if (l_rStatus != 0)
            {
                return (false);
            }
            // p_strSampleClock is written only on this path, after both Write and Read returned 0.
            ConvertByteArrayToString(ref p_strSampleClock, OutputString);
            Trim(ref p_strSampleClock);
            return (true);
        }
        /// <summary>
        /// Turns the marker output on for channel l_nCh without asking for the series, so the same
        /// command form goes to every instrument. There is no channel check, so a channel of 0
        /// produces "Output0:Marker:State ON".
        /// </summary>
        public override bool SetMarkerON(System.Int16 l_nCh)
        {
            uint l_rStatus = 1;

            string Str = string.Empty;

            Str = "Output" + System.Convert.ToString(l_nCh) + ":Marker:State ON";

            // The array is one byte longer than the command. Example: "Output1:Marker:State ON"
            // has 23 characters, so a 24-byte array is filled by ConvertStrToByteArray.
            byte[] aReadBuf = new byte[checked(Str.Length + 1)];

            ConvertStrToByteArray(Str, ref aReadBuf);

            // The returned status is the only success signal; the new marker state is not read
            // back.
            l_rStatus = Write(aReadBuf);

            if (l_rStatus != 0)
            {
                return (false);
            }

            return (true);

        }
        /// <summary>
        /// Mirror of SetMarkerON that sends State OFF; it also skips the series and channel checks.
        /// </summary>
        public override bool SetMarkerOFF(System.Int16 l_nCh)
        {
            uint l_rStatus = 1;

            string Str = string.Empty;

            Str = "Output" + System.Convert.ToString(l_nCh) + ":Marker:State OFF";

            // Example: "Output1:Marker:State OFF" has 24 characters, giving a 25-byte array.
            byte[] aReadBuf = new byte[checked(Str.Length + 1)];

            ConvertStrToByteArray(Str, ref aReadBuf);

            l_rStatus = Write(aReadBuf);

            if (l_rStatus != 0)
            {
                return (false);
            }

            return (true);

        }
        /// <summary>
        /// Queries the marker state for channel l_nCh with one command form for every series and
        /// returns the trimmed reply text. No series or channel check is made, and there is no try
        /// block.
        /// </summary>
        public override bool GetMarkerState(System.Int16 l_nCh, ref string p_sMarkerState)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            string l_sBuf = string.Empty;

            l_sBuf = "Output" + System.Convert.ToString(l_nCh) + ":Marker:State?";
            // Replaces the 100-byte buffer with exactly the encoded query bytes.
            OutputString = Encoding.ASCII.GetBytes(l_sBuf);

            l_rStatus = Write(OutputString);

            if (l_rStatus != 0)
            {
                return (false);
            }

            l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_Retcnt);

            if (l_rStatus != 0)
            {
                return (false);
            }

            string l_sTemp = string.Empty;

            // The reply goes to a local string first; p_sMarkerState is assigned only after
            // conversion succeeds.
            ConvertByteArrayToString(ref l_sTemp, InputString);

            p_sMarkerState = l_sTemp;
            Trim(ref p_sMarkerState);
            return (true);

        }
        /// <summary>
        /// Sets the marker 1 high level for channel l_nCh. AWG600 and AWG400 share the Source form;
        /// TEKEXPRESS is accepted only for two exact instrument names, and every other series
        /// returns false without writing.
        /// </summary>
        public override bool SetMarker1High(System.Int16 l_nCh, double l_fVolts)
        {
            uint l_rStatus = 1;
            byte[] OutputString = new byte[100];
            uint l_nSeries;
            string sStr = string.Empty;

            l_nSeries = CheckAWGSeries();

            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    // The voltage is formatted with the invariant culture for the decimal
                    // separator.
                    sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:high " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    // Example: l_nCh 2 and l_fVolts 0.5 give
                    // "Source2:Marker1:Voltage:Level:Immediate:high 0.5".
                    break;

                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // Plain string equality, so case and spacing in m_strInstrName must match
                    // exactly. Any other name returns false, after HeaderOff has already been
                    // called.
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        // Example: l_nCh 1 and 1.2 volts give ":CH1:MarkerLevel1:High 1.2".
                        sStr = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel1:High " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    }
                    else
                        return (false);

                    break;
                default:
                    return (false);
            }
            OutputString = Encoding.ASCII.GetBytes(sStr);

            // Success means only that Write returned 0; the level is not read back.
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// Sets the marker 1 low level; the series and instrument-name rules are the same as in
        /// SetMarker1High, only the command's last word differs.
        /// </summary>
        public override bool SetMarker1Low(System.Int16 l_nCh, double l_fVolts)
        {
            uint l_rStatus = 1;
            byte[] OutputString = new byte[100];
            uint l_nSeries;
            l_nSeries = CheckAWGSeries();
            string sStr = string.Empty;

            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    // Example: l_nCh 1 and -0.5 volts give
                    // "Source1:Marker1:Voltage:Level:Immediate:Low -0.5".
                    sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:Low " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // Same exact-name rule as the high-level setter; other names return false
                    // after HeaderOff.
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        sStr = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel1:Low " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    }
                    else
                        return (false);
                    break;
                default:
                    return (false);
            }
            OutputString = Encoding.ASCII.GetBytes(sStr);

            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            return (true);

        }
        /// <summary>
        /// Queries the marker 1 high level and returns the trimmed reply text. The series rules
        /// match SetMarker1High, but the whole body sits in a try block, so exceptions are traced
        /// and reported as false.
        /// </summary>
        public override bool GetMarker1High(System.Int16 l_nCh, ref string p_sMarkerHighVoltg)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            bool ParseRet = false;

            try
            {
    
                uint 
                    l_nSeries = 0;
                string 
                    sStr = string.Empty;

                l_nSeries = CheckAWGSeries();

                switch (l_nSeries)
                {
                    case (uint)SeriesNumber.AWG600:
                    case (uint)SeriesNumber.AWG400:
                        sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:high?";
                        break;
                    case (uint)SeriesNumber.TEKEXPRESS:
                        if (!(HeaderOff()))
                            return false;
                        if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                        {
                            // The query uses a lower-case "ch" prefix with no leading colon,
                            // unlike the setter's ":CH" form.
                            sStr = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel1:high?";
                        }
                        else
                            return (false);
                        break;
                    default:
                        return (false);
                }
                OutputString = Encoding.ASCII.GetBytes(sStr);

                l_rStatus = Write(OutputString);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                // l_Retcnt is filled by Read but the whole 100-byte buffer is converted.
                l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_Retcnt);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                string sTemp = string.Empty;
                ConvertByteArrayToString(ref sTemp, InputString);

                p_sMarkerHighVoltg = sTemp;
                Trim(ref p_sMarkerHighVoltg);
                // ParseRet only marks that the write and read succeeded; the reply is never
                // parsed.
                ParseRet = true;

                return ParseRet;
            }
            catch
            {
                // The trace message names this method; the reply parameter keeps whatever value it
                // had before the exception.
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetMarker1High()");
                ParseRet = false;
            }
            return ParseRet;
        }
        /// <summary>
        /// Queries the marker 1 low level; it follows the same path and catch handling as
        /// GetMarker1High, with the query ending in Low?.
        /// </summary>
        public override bool GetMarker1Low(System.Int16 l_nCh, ref string p_sMarkerLowVoltg)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            bool ParseRet = false;
            try
            {
                uint 
                    l_nSeries = 0;
                string 
                    sStr = string.Empty;
                l_nSeries = CheckAWGSeries();
                switch (l_nSeries)
                {
                    case (uint)SeriesNumber.AWG600:
                    case (uint)SeriesNumber.AWG400:
                        sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker1:Voltage:Level:Immediate:Low?";
                        break;
                    case (uint)SeriesNumber.TEKEXPRESS:
                        if (!(HeaderOff()))
                            return false;
                        if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                        {
                            // Example: l_nCh 2 gives "ch2:Markerlevel1:Low?".
                            sStr = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel1:Low?";
                        }
                        else
                            return (false);
                        break;
                    default:
                        return (false);
                }
                OutputString = Encoding.ASCII.GetBytes(sStr);
                l_rStatus = Write(OutputString);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_Retcnt);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                string sTemp = string.Empty;
                ConvertByteArrayToString(ref sTemp, InputString);
                // The output parameter is set only after both Write and Read returned 0.
                p_sMarkerLowVoltg = sTemp;

                Trim(ref p_sMarkerLowVoltg);
                ParseRet = true;

                return ParseRet;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetMarker1Low()");
                ParseRet = false;
            }
            return ParseRet ;
        }
        /// <summary>
        /// Sets the marker 2 high level. The series and instrument-name rules are the same as for
        /// marker 1; only the marker number in the command changes.
        /// </summary>
        public override bool SetMarker2High(System.Int16 l_nCh, double l_fVolts)
        {
            uint l_rStatus = 1;
            byte[] OutputString = new byte[100];
            uint l_nSeries;
            l_nSeries = CheckAWGSeries();
            string sStr = string.Empty;
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    // Example: l_nCh 1 and 2.0 volts give
                    // "Source1:Marker2:Voltage:Level:Immediate:High 2" because the invariant
                    // format drops the trailing ".0".
                    sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:High " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // Names other than the two listed return false after HeaderOff has run.
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        sStr = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel2:High " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    }
                    else
                        return (false);
                    break;
                default:
                    return (false);
            }
            OutputString = Encoding.ASCII.GetBytes(sStr);
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// Sets the marker 2 low level, mirroring SetMarker2High with a Low suffix.
        /// </summary>
        public override bool SetMarker2Low(System.Int16 l_nCh, double l_fVolts)
        {
            uint l_rStatus = 1;
            byte[] OutputString = new byte[100];
            uint l_nSeries;
            string sStr = string.Empty;

            l_nSeries = CheckAWGSeries();
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    // Example: l_nCh 2 and 0 volts give
                    // "Source2:Marker2:Voltage:Level:Immediate:Low 0".
                    sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:Low " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                    {
                        sStr = ":CH" + System.Convert.ToString(l_nCh) + ":MarkerLevel2:Low " + System.Convert.ToString(l_fVolts, CultureInfo.InvariantCulture);
                    }
                    else
                        return (false);
                    break;
                default:
                    return (false);
            }
            OutputString = Encoding.ASCII.GetBytes(sStr);
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
                return (true);
        }
        /// <summary>
        /// Queries the marker 2 high level, with the same flow, name rule and exception handling as
        /// GetMarker1High.
        /// </summary>
        public override bool GetMarker2High(System.Int16 l_nCh, ref string p_sMarkerHighVoltg)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            bool ParseRet = false;

            try
            {
                uint  l_nSeries = 0;
                
                string    sStr = string.Empty;

                l_nSeries = CheckAWGSeries();
                sStr = string.Empty;

                switch (l_nSeries)
                {
                    case (uint)SeriesNumber.AWG600:
                    case (uint)SeriesNumber.AWG400:
                        sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:high?";
                        break;
                    case (uint)SeriesNumber.TEKEXPRESS:
                        if (!(HeaderOff()))
                            return false;
                        if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                        {
                            // Example: l_nCh 1 gives "ch1:Markerlevel2:high?".
                            sStr = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel2:high?";
                        }
                        else
                            return (false);
                        break;

                    default:
                        return (false);
                }
                OutputString = Encoding.ASCII.GetBytes(sStr);

                l_rStatus = Write(OutputString);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                // Any nonzero Read status ends the method with false before the output parameter
                // is touched.
                l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_Retcnt);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                string sTemp = string.Empty;
                ConvertByteArrayToString(ref sTemp, InputString);

                p_sMarkerHighVoltg = sTemp;
                Trim(ref p_sMarkerHighVoltg);
                ParseRet = true;

                return ParseRet;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetMarker2High()");
                ParseRet = false;
            }

            return ParseRet;
        }
        /// <summary>
        /// Queries the marker 2 low level; only the command text differs from GetMarker2High.
        /// </summary>
        public override bool GetMarker2Low(System.Int16 l_nCh, ref string p_sMarkerLowVoltg)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            bool ParseRet = false;
            try
            {
                uint  l_nSeries = 0;string 
                    sStr = string.Empty;

                l_nSeries = CheckAWGSeries();
                sStr = string.Empty;

                switch (l_nSeries)
                {
                    case (uint)SeriesNumber.AWG600:
                    case (uint)SeriesNumber.AWG400:
                        sStr = "Source" + System.Convert.ToString(l_nCh) + ":Marker2:Voltage:Level:Immediate:Low?";
                        break;
                    case (uint)SeriesNumber.TEKEXPRESS:
                        if (!(HeaderOff()))
                            return false;
                        if ((m_strInstrName == "AWG2040") || (m_strInstrName == "AWG2041"))
                        {
                            // Example: l_nCh 2 gives "ch2:Markerlevel2:low?".
                            sStr = "ch" + System.Convert.ToString(l_nCh) + ":Markerlevel2:low?";
                        }
                        else
                            return (false);
                        break;
                    default:
                        return (false);
                }
                OutputString = Encoding.ASCII.GetBytes(sStr);
                l_rStatus = Write(OutputString);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_Retcnt);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                string sTemp = string.Empty;
                ConvertByteArrayToString(ref sTemp, InputString);

                p_sMarkerLowVoltg = sTemp;
                Trim(ref p_sMarkerLowVoltg);
                ParseRet = true;

                return ParseRet;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ArbVisa Exception GetMarker2Low()");
                ParseRet = false;
            }
            return ParseRet;
        }
        /// <summary>
        /// Queries the run mode and returns the trimmed reply text. The buffer names are swapped
        /// relative to most methods here: InputString carries the outgoing query and OutputString
        /// receives the reply.
        /// </summary>
        public override bool GetMode(ref string p_strMode)
        {
            uint l_rStatus = 1;
            uint l_Retcnt = 0;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];

            uint l_nSeries = 0;
            l_nSeries = CheckAWGSeries();
            string Buffer = string.Empty;
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    Buffer = "AWGControl:RMODe?";
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // HeaderOff must succeed first; otherwise false is returned and p_strMode is
                    // unchanged.
                    Buffer = "MODE?";
                    break;
                default:
                    return (false);
            }
            InputString = Encoding.ASCII.GetBytes(Buffer);
            l_rStatus = Write(InputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            // Reply bytes are read into OutputString, up to its 100-byte length.
            l_rStatus = Read(ref OutputString, checked((uint)unchecked(OutputString.Length)), ref l_Retcnt);
            if (l_rStatus != 0)
            {
                return (false);
            }
            ConvertByteArrayToString(ref p_strMode, OutputString);
            Trim(ref p_strMode);
            return true;
        }
        /// <summary>
        /// Sets the run mode. Mode is appended verbatim with no validation, so any text, including
        /// an empty string, is sent after the command word.
        /// </summary>
        public override bool SetMode(string Mode)
        {
               uint l_rStatus = 1;
               byte[] OutputString= new byte[100];
               uint l_nSeries = 0;
               l_nSeries = CheckAWGSeries();
               string Buffer = string.Empty;
               switch (l_nSeries)
               {
                   case (uint)SeriesNumber.AWG600:
                   case (uint)SeriesNumber.AWG400:
                       // Example: Mode "TRIG" gives "AWGControl:RMODe TRIG". A null Mode
                       // concatenates as empty text.
                       Buffer = "AWGControl:RMODe " + Mode;
                       break;
                   case (uint)SeriesNumber.TEKEXPRESS:
                       if (!(HeaderOff()))
                           return false;
                       // This series takes a shorter "MODE" command instead of AWGControl:RMODe.
                       Buffer = "MODE " + Mode;
                       break;
                   default:
                       return (false);
               }
        
               OutputString = Encoding.ASCII.GetBytes(Buffer);
               l_rStatus = Write(OutputString);
               if (l_rStatus != 0)
               {
                   return (false);
               }
               return true;
        }
        /// <summary>
        /// Load the File in to AWG for given channel
        /// </summary>
        /// <param name="l_nCh">Specifies Channel Number</param>
        /// <returns>on success returns true, if fails returns false</returns>
        public override bool LoadFile(System.Int16 l_nCh, string FileName)
        {
         
            // Loads FileName for channel l_nCh in three stages: a series-specific load command, a
            // QueryOPC wait, then a check. For every series except AWG400 the check reads the
            // current file back with GetCurrentFile and needs an exact match with FileName,
            // possibly shortened below; for AWG400 a waveform selection command is sent instead.
            // There is no try block.
            uint l_rStatus = 1;
            bool l_nStatus = false;
            bool isOpc = false;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            byte[] l_socutputString = new byte[100];
            uint l_nSeries = 0;
            string sStr = string.Empty;
            string l_FileName = string.Empty;
            string l_socbuffer = string.Empty;
            l_nSeries = CheckAWGSeries();
            int l_inti = 0;
            // Poll limit for the first wait in the TEKEXPRESS branch; it is raised to 105 for the
            // shared wait after the main command.
            int l_NtimeExpire = 45; //waits for the event to be cleared
            string l_method = string.Empty;
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                    // Example: l_nCh 1 and "sine.wfm" give Source1:Function:User "sine.wfm".
                    sStr = "Source" + System.Convert.ToString(l_nCh) + ":Function:User \"" + FileName + "\"";
                    break;
                case (uint)SeriesNumber.AWG400:
                    StringBuilder l_sTemp = new StringBuilder(256);
                    // Drops the last four characters, so "sine.wfm" becomes "sine". A FileName
                    // shorter than four characters makes Substring throw, and nothing here catches
                    // it.
                    l_method = FileName.Substring(0, checked(FileName.Length - 4));
                    // l_method and FileName fill the two %s slots of the import command; l_method
                    // is reused later for the waveform selection.
                    sprintf(l_sTemp,"MMEMory:IMPort \"%s\", \"%s\",WFM", l_method, FileName);
                    sStr = l_sTemp.ToString();
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    // The name is cut to an eight-character base. Example: "longwaveform.wfm" has
                    // its dot at index 12, so it becomes "longwave.wfm"; "longwaveform" with no
                    // dot and length 12 also becomes "longwave.wfm".
                    int l_temp = FileName.Length;
                    int index = FileName.LastIndexOf(".");
             
                    // A dot at index 8 or below leaves the name unchanged whatever its extension.
                    // FileName is reassigned here, so the final comparison uses the shortened
                    // name.
                    if ((index != -1) && (index > 8))
                        FileName = FileName.Substring(0, 8) + FileName.Substring(index);
                    else if ((index == -1) && (l_temp > 8))
                        FileName = FileName.Substring(0, 8) + ".wfm";
                    // HeaderOff runs only after the name is shortened; its failure returns false
                    // before any write.
                    if (!(HeaderOff()))
                        return false;
                    sStr = "MMEM:Load \"" + FileName + "\"";
                    // The status of this load write is overwritten by QueryOPC below and never
                    // checked.
                    AssignByteArray(sStr, ref InputString);
                    l_rStatus = Write(InputString);
                    isOpc = false;
                    l_inti = 0;
                    // Polls up to l_NtimeExpire times, stopping early once isOpc becomes true.
                    // QueryOPC's status is not inspected, so reaching the limit only ends the
                    // wait.
                    do
                    {
                        l_rStatus = QueryOPC(ref isOpc);
                        l_inti = checked(l_inti + 1);
                    }
                    while (!((l_inti == l_NtimeExpire) | isOpc));
                    // Example: l_nCh 2 and "longwave.wfm" give ch2:waveform "longwave.wfm", which
                    // the shared write below sends.
                    sStr = "ch" + System.Convert.ToString(l_nCh) + ":waveform \"" + FileName + "\"";
                    break;
                default:
                    return (false);
            }
            // AssignByteArray fills the 100-byte OutputString by ref; only this write's status can
            // fail the method.
            AssignByteArray(sStr, ref OutputString);
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            isOpc = false;
            l_inti = 0;
            // The second wait allows up to 105 polls for every series. Running out without isOpc
            // still goes on to the check.
            l_NtimeExpire = 105;
            do
            {
                l_rStatus = QueryOPC(ref isOpc);
                l_inti = checked(l_inti + 1);
            }
               while (!((l_inti == l_NtimeExpire) | isOpc));
            
            // Only non-AWG400 series are verified by reading the loaded name back.
            if (l_nSeries != (uint)SeriesNumber.AWG400)
            {
                    l_nStatus = GetCurrentFile(l_nCh, ref l_FileName);
                    if (l_nStatus == false)
                    {
                        return false;
                    }
                // Plain string equality: a reply differing from FileName in case or content
                // returns false even though the load command was accepted.
                if ((l_FileName != FileName))
                {
                    return (false);
                }
            }
            else
            {
                // Selects the waveform by the base name taken from FileName. This write's status
                // is not checked, so the method returns true whatever it reports.
                sStr = "Source" + System.Convert.ToString(l_nCh) + ":Waveform \"" + l_method + "\"";
                AssignByteArray(sStr, ref l_socutputString);
                l_rStatus = Write(l_socutputString);
            }
            return true;
        }
        /// <summary>
        /// Queries the waveform file name for channel l_nCh and returns it trimmed. For AWG400 the
        /// raw reply is kept; other series pass it through Format, which chooses its rules from
        /// CheckAWGSeries_NEW codes rather than from the series found here.
        /// </summary>
        public override bool GetCurrentFile(System.Int16 l_nCh, ref string p_strFileName)
        {
            uint l_rStatus = 1;
            uint l_RetCnt = 0;

            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            uint l_nSeries = 0;
            l_nSeries = CheckAWGSeries();
            string sBuf = string.Empty;
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                    sBuf = "Source" + System.Convert.ToString(l_nCh) + ":Function:User?";
                    break;
                case (uint)SeriesNumber.AWG400:
                    sBuf = "Source" + System.Convert.ToString(l_nCh) + ":Waveform?";
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // Same lower-case "ch" prefix as the waveform assignment in LoadFile.
                    sBuf = "ch" + System.Convert.ToString(l_nCh) + ":Waveform?";
                    break;
                case (uint)SeriesNumber.AWG3000:
                    // AWG3000 is refused before anything is written.
                    return (false);
            }
            OutputString = System.Text.Encoding.ASCII.GetBytes(sBuf);
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            // Any nonzero Read status returns false and leaves p_strFileName unchanged.
            l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_RetCnt);
            if (l_rStatus != 0)
            {
                return (false);
            }
            ConvertByteArrayToString(ref p_strFileName, InputString);
            if (l_nSeries != (uint)SeriesNumber.AWG400)
            {
                // Format returns an empty string for codes other than 0, 1 and 4, so those series
                // get an empty name.
                p_strFileName = Format(p_strFileName);
            }
            Trim(ref p_strFileName);
            return true;
        }
        /// <summary>
        /// Pulls a bare file name out of a quoted query reply. The rules follow
        /// CheckAWGSeries_NEW's code; for any code without a case the result is the empty string it
        /// starts with. Exceptions are traced, and whatever p_strOut holds at that point is
        /// returned.
        /// </summary>
        private string Format( string p_strState )
        {

            string p_strOut = "";
            int l_nLen = 0;
            int l_nSeries = 8;
            try
            {
                l_nSeries = checked((int)CheckAWGSeries_NEW());
                switch (l_nSeries)
                {
                    case 0: // los AWG500/AWG700
                        // The first two characters decide the handling: an empty quoted pair means
                        // no file.
                        l_nLen = 2;
                        if (p_strState.Length >= l_nLen)
                        {
                            p_strOut = p_strState.Substring(0, l_nLen);
                        }
                        if (p_strOut == "\"\"")
                        {
                            return "";
                        }
                        // A reply starting with a quote and a slash is treated as a path. Example:
                        // "/dir/sub/file.wfm","MAIN" has its last slash at index 9 and its comma
                        // at 19, so imax is 17 and Substring(10, 8) gives file.wfm.
                        if (p_strOut == "\"/")
                        {
                            int Index2 = 3, first = 0, second = 0, imax;
                            first = 2;
                            // The scan starts at index 3 and keeps the last slash found; second
                            // stays 0 when the path has only its leading slash.
                            for (; p_strState.Length > Index2; Index2 = checked(Index2 + 1))
                            {
                                if (p_strState[Index2] == '/')
                                {
                                    second = Index2;
                                }
                            }
                            imax = 0;
                            // imax is moved back two places from the comma, past the closing
                            // quote, to the name's last character. A reply with no comma gives -3,
                            // and Substring throws into the catch.
                            imax = p_strState.IndexOf(",");
                            imax = checked(imax - 1);
                            imax = checked(imax - 1);
                            if (second > first)
                            {
                                p_strOut = checked(p_strState.Substring(second + 1, imax - second));
                            }
                            else
                            {
                                // Single-slash example: "/file.wfm",... has its comma at 11, so
                                // imax is 9 and Substring(2, 8) gives file.wfm.
                                p_strOut = p_strState.Substring(first, checked(imax - (first - 1)));
                            }
                        }
                        break;
                    case 4: // Vantage
                        {
                            // Example: "file.wfm","MAIN" has its comma at 10, so Substring(1, 8)
                            // gives file.wfm.
                            int iMax = p_strState.IndexOf(",", 0, p_strState.Length);
                            p_strOut = p_strState.Substring(1, checked(iMax - 2));
                            break;
                        }
                    case 1: // los AWG400
                        if (p_strState == "\"\"")
                        {
                            return "";
                        }
                        int first1 = 0, second1 = 0;
                        // Takes the text between the first and the last double quote. Example:
                        // "file.wfm" gives file.wfm.
                        first1 = p_strState.IndexOf("\"");
                        if (first1 != -1)
                        {
                            second1 = p_strState.LastIndexOf("\"");
                            if (second1 != -1)
                            {
                                p_strOut = checked(p_strState.Substring(first1 + 1, second1 - first1 - 1));
                            }
                        }
                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("CArbEther Exception in Format()");
            }

            return p_strOut;
        }
       /// <summary>
        /// Trun the AWG in to RUN mode
       /// </summary>
        /// <returns>on success returns true, if fails returns false</returns>
        public override bool Run()
        {
            // AWG600 and AWG400 use one run command. For TEKEXPRESS, run is done through channel
            // output states instead. No try block is used, so helper exceptions reach the caller.
            uint l_rStatus = 1;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            byte[] Readfunc = new byte[100];
            uint l_nSeries = 0;
            uint l_rolcnt = 0;
            string sStr = string.Empty;
            l_nSeries = CheckAWGSeries();
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    sStr = "AWGControl:Run";
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // This series has no single run command here. Each channel's output state is
                    // read first, and the final write below sends the CH2 command, if one was set,
                    // when the switch ends.
                    sStr = "Output:CH1:State?";
                    Readfunc = System.Text.Encoding.ASCII.GetBytes(sStr);
                    l_rStatus = Write(Readfunc);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    // Same 100-byte reply buffer for both queries; l_rolcnt is filled but unused.
                    l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_rolcnt);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    string str1 = string.Empty;
                    ConvertByteArrayToString(ref str1, InputString);
                    sStr = "Output:CH2:State?";
                    Readfunc = System.Text.Encoding.ASCII.GetBytes(sStr);
                    l_rStatus = Write(Readfunc);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_rolcnt);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    string str2 = string.Empty;
                    ConvertByteArrayToString(ref str2, InputString);
                    // Only the first character of each reply is examined, and the length check
                    // keeps Substring(0, 1) in range. If either reply is empty, no state command
                    // is built.
                    if ((str1.Length > 0) && (str2.Length > 0))
                    {
                        string iSt1 = str1.Substring(0, 1);
                        string iSt2 = str2.Substring(0, 1);
                        if (iSt1 == "1")
                        {
                            sStr = "Output:CH1:State 1";
                            OutputString = Encoding.ASCII.GetBytes(sStr);
                            l_rStatus = Write(OutputString);
                            if (l_rStatus != 0)
                            {
                                return (false);
                            }
                        }
                        // Any first character other than "0" counts here. Example: replies "0" and
                        // "1" skip the CH1 write and leave sStr as "Output:CH2:State 1" for the
                        // final write.
                        if (iSt2 != "0")
                        {
                            sStr = "Output:CH2:State 1";
                        }
                    }
                    // When no command replaced the CH2 query text, returning here keeps that query
                    // from being written without a matching Read.
                    if (sStr == "Output:CH2:State?")
                    {
                        return true;
                    }
                    break;
                default:
                    return (false);
            }
            // Shared final write for every accepted series.
            OutputString = Encoding.ASCII.GetBytes(sStr);
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            return true;
        }

        /// <summary>
        /// Stops the AWG for Given channel
        /// </summary>
        /// <returns>on success returns true, if fails returns false</returns>
        public override bool Stop()
        {
            // Reverse of Run: AWG600 and AWG400 get one stop command, while TEKEXPRESS reads both
            // channel states and writes State 0 commands. There is no try block.
            uint l_rStatus = 1;
            byte[] OutputString = new byte[100];
            byte[] InputString = new byte[100];
            byte[] ReadBack = new byte[100];
            uint l_nSeries = 0;
            uint l_rolcnt = 0;
            string sStr = string.Empty;
            l_nSeries = CheckAWGSeries();
            switch (l_nSeries)
            {
                case (uint)SeriesNumber.AWG600:
                case (uint)SeriesNumber.AWG400:
                    sStr = "AWGControl:Stop";
                    break;
                case (uint)SeriesNumber.TEKEXPRESS:
                    if (!(HeaderOff()))
                        return false;
                    // The CH1 state is read first, then CH2, each by a Write followed by a Read.
                    sStr = "Output:CH1:State?";
                    ReadBack = Encoding.ASCII.GetBytes(sStr);
                    l_rStatus = Write(ReadBack);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_rolcnt);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    string sT1 = string.Empty;
                    ConvertByteArrayToString(ref sT1, InputString);
                    sStr = "Output:CH2:State?";
                    ReadBack = Encoding.ASCII.GetBytes(sStr);
                    l_rStatus = Write(ReadBack);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    l_rStatus = Read(ref InputString, checked((uint)unchecked(InputString.Length)), ref l_rolcnt);
                    if (l_rStatus != 0)
                    {
                        return (false);
                    }
                    string sT2 = string.Empty;
                    ConvertByteArrayToString(ref sT2, InputString);
                    // Both replies must be non-empty, and only their first characters are
                    // compared.
                    if ((sT1.Length > 0) && (sT2.Length > 0))
                    {
                        string iSt1 = sT1.Substring(0, 1);
                        string iSt2 = sT2.Substring(0, 1);
                        if (iSt1 == "1")
                        {
                            sStr = "Output:CH1:State 0";
                            OutputString = Encoding.ASCII.GetBytes(sStr);
                            l_rStatus = Write(OutputString);
                            if (l_rStatus != 0)
                            {
                                return (false);
                            }
                        }
                        // Example: replies "0" and "1" skip the CH1 write and leave sStr as
                        // "Output:CH2:State 0" for the final write.
                        if (iSt2 != "0")
                        {
                            sStr = "Output:CH2:State 0";
                        }
                    }
                    // As in Run, leftover query text means nothing needs switching off, so the
                    // method returns true without a further write.
                    if (sStr == "Output:CH2:State?")
                    {
                        return true;
                    }
                    break;

                default:
                    return (false);
            }
            OutputString = System.Text.Encoding.ASCII.GetBytes(sStr);
            l_rStatus = Write(OutputString);
            if (l_rStatus != 0)
            {
                return (false);
            }
            return true;
        }

        /// <summary>
        /// Opens the output channel for the given Channel number
        /// </summary>
        /// <param name="l_nCh">Channel Number</param>
        /// <returns>on success returns true, if fails returns false</returns>

        public override bool OpenChannel(System.Int16 l_nCh)
        {
            // Switches on the output of channel l_nCh. Most series get a State ON command and then
            // an IState ON command, with exceptions for some model numbers and codes. A channel of
            // zero or below returns false at once, and any exception becomes false.
            uint l_rStatus = 1;
            byte[] l_aOutput = new Byte[100];
            byte[] l_aInput = new Byte[100];
            int l_nSeries = 8;
            string Buffer = string.Empty;
            string l_sTemp = string.Empty;
            bool l_nStatus = false;
            try
            {
                if (l_nCh <= 0)
                    return false;
                l_nSeries = checked((int)CheckAWGSeries_NEW());
                switch (l_nSeries)
                {
                    case 0: // AWG500/700
                    case 2: // TekExpress
                    case 3: // Ranger
                    case 4: // Vantage
                    case 7: //AWG600
                        Buffer = "Output" + System.Convert.ToString(l_nCh) + ":State ON";
                        // For model numbers strictly between 300 and 400 the option string is
                        // queried. If that query fails the method returns false; an exact "05"
                        // ends the switch early, so only the final State ON write happens.
                        if (m_nInstrModelNumber > 300 && m_nInstrModelNumber < 400)
                        {
                            l_nStatus = GetOption(ref l_sTemp);
                            if (l_nStatus == false)
                                return false;
                            else
                            {
                                if (l_sTemp.CompareTo("05") == 0)
                                    break;
                            }
                        }
                        // For codes other than TEKEXPRESS, State ON is written here and Buffer is
                        // replaced by IState ON for the final write. TEKEXPRESS gets only the
                        // final State ON write.
                        if (l_nSeries != (int)SeriesNumber.TEKEXPRESS)
                        {
                            l_aOutput = System.Text.Encoding.ASCII.GetBytes(Buffer);
                            l_rStatus = Write(l_aOutput);
                            if (l_rStatus != 0)
                            {
                                return (false);
                            }
                            // AWG3000 and code 7 stop after the State write, so IState ON is never
                            // sent to them. Example: code 0 and channel 1 send "Output1:State ON",
                            // then "Output1:IState ON".
                            if (l_nSeries == (int)SeriesNumber.AWG3000|l_nSeries == 7)
                                return (true);

                            Buffer = "Output" + System.Convert.ToString(l_nCh) + ":IState ON";

                        }
                        break;

                    case 1: // AWG400
                        if (!(HeaderOff()))
                            return (false);
                        // Example: channel 2 gives "Output:CH2:State 1" after HeaderOff has
                        // succeeded.
                        Buffer = "Output:CH" + System.Convert.ToString(l_nCh) + ":State 1";
                        if (m_nInstrModelNumber == 2040 && m_nInstrModelNumber == 2041)
                        {
                            l_aOutput = System.Text.Encoding.ASCII.GetBytes(Buffer);
                            l_rStatus = Write(l_aOutput);
                            Buffer = "Output:CH1:Inverted:State ON";
                        }

                        break;
                    case 5: // AWG710                                                    
                    case 6: // AWG710B
                        // Channel-less command, so any positive l_nCh sends the same text.
                        Buffer = ":AFG:OUTPUT:STATE 1";
                        break;
                    default:
                        return false;
                }

                l_aInput = System.Text.Encoding.ASCII.GetBytes(Buffer);
                // Every path that reaches here sends Buffer last; its status alone decides the
                // result.
                l_rStatus = Write(l_aInput);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                return true;
            }
            catch
            {
                // Exceptions, including a failed checked conversion of the series code, are traced
                // and reported as false.
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in OpenChannel");
            }
            return false ;
        }

        /// <summary>
        /// Closes the output channel for the given Channel number
        /// </summary>
        /// <param name="l_nCh">Channel Number</param>
        /// <returns>on success returns true, if fails returns false</returns>
        public override bool CloseChannel(System.Int16 l_nCh)
        {
            // Switches off the output of channel l_nCh using the same structure as OpenChannel
            // with OFF and 0 values. Channel and exception handling are the same.
            uint l_rStatus = 1;
            byte[] l_aOutput = new Byte[100];
            byte[] l_aInput = new Byte[100];
            int l_nSeries = 8;
            string Buffer = string.Empty;
            string l_sOption = string.Empty;
            string l_sTemp = string.Empty;
            bool l_nStatus = false;
            try
            {
                if (l_nCh <= 0)
                    return false;
                l_nSeries = checked((int)CheckAWGSeries_NEW());
                switch (l_nSeries)
                {
                    case 0: // AWG500/700
                    case 2: // TekExpress
                    case 3: // Ranger
                    case 4: // Vantage
                    case 7: //AWG600
                        Buffer = "Output" + System.Convert.ToString(l_nCh) + ":State OFF";
                        // Same option query as OpenChannel: a failed query returns false and "05"
                        // leaves only the final State OFF write.
                        if (m_nInstrModelNumber > 300 && m_nInstrModelNumber < 400)
                        {
                            l_nStatus = GetOption(ref l_sTemp);
                            if (l_nStatus == false)
                                return false;
                            else
                            {
                                if (l_sTemp.CompareTo("05") == 0)
                                    break;
                            }
                        }
                        // This check excludes AWG3000, not TEKEXPRESS as OpenChannel does, and has
                        // no early return for code 7. So TEKEXPRESS and code 7 get State OFF
                        // followed by IState OFF, while AWG3000 gets only the final State OFF.
                        if (l_nSeries != (int)SeriesNumber.AWG3000)
                        {
                            l_aOutput = System.Text.Encoding.ASCII.GetBytes(Buffer);
                            l_rStatus = Write(l_aOutput);
                            if (l_rStatus != 0)
                            {
                                return (false);
                            }

                            Buffer = "Output" + System.Convert.ToString(l_nCh) + ":IState OFF";

                        }
                        break;

                    case 1: // AWG400
                        if (!(HeaderOff()))
                            return (false);
                        // Example: channel 1 gives "Output:CH1:State 0" after HeaderOff has
                        // succeeded.
                        Buffer = "Output:CH" + System.Convert.ToString(l_nCh) + ":State 0";
                        if (m_nInstrModelNumber == 2040 && m_nInstrModelNumber == 2041)
                        {
                            l_aOutput = System.Text.Encoding.ASCII.GetBytes(Buffer);
                            l_rStatus = Write(l_aOutput);
                            Buffer = "Output:CH1:Inverted:State OFF";
                        }
                        break;

                    case 5: // AWG710                                                            
                    case 6: // AWG710B
                        // As in OpenChannel, no channel appears in this form.
                        Buffer = ":AFG:OUTPUT:STATE 0";
                        break;

                    default:
                        return (false);
                }
                l_aInput = System.Text.Encoding.ASCII.GetBytes(Buffer);
                // The final Write decides the result.
                l_rStatus = Write(l_aInput);
                if (l_rStatus != 0)
                {
                    return (false);
                }
                return true;
            }
            catch
            {
                // Any exception is traced and the method returns false.
                System.Diagnostics.Trace.WriteLine("Arbvisa exception in CloseChannel");
            }
            return false ;
        }



     
    }
}
