using System;

namespace ArbConnect
{
	/// <summary>
	/// Summary description for ArbLanFileTransferEventArgs.
	/// </summary>
	public class ArbLanFileTransferEventArgs : System.EventArgs
	{
		//Member Variable of the class
		private uint m_nCountSize;

		//Constructor of the class
		public ArbLanFileTransferEventArgs(uint p_nCntSize)
		{
			// Count carried to transfer progress handlers; the Size setter can change it after
			// construction.
			m_nCountSize = p_nCntSize;
		}

		//Property to access Member Variable of the class
		public uint Size 
		{
			get
			{return m_nCountSize;}
			set
			{m_nCountSize = value;}
		}
	}
}
