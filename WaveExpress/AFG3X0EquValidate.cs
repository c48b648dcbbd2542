namespace WaveExpress
{
	public class AFG3X0EquValidate : EquValidateUtil
	{

		/// <summary>
		/// Constructor to initialize the default member data values that are specific to AFG3X0
		/// </summary>
		public AFG3X0EquValidate()
		{
			// The default rate equals the 16 MS/s upper limit checked below.
			m_dbSamplingRate = 1.6e7;
			m_nPoints = 1000;
		}

		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive, from 0.01 S/s up to 1.6e7 S/s.
			if(m_dbSamplingRate <= 1.6e7 && m_dbSamplingRate >= 0.01)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10mS/s - 16MS/s";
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
			// Accepts 10 to 16,384 points inclusive with no step rule.
			if(m_nPoints > 9 && m_nPoints <= 16384)
			{
				errMessage = "";
				return true;
			}
			
			else if(m_nPoints <10)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 10 ";			
				return false;
			}
			else if(m_nPoints > 16384)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 16,384";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
