using System;
using System.Text;

namespace ArbConnect
{
	/// <summary>
	/// Status value of a VISA call that succeeded.
	/// </summary>
	public class CApp
	{
		public const uint VI_SUCCESS = 0;
	}

	/// <summary>
	/// Instrument families as CheckAWGSeries returns them.
	/// </summary>
	public class CONSTANTS
	{
		public const int nAWG = 2;
		public const int nAFG = 3;
		public const int UNKNOWN = 8;
	}

	/// <summary>
	/// Instrument families as CheckAWGSeries_NEW returns them, named after the file transfer
	/// each one takes.
	/// </summary>
	public enum InstrumentId
	{
		AWG500_520 = 0,
		AWG2K = 1,
		AFG3XX = 2,
		AFG3000_3000X = 3,
		AWG5K_7K = 4,
		MDO3K = 5,
		MDO4K = 6,
		AWG4K = 7,
		Unknown = 8
	}

	/// <summary>
	/// Instrument families as CheckAWGSeries returns them.
	/// </summary>
	public enum SeriesNumber : uint
	{
		TEKEXPRESS = 2,
		AWG3000 = 3,
		AWG600 = 7,
		AWG400 = 8
	}

	public partial class ArbVisa
	{
		/// <summary>
		/// Formats a command as the C function does, for the %s and %d conversions.
		/// </summary>
		private void sprintf(StringBuilder p_sOut, string p_sFormat, params object[] p_Args)
		{
			p_sOut.Length = 0;
			int nArg = 0;
			for (int i = 0; i < p_sFormat.Length; i++)
			{
				if (p_sFormat[i] == '%' && i + 1 < p_sFormat.Length && (p_sFormat[i + 1] == 's' || p_sFormat[i + 1] == 'd'))
				{
					p_sOut.Append(Convert.ToString(p_Args[nArg++]));
					i++;
				}
				else
					p_sOut.Append(p_sFormat[i]);
			}
		}

		/// <summary>
		/// Keeps the minimum and maximum of scope data for the amplitude and offset sent with it,
		/// and scales the samples to -1..+1.
		/// </summary>
		private void Normalize(ref double[] p_dbData)
		{
			l_dbMinVal = 0d;
			l_dbMaxVal = 0d;
			if (p_dbData == null || p_dbData.Length == 0)
				return;
			double dbMin = p_dbData[0], dbMax = p_dbData[0];
			foreach (double dbVal in p_dbData)
			{
				if (dbVal < dbMin) dbMin = dbVal;
				if (dbVal > dbMax) dbMax = dbVal;
			}
			l_dbMinVal = dbMin;
			l_dbMaxVal = dbMax;
			double dbHalf = (dbMax - dbMin) / 2, dbMid = (dbMax + dbMin) / 2;
			if (dbHalf == 0)
				return;
			for (int i = 0; i < p_dbData.Length; i++)
				p_dbData[i] = (p_dbData[i] - dbMid) / dbHalf;
		}
	}
}
