namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class AWG5X0EquValidate : EquValidateUtil
	{
		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public AWG5X0EquValidate()
		{
			// The default rate equals the 1 GS/s upper limit checked below.
			m_dbSamplingRate = 1.0e9;
			m_nPoints = 1000;
		}

		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive: 50 kS/s to 1 GS/s.
			if(m_dbSamplingRate <= 1.0e9 && m_dbSamplingRate >= 50e3)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nRange supported by the instrument is 50KS/s - 1GS/s";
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
			// Accepts 256 to 4,194,048 points inclusive, in multiples of 4. The upper bound is 4 x
			// 1,048,512, so it passes the step test.
			if(m_nPoints > 255 && m_nPoints < 4194049)
			{
				if(m_nPoints%4 == 0)
				{
					errMessage = "";
					return true;
				}
				else
				{
					errMessage = "1224:\nTotal Points not a multiple of 4 \nTotal number of points should be a multiple of 4";			
					return false;
				}
			}
			else if(m_nPoints <256)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 256 ";			
				return false;
			}
			else if(m_nPoints > 4194048)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 4,194,048";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
