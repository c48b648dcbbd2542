using System;

namespace ElmeVel
{
	/// <summary>
	/// Sinc resampling (ResampleTypes.Sinc) of a waveform into a new number of points. The waveform
	/// is taken as one period of a periodic signal, so the kernel wraps round its ends.
	/// </summary>
	public class ResampleAlgo
	{
		/// <summary>
		/// Zero crossings of the windowed sinc on each side of a new sample.
		/// </summary>
		private const int HALF_TAPS = 16;

		public ResampleAlgo()
		{
		}

		/// <summary>
		/// Fills p_dbDst (already sized to the new length) from p_dbSrc. Growing keeps every old
		/// sample where it falls on the new grid; shrinking low-passes to the new Nyquist rate first.
		/// </summary>
		public void Interpolate(double[] p_dbSrc, ref double[] p_dbDst)
		{
			long nSrc = p_dbSrc.Length;
			long nDst = p_dbDst.Length;
			if (nSrc == 0 || nDst == 0)
				return;

			double dbStep = (double) nSrc / nDst;
			double dbCutoff = Math.Min(1.0, 1.0 / dbStep);
			long nHalf = (long) Math.Ceiling(HALF_TAPS / dbCutoff);

			for (long k = 0; k < nDst; k++)
			{
				double dbPos = k * dbStep;
				long nCentre = (long) Math.Floor(dbPos);
				double dbSum = 0, dbWeights = 0;
				for (long n = nCentre - nHalf + 1; n <= nCentre + nHalf; n++)
				{
					double dbWeight = Lanczos((dbPos - n) * dbCutoff);
					long nWrapped = ((n % nSrc) + nSrc) % nSrc;
					dbSum += p_dbSrc[nWrapped] * dbWeight;
					dbWeights += dbWeight;
				}
				p_dbDst[k] = (dbWeights != 0) ? dbSum / dbWeights : p_dbSrc[nCentre % nSrc];
			}
		}

		/// <summary>
		/// sinc(x) windowed by sinc(x / HALF_TAPS), zero from HALF_TAPS on.
		/// </summary>
		private static double Lanczos(double p_dbX)
		{
			if (p_dbX == 0)
				return 1.0;
			if (Math.Abs(p_dbX) >= HALF_TAPS)
				return 0.0;
			double dbPiX = Math.PI * p_dbX;
			return HALF_TAPS * Math.Sin(dbPiX) * Math.Sin(dbPiX / HALF_TAPS) / (dbPiX * dbPiX);
		}
	}
}
