/*
 * Validates the waveform settings chosen for an AWG or AFG instrument against that model's limits,
 * and derives sampling rate, points per cycle and total points from them. The constructor loads a
 * per-model arbitrary-waveform spec into m_objArbInstSpec and seeds defaults. The Is…Valid methods
 * and SetCycleValue then read and sometimes rewrite shared fields such as frequency, cycles,
 * points per cycle and total points. Each check reports its outcome as a bool plus a numbered
 * error text, or an informational text on success. Because the checks rewrite fields that later
 * checks read, the order in which a caller runs them changes the result.
 */
using System;
using System.Diagnostics;

namespace WaveExpress 
{
	/// <summary>
	/// Most checks switch on the exact model string, so a model missing from a case list falls to
	/// the default branch, which usually accepts the value.
	/// </summary>
	public class AWGAFGValidateUtil : ValidateUtil
	{

		/// <summary>
		/// The model name must be stored before the spec lookup, and the option flag passed before
		/// it, because the lookup reads both; SetDefaultValues comes last since it reads the filled
		/// spec.
		/// </summary>
		public AWGAFGValidateUtil(string p_sFun,string p_sInstName, bool p_bOption6Available) 
		{
			 m_sSelFunction = p_sFun;
			 m_sInstrumentName = p_sInstName;
			 m_objInstSpec.SetOption06(p_bOption6Available);
			 // m_objArbInstSpec is passed by ref so the lookup can fill it with MinSR, MaxSR,
			 // MinPTS, MaxPTS, MinAMP, MaxAMP and the offset limits that every later check reads.
			 m_objInstSpec.GetInstSpecForArb(ref m_objArbInstSpec,m_sInstrumentName);
			SetDefaultValues();
		}

		/// <summary>
		/// AWG models get a fixed window from the spec; AFG models get a limit that shrinks as the
		/// offset grows; any other name is accepted.
		/// </summary>
		public override bool IsAmplitudeValid(out string errMessage) 
		{
			//Offset and amplitude are interrelated for the AFG models:
			//amplitude depends on offset as well as max/min
			int nAfgHighLowLimit = 5;
			switch (m_sInstrumentName)
			{
					
				case "AWG710":	
				case "AWG710B":
				case "AWG615":
				case "AWG610":	
				case "AWG510":	
				case "AWG520":
				case "AWG420":
				case "AWG430":
				case "AWG2021":
				case "AWG2005":
				case "AWG7101":
				case "AWG7102":
				case "AWG7051":		
				case "AWG7052":
				case "AWG7121B":
				case "AWG7122B":
				case "AWG7061B":
				case "AWG7062B":
				case "AWG7122C":
				case "AWG7082C":
				case "AWG5012":
				case "AWG5014":
				case "AWG5002":
				case "AWG5004":
				case "AWG5012B":
				case "AWG5014B":
				case "AWG5002B":
				case "AWG5004B":
				case "AWG5014C":
				case "AWG5012C":
				case "AWG5002C":
					if (m_nAmplitude > m_objArbInstSpec.MaxAMP || m_nAmplitude < m_objArbInstSpec.MinAMP)
					{
						errMessage = "1203:\nInvalid Amplitude  \nVoltage range supported is " +m_objArbInstSpec.MinAMP + "V - " + m_objArbInstSpec.MaxAMP + "V ";
						return false;
					}
					else
					{
						errMessage = "";
						return true;
						
					}
				case "AFG310":
				case "AFG320":
					// Example: with offset -1.5 the limit is 2*(5-1.5)=7, so amplitude 7 passes
					// and 7.1 fails with code 1246; at offset 5 or beyond, every positive
					// amplitude fails.
					if (m_nAmplitude <= 2 * (nAfgHighLowLimit - Math.Abs(m_nOffset)))
					{
						errMessage = "";
						return true;
					}
					else
					{
						errMessage = "1246:\nInvalid Amplitude  \nVoltage range supported is Vamp<= 2(|Vmax|-|Voffset|)";
						return false;
						
					}
				default:
					errMessage = "";
					return true;
				}

		}

