/*
 * Checks waveform settings (amplitude, offset, frequency, cycles, points per cycle, total points,
 * sampling rate) against the limits in m_objArbInstSpec for the chosen instrument and function.
 * Some checks also derive values: in basic mode IsFrequencyValid picks the sampling rate, points
 * per cycle and total points; SetCycleValue and IsPointsPerCycleValid also write shared fields.
 * Every check returns true or false and puts text in errMessage, which starts with a numeric code
 * on failure and can carry information text on success. All methods share the inherited m_ fields,
 * so the order of calls decides which values each check sees.
 */
using System;
using System.Diagnostics;
using ArbConnect;
namespace WaveExpress
{
    /// <summary>
    /// Validator for the AWG and AFG instrument families; the instrument name string picks the
    /// branch in most checks.
    /// </summary>
    public class AWGAFGValidateUtil : ValidateUtil
    {
        public AWGAFGValidateUtil(string p_sFun, string p_sInstName, bool p_bOption6Available)
        {
            m_sSelFunction = p_sFun;
            m_sInstrumentName = p_sInstName;
            // The option flag is set on m_objInstSpec before the spec is fetched from it.
            m_objInstSpec.SetOption06(p_bOption6Available);
            // m_objArbInstSpec must be filled here, before SetDefaultValues, because the defaults
            // read its MaxSR and MaxAMP.
            m_objInstSpec.GetInstSpecForArb(ref m_objArbInstSpec, m_sInstrumentName);
            SetDefaultValues();//Sets default initial values for selected waveform
        }

        public override Boolean IsAmplitudeValid(out string errMessage)
        {
            // Fixed 5 V limit, which the AFG error text calls |Vmax|; only the AFG branch uses it.
            int offamp = 5;

            switch (m_sInstrumentName)
            {

                case "AWG710":
                case "AWG710B":
                case "AWG615":
                case "AWG610":
                case "AWG510":
                case "AWG520":
                case "AWG420":
                case "AWG430":
                case "AWG2021":
                case "AWG2005":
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
                case "AWG5012":
                case "AWG5014":
                case "AWG5002":
                case "AWG5004":
                case "AWG5012B":
                case "AWG5014B":
                case "AWG5002B":
                case "AWG5004B":
                case "AWG5014C":
                case "AWG5012C":
                case "AWG5002C":


                    // Both spec bounds are inclusive, so MinAMP and MaxAMP themselves pass; the
                    // offset plays no part for these models.
                    if (m_nAmplitude > m_objArbInstSpec.MaxAMP || m_nAmplitude < m_objArbInstSpec.MinAMP)
                    {
                        errMessage = "1203:\nInvalid Amplitude  \nVoltage range supported is " + m_objArbInstSpec.MinAMP + "V - " + m_objArbInstSpec.MaxAMP + "V ";
                        return false;
                    }
                    else
                    {
                        errMessage = "";
                        return true;
                    }

                case "AFG310":
                case "AFG320":
                    // Amplitude and offset share the 5 V headroom. Example: offset -1.5 gives a
                    // limit of 2*(5-1.5)=7, so 7 V passes and 7.1 V fails; with |offset| at 5 only
                    // a zero or negative amplitude passes.
                    if (m_nAmplitude <= 2 * (offamp - Math.Abs(m_nOffset)))
                    {
                        errMessage = "";
                        return true;
                    }
                    else
                    {
                        errMessage = "1246:\nInvalid Amplitude  \nVoltage range supported is Vamp<= 2(|Vmax|-|Voffset|)";
                        return false;
                    }


            }
            // Instrument names not listed above pass without a check.
            errMessage = "";
            return true;
        }

