/*
 * Partial form code that turns drag-and-drop onto the AFG memory labels into instrument transfers,
 * parses and range-checks typed voltage and offset text, and filters keystrokes in voltage fields.
 * It also restores and saves the last local directory tree selection through the registry and
 * copies connected-instrument details into the form's own list. Each drop handler follows the same
 * sequence: ListViewCopy, ReadFileData2, a FileTransferStatus progress dialog, WriteFile2, a check
 * of m_bAbortFlag, and finally SetAFGFunction and OpenChannel on the selected channel. Typed
 * values are stored in the shared fields m_dbVoltage and m_dbVOffset, which the IsUser...Valid
 * methods then compare against caller-supplied limits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PreviewComponent_DLL;
using ElmeVel;
using WaveExpress;
using ArbConnect;

namespace WaveExpress
{
	public partial class FileConnectivity : Form, IMessageFilter
	{
		void Highlight_Last_Selected_Node()
		{
			try
			{
			// The saved path is read from hive 0 under the same key and value name that
			// FileConnectivity_Closing writes, so these two methods form a save and restore pair.
			ArbRegistry objArbRegistry = new ArbRegistry();
			string strPCLastPath = "";
			bool nResult = objArbRegistry.ReadRegistry(0, "AWG/AFG File Transfer and Control", "PCPath", ref strPCLastPath);

			// The first three characters are the root node text. If nothing was read, the path is
			// empty, Substring throws, and the catch block ends the method without selecting
			// anything.
			string strRootPath = strPCLastPath.Substring(0, 3);
			int nChrCnt = 0;
			if (strPCLastPath.Length > 3)
			{
				// Index 3 is skipped because the saved value is a TreeNode.FullPath, which puts a
				// separator after the three-character root text. For example, "C:\" + "\" +
				// "Data\Wave" gives a root of "C:\" and a remainder of "Data\Wave".
				string strTempPath = strPCLastPath.Substring(4, strPCLastPath.Length - 4);
				// This first pass only counts segments so the array can be sized. "Data\Wave"
				// counts 2, and a trailing backslash as in "Data\" counts 1, because the loop
				// stops once the remainder is empty.
				while (strTempPath.Length != 0)
				{
					char ch = '\\';
					int nFind = strTempPath.IndexOf(ch);
					if (nFind == -1)
					{
						nChrCnt++;
						break;
					}
					else
					{
						nChrCnt++;
						strTempPath = strTempPath.Substring(nFind+1, (strTempPath.Length - (nFind+1)));
					}
				}
			}
			// Slot 0 holds the root and slots 1..n hold the folder names. For the example above
			// the array is ["C:\", "Data", "Wave"].
			string[] strArrayPath = new string[nChrCnt + 1];
			int nArrayCnt = 1;
			strArrayPath[0] = strRootPath;
			if (strPCLastPath.Length > 3)
			{
				// This second pass repeats the same split and fills the slots in order. nArrayCnt
				// advances only when a separator was found.
				string strPath = strPCLastPath.Substring(4, strPCLastPath.Length - 4);
				while (strPath.Length != 0)
				{
					int nFind = strPath.IndexOf('\\');
					if (nFind == -1)
					{
						strArrayPath[nArrayCnt] = strPath as string;
						break;
					}
					else
					{
						strArrayPath[nArrayCnt] = strPath.Substring(0, nFind);
						string strTemp = strPath.Substring(nFind+1, (strPath.Length - (nFind+1)));
						strPath = strTemp;
						nArrayCnt++;
					}
				}
			}
			// Search for First node
			int nRootNodeCnt = m_objLocalDirTreeView.GetNodeCount(false);
			for (int nCnt = 0; nCnt < nRootNodeCnt; nCnt++)
			{
				string strNodeText = m_objLocalDirTreeView.Nodes[nCnt].Text;
				// The comparison is case-sensitive (ignoreCase false), so the stored text must
				// match the node text exactly.
				int nResult1 = String.Compare(m_objLocalDirTreeView.Nodes[nCnt].Text, (string)strArrayPath[0], false);
				if (nResult1 == 0)
				{
					m_objLocalDirTreeView.Nodes[nCnt].Expand();
					m_objLocalDirTreeView.SelectedNode = m_objLocalDirTreeView.Nodes[nCnt];
					break;
				}
			}
			if (strArrayPath.GetLength(0) > 1)
			{
				for (int nArrCnt = 1; nArrCnt < strArrayPath.GetLength(0); nArrCnt++)
				{
					// Each level searches only the children of the node currently selected. If no
					// child matches, the selection stays put and the next segment is looked up
					// under that same node. If the root was never matched and SelectedNode is
					// null, the exception is caught below.
					int nchildNodeCnt = m_objLocalDirTreeView.SelectedNode.GetNodeCount(false);
					for (int nCnt = 0; nCnt < nchildNodeCnt; nCnt++)
					{
                        int nResult2 = String.Compare(m_objLocalDirTreeView.SelectedNode.Nodes[nCnt].Text, (string)strArrayPath[nArrCnt], false);
						if (nResult2 == 0)
						{
							m_objLocalDirTreeView.SelectedNode.Nodes[nCnt].Expand();
							m_objLocalDirTreeView.SelectedNode = m_objLocalDirTreeView.SelectedNode.Nodes[nCnt];
							break;
						}
					}
				}
			}
			}catch
			{
				Trace.WriteLine("Exception in Highlight selected node- fileconnectivity");
			}
		}

		void UpdateLocalConnected_Instr_List()
		{
			// Fill Dialog variable connectedinstrlist array with the list given by Dialog main

			try
			{
				string InterfaceString = string.Empty;
				// Nothing is copied and the LAN flag is left untouched when the source list is
				// empty.
				if (m_MnFrmconnectedInstrDetails.Count > 0)
				{
					int nInstrCnt = m_MnFrmconnectedInstrDetails.Count;
					ArbBase mArbRef = null;
					CONNECTEDINSTR_DETAILS objConnectedInstrDetails = new CONNECTEDINSTR_DETAILS();
                    // The counter advances by two on every pass, so only the entries at indexes 0,
                    // 2, 4 and so on are copied. Each copied entry is appended to whatever
                    // m_structConnectedInstrList already holds.
                    for (int nCnt = 0; nCnt < nInstrCnt; nCnt++ , nCnt++)
					{
						CONNECTED_INSTR_LIST objConnectedInstrList;
						objConnectedInstrDetails = (CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[nCnt];
						InterfaceString = objConnectedInstrDetails.m_strInterfaceString;
						mArbRef = objConnectedInstrDetails.m_objArbRef;
						objConnectedInstrList.InterfaceString = InterfaceString;
						objConnectedInstrList.m_ObjInstrRef = mArbRef;
						m_structConnectedInstrList.Add(objConnectedInstrList);
					}
					//Check for LAN Connectivity.  check for the existence of LAN
					
					//Only give the IP address from the first Arb Instrument found

					mArbRef = ((CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[0]).m_objArbRef;
					string strClassName = GetClassName(mArbRef);
					if (strClassName == "CArbEther")
					{
						m_bLANConnetedFlag = true;
						m_strIPAddress = ExtractIPAddrFromLANInterfaceStr(((CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[0]).m_strInterfaceString);
					}
				}
			}catch
			{
				Trace.WriteLine("UpdateLocalConnected_Instr_List exception");
			}
		}

		/// <summary>
		/// Returns the text between the first and the last "::" of an interface string. Strings
		/// shorter than 23 characters, or strings whose slice cannot be taken, give an empty
		/// string.
		/// </summary>
		private string ExtractIPAddrFromLANInterfaceStr(string l_strInterfce)
		{
			string strIPAddress = string.Empty;
			try
			{
				if (l_strInterfce == null) return "";

				int nFirstOccurrence = 0;
				int nSecondOccurrence = 0;
				if (l_strInterfce.Length >= 23)
				{
					// In a worked case, "PREFIX::MIDDLE_PART::SUFFIX" has its first "::" at 6, so
					// the start becomes 8. The last "::" is at 19, giving a length of 11 and the
					// result "MIDDLE_PART".
					nFirstOccurrence = l_strInterfce.IndexOf("::");
					nFirstOccurrence++;
					nFirstOccurrence++;
					// With only one "::", or none, the computed length is -2. Substring then
					// throws, the catch block logs it, and the empty initial value is returned.
					nSecondOccurrence = l_strInterfce.LastIndexOf("::");
					strIPAddress = l_strInterfce.Substring(nFirstOccurrence, nSecondOccurrence - nFirstOccurrence);
				}
			}catch
			{
				Trace.WriteLine("FileConnectivity Exception in ExtractIPAddrFromLANInterfaceStr");
			}

			return strIPAddress;
		}

	
		/// <summary>
		/// Handles a drop onto the EMEM label. It loads the dragged local file, writes it to the
		/// instrument, selects the EMEM function on the chosen channel and turns the output on.
		/// </summary>
		private void m_LabelAFGEMEMFile_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// m_nFail is only the starting value. Each transfer call overwrites dwResult, and any
			// nonzero value is treated as failure.
			uint dwResult = m_nFail;
			bool blResult = false;
			try
			{
				if (m_ObjInstr == null)
					return;

				string strDATA = e.Data.GetData(DataFormats.Text).ToString();
				string[] strSplitData;
				// Only drag text that splits on commas into exactly three fields with "Local" as
				// the third is acted on. Any other text falls through to the cursor reset at the
				// end.
				strSplitData = strDATA.Split(new Char[] {','});
				
				if (strSplitData.Length == 3)
				{
					if (strSplitData[2] == "Local")
					{
						// m_bLFLVCopyFlag, m_strLFileName and m_strLFilePath are read only after
						// this call, so they reflect what ListViewCopy leaves behind.
						ListViewCopy();
						
						if (m_bLFLVCopyFlag == true)
						{
							if( (m_strLFileName == "")  || (m_strLFilePath == "") )
								return;

							this.Cursor = Cursors.WaitCursor;   
							// This read must come before the progress dialog is created, because
							// m_nTotalFileDataPoints sizes the dialog's maximum.
							dwResult = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
							
							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								return;
							}
				
							if (m_strLFileName == "")
								return;
			
							m_objFileTransferDlg = new FileTransferStatus();
							// The dialog's cancel event is wired to SetCancelState, and
							// m_bAbortFlag is checked only after WriteFile2 returns.
							m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
							m_objFileTransferDlg.SetMin(0);
							// The maximum is twice the point count, so a 1000-point file gives a
							// range of 0..2000.
							m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*2));
							m_objFileTransferDlg.Show();
							
							// Lets the newly shown dialog paint before the blocking write starts.
							Application.DoEvents();

							dwResult = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);

							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								m_objFileTransferDlg.Close();
								m_objFileTransferDlg.Dispose();
								return;
							}

							if (m_bAbortFlag == true)
							{
								this.Cursor = Cursors.Default;
								// The flag is cleared here so that the next transfer does not
								// begin in the aborted state.
								m_bAbortFlag = false;
								return;
							}
						
							this.Cursor = Cursors.Default;
							m_objFileTransferDlg.Close();
							m_objFileTransferDlg.Dispose();
                            
							short nChnno = GetChannelSelected();
							// If setting the function fails, the method returns and the on/off
							// checkbox keeps its previous state.
							blResult = this.m_ObjInstr.SetAFGFunction(nChnno, "EMEM");
							if (blResult == false)
								return;

							// The checkbox mirrors whether the channel actually opened, not the
							// user's earlier choice.
							blResult = m_ObjInstr.OpenChannel(nChnno);
							if (blResult == false)
							{
								AFGOnOffCheckBox.Checked = false;
							}
							else
								AFGOnOffCheckBox.Checked = true;

						}
						else
							this.Cursor = Cursors.VSplit;
					}
				}
			}catch
			{
				Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEMEMFile_DragDrop()");
				this.Cursor = Cursors.Default;
				// On any exception the cursor is restored and CloseFileTransferDlg is called to
				// remove a dialog that may still be open.
				CloseFileTransferDlg();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Offers a copy effect only for text payloads, which matches the drop handlers that read
		/// DataFormats.Text.
		/// </summary>
		private void m_LabelAFGEMEMFile_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				if (e.Data.GetDataPresent(DataFormats.Text))
					e.Effect = DragDropEffects.Copy;
				else
					e.Effect = DragDropEffects.None;
			}catch
			{
				Trace.WriteLine("m_LabelAFGEMEMFile_DragEnter exception");
			}
		}

		private void barTopDockSite_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Same transfer sequence as the EMEM drop, except that after the write the data is copied
		/// into user slot USER1, and USER1 becomes the channel function.
		/// </summary>
		private void m_LabelAFGUSER1File_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			uint dwResult = m_nFail;
			bool blResult = false;
			try
			{
				if (m_ObjInstr == null)
					return ;

				string strDATA = e.Data.GetData(DataFormats.Text).ToString();
				string[] strSplitData;
				strSplitData = strDATA.Split(new Char[] {','});
				
				if (strSplitData.Length == 3)
				{
					if (strSplitData[2] == "Local")
					{
						// Check for Read Complete else return
						ListViewCopy();
						
						if (m_bLFLVCopyFlag == true)
						{
							if( (m_strLFileName == "")  || (m_strLFilePath == "") )
								return;

							this.Cursor = Cursors.WaitCursor;                       	
							dwResult = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
							
							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								return;
							}
				
							if (m_strLFileName == "")
								return;
			
							m_objFileTransferDlg = new FileTransferStatus();
							m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
							m_objFileTransferDlg.SetMin(0);
							m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*2));
							m_objFileTransferDlg.Show();
							
							Application.DoEvents();

							dwResult = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);

							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								m_objFileTransferDlg.Close();
								m_objFileTransferDlg.Dispose();
								return;
							}

							if (m_bAbortFlag == true)
							{
								this.Cursor = Cursors.Default;
								m_bAbortFlag = false;
								return;
							}

							// This runs only after a successful write that was not aborted. Its
							// result is stored in dwResult and is not compared before the function
							// is set.
							dwResult = m_ObjInstr.WriteToAFG_USER("USER1");
							
							this.Cursor = Cursors.Default;
							m_objFileTransferDlg.Close();
							m_objFileTransferDlg.Dispose();
							
							short nChnno = GetChannelSelected();
							blResult = this.m_ObjInstr.SetAFGFunction(nChnno, "USER1");
							if (blResult == false)
								return;

							blResult = m_ObjInstr.OpenChannel(nChnno);
							if (blResult == false)
							{
								AFGOnOffCheckBox.Checked = false;
							}
							else
								AFGOnOffCheckBox.Checked = true;
						}
						else
							this.Cursor = Cursors.VSplit;
					}
				}
			}catch
			{
				Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEUser1File_DragDrop()");
				this.Cursor = Cursors.Default;
				CloseFileTransferDlg();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same sequence as the USER1 drop but targets user slot USER2, both for the copy and for
		/// the channel function.
		/// </summary>
		private void m_LabelAFGUSER2File_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			uint dwResult = m_nFail;
			bool blResult = false;
			try
			{
				if (m_ObjInstr == null)
					return ;

				string strDATA = e.Data.GetData(DataFormats.Text).ToString();
				string[] strSplitData;
				strSplitData = strDATA.Split(new Char[] {','});
				
				if (strSplitData.Length == 3)
				{
					if (strSplitData[2] == "Local")
					{
						// Check for Read Complete else return
						ListViewCopy();
						
						if (m_bLFLVCopyFlag == true)
						{
							if( (m_strLFileName == "")  || (m_strLFilePath == "") )
								return;

							this.Cursor = Cursors.WaitCursor;                       	
							dwResult = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
							
							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								return;
							}
				
							if (m_strLFileName == "")
								return;
			
							m_objFileTransferDlg = new  FileTransferStatus();
							m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
							m_objFileTransferDlg.SetMin(0);
							m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*2));
							m_objFileTransferDlg.Show();
							
							Application.DoEvents();

							dwResult = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);

							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								m_objFileTransferDlg.Close();
								m_objFileTransferDlg.Dispose();
								return;
							}

							if (m_bAbortFlag == true)
							{
								this.Cursor = Cursors.Default;
								m_bAbortFlag = false;
								return;
							}

							// Copy from the instrument's EMEM to Specified User File
							dwResult = m_ObjInstr.WriteToAFG_USER("USER2");
							
							this.Cursor = Cursors.Default;
							m_objFileTransferDlg.Close();
							m_objFileTransferDlg.Dispose();
							
							short nChnno = GetChannelSelected();
							blResult = this.m_ObjInstr.SetAFGFunction(nChnno, "USER2");
							if (blResult == false)
								return;

							blResult = m_ObjInstr.OpenChannel(nChnno);
							if (blResult == false)
							{
								AFGOnOffCheckBox.Checked = false;
							}
							else
								AFGOnOffCheckBox.Checked = true;
						}
						else
							this.Cursor = Cursors.VSplit;
					}
				}
			}catch
			{
				Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEUser1File_DragDrop()");
				this.Cursor = Cursors.Default;
				CloseFileTransferDlg();
			}
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Same sequence as the USER1 drop but targets user slot USER3, both for the copy and for
		/// the channel function.
		/// </summary>
		private void m_LabelAFGUSER3File_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			uint dwResult = m_nFail;
			bool blResult = false;
			try
			{
				if (m_ObjInstr == null)
					return ;

				string strDATA = e.Data.GetData(DataFormats.Text).ToString();
				string[] strSplitData;
				strSplitData = strDATA.Split(new Char[] {','});
				
				if (strSplitData.Length == 3)
				{
					if (strSplitData[2] == "Local")
					{
						// Check for Read Complete else return
						ListViewCopy();
						
						if (m_bLFLVCopyFlag == true)
						{
							if( (m_strLFileName == "")  || (m_strLFilePath == "") )
								return;

							this.Cursor = Cursors.WaitCursor;                       	
							dwResult = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
							
							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								return;
							}
				
							if (m_strLFileName == "")
								return;
			
							m_objFileTransferDlg = new FileTransferStatus();
							m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
							m_objFileTransferDlg.SetMin(0);
							m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*2));
							m_objFileTransferDlg.Show();
							
							Application.DoEvents();

							dwResult = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);

							if (dwResult != 0)
							{
								MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								m_objFileTransferDlg.Close();
								m_objFileTransferDlg.Dispose();
								return;
							}

							if (m_bAbortFlag == true)
							{
								this.Cursor = Cursors.Default;
								m_bAbortFlag = false;
								return;
							}

							dwResult = m_ObjInstr.WriteToAFG_USER("USER3");
							
							this.Cursor = Cursors.Default;
							m_objFileTransferDlg.Close();
							m_objFileTransferDlg.Dispose();
							
							short nChnno = GetChannelSelected();
							blResult = this.m_ObjInstr.SetAFGFunction(nChnno, "USER3");
							if (blResult == false)
								return;

							blResult = m_ObjInstr.OpenChannel(nChnno);
							if (blResult == false)
							{
								AFGOnOffCheckBox.Checked = false;
							}
							else
								AFGOnOffCheckBox.Checked = true;
						}
						else
							this.Cursor = Cursors.VSplit;
					}
				}
			}catch
			{
				Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEUser1File_DragDrop()");
				this.Cursor = Cursors.Default;
				CloseFileTransferDlg();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Handles two kinds of drop onto the USER4 label. Comma-separated local file text is
		/// written to the instrument first, while text starting with "&lt; Drag " skips the file
		/// write and uses what is already in EMEM. Both paths then copy into USER4 and select it as
		/// the channel function.
		/// </summary>
		private void m_LabelAFGUSER4File_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			uint dwResult = m_nFail;
			bool blResult = false;
			bool blListViewdata = false;
			bool blFileWritten = false;
			try
			{
				if (m_ObjInstr == null)
					return ;

				string[] strSplitData;
				string strDATA = e.Data.GetData(DataFormats.Text).ToString();

				// This prefix decides the path. List view drags need no local file read, so the
				// progress range comes from the instrument's EMEM size instead.
				blListViewdata = strDATA.ToString().StartsWith("< Drag ");

				if (blListViewdata == false)
				{
					// Copy code for Other than LV;
					strSplitData = strDATA.Split(new Char[] {','});
				
					if (strSplitData.Length == 3)
					{
						if (strSplitData[2] == "Local")
						{
							// Check for Read Complete else return
							ListViewCopy();
						
							if (m_bLFLVCopyFlag == true)
							{
								if( (m_strLFileName == "")  || (m_strLFilePath == "") )
									return;

								this.Cursor = Cursors.WaitCursor;                       	
								dwResult = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
							
								if (dwResult != 0)
								{
									MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
									this.Cursor = Cursors.Default;
									return;
								}
				
								if (m_strLFileName == "")
									return;
			
								m_objFileTransferDlg = new FileTransferStatus();
								m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
								m_objFileTransferDlg.SetMin(0);
								m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*2));
								m_objFileTransferDlg.Show();
							
								Application.DoEvents();

								dwResult = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);

								if (dwResult != 0)
								{
									MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
									this.Cursor = Cursors.Default;
									m_objFileTransferDlg.Close();
									m_objFileTransferDlg.Dispose();
									return;
								}
								// Set only after a successful WriteFile2. Every other outcome on
								// this branch, including the VSplit case, leaves it false and the
								// method returns below.
								blFileWritten = true;
							}
							else
								this.Cursor = Cursors.VSplit;
						}
					}
					if (blFileWritten == false)
					{
						this.Cursor = Cursors.Default;
						return;
					}
				}
				else
				{
					// Copy code for LV;
					string strEMEMSize = "";
					int nEMEMSize = 0;
					this.Cursor = Cursors.WaitCursor;
					// A failed size query returns while the wait cursor is still showing.
					blResult = m_ObjInstr.GetAFG_EMEMSize(ref strEMEMSize);
					if (blResult == false)
						return;

					// A size string that is not an integer makes Convert.ToInt32 throw, which is
					// handled by the catch block. For a size of 4096 the progress range becomes
					// 0..8192.
					nEMEMSize = Convert.ToInt32(strEMEMSize);

					m_objFileTransferDlg = new FileTransferStatus();
					m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
					m_objFileTransferDlg.SetMin(0);
					m_objFileTransferDlg.SetMax((int)(nEMEMSize*2));
					m_objFileTransferDlg.Show();
					Application.DoEvents();
				}
				// This abort check now covers both paths. On the list view path the dialog has
				// just been shown and no write has run yet.
				if (m_bAbortFlag == true)
				{
					this.Cursor = Cursors.Default;
					m_bAbortFlag = false;
					return;
				}

				dwResult = m_ObjInstr.WriteToAFG_USER("USER4");
							
				this.Cursor = Cursors.Default;
				m_objFileTransferDlg.Close();
				m_objFileTransferDlg.Dispose();
						
				short nChnno = GetChannelSelected();
				blResult = this.m_ObjInstr.SetAFGFunction(nChnno, "USER4");
				if (blResult == false)
					return;

				blResult = m_ObjInstr.OpenChannel(nChnno);
				if (blResult == false)
				{
					AFGOnOffCheckBox.Checked = false;
				}
				else
					AFGOnOffCheckBox.Checked = true;

			}catch
			{
				Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEUser1File_DragDrop()");
				this.Cursor = Cursors.Default;
				CloseFileTransferDlg();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Saves the selected local tree node's full path under the value name that
		/// Highlight_Last_Selected_Node reads at startup.
		/// </summary>
		private void FileConnectivity_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				TreeNode objNode = m_objLocalDirTreeView.SelectedNode;
				// If no node is selected, objNode is null and FullPath throws. The catch block
				// then skips the registry write, so the previously saved path stays.
				string strFullPath = objNode.FullPath;
				int nHiveKey = 0;
				ArbRegistry objArbRegistry = new ArbRegistry();
				if (strFullPath == "")
					strFullPath = "c:\\" ;
				objArbRegistry.WriteRegistry(nHiveKey, "AWG/AFG File Transfer and Control", "PCPath", strFullPath);

			}catch
			{
				Trace.WriteLine("exception FileConnectivity_Closing");
			}
		}

		private void label19_Click(object sender, System.EventArgs e)
		{
		
		}

		private void AFGVoltagedomainUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
			
		}
		
		private void AFGVoltagedomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Clearing the error first means a message shown for earlier text disappears once
				// the text parses. Each edit also overwrites m_dbVoltage as a side effect.
				errorProvider1.SetError(AFGVoltagedomainUpDown, "");
				if (SetVoltageValue(AFGVoltagedomainUpDown.Text, out m_sErrorMsg) == false)
				{
					errorProvider1.SetError(AFGVoltagedomainUpDown, m_sErrorMsg);
				}
			}catch
			{
				Trace.WriteLine("Exception in AFGVoltagedomainUpDown_TextChanged");
			}
		}

		private void VoltagedomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// This control stores into the same m_dbVoltage field as the AFG control, so
				// whichever was edited last sets the value.
				errorProvider1.SetError(VoltagedomainUpDown, "");
				if (SetVoltageValue(VoltagedomainUpDown.Text, out m_sErrorMsg) == false)
				{
					errorProvider1.SetError(VoltagedomainUpDown, m_sErrorMsg);
				}
			}catch
			{
				Trace.WriteLine("Exception in VoltagedomainUpDown_TextChanged");
			}
		}

		// Validates the user entered voltage value. If valida value, computes the voltage value in volts.  Handles the formats
		// 1, 500m, 1m, 10u, -10u

		private bool SetVoltageValue(string p_sAmpValue, out string errMessage)
		{
			string strAmpValue =  p_sAmpValue;
			// This line is outside the try, so a null argument throws to the caller.
			int nAmpLength = strAmpValue.Length;
			try
			{
				// These exact strings are rejected. "0" is rejected but "0.0" is not, since it
				// parses to zero on the unsuffixed branch.
				if ((nAmpLength == 0) || (strAmpValue == "0") || (strAmpValue == ".") || (strAmpValue == "m") || (strAmpValue == "u"))
				{
					errMessage = "1612 : Enter a value";
					return false;
				}

				string sAmpVal, sUnit;
				sAmpVal = strAmpValue.Substring(0, nAmpLength - 1);	
				sUnit = strAmpValue.Substring(nAmpLength-1);

				double dbAmp;
				if( (sUnit == "u") || (sUnit == "m") )
				{
					dbAmp = Convert.ToDouble(sAmpVal);
					if (sUnit == "u")
						dbAmp = dbAmp/1000000;
					else if (sUnit == "m")
						dbAmp = dbAmp/1000;

					m_dbVoltage = dbAmp;

					// Only suffixed input reaches this zero test, so "0m" and "0u" are rejected
					// while a plain zero value typed another way passes.
					if (m_dbVoltage == 0)
					{
						errMessage = "1612 : Enter a value";
						return false;
					}

					errMessage = "";
					return true;
				}
				else
				{
					dbAmp = Convert.ToDouble(strAmpValue);
					m_dbVoltage = dbAmp;
				}
			}
			catch
			{
				// A parse failure is only logged. Execution then reaches the success return with
				// an empty message and m_dbVoltage unchanged.
				Trace.WriteLine("Fileconnectivity exception in SetVoltageValue()");
			}

			errMessage = "";
			return true;
		}
		
		/// <summary>
		/// Parses offset text into m_dbVOffset using the same m and u suffix rules as
		/// SetVoltageValue. Unlike the voltage parser, it accepts zero values and rejects a lone
		/// "-".
		/// </summary>
		private bool SetOffsetValue(string p_sOffsetValue, out string errMessage)
		{
			string strOffsetValue =  p_sOffsetValue;
			int nOffsetLength = strOffsetValue.Length;
			try
			{
				if ((nOffsetLength == 0)  || (strOffsetValue == ".") || (strOffsetValue == "m") || (strOffsetValue == "u") || (strOffsetValue == "-"))
				{
					errMessage = "1612 : Enter a value";
					return false;
				}

				string sOffsetVal, sUnit;
				sOffsetVal = strOffsetValue.Substring(0, nOffsetLength - 1);	
				sUnit = strOffsetValue.Substring(nOffsetLength-1);

				double dbAmp;
				if( (sUnit == "u") || (sUnit == "m") )
				{
					dbAmp = Convert.ToDouble(sOffsetVal);
					if (sUnit == "u")
						dbAmp = dbAmp/1000000;
					else if (sUnit == "m")
						dbAmp = dbAmp/1000;
			
					m_dbVOffset = dbAmp;
					errMessage = "";
					return true;
				}
				else
				{
					dbAmp = Convert.ToDouble(strOffsetValue);
					m_dbVOffset = dbAmp;
				}
			}
			catch
			{
				Trace.WriteLine("Fileconnectivity exception in SetOffsetValue()");
			}

			errMessage = "";
			return true;
		}
		
		/// <summary>
		/// Checks the value last stored in m_dbVoltage against an inclusive range. With min 0.02
		/// and max 10, a value of 10 passes and 10.5 fails.
		/// </summary>
		private bool IsUserVoltageValid(double p_dbMax, double p_dbMin, out string errMessage)
		{
			try
			{
				string strAmp = Convert.ToString(m_dbVoltage);
				string strMin = Convert.ToString(p_dbMin);

				if ( (m_dbVoltage > p_dbMax) || (m_dbVoltage < p_dbMin) )
				{
					errMessage = "1614 : Invalid amplitude\nVoltage range supported is " + strMin + " - " + Convert.ToString(p_dbMax) + "volts";
					return false;
				}

				errMessage = "";
				return true;
			}catch
			{
				Trace.WriteLine("Fileconnectivity exception in IsUserVoltageValid");
			}

			errMessage = "";

			// This point is reached only after an exception, in which case the method reports
			// invalid input with an empty message.
			return false;
		}
        		
		/// <summary>
		/// Uses the same m_dbVoltage field as the amplitude check. Only the message code and text
		/// differ.
		/// </summary>
		private bool IsUserMrkrVoltageValid(double p_dbMax, double p_dbMin, out string errMessage)
		{
			try
			{
				string strAmp = Convert.ToString(m_dbVoltage);
				string strMin = Convert.ToString(p_dbMin);

				if ( (m_dbVoltage > p_dbMax) || (m_dbVoltage < p_dbMin) )
				{
					errMessage = "1616 : Invalid marker voltage.\nVoltage range supported is " +
								strMin + "  -  " + Convert.ToString(p_dbMax) + "volts";
					return false;
				}

				errMessage = "";
				return true;
			}catch
			{
				Trace.WriteLine("Fileconnectivity exception in IsUserMrkrVoltageValid");
			}

			errMessage = "";

			return false;
		}
		
		/// <summary>
		/// Checks the value last parsed by SetOffsetValue against an inclusive range. The limits
		/// are inclusive, so an offset exactly equal to either one is accepted.
		/// </summary>
		private bool IsUserVOffsetValid(double p_dbMax, double p_dbMin, out string errMessage)
		{
			try
			{
				string strOffset = Convert.ToString(m_dbVOffset);
				string strMin = Convert.ToString(p_dbMin);

				if ( (m_dbVOffset > p_dbMax) || (m_dbVOffset < p_dbMin) )
				{
						errMessage = "1615 : Invalid offset.\nVoltage range supported is " +
									strMin + "  -  " + Convert.ToString(p_dbMax) + "volts";
					return false;
				}

				errMessage = "";
				return true;
			}catch
			{
				Trace.WriteLine("Fileconnectivity exception in IsUserVOffsetValid");
			}

			errMessage = "";

			return false;
		}

		private void Marker1HighdomainUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Lets one 'm', one '.' and one '-' through by setting a shared flag on the first
		/// acceptance of each. A repeat of the same key then reaches the final test and is
		/// rejected.
		/// </summary>
		private bool ValidateKeyPressForVoltage(KeyPressEventArgs e)
		{
			char cKey = e.KeyChar;
			
			try
			{
				if (m_bmCharPresentFlag == false)
				{
					if ( cKey == 'm')
					{
						e.Handled = false;
						m_bmCharPresentFlag = true;
						return true;
					}
				}

				if (m_bdotCharPresentFlag == false)
				{
					if ( cKey == '.')
					{
						e.Handled = false;
						m_bdotCharPresentFlag = true;
						return true;
					}
				}

				if (m_bMinusCharPresentFlag == false)
				{
					if (cKey == '-')
					{
						e.Handled = false;
						m_bMinusCharPresentFlag = true;
						return true;
					}
				}

				// Digits, backspace (8) and DEL (127) are always allowed. Setting Handled to true
				// suppresses any other key.
				if ( ((cKey >= '0') && (cKey <= '9')) || ( (cKey == 8) || (cKey == 127) ) )
				{
					e.Handled = false;
					return true;
				}
				else
				{
					e.Handled = true;
					return false;
				}
			}catch
			{
				Trace.WriteLine("ValidateKeyPressForVoltage exception");
			}
			return false;
		}

		/// <summary>
		/// The logic matches ValidateKeyPressForVoltage and uses the same three flags, so a
		/// character accepted through either method blocks it in both until the flags are reset.
		/// </summary>
		private bool ValidateKeyPressForMrkrVoltage(KeyPressEventArgs e)
		{
			char cKey = e.KeyChar;
			
			try
			{
				if (m_bmCharPresentFlag == false)
				{
					if ( cKey == 'm')
					{
						e.Handled = false;
						m_bmCharPresentFlag = true;
						return true;
					}
				}

				if (m_bdotCharPresentFlag == false)
				{
					if ( cKey == '.')
					{
						e.Handled = false;
						m_bdotCharPresentFlag = true;
						return true;
					}
				}

				if (m_bMinusCharPresentFlag == false)
				{
					if (cKey == '-')
					{
						e.Handled = false;
						m_bMinusCharPresentFlag = true;
						return true;
					}
				}

				if ( ((cKey >= '0') && (cKey <= '9')) || ( (cKey == 8) || (cKey == 127) ) )
				{
					e.Handled = false;
					return true;
				}
				else
				{
					e.Handled = true;
					return false;
				}
			}catch
			{
				Trace.WriteLine("ValidateKeyPressForVoltage exception");
			}
			return false;
		}

  }

}
