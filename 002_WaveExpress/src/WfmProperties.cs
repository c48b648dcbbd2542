using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Waveform properties sheet (pages WfmPropPages: waveform, multi-waveform, preferences).
	/// Placeholder with the members MainForm.InvokeWaveformProperties(_Ex) uses; the issue that
	/// writes this dialog completes it.
	/// </summary>
	public class WfmProperties : System.Windows.Forms.Form
	{
		public bool m_bStdWfm;
		public bool m_bEqnEd;

		public WfmProperties(MainForm p_objMainForm, ComboBox.ObjectCollection p_oCollWaveBook, uint p_dwCount, int p_nSelected, ushort p_nActivePage)
		{
			throw new NotImplementedException("WfmProperties");
		}

		public WfmProperties(MainForm p_objMainForm, ComboBox.ObjectCollection p_oCollWaveBook, uint p_dwCount, int p_nSelected, ushort p_nActivePage,
							bool p_bStdWfm, ref CalibMDIDoc p_objStdWfmDoc, StdWaveform p_objStdWfm)
		{
			throw new NotImplementedException("WfmProperties");
		}

		public WfmProperties(MainForm p_objMainForm, ComboBox.ObjectCollection p_oCollWaveBook, uint p_dwCount, int p_nSelected, ushort p_nActivePage,
							bool p_bStdWfm, ref CalibMDIDoc p_objStdWfmDoc, CEquationEditorDlg p_objEqnEditor)
		{
			throw new NotImplementedException("WfmProperties");
		}
	}
}
