/*
 * Configures the instrument-specific parts of the dialog: the numeric ranges and steps of its
 * up-down controls, the operating-mode and filter lists, and which instrument panels are shown.
 * GetInstrSeries turns an instrument name into a series code by way of its model number, and the
 * other methods branch on that code. InitializeInstrControls also queries the connected instrument
 * object for its options, its direct or normal output mode and, on series 8, its own limits. The
 * Update*MinMax helpers return clock and marker limits through ref arguments and leave them
 * untouched for series they do not list. DisconnectVisa and DisplayInstrProperties handle the
 * connection's shutdown and its properties dialog.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Collections;
using ArbConnect;

namespace WaveExpress
{
    /// <summary>
    /// File Connectivity dialog box allows user to browse AWG's.
    /// </summary>
    public partial class FileConnectivity : Form, IMessageFilter
    {
        #region Method- InitializeInstrControls

        /// <summary>
        /// InitializeInstrControls - handles control configuration
        /// </summary>
        /// <param name="p_strInstrName">name of the instrument</param>
        private void InitializeInstrControls(string p_strInstrName)
        {
            // Builds every range from three inputs: the series code derived from the name, the
            // option text read from m_ObjInstr, and the direct/normal state of the selected
            // channel. It then sets max, min and step on each control that series uses. Each early
            // return, and any exception, leaves the remaining controls with the ranges they
            // already had.
            uint series = 0;
            string sModelNumber = String.Empty;
            string sOption = String.Empty;
            string sChannel = String.Empty;
            uint nModelNumber = 0;

            bool status = false;

            // An empty name returns before any instrument query or control change.
            if (p_strInstrName == "")
                return;

            short nChanSelected = 1;

            try
            {
                // Without an instrument object nothing can be queried, so the controls keep their
                // current ranges.
                if (m_ObjInstr == null)
                    return;

                // Only the case 2 branch reads nModelNumber. If the model text is not numeric,
                // Convert.ToUInt32 throws and control jumps to the catch before any range is set.
                sModelNumber = GetInstrModelNumber(p_strInstrName);
                nModelNumber = Convert.ToUInt32(sModelNumber);
                // A series code of 0, or any code without a case below, falls to the default and
                // changes nothing.
                series = GetInstrSeries(p_strInstrName);

                // If the option query reports failure, the method stops here and no range is
                // applied.
                status = m_ObjInstr.GetOption(ref sOption);
                if (status == false)
                    return;

                // The option list is built from the full option text before sOption is shortened
                // below. The series 8 checks therefore see every option, while the switch compares
                // only the first.
                ArrayList AvlblOptions = GetOptionList(sOption);

                // Only series 8 updates option6Available on m_objArbVisa. Every other series
                // leaves the flag as it was.
                if (series == 8)
                {
                    if (AvlblOptions.Contains("06") == true)
                    {
                        m_objArbVisa.option6Available = true;
                    }
                    else
                    {
                        m_objArbVisa.option6Available = false;
                    }
                }

                // Retains old performance
                int iindex = sOption.IndexOf(",");
                // Keeps only the text before the first comma. For example, "02,06" gives comma
                // index 2, and Substring(0, 2) yields "02". Text without a comma is kept whole.
                if (-1 != iindex)
                    sOption = sOption.Substring(0, iindex);

                // GetAWGDirect_Normal fills sChannel for the selected channel. Its returned status
                // is not tested here. If sChannel stays empty, every comparison with "1" or "0"
                // below fails, and each case takes the branch after its channel test.
                nChanSelected = GetChannelSelected();
                status = m_ObjInstr.GetAWGDirect_Normal(nChanSelected, ref sChannel);

                // Each case sets only the controls it names. For example, series 4 sets no marker
                // ranges, and series 3 and 30 touch only the AFG controls.
                switch (series)
                {
                    case 7:		// New LP (710x/712x)
                        // Series 7 amplitude comes first: option "02" allows 0.5–1.0 V, channel
                        // state "1" allows 0.02–1.0 V, and anything else allows 0.02–2.0 V. The
                        // offset range of ±0.5 is set only in that last branch.
                        if (sOption.CompareTo("02") == 0)
                            VoltagedomainUpDown.SetMaxMinStep(1.0, 0.5, 0.001);
                        else if (sChannel.CompareTo("1") == 0)
                        {
                            VoltagedomainUpDown.SetMaxMinStep(1.0, 0.02, 0.001);
                        }
                        else
                        {
                            VoltagedomainUpDown.SetMaxMinStep(2.0, 0.02, 0.001);
                            VOffsetdomainUpDown.SetMaxMinStep(0.5, -0.5, 0.001);
                        } // Not in direct mode

                        // Only the exact name "AWG710B" gets the 4.2e9 clock ceiling and marker
                        // limits of -2.1 to 2.45. Every other series 7 name gets 4.0e9 and -1.1 to
                        // 3.0. Both use a clock step of 1e8.
                        if (p_strInstrName.CompareTo("AWG710B") == 0)
                        {
                            ClockdomainUpDown.SetMaxMinStep(4200000000.0, 50000.0, 100000000);
                            Marker1HighdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                            Marker1LowdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                            Marker2HighdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                            Marker2LowdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                        }
                        else
                        {
                            ClockdomainUpDown.SetMaxMinStep(4000000000.0, 50000.0, 100000000);
                            Marker1HighdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                            Marker1LowdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                            Marker2HighdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                            Marker2LowdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                        }
                        break;

                    // In series 6, the option "02" range of 0.5–1.0 applies only when the name is
                    // exactly "AWG615" and the first option is "02". Other names with option "02"
                    // fall through to the channel test.
                    case 6:		// New LP (610x/612x)
                        // This compares sOption with "02".
                        if (p_strInstrName.CompareTo("AWG615") == 0 && sOption.CompareTo("02") == 0)
                            VoltagedomainUpDown.SetMaxMinStep(1.0, 0.5, 0.001);
                        else if (sChannel.CompareTo("1") == 0)
                        {
                            VoltagedomainUpDown.SetMaxMinStep(1.0, 0.02, 0.001);
                        }
                        else
                        {
                            VoltagedomainUpDown.SetMaxMinStep(2.0, 0.02, 0.001);
                        } // Not in direct mode

                        // AWG615 gets an offset of ±0.5 and marker limits of -2.1 to 2.45. Other
                        // series 6 names get ±1.0 and -1.1 to 3.0. The 2.6e9 clock ceiling after
                        // this block applies to all of them.
                        if (p_strInstrName.CompareTo("AWG615") == 0)
                        {
                            VOffsetdomainUpDown.SetMaxMinStep(0.5, -0.5, 0.001);
                            Marker1HighdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                            Marker1LowdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                            Marker2HighdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                            Marker2LowdomainUpDown.SetMaxMinStep(2.45, -2.1, 0.05);
                        }
                        else
                        {
                            VOffsetdomainUpDown.SetMaxMinStep(1.0, -1.0, 0.001);
                            Marker1HighdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                            Marker1LowdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                            Marker2HighdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                            Marker2LowdomainUpDown.SetMaxMinStep(3.0, -1.1, 0.05);
                        }
                        ClockdomainUpDown.SetMaxMinStep(2600000000.0, 50000.0, 100000000);
                        break;

                    case 5:		// New LP (510x)
                        if (sChannel.CompareTo("1") == 0)
                        {
                            // With channel state "1", amplitude and offset each get the same value
                            // as max and min with a zero step: 0.5 for amplitude and -0.27 for
                            // offset. This leaves a single-point range.
                            VoltagedomainUpDown.SetMaxMinStep(0.5, 0.5, 0); //5012
                            VOffsetdomainUpDown.SetMaxMinStep(-0.27, -0.27, 0); //5012
                        }
                        else
                        {
                            VoltagedomainUpDown.SetMaxMinStep(2.0, 0.02, 0.001);
                            VOffsetdomainUpDown.SetMaxMinStep(1.0, -1.0, 0.001);
                        } // Not in direct mode

                        // The clock and marker ranges apply to every series 5 instrument,
                        // whichever channel branch ran.
                        ClockdomainUpDown.SetMaxMinStep(1000000000.0, 50000.0, 10000000);
                        Marker1HighdomainUpDown.SetMaxMinStep(2.0, -2.0, 0.05);
                        Marker1LowdomainUpDown.SetMaxMinStep(2.0, -2.0, 0.05);
                        Marker2HighdomainUpDown.SetMaxMinStep(2.0, -2.0, 0.05);
                        Marker2LowdomainUpDown.SetMaxMinStep(2.0, -2.0, 0.05);
                        break;

                    case 4:		// New LP (410x)
                        // Series 4 tests sChannel against "0", not "1". State "0" gets the wide
                        // amplitude range and an offset range. Any other state gets 0.02–0.5 V and
                        // leaves the offset range unchanged. Option "05" raises the "0" branch
                        // from 2.0 V and ±1.0 to 5.0 V and ±2.5.
                        if (sOption.CompareTo("05") == 0)
                        {
                            if (sChannel.CompareTo("0") == 0)
                            {
                                VoltagedomainUpDown.SetMaxMinStep(5.0, 0.02, 0.001);
                                VOffsetdomainUpDown.SetMaxMinStep(2.5, -2.5, 0.001);
                            }
                            else
                            {
                                VoltagedomainUpDown.SetMaxMinStep(0.5, 0.02, 0.001);
                            } // Not in direct mode
                        } // Option 05
                        else
                        {
                            if (sChannel.CompareTo("0") == 0)
                            {
                                VoltagedomainUpDown.SetMaxMinStep(2.0, 0.02, 0.001);
                                VOffsetdomainUpDown.SetMaxMinStep(1.0, -1.0, 0.001);
                            }
                            else
                            {
                                VoltagedomainUpDown.SetMaxMinStep(0.5, 0.02, 0.001);
                            } // Not in direct mode
                        }
                        // Series 4 clock range is 10 kHz to 200 MHz in steps of 5e6, with no
                        // marker ranges set.
                        ClockdomainUpDown.SetMaxMinStep(200000000.0, 10000.0, 5000000);
                        break;

                    case 3:	// AFG
                        // The combo box is cleared before the three modes are added, so repeated
                        // calls replace the list instead of growing it.
                        AFGVoltagedomainUpDown.SetMaxMinStep(10.0, 0.05, 0.05);
                        OutputFrequencydomainUpDown.SetMaxMinStep(16000000.0, 0.01, 1.0);
                        EMEMSizedomainUpDown.SetMaxMinStep(16384, 10, 1);
                        PhasedomainUpDown.SetMaxMinStep(360, -360, 1);
                        AFGVOffsetdomainUpDown.SetMaxMinStep(5.0, -5.0, 1);
                        OprtgModeComboBox.Items.Clear();
                        OprtgModeComboBox.Items.Add("Continuous");
                        OprtgModeComboBox.Items.Add("Triggered");
                        OprtgModeComboBox.Items.Add("Burst");
                        break;

                    // Reached only when GetInstrSeries returns 30. For model numbers 3000–3999,
                    // that value comes from m_nAFG3000Series.
                    case 30:    // AFG 3000 series
                        // FindString returns -1 when no item starts with "Triangle", in which case
                        // nothing is removed.
                        int nIindex = FunctionComboBox.FindString("Triangle");
                        if (-1 != nIindex)
                            FunctionComboBox.Items.RemoveAt(nIindex);
                        FunctionComboBox.Items.AddRange(new object[] { "SINC", "Gaussian", "Lorentz", "Exp Rise", "Exp Decay", "Haversine" });
                        // Replaces the operating-mode list with the ten AFG 3000 modes. It is
                        // cleared first, so nothing from case 3 remains.
                        UpdateOperatingModeList_Full_AFG3xxx();

                        // This test reads the name stored on m_ObjInstr, not the p_strInstrName
                        // argument. AFG3251 and AFG3252 get 5 V amplitude and ±2.5 V offset; every
                        // other name gets 10 V and ±5 V.
                        if (m_ObjInstr.m_strInstrName == "AFG3251" || m_ObjInstr.m_strInstrName == "AFG3252")
                        {   //+/-2.5V for 50 ohm, 5Vpp into 1Mohm
                            AFGVoltagedomainUpDown.SetMaxMinStep(5.0, 0.01, 0.0001);
                            AFGVOffsetdomainUpDown.SetMaxMinStep(2.5, -2.5, 0.001);
                        }
                        else
                        {   //+/-5V for 50 ohm, 10Vpp into 1Mohm
                            AFGVoltagedomainUpDown.SetMaxMinStep(10.0, 0.01, 0.0001);
                            AFGVOffsetdomainUpDown.SetMaxMinStep(5.0, -5.0, 0.001);
                        }

                        //Phase
                        PhasedomainUpDown.SetMaxMinStep(180.0, -180.0, 0.1);

                        //EMEM size
                        //13 or 16-bit DACs
                        if (m_ObjInstr.m_strInstrName == "AFG3021" || m_ObjInstr.m_strInstrName == "AFG3022")
                        {
                            // AFG3021 and AFG3022 allow up to 65536 points; every other AFG 3000
                            // name allows up to 131072. Both have a minimum of 2 and a step of 1.
                            EMEMSizedomainUpDown.SetMaxMinStep(65536, 2, 1);
                        }
                        else
                        {
                            EMEMSizedomainUpDown.SetMaxMinStep(131072, 2, 1);
                        }

                        break;  // AFG3000 end

                    case 2:	// AWG2000
                        {
                            // The braces scope these two locals to case 2. They are read only in
                            // the final else branch.
                            double maxVoltage = 10.0; // default for 2005
                            double minVoltage = 0.05; // default for 2005

                            // Chooses by numeric model number. Any 2000-series number other than
                            // 2020, 2021, 2040 or 2041 takes the final branch.
                            if (nModelNumber == 2020 || nModelNumber == 2021)  // 2020/2021
                            {
                                VoltagedomainUpDown.SetMaxMinStep(5.0, 0.05, 0.005);
                                VOffsetdomainUpDown.SetMaxMinStep(2.5, -2.5, 0.005);
                                ClockdomainUpDown.SetMaxMinStep(250000000.0, 10.0, 1000000);
                            }
                            else if (nModelNumber == 2040 || nModelNumber == 2041)	// 2040/2041
                            {
                                VoltagedomainUpDown.SetMaxMinStep(2.0, 0.02, 0.001);
                                VOffsetdomainUpDown.SetMaxMinStep(1.0, -1.0, 0.001);
                                ClockdomainUpDown.SetMaxMinStep(1024000000.0, 1000.0, 1000000);
                                // Marker 1 High uses a minimum of -1.1 with a step of 0.05. The
                                // other three marker controls use -1.9 with a step of 0.1.
                                Marker1HighdomainUpDown.SetMaxMinStep(2.0, -1.1, 0.05);
                                Marker1LowdomainUpDown.SetMaxMinStep(2.0, -1.9, 0.1);
                                Marker2HighdomainUpDown.SetMaxMinStep(2.0, -1.9, 0.1);
                                Marker2LowdomainUpDown.SetMaxMinStep(2.0, -1.9, 0.1);
                            }
                            else	// 2005
                            {
                                VoltagedomainUpDown.SetMaxMinStep(maxVoltage, minVoltage, 0.001);
                                VOffsetdomainUpDown.SetMaxMinStep(5.0, -5.0, 0.005);
                                ClockdomainUpDown.SetMaxMinStep(20000000.0, 10000.0, 1000000);
                            }
                        } break;    // 2000 series end

                    case 8:     // 70K/50K
                        int mChanNumber = 1;
                        // Reads the limits for channel 1 into m_ObjInstr.objMinMaxValues, whatever
                        // nChanSelected is. Every range in this case is then taken from that
                        // object and cast to double.
                        m_ObjInstr.GetMinMaxVoltageValuesFromConnInstr(ref m_ObjInstr.objMinMaxValues, mChanNumber);

                        // All three branches give the same amplitude range. The offset range is
                        // set only in the last one, reached when neither option "02" nor "06" is
                        // present and the channel state is not "1".
                        if (AvlblOptions.Contains("02") == true || AvlblOptions.Contains("06") == true)
                        {
                            VoltagedomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                            AmpMax, (double)m_ObjInstr.objMinMaxValues.AmpMin, 0.001);
                        }
                        else if (sChannel.CompareTo("1") == 0)
                        {
                            VoltagedomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                            AmpMax, (double)m_ObjInstr.objMinMaxValues.AmpMin, 0.001);
                        }
                        else
                        {
                            VoltagedomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                            AmpMax, (double)m_ObjInstr.objMinMaxValues.AmpMin, 0.001);
                            VOffsetdomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                            OffsetMax, (double)m_ObjInstr.objMinMaxValues.OffsetMin, 0.001);
                        } // Not in direct mode
                        // The clock uses a step of 1e8. Marker 1 and Marker 2 share the same high
                        // and low limits.
                        ClockdomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                        ClockMax, (double)m_ObjInstr.objMinMaxValues.ClockMin, 100000000);
                        Marker1HighdomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                        MkrHighMax, (double)m_ObjInstr.objMinMaxValues.MkrHighMin, 0.05);
                        Marker1LowdomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                        MkrLowMax, (double)m_ObjInstr.objMinMaxValues.MkrLowMin, 0.05);
                        Marker2HighdomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                        MkrHighMax, (double)m_ObjInstr.objMinMaxValues.MkrHighMin, 0.05);
                        Marker2LowdomainUpDown.SetMaxMinStep((double)m_ObjInstr.objMinMaxValues.
                                        MkrLowMax, (double)m_ObjInstr.objMinMaxValues.MkrLowMin, 0.05);
                        break;

                    // Codes with no case, including 0 for an unrecognised model, leave every
                    // control as it was.
                    default:
                        break;
                } // switch end
            }
            catch
            {
                // An exception is only traced. Any ranges applied before the throw stay in place.
                Trace.WriteLine("exception in InitializeControls()");
            }
        }
        #endregion

        /********************************************************************
        Function Name: UpdateOperatingModeList
        Function Type: OperatingMode List 
        Description:	
            1. AFG 3000 series update all the modes.
        ********************************************************************/
        #region Method- UpdateOperatingModeList_Full_AFG3xxx

        /// <summary>
        /// UpdateOperatingModeList_Full_AFG3xxx - show all modes
        /// </summary>
        private void UpdateOperatingModeList_Full_AFG3xxx()
        {
            // Clears the combo box and then adds the ten modes in a fixed order, so each call
            // leaves exactly this list.
            try
            {
                OprtgModeComboBox.Items.Clear();
                OprtgModeComboBox.Items.Add("Continuous");
                OprtgModeComboBox.Items.Add("Sweep");
                OprtgModeComboBox.Items.Add("Burst 1-Cycle");
                OprtgModeComboBox.Items.Add("Burst N-Cycles");
                OprtgModeComboBox.Items.Add("Burst Inf-Cycles");
                OprtgModeComboBox.Items.Add("Burst Gated");
                OprtgModeComboBox.Items.Add("Modulation AM");
                OprtgModeComboBox.Items.Add("Modulation FM");
                OprtgModeComboBox.Items.Add("Modulation PM");
                OprtgModeComboBox.Items.Add("Modulation FSK");
            }
            catch
            {
                Trace.WriteLine("UpdateOperatingModeList_Full_AFG3xxx exception in Fileconnectivity.cs");
            }
        }
        #endregion // UpdateOperatingModeList_Full_AFG3xxx

        /// <summary>
        /// UpdateMinMaxClock - determined by the model number
        /// </summary>
        /// <param name="p_strInstrName">Instr Name</param>
        /// <param name="myMinVal">min clock</param>
        /// <param name="myMaxVal">max clock</param>
        private void UpdateMinMaxClock(string p_strInstrName, ref double myMinVal, ref double myMaxVal)
        {
            // Writes the clock limits for the instrument's series into the ref arguments. For
            // series 3, 8, the AFG 3000 code, 0, and 2000-series names not listed, the caller's
            // values are returned unchanged. For example, "AWG2020" gives 10 and 2.5e8. Series 7
            // returns 4.0e9 for every name.
            uint series = 0;
            try
            {
                series = GetInstrSeries(p_strInstrName);

                switch (series)
                {
                    case 7: //New LP (710x/712x)
                        myMinVal = 50000.0;
                        myMaxVal = 4000000000.0;
                        break;
                    case 6: //New LP (610x/612x)
                        myMinVal = 50000.0;
                        myMaxVal = 2600000000.0;
                        break;
                    case 5: //New LP (510x)
                        myMinVal = 50000.0;
                        myMaxVal = 1000000000.0;
                        break;
                    case 4: //New LP (410x)
                        myMinVal = 10000.0;
                        myMaxVal = 200000000.0;
                        break;
                    case 2: //OLD LP series
                        // Series 2 matches exact names. A name that differs in case or suffix
                        // leaves both values unchanged.
                        switch (p_strInstrName)
                        {
                            case "AWG2005": myMinVal = 10000.0; myMaxVal = 20000000.0; break;
                            case "AWG2020":
                            case "AWG2021": myMinVal = 10.0; myMaxVal = 250000000.0; break;
                            case "AWG2040":
                            case "AWG2041": myMinVal = 1000.0; myMaxVal = 1024000000.0; break;
                        }
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in UpdateMinMaxClock");
            }
        }
        #region Method- UpdateMarkerHighMinMax - dependent min and max

        /// <summary>
        /// Set the min and max for the Marker1 High Control
        /// </summary>
        /// <param name="p_strInstrName">name of instrument</param>
        /// <param name="myMinVal">reference to min value</param>
        /// <param name="myMaxVal">reference to max value</param>
        private void UpdateMarkerHighMinMax(string p_strInstrName, ref double myMinVal, ref double myMaxVal)
        {
            // Returns marker high limits through the ref arguments. Series 6 and 7 give -1.1 to
            // 3.0, and series 5 gives -2.0 to 2.0. Other series, and series 2 names other than
            // AWG2040 and AWG2041, leave the caller's values untouched.
            uint series = 0;
            try
            {
                series = GetInstrSeries(p_strInstrName);

                switch (series)
                {
                    case 6:	// New LP (610x/612x)
                    case 7:	// New LP (710x/712x)
                        myMinVal = -1.1;
                        myMaxVal = 3.0;
                        break;
                    case 5:	// New LP (510x)
                        myMinVal = -2.0;
                        myMaxVal = 2.0;
                        break;
                    // Only AWG2040 and AWG2041 get -1.9 to 2.0. AWG2005, AWG2020 and AWG2021 leave
                    // the values unchanged.
                    case 2: switch (p_strInstrName)
                        {
                            case "AWG2040":
                            case "AWG2041": myMinVal = -1.9;
                                myMaxVal = 2.0; break;
                        }
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in UpdateMarkerHighMinMax");
            }
        }
        #endregion

        #region Method- UpdateMarkerLowMinMax

        /// <summary>
        /// Set the min and max values of the Marker2 Low control
        /// </summary>
        /// <param name="p_strInstrName">name of instrument</param>
        /// <param name="myMinVal">reference to min value</param>
        /// <param name="myMaxVal">reference to max value</param>
        private void UpdateMarkerLowMinMax(string p_strInstrName, ref double myMinVal, ref double myMaxVal)
        {
            // Uses the same table as UpdateMarkerHighMinMax. The low-marker limits returned for
            // each series are identical to the high-marker ones.
            uint series = 0;
            try
            {
                series = GetInstrSeries(p_strInstrName);

                switch (series)
                {
                    case 6:	// New LP (610x/612x)
                    case 7:	// New LP (710x/712x)
                        myMinVal = -1.1;
                        myMaxVal = 3.0;
                        break;
                    case 5:	// New LP (510x)
                        myMinVal = -2.0;
                        myMaxVal = 2.0;
                        break;
                    case 2: switch (p_strInstrName)
                        {
                            case "AWG2040":
                            case "AWG2041": myMinVal = -1.9;
                                myMaxVal = 2.0; break;
                        } break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in UpdateMarkerLowMinMax");
            }
        }
        #endregion

        #region Method- GetInstrSeries

        /// <summary>
        /// Get the Instrument series number
        /// </summary>
        /// <param name="p_strInstrName">name of instrument</param>
        /// <returns>uint series</returns>
        private uint GetInstrSeries(string p_strInstrName)
        {
            // Maps the numeric model number onto a series code. The ranges do not overlap, so at
            // most one assignment runs. For example, 710 gives 7, 2040 gives 2 and 5014 gives 8.
            // Numbers outside every range, such as 100, 1500, 4500 or 9000, give 0.
            uint series = 0;

            // An empty name returns 0 without looking up a model number.
            if (p_strInstrName == "")
            {
                return 0;
            }

            try
            {
                string sModelNumber = GetInstrModelNumber(p_strInstrName);

                // A non-numeric model number throws here, and the method returns 0 from the catch.
                uint nModelNumber = Convert.ToUInt32(sModelNumber);

                if (300 <= nModelNumber && 400 > nModelNumber)			// AFG Series
                {
                    series = 3;
                }
                if (400 <= nModelNumber && 500 > nModelNumber)			// New LP (410x)
                {
                    series = 4;
                }
                if (500 <= nModelNumber && 600 > nModelNumber)			// New LP (510x)
                {
                    series = 5;
                }
                if (600 <= nModelNumber && 700 > nModelNumber)			// New LP (610x)
                {
                    series = 6;
                }
                if (700 <= nModelNumber && 800 > nModelNumber)			// New LP (710x)
                {
                    series = 7;
                }
                if (2000 <= nModelNumber && 3000 > nModelNumber)		// LP Series
                {
                    series = 2;
                }
                // The 3000–3999 range returns whatever m_nAFG3000Series holds, which
                // InitializeInstrControls handles as case 30.
                if (3000 <= nModelNumber && 4000 > nModelNumber)		// AFG 3000 Series
                {
                    series = m_nAFG3000Series;
                }
                // The lower bound is exclusive, so exactly 5000 maps to 0, while 5001 through 7999
                // map to 8.
                if (5000 < nModelNumber && 8000 > nModelNumber)			// AWG 70000
                {
                    series = 8;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in GetInstrSeries()");
            }
            return series;
        }
        #endregion

        #region Method- IsInstrAFG

        /// <summary>
        /// Determination is based on the instrument name
        /// </summary>
        /// <param name="p_sInstName">name of instrument</param>
        /// <returns>true when is AFG</returns>
        private bool IsInstrAFG(string p_sInstName)
        {
            // Checks whether the first three characters are "afg", ignoring case. A null name
            // throws inside the try and returns false.
            int nSubstrIndx = 3;

            try
            {
                // The length test keeps Substring from throwing on short names. "AFG3252" gives
                // true; "AF" and "AWG5014" give false.
                if ((p_sInstName.Length >= nSubstrIndx) && (p_sInstName.Substring(0, nSubstrIndx).ToLower() == "afg")) { return true; }
            }
            catch
            {
                Trace.WriteLine("IsInstrAFG exception");
            }
            return false;
        }
        #endregion

        #region Method - AWGControlsVisible

        /// <summary>
        /// AWGControlsVisible
        /// </summary>
        /// <param name="p_bVisible">sets visibility</param>
        private void AWGControlsVisible(bool p_bVisible)
        {
            try
            {
                // One flag shows the AWG group and hides the AFG group, or the reverse, so only
                // one instrument panel is visible afterwards. An exception partway through leaves
                // a mix.
                AFGInstControlPanel.Visible = !p_bVisible;
                AWGInstControlPanel.Visible = p_bVisible;

                m_objAFGRemotePane.Visible = !p_bVisible;
                panel9.Visible = p_bVisible;
                splitter5.Visible = p_bVisible;
                splitter3.Visible = p_bVisible;
                panel10.Visible = p_bVisible;
            }
            catch
            {
                Trace.WriteLine("AWGControlsVisible exception");
            }
        }
        #endregion

        #region Method- UpdateFilterCombo

        /// <summary>
        /// UpdateFilterCombo - format based filter configuration
        /// </summary>
        private void UpdateFilterCombo()
        {
            string sOption = string.Empty;
            string sChannel = string.Empty;

            try
            {
                if (m_ObjInstr == null)
                    return;

                // The list is cleared before the switch. Series 3, the AFG 3000 code, 0, and names
                // with no entry below therefore end with an empty filter list.
                uint series = GetInstrSeries(m_ObjInstr.m_strInstrName);

                FilterComboBox.Items.Clear();

                switch (series)
                {
                    case 7:		// New LP (710x/712x)
                    case 6:		// New LP (610x/612x)
                        FilterComboBox.Items.Add("Through");
                        FilterComboBox.Items.Add("2.0E+07");
                        FilterComboBox.Items.Add("5.0E+07");
                        FilterComboBox.Items.Add("1.0E+08");
                        FilterComboBox.Items.Add("2.0E+08");
                        break;
                    case 5:		// New LP (510x)
                        FilterComboBox.Items.Add("Through");
                        FilterComboBox.Items.Add("1.0E+07");
                        FilterComboBox.Items.Add("2.0E+07");
                        FilterComboBox.Items.Add("5.0E+07");
                        FilterComboBox.Items.Add("1.0E+08");
                        break;
                    case 4:		// New LP (410x)
                        FilterComboBox.Items.Add("Through");
                        FilterComboBox.Items.Add("1.0E+06");
                        FilterComboBox.Items.Add("5.0E+06");
                        FilterComboBox.Items.Add("2.0E+07");
                        FilterComboBox.Items.Add("5.0E+07");
                        break;
                    case 2:		// Old LP Series 2000
                        // Series 2 filters are chosen by exact name. Any other 2000-series name
                        // leaves the list empty.
                        switch (m_ObjInstr.m_strInstrName)
                        {
                            case "AWG2005":
                                FilterComboBox.Items.Add("Through");
                                FilterComboBox.Items.Add("K500");
                                FilterComboBox.Items.Add("M1");
                                FilterComboBox.Items.Add("M2");
                                FilterComboBox.Items.Add("M5");
                                break;
                            case "AWG2020":
                            case "AWG2021":
                                FilterComboBox.Items.Add("Through");
                                FilterComboBox.Items.Add("M1");
                                FilterComboBox.Items.Add("M5");
                                FilterComboBox.Items.Add("M20");
                                FilterComboBox.Items.Add("M50");
                                break;
                            case "AWG2040":
                            case "AWG2041":
                                FilterComboBox.Items.Add("Through");
                                FilterComboBox.Items.Add("M10");
                                FilterComboBox.Items.Add("M20");
                                FilterComboBox.Items.Add("M50");
                                FilterComboBox.Items.Add("M100");
                                break;
                        }
                        break;
                    case 8: // MC Series
                        // Series 8 covers model numbers 5001–7999, but the list is filled only for
                        // the names below. Each group offers "Through" and two cutoff values.
                        switch (m_ObjInstr.m_strInstrName)
                        {
                            case "AWG7101":
                            case "AWG7102":
                            case "AWG7051":
                            case "AWG7052":
                            case "AWG7121B":
                            case "AWG7122B":
                            case "AWG7061B":
                            case "AWG7062B":
                            case "AWG7122C":
                            case "AWG7082C":
                                FilterComboBox.Items.Add("Through");
                                FilterComboBox.Items.Add("5.00000000E+007");
                                FilterComboBox.Items.Add("2.00000000E+008");
                                break;
                            case "AWG5012":
                            case "AWG5014":
                            case "AWG5002":
                            case "AWG5004":
                            case "AWG5012B":
                            case "AWG5014B":
                            case "AWG5002B":
                            case "AWG5004B":
                            case "AWG5012C":
                            case "AWG5014C":
                            case "AWG5002C":
                                FilterComboBox.Items.Add("Through");
                                FilterComboBox.Items.Add("2.00000000E+007");
                                FilterComboBox.Items.Add("1.00000000E+008");
                                break;
                        }
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("UpdateFilterCombo exception");
            }
        }
        #endregion

        #region Method- DisconnectVisa - Disconnect from a VISA-based instrument

        /// <summary>
        /// DisconnectVisa will destroy the connection
        /// </summary>
        private void DisconnectVisa(string p_sInterfacestrg)
        {
            try
            {
                if (m_ObjInstr == null)
                    return;

                // The UI is put into its disconnected state before the instrument object is told
                // to disconnect.
                ShowInstrumentConnectedState(false);
                EnableAllInstrumentControls(false);

                AWGInstControlPanel.Visible = false;
                splitter1.Visible = false;
                AFGInstControlPanel.Visible = false;

                // The connect status is cleared before Disconnect is called.
                m_ObjInstr.SetConnectStatus(false);
                m_ObjInstr.Disconnect();
                m_ObjInstr.option6Available = false;
                // Assumes the selected tree node's index matches its entry's position in ArbList.
                // If no node is selected, this throws, and the catch skips every later step,
                // including DestroyVisaObj and the list removals.
                int myIndex = m_objInstTreeView.SelectedNode.Index;
                ARBLIST_DETAILS l_ArbDetails = (ARBLIST_DETAILS)ArbList[myIndex];
                l_ArbDetails.l_bConnected = false;
                // The changed entry is stored back at the same index, so the list reflects the
                // cleared flag whether ARBLIST_DETAILS is a value or a reference type.
                ArbList[myIndex] = l_ArbDetails;

                DestroyVisaObj();
                // The interface string removes this connection from both this form's connected
                // list and the main form's list.
                RemovefromConnectedList(p_sInterfacestrg);
                RemovefromMnFormConnectedList(p_sInterfacestrg);

                // Clears the session handle and the stored name so later code sees no active
                // instrument.
                m_nviAWGSession = 0;
                m_strInstrName = string.Empty;

                // Clear your instruments
                m_objRemoteListView.Items.Clear();
                m_objRemoteTreeView.Nodes.Clear();
                m_InstStatusBar.Text = "Instrument Disconnected";
                // The toolbar is switched so only Connect is enabled.
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = true;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;

                // Clearing the direct-app flag lets the next connection be made manually.
                ResetDirectAppConnectFlag();

                m_objMainForm.RemoveChannelSideMenus();

            }
            catch
            {
                Trace.WriteLine("DisconnectVisa exception");
            }
        }

        #endregion

        #region Method- ResetDirectAppConnectFlag

        /// <summary>
        /// ResetDirectAppConnectFlag work with direct app connection
        /// </summary>
        private void ResetDirectAppConnectFlag()
        {
            // Clears both the flag and the stored resource string together, so no stale resource
            // survives the reset.
            m_bDirectAppConnectFlag = false;//change back to false to enable manual connection
            m_sDirectAppInstrRsrc = "";
        }
        #endregion

        #region Method- DisplayInstrProperties

        /// <summary>
        /// DisplayInstrProperties - gives a screen that shows specific properties
        /// </summary>
        private void DisplayInstrProperties()
        {
            // Fills a Properties dialog with the connect status, name, bus type and interface,
            // then shows it modally. Every path that finishes without an exception shows the
            // dialog once. Missing or failed values are shown as empty strings.
            string bustype = "";
            string interfacename = "";
            string instname = "";
            bool bConnectStatus = false;
            uint iResult = 0;

            Properties objprops = new Properties();
            try
            {
                // With no instrument object, the dialog shows as disconnected with all fields
                // empty.
                if (m_ObjInstr == null)
                {
                    objprops.SetConnectStatus(bConnectStatus);
                    objprops.SetInstrumentName(instname);
                    objprops.SetBusType(bustype);
                    objprops.SetInterfaceName(interfacename);
                    objprops.ShowDialog();
                    return;
                }

                bConnectStatus = m_ObjInstr.GetConnectionStatus();
                // A stored connected flag is checked against the live interface. If the instrument
                // no longer answers, the dialog shows disconnected and empty.
                if (bConnectStatus)
                {
                    // Instrument may have just been turned off
                    if (!IsInstrumentConnected(GetInterfaceStrg()))
                    {
                        objprops.SetConnectStatus(false);
                        objprops.SetInstrumentName("");
                        objprops.SetBusType("");
                        objprops.SetInterfaceName("");
                        objprops.ShowDialog();
                        return;
                    }

                    // Instruments whose class name is "CArbEther" take the LAN path; all others
                    // derive their bus type from the interface string.
                    if (GetClassName(m_ObjInstr) == "CArbEther")
                    {
                        interfacename = m_ObjInstr.l_InstrDetails.IPAddress;
                        // The interface string is seeded with the IP address before the query. A
                        // non-zero result clears it, and UpdateLanInterfaceName then trims what
                        // remains.
                        iResult = m_ObjInstr.GetInterfaceString(ref interfacename);
                        if (iResult != 0)
                            interfacename = "";

                        UpdateLanInterfaceName(ref interfacename);

                        iResult = m_ObjInstr.GetBusType(ref bustype);
                        if (iResult != 0)
                            bustype = "";
                    }
                    else
                    {//GPIB, USB, 0
                        interfacename = GetInterfaceStrg();
                        // The bus type is the first four characters, so "GPIB0::..." gives "GPIB"
                        // and "USB0::..." gives "USB0". Strings shorter than four characters leave
                        // the bus type empty.
                        if (interfacename.Length >= 4)
                        {
                            bustype = interfacename.Substring(0, 4);
                        }
                    }

                    // A non-zero result from the identification query shows an empty instrument
                    // name.
                    iResult = m_ObjInstr.GetIDN(ref instname);
                    if (iResult != 0)
                        instname = "";
                }

                // When the instrument is not connected, this point is reached with status false
                // and all three strings empty.
                objprops.SetConnectStatus(bConnectStatus);
                objprops.SetInstrumentName(instname);
                objprops.SetBusType(bustype);
                objprops.SetInterfaceName(interfacename);
                objprops.ShowDialog();
            }
            catch
            {
                Trace.WriteLine("DisplayInstrProperties exception");
            }
        }
        #endregion

        #region Method- UpdateLanInterfaceName

        /// <summary>
        /// UpdateLanInterfaceName - changes interface name based on LAN
        /// </summary>
        /// <param name="l_sInterfaceName">reference to interface name</param>
        private void UpdateLanInterfaceName(ref string l_sInterfaceName)
        {
            // Extracts the text between the first colon plus two and the last "::". For
            // "TCPIP0::host::INSTR", IndexOf(":") is 6, so the start is 8. LastIndexOf("::") is
            // 12, so Substring(8, 4) yields "host".
            int MAX_ADDRESS_LENGTH = 8;
            int DELIMITER_SIZE = 2;

            if (l_sInterfaceName == "")
                return;

            try
            {
                int iStart = l_sInterfaceName.IndexOf(":");
                iStart += DELIMITER_SIZE;
                int iEnd = l_sInterfaceName.LastIndexOf("::");
                int iLength = l_sInterfaceName.Length;

                // Strings shorter than 8 characters are left as they are. If the delimiters are
                // missing, Substring throws and the catch leaves the string unchanged.
                if (iLength >= MAX_ADDRESS_LENGTH) // TCPIP:
                    l_sInterfaceName = l_sInterfaceName.Substring(iStart, (iEnd - iStart));
            }
            catch
            {
                Trace.WriteLine("UpdateLanInterfaceName exception");
            }
        }
        #endregion

        #region Method- Save_m_ObjInstr

        /// <summary>
        /// Save_m_ObjInstr
        /// </summary>
        /// <param name="p_objInstr">instrument to save</param>
        private void Save_m_ObjInstr(ArbConnect.ArbBase p_objInstr)
        {
            try
            {
                // Keeps a reference to the given instrument in m_objInstrTemp for later use by the
                // form.
                m_objInstrTemp = p_objInstr;
            }
            catch
            {
                Trace.WriteLine("Save_m_ObjInstr exception");
            }
        }
        #endregion
    }
}
