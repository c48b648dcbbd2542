using System;

namespace ArbConnect
{
	/// <summary>
	/// An instrument reached over the LAN by socket (FileConnectivity's "AWG Ethernet" node).
	/// Placeholder: it adds nothing to ArbBase yet, so it reports not connected and every call
	/// takes the ArbBase fallback; the issue that writes the LAN connection completes it.
	/// </summary>
	public class CArbEther : ArbBase
	{
		public CArbEther()
			:base()
		{
		}
	}
}
