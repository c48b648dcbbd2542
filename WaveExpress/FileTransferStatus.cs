using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Progress of a file transfer, with a cancel button (MainForm.SendWaveform, FileConnectivity,
	/// ScopeAcquistion). The transfers run on the window's own thread, so each progress update
	/// lets the window handle its messages: that is when a click on Cancel reaches
	/// FileTransferCancelEvent.
	/// </summary>
	public class FileTransferStatus : System.Windows.Forms.Form
	{
		public delegate bool FileTransferCancelArgsHandler(object sender, FileTransferCancelArgs e);

		/// <summary>
		/// Raised with CancelState true when the user cancels the transfer.
		/// </summary>
		public event FileTransferCancelArgsHandler FileTransferCancelEvent;

		private System.Windows.Forms.Label m_lblStatus;
		private System.Windows.Forms.ProgressBar m_objProgressBar;
		private System.Windows.Forms.Button m_btnCancel;

		public FileTransferStatus()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_lblStatus = new System.Windows.Forms.Label();
			this.m_objProgressBar = new System.Windows.Forms.ProgressBar();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblStatus
			// 
			this.m_lblStatus.Location = new System.Drawing.Point(12, 12);
			this.m_lblStatus.Name = "m_lblStatus";
			this.m_lblStatus.Size = new System.Drawing.Size(320, 18);
			this.m_lblStatus.Text = "Transferring file...";
			// 
			// m_objProgressBar
			// 
			this.m_objProgressBar.Location = new System.Drawing.Point(12, 36);
			this.m_objProgressBar.Name = "m_objProgressBar";
			this.m_objProgressBar.Size = new System.Drawing.Size(320, 20);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = new System.Drawing.Point(252, 66);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(80, 23);
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// FileTransferStatus
			// 
			this.ClientSize = new System.Drawing.Size(344, 100);
			this.ControlBox = false;
			this.Controls.Add(this.m_lblStatus);
			this.Controls.Add(this.m_objProgressBar);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FileTransferStatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "File Transfer Status";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		public void SetMin(int p_nMin)
		{
			m_objProgressBar.Minimum = p_nMin;
		}

		public void SetMax(int p_nMax)
		{
			m_objProgressBar.Maximum = p_nMax;
		}

		/// <summary>
		/// Moves the bar to p_nValue (held within the range set) and handles the window's
		/// pending messages, so the bar paints and Cancel can be clicked during the transfer.
		/// </summary>
		public void UpdateProgressBar(int p_nValue)
		{
			m_objProgressBar.Value = Math.Max(m_objProgressBar.Minimum, Math.Min(m_objProgressBar.Maximum, p_nValue));
			Application.DoEvents();
		}

		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			m_lblStatus.Text = "Cancelling...";
			m_btnCancel.Enabled = false;
			if (FileTransferCancelEvent != null)
			{
				FileTransferCancelEvent(this, new FileTransferCancelArgs(true));
			}
		}
	}
}
