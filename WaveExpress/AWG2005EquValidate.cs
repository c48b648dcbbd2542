namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class AWG2005EquValidate : EquValidateUtil
	{
		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public AWG2005EquValidate()
		{
			// The default rate equals the 20 MS/s upper limit checked below.
			m_dbSamplingRate = 2e7;
			m_nPoints = 1000;
		}
		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive, from 0.01 S/s up to 2e7 S/s.
			if(m_dbSamplingRate <= 2e7 && m_dbSamplingRate >= 0.01)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nRange supported by the instrument is 10mS/s - 20MS/s";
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
			// Accepts 16 to 65,536 points inclusive with no step rule.
			if(m_nPoints > 15 && m_nPoints <= 65536)
			{
				errMessage = "";
				return true;
			}
			
			else if(m_nPoints <16)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is 16 ";			
				return false;
			}
			else if(m_nPoints > 65536)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit 65,536";			
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