        public override Boolean IsOffsetValid(out string errMessage)
        {
            int offamp = 5;

            switch (m_sInstrumentName)
            {

                case "AWG710":
                case "AWG710B":
                case "AWG615":
                case "AWG610":
                case "AWG510":
                case "AWG520":
                case "AWG420":
                case "AWG430":
                case "AWG2021":
                case "AWG2005":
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
                case "AWG5012":
                case "AWG5014":
                case "AWG5002":
                case "AWG5004":
                case "AWG5012B":
                case "AWG5014B":
                case "AWG5002B":
                case "AWG5004B":
                case "AWG5014C":
                case "AWG5012C":
                case "AWG5002C":

                    // Inclusive range; the message prints the maximum first, with a leading "+",
                    // and then the minimum.
                    if (m_nOffset < m_objArbInstSpec.MinOFFSET || m_nOffset > m_objArbInstSpec.MaxOFFSET)
                    {
                        errMessage = "1204:\nInvalid Offset\nRange +" + m_objArbInstSpec.MaxOFFSET + " to " + m_objArbInstSpec.MinOFFSET;
                        return false;
                    }
                    else
                    {
                        errMessage = "";
                        return true;
                    }

                case "AFG310":
                case "AFG320":

                    // From 0.505 V of amplitude upward the allowed offset shrinks by half the
                    // amplitude: amplitude 2 V allows |offset| up to 4 V. Below 0.505 V a fixed
                    // window of +/-0.75 V applies instead.
                    if (m_nAmplitude >= 0.505)
                    {
                        if (Math.Abs(m_nOffset) <= offamp - m_nAmplitude / 2.0)
                        {
                            errMessage = "";
                            return true;
                        }
                        else
                        {
                            errMessage = "1248:\nInvalid Offset  \nRange supported is |Voffset|<= |Vmax|- Vamp/2";
                            return false;
                        }
                    }
                    else if (m_nOffset >= (-0.75) && m_nOffset <= 0.75)
                    {
                        errMessage = "";
                        return true;
                    }
                    else
                    {
                        errMessage = "1247:\nInvalid Offset  \nRange supported is -0.75V to +0.75V ";
                        return false;
                    }

            }
            errMessage = "";
            return true;
        }

