using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ArbConnect;
using ElmeVel;
using ScopeAcqPages;

namespace WaveExpress
{
	/// <summary>
	/// Scope Acquisition Wizard. Its first page lists the oscilloscopes ScanResources finds; Next
	/// connects the one selected and shows the SetupAcquisition page, whose data source, record
	/// length and acquisition mode go to the scope as they change; Next acquires that trace into
	/// the target file and previews it on the ReadytoImportWaveform page, where Finish saves the
	/// record as it stands after any rotation and opens it in a new Wave Book.
	/// </summary>
	public class ScopeAcqSheet : System.Windows.Forms.Form
	{
		private const int BLOCK_FETCH = 100000;
		private const string m_sTitle = "Scope Acquisition Wizard";

		private ScopeVisa m_objScope;
		private ArrayList m_TdsScopeList;
		private MainForm m_objMainForm;
		/// <summary>0 the scope list, 1 SetupAcquisition, 2 ReadytoImportWaveform.</summary>
		private int m_nPage = 0;
		private string m_sDataSource = "CH1";
		private string m_sFilePath = "";
		private double m_dbXStart = 0.0;
		private FileTransferStatus m_objFileTransferDlg = null;

		private System.Windows.Forms.Panel m_SelectScope;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox m_TdsList;
		private System.Windows.Forms.Label m_ScanStatus;
		private System.Windows.Forms.Button m_Refresh;
		private System.Windows.Forms.Label label3;
		private ScopeAcqPages.SetupAcquisition m_SetupAcquisition;
		private ScopeAcqPages.ReadytoImportWaveform m_ReadytoImport;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button m_Back;
		private System.Windows.Forms.Button m_Next;
		private System.Windows.Forms.Button m_Cancel;

