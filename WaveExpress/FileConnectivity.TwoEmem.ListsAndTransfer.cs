using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using ElmeVel;
using ArbConnect;
using System.Diagnostics;
using DevComponents.DotNetBar;
using DisplayComponent;

namespace WaveExpress
{
    #region FileConnectivity
    public partial class FileConnectivity : System.Windows.Forms.Form, IMessageFilter
    {
        #region IsInstrumentConnected
        /// <summary>
        /// checks for the given Instrument is Connected already
        /// </summary>
        /// <param name="p_objInterfacestrg"></param>
        /// <returns></returns>
        private bool IsInstrumentConnected(string p_objInterfacestrg)
        {
            // True when any entry in m_structConnectedInstrList has exactly this interface string,
            // compared case-sensitively. An empty list or any exception gives false. The loop does
            // not stop at the first match.
            bool bRetVal = false;
                              
            try
            {
                int iCounter = 0;

                int n = m_structConnectedInstrList.Count;
                if(n > 0)
                {
                    for(iCounter = 0; iCounter <= n-1; iCounter++)
                    {
                        if(((FileConnectivity.CONNECTED_INSTR_LIST)m_structConnectedInstrList[iCounter]).InterfaceString == p_objInterfacestrg) 
                        {
                            bRetVal = true;
                        }
                    }
                }
            }
            catch
            {
                Trace.WriteLine("Exception in IsInstrumentConnected()");
                bRetVal = false;
            }

            return bRetVal;

        }
        #endregion