		/// <summary>
		/// The inverse of the amplitude rule: for AFG models the allowed offset depends on the
		/// amplitude already stored, so both fields must be set before either check is trusted.
		/// </summary>
		public override bool IsOffsetValid(out string errMessage)
		{

			//Offset and amplitude are interrelated for the AFG models:
			//the allowed offset depends on the amplitude
			int nAfgHighLowLimit = 5;
			switch (m_sInstrumentName)
			{
					
				case "AWG710":
				case "AWG710B":
				case "AWG615":
				case "AWG610":	
				case "AWG510":	
				case "AWG520":
				case "AWG420":
				case "AWG430":
				case "AWG2021":
				case "AWG2005":
				case "AWG7101":
				case "AWG7102":
				case "AWG7051":			
				case "AWG7052":
				case "AWG7121B":
				case "AWG7122B":
				case "AWG7061B":
				case "AWG7062B":
				case "AWG7122C":
				case "AWG7082C":
				case "AWG5012":
				case "AWG5014":
				case "AWG5002":
				case "AWG5004":
				case "AWG5012B":
				case "AWG5014B":
				case "AWG5002B":
				case "AWG5004B":
				case "AWG5014C":
				case "AWG5012C":
				case "AWG5002C":
					if (m_nOffset < m_objArbInstSpec.MinOFFSET || m_nOffset > m_objArbInstSpec.MaxOFFSET)
					{
						errMessage = "1204:\nInvalid Offset\nRange +" + m_objArbInstSpec.MaxOFFSET + " to " + m_objArbInstSpec.MinOFFSET;
						return false;
					}
					else
					{
						errMessage = "";
						return true;
					}
				
				case "AFG310":
				case "AFG320":
					// Amplitudes from 0.505 up use the amplitude-dependent window; smaller ones
					// use the fixed ±0.75 window below.
					if (m_nAmplitude >= 0.505)
					{
						// Example: amplitude 2 allows |offset| up to 5-2/2=4, so offset -4 passes
						// and 4.2 fails with code 1248.
						if (Math.Abs(m_nOffset) <= (nAfgHighLowLimit - (m_nAmplitude)/2) )
						{
							errMessage = "";
							return true;
						}
						else
						{
							errMessage = "1248:\nInvalid Offset  \nRange supported is |Voffset|<= |Vmax|- Vamp/2";
							return false;
							
						}
					}
					else
					{
						// For amplitude 0.3, offsets -0.75 and 0.75 pass and 0.8 fails with code
						// 1247.
						if (m_nOffset < -0.75 || m_nOffset > 0.75)
						{
							errMessage = "1247:\nInvalid Offset  \nRange supported is -0.75V to +0.75V ";
							return false;
						}
						else
						{
							errMessage = "";
							return true;
						}
						
					}
				default:
					errMessage = "";
					return true;
			}

		}		

