namespace WaveExpress
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    public partial class FileConnectivity : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        private bool IsInstrumentConnected(string p_objInterfacestrg)
        {
            bool l_bInstrConnected = false;

            try
            {
                int nCnt = 0;
                int nCount = m_structConnectedInstrList.Count;

                if (nCount > 0)
                {
                    for (nCnt = 0; nCnt <= nCount - 1; nCnt++)
                    {
                        // The loop scans the whole list and does not stop early. Any match gives
                        // true, an empty list gives false, and an exception gives false.
                        if (((FileConnectivity.CONNECTED_INSTR_LIST)m_structConnectedInstrList[nCnt]).InterfaceString == p_objInterfacestrg)
                        {
                            l_bInstrConnected = true;
                        }
                    }
                }
            }
            catch
            {
                Trace.WriteLine("Exception in IsInstrumentConnected()");
                l_bInstrConnected = false;
            }

            return l_bInstrConnected;
        }

        private void DisconnectLan(string p_sInterfacestrg)
        {
            try
            {
                // Both connected lists are cleaned before the null check, so entries are removed
                // even when no instrument object exists.
                RemovefromConnectedList(p_sInterfacestrg);
                RemovefromMnFormConnectedList(p_sInterfacestrg);

                if ((m_ObjInstr == null)) return;
                m_ObjInstr.SetConnectStatus(false);
                m_ObjInstr.Disconnect();

                ShowInstrumentConnectedState(false);

                // AFG3xxx Changes to disable controls if Instrument not connected
                EnableAllInstrumentControls(false);

                AWGInstControlPanel.Visible = false;
                splitter1.Visible = false;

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
                // This runs after the early return and after any exception, so the menus and
                // toolbar always end up in the disconnected state.
                m_InstStatusBar.Text = "Instrument Disconnected";

                mnConnectLAN.Enabled = true;
                mnDisconnectLAN.Enabled = false;
                mnSetIPAddress.Enabled = true;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = true;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;

                m_bConnectionSuccessful = false;
            }
        }

        private bool IsItemSelectedLFLV()
        {
            try
            {
                int nSelectedItemIndex = m_objLocalDirListView.SelectedIndices.Count;

                if (nSelectedItemIndex > 0)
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
        private string GetFullLFilePath()
        {
            string l_strFileName = "";
            try
            {
                TreeNode l_SelNode = m_objLocalDirTreeView.SelectedNode;
                m_objLocalDirTreeView.SelectedNode = l_SelNode;

                if (l_SelNode == null) return "";

                l_strFileName = GetPathFromNode(l_SelNode);
            }
            catch
            {
                Trace.WriteLine("GetFullLFilePath exception");
            }
            return l_strFileName;
        }

        private string GetLFLVSelectedItemName()
        {
            string l_strItemName = "";

            try
            {
                int nSelectedItemIndex = m_objLocalDirListView.SelectedIndices.Count;

                if (nSelectedItemIndex > 0)
                {
                    l_strItemName = m_objLocalDirListView.SelectedItems[0].Text;
                }
            }
            catch
            {
                Trace.WriteLine("GetFullLFilePath exception");
            }
            return l_strItemName;
        }

        private string GetLFLVSelectedItemSize()
        {
            string l_strItemSize = "";

            try
            {
                int nSelectedItemIndex = m_objLocalDirListView.SelectedIndices.Count;

                if (nSelectedItemIndex > 0)
                {
                    // The size is read from the second column (SubItems[1]) of the first selected
                    // item.
                    l_strItemSize = m_objLocalDirListView.SelectedItems[0].SubItems[1].Text;
                }
            }
            catch
            {
                Trace.WriteLine("GetLFLVSelectedItemSize exception");
            }
            return l_strItemSize;
        }

        private int GetLFLVSelectedItemTag()
        {
            System.Windows.Forms.ListViewItem l_objItem = new ListViewItem("item1", 0);
            try
            {
                l_objItem = m_objLocalDirListView.SelectedItems[0];
            }
            catch
            {
                Trace.WriteLine("GetLFLVSelectedItemTag exception");
            }
            // Tag 1 marks an entry that the copy paths accept. Callers check for a selection
            // first, because with no selection the placeholder item is used.
            return (int)(l_objItem.Tag);
        }

        private void RemoteViewCopy()
        {
            string l_strTempStr, l_strRFileNameNew;

            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }
                // For series 3 no selection is needed. The copy source becomes the instrument's
                // EMEM buffer, under the fixed name "EMEMFile".
                int nAWGType = m_ObjInstr.CheckAWGSeries_NEW();
                if (nAWGType == 3)	// For 3xxx EMEM (Compile Buffer) is just completed
                {
                    m_strRFileName = "EMEMFile";
                    m_bEMEMFileCopyFlag_AFG3xxx = true;
                    m_LocalListVPastectxmenu.Enabled = true;
                }
                else
                {
                    if (IsItemSelectedRFLV() == true)
                    {
                        l_strTempStr = GetRFLVSelectedItemName();
                        if (l_strTempStr == "")
                        {
                            return;
                        }
                        if (GetRFLVSelectedItemTag() == 1)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            m_strRFileSize = GetRFLVSelectedItemSize();
                            m_strRFileName = l_strTempStr;

                            m_strRFilePath = GetFullRFilePath(m_strRFileName);
                            if (m_strRFilePath == "")
                            {
                                return;
                            }
                            // The tree path is converted with backslashes replaced and the AWG
                            // prefix stripped, giving the form expected as the remote path on
                            // paste.
                            l_strRFileNameNew = ReplaceBwdSlash(m_strRFilePath);

                            l_strRFileNameNew = RemoveAWGxxxxstrg(l_strRFileNameNew);
                            m_strRFilePath = l_strRFileNameNew;

                            m_bRFLVCopyFlag = true;
                            // Copying a real file clears the EMEM flag, so a later paste uses this
                            // file and not the buffer.
                            if (m_bEMEMFileCopyFlag_AFG3xxx == true)
                            {
                                m_bEMEMFileCopyFlag_AFG3xxx = false;
                            }

                            m_LocalListVPastectxmenu.Enabled = true;
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            this.Cursor = Cursors.VSplit;
                        }
                    }
                }
                this.Cursor = Cursors.Default;
            }
            catch
            {
                Trace.WriteLine("RemoteViewCopy exception");
                this.Cursor = Cursors.Default;
            }
        }

        private void ListViewCopy()
        {
            string l_strTempStr;
            try
            {
                if (IsItemSelectedLFLV() == true)
                {
                    this.Cursor = Cursors.WaitCursor;

                    l_strTempStr = GetLFLVSelectedItemName();
                    if (l_strTempStr == "")
                    {
                        return;
                    }

                    if (GetLFLVSelectedItemTag() == 1)
                    {
                        m_strLFileName = l_strTempStr;
                        m_strLFileSize = GetLFLVSelectedItemSize();
                        // The path is the folder selected in the local tree, not the list item
                        // itself. The item name is kept separately in m_strLFileName.
                        m_strLFilePath = GetFullLFilePath();
                        if (m_strLFilePath == "")
                        {
                            return;
                        }
                        // This flag is what allows RemoteViewPaste to run.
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

        private string GetFullRFilePath(string p_strFileName)
        {
            string l_strFileName = "";

            try
            {
                TreeNode l_SelNode = m_objRemoteTreeView.SelectedNode;

                if (l_SelNode == null) return "";

                // FullPath joins node texts with the tree's PathSeparator.
                l_strFileName = l_SelNode.FullPath;
            }
            catch
            {
                Trace.WriteLine("GetFullRFilePath exception");
            }
            return l_strFileName;
        }


        private System.Windows.Forms.TreeNode SelectNodeinRFTV(string p_strSelectedListViewItemName)
        {
            System.Windows.Forms.TreeNode l_cNode = m_objRemoteTreeView.SelectedNode, l_objNode = null;

            try
            {
                string l_strNodeName;

                // When nothing is selected, the node at the top-left of the tree is used.
                if (l_cNode == null)
                    l_cNode = m_objRemoteTreeView.GetNodeAt(0, 0);

                l_strNodeName = l_cNode.FullPath;

                if (l_cNode.Text == p_strSelectedListViewItemName)
                {
                    return l_cNode;
                }

                // The current node is returned when its own text matches or when it has no
                // children. Otherwise only its direct children are searched, and if no child
                // matches, the current node is returned.
                if ((l_objNode = l_cNode.FirstNode) == null)
                {
                    return l_cNode;
                }

                while (l_objNode != null && l_objNode.Text != p_strSelectedListViewItemName)
                {
                    l_objNode = l_objNode.NextNode;
                }
                if (l_objNode == null)
                    l_objNode = l_cNode;
            }
            catch { Trace.WriteLine("SelectNodeinRFTV exception"); }

            return l_objNode;

        }

        private TreeNode SelectNVRAMRFTV(string p_strSelectedItemName)
        {
            TreeNode l_cNode = m_objRemoteTreeView.SelectedNode;
            try
            {
                string l_strNodeName;

                // When nothing is selected, the top node is both used and made the selected node.
                if (l_cNode == null)
                {
                    l_cNode = m_objRemoteTreeView.GetNodeAt(0, 0);
                    m_objRemoteTreeView.SelectedNode = l_cNode;
                }

                l_strNodeName = l_cNode.FullPath;

                // This moves at most one sibling forward and does not check that sibling's text.
                // At the last sibling the result is null.
                if (l_cNode.Text != p_strSelectedItemName)
                {
                    l_cNode = l_cNode.NextNode;
                }
            }
            catch { Trace.WriteLine("SelectNVRAMRFTV exception"); }
            return l_cNode;
        }

        private bool CheckLocalListViewFileExists(string p_strRFileName)
        {
            bool l_bFileNameExists = false;
            try
            {


                int l_nTotalItems = m_objLocalDirListView.Items.Count;
                if (l_nTotalItems == 0)
                {
                    return false;
                }

                int j;
                System.Windows.Forms.ListViewItem l_objItem = new ListViewItem("item", 0);
                for (j = 0; j < l_nTotalItems; j++)
                {
                    l_objItem = m_objLocalDirListView.Items[j];
                    // Only entries with Tag 1 are compared, and the name match ignores case.
                    if ((((int)(l_objItem.Tag)) == 1) && (p_strRFileName.ToLower().CompareTo(l_objItem.Text.ToLower()) == 0))
                    {
                        return true;
                    }
                }

                l_bFileNameExists = false;
            }
            catch
            {
                Trace.WriteLine("Failed to check whether the file exists with same name before writing to teh instrument");
            }

            return l_bFileNameExists;
        }

        private int GetRLItemIndex(string p_strLFileName)
        {
            try
            {


                int l_nTotalItems = m_objRemoteListView.Items.Count;

                if (l_nTotalItems == 0)
                {
                    return -1;
                }


                ListViewItem l_objItem = new ListViewItem("item", 0);
                for (int i = 0; i < l_nTotalItems; i++)
                {
                    l_objItem = m_objRemoteListView.Items[i];

                    // This returns -1 for an empty list, for no match and for an exception.
                    if ((((int)(l_objItem.Tag)) == 1) && (p_strLFileName.ToLower().CompareTo(l_objItem.Text.ToLower()) == 0))
                    {
                        return i;
                    }
                }
            }
            catch { Trace.WriteLine("Exception in GetRLItemIndex"); }
            return -1;
        }

        private int GetLLItemIndex(string p_strRFileName)
        {
            try
            {


                int l_nTotalItems = m_objLocalDirListView.Items.Count;

                if (l_nTotalItems == 0)
                {
                    return -1;
                }

                ListViewItem l_objItem = new ListViewItem("item", 0);

                for (int i = 0; i < l_nTotalItems; i++)
                {
                    l_objItem = m_objLocalDirListView.Items[i];

                    if ((((int)(l_objItem.Tag)) == 1) && (p_strRFileName.ToLower().CompareTo(l_objItem.Text.ToLower()) == 0))
                    {
                        return i;
                    }
                }
            }
            catch { Trace.WriteLine("Exception in GetLLItemIndex()"); }
            return -1;
        }

        private bool CheckFileExists(string p_strLFileName)
        {
            bool l_bFileNameExists = false;

            try
            {
                int l_nTotalItems = m_objRemoteListView.Items.Count;

                if (l_nTotalItems == 0)
                {
                    return false;
                }

                System.Windows.Forms.ListViewItem l_objItem = new ListViewItem("item", 0);

                for (int i = 0; i < l_nTotalItems; i++)
                {
                    l_objItem = m_objRemoteListView.Items[i];

                    if ((((int)(l_objItem.Tag)) == 1) && (p_strLFileName.ToLower().CompareTo(l_objItem.Text.ToLower()) == 0))
                    {
                        return true;
                    }
                }

                l_bFileNameExists = false;
            }
            catch 
            {
                Trace.WriteLine("Failed to check whether the file exists with same name before writing to teh instrument");
            }

            return l_bFileNameExists;
        }

        /// <summary>
        /// This pastes the file last copied from the local view onto the instrument. It returns 0
        /// on success, on cancel and on a declined overwrite. It returns m_nFail, or the
        /// instrument's own nonzero code, otherwise. It does nothing unless ListViewCopy has set
        /// m_bLFLVCopyFlag.
        /// </summary>
        private uint RemoteViewPaste()
        {
            uint l_nReturn = m_nFail;
            uint l_nAWGType;
            string l_strReferenceFileName = string.Empty;
            string l_strReferenceFilePath = string.Empty;

            try
            {

                if (m_bLFLVCopyFlag == true)
                {
                    if ((m_ObjInstr == null))
                    {
                        return m_nFail;
                    }

                    if ((m_strLFileName == "") || (m_strLFilePath == ""))
                    {
                        return m_nFail;
                    }

                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // The local file is read before the progress dialog is built, and the dialog's
                    // range below is taken from m_nTotalBufferSize after this read. A nonzero code
                    // from the read is returned to the caller unchanged.
                    l_nReturn = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
                    if (l_nReturn != 0)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return l_nReturn;
                    }

                    if ((m_strRFilePath == "") || (m_strLFileName == ""))
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return m_nFail;
                    }

                    bool l_bFileExists = CheckFileExists(m_strLFileName);
                    if (l_bFileExists == true)
                    {
                        DialogResult l_ChooseCancelResult;
                        l_ChooseCancelResult = MessageBox.Show("1607 : A file with this name already exists in this folder.\nDo you want to overwrite?",
                                                                                "ArbExpress - AWG/AFG File Connectivity",
                                                                                MessageBoxButtons.YesNo,
                                                                                MessageBoxIcon.Question);
                        if (l_ChooseCancelResult == DialogResult.No)
                        {
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            // When the user declines to overwrite, 0 is returned, the same code as
                            // a successful paste.
                            return 0;
                        }
                        // The existing remote entry is removed before the write, so the refresh
                        // after the transfer does not show it twice. GetRLItemIndex uses the same
                        // Tag and case-insensitive match as CheckFileExists, so it finds the entry
                        // that was just reported.
                        int l_nItemIndex = GetRLItemIndex(m_strLFileName);
                        m_objRemoteListView.Items.RemoveAt(l_nItemIndex);
                    }

                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);

                    m_objFileTransferDlg.SetMin(0);
                    m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalBufferSize + 100));

                    m_objFileTransferDlg.Show();
                    Application.DoEvents();

                    if (m_ObjInstr.CheckAWGSeries() == 2) // this is 2k/5k
                    {
                        l_nReturn = m_ObjInstr.WriteFile2K_Marker(m_strLFilePath, m_strRFilePath, m_strLFileName);
                    }
                    else
                    {
                        l_nReturn = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);
                    }
                    if (l_nReturn != 0)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return l_nReturn;
                    }

                    // The cancel handler sets m_bAbortFlag while the write is running. A cancelled
                    // transfer returns 0, the same as success, and the flag is cleared here so
                    // that the next paste starts clean.
                    if (true == m_bAbortFlag)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        m_bAbortFlag = false;
                        return 0;
                    }

                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();

                    l_nAWGType = m_ObjInstr.CheckAWGSeries();
                    // Series 3 skips the companion file, the refresh and this check, and goes
                    // straight to returning 0. Series 2 skips only the companion file.
                    if (l_nAWGType != 3)//not for AFG3xxx Series
                    {
                        if (l_nAWGType != 2)// not for 2k
                        {
                            // Transfer Ref file (.set) if available and RName is found

                            l_strReferenceFileName = GetDotSetFileName(m_strLFileName);

                            if (l_strReferenceFileName != "")
                            {
                                // The companion file is sent only if it sits in the same local
                                // folder as the source file.
                                l_strReferenceFilePath = m_strLFilePath + @"\\" + l_strReferenceFileName;
                                if (System.IO.File.Exists(l_strReferenceFilePath))
                                {
                                    l_nReturn = m_ObjInstr.ReadFileData2(l_strReferenceFileName, m_strLFilePath);
                                    if ((l_nReturn == 0) && (!(m_strRFilePath == "")))
                                    {
                                        m_objFileTransferDlg = new FileTransferStatus();
                                        m_objFileTransferDlg.SetMin(0);
                                        m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalBufferSize + 100));
                                        m_objFileTransferDlg.Show();

                                        l_nReturn = m_ObjInstr.WriteFile2(m_strRFilePath, l_strReferenceFileName);
                                        if (l_nReturn == 0)
                                        {
                                            m_objFileTransferDlg.Close();
                                            m_objFileTransferDlg.Dispose();
                                        }
                                    }
                                }

                            }


                        }
                        UpdateRemoteViews();
                        // Series 2 shortens the name to 8 characters while keeping its extension.
                        // For example, "waveform01.wfm" (dot at index 10) becomes "waveform.wfm",
                        // and "longwaveform" with no dot becomes "longwave.wfm". A dot at index 8
                        // or lower leaves the name as it is.
                        if (l_nAWGType == 2) //rename for 2k
                        {
                            int i;
                            i = m_strLFileName.LastIndexOf(".");
                            if (i != -1 && i > 8)
                            {
                                m_strLFileName = m_strLFileName.Substring(0, 8) + m_strLFileName.Substring(i);
                            }
                            if (i == -1 && m_strLFileName.Length > 8)
                            {
                                m_strLFileName = m_strLFileName.Substring(0, 8) + ".wfm";
                            }
                        }
                        // This looks in the refreshed remote list for the transferred name, after
                        // any series 2 shortening. If the name is not there, the paste reports
                        // m_nFail even though the write call returned 0.
                        l_bFileExists = CheckFileExists(m_strLFileName);
                        if (l_bFileExists == false)
                        {
                            l_nReturn = m_nFail;
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            return l_nReturn;
                        }
                        LoadFileTextBox.Text = m_strLFileName;
                    }

                    this.Cursor = System.Windows.Forms.Cursors.Default;

                    return 0;
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.VSplit;
                }
            }
            catch
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // The dialog may not have been created when this exception was thrown, so the
                // guarded close is used here.
                CloseFileTransferDlg();
            }
            this.Cursor = Cursors.Default;
            return m_nFail;
        }

        private bool SetCancelState(object sender, FileTransferCancelArgs e)
        {
            try
            {
                if ((m_ObjInstr == null))
                {
                    return false;
                }
                m_ObjInstr.SetCancelState(e.CancelState);
                m_bAbortFlag = true;

                return true;

            }
            catch { Trace.WriteLine("Fileconnectivity exception in SetCancelState()"); }

            return false;
        }

        private string GetDotSetFileName(string p_strLFileName)
        {

            string l_strReferenceFileName = string.Empty;
            string l_strExtention = string.Empty;
            int l_nIndexofDot = 0, l_nLength = 0;

            try
            {
                l_nIndexofDot = p_strLFileName.LastIndexOf(".");
                if (l_nIndexofDot == -1) return "";
                l_nLength = p_strLFileName.Length;
                if (l_nLength > l_nIndexofDot)
                {
                    l_strExtention = p_strLFileName.Substring(l_nIndexofDot + 1);
                }
                l_strExtention = l_strExtention.ToLower();
                // Only "wfm" and "pat" extensions, in any case, have a companion file. For
                // example, "Sine.WFM" gives "Sine.set". A name with no dot, a trailing dot or any
                // other extension gives "".
                if (l_strExtention.CompareTo("wfm") == 0 || l_strExtention.CompareTo("pat") == 0)
                {
                    l_strReferenceFileName = p_strLFileName.Substring(0, l_nIndexofDot);
                    l_strReferenceFileName += ".set";
                }
            }
            catch { Trace.WriteLine("Fileconnectivity exception in GetDotSetFileName()"); }

            return l_strReferenceFileName;

        }

        private int GetRFLVSelectedItemTag()
        {
            System.Windows.Forms.ListViewItem l_objItem = new ListViewItem("item1", 0);
            try
            {
                l_objItem = m_objRemoteListView.SelectedItems[0];
            }
            catch { Trace.WriteLine("Fileconnectivity exception in GetRFLVSelectedItemTag()"); }

            return (int)(l_objItem.Tag);
        }

        private string GetRFLVSelectedItemName()
        {
            string l_strItemName = "";
            try
            {
                int nSelectedItemIndex = m_objRemoteListView.SelectedIndices.Count;
                if (nSelectedItemIndex > 0)
                {
                    l_strItemName = m_objRemoteListView.SelectedItems[0].Text;
                }
            }
            catch { Trace.WriteLine("Fileconnectivity exception in GetRFLVSelectedItemName()"); }

            return l_strItemName;
        }

        private string GetRFLVSelectedItemSize()
        {
            string l_strItemSize = "";

            try
            {
                int nSelectedItemIndex = m_objRemoteListView.SelectedIndices.Count;

                if (nSelectedItemIndex > 0)
                {
                    l_strItemSize = m_objRemoteListView.SelectedItems[0].SubItems[1].Text;
                }
            }
            catch { Trace.WriteLine("Fileconnectivity exception in GetRFLVSelectedItemSize()"); }

            return l_strItemSize;
        }

        private bool IsItemSelectedRFLV()
        {
            try
            {
                int nSelectedItemIndex = m_objRemoteListView.SelectedIndices.Count;

                if (nSelectedItemIndex > 0)
                {
                    return true;
                }
            }
            catch { Trace.WriteLine("Fileconnectivity exception in IsItemSelectedRFLV()"); }

            return false;
        }

        private string GetInterfaceStrg()
        {
            string l_sInterfacestrg = "";
            try
            {
                if (!(IsEthernetSelected()))
                {
                    if (!(m_objInstTreeView.SelectedNode == null))
                    {
                        // For other interfaces, the node text is used verbatim as the interface
                        // string.
                        l_sInterfacestrg = m_objInstTreeView.SelectedNode.Text;
                    }
                }
                else
                {
                    // The Ethernet form is "LAN::<ip>::INSTR", with the IP taken from the selected
                    // node's text. Without a selection, the call throws, the exception is caught,
                    // and "" is returned.
                    l_sInterfacestrg = "LAN::" + GetIPAddress(m_objInstTreeView.SelectedNode.Text) + "::INSTR";
                }
            }
            catch { Trace.WriteLine("Fileconnectivity exception in GetInterfaceStrg()"); }

            return l_sInterfacestrg;
        }

        private void RemovefromMnFormConnectedList(string p_sInterfacestrg)
        {
            try
            {
                int nCnt = 0;
                int nCount = m_MnFrmconnectedInstrDetails.Count;
                if (nCount > 0)
                {
                    for (nCnt = 0; nCnt <= nCount - 1; nCnt++)
                    {

                        CONNECTEDINSTR_DETAILS l_objconinstrdetails = (CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[nCnt];
                        if (l_objconinstrdetails.m_strInterfaceString == p_sInterfacestrg)
                        {
                            // Only the first match is removed. The break is needed because the
                            // loop bound was fixed before Remove shortened the list.
                            m_MnFrmconnectedInstrDetails.Remove(l_objconinstrdetails);
                            break;
                        }
                    }
                }
            }
            catch { Trace.WriteLine("InstrControl Exception in RemovefromMnFormConnectedList"); }
        }

        private void RemovefromConnectedList(string p_objInterfacestrg)
        {
            try
            {
                int nCnt = 0;
                int nCount = m_structConnectedInstrList.Count;
                if (nCount > 0)
                {
                    for (nCnt = 0; nCnt <= nCount - 1; nCnt++)
                    {
                        FileConnectivity.CONNECTED_INSTR_LIST l_objconinstrdetails = (FileConnectivity.CONNECTED_INSTR_LIST)m_structConnectedInstrList[nCnt];
                        if (l_objconinstrdetails.InterfaceString == p_objInterfacestrg)
                        {
                            // CONNECTED_INSTR_LIST is a struct, so Remove matches by value and
                            // deletes the first element equal in every field. The break stops the
                            // loop before it indexes past the shortened list.
                            m_structConnectedInstrList.Remove(l_objconinstrdetails);
                            break;
                        }
                    }
                }
            }
            catch { Trace.WriteLine("Exception in RemovefromConnectedList() fn"); }
        }

        private int GetConnectType(string p_sInterfaceName)
        {
            int l_nLength = 3;
            string l_sConnectType = "";
            try
            {
                // Only the first three characters are compared, ignoring case. "LAN" maps to
                // Ethernet, and every other prefix of 3 or more characters, including GPI and USB,
                // maps to GPIB. A shorter or null name gives INTERFACE_UNAVAILABLE.
                if (p_sInterfaceName.Length >= l_nLength)
                {
                    l_sConnectType = p_sInterfaceName.Substring(0, l_nLength);

                    if (l_sConnectType.ToUpper() == "LAN")
                    {
                        return (int)ARB_INTERFACE.INTERFACE_ETHERNET;
                    }
                    if (l_sConnectType.ToUpper() == "GPI")
                    {
                        return (int)ARB_INTERFACE.INTERFACE_GPIB;
                    }
                    if (l_sConnectType.ToUpper() == "USB")
                    {
                        return (int)ARB_INTERFACE.INTERFACE_GPIB;
                    }
                    return (int)ARB_INTERFACE.INTERFACE_GPIB;
                }
            }
            catch { Trace.WriteLine("Exception in GetConnectType() fn"); }
            return (int)ARB_INTERFACE.INTERFACE_UNAVAILABLE;
        }

        private void Restore_m_ObjInstr(ref ArbConnect.ArbBase p_objInstr)
        {
            try
            {
                // The caller's variable is replaced with the saved m_objInstrTemp reference.
                p_objInstr = m_objInstrTemp;
            }
            catch { Trace.WriteLine("Exception in Restore_m_ObjInstr() fn"); }
        }

        private bool ConnectThruVisa()
        {

            // This is cleared first, so any failed connect leaves the AFG flag false.
            m_bAFGFlag = false;
            ARBLIST_DETAILS l_objearbstruct;
            int l_nCurrentInstrIndex = 0;
            bool l_bInterfaceMatch = false;
            uint l_nReturn;
            int l_nClass;
            string l_configS;
            string l_strInstrName;

            try
            {

                this.Cursor = Cursors.WaitCursor;
                //
                // Check to see if any instrument is already connected which
                // is not the same as the currently selected one.
                //
                if (m_ObjInstr != null)
                {
                    // When the instrument already connected is on the selected interface, this
                    // returns true without reconnecting. When a CArbEther or ArbVisa object is
                    // connected elsewhere, it shows a message but also returns true. Callers
                    // cannot tell these cases apart by the result.
                    if ((m_ObjInstr.GetConnectionStatus() == true) && (IsInstrumentConnected(GetInterfaceStrg()) == true))
                    {
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return true;
                    }
                    else if (("CArbEther" == GetClassName(m_ObjInstr)))
                    {
                        System.Windows.Forms.MessageBox.Show("1608 : An instrument is already connected. Disconnect it to connect to a new instrument",
                                                             "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return true;
                    }
                    else if (("ArbVisa" == GetClassName(m_ObjInstr)))
                    {
                        System.Windows.Forms.MessageBox.Show("1608 : An instrument is already connected. Disconnect it to connect to a new instrument",
                                                            "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return true;
                    }
                }


                // A non-null m_ObjInstr that matched none of the checks above is reused as it is.
                // Only a null one is replaced by the VISA object.
                if ((m_ObjInstr == null))
                {
                    m_ObjInstr = m_objArbVisa;
                }

                l_bInterfaceMatch = false;




                if (m_bDirectAppConnectFlag == true)
                {
                    //
                    // Connect to the instrument and check for instrument I/O error
                    //  
                    l_bInterfaceMatch = ConnectInstrument(m_sDirectAppInstrRsrc);
                }
                else
                {
                    l_bInterfaceMatch = ConnectInstrument();
                }

                // The status is set before the result is checked, so a failed connect also leaves
                // the object marked as not connected.
                m_ObjInstr.SetConnectStatus(l_bInterfaceMatch);

                if (l_bInterfaceMatch == false)
                {
                    DestroyVisaObj();

                    System.Windows.Forms.MessageBox.Show("1601 : Could not connect to the instrument. Check:\n\t1. The GPIB connection\n\t2. The instrument mode\n\t3. The IP Address",
                                                         "AWG/AFG File Transfer and Control");

                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return false;
                }

                l_configS = string.Empty;
                l_nReturn = m_ObjInstr.GetIDN(ref l_configS);
                if ((l_nReturn != 0) || (l_configS == ""))
                {
                    // The session opened above is closed here before the object is destroyed,
                    // because only the identification step failed.
                    m_ObjInstr.SetConnectStatus(false);
                    m_ObjInstr.Disconnect();
                    DestroyVisaObj();

                    System.Windows.Forms.MessageBox.Show("1601 : Could not connect to the instrument. Check:\n\t1. The GPIB connection\n\t2. The instrument mode\n\t3. The IP Address",
                                                         "AWG/AFG File Transfer and Control");

                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return false;
                }
                int l_nLength = 3;

                m_ObjInstr.SetInstrumentName(ref l_configS);
                l_strInstrName = m_ObjInstr.m_strInstrName;



                // Names of 3 or more characters that do not start with "awg" or "afg" (in any
                // case) are rejected without a message. Shorter names pass this check.
                if ((l_strInstrName.Length >= l_nLength) && (l_strInstrName.Substring(0, l_nLength).ToLower() != "awg") &&
                                    (l_strInstrName.Substring(0, l_nLength).ToLower() != "afg"))
                {
                    DestroyVisaObj();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return false;
                }

                // A direct application connect uses the resource string given to it. It registers
                // the instrument in both lists and returns without setting up the form's controls.
                // The bus name is taken from the VISA resource prefix, and TCPIP maps to "LAN".
                if (m_bDirectAppConnectFlag == true)
                {
                    m_ObjInstr.SetInterfaceName(ref m_sDirectAppInstrRsrc);

                    FileConnectivity.CONNECTED_INSTR_LIST l_objInstrList;
                    l_objInstrList.InterfaceString = m_sDirectAppInstrRsrc;
                    l_objInstrList.m_ObjInstrRef = m_ObjInstr;
                    m_structConnectedInstrList.Add(l_objInstrList);

                    l_nCurrentInstrIndex = 0;
                    l_objearbstruct.l_bConnected = true;
                    l_objearbstruct.l_strInstrName = m_ObjInstr.m_strInstrName;

                    if (m_sDirectAppInstrRsrc.ToUpper().StartsWith("TCPIP"))
                    {
                        l_objearbstruct.l_strBusName = "LAN";
                    }
                    else if (m_sDirectAppInstrRsrc.ToUpper().StartsWith("GPIB"))
                    {
                        l_objearbstruct.l_strBusName = "GPIB";
                    }
                    else if (m_sDirectAppInstrRsrc.ToUpper().StartsWith("USB"))
                    {
                        l_objearbstruct.l_strBusName = "USB";
                    }
                    else
                    {
                        l_objearbstruct.l_strBusName = "";
                    }

                    l_objearbstruct.l_strInterfaceName = m_sDirectAppInstrRsrc;
                    ArbList.Add(l_objearbstruct);
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return true;
                }
                // The status bar shows the full identification string. The short model name in
                // l_strInstrName is what decides the instrument class and the picture shown.
                m_strInstrName = l_configS;

                m_InstStatusBar.Text = "Instrument Connected:     " + m_strInstrName + " ( " + GetInterfaceStrg() + " )";
                ShowInstrumentConnectedState(true);
                l_nClass = m_ObjInstr.GetInstrType(l_strInstrName);

                if (l_nClass == 1) //AFG
                {
                    m_bAFGFlag = true;
                    AWGControlsVisible(false);

                    // AFG310 and AFG320 use the 3xx picture. All other AFG models use the 3xxx
                    // picture.
                    if ((l_strInstrName == "AFG310") || (l_strInstrName == "AFG320"))
                    {
                        pictureBox3xx.Visible = true;
                        pictureBox3xx.BringToFront();
                        pictureBox3xxx.SendToBack();
                        pictureBox3xxx.Visible = false;
                    }
                    else
                    {
                        pictureBox3xxx.Visible = true;
                        pictureBox3xxx.BringToFront();
                        pictureBox3xx.SendToBack();
                        pictureBox3xx.Visible = false;
                    }
                }
                else
                {
                    AWGControlsVisible(true);
                }

                InitializeInstrControls(m_strInstrName);

                // The remote folder tree and file filter are set up only for AWG models.
                if (!m_bAFGFlag)
                {
                    InitializeDrivesInRemoteFoldersTreeView();
                    UpdateFilterCombo();
                }

                string l_strRemStr;

                l_strRemStr = "";
                if (m_bDirectAppConnectFlag)
                {
                    l_strRemStr = m_sDirectAppInstrRsrc;
                }
                else
                {
                    l_strRemStr = GetInterfaceStrg();
                }
                m_ObjInstr.SetInterfaceName(ref l_strRemStr);
                UpdateChannelGroupBoxControls(m_strInstrName);

                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = true;
                mnConnectVISA.Enabled = false;
                mnDisconnectVISA.Enabled = true;

                FileConnectivity.CONNECTED_INSTR_LIST l_objInstrStruct;
                l_objInstrStruct.InterfaceString = l_strRemStr;
                l_objInstrStruct.m_ObjInstrRef = m_ObjInstr;
                // This interface string has the same form as the one GetInterfaceStrg produces,
                // which IsInstrumentConnected later compares against.
                m_structConnectedInstrList.Add(l_objInstrStruct);

                l_nCurrentInstrIndex = m_objInstTreeView.SelectedNode.Index;
                // ArbList is indexed by the selected instrument tree node's position, so this
                // relies on ArbList keeping the same order as the tree's nodes. A direct
                // application connect has no selected node, which is why that path returns earlier
                // and appends its own entry.
                l_objearbstruct = (ARBLIST_DETAILS)(ArbList[l_nCurrentInstrIndex]);
                l_objearbstruct.l_bConnected = true;
                ArbList[l_nCurrentInstrIndex] = l_objearbstruct;

                this.Cursor = System.Windows.Forms.Cursors.Default;

                return true;

            }
            catch
            {
                Trace.WriteLine("Exception FileConnectivity ConnectThruVisa Could not connect to the instrument.\nPlease check instrument connection", "ArbExpress-AWG/AFG File Transfer and Control");
            }
            return false;
        }
        private string GetInstrModelNumber(string p_strInstrName)
        {
            string l_strModelNumber = String.Empty;
            try
            {
                if (p_strInstrName == "") return "";
                // All digits are joined, even when separated by letters. For example, "AWG5014"
                // gives "5014", "AFG3102C" gives "3102" and "A1B2" gives "12".
                for (int i = 0; i < p_strInstrName.Length; i++)
                {
                    if ((p_strInstrName[i] >= '0' && p_strInstrName[i] <= '9'))
                    {
                        l_strModelNumber += p_strInstrName[i];
                    }
                }
            }
            catch { Trace.WriteLine("Fileconnectivity.cs GetInstrModelNumber exception"); }
            return l_strModelNumber;
        }

        /// <summary>
        /// Closes the transfer status dialog from a handler's catch, where it may never have been
        /// made or may already be closed.
        /// </summary>
        private void CloseFileTransferDlg()
        {
            if (m_objFileTransferDlg != null && !m_objFileTransferDlg.IsDisposed)
            {
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
            }
        }
    }
}
