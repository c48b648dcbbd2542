using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Equation editor that compiles an equation file into a new waveform of the document it is
	/// given. Placeholder with the members MainForm.EquationHandler uses; the issue that writes
	/// this dialog completes it.
	/// </summary>
	public class CEquationEditorDlg : System.Windows.Forms.Form
	{
		public CalibMDIDoc m_objDoc;

		public CEquationEditorDlg(CalibMDIDoc p_objDoc, MainForm p_objMainForm, bool p_bConnected, string p_sInstrName)
		{
			throw new NotImplementedException("CEquationEditorDlg");
		}
	}
}