		/// <summary>
		/// Besides checking the frequency, the basic-mode path picks the sampling rate and points
		/// per cycle and recomputes total points, so it must run before the points checks that read
		/// those fields.
		/// </summary>
		public override bool IsFrequencyValid(out string errMessage) 
		{
            try
            {
                if (IsIndyShannon())
                {
                    // For the models IsIndyShannon lists, only a band is checked: frequency must
                    // lie between MaxSR/20000 and MaxSR/10; with MaxSR 1e9 that is 5e4 to 1e8.
                    // Nothing is derived here.
                    if (m_dbFrequency > m_objArbInstSpec.MaxSR / 10 || m_dbFrequency < m_objArbInstSpec.MaxSR / 2 / (10 * 1000))
                    {
                        errMessage = "1205:\nInstrument cannot generate this frequency \n Refer Help" ;
                        return false;
                    }
                    else
                    {
                        errMessage = " ";
                        return true;
                    }
                }
                // Basic mode fixes 100 points per cycle where it can and otherwise runs at MaxSR
                // or MinSR with the points count that follows.
                if (m_bBasicMode)// basic mode setting
                {
                    // Above MaxSR/100 even the top rate yields fewer than 100 points per cycle, so
                    // the rate is pinned at MaxSR and points per cycle falls out of
                    // MaxSR/frequency.
                    if (m_dbFrequency > m_objArbInstSpec.MaxSR / 100)// set frquency is > 100 pts
                    {
                        m_dbSamplingRate = m_objArbInstSpec.MaxSR;
                        // Example: MaxSR 1e9 and frequency 2e7 give 50 points; frequency 3e8 gives
                        // 3.3333, rounded to four decimals.
                        m_nPointsPerCycle = Math.Round((m_objArbInstSpec.MaxSR / m_dbFrequency), 4);
                        // Under 10 points, Sine and Triangle still pass with at least 2 points,
                        // Square and Pulse fail; any other function leaves the switch and reaches
                        // the final true below.
                        if (m_nPointsPerCycle < 10)// pts per cycle < 10
                        {
                            switch (m_sSelFunction)
                            {
                                case "Sine":
                                case "Triangle":
                                    if (m_nPointsPerCycle < 2)
                                    {
                                        errMessage = "1205:\nInstrument cannot generate this frequency \nRefer Help";
                                        return false;
                                    }
                                    else
                                    {
                                        errMessage = "\nPoints per cycle   : " + m_nPointsPerCycle.ToString() +
                                                     "\n\nSampling Rate     : " + m_objArbInstSpec.MaxSR + "G\n";
                                        return true;

                                    }
                                case "Square":
                                case "Pulse":
                                    errMessage = "1205:\nInstrument cannot generate this frequency \n Refer Help";
                                    return false;
                            }
                        }
                        else
                        {
                            errMessage = "\nPoints per cycle   : " + m_nPointsPerCycle.ToString() +
                                         "\n\nSampling Rate     : " + m_objArbInstSpec.MaxSR + "G\n";

                            m_dbSamplingRate = m_objArbInstSpec.MaxSR;
                            // Adding 0.5 before Floor rounds to the nearest whole point: 50 points
                            // × 10 cycles gives 500, and 33.3333 × 3 = 99.9999 gives 100.
                            m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
                            return true;
                        }

                    }
                    else
                    {
                        // In this band exactly 100 points per cycle fit, so the sampling rate
                        // follows the frequency: frequency 1e5 gives sampling rate 1e7 and 100 ×
                        // cycles total points.
                        if (m_dbFrequency >= m_objArbInstSpec.MinSR / 100 && m_dbFrequency <= m_objArbInstSpec.MaxSR / 100)
                        {
                            m_dbSamplingRate = 100 * m_dbFrequency;
                            errMessage = "\nSampling Rate     : " + m_dbSamplingRate.ToString() +
                                         "\n\nPoints per cycle   : 100\n";
                            m_nPointsPerCycle = 100;
                            m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
                            return true;
                        }
                        else if (m_dbFrequency < m_objArbInstSpec.MinSR / 100)
                        {
                            // Below MinSR/100 the rate cannot drop further, so it stays at MinSR
                            // and each cycle needs MinSR/frequency points, which must not exceed
                            // the memory limit MaxPTS.
                            m_dbSamplingRate = m_objArbInstSpec.MinSR;
                            m_nPointsPerCycle = Math.Round((m_objArbInstSpec.MinSR / m_dbFrequency), 4);
                            if (m_nPointsPerCycle > m_objArbInstSpec.MaxPTS)
                            {
                                errMessage = "1205:\nInstrument cannot generate this frequency";
                                return false;
                            }
                            else
                            {
                                errMessage = "\nPoints per cycle   :  " + m_nPointsPerCycle.ToString() +
                                             "\n\nSampling Rate     :  " + m_objArbInstSpec.MinSR + "KHz\n";
                                m_nTotalPoints = (long)Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5);
                                return true;
                            }
                        }
                    }


                }
                else// advance mode
                {
                    // Advanced mode derives nothing; it accepts frequencies from MinSR/MaxPTS, one
                    // cycle filling all memory at the lowest rate, up to MaxSR/2.
                    if (m_dbFrequency >= (m_objArbInstSpec.MinSR / m_objArbInstSpec.MaxPTS) && m_dbFrequency <= m_objArbInstSpec.MaxSR / 2)
                    {
                        errMessage = " ";
                        return true;
                    }
                    else
                    {
                        errMessage = "1205:\nInstrument cannot generate this frequency \n Refer Help";
                        return false;
                    }
                }
            }
            catch
            {
                // Any exception raised above is only traced; control then reaches the accepting
                // return below.
                Trace.WriteLine("exception in is frequency valid ");
            }
            errMessage = " ";
            return true;
		}

