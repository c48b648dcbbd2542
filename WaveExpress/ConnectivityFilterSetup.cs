using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// File-type filter of the PC file lists: one check box per entry of m_bWaveformSel
	/// (0 wfm, 1 pat, 2 csv, 3 txt, 4 equ, 5 set, 6 tfw, 7 isf, 8 all files). The caller hands in
	/// its selection with SetFilterInfo and reads m_bWaveformSel back after ShowDialog: OK takes
	/// the boxes, Cancel leaves the selection as it was given.
	/// </summary>
	public class ConnectivityFilterSetup : System.Windows.Forms.Form
	{
		private static readonly string[] m_aFilterNames = new string[] {
			"Waveform files (*.wfm)", "Pattern files (*.pat)", "CSV files (*.csv)", "Text files (*.txt)",
			"Equation files (*.equ)", "Setup files (*.set)", "Waveform files (*.tfw)",
			"Scope waveform files (*.isf)", "All files (*.*)" };

		public bool[] m_bWaveformSel;
		public ScopeAcquistion m_objScopeAcqParent;
		public FileConnectivity m_objFileConnParent;

		private System.Windows.Forms.CheckBox[] m_aFilterCheckBox;
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Button m_btnCancel;

		public ConnectivityFilterSetup()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_aFilterCheckBox = new System.Windows.Forms.CheckBox[m_aFilterNames.Length];
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			for (int i = 0; i < m_aFilterNames.Length; i++)
			{
				this.m_aFilterCheckBox[i] = new System.Windows.Forms.CheckBox();
				this.m_aFilterCheckBox[i].Location = new System.Drawing.Point(16, 12 + i * 24);
				this.m_aFilterCheckBox[i].Name = "m_chkFilter" + i;
				this.m_aFilterCheckBox[i].Size = new System.Drawing.Size(220, 22);
				this.m_aFilterCheckBox[i].Text = m_aFilterNames[i];
				this.Controls.Add(this.m_aFilterCheckBox[i]);
			}
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(70, 236);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(80, 23);
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(160, 236);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(80, 23);
			this.m_btnCancel.Text = "Cancel";
			// 
			// ConnectivityFilterSetup
			// 
			this.AcceptButton = this.m_btnOK;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(256, 272);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectivityFilterSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File Filter";
			this.ResumeLayout(false);
		}

		public void SetParent(ScopeAcquistion p_objParent)
		{
			m_objScopeAcqParent = p_objParent;
		}

		public void SetParent(FileConnectivity p_objParent)
		{
			m_objFileConnParent = p_objParent;
		}

		/// <summary>
		/// Takes the caller's selection (copied, so Cancel hands back the same values) and checks
		/// the boxes by it.
		/// </summary>
		public void SetFilterInfo(bool[] p_bWaveformSel)
		{
			m_bWaveformSel = (bool[])p_bWaveformSel.Clone();
			for (int i = 0; i < m_aFilterCheckBox.Length && i < m_bWaveformSel.Length; i++)
			{
				m_aFilterCheckBox[i].Checked = m_bWaveformSel[i];
			}
		}

		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < m_aFilterCheckBox.Length && i < m_bWaveformSel.Length; i++)
			{
				m_bWaveformSel[i] = m_aFilterCheckBox[i].Checked;
			}
		}
	}
}
