namespace WaveExpress
{
	public class AWG610EquValidate : EquValidateUtil
	{
		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public AWG610EquValidate()
		{
			// The default rate equals the 2.6 GS/s upper limit checked below.
			m_dbSamplingRate = 2.6e9;
			m_nPoints = 1000;
		}
		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive: 50 kS/s to 2.6 GS/s.
			if(m_dbSamplingRate <= 2.6e9 && m_dbSamplingRate >= 50e3)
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
			// Accepts 512 to 8,100,032 points inclusive, in multiples of 8. The upper bound is
			// itself 8 x 1,012,504, so it passes the step test.
			if(m_nPoints > 511 && m_nPoints < 8100033)
			{
				if(m_nPoints%8 == 0)
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1226:\nTotal Points not a multiple of 8 \nFor AWG610 total points should be a multiple of 8";			
					return false;
				}
			}
			else if(m_nPoints <512)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required for AWG 610 is 5120 ";			
				return false;
			}
			else if(m_nPoints > 8100032)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 8,100,032";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
