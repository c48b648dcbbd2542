using System;
using System.Collections;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Scope acquisition wizard, hosting the pages of ScopeAcqPages. Placeholder with the members
	/// MainForm.ScopeAcquisitionWizard and ScanResources use; the issue that writes this wizard
	/// completes it.
	/// </summary>
	public class ScopeAcqSheet : System.Windows.Forms.Form
	{
		public ScopeAcqSheet(ref ArbConnect.ScopeVisa p_objScope, ref ArrayList p_ConnectedScopeList, MainForm p_objMainForm)
		{
			throw new NotImplementedException("ScopeAcqSheet");
		}

		public void UpdateTdsList()
		{
			throw new NotImplementedException();
		}
	}
}
