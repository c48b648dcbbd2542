/*
 * Manages the form's instrument tree and local-folder tree, and wraps calls to the current
 * instrument object. ClearInstrTree uses GetConnectedIndexFromArbList to find the ArbList entry
 * flagged connected. It then prunes root nodes that belong to other interfaces, and may disconnect
 * a listed AFG/MDO3/MDO4 instrument through DisconnectVisa or DisconnectLan. SendCmd, ReadInstr
 * and the session helpers act on the shared m_ObjInstr field, which CreateVisaObj sets and
 * DestroyVisaObj clears; while it is null they return m_nFail or do nothing, and several choose
 * their branch by the type name from GetClassName. Fillm_objLocalDirTreeView builds drive roots,
 * and AddDirectories fills them with paths built by GetPathFromNode.
 */
using System;
using System.Windows.Forms;
using System.IO ;
using System.Timers;
using ArbConnect;
using System.Threading;
using DevComponents.DotNetBar;

namespace WaveExpress
{
	/// <summary>
	/// Connectivity of the application with the instrument is established.
	/// </summary>
	public partial class FileConnectivity : System.Windows.Forms.Form ,IDisposable ,IMessageFilter
	{
        #region ConnectableInterfaces

		
        /// <summary>
        /// Update contents of the instrument tree view
        /// </summary>
        private void ClearInstrTree()
        {
            int nCnt = 0 ;
            // nCount first holds the ArbList size for the empty check, then is reused as the
            // root-node count that bounds the walk.
            int nCount = ArbList.Count ;
            ARBLIST_DETAILS structArbList;
            string currNode = "";
            string strParentNode = "";

            try
            {                   
                // The Refresh button is disabled on every path, including the empty-list return
                // and the catch; nothing in this method enables it again.
                dotNetBarMgr1.Bars["Toolbar"].Items["tb_Refresh"].Enabled = false;
                if (nCount == 0)
                {
                    return;
                }

                
                // -1 means no entry is flagged connected; then the whole tree is cleared and
                // rebuilt by ShowAWGEthernetNode instead of being pruned.
                int nConnectedIndex = GetConnectedIndexFromArbList();
                if (nConnectedIndex == -1)
                {
                    m_objInstTreeView.Nodes.Clear();
                    ShowAWGEthernetNode();
                }
                else
                {
                    // The walk starts from the first root node, then follows NextNode from there.
                    TreeNode currTreeNode = m_objInstTreeView.Nodes[0];
                    strParentNode = currTreeNode.Text;
                    structArbList = (ARBLIST_DETAILS)ArbList[nConnectedIndex];
                    currNode = structArbList.l_strInterfaceName;
                    // The bound is the root count taken before any removal; the null check at the
                    // loop's end stops the walk once the siblings run out.
                    nCount = m_objInstTreeView.Nodes.Count;

                    TreeNode tempNode = null;

                    for (int i = 0; i < nCount; i++)
                    {
                        // A root node with empty text is passed over unchanged.
                        if (strParentNode != "")
                        {
                            // Roots are matched by the text of their first child, not their own
                            // text. A root whose first child names a different interface is
                            // removed, and a root with no children is kept. The next sibling is
                            // saved first so the walk can continue from it after the removal.
                            if (currTreeNode.FirstNode != null && currTreeNode.FirstNode.Text != currNode)
                            {
                                if (currTreeNode.NextNode != null)
                                {
                                    tempNode = currTreeNode.NextNode;
                                }
                                currTreeNode.Remove();
                            }

                            // For a root just removed above, the first child still differs from
                            // currNode, so this branch does not run for it.
                            if (currTreeNode.FirstNode != null)
                            {
                                if (currTreeNode.FirstNode.Text == currNode)
                                {
                                    string szInstrrumentName = structArbList.l_strInstrName;
                                    // Only instrument names with one of these three prefixes get
                                    // the identity check; other instruments keep their node.
                                    if (szInstrrumentName.StartsWith("AFG") == true || szInstrrumentName.StartsWith("MDO3") == true || szInstrrumentName.StartsWith("MDO4") == true)
                                    {
                                        int nConCount = m_structConnectedInstrList.Count;
                                        int nConIndex = -1;
                                        if (nConCount > 0)
                                        {
                                            CONNECTED_INSTR_LIST structConList;
                                            // Finds the first connected-list entry whose
                                            // InterfaceString equals the connected interface name;
                                            // nConIndex stays -1 if there is none.
                                            for (int nCnt2 = 0; nCnt2 <= nConCount - 1; nCnt2++)
                                            {
                                                structConList = (CONNECTED_INSTR_LIST)m_structConnectedInstrList[nCnt2];
                                                if (structConList.InterfaceString == currNode)
                                                {
                                                    nConIndex = nCnt2;
                                                    break;
                                                }
                                            }
                                        }
                                        if (nConIndex > -1 && nConIndex < nConCount)
                                        {
                                            CONNECTED_INSTR_LIST structConList = (CONNECTED_INSTR_LIST)m_structConnectedInstrList[nConIndex];
                                            ArbBase objInstrRef = structConList.m_ObjInstrRef;
                                            // The identity goes into its own string, so currNode
                                            // keeps the interface name for the disconnect below
                                            // and for the later iterations.
                                            string strIDN = "";
                                            // A nonzero status from GetIDN disconnects the
                                            // instrument by the interface type from GetConnectType
                                            // and removes this root; a zero status keeps both.
                                            uint nVal = objInstrRef.GetIDN(ref strIDN);
                                            if (nVal != 0)
                                            {
                                                object strParam = currNode;
                                                int nIf = GetConnectType((String)strParam);
                                                switch (nIf)
                                                {
                                                    case (int)eInterface.INTERFACE_VISA:
                                                        DisconnectVisa((String)strParam);
                                                        break;

                                                    case (int)eInterface.INTERFACE_LAN:
                                                        DisconnectLan((String)strParam);
                                                        break;

                                                    case (int)eInterface.INTERFACE_NONE:
                                                        break;
                                                }
                                                // As above, the sibling is saved before Remove so
                                                // the walk can resume from it.
                                                if (currTreeNode.NextNode != null)
                                                {
                                                    tempNode = currTreeNode.NextNode;
                                                }
                                                currTreeNode.Remove();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                
                        // After a removal the walk resumes at the saved sibling; otherwise it
                        // steps to NextNode. Example: with roots A, B and C, where B is removed,
                        // the walk visits A, then B, then reaches C through tempNode.
                        if (tempNode != null)
                        {
                            currTreeNode = tempNode;
                            tempNode = null;
                        }
                        else
                        {
                            currTreeNode = currTreeNode.NextNode;
                        }

                        if (currTreeNode == null)
                        {
                            break;
                        }

                        strParentNode = currTreeNode.Text;
                    }
                }

                // Refresh followed by DoEvents lets the pending paint and other queued messages
                // run before returning; Sleep(0) gives up the rest of the time slice.
                m_objInstTreeView.Refresh();
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(0);
            }
            catch
            {
                // An exception stops the walk where it is; nodes already removed stay removed.
                System.Diagnostics.Trace.WriteLine("ClearInstrTree exception in Fileconnectivity.cs");
            }
        }

        /// <summary>
        /// Retrieve the index of the item in the ArbList arraylist depending on its 
        /// availability flag.
        /// </summary>
        private int GetConnectedIndexFromArbList()
        {
            int nConnectedIndex = -1;
            int nCount = 0;
            try
            {
                nCount = ArbList.Count;
                if (nCount == 0)
                {
                    return -1;
                }

                ARBLIST_DETAILS structArbList;
                // The loop does not break, so the last flagged entry wins. Example: if entries 1
                // and 3 are connected, the result is 3. If an exception occurs midway, the last
                // index found so far is returned.
                for (int nIndex = 0; nIndex < nCount; nIndex++)
                {
                    structArbList = (ARBLIST_DETAILS)ArbList[nIndex];
                    if (structArbList.l_bConnected == true )
                    {
                        nConnectedIndex = nIndex;
                    }
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("GetConnectedIndexFromArbList exception in Fileconnectivity.cs");
            }

            return nConnectedIndex;
        }

        #endregion

        #region Functions prototypes

        /// <summary>
        /// Looks in the Windows system directory, else asks ArbVisa whether the library loads; any
        /// exception is reported as not found.
        /// </summary>
        public bool CheckVisa32dll()
        {
            // bFound becomes true if the file sits in the system directory. The ArbVisa check that
            // follows runs only otherwise, because || short-circuits.
            bool bFound = false;
            try
            {
                string strSysDir;
                strSysDir = System.Environment.SystemDirectory;

                if (System.IO.Directory.Exists(strSysDir))
                {
                    if (System.IO.File.Exists(strSysDir + "\\Visa32.dll"))
                    {
                        bFound = true;
                    }
                }
                // elsewhere, present where it loads
                bFound = bFound || new ArbVisa().CheckVisa32dll();

            }
            catch
            {
                bFound = false;
            }

            return bFound;
        }

        uint SendCmd(byte[] p_bytebuf)
        {
            // Failure has two forms: m_nFail with no instrument object, or a message box plus
            // m_nFail when Write throws.
            uint m_status = m_nFail;

            try
            {
                if (m_ObjInstr == null)
                {
                    return m_nFail;
                }

                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    m_status = m_ObjInstr.Write(p_bytebuf);
                }
                else
                {
                    m_status = m_ObjInstr.Write(p_bytebuf);
                }
            }
            catch
            {
                MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                m_status = m_nFail;
            }
            return m_status;

        }


        /// <summary>
        /// The ArbVisa object takes the buffer by ref with uint sizes; other ArbBase types take
        /// short sizes, so the count passes through Int16 and back.
        /// </summary>
        uint ReadInstr(ref byte[] p_bytebuf, int p_nBufferSize, ref uint p_nRetCount)
        {
            uint m_status = m_nFail;

            try
            {
                if (m_ObjInstr == null)
                {
                    return m_nFail;
                }

                short nRetCount;

                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    m_status = m_ObjInstr.Read(ref p_bytebuf, (uint)p_nBufferSize, ref p_nRetCount);
                }
                else
                {
                    // Convert.ToInt16 throws OverflowException for a count above 32767, which the
                    // catch turns into a message box and m_nFail. The buffer-size cast on the next
                    // line is a plain cast, so in an unchecked context 40000 becomes -25536.
                    nRetCount = Convert.ToInt16(p_nRetCount);
                    m_status = m_ObjInstr.Read(p_bytebuf, (short)p_nBufferSize, ref nRetCount);
                    p_nRetCount = (uint)nRetCount;
                }
            }
            catch
            {
                MessageBox.Show("Unable to read from the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                m_status = m_nFail;
            }

            return m_status;
        }


        /// <summary>
        /// Only an ArbVisa object receives the flag; for any other type the call does nothing.
        /// </summary>
        void SetIgnoreviStatusFlag(bool p_bIgnoreviStatus)
        {
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }

                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    m_ObjInstr.SetIgnoreviStatusFlag(p_bIgnoreviStatus);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Exception in SetIgnoreviStatusFlag()");
            }
        }
        
        void SetRMSesion(uint p_nRMSession)
        {
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }

                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    // The value handed on is the m_nDefaultRM field.
                    m_ObjInstr.SetRMSesion(m_nDefaultRM);
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Exception in SetRMSSession function");
            }
        }

        uint OpenDefaultRM(ref uint p_nDefaultRM)
        {
            uint m_status = m_nFail;

            try
            {
                if (m_ObjInstr == null)
                {
                    return m_nFail;
                }

                // For an object that is not ArbVisa the status stays m_nFail, so callers see a
                // failure.
                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    m_status = m_ObjInstr.OpenDefaultRM(ref p_nDefaultRM);
                }
            }
            catch
            {
                m_status = m_nFail;
            }
            return m_status;

        }


        void SetInstrSession(uint p_nviAWGSession)
        {
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }

                if (GetClassName(m_ObjInstr) == "ArbVisa")
                {
                    m_ObjInstr.SetInstrSesion(p_nviAWGSession);
                }
			}
			catch
			{
                System.Diagnostics.Trace.WriteLine("Exception in SetInstrSession(). Please check instrument connection");
			}
        }


