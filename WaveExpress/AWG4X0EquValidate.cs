namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class AWG4X0EquValidate : EquValidateUtil
	{
		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public AWG4X0EquValidate()
		{
			// The default rate equals the 200 MS/s upper limit checked below.
			m_dbSamplingRate = 2e8;
			m_nPoints = 1000;
		}
		
		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// This model's lower limit is 10 kS/s, not the 50 kS/s used by the AWG5X0 to AWG710B
			// checks.
			if(m_dbSamplingRate <= 2e8 && m_dbSamplingRate >= 10e3)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10KS/s - 200MS/s";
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
			// Accepts 64 to 16,200,000 points inclusive with no step rule. The long is compared
			// with the double 16.2e6, which is exact.
			if(m_nPoints > 63 && m_nPoints <= 16.2e6)
			{
				errMessage = "";
				return true;
			}
			else if(m_nPoints <64)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 64 ";			
				return false;
			}
			else if(m_nPoints > 16.2e6)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 16,200,000";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
