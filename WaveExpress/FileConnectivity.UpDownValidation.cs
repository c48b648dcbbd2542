/*
 * Checks and limits the values typed into the form's numeric up-down boxes: AFG amplitude and
 * offset, the four marker levels, edit memory size, phase, clock and output frequency. It also
 * handles the close buttons, the help button, text drags onto a label and the Escape key. Most
 * boxes follow one cycle. TextChanged parses the text into a shared field (m_dbFreq, m_nEMEMSize
 * or m_nPhase) and shows any parse error at once. Validating compares that field with the box's
 * own m_dbMax/m_dbMin or m_nMax/m_nMin, and holds focus by cancelling when it is out of range.
 * Validated then clears the error icon. Clock and output frequency share m_dbFreq, all checks
 * share m_sErrorMsg, and the AFG amplitude and offset boxes each reset the other's range after
 * they validate.
 */
using System.ComponentModel;
using System.Drawing;
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using ArbConnect;
using SASLibrary;

namespace WaveExpress
{
  /// <summary>
  /// Summary description for FileConnectivity.
  /// </summary>
  public partial class FileConnectivity: System.Windows.Forms.Form, IMessageFilter
  {
    /// <summary>
    /// On focus, non-empty offset text is handed to Enter, and empty text returns without calling
    /// it. Any exception is only traced, so entering the box never fails.
    /// </summary>
    private void AFGVOffsetdomainUpDown_Enter(object sender, System.EventArgs e)
    {
      string ctrlVal = string.Empty;
      try
      {
        ctrlVal = AFGVOffsetdomainUpDown.Text;
        if (ctrlVal == "")
        {
          return;
        }
        Enter(ctrlVal);
      }
      catch
      {
        Trace.WriteLine("Exception in AFGVOffsetdomainUpDown_Enter");
      }
    }

    /// <summary>
    /// Clears m_bmCharPresentFlag, m_bdotCharPresentFlag and m_bMinusCharPresentFlag, so whatever
    /// was recorded for this box does not carry over to the next one.
    /// </summary>
    private void AFGVOffsetdomainUpDown_Leave(object sender, System.EventArgs e)
    {
      m_bmCharPresentFlag = false;
      m_bdotCharPresentFlag = false;
      m_bMinusCharPresentFlag = false;
    }

    private void AFGVoltagedomainUpDown_Enter(object sender, System.EventArgs e)
    {
      string ctrlVal = string.Empty;
      try
      {
        ctrlVal = AFGVoltagedomainUpDown.Text;
        if (ctrlVal == "")
        {
          return;
        }
        Enter(ctrlVal);
      }
      catch
      {
        Trace.WriteLine("Exception in AFGVoltagedomainUpDown_Enter");
      }

    }

    /// <summary>
    /// Clears m_bmCharPresentFlag and m_bdotCharPresentFlag on leaving the amplitude box;
    /// m_bMinusCharPresentFlag keeps its current value here.
    /// </summary>
    private void AFGVoltagedomainUpDown_Leave(object sender, System.EventArgs e)
    {
      m_bmCharPresentFlag = false;
      m_bdotCharPresentFlag = false;

    }

    /// <summary>
    /// Clears the two sign flags that EnterPhase sets, since EnterPhase itself only ever sets them
    /// to true.
    /// </summary>
    private void PhasedomainUpDown_Leave(object sender, System.EventArgs e)
    {
      m_bPlusCharPresentFlag = false;
      m_bMinusCharPresentFlag = false;
    }

    /// <summary>
    /// Looks for '+' and '-' anywhere in the text and sets the matching flag for each one found.
    /// For example "-45" sets only m_bMinusCharPresentFlag, and "+-3" sets both.
    /// </summary>
    private void EnterPhase(string strCtrlVal)
    {
      try
      {
        int nFoundChar = -1;
        nFoundChar = (int)strCtrlVal.IndexOf("+");
        if (nFoundChar != -1)
        {
          m_bPlusCharPresentFlag = true;
        }
        nFoundChar = (int)strCtrlVal.IndexOf("-");
        if (nFoundChar != -1)
        {
          m_bMinusCharPresentFlag = true;
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in EnterPhase()");
      }
    }
    private void PhasedomainUpDown_Enter(object sender, System.EventArgs e)
    {
      
    }

    /// <summary>
    /// Shows the copy cursor only when the drag carries text. Setting the effect to None for any
    /// other data makes the label refuse the drop.
    /// </summary>
    private void m_LabelAFGUSER1File_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.Text))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Both the AWG and AFG close buttons simply close the form.
    /// </summary>
    private void awgCloseButton_Click(object sender, System.EventArgs e)
    {
      Close();        
    }

