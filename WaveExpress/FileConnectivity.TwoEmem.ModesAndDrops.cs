/*
 * Keeps the instrument panel of the FileConnectivity form in step with the connected instrument,
 * and handles remote folder commands and drops onto its waveform memories. A function change reads
 * the series code from m_ObjInstr and either sets the output-frequency control's limits or
 * disables it. It then resets the phase range and, for series codes 3, 5, 6 and 7, rebuilds the
 * operating-mode list. A mode change only redoes the phase range. Folder create and delete build a
 * remote path from m_strRFilePath and m_strRemoteSelectedItem, call into m_ObjInstr and refresh
 * the remote views, while the drop targets pass the dragged text to a local copy-and-paste or to
 * AFGDrgDrop with a memory name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Diagnostics;


namespace WaveExpress
{
    public partial class FileConnectivity : Form, IMessageFilter
    {
        //! If function type is changed, modify Control to change the range of frequency
        private void FunctionComboBox_SelectedIndexChanged(object sender,
            EventArgs e)
        {
            string strFunction = "";
            try
            {
                // With no instrument attached there is no series code to choose limits from, so
                // the controls are left exactly as they are.
                if( m_ObjInstr == null )
                    return;

                // The series code chooses which table of limits applies; a code other than 2, 3,
                // 5, 6 or 7 matches no case, and nothing is changed.
                int iAWGType = m_ObjInstr.CheckAWGSeries_NEW();
                strFunction = this.FunctionComboBox.Text;
                // An empty function text has no limits, so the method returns before touching any
                // control.
                if (strFunction == "") return;
                switch (iAWGType)
                {
                    // For series code 2 the limits depend only on the function. Each enabled case
                    // passes the upper bound, the lower bound and the step to SetMaxMinStep in
                    // that order, the same order the phase calls below use with 360 and -360.
                    case 2:
                        switch (strFunction)
                        {
                            case "USER1":
                            case "USER2":
                            case "USER3":
                            case "USER4":
                            case "EDIT":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(1600000, 0.01, 1.0);
                                break;

                            case "Triangle":
                            case "Ramp":
                            case "Pulse":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(100000, 0.01, 1.0);
                                break;

                            // Sine and square allow ten times the user-waveform bound here:
                            // 16000000 against 1600000, with the same lower bound 0.01 and step
                            // 1.0.
                            case "Sine":
                            case "Square":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(16000000, 0.01, 1.0);
                                break;

                            // DC and noise disable the control instead of setting limits, so
                            // whatever bounds it last had stay in place while it is greyed out.
                            case "DC":
                            case "Noise":
                                this.OutputFrequencydomainUpDown.Enabled = false;
                                break;
                        }
                        // Phase limits for this series depend on both the function and the current
                        // mode text. For sine and square outside Continuous, SetAFGPhaseCtrlRange
                        // also reads the frequency control's text.
                        SetAFGPhaseCtrlRange(strFunction, this.OprtgModeComboBox.Text);
                        break;

                    // Series codes 3 and 7 share one table in which the bound also depends on
                    // m_ObjInstr.m_strInstrName. A name matched by none of the comparisons takes
                    // the final else branch, which holds the largest bound in every function
                    // group.
                    case 3:
                    case 7:
                        switch (strFunction)
                        {
                            case "USER1":
                            case "USER2":
                            case "USER3":
                            case "USER4":
                            case "EDIT":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                // The names are compared with ==, so a match must be exact and
                                // case-sensitive; a name with extra characters or a different case
                                // drops to the else branch. For user and edit waveforms the lower
                                // bound is 0.001, lower than in every other group of this table.
                                // Example: the fourth name group gets 25000000, 0.001, 0.01.
                                if(
                                        (m_ObjInstr.m_strInstrName == "AFG3021") ||
                                        m_ObjInstr.m_strInstrName == "AFG3022" ||
                                        m_ObjInstr.m_strInstrName == "AFG3021C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3022C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(12500000, 0.001, 0.01);
                                else if(
                                        m_ObjInstr.m_strInstrName == "AFG3101" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102" ||
                                        m_ObjInstr.m_strInstrName == "AFG3101C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(50000000, 0.001, 0.01);
                                else if(
                                    m_ObjInstr.m_strInstrName == "AFG3011" ||
                                    m_ObjInstr.m_strInstrName == "AFG3011C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(5000000, 0.001, 0.01);
                                else if(m_ObjInstr.m_strInstrName == "AFG3051C" || m_ObjInstr.m_strInstrName == "AFG3052C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(25000000, 0.001, 0.01);
                                else if(m_ObjInstr.m_strInstrName == "AFG3151C" || m_ObjInstr.m_strInstrName == "AFG3152C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.001, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AFG2021")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.001, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AWG4162Basic")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.001, 0.01);
                                else
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(120000000, 0.001, 0.01);
                                break;

                            // The shaped waveforms share bounds far below the user-waveform ones,
                            // for example 250000 against 12500000 for the first name group, a
                            // factor of 50. In this series Ramp is grouped here, while in series 2
                            // it sits with Triangle and Pulse.
                            case "SINC":
                            case "Gaussian":
                            case "Lorentz":
                            case "Exp Rise":
                            case "Exp Decay":
                            case "Haversine":
                            case "Ramp":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if(
                                        (m_ObjInstr.m_strInstrName == "AFG3021") ||
                                        m_ObjInstr.m_strInstrName == "AFG3022" ||
                                        m_ObjInstr.m_strInstrName == "AFG3021C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3022C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(250000, 0.01, 0.01);
                                else if(
                                        m_ObjInstr.m_strInstrName == "AFG3101" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102" ||
                                        m_ObjInstr.m_strInstrName == "AFG3101C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(1000000, 0.01, 0.01);
                                else if(
                                    m_ObjInstr.m_strInstrName == "AFG3011" ||
                                    m_ObjInstr.m_strInstrName == "AFG3011C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(100000, 0.01, 0.01);
                                else if(m_ObjInstr.m_strInstrName == "AFG3051C" || m_ObjInstr.m_strInstrName == "AFG3052C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(500000, 0.01, 0.01);
                                else if(m_ObjInstr.m_strInstrName == "AFG3151C" || m_ObjInstr.m_strInstrName == "AFG3152C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(500000, 0.01, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AFG2021")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(200000, 0.01, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AWG4162Basic")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(200000, 0.01, 0.01);
                                else
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(2400000, 0.01, 0.01);
                                break;

                            // Square and pulse repeat the user-waveform bounds for every name
                            // group except the fifth, which gets 100000000 here against 10000000
                            // for user waveforms. The lower bound is 0.01 instead of 0.001.
                            case "Square":
                            case "Pulse":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if(
                                        (m_ObjInstr.m_strInstrName == "AFG3021") ||
                                        m_ObjInstr.m_strInstrName == "AFG3022" ||
                                        m_ObjInstr.m_strInstrName == "AFG3021C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3022C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(12500000, 0.01, 0.01);
                                else if(
                                        m_ObjInstr.m_strInstrName == "AFG3101" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102" ||
                                    m_ObjInstr.m_strInstrName == "AFG3101C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(50000000, 0.01, 0.01);
                                else if(
                                    m_ObjInstr.m_strInstrName == "AFG3011" ||
                                    m_ObjInstr.m_strInstrName == "AFG3011C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(5000000, 0.01, 0.01);
                                else if(m_ObjInstr.m_strInstrName == "AFG3051C" || m_ObjInstr.m_strInstrName == "AFG3052C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(25000000, 0.01, 0.01);
                                else if(m_ObjInstr.m_strInstrName == "AFG3151C" || m_ObjInstr.m_strInstrName == "AFG3152C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(100000000, 0.01, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AFG2021")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.01, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AWG4162Basic")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.01, 0.01);
                                else
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(120000000, 0.01, 0.01);
                                break;

                            // Sine has the highest bounds in this table. For most names they are
                            // twice the square bound, for example 25000000 against 12500000 for
                            // the first group and 240000000 against 120000000 for the else branch.
                            // The seventh comparison keeps 10000000, the same as its square bound,
                            // and the fifth group gets 150000000.
                            case "Sine":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if(    (m_ObjInstr.m_strInstrName == "AFG3021")
                                    || (m_ObjInstr.m_strInstrName == "AFG3022") ||
                                    m_ObjInstr.m_strInstrName == "AFG3021C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3022C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(25000000, 0.01, 0.01);
                                else if(    (m_ObjInstr.m_strInstrName == "AFG3101")
                                    || (m_ObjInstr.m_strInstrName == "AFG3102") ||
                                    m_ObjInstr.m_strInstrName == "AFG3101C" ||
                                        m_ObjInstr.m_strInstrName == "AFG3102C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(100000000, 0.01, 0.01);
                                else if(    (m_ObjInstr.m_strInstrName == "AFG3011")
                                    || m_ObjInstr.m_strInstrName == "AFG3011C" )
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.01, 0.01);
                                else if(    (m_ObjInstr.m_strInstrName == "AFG3051C")
                                    || m_ObjInstr.m_strInstrName == "AFG3052C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(50000000, 0.01, 0.01);
                                else if(    (m_ObjInstr.m_strInstrName == "AFG3151C")
                                    || m_ObjInstr.m_strInstrName == "AFG3152C")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(150000000, 0.01, 0.01);
                                else if( m_ObjInstr.m_strInstrName == "AFG2021" )
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(20000000, 0.01, 0.01);
                                else if (m_ObjInstr.m_strInstrName == "AWG4162Basic")
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(10000000, 0.01, 0.01);
                                else
                                    this.OutputFrequencydomainUpDown.SetMaxMinStep(240000000, 0.01, 0.01);
                                break;

                            // DC, noise and, below, Sweep disable the control and leave its
                            // previous bounds untouched.
                            case "DC":
                            case "Noise":
                                this.OutputFrequencydomainUpDown.Enabled = false;
                                break;

                            case "Sweep": 
                                this.OutputFrequencydomainUpDown.Enabled = false;
                                break;
                        }
                        // The phase range is computed with the mode text as it stands before
                        // UpdateOperatingModeList rebuilds and reselects the mode list.
                        SetAFG3XXXPhaseCtrlRange(strFunction, this.OprtgModeComboBox.Text);
                        UpdateOperatingModeList(strFunction);   // update Operating Mode list when function is changed.
                        break;
                    // Series codes 5 and 6 use one table with no per-name branches, and every
                    // enabled case uses 0.1 for both the lower bound and the step.
                    case 5:
                    case 6:
                        switch (strFunction)
                        {
                            case "USER1":
                            case "USER2":
                            case "USER3":
                            case "USER4":
                            case "EDIT":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(25000000, 0.1, 0.1);
                                break;

                            // SINC has a bound of its own, 2000000, below the 5000000 shared by
                            // the other shaped waveforms.
                            case "SINC":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(2000000, 0.1, 0.1);
                                break;

                            case "Gaussian":
                            case "Lorentz":
                            case "Exp Rise":
                            case "Exp Decay":
                            case "Haversine":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(5000000, 0.1, 0.1);
                                break;

                            // Ramp and Cardiac get the lowest bound in this table, 500000, one
                            // hundredth of the sine bound.
                            case "Ramp":
                            case "Cardiac":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(500000, 0.1, 0.1);
                                break;

                            case "Square":
                            case "Pulse":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(25000000, 0.1, 0.1);
                                break;

                            // Sine allows 50000000, twice the 25000000 of square, pulse and the
                            // user waveforms.
                            case "Sine":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                this.OutputFrequencydomainUpDown.SetMaxMinStep(50000000, 0.1, 0.1);
                                break;

                            case "DC":
                            case "Noise":
                                this.OutputFrequencydomainUpDown.Enabled = false;
                                break;
                            case "Sweep":
                                this.OutputFrequencydomainUpDown.Enabled = false;
                                break;
                        }
                        SetAFG3XXXPhaseCtrlRange(strFunction, this.OprtgModeComboBox.Text);
                        UpdateOperatingModeList(strFunction);   // update Operating Mode list when function is changed.
                        break;
                }
            }
            catch
            {
                // Any exception, including one from the instrument query, is only traced. The
                // controls may then be left with part of the updates applied.
                System.Diagnostics.Trace.WriteLine(
                    "Fileconnectivity exception in FunctionComboBox_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Rebuilds the items of OprtgModeComboBox for the given function and series, then puts the
        /// selection back at its earlier index when that index still exists in the new list.
        /// </summary>
        private void UpdateOperatingModeList(string strFunction)
        {
            // The index is captured before any Items.Clear call, because clearing the items drops
            // the selection. It is reapplied after the try block.
            int iModeSelectedIndex = 0;
            string strModeSelectedItem = "";
            try
            {
                if( this.m_ObjInstr == null )
                {
                    // The event handlers return silently when there is no instrument, but this
                    // method reports it with a message box.
                    MessageBox.Show("Null reference when attepting to update operating mode list");
                    return;
                }

                int iAWGType = this.m_ObjInstr.CheckAWGSeries_NEW();
                iModeSelectedIndex = OprtgModeComboBox.SelectedIndex;
                // A return here or above exits the whole method, so the restore step after the try
                // block is skipped and the list keeps its old items.
                if (strFunction == "") return;
                strModeSelectedItem = OprtgModeComboBox.Text;
                switch (strFunction)
                {
                    // Pulse gets only Continuous on series 5 and 6. Other series get the burst
                    // modes and PWM modulation, with no Sweep entry.
                    case "Pulse":
                        this.OprtgModeComboBox.Items.Clear();
                        this.OprtgModeComboBox.Items.Add("Continuous");
                        if(iAWGType==5 || iAWGType==6)
                            break;
                        this.OprtgModeComboBox.Items.Add("Burst 1-Cycle");
                        this.OprtgModeComboBox.Items.Add("Burst N-Cycles");
                        this.OprtgModeComboBox.Items.Add("Burst Inf-Cycles");
                        this.OprtgModeComboBox.Items.Add("Burst Gated");
                        this.OprtgModeComboBox.Items.Add("Modulation PWM");
                        // The list just built has no Sweep item, so a previous Sweep choice is
                        // moved to the Continuous item straight away.
                        if (strModeSelectedItem == "Sweep")
                            ChangeModeFromSweep_To_Cont_AFG3xxx();
                        break;

                    // On series 7 the PSK entry is appended after
                    // UpdateOperatingModeList_Full_AFG3xxx has filled the list, so it comes last.
                    case "Sine": case "Square": case "Ramp":
                        if (iAWGType == 5 || iAWGType == 6)
                        {
                            this.OprtgModeComboBox.Items.Clear();
                            this.OprtgModeComboBox.Items.Add("Continuous");
                        }
                        else
                        {
                            UpdateOperatingModeList_Full_AFG3xxx();
                            if (iAWGType == 7)
                                this.OprtgModeComboBox.Items.Add("Modulation PSK");
                        }
                        break;

                    // DC and noise offer only Continuous on every series.
                    case "DC":  // burst can not be seleted
                    case "Noise":
                        this.OprtgModeComboBox.Items.Clear();
                        this.OprtgModeComboBox.Items.Add("Continuous");
                        break;

                    // The default branch covers the user and edit waveforms and every function
                    // name not listed above, including the shaped waveforms.
                    default:    // "User1" and etc
                        UpdateOperatingModeList_Full_AFG3xxx();
                        if (iAWGType == 7)
                            this.OprtgModeComboBox.Items.Add("Modulation PSK");

                        if (iAWGType != 5 || iAWGType != 6)
                        {
                            if (strModeSelectedItem == "Sweep")
                                ChangeModeFromSweep_To_Cont_AFG3xxx();
                        }
                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine(
                    "Fileconnectivity exception in UpdateOperatingModeList()");
            }
            // This step also runs after a caught exception. An index past the end of the new list
            // falls back to the first item. Example: index 3 was selected and the list now holds
            // only Continuous, so 3 >= 1 and index 0 is chosen. An earlier index of -1 is passed
            // back as -1 and leaves nothing selected.
            if (iModeSelectedIndex >= OprtgModeComboBox.Items.Count)
                OprtgModeComboBox.SelectedIndex = 0;
            else
                OprtgModeComboBox.SelectedIndex = iModeSelectedIndex;
        }
        /// <summary>
        /// Selects the Continuous item by its text rather than by a fixed position, since the lists
        /// built above differ in length and order.
        /// </summary>
        private void ChangeModeFromSweep_To_Cont_AFG3xxx()
        {
            int iIndex = 0;
            try
            {
                // FindString matches the start of an item's text without regard to case and
                // returns -1 when nothing matches. Assigning -1 clears the selection instead of
                // throwing.
                iIndex = this.OprtgModeComboBox.FindString("Continuous");
                OprtgModeComboBox.SelectedIndex = iIndex;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine(
                    "Fileconnectivity exception in ChangeModeFromSweep_To_Cont_AFG3xxx()");
            }
        }
        /// <summary>
        /// Sets the phase control to -180..180 with step 0.1 for the listed functions, but only
        /// when the mode text is exactly Continuous or Burst. Every other pair of function and mode
        /// leaves the phase limits as they were.
        /// </summary>
        private void SetAFG3XXXPhaseCtrlRange(string strFunction, string strOprtgMode)
        {
            try
            {
                switch (strFunction)
                {
                    case "USER1":
                    case "USER2":
                    case "USER3":
                    case "USER4":
                    case "EDIT":
                    case "Ramp":
                    case "Sine":
                    case "Gaussian":
                    case "Lorentz":
                    case "Exp Raise":
                    case "Exp Decay":
                    case "Haversine":
                        if (strOprtgMode=="Continuous" || strOprtgMode=="Burst")
                            PhasedomainUpDown.SetMaxMinStep((double)180, (double)-180, 0.1);
                        break;
                        
                    // DC, pulse and noise change nothing, the same as any function missing from
                    // this switch, such as Square or SINC.
                    case "DC":
                    case "Pulse":
                    case "Noise":   
                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine(
                    "Fileconnectivity exception in SetAFGPhaseOutputFreqCtrlRange()");
            }
        }
        
        //! Sets the range of phase control.
        private void SetAFGPhaseCtrlRange(string strFunction, string strOprtgMode)
        {
            string strTemp = ""; //! String meant for temporary storage

            try
            {
                switch (strFunction)
                {
                    case "USER1":
                    case "USER2":
                    case "USER3":
                    case "USER4":
                    case "EDIT":
                    case "Triangle":
                    case "Ramp":
                    case "Pulse":
                        // For these functions Continuous pins the phase by setting both limits and
                        // the step to 0. Any other mode text opens -360..360 in steps of 1.
                        if (strOprtgMode == "Continuous")
                            this.PhasedomainUpDown.SetMaxMinStep(0, 0, 0);
                        else
                            this.PhasedomainUpDown.SetMaxMinStep(360, -360, (float)1.0); //!< fRes of 1 for fairly large range

                        break;

                    case "Sine":
                    case "Square":
                        // Sine and square work the other way round: Continuous always allows the
                        // full -360..360, while other modes depend on the output frequency.
                        if (strOprtgMode == "Continuous")
                            this.PhasedomainUpDown.SetMaxMinStep(360, -360, (float)1.0); //!< fRes of 1 for fairly large range
                        else
                        {
                            //! Evaluate output frequency
                            strTemp = "";
                            // The out value of SetFrequencyValue is discarded; the frequency is
                            // taken from m_dbFreq on the next line instead.
                            this.SetFrequencyValue(this.OutputFrequencydomainUpDown.Text, out strTemp);
                            strTemp = this.m_dbFreq.ToString();

                            //! Modifies max and min up/down control limits based on freq
                            if (Convert.ToDouble(strTemp) <= (double)100000)    //!< 100KHz
                                this.PhasedomainUpDown.SetMaxMinStep(360, -360, (float)1.0); //!< fRes of 1 for fairly large range
                            else
                                this.PhasedomainUpDown.SetMaxMinStep(0, 0, (float)0);
                        }

                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine(
                    "Fileconnectivity exception in SetAFGPhaseOutputFreqCtrlRange()");
            }
        }

        /// <summary>
        /// The new folder's name is read from m_sNewFolderName after the dialog closes with OK, not
        /// from the dialog's result. The folder is created under the current remote path.
        /// </summary>
        private void mnu_RemoteList_CreateFolder_Click(object sender, EventArgs e)
        {
            try
            {
                CreateFolderDlg dlg = new CreateFolderDlg(this);
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string sPath = ModifyRFilePath(m_strRFilePath);
                    m_ObjInstr.CreateFolder(sPath, m_sNewFolderName);
                }
                // The remote views are refreshed even when the dialog is cancelled. Any exception,
                // including one from CreateFolder, is swallowed without a trace message.
                UpdateRemoteViews();

            } 
            catch
            {
            }
        }
        /// <summary>
        /// Turns the current remote path into a prefix for a child name. The root names MAIN and
        /// FLOPPY become the empty string; any other path loses its trailing NUL characters and
        /// gains a slash. Example: WAVES followed by two NULs becomes WAVES/.
        /// </summary>
        private string ModifyRFilePath(string p_sPath)
        {
            try 
            {

                // A null path throws here. The empty catch swallows it, and null is returned.
                if ( (p_sPath.CompareTo("MAIN")==0) || (p_sPath.CompareTo("FLOPPY")==0))
                    p_sPath="";
                else
                {
                    char[] buffer1={'\0'};
                    p_sPath=p_sPath.TrimEnd(buffer1);
                    p_sPath+="/";
                }
 

            }
            catch
            {		
            }
            return p_sPath;	
        }

        /// <summary>
        /// Resolves the selected remote item to a folder or a file on the instrument. A file is
        /// deleted directly, while a folder is first entered and deleted only when its file list
        /// comes back empty.
        /// </summary>
        private void mnu_RemoteList_DeleteFolder_Click(object sender, EventArgs e)
        {
            uint nReturn = m_nFail;
            string sPath="";
            string sFolderName="";
            string sMSIS="";
            string sDirectoryPath="";
            bool bDeleteFileFlag = false;  //indicator for deleting file other than deling folder

            try
            {

                // This switch uses CheckAWGSeries rather than CheckAWGSeries_NEW. Codes other than
                // 2, 7 and 8 skip the path setup and leave every path string empty.
                switch (m_ObjInstr.CheckAWGSeries())
                {
                    case 7:
                    case 8:
                    {
                        // A tag of 0 from GetRFLVSelectedItemTag is taken as a folder; any other
                        // tag is handled as a file.
                        if (GetRFLVSelectedItemTag()==0)
                        {
                            // Example: with m_strRFilePath WAVES and the selected item SET1, sPath
                            // becomes WAVES/SET1 and sFolderName keeps that relative path. The
                            // directory change then uses the formatted storage name, a slash and
                            // that path.
                            sPath=ModifyRFilePath(m_strRFilePath);
                            sMSIS=m_ObjInstr.GetDefaultMSIS();
                            sPath+=m_strRemoteSelectedItem;      
                            sFolderName=sPath;
                            sMSIS=FormatMSISNameStrh(sMSIS);
                            sPath=sMSIS+"/"+sPath;
                            // The emptiness check further down runs after this directory change.
                            m_ObjInstr.ChDir(sPath);
                        }
                        else
                        {
                            bDeleteFileFlag = true;
                            sFolderName = m_strRemoteSelectedItem;
                        }
                    } break;	

                    case 2:
                    {
                        sMSIS = m_ObjInstr.GetDefaultMSIS();

                        sMSIS = FormatMSISNameStrh(sMSIS);
                        // Series 2 joins the storage name and the item with a backslash, where
                        // series 7 and 8 use a forward slash. Only the bare item name is kept in
                        // sFolderName.
                        sPath=sMSIS+"\\"+m_strRemoteSelectedItem;
                        sFolderName=m_strRemoteSelectedItem;

                        //! Change to root directory; Set to AWG2000's RFL
                        nReturn = m_ObjInstr.SetHeader2000(1);
                        // Any nonzero return from SetHeader2000(1) counts as failure. The method
                        // then ends after a message, before anything is entered or deleted, and
                        // the views are not refreshed.
                        if (nReturn != 0)
                        {
                            MessageBox.Show("1602 : Error getting instrument's file list ,folder list", "AWG/AFG File Transfer and Control");
                            return;
                        }

                        //! Get drive name
                        m_ObjInstr.GetDiskDefaultDirectory_AWG2K(ref sDirectoryPath);
                        // The default directory comes back wrapped in quotes or newlines, which
                        // ExtractDriveName strips before it is joined into the paths below.
                        sDirectoryPath = this.ExtractDriveName(sDirectoryPath);

                        if (GetRFLVSelectedItemTag()==0)
                            m_ObjInstr.ChDir(sMSIS+sDirectoryPath+m_strRemoteSelectedItem);
                        else
                            bDeleteFileFlag = true;

                    }	break;	
                }	

                //Delete folder or file
                if (bDeleteFileFlag) 
                    m_ObjInstr.DeleteFile(sMSIS,sFolderName);
                else
                {
                    // GetFileList fills m_ObjInstr.m_catlogAList, and any entry in it blocks the
                    // delete with a message.
                    m_ObjInstr.GetFileList(m_ObjInstr.m_strInstrName);
                    if (m_ObjInstr.m_catlogAList.Count>0) //not empty
                    {
                        MessageBox.Show("Folder is not empty, cannot delete the folder");
                    }
                    else
                    {
                        // For series 2 the code moves back to the storage-plus-drive directory
                        // before calling DeleteFolder with the bare folder name.
                        if (m_ObjInstr.CheckAWGSeries()==2)
                            m_ObjInstr.ChDir(sMSIS+ sDirectoryPath);
                        m_ObjInstr.DeleteFolder(sFolderName,sMSIS);
                    }
                }

                // The views are refreshed after a folder delete, a file delete or a refused
                // delete, but not after the early return or an exception, which the empty catch
                // swallows silently.
                UpdateRemoteViews();
            }

            catch
            {
            }
        }

        /// <summary>
        /// Trim removes only leading and trailing double quotes and newline characters, so a
        /// carriage return or inner quotes stay. Example: a quote, DRV, a quote and a newline give
        /// DRV. A null argument throws, the throw is swallowed, and the empty string is returned.
        /// </summary>
        private string ExtractDriveName(string p_sMSIS)
        {
            string sDriveName = "";
            try 
            {
                char[] buffer1={'"','\n'};
                sDriveName = p_sMSIS.Trim(buffer1);
                return sDriveName;
            }
            catch  
            {		
            }
            return sDriveName;	
        }

        /// <summary>
        /// Only the phase range follows a mode change. The frequency bounds depend on the function
        /// alone and are not touched here.
        /// </summary>
        private void OprtgModeComboBox_SelectedIndexChanged(
            object sender, System.EventArgs e)
        {
            try
            {
                if( this.m_ObjInstr == null )
                    return;

                // Series 2 uses the frequency-dependent phase rules, while 3, 5, 6 and 7 use the
                // fixed -180..180 rule. Other codes do nothing.
                int iAWGType = this.m_ObjInstr.CheckAWGSeries_NEW();
                switch (iAWGType)
                {
                    case 2:
                        this.SetAFGPhaseCtrlRange(
                            this.FunctionComboBox.Text, this.OprtgModeComboBox.Text);
                        break;
                    case 3:
                    case 5: 
                    case 6:
                    case 7:
                        this.SetAFG3XXXPhaseCtrlRange(this.FunctionComboBox.Text,this.OprtgModeComboBox.Text);
                        break;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine(
                    "Fileconnectivity exception in OprtgModeComboBox_SelectedIndexChanged()");
            }
        }

        
        //Drag and Drop Copy EMEM Memory//
        private void m_LabelAFGEMEMFile_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // enter_ch is copied once at drop time and decides the target for payloads that
                // are not local list items.
                short chSelect = enter_ch;
                if (m_ObjInstr == null) return;
                // The dragged text is split on commas. Exactly three fields with Local as the
                // third mean a local list item, which is copied and pasted into the edit-memory
                // text box; three fields with any other third value do nothing.
                string strTxt = e.Data.GetData(DataFormats.Text).ToString();
                string sExpand = strTxt;
                char[] buport = { ',' };
                string[] sExpd = sExpand.Split(buport);
                if (sExpd.Length == 3)
                {
                    if (sExpd[2] == "Local")
                    {
                        this.ListViewCopy();
                        this.AFGEditMemTxtBoxPaste();
                    }
                }
                else
                {
                    // Other payloads reach EMEM1 when the instrument has a single edit memory, or
                    // when it has two and channel 2 is current. Otherwise the drop does nothing.
                    if (!has2EMEM || chSelect == 2)
                        this.AFGDrgDrop(e, "EMEM1");
                    else
                        return;
                }
            }

            catch
            {
                // The catch also resets the cursor and then closes and disposes
                // m_objFileTransferDlg.
                Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEMEMFile_AFG3xxx_DragDrop()");
                this.Cursor = Cursors.Default;
                this.m_objFileTransferDlg.Close();
                this.m_objFileTransferDlg.Dispose();
            }
            // Every path that reaches the end resets the cursor. The return on a null instrument
            // exits from inside the try and skips this reset.
            this.Cursor = Cursors.Default; 
        }

        private void m_LabelAFGEMEMFile_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Text is accepted only while channelnumber is 1 or the instrument has a single
                // edit memory. The drop handler decides by enter_ch instead, so the two checks
                // read different fields.
                if (e.Data.GetDataPresent(DataFormats.Text) == true && (channelnumber == 1 || !has2EMEM))
                    e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGEMEMFile_AFG3xxx_DragEnter exception");
            }
        }

        //Drag and Drop Copy EMEM2 Memory//
        private void m_LabelAFGEMEM2File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // The target for other payloads is chosen from enter_ch, copied here at drop time.
                short chSelect = enter_ch;
                if (m_ObjInstr == null) return;
                string strTxt = e.Data.GetData(DataFormats.Text).ToString();
                string sExpand = strTxt;
                char[] buport = { ',' };
                string[] sExpd = sExpand.Split(buport);
                // The same three-field Local test as the EMEM1 target applies, but the paste goes
                // to the second edit-memory text box. Other payloads reach EMEM2 only when
                // enter_ch is 1, and any other channel ignores the drop.
                if (sExpd.Length == 3)
                {
                    if (sExpd[2] == "Local")
                    {
                        this.ListViewCopy();
                        this.AFGEditMem2TxtBoxPaste();
                    }
                }
                else
                    if (chSelect == 1)
                        this.AFGDrgDrop(e, "EMEM2");
                    else
                        return;
            }

            catch
            {
                Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEMEM2File_AFG3xxx_DragDrop()");
                this.Cursor = Cursors.Default;
                this.m_objFileTransferDlg.Close();
                this.m_objFileTransferDlg.Dispose();
            }

            // The cursor is reset after both normal completion and a caught exception, but not
            // after the null-instrument return.
            this.Cursor = Cursors.Default;
        }

        private void m_LabelAFGEMEM2File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // EMEM2 accepts text only while channelnumber is 2; unlike EMEM1 it has no
                // single-memory case.
                if (e.Data.GetDataPresent(DataFormats.Text) == true && channelnumber == 2)
                    e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGEMEMFile_AFG3xxx_DragEnter exception");
            }
        }

        //Drag and Drop Copy USER1 Memory//
        private void m_LabelAFGUSER1File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // The user-memory targets make no channel or payload checks here, and the memory
                // name alone tells AFGDrgDrop where the data goes.
                this.AFGDrgDrop(e, "USER1");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_DragDrop exception");
            }
        }

        private void m_LabelAFGUSER1File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Any text payload is accepted. The format check happens here, before the drop handler
            // runs.
            if (e.Data.GetDataPresent(DataFormats.Text) == true)
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        //Drag and Drop Copy USER2 Memory//
        private void m_LabelAFGUSER2File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                this.AFGDrgDrop(e, "USER2");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_DragDrop exception");
            }
        }

        private void m_LabelAFGUSER2File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text) == true)
                    e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_DragEnter exception");
            }
        }

        /// <summary>
        /// Enables or disables the frequency control from the instrument's own report of mode and
        /// function for the selected channel, not from the combo boxes. It never changes the
        /// control's bounds.
        /// </summary>
        private void EnableFrequency()
        {
            string strMode = "";
            string strFunction = "";
            // m_ObjInstr must be set before this is called. There is no null check or try block,
            // so any failure in these queries reaches the caller.
            short chSelect = this.GetChannelSelected();
            int iAWGType = this.m_ObjInstr.CheckAWGSeries_NEW();
            this.m_ObjInstr.GetAFGOperatingMode(chSelect, ref strMode);
            this.m_ObjInstr.GetAFGFunction(chSelect, ref strFunction);
            switch (iAWGType)
            {
                case 3:
                case 7:
                case 5:
                case 6:
                    // SWE must match exactly, while DC and PRN are prefix matches, so any reply
                    // starting with those letters disables the control. Series 2 and other codes
                    // leave the control as it is.
                    if (strMode.Equals("SWE") || strFunction.StartsWith("DC") || strFunction.StartsWith("PRN"))
                    {
                        this.OutputFrequencydomainUpDown.Enabled = false;
                        return;
                    }
                    else
                    {
                        this.OutputFrequencydomainUpDown.Enabled = true;
                    }
                    break;
            }
        }

        //Drag and Drop Copy USER3 Memory//
        private void m_LabelAFGUSER3File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Like the other user memories, a failure in AFGDrgDrop is only traced, and the
                // cursor is not reset here.
                this.AFGDrgDrop(e, "USER3");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_AFG3xxx_DragDrop exception");
            }
        }

        private void m_LabelAFGUSER3File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Any text payload is accepted, the same as the other user-memory targets.
                if (e.Data.GetDataPresent(DataFormats.Text) == true)
                    e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_AFG3xxx_DragEnter exception");
            }
        }

        //Drag and Drop Copy USER4 Memory//
        private void m_LabelAFGUSER4File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                this.AFGDrgDrop(e, "USER4");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER4File_AFG3xxx_DragDrop exception");
            }
        }
    }// Class FileConnectivity
}
