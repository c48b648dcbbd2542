/*
 * Shows four facts about one instrument, one value label each, which callers fill through the Set
 * methods before showing the dialog. Its one button is both accept and cancel button and carries
 * DialogResult.OK, so Enter, Escape and the button all close it with OK.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Properties of an instrument: its name, bus, interface and whether it is connected
	/// (FileConnectivity and ScopeAcquistion fill it before ShowDialog).
	/// </summary>
	public class Properties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lblInstrumentName;
		private System.Windows.Forms.Label m_lblBusType;
		private System.Windows.Forms.Label m_lblInterfaceName;
		private System.Windows.Forms.Label m_lblConnectStatus;
		private System.Windows.Forms.Label m_lblInstrumentNameValue;
		private System.Windows.Forms.Label m_lblBusTypeValue;
		private System.Windows.Forms.Label m_lblInterfaceNameValue;
		private System.Windows.Forms.Label m_lblConnectStatusValue;
		private System.Windows.Forms.Button m_btnOK;

		public Properties()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The loop lays out one row per fact at y = 16, 42, 68 and 94, with the name at x 16 and
		/// the value at x 110. Value labels stay empty until a Set method runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblInstrumentName = new System.Windows.Forms.Label();
			this.m_lblBusType = new System.Windows.Forms.Label();
			this.m_lblInterfaceName = new System.Windows.Forms.Label();
			this.m_lblConnectStatus = new System.Windows.Forms.Label();
			this.m_lblInstrumentNameValue = new System.Windows.Forms.Label();
			this.m_lblBusTypeValue = new System.Windows.Forms.Label();
			this.m_lblInterfaceNameValue = new System.Windows.Forms.Label();
			this.m_lblConnectStatusValue = new System.Windows.Forms.Label();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			Label[] aNames = { m_lblInstrumentName, m_lblBusType, m_lblInterfaceName, m_lblConnectStatus };
			Label[] aValues = { m_lblInstrumentNameValue, m_lblBusTypeValue, m_lblInterfaceNameValue, m_lblConnectStatusValue };
			string[] aTexts = { "Instrument:", "Bus type:", "Interface:", "Status:" };
			for (int i = 0; i < aNames.Length; i++)
			{
				aNames[i].Location = new System.Drawing.Point(16, 16 + i * 26);
				aNames[i].Size = new System.Drawing.Size(90, 20);
				aNames[i].Text = aTexts[i];
				aValues[i].Location = new System.Drawing.Point(110, 16 + i * 26);
				aValues[i].Size = new System.Drawing.Size(250, 20);
				this.Controls.Add(aNames[i]);
				this.Controls.Add(aValues[i]);
			}
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(280, 126);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(80, 23);
			this.m_btnOK.Text = "OK";
			// 
			// Properties
			// 
			this.AcceptButton = this.m_btnOK;
			this.CancelButton = this.m_btnOK;
			this.ClientSize = new System.Drawing.Size(376, 162);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Properties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Instrument Properties";
			this.ResumeLayout(false);
		}

		public void SetBusType(string p_sBusType)
		{
			m_lblBusTypeValue.Text = p_sBusType;
		}

		public void SetInterfaceName(string p_sInterface)
		{
			m_lblInterfaceNameValue.Text = p_sInterface;
		}

		public void SetInstrumentName(string p_sInstrName)
		{
			m_lblInstrumentNameValue.Text = p_sInstrName;
		}

		public void SetConnectStatus(bool p_bConnected)
		{
			m_lblConnectStatusValue.Text = p_bConnected ? "Connected" : "Not connected";
		}
	}
}
