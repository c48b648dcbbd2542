namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class AWG710EquValidate : EquValidateUtil
	{

		/// <summary>
		/// Constructor to initialize the default member data values that are specific to AWG 710
		/// </summary>
		public AWG710EquValidate()
		{
			// Same values as the base defaults; 1 MS/s lies inside this model's range of 50 kS/s
			// to 4 GS/s.
			m_dbSamplingRate = 1e6;
			m_nPoints = 1000;
		}

		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			if(m_dbSamplingRate <= 4e9 && m_dbSamplingRate >= 50e3)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 4GS/s";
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
			// Accepts 960 to 32,400,000 points inclusive, in multiples of 4. For example, 1000
			// passes and 1002 fails with 1224.
			if(m_nPoints > 959 && m_nPoints < 32400001)
			{
				if(m_nPoints%4 == 0)
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4 \nFor AWG710 total number of points should be a multiple of 4";			
					return false;
				}
			}
			else if(m_nPoints <960)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required for AWG 710 is 960 ";			
				return false;
			}
			else if(m_nPoints > 32400000)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument\n Maximum memory limit 32,400,000";			
				return false;
			}
			// No long value reaches this line; the return satisfies the compiler.
			errMessage="";
			return true;
		}

	}
}
