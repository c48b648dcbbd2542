/*
 * Checks waveform settings against limits looked up for a chosen instrument model. The constructor
 * fetches that model's spec, starts from its maximum sampling rate and 64000 points, and derives
 * the time range from them. The two overrides test the rate and point count against the spec,
 * returning a pass flag and a coded error message.
 */
using System;

namespace WaveExpress
{
	public class IndyShannonEquValidate : EquValidateUtil
	{
		private string m_sInstrumentSelection;
		public IndyShannonEquValidate(string p_sInstSelected, bool p_bOption6Available)
		{
			m_sInstrumentSelection = p_sInstSelected;
			try
			{
				m_objInstSpec.option6Available = p_bOption6Available;
				m_objInstSpec.GetInstSpecForIndyShannon(ref m_objIndyShannonInstSpec, m_sInstrumentSelection);
				m_dbSamplingRate = m_objIndyShannonInstSpec.MaxSR;
				m_nPoints = 64000L;
				// The range is points divided by rate, so at 1e9 samples per second the 64000
				// points span 64 microseconds.
				m_dbRange = m_nPoints / m_dbSamplingRate;
			}
			catch(Exception e)
			{
				// A failure is only traced, so the object is still built with whatever fields were
				// set before the throw.
				System.Diagnostics.Trace.WriteLine(e.Message);
			}
		}

		public override bool IsSamplingRateValid(out string errMessage)
		{
			// Both limits are inclusive here.
			if (m_dbSamplingRate >= m_objIndyShannonInstSpec.MinSR && m_dbSamplingRate <= m_objIndyShannonInstSpec.MaxSR)
			{
				errMessage = "";
				return true;
			}
			else
			{
				errMessage = "1206:\nInvalid Sampling Rate \nSampling Rate supported by the instrument is " + FormatValue(m_objIndyShannonInstSpec.MaxSR);
				return false;
			}
		}

		public override bool IsTotalNumberOfPointsValid(out string errMessage)
		{
			// Both limits are exclusive here, so a count equal to MinPTS or MaxPTS matches neither
			// branch below and passes at the final return.
			if (m_nPoints > m_objIndyShannonInstSpec.MinPTS && m_nPoints < m_objIndyShannonInstSpec.MaxPTS)
			{
				// A model missing from every case leaves the switch and also passes at the final
				// return; 64000 is 1000 times 64, so it passes the first group.
				switch(m_sInstrumentSelection)
				{
					case "AWG7101":
					case "AWG7102":
					case "AWG7051":
					case "AWG7052":
						if (m_nPoints % 64L == 0L)
						{
							errMessage = "";
							return true;
						}
						else
						{
							errMessage = "1224:\nTotal Points not a multiple of 64\n";
							return false;
						}

					case "AWG7121B":
					case "AWG7122B":
					case "AWG7122C":
					case "AWG7061B":
					case "AWG7062B":
					case "AWG7082C":
						if (m_nPoints % 4L == 0L)
						{
							errMessage = "";
							return true;
						}
						else
						{
							errMessage = "1224:\nTotal Points not a multiple of 4";
							return false;
						}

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
						errMessage = "";
						return true;
				}
			}
			else 
			{
				if (m_nPoints < m_objIndyShannonInstSpec.MinPTS)
				{
					errMessage = "1240:\nTotal number of points :" + m_nPoints.ToString() + "\nMinimum number of points required is" + m_objIndyShannonInstSpec.MinPTS.ToString();
					return false;
				}
				else if (m_nPoints > m_objIndyShannonInstSpec.MaxPTS)
				{
					errMessage = "1222:\nTotal number of points exceeds the maximum memory limit of the instrument+\n Maximum memory limit" + m_objIndyShannonInstSpec.MaxPTS.ToString();
					return false;
				}
			}
			errMessage = "";
			return true;
		}
	} // End of class
}