        /// <summary>
        /// Type.Name has no namespace, and a derived class reports its own name, so the "ArbVisa"
        /// comparisons match that exact class only. A null argument throws inside the try, and the
        /// method returns "".
        /// </summary>
        string GetClassName(ArbConnect.ArbBase tempObj)
        {
            try
            {
                System.Type temp;
                temp = tempObj.GetType();
                return temp.Name;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("GetClassName exception");
            }

            return "";
        }

        
		private void Fillm_objLocalDirTreeView()
		{
			int nDrivetype = 0;

			try
			{
				string [] lstLogicalDrives = Environment.GetLogicalDrives();
				// Only these three drive type codes get a root node; other drives are skipped.
				// Each root is filled with one level of folders up front. Outside Windows there is
				// no kernel32: the one root, "/", is a fixed drive.
				for(int nIndex = 0; nIndex < lstLogicalDrives.Length; nIndex++)
				{
					nDrivetype = (Path.DirectorySeparatorChar == '/') ? PlatformInvokeKernel32.DRIVE_FIXED : PlatformInvokeKernel32.GetDriveType(lstLogicalDrives[nIndex]);  //To get the drive type
					if (nDrivetype == 3  ||nDrivetype == 2 ||nDrivetype == 5 )   //Check for the drive type.
					{
						// Each root node's text is the logical drive string, which GetPathFromNode
						// later uses as the start of every path.
						DirectoryNode objRootNodeDir = new DirectoryNode(lstLogicalDrives[nIndex]);
						m_objLocalDirTreeView.Nodes.Add(objRootNodeDir);
						AddDirectories(objRootNodeDir);
					}
				}
				if (m_objLocalDirTreeView.Nodes.Count != 0)
				{
					// The first root added is selected and expanded.
					m_objLocalDirTreeView.SelectedNode = m_objLocalDirTreeView.Nodes[0];
					m_objLocalDirTreeView.SelectedNode.Expand();
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Fillm_objLocalDirTreeView exception");
			}
		}

		
		private string GetPathFromNode(System.Windows.Forms.TreeNode node)
		{
			try
			{
				// Paths are built recursively from the root's drive string with Path.Combine.
				// Example: root "C:\", child "Data", grandchild "Wave" gives "C:\Data\Wave".
				if (node.Parent == null)
				{
					return node.Text;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("GetPathFromNode exception");
			}
			return Path.Combine(GetPathFromNode(node.Parent), node.Text);
		}

		// Populate TreeView
		private void AddDirectories(TreeNode node)
		{
			DirectoryInfo[] arrayDirs ;
			arrayDirs = null;
			try
			{
				// A path that no longer exists clears the node's children. An exception from
				// GetDirectories, such as access denied, is traced and leaves the node with no new
				// children.
				DirectoryInfo objDir = new DirectoryInfo(GetPathFromNode(node));
				if (objDir.Exists)
				{
					arrayDirs = objDir.GetDirectories();
				}
				else
				{
					node.Nodes.Clear();
				}
				for(int nIndex = 0; arrayDirs!=null && nIndex < arrayDirs.Length; nIndex++)
				{
					string strDirName = arrayDirs[nIndex].Name;
					// Folders named "System Volume Information" are skipped by name.
					if ( (!strDirName.Equals(".")) &&
						(!strDirName.Equals("..")) &&
						(!strDirName.Equals("System Volume Information")) )
					{
						node.Nodes.Add(new DirectoryNode(strDirName));
					}
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("AddDirectories exception in Fileconnectivity.cs");
			}
		}

		
		private void CreateVisaObj()
		{
			try
			{
				// This sets the shared m_ObjInstr that the wrapper methods above dispatch on.
				m_ObjInstr = new ArbVisa();
            }
			catch
			{
				System.Diagnostics.Trace.WriteLine("CreateVisaObj exception");
			}
		}

		private void DestroyVisaObj()
		{
			try
			{
				// After this the wrappers return m_nFail or do nothing.
				m_ObjInstr = null;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("DestroyVisaObj exception");
			}
		}

        
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The Disposed flag makes repeated calls skip the cleanup, while base.Dispose
				// still runs on each call.
				if(!Disposed)
				{
					if(disposing)
					{
						if(components != null)
						{
							components.Dispose();
						}

						// These two are disposed before their fields are cleared, since after
						// nulling they could no longer be reached. There is no transfer window
						// when nothing was transferred.
						m_objdomainUpDown.Dispose();
						m_objFileTransferDlg?.Dispose();

						// The shared references are cleared so the form no longer holds the
						// instrument objects, lists or tree roots after disposal.
						ArbList = null;
						m_ObjInstr = null;
						ArbDiskRootNode = null;
						ArbMainRootNode = null;
						m_structConnectedInstrList = null;

						m_objInstrTemp = null;
			
						m_objArbVisa = null;
						m_objArbEther = null;

						m_ConnectedInstrList = null;
						m_MnFrmconnectedInstrDetails = null;
			
						dotNetBarMgr1 = null;
						m_objFileTransferDlg = null;
						m_objMainForm = null;

						Disposed = true;
					}
				}
		
				// This runs for disposing false as well, outside the flag check.
				base.Dispose(disposing);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Dispose exception");
			}
		}
		#endregion Functions prototypes

		#region IDisposable Members
		void System.IDisposable.Dispose()
		{
			// The explicit IDisposable.Dispose goes through the managed-cleanup path with
			// disposing true.
			this.Dispose(true);
		}
        #endregion
    }
}