		/// <summary>
		/// Resets every editable field to a starting point for the stored model and function; it
		/// reads m_objArbInstSpec, so the spec must already be loaded.
		/// </summary>
		public override void SetDefaultValues()
		{
				// MaxSR/100 pairs with the 100 points per cycle set below, so the default
				// frequency sits on the edge between the two basic-mode branches of
				// IsFrequencyValid.
				m_dbFrequency = m_objArbInstSpec.MaxSR / 100;
			m_nAmplitude = m_objArbInstSpec.MaxAMP;
			m_nOffset = 0;
			m_nMinVoltage = -1;
			m_nMaxVoltage = 1;
			m_cPrev = '0';
			m_nPhase = 0;

			// The models listed in IsIndy1OrShannon start at 128 points per cycle, all others at
			// 100.
			if (IsIndy1OrShannon())
				m_nPointsPerCycle = 128;
			else
				m_nPointsPerCycle = 100;
			if ((m_sSelFunction == "Sine")||(m_sSelFunction == "Triangle")||(m_sSelFunction == "Square")||(m_sSelFunction == "Pulse"))
				m_nCycles = 10;
			else
				m_nCycles = 1;

			m_nTotalPoints = 1000;
			if ((m_sSelFunction == "Lorentz")||(m_sSelFunction == "Sweep")||(m_sSelFunction == "Multi Tone"))
			{
				// For AWG2021 the default rate is MaxSR less 20 × 100000 = 2e6; the models in
				// IsIndy1OrShannon use a fixed 3.2e9.
				if ((m_sInstrumentName == "AWG2021"))
					m_dbSamplingRate = m_objArbInstSpec.MaxSR - (20 * 100000);
				else if (IsIndy1OrShannon())
					m_dbSamplingRate = 3.2e+9;
				else
					m_dbSamplingRate = m_objArbInstSpec.MaxSR;
			}
			else
				m_dbSamplingRate = m_objArbInstSpec.MaxSR;
			
			m_dbDampFactor = 5;
			m_nDelay = 0;
			if ((m_sInstrumentName == "AWG2005")||(m_sInstrumentName == "AFG310")||(m_sInstrumentName == "AFG320"))
				m_nTimeDelay = 1e-5;
			else
				m_nTimeDelay = 1e-6;
			//for pulse
			m_nPulseWidth = 10;
			m_dbDutyCycle = 50;
			m_nNumOfZeroCrossings = 10;
			if (m_sSelFunction == "Multi Tone")
			{
				// On these three models the Multi Tone branch does not set m_dbDuration, and the
				// Sweep branch below does not set m_dbToneSpacing, so those fields keep whatever
				// value they held.
				if ((m_sInstrumentName == "AWG2005")||(m_sInstrumentName == "AFG310")||(m_sInstrumentName == "AFG320"))
				{
					m_dbStartFrequency = 1 * 1000;
					m_dbEndFrequency = 5 * 1000;
					m_dbToneSpacing = 1*1000;
				}
				else
				{
					m_dbStartFrequency = 1E6;
					m_dbEndFrequency = 5E6;
					m_dbToneSpacing = 1 * 1E6;
					m_dbDuration = 1 * 1E-6;
				}
			}
			else if (m_sSelFunction == "Sweep")
			{
				if	((m_sInstrumentName == "AWG2005")||(m_sInstrumentName == "AFG310")||(m_sInstrumentName == "AFG320"))
				{
					m_dbDuration = 10E-6;
					m_dbStartFrequency = 1 * 1E6;
					m_dbEndFrequency = 5 * 1E6;
				}
				else
				{
					m_dbStartFrequency = 1E6;
					m_dbEndFrequency = 5E6;
					m_dbToneSpacing = 1E6;
					m_dbDuration = 1 * 1E-6;
				}
			}
			else
			{
				m_dbStartFrequency = 1E6;
				m_dbEndFrequency = 5E6;
				m_dbToneSpacing = 1 * 1E6;
				m_dbDuration = 1 * 1E-6;
			}
			
			m_nRiseTime = 0;
			m_nFallTime = 0;
			// PW variation
			m_dbHalfWidth = 0.3 * 1E-6;
			
		}

