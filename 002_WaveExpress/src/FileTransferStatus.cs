using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Progress of a file transfer, with a cancel button. Placeholder with the members its
	/// callers (MainForm.SendWaveform, FileConnectivity, ScopeAcquistion) use; the issue that
	/// writes this window completes it.
	/// </summary>
	public class FileTransferStatus : System.Windows.Forms.Form
	{
		public delegate bool FileTransferCancelArgsHandler(object sender, FileTransferCancelArgs e);

		public event FileTransferCancelArgsHandler FileTransferCancelEvent;

		public FileTransferStatus()
		{
			throw new NotImplementedException("FileTransferStatus");
		}

		public void SetMin(int p_nMin)
		{
			throw new NotImplementedException();
		}

		public void SetMax(int p_nMax)
		{
			throw new NotImplementedException();
		}

		public void UpdateProgressBar(int p_nValue)
		{
			throw new NotImplementedException();
		}
	}
}
