using System;

namespace WaveExpress
{
    /// <summary>
    /// <para> Name: TourbillonValidateUtil</para>
    /// <para> Description: Utility class which derives from the ValidateUtil class. </para>
    /// <para> This class holds the instrument parameters for the models specific to the Tourbillon Instruments </para>
    /// <para> This class caontains methods to validate the user entered values for the parameters of the waveform. Parameters are validated against the instrument paramters  </para>
    /// <para> This class also checks if the user has entered a proper value for the parameter and informs the user If some error was made while entering the values for the inputs or choosing the inputs </para>
    /// <para> This class also identifies incomaptible parameter values that cannot be met simulataneously </para>
    /// <para> For e.g. If a waveform has 1000 points and 1000 cycotes, then it is clear that no single instrument can generate such components. Then an error is shown to the user </para>
    /// <para> When the desired user specifications are found to be beyond the limits of the instruments, an error is shown to the user </para>
    /// </summary>
    public class TourbillonValidateUtil : ValidateUtil
    {
        /// <summary>
        /// Constructor method to create an instance of the TourbillonValidateUtil Class
        /// </summary>
        public TourbillonValidateUtil(String p_sFun, String p_sInstName)
        {
            m_sSelFunction = p_sFun;
            m_sInstrumentName = p_sInstName;
            // This marks the object as belonging to the Tourbillon family.
            IsTourbillon = true;
            // The spec must be loaded before SetDefaultValues runs, because the defaults read
            // MaxAMP and the sampling rates from it.
            m_objInstSpec.GetInstSpecForTourbillon(ref m_objTourbillonInstSpec, m_sInstrumentName);
            SetDefaultValues();
        }

        /// <summary>
        /// Function to check if the user selcted valid values for the amplitude parameter and to update the status as well
        /// </summary>
        /// <param name="errMessage"> Error message instace </param>
        /// <returns> bool </returns>
        public override bool IsAmplitudeValid(out string errMessage)
        {
            // Both ends of the range are inclusive, so an amplitude exactly equal to MinAMP or
            // MaxAMP is accepted.
            if (m_nAmplitude > m_objTourbillonInstSpec.MaxAMP || m_nAmplitude < m_objTourbillonInstSpec.MinAMP)
            {
                errMessage = "1203:\nInvalid Amplitude  \nVoltage range supported is " + m_objTourbillonInstSpec.MinAMP + "V - " + m_objTourbillonInstSpec.MaxAMP + "V ";
                return false;
            }
            errMessage = "";
            return true;
        }

        /// <summary>
        /// Function to check if the user selcted valid values for the Offset parameter and to update the status as welln function
        /// </summary>
        /// <param name="errMessage"> Error message instace </param>
        /// <returns> bool </returns>
        public override bool IsOffsetValid(out string errMessage)
        {
            if (m_nOffset < m_objTourbillonInstSpec.MinOFFSET || m_nOffset > m_objTourbillonInstSpec.MaxOFFSET)
            {
                // The message lists the maximum offset first and then the minimum.
                errMessage = "1204:\nInvalid Offset" + "\nRange +" + m_objTourbillonInstSpec.MaxOFFSET +" to " + m_objTourbillonInstSpec.MinOFFSET;
                return false;
            }
            errMessage = "";
            return true;
        }

