using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;

namespace ArbConnect
{
	/// <summary>
	/// An instrument reached over the LAN by a plain socket (the "AWG Ethernet" node of the file
	/// transfer dialog): SCPI messages ending in a line feed, on the instrument's raw socket port.
	/// The address is the one the user set, "address" or "address:port"; without a port the
	/// generators' raw socket port 4000 is used. Connecting, identifying and disconnecting are its
	/// own; the other ArbBase calls keep the base answers (nothing done, failure).
	/// </summary>
	public class CArbEther : ArbBase
	{
		/// <summary>
		/// Raised by FireToMainform with the connect state and the instrument's name.
		/// </summary>
		public delegate void ArbEtherStatusHandler(object sender, ArbConnectParam e);
		public event ArbEtherStatusHandler EtherConnectEvent;

		private const int m_nRawSocketPort = 4000;
		private const int m_nTimeout = 5000;
		private const uint m_nSuccess = 0;

		private TcpClient m_objClient;
		private NetworkStream m_objStream;

		public CArbEther()
			:base()
		{
		}

		/// <summary>
		/// Opens the socket to p_sIPAddr ("address" or "address:port"). True when it is open.
		/// </summary>
		public override bool ConnectToServer(string p_sIPAddr)
		{
			try
			{
				Disconnect();
				string strHost = p_sIPAddr.Trim();
				int nPort = m_nRawSocketPort;
				int nColon = strHost.LastIndexOf(':');
				if (nColon != -1)
				{
					nPort = Convert.ToInt32(strHost.Substring(nColon + 1));
					strHost = strHost.Substring(0, nColon);
				}
				m_objClient = new TcpClient();
				IAsyncResult objResult = m_objClient.BeginConnect(strHost, nPort, null, null);
				if (!objResult.AsyncWaitHandle.WaitOne(m_nTimeout) || !m_objClient.Connected)
				{
					Disconnect();
					return false;
				}
				m_objClient.EndConnect(objResult);
				m_objClient.ReceiveTimeout = m_nTimeout;
				m_objClient.SendTimeout = m_nTimeout;
				m_objStream = m_objClient.GetStream();
				l_InstrDetails.IPAddress = p_sIPAddr;
				return true;
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in ConnectToServer()");
			}
			Disconnect();
			return false;
		}

		public override void Disconnect()
		{
			try
			{
				if (m_objClient != null)
				{
					m_objClient.Close();
				}
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in Disconnect()");
			}
			m_objClient = null;
			m_objStream = null;
		}

		/// <summary>
		/// Sends the text of p_buf up to its first NUL as one message, ended by a line feed.
		/// </summary>
		public override uint Write(byte[] p_buf)
		{
			try
			{
				int nLen = Array.IndexOf(p_buf, (byte)0);
				if (nLen == -1)
				{
					nLen = p_buf.Length;
				}
				byte[] aMsg = new byte[nLen + 1];
				Array.Copy(p_buf, aMsg, nLen);
				aMsg[nLen] = (byte)'\n';
				m_objStream.Write(aMsg, 0, aMsg.Length);
				return m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in Write()");
			}
			return m_nFail;
		}

		/// <summary>
		/// Reads one reply up to its line feed (left out), or until p_ByteBuf is full.
		/// </summary>
		public override uint Read(byte[] p_ByteBuf, short p_nBUFFERSIZE, ref short p_nRetCount)
		{
			try
			{
				int nMax = Math.Min(p_nBUFFERSIZE, p_ByteBuf.Length);
				p_nRetCount = 0;
				while (p_nRetCount < nMax)
				{
					int nByte = m_objStream.ReadByte();
					if (nByte == -1)
					{
						return m_nFail;
					}
					if (nByte == '\n')
					{
						break;
					}
					p_ByteBuf[p_nRetCount++] = (byte)nByte;
				}
				return m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in Read()");
			}
			return m_nFail;
		}

		/// <summary>
		/// Asks *IDN? and gives the model, the second field of the answer; the object takes it as
		/// its instrument name.
		/// </summary>
		public override uint GetIDN(ref string p_sInstrModel)
		{
			try
			{
				if (Write(Encoding.ASCII.GetBytes("*IDN?")) != m_nSuccess)
				{
					return m_nFail;
				}
				byte[] aReply = new byte[256];
				short nRetCount = 0;
				if (Read(aReply, (short)aReply.Length, ref nRetCount) != m_nSuccess)
				{
					return m_nFail;
				}
				string[] aFields = Encoding.ASCII.GetString(aReply, 0, nRetCount).Split(',');
				if (aFields.Length < 2)
				{
					return m_nFail;
				}
				p_sInstrModel = aFields[1].Trim();
				m_strInstrName = p_sInstrModel;
				return m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("CArbEther exception in GetIDN()");
			}
			return m_nFail;
		}

		/// <summary>
		/// The LAN interface string of the connected address, "LAN::&lt;address&gt;::INSTR", as the
		/// file transfer dialog names its Ethernet node's instrument.
		/// </summary>
		public override uint GetInterfaceString(ref string p_strIntfName)
		{
			if (m_objClient == null)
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

		public override void SetConnectStatus(bool p_bConnectStatus)
		{
			m_bConnectionStatus = p_bConnectStatus;
			l_InstrDetails.InstrConnectStatus = p_bConnectStatus;
		}

		public override bool GetConnectionStatus()
		{
			return m_bConnectionStatus;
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