		/// <summary>
		/// Parses and stores the cycle count, then checks memory use for the current function; for
		/// Sine, Triangle, Square and Pulse it also recomputes total points.
		/// </summary>
		public override bool SetCycleValue(string p_sCycleValue, out string errMessage)
		{
			string sCycleValue = p_sCycleValue;
			try
			{
				// A null string throws on Length inside the try and is reported as code 1202; an
				// empty one gets code 1201.
				if (sCycleValue.Length == 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

				// The parsed value is stored before the range check, so a zero or negative count
				// remains in m_nCycles even though the call returns false; non-numeric or
				// out-of-range text throws and ends in the catch.
				m_nCycles = Convert.ToInt64(sCycleValue);
				if (m_nCycles <= 0)
				{
					errMessage = "1201:\nenter a value";
					return false;
				}


				switch (m_sSelFunction)
				{
					case "Sine":
					case "Triangle":
					case "Square":
					case "Pulse":
						// Example: 100 points per cycle × 10 cycles needs 1000 points; the call is
						// rejected when that exceeds MaxPTS, otherwise total points becomes 1000.
						if (m_nPointsPerCycle * m_nCycles > m_objArbInstSpec.MaxPTS)
						{
							errMessage = "1208:\nPoints per Cycle* Cycle exceeds the maximum memory limit of the instrument";
							return false;
						}
						else
						{
							m_nTotalPoints = (long)(Math.Floor(m_nPointsPerCycle * m_nCycles + 0.5));
						}

						break;
					case "Sinc":
					case "Lorentz":
					case "Exponential Rise":
					case "Exponential Decay":
                        // For these functions the count alone is capped at half the memory limit;
                        // total points is not recomputed. Other functions pass any positive count.
                        if (m_nCycles > (m_objArbInstSpec.MaxPTS / 2))
                        {
                            errMessage = "1237:\nCycles exceeds the maximum memory limit of the instrument";
                            
                            return false;
                        }
                        break;
								
				}
			}
			catch (Exception ex)
			{
			    Trace.WriteLine(ex.Message);
				errMessage = "1202:\nInvalid Value";
				return false;

			}

			errMessage = "";
			return true;
		}

		/// <summary>
		/// Sine, Triangle, Square and Pulse treat points per cycle as an input and check it; Sinc,
		/// the exponentials and Lorentz recompute it from total points and cycles, overwriting the
		/// stored value.
		/// </summary>
		public override bool IsPointsPerCycleValid(out string errMessage)
		{
			switch (m_sSelFunction)
			{
				case "Sine":
				case "Triangle":
					if (m_nPointsPerCycle < 2)
					{
						errMessage = "1209:\nInvalid points per cycle\nnumber of points per cycle less than 2";
						return false;
					}
					else
					{
						if (m_nPointsPerCycle * m_nCycles > m_objArbInstSpec.MaxPTS)
						{
							errMessage = "1208:\nPoints per cycle * Cycles, Exceeds maximum memory limit";
							return false;
						}
						else
						{
							errMessage = "";
							return true;
						}
					}
				case "Square":
				case "Pulse":
					if (m_nPointsPerCycle < 10)
					{
						errMessage = "1210:\nnumber of points per cycle less than 10\nchange the points per cycle";
						return false;
					}
					else
					{ 
						if (m_nPointsPerCycle * m_nCycles > m_objArbInstSpec.MaxPTS)
						{
							errMessage = "1208:\nPoints per cycle * Cycles, Exceeds maximum memory limit";
							return false;
						}
						else
						{
							errMessage = "";
							return true;
						}
					}
				case "Sinc":
				case "Exponential Decay":
				case "Exponential Rise":
					// Example: 1000 total points over 10 cycles gives 100 points per cycle and
					// passes; over 200 cycles it gives 5 and fails with code 1211.
					m_nPointsPerCycle = m_nTotalPoints/m_nCycles;
					if (m_nPointsPerCycle < 10)
					{
						errMessage = "1211:\nPointsPerCycle = TotalPoints/Cycles\nnumber of points per cycle less than 10\nchange cycles or total points";
						return false;
					}
					else
					{
						errMessage = "";
						return true;
					}
				case "Lorentz":
					m_nPointsPerCycle = m_nTotalPoints/m_nCycles;
					if (m_nPointsPerCycle < 10)
					{
						errMessage = "1212:\nPointsPerCycle = TotalPoints/Cycles\nnumber of points per cycle less than 10\nchange cycles or total points(Sampling Rate * Delay)";
						return false;
					}
					else
					{
						errMessage = "";
						return true;
					}
				default:
					errMessage = "";
					return true;
			}
		}

		/// <summary>
		/// Data tells the caller which limit failed: "less", "greater" or "zero"; it is empty when
		/// the total passes or only fails the multiple-of rule.
		/// </summary>
		public override bool IsNumberOfPointsValid(out string errMessage, out string Data)
		{
			// Total points is recomputed first, so the range and multiple checks below test fresh
			// values.
			CalculateTotalPoints();
			if (m_nTotalPoints >= m_objArbInstSpec.MinPTS && m_nTotalPoints <= m_objArbInstSpec.MaxPTS)
			{
				switch (m_sInstrumentName)
				{
					case "AWG710":
					case "AWG710B":
					case "AWG615":
					case "AWG510":
					case "AWG520":
					case "AWG7121B":
					case "AWG7122B":
					case "AWG7061B":
					case "AWG7062B":
					case "AWG7122C":
					case "AWG7082C":
						// Within range, these models also need a total that is a multiple of 4;
						// the message hints at the fields to change according to function and
						// basic mode.
						if (m_nTotalPoints % 4 != 0)
						{
							if ((m_sSelFunction == "Sine") ||(m_sSelFunction == "Triangle") || (m_sSelFunction == "Pulse")||(m_sSelFunction == "Square"))
							{
								if (m_bBasicMode)
									errMessage = "1223:\nTotal Points not a multiple of 4\nChange frequency or cycles";
								else
									errMessage = "1244:\nTotal Points not a multiple of 4\nChange either frequency,sampling rate,points per cycle,cycles";
							}
							else
								errMessage = "1224:\nTotal Points not a multiple of 4";
							Data = "";
							return false;
							
						}
						else
						{
							errMessage = "";
							Data = "";
							return true;
						}

					case "AWG610":
					case "AWG2021":
						// Example: a total of 1000 is a multiple of 8 and passes here, but 1000 %
						// 64 = 40 fails the check for the next group.
						if (m_nTotalPoints % 8 != 0)
						{
							if ((m_sSelFunction == "Sine") ||(m_sSelFunction == "Triangle") || (m_sSelFunction == "Pulse")||(m_sSelFunction == "Square"))
							{
								if (m_bBasicMode)
									errMessage = "1225:\nTotal Points not a multiple of 8\nChange frequency or cycles";
								else
									errMessage = "1245:\nTotal Points not a multiple of 8\nChange either frequency,sampling rate,points per cycle,cycles";
							}
							else
								errMessage = "1226:\nTotal Points not a multiple of 8";
							Data = "";
							return false;
						}
						else
						{
							errMessage = "";
							Data = "";
							return true;
						}
					case "AWG7101":
					case "AWG7102":
					case "AWG7051":
					case "AWG7052":
						if (m_nTotalPoints % 64 != 0)
						{
							if ((m_sSelFunction == "Sine") ||(m_sSelFunction == "Triangle") || (m_sSelFunction == "Pulse")||(m_sSelFunction == "Square"))
							{
								if (m_bBasicMode)
									errMessage = "1225:\nTotal Points not a multiple of 64\nChange frequency or cycles";
								else
									errMessage = "1245:\nTotal Points not a multiple of 64\nChange either frequency,sampling rate,points per cycle,cycles";
							}
							else
								errMessage = "1226:\nTotal Points not a multiple of 64";
							Data = "";
							return false;
						}
						else
						{
							errMessage = "";
							Data = "";
							return true;
						}

					case "AFG310":
					case "AFG320":
					case "AWG2005":
					case "AWG420":
					case "AWG430":
					case "AWG5012":
					case "AWG5014":
					case "AWG5002":
					case "AWG5004":
					case "AWG5012B":
					case "AWG5014B":
					case "AWG5002B":
					case "AWG5004B":
					case "AWG5014C":
					case "AWG5012C":
					case "AWG5002C":
						// These models have no multiple rule, so any total inside the spec range
						// passes.
						errMessage = "";
						Data = "";
						return true;

					default:
						break;

				}
			}
			// Reached when the total is out of range, or in range for an unlisted model; the
			// positive bound keeps zero for its own branch below.
			if (m_nTotalPoints < m_objArbInstSpec.MinPTS && m_nTotalPoints > 0)
			{
				if ((m_sSelFunction == "Sine") ||(m_sSelFunction == "Triangle") || (m_sSelFunction == "Pulse")||(m_sSelFunction == "Square"))
					errMessage = "Total Points                                          : " + m_nTotalPoints.ToString() + "\n  Min number of points required is" + m_objArbInstSpec.MinPTS + "  \n change number of cycles or freq to achieve the same";
				else if (m_sSelFunction =="Sweep")
					errMessage = "Total Points                                          : " + m_nTotalPoints.ToString() + "\n  Min number of points required is" + m_objArbInstSpec.MinPTS + "  \n change time duration or sampling rate to achieve the same";
				else
					errMessage = "Total Points                                          : " + m_nTotalPoints.ToString() + "\n  Min number of points required is m_objArbInstSpec.MinPTS ";
				Data = "less";
				return false;
			}
			else if (m_nTotalPoints > m_objArbInstSpec.MaxPTS)
			{
				errMessage = GetErrMsgForTotalPoints();
				Data = "greater";
				return false;
			}
			else if (m_nTotalPoints == 0)
			{
				errMessage = GetErrMsgForZeroTotalPoints();
				Data = "zero";
				return false;
			}
			errMessage = "";
			Data = "";
			return true;
		}

		/// <summary>
		/// The range check uses the spec; Sweep and Multi Tone must also sample at least twice
		/// their end frequency, e.g. end frequency 5e6 needs a rate of at least 1e7.
		/// </summary>
		public override bool IsSamplingRateValid(out string errMessage)
		{
			if (m_dbSamplingRate.ToString().Length == 0)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}
			else
			{
                    if (m_dbSamplingRate <= m_objArbInstSpec.MaxSR  && m_dbSamplingRate >= m_objArbInstSpec.MinSR)
                    
                    {
					if ((m_sSelFunction == "Sweep")||(m_sSelFunction == "Multi Tone"))
					{
						if ((2 * m_dbEndFrequency) > m_dbSamplingRate)
						{
							errMessage = "1232:\nSampling Rate must be atleast \ntwice that of the highest frequency component";
							return false;
						}
					}
					errMessage = "";
					return true;
				}
				else
				{
					
						errMessage = "1206:\nInvalid Sampling Rate \nRange supported by the instrument is " + FormatValue(m_objArbInstSpec.MinSR) + "S/s - " + FormatValue(m_objArbInstSpec.MaxSR) + "S/s";
					
					return false;
				}
			}
		}

