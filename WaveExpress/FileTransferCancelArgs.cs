using System;

namespace WaveExpress
{
	/// <summary>
	/// Public class for FileTransferCancelledEvent arguments, which includes
	/// boolean to indicate if transfer operation should be cancelled
	/// </summary>
	public class FileTransferCancelArgs : System.EventArgs
	{
		private bool m_bCancel;

		public FileTransferCancelArgs(bool p_bCancel)
		{
			m_bCancel = p_bCancel;
		}

		/// <summary>
		/// Writable, so an event handler can change the flag on the shared args object.
		/// </summary>
		public bool CancelState
		{
			get {return m_bCancel;}
			set {m_bCancel = value;}
		}
	}
}
