using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// File-type filter of the PC file lists (0 wfm, 1 pat, 2 csv, 3 txt, 4 equ, 5 set, 6 tfw,
	/// 7 isf, 8 all). Placeholder with the members FileConnectivity and ScopeAcquistion use; the
	/// issue that writes this dialog completes it.
	/// </summary>
	public class ConnectivityFilterSetup : System.Windows.Forms.Form
	{
		public bool[] m_bWaveformSel;
		public ScopeAcquistion m_objScopeAcqParent;

		public ConnectivityFilterSetup()
		{
			throw new NotImplementedException("ConnectivityFilterSetup");
		}

		public void SetParent(ScopeAcquistion p_objParent)
		{
			throw new NotImplementedException();
		}

		public void SetParent(FileConnectivity p_objParent)
		{
			throw new NotImplementedException();
		}

		public void SetFilterInfo(bool[] p_bWaveformSel)
		{
			throw new NotImplementedException();
		}
	}
}
