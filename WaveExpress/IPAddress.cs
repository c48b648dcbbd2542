using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Asks for the address of the instrument on the LAN ("AWG Ethernet" node of the file transfer
	/// dialog): an IP address, or "address:port" when the instrument's socket is not on the usual
	/// port. OK keeps it in the registry, where FileConnectivity.GetIPAddressFromRegistry reads
	/// it, and connects to it (FileConnectivity.ConnectLAN_NEW).
	/// </summary>
	public class IPAddress : System.Windows.Forms.Form
	{
		private FileConnectivity m_objParent;
		private System.Windows.Forms.Label m_lblIPAddress;
		private System.Windows.Forms.TextBox m_txtIPAddress;
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Button m_btnCancel;

		public IPAddress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_lblIPAddress = new System.Windows.Forms.Label();
			this.m_txtIPAddress = new System.Windows.Forms.TextBox();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblIPAddress
			// 
			this.m_lblIPAddress.Location = new System.Drawing.Point(12, 16);
			this.m_lblIPAddress.Name = "m_lblIPAddress";
			this.m_lblIPAddress.Size = new System.Drawing.Size(90, 20);
			this.m_lblIPAddress.Text = "IP address:";
			// 
			// m_txtIPAddress
			// 
			this.m_txtIPAddress.Location = new System.Drawing.Point(104, 14);
			this.m_txtIPAddress.Name = "m_txtIPAddress";
			this.m_txtIPAddress.Size = new System.Drawing.Size(180, 20);
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(118, 48);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(80, 23);
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(204, 48);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(80, 23);
			this.m_btnCancel.Text = "Cancel";
			// 
			// IPAddress
			// 
			this.AcceptButton = this.m_btnOK;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(298, 84);
			this.Controls.Add(this.m_lblIPAddress);
			this.Controls.Add(this.m_txtIPAddress);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IPAddress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set IP Address";
			this.ResumeLayout(false);
		}

		public void SetParent(FileConnectivity p_objParent)
		{
			m_objParent = p_objParent;
		}

		/// <summary>
		/// The address goes into the last "IPAddress&lt;n&gt;" key of the dialog's settings (the first
		/// one when there is none yet), then the parent connects to it.
		/// </summary>
		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			string strIPAddress = m_txtIPAddress.Text.Trim();
			if (strIPAddress == "")
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				return;
			}
			ArbRegistry objArbReg = new ArbRegistry();
			int nKeyCount = 0;
			objArbReg.GetSubKeyCount((int)ARB_REG_LIST.ARB_DIALOG_FOLDER, "AWG/AFG File Transfer and Control", ref nKeyCount);
			objArbReg.WriteInstrumentListToRegistry((int)ARB_REG_LIST.ARB_DIALOG_FOLDER, "AWG/AFG File Transfer and Control",
				"IPAddress" + Math.Max(nKeyCount - 1, 0), "IPAddress", strIPAddress);
			if (m_objParent != null)
			{
				m_objParent.m_strIPAddress = strIPAddress;
				m_objParent.ConnectLAN_NEW();
			}
		}
	}
}