        /// <summary>
        /// Function to set default values for the Tourbillon instruments
        /// </summary>
        public override void SetDefaultValues()
        {
            // The default frequency is one thousandth of the StepTwo sampling rate, so the value
            // scales with each model's spec.
            m_dbFrequency = m_objTourbillonInstSpec.StepTwo_SR / 1000;
            m_nAmplitude = m_objTourbillonInstSpec.MaxAMP;
            m_nOffset = 0;
            // The default voltage window is centred on zero and spans the full maximum amplitude,
            // for example -5 V to +5 V when MaxAMP is 10.
            m_nMinVoltage = - m_objTourbillonInstSpec.MaxAMP/ 2;
            m_nMaxVoltage = m_objTourbillonInstSpec.MaxAMP/ 2 ;
            m_cPrev = '0';
            m_nPhase = 0;
            m_nPointsPerCycle = 100;
            // Periodic shapes start with 10 cycles, giving 100 points per cycle from the 1000
            // default points. All other functions start with a single cycle.
            if (m_sSelFunction == "Sine" || m_sSelFunction == "Triangle" || m_sSelFunction == "Square" || m_sSelFunction == "Pulse")
            {
                m_nCycles = 10;
            }
            else
            {
                m_nCycles = 1;
            }
            m_nTotalPoints = 1000;
            m_dbSamplingRate = m_objTourbillonInstSpec.StepOne_SR;
            m_dbDampFactor = 5;
            m_nNumOfZeroCrossings = 10;
            m_nDelay = 0;
            // This depends on m_nTotalPoints and m_dbSamplingRate, which are assigned just above,
            // so those two lines must stay before it.
            m_nTimeDelay = (m_nTotalPoints / m_dbSamplingRate) * m_nCycles;
            m_nPulseWidth = 10;
            m_dbDutyCycle = 50;
            m_dbDuration = m_nTotalPoints / m_dbSamplingRate;
            // Tone spacing is the sampling rate divided by the point count. At 1000 points, a 1
            // GS/s rate would give 1 MHz.
            m_dbToneSpacing = m_dbSamplingRate / m_nTotalPoints;
            m_dbStartFrequency = 1000000;
            m_dbEndFrequency = 5000000;
            m_nRiseTime = 0;
            m_nFallTime = 0;
            // The casts force floating-point division; plain integer division of 3 by 10000000
            // would give 0. The result is 0.3 microseconds.
            m_dbHalfWidth = (double)3/(double)10000000;
        }

        /// <summary>
        /// Function to check if the user specified valid values for the number of points parameter
        /// </summary>
        /// <param name="errMessage"> Error Message instance </param>
        /// <param name="Data"> string </param>
        /// <returns> bool </returns>
        public override bool IsNumberOfPointsValid(out string errMessage, out string Data)
        {
            // Recomputes the point count before checking it, so the result reflects the current
            // cycle and per-cycle settings rather than a stale total.
            CalculateTotalPoints();
            // A total below MinPTS, other than zero, passes none of the tests and falls through
            // to the final failure, whose empty Data blocks it, since these models are not padded.
            if (m_nTotalPoints >= m_objTourbillonInstSpec.MinPTS && m_nTotalPoints <= m_objTourbillonInstSpec.StepTwo_MaxPTS)
            {
                errMessage = "";
                Data = "";
                return true;

            }//Check if points entered is greater than maximum points
            else if (m_nTotalPoints > m_objTourbillonInstSpec.StepTwo_MaxPTS)
            {
                errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument";
                // Data tells the caller which way the count failed ("greater" or "zero"); it is
                // empty when the method returns true or the count is below the minimum.
                Data = "greater";
                return false;
            }
            else if (m_nTotalPoints == 0)
            {
                errMessage = GetErrMsgForZeroTotalPoints();
                Data = "zero";
                return false;
            }
            errMessage = "Total Points : " + m_nTotalPoints.ToString() + "\n  Min number of points required is " + m_objTourbillonInstSpec.MinPTS;
            Data = "";
            return false;
        }

        /// <summary>
        /// Function to check if the user selcted valid values for the frequency parameter and to update the status accordingly 
        /// </summary>
        /// <param name="errMessage"> Error message instace </param>
        /// <returns> bool </returns>
        public override bool IsFrequencyValid(out string errMessage)
        {
            
            // Only the listed model names are range-checked; any other instrument name falls
            // through to the final return and every frequency is accepted.
            switch (m_sInstrumentName)
            {
                case "AFG3021":
                case "AFG3021B"://Maximum Frequency of AFG3021B is 12.5MHz 
                case "AFG3022":
                case "AFG3022B":
                    // The lower limit of 1E-03 is 1 mHz; the upper limit here is 12.5 MHz,
                    // matching the message text.
                    if (m_dbFrequency > 12500000 || m_dbFrequency < 1E-03)
                    {
                        errMessage = "1240:\nInvalid Frequency  \nFrequency range supported is 1mHz - 12.5MHz ";
                        return false;
                    }
                    errMessage = "";
                    return true;

                case "AFG3011"://Maximum Frequency of AFG3011 is 5MHz 
                    if (m_dbFrequency > 5000000 || m_dbFrequency < 1E-03)
                    {
                        errMessage = "1240:\nInvalid Frequency  \nFrequency range supported is 1mHz - 5MHz ";
                        return false;
                    }
                    errMessage = "";
                    return true;

                case "AFG3101":
                case "AFG3102"://Maximum Frequency of AFG3101 and AFG3102 is 50MHz 
                    if (m_dbFrequency > 50000000 || m_dbFrequency < 1E-03)
                    {
                        errMessage = "1240:\nInvalid Frequency  \nFrequency range supported is 1mHz - 50MHz ";
                        return false;
                    }
                    errMessage = "";
                    return true;

                case "AFG3251":
                case "AFG3252"://Maximum Frequency of AFG3251 and AFG3252 is 120MHz 
                    if (m_dbFrequency > 120000000 || m_dbFrequency < 1E-03)
                    {
                        errMessage = "1240:\nInvalid Frequency  \nFrequency range supported is 1mHz - 120MHz ";
                        return false;
                    }
                    errMessage = "";
                    return true;
            }
            errMessage = "";
            return true;
        }

