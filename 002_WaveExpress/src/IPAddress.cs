using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Asks for the IP address of a LAN instrument. Placeholder with the members
	/// FileConnectivity.InvokeSetIpAddrDlg uses; the issue that writes this dialog completes it.
	/// </summary>
	public class IPAddress : System.Windows.Forms.Form
	{
		public IPAddress()
		{
			throw new NotImplementedException("IPAddress");
		}

		public void SetParent(FileConnectivity p_objParent)
		{
			throw new NotImplementedException();
		}
	}
}
