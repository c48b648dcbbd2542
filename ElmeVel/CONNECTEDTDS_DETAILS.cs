using System;

namespace ElmeVel
{
	/// <summary>
	/// One oscilloscope found on a VISA resource: filled by ScopeInfo.AddToTdsList and by the scan
	/// of resources, kept in ArrayLists and read back by the scope acquisition. A struct, so an
	/// entry read from a list is a copy.
	/// </summary>
	public struct CONNECTEDTDS_DETAILS
	{
		/// <summary>VISA resource string of the scope.</summary>
		public string m_strInterface;
		/// <summary>Model, followed by the friendly name in brackets when there is one.</summary>
		public string m_strInstrName;
		/// <summary>Descriptor shown for the scope.</summary>
		public string m_strDescriptor;
		/// <summary>Bus type (GPIB, USB, LAN ...).</summary>
		public string m_BusName;
		/// <summary>Bandwidth as the scope reports it.</summary>
		public string m_BandWidth;
		/// <summary>Number of channels.</summary>
		public int m_nCh;
		/// <summary>Longest record length.</summary>
		public long m_MaxRecLen;
		/// <summary>True while the scope answers.</summary>
		public bool m_bConnected;
		/// <summary>The driver object of the scope.</summary>
		public ArbConnect.ScopeVisa Scope;
	}
}