        /// <summary>
        /// Drops the interface from both connected lists first, so the lists are cleaned even when
        /// there is no instrument object. The finally block resets the menus, the toolbar buttons
        /// and m_bConnectionSuccessful on every path, including the early return and a caught
        /// exception.
        /// </summary>
        private void DisconnectLan(string p_sInterfacestrg)
        {
            try
            {
                RemovefromConnectedList(p_sInterfacestrg);
                RemovefromMnFormConnectedList(p_sInterfacestrg);
                if (m_ObjInstr == null)
                {
                    return;
                }
                ShowInstrumentConnectedState(true);

                // Both panes are emptied and refilled with the same controls. The adding order
                // below sets each control's z-order in its pane, so keep it.
                m_objAFGMem_AFG3xxxpane.Controls.Clear();
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Clear();

                // The EMEM box goes back to its first slot label.
                EMEMTextBox_AFG3xxx.Text = "EMEM1";
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.User4TextBox_AFG3xxx);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.User3TextBox_AFG3xxx);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.User2TextBox_AFG3xxx);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.textBox5);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.EMEM2TextBox_AFG3xxx);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.EMEMTextBox_AFG3xxx);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.AfgMemTextBox_AFG3xxx);
                m_objAFGMem_AFG3xxxpane.Controls.Add(this.splitter7);

                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.m_LabelAFGUSER4File_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.m_LabelAFGUSER3File_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.m_LabelAFGUSER2File_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.m_LabelAFGUSER1File_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.m_LabelAFGEMEM2File_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.m_LabelAFGEMEMFile_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.WfmTextBox_AFG3xxx);
                m_objWfmDrgDrp_AFG3xxxPane.Controls.Add(this.splitter6);

                ShowInstrumentConnectedState(true);
                // The connected state stays shown while the instrument status is cleared and the
                // link is closed. It is switched off only after Disconnect returns.
                m_ObjInstr.SetConnectStatus(false);
                m_ObjInstr.Disconnect();
                ShowInstrumentConnectedState(false);
                EnableAllInstrumentControls(false);
                
                this.AWGInstControlPanel.Visible = false;
                this.splitter1.Visible = false;
                DestroyEtherObj();

                m_strInstrName = string.Empty;

                m_objRemoteListView.Items.Clear();
                m_objRemoteTreeView.Nodes.Clear();

                ResetDirectAppConnectFlag();

                m_objMainForm.RemoveChannelSideMenus();
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in Disconnectlan()");
            }
            finally
            {
                m_InstStatusBar.Text = "Instrument Disconnected";
                mnConnectLAN.Enabled = true;
                mnDisconnectLAN.Enabled = false;
                mnSetIPAddress.Enabled = true;

                // The keys "Toolbar", "tb_Connect" and "tb_Disconnect" must match the names given
                // in the bar layout.
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = true;

                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;

                m_bConnectionSuccessful = false;
            }
        }

        #region IsItemSelectedLFLV
        /// <summary>
        /// Checks whether an item selected from drives folder names and files tree view 
        /// </summary>
        /// <returns></returns>
        private bool IsItemSelectedLFLV()
        {        
            // True only when at least one row is selected in the local list view.
            try
            {
                int iItemSelected = m_objLocalDirListView.SelectedIndices.Count;
            
                if(iItemSelected > 0)
                {	
                    return true;
                }
            }
            catch
            {
                Trace.WriteLine("IsItemSelectedLFLV exception");
            }
            return false;	
        }
        #endregion

        #region GetFullLFilePath
        //Building the Local File path of the Newly Selected File
        //This path will be used to write the file to the Instrument.
        /// <summary>
        /// gets the selected node path in local file browser to track its local path
        /// </summary>
        /// <returns></returns>
        private string GetFullLFilePath()
        {
            // Returns the local tree's selected node path, built with the tree's PathSeparator.
            // Gives "" when nothing is selected or on an exception, and callers treat "" as no
            // path.
            string strRetVal = "";
			
            try
            {
                TreeNode objNextNode = m_objLocalDirTreeView.SelectedNode ;
                m_objLocalDirTreeView.SelectedNode = objNextNode;		
            
                if(m_objLocalDirTreeView.SelectedNode == null) 
                {
                    return "";
                }

                strRetVal = m_objLocalDirTreeView.SelectedNode.FullPath;	
            }
            catch
            {
                Trace.WriteLine("GetFullLFilePath exception");
            }
            return strRetVal;
        }
        #endregion

        #region GetLFLVSelectedItemName
        //To get the Name of the item selected in the Local List View.
        /// <summary>
        /// returns the selected item name in local list view.
        /// </summary>
        /// <returns></returns>
        private string GetLFLVSelectedItemName()
        {
            // Only the first selected row is used. Gives "" when none is selected.
            string strRetVal="";

            try
            {
			    // fetch the number of items in the ListView.
			    int inItemCount = m_objLocalDirListView.SelectedIndices.Count;
        			
			    //Get the File Name
			    if(inItemCount > 0 )
			    {
				    strRetVal = m_objLocalDirListView.SelectedItems[0].Text;						
			    }
            }
            catch
            {
                Trace.WriteLine("GetFullLFilePath exception");
            }

            return strRetVal;
		}
        #endregion

        #region GetLFLVSelectedItemSize
        //To get the Size of the item selected in the Local List View.
        /// <summary>
        /// returns the size of the selected item in local list view
        /// </summary>
        /// <returns></returns>
        private string GetLFLVSelectedItemSize()
        {
            // Reads the second column as shown text. The value is not parsed as a number.
            string strRetVal="";

            try
            {
                // fetch the number of items in the ListView.
                int inItemCount = m_objLocalDirListView.SelectedIndices.Count;

                //Get the File Size
                if(inItemCount > 0 )
                {
                    strRetVal = m_objLocalDirListView.SelectedItems[0].SubItems[1].Text;						
                }
            }
            catch
            {
                Trace.WriteLine("GetLFLVSelectedItemSize exception");
            }

            return strRetVal;
        }
        #endregion


        #region GetLFLVSelectedItemTag
        /// <summary>
        /// returns the tag of the selected item in local list view
        /// </summary>
        /// <returns></returns>
        private int GetLFLVSelectedItemTag()
        {
            // Tag 1 marks a file row and 0 a folder. Callers check for a selection first.
            ListViewItem objItem = new ListViewItem("item1",0);

            try
            {
                objItem = m_objLocalDirListView.SelectedItems[0];
            }
            catch
            {
                Trace.WriteLine("GetLFLVSelectedItemTag exception");
            }

            return (int)objItem.Tag;
        }
        #endregion

        #region RemoteViewCopy
	/// <summary>
    /// Filtering Only the Files with Waveform extension for viewing in File Browser
	/// </summary>
    private void RemoteViewCopy()
    {
        // Records the source for a later paste from the instrument side. For instrument types 3,
        // 5, 6 and 7 no list selection is used, and the source is an EMEM slot picked by enter_ch.
        // Every other type needs a selected file row in the remote list view.
        try
        {
            if (m_ObjInstr == null)
            {
                return;
            }

            int nInstrumentType = m_ObjInstr.CheckAWGSeries_NEW();

            switch (nInstrumentType)
            {
                case 3:
                case 5:
                case 6:
                case 7:
                    //In case of EMEM.
                    //If multiple channels are there then EMEM1 and EMEM2 files should be displayed
                    if (enter_ch == 1)
                    {
                        // For channel 1 the name is "EMEM1File" when has2EMEM is set and
                        // "EMEMFile" otherwise. Channel 2 always uses "EMEM2File". Any other
                        // enter_ch value leaves the previous names and flags unchanged.
                        if (has2EMEM)
                        {
                            m_strRFileName = "EMEM1File";
                        }
                        else
                        {
                            m_strRFileName = "EMEMFile";
                        }
                        // Exactly one EMEM flag is set and the local copy flag is cleared, so
                        // RemoteViewPaste will not send a local file after this.
                        m_bEMEM1FileCopyFlag_AFG3xxx = true;
                        m_bEMEM2FileCopyFlag_AFG3xxx = false;
                        m_bLFLVCopyFlag = false;
                    }
                    else if (enter_ch == 2)
                    {
                        m_strRFileName = "EMEM2File";
                        m_bEMEM1FileCopyFlag_AFG3xxx = false;
                        m_bEMEM2FileCopyFlag_AFG3xxx = true;
                        m_bLFLVCopyFlag = false;
                    }
                    break;

                default:

                    if (IsItemSelectedRFLV())
                    {
                        string strSelectedItemName = GetRFLVSelectedItemName();

                        if (strSelectedItemName == "")
                        {
                            return; // file path cannot be the empty string
                        }

                        //Only If item selected in the list view is a file, proceed in copy. If you click in the blank space in the listview, file size will be null
                        if (1 == GetRFLVSelectedItemTag())
                        {
                            // Tag 1 marks a file row and folders carry 0, so selecting a folder
                            // copies nothing.
                            this.Cursor = Cursors.WaitCursor;

                            m_strRFileSize = GetRFLVSelectedItemSize();	//Get the Size of the Selected Item
                            m_strRFileName = strSelectedItemName;		//Get the Name of the Selected Item
                            m_strRFilePath = GetFullRFilePath(m_strRFileName);
                            if (m_strRFilePath == "")
                            {
                                return; // file path cannot be the empty string
                            }

                            // The stored remote path is the tree path after ReplaceBwdSlash and
                            // RemoveAWGxxxxstrg, not the raw FullPath.
                            string sTemp = ReplaceBwdSlash(m_strRFilePath);
                            string sRemotePath = RemoveAWGxxxxstrg(sTemp);
                            m_strRFilePath = sRemotePath;
                            m_bRFLVCopyFlag = true;

                            // A list copy replaces an earlier EMEM copy. The two flags are set in
                            // pairs above, so at most one is true here.
                            if (m_bEMEM1FileCopyFlag_AFG3xxx)
                            {
                                m_bEMEM1FileCopyFlag_AFG3xxx = false;
                            }
                            else if (m_bEMEM2FileCopyFlag_AFG3xxx)
                            {
                                m_bEMEM2FileCopyFlag_AFG3xxx = false;
                            }

                            // The paste menu in the local view is enabled only once a remote file
                            // has been recorded.
                            m_LocalListVPastectxmenu.Enabled = true;

                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            this.Cursor = Cursors.VSplit;
                        }
                    }
                    break;
            
            }

            this.Cursor = Cursors.Default;
        }
        catch
        {
            Trace.WriteLine("RemoteViewCopy exception");
            this.Cursor = Cursors.Default;
        }
	}
        #endregion

        #region ListViewCopy
	/// <summary>
	/// Filtering Only the Folders for viewing in File Browser
	/// </summary>
    private void ListViewCopy()
    {
        // Records the selected local file for RemoteViewPaste. m_bLFLVCopyFlag is set only when
        // the name, the file tag and the folder path are all present.
        try
        {
            if (IsItemSelectedLFLV())
            {
                this.Cursor = Cursors.WaitCursor;

                string strSelectedItemName = GetLFLVSelectedItemName();		//Get the Name of the Selected Item
                if (strSelectedItemName == "")
                {
                    return; // file path cannot be the empty string
                }

                //Only If item selected in the list view is a file, proceed in copy. If you click in the blank space in the listview, file size will be null
                if (1 == GetLFLVSelectedItemTag())
                {			
                    m_strLFileName = strSelectedItemName;		//Get the Name of the Selected Item
                    m_strLFileSize = GetLFLVSelectedItemSize();	//Get the Size of the Selected Item
                    m_strLFilePath = GetFullLFilePath();		//Get the current path of the selected item
                    if(m_strLFilePath=="")
                    {
                        return; // file pathe cannot be the empty string
                    }
                    m_bLFLVCopyFlag = true;
                }
                else
                {
                    this.Cursor = Cursors.VSplit;
                }
                this.Cursor = Cursors.Default;
            }
        }
        catch
        {
            Trace.WriteLine("ListViewCopy exception");
            this.Cursor = Cursors.Default;
        }
    }
        #endregion

        #region RemoteViewPaste
        #region GetFullRFilePath
		/// <summary>
		/// gets the full remote path of the instrument
		/// </summary>
		/// <param name="p_strFileName"></param>
		/// <returns></returns>
        private string GetFullRFilePath(string p_strFileName)
        {
			// Uses only the selected remote tree node's FullPath, and gives "" when no node is
			// selected.
			string strRetVal="";
            try
            {
			    //fisrt we need to get the current Selected Node.
			    TreeNode objNextNode = m_objRemoteTreeView.SelectedNode;

			    if(objNextNode == null)
			    {
				    return "";
			    }

                strRetVal = objNextNode.FullPath;					//This will contain the Full Name of the Node
            }
            catch
            {
                Trace.WriteLine("GetFullRFilePath exception");
            }

            return strRetVal;
		}
		#endregion
        /// <summary>
        /// Looks for the name only among the direct children of the selected node, with an exact
        /// case-sensitive match. Returns the selected node itself when its own text matches, when
        /// it has no children, or when no child matches.
        /// </summary>
        private TreeNode SelectNodeinRFTV(string p_strSelectedListViewItemName) 
        {
            TreeNode objSelectedNode = m_objRemoteTreeView.SelectedNode;
            TreeNode objChildNode = null;

            try
            {
                if (objSelectedNode == null)
                {
                    // GetNodeAt(0, 0) gives the node at the top-left of the client area, which is
                    // the first node only while the tree is not scrolled.
                    objSelectedNode = m_objRemoteTreeView.GetNodeAt(0, 0);//This will give the root node
                }

                string strTest = objSelectedNode.FullPath;

                if (objSelectedNode.Text == p_strSelectedListViewItemName)
                {
                    return objSelectedNode;
                }

                TreeNode objTmp = objSelectedNode.FirstNode;
                objChildNode = objTmp;

                if (objChildNode == null)
                {
                    return objSelectedNode;
                }

                while (objChildNode.Text != p_strSelectedListViewItemName)
                {
                    objChildNode = objChildNode.NextNode;
                    if (objChildNode == null)
                    {
                        objChildNode = objSelectedNode;
                        break;
                    }
                }
            }
            catch
            {
                Trace.WriteLine("SelectNodeinRFTV exception");
            }

            return objChildNode;
        }

        /// <summary>
        /// Checks the selected node, or the node at the top-left, which then becomes selected. When
        /// its text differs it steps at most one sibling forward, so the result is null when there
        /// is no next sibling.
        /// </summary>
        private TreeNode SelectNVRAMRFTV(string p_strSelectedItemName) 
        {
            TreeNode objSelectedNode = m_objRemoteTreeView.SelectedNode;

            try
            {
                if (objSelectedNode == null)
                {
                    objSelectedNode = m_objRemoteTreeView.GetNodeAt(0, 0);//This will give the root node
                    m_objRemoteTreeView.SelectedNode = objSelectedNode;
                }

                string strTest = objSelectedNode.FullPath;

                if (objSelectedNode.Text != p_strSelectedItemName)
                {
                    objSelectedNode = objSelectedNode.NextNode;
                }
            }
            catch
            {
                Trace.WriteLine("SelectNVRAMRFTV exception");
            }

            return objSelectedNode;
        }

        #region CheckLocalListViewFileExists
        /// <summary>
        /// True when a file row (tag 1) in the local list has this name, compared
        /// case-insensitively. Folders never match.
        /// </summary>
        private bool CheckLocalListViewFileExists(string p_strRFileName)
        {
            Boolean bRetVal = false;
            try
            {
                int iCount;
                iCount = m_objLocalDirListView.Items.Count;
                if (iCount == 0)
                {
                    return false;
                }

                ListViewItem objListItem = new ListViewItem("item", 0);
                int i;
                for (i = 0; i < iCount; i++)
                {
                    objListItem = m_objLocalDirListView.Items[i];
                    int n = (int)objListItem.Tag;
                    if (n == 1) // only for the files . For dirs the tag will be 0
                    {
                        if (p_strRFileName.ToLower().CompareTo(objListItem.Text.ToLower()) == 0)
                        {
                            return true;
                        }
                    }
                }

                bRetVal = false;
            }
            catch
            {
                Trace.WriteLine("Failed to check whether the file exists with same name before writing to teh instrument");
            }
            return bRetVal;

        }
        #endregion 

        #region GetRLItemIndex
        /// <summary>
        /// Index of the first file row in the remote list whose name matches case-insensitively, or
        /// -1 when there is none or on error.
        /// </summary>
        private int GetRLItemIndex(string p_strLFileName)
        {
            try
            {
                int itemCount;
                itemCount = m_objRemoteListView.Items.Count;
                if (itemCount == 0)
                {
                    return -1;
                }

                ListViewItem objListItem = new ListViewItem("item", 0);
                int i;
                for (i = 0; i < itemCount; i++)
                {
                    objListItem = m_objRemoteListView.Items[i];
                    int n = (int)objListItem.Tag;
                    if (n == 1) // only for the files . For dirs the tag will be 0
                    {
                        if (p_strLFileName.ToLower().CompareTo(objListItem.Text.ToLower()) == 0)
                        {
                            return i;
                        }
                    }
                }
            }
            catch
            {
                Trace.WriteLine("Exception in GetRLItemIndex");
            }
            return -1; //Returns -1 if no item in the list is found
        }
        #endregion

        #region GetLLItemIndex
        /// <summary>
        /// The same lookup over the local list view: the first matching file row, or -1.
        /// </summary>
        private int GetLLItemIndex(string p_strRFileName)
        {
            try
            {
                int itemCount;
                itemCount = m_objLocalDirListView.Items.Count;
                if (itemCount == 0)
                {
                    return -1;
                }

                ListViewItem objListItem = new ListViewItem("item", 0);
                int i;
                for (i = 0; i < itemCount; i++)
                {
                    objListItem = m_objLocalDirListView.Items[i];
                    int n = (int)objListItem.Tag;
                    if (n == 1) // only for the files . For dirs the tag will be 0
                    {
                        if (p_strRFileName.ToLower().CompareTo(objListItem.Text.ToLower()) == 0)
                        {
                            return i;
                        }
                    }
                }
            }
            catch
            {
                Trace.WriteLine("Exception in GetLLItemIndex()");
            }
            return -1; //Returns -1 if no item in the list is found
        }
        #endregion

        /// <summary>
        /// Uses the same case-insensitive file-row test as GetRLItemIndex, over the remote list.
        /// RemoteViewPaste relies on the two agreeing.
        /// </summary>
        private bool CheckFileExists(string p_strLFileName)
        {
            Boolean bRetVal = false;
            try
            {
                int iCount;
                iCount = m_objRemoteListView.Items.Count;
                if(iCount == 0)
                {
                    return false;
                }

                ListViewItem objListItem = new ListViewItem("item", 0);
                int i;
                for(i=0; i<iCount; i++)
                {
                    objListItem = m_objRemoteListView.Items[i];
                    int n = (int)objListItem.Tag;
                    if(n == 1) // only for the files . For dirs the tag will be 0
                    {
                        if(p_strLFileName.ToLower().CompareTo(objListItem.Text.ToLower()) == 0)
                        {
                            return true;
                        }
                    }
                }

                bRetVal = false;
            }
            catch
            {
                Trace.WriteLine("Failed to check whether the file exists with same name before writing to teh instrument");
            }
            return bRetVal;

        }

        //This very important function to paste the selected folder/wfm file into the arb.
        private uint RemoteViewPaste()
        {
            // Returns 0 when the file is pasted, when the user declines to overwrite, and when the
            // transfer is cancelled. A nonzero code from the instrument read or write is passed
            // back unchanged, and every other failure gives m_nFail. Only a prior local copy
            // (m_bLFLVCopyFlag) leads to a transfer.
            uint lRetVal = m_nFail; //initializing to avoid compiler warning
            uint m_nSeriesChk;
            string strSetLocPath=string.Empty;
            string strSetInstrPath=string.Empty;
            short channel_enter = GetChannelSelected(); //Get the channel selected by the user

            try
            {
                if (m_bLFLVCopyFlag)
                {
                    if (m_ObjInstr == null)
                    {
                        return m_nFail; //lRetVal;
                    }
                    if (m_strLFileName == "" || m_strLFilePath == "")
                    {
                        return m_nFail; //lRetVal;
                    }

                    this.Cursor = Cursors.WaitCursor;

                    // This read comes before the progress range is set below, and that range takes
                    // its size from m_nTotalBufferSize.
                    lRetVal = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
                    if (lRetVal != 0)
                    {
                        this.Cursor = Cursors.Default;
                        return lRetVal;
                    }

                    if (m_strRFilePath == "" || m_strLFileName == "")
                    {
                        this.Cursor = Cursors.Default;
                        return m_nFail; //lRetVal;
                    }
                    if (CheckFileExists(m_strLFileName))
                    {
                        if (MessageBox.Show("1607 : A file with this name already exists in this folder.\nDo you want to overwrite?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            this.Cursor = Cursors.Default;
                            return 0; //lRetVal;
                        }

                        //Remove it from the remotelistview
                        int indx = GetRLItemIndex(m_strLFileName);
                        m_objRemoteListView.Items.RemoveAt(indx);
                    }
                    
                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    // The range runs from 0 to the buffer size plus 100. With a 4000-byte buffer
                    // the bar's maximum is 4100.
                    m_objFileTransferDlg.SetMax((int)m_ObjInstr.m_nTotalBufferSize + 100);
                    m_objFileTransferDlg.Show();

                    // Lets the status dialog paint before the write below runs on this thread.
                    Application.DoEvents();

                    // Series 2 uses WriteFile2K_Marker, which also takes the local folder as well
                    // as the remote path.
                    if (m_ObjInstr.CheckAWGSeries() == 2)
                    {
                        lRetVal = m_ObjInstr.WriteFile2K_Marker(m_strLFilePath, m_strRFilePath, m_strLFileName, channel_enter, has2EMEM);
                    }
                    else
                    {
                        lRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName, channel_enter, has2EMEM);
                    }
                    
                    if (lRetVal != 0)
                    {
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return lRetVal;
                    }

                    // SetCancelState raises this flag from the status dialog's cancel event. It is
                    // tested only after the write has returned 0, and a cancel is reported as 0
                    // rather than as a failure.
                    if (m_bAbortFlag == true)
                    {
                        this.Cursor = Cursors.Default;
                        m_bAbortFlag = false;
                        return 0; //lRetVal;
                    }
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();

                    // Series 3 skips the setup file, the refresh and the name check, and returns 0
                    // at once. Series 2 skips only the setup file.
                    m_nSeriesChk = m_ObjInstr.CheckAWGSeries();

                    if (m_nSeriesChk != 3)
                    {
                        if (m_nSeriesChk != 2)
                        {
                            // Only .wfm and .pat names have a matching .set name. For any other
                            // name this is empty and no setup file is sent.
                            strSetLocPath = GetDotSetFileName(m_strLFileName);//Finding Setup file
                            if (strSetLocPath != "")
                            {
                                strSetInstrPath = m_strLFilePath + "\\\\" + strSetLocPath; //get the source path in the PC

                                if (File.Exists(strSetInstrPath))
                                {
                                    // The result of the setup file read and write is never
                                    // returned. The outcome below depends only on whether the
                                    // pasted waveform name is listed.
                                    lRetVal = m_ObjInstr.ReadFileData2(strSetLocPath, m_strLFilePath);
                                    if (lRetVal == 0 && m_strRFilePath != "")
                                    {
                                        //Writing setup files
                                        m_objFileTransferDlg = new FileTransferStatus();
                                        m_objFileTransferDlg.SetMin(0);
                                        m_objFileTransferDlg.SetMax((int)m_ObjInstr.m_nTotalBufferSize + 100);
                                        m_objFileTransferDlg.Show();

                                        lRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, strSetLocPath, channel_enter, has2EMEM);
                                        if (lRetVal == 0)
                                        {
                                            m_objFileTransferDlg.Close();
                                            m_objFileTransferDlg.Dispose();
                                        }
                                    }
                                }
                            }
                        }

                        UpdateRemoteViews(); // refresh the copied folder

                        //Showing the pasted file name in the loadwfm textbox
                        if (m_nSeriesChk == 2)
                        {
                            // remove the ".wfm" from the name..
                            int indx = m_strLFileName.LastIndexOf(".");
                            // Series 2 names are cut to eight characters before the extension, and
                            // the shortened name is what gets looked up and shown.
                            // "longwaveform.wfm" (dot at 12) becomes "longwave.wfm", while
                            // "abcdefgh.wfm" (dot at 8) is left as is.
                            if (indx != -1 && indx > 8)
                            {
                                m_strLFileName = m_strLFileName.Substring(0, 8) + m_strLFileName.Substring(indx);
                            }
                            // A name with no dot and more than eight characters gets ".wfm", so
                            // "abcdefghij" becomes "abcdefgh.wfm".
                            if (indx == -1 && m_strLFileName.Length > 8)
                            {
                                m_strLFileName = m_strLFileName.Substring(0, 8) + ".wfm";
                            }
                        }
                        
                        // The paste counts as done only when the name appears as a file row in the
                        // remote list after the refresh.
                        if (!CheckFileExists(m_strLFileName))
                        {
                            lRetVal = m_nFail;
                            this.Cursor = Cursors.Default;
                            return lRetVal;
                        }
                        else
                        {
                            LoadFileTextBox.Text = m_strLFileName;
                        }
                    }

                    this.Cursor = Cursors.Default;
                    return 0; //lRetVal;
                }
                else
                {
                    this.Cursor = Cursors.VSplit;
                }

            }
            catch
            {
                this.Cursor = Cursors.Default;
                if (m_objFileTransferDlg != null && !m_objFileTransferDlg.IsDisposed)
                {
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                }
            }
            this.Cursor = Cursors.Default;
            return m_nFail; //lRetVal;
        }

        #endregion

        /// <summary>
        /// Handler for the status dialog's cancel event. It forwards the cancel state to the
        /// instrument and raises m_bAbortFlag, which RemoteViewPaste reads and clears. Returns
        /// false when there is no instrument.
        /// </summary>
        private bool SetCancelState(object sender, FileTransferCancelArgs e)
        {
            try
            {
                if (m_ObjInstr == null)
                {
                    return false;
                }
                m_ObjInstr.SetCancelState(e.CancelState);

                m_bAbortFlag = true;
                return true;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in SetCancelState()");
            }

            return false;
        }

        #region GetDotSetFileName

        /// <summary>
        /// Scans the selected file in local file browser to find whether any setup files are 
        /// available in the same location.
        /// </summary>
        /// <param name="p_strLFileName" type="string">
        /// <para>
        /// the name of selected file in local file browser
        /// </para>
        /// </param>
        /// <returns cref="GetDotSetFileName">
        /// <para>
        /// the valid file name which is selected in local file browser or "" for invalid names
        /// </para>
        /// </returns>
        private string GetDotSetFileName(string p_strLFileName)
        {
            // Uses the last dot, and the extension test ignores case. "Test.wfm" and "Test.PAT"
            // give "Test.set", and "a.b.wfm" gives "a.b.set". "Test.txt", "Test." and "Test" all
            // give "".
            string sRetVal = string.Empty;
            string sExtension = string.Empty;
            int i =0;
            int j = 0;
            try
            {
                // Here the passed file name will be in the format
                // Test.wfm where Test (externsion without dot) is the file name
                // and wfm (extension with out dot) is the extension
                // but the folder name will be in the format Test.wfm (with dot)
                // we should read Test.set and put into folder Test... Since
                // we have transferred only Test.wfm into folder Test.wfm....
                i =p_strLFileName.LastIndexOf(".");
                if(i == -1)
                {
                    return "";
                }
                j = p_strLFileName.Length ;
                if(j > i)
                {
                    sExtension = p_strLFileName.Substring(i+1); // extension name
                }
                sExtension = sExtension.ToLower();

                if(sExtension.CompareTo("wfm") == 0 || sExtension.CompareTo("pat") == 0)
                {
                    sRetVal = p_strLFileName.Substring(0,i); // file name without extension
                    sRetVal +=".set";
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in GetDotSetFileName()");
            }
            return sRetVal;
        }
        #endregion


        #region GetRFLVSelectedItemTag
        /// <summary>
        /// Remote TreeView item selection
        /// </summary>
        /// <returns></returns>
        private int GetRFLVSelectedItemTag()
        {
            // Tag 1 marks a file row and 0 a folder. RemoteViewCopy calls this only after
            // IsItemSelectedRFLV.
            ListViewItem objItem = new ListViewItem("item1",0);

            try
            {
                objItem = m_objRemoteListView.SelectedItems[0];
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in GetRFLVSelectedItemTag()");
            }

            return (int)objItem.Tag;
        }
        #endregion
        
        #region GetRFLVSelectedItemName
        /// <summary>
        /// Remote TreeView item selected file or folder names are identified
        /// </summary>
        /// <returns></returns>
        private string GetRFLVSelectedItemName()
        {
			string strRetVal="";
            try
            {
                // fetch the number of items in the ListView.
                int inItemCount = m_objRemoteListView.SelectedIndices.Count;
                
                //Get the File Name
                if(inItemCount > 0 )
                {
                    strRetVal = m_objRemoteListView.SelectedItems[0].Text;						
                }					
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in GetRFLVSelectedItemName()");
            }
					
			return strRetVal;
		}
        #endregion

        #region GetRFLVSelectedItemSize
        /// <summary>
        /// remote treeview selected item sizes are captured
        /// </summary>
        /// <returns></returns>
        private string GetRFLVSelectedItemSize()
        {
			string strRetVal="";
            try
            {
// fetch the number of items in the ListView.
			    int inItemCount = m_objRemoteListView.SelectedIndices.Count;
						
			    //Get the File Name
			    if(inItemCount > 0 )
			    {
				    strRetVal = m_objRemoteListView.SelectedItems[0].SubItems[1].Text;						
			    }					
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in GetRFLVSelectedItemSize()");
            }
					
			return strRetVal;
		}
        #endregion

        #region IsItemSelectedRFLV
        /// <summary>
        /// remote treeview item selected file or folder names are identified
        /// </summary>
        /// <returns></returns>
        private bool IsItemSelectedRFLV()
        {
            try
            {
                int iItemSelected = m_objRemoteListView.SelectedIndices.Count;
            
                if(iItemSelected > 0)
                {	
                    return true;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in IsItemSelectedRFLV()");
            }

            return false;
        }
        #endregion

        #region GetInterfaceStrg
        /// <summary>
        /// Selected Interface will be returned from this method
        /// </summary>
        /// <returns></returns>
        private string GetInterfaceStrg()
        {
            // For a non-Ethernet interface the selected node text is used as is. For Ethernet it
            // is wrapped as "LAN::" + address + "::INSTR". No selection gives "" in both cases.
            string strRetVal = "";

            try
            {
                if (!IsEthernetSelected())
                {
                    if (m_objInstTreeView.SelectedNode != null) // before selecting GPIB or USB interface, and then clicking on connect button => null exception will happen
                    {
                        strRetVal = m_objInstTreeView.SelectedNode.Text; // name should be the exact interface name
                    }
                }
                else
                {
                    strRetVal = "LAN::" + GetIPAddress(m_objInstTreeView.SelectedNode.Text) + "::INSTR"; // should be added for LAN
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in GetInterfaceStrg()");
            }

            return strRetVal;
        }
        #endregion

        /// <summary>
        /// Removes at most the first entry with this interface string. The loop stops right after
        /// Remove because the count taken before it no longer matches the list.
        /// </summary>
        private void RemovefromMnFormConnectedList(string p_sInterfacestrg)
        {
            try
            {
                //Remove the detauk of the instr 
                int iCounter = 0;
                int n = m_MnFrmconnectedInstrDetails.Count;
                if(n > 0)
                {
                    for(iCounter = 0; iCounter <= n-1; iCounter++)
                    {
                        CONNECTEDINSTR_DETAILS connstdetails = (CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[iCounter]; 
                        if(connstdetails.m_strInterfaceString == p_sInterfacestrg) 
                        {
                            m_MnFrmconnectedInstrDetails.Remove(connstdetails);
                            break;
                        }
                    }

                }

            }

            catch
            {
                Trace.WriteLine("InstrControl Exception in RemovefromMnFormConnectedList");
            }

        }
        #region RemovefromConnectedList
        /// <summary>
        /// removinng the disconnected instrument from the connected instr list
        /// </summary>
        /// <param name="p_objInterfacestrg"></param>

        private void RemovefromConnectedList(string p_objInterfacestrg)
        {
            // Removes at most the first entry with this interface string. The break after Remove
            // is needed because n was taken before the list shrank.
            try
            {

                //Remove the detauk of the instr 
                int iCounter = 0;
                int n = m_structConnectedInstrList.Count;
                if(n > 0)
                {
                    for(iCounter = 0; iCounter <= n-1; iCounter++)
                    {
                        FileConnectivity.CONNECTED_INSTR_LIST connLstDetails = (FileConnectivity.CONNECTED_INSTR_LIST)m_structConnectedInstrList[iCounter]; 
                        if(connLstDetails.InterfaceString == p_objInterfacestrg) 
                        {
                            m_structConnectedInstrList.Remove(connLstDetails);
                            break;
                        }
                    }

                }
            }
            catch
            {
                Trace.WriteLine("Exception in RemovefromConnectedList() fn");
            }

        }
        #endregion

        #region GetConnectType
        /// <summary>
        /// Returns 2 when the first three letters are "LAN" in any case, 1 for any other name of
        /// three or more characters, and 0 for shorter names or null. "LAN::x::INSTR" gives 2,
        /// "GPIB0::1::INSTR" gives 1, and "AB" gives 0.
        /// </summary>
        private int GetConnectType(string p_sInterfaceName)
        {
            int iChkLength = 3;
            string sSubInterfaceString = "";

            try
            {

                if(p_sInterfaceName.Length >= iChkLength)
                {
                    sSubInterfaceString = p_sInterfaceName.Substring(0,iChkLength) ;

                    if(sSubInterfaceString.ToUpper() == "LAN")
                    {
                        return 2;

                    }
                    else if(sSubInterfaceString.ToUpper() == "GPI")
                    {
                        return 1;
                    }

                    else if(sSubInterfaceString.ToUpper() == "USB")
                    {
                        return 1;
                    }
                    else
                    {
                        return 1;

                    }
                }
            }
            catch
            {
                Trace.WriteLine("Exception in GetConnectType() fn");
            }

            return 0; // invalid

        }
        #endregion

        /// <summary>
        /// This function restore m_ObjInstr with old object if connection is failed
        /// </summary>
        /// <param name="p_objInstr"></param>

        private void Restore_m_ObjInstr(ref ArbBase p_objInstr)
        {
            // Only the caller's variable is reassigned through ref. It then refers to whatever
            // m_objInstrTemp holds.
            try
            {
                p_objInstr = m_objInstrTemp;
            }
            catch
            {
                Trace.WriteLine("Exception in Restore_m_ObjInstr() fn");
            }

        }

    }

    #endregion

}