        /// <summary>
        /// Function to set the values for the cycles paramter
        /// </summary>
        /// <param name="p_sCycleValue"> string value entered by the user for the cycles</param>
        /// <param name="errMessage"> Error sMsg instance </param>
        /// <returns> bool </returns>
        public override bool SetCycleValue(string p_sCycleValue, out string errMessage)
        {
            string sCycles = p_sCycleValue;
            try
            {
                if (sCycles.Length == 0)
                {
                    errMessage = "1201:\nenter a value";
                    return false;
                }
                // A non-numeric or out-of-range string throws here and is turned into error 1202
                // by the catch below. m_nCycles is assigned before the range checks, so a rejected
                // value stays stored.
                m_nCycles = Convert.ToInt64(sCycles);
                // Zero cycles is refused because later steps divide the total points by the cycle
                // count.
                if (m_nCycles == 0)
                {
                    errMessage = "1201:\nenter a value";
                    return false;
                }
                // Requires at least two points per cycle. With the default 1000 total points, up
                // to 500 cycles pass and 501 fails.
                if (m_nCycles > m_nTotalPoints / 2)
                {
                    errMessage = "1237:\n For the given Cycles, total points too less to generate a good waveform";
                    return false;
                }
                // The same two-points-per-cycle rule is applied against the instrument's largest
                // memory, so a cycle count is rejected even if the total points are later raised.
                if (m_nCycles > m_objTourbillonInstSpec.StepTwo_MaxPTS / 2)
                {
                    errMessage = "1237:\n For the given Cycles, total points too less to generate a good waveform";
                    return false;
                }
            }
            catch (Exception)
            {
                errMessage = "1202:\nInvalid Value";
                return false;
            }//end of catch
            errMessage = "";
            return true;
        }

        /// <summary>
        /// Function to check if the points per cycle is valid or not based on other parameters set by the user
        /// </summary>
        /// <param name="errMessage"> Error message isntance </param>
        /// <returns> Specifies if true or false </returns>
        public override bool IsPointsPerCycleValid(out string errMessage)
        {
            switch (m_sSelFunction)
            {
                case "Sine":
                case "Triangle":
                    // Integer division truncates: 1000 points over 3 cycles gives 333 points per
                    // cycle, and the remainder is dropped.
                    m_nPointsPerCycle = m_nTotalPoints / m_nCycles;
                    if (m_nPointsPerCycle < 2)
                    {
                        errMessage = "1211:\nPointsPerCycle = TotalPoints/Cycles\nnumber of points per cycle less than 2\nchange cycles or total points";
                        return false;
                    }
                    errMessage = "";
                    return true;
                case "Square":
                case "Pulse":
                case "Sinc":
                case "Exponential Decay":
                case "Exponential Rise":
                case "Lorentz":
                    // These shapes need at least 10 points per cycle instead of 2; any function
                    // not listed is accepted without a check.
                    m_nPointsPerCycle = m_nTotalPoints / m_nCycles;
                    if (m_nPointsPerCycle < 10)
                    {
                        errMessage = "1211:\nPointsPerCycle = TotalPoints/Cycles\nnumber of points per cycle less than 10\nchange cycles or total points";
                        return false;
                    }
                    errMessage = "";
                    return true;
            }//end of switch for function selected
            errMessage = "";
            return true;
        }

    }
}
