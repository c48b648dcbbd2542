using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Properties of an instrument (name, bus, interface, connection state). Placeholder with the
	/// members FileConnectivity and ScopeAcquistion use; the issue that writes this dialog
	/// completes it.
	/// </summary>
	public class Properties : System.Windows.Forms.Form
	{
		public Properties()
		{
			throw new NotImplementedException("Properties");
		}

		public void SetBusType(string p_sBusType)
		{
			throw new NotImplementedException();
		}

		public void SetInterfaceName(string p_sInterface)
		{
			throw new NotImplementedException();
		}

		public void SetInstrumentName(string p_sInstrName)
		{
			throw new NotImplementedException();
		}

		public void SetConnectStatus(bool p_bConnected)
		{
			throw new NotImplementedException();
		}
	}
}
