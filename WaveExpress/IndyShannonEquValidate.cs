using System;

namespace WaveExpress
{
	/// <summary>
	/// This class has the implementation of the overridden functions
	/// </summary>
	public class IndyShannonEquValidate :EquValidateUtil
	{
		/// <summary>
		/// Holds the exact model name; the step-size switch below matches it character for
		/// character.
		/// </summary>
		string m_sInstrumentSelection;

		/// <summary>
		/// Constructor to intialize the default values for sampling rate and total number of points
		/// </summary>
		public IndyShannonEquValidate(string p_sInstSelected, bool p_bOption6Available)
		{
			m_sInstrumentSelection = p_sInstSelected;

			try
			{
				// Assigned before the lookup so the call sees the current option. If the lookup
				// throws, the base defaults remain.
				m_objInstSpec.option6Available = p_bOption6Available;
				m_objInstSpec.GetInstSpecForIndyShannon(ref m_objIndyShannonInstSpec,m_sInstrumentSelection);
				m_dbSamplingRate = m_objIndyShannonInstSpec.MaxSR;
				// Range is 64000 points at MaxSR; for example, 1e9 S/s gives 64 us.
				m_nPoints = 64000;
				m_dbRange = m_nPoints/m_dbSamplingRate;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
			}

		}

		/// <summary>
		/// Function to validate the Sampling rate set
		/// </summary>
		/// <param name="errMessage">Error Message</param>
		/// <returns>returns true if the sampling rate set is valid</returns>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive. The error text reports only MaxSR.
			if(m_dbSamplingRate >= m_objIndyShannonInstSpec.MinSR && m_dbSamplingRate <= m_objIndyShannonInstSpec.MaxSR)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage="1206:\nInvalid Sampling Rate \nSampling Rate supported by the instrument is " + FormatValue(m_objIndyShannonInstSpec.MaxSR);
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
			// The bounds are strict here. A count equal to MinPTS or MaxPTS skips the step checks
			// and is accepted by the final return.
			if(m_nPoints > m_objIndyShannonInstSpec.MinPTS && m_nPoints < m_objIndyShannonInstSpec.MaxPTS)
			{
				switch(m_sInstrumentSelection)
				{
					// These four models need multiples of 64, so 64000 passes and 64004 fails. The
					// B and C models below need multiples of 4.
					case "AWG7101":
					case "AWG7102":
					case "AWG7051":
					case "AWG7052":
						
						if(m_nPoints % 64 != 0)
						{
							errMessage = "1224:\nTotal Points not a multiple of 64\n";			
							return false;
						}
						else
						{
							errMessage="";
							return true;
						}

					case "AWG7121B":
					case "AWG7122B":
					case "AWG7122C":
					case "AWG7061B":
					case "AWG7062B":
					case "AWG7082C":
						if(m_nPoints % 4 != 0)
						{
							errMessage = "1224:\nTotal Points not a multiple of 4";			
							return false;
						}
						else
						{
							errMessage="";
							return true;
						}
					
					// AWG5000 models have no step rule. Unlisted models break out of the switch
					// and are accepted at the end.
					case "AWG5012":
					case "AWG5014":
					case "AWG5002":
					case "AWG5004":
					case "AWG5012B":
					case "AWG5014B":
					case "AWG5002B":
					case "AWG5004B":
					case "AWG5012C":
					case "AWG5014C":
					case "AWG5002C":
						errMessage="";
						return true;

					default:
						break;

				}
				
			}
			else if(m_nPoints < m_objIndyShannonInstSpec.MinPTS)
			{
				errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is" + m_objIndyShannonInstSpec.MinPTS.ToString();			
				return false;
			}
			else if(m_nPoints > m_objIndyShannonInstSpec.MaxPTS)
			{
				errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit" + m_objIndyShannonInstSpec.MaxPTS.ToString();	
				return false;
			}
			errMessage="";
			return true;
		}
	}
}
