using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Standard waveform dialog (sine, square, ... lorentz: types 0 to 11) that fills a new
	/// waveform of the document it is given. Placeholder with the members its callers
	/// (MainForm.NewWaveformHandler, UserControl_Tourbillon) use; the issue that writes this dialog
	/// completes it.
	/// </summary>
	public class StdWaveform : System.Windows.Forms.Form
	{
		public CalibMDIDoc m_objDoc;
		public ValidateUtil m_objValidateUtil;
		public System.Windows.Forms.ErrorProvider errorProvider1;
		public System.Windows.Forms.Label label_Point_count;
		public System.Windows.Forms.Panel panel_padding;

		public StdWaveform(CalibMDIDoc p_objDoc, int p_nWaveType, MainForm p_objMainForm, string p_sInstrName, bool p_bConnected)
		{
			throw new NotImplementedException("StdWaveform");
		}

		public double Cycles { get { throw new NotImplementedException(); } }
		public double DutyCycle { get { throw new NotImplementedException(); } }
		public double Frequency { get { throw new NotImplementedException(); } }
		public double Phase { get { throw new NotImplementedException(); } }
		public double SamplingRate { get { throw new NotImplementedException(); } }
		public double Totalpoints { get { throw new NotImplementedException(); } }
		public long PulseWidth { get { throw new NotImplementedException(); } }
	}
}
