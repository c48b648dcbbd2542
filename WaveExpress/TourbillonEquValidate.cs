using System;

namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class TourbillonEquValidate : EquValidateUtil
	{
		/// <summary>
		/// Holds the exact model name. IsRangeValid switches on it, so spelling and spacing must
		/// match the case labels.
		/// </summary>
		string m_sInstrumentSelection;
		
		/// <summary>
		/// Constructor to initialize the default member data values that are specific to the selected instrument
		/// </summary>
		public TourbillonEquValidate(string p_sInstSelected)
		{
			m_sInstrumentSelection = p_sInstSelected;

			try
			{	
				// If this lookup throws, the catch leaves the base defaults: 1 MS/s, 1000 points
				// and a range of 0.
				m_objInstSpec.GetTourbillonSpecForEquEditor(ref m_objTourbillonInstSpec,m_sInstrumentSelection);
				// The default rate is StepOne_SR, the same upper limit that IsSamplingRateValid
				// checks.
				m_dbSamplingRate = m_objTourbillonInstSpec.StepOne_SR;
				m_nPoints = 1000;
				// Range is the record length in seconds: 1000 points at 1e9 S/s gives 1 us. A
				// StepOne_SR of 0 gives infinity, not an exception.
				m_dbRange = m_nPoints / m_dbSamplingRate;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
			}
			
		}


		/// <summary>
		/// Function to validate the Range entered
		/// </summary>
		/// <param name="errMessage">Error message</param>
		/// <returns>true if the range is valid</returns>
		public override bool IsRangeValid(out string errMessage)
		{
					
			// Models not listed fall to the default and are accepted without a range check.
			switch(m_sInstrumentSelection)
			{
				case "AFG 3021":
				case "AFG 3021B":
				case "AFG 3022":
				case "AFG 3022B":
					if(m_dbRange > 0 || m_dbRange < 100)
					{
						errMessage="1203:\nInvalid Range  \n Range supported is 100s - 10us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}

				case "AFG 3101":
				case "AFG 3102":
					// Range is in seconds, and both limits are inclusive: 0.01 to 5e7.
					if(m_dbRange > 5e7 || m_dbRange < 0.01)
					{
						errMessage="1203:\nInvalid Range  \nRange supported is 100s - 50us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}
                    

				case "AFG 3251":
				case "AFG 3252":
					if(m_dbRange > 5e7 || m_dbRange < 0.01)
					{
						errMessage="1203:\nInvalid Range  \nRange supported is 100s - 50us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}

				case "MDO3012":
				case "MDO3014":
				case "MDO3022":
				case "MDO3024":
				case "MDO3032":
				case "MDO3034":
				case "MDO3052":
				case "MDO3054":
				case "MDO3102":
				case "MDO3104":
				case "MDO4024C":
				case "MDO4034C":
				case "MDO4054C":
				case "MDO4104C":
					// MDO models need at least 0.1 s; the upper limit is 5e7.
					if(m_dbRange > 5e7 || m_dbRange < 0.1)
					{
						errMessage="1203:\nInvalid Range  \nRange supported is 100s - 50us ";
						return false;
					}
					else 
					{
						errMessage = "";
						return true;
					}

				default:
					errMessage = "";
					return true;
			}
	
		}


		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// The lower limit is 1e-3 S/s. The error text shows only the maximum, for example
			// 2.5e9 as "2.5G".
			if(m_dbSamplingRate >= 1e-3 && m_dbSamplingRate <= m_objTourbillonInstSpec.StepOne_SR)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nSampling Rate supported by the instrument is " + FormatValue(m_objTourbillonInstSpec.StepOne_SR);
				return false;
			}
		}       



		/// <summary>
		/// Function to validate the total number of points entered
		/// </summary>
		/// <param name="errMessage">Error Message </param>
		/// <returns>true if the number of points is valid</returns>
		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{
			// Both spec limits are inclusive.
			if(m_nPoints >= m_objTourbillonInstSpec.MinPTS && m_nPoints <= m_objTourbillonInstSpec.StepTwo_MaxPTS)
			{
				errMessage = "";
				return true;
			}
			
			else if(m_nPoints < m_objTourbillonInstSpec.MinPTS)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is " + m_objTourbillonInstSpec.MinPTS;			
				return false;
			}
			else if(m_nPoints > m_objTourbillonInstSpec.StepTwo_MaxPTS)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit " + m_objTourbillonInstSpec.StepTwo_MaxPTS;			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
