namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class AWG2021EquValidate :EquValidateUtil
	{
		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public AWG2021EquValidate()
		{
			// The default rate equals the 250 MS/s upper limit checked below.
			m_dbSamplingRate = 2.5e8;
			m_nPoints = 1000;
		}
		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive: 10 S/s to 250 MS/s.
			if(m_dbSamplingRate <= 2.5e8 && m_dbSamplingRate >= 10)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10S/s - 250MS/s";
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
			// Accepts 64 to 262,144 points inclusive, in multiples of 8. For example, 1000 passes
			// and 1004 fails with 1226.
			if(m_nPoints > 63 && m_nPoints <= 262144)
			{
				if(m_nPoints%8 == 0)
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = " 1226:\nTotal Points not a multiple of 8\nFor AWG2021 total number of points should be a multiple of 8";			
					return false;
				}
			}
			else if(m_nPoints <64)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 64 ";			
				return false;
			}
			else if(m_nPoints > 262144)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 262,144";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