		public ScopeAcqSheet(ref ArbConnect.ScopeVisa p_objScope, ref ArrayList p_ConnectedScopeList, MainForm p_objMainForm)
		{
			InitializeComponent();
			m_objScope = p_objScope;
			m_TdsScopeList = p_ConnectedScopeList;
			m_objMainForm = p_objMainForm;
			m_SetupAcquisition.DataSourceEvent += new SetupAcquisition.DataSourceHandler(DataSourceChanged);
			m_SetupAcquisition.AcqModeEvent += new SetupAcquisition.AcqModeHandler(AcqModeChanged);
			m_SetupAcquisition.RecLengthEvent += new SetupAcquisition.RecLengthHandler(RecLengthChanged);
			ShowPage(0);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			Color l_objBackColor = Color.FromArgb(216, 230, 253);
			Color l_objButtonColor = Color.FromArgb(165, 187, 225);
			this.m_SelectScope = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_TdsList = new System.Windows.Forms.ListBox();
			this.m_ScanStatus = new System.Windows.Forms.Label();
			this.m_Refresh = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.m_SetupAcquisition = new ScopeAcqPages.SetupAcquisition();
			this.m_ReadytoImport = new ScopeAcqPages.ReadytoImportWaveform();
			this.label4 = new System.Windows.Forms.Label();
			this.m_Back = new System.Windows.Forms.Button();
			this.m_Next = new System.Windows.Forms.Button();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// panel1: the page banner, as the two pages of ScopeAcqPages have it
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Size = new System.Drawing.Size(528, 48);
			this.label1.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(14, 6);
			this.label1.Size = new System.Drawing.Size(328, 18);
			this.label1.Text = "Select Oscilloscope";
			this.label2.Location = new System.Drawing.Point(48, 28);
			this.label2.Size = new System.Drawing.Size(440, 16);
			this.label2.Text = "Select the oscilloscope to acquire the waveform from";
			// 
			// groupBox1, m_TdsList: the scopes found, in the order of the shared list
			// 
			this.groupBox1.Controls.Add(this.m_TdsList);
			this.groupBox1.Location = new System.Drawing.Point(24, 72);
			this.groupBox1.Size = new System.Drawing.Size(488, 248);
			this.groupBox1.Text = "Oscilloscopes";
			this.m_TdsList.Location = new System.Drawing.Point(8, 20);
			this.m_TdsList.Name = "m_TdsList";
			this.m_TdsList.Size = new System.Drawing.Size(472, 212);
			this.m_TdsList.SelectedIndexChanged += new System.EventHandler(this.m_TdsList_SelectedIndexChanged);
			this.m_TdsList.DoubleClick += new System.EventHandler(this.m_Next_Click);
			this.m_ScanStatus.Location = new System.Drawing.Point(24, 332);
			this.m_ScanStatus.Name = "m_ScanStatus";
			this.m_ScanStatus.Size = new System.Drawing.Size(384, 24);
			this.m_ScanStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_Refresh.BackColor = l_objButtonColor;
			this.m_Refresh.Location = new System.Drawing.Point(424, 332);
			this.m_Refresh.Name = "m_Refresh";
			this.m_Refresh.Size = new System.Drawing.Size(88, 24);
			this.m_Refresh.Text = "&Refresh";
			this.m_Refresh.Click += new System.EventHandler(this.m_Refresh_Click);
			this.label3.Location = new System.Drawing.Point(24, 376);
			this.label3.Size = new System.Drawing.Size(488, 40);
			this.label3.Text = "Note: Select an oscilloscope and click Next to connect to it and set up the acquisition. "
				+ "Click Refresh to search for oscilloscopes again.";
			// 
			// m_SelectScope: the first page
			// 
			this.m_SelectScope.Controls.Add(this.groupBox1);
			this.m_SelectScope.Controls.Add(this.m_ScanStatus);
			this.m_SelectScope.Controls.Add(this.m_Refresh);
			this.m_SelectScope.Controls.Add(this.label3);
			this.m_SelectScope.Controls.Add(this.panel1);
			this.m_SelectScope.Location = new System.Drawing.Point(0, 0);
			this.m_SelectScope.Size = new System.Drawing.Size(528, 480);
			this.m_SetupAcquisition.Location = new System.Drawing.Point(0, 0);
			this.m_ReadytoImport.Location = new System.Drawing.Point(0, 0);
			// 
			// label4: the line above the buttons
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Location = new System.Drawing.Point(0, 482);
			this.label4.Size = new System.Drawing.Size(528, 2);
			this.m_Back.BackColor = l_objButtonColor;
			this.m_Back.Location = new System.Drawing.Point(248, 494);
			this.m_Back.Name = "m_Back";
			this.m_Back.Size = new System.Drawing.Size(80, 24);
			this.m_Back.Text = "< &Back";
			this.m_Back.Click += new System.EventHandler(this.m_Back_Click);
			this.m_Next.BackColor = l_objButtonColor;
			this.m_Next.Location = new System.Drawing.Point(336, 494);
			this.m_Next.Name = "m_Next";
			this.m_Next.Size = new System.Drawing.Size(80, 24);
			this.m_Next.Click += new System.EventHandler(this.m_Next_Click);
			this.m_Cancel.BackColor = l_objButtonColor;
			this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_Cancel.Location = new System.Drawing.Point(432, 494);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(80, 24);
			this.m_Cancel.Text = "Cancel";
			// 
			// ScopeAcqSheet
			// 
			this.BackColor = l_objBackColor;
			this.CancelButton = this.m_Cancel;
			this.ClientSize = new System.Drawing.Size(528, 528);
			this.Controls.Add(this.m_SelectScope);
			this.Controls.Add(this.m_SetupAcquisition);
			this.Controls.Add(this.m_ReadytoImport);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_Back);
			this.Controls.Add(this.m_Next);
			this.Controls.Add(this.m_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScopeAcqSheet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = m_sTitle;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ScopeAcqSheet_Closing);
			this.Load += new System.EventHandler(this.ScopeAcqSheet_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Scope list
		/// <summary>
		/// A list left from an earlier scan (and any scope still connected) is shown as it is; an
		/// empty one starts a scan.
		/// </summary>
		private void ScopeAcqSheet_Load(object sender, EventArgs e)
		{
			if (m_TdsScopeList.Count == 0)
			{
				RefreshList();
			}
			else
			{
				UpdateTdsList();
			}
		}

		/// <summary>
		/// Scans for scopes on a thread of its own (the one ScopeAcquistion scans on, so that the
		/// two never scan at once); ScanResources calls UpdateTdsList for each scope it lists.
		/// </summary>
		private void RefreshList()
		{
			try
			{
				if ((ScopeAcquistion.m_InstrScannerThread != null) && ScopeAcquistion.m_InstrScannerThread.IsAlive)
				{
					return;
				}
				m_Refresh.Enabled = false;
				m_ScanStatus.Text = "Searching for oscilloscopes...";
				ScanResources l_objScanRes = new ScanResources(this, m_TdsScopeList);
				l_objScanRes.NewResourceEvent += new ScanResources.NewResourceHandler(CatchNewResourceEvent);
				ScopeAcquistion.m_InstrScannerThread = new Thread(new ThreadStart(l_objScanRes.UpdateResList));
				ScopeAcquistion.m_InstrScannerThread.Name = "ScopeSannerThread";
				ScopeAcquistion.m_InstrScannerThread.IsBackground = true;
				ScopeAcquistion.m_InstrScannerThread.Start();
			}
			catch
			{
				m_Refresh.Enabled = true;
			}
		}

		/// <summary>
		/// Shows the scopes of the shared list, one line each, at the list's index.
		/// </summary>
		public void UpdateTdsList()
		{
			try
			{
				int l_nSel = m_TdsList.SelectedIndex;
				m_TdsList.Items.Clear();
				foreach (CONNECTEDTDS_DETAILS l_objTds in m_TdsScopeList)
				{
					m_TdsList.Items.Add(l_objTds.m_strInstrName + "   (" + l_objTds.m_strInterface + ")" + (l_objTds.m_bConnected ? "   Connected" : ""));
				}
				m_TdsList.SelectedIndex = Math.Min(Math.Max(l_nSel, 0), m_TdsList.Items.Count - 1);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Raised on the scan thread for each resource tried; the last one ends the scan.
		/// </summary>
		private void CatchNewResourceEvent(object sender, ScanResources.NewResourceArgs e)
		{
			try
			{
				if (e.CurrentIndex == e.TotalCount)
				{
					BeginInvoke(new MethodInvoker(ScanDone));
				}
			}
			catch
			{
			}
		}

		private void ScanDone()
		{
			UpdateTdsList();
			m_Refresh.Enabled = true;
			m_ScanStatus.Text = (m_TdsScopeList.Count == 0) ? "No oscilloscope found. Check the connection and click Refresh."
				: m_TdsScopeList.Count + " oscilloscope(s) found.";
			ShowPage(m_nPage);
		}

		private void m_Refresh_Click(object sender, EventArgs e)
		{
			RefreshList();
		}

		private void m_TdsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowPage(m_nPage);
		}
		#endregion

		#region Wizard pages
		private void ShowPage(int p_nPage)
		{
			m_nPage = p_nPage;
			m_SelectScope.Visible = (p_nPage == 0);
			m_SetupAcquisition.Visible = (p_nPage == 1);
			m_ReadytoImport.Visible = (p_nPage == 2);
			m_Back.Enabled = (p_nPage > 0);
			m_Next.Enabled = (p_nPage > 0) || (m_TdsList.SelectedIndex >= 0);
			m_Next.Text = (p_nPage == 2) ? "&Finish" : "&Next >";
		}

		private void m_Next_Click(object sender, EventArgs e)
		{
			if (m_nPage == 0 && m_TdsList.SelectedIndex >= 0 && ConnectScope(m_TdsList.SelectedIndex))
			{
				ShowPage(1);
			}
			else if (m_nPage == 1 && Acquire())
			{
				ShowPage(2);
			}
			else if (m_nPage == 2)
			{
				Finish();
			}
		}

		/// <summary>
		/// Back from the setup page disconnects the scope, so that another can be chosen.
		/// </summary>
		private void m_Back_Click(object sender, EventArgs e)
		{
			if (m_nPage == 1)
			{
				DisconnectScope();
				UpdateTdsList();
			}
			ShowPage(m_nPage - 1);
		}

		/// <summary>
		/// Connects the scope of the list entry through its own scope object or, if it has none,
		/// the main window's, and marks the entry connected; any other scope is disconnected first.
		/// Then fills the setup page from the scope.
		/// </summary>
		private bool ConnectScope(int p_nIndex)
		{
			try
			{
				CONNECTEDTDS_DETAILS l_objTds = (CONNECTEDTDS_DETAILS)m_TdsScopeList[p_nIndex];
				if (!l_objTds.m_bConnected)
				{
					DisconnectScope();
					if (l_objTds.Scope != null)
					{
						m_objScope = l_objTds.Scope;
					}
					if (!m_objScope.Connect(l_objTds.m_strInterface))
					{
						MessageBox.Show("1406:Connect failed.\nRefresh Visa resource list, check if the instrument is properly connected and try again", m_sTitle);
						return false;
					}
					l_objTds.Scope = m_objScope;
					l_objTds.m_bConnected = true;
					m_TdsScopeList[p_nIndex] = l_objTds;
				}
				m_objScope = l_objTds.Scope;

				// HiRes and Envelope as the acquisition dialog offers them: from model 4000 on,
				// and HiRes not between 5000 and 8000.
				ArrayList l_alAcqMode = new ArrayList(new string[] { "SAMPLE", "PEAKDETECT", "AVERAGE" });
				if (m_objScope.nModelNum >= 4000 && !(m_objScope.nModelNum > 5000 && m_objScope.nModelNum < 8000))
				{
					l_alAcqMode.Add("HIRES");
				}
				if (m_objScope.nModelNum >= 4000)
				{
					l_alAcqMode.Add("ENVELOPE");
				}
				ArrayList l_alRecLen;
				m_objScope.GetRecLengthList(out l_alRecLen);
				m_SetupAcquisition.SetResourceName(l_objTds.m_strInstrName);
				m_SetupAcquisition.SetChannelNumber(m_objScope.GetChannelNumbers());
				m_SetupAcquisition.SetMathNumber(m_objScope.GetMathNumbers());
				m_SetupAcquisition.SetRefNumber(m_objScope.GetRefNumbers());
				m_SetupAcquisition.UpdateRecordLength(l_alRecLen);
				m_SetupAcquisition.UpdateAcquisitionMode(l_alAcqMode);
				m_SetupAcquisition.SetRecordlength(m_objScope.GetRecLength().ToString());
				m_SetupAcquisition.SetAcquisitionMode(m_objScope.GetAcqMode());
				m_SetupAcquisition.SetDataSource(m_sDataSource);
				m_SetupAcquisition.SetFilePath(GetDefaultFilePath(m_sDataSource));
				UpdateTdsList();
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void DisconnectScope()
		{
			try
			{
				for (int i = 0; i < m_TdsScopeList.Count; i++)
				{
					CONNECTEDTDS_DETAILS l_objTds = (CONNECTEDTDS_DETAILS)m_TdsScopeList[i];
					if (l_objTds.m_bConnected)
					{
						if (l_objTds.Scope.IsConnected())
						{
							l_objTds.Scope.Disconnect(l_objTds.m_strInterface);
						}
						l_objTds.m_bConnected = false;
						m_TdsScopeList[i] = l_objTds;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// "&lt;Model&gt;_&lt;trace&gt;.wfm", the name the acquisition dialog gives, in the user's folder.
		/// </summary>
		private string GetDefaultFilePath(string p_sDataSource)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), m_objScope.Model + "_" + p_sDataSource + ".wfm");
		}

		/// <summary>
		/// A new data source renames the target file if it still has the name of the last one.
		/// </summary>
		private void DataSourceChanged(object sender, SetupAcquisition.DataSourceHandlerArgs e)
		{
			if (m_SetupAcquisition.GetFilePath() == GetDefaultFilePath(m_sDataSource))
			{
				m_SetupAcquisition.SetFilePath(GetDefaultFilePath(e.DataSourceEvent));
			}
			m_sDataSource = e.DataSourceEvent;
		}

		private void AcqModeChanged(object sender, SetupAcquisition.AcqModeHandlerArgs e)
		{
			try
			{
				m_objScope.SetAcqMode(e.AcqModeEvent);
				m_objScope.SetMode("RUN");
			}
			catch
			{
			}
		}

		/// <summary>
		/// The page shows the record length the scope settled on.
		/// </summary>
		private void RecLengthChanged(object sender, SetupAcquisition.RecLengthHandlerArgs e)
		{
			try
			{
				m_SetupAcquisition.SetRecordlength(m_objScope.SetRecLength2(e.RecLengthEvent).ToString());
			}
			catch
			{
			}
		}
		#endregion

		#region Acquisition
		/// <summary>
		/// Reads the data source's record, as the acquisition dialog does (a scope running
		/// continuously is stopped first, the record is read in blocks of 100000 points), saves it
		/// at the target path and previews it on the next page.
		/// </summary>
		private bool Acquire()
		{
			bool l_bResult = false;
			string l_sPath = m_SetupAcquisition.GetFilePath();
			try
			{
				if (l_sPath == "")
				{
					MessageBox.Show("Specify the target file path", m_sTitle);
					return false;
				}
				if (m_sDataSource.StartsWith("REF") && !m_objScope.GetChState(m_sDataSource))
				{
					MessageBox.Show("1403:Switch-on " + m_sDataSource + " on the Oscilloscope", m_sTitle);
					return false;
				}
				if (m_sDataSource.StartsWith("MATH") && m_objScope.MathOperation(m_sDataSource).Equals("\" \""))
				{
					MessageBox.Show("1411:No Math equation is set on the Oscilloscope", m_sTitle);
					return false;
				}
				if (m_sDataSource.StartsWith("MATH") && m_objScope.IsFrequencyDomain(m_sDataSource))
				{
					MessageBox.Show("1404:Frequency Domain Waveforms cannot be imported.  Select a Dual Math waveform", m_sTitle);
					return false;
				}
				this.Cursor = Cursors.WaitCursor;
				if (m_objScope.GetStopAfterState().Equals("RUNSTOP"))
				{
					m_objScope.Stop();
				}
				long l_nRecLen = m_objScope.GetRecLength();
				m_objScope.nNumBlocks = (int)((l_nRecLen + BLOCK_FETCH - 1) / BLOCK_FETCH);
				double[] l_dbData = new double[l_nRecLen];

				m_objFileTransferDlg = new FileTransferStatus();
				m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
				m_objFileTransferDlg.SetMin(0);
				m_objFileTransferDlg.SetMax(2 * (int)l_nRecLen);
				m_objScope.VisaFileTransferEvent += new ScopeVisa.ScopeVisaFileTransferEventHandler(UpdateProgress);
				l_bResult = m_objScope.GetWaveform(l_dbData, m_sDataSource, ref m_dbXStart)
					&& m_objScope.ConvertToA500Wfm(l_dbData, m_dbXStart, l_sPath);
				if (l_bResult)
				{
					m_sFilePath = l_sPath;
					m_ReadytoImport.SetPreviewData(l_dbData);
					m_ReadytoImport.SetFilePath(l_sPath);
					m_ReadytoImport.SetFileSize(new FileInfo(l_sPath).Length + " bytes");
				}
			}
			catch (OutOfMemoryException)
			{
				MessageBox.Show("1412:Memory not sufficient for import of waveform of this size", m_sTitle);
			}
			catch
			{
			}
			try
			{
				m_objScope.VisaFileTransferEvent -= new ScopeVisa.ScopeVisaFileTransferEventHandler(UpdateProgress);
				this.Cursor = Cursors.Default;
				m_objFileTransferDlg.Close();
				m_objFileTransferDlg.Dispose();
			}
			catch
			{
			}
			return l_bResult;
		}

		/// <summary>
		/// Transfer progress; the first report (1) shows the progress window.
		/// </summary>
		private uint UpdateProgress(object sender, ScopeVisaFileTransferEventArgs e)
		{
			try
			{
				if (e.Size == 1)
				{
					m_objFileTransferDlg.Show();
					Application.DoEvents();
				}
				m_objFileTransferDlg.UpdateProgressBar((int)e.Size);
			}
			catch
			{
			}
			return 0;
		}

		private bool SetCancelState(object sender, FileTransferCancelArgs e)
		{
			m_objScope.SetCancelState(e.CancelState);
			return true;
		}

		/// <summary>
		/// The preview page rotates its copy of the record: the file gets it as it now stands, and
		/// opens in a new Wave Book when the page asks for it.
		/// </summary>
		private void Finish()
		{
			try
			{
				m_objScope.ConvertToA500Wfm(m_ReadytoImport.GetWaveformData(), m_dbXStart, m_sFilePath);
				if (m_ReadytoImport.GetWindowStatus())
				{
					m_objMainForm.SetMultiWfmProp(0, "", -1);
					m_objMainForm.LoadAcquiredWaveform(m_sFilePath);
				}
			}
			catch
			{
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// A scan still running reports to this form: it is stopped before the form goes.
		/// </summary>
		private void ScopeAcqSheet_Closing(object sender, CancelEventArgs e)
		{
			try
			{
				if ((ScopeAcquistion.m_InstrScannerThread != null) && ScopeAcquistion.m_InstrScannerThread.IsAlive)
				{
					ScopeAcquistion.m_InstrScannerThread.Abort();
					ScopeAcquistion.m_InstrScannerThread.Join();
				}
			}
			catch
			{
			}
		}
		#endregion
	}
}