        public override Boolean IsFrequencyValid(out string errMessage)
        {
            try
            {
                // The AWG7000 and AWG5000 models get one fixed window, with no state change: up to
                // MaxSR/10 and down to MaxSR/20000. Example: MaxSR 1,000,000,000 allows 50,000 Hz
                // to 100,000,000 Hz.
                if (IsIndyShannon())
                {
                    if (m_dbFrequency > m_objArbInstSpec.MaxSR / 10 || m_dbFrequency < (m_objArbInstSpec.MaxSR / 2) / 10000)
                    {
                        errMessage = "1205:\nInstrument cannot generate this frequency \n Refer Help";
                        return false;
                    }
                    errMessage = " ";
                    return true;
                }

                else if (m_bBasicMode)
                {
                    // Basic mode splits the frequency into three bands around MinSR/100 and
                    // MaxSR/100 and sets the sampling rate and points per cycle itself. Above
                    // MaxSR/100 the instrument runs at MaxSR, and points per cycle fall below 100
                    // as frequency rises.
                    if (m_dbFrequency > m_objArbInstSpec.MaxSR / 100)
                    {
                        m_dbSamplingRate = m_objArbInstSpec.MaxSR;
                        // Rounded to four decimals. Example: MaxSR 1e9 and 150 MHz gives 6.6667
                        // points per cycle.
                        m_nPointsPerCycle = Math.Round(m_objArbInstSpec.MaxSR / m_dbFrequency, 4);
                        // Under 10 points per cycle, only Sine and Triangle are kept, down to 2
                        // points. Square and Pulse are refused. Any other function leaves this
                        // switch and reaches the final return true.
                        if (m_nPointsPerCycle < 10)
                        {
                            switch (m_sSelFunction)
                            {
                                case "Sine":
                                case "Triangle":

                                    if (m_nPointsPerCycle < 2)
                                    {
                                        errMessage = "1205:\nInstrument cannot generate this frequency \nRefer Help";
                                        return false;
                                    }
                                    else
                                    {
                                        // On success errMessage carries information text for the
                                        // user, not an error.
                                        errMessage = "\nPoints per cycle   : " + m_nPointsPerCycle.ToString() + "\n\nSampling Rate     : " + m_objArbInstSpec.MaxSR + "G\n";
                                        return true;
                                    }
                                case "Square":
                                case "Pulse":
                                    errMessage = "1205:\nInstrument cannot generate this frequency \n Refer Help";
                                    return false;




                            }
                        }
                        else
                        {
                            errMessage = "\nPoints per cycle   : " + m_nPointsPerCycle.ToString() + "\n\nSampling Rate     : " + m_objArbInstSpec.MaxSR + "G\n";
                            m_dbSamplingRate = m_objArbInstSpec.MaxSR;
                            // Adding 0.5 before Floor rounds the product to the nearest whole
                            // point, with halves going up. Example: 6.6667 points times 10 cycles
                            // is 66.667, giving 67.
                            m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
                            return true;

                        }

                    }
                    else if (m_dbFrequency >= m_objArbInstSpec.MinSR / 100.0 && m_dbFrequency <= m_objArbInstSpec.MaxSR / 100)
                    {

                        // In the middle band the point count per cycle is fixed at 100 and the
                        // rate follows the frequency. Example: 1 MHz gives 100 MS/s, and 10 cycles
                        // give 1000 total points.
                        m_dbSamplingRate = 100 * m_dbFrequency;
                        errMessage = "\nSampling Rate     : " + m_dbSamplingRate.ToString() + "\n\nPoints per cycle   : 100\n";
                        m_nPointsPerCycle = 100;
                        m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
                        return true;
                    }
                    else if (m_dbFrequency < m_objArbInstSpec.MinSR / 100.0)
                    {
                        // Below MinSR/100 the rate stays at MinSR and points per cycle grow as
                        // 1/frequency. The wave is refused once one cycle would need more than
                        // MaxPTS points.
                        m_dbSamplingRate = m_objArbInstSpec.MinSR;
                        m_nPointsPerCycle = Math.Round(m_objArbInstSpec.MinSR / m_dbFrequency, 4);
                        if (m_nPointsPerCycle > m_objArbInstSpec.MaxPTS)
                        {
                            errMessage = "1205:\nInstrument cannot generate this frequency";
                            return false;
                        }
                        else
                        {
                            errMessage = "\nPoints per cycle   :  " + m_nPointsPerCycle.ToString() + "\n\nSampling Rate     :  " + m_objArbInstSpec.MinSR + "KHz\n";
                            m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
                            return true;

                        }


                    }

                }
                else//expert mode
                {

                    // Expert mode only checks the frequency and writes no state. The upper limit
                    // MaxSR/2 is the Nyquist limit. The lower limit is one cycle filling all of
                    // MaxPTS at MinSR.
                    if (m_dbFrequency >= m_objArbInstSpec.MinSR / m_objArbInstSpec.MaxPTS && m_dbFrequency <= m_objArbInstSpec.MaxSR / 2)
                    {
                        errMessage = " ";
                        return true;
                    }
                    else
                    {
                        errMessage = "1205:\nInstrument cannot generate this frequency \n Refer Help";
                        return false;
                    }

                }


            }
            catch
            {
                // Any exception is only written to the trace, and control falls through to the
                // success return below.
                Trace.WriteLine("exception in is frequency valid ");
            }

            errMessage = " ";
            return true;

        }
        public override void SetDefaultValues()
        {
            // Starts at MaxSR/100, the top of the basic-mode middle band, where 100 points per
            // cycle fit at the full sampling rate.
            m_dbFrequency = m_objArbInstSpec.MaxSR / 100;
            m_nAmplitude = m_objArbInstSpec.MaxAMP;
            m_nOffset = 0;
            m_nMinVoltage = -1;
            m_nMaxVoltage = 1;
            m_cPrev = '0';
            m_nPhase = 0;

            // The AWG7000 models default to 128 points per cycle; every other instrument defaults
            // to 100.
            if (IsIndy1OrShannon())
            {
                m_nPointsPerCycle = 128;
            }
            else
            {
                m_nPointsPerCycle = 100;
            }

            // Periodic functions start with 10 cycles; all others start with 1.
            if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Square" || m_sSelFunction == "Pulse")
            {
                m_nCycles = 10;
            }
            else
            {
                m_nCycles = 1;
            }


            m_nTotalPoints = 1000;
            // Lorentz, Sweep and Multi Tone get a lower default rate on AWG2021 (2,000,000 below
            // MaxSR) and a fixed 3.2 GS/s on the AWG7000 models. Every other case uses MaxSR.
            if ((m_sSelFunction == "Lorentz" || m_sSelFunction == "Sweep" || m_sSelFunction == "Multi Tone") && m_sInstrumentName == "AWG2021")
            {
                m_dbSamplingRate = m_objArbInstSpec.MaxSR - 2000000;
            }
            else if ((m_sSelFunction == "Lorentz" || m_sSelFunction == "Sweep" || m_sSelFunction == "Multi Tone") && IsIndy1OrShannon())
            {
                m_dbSamplingRate = (double)3.2 * 1000000000;

            }
            else
            {
                m_dbSamplingRate = m_objArbInstSpec.MaxSR;

            }

            //For Exponential Decay
            m_dbDampFactor = 5;

            // For Pulse
            m_nDelay = 0;
            if (m_sInstrumentName == "AWG2005" || m_sInstrumentName == "AFG310" || m_sInstrumentName == "AFG320")
            {
                // 10 microseconds for AWG2005 and the AFG models, and 1 microsecond for all other
                // instruments.
                m_nTimeDelay = 10 * System.Math.Pow(10, -6);

            }
            else
            {
                m_nTimeDelay = 1 * System.Math.Pow(10, -6);
            }

            m_nPulseWidth = 10;
            m_dbDutyCycle = 50;
            m_nNumOfZeroCrossings = 10;

            // For Multitone and Sweep:
            if (m_sSelFunction == "Multi Tone" && (m_sInstrumentName == "AWG2005" || m_sInstrumentName == "AFG310" || m_sInstrumentName == "AFG320"))
            {

                m_dbStartFrequency = 1000;
                m_dbEndFrequency = 5000;
                m_dbToneSpacing = 1000;

            }
            else if (m_sSelFunction == "Sweep" && (m_sInstrumentName == "AWG2005" || m_sInstrumentName == "AFG310" || m_sInstrumentName == "AFG320"))
            {
                m_dbDuration = 10 * System.Math.Pow(10, -6);
                m_dbStartFrequency = 1 * System.Math.Pow(10, 6);
                m_dbEndFrequency = 5 * System.Math.Pow(10, 6);
            }
            else
            {
                // All other function and instrument pairs get a 1 to 5 MHz range with 1 MHz
                // spacing and a 1 microsecond duration.
                m_dbStartFrequency = 1 * System.Math.Pow(10, 6);
                m_dbEndFrequency = 5 * System.Math.Pow(10, 6);
                m_dbToneSpacing = 1 * System.Math.Pow(10, 6);
                m_dbDuration = 1 * System.Math.Pow(10, -6);
            }

            m_nRiseTime = 0;
            m_nFallTime = 0;
            // 0.3 microseconds; the other functions do not use this field.
            m_dbHalfWidth = 3 * System.Math.Pow(10, -7);

        }
        public override Boolean SetCycleValue(string p_sCycleValue, out string errMessage)
        {
            try
            {
                // An empty string and a zero or negative count all give 1201.
                if (p_sCycleValue.Length == 0)
                {
                    errMessage = "1201:\nenter a value";
                    return false;
                }

                // The count is stored before it is range-checked, so a rejected value still stays
                // in m_nCycles. Text that is not a whole number, or that overflows Int64, throws
                // and is answered with 1202. A null string also ends in 1202, through the
                // exception from reading its Length.
                m_nCycles = Convert.ToInt64(p_sCycleValue);
                if (m_nCycles <= 0)
                {
                    errMessage = "1201:\nenter a value";
                    return false;
                }
                switch (m_sSelFunction)
                {
                    case "Sine":
                    case "Triangle":
                    case "Square":
                    case "Pulse":
                        // For periodic functions the count is capped by memory. Example: 100
                        // points per cycle times 10 cycles is 1000, which must not exceed MaxPTS.
                        // On success total points are recomputed with the same round-half-up rule.
                        if (m_nPointsPerCycle * m_nCycles > m_objArbInstSpec.MaxPTS)
                        {
                            errMessage = "1208:\nPoints per Cycle* Cycle exceeds the maximum memory limit of the instrument";
                            return false;
                        }
                        m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles+0.5);
                        break;
                    case "Sinc":
                    case "Lorentz":

                    case "Exponential Rise":
                    case "Exponential Decay":
                        // For these shapes only the cycle count is capped, at half of MaxPTS, and
                        // total points are left as they are. Any other function accepts any
                        // positive count.
                        if (m_nCycles > m_objArbInstSpec.MaxPTS / 2)
                        {
                            errMessage = "1237:\nCycles exceeds the maximum memory limit of the instrument";
                            return false;
                        }

                        break;



                }

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                errMessage = "1202:\nInvalid Value";
                return false;

            }
            errMessage = "";
            return true;
        }

