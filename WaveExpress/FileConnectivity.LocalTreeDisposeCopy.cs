/**************************************************************************************************
'
'     REQUIRED USING STATEMENTS
'
/*************************************************************************************************/
using System;
using System.Windows.Forms;
using System.Diagnostics;
using ArbConnect;
using System.IO;
using DevComponents.DotNetBar;

namespace WaveExpress
{
    public partial class FileConnectivity :  System.Windows.Forms.Form, IMessageFilter, IDisposable
    {
        #region AWGSessionProperties
        /// <summary>
        /// Assigns the VISA session to the instrument object
        /// </summary>
       private void SetInstrSession(UInt32 p_nviAWGSession)
       {
           try
           {
               if (m_ObjInstr == null)
                   return;

               // Only an object whose runtime type name is exactly "ArbVisa" receives the session.
               // Every other instrument type returns without change, as does a type whose name
               // differs even if it derives from ArbVisa.
               if (GetClassName(m_ObjInstr) == "ArbVisa")
               {
                   m_ObjInstr.SetInstrSesion(p_nviAWGSession);
               }
               else
               { return; }
           }
           catch
           {
               // All failures are only traced, so the caller gets no sign that the session was not
               // assigned.
               Trace.WriteLine("Exception in SetInstrSession(). Please check instrument connection");
           }
       }
       #endregion


       #region DirectoryTreeView
       /// <summary>
       /// Returns the class name.
       /// </summary>
       private string GetClassName(ArbBase tempObj)
       {
           try
           {
               Type objtype;
               objtype = tempObj.GetType();
               return objtype.Name;
           }
           catch (Exception)
           {
               Trace.WriteLine("GetClassName exception");
               // An empty name never equals "ArbVisa", so a failure here makes SetInstrSession
               // skip the session assignment.
               return "";
           }
       }

       /// <summary>
       /// This function is used to fill the tree view
       /// </summary>
        private void Fillm_objLocalDirTreeView()
        {
            int driveType = 0;
            try
            {
                // Get drives
                string[] strDrives = Environment.GetLogicalDrives();

                // Fill in drives one by one
                for (int nIdx = 0; nIdx < strDrives.Length; nIdx++)
                {
                    // Get drive type
                    driveType = PlatformInvokeKernel32.GetDriveType(strDrives[nIdx]);
                    // Fixed, removable or CD-ROM drive
                    if (driveType == 3
                        || driveType == 2
                        || driveType == 5)
                    {
                        // The node text is the drive string itself, for example "C:\", so
                        // GetPathFromNode can use a root node's text directly as its path.
                        DirectoryNode nodeDrive = new DirectoryNode(strDrives[nIdx]);
                        // This adds one tree level of folders under each drive, not the whole
                        // folder hierarchy.
                        this.m_objLocalDirTreeView.Nodes.Add(nodeDrive);
                        // Call AddDirectories for each Node.
                        AddDirectories(nodeDrive);
                    }
                }
                if (this.m_objLocalDirTreeView.Nodes.Count != 0)
                {
                    this.m_objLocalDirTreeView.SelectedNode = this.m_objLocalDirTreeView.Nodes[0];
                    this.m_objLocalDirTreeView.SelectedNode.Expand();
                }
            }
            catch (Exception)
            {
                Trace.WriteLine("Fillm_objLocalDirTreeView exception");
            }
        }
 
        /// <summary>
        /// This function is used to get the path of the selected node in the tree view
        /// </summary>
        private string GetPathFromNode(TreeNode node)
        {
            try
            {
                if (node.Parent == null)
                {
                    return node.Text;
                }
            }
            catch (Exception)
            {
                Trace.WriteLine("GetPathFromNode exception");
            }
            // Builds the full path by joining every ancestor's text, so a drive node "C:\" with
            // child "Data" and grandchild "Waves" gives "C:\Data\Waves". Recursion stops at the
            // node without a parent, whose text must already be a usable root path.
            return System.IO.Path.Combine(GetPathFromNode(node.Parent), node.Text);
        }
 
        /// <summary>
        /// This function is used to call the subdirectories of the parent directory.
        /// </summary>
        private void AddDirectories(TreeNode node)
        {
            // This stays null when the directory no longer exists, so the loop below adds nothing
            // and the node is left cleared.
            DirectoryInfo[] aSubDirInfo = null;
            try
            {
                // Get directory info
                DirectoryInfo dirInfo = new DirectoryInfo(GetPathFromNode(node));

                // Check if directory exists
                if (dirInfo.Exists == true)
                {
                    // Get sub directories
                    aSubDirInfo = dirInfo.GetDirectories();
                }
                else
                {
                    // Clear sub nodes. This directory has been deleted
                    node.Nodes.Clear();
                }
                // Loop each sub directory
                for (Int32 nIdx = 0; aSubDirInfo != null && nIdx < aSubDirInfo.Length; nIdx++)
                {
                    // Get sub directory name
                    string strDirName = aSubDirInfo[nIdx].Name;
                    // These entries are not listed as browsable folders.
                    if (!strDirName.Equals(".") && !strDirName.Equals("..") && !strDirName.Equals("System Volume Information"))
                    {
                        // Create node for it
                        node.Nodes.Add(new DirectoryNode(strDirName));
                    }

                }
            }
            catch (Exception)
            {
                Trace.WriteLine("AddDirectories exception in Fileconnectivity.cs");
            }
            return;
        }
        #endregion

       
        #region CreateDestroyArbInstanceObj
        /// <summary>
        /// This function is used to create the ArbVisa instance object.
        /// </summary>
        private void CreateVisaObj()
        {
            try
            {
                // Create a new ArbVisa instance
                m_ObjInstr = new ArbVisa();
            }
            catch (Exception)
            {
                Trace.WriteLine("CreateVisaObj exception");
            }
            return;
        }
 
        /// <summary>
        /// This function is used to destroy the ArbVisa instance.
        /// </summary>
        private void DestroyVisaObj()
        {
            try
            {
                //Destroy Visa session
                m_ObjInstr = null;
            }
            catch (Exception)
            {
                Trace.WriteLine("DestroyVisaObj exception");
            }
            return;
        }
        #endregion
        #region Clean up any resources being used.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The Disposed flag makes the managed cleanup run at most once. base.Dispose is
                // still called on every call.
                if (!Disposed)
                {
                    if (disposing)
                    {
                        if (components != null)
                        {
                            components.Dispose();
                        }
                        // Dispose object of Dialog of Filetransfer status.
                        m_objFileTransferDlg.Dispose();

                        // Dispose object of domainUpDown
                        this.m_objdomainUpDown.Dispose();

                        this.ArbList = null;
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
                base.Dispose(disposing);
            }
            catch (Exception)
            {
                Trace.WriteLine("Dispose exception");
            }
            return;
        }

        /// <summary>
        /// Releases the resources of the form.
        /// </summary>
        void IDisposable.Dispose()
        {
            // The explicit interface call takes the managed cleanup path in Dispose(bool).
            Dispose(true);
        }
        #endregion
    }
}