    private void afgCloseButton_Click(object sender, System.EventArgs e)
    {
      Close(); 
    }

    /// <summary>
    /// Setting e.Cancel keeps focus in the box until the value is in range. The bounds come from
    /// the control's own m_dbMax and m_dbMin, and the message is left in the shared m_sErrorMsg for
    /// the error provider.
    /// </summary>
    private void VoltagedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserVoltageValid(VoltagedomainUpDown.m_dbMax, VoltagedomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(VoltagedomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Exception in VoltagedomainUpDown_Validating");
      }
    }

    /// <summary>
    /// Validated only runs when Validating did not cancel, so the error icon is cleared once the
    /// value is accepted.
    /// </summary>
    private void VoltagedomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(VoltagedomainUpDown, "");              
    }

    /// <summary>
    /// The old error is cleared before parsing so that a now-valid entry loses its icon. A parse
    /// error is shown while typing but does not hold focus; only Validating does that.
    /// </summary>
    private void VOffsetdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        errorProvider1.SetError(VOffsetdomainUpDown, "");
        if (!SetOffsetValue(VOffsetdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(VOffsetdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in VOffsetdomainUpDown_TextChanged");
      }
    }

    private void VOffsetdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        // Range check on focus loss, using the bounds currently set on the offset box.
        if (!IsUserVOffsetValid(VOffsetdomainUpDown.m_dbMax, VOffsetdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(VOffsetdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in VOffsetdomainUpDown_Validating");
      }
    }

    private void VOffsetdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(VOffsetdomainUpDown, "");        
    }

    private void Marker1HighdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        // When an instrument is connected whose name IsMarkerSupported rejects, the marker text is
        // not checked at all. With no instrument (m_ObjInstr null) the check still runs.
        if (m_ObjInstr != null && !IsMarkerSupported(m_ObjInstr.m_strInstrName))
        {
          return;
        }
        errorProvider1.SetError(Marker1HighdomainUpDown, "");
        // Marker levels are parsed through SetVoltageValue, and any message it returns is shown on
        // this box.
        if (!SetVoltageValue(Marker1HighdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(Marker1HighdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in Marker1HighdomainUpDown_TextChanged");
      }
    }

    private void Marker1HighdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        // Marker levels use IsUserMrkrVoltageValid with this box's current bounds; a failure
        // cancels the focus change.
        if (!IsUserMrkrVoltageValid(Marker1HighdomainUpDown.m_dbMax, Marker1HighdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(Marker1HighdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in Marker1HighdomainUpDown_Validating");
      }
    }

    private void Marker1HighdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(Marker1HighdomainUpDown, "");        
    }

    /// <summary>
    /// Same flow as the Marker1 high box, applied to the Marker1 low box.
    /// </summary>
    private void Marker1LowdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (m_ObjInstr != null && !IsMarkerSupported(m_ObjInstr.m_strInstrName))
        {
          return;
        }
        errorProvider1.SetError(Marker1LowdomainUpDown, "");
        if (!SetVoltageValue(Marker1LowdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(Marker1LowdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in Marker1LowdomainUpDown_TextChanged");
      }
    }

    private void Marker1LowdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserMrkrVoltageValid(Marker1LowdomainUpDown.m_dbMax, Marker1LowdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(Marker1LowdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in Marker1LowdomainUpDown_Validating");
      }
    }

    private void Marker1LowdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(Marker1LowdomainUpDown, "");        
    }
    
    /// <summary>
    /// Same flow as the Marker1 high box, applied to the Marker2 high box.
    /// </summary>
    private void Marker2HighdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (m_ObjInstr != null && !IsMarkerSupported(m_ObjInstr.m_strInstrName))
        {
          return;
        }
        errorProvider1.SetError(Marker2HighdomainUpDown, "");
        if (!SetVoltageValue(Marker2HighdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(Marker2HighdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in Marker2HighdomainUpDown_TextChanged");
      }
    }

    private void Marker2HighdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserMrkrVoltageValid(Marker2HighdomainUpDown.m_dbMax, Marker2HighdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(Marker2HighdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in Marker2HighdomainUpDown_Validating");
      }
    }

    private void Marker2HighdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(Marker2HighdomainUpDown, "");        
    }

    /// <summary>
    /// Same flow as the Marker1 high box, applied to the Marker2 low box.
    /// </summary>
    private void Marker2LowdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (m_ObjInstr != null && !IsMarkerSupported(m_ObjInstr.m_strInstrName))
        {
          return;
        }
        errorProvider1.SetError(Marker2LowdomainUpDown, "");
        if (!SetVoltageValue(Marker2LowdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(Marker2LowdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in Marker2LowdomainUpDown_TextChanged");
      }
    }

    private void Marker2LowdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserMrkrVoltageValid(Marker2LowdomainUpDown.m_dbMax, Marker2LowdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(Marker2LowdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in Marker2LowdomainUpDown_Validating");
      }
    }

    private void Marker2LowdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(Marker2LowdomainUpDown, "");        
    }

    /// <summary>
    /// Checks the AFG amplitude against the bounds currently on its box, which
    /// AFGVOffsetdomainUpDown_Validated may have narrowed.
    /// </summary>
    private void AFGVoltagedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserVoltageValid(AFGVoltagedomainUpDown.m_dbMax, AFGVoltagedomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(AFGVoltagedomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in AFGVoltagedomainUpDown_Validating");
      }
    }

    /// <summary>
    /// After the amplitude is accepted, the offset box's allowed range is recomputed from it, so
    /// the two boxes limit each other.
    /// </summary>
    private void AFGVoltagedomainUpDown_Validated(object sender, System.EventArgs e)
    {

      try
      {
        errorProvider1.SetError(AFGVoltagedomainUpDown, "");

        double dbMax = 5;
        double dbMin = -5;
        double dbVoltage = 1.0;
        // With empty text nothing is changed, and the offset box keeps its previous range.
        if (AFGVoltagedomainUpDown.Text != "")
        {
          dbVoltage = Convert.ToDouble(AFGVoltagedomainUpDown.Text);
          // Worked example: an amplitude of 2 gives 5 - 2/2 = 4, so the offset range is -4 to 4.
          // Any amplitude below 0.505, such as 0.3, uses the fixed range of -0.75 to 0.75.
          if (dbVoltage >= 0.505)
          {
            dbMax = 5 - (dbVoltage / 2);
            dbMin = -1 * dbMax;
          }
          else
          {
            dbMax = 0.75;
            dbMin = -0.75;
          }
          
          // dbMax and dbMin are clamped to the AFG offset limits.
          if (dbMax > m_dbAFGMAXOFFSET)
          {
            dbMax = m_dbAFGMAXOFFSET;
          }
          // A large amplitude can push dbMax below the minimum offset. For example, 12 gives 5 - 6
          // = -1, and this step raises it back to m_dbAFGMINOFFSET.
          if (dbMax < m_dbAFGMINOFFSET)
          {
            dbMax = m_dbAFGMINOFFSET;
          }
          if (dbMin < m_dbAFGMINOFFSET)
          {
            dbMin = m_dbAFGMINOFFSET;
          }
          // Non-AFG series use the formula above with a 0.005 step. The AFG series discards the
          // formula, asks the instrument for the selected channel's offset limits and uses a 0.01
          // step. If a reply fails to parse, the catch only traces and the range stays unchanged.
          int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
          if (nSeries != (int)AWG_SERIES.AFG)
          {
            AFGVOffsetdomainUpDown.SetMaxMinStep(dbMax, dbMin, 0.005);
          }
          else
          {
            string strOffsetLowerLimit = "";
            string strOffsetUpperLimit = "";
            short nChannel = GetChannelSelected();
            m_ObjInstr.GetAFGOffsetMinMax(nChannel, out strOffsetLowerLimit, out strOffsetUpperLimit);
            dbMax = Convert.ToDouble(strOffsetUpperLimit);
            dbMin = Convert.ToDouble(strOffsetLowerLimit);
            AFGVOffsetdomainUpDown.SetMaxMinStep(dbMax, dbMin, 0.01);
          }

        }
      }
      catch
      {
        Trace.WriteLine("AFGVoltagedomainUpDown_Validated exception");
      }
    }

    private void AFGVOffsetdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        errorProvider1.SetError(AFGVOffsetdomainUpDown, "");
        if (!SetOffsetValue(AFGVOffsetdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(AFGVOffsetdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in AFGVOffsetdomainUpDown_TextChanged");
      }
    }

    private void AFGVOffsetdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserVOffsetValid(AFGVOffsetdomainUpDown.m_dbMax, AFGVOffsetdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(AFGVOffsetdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in AFGVOffsetdomainUpDown_Validating");
      }
    }

    /// <summary>
    /// Mirror of AFGVoltagedomainUpDown_Validated: an accepted offset resets the amplitude box's
    /// range.
    /// </summary>
    private void AFGVOffsetdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      try
      {
        errorProvider1.SetError(AFGVOffsetdomainUpDown, "");

        double dbMax = 10;
        double dbMin = 0.05;
        double dbOffset = 1.0;
        double dbMinstep = 0.005;
        if (AFGVOffsetdomainUpDown.Text != "")
        {
          dbOffset = Convert.ToDouble(AFGVOffsetdomainUpDown.Text);
          // The amplitude ceiling shrinks as the offset moves from 0. For example, an offset of 1
          // or -1 gives 2 * (5 - 1) = 8, which is then capped at m_dbAFGMAXAMP.
          dbMax = 2 * (5 - Math.Abs(dbOffset));
          if (dbMax > m_dbAFGMAXAMP)
          {
            dbMax = m_dbAFGMAXAMP;
          }
          dbMin = m_dbAFGMINAMP;
          // The same series switch as for the offset: formula with step 0.005, or per-channel
          // instrument limits with step 0.01.
          int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
          if (nSeries != (int)AWG_SERIES.AFG)
          {
            AFGVoltagedomainUpDown.SetMaxMinStep(dbMax, dbMin, dbMinstep);
          }
          else
          {
            string strAmpLowerLimit = "";
            string strAmpUpperLimit = "";
            short nChannel = GetChannelSelected();
            m_ObjInstr.GetAFGAmplitudeMinMax(nChannel, out strAmpLowerLimit, out strAmpUpperLimit);
            dbMax = Convert.ToDouble(strAmpUpperLimit);
            dbMin = Convert.ToDouble(strAmpLowerLimit);
            AFGVoltagedomainUpDown.SetMaxMinStep(dbMax, dbMin, 0.01);
          }
        }
      }
      catch
      {
        Trace.WriteLine("AFGVOffsetdomainUpDown_Validated exception");
      }
    }

    private void EMEMSizedomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        errorProvider1.SetError(EMEMSizedomainUpDown, "");
        // Parses into m_nEMEMSize, which both the EMEM range check and the legacy output-frequency
        // limit read.
        if (!SetEMEMSizeValue(EMEMSizedomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(EMEMSizedomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in EMEMSizedomainUpDown_TextChanged");
      }
    }

    /// <summary>
    /// Reads the last character as a unit. "K" or "k" multiplies the number before it by 1000;
    /// otherwise the whole text must be an unsigned integer. For example, "4K" gives 4000 and "250"
    /// gives 250. The result goes into m_nEMEMSize.
    /// </summary>
    private bool SetEMEMSizeValue(string p_strEMEMSize, out string errMessage)
    {
      string strEMEMVal = p_strEMEMSize;
      int nStrSize = strEMEMVal.Length;
      try
      {
        // These inputs are rejected before Substring runs. An empty string would give a length of
        // -1 there and throw, which would turn the message into the invalid-size one.
        if ((nStrSize == 0) || (strEMEMVal == "0") || (strEMEMVal == "K") || (strEMEMVal == "k"))
        {
          errMessage = "1612 : Enter a value";
          return false;
        }

        // For example, "16K" splits into "16" and "K". "250" splits into "25" and "0", and the
        // unit test then sends it to the no-unit branch, which parses the whole text.
        string strEMEMSize = strEMEMVal.Substring(0, nStrSize - 1);
        string strEMEMSizeUnit = strEMEMVal.Substring(nStrSize - 1);

        UInt32 nEMEMValue;

        if ((strEMEMSizeUnit == "K") || (strEMEMSizeUnit == "k"))
        {
          // Convert.ToUInt32 throws on a negative, fractional or too-large number. The catch then
          // reports the text as invalid.
          nEMEMValue = Convert.ToUInt32(strEMEMSize);
          if ((strEMEMSizeUnit == "K") || (strEMEMSizeUnit == "k"))
          {
            nEMEMValue *= (UInt32)1000;
          }
          // The field is written only after parsing succeeds, so text that throws leaves the
          // previous size in place.
          m_nEMEMSize = nEMEMValue;
          // For example, "0K" parses to 0 * 1000 = 0 and is rejected here.
          if (m_nEMEMSize == 0)
          {
            errMessage = "1612 : Enter a value";
            return false;

          }

          errMessage = "";
          return true;
        }
        else
        {
          m_nEMEMSize = Convert.ToUInt32(strEMEMVal);
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in SetEMEMSizeValue()");
        errMessage = "1620 : Invalid Edit Memory Size";
        return false;
      }
      // Reached after the no-unit branch. It tests the count just parsed.
      if (m_nEMEMSize == 0)
      {
        errMessage = "1612 : Enter a value";
        return false;

      }

      errMessage = "";
      return true;
    }

    private void EMEMSizedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserEMEMValid(EMEMSizedomainUpDown.m_nMax, EMEMSizedomainUpDown.m_nMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(EMEMSizedomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in EMEMSizedomainUpDown_Validating");
      }
    }

    private void EMEMSizedomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(EMEMSizedomainUpDown, "");        
    }

    /// <summary>
    /// Both bounds are inclusive: a size equal to p_nMin or p_nMax passes. The message lists the
    /// bounds from min to max. If anything throws, it returns false with an empty message.
    /// </summary>
    private bool IsUserEMEMValid(int p_nMax, int p_nMin, out string errMessage)
    {
      string strMin;
      try
      {
        Convert.ToString(m_nEMEMSize);
        strMin = Convert.ToString(p_nMin);
        if ((m_nEMEMSize > p_nMax)
          || (m_nEMEMSize < p_nMin))
        {
          errMessage = "1620 : Invalid EMEM Size\nPoint range supported is " + strMin + "  -  " + Convert.ToString(p_nMax) + "points";
          return false;

        }
        errMessage = "";
        return true;

      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in IsUserEMEMValid");
      }
      errMessage = "";
      return false;
    }


    /// <summary>
    /// Empty text or a lone sign is rejected. Anything else is parsed as an integer into m_nPhase.
    /// If the parse throws (for example on "12.5"), the catch traces, m_nPhase keeps its old value
    /// and the method still returns true with an empty message.
    /// </summary>
    private bool SetPhaseValue(string p_strPhase, out string errMessage)
    {
      string strPhase = p_strPhase;
      int nStrSize = strPhase.Length;
      try
      {
        if ((nStrSize == 0) || (strPhase == "+") || (strPhase == "-"))
        {
          errMessage = "1612 : Enter a value";
          return false;
        }

        m_nPhase = Convert.ToInt32(strPhase);
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in SetPhaseValue()");
      }
      errMessage = "";
      return true;
    }

    private void PhasedomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      int nSeries = 0;
      try
      {
        // The AFG series checks phase against the box's double bounds, and every other series
        // against its integer bounds. The early return ensures only one of the two checks runs.
        nSeries = m_ObjInstr.CheckAWGSeries_NEW();
        if (nSeries == (int)AWG_SERIES.AFG)
        {
          if (!IsUserPhaseValid2(PhasedomainUpDown.m_dbMax, PhasedomainUpDown.m_dbMin, out m_sErrorMsg))
          {
            e.Cancel = true;
            errorProvider1.SetError(PhasedomainUpDown, m_sErrorMsg);
          }
          return;
        }
        if (!IsUserPhaseValid(PhasedomainUpDown.m_nMax, PhasedomainUpDown.m_nMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(PhasedomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in PhasedomainUpDown_Validating");
      }
    }

    /// <summary>
    /// Compares the integer m_nPhase with double bounds, inclusive at both ends. If anything
    /// throws, it returns false with an empty message.
    /// </summary>
    private bool IsUserPhaseValid2(double p_dbMax, double p_dbMin, out string errMessage)
    {
      string strMin;
      try
      {
        Convert.ToString(m_nPhase);
        strMin = Convert.ToString(p_dbMin);
        if ((m_nPhase > p_dbMax)
          || (m_nPhase < p_dbMin))
        {
          errMessage = "1618 : Invalid phase.\nRange supported is " + strMin + "  -  " + Convert.ToString(p_dbMax) + "degrees";
          return false;

        }
        errMessage = "";
        return true;

      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in IsUserPhaseValid2");
      }
      errMessage = "";
      return false;
    }

    /// <summary>
    /// Integer-bound version of the same inclusive phase check, used for series other than AFG.
    /// </summary>
    private bool IsUserPhaseValid(int p_nMax, int p_nMin, out string errMessage)
    {
      string strMin;
      try
      {
        Convert.ToString(m_nPhase);
        strMin = Convert.ToString(p_nMin);
        if ((m_nPhase > p_nMax)
          || (m_nPhase < p_nMin))
        {
          errMessage = "1618 : Invalid phase.\nRange supported is " + strMin + "  -  " + Convert.ToString(p_nMax) + "degrees";
          return false;

        }
        errMessage = "";
        return true;

      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in IsUserPhaseValid");
      }
      errMessage = "";
      return false;
    }

    /// <summary>
    /// Clock and output frequency both parse into the shared m_dbFreq field, so the output
    /// frequency check parses its own text again.
    /// </summary>
    private void OutputFrequencydomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      string strValue = "";
      string strFunction = "";
      short nChannel = GetChannelSelected();
      try
      {
        // The operating mode and function are queried from the instrument on every keystroke,
        // whatever the series. Only for the AFG series do sweep mode ("SWE") or a DC or PRN
        // function skip the check.
        int nSeries = m_ObjInstr.CheckAWGSeries_NEW();
        m_ObjInstr.GetAFGOperatingMode(nChannel, ref strValue);
        m_ObjInstr.GetAFGFunction(nChannel, ref strFunction);
        if (nSeries == (int)AWG_SERIES.AFG)
        {
          if ((strValue.Equals("SWE")) || (strFunction.StartsWith("DC")) || (strFunction.StartsWith("PRN")))
          {
            return;
          }
        }
        // A disabled frequency box is not parsed, so m_dbFreq keeps the value from the last parse.
        if (OutputFrequencydomainUpDown.Enabled)
        {
          errorProvider1.SetError(OutputFrequencydomainUpDown, "");
          if (!SetFrequencyValue(OutputFrequencydomainUpDown.Text, out m_sErrorMsg))
          {
            errorProvider1.SetError(OutputFrequencydomainUpDown, m_sErrorMsg);
          }
        }
      }
      catch
      {
        Trace.WriteLine("Exception in OutputFrequencydomainUpDown_TextChanged");
      }
    }

    /// <summary>
    /// The last character may be a unit: "M" multiplies by 1,000,000, "K" or "k" by 1000, "G" by
    /// 1,000,000,000, and "m" divides by 1000. For example, "10M" gives 10000000 and "5m" gives
    /// 0.005. The result goes into the shared m_dbFreq.
    /// </summary>
    private bool SetFrequencyValue(string p_sFreqValue, out string errMessage)
    {
      string strFrequencyVal = p_sFreqValue;
      int nStrSize = strFrequencyVal.Length;
      try
      {
        // Lone unit letters, signs, a dot or "e" are rejected before Substring runs, so that text
        // with nothing before the unit reports "Enter a value".
        if ((nStrSize == 0)
          || (strFrequencyVal == "0")
          || (strFrequencyVal == ".")
          || (strFrequencyVal == "e")
          || (strFrequencyVal == "+")
          || (strFrequencyVal == "K")
          || (strFrequencyVal == "k")
          || (strFrequencyVal == "M")
          || (strFrequencyVal == "G")
          || (strFrequencyVal == "m"))
        {
          errMessage = "1612 : Enter a value";
          return false;
        }

        string strFrequency = strFrequencyVal.Substring(0, nStrSize - 1);
        string strFrequencyUnit = strFrequencyVal.Substring(nStrSize - 1);

        double dbFrequecyValue;

        if ((strFrequencyUnit == "K") || (strFrequencyUnit == "M") || (strFrequencyUnit == "G") || (strFrequencyUnit == "k") || (strFrequencyUnit == "m"))
        {
          // For example, "1.5K" parses "1.5" and multiplies it to 1500.
          dbFrequecyValue = Convert.ToDouble(strFrequency);
          if (strFrequencyUnit == "M")
          {
            dbFrequecyValue *= 1000000;
          }
          else if ((strFrequencyUnit == "K") || (strFrequencyUnit == "k"))
          {
            dbFrequecyValue *= 1000;
          }
          else if (strFrequencyUnit == "m")
          {
            dbFrequecyValue /= 1000;
          }
          else
          {
            dbFrequecyValue *= 1000000000;
          }
          m_dbFreq = dbFrequecyValue;
          // A value that is zero after scaling, such as "0M", is rejected here.
          if (m_dbFreq == 0)
          {
            errMessage = "1612 : Enter a value";
            return false;
          }

          errMessage = "";
          return true;
        }
        else
        {
          // No unit letter, so the whole text must parse as a plain number. If parsing throws,
          // the text is reported as invalid.
          m_dbFreq = Convert.ToDouble(strFrequencyVal);
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in SetFrequencyValue()");
        errMessage = "1612 : Enter a value";
        return false;
      }
      errMessage = "";
      return true;
    }

    private void PhasedomainUpDown_Validated(object sender, System.EventArgs e)
    {
        
    }

    /// <summary>
    /// The range is chosen by series before the try block. Legacy instruments start at 0.01 Hz to
    /// 16 MHz, and AFG instruments ask the instrument for per-channel limits. With no instrument
    /// (after a failed connect) nothing is checked; an exception in the series block is not caught
    /// by this handler.
    /// </summary>
    private void OutputFrequencydomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      int nSeries;
      string strMin = null;
      string strMax = null;
      // Fixed clock used to derive the legacy output-frequency ceiling in the EDIT function.
      double dbClock = (double)16000000;
      double dbMax = (double)0;
      double dbMin = (double)0;
      double step = (double)0;

      if (m_ObjInstr == null)
      {
        return;
      }
      nSeries = m_ObjInstr.CheckAWGSeries_NEW();
      if (nSeries == (int)AWG_SERIES.AFG_LEGACY)
      {
        dbMax = (double)16000000;
        dbMin = 0.01;
        step = 0.01;
      }
      else if (nSeries == (int)AWG_SERIES.AFG)
      {
        short nChannel = GetChannelSelected();
        m_ObjInstr.GetAFGFreqMinMax(nChannel, out strMin, out strMax);
        dbMax = Convert.ToDouble(strMax);
        dbMin = Convert.ToDouble(strMin);
        
        step = 0.001;
      }
      string EMEMSizeText = "";
      int EMEMsize = 0;
      try
      {
        if (OutputFrequencydomainUpDown.Text != "")
        {
          nSeries = m_ObjInstr.CheckAWGSeries_NEW();
          if (nSeries == (int)AWG_SERIES.AFG_LEGACY)
          {
            // In the legacy series with the EDIT function, the ceiling is the clock divided by the
            // edit memory size. For example, 4000 points gives 16000000 / 4000 = 4000 Hz. An empty
            // EMEM box returns without any check.
            if (FunctionComboBox.Text == SRC_FUNC.EDIT.ToString())
            {
              EMEMSizeText = EMEMSizedomainUpDown.Text;
              if (EMEMSizeText == "")
              {
                return;
              }
              string Errmsg = "";
              // The EMEM text is parsed again here, which updates m_nEMEMSize as a side effect.
              // The result is ignored, so a failed parse leaves the earlier size in use.
              SetEMEMSizeValue(EMEMSizeText, out Errmsg);
              EMEMSizeText = m_nEMEMSize.ToString();
              if (EMEMSizeText == "")
              {
                return;
              }
              // Convert.ToInt32 throws for a size above int.MaxValue, and the catch then skips the
              // range check.
              EMEMsize = Convert.ToInt32(EMEMSizeText);
              dbMax = dbClock / (double)EMEMsize;
              OutputFrequencydomainUpDown.SetMaxMinStep(dbMax, dbMin, step);
            }
          }
          else if (nSeries == (int)AWG_SERIES.AFG)
          {
            // The AFG series applies the per-channel limits read from the instrument before the
            // try block.
            OutputFrequencydomainUpDown.SetMaxMinStep(dbMax, dbMin, step);
          }
        }
        // The text is parsed again, since the clock field parses into the same m_dbFreq. This
        // check runs even when the text is empty. It compares the last parsed m_dbFreq against
        // whatever range the control now holds.
        SetFrequencyValue(OutputFrequencydomainUpDown.Text, out m_sErrorMsg);
        if (!IsUserFreqValid(OutputFrequencydomainUpDown.m_dbMax, OutputFrequencydomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(OutputFrequencydomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in OutputFrequencydomainUpDown_Validating");
      }
    }

    /// <summary>
    /// Inclusive check of m_dbFreq, which holds whatever the most recent SetFrequencyValue call
    /// stored. The message shows the minimum divided by 1000 in KHz and the maximum divided by
    /// 1,000,000,000 in GHz. For example, bounds of 10000 and 2e9 read "10KHz  -  2GHz".
    /// </summary>
    private bool IsUserClockValid(double p_dbMax, double p_dbMin, out string errMessage)
    {
      string strMinVal;
      try
      {
        Convert.ToString(m_dbFreq);
        strMinVal = Convert.ToString(p_dbMin / 1000);
        if ((m_dbFreq > p_dbMax)
          || (m_dbFreq < p_dbMin))
        {
          errMessage = "1617 : Invalid Clock\nFrequency range supported is " + strMinVal + "KHz  -  " + Convert.ToString(p_dbMax / 1000000000) + "GHz";
          return false;

        }
        errMessage = "";
        return true;

      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in IsUserFreqValid");
      }
      errMessage = "";
      return false;
    }

    /// <summary>
    /// The minimum is always shown in Hz. The maximum is shown in MHz when it is at least 1,000,000
    /// Hz and in KHz otherwise. For example, 16000000 shows "16MHz", and 500000 gives 0.5 &lt; 1
    /// and shows "500KHz".
    /// </summary>
    private bool IsUserFreqValid(double p_dbMax, double p_dbMin, out string errMessage)
    {
      string strMinVal;
      string strMaxVal;
      double dbDivisor = (double)1000000;
      double dbKDivisor = (double)1000;
      try
      {
        Convert.ToString(m_dbFreq);
        strMinVal = Convert.ToString(p_dbMin);
        if (p_dbMax / dbDivisor < 1)
        {
          strMaxVal = Convert.ToString(p_dbMax / dbKDivisor) + "KHz";
        }
        else
        {
          strMaxVal = Convert.ToString(p_dbMax / dbDivisor) + "MHz";
        }
        if ((m_dbFreq > p_dbMax)
          || (m_dbFreq < p_dbMin))
        {
          errMessage = "1619 : Invalid output frequency.\nFrequency range supported is " + strMinVal + "Hz  -  " + strMaxVal;
          return false;
        }
        errMessage = "";
        return true;
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity exception in IsUserFreqValid");
      }
      errMessage = "";
      return false;
    }

    private void OutputFrequencydomainUpDown_Validated(object sender, System.EventArgs e)
    {
      try
      {
        errorProvider1.SetError(OutputFrequencydomainUpDown, "");
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity.cs exception in OutputFrequencydomainUpDown_Validated");
      }
    }

    private void ClockdomainUpDown_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        errorProvider1.SetError(ClockdomainUpDown, "");
        // The clock box parses into the same m_dbFreq as the output frequency box.
        // ClockdomainUpDown_Validating does not parse again and relies on this handler having run
        // last.
        if (!SetFrequencyValue(ClockdomainUpDown.Text, out m_sErrorMsg))
        {
          errorProvider1.SetError(ClockdomainUpDown, m_sErrorMsg);
        }
      }
      catch
      {
        Trace.WriteLine("Exception in ClockdomainUpDown_TextChanged");
      }
    }

    private void ClockdomainUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (!IsUserClockValid(ClockdomainUpDown.m_dbMax, ClockdomainUpDown.m_dbMin, out m_sErrorMsg))
        {
          e.Cancel = true;
          errorProvider1.SetError(ClockdomainUpDown, m_sErrorMsg);  
        }
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in ClockdomainUpDown_Validating");
      }
    }
    private void ClockdomainUpDown_Validated(object sender, System.EventArgs e)
    {
      errorProvider1.SetError(ClockdomainUpDown, "");        
    }

    private void awgHelpButton_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Opens the named topic of the compiled help file with the button as parent. Any exception
        // is only traced.
        Help.ShowHelp((Control)sender, "ArbExpress.chm", "/Communicate_with_instruments/AWG_AFG_File_Transfer.htm"); 
      }
      catch
      {
        Trace.WriteLine("Fileconnectivity Exception in awgHelpButton_Click");
      }
    }

    /// <summary>
    /// Runs before dispatch for every message this filter sees. For a key-down message the key is
    /// taken from the low bits of WParam, masked with Keys.KeyCode, so modifier bits are dropped.
    /// Returning false lets the message continue to its target control.
    /// </summary>
    public bool PreFilterMessage(ref System.Windows.Forms.Message m)
    {
      const int WM_KEYDOWN = 0x100;
      // Masking with KeyCode means a key-down carrying Escape closes the form whatever modifier
      // bits WParam holds.
      Keys key = (Keys)(m.WParam.ToInt64() & (long)Keys.KeyCode);

      // Only a key-down message carrying Escape acts. Even then false is returned, so the message
      // still reaches its control while the form closes.
      if (m.Msg == WM_KEYDOWN && key == Keys.Escape)
      {
        Close();
      }
      return false;
    }
  }
}