        public override Boolean IsPointsPerCycleValid(out string errMessage)
        {

            switch (m_sSelFunction)
            {
                case "Sine":
                case "Triangle":
                    // A sine or triangle needs at least 2 points per cycle; a square or pulse
                    // needs at least 10. For both groups, points times cycles must fit in MaxPTS.
                    if (m_nPointsPerCycle < 2)
                    {
                        errMessage = "1209:\nInvalid points per cycle\nnumber of points per cycle less than 2";
                        return false;
                    }
                    if (m_nPointsPerCycle * m_nCycles > m_objArbInstSpec.MaxPTS)
                    {
                        errMessage = "1208:\nPoints per cycle * Cycles, Exceeds maximum memory limit";
                        return false;
                    }
                    errMessage = "";
                    return true;


                case "Square":
                case "Pulse":
                    if (m_nPointsPerCycle < 10)
                    {
                        errMessage = "1210:\nnumber of points per cycle less than 10\nchange the points per cycle";
                        return false;
                    }
                    if (m_nPointsPerCycle * m_nCycles > m_objArbInstSpec.MaxPTS)
                    {
                        errMessage = "1208:\nPoints per cycle * Cycles, Exceeds maximum memory limit";
                        return false;
                    }

                    errMessage = "";
                    return true;

                case "Sinc":
                case "Exponential Decay":
                case "Exponential Rise":
                    // For these shapes points per cycle are not entered but derived from total
                    // points and cycles, and the result overwrites the field. Example: 1000 points
                    // over 50 cycles gives 20, which passes; over 200 cycles it gives 5, which
                    // fails with 1211.
                    m_nPointsPerCycle = m_nTotalPoints / m_nCycles;
                    if (m_nPointsPerCycle < 10)
                    {
                        errMessage = "1211:\nPointsPerCycle = TotalPoints/Cycles\nnumber of points per cycle less than 10\nchange cycles or total points";
                        return false;
                    }

                    errMessage = "";
                    return true;

                case "Lorentz":
                    // Same derivation as above. The message also names sampling rate times delay,
                    // because that product is what the text ties to total points for Lorentz.
                    m_nPointsPerCycle = m_nTotalPoints / m_nCycles;
                    if (m_nPointsPerCycle < 10)
                    {
                        errMessage = "1212:\nPointsPerCycle = TotalPoints/Cycles\nnumber of points per cycle less than 10\nchange cycles or total points(Sampling Rate * Delay)";
                        return false;

                    }
                    errMessage = "";
                    return true;
            }
            // Functions not listed, such as Sweep and Multi Tone, pass without a check.
            errMessage = "";
            return true;
        }
        public override Boolean IsNumberOfPointsValid(out string errMessage, out string Data)
        {
            // Total points are recomputed before any check, so this check uses the current values
            // rather than a stale count.
            CalculateTotalPoints();
            // Within MinPTS to MaxPTS, some instruments also need total points to be a multiple of
            // a fixed size: 4, 8 or 64. Instruments not listed in this switch go on to the range
            // checks below, which they then pass.
            if (m_nTotalPoints >= m_objArbInstSpec.MinPTS && m_nTotalPoints <= m_objArbInstSpec.MaxPTS)
            {
                switch (m_sInstrumentName)
                {
                    case "AWG710":	
                    case "AWG710B":
                    case "AWG615":
                    case "AWG510":
                    case "AWG520":

                    case "AWG7121B":
                    case "AWG7122B":
                    case "AWG7061B":
                    case "AWG7062B":
                    case "AWG7122C":
                    case "AWG7082C":
                        // Example: 1000 points pass here, since 1000 % 4 = 0. For periodic
                        // functions the hint depends on the mode: basic mode names only frequency
                        // and cycles, because it sets the rest itself.
                        if (m_nTotalPoints % 4 == 0)
                        {
                            errMessage = "";
                            Data = "";
                            return true;
                        }
                        if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
                        {
                            if (m_bBasicMode)
                            {
                                errMessage = "1223:\nTotal Points not a multiple of 4\nChange frequency or cycles";
                            }
                            else
                            {
                                errMessage = "1244:\nTotal Points not a multiple of 4\nChange either frequency,sampling rate,points per cycle,cycles";
                            }
                        }
                        else
                        {
                            errMessage = "1224:\nTotal Points not a multiple of 4";
                        }
                        Data = "";
                        return false;


                    case "AWG610":

                    case "AWG2021":
                        // Multiple of 8 for AWG610 and AWG2021. Example: 1000 passes and 1004
                        // fails.
                        if (m_nTotalPoints % 8 == 0)
                        {
                            errMessage = "";
                            Data = "";
                            return true;
                        }
                        if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
                        {
                            if (m_bBasicMode)
                            {
                                errMessage = "1225:\nTotal Points not a multiple of 8\nChange frequency or cycles";
                            }
                            else
                            {
                                errMessage = "1245:\nTotal Points not a multiple of 8\nChange either frequency,sampling rate,points per cycle,cycles";
                            }
                        }
                        else
                        {
                            errMessage = "1226:\nTotal Points not a multiple of 8";
                        }
                        Data = "";
                        return false;

                    case "AWG7101":
                    case "AWG7102":
                    case "AWG7051":
                    case "AWG7052":
                        // Multiple of 64. Example: 1000 fails, because 1000 % 64 = 40, while 1024
                        // passes.
                        if (m_nTotalPoints % 64 == 0)
                        {
                            errMessage = "";
                            Data = "";
                            return true;
                        }
                        if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
                        {
                            if (m_bBasicMode)
                            {
                                errMessage = "1225:\nTotal Points not a multiple of 64\nChange frequency or cycles";
                            }
                            else
                            {
                                errMessage = "1245:\nTotal Points not a multiple of 64\nChange either frequency,sampling rate,points per cycle,cycles";
                            }
                        }
                        else
                        {
                            errMessage = "1226:\nTotal Points not a multiple of 64";
                        }
                        Data = "";
                        return false;

                    case "AFG310":
                    case "AFG320":

                    case "AWG2005":

                    case "AWG420":
                    case "AWG430":

                    case "AWG5012":
                    case "AWG5014":
                    case "AWG5002":
                    case "AWG5004":
                    case "AWG5012B":
                    case "AWG5014B":
                    case "AWG5002B":
                    case "AWG5004B":
                    case "AWG5014C":
                    case "AWG5012C":
                    case "AWG5002C":
                        // These models have no size-multiple rule once the count is in range.
                        errMessage = "";
                        Data = "";
                        return true;
                }
            }
            // Data tells the caller which bound failed: "less", "greater" or "zero". A count of
            // zero is kept out of this branch by the "> 0" test and is handled last.
            if (m_nTotalPoints < m_objArbInstSpec.MinPTS && m_nTotalPoints > 0)
            {

                if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Pulse" || m_sSelFunction == "Square")
                {
                    // The hint suits each function: cycles or frequency for periodic shapes,
                    // duration or sampling rate for Sweep. Other functions get only the minimum.
                    errMessage = "Total Points                                          : " + m_nTotalPoints.ToString() +
                                     "\n  Min number of points required is" + m_objArbInstSpec.MinPTS + "  \n change number of cycles or freq to achieve the same";

                }
                else if (m_sSelFunction == "Sweep")
                {
                    errMessage = "Total Points                                          : " + m_nTotalPoints.ToString() +
                                     "\n  Min number of points required is" + m_objArbInstSpec.MinPTS + "  \n change time duration or sampling rate to achieve the same";

                }
                else
                {
                    errMessage = "Total Points                                          : " + m_nTotalPoints.ToString() +
                                        "\n  Min number of points required is " + m_objArbInstSpec.MinPTS + " ";


                }
                Data = "less";
                return false;

            }
            else if (m_nTotalPoints > m_objArbInstSpec.MaxPTS)
            {
                // The text for this case comes from GetErrMsgForTotalPoints.
                errMessage = GetErrMsgForTotalPoints();

                Data = "greater";
                return false;
            }
            else if (m_nTotalPoints == 0)
            {
                // The text for a zero count comes from GetErrMsgForZeroTotalPoints.
                errMessage = GetErrMsgForZeroTotalPoints();

                Data = "zero";
                return false;
            }

            errMessage = "";

            Data = "";
            return true;
        }
        public override Boolean IsSamplingRateValid(out string errMessage)
        {
            if (m_dbSamplingRate.ToString().Length == 0)
            {
                errMessage = "1201:\nenter a value";
                return false;
            }
            else if (m_dbSamplingRate <= m_objArbInstSpec.MaxSR && m_dbSamplingRate >= m_objArbInstSpec.MinSR)
            {
                if (m_sSelFunction == "Sweep" || m_sSelFunction == "Multi Tone")
                {
                    // For Sweep and Multi Tone the rate must be at least twice the end frequency.
                    // Example: with a 5 MHz end frequency, 10 MS/s passes and 9.9 MS/s fails with
                    // 1232.
                    if (2 * m_dbEndFrequency > m_dbSamplingRate)
                    {
                        errMessage = "1232:\nSampling Rate must be atleast \ntwice that of the highest frequency component";
                        return false;
                    }
                }
                errMessage = "";
                return true;
            }
            else
            {
                // The limits are passed through FormatValue before they are added to the message.
                errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is "
                    + FormatValue(m_objArbInstSpec.MinSR) + "S/s - " +
                           FormatValue(m_objArbInstSpec.MaxSR) + "S/s";
                return false;
            }


        }
        /// <summary>
        /// True only for the ten AWG7000 models. It picks the 128-point and 3.2 GS/s defaults in
        /// SetDefaultValues.
        /// </summary>
        public bool IsIndy1OrShannon()
        {
            if (m_sInstrumentName == "AWG7102" || m_sInstrumentName == "AWG7101" || m_sInstrumentName == "AWG7122B" || m_sInstrumentName == "AWG7121B" || m_sInstrumentName == "AWG7052" || m_sInstrumentName == "AWG7051" || m_sInstrumentName == "AWG7061B" || m_sInstrumentName == "AWG7062B" || m_sInstrumentName == "AWG7122C" || m_sInstrumentName == "AWG7082C")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for the same ten AWG7000 models plus the AWG5000 family. Any name not listed,
        /// including the AWG710, AWG600, AWG500, AWG400 and AWG2000 models and the AFG models,
        /// gives false. IsFrequencyValid uses this to choose its fixed frequency window.
        /// </summary>
        public bool IsIndyShannon()
        {

            switch (m_sInstrumentName)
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

                    return true;


                case "AWG710":
                case "AWG710B":
                case "AWG615":
                case "AWG610":
                case "AWG510":
                case "AWG520":
                case "AWG420":
                case "AWG430":
                case "AWG2021":
                case "AWG2005":
                case "AFG310":
                case "AFG320":
                    return false;


            }
            return false;
        }

        /// <summary>
        /// True only for AWG7101, AWG7102, AWG7051 and AWG7052, a subset of IsIndy1OrShannon.
        /// </summary>
        public bool IsIndy1()
        {
            if (m_sInstrumentName == "AWG7102" || m_sInstrumentName == "AWG7101" || m_sInstrumentName == "AWG7052" || m_sInstrumentName == "AWG7051")
            {
                return true;
            }
            return false;
        }

    }




}
