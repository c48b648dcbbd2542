/*
 * Moves files between a connected instrument and the local disk, keeps the instrument,
 * local-folder and remote-folder tree views and the local list view in step, and connects to an
 * instrument over LAN or by resource string. LocalViewPaste picks one of two copy paths from flags
 * set elsewhere and sizes a FileTransferStatus dialog from the expected byte count. While
 * m_objFileTransferDlg holds that dialog, the UpdateProgress handlers advance it. Connecting runs
 * ConnectThruLan, then ConnectLAN_NEW, then ConnectLAN. ConnectLAN_NEW fills the
 * connected-instrument list, the remote folder tree and the toolbar state only after a successful
 * identity query. Most methods trap every exception, write a trace line and return a failure value
 * or nothing, so callers see status codes rather than exceptions.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using ArbcmdCS;


namespace WaveExpress
{
	public partial class FileConnectivity : System.Windows.Forms.Form ,IMessageFilter
	{
    #region Remote To Local transfer and vice versa

    /// <summary>
    /// Pastes a file from the instrument to the local machine.
    /// </summary>
    /// <returns></returns>
    private uint LocalViewPaste()
    {
        // Status starts as failure, so any exit that does not assign it reports m_nFail. The call
        // returns m_nSuccess only when a copy completes, 0 when the user declines an overwrite or
        // cancels, and other values come straight from the instrument calls.
        uint m_nStatus = m_nFail;
        int nTotalDataSize = 0;
        uint nDigitCnt = 0;
        bool bStatus = false;
        string strNum = "";
        
        try
        {
          // The local destination path is resolved first; an empty result means there is no target
          // folder, so nothing is attempted.
          m_strLFilePath = GetFullLFilePath();
          if (m_strLFilePath == "")
          {
              this.Cursor = Cursors.Default;
              return m_nFail;
          }
          // Every path inside this branch returns, so the EMEM branch below runs only when this
          // flag is false.
          if (m_bRFLVCopyFlag == true)//If AWG to PC Copy
          {
              #region AWG/AFG to PC Copy
              
              if (m_ObjInstr == null)//If not connected
              {
                  return m_nFail;
              }
              
              // An empty remote name means no remote file is chosen, so there is nothing to copy.
              if (m_strRFileName == "")//New file ?
              {
                  return m_nFail;
              }
              this.Cursor = Cursors.WaitCursor;
              m_strLFilePath = GetFullLFilePath();
              if (m_strLFilePath == "")
              {
                  this.Cursor = Cursors.Default;
                  return m_nFail;
              }
              
              // When the local list already shows a file of that name, the user must confirm. On
              // Yes its list item is removed first, so the item added after the copy does not
              // appear twice; on No the call returns 0 and leaves the file untouched.
              bool bStatus1 = CheckLocalListViewFileExists(m_strRFileName);
              if (bStatus1 == true)
              {
                  DialogResult dlgResult = MessageBox.Show("1607 : A file with this name already exists in this folder.\nDo you want to overwrite?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                  if (dlgResult == DialogResult.No)
                  {
                      this.Cursor = Cursors.Default;
                      return 0;
                  }
                  int nFirstItemIndex = GetLLItemIndex(m_strRFileName);
                  m_objLocalDirListView.Items.RemoveAt(nFirstItemIndex);
              }
              ///////////////////////////////////////////////
              //Get the file size to be transferred.
              //First check if the instrument is AWG/AFG3xxx.
              if (m_ObjInstr.CheckAWGSeries_NEW() != 3)
              {
                  // For every series value other than 3, the size comes from GetFileSizeFromUI,
                  // and a non-success status ends the copy before any dialog is created.
                  m_nStatus = m_ObjInstr.GetFileSizeFromUI(m_strRFileName, ref nTotalDataSize);
                  if (m_nStatus != m_nSuccess)
                  {
					  this.Cursor = Cursors.Default;
					  return m_nStatus;
                  }
              }
              else//if AFG 
              {
                  //Get the max arb file size from instrument
                  bStatus = m_ObjInstr.GetAFG_EMEMSize(ref strNum);
                  // The reported EMEM count is doubled to give the total, so "4096" becomes 8192.
                  // If the query fails or returns empty, the total stays 0 and the copy still
                  // proceeds; a non-numeric reply throws into the catch below.
                  if ((bStatus == true) && (strNum != ""))
                  {
                      nTotalDataSize = System.Convert.ToInt32(strNum) * 2;
                  }
              }
              // The digit count of the total feeds the progress maximum set below.
              GetNumofDigitd((uint)nTotalDataSize, ref nDigitCnt);
              //Create the DownloadStatus Dialog 
              m_objFileTransferDlg = new FileTransferStatus();
              m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
              m_objFileTransferDlg.SetMin(0);
              // Worked example: a total of 2048 has 4 digits, and "4" has length 1, so the maximum
              // is 2048 + 1 + 4 + 1 + 1 = 2055.
              m_objFileTransferDlg.SetMax(nTotalDataSize + 1 + (int)nDigitCnt + nDigitCnt.ToString().Length + 1);
              m_objFileTransferDlg.Show();
              
              // DoEvents lets the dialog paint before the read starts.
              Application.DoEvents();
              ///Call the read file from instrument data
              m_nStatus = m_ObjInstr.ReadFileData1(m_strRFileName, m_strLFilePath);
              if (m_nStatus != m_nSuccess)//Check Errors
              {
                  this.Cursor = Cursors.Default;
                  m_objFileTransferDlg.Close();
				  m_objFileTransferDlg.Dispose();
                  return m_nStatus;
              }
              // The abort flag is checked only after the read returns. It is reset here so the
              // next transfer does not start aborted, and the call reports 0 rather than a
              // failure.
              if (m_bAbortFlag == true)
              {
                  this.Cursor = Cursors.Default;
                  m_objFileTransferDlg.Close();
				  m_objFileTransferDlg.Dispose();
                  m_bAbortFlag = false;
                  return 0;
              }
              ///Add list of files copied in the PC
              ListViewItem LVItem = new ListViewItem(m_strRFileName, 1);
              LVItem.SubItems.Add(m_strRFileSize);
              LVItem.Tag = 1;
              m_objLocalDirListView.Items.Add(LVItem);
              
              this.Cursor = Cursors.Default;
              m_objFileTransferDlg.Close();
			  m_objFileTransferDlg.Dispose();
              return m_nSuccess;
              
              #endregion
          }
          // The EMEM copy needs the series check to return 3. If the flag is set but the series is
          // different, control falls through to the shared failure exit at the end.
          if (m_bEMEMFileCopyFlag_AFG3xxx == true)
          {
              #region AFG EMEM to PC Copy
              if (m_ObjInstr.CheckAWGSeries_NEW() == 3)
              {
                  bStatus = m_ObjInstr.GetAFG_EMEMSize(ref strNum);
                  if ((bStatus == true) && (strNum != ""))
                  {
                      nTotalDataSize = System.Convert.ToInt32(strNum) * 2;
                  }
                  else
                  {
                      // A failed size query is only traced; the transfer still runs with a total
                      // of 0.
                      Trace.WriteLine("FileConnectivity Exception in LocalViewPaste");
                      this.Cursor = Cursors.Default;
                  }
                  GetNumofDigitd((uint)nTotalDataSize, ref nDigitCnt);
                  //Create the DownloadStatus Dialog 
                  m_objFileTransferDlg = new FileTransferStatus();
                  m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                  m_objFileTransferDlg.SetMin(0);
                  m_objFileTransferDlg.SetMax(nTotalDataSize + 1 + (int)nDigitCnt + nDigitCnt.ToString().Length + 1);
                  m_objFileTransferDlg.Show();
                  Application.DoEvents();
                  
                  // The flag is cleared before the write, so each EMEM copy request is acted on
                  // once, even if the write fails.
                  m_bEMEMFileCopyFlag_AFG3xxx = false;
                  uint nStatus = WriteAFG3xxxEMEMFile_To_PC(m_strLFilePath);
                 
                  m_objFileTransferDlg.Close();
				  m_objFileTransferDlg.Dispose();
                  // Any result other than m_nSuccess is reported as m_nFail.
                  if(nStatus == m_nSuccess)
                      return nStatus;

                  return m_nFail;
              }
              #endregion
          }
          else
          {
              // When neither flag is set, no copy is done. Control falls to the common exit below,
              // which restores the default cursor and returns m_nFail.
              this.Cursor = Cursors.VSplit;
          }
        }
        catch
        {
            Trace.WriteLine("FileConnectivity Exception in LocalViewPaste");
            this.Cursor = Cursors.Default;
            // The dialog may still be open if the failure happened mid-transfer, so it is closed
            // and disposed here.
            if (m_objFileTransferDlg != null)
            {
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
            }
        }
        this.Cursor = Cursors.Default;
        return m_nFail;
    }

    /// <summary>
    ///  This function is meant only for the AFG3xxx family. 
    ///  It reads the file from the instrument's EMEM and writes it to the hard drive.
    /// </summary>
    /// <param name="p_strLocalFilePath"></param>
    /// <returns></returns>
    private uint WriteAFG3xxxEMEMFile_To_PC(string p_strLocalFilePath)
    {
        // Reads the instrument's EMEM through the fixed remote name EMEMFile.tfw into the given
        // local path. The call fails when there is no instrument object or no path, or when the
        // read reports exactly m_nFail; any other read status is returned as m_nSuccess.
        uint m_nStatus = m_nFail;
        
        try
        {
            if ((m_ObjInstr == null) || (null == p_strLocalFilePath))
            {
                return m_nFail;
            }
            //Call the read file from EMEM instrument data
            m_nStatus = m_ObjInstr.ReadFileAFG_EMEM_To_PC("EMEMFile.tfw", p_strLocalFilePath);
            //Check Errors
            if (m_nStatus == m_nFail)
            {
                return m_nFail;
            }
            
            return m_nSuccess;
        }
        catch
        {
            Trace.WriteLine("FileConnectivity Exception in WriteAFG3xxxEMEMFile_To_PC");
        }
        return m_nFail;
    }
    /// <summary>
    /// This method returns the digit count of the number.
    /// </summary>
    /// <param name="p_nTotalDataSize"></param>
    /// <param name="p_nDigitCnt"></param>
    private void GetNumofDigitd(uint p_nTotalDataSize, ref uint p_nDigitCnt)
    {
        // Counts the decimal digits of a number by writing it into a buffer of
        // m_nFileDataSizeDigits bytes and counting the leading digit characters. Unfilled bytes
        // stay zero, which is not a digit, so 2048 gives the bytes '2','0','4','8',0 and a count
        // of 4. On an exception the output value is left unchanged.
        int i = 0;
        uint nDigitCnt = 0;
        Byte[] DataByteArr = new Byte[m_nFileDataSizeDigits];
        try
        {
            ConvertIntToByteArray(p_nTotalDataSize, ref DataByteArr, 0);
            while ((Convert.ToChar(DataByteArr[i]) >= '0') && (Convert.ToChar(DataByteArr[i]) <= '9'))
            {
                nDigitCnt++;
                i++;
            }
            p_nDigitCnt = nDigitCnt;
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity.cs GetNumofDigitd exception");
        }
        return;
    }
    /// <summary>
    /// This method does the conversion of integer to character array. 
    /// </summary>
    /// <param name="p_number"></param>
    /// <param name="p_bytearray"></param>
    /// <param name="p_noffst"></param>
    private void ConvertIntToByteArray(uint p_number, ref Byte[] p_bytearray, int p_noffst)
    {
        // Writes the decimal text of p_number as character codes into p_bytearray, starting at
        // index p_noffst in both the string and the array. For example, 305 at offset 0 stores 51,
        // 48 and 53 in the first three bytes, and later bytes keep their previous values.
        string strNum = Convert.ToString(p_number);
        int i = p_noffst;
        int numlen = strNum.Length;
        // The loop stops at the first non-digit or after the last character; the length check
        // after the increment keeps strNum[i] within range.
        while ((strNum[i] >= '0') && (strNum[i] <= '9'))
        {
            p_bytearray[i] = Convert.ToByte(strNum[i]);
            i++;
            if (i >= numlen)
            {
                break;
            }
        }
    }

    /// <summary>
    /// This method receives the Upload Progress TCP FILE TRANSFER event fired in the HiSLIP Device.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    private uint UpdateProgress(System.Object sender, ArbConnect.ArbLanFileTransferEventArgs e)
    {
        // Copies the event's Size, cast to int, into the transfer dialog's progress bar. Events
        // that arrive while no dialog is held are ignored, and every path returns 0.
        int p_nStatus = 0;

        try
        {
            if (m_objFileTransferDlg == null)
            {
                return 0;
            }
            p_nStatus = (int)e.Size;
            m_objFileTransferDlg.UpdateProgressBar(p_nStatus);
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in UpdateProgress for LAN");
        }
        return 0;
    }

    /// <summary>
    /// This method receives the Upload Progress VISA/USB FILE TRANSFER event fired in the Class Device.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    private uint UpdateProgress(System.Object sender, ArbConnect.ArbVisaFileTransferEventArgs e)
    {
        // Works like the LAN overload for the other event type: Size drives the progress bar when
        // a dialog is held, and every path returns 0.
        int p_nStatus = 0;

        try
        {
            if (m_objFileTransferDlg == null)
            {
                return 0;
            }
            p_nStatus = (int)e.Size;
            m_objFileTransferDlg.UpdateProgressBar(p_nStatus);
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in UpdateProgress");
        }
        return 0;
    }
    #endregion

    #region TreeView and ContextMenu functions
    //This method updates the connect/disconnect toolbar buttons for the selected instrument node.
    private void m_objInstTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        // Connect and Disconnect are set opposite each other from the connection state of the
        // current interface string. A top-level node other than the first, such as the second root
        // node, then has both disabled; the first root and all child nodes keep the state set
        // above.
        string strInstType = "";
        string strNode = m_objInstTreeView.SelectedNode.Text;
        try
        {
            strInstType = GetInterfaceStrg();
            if (IsInstrumentConnected(strInstType) != true)
            {
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = true;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;
            }
            else
            {
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = true;
            }
            if ((m_objInstTreeView.SelectedNode.Index > 0) && (m_objInstTreeView.SelectedNode.Parent == null))
            {
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;
            }
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in m_objInstTreeView_AfterSelect");
        }
        return;
    }

    //This method checks whether the selected instrument node is the ethernet node.
    private bool IsEthernetSelected()
    {
        // Returns true only when a node is selected and its text starts with "AWG Ethernet", the
        // prefix that UpdateAWGEthernetNode writes.
        bool bEthernet = false;
        string strNode = "";

        try
        {
            if (m_objInstTreeView.SelectedNode == null)
            {
                return false;
            }
            strNode = m_objInstTreeView.SelectedNode.Text;
            if (strNode.StartsWith("AWG Ethernet"))
            {
                bEthernet = true;
            }
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in IsEthernetSelected");
        }
        return bEthernet;
    }

    //This method extracts the IP address from the ethernet node text.
    private string GetIPAddress(string p_sInstrNode)
    {
        // Node text written by UpdateAWGEthernetNode has the 16-character prefix "AWG Ethernet -(
        // ", so the address starts at index 16 and ends at the next space; "AWG Ethernet -(
        // X.X.X.X )" yields "X.X.X.X". Text shorter than 16 characters returns an empty string,
        // and text with no space after the address returns everything from index 16.
        int nIndex = 16;
        string strIPAddress = string.Empty;

        try
        {
            strIPAddress = p_sInstrNode.Substring(nIndex);
            nIndex = strIPAddress.IndexOf(" ", 0);
            int nLen = strIPAddress.Length;
            strIPAddress = strIPAddress.Substring(0, nIndex);
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in GetIPAddress");
        }
        return strIPAddress;
    }
    
    /// <summary>
    /// If Ip address then add the contextp menu item with 1) Get Instrument Properties, 2) Connect and Disconnect.
    /// Else Add the context menu item with Get identity string.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_objInstTreeView_MouseDown(object sender, MouseEventArgs e)
    {
        // Acts on right clicks only. The node under the pointer becomes the selection, the toolbar
        // buttons follow the connection state, and the node decides which of two context menus
        // opens.
        try
        {
            #region Exception Checks
            //If not right click
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (m_objInstTreeView.Nodes.Count == 0)//No devices found
            {
                return;
            }
            // Selecting the node under the pointer first means that later reads of SelectedNode,
            // here and in the menu actions, see the right-clicked node.
            m_objInstTreeView.SelectedNode = m_objInstTreeView.GetNodeAt(new Point(e.X, e.Y));
            if (m_objInstTreeView.SelectedNode == null)//No nodes in the tree
            {
                return;
            }
            #endregion
            #region Connect/Disconnect
            //Get the instrument type according to the interface
            string strInstType = m_objInstTreeView.SelectedNode.Text;
            string sSOCKETIF = "AWG Ethernet";
            string strInstrRsrc = "";
            // In direct-application mode the stored resource string is checked instead of the one
            // derived from the tree.
            if (m_bDirectAppConnectFlag == true)
            {
                strInstrRsrc = m_sDirectAppInstrRsrc;
            }
            else
            {
                strInstrRsrc = GetInterfaceStrg();
            }
            if (IsInstrumentConnected(strInstrRsrc) != true)
            {
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = true;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;
            }
            else
            {
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = true;
            }
            // The length guard keeps Substring(0, 12) in range, since sSOCKETIF is 12 characters
            // long. Ethernet nodes get the LAN menu, where Set IP Address is enabled only while
            // disconnected.
            if ((strInstType.Length >= sSOCKETIF.Length) && (strInstType.Substring(0,12) == "AWG Ethernet"))
            {
                if (IsInstrumentConnected(strInstrRsrc) != true)
                {
                    mnConnectLAN.Enabled = true;
                    mnDisconnectLAN.Enabled = false;
                    mnSetIPAddress.Enabled = true;
                }
                else
                {
                    mnConnectLAN.Enabled = false;
                    mnDisconnectLAN.Enabled = true;
                    mnSetIPAddress.Enabled = false;
                }
                // The menu opens only with the default cursor, so no menu appears while another
                // cursor, such as the wait cursor set during transfers, is shown.
                if (this.Cursor == Cursors.Default)
                {
                    m_objInstListContextMenu.Show(m_objInstTreeView, new Point(e.X, e.Y));
                }
                
                return;
            }
            // Any other top-level node gets no menu and has both toolbar buttons disabled; only
            // child nodes reach the VISA menu below.
            if (m_objInstTreeView.SelectedNode.Parent == null)
            {
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;
                return;
            }
            if (IsInstrumentConnected(strInstrRsrc) == false)
            {
                mnConnectVISA.Enabled = true;
                mnDisconnectVISA.Enabled = false;
            }
            else
            {
                mnConnectVISA.Enabled = false;
                mnDisconnectVISA.Enabled = true;
            }
            if (this.Cursor == Cursors.Default)
            {
                m_objInstListContextMenu2.Show(m_objInstTreeView, new Point(e.X, e.Y));
            }
            #endregion
        }
        catch
        {
            Trace.WriteLine("m_objInstTreeView_MouseDown exception");
        }
        return;
    }
    private void m_objLocalDirTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        try
        {
            // Lists the selected local folder in the list view; child folders are loaded only for
            // a node that has none yet.
            this.Invalidate();//Refresh View
            if (e.Node.Nodes.Count == 0)//Add directories according to search criteria
            {
                AddDirectories(e.Node);
            }

            // AddDirsAndFiles returns false only when the folder no longer exists. In that case a
            // node with a parent is removed, while a root node just loses its children.
            if (!(AddDirsAndFiles(e.Node)))
            {
                int nSelNodeIndx = e.Node.Index;
                if (e.Node.Parent != null)
                {
                    m_objLocalDirTreeView.Nodes.Remove(e.Node);
                }
                else
                {
                    e.Node.Nodes.Clear();
                }
                (m_objLocalDirTreeView as Control).Refresh();
            }
        }
        catch
        {
            Trace.WriteLine("m_objLocalDirTreeView_AfterSelect exception");
        }
    }
    
    private void m_objLocalDirTreeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
        try
        {
            // The cast requires every local tree node to be a DirectoryNode; any other node type
            // throws and is only traced. Children are rebuilt on each expand, and one further
            // level is loaded while SubDirectoriesAdded is still false.
            FileConnectivity.DirectoryNode dir = (FileConnectivity.DirectoryNode)e.Node;
            dir.Nodes.Clear();
            AddDirectories(dir);

            if (!dir.SubDirectoriesAdded)
            {
                AddSubDirectories(dir);
            }
        }
        catch
        {
            Trace.WriteLine("m_objLocalDirTreeView_BeforeExpand exception");
        }
    }

    //This method adds sub directories.
    private void AddSubDirectories(DirectoryNode p_objDirNode)
    {
        try
        {
            // Loads the folders under each child node, one level below p_objDirNode. It then marks
            // the node so that later expands skip this pass.
            for (int dir = 0; dir < p_objDirNode.Nodes.Count; dir++)
            {
                AddDirectories(p_objDirNode.Nodes[dir]);
            }
            p_objDirNode.SubDirectoriesAdded = true;
        }
        catch
        {
            Trace.WriteLine("AddSubDirectories exception");
        }
        
    }

    //This method adds the filtered directories and files of the local folder to the list view.
    private bool AddDirsAndFiles(System.Windows.Forms.TreeNode p_SelectedNode)
    {
        string strFileSize = "";
        string strFileExt = "";
        System.IO.FileInfo[] objFInfoArr = null;

        try
        {
            // Rebuilds the list view from the folder mapped to p_SelectedNode: subfolders first,
            // then the files that pass IsFileFiltered. Returns false only when the folder does not
            // exist; any exception is traced and still yields true, possibly with a partly filled
            // list.
            String strLocalPath = GetPathFromNode(p_SelectedNode);
            System.IO.DirectoryInfo objLDInfo = new System.IO.DirectoryInfo(strLocalPath);//Path is relative to the local drive.
            if (!(objLDInfo.Exists))
            {
                return false;
            }
            DirectoryInfo[] objDInfoArr = objLDInfo.GetDirectories();
            objFInfoArr = objLDInfo.GetFiles();
            this.Cursor = Cursors.WaitCursor;
            // The list is cleared only after the folder has been found and read, so a missing
            // folder leaves the previous contents shown.
            m_objLocalDirListView.Items.Clear();
            //Update the subdirectories in the tree
            for (int i = 0; i < objDInfoArr.Length; i++)
            {
                String sSubDirName = objDInfoArr[i].Name;
                // Dot entries and System Volume Information are skipped. Each remaining folder
                // gets image 0 and tag 0, which tells folders apart from files, which carry tag 1.
                if ((!sSubDirName.Equals(".")) && (!sSubDirName.Equals("..")) && !sSubDirName.Equals("System Volume Information"))
                {
                    System.Windows.Forms.ListViewItem ListViewItem = new ListViewItem(sSubDirName, 0);
                    ListViewItem.Tag = 0;
                    m_objLocalDirListView.Items.Add(ListViewItem);
                }
            }
            //Update the files in the tree
            for (int i = 0; i < objFInfoArr.GetLength(0); i++)
            {
                objFInfoArr[i].GetType();
                strFileSize = GetFileSize(objFInfoArr[i].Length);
                strFileExt = objFInfoArr[i].Extension;
                // The leading dot is removed, so ".wfm" becomes "wfm"; a file with no extension
                // passes an empty string to IsFileFiltered.
                if (strFileExt.Length > 0)
                {
                    strFileExt = objFInfoArr[i].Extension.Substring(1, strFileExt.Length - 1);
                }
                if (IsFileFiltered(strFileExt))
                {
                    System.Windows.Forms.ListViewItem ListViewItem;//Separate listviewitem for wfm file and pat file
                    // wfm and pat files, in any letter case, get image 1; other filtered files get
                    // no image.
                    if ((strFileExt.ToLower() == "wfm") || (strFileExt.ToLower() == "pat"))
                    {
                        ListViewItem = new ListViewItem(objFInfoArr[i].Name, 1);
                    }
                    else
                    {
                        ListViewItem = new ListViewItem(objFInfoArr[i].Name);
                    }
                    // Both switch arms set tag 1, so every file item carries tag 1.
                    switch (strFileExt.ToLower())
                    {
                        case "txt":
                            ListViewItem.Tag = 1;//Refer GetFilterIndex() doc for description
                            break;
                        default:
                            ListViewItem.Tag = 1;
                            break;
                    }
                    ListViewItem.SubItems.Add(strFileSize);
                    m_objLocalDirListView.Items.Add(ListViewItem);
                }
            }
            this.Cursor = Cursors.Default;
        }
        catch
        {
            Trace.WriteLine("AddDirsAndFiles exception");
            this.Cursor = Cursors.Default;
        }
        return true;
    }
    private string GetFileSize(Int64 p_nFilelength)
    {
        // Converts a byte count to whole kilobytes, rounded up, with the suffix " KB". 0 gives "0
        // KB", 1 to 1023 give "1 KB", 1024 gives "1 KB", 1025 gives "2 KB", and 3900 (3.81) gives
        // "4 KB".
        string strFileSize = "";
        try
        {
            if (p_nFilelength == 0)//No file size from GetFileSize() and only storage media is displayed
            {
                strFileSize = p_nFilelength.ToString();//Nothing pre
                strFileSize += " KB";
            }
            else
            {
                if ((p_nFilelength > 0) && (p_nFilelength < 1024))//If its not 0 and not within 1KB then its a 1KB file
                {
                    p_nFilelength = 1;
                    strFileSize = p_nFilelength.ToString();
                    strFileSize += " KB";
                }
                else//Correct Round value like 3.8KB is 4KB
                {
                    p_nFilelength = (Int64)Math.Ceiling((double)p_nFilelength / 1024);
                    strFileSize = p_nFilelength.ToString();
                    strFileSize += " KB";
                }
            }
        }
        catch
        {
            Trace.WriteLine("GetFileSize exception");
        }
        return strFileSize;
    }
    private void m_objRemoteTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        try
        {
            //Update the remote folder view and the tables clicked
            UpdateRemoteViews();
        }
        catch
        {
            Trace.WriteLine("m_objRemoteTreeView_AfterSelect exception");
        }
    }
    
    //This method updates the remote folder view in the treeview
    private void UpdateRemoteFoldersTreeView()
    {
        try
        {
            // Replaces the children of the selected remote node with the folder entries from the
            // instrument object's catalog list. Nothing changes when no node is selected, or when
            // m_bDlgPopupFlag is set and the node is DISK.
            TreeNode currNode = m_objRemoteTreeView.SelectedNode;
            if (currNode == null)
            {
                return;
            }
            if ((m_bDlgPopupFlag == true) && (currNode.Text.CompareTo("DISK") == 0))
            {
                return;
            }
            TreeNode oldTreeNode = null;
            TreeNode auxTreeNode = null;
            // Each pass saves the next sibling before removing the current node, because a removed
            // node's NextNode returns null. With three children, the loop removes all three in
            // order and stops when no sibling remains.
            int nNodeCount = currNode.GetNodeCount(false); //Get number of subnonde of the selected node.
            int nLcntr = 0;
            if (nNodeCount > 0)
            {
                oldTreeNode = currNode.FirstNode;
                while (nLcntr < nNodeCount) //Remove all nodes.
                {
                    auxTreeNode = oldTreeNode.NextNode;
                    oldTreeNode.Remove();
                    if (auxTreeNode == null)
                    {
                        break;
                    }
                    nLcntr++;
                    if (auxTreeNode != null)
                    {
                        oldTreeNode = auxTreeNode;
                    }
                }
            }

            //Normal mode will add the folders
            ArbConnect.CATALOG catlogObj = new ArbConnect.CATALOG();
            int i = 0;
            bool bFileFlag = false;
            string sFolderName = string.Empty; 
            // Only catalog entries with bFileFlag false are added, as child nodes named by
            // strFileName; file entries are skipped. A null instrument object throws here and is
            // only traced, which leaves the node empty.
            for (; i < m_ObjInstr.m_catlogAList.Count; i++)
            {
                catlogObj = (ArbConnect.CATALOG)m_ObjInstr.m_catlogAList[i];
                bFileFlag = catlogObj.bFileFlag;
                if (!bFileFlag)
                {
                    sFolderName = ((ArbConnect.CATALOG)m_ObjInstr.m_catlogAList[i]).strFileName;
                    currNode.Nodes.Add(sFolderName);
                }
            }
        }
        catch
        {
            Trace.WriteLine("UpdateRemoteFoldersTreeView exception");
        }

    }

    //This method updates the remote folder TreeViews
    private void AddRemoteSubDirectories(System.Windows.Forms.TreeNode nodeExpanding)
    {
        try
        {
            // Works on the currently selected remote node through UpdateRemoteFoldersTreeView.
            UpdateRemoteFoldersTreeView();
        }
        catch
        {
            Trace.WriteLine("AddRemoteSubDirectories exception");
        }
    }
    #endregion

    #region Connect/Disconnect button functions

    /// <summary>
    /// Sets the visibility of the controls related to the file transfer
    /// </summary>
    /// <param name="p_bShow"></param>
    private void ShowInstrumentConnectedState(bool p_bShow)
    {
        try
        {
            // panel6, splitter3 and splitter5 are shown or hidden together, so the transfer area
            // changes as one unit.
            panel6.Visible = p_bShow;
            splitter3.Visible = p_bShow;
            splitter5.Visible = p_bShow;

        }
        catch
        {
            Trace.WriteLine("ShowInstrumentConnectedState exception");
        }
        return;
    }
    /// <summary>
    /// This method invokes the set Ip adress dialog.
    /// </summary>
    private void InvokeSetIpAddrDlg()
    {
        try
        {
            // The dialog is shown modally after SetParent(this), so this method returns only after
            // the dialog is closed.
            IPAddress dlgIpAddress = new IPAddress();
            dlgIpAddress.SetParent(this);
            int nparentId = 1;
            dlgIpAddress.ShowDialog();
        }
        catch
        {
            Trace.WriteLine("exception in InvokeSetIpAddrDlg");
        }
    }
    /// <summary>
    /// It initializes the connection thru Lan 
    /// </summary>
    public void ConnectThruLan()
    {
        // The flag is cleared on every LAN connect attempt, before any check.
        m_bAFGFlag = false;
        try
        {
            // If an instrument object exists and its interface is already connected, nothing is
            // done. Otherwise an existing object whose class is ArbVisa or CArbEther blocks the
            // new connection with a message.
            if (m_ObjInstr != null)
            {
                if (m_ObjInstr.GetConnectionStatus())
                {
                    if (IsInstrumentConnected(GetInterfaceStrg()))//Check the instrument connection state
                    {
                        return;
                    }
                    this.Cursor = Cursors.Default;
                }
                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    MessageBox.Show("1608 : An instrument is already connected. Disconnect it to connect to a new instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                    this.Cursor = Cursors.Default;
                    return;
                }
                else if (GetClassName(m_ObjInstr) == "CArbEther")
                {
                    MessageBox.Show("1608 : An instrument is already connected. Disconnect it to connect to a new instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            // The address comes from the direct-application resource or, failing that, from the
            // registry. A tree node that still shows one of the two placeholder texts opens the IP
            // address dialog instead of connecting.
            if (m_bDirectAppConnectFlag == true)
            {
                m_strIPAddress = m_sDirectAppInstrRsrc;
            }
            else
            {  
                m_strIPAddress = GetIPAddressFromRegistry();
                System.Windows.Forms.TreeNode objCurrentNode = m_objInstTreeView.SelectedNode;
                string strIPAddrTreeViewStr = objCurrentNode.Text;
                if ((strIPAddrTreeViewStr == "AWG Ethernet -( X.X.X.X )") || (strIPAddrTreeViewStr == "AWG Ethernet -(  )"))
                {
                    InvokeSetIpAddrDlg();
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            ConnectLAN_NEW();
        }
        catch
        {
            Trace.WriteLine("Exception FileConnectivity ConnectThruLan", "AWG/AFG File Transfer and Control");
        }
    }

    /// <summary>
    /// This is the new way to build the instrument tree views from top.
    /// Formerly Build Interface items used to build from the connections known already.
    /// Instead use the ip address to create a tree level anew everysingle time as the root is known already.
    /// </summary>
    public void ConnectLAN_NEW()
    {
        try
        {
            // UpdateAWGEthernetNode writes m_strIPAddress into the selected node text before the
            // attempt, so the tree shows the address tried even if connecting fails.
            m_bSetIPAddrFlag = false;
            UpdateAWGEthernetNode();
            // When there is no instrument object and no remembered name, m_objArbEther becomes the
            // object used for the connection.
            if ((m_ObjInstr == null) && (m_strInstrName == ""))
            {
                m_ObjInstr = m_objArbEther;
            }
            this.Cursor = Cursors.WaitCursor;
            // ConnectLAN returns early without trying when the address is empty or there is no
            // object; the status flag checked next decides whether to continue.
            ConnectLAN();
            //Check if the connection is successful
            if (m_ObjInstr.m_bConnectionStatus == false)
            {
                DestroyEtherObj();
                this.Cursor = Cursors.Default;
                return;
            }
            
            ///Get the instrument name
            int nstrLen = 3;
            string strIDNstring = string.Empty;
            uint m_nStatus = m_ObjInstr.GetIDN(ref strIDNstring);
            // The identity query confirms the link. An error or an empty reply disconnects, drops
            // the object and shows the connect error.
            if ((m_nStatus != m_nSuccess) || (strIDNstring == ""))
            {
                m_ObjInstr.SetConnectStatus(false);
                m_ObjInstr.Disconnect();
                DestroyEtherObj();
                this.Cursor = Cursors.Default;
                MessageBox.Show("1601 : Could not connect to the instrument. Check:\n\t1. The GPIB connection\n\t2. The instrument mode\n\t3. The IP Address", "AWG/AFG File Transfer and Control");
                return;
            }
            ///Parse if the instrument is supported by the app.
            if (strIDNstring.Length >= nstrLen)
            {
                // Only replies that start with awg or afg, ignoring case, are kept; other replies
                // drop the object and clear the address without a message. A reply shorter than
                // three characters skips this test.
                if ((strIDNstring.Substring(0, nstrLen).ToLower() != "awg") && (strIDNstring.Substring(0, nstrLen).ToLower() != "afg"))
                {
                    DestroyEtherObj();
                    m_strIPAddress = string.Empty;
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            // From here the connection is accepted, and the name, status bar, instrument controls,
            // filter list and channel controls are set up in that order.
            m_bConnectionSuccessful = true;
            m_strInstrName = m_ObjInstr.m_strInstrName;
            m_InstStatusBar.Text = "Instrument Connected:     " + m_strInstrName + " ( " + m_strIPAddress + " )";
            //Call the method to initialize the controls
            InitializeInstrControls(m_strInstrName);
            UpdateFilterCombo();
            UpdateChannelGroupBoxControls(m_strInstrName);
            // The IP address is the default interface string, and GetInterfaceString may replace
            // it. The result is recorded with the instrument reference in
            // m_structConnectedInstrList.
            string strInterface = m_strIPAddress;
            m_ObjInstr.GetInterfaceString(ref strInterface);
            m_ObjInstr.FireToMainform(true);

            CONNECTED_INSTR_LIST structInstrList;
            structInstrList.InterfaceString = strInterface;
            structInstrList.m_ObjInstrRef = m_ObjInstr;
            m_structConnectedInstrList.Add(structInstrList);
            InitializeDrivesInRemoteFoldersTreeView();
            // The LAN menu and the toolbar end in the connected state: Connect off, Disconnect on,
            // Set IP Address off.
            mnConnectLAN.Enabled = false;
            mnDisconnectLAN.Enabled = true;
            mnSetIPAddress.Enabled = false;
            ShowInstrumentConnectedState(true);
            ShowPanelOfInstrument();
            dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
            dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = true;
            return;
        }
        catch
        {
        }
    }

    //This method gets the IP address if already assigned in the registry.
    private string GetIPAddressFromRegistry()
    {
        // Reads the last stored IP address: with nKeyCount subkeys, the value name used is
        // "IPAddress" plus nKeyCount - 1, so three subkeys read IPAddress2. If the count cannot be
        // read, the placeholder X.X.X.X is returned. The result is trimmed before it is returned.
        string strIPAddress = string.Empty;
        int ROOT_NODE = 0;
        int nKeyCount = 0;
        bool bStatus = false;
        
        try
        {
            ArbRegistry objArbReg = new ArbRegistry();
            bStatus = objArbReg.GetSubKeyCount(ROOT_NODE, "AWG/AFG File Transfer and Control", ref nKeyCount);
            if (bStatus == true)
            {
                bStatus = objArbReg.ReadInstrumentListFromRegistry(ROOT_NODE, "AWG/AFG File Transfer and Control", ("IPAddress" + (nKeyCount - 1)), "IPAddress", ref strIPAddress);
            }
            else
            {
                strIPAddress = "X.X.X.X";
            }
        }
        catch
        {
        }
        strIPAddress = strIPAddress.Trim();
        return strIPAddress;
    }
    //Method that adds leaf node to the root node
    private void AddIdentityNode(string p_strInstrName)
    {
        try
        {
            // The identity node is appended at the root level, after the existing top-level nodes.
            System.Windows.Forms.TreeNode leafNode = new System.Windows.Forms.TreeNode(p_strInstrName);
            if (leafNode == null)
            {
                return;
            }
            m_objInstTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { leafNode });
            // A copy of the previously selected node becomes a child of the new identity node,
            // since a node cannot belong to two places in a tree.
            if (m_objInstTreeView.SelectedNode != null)
            {
                leafNode.Nodes.Add((System.Windows.Forms.TreeNode)m_objInstTreeView.SelectedNode.Clone());
            }
        }
        catch
        {
            Trace.WriteLine("AddIdentityNode exception");
        }
    }

    /// <summary>
    /// Releases the instrument object.
    /// </summary>
    private void DestroyEtherObj()
    {
        try
        {
            // Only the reference is cleared and no disconnect is sent. Callers that need the link
            // closed call Disconnect first, as the identity-failure path in ConnectLAN_NEW does.
            m_ObjInstr = null;
        }
        catch
        {
            Trace.WriteLine("DestroyEtherObj exception");
        }
    }

    /// <summary>
    /// Connect LAN: Use the IP address to connect to the Ethernet device
    /// </summary>
    /// <returns></returns>
    private void ConnectLAN()
    {
        Boolean strResult = false;
        try
        {
            // No attempt is made without an address or an instrument object, and in that case the
            // connection status is not touched.
            if (m_strIPAddress == "")
            {
                return;
            }
            if (m_ObjInstr == null)
            {
                return;
            }
            // The result is stored on the object through SetConnectStatus, and a failure also
            // shows the connect error message.
            strResult = m_ObjInstr.ConnectToServer(m_strIPAddress);
            m_ObjInstr.SetConnectStatus(strResult);
            if (!strResult)
            {
                MessageBox.Show("1601 : Could not connect to the instrument. Check:\n\t1. The GPIB connection\n\t2. The instrument mode\n\t3. The IP Address", "AWG/AFG File Transfer and Control");
            }
        }
        catch
        {
            Trace.WriteLine("ConnectLAN exception");
        }
    }
    private bool ConnectInstrument()
    {
        // Opens an instrument session named by the selected node text. The default resource
        // manager is opened once, while m_nDefaultRM is not positive, and handed to SetRMSesion; a
        // failure there or in Open returns false. On success the handle in m_nviAWGSession goes to
        // SetInstrSession.
        uint m_nStatus = 0;
        string strSelectedInstr = "";
        Byte[] strRes = new Byte[m_nRES_LEN];
        try
        {
            uint m_nRMStatus = 0;
            if (m_ObjInstr == null)
            {
                return false;
            }
            if (m_nDefaultRM <= 0)
            {
                m_nRMStatus = OpenDefaultRM(ref m_nDefaultRM);
                if (m_nRMStatus != m_nSuccess)
                {
                    return false;
                }
                SetRMSesion(m_nDefaultRM);
            }
            if (m_objInstTreeView.SelectedNode != null)
            {
                strSelectedInstr = m_objInstTreeView.SelectedNode.Text;
            }
            // The resource name is copied into a buffer of m_nRES_LEN bytes before Open is called.
            AssignByteArray(strSelectedInstr, ref strRes);
            m_nStatus = Open(strRes, ref m_nviAWGSession);
            if (m_nStatus != m_nSuccess)
            {
                return false;
            }
            SetInstrSession(m_nviAWGSession);
            return true;
        }
        catch
        {
            Trace.WriteLine("ConnectInstrument exception");
        }
        return false;
    }

    private bool ConnectInstrument(string p_strInstrRsrc)
    {
        // Follows the same sequence as the parameterless overload, but the resource name comes
        // from p_strInstrRsrc and goes into a 128-byte buffer. An empty name or a missing
        // instrument object returns false at once.
        uint m_nStatus = 0;
        Byte[] strRes = new Byte[128];
        
        try
        {
            uint m_nRMStatus = 0;//Default Resource Manager donot require a two pass call.
            if ((m_ObjInstr == null) || (p_strInstrRsrc == ""))
            {
                return false;
            }
            if (m_nDefaultRM <= 0)
            {
                m_nRMStatus = OpenDefaultRM(ref m_nDefaultRM);
                if (m_nRMStatus != m_nSuccess)
                {
                    return false;
                }
                SetRMSesion(m_nDefaultRM);
            }
            AssignByteArray(p_strInstrRsrc, ref strRes);
            m_nStatus = Open(strRes, ref m_nviAWGSession);
            if (m_nStatus != m_nSuccess)
            {
                return false;
            }
            SetInstrSession(m_nviAWGSession);
            return true;
        }
        catch
        {
            Trace.WriteLine("ConnectInstrument exception");
        }
        return false;
    }

    /// <summary>
    /// This method replaces the backward slash by forward slash for insruments not supporting.
    /// </summary>
    /// <param name="p_strpath"></param>
    /// <returns></returns>
    private string ReplaceBwdSlash(string p_strpath)
    {
        // Copies the path into a byte buffer one longer than the string, turning each backslash
        // into a forward slash and ending with a zero byte, then converts the buffer back to a
        // string; a\b becomes a/b. A character above code 255 makes Convert.ToByte throw, and the
        // empty string is returned.
        int i;
        string strFinalPath = "";
        int strMyPathLen = p_strpath.Length + 1;
        Byte[] strMyPath = new Byte[strMyPathLen];
        try
        {
            for (i = 0; i < p_strpath.Length; i++)
            {
                if (p_strpath[i] == '\\')
                {
                    strMyPath[i] = Convert.ToByte('/');
                }
                else
                {
                    strMyPath[i] = Convert.ToByte(p_strpath[i]);
                }
            }
            strMyPath[i] = Convert.ToByte('\0');
            ConvertByteArrayToString(ref strFinalPath, strMyPath);
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in ReplaceBwdSlash()");
        }
        return strFinalPath;
    }
    #endregion

    private void mnConnectLAN_Click(object sender, System.EventArgs e)
    {
        try
        {
            //This method is meant only for LAN
            this.ConnectThruLan();
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in mnConnectLAN_Click()");
        }
        return;
    }
    private void mnDisconnectLAN_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Disconnects only when the current interface string is reported connected; otherwise
            // the click does nothing.
            string strInstrRsrc = "";
            strInstrRsrc = GetInterfaceStrg();
            object o = strInstrRsrc;
            bool bStatus = IsInstrumentConnected(o as String);
            if (bStatus == true)
            {
                DisconnectLan(strInstrRsrc);
            }
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in mnDisconnectLAN_Click", "ArbExpress-AWG/AFG File Transfer and Control");
        }
        return;
    }

    private void menuItem4_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Opens the same IP address dialog that ConnectThruLan shows when the Ethernet node
            // still has a placeholder address.
            InvokeSetIpAddrDlg();
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in menuItem4_Click due to InvokeSetIpAddrDlg();");
        }
    }
    private void UpdateAWGEthernetNode()
    {
        try
        {
            // Writes the node text as "AWG Ethernet -( " plus the address plus " )".
            // IsEthernetSelected, the MouseDown handler and GetIPAddress parse this format by its
            // prefix and 16-character offset. Nothing changes when no node is selected.
            if (m_objInstTreeView.SelectedNode != null)
            {
                m_objInstTreeView.SelectedNode.Text = "AWG Ethernet -( " + m_strIPAddress + " )";
            }
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in UpdateAWGEthernetNode");
        }
    }

    private void menuItem2_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Shows the instrument's properties through DisplayInstrProperties.
            DisplayInstrProperties();
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in menuItem2_Click");
        }
    }

    private void menuItem15_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Starts the VISA connection path, the counterpart of ConnectThruLan on the LAN menu.
            ConnectThruVisa();
        }
        catch
        {
            Trace.WriteLine("Fileconnectivity exception in menuItem15_Click");
        }
    }
  }
}
