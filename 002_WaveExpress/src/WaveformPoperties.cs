using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Waveform properties dialog of MainForm.SetCommandWaveformProperties. Placeholder with the
	/// members its caller uses; the issue that writes this dialog completes it.
	/// </summary>
	public class WaveformPoperties : System.Windows.Forms.Form
	{
		public WaveformPoperties(MainForm p_objMainForm)
		{
			throw new NotImplementedException("WaveformPoperties");
		}
	}
}
