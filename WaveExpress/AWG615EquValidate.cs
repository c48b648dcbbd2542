namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class AWG615EquValidate : EquValidateUtil
	{
		
		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public AWG615EquValidate()
		{
			// The default rate equals the 2.7e9 upper limit checked below.
			m_dbSamplingRate = 2.7e9;
			m_nPoints = 1000;
		}
		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive: 50e3 to 2.7e9 S/s.
			if(m_dbSamplingRate <= 2.7e9 && m_dbSamplingRate >= 50e3)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 2.6GS/s";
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
			// Accepts 960 to 64,800,000 points inclusive, in multiples of 4. For example, 1000
			// passes and 1001 fails with 1224.
			if(m_nPoints > 959 && m_nPoints < 64800001)
			{
				if(m_nPoints%4 == 0)
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4 \nFor AWG615 total points should be a multiple of 4";			
					return false;
				}
			}
			else if(m_nPoints <960)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 960 ";			
				return false;
			}
			else if(m_nPoints > 64800000)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 64,800,000";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