		/// <summary>
		/// True for ten AWG7xxx model names; used by SetDefaultValues to choose 128 points per
		/// cycle and the 3.2e9 default rate.
		/// </summary>
		public bool IsIndy1OrShannon()
		{
			if ((m_sInstrumentName == "AWG7102")||(m_sInstrumentName == "AWG7101")||(m_sInstrumentName == "AWG7122B")||(m_sInstrumentName == "AWG7121B")||(m_sInstrumentName == "AWG7052")||(m_sInstrumentName == "AWG7051")||(m_sInstrumentName == "AWG7061B")||(m_sInstrumentName == "AWG7062B")||(m_sInstrumentName == "AWG7122C")||(m_sInstrumentName == "AWG7082C"))
				return true;
			return false;
		}
		/// <summary>
		/// True for the ten models of IsIndy1OrShannon plus eleven AWG5xxx models; IsFrequencyValid
		/// uses it to switch to the plain band check. Every other name, listed or not, gives false.
		/// </summary>
		public bool IsIndyShannon()
		{
			switch (m_sInstrumentName)
			{
				case "AWG7101":
				case "AWG7102":
				case "AWG7051":
				case "AWG7052":
				case "AWG7121B":
				case "AWG7122B":
				case "AWG7061B":
				case "AWG7062B":
				case "AWG7122C":
				case "AWG7082C":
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
					return true;

				case "AWG710":	
				case "AWG710B":
				case "AWG615":
				case "AWG610":	
				case "AWG510":	
				case "AWG520":
				case "AWG420":
				case "AWG430":
				case "AWG2021":
				case "AWG2005":
				case "AFG310":
				case "AFG320":
					return false;
				default:
					return false;
			}
		}
		/// <summary>
		/// True for four of the AWG7xxx names that IsIndy1OrShannon also accepts, and false for
		/// every other name.
		/// </summary>
		public bool IsIndy1()
		{
			if ((m_sInstrumentName == "AWG7102")||(m_sInstrumentName == "AWG7101")||(m_sInstrumentName == "AWG7052")||(m_sInstrumentName == "AWG7051") )
					return true;
			return false;
		
		}
	}
}
