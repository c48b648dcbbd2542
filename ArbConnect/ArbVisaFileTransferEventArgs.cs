/*
 * Event data holding one unsigned size count, set by the constructor and replaceable through Size.
 */
using System;

namespace ArbConnect
{
	public class ArbVisaFileTransferEventArgs : System.EventArgs
	{
		private uint m_nCountSize;
		public ArbVisaFileTransferEventArgs( uint p_nCntSize ) : base()
		{
			m_nCountSize = p_nCntSize;
		}
		public uint Size
		{
			get
			{
				return m_nCountSize;
			}
			set
			{
				m_nCountSize = value;
			}
		}
	}
}
