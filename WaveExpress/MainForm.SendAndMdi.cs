/*
 * Sends waveform files to a connected arbitrary waveform generator and runs the main window's MDI,
 * explorer panels, Wave Book combo box, saved preferences and status bar. SendWaveform looks up
 * the instrument from m_connectedInstrDetails, asks it for a series mode, stops it, transfers the
 * file, polls *OPC, then loads the waveform, applies amplitude and offset, runs it and sets the
 * channel output. Wave Book combo entries are "Wave Book" followed by a document ID, and several
 * handlers rebuild or parse that text to find a CalibMDIDoc in DocList. m_objExistingDoc, set from
 * the combo box or SetActiveDocument, is the target LoadAcquiredWaveform uses when the
 * existing-window option is checked. Most handlers catch every exception, some only writing a
 * trace line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArbConnect;
using DevComponents.DotNetBar;
namespace WaveExpress
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
    public partial class MainForm : System.Windows.Forms.Form, IMessageFilter
	{
		#region public methods 
        #region Method to Send waveform to the instrument buffer

        /// <summary>
        /// Transfers the file at p_sWfmPath to the connected instrument and sets it up on channel
        /// p_nCh with the given amplitude and offset; p_bChSelFlag decides whether the output ends
        /// opened or closed. Returns without any instrument command when nothing is connected. Each
        /// failure path restores the cursor, and once the progress dialog exists it is closed as
        /// well; an exception is traced and gets the same cleanup.
        /// </summary>
        public void SendWaveform(string p_sWfmPath, double p_dbAmp, double p_dbOff, Int16 p_nCh, bool p_bChSelFlag)
        {
            Int16 m_nRetry = 0;                  // Retry times for QueryOPC
            // Caps the *OPC polling loop below at 50 QueryOPC calls, with no pause between calls.
            Int16 m_nMaxRetry = 50;              // Max #retries for QueryOPC
            ArbBase dnObjArb = null;
            Utils objUtils = new Utils();
            string strAmp = string.Empty;
            string strOff = string.Empty;
            bool bRetry = false;

            // Each transfer call overwrites nFail, and only a value equal to ERR_OK counts as
            // success.
            uint nFail = m_nArbFail;
            uint ulTransferSize = 0;
            // Starts at 5, the same value that makes the method return early when the instrument
            // reports it.
            int nInstrTypeMode = 5;

            try
            {
                // The bare name is what the instrument commands receive; the directory is where
                // ReadFileData2 and WriteFile2K_Marker read from.
                string m_strWfmName = objUtils.ExtractNamefrompath(p_sWfmPath);
                string m_sWfmPath = objUtils.Extractpath(p_sWfmPath);

                // Fixed-point with two decimals, so 1.5 becomes "1.50"; these strings are what
                // SetVoltage and SetOffset receive.
                strAmp = p_dbAmp.ToString("f");
                strOff = p_dbOff.ToString("f");

                if (m_ConnectedInstrList.Count > 0)
                {
                    // The list count only gates the lookup; the instrument itself comes from
                    // m_connectedInstrDetails.
                    dnObjArb = ((CONNECTEDINSTR_DETAILS)m_connectedInstrDetails).m_objArbRef;
                }
                if (dnObjArb != null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The returned mode picks every later branch: 5 ends the method, 2 and 3 ask
                    // before overwriting, 4 skips ReadFileData2 and sends with
                    // SendRealWfmToIndyShannon, 1 writes with WriteFile2K_Marker, and the rest use
                    // WriteFile2.
                    nInstrTypeMode = dnObjArb.CheckAWGSeries_NEW();
                    if (nInstrTypeMode == 5)
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    else if (nInstrTypeMode == 2 || nInstrTypeMode == 3)
                    {
                        // Answering No cancels before the channel is closed or the instrument
                        // stopped, so its state is untouched.
                        if (System.Windows.Forms.MessageBox.Show(
                                "1622 : Are you sure you want to overwrite EMEM with " + m_strWfmName + "?",
                                "ArbExpress - AWG/AFG File Connectivity",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    // Output is closed and the instrument stopped before any data moves; the 500
                    // ms sleep separates the two commands.
                    dnObjArb.CloseChannel(p_nCh);
                    System.Threading.Thread.Sleep(500);
                    dnObjArb.Stop();
                    // For modes other than 4 the file data is read first; a non-OK result shows
                    // error 1605 and returns with the instrument left stopped and its channel
                    // closed.
                    if (nInstrTypeMode != 4)
                    {
                        nFail = dnObjArb.ReadFileData2(m_strWfmName, m_sWfmPath);
                        if (nFail != (uint)GlobalDefines.eERRORCODE.ERR_OK)
                        {
                            System.Windows.Forms.MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer");
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    dnObjArb.SetDefaultMSISMain();
                    // Check validity of length of wfm file.
                    InstrumentSpec objInstrSpec = new InstrumentSpec();
                    CFileManager objFileMgr = new CFileManager();
                    // The value GetFileSizeExt returns for the full path is what ValidatePoints
                    // checks as the point count.
                    long m_nWfmLen = objFileMgr.GetFileSizeExt(p_sWfmPath);


                    // ValidatePoints has already shown its warning when it returns -1, so this
                    // path only restores the cursor; the instrument stays stopped with the channel
                    // closed.
                    int errCode = ValidatePoints(m_nWfmLen, dnObjArb.m_strInstrName);
                    if (errCode == -1)
                    {
                        //No more write on instr
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // Sets the progress maximum: modes 0, 1 and 4 use the total buffer size plus
                    // 100, modes 2 and 3 use twice the point count, so 4000 points gives 8000; any
                    // other mode leaves it at 0.
                    switch (nInstrTypeMode)
                    {
                        case 0:
                        case 4:
                            dnObjArb.SetDefaultDirToRoot();
                            ulTransferSize = dnObjArb.m_nTotalBufferSize + 100; //padded 
                            break;
                        case 1:
                            dnObjArb.SetDefaultMSISMain();
                            ulTransferSize = dnObjArb.m_nTotalBufferSize + 100; //padded 
                            break;
                        case 2:
                        case 3:
                            // Datalength is passed as ulTransferSize.

                            ulTransferSize = (uint)dnObjArb.m_nTotalFileDataPoints * 2;
                            break;
                    }

                    // A new dialog is stored in the field on each call so the catch block below
                    // can close it.
                    m_objFileTransferDlg = new WaveExpress.FileTransferStatus();
                    m_objFileTransferDlg.SetMin(0);
                    m_objFileTransferDlg.SetMax((int)ulTransferSize);
                    m_objFileTransferDlg.Show();

                    // Lets the dialog paint before the blocking transfer calls.
                    System.Windows.Forms.Application.DoEvents();

                    // This method pumps the wfm data to indy.
                    if (nInstrTypeMode == 1)
                    {
                        nFail = dnObjArb.WriteFile2K_Marker(m_sWfmPath, "Main", m_strWfmName);
                    }
                    else if (nInstrTypeMode == 4)
                    {
                        // The interleave check runs only for sends that came from neither the
                        // standard-waveform dialog nor the equation editor; afterwards one set
                        // flag is cleared, FromStdwfmdlg first, so a flag affects a single send.
                        if (!FromStdwfmdlg && !FromEquEditor)
                        {
                            CheckforOptin6();
                        }
                        nFail = dnObjArb.SendRealWfmToIndyShannon(m_strWfmName);
                        if (FromStdwfmdlg)
                        {
                            FromStdwfmdlg = false;

                        }
                        else if (FromEquEditor == true)
                        {
                            FromEquEditor = false;
                        }
                    }
                    else
                    {
                        nFail = dnObjArb.WriteFile2("Main", m_strWfmName);
                    }
                    // A failed transfer shows error 1605, closes the progress dialog and returns
                    // without loading or running anything.
                    if (nFail != (uint)GlobalDefines.eERRORCODE.ERR_OK)
                    {
                        System.Windows.Forms.MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer");
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }
                    // Fixed 2 s wait after the transfer before completion polling starts.
                    System.Threading.Thread.Sleep(2000);

                    // The loop ends as soon as QueryOPC sets bRetry true, or after 50 calls;
                    // either way the method goes on to load the waveform.
                    bRetry = false;
                    m_nRetry = 0;
                    // Blocking Query using *OPC
                    while (!bRetry)
                    {
                        if (m_nRetry >= m_nMaxRetry)
                        {
                            break;
                        }
                        dnObjArb.QueryOPC(ref bRetry);
                        m_nRetry += 1;
                    }
                    // Added for AFG3k, dbl buff issue
                    if (dnObjArb.GetInstrType(dnObjArb.m_strInstrName) == 1)
                    {
                        // When GetInstrType reports 1, the channel function is set to EMEM instead
                        // of loading a file by name; a false result closes the dialog and returns
                        // with the output still closed.
                        bRetry = dnObjArb.SetAFGFunction(p_nCh, "EMEM");
                        if (!bRetry)
                        {
                            this.Cursor = Cursors.Default;
                            m_objFileTransferDlg.Close();
                            m_objFileTransferDlg.Dispose();
                            return;
                        }
                    }
                    else
                    {
                        dnObjArb.LoadFile(p_nCh, m_strWfmName);
                    }

                    // Amplitude, offset and run are each followed by a 500 ms pause before the
                    // next command.
                    dnObjArb.SetVoltage(strAmp, (short)p_nCh);
                    System.Threading.Thread.Sleep(500);
                    dnObjArb.SetOffset(strOff, (short)p_nCh);
                    System.Threading.Thread.Sleep(500);
                    dnObjArb.Run();
                    System.Threading.Thread.Sleep(500);
                    // The channel should be closed only if the check is off.
                    if (p_bChSelFlag)
                    {
                        dnObjArb.OpenChannel(p_nCh);
                    }
                    else
                    {
                        dnObjArb.CloseChannel(p_nCh);
                    }
                    this.Cursor = Cursors.Default;
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Exception Mainform in SendWaveform()");
                this.Cursor = Cursors.Default;
                if (m_objFileTransferDlg != null && !m_objFileTransferDlg.IsDisposed)
                {
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                }
            }
        }
        #endregion
        #region CheckforOptin6
        /// <summary>
        /// Sets interleave mode on the connected instrument according to the sample rate
        /// </summary>
        public void CheckforOptin6()
        {
            // Looks up the instrument as SendWaveform does and acts only when option6Available is
            // set. For the two model groups listed, interleave goes on (1) when m_dbSR is above
            // the threshold and off (0) otherwise; the test is strict, so a rate of exactly 12e9
            // is above the first threshold of 10e9 but not above the second. Other models are left
            // unchanged.
            ArbBase p_objArb = null;	// Arbitrary Waveform Generator
            if (m_ConnectedInstrList.Count > 0)
            {
                p_objArb = ((CONNECTEDINSTR_DETAILS)m_connectedInstrDetails).m_objArbRef;
            }
            if (p_objArb != null && p_objArb.option6Available)
            {
                switch (p_objArb.m_strInstrName)
                {
                    case "AWG7102":
                        if (m_dbSR > 10e9)
                        {
                            SetInterleaveCheckBoxOn(1);
                        }
                        else
                        {
                            SetInterleaveCheckBoxOn(0);
                        }
                        break;

                    case "AWG7122B":
                    case "AWG7122C":
                        if (m_dbSR > 12000000000)
                        {
                            SetInterleaveCheckBoxOn(1);
                        }
                        else
                        {
                            SetInterleaveCheckBoxOn(0);
                        }
                        break;

                    default:
                        // No Change
                        break;
                }
            }
        }
        #endregion

        #region SetInterleaveCheckBoxOn
        /// <summary>
		/// Sets interleave mode on the connected instrument
		/// </summary>
		/// <param name="val">Value of the interleave setting</param>
		public void SetInterleaveCheckBoxOn(int val) 
		{
            // Passes val straight to the instrument through SetInterleaveOn and does nothing when
            // no instrument is connected; no form control is changed here.
            ArbBase dnObjArb = null;
            if (m_ConnectedInstrList.Count > 0)
            {
                dnObjArb = ((CONNECTEDINSTR_DETAILS)m_connectedInstrDetails).m_objArbRef;
            }
            if (dnObjArb != null)
            {
                dnObjArb.SetInterleaveOn(val);
            }
		}


        #region Overloaded SendWaveform

        public void SendWaveform(string p_sWfmPath, double p_dbAmp, double p_dbOff)
		{
			// Defaults to channel 1 with its output opened after the send.
			SendWaveform(p_sWfmPath, p_dbAmp, p_dbOff, 1, true);
		}

        #endregion
        /// <summary>
		/// Checks the validity of the length wrt to instrument and sampling mode
		/// </summary>
		/// <param name="p_nWfmLen">Length of the waveform</param>
		public int ValidatePoints(long p_nWfmLen, string p_sInstrName )
		{
			// IsFileSizeValid returns 0 for a valid length; codes 1, 2 and 3 show the
			// too-few-points, too-many-points and not-a-multiple-of-step warnings, any other
			// non-zero code shows a generic message, and all of them return -1. An exception is
			// swallowed and 0 returned.
			try
			{
                InstrumentSpec objInstrSpec = new InstrumentSpec();
				int nRetVal = -1;

				nRetVal = objInstrSpec.IsFileSizeValid((uint)(p_nWfmLen ),p_sInstrName);
				if (nRetVal != 0)
				{
					if(nRetVal == 1)
						System.Windows.Forms.MessageBox.Show("\n1004:Total number of points in the waveform is less than \n minimum points required by the instrument " + p_sInstrName + ".", "ArbExpress",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					else if(nRetVal == 2)
						System.Windows.Forms.MessageBox.Show("\n1005:Total number of points exceeds maximum memory \n supported by the instrument " + p_sInstrName +".","ArbExpress",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					else if(nRetVal == 3)
						System.Windows.Forms.MessageBox.Show("\n1006:Total number of points is not a multiple of point step \n supported by the instrument " + p_sInstrName + ".", "ArbExpress",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					else
						System.Windows.Forms.MessageBox.Show(" Unknown error")  ;
					return -1;
				}
			}
			catch
			{
			}
			return 0;
		}
		#endregion
		#endregion

		#region MDI and Event handlers
		/// <summary>
		/// Runs whenever the active MDI child changes. The child is cast to WaveformView, so
		/// another child type throws and only a trace line is written. Items merged from the
		/// previous child are removed before the new child's are added, so at most one child's
		/// items are merged at a time, and a child whose AddMergeItems returns false is not
		/// remembered.
		/// </summary>
		private void main_OnMdiChildActivate()
		{
			try
			{
				if (this.ActiveMdiChild != null)
				{
					WaveformView view = (WaveformView)this.ActiveMdiChild;
					EnableWaveformList(view.IsMultipleWaveformPresent());
					if (m_LastMergedForm != null) 
					{
						m_LastMergedForm.RemoveMergeItems(this.dotNetBarManager1);
						m_LastMergedForm = null;

					}
					if (this.ActiveMdiChild is IMdiChildMenuMerge) 
					{
						m_LastMergedForm = this.ActiveMdiChild as IMdiChildMenuMerge;

						if (!m_LastMergedForm.AddMergeItems(this.dotNetBarManager1)) 
							m_LastMergedForm = null;
					}

					UpdateState();
					// Points the combo box at the view's document, so docID 3 selects "Wave
					// Book3".
					int p_nDocID = view.GetDocument().docID;
					CB_WaveBook.SelectedItem = "Wave Book" + p_nDocID ;

				}
				else
					if (m_LastMergedForm != null)
				{
					// With no active child, only the previously merged items are removed.
					m_LastMergedForm.RemoveMergeItems(this.dotNetBarManager1);
					m_LastMergedForm = null;
				}
			}
			catch 
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in main_OnMDIChildActivate in Mainform");
			}

		}
		

	
		/// <summary>
		/// Updates the state of menu items based on the active view
		/// </summary>
		private void UpdateState()
		{
			// A null active child returns at once; any active view gets zoom-in and the paste
			// button enabled, the shift properties are read, and then the view updates its own
			// state.
			WaveformView activeView = (WaveformView)(this.ActiveMdiChild);
			if (activeView == null) 
			{
				return;
			}
			try
			{
                dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_ZoomIn"].Enabled = true;
				EnablePasteTBButton(true);

				long p_nShift = 0;
				double p_dbShift = 0.0;
				GetWaveformShiftProperties(ref p_nShift,ref p_dbShift);

				activeView.UpdateState();	
			}
			catch
			{ }
		}

		public void MainForm_MdiChildActivate(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions are already caught inside main_OnMdiChildActivate; this outer catch
				// only adds a second trace message.
				main_OnMdiChildActivate();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in MainForm_MdiChildActivate in Mainform");
			}
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Any exception ends loading silently, so the settings and startup actions after the
			// failing step are skipped.
			try
			{
                timer1.Enabled = true;
				string str = null;
				string str1 = null;
				string str2 = null;
				string str3 = null;
				string str4 = null;
				string str5 = null;
				string str6 = null;

				ArbRegistry Reg = new ArbRegistry();
				/* for shortcut view */
				Reg.ReadRegistry((int)ArbRegistry.Registry.APPLICATION,"Application","Shortcut View", ref str);
				// InstrName is replaced only when the registry read succeeds.
				bool bVal = Reg.ReadRegistry((int)ArbRegistry.Registry.APPLICATION,"Application","InstrName", ref str5);
				if(bVal) 
				{	InstrName = str5;	
				}

				/* The timescale setting*/
				bVal = Reg.ReadRegistry((int)ArbRegistry.Registry.APPLICATION,"Application","TimeScale", ref str6);
				if(bVal) 
				{
					// Only the exact bool.FalseString text turns the time scale off; any other
					// stored value turns it on.
					if(str6 == bool.FalseString)
					{
						SetTimescale(false);
						MainTimeScale = false;
					}
					else
					{
						SetTimescale(true);
						MainTimeScale = true;
					}
				}
                   
				/* for prefernces*/
				bool bVal2 = Reg.ReadRegistry((int)ArbRegistry.Registry.PREFERENCE,"Preferences","SetFile", ref str1);
				bool bVal3 = Reg.ReadRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences","Norm", ref str2);
				bool bVal4 = Reg.ReadRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences","ShowPaste", ref str3);
				bool bVal5 = Reg.ReadRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences","Channel", ref str4);

                // "0" auto-hides dockwindow4 and "1" shows it; any other value, including a
                // missing one, leaves the bar as designed.
                if (str == "0")
                {
                    dotNetBarManager1.Bars["dockwindow4"].AutoHide = true;
                }
                else if (str == "1")
                {
                    dotNetBarManager1.Bars["dockwindow4"].AutoHide = false;
                }
				
				// Each preference changes only when its read succeeded, and only the exact
				// lowercase "true" turns it on, so a stored "True" turns it off.
				if (bVal2)
				{
					if (str1 == "true")
					{
						SaveSetFile = true;
					}
					else
					{
						SaveSetFile = false;
					}
				}
				if (bVal3)
				{
					if (str2 == "true")
					{
						NormOnSave = true;
					}
					else
					{
						NormOnSave = false;
					}
				}
				if (bVal4)
				{
					if (str3 == "true")
					{
						ShowPasteType = true;
					}
					else
					{
						ShowPasteType = false;
					}
				}
				if (bVal5)
				{
					if (str4 == "true")
					{
						ChannelOutput = true;
					}
					else
					{
						ChannelOutput = false;
					}
				}
				/* instantiating dotNetbarmanager panels*/
				m_objInstr_Status = (LabelItem)dotNetBarManager1.Bars["Main_statusBar"].Items["st_InstrStatus"];
				m_objInstr_Name = (LabelItem)dotNetBarManager1.Bars["Main_statusBar"].Items["st_InstrName"];
				m_objScope_Status = (LabelItem)dotNetBarManager1.Bars["Main_statusBar"].Items["st_ScopeStatus"];
				m_objScope_Name = (LabelItem)dotNetBarManager1.Bars["Main_statusBar"].Items["st_ScopeName"];
				
                dotNetBarManager1.ShowCustomizeContextMenu = false;

				this.Invalidate();
                
                
				// A resource string or file name given at startup is used only after all settings
				// are applied, so the connection or file open sees the loaded preferences.
				if (m_strResource != null)
				{
					DirectConnectThruApp(m_strResource);
				}
				if (m_sFilename != null)
				{
					Open_CmdLine(m_sFilename);
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Runs when DotNetBar asks for a docked container's control and handles only the container
		/// named "Arb_xplorer". It receives explorerBar1, and four panels are wrapped in
		/// ControlContainerItem objects and added to explorer groups 0, 4, 2 and 1. Three get the
		/// explorer font in regular style and a transparent background; the connection panel is
		/// added unchanged. If a group index is missing, the exception is swallowed and later
		/// panels are not added.
		/// </summary>
		private void dotNetBarManager1_ContainerLoadControl(object sender, System.EventArgs e)
		{
			BaseItem pItem = sender as BaseItem;
			if(pItem == null)
				return;
			try
			{
				if(pItem.Name == "Arb_xplorer")
				{

					DockContainerItem dc = pItem as DockContainerItem;
					dc.Control = this.explorerBar1;

					ControlContainerItem waveform_cci = new ControlContainerItem();
                    System.Windows.Forms.Panel panel1 = this.panelEx_Waveform;
                    panel1.Font = new System.Drawing.Font(this.explorerBar1.Font, FontStyle.Regular);
                    panel1.BackColor = Color.Transparent;
					waveform_cci.Control = panel1;
                    this.explorerBar1.Groups[0].SubItems.Add(waveform_cci);

					ControlContainerItem multiWfm_cci = new ControlContainerItem();
					System.Windows.Forms.Panel panel2 = this.panelEx_MultiWfm;
                    panel2.Font = new System.Drawing.Font(this.explorerBar1.Font, FontStyle.Regular);
                    panel2.BackColor = Color.Transparent;
					multiWfm_cci.Control = panel2;
					this.explorerBar1.Groups[4].SubItems.Add(multiWfm_cci);
					
					ControlContainerItem conn_cci = new ControlContainerItem();
					conn_cci.Control = this.panelEx_Connec;
					this.explorerBar1.Groups[2].SubItems.Add(conn_cci);

					ControlContainerItem scopeAcq_cci = new ControlContainerItem();
					System.Windows.Forms.Panel panel3 = this.panelEx1;
                    panel3.Font = new System.Drawing.Font(this.explorerBar1.Font, FontStyle.Regular);
                    panel3.BackColor = Color.Transparent;
					scopeAcq_cci.Control = panel3;
					this.explorerBar1.Groups[1].SubItems.Add(scopeAcq_cci);

				}
			}
			catch
			{
			}

		}
		
		private void lbl_StdWfm_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            // Opens the new-waveform flow with the menu item name "mnu_Sine".
            NewWaveformHandler("mnu_Sine");
		}

		private void lbl_EquEditor_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            EquationHandler();
		}
		private void lbl_Blank_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
               NewBlankWaveformHandler();
			}
			catch
			{}
		}

		private void lbl_Blank_Click(object sender, System.EventArgs e)
		{
		}

		private void linkLabel_Properties_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			InvokeWaveformProperties(0);
		}

		/// <summary>
		/// Shows the waveform properties dialog modally with the Wave Book entries, their count,
		/// the current selection and p_nActivePage. DotNetBar modal display is begun before
		/// ShowDialog and ended after. ResizeWaveform runs only for an OK result when at least one
		/// of m_bStdWfm and m_bEqnEd is false.
		/// </summary>
		public void InvokeWaveformProperties(ushort p_nActivePage)
		{
			try
			{
				System.Windows.Forms.ComboBox.ObjectCollection p_oCollWaveBook = CB_WaveBook.Items;
				UInt32 dwCount = (UInt32)CB_WaveBook.Items.Count;
                WfmProperties objFrm = new WfmProperties(this, p_oCollWaveBook, dwCount, CB_WaveBook.SelectedIndex, p_nActivePage);
				dotNetBarManager1.BeginModalDisplay();
				DialogResult dr = objFrm.ShowDialog();
				if (dr == DialogResult.OK)
				{
					if (!objFrm.m_bStdWfm || !objFrm.m_bEqnEd)
					{
						ResizeWaveform();
					}
				}
				dotNetBarManager1.EndModalDisplay();
			}
			catch
			{}
		}

		/// <summary>
		/// Same modal sequence, but the dialog also gets the standard-waveform flag, the document
		/// reference and the standard waveform; its result is not acted on here.
		/// </summary>
		public void InvokeWaveformProperties_Ex(ushort p_nActivePage, bool p_bStdWfm, 
												ref CalibMDIDoc p_objStdWfmDoc, StdWaveform p_objStdWfm)
		{
			try
			{
				System.Windows.Forms.ComboBox.ObjectCollection p_oCollWaveBook = CB_WaveBook.Items;
				UInt32 dwCount = (UInt32)CB_WaveBook.Items.Count;
                WfmProperties objFrm = new WfmProperties(this, p_oCollWaveBook, dwCount, CB_WaveBook.SelectedIndex,
												p_nActivePage, p_bStdWfm, ref p_objStdWfmDoc, p_objStdWfm);
				dotNetBarManager1.BeginModalDisplay();
				DialogResult dr = objFrm.ShowDialog();
				dotNetBarManager1.EndModalDisplay();
			}
			catch
			{}
		}
		/// <summary>
		/// As the overload above, but it passes the equation editor dialog instead of a standard
		/// waveform.
		/// </summary>
		public void InvokeWaveformProperties_Ex(ushort p_nActivePage, bool p_bStdWfm, 
												ref CalibMDIDoc p_objStdWfmDoc, CEquationEditorDlg p_objEqnEditor)
		{
			try
			{
				System.Windows.Forms.ComboBox.ObjectCollection p_oCollWaveBook = CB_WaveBook.Items;
				UInt32 dwCount = (UInt32)CB_WaveBook.Items.Count;
                WfmProperties objFrm = new WfmProperties(this, p_oCollWaveBook, dwCount, CB_WaveBook.SelectedIndex,
												p_nActivePage, p_bStdWfm, ref p_objStdWfmDoc, p_objEqnEditor);
				dotNetBarManager1.BeginModalDisplay();
				DialogResult dr = objFrm.ShowDialog();
				dotNetBarManager1.EndModalDisplay();
			}
			catch
			{}
		}
		
		private void linkLabel1_Click(object sender, System.EventArgs e)
		{
			ScopeAcquisition();
		}
		
		private void linkLabel_FT_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ArbFileTransfer(false);
		}

		private void linkLabel_ScopeWizard_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ScopeAcquisitionWizard();
		}

		public void RecalcDotnetBar()
		{
			try
			{
				// Recomputes the main menu bar layout after its items change.
				dotNetBarManager1.Bars["mainmenu"].RecalcLayout();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in rb_ExistingWnd_CheckedChanged in MainForm");
			}

		}
		/// <summary>
		/// Removes every document whose docID equals p_nDocID. Stepping i back after a removal
		/// keeps the element that shifts into the freed index from being skipped: with IDs [2, 5,
		/// 5, 7] and p_nDocID 5, index 1 is removed, i returns to 1, and the second 5 is removed
		/// too.
		/// </summary>
		public void RemoveFromDocList(int p_nDocID)
		{
			try
			{
				CalibMDIDoc pD;
				for (int i=0;i<DocList.Count;i++)
				{
					pD = (CalibMDIDoc)DocList[i];
					if(pD.docID == p_nDocID)
					{
						DocList.Remove(pD);
						i--;
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Returns the first document whose docID matches, or null when none matches or iteration
		/// throws.
		/// </summary>
		public CalibMDIDoc GetDocumentPos(int p_nDocID)
		{
			CalibMDIDoc p_objDocPos = null;
			try
			{
				foreach(CalibMDIDoc pD in DocList)
					if(pD.docID == p_nDocID)
					{	
						p_objDocPos = pD; 
						return p_objDocPos;
					}

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in MainForm::GetDocumentPos");
			}
			return p_objDocPos;
		}

		/// <summary>
		/// Stores the data values and both marker arrays in the shared global object, in that
		/// order; the getters below read them back.
		/// </summary>
		public void SetGlobalClassData(double[] p_dbVal, int[] p_aM1, int[] p_aM2)
		{
			try
			{
				m_objGblClass.SetDataValue(p_dbVal);
				m_objGblClass.SetMarker1Val(p_aM1);
				m_objGblClass.SetMarker2Val(p_aM2);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetGlobalClassData in MainForm");
			}

		}
		public double[] GetGlobalClassData()
		{
			return m_objGblClass.GetDataValue();
		}
		public void SetGlobalClassM1(int[] p_aM1)
		{
			try
			{
				m_objGblClass.SetMarker1Val(p_aM1);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetGlobalClassM1 in Mainform");
			}
		}
		public int[] GetGlobalClassM1()
		{
			try
			{
				// An exception is traced and null returned, so callers must handle a null array.
				return m_objGblClass.GetMarker1Val();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetGlobalClassM1 in Mainform");
			}
			return null ;
		}
		public void SetGlobalClassM2(int[] p_aM2)
		{
			try
			{
				m_objGblClass.SetMarker2Val(p_aM2);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetGlobalClassM1 in Mainform");
			}
		}
		public int[] GetGlobalClassM2()
		{
			try
			{
				return m_objGblClass.GetMarker2Val();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetGlobalClassM1 in Mainform");
			}
			return null;
		}

		/// <summary>
		/// Enables the multi-waveform subpanel only while the existing-window option is checked;
		/// this method never disables it.
		/// </summary>
		public void EnableWaveformList(bool p_bVal)
		{
			try
			{
				if(this.rb_ExistingWnd.Checked)
				{
					panelEx_MultiWfm_Subpanel.Enabled = true;
				}
			}
			catch
			{}

		}
		/// <summary>
		/// Enables the existing-window option and appends an entry such as "Wave Book4" for 4; that
		/// text format is what CB_WaveBook_SelectedIndexChanged parses.
		/// </summary>
		private void AddToExistingWindowComboBox(int p_ndocumentCount)
		{

			try
			{
				rb_ExistingWnd.Enabled = true;
				CB_WaveBook.Items.Add("Wave Book" + p_ndocumentCount);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in AddToExistingWindowComboBox in mainform");
			}
			
		}
		/// <summary>
		/// Drops the first nine characters, the length of "Wave Book", so "Wave Book12" gives 12,
		/// then makes that document the target for loading into an existing window. Text that does
		/// not parse leaves m_objExistingDoc unchanged; an ID with no document sets it to null.
		/// </summary>
		private void CB_WaveBook_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				string p_WB;
				int	p_ndocumentCount = 0;
				ComboBox pCmb = (ComboBox)sender;
				p_WB = pCmb.Text;
				p_WB = p_WB.Remove(0,9);
				p_ndocumentCount = Convert.ToInt32(p_WB);
				CalibMDIDoc p_objDocPos = GetDocumentPos(p_ndocumentCount); 
				m_objExistingDoc = p_objDocPos;
			}	
			catch
			{}
		}

		/// <summary>
		/// Sets the document that LoadAcquiredWaveform uses when the existing-window option is
		/// checked.
		/// </summary>
		public void SetActiveDocument(CalibMDIDoc p_objMDIDoc)
		{
			
			try
			{
				m_objExistingDoc = p_objMDIDoc;
			}
			catch
			{}
		}

		/// <summary>
		/// p_nType 0 checks the new-window option and 1 the existing-window option; p_nSR 1 checks
		/// rb_Change_Clk_Existing and 0 checks rb_Change_ClkIn. Other values leave those controls
		/// as they are.
		/// </summary>
		public void SetMultiWfmProp(int p_nType, string p_sWB, int p_nSR)
		{
			try
			{
				string p_swb;

				if(p_nType == 0)
				{
					rb_NewWnd.Checked = true;
				}
				else if(p_nType == 1)
				{
					rb_ExistingWnd.Checked = true;
				}

                // Each entry equal to p_sWB is selected in turn, so with duplicates the last match
                // stays selected.
                for (int i = 0; i < CB_WaveBook.Items.Count; i++)
				{
					p_swb = (string)CB_WaveBook.Items[i];
					if(p_swb == p_sWB)
					{
                        CB_WaveBook.SelectedIndex = i;
					}
				}

					if(p_nSR == 1)
					{
						rb_Change_Clk_Existing.Checked = true;

					}	
					else if(p_nSR == 0)
					{
						rb_Change_ClkIn.Checked = true;

					}
				
			}
			catch
			{
				;
			}
		}

		
		/// <summary>
		/// Removes every entry whose text equals "Wave Book" plus p_nID; the comparison is exact,
		/// so removing ID 1 leaves "Wave Book12". The index steps back after each removal so
		/// adjacent matches are not skipped.
		/// </summary>
		public void RemoveComboBoxEntry(int p_nID)
		{

			try
			{
				string p_wb = "Wave Book" + p_nID;
				object p_obj = null;

                for (int iCnt = 0; iCnt < CB_WaveBook.Items.Count; iCnt++)
				{
                    p_obj = CB_WaveBook.Items[iCnt];
					if(p_obj.ToString() == p_wb)
					{
						CB_WaveBook.Items.Remove(p_obj);
						iCnt--;
					}
				}

                // With no entries left, the subpanel is disabled, the new-window option is checked
                // and the box shows prompt text.
                if (CB_WaveBook.Items.Count == 0)
				{
					panelEx_MultiWfm_Subpanel.Enabled = false;
					this.rb_NewWnd.Checked =  true;
                    var cmb_txt = "Select the Wave Book";
                    CB_WaveBook.Text = cmb_txt;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in Remove ComboBoxEntry in MainForm");
			} 
		}

		private void rb_ExistingWnd_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
                // Only the handler of the button that became checked changes anything: it enables
                // the subpanel and makes this option bold and the other regular.
                var boldFont = new System.Drawing.Font(explorerBar1.Font, FontStyle.Bold);
                var regularFont = new System.Drawing.Font(explorerBar1.Font, FontStyle.Regular); 
                if (rb_ExistingWnd.Checked)
                {
                        panelEx_MultiWfm_Subpanel.Enabled = true;
                        rb_NewWnd.Font = regularFont;
                        rb_ExistingWnd.Font = boldFont;
                    
                }
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in rb_ExistingWnd_CheckedChanged in MainForm");
			}
		}

		private void rb_NewWnd_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
                var boldFont = new System.Drawing.Font(explorerBar1.Font, FontStyle.Bold);
                var regularFont = new System.Drawing.Font(explorerBar1.Font, FontStyle.Regular); 
				// Mirror of the existing-window handler: disables the subpanel and bolds the
				// new-window option.
				if(rb_NewWnd.Checked)
				{
					panelEx_MultiWfm_Subpanel.Enabled = false;
					rb_NewWnd.Font = boldFont;
					rb_ExistingWnd.Font = regularFont;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in rb_ExistingWnd_CheckedChanged in MainForm");
			}
		}


		/// <summary>
		/// Handles a scope import event by loading the file named in the event arguments and
		/// returns that name whether or not loading succeeded.
		/// </summary>
		private string AutoloadTdsWfm(object sender, ScopeAcquistion.ImportWaveformEventArgs e)
		{
			string Filename = string.Empty;
			try
			{
				Filename = e.FileName;
				LoadAcquiredWaveform(Filename);
			}
			catch
			{
                System.Diagnostics.Trace.WriteLine("AutoloadTdsWfm exception in Mainform");
			}
			return Filename;
		}
		/// <summary>
		/// Returns an empty string on each failure path and null on success or exception.
		/// </summary>
		public string LoadAcquiredWaveform(string p_sPath)
		{
			try
			{
				CalibMDIDoc p_objDoc = null;
				// The target is a new document or m_objExistingDoc, chosen by the radio buttons;
				// with neither checked, the null check below returns an empty string.
				if(rb_NewWnd.Checked)
				{
					p_objDoc = CreateDocument();
				}
				else if(rb_ExistingWnd.Checked)
				{
					if (m_objExistingDoc == null)
					{
						System.Windows.Forms.MessageBox.Show(" No Wave Book available to open new Waveform");
						return "";
					}
					else
						p_objDoc = m_objExistingDoc;							
					
				}

				if (p_objDoc == null)
					return "";

				// A non-zero result counts as a failed open.
				int nRet = p_objDoc.OpenDocument_EX(p_sPath);
				if (nRet != 0)
				{
					// A document that still holds at least one waveform series is kept; otherwise
					// its combo entry and list entry are removed, and items are disabled once no
					// documents remain.
					if (p_objDoc.WfmSeriesList.Count >= 1)
						return "";
					RemoveComboBoxEntry(p_objDoc.docID);
					RemoveFromDocList(p_objDoc.docID);
					if (DocList.Count <= 0)
						DisableItems();
					p_objDoc = null;
					return "";
				}
				// On success the document's first view is shown and the item and toolbar buttons
				// are enabled.
				WaveformView view = (WaveformView)p_objDoc.viewList[0];
				view.Show();
				EnableItems();
				EnableStdToolbarButton();
				EnableWFMToolbarButtons();
			}
			catch
			{
			}
			return null;

		}
	

		/// <summary>
		/// Refreshes the active view's clock text and the status-bar labels on each tick: green
		/// "Connected" with the model name, or red "Not Connected".
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
            try
            {
                
                WaveformView objWaveView = (WaveformView)this.ActiveMdiChild;
                if (objWaveView != null)
                {
                    objWaveView.SetClockInStatusBar();
                }
                if (m_objArbEther != null)
                {
                    if (m_objArbEther.GetConnectionStatus())
                    {
                        (m_objInstr_Name).Text = "Arb: " + m_objArbEther.m_strInstrName;
                        (m_objInstr_Status).Text = "Status: Connected";
                        m_objInstr_Status.ForeColor = Color.Green;
                    }
                    else
                    {
                        (m_objInstr_Name).Text = "Arb: ";
                        (m_objInstr_Status).Text = "Status: Not Connected";
                        m_objInstr_Status.ForeColor = Color.Red;
                    }
                }
                // With m_bVisa set, the scope labels are updated and the instrument label is
                // decided again, preferring the VISA connection to the Ethernet one, so it
                // overwrites what the block above wrote.
                if (m_bVisa)
                {
                    if (m_TdsScope.IsConnected())
                    {
                        (m_objScope_Name).Text = "Oscilloscope: " + m_TdsScope.Model;
                        (m_objScope_Status).Text = "Status: Connected";
                        m_objScope_Status.ForeColor = Color.Green;
                    }
                    else
                    {
                        (m_objScope_Name).Text = "Oscilloscope: ";
                        (m_objScope_Status).Text = "Status: Not Connected";
                        m_objScope_Status.ForeColor = Color.Red;
                    }

                    if (m_objArbVisa.GetConnectionStatus())
                    {
                        (m_objInstr_Name).Text = "Arb: " + m_objArbVisa.m_strInstrName;
                        (m_objInstr_Status).Text = "Status: Connected";
                        m_objInstr_Status.ForeColor = Color.Green;
                    }
                    else if (m_objArbEther.GetConnectionStatus())
                    {
                        (m_objInstr_Name).Text = "Arb: " + m_objArbEther.m_strInstrName;
                        (m_objInstr_Status).Text = "Status: Connected";
                        m_objInstr_Status.ForeColor = Color.Green;
                    }
                    else
                    {
                        (m_objInstr_Name).Text = "Arb: ";
                        (m_objInstr_Status).Text = "Status: Not Connected";
                        m_objInstr_Status.ForeColor = Color.Red;
                    }
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n Exception in Timer Tick");
            }
		}
        private void barTopDockSite_Click(object sender, System.EventArgs e)
        {

        }

        private void dotNetBarManager1_ExpandedChange(object sender, EventArgs e)
        {
            // A sender that is not a BaseItem returns at once, and no other work is done.
            BaseItem pItem = sender as BaseItem;
            if (pItem == null)
                return;
           
        }

		#endregion
	}
}
