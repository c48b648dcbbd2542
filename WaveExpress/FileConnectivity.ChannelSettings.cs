/*
 * Reads one channel's settings from the instrument object m_ObjInstr into the AWG or AFG controls
 * on the form, and writes values the user edits back to it. UpdateControls first clears the fields
 * with FlushControlsValues. It then branches on the series the instrument reports, reads each
 * setting, converts the reply into the wording or units the control shows, and finally calls
 * ShowControls to enable AWG controls by model and option. UpdateChannelGroupBoxControls fills the
 * channel lists from the model number and installed option. Each Set method reads a control's
 * text, drops anything from the last newline on, parses it through a helper whose result is read
 * back from a form field (m_dbFreq, m_dbVoltage or m_nEMEMSize), and sends it to the instrument;
 * those that test m_bAutomaticUpdateFlag send nothing while it is true. Exceptions are caught and
 * only written to the trace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace WaveExpress
{
    public partial class FileConnectivity : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Updates the given channel's setting in the tab pages
        /// </summary>
        private void UpdateControls(short p_nCh)
        {
            // For showing and getting the values
            string strValue = "";
            // Reused for all four marker levels and cleared before each read, so every query
            // starts from an empty ref string.
            string strMkrValue = "";
            string strMkrState = "";
            // Holds the success result of the latest instrument query; each branch shows the reply
            // when it is true and clears the control when it is false.
            bool bFlag = false;

            string strClock = "";
            string strFilterCutOff = "";

            try
            {
                #region Check the instrument is selected or not
                // With no instrument object the method returns before the cursor changes, so the
                // controls keep whatever they showed.
                if (  m_ObjInstr == null )
                {
                    return;
                }

                #endregion
                #region Set mouse cursor to hour glass

                // Every later exit resets the cursor: both early returns set Default first, the
                // catch does, and the final statement does too.
                this.Cursor = Cursors.WaitCursor;

                #endregion

                // Flush the controls
                FlushControlsValues();

                // The reported series picks the branch; a series matched by no case leaves the
                // controls as flushed, and ShowControls still runs.
                int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
                switch(nSeries)
                {


                    #region AWG7000 series
                    // The three AWG families share one path; only the instrument named AWG710B
                    // also reads a marker on/off state.
                    case (int)WaveExpress.UI_TYPE.AWG7K:
                    case (int)WaveExpress.UI_TYPE.AWG70KA:
                    case (int)WaveExpress.UI_TYPE.AWG5K:
                        // Marker supported?
                        if (IsMarkerSupported(m_ObjInstr.m_strInstrName))
                        {
                            //Marker
                            if (m_ObjInstr.m_strInstrName == "AWG710B")
                            {
                                // One reported state drives both marker checkboxes.
                                bFlag = m_ObjInstr.GetMarkerState(p_nCh, ref strMkrState);
                                if (bFlag == true)
                                {
                                    // Only the exact reply "1" counts as on; any other reply
                                    // unchecks both boxes.
                                    if (strMkrState.CompareTo("1") == 0)
                                    {
                                        ckMarker1On.Checked = true;
                                        ckMarker2On.Checked = true;
                                    }
                                    else
                                    {
                                        ckMarker1On.Checked = false;
                                        ckMarker2On.Checked = false;
                                    }
                                }
                                else
                                {
                                    ckMarker1On.Checked = false;
                                }
                            }
                            
                            
                            
                            bFlag = m_ObjInstr.GetMarker1High(p_nCh, ref strMkrValue);
                            bFlag = m_ObjInstr.GetMarker1High(p_nCh, ref strMkrValue);
                            if (bFlag == true)
                            {
                                // The reply is shown as returned, with no unit conversion, unlike
                                // the clock below.
                                this.Marker1HighdomainUpDown.Text = strMkrValue;
                            }
                            else
                            {
                                this.Marker1HighdomainUpDown.Text = "";
                            }
                            // Cleared so the next marker query starts empty.
                            strMkrValue = "";
                            bFlag = m_ObjInstr.GetMarker1Low(p_nCh, ref strMkrValue);
                            if (bFlag == true)
                            {
                                this.Marker1LowdomainUpDown.Text = strMkrValue;
                            }
                            else
                            {
                                this.Marker1LowdomainUpDown.Text = "";
                            }
                            strMkrValue = "";
                            bFlag = m_ObjInstr.GetMarker2High(p_nCh, ref strMkrValue);
                            if (bFlag == true)
                            {
                                this.Marker2HighdomainUpDown.Text = strMkrValue;
                            }
                            else
                            {
                                this.Marker2HighdomainUpDown.Text = "";
                            }
                            strMkrValue = "";
                            bFlag = m_ObjInstr.GetMarker2Low(p_nCh, ref strMkrValue);
                            if (bFlag == true)
                            {
                                this.Marker2LowdomainUpDown.Text = strMkrValue;
                            }
                            else
                            {
                                this.Marker2LowdomainUpDown.Text = "";
                            }
                        }
                        // Output State
                        strValue = "";
                        // The output state is read for every AWG model, whether or not markers are
                        // supported.
                        bFlag = m_ObjInstr.GetChannelState(p_nCh, ref strValue);
                        if (bFlag == true)
                        {
                            // The handler is detached while Checked is set, so loading the state
                            // does not run OnOffCheckBox_CheckedChanged; it is attached again
                            // right after.
                            this.OnOffCheckBox.CheckedChanged -= new System.EventHandler(this.OnOffCheckBox_CheckedChanged);
                            if (strValue.CompareTo("1") == 0)
                            {
                                this.OnOffCheckBox.Checked = true;
                            }
                            else
                            {
                                this.OnOffCheckBox.Checked = false;
                            }
                            this.OnOffCheckBox.CheckedChanged += new System.EventHandler(this.OnOffCheckBox_CheckedChanged);
                        }

                        // Clock
                        strClock = "";
                        // A successful clock reply is rewritten in engineering units, e.g. "1.2e9"
                        // becomes "1.2G".
                        bFlag = m_ObjInstr.GetClock(p_nCh, ref strClock);
                        if (bFlag == true)
                        {
                            ConvertExpo_To_StdUnits(ref strClock);
                            this.ClockdomainUpDown.Text = strClock;
                        }
                        else
                        {
                            this.ClockdomainUpDown.Text = "";
                        }

                        #region Get AWG option

                        string strOption = string.Empty;
                        // If the option query fails, the cursor is reset and the method returns,
                        // skipping filter, voltage, offset and the ShowControls call.
                        bFlag = m_ObjInstr.GetOption(ref strOption);
                        if (bFlag == false)
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        // Only the text before the first comma is kept, e.g. "01,02" becomes "01",
                        // because IsFilterSupported and IsVOffsetSupported take a single option.
                        int nCommaIdx = strOption.IndexOf(",");
                        if (nCommaIdx != -1)
                        {
                            strOption = strOption.Substring(0, nCommaIdx);
                        }

                        #endregion
                        
                        // Filter support depends on both the instrument name and the option; when
                        // unsupported the combo box is only disabled and keeps its current
                        // selection.
                        if (IsFilterSupported(m_ObjInstr.m_strInstrName, strOption) == false)
                        {
                            // Filter
                            FilterComboBox.Enabled = false;
                        }
                        else
                        {
                            strFilterCutOff = "";
                            bFlag = m_ObjInstr.GetFilter(p_nCh, ref strFilterCutOff);
                            if (bFlag == true)
                            {
                                // The reply is lowercased and compared with three spellings that
                                // all mean the through setting, and each is replaced with
                                // "Through" so it matches that list item.
                                if (strFilterCutOff.ToLower().CompareTo("9.9e+37") == 0 || strFilterCutOff.ToLower().CompareTo("thru") == 0 || strFilterCutOff.ToLower().CompareTo("9.90000000e+037") == 0)
                                {
                                    strFilterCutOff = "Through";
                                }
                                // FindString is a case-insensitive prefix match returning -1 when
                                // no item matches, and SelectedIndex -1 clears the selection.
                                int nIdx = this.FilterComboBox.FindString(strFilterCutOff);
                                this.FilterComboBox.SelectedIndex = nIdx;
                            }
                            else
                            {
                                this.FilterComboBox.Text = "";
                            }
                        }
                        
                        
                        string strAWGVoltage = "";
                        string strAWGVOffset = "";
                        
                        //V
                        strAWGVoltage = "";
                        // Amplitude is read for every AWG model; the reply text is shown
                        // unchanged.
                        bFlag = m_ObjInstr.GetVoltage(p_nCh, ref strAWGVoltage);
                        if (bFlag == true)
                        {
                            this.VoltagedomainUpDown.Text = strAWGVoltage;
                        }
                        else
                        {
                            this.VoltagedomainUpDown.Text = "";
                        }
                        // When offset is unsupported the offset box keeps the empty text set by
                        // FlushControlsValues.
                        if (IsVOffsetSupported(m_ObjInstr.m_strInstrName, strOption))
                        {
                            
                            //VOffset
                            bFlag = m_ObjInstr.GetOffset(p_nCh, ref strAWGVOffset);
                            if (bFlag == true)
                            {
                                this.VOffsetdomainUpDown.Text = strAWGVOffset;
                            }
                            else
                            {
                                this.VOffsetdomainUpDown.Text = "";
                            }
                        }

                        break;
                    #endregion

                    #region AFG series
                    // AWG_SERIES.AFG is accepted alongside the UI_TYPE values, so either reported
                    // value takes this path.
                    case  (int)WaveExpress.UI_TYPE.AFG:
                    case (int)WaveExpress.AWG_SERIES.AFG:
                    case (int)WaveExpress.UI_TYPE.AFG1K:
                        string strAFGOutputState = "";
                        bFlag = m_ObjInstr.GetChannelState(p_nCh, ref strAFGOutputState);
                        if (bFlag == true)
                        {
                            // Same detach and reattach as the AWG output checkbox, so loading does
                            // not run AFGOnOffCheckBox_CheckedChanged.
                            this.AFGOnOffCheckBox.CheckedChanged -= new System.EventHandler(this.AFGOnOffCheckBox_CheckedChanged);
                            if (strAFGOutputState.CompareTo("1") == 0)
                            {
                                this.AFGOnOffCheckBox.Checked = true;
                            }
                            else
                            {
                                this.AFGOnOffCheckBox.Checked = false;
                            }
                            this.AFGOnOffCheckBox.CheckedChanged += new System.EventHandler(this.AFGOnOffCheckBox_CheckedChanged);
                        }

                        string strOutputOprtgMode = "";
                        // A failed read selects the first list item instead of clearing the
                        // selection.
                        bFlag = m_ObjInstr.GetAFGOperatingMode(p_nCh, ref strOutputOprtgMode);
                        if (bFlag == true)
                        {
                            // The instrument reports its frequency modes by short names. They are
                            // turned into the list's wording, and any other name is kept as it is.
                            string strTmp = "";
                            if (strOutputOprtgMode.Equals("CW"))
                            {
                                strTmp = "Continuous";
                            }
                            else if (strOutputOprtgMode.Equals("SWE"))
                            {
                                strTmp = "Sweep";
                            }
                            else
                            {
                                strTmp = strOutputOprtgMode;
                            }
                            strOutputOprtgMode = strTmp;

                            // An unmatched name gives -1 from FindString, which leaves no item
                            // selected.
                            int nIndex1 = this.OprtgModeComboBox.FindString(strOutputOprtgMode);
                            this.OprtgModeComboBox.SelectedIndex = nIndex1;
                        }
                        else
                        {
                            this.OprtgModeComboBox.SelectedIndex = 0;
                        }
                        

                        // Function
                        string strAFGFun = "";
                        int nLen = 0;
                        // Short function names from the instrument are mapped to the list wording
                        // before searching, e.g. "SQU" becomes "Square".
                        bFlag = m_ObjInstr.GetAFGFunction(p_nCh, ref strAFGFun);
                        if (bFlag == true)
                        {
                            RecognizeFunctionName(ref strAFGFun);
                            nLen = this.FunctionComboBox.FindString(strAFGFun);
                            this.FunctionComboBox.SelectedIndex = nLen;
                            // Forces the combo box to repaint at once, while the wait cursor is
                            // still shown.
                            this.FunctionComboBox.Update();
                        }
                        else
                        {
                            this.FunctionComboBox.SelectedIndex = 0;
                        }

                        
                        
                        
                        // Phase
                        string strAFGPhase = "";
                        nLen = 0;
                        // A failed phase read shows empty text for both series.
                        bFlag = m_ObjInstr.GetAFGPhase(p_nCh, ref strAFGPhase);
                        if (bFlag == true)
                        {
                            // Outside AFG1K the phase is cut at the decimal point without
                            // rounding, e.g. "45.7" shows as "45".
                            if (nSeries != (int)WaveExpress.UI_TYPE.AFG1K)
                            {
                                nLen = strAFGPhase.IndexOf(".");
                                if (nLen != -1)
                                {
                                    strAFGPhase = strAFGPhase.Substring(0, nLen);
                                }
                                this.PhasedomainUpDown.Text = strAFGPhase;
                            }
                            else
                            {
                                // AFG1K replies in radians, so the box is set to the degree range
                                // -180 to 180 with a 0.1 step before the converted value goes in.
                                this.PhasedomainUpDown.SetMaxMinStep(180, -180, 0.1);
                                // A reply that is not a number throws here and lands in the catch,
                                // leaving every later control as flushed.
                                double dbPhaseRad = Convert.ToDouble(strAFGPhase);
                                double dbPhaseDeg = dbPhaseRad * (180 / Math.PI);
                                // The value is moved 0.001 away from zero before being cut to two
                                // decimals, so a conversion just under a round value still shows
                                // it: pi/2 rad gives about 89.9999999, plus 0.001 gives
                                // 90.0009999, shown as "90.00".
                                if (dbPhaseDeg > 0)
                                {
                                    dbPhaseDeg = dbPhaseDeg + .001;
                                }
                                else if (dbPhaseDeg < 0)
                                {
                                    dbPhaseDeg = dbPhaseDeg - .001;
                                }
                                strAFGPhase = dbPhaseDeg.ToString();
                                nLen = strAFGPhase.IndexOf(".");
                                if (nLen != -1)
                                {
                                    // Keeps the integer part plus two decimal digits, e.g.
                                    // "-45.00099" becomes "-45.00".
                                    strAFGPhase = strAFGPhase.Substring(0, nLen+3);
                                }
                                this.PhasedomainUpDown.Text = strAFGPhase;
                            }
                        }
                        else
                        {
                            this.PhasedomainUpDown.Text = "";
                        }

                        // Clock
                        string strAFGOutFrequency = "";
                        strAFGFun = "";
                        // Only an empty mode reply stops the update; the success flag of this call
                        // is not tested.
                        bFlag = m_ObjInstr.GetAFGFreqMode(p_nCh, ref strAFGFun);
                        // An empty mode resets the cursor and returns, skipping edit memory size,
                        // amplitude, offset and ShowControls.
                        if (strAFGFun == "")
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                        // The frequency controls are enabled before the mode is known, for sweep
                        // and non-sweep alike.
                        EnableFrequency();
                        // The test uses the untrimmed reply; in sweep mode the output frequency
                        // box keeps its flushed empty text.
                        if (strAFGFun != "SWE") // for non sweep, get output freq.
                        {
                            // Text from the last newline on is dropped, e.g. "CW\n" becomes "CW",
                            // and the trimmed mode is passed to GetAFGFreq.
                            nLen = strAFGFun.LastIndexOf('\n');
                            if (nLen != -1)
                            {
                                strAFGFun = strAFGFun.Substring(0, nLen);
                            }
                            bFlag = m_ObjInstr.GetAFGFreq(p_nCh, ref strAFGOutFrequency, strAFGFun);
                            if (bFlag == true)
                            {
                                // Shown in engineering units, e.g. "1e6" becomes "1M".
                                ConvertExpo_To_StdUnits(ref strAFGOutFrequency);
                                this.OutputFrequencydomainUpDown.Text = strAFGOutFrequency;
                            }
                            else
                            {
                                this.OutputFrequencydomainUpDown.Text = "";
                            }
                        }// SWEEP

                        // EMEM Size
                        string sAFGEMEMSize = "";
                        int nTmpEMEMSize = 0;
                        // Not channel-specific: no channel is passed, so every channel shows the
                        // same size.
                        bFlag = m_ObjInstr.GetAFG_EMEMSize(ref sAFGEMEMSize);
                        // Only if the size is not null
                        if (bFlag == true && sAFGEMEMSize != "")
                        {
                            // The fractional part is cut before parsing, e.g. "4096.0" becomes
                            // "4096"; text that is still not an integer throws into the catch.
                            nLen = sAFGEMEMSize.IndexOf(".");
                            if (nLen != -1)
                            {
                                sAFGEMEMSize = sAFGEMEMSize.Substring(0, nLen);
                            }

                            nTmpEMEMSize = Convert.ToInt32(sAFGEMEMSize);
                            this.EMEMSizedomainUpDown.Text = nTmpEMEMSize.ToString();
                        }
                        else
                        {
                            this.EMEMSizedomainUpDown.Text = "";
                        }


                        string sMin = "";
                        string sMax = "";

                        string strAFGVoltage = "";
                        string strAFGVOffset = "";
                        strAFGVoltage = "";
                        // The amplitude text shown here also decides the offset range computed
                        // below.
                        bFlag = m_ObjInstr.GetVoltage(p_nCh, ref strAFGVoltage);
                        if (bFlag == true)
                        {
                            this.AFGVoltagedomainUpDown.Text = strAFGVoltage;
                        }
                        else
                        {
                            this.AFGVoltagedomainUpDown.Text = "";
                        }

                        // The offset text shown here also decides the amplitude range computed
                        // below.
                        bFlag = m_ObjInstr.GetOffset(p_nCh, ref strAFGVOffset);
                        if (bFlag == true)
                        {
                            this.AFGVOffsetdomainUpDown.Text = strAFGVOffset;
                        }
                        else
                        {
                            this.AFGVOffsetdomainUpDown.Text = "";
                        }

                        

                        double dbMaxOffSet   = (5.0/2);
                        double dbMinOffSet = -1 * dbMaxOffSet;
                        double dbAmplitude = 1.0;
                        double dbIncOffSet = .05;

                        // Get max and min for V offset
                        if (strAFGVoltage != "")
                        {
                            dbAmplitude = Convert.ToDouble(strAFGVoltage);

                            // From 0.505 up the offset window is symmetric at 5 - amplitude/2,
                            // e.g. an amplitude of 2.0 gives -4.0 to 4.0; below that it is fixed
                            // at -0.75 to 0.75.
                            if (dbAmplitude >= .505 )
                            {
                                dbMaxOffSet = 5.0 - dbAmplitude/2;
                                dbMinOffSet = -1 * dbMaxOffSet;
                            }
                            else
                            {
                                dbMaxOffSet = .75;
                                dbMinOffSet = -.75; 
                            }
                            // Only an amplitude of exactly 10 gives a zero window here.
                            if (dbMaxOffSet == 0)
                            {
                                dbIncOffSet = 0;
                            }
                            // The computed window is then clamped to the form's AFG offset
                            // limits.
                            if (dbMaxOffSet > m_dbAFGMAXOFFSET)
                            {
                                dbMaxOffSet = m_dbAFGMAXOFFSET;
                            }
                            if (dbMaxOffSet < m_dbAFGMINOFFSET)
                            {
                                dbMaxOffSet = m_dbAFGMINOFFSET;
                            }
                            if (dbMinOffSet < m_dbAFGMINOFFSET)
                            {
                                dbMinOffSet = m_dbAFGMINOFFSET;
                            }
                            // Outside AFG1K the computed window is applied with a 0.005 step.
                            if (nSeries != (int)WaveExpress.UI_TYPE.AFG1K)
                            {
                                this.AFGVOffsetdomainUpDown.SetMaxMinStep(dbMaxOffSet, dbMinOffSet, .005);
                            }
                            else
                            {
                                // AFG1K takes its offset limits from the instrument for the
                                // selected channel instead of the computed window, with a 0.001
                                // step.
                                short nCh = GetChannelSelected();
                                m_ObjInstr.GetAFGOffsetMinMax(nCh, out sMin, out sMax);
                                dbMaxOffSet = Convert.ToDouble(sMax);
                                dbMinOffSet = Convert.ToDouble(sMin);
                                this.AFGVOffsetdomainUpDown.SetMaxMinStep(dbMaxOffSet, dbMinOffSet, .001);
                            }
                            
                        }

                        // dbMaxOffSet and dbAmplitude are reused here for the amplitude ceiling
                        // and the offset value; these defaults apply only when no offset was read,
                        // and then no range is set.
                        dbMaxOffSet = 10;
                        double dbMinAmp = .05;
                        dbAmplitude = 1.0;
                        dbIncOffSet = .005;
                        // Get max and min for V
                        if (strAFGVOffset != "")
                        {
                            dbAmplitude = Convert.ToDouble(strAFGVOffset);
                            // The amplitude ceiling shrinks as the offset moves from 0:
                            // 2 * (5 - |offset|). Example: an offset of 1.0 or -1.0 gives 8.0,
                            // which is then clamped to m_dbAFGMAXAMP.
                            dbMaxOffSet = 2 * (5.0 - Math.Abs(dbAmplitude));

                            // E.g. an offset of 0 gives 10, which is lowered to m_dbAFGMAXAMP if
                            // that is smaller; the floor always comes from m_dbAFGMINAMP.
                            if (dbMaxOffSet > m_dbAFGMAXAMP)
                            {
                                dbMaxOffSet = m_dbAFGMAXAMP;
                            }
                            dbMinAmp = m_dbAFGMINAMP;

                            // Outside AFG1K the computed range is applied with a 0.005 step.
                            if (nSeries != (int)WaveExpress.UI_TYPE.AFG1K)
                            {
                                this.AFGVoltagedomainUpDown.SetMaxMinStep(dbMaxOffSet, dbMinAmp, dbIncOffSet);
                            }
                            else
                            {
                               // AFG1K takes its amplitude limits from the instrument for the
                               // selected channel, with a 0.01 step.
                               short nCh = GetChannelSelected();
                               m_ObjInstr.GetAFGAmplitudeMinMax(nCh, out sMin, out sMax);
                               dbMaxOffSet = Convert.ToDouble(sMax);
                               dbMinAmp = Convert.ToDouble(sMin);
                               this.AFGVoltagedomainUpDown.SetMaxMinStep(dbMaxOffSet, dbMinAmp, 0.01);
                            }
                            
                        }
                        break;
                    #endregion

                }//end of switch
                
                
                // Show the controls based in the UISite etc.
                ShowControls();
            }
            catch
            {
                // Any exception, including a failed number parse above, ends the update here:
                // ShowControls is skipped and controls filled so far keep their values.
                System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in UpdateControls()", "AWG/AFG File Transfer and Control");
                this.Cursor = Cursors.Default;
            }
           
            #region Set the mouse cursor back to normal

            // Runs after both normal completion and the catch; the early returns set the cursor
            // themselves.
            this.Cursor = Cursors.Default;

            #endregion
        }
        /// <summary>
        /// Converts the filename according to our string table
        /// </summary>
        /// <param name="p_strFunction">The function name to be converted</param>
        private void RecognizeFunctionName(ref string p_strFunction)
        {
            try
            {
                // Exact, case-sensitive match on the instrument's short names; any name not
                // listed, and null, passes through unchanged.
                switch (p_strFunction)
                {
                    // The edit memory function is shown as the list item "EDIT".
                    case "EMEM":
                        p_strFunction = "EDIT";
                        break;
                    case "PRN":
                        p_strFunction = "Noise";
                        break;
                    case "SIN":
                        p_strFunction = "Sine";
                        break;
                    case "SQU":
                        p_strFunction = "Square";
                        break;
                    case "PULS":
                        p_strFunction = "Pulse";
                        break;
                    case "GAUS":
                        p_strFunction = "Gaussian";
                        break;
                    case "LOR":
                        p_strFunction = "Lorentz";
                        break;
                    case "ERIS":
                        p_strFunction = "Exp Rise";
                        break;
                    case "EDEC":
                        p_strFunction = "Exp Decay";
                        break;
                    case "HAV":
                        p_strFunction = "Haversine";
                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in RecognizeFunctionName()");
            }
        }

        /// <summary>
        /// Converts expo values to standard units
        /// 1m to 999,999.999m
        /// 1.000000K to 999,999.999K
        /// 1.000000M to 999,999.999M
        /// 1.000000G to 999,999.999G
        /// </summary>
        private void ConvertExpo_To_StdUnits(ref string p_strSampleClock)
        {
            // The string is changed only when the whole conversion succeeds; a failed parse leaves
            // the caller's text as it was.
            double dbTemp = 0;
            
            // Empty input is returned unchanged without a parse attempt.
            if (p_strSampleClock == "")
            {
                return;
            }
            try
            {
                // Parsed with the current culture; text that is not a number throws into the catch
                // below.
                dbTemp = Convert.ToDouble(p_strSampleClock);
                // Anything below 1, including zero and negative values, is scaled by 1000 and
                // suffixed "m", e.g. 0.25 becomes "250m" and 0 becomes "0m".
                if (dbTemp.CompareTo(1) < 0)
                {
                    p_strSampleClock = (dbTemp * 1000).ToString() + "m";
                }
                else if (dbTemp.CompareTo(1) >= 0 && dbTemp.CompareTo(1000) < 0)
                {
                    // From 1 up to but not including 1000 the number is shown as is, e.g. 500
                    // stays "500".
                    p_strSampleClock = dbTemp.ToString();
                }
                else if (dbTemp.CompareTo(1000) >= 0 && dbTemp.CompareTo(1000000) < 0)
                {
                    // E.g. 2500 becomes "2.5K".
                    p_strSampleClock = (dbTemp / 1000).ToString() + "K";
                }
                else if (dbTemp.CompareTo(1000000) >= 0 && dbTemp.CompareTo(1000000000) < 0)
                {
                    // E.g. 1200000 becomes "1.2M".
                    p_strSampleClock = (dbTemp / 1000000).ToString() + "M";
                }
                else
                {
                    // Everything from 1e9 up uses "G" with no larger prefix, e.g. 5e12 becomes
                    // "5000G".
                    p_strSampleClock = (dbTemp / 1000000000).ToString() + "G";
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in ConvertExpo_To_StdUnits()");
            }
        }

        /// <summary>
        /// This Function flushes all the controls for updating the setting(s) of the channel
        /// </summary>
        private void FlushControlsValues()
        {
            #region This section flushes  the AWG controls for settings of a given channel
            try
            {
                // Clearing first means that a failed read in UpdateControls leaves an empty field,
                // not the previous channel's value.
                this.ClockdomainUpDown.Text = string.Empty ;
                this.VOffsetdomainUpDown.Text = string.Empty;
                this.VoltagedomainUpDown.Text = string.Empty;
                this.Marker2LowdomainUpDown.Text = string.Empty;
                this.Marker2HighdomainUpDown.Text = string.Empty;
                this.Marker1LowdomainUpDown.Text = string.Empty;
                this.Marker1HighdomainUpDown.Text = string.Empty;
                this.PhasedomainUpDown.Text = string.Empty;
                this.OutputFrequencydomainUpDown.Text = string.Empty;
                this.EMEMSizedomainUpDown.Text = string.Empty;
                // The AFG amplitude and offset are reset to "0.000" rather than empty; checkboxes
                // and combo box selections are not touched here.
                this.AFGVoltagedomainUpDown.Text = "0.000";
                this.AFGVOffsetdomainUpDown.Text = "0.000";
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in FlushControlsValues()");
            }
            #endregion
        }

       
        

        /// <summary>
        /// Enables/disables the controls based on instrument and model numbers
        /// </summary>
        private void ShowControls()
        {
            bool bFlag = false;
            try
            {
                // With no instrument object nothing is enabled or disabled.
                if ( m_ObjInstr == null )
                {
                    return;
                }
                // Only the three AWG families change enabled state here; AFG and other series
                // leave all controls as they are.
                switch (m_ObjInstr.CheckAWGSeries())
                {
                    // AWG7000
                    case (int)WaveExpress.UI_TYPE.AWG7K:
                    // AWG70KA
                    case (int)WaveExpress.UI_TYPE.AWG70KA:
                    // AWG5000
                    case (int)WaveExpress.UI_TYPE.AWG5K:

                        #region Get AWG option

                        string strOption = string.Empty ;
                        // A failed option query returns before any control is enabled or disabled.
                        bFlag = m_ObjInstr.GetOption(ref strOption);
                        if (bFlag == false)
                        {
                            return;
                        }
                        // Same first-comma cut as in UpdateControls, so both methods test support
                        // against the same option text.
                        int nCommaIdx = strOption.IndexOf(",");
                        if (nCommaIdx != -1)
                        {
                            strOption = strOption.Substring(0, nCommaIdx);
                        }

                        #endregion

                        if (IsFilterSupported(m_ObjInstr.m_strInstrName, strOption) == false)
                        {
                            // Filter
                            EnableDisableAWGFilterControl(false);
                        }
                        else
                        {
                            // Filter
                            EnableDisableAWGFilterControl(true);
                        }

                        // The clock and amplitude boxes are always enabled for these series.
                        this.ClockdomainUpDown.Enabled = true;

                        if (IsVOffsetSupported(m_ObjInstr.m_strInstrName, strOption) == false)
                        {
                            EnableDisableAWGVOffsetControl(false);
                        }
                        else
                        {
                            // Voltage
                            EnableDisableAWGVOffsetControl(true);
                        }
                        this.VoltagedomainUpDown.Enabled = true;
                        // Marker support is decided by instrument name only, and all four level
                        // boxes follow it together.
                        if (IsMarkerSupported(m_ObjInstr.m_strInstrName))
                        {
                            this.Marker2LowdomainUpDown.Enabled = true;
                            this.Marker2HighdomainUpDown.Enabled = true;
                            this.Marker1LowdomainUpDown.Enabled = true;
                            this.Marker1HighdomainUpDown.Enabled = true;
                        }
                        else
                        {
                            this.Marker2LowdomainUpDown.Enabled = false;
                            this.Marker2HighdomainUpDown.Enabled = false;
                            this.Marker1LowdomainUpDown.Enabled = false;
                            this.Marker1HighdomainUpDown.Enabled = false;
                        }
                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Fileconnectivity exception in ShowControls()");
            }
        }
        
        

        /// <summary>
        /// Updates the tab AWG and AFG tab pages based on the instrument type and model number
        /// </summary>
        private void UpdateChannelGroupBoxControls(string p_strInstrName)
        {
            string strInstrModelNumber = "";
            string strTmp = "";
            bool bFlag = false;
            
            // AWG/AFG
            int nInstrType = (int)WaveExpress.UI_TYPE.AWG;
            
            try
            {
                // An empty name or a missing instrument object leaves both channel lists
                // untouched.
                if (p_strInstrName == "" || m_ObjInstr == null)
                {
                    return;
                }
                // The type picks the AWG or AFG path; any other type adds no channels.
                nInstrType = m_ObjInstr.GetInstrType(p_strInstrName);
                strInstrModelNumber = GetInstrModelNumber(p_strInstrName);
                short nMaxChannels = 1;
                // With no model number the method returns before anything is added.
                if (strInstrModelNumber == "")
                {
                    return;
                }
                // A model number with non-digit characters throws here and goes to the catch, so
                // no channels are added.
                uint nTmpModelNo = Convert.ToUInt32(strInstrModelNumber);
                
                switch (nInstrType)
                {
                    #region AWG

                    // The option is read before the model ranges are tested, and a failed query
                    // returns before any channel is added.
                    case (int)WaveExpress.UI_TYPE.AWG:
                        #region Get AWG option

                        bFlag = m_ObjInstr.GetOption(ref strTmp);
                        if (bFlag == false)
                        {
                            return;
                        }
                        int nCommaIdx = strTmp.IndexOf(",");
                        if (nCommaIdx != -1)
                        {
                            strTmp = strTmp.Substring(0, nCommaIdx);
                        }

                        #endregion

                        // From 5001 to 7999 the fourth digit is the channel count, e.g. "5014"
                        // gives 4.
                        if (nTmpModelNo > 5000 && nTmpModelNo < 8000)
                        {
                            nMaxChannels = Convert.ToInt16(strInstrModelNumber.Substring(3, 1));
                            
                        }
                        // From 400 to 799 the second digit is the channel count, e.g. "710" gives
                        // 1.
                        if (nTmpModelNo >= 400 && nTmpModelNo < 800)
                        {
                            if (strInstrModelNumber.Length >= 2) 
                                nMaxChannels = Convert.ToInt16(strInstrModelNumber.Substring(1, 1));
                        }
                     
                    
                        
                        // From 2000 to 2999 the count comes from the installed option rather than
                        // the digits.
                        if (nTmpModelNo >= 2000 && nTmpModelNo < 3000)
                        {
                            #region Get the max channels supported by instrument option

                           
                            int nIdx = strTmp.IndexOf(",");
                            if (nIdx != -1)
                            {
                                if (strTmp.Length >= nIdx)
                                {
                                    strTmp = strTmp.Substring(0, nIdx);
                                }
                            }

                            #endregion
                            // Only AWG2005 and AWG2021 are listed; any other model in this range
                            // keeps the default of 1.
                            switch (nTmpModelNo)
                            {
                                // AWG2005
                                case (int)AWG_MODEL_NO.AWG2005:
                                   
                                    // The option must be exactly "CH3/4" for 4 channels; any other
                                    // option gives 2.
                                    if (strTmp == "CH3/4")
                                    {
                                        nMaxChannels = 4;
                                    }
                                    else
                                    {
                                        nMaxChannels = 2;
                                    }
                                    break;
                                // AWG2021
                                case (int)AWG_MODEL_NO.AWG2021:
                                    // The option must be exactly "CH2" for 2 channels; any other
                                    // option gives 1.
                                    if (strTmp == "CH2")
                                    {
                                        nMaxChannels = 2;
                                    }
                                    else
                                    {
                                        nMaxChannels = 1;
                                    }
                                    break;
                            }
                        }                        
                        // The AWG controls are enabled before the list is filled, even when the
                        // count matches no case below.
                        EnableAWGControls(true);
                        // Counts 1 to 4 add CH1 up to CHn; any other count adds nothing. Items are
                        // appended to whatever the list already holds.
                        switch (nMaxChannels)
                        {
                            case 1:
                                this.ChannelComboBox.Items.Add("CH1");
                                break;
                            case 2:
                                this.ChannelComboBox.Items.Add("CH1");
                                this.ChannelComboBox.Items.Add("CH2");
                                break;
                            case 3:
                                this.ChannelComboBox.Items.Add("CH1");
                                this.ChannelComboBox.Items.Add("CH2");
                                this.ChannelComboBox.Items.Add("CH3");
                                break;
                            case 4:
                                this.ChannelComboBox.Items.Add("CH1");
                                this.ChannelComboBox.Items.Add("CH2");
                                this.ChannelComboBox.Items.Add("CH3");
                                this.ChannelComboBox.Items.Add("CH4");
                                break;
                        }
                        // With no items this throws and lands in the catch; otherwise the first
                        // channel is selected.
                        this.ChannelComboBox.SelectedIndex = 0;
                        break;
                    #endregion

                    #region AFG

                    case (int)WaveExpress.UI_TYPE.AFG:
                        // From 300 to 399 the second digit is the channel count, e.g. "320" gives
                        // 2.
                        if (nTmpModelNo >= 300 && nTmpModelNo < 400)
                        {
                            if (strInstrModelNumber.Length >= 2)
                            {
                                nMaxChannels = Convert.ToInt16(strInstrModelNumber.Substring(1, 1));
                            }
                        }
                        // From 3000 to 3999 the last digit is the channel count, e.g. 3102 gives
                        // 2.
                        if (nTmpModelNo >= 3000 && nTmpModelNo < 4000)
                        {
                            nMaxChannels = (short)(nTmpModelNo % 10);
                        }
                        EnableAFGControls(true);
                        // Same 1 to 4 rule as the AWG list; items are appended, not replaced.
                        switch (nMaxChannels)
                        {
                            case 1:
                                this.AFGChannelComboBox.Items.Add("CH1");
                                break;
                            case 2:
                                this.AFGChannelComboBox.Items.Add("CH1");
                                this.AFGChannelComboBox.Items.Add("CH2");
                                break;
                            case 3:
                                this.AFGChannelComboBox.Items.Add("CH1");
                                this.AFGChannelComboBox.Items.Add("CH2");
                                this.AFGChannelComboBox.Items.Add("CH3");
                                break;
                            case 4:
                                this.AFGChannelComboBox.Items.Add("CH1");
                                this.AFGChannelComboBox.Items.Add("CH2");
                                this.AFGChannelComboBox.Items.Add("CH3");
                                this.AFGChannelComboBox.Items.Add("CH4");
                                break;
                        }
                        // Throws into the catch when no items were added.
                        this.AFGChannelComboBox.SelectedIndex = 0;
                        break;
                    #endregion
                }

            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception UpdateChannelGroupBoxControls Error-Failed to update the channels in the instrument channel group");
            }
        }

        /// <summary>
        /// Validates the string to check it is realistic to send it to the instrumENT or not
        /// </summary>
        /// <param name="p_strClock">Clock frequency value</param>
        /// <param name="p_strInstrName">Instrument name</param>
        /// <returns></returns>
        bool ValidateClock(string p_strClock, string p_strInstrName)
        {
            return true;
        }

        /// <summary>
        /// Validates the string to check it is realistic to send it to the instrument or not
        /// </summary>
        /// <param name="p_str">Clock frequency value</param>
        /// <param name="p_strInstrName">Instrument name</param>
        /// <returns></returns>
        bool Validate(string p_str, string p_strInstrName)
        {
            return true;
        }

        

        /// <summary>
        /// Sets the value of clock in the instrument
        /// </summary>
        private void SetClock()
        {
            double dbFreq = 0;
            try
            {
                // While m_bAutomaticUpdateFlag is true nothing is sent, so filling the controls
                // from the instrument does not write the values back.
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                // Empty text sends nothing.
                string sFreq = this.ClockdomainUpDown.Text;
                if (sFreq == "")
                {
                    return;
                }

                // Get only the value of the unit 
                int nLen = sFreq.LastIndexOf('\n');
                // Everything from the last newline on is dropped, e.g. "A\nB" keeps "A".
                if (nLen != -1)
                {
                    sFreq = sFreq.Substring(0, nLen);
                }

                // Validate the value
                string strTmpHolder = sFreq;
                // The value sent is whatever m_dbFreq holds after SetFrequencyValue; the display
                // text it returns is not used here.
                SetFrequencyValue(strTmpHolder, out string strToShow);
                dbFreq = m_dbFreq;

                // The channel is read from the channel combo box at send time, not passed in.
                short nCh = GetChannelSelected();
                // Instrument object valid?
                if ( m_ObjInstr == null )
                {
                    return;
                }

                //Send data to the the instrument
                bool bRetVal = m_ObjInstr.SetClock(nCh, dbFreq);

            }
            catch
            {
                // Failures in parsing or sending are only traced; the box keeps the text the user
                // typed.
                System.Diagnostics.Trace.WriteLine("Execption in ClockdomainUpDown_TextChanged Error-Failed to set the clock value entered in the clock text box");
            }
        }

        /// <summary>
        /// Sends SetMarkerON(1) when an instrument object exists; unlike the value setters it does
        /// not test m_bAutomaticUpdateFlag.
        /// </summary>
        private void SetMarkerON()
        {
            try
            {
                GetChannelSelected();
                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }

                    //Send data to the the instrument
                    bool bRetVal = m_ObjInstr.SetMarkerON(1);

            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Execption in SetMarkerON ");
            }
        }

        /// <summary>
        /// Sends SetMarkerOFF(1) when an instrument object exists, with no m_bAutomaticUpdateFlag
        /// test.
        /// </summary>
        private void SetMarkerOFF()
        {
            try
            {
                GetChannelSelected();
                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }

                    //Send data to the the instrument
                    bool bRetVal = m_ObjInstr.SetMarkerOFF(1);
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Execption in SetMarkerOFF ");
            }
        }

        /// <summary>
        /// Sets the value of voltage marker1 high in the instrument
        /// </summary>
        private void SetMarker1HighVoltage()
        {
            try
            {
                // Skipped while m_bAutomaticUpdateFlag is true, so loading values does not send
                // them back.
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                // Only when Validate passes is the text parsed and sent.
                bool bRetVal = Validate(this.Marker1HighdomainUpDown.Text, m_strInstrName);
                if (bRetVal == true)
                {
                    string sVoltage = this.Marker1HighdomainUpDown.Text;
                    // Empty text sends nothing.
                    if (sVoltage == "")
                    {
                        return;
                    }

                    // Get only the value of the unit
                    int nLen = sVoltage.LastIndexOf('\n');
                    // Text from the last newline on is dropped before parsing.
                    if (nLen != -1)
                    {
                        sVoltage = sVoltage.Substring(0, nLen);
                    }

                    // Validate the value
                    string strTmpHolder = sVoltage;
                    string strToShow;
                    // SetVoltageValue parses the text; the value sent is read from m_dbVoltage
                    // afterwards, not from strToShow.
                    SetVoltageValue(strTmpHolder, out strToShow);

                    double dbVoltage = m_dbVoltage;
                    // The channel comes from the channel combo box at send time.
                    short nCh = GetChannelSelected();

                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }

                    //Send data to the the instrument
                    bRetVal = m_ObjInstr.SetMarker1High(nCh, dbVoltage);

                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Execption in SetMarker1HighVoltage");
            }
        }

        /// <summary>
        /// Sets the value of voltage marker1 low in the instrument
        /// </summary>
        private void SetMarker1LowVoltage()
        {
            try
            {
                // Same flag, empty-text and newline handling as the marker 1 high setter, sent
                // through SetMarker1Low.
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                bool bRetVal = Validate(this.Marker1LowdomainUpDown.Text, m_strInstrName);
                if (bRetVal == true)
                {
                    string sVoltage = this.Marker1LowdomainUpDown.Text;
                    if (sVoltage == "")
                    {
                        return;
                    }

                    // Get only the value of the unit
                    int nLen = sVoltage.LastIndexOf('\n');
                    if (nLen != -1)
                    {
                        sVoltage = sVoltage.Substring(0, nLen);
                    }

                    // The value sent is whatever m_dbVoltage holds after SetVoltageValue.
                    string strTmpHolder = sVoltage;
                    // Validate the value
                    SetVoltageValue(strTmpHolder, out string strToShow);

                    double dbVoltage = m_dbVoltage;
                    short nCh = GetChannelSelected();

                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }

                    //Send data to the the instrument
                    bRetVal = m_ObjInstr.SetMarker1Low(nCh, dbVoltage);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in SetMarker1LowVoltage");
            }
        }

        /// <summary>
        /// Sets the value of voltage marker2 low in the instrument
        /// </summary>
        private void SetMarker2LowVoltage()
        {
            try
            {
                // Same flow as the other marker setters, sent through SetMarker2Low.
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                bool bRetVal = Validate(this.Marker2LowdomainUpDown.Text, m_strInstrName);
                if (bRetVal == true)
                {
                    string sVoltage = this.Marker2LowdomainUpDown.Text;
                    if (sVoltage == "")
                    {
                        return;
                    }

                    // Get only the value of the unit
                    int nLen = sVoltage.LastIndexOf('\n');
                    if (nLen != -1)
                    {
                        sVoltage = sVoltage.Substring(0, nLen);
                    }


                    // Validate the value
                    string strTmpHolder = sVoltage;
                    // The value sent is whatever m_dbVoltage holds after SetVoltageValue.
                    SetVoltageValue(strTmpHolder, out string strToShow);

                    double dbVoltage = m_dbVoltage;
                    short nCh = GetChannelSelected();

                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }

                    //Send data to the the instrument
                    bRetVal = m_ObjInstr.SetMarker2Low(nCh, dbVoltage);

                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in SetMarker2LowVoltage");
            }
        }

       

       

        #region AWG710AWG ControlsSetting

        /// <summary>
        /// Sets the FilterComboBox
        /// </summary>
        private void SetFilter()
        {
            try
            {
                // Skipped while m_bAutomaticUpdateFlag is true, so selecting the loaded filter
                // does not send it back.
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                bool bRetVal = Validate(this.FilterComboBox.Text, m_strInstrName);
                if (bRetVal == true)
                {
                    // The filter is sent as the combo box text, not parsed into a number, e.g. the
                    // item "Through" is sent as that word.
                    string sFilter = this.FilterComboBox.Text;
                    if (sFilter == "")
                    {
                        return;
                    }

                    // Get only the value of the unit
                    int nLen = sFilter.LastIndexOf('\n');
                    if (nLen != -1)
                    {
                        sFilter = sFilter.Substring(0, nLen);
                    }


                    // The channel comes from the channel combo box at send time.
                    short nCh = GetChannelSelected();

                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }

                    //Send data to the the instrument
                    bRetVal = m_ObjInstr.SetFilter(nCh, sFilter);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in FilterComboBox_TextChanged Error-Failed to set the filter cutoff in the  filter combo box");
            }
        }

        /// <summary>
        /// Sends the edit memory size with no channel argument; unlike the other setters it checks
        /// the instrument object before m_bAutomaticUpdateFlag.
        /// </summary>
        private void SetEMEMSize()
        {
            try
            {
                if ( m_ObjInstr == null )
                {
                    return;
                }
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                bool bRetVal = Validate(this.EMEMSizedomainUpDown.Text, m_strInstrName);
                if (bRetVal == true)
                {
                    string sEMEMSize = this.EMEMSizedomainUpDown.Text;
                    // Empty text sends nothing.
                    if (sEMEMSize == "")
                    {
                        return;
                    }

                    // Get only the value of the unit
                    int nLen = sEMEMSize.LastIndexOf('\n');
                    if (nLen != -1)
                    {
                        sEMEMSize = sEMEMSize.Substring(0, nLen);
                    }

                    // Validate the value
                    string strTmpHolder = sEMEMSize;
                    // The size sent is m_nEMEMSize after SetEMEMSizeValue, formatted as a decimal
                    // string.
                    SetEMEMSizeValue(strTmpHolder, out string strToShow);
                    sEMEMSize = m_nEMEMSize.ToString();
                    bRetVal = m_ObjInstr.SetAFG_EMEMSize(sEMEMSize);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in SetEMEMSize()");
            }
        }

        /// <summary>
        /// Sets the OutputFrequencydomainUpDown float value
        /// </summary>
        private void SetOutputFreq()
        {
            try
            {
                // Skipped while m_bAutomaticUpdateFlag is true.
                if (m_bAutomaticUpdateFlag == true)
                {
                    return;
                }
                bool bRetVal = Validate(this.OutputFrequencydomainUpDown.Text, m_strInstrName);
                if (bRetVal == true)
                {
                    string sFreq = this.OutputFrequencydomainUpDown.Text;
                    if (sFreq == "")
                    {
                        return;
                    }

                    // Get only the value of the unit
                    int nLen = sFreq.LastIndexOf('\n');
                    if (nLen != -1)
                    {
                        sFreq = sFreq.Substring(0, nLen);
                    }

                    // Validate the value
                    string strTmpHolder = sFreq;
                    SetFrequencyValue(strTmpHolder, out string strToShow);
                    // The parsed frequency is sent as text through ToString, so it follows the
                    // current culture's number format.
                    sFreq = m_dbFreq.ToString();

                    short nCh = GetChannelSelected();

                    // Instrument object valid
                    if ( m_ObjInstr == null )
                    {
                        return;
                    }
                    string sMode = string.Empty;
                    // The frequency mode is queried fresh for the channel, so the frequency is
                    // sent together with the mode the instrument is in now.
                    bRetVal = m_ObjInstr.GetAFGFreqMode(nCh, ref sMode);
                    if (bRetVal == true)
                    {
                        // An empty mode reply sends nothing.
                        if (sMode == "")
                        {
                            return;
                        }

                        // Text from the last newline on is dropped, e.g. "CW\n" becomes "CW",
                        // before the mode is passed to SetAFGFreq.
                        nLen = sMode.LastIndexOf('\n');
                        if (nLen != -1)
                        {
                            sMode = sMode.Substring(0, nLen);
                        }

                        //Send data to the the instrument
                        bRetVal = m_ObjInstr.SetAFGFreq(nCh, sFreq, sMode);
                        if (bRetVal == false)
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }

                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in SetOutputFreq()");
            }
        }

        /// <summary>
        /// Saves AFG setup 
        /// </summary>
        /// <param name="p_strSetupMemNum">Mem no to be saved</param>
        private void SaveAFGSetup(string p_strSetupMemNum)
        {
            bool bRetVal = false;
            try
            {
                // Nothing is sent without an instrument object or with an empty memory number; the
                // number is passed as given, without a range check.
                if ( m_ObjInstr == null || p_strSetupMemNum == "")
                {
                    return;
                }
                // A false result only ends the method; nothing is reported to the user.
                bRetVal = m_ObjInstr.SaveAFGSetup(p_strSetupMemNum);
                if (bRetVal == false)
                {
                    return;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in SaveAFGSetup()");
            }
        }

        /// <summary>
        /// Recalls the setup
        /// </summary>
        /// <param name="p_strSetupMemNum">The mem no of the setup to be recalled</param>
        private void RecallAFGSetup(string p_strSetupMemNum)
        {
            bool bRetVal = false;
            try
            {
                // Nothing is sent without an instrument object or with an empty memory number.
                if ( m_ObjInstr == null || p_strSetupMemNum == "")
                {
                    return;
                }
                // The controls are not reloaded here after the recall.
                bRetVal = m_ObjInstr.RecalAFGSetup(p_strSetupMemNum);
                if (bRetVal == false)
                {
                    return;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("FileConnectivity Exception in RecallAFGSetup()");
            }
        }

        #endregion
    }
}
