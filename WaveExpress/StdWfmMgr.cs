/*
 * Front layer that owns one CArbStdWfmInterface and one CFileInterface per instance and forwards
 * waveform-generation and math requests to the generator wrapper. Sine, sweep and multitone take
 * the data array first and INFO_WFM last, and the arguments are reordered when forwarded. The ref
 * structs pass straight through, so values the DLL writes into them reach the caller.
 */
using System;
using System.Diagnostics;

namespace WaveExpress
{
	/// <summary>
	/// Summary description for StdWfmMgr
	/// </summary>
	public class StdWfmMgr
	{
		private CFileInterface m_FileInterface;
		private CArbStdWfmInterface m_StdWfmInterface;
		// variables 
		public bool m_bIsTourbillon;

		/// <summary>
		/// Set to null by the constructor; the generator methods each take a parameter of the same
		/// name that hides this field, so they fill the caller's array.
		/// </summary>
		private double[] dblData;
		public StdWfmMgr()
		{
			m_FileInterface = new CFileInterface();
			m_StdWfmInterface = new CArbStdWfmInterface();			
			dblData = null;	
			// This flag is separate from the one on m_StdWfmInterface, and MakeLorentzWaveform's
			// choice of entry point reads only the inner object's field.
			m_bIsTourbillon = false;
		}

		
		public void MakeSineWaveform(double[] dblData, ref INFO_SINE p_objSine, ref INFO_WFM p_objIW)
		{				
			m_StdWfmInterface.MakeSineWaveform(ref p_objIW, ref p_objSine, dblData);			
		}

		public void MakeSquareWaveform(ref INFO_WFM p_objIW, ref INFO_SQUARE p_objSquare, double[] dblData)
		{					
			m_StdWfmInterface.MakeSquareWaveform(ref p_objIW,ref p_objSquare,dblData);
		}

		public void MakePulseWaveform(ref INFO_WFM p_objIW, ref INFO_PULSE	 p_objPulse,double[] dblData)
		{						
			m_StdWfmInterface.MakePulseWaveform(ref p_objIW,ref p_objPulse,dblData);
		}

		public void MakeTriangleWaveform(ref INFO_WFM p_objIW,ref INFO_TRI p_objTri,double[] dblData)
		{			
			m_StdWfmInterface.MakeTriangleWaveform(ref p_objIW,ref p_objTri,dblData);
		}

		public void MakeNoiseWaveform(ref INFO_WFM p_objIW,ref INFO_NOISE p_objNoise,double[] dblData)
		{			
			m_StdWfmInterface.MakeNoiseWaveform(ref p_objIW,ref p_objNoise,dblData);		
		}

		public void MakeSincWaveform(ref INFO_WFM p_objIW,ref INFO_SINC p_objSinc, double[] dblData)
		{				
			m_StdWfmInterface.MakeSincWaveform(ref p_objIW,ref p_objSinc,dblData);		
		}

		public void MakeExpRiseWaveform(ref INFO_WFM p_objIW,ref INFO_EXPRISE p_objExpRise,double[] dblData)
		{				
			m_StdWfmInterface.MakeExpRiseWaveform(ref p_objIW,ref p_objExpRise,dblData);		
		}

		public void MakeExpDecayWaveform(ref INFO_WFM p_objIW,ref INFO_EXPRISE p_objExpRise,double[] dblData)
		{				
			m_StdWfmInterface.MakeExpDecayWaveform(ref p_objIW,ref p_objExpRise,dblData);		
		}

		public void MakeLorentzWaveform(ref INFO_WFM p_objIW, ref double p_dblSR,ref INFO_LORENTZ p_objLorentz, double[] dblData)
		{				
			m_StdWfmInterface.MakeLorentzWaveform(ref p_objIW,ref p_dblSR, ref p_objLorentz,dblData);		
		}

		public void MakeSweepWaveform(double[] dblData, ref double p_dblSR,ref INFO_SWEEP p_objSweep,ref INFO_WFM p_objIW)
		{							
			m_StdWfmInterface.MakeSweepWaveform(ref p_objIW,ref p_dblSR,ref p_objSweep,dblData);		
		}

		public void MakeMultiToneWaveform(double[] dblData, ref double p_dblSR,ref INFO_MULTITONE p_objTone,ref INFO_WFM p_objIW)
		{						
			m_StdWfmInterface.MakeMultiToneWaveform(ref p_objIW,ref p_dblSR,ref p_objTone,dblData);	
		}

		/// <summary>
		/// Exceptions are caught at both layers, so a failed operation returns normally and leaves
		/// only trace output.
		/// </summary>
		public void MathScalar(int p_nAction, double[] p_dbWfmData, double p_dbVal, int p_nStart, int p_nStop)
		{
			try
			{
				m_StdWfmInterface.MathScalar(p_nAction,p_dbWfmData, p_dbVal, p_nStart, p_nStop);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MathScalar in StdWfmMgr ");
			}
		}

		public void MathVector(int p_nAction, double[] p_dbWfmData, double[] p_dbClipBaordData, double p_dbVal, int p_nStart, int p_nStop)
		{
			try
			{
				m_StdWfmInterface.MathVector(p_nAction,p_dbWfmData, p_dbClipBaordData,p_dbVal, p_nStart, p_nStop);
			}
			catch
			{
				Trace.WriteLine("\n Exception in MathVector in StdWfmMgr ");
			}
		}
	}
}
