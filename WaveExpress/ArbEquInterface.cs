/*
 * Builds an equation-defined waveform through ArbEqu.dll. WaveformEqu first hands the clock value
 * to the DLL. It then has the DLL fill caller-allocated sample and marker arrays, returns the
 * DLL's status, and receives error details through errCode and line.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace WaveExpress
{
	/// <summary>
	/// Wrapper for the equation waveform functions in ArbEqu.dll.
	/// </summary>
	public class ArbEquInterface
	{
		// 
		//   The following DLL functions are imported from the ArbEqu.dll
		// 
		[DllImport("ArbEqu.dll")]
		protected extern static int arbMakeWfmEqu(StringBuilder p_sFileName,
			int					numberOfPoints,
			double[]				wfmdata,
			int[]					lMarker1,
			int[]					lMarker2,
			ref  int				errCode,
			ref  int				line);

		[DllImport("ArbEqu.dll")]
		protected extern static int arbSetClockVal(double dblClock);

		public ArbEquInterface()
		{
		}

		public int WaveformEqu(int lType,
			StringBuilder  p_sFileName,
			double       dblClock,
			int		   numberOfPoints,
			double[]		   wfmdata,
			int[]		   lMarker1,
			int[]		   lMarker2,
			ref  int		   errCode,
			ref  int		   line)
		{
			// The clock goes in a separate call ahead of the build because arbMakeWfmEqu takes no
			// clock argument.
			arbSetClockVal(dblClock);
			return arbMakeWfmEqu(p_sFileName,
				numberOfPoints,
				wfmdata, 
				lMarker1,
				lMarker2,
				ref errCode,
				ref line);
		}
	}
}
