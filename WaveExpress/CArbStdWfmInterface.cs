/*
 * Generates standard waveform shapes and applies arithmetic to sample arrays by calling into
 * MakWfm.dll. Each public method passes its structs by reference and the caller's double array as
 * a pointer, so the native code writes samples straight into an array the caller must size
 * beforehand. Every call sits in a try/catch that writes a trace line instead of rethrowing. The
 * only state is m_bIsTourbillon, which picks between the two Lorentz entry points.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WaveExpress
{
	/// <summary>
	/// Wrapper for the standard waveform and math functions in MakWfm.dll.
	/// </summary>
	public class CArbStdWfmInterface
	{
		/// <summary>
		/// Read only by MakeLorentzWaveform: true routes to arbMakeWfmLorentz_T, and false, the
		/// value of a new instance, routes to arbMakeWfmLorentz.
		/// </summary>
		public bool m_bIsTourbillon;
		
		// 
		//   The following DLL functions are imported from the MakWfm.dll
		//

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmSine(ref INFO_WFM infoWfm,
									ref INFO_SINE infoSine,
									double[] wfmData);
		/// <summary>
		/// Struct parameters are marshalled by reference, so anything the DLL writes into them is
		/// visible to the caller after return; the double[] arrives as a pointer to its first
		/// element and is written in place.
		/// </summary>
		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmSquare(ref INFO_WFM	 infoWfm,
									ref INFO_SQUARE infoSquare,
									double[]		wfmData);

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmTriangle(ref INFO_WFM	  infoWfm,
									ref INFO_TRI	infoTri,
										double[]		wfmData);

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmPulse(ref INFO_WFM	infoWfm,
									ref INFO_PULSE infoPulse,
									double[]	   wfmData);

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmNoise(ref INFO_WFM  infoWfm,
									ref INFO_NOISE infoNoise,
									double[]		 wfmData);

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmSinc(ref INFO_WFM  infoWfm,
									ref INFO_SINC  infoSinc,
									double[]	   wfmData); 

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmExpRise(ref INFO_WFM	  infoWfm,
									ref INFO_EXPRISE infoExpRise,
									double[]		 wfmData);

		/// <summary>
		/// ExpDecay reuses the INFO_EXPRISE layout, so one struct type drives both the rise and the
		/// decay shapes.
		/// </summary>
		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmExpDecay(ref INFO_WFM		infoWfm,
									ref INFO_EXPRISE infoExpRise,
									double[]		 wfmData);

		/// <summary>
		/// Lorentz, sweep and multitone take an extra double by reference ahead of the shape
		/// struct; the wrappers pass the caller's variable through, so any value the DLL stores
		/// there reaches the caller.
		/// </summary>
		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmLorentz(ref INFO_WFM		infoWfm,
			ref double				p_dbSR,
									ref INFO_LORENTZ infoExpRise,
									double[]		 wfmData);

		/// <summary>
		/// Same signature as arbMakeWfmLorentz, which lets MakeLorentzWaveform swap between the two
		/// on the flag alone.
		/// </summary>
		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmLorentz_T(ref INFO_WFM		infoWfm,
			ref double				p_dbSR,
			ref INFO_LORENTZ infoExpRise,
			double[]		 wfmData);
		

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmSweep(ref INFO_WFM	 infoWfm,
									ref double	p_dbSR,
									ref INFO_SWEEP	infoSweep,
									double[]	   wfmData);
		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmSweep_T(ref INFO_WFM	 infoWfm,
			ref double	p_dbSR,
			ref INFO_SWEEP	infoSweep,
			double[]	   wfmData);

		[DllImport("MakWfm.dll")]
		protected extern static void arbMakeWfmMultiTone(ref INFO_WFM		infoWfm,
									ref double			p_dbSR,
									ref INFO_MULTITONE	infoTone,
									double[]			wfmData);


		/// <summary>
		/// Unlike arbCalcScalar below, this also receives a second array, ClipboardData; p_nAction
		/// selects the operation and its codes are defined only inside the DLL.
		/// </summary>
		[DllImport("MakWfm.dll")]
		protected extern static void arbCalcWfm(int p_nAction,
			double[] wfmData,
			double[] ClipboardData,
			double p_dbVal,
			int p_nStart,
			int p_nStop);

		[DllImport("MakWfm.dll")]
		protected extern static void arbCalcScalar(int p_nAction,
			double[] wfmData,
			double p_dbVal,
			int p_nStart,
			int p_nStop);

		public CArbStdWfmInterface()
		{ 
		}

		public void MakeSineWaveform(ref INFO_WFM info_wfm, ref INFO_SINE p_Sine, double[] WfmData)
		{
			try
			{
				arbMakeWfmSine(ref info_wfm, ref p_Sine, WfmData);
			}
			catch
			{
				// The bare catch takes any managed exception from the call, such as a DLL or entry
				// point that cannot be found, so the caller returns normally and WfmData keeps its
				// previous contents.
				Trace.WriteLine("\n Exception in arbMakeWfmSine in CArbWfmInterface ");
			}
		}

		public void MakeSweepWaveform(ref INFO_WFM info_wfm, ref double p_dblSR, ref INFO_SWEEP infoSweep, double[] WfmData)
		{
			try
			{
				arbMakeWfmSweep(ref info_wfm, ref p_dblSR, ref infoSweep, WfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in arbMakeWfmSine in CArbWfmInterface ");
			}
		}

		public void MakeTriangleWaveform(ref INFO_WFM info_Wfm, ref INFO_TRI p_Tri, double[] wfmData)
		{
			try
			{
				arbMakeWfmTriangle(ref info_Wfm, ref p_Tri, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in arbMakeWfmTriangle in CArbWfmInterface ");
			}
		}

		public void MakeSquareWaveform(ref INFO_WFM info_Wfm, ref INFO_SQUARE p_Square, double[] wfmData)
		{
			try
			{
				arbMakeWfmSquare(ref info_Wfm, ref p_Square, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in arbMakeWfmSquare in CArbWfmInterface ");
			}
		}

		public void MakePulseWaveform(ref INFO_WFM info_Wfm, ref INFO_PULSE p_Pulse, double[] wfmData)
		{
			try
			{
				arbMakeWfmPulse(ref info_Wfm, ref p_Pulse, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in arbMakeWfmPulse in CArbWfmInterface ");
			}
		}

		public void MakeNoiseWaveform(ref INFO_WFM info_Wfm, ref INFO_NOISE p_Noise, double[] wfmData)
		{
			try
			{
				arbMakeWfmNoise(ref info_Wfm, ref p_Noise, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in arbMakeWfmNoise in CArbWfmInterface ");
			}
		}

		public void MakeSincWaveform(ref INFO_WFM info_Wfm, ref INFO_SINC p_Sinc, double[] wfmData)
		{
			try
			{
				arbMakeWfmSinc(ref info_Wfm, ref p_Sinc, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MakeNoiseWaveform in CArbWfmInterface ");
			}
		}

		public void MakeExpRiseWaveform(ref INFO_WFM info_Wfm, ref INFO_EXPRISE p_ExpRise, double[] wfmData)
		{
			try
			{
				arbMakeWfmExpRise(ref info_Wfm, ref p_ExpRise, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MakeExpRiseWaveform in CArbWfmInterface ");
			}
		}

		public void MakeExpDecayWaveform(ref INFO_WFM info_Wfm, ref INFO_EXPRISE p_ExpRise, double[] wfmData)
		{
			try
			{
				arbMakeWfmExpDecay(ref info_Wfm, ref p_ExpRise, wfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MakeExpRiseWaveform in CArbWfmInterface ");
			}
		}


		public void MakeMultiToneWaveform(ref INFO_WFM info_wfm, ref double p_dblSR, ref INFO_MULTITONE infoTone, double[] WfmData)
		{
			try
			{
				arbMakeWfmMultiTone(ref info_wfm, ref p_dblSR, ref infoTone, WfmData);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MakeMultiToneWaveform in CArbWfmInterface ");
			}
		}

		public void MakeLorentzWaveform(ref INFO_WFM info_Wfm, ref double p_dblSR, ref INFO_LORENTZ p_ExpRise, double[] wfmData)
		{
			try
			{
				// The flag is tested on each call, so changing m_bIsTourbillon between calls
				// switches the entry point for the next waveform without recreating the object.
				if(m_bIsTourbillon)
				{
					Trace.WriteLine("Troubillon selected");
					arbMakeWfmLorentz_T(ref info_Wfm, ref p_dblSR, ref p_ExpRise, wfmData);
				}
				else
				{
					arbMakeWfmLorentz(ref info_Wfm, ref p_dblSR, ref p_ExpRise, wfmData);
				}
			}
			catch
			{
				Trace.WriteLine("\n Exception in MakeLorentzWaveform in CArbWfmInterface ");
			}
		}

		/// <summary>
		/// No range check is made here: p_nStart and p_nStop go to the DLL unchanged, so keeping
		/// them within p_dbWfmData is up to the caller.
		/// </summary>
		public void MathScalar(int p_nAction, double[] p_dbWfmData, double p_dbVal, int p_nStart, int p_nStop)
		{
			try
			{
				arbCalcScalar(p_nAction, p_dbWfmData, p_dbVal, p_nStart, p_nStop);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MathScalar in CArbWfmInterface ");
			}
		}

		/// <summary>
		/// Both arrays are handed over as pointers under one start and stop pair, with the same
		/// pass-through behaviour as MathScalar.
		/// </summary>
		public void MathVector(int p_nAction, double[] p_dbWfmData, double[] p_dbClipBardData, double p_dbVal, int p_nStart, int p_nStop)
		{
			try
			{
				arbCalcWfm(p_nAction, p_dbWfmData, p_dbClipBardData, p_dbVal, p_nStart, p_nStop);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MathScalar in CArbWfmInterface ");
			}
		}
	}
}
