/*
 * Handles the drag-and-drop and context-menu actions that move waveform data into an arbitrary
 * function generator's USER1–USER4 memories, either from a local file or from an edit memory
 * (EMEM, EMEM1 or EMEM2). Mouse-down handlers on the memory labels start drags or open context
 * menus. Those handlers record the source EMEM number in enter_ch, which AFGDrgDrop later reads as
 * its source. The Copy menu handlers set one of three copy flags, and each menu's Paste item is
 * enabled when any of those flags is set. AFGDrgDrop then writes through m_ObjInstr, updates the
 * labels, selects the USER function and turns the output on, using the shared m_objFileTransferDlg
 * and m_bAbortFlag along the way. The Load File text box accepts only drags whose text is tagged
 * "Remote".
 */
namespace WaveExpress
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using AFGCntrlLib;
	using ArbConnect;
	using DevComponents.DotNetBar;
	using ScopeConstants;

	public partial class FileConnectivity : System.Windows.Forms.Form, IMessageFilter
	{
		/// <summary>
		/// Adds only a per-node flag on top of TreeNode; the flag starts false, as any bool field
		/// does, until code sets it.
		/// </summary>
		public class DirectoryNode : System.Windows.Forms.TreeNode
		{
			public DirectoryNode(string text) : base(text) {}
        
			// Store whether this directory's sub directories have been added
			// to the node or not
			public bool SubDirectoriesAdded;
		}
	

		/// <summary>
		/// PlatformInvokeKernel32 allows us to P/Invoke the GetDriveType API function
		/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/fileio/fs/getdrivetype.asp
		/// </summary>
		public class PlatformInvokeKernel32
		{
			// Drive type constants
			public const int DRIVE_FIXED = 3;
			/// <summary>
			/// These values match the Win32 GetDriveType return codes for fixed, removable and
			/// CD-ROM drives; any other return (unknown, network, RAM disk, bad root path) matches
			/// none of the three.
			/// </summary>
			public const int DRIVE_REMOVABLE = 2;
			public const int DRIVE_CDROM = 5;

			//Return type: UINT->unsigned int
			//Param type: LPCTSTR->LPCWSTR->WCHAR[] 
			
			[DllImport("KERNEL32", EntryPoint="GetDriveType", CharSet=CharSet.Auto)]
			public static extern int GetDriveType(string lpRootPathName);
		
		}


		/// <summary>
		/// Pairs an instrument's interface string with the ArbBase object used to talk to it.
		/// </summary>
		private struct CONNECTED_INSTR_LIST
		{
			public string InterfaceString;
			public ArbBase m_ObjInstrRef;
		}

		/// <summary>
		/// Its signature matches FTUpdateCursorMethod, so that method can be wrapped in this
		/// delegate.
		/// </summary>
		public delegate void FTUpdateCursor(bool p_bVal);
	

		/// <summary>
		/// Drop target logic shared by the USER memory labels: p_sUSERMem names the target memory.
		/// The source is a local file when m_bLocalItemDrgFlag is set; otherwise it is the EMEM
		/// numbered by enter_ch.
		/// </summary>
		private void AFGDrgDrop(DragEventArgs e,string p_sUSERMem)
		{
			// Starts as the failure code so that any path skipping a write still holds a non-zero
			// result.
			uint lResponseCode = m_nFail;
			bool bLocalFileWritten = false;
			string strMemFileName = "";
			// Snapshot of enter_ch, which the EMEM label mouse-downs set to 1 or 2 before their
			// drag starts.
			short cur_myemem = enter_ch;
			try
			{
				// Without an instrument object or a target memory name nothing is written and no
				// prompt is shown.
				if ((this.m_ObjInstr == null) || (p_sUSERMem == "")) return;

				string[] tokens;
				// If the drop holds no text, GetData returns null and ToString throws, which is
				// handled by the catch block at the end.
				string dragData = e.Data.GetData(DataFormats.Text).ToString();
				short channel_number=1;

				//
				// dragging from the local file list
				//
				if (this.m_bLocalItemDrgFlag == true)
				{
					// Cleared at once, so a later drop is only treated as local if the local list
					// sets the flag again.
					if (m_bLocalItemDrgFlag==true) m_bLocalItemDrgFlag=false;
					tokens=dragData.Split(new char[]{','});
					// Only a three-token comma-separated text whose third token is exactly "Local"
					// is accepted; any other text ends the drop without a write.
					if ((tokens.Length==3) & (tokens[2]=="Local"))
					{
						//
						//apply LocalFileCtxCopy functionality
						//
						ListViewCopy();
						// Continues only if m_bLFLVCopyFlag is set after the ListViewCopy call;
						// otherwise the cursor becomes VSplit and nothing is written.
						if (m_bLFLVCopyFlag)
						{
							if ((this.m_strLFileName=="") || (this.m_strLFilePath==""))
								return;

							// The user must confirm the overwrite; answering No leaves the
							// instrument untouched.
							if (MessageBox.Show("1624 : Are you sure you want to overwrite "+p_sUSERMem+" with "+this.m_strLFileName+"?",
								"ArbExpress - AWG/AFG File Connectivity",
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question)==DialogResult.No
								) return;

							//
							//Apply LocalListViewPaste functionality
							//
							this.Cursor=Cursors.WaitCursor;
							// Reads the local file's data into the instrument object; any non-zero
							// response code is a failure and stops the drop.
							lResponseCode = this.m_ObjInstr.ReadFileData2(this.m_strLFileName,this.m_strLFilePath);
							if (lResponseCode != 0)
							{
								//error occured
								MessageBox.Show("1605 : Unable to Write to the instrument","ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								return;
							}
							if (this.m_strLFileName=="")
								return;
							strMemFileName = this.m_strLFileName;
							m_objFileTransferDlg	=	new FileTransferStatus();
							m_objFileTransferDlg.FileTransferCancelEvent+=new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
							m_objFileTransferDlg.SetMin(0);
							// The range is twice the point count, computed in long before the
							// cast; for example, 4000 points gives a maximum of 8000.
							m_objFileTransferDlg.SetMax((int)(this.m_ObjInstr.m_nTotalFileDataPoints*2L));
							m_objFileTransferDlg.Show();
							// Lets the new status dialog paint before the blocking instrument
							// calls that follow.
							Application.DoEvents();
							// channel_number is still 1 here, so channel 1 is closed before the
							// file is written.
							this.m_ObjInstr.CloseChannel(channel_number);
							lResponseCode = this.m_ObjInstr.WriteFile2(this.m_strRFilePath,this.m_strLFileName,0,has2EMEM);
							if (lResponseCode != 0)
							{
								//error occured
								MessageBox.Show("1605 : Unable to write to the instrument","ArbExpress-AWG/AFG File Transfer and Control");
								this.Cursor = Cursors.Default;
								m_objFileTransferDlg.Close();
								m_objFileTransferDlg.Dispose();
								return;
							}
							// Marks that a local file was sent, so the EMEM label can show its
							// name after the USER write succeeds.
							bLocalFileWritten = true;
						}
						else
						{
							this.Cursor = Cursors.VSplit;
							return;
						}
					}
					else
						return;
				}
					//
					//source is AFG EMEM,USER1-USER4 etc...
					//
				else
				{
					// Receives the EMEM size from the instrument as text.
					string sem="";
					if(has2EMEM)
					{
						// On two-EMEM instruments the prompt names the source number, e.g.
						// "EMEM2"; otherwise it just says "EMEM".
						if (MessageBox.Show("1623 : Are you sure you want to overwrite "+p_sUSERMem+" with EMEM"+cur_myemem,
							"ArbExpress - AWG/AFG File Connectivity",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question)==DialogResult.No
							) return;
					}
					else
					{
						if (MessageBox.Show("1623 : Are you sure you want to overwrite "+p_sUSERMem+" with EMEM",
							"ArbExpress - AWG/AFG File Connectivity",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question)==DialogResult.No
							) return;
					}
					this.Cursor=Cursors.WaitCursor;
					// If the size query fails, the drop ends before any write.
					if(!m_ObjInstr.GetAFG_EMEMSize(ref sem,cur_myemem,has2EMEM))
						return;
					// A non-numeric size string makes Convert throw, which is handled by the catch
					// block.
					int nEMEMSize = System.Convert.ToInt32(sem);
					m_objFileTransferDlg	=	new FileTransferStatus();
					m_objFileTransferDlg.FileTransferCancelEvent+=new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
					m_objFileTransferDlg.SetMin(0);
					// As in the local path, the maximum is twice the size; for example, 4096
					// points gives 8192.
					m_objFileTransferDlg.SetMax(nEMEMSize*2);
					m_objFileTransferDlg.Show();
					Application.DoEvents();
					// Picks the text shown on the target label afterwards: "EMEM1File" or
					// "EMEMFile" for source 1 (depending on has2EMEM), "EMEM2File" for source 2,
					// and empty for any other value.
					if (cur_myemem==1)
					{
						if(has2EMEM)
							strMemFileName="EMEM1File";
						else
							strMemFileName="EMEMFile";
					}
					else if (cur_myemem==2)
						strMemFileName="EMEM2File";
				}

				// A set abort flag is consumed (reset to false) and ends the drop before the USER
				// memory is written.
				if(m_bAbortFlag)
				{
					this.Cursor = Cursors.Default;
					m_bAbortFlag=false;
					return;
				}
				// Final write shared by both sources, passing the target name, the EMEM number and
				// has2EMEM. The status dialog is closed whether or not it succeeds.
				lResponseCode = this.m_ObjInstr.WriteToAFG_USER(p_sUSERMem,cur_myemem,has2EMEM);
				this.Cursor = Cursors.Default;
				m_objFileTransferDlg.Close();
				m_objFileTransferDlg.Dispose();
				if (lResponseCode != 0)
				{
					//error occured
					MessageBox.Show("1605 : Unable to write to the instrument","ArbExpress-AWG/AFG File Transfer and Control");
					return;
				}

				// Only on single-EMEM instruments does the EMEM label also take the local file
				// name.
				if (bLocalFileWritten)
				{
					bLocalFileWritten = false;
					if ((m_strLFileName!="") && (!has2EMEM))
					{
						this.m_LabelAFGEMEMFile_AFG3xxx.Text = this.m_strLFileName;
					}
				}
				// Shows the source name (the local file name or the EMEM placeholder) on the
				// target memory's label.
				this.UpdateAFGMemTxtBox(p_sUSERMem,strMemFileName);


				//Set the function to the user file
				channel_number=GetChannelSelected();
				if(!this.m_ObjInstr.SetAFGFunction(channel_number,p_sUSERMem))
					return;
				//Turn ON the output
				if(!this.m_ObjInstr.OpenChannel(channel_number))
					this.AFGOnOffCheckBox.Checked = false;
				else
					this.AFGOnOffCheckBox.Checked = true;				
					// Runs whether or not OpenChannel succeeded; only the checkbox assignment
					// belongs to the else branch.
					UpdateControls(channel_number);
			}
			catch
			{
				// Any exception ends the drop. The cursor is reset and the status dialog, if one
				// was created, is closed so the form is not left waiting.
				Trace.WriteLine("FileConnectivity Exception in m_LabelAFGUSER4File_AFG3xxx_DragDrop()");
				this.Cursor=Cursors.Default;
				
				if (m_objFileTransferDlg != null)
				{
					m_objFileTransferDlg.Close();
					m_objFileTransferDlg.Dispose();
				}
			}
			this.Cursor=Cursors.Default;
		}
		/// <summary>
		/// Sets the label text for a memory name, ignoring case; for example, "user2" updates the
		/// USER2 label. EMEM and EMEM1 share one label, unknown names change nothing, and a null
		/// argument returns at once.
		/// </summary>
		private void UpdateAFGMemTxtBox(string p_sUSERMem,string p_strLFileName)
		{
			try
			{
				if ((p_sUSERMem == null)||(p_strLFileName == null)) return;

				switch(p_sUSERMem.ToUpper())
				{
					case "EMEM":
						this.m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName;
						break;
					case "EMEM1":
						this.m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName;
						break;
					case "EMEM2":
						this.m_LabelAFGEMEM2File_AFG3xxx.Text = p_strLFileName;
						break;
					case "USER1":
						this.m_LabelAFGUSER1File_AFG3xxx.Text = p_strLFileName;
						break;
					case "USER2":
						this.m_LabelAFGUSER2File_AFG3xxx.Text = p_strLFileName;
						break;
					case "USER3":
						this.m_LabelAFGUSER3File_AFG3xxx.Text = p_strLFileName;
						break;
					case "USER4":
						this.m_LabelAFGUSER4File_AFG3xxx.Text = p_strLFileName;
						break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Any text drag is allowed to enter; whether the text is a usable source is decided only
		/// when it is dropped.
		/// </summary>
		private void m_LabelAFGUSER4File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// make sure they're actually dropping ASCII text
				if( e.Data.GetDataPresent(DataFormats.Text) )
					// allow them to continue
					// (without this, the cursor stays a "NO" symbol)
					e.Effect = DragDropEffects.All;
				else
					e.Effect = DragDropEffects.None;
			}
			catch
			{
				Trace.WriteLine("m_LabelAFGUSER4File_AFG3xxx_DragEnter exception");
			}
		}

		/// <summary>
		/// On a two-EMEM instrument with channel 2 selected, the EMEM1 label is inert: a
		/// right-click disables its menu items and no menu or drag starts. Otherwise enter_ch is
		/// set to 1, marking EMEM1 as the source for the next drop.
		/// </summary>
		private void m_LabelAFGEMEMFile_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            int lResponseCode = (int)m_nFail;
            try
			{
				if(this.channelnumber==2 && has2EMEM==true)
				{
					if (e.Button == MouseButtons.Right )
					{
						this.m_EMEMCtxCopy.Enabled = false;
						this.m_EMEMCtxPaste.Enabled = false;
					}
					return;
				}
				this.Cursor = Cursors.Arrow;
				enter_ch=1;
				if(e.Button == MouseButtons.Right )
				{
					if((this.channelnumber==1)||(has2EMEM==false))
					{
						// Paste is offered when any of the three copy flags is set, whichever
						// source it came from.
						if ((m_bLFLVCopyFlag == true)||
							(m_bEMEM2FileCopyFlag_AFG3xxx == true)||
							(m_bEMEM1FileCopyFlag_AFG3xxx == true))
						{
							m_EMEMCtxPaste.Enabled = true;
						}
						else
						{
							m_EMEMCtxPaste.Enabled = false;
						}
						if(m_ObjInstr!= null)
						{
							lResponseCode = (int)(this.m_ObjInstr.CheckAWGSeries_NEW());
							// A CheckAWGSeries_NEW result of 2 disables Copy for this memory; any
							// other result enables it.
							if(lResponseCode == 2)
								this.m_EMEMCtxCopy.Enabled=false;
							else
								this.m_EMEMCtxCopy.Enabled=true;
						}
						EMEMContxtMenu.Show(m_LabelAFGEMEMFile_AFG3xxx, new Point(e.X,e.Y) );
					}
				}
				else
				{
					this.m_LabelAFGEMEMFile_AFG3xxx.SelectAll();
					//
					// It does not start the drag-drop operations when the window is created. This can happen when the left mouse button
					// is being pressed at trigger the window launch. If drag and drop doesn't work immediately after opening the window
					// you should move the mouse a little and press the left button again.
					//
					m_LabelAFGEMEMFile_AFG3xxx.DoDragDrop( m_LabelAFGEMEMFile_AFG3xxx.SelectedText,
						DragDropEffects.Copy | DragDropEffects.Move );
				}
			}
			catch
			{
				Trace.WriteLine("m_LabelAFGEMEMFile_AFG3xxx_MouseDown exception");
			}
		}

		/// <summary>
		/// Mirror of the EMEM1 handler for EMEM2. The label is inert whenever channel 1 is
		/// selected, whatever has2EMEM is, and otherwise it sets enter_ch to 2.
		/// </summary>
		private void m_LabelAFGEMEM2File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            int lResponseCode = (int)m_nFail;
            try
			{
				if(this.channelnumber==1)
				{
					if (e.Button == MouseButtons.Right )
					{
						this.m_EMEM2CtxCopy.Enabled = false;
						this.m_EMEM2CtxPaste.Enabled = false;
					}
					return;
				}
				this.Cursor = Cursors.Arrow;
				enter_ch=2;
				if(e.Button == MouseButtons.Right )
				{
					if(this.channelnumber==2)
					{
						if(((m_bLFLVCopyFlag == true) ||
							(m_bEMEM2FileCopyFlag_AFG3xxx == true) ||
							(m_bEMEM1FileCopyFlag_AFG3xxx == true)) && (channelnumber!=1))
						{
							this.m_EMEM2CtxPaste.Enabled = true;
						}
						else
						{
							this.m_EMEM2CtxPaste.Enabled = false;
						}
						if(m_ObjInstr!= null)
						{
							lResponseCode = (int)(this.m_ObjInstr.CheckAWGSeries_NEW());
							if(lResponseCode == 2 || this.channelnumber==1)
								this.m_EMEM2CtxCopy.Enabled=false;
							else
								this.m_EMEM2CtxCopy.Enabled=true;
						}
					
						EMEM2ContxtMenu.Show(m_LabelAFGEMEM2File_AFG3xxx, new Point(e.X,e.Y) );
					}
				}
				else
				{
					m_LabelAFGEMEM2File_AFG3xxx.SelectAll();					
					m_LabelAFGEMEM2File_AFG3xxx.DoDragDrop( m_LabelAFGEMEM2File_AFG3xxx.SelectedText,
						DragDropEffects.Copy | DragDropEffects.Move );
				}
			}
			catch
			{
				Trace.WriteLine("m_LabelAFGEMEM2File_AFG3xxx_MouseDown exception");
			}
		}

		/// <summary>
		/// The USER labels only select their text on a left click and start no drag, so they act as
		/// drop targets and paste targets only. A right-click shows the menu, with Paste enabled by
		/// any copy flag.
		/// </summary>
		private void m_LabelAFGUSER1File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
                this.Cursor = Cursors.Arrow;
                        
                if(e.Button == MouseButtons.Right )
                {
                    if ((m_bLFLVCopyFlag == true)||
                        (m_bEMEM2FileCopyFlag_AFG3xxx == true)||
                        (m_bEMEM1FileCopyFlag_AFG3xxx == true))
                    {
                        m_User1CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User1CtxPaste.Enabled = false;
                    }
                    User1CtxMenu.Show(m_LabelAFGUSER1File_AFG3xxx, new Point(e.X,e.Y) );
                }
                else
                {
                    m_LabelAFGUSER1File_AFG3xxx.SelectAll();
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER1File_AFG3xxx_MouseDown exception");
            }
		}

		/// <summary>
		/// Same behaviour as the USER1 handler, for the USER2 label and menu.
		/// </summary>
		private void m_LabelAFGUSER2File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {

                this.Cursor = Cursors.Arrow;
                
                if(e.Button == MouseButtons.Right )
                {
                    if ((m_bLFLVCopyFlag == true)||
                        (m_bEMEM2FileCopyFlag_AFG3xxx == true)||
                        (m_bEMEM1FileCopyFlag_AFG3xxx == true))
                    {
                        m_User2CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User2CtxPaste.Enabled = false;
                    }
                    User2CtxMenu.Show(m_LabelAFGUSER2File_AFG3xxx, new Point(e.X,e.Y) );
                }
                else
                {
                    m_LabelAFGUSER2File_AFG3xxx.SelectAll();
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_MouseDown exception");
            }
		}

		/// <summary>
		/// Same behaviour as the USER1 handler, for the USER3 label and menu.
		/// </summary>
		private void m_LabelAFGUSER3File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
                this.Cursor = Cursors.Arrow;
                        
                if(e.Button == MouseButtons.Right )
                {
                    if ((m_bLFLVCopyFlag == true)||
                        (m_bEMEM2FileCopyFlag_AFG3xxx == true)||
                        (m_bEMEM1FileCopyFlag_AFG3xxx == true))
                    {
                        m_User3CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User3CtxPaste.Enabled = false;
                    }
                    User3CtxMenu.Show(m_LabelAFGUSER3File_AFG3xxx, new Point(e.X,e.Y) );
                }
                else
                {
                    m_LabelAFGUSER3File_AFG3xxx.SelectAll();
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_AFG3xxx_MouseDown exception");
            }
		}

		/// <summary>
		/// Same behaviour as the USER1 handler, for the USER4 label and menu.
		/// </summary>
		private void m_LabelAFGUSER4File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
                this.Cursor = Cursors.Arrow;
                        
                if(e.Button == MouseButtons.Right )
                {
                    if ((m_bLFLVCopyFlag == true)||
                        (m_bEMEM2FileCopyFlag_AFG3xxx == true)||
                        (m_bEMEM1FileCopyFlag_AFG3xxx == true))
                    {
                        m_User4CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User4CtxPaste.Enabled = false;
                    }
                    User4CtxMenu.Show(m_LabelAFGUSER4File_AFG3xxx, new Point(e.X,e.Y) );
                }
                else
                {
                    m_LabelAFGUSER4File_AFG3xxx.SelectAll();
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER4File_AFG3xxx_MouseDown exception");
            }
		}

		/// <summary>
		/// The copy flags are kept mutually exclusive: copying EMEM1 clears the EMEM2 and
		/// local-list flags that the Paste items also read.
		/// </summary>
		private void m_EMEMCtxCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_bEMEM1FileCopyFlag_AFG3xxx = true;
				m_bEMEM2FileCopyFlag_AFG3xxx = false;
				m_bLFLVCopyFlag = false;
			}
			catch
			{
				Trace.WriteLine("m_EMEMCtxCopy_Click exception");
			}
		}

		/// <summary>
		/// Same exclusive setting as the EMEM1 copy, with EMEM2 as the remembered source.
		/// </summary>
		private void m_EMEM2CtxCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_bEMEM1FileCopyFlag_AFG3xxx = false;
				m_bEMEM2FileCopyFlag_AFG3xxx = true;
                m_bLFLVCopyFlag = false;
			}
			catch
			{
				Trace.WriteLine("m_EMEM2CtxCopy_Click exception");
			}
		}

		/// <summary>
		/// Any exception from loading the file is traced and not shown to the user.
		/// </summary>
		private void LoadFileButton_Click_1(object sender, System.EventArgs e)
		{
			try
			{
				LoadFileinAWG();
			}
			catch 
			{
				Trace.WriteLine("LoadFileButton_Click exception Fileconnectivity");
			}
			
		}
	
		/// <summary>
		/// Copies the clicked remote item's name into the Load File box only when its Tag holds the
		/// int 1. An item whose Tag is not a boxed int throws on the cast and is only traced.
		/// </summary>
		private void m_objRemoteListView_Click(object sender, System.EventArgs e)
		{
			string strLFileName = "";

			ListViewItem itemname=new ListViewItem("item1",0);
			int selectedcount;
			try
			{
				selectedcount = m_objRemoteListView.SelectedIndices.Count;
				if(selectedcount > 0)
				{
					itemname = (ListViewItem)(m_objRemoteListView.SelectedItems[0]);
					strLFileName = m_objRemoteListView.SelectedItems[0].Text;
					if((strLFileName != "") && ((int)(itemname.Tag) == 1))
					{
						this.LoadFileTextBox.Text = strLFileName;
					}
				}
			}
			catch
			{
				Trace.WriteLine("m_objRemoteListView_Click exception Fileconnectivity");
			}

		}



		/// <summary>
		/// For text "a,b,Remote" the box receives "a"; any other shape of text is ignored.
		/// </summary>
		private void LoadFileTextBox_DragDrop_1(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				string s = e.Data.GetData(DataFormats.Text).ToString();
				{
					string dragData=s;
					string[] tokens=dragData.Split(new char[]{','});
					if((tokens.Length==3) & (tokens[2]=="Remote"))
						this.LoadFileTextBox.Text = tokens[0];
				}
			}
			
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in LoadFileTextBox_DragDrop()");
			}
		}

		/// <summary>
		/// Uses the same three-token "Remote" test as the drop, so only remote list items show the
		/// Copy cursor over the box.
		/// </summary>
		private void LoadFileTextBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// make sure they're actually dropping ASCII text
				if( e.Data.GetDataPresent(DataFormats.Text) )
				{
					string s = e.Data.GetData(DataFormats.Text).ToString();
					string dragData=s;
					string[] tokens=dragData.Split(new char[]{','});
					if((tokens.Length==3) & (tokens[2]=="Remote"))
					{
						// allow them to continue
						e.Effect = DragDropEffects.Copy;
						// (without this, the cursor stays a "NO" symbol)
					}
					else
						e.Effect = DragDropEffects.None;
				}
				else
					e.Effect = DragDropEffects.None;
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in LoadFileTextBox_DragEnter()");
			}
		}

		/// <summary>
		/// Switches between the wait cursor and the arrow; its signature matches the FTUpdateCursor
		/// delegate.
		/// </summary>
		private void FTUpdateCursorMethod(bool p_bWait)
		{
			try
			{
				if (p_bWait)
				{
					this.Cursor = Cursors.WaitCursor;
				}
				else this.Cursor = Cursors.Arrow;
			}
			catch
			{
			}
		}

		/// <summary>
		/// The error is cleared first, because an empty message removes the ErrorProvider icon, and
		/// is set again only if SetPhaseValue rejects the text.
		/// </summary>
		private void PhasedomainUpDown_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				errorProvider1.SetError((System.Windows.Forms.Control)PhasedomainUpDown,"");
				if(!this.SetPhaseValue(PhasedomainUpDown.Text,out m_sErrorMsg))
					errorProvider1.SetError((System.Windows.Forms.Control)PhasedomainUpDown,m_sErrorMsg);
			}
			catch
			{
				Trace.WriteLine("Exception in PhasedomainUpDown_TextChanged");
			}
		}

		/// <summary>
		/// has2EMEM is a static field, so the value returned is shared by every FileConnectivity
		/// instance.
		/// </summary>
		public bool gethas2EMEM()
		{
			if(FileConnectivity.has2EMEM == true)
				return(true);
			else
				return(false);
		}

		private void PhasedomainUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
		
		}

		private void groupBox3_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void VoltagedomainUpDown_SelectedItemChanged(object sender, System.EventArgs e)
		{
		
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void AFGInstrumentControlGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void m_objRemoteListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

	}
}
