using System;
using System.Diagnostics;
using System.Text;

namespace ArbConnect
{
	/// <summary>
	/// An instrument reached over the LAN (the "AWG Ethernet" node of the file transfer dialog):
	/// a VISA raw socket session, "TCPIP0::host::port::SOCKET", to the address the user set,
	/// "address" or "address:port"; without a port the generators' raw socket port 4000 is used.
	/// Over that session it lists, copies, loads and controls as ArbVisa does.
	/// </summary>
	public class CArbEther : ArbVisa
	{
		/// <summary>
		/// Raised by FireToMainform with the connect state and the instrument's name.
		/// </summary>
		public delegate void ArbEtherStatusHandler(object sender, ArbConnectParam e);
		public event ArbEtherStatusHandler EtherConnectEvent;

		private const int m_nRawSocketPort = 4000;
		private const uint m_nSuccess = 0;

		public CArbEther()
			:base()
		{
		}

		/// <summary>
		/// Opens the session to p_sIPAddr ("address" or "address:port"). True when it is open.
		/// </summary>
		public override bool ConnectToServer(string p_sIPAddr)
		{
			try
			{
				string strHost = p_sIPAddr.Trim();
				int nPort = m_nRawSocketPort;
				int nColon = strHost.LastIndexOf(':');
				if (nColon != -1)
				{
					nPort = Convert.ToInt32(strHost.Substring(nColon + 1));
					strHost = strHost.Substring(0, nColon);
				}
				byte[] aRsrc = Encoding.ASCII.GetBytes("TCPIP0::" + strHost + "::" + nPort + "::SOCKET\0");
				if ((m_nDefaultRM == 0 && OpenDefaultRM(ref m_nDefaultRM) != m_nSuccess) || Open(aRsrc, 0, 0, ref m_nviAWGSession) != m_nSuccess)
				{
					return false;
				}
				l_InstrDetails.IPAddress = p_sIPAddr;
				return true;
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in ConnectToServer()");
			}
			return false;
		}

		/// <summary>
		/// Asks *IDN? as ArbVisa does; the object takes the model as its instrument name.
		/// </summary>
		public override uint GetIDN(ref string p_sInstrModel)
		{
			uint nStatus = base.GetIDN(ref p_sInstrModel);
			if (nStatus == m_nSuccess)
			{
				m_strInstrName = p_sInstrModel;
			}
			return nStatus;
		}

		/// <summary>
		/// The LAN interface string of the connected address, "LAN::&lt;address&gt;::INSTR", as the
		/// file transfer dialog names its Ethernet node's instrument.
		/// </summary>
		public override uint GetInterfaceString(ref string p_strIntfName)
		{
			if (!m_bConnectionStatus)
			{
				return m_nFail;
			}
			m_sInterfaceString = "LAN::" + l_InstrDetails.IPAddress + "::INSTR";
			p_strIntfName = m_sInterfaceString;
			return m_nSuccess;
		}

		public override uint GetBusType(ref string p_strBusType)
		{
			p_strBusType = "LAN";
			return m_nSuccess;
		}

		/// <summary>
		/// Tells the main window the instrument's connect state (EtherConnectEvent).
		/// </summary>
		public override void FireToMainform(bool p_bConnectState)
		{
			try
			{
				if (EtherConnectEvent != null)
				{
					EtherConnectEvent(this, new ArbConnectParam(p_bConnectState, m_strInstrName));
				}
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in FireToMainform()");
			}
		}
	}
}
