/*
 * Filters keystrokes typed into the form's domain up-down fields. Each field accepts digits,
 * backspace and code 127, plus its own set of unit, sign, exponent and decimal characters, and
 * each of those may appear only once. All fields share one set of m_b...CharPresentFlag fields
 * that record which of these characters the text already holds. Each KeyPress handler first
 * rebuilds the flags it uses from the control's current Text, then calls a ValidateKeyPressFor...
 * method that accepts or rejects the key through e.Handled. Enter handlers seed flags from the
 * existing text when focus arrives, and Leave handlers clear flags when focus goes, because the
 * same fields serve every control in turn.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using ArbSeqLib;
using ArbConnect;
using ElmeVel;
using System.Diagnostics;

namespace WaveExpress
{
	public partial class FileConnectivity : System.Windows.Forms.Form , IMessageFilter 
	{
        /// <summary>
        /// This function validates the inputs given for factory output Frequency.        
        /// </summary>
        private bool ValidateKeyPressForOutputFreq(System.Windows.Forms.KeyPressEventArgs e)
        {
        
            // e.KeyChar is the character about to be inserted, so the flags refreshed by
            // OutputFrequencydomainUpDown_KeyPress describe the text as it stood before this key.
            char chrKeyVal = e.KeyChar;
          try
            {
            // Each special character passes only while its flag is false, and accepting it sets
            // the flag. A second copy then skips its own check, fails the digit test and is
            // dropped. 'e' and 'E' share one flag.
            if (!m_beCharPresentFlag)
            {

                if ((chrKeyVal == 'e') || (chrKeyVal == 'E'))
               {

                    e.Handled = false;
                    m_beCharPresentFlag = true;
                    // Returns at the first match, so later checks never see the key. true means
                    // the key was accepted and e.Handled stays false.
                    return true;

                }
            }

            if (!m_bdotCharPresentFlag)
            {
                if (chrKeyVal == '.')
                {
                    e.Handled = false;
                    m_bdotCharPresentFlag = true;
                    return true;

                }
            }
            if (!m_bPlusCharPresentFlag)
            {
                if (chrKeyVal == '+')
                {
                    e.Handled = false;
                    m_bPlusCharPresentFlag = true;
                    return true;
                }
            }
            // 'M' and 'm' have separate flags, so the text may hold one of each. Only upper-case
            // 'M' and 'G' are accepted, while 'K' and 'k' both count against one flag.
            if (!m_bMCharPresentFlag)
            {

                if (chrKeyVal == 'M')
                {

                    e.Handled = false;
                    m_bMCharPresentFlag = true;
                    return true;

                }
            }

            if (!m_bGCharPresentFlag)
            {
                if (chrKeyVal == 'G')
                {
                    e.Handled = false;
                    m_bGCharPresentFlag = true;
                    return true;
                }
            }

            if (!m_bKCharPresentFlag)
            {

                if ((chrKeyVal == 'K') || (chrKeyVal == 'k'))
                {

                    e.Handled = false;
                    m_bKCharPresentFlag = true;
                    return true;

                }
            } 
            // Lower-case 'm' is accepted here but not in ValidateKeyPressForClock; otherwise the
            // two validators check the same characters in the same order.
            if (!m_bmCharPresentFlag)
            {
                if (chrKeyVal == 'm')
                {

                    e.Handled = false;
                    m_bmCharPresentFlag = true;
                    return true;

                }
            }
            // Digits pass any number of times. 8 is the backspace code and 127 the delete
            // character code, so text can always be erased even when every special character is
            // already present.
            if ((chrKeyVal >= '0' && chrKeyVal <= '9') ||
                chrKeyVal == 8 || chrKeyVal == 127)
            {
                e.Handled = false;
                return true;
            }

            // Setting Handled to true stops the control from inserting the character. Example:
            // with text "1.5", typing '.' finds the dot flag true, skips the dot check, fails the
            // digit test and is dropped here.
            e.Handled = true;


           
            return false;
        }
            catch
            {
                // On an exception false is returned; the key is not blocked by this method.
                Trace.WriteLine("ValidateKeyPressForClock exception");
            }
          return false;
          }

        /// <summary>
        /// This function validates all inputs given for Sample Clock  
        /// </summary>

        private bool ValidateKeyPressForClock(System.Windows.Forms.KeyPressEventArgs e)
        {
            
            char chrKeyVal = e.KeyChar;
            try
            {
                // Same once-only scheme as the output-frequency validator, over 'e'/'E', '.', '+',
                // 'M', 'G' and 'K'/'k'. ClockdomainUpDown_KeyPress refreshes these six flags from
                // the clock field's text just before this runs.
                if (!m_beCharPresentFlag)
                {

                    if ((chrKeyVal == 'e') || (chrKeyVal == 'E'))
                    {

                        e.Handled = false;
                        m_beCharPresentFlag = true;
                        return true;

                    }
                }

                if (!m_bdotCharPresentFlag)
                {
                    if (chrKeyVal == '.')
                    {
                        e.Handled = false;
                        m_bdotCharPresentFlag = true;
                        return true;

                    }
                }
                if (!m_bPlusCharPresentFlag)
                {
                    if (chrKeyVal == '+')
                    {
                        e.Handled = false;
                        m_bPlusCharPresentFlag = true;
                        return true;
                    }
                }
                if (!m_bMCharPresentFlag)
                {

                    if (chrKeyVal == 'M')
                    {

                        e.Handled = false;
                        m_bMCharPresentFlag = true;
                        return true;

                    }
                }

                if (!m_bGCharPresentFlag)
                {
                    if (chrKeyVal == 'G')
                    {
                        e.Handled = false;
                        m_bGCharPresentFlag = true;
                        return true;
                    }
                }

                // Example: with text "10M", the refresh leaves the M flag true and the K flag
                // false. Typing 'k' is accepted here and sets m_bKCharPresentFlag. On the next key
                // the refresh finds 'k' in "10Mk", so a following 'K' is rejected.
                if (!m_bKCharPresentFlag)
                {

                    if ((chrKeyVal == 'K') || (chrKeyVal == 'k'))
                    {

                        e.Handled = false;
                        m_bKCharPresentFlag = true;
                        return true;

                    }
                } 
                // Backspace (8) and 127 always pass, so a clock value that already holds every
                // unit and sign character can still be edited.
                if ((chrKeyVal >= '0' && chrKeyVal <= '9') ||
                    chrKeyVal == 8 || chrKeyVal == 127)
                {
                    e.Handled = false;
                    return true;
                }

                // Every other key is swallowed here, including lower-case 'm', '-' and any special
                // character whose flag is already true.
                e.Handled = true;

                return false;
            }
            catch
            {
                Trace.WriteLine("ValidateKeyPressForClock exception");
            }
            return false;
         }


      private void Marker1HighdomainUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
           
		}

        private void Marker1HighdomainUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}

       
		private void Marker1LowdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            try
            {
                // -1 matches the value IndexOf returns when a character is absent, so these start
                // out as 'not found'.
                int intmIndex = -1;
                int intdotIndex = -1;
                int intMinusIndex = -1;
                // On empty text only the 'm' and dot flags are cleared in this branch;
                // m_bMinusCharPresentFlag keeps whatever value it had before.
                if (Marker1LowdomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;

                }
                else
                {

                    // Flags are recomputed from the whole text on every key rather than trusted
                    // from earlier keys, so a character the user erased becomes allowed again.
                    // Example: "-1.5m" finds '.', 'm' and '-', setting all three flags true.
                    intdotIndex = Marker1LowdomainUpDown.Text.IndexOf('.');
                    intmIndex = Marker1LowdomainUpDown.Text.IndexOf('m');
                    intMinusIndex = Marker1LowdomainUpDown.Text.IndexOf('-');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }

                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }

                // Called only after the refresh, so the shared flags describe this field's text
                // rather than whichever field set them last.
                ValidateKeyPressForMrkrVoltage(e);
            }
          catch
            {
                // If the refresh throws, the validator is skipped and the key is neither checked
                // nor blocked by this handler.
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
		}
                
        private void Marker2HighdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
       
		}

		private void Marker2LowdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
             
		}

        private void VOffsetdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                int intMinusIndex = -1;
                // Unlike the marker handlers, the empty case here also clears the minus flag, so
                // an empty offset field starts with 'm', '.' and '-' all allowed.
                if (VOffsetdomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;
                    m_bMinusCharPresentFlag = false;

                }
                else
                {

                    intdotIndex = VOffsetdomainUpDown.Text.IndexOf('.');
                    intmIndex = VOffsetdomainUpDown.Text.IndexOf('m');
                    intMinusIndex = VOffsetdomainUpDown.Text.IndexOf('-');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }
                // The offset and voltage fields both go through ValidateKeyPressForVoltage. This
                // handler also refreshes the minus flag, which VoltagedomainUpDown_KeyPress does
                // not touch.
                ValidateKeyPressForVoltage(e);
            }
               
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }

        private void VoltagedomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                // Only 'm' and '.' are tracked for the voltage field; m_bMinusCharPresentFlag
                // stays as the last handler left it.
                if (VoltagedomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;

                }
                else
                {

                    intdotIndex = VoltagedomainUpDown.Text.IndexOf('.');
                    intmIndex = VoltagedomainUpDown.Text.IndexOf('m');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                }
                // Runs after the two flags above are set from VoltagedomainUpDown's own text.
                ValidateKeyPressForVoltage(e);
            }
                
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }

        private void ClockdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Six flags are rebuilt here, one for each character that ValidateKeyPressForClock
                // limits.
                int intGIndex = -1;
                int intdotIndex = -1;
                int intMIndex = -1;
                int intKIndex = -1;
                int intPlusIndex = -1;
                int intEIndex = -1;
                if (ClockdomainUpDown.Text == "")
                {
                    m_bMCharPresentFlag = false;
                    m_bGCharPresentFlag = false;
                    m_bKCharPresentFlag = false;
                    m_bPlusCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;
                    m_beCharPresentFlag = false;
                }
                else
                {

                    // For 'e' and 'K' the second case is searched only when the first is absent,
                    // so either case sets the one shared flag. Example: "2.5E9" finds no '+', '.'
                    // at 1, no 'e' and then 'E' at 3, so the dot and e flags become true and the
                    // rest false.
                    intPlusIndex = ClockdomainUpDown.Text.IndexOf('+');
                    intdotIndex = ClockdomainUpDown.Text.IndexOf('.');
                    intEIndex = ClockdomainUpDown.Text.IndexOf('e');
                    if (intEIndex == -1)
                    {
                        intEIndex = ClockdomainUpDown.Text.IndexOf('E');
                    }
                    intKIndex = ClockdomainUpDown.Text.IndexOf('K');

                    if (intKIndex == -1)
                    {
                        intKIndex = ClockdomainUpDown.Text.IndexOf('k');
                    }


                    // 'G' and 'M' are searched in upper case only, which matches the letters the
                    // clock validator accepts.
                    intGIndex = ClockdomainUpDown.Text.IndexOf('G');

                    intMIndex = ClockdomainUpDown.Text.IndexOf('M');
                    if (intPlusIndex != -1)
                    {
                        m_bPlusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bPlusCharPresentFlag = false;

                    }
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intEIndex != -1)
                    {
                        m_beCharPresentFlag = true;
                    }
                    else
                    {
                        m_beCharPresentFlag = false;

                    }
                    if (intKIndex != -1)
                    {
                        m_bKCharPresentFlag = true;
                    }
                    else
                    {
                        m_bKCharPresentFlag = false;

                    }

                    if (intGIndex != -1)
                    {
                        m_bGCharPresentFlag = true;
                    }
                    else
                    {
                        m_bGCharPresentFlag = false;

                    }
                    if (intMIndex != -1)
                    {
                        m_bMCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMCharPresentFlag = false;

                    }
                }

                // The flags now reflect the clock text without the pending key, which is what the
                // once-only checks in the validator compare against.
                ValidateKeyPressForClock(e);
            }
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }
   
        private void OutputFrequencydomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Same refresh as the clock field plus lower-case 'm', which has its own flag
                // separate from 'M'.
                int intGIndex = -1;
                int intdotIndex = -1;
                int intMIndex = -1;
                int intKIndex = -1;
                int intPlusIndex = -1;
                int intEIndex = -1;
                int intmIndex = -1;
                // Empty text clears all seven flags, so every unit, sign and exponent character is
                // allowed once again.
                if (OutputFrequencydomainUpDown.Text == "")
                {
                    m_bMCharPresentFlag = false;
                    m_bGCharPresentFlag = false;
                    m_bKCharPresentFlag = false;
                    m_bPlusCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;
                    m_beCharPresentFlag = false;
                    m_bmCharPresentFlag = false;
                }
                else
                {

                    intPlusIndex = OutputFrequencydomainUpDown.Text.IndexOf('+');
                    intdotIndex = OutputFrequencydomainUpDown.Text.IndexOf('.');
                    intEIndex = OutputFrequencydomainUpDown.Text.IndexOf('e');
                    if (intEIndex == -1)
                    {
                        intEIndex = OutputFrequencydomainUpDown.Text.IndexOf('E');
                    }
                    intKIndex = OutputFrequencydomainUpDown.Text.IndexOf('K');

                    if (intKIndex == -1)
                    {
                        intKIndex = OutputFrequencydomainUpDown.Text.IndexOf('k');
                    }

                    intGIndex = OutputFrequencydomainUpDown.Text.IndexOf('G');

                    intMIndex = OutputFrequencydomainUpDown.Text.IndexOf('M');
                    // Searched separately from 'M' because m_bmCharPresentFlag and
                    // m_bMCharPresentFlag are independent. Example: "5M" sets only the M flag, so
                    // 'm' may still be typed.
                    intmIndex = OutputFrequencydomainUpDown.Text.IndexOf('m');
                    if (intPlusIndex != -1)
                    {
                        m_bPlusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bPlusCharPresentFlag = false;

                    }
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intEIndex != -1)
                    {
                        m_beCharPresentFlag = true;
                    }
                    else
                    {
                        m_beCharPresentFlag = false;

                    }
                    if (intKIndex != -1)
                    {
                        m_bKCharPresentFlag = true;
                    }
                    else
                    {
                        m_bKCharPresentFlag = false;

                    }

                    if (intGIndex != -1)
                    {
                        m_bGCharPresentFlag = true;
                    }
                    else
                    {
                        m_bGCharPresentFlag = false;

                    }
                    if (intMIndex != -1)
                    {
                        m_bMCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                }

                // Goes to the output-frequency validator, which also checks lower-case 'm', unlike
                // ValidateKeyPressForClock.
                ValidateKeyPressForOutputFreq(e);
            }
            catch
            {
                Trace.WriteLine("OutputFrequencydomainUpDown_KeyPress exception");
            }
        }

        private void AFGVoltagedomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                // Same two-flag refresh as the voltage field, reading AFGVoltagedomainUpDown's
                // text.
                if (AFGVoltagedomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;
                    
                }
                else
                {

                    intdotIndex = AFGVoltagedomainUpDown.Text.IndexOf('.');
                    intmIndex = AFGVoltagedomainUpDown.Text.IndexOf('m');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                }
                ValidateKeyPressForVoltage(e);
            }
     
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }

        private void AFGVOffsetdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                int intMinusIndex = -1;
                // Empty text clears only 'm' and dot; the minus flag is recomputed only when there
                // is text to search.
                if (AFGVOffsetdomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;
                   

                }
                else
                {

                    intdotIndex = AFGVOffsetdomainUpDown.Text.IndexOf('.');
                    intmIndex = AFGVOffsetdomainUpDown.Text.IndexOf('m');
                    intMinusIndex = AFGVOffsetdomainUpDown.Text.IndexOf('-');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }
                // Shares ValidateKeyPressForVoltage with the other voltage and offset fields,
                // after the refresh above.
                ValidateKeyPressForVoltage(e);
            }
           
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }

        private void EMEMSizedomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intKIndex = -1;
                // Only the K flag matters for this field, and 'K' and 'k' count as the same
                // character.
                if (EMEMSizedomainUpDown.Text == "")
                {
                    m_bKCharPresentFlag = false;

                }
                else
                {

                    intKIndex = EMEMSizedomainUpDown.Text.IndexOf('K');

                    if (intKIndex == -1)
                    {
                        intKIndex = EMEMSizedomainUpDown.Text.IndexOf('k');
                    }
                    if (intKIndex != -1)
                    {
                        m_bKCharPresentFlag = true;
                    }
                    else
                    {
                        m_bKCharPresentFlag = false;

                    }
                }
                // Runs after the K flag reflects the current text.
                ValidateKeyPressForEMEMSize(e);
            }
            
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }

        /// <summary>
        /// This function validates the inputs for EMEMsize.        
        /// </summary>
        private bool ValidateKeyPressForEMEMSize(System.Windows.Forms.KeyPressEventArgs e)
        {

            // e.KeyChar is the pending character, and m_bKCharPresentFlag was just set from the
            // field text by EMEMSizedomainUpDown_KeyPress.
            char chrKeyVal = e.KeyChar;
            try
            {
                // Accepts one 'K' or 'k' and otherwise only digits, backspace and 127, so '.',
                // signs and other units are always dropped. Example: "64" plus 'k' is accepted;
                // "64k" plus 'K' finds the flag true, fails the digit test and is blocked.
                if (!m_bKCharPresentFlag)
                {

                    if ((chrKeyVal == 'K') || (chrKeyVal == 'k'))
                    {

                        e.Handled = false;
                        m_bKCharPresentFlag = true;
                        return true;

                    }
                }
                if ((chrKeyVal >= '0' && chrKeyVal <= '9') ||
                    chrKeyVal == 8 || chrKeyVal == 127)
                {
                    e.Handled = false;
                    return true;
                }

                // Handled true keeps the rejected key out of the text.
                e.Handled = true;



                return false;
            }
            catch
            {
                Trace.WriteLine("ValidateKeyPressForEMEMSize exception");
            }
            // On an exception false is returned and the key is not blocked by this method.
            return false;
        }

        private void PhasedomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intPlusIndex = -1;
                int intMinusIndex = -1;
                // Empty text clears both sign flags, so '+' and '-' may each be typed once again.
                if (PhasedomainUpDown.Text == "")
                {
                    m_bPlusCharPresentFlag = false;
                    m_bMinusCharPresentFlag = false;
                    

                }
                else
                {

                    // '+' and '-' are tracked by separate flags, so the text may hold one of each.
                    // Example: "-90" sets only the minus flag.
                    intPlusIndex = PhasedomainUpDown.Text.IndexOf('+');
                    intMinusIndex = PhasedomainUpDown.Text.IndexOf('-');
                    if (intPlusIndex != -1)
                    {
                        m_bPlusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bPlusCharPresentFlag = false;

                    }
                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }
                // Called after both sign flags match the phase text.
                ValidateKeyPressForPhase(e);
            }
           
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
          
        }

        /// <summary>
        /// This function validates the inputs of phasedomainupdown.        
        /// </summary>

        private bool ValidateKeyPressForPhase(System.Windows.Forms.KeyPressEventArgs e)
        {

            char chrKeyVal = e.KeyChar;
            try
            {

               
                // Each sign passes once, and accepting it sets its flag so a second copy falls
                // through and is rejected.
                if (!m_bPlusCharPresentFlag)
                {
                    if (chrKeyVal == '+')
                    {
                        e.Handled = false;
                        m_bPlusCharPresentFlag = true;
                        return true;
                    }
                }
                if (!m_bMinusCharPresentFlag)
                {
                    if (chrKeyVal == '-')
                    {
                        e.Handled = false;
                        m_bMinusCharPresentFlag = true;
                        return true;

                    }
                }
                // Digits, backspace (8) and 127 are settled before the series query, so most
                // keystrokes never reach m_ObjInstr.
                if ((chrKeyVal >= '0' && chrKeyVal <= '9') ||
                    chrKeyVal == 8 || chrKeyVal == 127)
                {
                    e.Handled = false;
                    return true;
                }
                // Keys that are neither a new sign nor a digit lead to a query of the instrument
                // series. A decimal point is accepted only when the series is
                // enAWGSeriesType.ENAWG7K.
                int intSerType = m_ObjInstr.CheckAWGSeries_NEW();
                if (intSerType == (int)enAWGSeriesType.ENAWG7K)
                {
                  
                    if (chrKeyVal == '.')
                    {

                        e.Handled = false;
                        return true;

                    }
                    // For the ENAWG7K series every key other than '.' that got this far is
                    // dropped.
                    e.Handled = true;
                    return false;
                }
                else
                {

                    // For any other series no further character is accepted, so phase text there
                    // holds only signs and digits.
                    e.Handled = true;

                   return false;
                }
            }
            catch
            {
                // An exception from any step, the series query included, ends in false without
                // blocking the key here.
                Trace.WriteLine("ValidateKeyPressForPhase exception");
            }
            return false;
        }

        private void Marker1HighdomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = Marker1HighdomainUpDown.Text;
                // Empty text leaves the flags as the last Leave handler set them.
                if (text == "")
                    return;
                // Enter only ever sets flags to true, so this relies on a Leave handler having
                // cleared them before focus arrived.
                Enter(text);
            }
            catch
            {
                Trace.WriteLine("Exception in Marker1HighdomainUpDown_Enter");
            }
         
        }

        private void Enter(string strCtrlVal)
        {
            try
            {
                int intIndex = -1;

                // Sets the 'm', dot and minus flags for characters found in strCtrlVal. Flags for
                // absent characters keep their prior value. Example: "-3m" sets m and minus and
                // leaves the dot flag unchanged.
                intIndex = strCtrlVal.IndexOf('m');
                if (intIndex != -1)
                {
                    m_bmCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('.');
                if (intIndex != -1)
                {
                    m_bdotCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('-');
                if (intIndex != -1)
                {
                    m_bMinusCharPresentFlag = true;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in Enter()");
            }
        
        }

        private void EnterMrkr(string strCtrlVal)
        {
            try
            {
                 int intIndex = -1;

                // Performs the same three checks as Enter; the marker fields call this one.
                intIndex = strCtrlVal.IndexOf('m');
                if (intIndex != -1)
                {
                    m_bmCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('.');
                if (intIndex != -1)
                {
                    m_bdotCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('-');
                if (intIndex != -1)
                {
                    m_bMinusCharPresentFlag = true;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in EnterMrkr()");
            }
        
        }
        private void EnterOutputFreqClkdmn(string strCtrlVal)
        {
            try
            {
                int intIndex = -1;

                // Handles only lower-case 'm', the one character the output-frequency field tracks
                // beyond the clock field. OutputFrequencydomainUpDown_Enter calls this and then
                // EnterClkdmn.
                intIndex = strCtrlVal.IndexOf('m');
                if (intIndex != -1)
                {
                    m_bmCharPresentFlag = true;
                }
                

            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in EnterClkdmn()");
            }

        }
        private void EnterClkdmn(string strCtrlVal)
        {
            try
            {
                int intIndex = -1;

                // Sets, and never clears, the flags for 'G', 'M', 'K'/'k', '.', 'e' and '+'.
                // Example: "1.2G" sets the G and dot flags.
                intIndex = strCtrlVal.IndexOf('G');
                if (intIndex != -1)
                {
                    m_bGCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('M');
                if (intIndex != -1)
                {
                    m_bMCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('K');
                if (intIndex != -1)
                {
                    m_bKCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('k');
                if (intIndex != -1)
                {
                    m_bKCharPresentFlag = true;
                }
                intIndex = strCtrlVal.IndexOf('.');
                if (intIndex != -1)
                {
                    m_bdotCharPresentFlag = true;
                }
                // Only lower-case 'e' is searched here; both KeyPress refreshes recheck 'e' and
                // 'E' before every validation.
                intIndex = strCtrlVal.IndexOf('e');
                if (intIndex != -1)
                {
                    m_beCharPresentFlag = true;
                }
                 intIndex = strCtrlVal.IndexOf('+');
                if (intIndex != -1)
                {
                    m_bPlusCharPresentFlag = true;
                }

            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in EnterClkdmn()");
            }
        
        }

        private void Marker1HighdomainUpDown_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Clears the three flags the marker fields use, so the next field's Enter handler,
                // which only sets flags, starts from false.
                m_bmCharPresentFlag = false;
                m_bdotCharPresentFlag = false;
                m_bMinusCharPresentFlag = false;
            }
            catch
            {
                Trace.WriteLine("Marker1HighdomainUpDown_Leave exception");
            }
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            
        }

        private void button3_Click(object sender, System.EventArgs e)
        {

        }

        private void Marker1HighdomainUpDown_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                int intMinusIndex = -1;
                // Same refresh as Marker1LowdomainUpDown_KeyPress, reading the high marker's text.
                // On empty text the minus flag is left as it was.
                if (Marker1HighdomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;

                }
                else
                {

                    // Each search covers the whole text, so a '.', 'm' or '-' the user erased no
                    // longer blocks retyping it.
                    intdotIndex = Marker1HighdomainUpDown.Text.IndexOf('.');
                    intmIndex = Marker1HighdomainUpDown.Text.IndexOf('m');
                    intMinusIndex = Marker1HighdomainUpDown.Text.IndexOf('-');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }

                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }

                // The marker fields share ValidateKeyPressForMrkrVoltage, which runs only after
                // the refresh.
                ValidateKeyPressForMrkrVoltage(e);
            }
            catch
            {
                Trace.WriteLine("Marker1HighdomainUpDown_KeyPress exception");
            }
        }

        private void Marker1HighdomainUpDown_Enter_1(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = Marker1HighdomainUpDown.Text;
                if (text == "")
                    return;
                // Seeds the marker flags from existing text so the first key press after focus
                // already sees them; empty text returns early.
                EnterMrkr(text);
            }
            catch
            {
                Trace.WriteLine("Exception in Marker1HighdomainUpDown_Enter");
            }
        }

        private void Marker1HighdomainUpDown_Leave_1(object sender, System.EventArgs e)
        {
            try
            {
                // Resets the same three flags as Marker1HighdomainUpDown_Leave.
                m_bmCharPresentFlag = false;
                m_bdotCharPresentFlag = false;
                m_bMinusCharPresentFlag = false;
            }
            catch
            {
                Trace.WriteLine("Exception in Marker1HighdomainUpDown_Leave_1");
            }
        }

        private void Marker1LowdomainUpDown_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Clears 'm', dot and minus so the next field starts with them allowed.
                m_bmCharPresentFlag = false;
                m_bdotCharPresentFlag = false;
                m_bMinusCharPresentFlag = false;
            }
            catch
            {
                Trace.WriteLine("Exception in Marker1LowdomainUpDown_Leave");
            }
        }

        private void Marker1LowdomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = Marker1LowdomainUpDown.Text;
                if (text == "")
                    return;
                // Same seeding as the other marker Enter handlers, using Marker1LowdomainUpDown's
                // text.
                EnterMrkr(text);
            }
            catch
            {
                Trace.WriteLine("Exception in Marker1HighdomainUpDown_Enter");
            }
        
        }

        private void Marker2HighdomainUpDown_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                int intMinusIndex = -1;
                // Marker2 high gets the same three-flag refresh as the Marker1 fields before the
                // shared marker validator runs.
                if (Marker2HighdomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;

                }
                else
                {

                    intdotIndex = Marker2HighdomainUpDown.Text.IndexOf('.');
                    intmIndex = Marker2HighdomainUpDown.Text.IndexOf('m');
                    intMinusIndex = Marker2HighdomainUpDown.Text.IndexOf('-');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }

                ValidateKeyPressForMrkrVoltage(e);
            }
            catch
            {
                Trace.WriteLine("Marker1LowdomainUpDown exception");
            }
        }

        private void Marker2HighdomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = Marker2HighdomainUpDown.Text;
                if (text == "")
                    return;
                // EnterMrkr only sets flags, so this depends on the matching Leave handler
                // clearing them.
                EnterMrkr(text);
            }
            catch
            {
                Trace.WriteLine("Exception in Marker2HighdomainUpDown_Enter");
            }
        
        }

        private void Marker2LowdomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = Marker2LowdomainUpDown.Text;
                if (text == "")
                    return;
                // Seeds flags from the low marker's text; empty text returns early and leaves them
                // unchanged.
                EnterMrkr(text);
            }
            catch
            {
                Trace.WriteLine("Exception in Marker2LowdomainUpDown_Enter");
            }
        
        }

        private void Marker2HighdomainUpDown_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Clears the marker flags when focus moves away.
                m_bmCharPresentFlag = false;
                m_bdotCharPresentFlag = false;
                m_bMinusCharPresentFlag = false;
            }
            catch
            {
                Trace.WriteLine("Exception in Marker2HighdomainUpDown_Leave");
            }
        
        }

        private void Marker2LowdomainUpDown_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Clears the marker flags when focus moves away.
                m_bmCharPresentFlag = false;
                m_bdotCharPresentFlag = false;
                m_bMinusCharPresentFlag = false;
            }
            catch
            {
                Trace.WriteLine("Exception in Marker2LowdomainUpDown_Leave");
            }
        
        }

        private void Marker2LowdomainUpDown_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int intmIndex = -1;
                int intdotIndex = -1;
                int intMinusIndex = -1;
                // Same refresh as Marker2HighdomainUpDown_KeyPress_1, reading
                // Marker2LowdomainUpDown's text.
                if (Marker2LowdomainUpDown.Text == "")
                {
                    m_bmCharPresentFlag = false;
                    m_bdotCharPresentFlag = false;

                }
                else
                {

                    intdotIndex = Marker2LowdomainUpDown.Text.IndexOf('.');
                    intmIndex = Marker2LowdomainUpDown.Text.IndexOf('m');
                    intMinusIndex = Marker2LowdomainUpDown.Text.IndexOf('-');
                    if (intdotIndex != -1)
                    {
                        m_bdotCharPresentFlag = true;
                    }
                    else
                    {
                        m_bdotCharPresentFlag = false;

                    }
                    if (intmIndex != -1)
                    {
                        m_bmCharPresentFlag = true;
                    }
                    else
                    {
                        m_bmCharPresentFlag = false;

                    }
                    if (intMinusIndex != -1)
                    {
                        m_bMinusCharPresentFlag = true;
                    }
                    else
                    {
                        m_bMinusCharPresentFlag = false;

                    }
                }

                // Validation runs after the flags match this field's text.
                ValidateKeyPressForMrkrVoltage(e);
            }
            catch
            {
                Trace.WriteLine("Marker2LowdomainUpDown_KeyPress_1 exception");
            }
        }

        private void VoltagedomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = VoltagedomainUpDown.Text;
                if (text == "")
                    return;
                // Uses Enter, so a '-' already in the voltage text also sets the minus flag, even
                // though the voltage KeyPress refresh does not track it.
                Enter(text);
            }
            catch
            {
                Trace.WriteLine("Exception in VoltagedomainUpDown_Enter");
            }

        }
        private void VOffsetdomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = VOffsetdomainUpDown.Text;
                if (text == "")
                    return;
                // Seeds 'm', dot and minus from the offset text; the offset KeyPress refresh
                // recomputes all three on the next key.
                Enter(text);
            }
            catch
            {
                Trace.WriteLine("Exception in VOffsetdomainUpDown_Enter");
            }

        }
        private void VoltagedomainUpDown_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Clears only 'm' and dot, the two flags the voltage KeyPress refresh uses.
                m_bmCharPresentFlag = false;
                m_bdotCharPresentFlag = false;
            }
            catch
            {
                Trace.WriteLine("Exception in VoltagedomainUpDown_Leave");
            }
        }

        private void VOffsetdomainUpDown_Leave(object sender, System.EventArgs e)
        {
            // Clears the three flags the offset field tracks.
            m_bmCharPresentFlag = false;
            m_bdotCharPresentFlag = false;
            m_bMinusCharPresentFlag = false;
        }

        private void ClockdomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = ClockdomainUpDown.Text;
                if (text == "")
                    return;
                // EnterClkdmn sets only the flags whose characters are present, so this relies on
                // LeaveClkdmn having cleared them earlier.
                EnterClkdmn(text);
            }
            catch
            {
                Trace.WriteLine("Exception in ClockdomainUpDown_Enter");
            } 
        }

        private void ClockdomainUpDown_Leave(object sender, System.EventArgs e)
        {
            // Delegates to LeaveClkdmn, which clears the six clock flags; the 'm' flag is not
            // touched here.
            LeaveClkdmn();
        }

        private void OutputFrequencydomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string text = string.Empty;
            try
            {
                text = OutputFrequencydomainUpDown.Text;
                if (text == "")
                    return;

                // The two calls set different flags, so their order does not matter; together they
                // cover all seven characters the output-frequency validator limits.
                EnterOutputFreqClkdmn(text);
                EnterClkdmn(text);
            }
            catch
            {
                Trace.WriteLine("Exception in ClockdomainUpDown_Enter");
            } 

        }
        private void LeaveClkdmn()
        {
            // Resets the six flags shared by the clock and output-frequency fields. A caller that
            // also uses 'm' clears it itself, as OutputFrequencydomainUpDown_Leave does.
            m_bPlusCharPresentFlag = false;
            m_beCharPresentFlag = false;
            m_bdotCharPresentFlag = false;
            m_bKCharPresentFlag = false;
            m_bMCharPresentFlag = false;
            m_bGCharPresentFlag = false;
        }
        private void OutputFrequencydomainUpDown_Leave(object sender, System.EventArgs e)
        {
            LeaveClkdmn();
            // Also clears 'm', which only the output-frequency field tracks among the clock-style
            // fields.
            m_bmCharPresentFlag = false;
        }
    
	}
}
