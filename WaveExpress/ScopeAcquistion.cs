/*
 * Runs a Windows Forms dialog that copies oscilloscope traces into .wfm files on the local disk.
 * The left tree lists instruments from a shared list of CONNECTEDTDS_DETAILS entries, the middle
 * tree lists drives and folders, and the right list shows the selected folder's files through an
 * extension filter. Instruments reach the tree from a background scanner thread started by
 * RefreshList, or from RebuildInstrTree when the caller's list is already filled; connecting one
 * adds Channel, Reference and Math groups under its root. A trace leaf becomes a file by dragging
 * it onto the file list, by Acquire followed by Paste, or by the toolbar's new-window button, and
 * each path checks the trace, creates a progress dialog and calls DropOrPaste. The active scope
 * lives in TdsScope and is looked up lazily from the first connected list entry, and root nodes
 * must stay in list order because node indices are used as list indices.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;

using ElmeVel;
using ArbConnect;

namespace WaveExpress
{
    /// <summary>
    /// The dialog form itself. Besides Form's own disposal it implements IDisposable explicitly,
    /// and that implementation forwards to Dispose(true), so both routes end in the same guarded
    /// override.
    /// </summary>
    public class ScopeAcquistion : Form, IDisposable
    {
        #region Class Methods

        /// <summary>
        /// Folder node whose icon BeforeSelect resets to image 0 before the tree moves its
        /// selection to another folder.
        /// </summary>
        private TreeNode l_prevSelNode;
        /// <summary>
        /// Nested holder for the drive-type numbers and the lookup that Fillm_objLocalDirTreeView
        /// and the new-window toolbar action compare against.
        /// </summary>
        public class PlatformInvokeKernel32
        {            
            /// <summary>
            /// These values equal the System.IO.DriveType members Fixed, Removable and CDRom, so
            /// the int cast in GetDriveType can be compared with them directly; Network (4) and Ram
            /// (6) have no constant here, so such drives are not added to the folder tree.
            /// </summary>
            public const int DRIVE_FIXED=3;
            public const int DRIVE_REMOVABLE=2;
            public const int DRIVE_CDROM=5;

            // kernel32's drive type of a root, taken from System.IO (same numbers): Mono has no KERNEL32
            public static int GetDriveType(string lpRootPathName) { return (int)new DriveInfo(lpRootPathName).DriveType; }
        }
        
        public class AddDelegate
        {
            public delegate void myAddDelegate(int i);
        }

        /// <summary>
        /// DirectoryNode Class
        /// </summary>
        public class DirectoryNode : TreeNode
		{
            /// <summary>
            /// Checked by BeforeExpand before it calls AddSubDirectories; nothing in this class
            /// sets it to true, so that extra pass runs on every expand of a node.
            /// </summary>
            public bool SubDirectoriesAdded = false;
            /// <summary>
            /// The node text is only the folder name, or the drive root for top-level nodes; the
            /// full path is rebuilt from these texts by GetPathFromNode, so changing a node's text
            /// changes the path it stands for.
            /// </summary>
            public DirectoryNode(string text)
				:base(text){}
		}
        /// <summary>
        /// Import Waveform Event Arguements
        /// </summary>
        public class ImportWaveformEventArgs : EventArgs
        {
            /// <summary>
            /// Filename - Private member
            /// </summary>
            private string m_strFileName;
            /// <summary>
            /// ImportWaveformEventArgs - constructor to get File Name
            /// </summary>
            /// <param name="p_strFileName"></param>
            public ImportWaveformEventArgs(string p_strFileName)
            {
                m_strFileName = p_strFileName;
            }
            /// <summary>
            /// FileName - public parameter to get and set filename 
            /// </summary>
            public string FileName
            {
                get
                {
                    return m_strFileName;
                }
                set
                {
                    m_strFileName = value;
                }
            }
        }
        /// <summary>
        /// Import Wavform Event Object
        /// </summary>
        public event ImportWaveformEventHandler ImportWaveformEvent;
        /// <summary>
        /// ImportWaveformEventHandler - Deletege
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public delegate string ImportWaveformEventHandler(object sender, ImportWaveformEventArgs e);

        /// <summary>
        /// Static, so one scanner thread is shared by every instance of the dialog: while a scan
        /// started from any instance is alive, RefreshList and the Refresh toolbar button both
        /// refuse to start another.
        /// </summary>
        public static System.Threading.Thread m_InstrScannerThread = null;
        /// <summary>
        /// Cursor callback signature; m_SAUpdateCursorDelegate is bound to SAUpdateCursorMethod in
        /// the constructor and is public, so code holding the form can switch between the wait and
        /// arrow cursor through it.
        /// </summary>
        public delegate void SAUpdateCursor(bool p_bVal);
        private struct _ScopeDetails
        {
            public string m_strInterface;
            public string m_strInstr;
            public string m_descr;
            public bool m_bConnected;
            public string m_strVisaRsrc;
        }
        /// <summary>
        /// Guard for Dispose(bool): set only after components has been disposed on a disposing
        /// call, so a later call skips that step and goes straight to the base.
        /// </summary>
        private bool Disposed = false;
        private Label m_StatusBar;
        private Panel InstListPanel;
        private Splitter InstSplitter;
        private Panel StatusPanel;
        private Splitter StatusSplitter;
        private Panel LocalFoldersPanel;
        private Splitter LocalSplitter;
        private Panel LocalFilesPanel;
        private Label m_LabelInstListHeader;
        private Label m_LabelLocalFolders;
        private Label m_LabelLocalFiles;
        private Label m_LabelStatus;
        private IContainer components;
        /// <summary>
        /// Scope used by every instrument command in the dialog. It is set by ConnectTDS,
        /// Disconnect and RebuildInstrTree, and while it is null most handlers fill it through
        /// SetConnectedScope from the first connected list entry.
        /// </summary>
        private ScopeVisa TdsScope;
        /// <summary>
        /// Scope object handed in by the constructor's caller. ConnectTDS falls back to it for list
        /// entries that have no scope of their own, and then overwrites it with whichever scope it
        /// connects.
        /// </summary>
        private ScopeVisa m_fromMainTdsScope;
        /// <summary>
        /// True until contextMenu1_Popup has filled the Record Length submenu from the scope;
        /// mnDisconnect_Click sets it back to true so the next connected scope refills the list
        /// with its own lengths.
        /// </summary>
        private bool m_bFirstTime = true;
        /// <summary>
        /// Dialog-wide flag that one scope is connected. mnConnect_Click refuses a second connect
        /// while it is set, mnDisconnect_Click clears it, and RebuildInstrTree sets it when it
        /// restores a connected entry.
        /// </summary>
        private bool m_bConnect = false;        
        /// <summary>
        /// Entries are cast to CONNECTEDTDS_DETAILS. Root node i of the instrument tree stands for
        /// entry i, and connect, disconnect, properties and both mouse handlers translate a node
        /// index straight into a list index.
        /// </summary>
        public ArrayList TdsScopeList;
        /// <summary>
        /// Trace name chosen with Acquire, such as CH2; Paste builds the file name and the scope
        /// queries from it.
        /// </summary>
        private string strCurCh = null;
        /// <summary>
        /// Eight extension entries plus the all-files entry at the last index, 8; m_bWaveformSel
        /// and the backup array used by the Filter On/Off button are both sized from it.
        /// </summary>
        public const int m_nFilterFormatCount = 9;
        /// <summary>
        /// Flipped by the Filter On/Off toolbar button; it decides that button's image (1 when on,
        /// 2 when off) and whether the button narrows the file list for one refresh.
        /// </summary>
        public bool m_bFilterOn = true;
        public bool m_nEnableFilter = false;
        private TreeView m_objInstTreeView;
        private TreeView m_objLocalDirTreeView;
        /// <summary>
        /// Connection text at the start of the status bar; the trailing spaces separate it from the
        /// path text appended after it.
        /// </summary>
        private string strStatus = "Scope Not Connected              ";
        /// <summary>
        /// Selected folder path text, rebuilt by the folder tree's AfterSelect handler and appended
        /// to strStatus.
        /// </summary>
        private string strPath1 = "Path : ";        
        /// <summary>
        /// Total reported by the scanner's last NewResourceEvent, or read from ResCount one second
        /// after a scan starts; compared with m_CurrentResource to decide when Refresh is enabled
        /// again.
        /// </summary>
        private uint m_nTotalResources = 0;
        /// <summary>
        /// Index of the resource the scanner reported most recently.
        /// </summary>
        private int m_CurrentResource;        
        /// <summary>
        /// Root of the instrument tree that AddInstrTree builds under; AddInstrTree takes it from
        /// the tree's selected node, and the fill methods reset it to the selected node, or null,
        /// afterwards.
        /// </summary>
        private TreeNode m_objRootNode;
        /// <summary>
        /// One flag per filter entry, indexed as described in IsFileFiltered. After the filter
        /// dialog closes, this field refers to the dialog's own array rather than to a copy of it.
        /// </summary>
        public bool[] m_bWaveformSel;
        public bool bCancel = false;
        public bool m_bDlgPopupFlag = false;
        private ListView m_objLocalFilesListView;
        private ColumnHeader FileName;
        private ColumnHeader FileSize;
        /// <summary>
        /// Progress dialog for the transfer in progress. Each transfer path creates a new one
        /// before calling DropOrPaste and closes and disposes it afterwards, so between transfers
        /// it still refers to a disposed dialog.
        /// </summary>
        private FileTransferStatus m_objFileTransferDlg = null;
        /// <summary>
        /// Instrument tree node captured on mouse up. Connect, disconnect, Acquire, the
        /// acquisition-mode and record-length handlers and the new-window button all act on this
        /// node rather than on the tree's live selection.
        /// </summary>
        private TreeNode m_CurrentInstrTreeNode;
        /// <summary>
        /// Holds the single Paste item shown on a right click in the file list.
        /// </summary>
        private ContextMenu m_objEditMenu;
        /// <summary>
        /// Folder node last selected in the folder tree; BeforeSelect resets its icon, and the
        /// Filter On/Off button relists its files.
        /// </summary>
        private TreeNode m_CurrentLocalTreeNode;
        /// <summary>
        /// Folder of each listed file, one slot per file in the folder, written by AddFiles and
        /// RefreshFileList.
        /// </summary>
        private String[] m_aDirectoryPath;
        /// <summary>
        /// Trace menu shown on a right click of any non-root instrument node: run mode, record
        /// length, acquisition mode and Acquire.
        /// </summary>
        private ContextMenu contextMenu1;
        private MenuItem menuItem5;
        private MenuItem menuItem13;
        private MenuItem menuItem18;
        private MenuItem menuItem19;
        private MenuItem menuItem14;
        /// <summary>
        /// Instrument menu shown on a right click of a root node: Connect, Disconnect and
        /// Properties.
        /// </summary>
        private ContextMenu m_objInstListContextMenu;
        private MenuItem mnConnect;
        private MenuItem mnDisconnect;
        private Panel Status1;
        private Panel Status2;
        private Label lbStatus1;
        private Label lbStatus2;
        private Label lbStatus3;
        private Label lbStatus6;
        private Label lbStatus5;
        private Label lbStatus4;
        /// <summary>
        /// Acquisition-mode submenu; mnAcqMode_Popup may remove its HiRes item depending on the
        /// model number.
        /// </summary>
        private MenuItem mnAcqMode;
        private MenuItem mnSample;
        private MenuItem mnAverage;
        private MenuItem mnPeakDetect;
        private MenuItem mnAcquire;
        private ImageList m_objImageList;
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarMgr1;
        private DevComponents.DotNetBar.DockSite barLeftDockSite;
        private DevComponents.DotNetBar.DockSite barRightDockSite;
        private DevComponents.DotNetBar.DockSite barTopDockSite;
        private DevComponents.DotNetBar.DockSite barBottomDockSite;
        private MenuItem menuItem2;
        private MenuItem mnProperties;
        public SAUpdateCursor m_SAUpdateCursorDelegate;
        private GroupBox gpbox_Status;
        private Button btnCancel;
        private Button btnHelp;
        private MenuItem mnHiRes;
        private MenuItem mnEnvelope;
        /// <summary>
        /// Hidden in InitializeComponent; the record lengths actually offered to the user are in
        /// the mnRecLen submenu.
        /// </summary>
        private MenuItem menuItem_NewRecLen;
        private MenuItem RecLen500_1;
        private MenuItem RecLen2000_1;
        private MenuItem RecLen5000_1;
        private MenuItem RecLen10000_1;
        private MenuItem RecLen20000_1;
        private MenuItem RecLen50000_1;
        private MenuItem RecLen100000_1;
        private MenuItem RecLen200000_1;
        private MenuItem RecLen500000_1;
        private MenuItem RecLen1000000_1;
        private MenuItem RecLen2000000_1;
        private MenuItem RecLen4000000_1;
        private MenuItem RecLen8000000_1;
        private MenuItem RecLen500_2;
        /// <summary>
        /// Visible Record Length submenu. It is disposed and set to null on disconnect and
        /// recreated by contextMenu1_Popup, so the mouse-up and disconnect handlers test it with
        /// CheckRecLenMenu before touching it.
        /// </summary>
        private MenuItem mnRecLen;
        private MenuItem RecLen10000_2;

        /// <summary>
        /// ScopeAcquistion - constructor
        /// </summary>
        /// <param name = "p_objTdsScope" ></param>
        /// <param name="p_ConnectedScopeList"></param>
        public ScopeAcquistion(ref ScopeVisa p_objTdsScope, ref ArrayList p_ConnectedScopeList)
        {
            // Any exception in the setup steps is swallowed and leaves the later steps undone; for
            // example, if InitializeComponent throws, the list, the filter array and the folder
            // tree are never set up.
            try
            {
                // Must run first: Fillm_objLocalDirTreeView adds nodes to m_objLocalDirTreeView,
                // which is created here.
                InitializeComponent();
                // The field refers to the caller's own ArrayList object, so connect flags and
                // scope objects written back into its slots are visible to the caller after the
                // dialog closes.
                TdsScopeList = p_ConnectedScopeList;
                // The progress handler below is attached to this object only; when ConnectTDS
                // later puts a different scope into m_fromMainTdsScope, the subscription stays on
                // the original object.
                m_fromMainTdsScope = p_objTdsScope;

                // All nine filter entries start selected, including index 8, "all files", so every
                // file is listed at first.
                m_bWaveformSel = new bool[m_nFilterFormatCount];
                for (int i = 0; i < m_nFilterFormatCount; i++) 
                {
                    m_bWaveformSel[i] = true;
                }
                // Runs after the filter array exists, because selecting the startup drive lists
                // its files through IsFileFiltered, which reads m_bWaveformSel.
                Fillm_objLocalDirTreeView();

                /// <summary>
                /// ScopeVisaFileTransferEvent event with the delegate Id
                /// </summary>
                if (m_fromMainTdsScope != null)
                {
                    // Transfer progress from the main window's scope object drives UpdateProgress
                    // for this dialog's progress window.
                    m_fromMainTdsScope.VisaFileTransferEvent += new ScopeVisa.ScopeVisaFileTransferEventHandler(UpdateProgress);
                }
                m_SAUpdateCursorDelegate = new SAUpdateCursor(SAUpdateCursorMethod);
            }
            catch
            {
                // Do Nothing.
            }
        }
        
        /// <summary>
        /// FireImportWaveform - Firing Waveform Import event
        /// </summary>
        /// <param name="p_strFileName"></param>
        private void FireImportWaveform(string p_strFileName)
        {
            // Exceptions thrown by subscribers are caught here, so a failing handler cannot stop
            // DropOrPaste after the file has already been written.
            try
            {
                ImportWaveformEventArgs e = new ImportWaveformEventArgs(p_strFileName);
                // The event is raised only when there are subscribers; the string the handler
                // returns is ignored.
                if (ImportWaveformEvent != null)
                {
                    ImportWaveformEvent(this, e);
                }
            }
            catch
            {
                // Do nothing.
            }
        }
        /// <summary>
        /// SAUpdateCursorMethod - Wait/Arrow Cursor
        /// </summary>
        /// <param name="p_bWait"></param>
        private void SAUpdateCursorMethod(bool p_bWait)
        {
            try
            {
                // True gives the wait cursor and false the standard arrow, set on the form as a
                // whole.
                this.Cursor = p_bWait ? Cursors.WaitCursor : Cursors.Arrow;
            }
            catch
            {
                // Do Nothing.
            }
        }
        /// <summary>
        /// Fillm_objLocalDirTreeView - Filling the directory tree view
        /// </summary>
        private void Fillm_objLocalDirTreeView()
        {
            // Drive type of the drive being examined, as returned by GetDriveType.
            int l_nRetVal = 0;
            try
            {
                //Retrieving the local directory tree view.
                string[] l_astrDrives = Environment.GetLogicalDrives();

                // Environment.GetLogicalDrives returns roots such as C:\; each accepted one
                // becomes a top-level DirectoryNode with its first level of folders loaded at
                // once.
                for (int i = 0; i < l_astrDrives.Length; i++)
                {
                    //Retrieving the Drive Type
                    l_nRetVal = PlatformInvokeKernel32.GetDriveType(l_astrDrives[i]);


                    // Only fixed, removable and CD-ROM drives are listed; network and other drive
                    // types are skipped.
                    if (l_nRetVal == PlatformInvokeKernel32.DRIVE_FIXED || l_nRetVal == PlatformInvokeKernel32.DRIVE_REMOVABLE || l_nRetVal == PlatformInvokeKernel32.DRIVE_CDROM)
                    {
                        // The root string itself is the node text, which is why GetPathFromNode
                        // can return a top-level node's text unchanged.
                        DirectoryNode l_objDriveNode = new DirectoryNode(l_astrDrives[i]);
                        //Adding drive node
                        m_objLocalDirTreeView.Nodes.Add(l_objDriveNode);
                        //Adding directories node
                        AddDirectories(l_objDriveNode);
                    }
                }
                // Skipped when no drive was accepted, leaving the tree empty and with no
                // selection.
                if (m_objLocalDirTreeView.Nodes.Count != 0)
                {
                    ArbRegistry l_Reg = new ArbRegistry();
                    int l_iValue = 0;
                    string l_strPCPath = "";
                    // Reads the folder path that ScopeAcquistion_Closing stores under
                    // ScopeAcquisition/PCPath; an empty value falls back to C:\.
                    l_Reg.ReadRegistry(l_iValue, "ScopeAcquisition", "PCPath", ref l_strPCPath);
                    if (l_strPCPath == "")
                    {
                        l_strPCPath = @"C:\";
                    }
                    // The second drive node is selected and expanded at startup. With fewer than
                    // two drives the index fails and the catch leaves the tree without a
                    // selection.
                    m_objLocalDirTreeView.SelectedNode = m_objLocalDirTreeView.Nodes[1];
                    // Selecting the node raises AfterSelect, which lists the drive's files; Expand
                    // then raises BeforeExpand, which rebuilds the drive's folders and their first
                    // level of subfolders.
                    m_objLocalDirTreeView.SelectedNode.Expand();
                }
            }
            catch
            {
                // Do Nothing.
            }
        }

        
        /// <summary>
        /// SetSelectedNode - Sets the event in the specified path
        /// </summary>
        /// <param name="p_strPath"></param>
        private void SetSelectedNode(string p_strPath)
        {
            // Declared outside the loops because the final selection indexes the tree with the
            // counters as they stand after the loops.
            int i = 0;
            int j = 0;
            try
            {
                // The drive is matched on the first three characters of the path, such as "C:\",
                // compared without case.
                string l_strDrive = p_strPath.Substring(0, 3);
                string l_strCumNode = "";
                // Default root used when no drive text matches the path's first three characters.
                TreeNode l_objRootNode = m_objLocalDirTreeView.Nodes[1];
                for (i = 0; i < m_objLocalDirTreeView.Nodes.Count; i++)
                {
                    if (m_objLocalDirTreeView.Nodes[i].Text.ToUpper() == l_strDrive.ToUpper())
                    {
                        l_objRootNode = m_objLocalDirTreeView.Nodes[i];
                        break;
                    }
                }
                int l_nSubDirNodeIndex = 0;
                string l_strTempPath = "";
                int l_nPathIndex = 4;
                // Each pass takes the text between the current position and the next backslash as
                // one folder name, so only names followed by a backslash are visited.
                while ((l_nSubDirNodeIndex = p_strPath.IndexOf("\\", l_nPathIndex)) != -1)
                {
                    l_strTempPath = p_strPath.Substring(l_nPathIndex, l_nSubDirNodeIndex - l_nPathIndex);
                    for (j = 0; j < l_objRootNode.Nodes.Count; j++)
                    {
                        if (l_strTempPath.ToUpper() == l_objRootNode.Nodes[j].Text.ToUpper())
                        {
                            // Adds the matching child's subfolders to it.
                            AddDirectories(l_objRootNode.Nodes[j]);
                            TreeNode l_objNode = l_objRootNode.Nodes[j];
                            l_strCumNode += l_strTempPath + "\\";
                            break;
                        }
                    }
                    // Moves past the name and its backslash, whether or not a child matched.
                    l_nPathIndex += l_strTempPath.Length + 1;
                }
                m_objLocalDirTreeView.SelectedNode = m_objLocalDirTreeView.Nodes[i].Nodes[j];
                // Pumps pending messages so the new selection and file list are painted before
                // returning.
                Application.DoEvents();
            }
            catch
            {
                // Do Nothing.
            }
        }


        /// <summary>
        /// UpdateProgress - updates progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private uint UpdateProgress(object sender, ScopeVisaFileTransferEventArgs e)
        {
            int fileLength = 0;
            try
            {
                // e.Size is used as a progress count. A value of 1 marks the first update and
                // shows the dialog.
                fileLength = (int)e.Size;
                if (fileLength == 1)
                {
                    m_objFileTransferDlg.Show();
                    Application.DoEvents();
                }
                // Every event, including the first, moves the progress bar to the reported count;
                // the range was set by the transfer path with SetMax before DropOrPaste started.
                m_objFileTransferDlg.UpdateProgressBar(fileLength);
            }
            catch
            {
                // Do Nothing.
            }
            // Returns 0 whether or not the update succeeded, including when m_objFileTransferDlg
            // is null and the catch is taken.
            return 0;
        }
       
        
        /// <summary>
        /// SetCancelState - Seeting cancel state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool SetCancelState(object sender, FileTransferCancelArgs e)
        {
            // Handles the progress dialog's FileTransferCancelEvent. Returns true when the cancel
            // state was passed on, and false when no connected scope could be found, because the
            // null TdsScope then throws into the catch.
            try
            {
                if (TdsScope == null)
                {
                    // Falls back to the first connected list entry.
                    SetConnectedScope(ref TdsScope);
                }
                // Forwards the cancel request from the progress dialog to the scope object doing
                // the transfer.
                TdsScope.SetCancelState(e.CancelState);
                return true;
            }
            catch
            {
                // Do Nothing.
                return false;
            }
        }

        
        /// <summary>
        /// AddDirectories - Adding Directories
        /// </summary>
        /// <param name="node"></param>
        /// 
        private void AddDirectories(TreeNode node)
        {
            // Stays null when the folder does not exist, which makes the loop below add nothing.
            DirectoryInfo[] diArr = null;
            try
            {
                // The path is rebuilt from the node texts up to the drive, for example C:\ then
                // Data then Scope gives C:\Data\Scope.
                DirectoryInfo di = new DirectoryInfo(GetPathFromNode(node));
                // When the folder has disappeared, its child nodes are dropped and nothing is
                // added.
                if (di.Exists)
                {
                    // An access error during enumeration throws into the catch before any child is
                    // added, so such a folder shows no subfolders.
                    diArr = di.GetDirectories();
                }
                else
                {
                    node.Nodes.Clear();
                }
                for (int i = 0; diArr != null && i < diArr.Length; i++)
                {
                    string s = diArr[i].Name;
                    // "System Volume Information" is left out of the tree.
                    if (!s.Equals(".") && !s.Equals("..") && !s.Equals("System Volume Information"))
                    {
                        // Children are appended without removing existing ones; BeforeExpand
                        // clears the node first and AfterSelect calls this only when the node has
                        // no children, which keeps duplicates out on those paths.
                        node.Nodes.Add(new DirectoryNode(s));
                    }
                }
            }
            catch (Exception Err)
            {
                // Do Nothing
            }
        }
        

        /// <summary>
        /// GetPathFromNode - Get Path from the node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private string GetPathFromNode(TreeNode node)
        {
            // Recurses from the node up to its drive node and joins the texts on the way back
            // down.
            try
            {
                // A drive node has no parent and its text is already a root such as "C:\".
                // Path.Combine appends each child name below it.
                if (node.Parent == null)
                {
                    return node.Text;
                }
                else
                {
                    // Path.Combine adds a separator only when the left part lacks one, so the root
                    // C:\ plus Data gives C:\Data, not C:\\Data.
                    return Path.Combine(GetPathFromNode(node.Parent), node.Text);
                }
            }
            catch
            {
                // An empty path makes the DirectoryInfo constructor in the callers throw, so their
                // own catch blocks end the operation.
                return "";
            }
        }
        
        /// <summary>
        /// m_objLocalDirTreeView_AfterSelect 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objLocalDirTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Remembered for BeforeSelect, which resets this node's icon when the selection
                // moves, and for the Filter On/Off button, which relists its files.
                m_CurrentLocalTreeNode = e.Node;
                // Image 1 marks the selected folder; BeforeSelect gives the previous one image 0
                // again.
                m_CurrentLocalTreeNode.ImageIndex = 1;
                Invalidate();
                
                // Subfolders are loaded the first time a node is selected. When the folder is
                // gone, the node is removed, or, for a drive, emptied.
                if (e.Node.Nodes.Count == 0)
                {
                    AddDirectories(e.Node);
                }
                // AddFiles refills the file list and returns false only when the folder no longer
                // exists on disk.
                if (!AddFiles(e.Node))
                {
                    int l_nIndex = e.Node.Index;
                    if (e.Node.Parent != null)
                    {
                        m_objLocalDirTreeView.Nodes.Remove(e.Node);
                    }
                    else
                    {
                        e.Node.Nodes.Clear();
                    }
                    m_objLocalDirTreeView.Refresh();
                }
                // The status bar text is rebuilt from the connection text and the new folder path.
                strPath1 = "Path : " + GetPathFromNode(m_CurrentLocalTreeNode);
                m_StatusBar.Text = strStatus + strPath1;
                m_StatusBar.Refresh();
            }
            catch
            {
                // Do Nothing.
            }
        }

        /// <summary>
		/// IsFileFiltered - Filters file
		/// </summary>
		/// <param name="l_HeaderFileExt"></param>
		/// <returns></returns>
		private bool IsFileFiltered(string l_HeaderFileExt)
		{
			// Takes the extension without its dot, as AddFiles passes it, and returns true when
			// the file should be listed; each known extension is accepted by its own entry or by
			// the all-files entry.
			try
			{
                // Filter index 8 (m_nFilterFormatCount - 1) means "all files". Indices 0 to 7
                // stand for wfm, pat, csv, txt, equ, set, tfw and isf. A file with no extension is
                // listed only when index 8 is set.
                if (l_HeaderFileExt == "")
                {
                    if (m_bWaveformSel[8])
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                // The extension is compared in lower case, so "WFM" and "wfm" match the same
                // entry.
                l_HeaderFileExt = l_HeaderFileExt.ToLower();

                // Example: a file named a.WFM arrives as WFM, is lowered to wfm, and passes when
                // entry 0 or entry 8 is set.
                if (l_HeaderFileExt == "wfm")
                {
                    if ((m_bWaveformSel[0] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "pat")
                {
                    if ((m_bWaveformSel[1] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "csv")
                {
                    if ((m_bWaveformSel[2] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "txt")
                {
                    if ((m_bWaveformSel[3] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "equ")
                {
                    if ((m_bWaveformSel[4] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "set")
                {
                    if ((m_bWaveformSel[5] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "tfw")
                {
                    if ((m_bWaveformSel[6] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (l_HeaderFileExt == "isf")
                {
                    if ((m_bWaveformSel[7] == true) || (m_bWaveformSel[8] == true))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                // An unknown extension is listed only under "all files".
                if (m_bWaveformSel[m_nFilterFormatCount - 1] == true)
				{
					return true;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Scope Acquisition - exception in IsFileFiltered()");
			}
			// Reached for an unknown extension with the all-files entry cleared, and after any
			// exception, such as m_bWaveformSel still being null; the file is then left out of the
			// list.
			return false;
		}

        /// <summary>
        /// AddFiles - Adding files to the scope acquisition window
        /// </summary>
        /// <param name = "p_SelectedNode"></param>
        private bool AddFiles(TreeNode p_SelectedNode)
        {
            string l_strSize = "";
            string l_strType = "";
            FileInfo[] l_fileArr = null;
            try
            {
                // The list is cleared before the existence check, so a folder that has gone ends
                // with an empty list.
                m_objLocalFilesListView.Items.Clear();
                DirectoryInfo l_dir = new DirectoryInfo(GetPathFromNode(p_SelectedNode));
                if (!l_dir.Exists)
                {
                    // A folder that no longer exists returns false. The AfterSelect handler then
                    // removes that node from the tree, or, for a drive, clears its children.
                    return false;
                }
                // Files are read before folders, but folders are added to the list first, so
                // folders appear above files.
                l_fileArr = l_dir.GetFiles();

                DirectoryInfo[] l_diArr = l_dir.GetDirectories();

                // GetLength(0) is the array's length; each subfolder is added with a blank size
                // and no type.
                for (int j = 0; j < l_diArr.GetLength(0); j++)
                {
                    l_strSize = " ";
                    l_strType = "";
                    AddListViewItem(l_diArr[j].Name, l_strSize, l_strType);
                }

                // m_aDirectoryPath is rebuilt only when the folder contains files. An empty folder
                // leaves the array from the previous folder in place.
                if (l_fileArr.GetLength(0) > 0)
                {
                    m_aDirectoryPath = new string[l_fileArr.GetLength(0)];
                    for (int i = 0; i < l_fileArr.GetLength(0); i++)
                    {
                        l_fileArr[i].GetType();
                        // Size text comes from GetFileSize; a 5000-byte file, for example, shows
                        // as 4 KB after the truncating division.
                        l_strSize = GetFileSize(l_fileArr[i].Length);
                        l_strType = l_fileArr[i].Extension;
                        // Every slot gets the same folder path, since all files here come from one
                        // folder.
                        m_aDirectoryPath[i] = l_fileArr[i].DirectoryName;
                        // Strip the leading dot, so ".wfm" becomes "wfm". Files with no extension
                        // keep an empty type.
                        if (l_strType.Length > 0)
                        {
                            l_strType = l_fileArr[i].Extension.Substring(1, l_strType.Length - 1);
                        }
                        // Only files that pass the extension filter are listed; the filter never
                        // hides folders.
                        if (IsFileFiltered(l_strType) == true)
                        {
                            new ListViewItem(l_fileArr[i].Name, 1);
                            // The switch has only a default branch, so every file that passed the
                            // filter is added the same way.
                            switch (l_strType.ToLower())
                            {
                                default:
                                    AddListViewItem(l_fileArr[i].Name, l_strSize, l_strType);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException E)
            {
                // Only DirectoryNotFoundException is handled here, and it still reports true so
                // the node is kept; other exceptions, such as an access error, reach the caller's
                // catch, which in AfterSelect also skips the status bar update.
                return true;
            }
            return true;
        }
        /// <summary>
		/// GetFileSize - Returns file size
		/// </summary>
		/// <param name="p_nFilelength"></param>
		/// <returns></returns>
		private string GetFileSize(long p_nFilelength)
		{
			string fileSize = "";
			try
			{
				// Sizes are shown in whole KB. 0 bytes gives "0 KB", anything from 1 to 1023 bytes
				// gives "1 KB", and larger sizes are divided by 1024 and truncated, so 2560 gives
				// "2 KB".
				if (p_nFilelength == 0)
				{
					fileSize = p_nFilelength.ToString();
					fileSize += " KB";
					return fileSize;
				}
				if ((p_nFilelength > 0) && (p_nFilelength < 1024))
				{
					p_nFilelength = 1;
					fileSize = p_nFilelength.ToString();
					fileSize += " KB";
					return fileSize;
				}
				// Integer division truncates, so 1048575 bytes gives 1023 KB.
				p_nFilelength = p_nFilelength / 1024;
				fileSize = p_nFilelength.ToString();
				fileSize += " KB";
			}
			catch
			{
				// Do nothing.
			}
			return fileSize;
		}

		/// <summary>
		/// AddListViewItem - adds list view item
		/// </summary>
		/// <param name="p_sItem"></param>
		/// <param name="p_sSize"></param>
		/// <param name="p_sExt"></param>
		private void AddListViewItem(string p_sItem, string p_sSize, string p_sExt)
		{
			try
			{
				// Two cells, name and size, matching the FileName and FileSize columns; the
				// extension decides only the icon and is not shown.
				string[] item = new string[2];
				item[0] = p_sItem; // Name
				item[1] = p_sSize;
				// Image index -1 means no image until one is assigned below; each item gets its
				// own new font object.
				ListViewItem lvItem = new ListViewItem(item, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 7.8f));
				// A size of exactly " " marks a folder entry and gets image 0. The double-click
				// handler relies on image 0 to tell folders from files. Files ending in "wfm" get
				// image 8; other files get no image.
				if (p_sSize == " ")
				{
					lvItem.ImageIndex = 0;
				}
				else
				{
					// Compared case-sensitively with the type AddFiles passes, so a file ending in
					// .WFM gets no image.
					if (p_sExt.Equals("wfm"))
					{
						lvItem.ImageIndex = 8;
					}
				}
				m_objLocalFilesListView.Items.AddRange(new ListViewItem[] { lvItem });
			}
			catch
			{
				// Do Nothing.
			}
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// m_objLoacalDirTreeView_BeforeExpand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objLocalDirTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Children are rebuilt on every expand, and each child gets its own children
                // filled in, so the expand arrow shows correctly one level deeper.
                DirectoryNode l_objSelNode = (DirectoryNode)e.Node;
                // Clearing first makes the rebuild pick up folders created or deleted since the
                // last expand.
                l_objSelNode.Nodes.Clear();
                AddDirectories(l_objSelNode);

                if (!l_objSelNode.SubDirectoriesAdded)
                {
                    AddSubDirectories(l_objSelNode);
                }
            }
            catch
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// AddSubDirectories - adds sub directories
        /// </summary>
        /// <param name="node"></param>
        private void AddSubDirectories(DirectoryNode node)
        {
            try
            {
                // One AddDirectories call per current child, so only one extra level is read
                // however deep the tree is.
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    AddDirectories(node.Nodes[i]);
                }
            }
            catch
            {
                // Do Nothing.
            }
        }
        /// <summary>
        /// m_objLocalFilesListView_MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objLocalFilesListView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only the right button opens the Paste menu; any button invalidates the list
                // afterwards.
                if (e.Button == MouseButtons.Right)
                {
                    // Paste is offered only after "Acquire" has stored a trace name in strCurCh. A
                    // successful transfer clears it again.
                    if (strCurCh == null)
                    {
                        menuItem5.Enabled = false;
                    }
                    else
                    {
                        menuItem5.Enabled = true;
                    }
                    // The menu is placed at the click point in the list's own coordinates.
                    m_objEditMenu.Show(this.m_objLocalFilesListView, new Point(e.X, e.Y));
                }
                m_objLocalFilesListView.Invalidate();
            }
            catch
            {
                // Do Nothing.
            }
        }

        
        /// <summary>
        /// m_objLocalFilesListView_DragDrop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objLocalFilesListView_DragDrop(object sender, DragEventArgs e)
        {
            string strAliasPath;
            
            try
            {
                // Drag data is the trace text set by the instrument tree's ItemDrag, for example
                // CH1.
                string l_strTest = e.Data.GetData(DataFormats.Text).ToString();
                // The target folder is the folder tree's selection, not the list item under the
                // cursor, so a drop anywhere on the list saves into the selected folder.
                if (m_objInstTreeView.SelectedNode == null)
                {
                    return;
                }
                TreeNode l_objAcqSelectedNode = m_objLocalDirTreeView.SelectedNode;
                if (l_objAcqSelectedNode == null)
                {
                    return;
                }
                else
                {
                    m_objLocalDirTreeView.SelectedNode = l_objAcqSelectedNode;
                    strAliasPath = GetPathFromNode(l_objAcqSelectedNode);
                    // If TdsScope is still null at this point, this line throws and the catch ends
                    // the drop without a message.
                    string l_strFileToSave = TdsScope.Model + "_" + l_strTest + ".wfm";
                    // A reference trace must be switched on at the scope before it can be read.
                    if (l_strTest.StartsWith("REF") && !TdsScope.GetChState(l_strTest))
                    {
                        MessageBox.Show("1403:Switch-on " + l_strTest +" on the Oscilloscope","Import from Oscilloscope");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // Upper-cased only for the MATH test; the REF test above uses the text as it
                    // stands.
                    string l_sCurMemName = l_strTest.ToUpper();
                    if (l_sCurMemName.StartsWith("MATH"))
                    {
                        string l_MathOp = TdsScope.MathOperation(l_sCurMemName);
                        // A math trace with no equation comes back as a quoted blank, "\" \"".
                        // Such a trace is refused, and so is a frequency-domain math trace.
                        if (l_MathOp.Equals("\" \""))
                        {
                            MessageBox.Show("1411:No Math equation is set on the Oscilloscope","Import from Oscilloscope");
                            return;
                        }
                        bool l_bIsFreqDomain = TdsScope.IsFrequencyDomain(l_sCurMemName);
                        if (l_bIsFreqDomain)
                        {
                            MessageBox.Show("1404:Frequency Domain Waveforms cannot be imported.  Select a Dual Math waveform","Import from Oscilloscope");
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    // The list is compared by exact, case-sensitive name against the generated
                    // file name. Declining the overwrite aborts the whole import.
                    for (int i = 0, l_Count = m_objLocalFilesListView.Items.Count; i < l_Count; i++)
                    {
                        if ((m_objLocalFilesListView.Items[i].Text == l_strFileToSave))
                        {
                            if (MessageBox.Show("1402:A file already exists with this name in this folder.\nDo you want to overwrite?", "Import from Oscilloscope", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        // Messages are pumped on every item so the form stays responsive while a
                        // long list is compared.
                        Application.DoEvents();
                    }
                    // The transfer dialog must exist before DropOrPaste runs, because
                    // UpdateProgress and SetCancelState use m_objFileTransferDlg while the
                    // transfer is in progress.
                    m_objFileTransferDlg = new FileTransferStatus();

                    /// <summary>
                    /// FileTransferStatus event with the delegate Id
                    /// </summary>
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    // The progress maximum is twice the record length; a 10000-point record gives
                    // a range of 0 to 20000. The dialog itself appears only when UpdateProgress
                    // receives a size of 1.
                    m_objFileTransferDlg.SetMax(2*(int)TdsScope.GetRecLength());

                    Application.DoEvents();
                    // Passing false means the saved file is not announced through
                    // ImportWaveformEvent.
                    DropOrPaste(l_strTest, strAliasPath, false);
                    // Closed and disposed whether the transfer succeeded or not; errors inside
                    // DropOrPaste are handled there and do not skip these steps.
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                    // A filter dialog object is created, linked to this form and handed the
                    // current selection, and m_bFilterOn is set through its m_objScopeAcqParent;
                    // the dialog itself is not shown.
                    ConnectivityFilterSetup l_objFilter = new ConnectivityFilterSetup();
                    l_objFilter.SetParent(this);
                    l_objFilter.m_objScopeAcqParent.m_bFilterOn = true;
                    l_objFilter.SetFilterInfo(m_bWaveformSel);
                    // The status labels are refreshed from the scope after the transfer, because
                    // DropOrPaste may have stopped acquisition.
                    UpdateScopeControls(m_CurrentInstrTreeNode.Parent, m_CurrentInstrTreeNode.Text);

                    // Relists the target folder so the new file appears, subject to the filter.
                    AddFiles(l_objAcqSelectedNode);
                    m_objLocalFilesListView.Refresh();
                }
            }
            catch
            {
                // A failure after the progress dialog was created closes it here; IsDisposed is
                // checked because the field may still hold the disposed dialog of an earlier
                // transfer.
                if (m_objFileTransferDlg != null && !m_objFileTransferDlg.IsDisposed)
                {
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                }
            }
        }

        /// <summary>
        /// DropOrPaste - drops or pastes
        /// </summary>
        /// <param name="strCh"></param>
        /// <param name="strPath"></param>
        /// <param name="bAutoLoad"></param>
        private void DropOrPaste(string strCh, string strPath, bool bAutoLoad)
        {
            // Result of the last scope step; both GetWaveform and the conversion must succeed for
            // the file to be kept.
            bool result = false;
            // Points per block, used only for counting blocks below.
            const int BLOCK_FETCH = 100000;
            // Filled by GetWaveform through ref and passed on to the converter together with the
            // samples.
            double xStart = 0.0;
            string strDataSource = "CH1";
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                // A scope in RUNSTOP mode is stopped before the curve is read, so the record does
                // not change during the transfer.
                if (TdsScope.GetStopAfterState().Equals("RUNSTOP"))
                    TdsScope.Stop();

                // Every exit path below, including both catches, sets the cursor back to the
                // default.
                this.Cursor = Cursors.WaitCursor;

                // The file name is "<Model>_<trace>.wfm", for example "<Model>_CH1.wfm". The same
                // rule is used by the overwrite checks in the drop and paste handlers, so a change
                // here must be made there too.
                string l_strFileToSave = TdsScope.Model + "_" + strCh + ".wfm";
                // The folder path gets a backslash and then the file name, so strPath from here on
                // is the full target file path.
                strPath = strPath + @"\";
                strPath = strPath + l_strFileToSave;
                // Current record length in points; the block count below changes this copy and
                // restores it before the sample buffer is sized.
                long l_nRecLen = TdsScope.GetRecLength();

                // When the scope is in file format 3, it is sent this command before the waveform
                // is fetched.
                if (TdsScope.fileFormat == 3)
                {
                    string sCmdfileFormat = strCh + ":VMAXBITWIDTH4095";
                    TdsScope.Write(sCmdfileFormat);
                }

                // Count the 100000-point blocks for the scope. Example: 250000 points gives 2 full
                // blocks with 50000 left over, so nNumBlocks is 3. Because the loop only stops
                // once the remainder is at most 100000, the remainder is always above zero here.
                // l_nRecLen is therefore always restored to the full record length before the
                // buffer is sized.
                if (l_nRecLen > BLOCK_FETCH)
                {
                    // The count is kept on the scope object itself; a record of 100000 points or
                    // fewer does not touch it, leaving the value from an earlier long transfer in
                    // place.
                    TdsScope.nNumBlocks = 0;
                    while (l_nRecLen > BLOCK_FETCH)
                    {
                        TdsScope.nNumBlocks++;
                        l_nRecLen -= BLOCK_FETCH;
                    }
                    if (l_nRecLen > 0)
                    {
                        TdsScope.nNumBlocks++;
                        l_nRecLen = TdsScope.GetRecLength();
                    }

                    // The buffer holds the whole record, not one block, so a long record can raise
                    // the OutOfMemoryException handled below.
                    double[] ptrBlocks = new double[l_nRecLen];
                    // GetWaveform fills the whole buffer and xStart; the conversion runs only
                    // after it succeeds.
                    result = TdsScope.GetWaveform(ptrBlocks, strCh, ref xStart);
                    if (result)
                    {
                        // ConvertToA500Wfm writes the .wfm at strPath from the samples and the
                        // start value.
                        result = TdsScope.ConvertToA500Wfm(ptrBlocks, xStart, strPath);
                    }
                }
                else
                {
                    // Short records take the same fetch-and-convert steps with one buffer of the
                    // record length; a 10000-point record gets a 10000-element array.
                    double[] ptrBlocks = new double[l_nRecLen];
                    result = TdsScope.GetWaveform(ptrBlocks, strCh, ref xStart);
                    if (result)
                    {
                        result = TdsScope.ConvertToA500Wfm(ptrBlocks, xStart, strPath);
                    }
                }
                if (result)
                {
                    strCurCh = null;
                    this.Cursor = Cursors.Default;

                    // Only the toolbar's new-window action passes true, which hands the saved path
                    // to ImportWaveformEvent subscribers.
                    if (bAutoLoad)
                    {
                        FireImportWaveform(strPath);
                    }
                }
                else
                {
                    // On failure, any file of that name in the selected PC folder is deleted. The
                    // name is matched without case, and only within the folder selected in the
                    // tree, not within strPath.
                    DeletePCFile(l_strFileToSave);
                    this.Cursor = Cursors.Default;
                }
            }
            catch(OutOfMemoryException Ex)
            {
                // Only an out-of-memory failure gets a message; any other exception just restores
                // the cursor, and on neither catch path is a file deleted.
                MessageBox.Show("1412:Memory not sufficient for import of waveform of this size", "Import from Oscilloscope");
                this.Cursor = Cursors.Default;
            }
            catch
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// RefreshFileList
        /// </summary>
        /// <param name="p_SelectedNode"></param>
        private void RefreshFileList(TreeNode p_SelectedNode)
        {
            string l_strSize = "";
            string l_strType = "";
            try
            {
                // The list is cleared first; a missing folder then throws from GetFiles and the
                // catch leaves the list empty.
                m_objLocalFilesListView.Items.Clear();
                DirectoryInfo l_dir = new DirectoryInfo(GetPathFromNode(p_SelectedNode));
                FileInfo[] l_fileArr = l_dir.GetFiles();

                DirectoryInfo[] l_diArr = l_dir.GetDirectories();

                // Unlike AddFiles, this method lists every file and ignores the extension filter.
                for (int j = 0; j < l_diArr.GetLength(0); j++)
                {
                    // Folders go first with a blank size, as in AddFiles.
                    l_strSize = " ";
                    l_strType = "";
                    AddListViewItem(l_diArr[j].Name, l_strSize, l_strType);
                }

                if (l_fileArr.GetLength(0) > 0)
                {
                    // Rebuilt only for a folder that has files, as in AddFiles.
                    m_aDirectoryPath = new string[l_fileArr.GetLength(0)];
                    for (int i = 0; i < l_fileArr.GetLength(0); i++)
                    {
                        l_fileArr[i].GetType();
                        l_strSize = GetFileSize(l_fileArr[i].Length);
                        l_strType = l_fileArr[i].Extension;
                        m_aDirectoryPath[i] = l_fileArr[i].DirectoryName;
                        if (l_strType.Length > 0)
                        {
                            l_strType = l_fileArr[i].Extension.Substring(1, l_strType.Length - 1);
                        }
                        // Only a default branch, so every file is listed whatever its type.
                        switch (l_strType.ToLower())
                        {
                            default:
                                AddListViewItem(l_fileArr[i].Name, l_strSize, l_strType);
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes at most one file, the first whose name matches strFileName ignoring case, in the
        /// folder selected in the folder tree; any error, including a missing selection, is
        /// swallowed.
        /// </summary>
        private void DeletePCFile(string strFileName)
        {
            uint l_nCount;
            uint l_nCurCount;
            // Upper-casing both sides makes the match case-insensitive, so A_CH1.WFM and a_ch1.wfm
            // count as the same file.
            string l_strTestFileName = strFileName.ToUpper();
            TreeNode l_objAcqSelectedNode = m_objLocalDirTreeView.SelectedNode;
            try
            {
                DirectoryInfo l_dir = new DirectoryInfo(GetPathFromNode(l_objAcqSelectedNode));
                FileInfo[] l_fileArr = l_dir.GetFiles();

                l_nCount = (uint)l_fileArr.Length;
                l_nCurCount = 0;
                while (l_nCurCount < l_nCount)
                {
                    if (l_strTestFileName == l_fileArr[l_nCurCount].Name.ToUpper())
                    {
                        l_fileArr[l_nCurCount].Delete();
                        break;
                    }
                    l_nCurCount++;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// m_objLocalFilesListView_DragEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objLocalFilesListView_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Only text data is accepted, which is what the instrument tree drags.
                if (e.Data.GetDataPresent(DataFormats.Text) == true)
                {
                    // Copy is the effect accepted even though ItemDrag also allows Move; nothing
                    // is removed from the scope by a drop.
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// m_objInstTreeView_MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objInstTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // List index of the instrument that owns a clicked trace.
            int nIndex = 0;
            try
            {
                // The same lock on the form guards tree changes in MouseUp, FillInstrListTreeView1
                // and RebuildInstrTree.
                lock (this)
                {
                    // GetNodeAt returns null on empty space. The Parent access then throws and the
                    // catch ends the handler.
                    m_objInstTreeView.SelectedNode = m_objInstTreeView.GetNodeAt(e.X, e.Y);
                    if (m_objInstTreeView.SelectedNode.Parent != null)
                    {
                        // A node two levels below a root is a channel, reference or math entry.
                        // Its grandparent's index is the instrument's position in TdsScopeList,
                        // which relies on the tree roots staying in list order.
                        if (m_objInstTreeView.SelectedNode.Parent.Parent != null)
                        {
                            nIndex = m_objInstTreeView.SelectedNode.Parent.Parent.Index;
                            if (((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).m_bConnected)
                            {
                                // Connected: Connect off, Disconnect and Open in New Window on;
                                // the opposite set applies when the owning entry is not connected.
                                // Group and root nodes leave the buttons unchanged here, and
                                // MouseUp handles roots.
                                mnConnect.Enabled = false;
                                mnDisconnect.Enabled = true;
                                dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = false;
                                dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = true;
                                dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = true;
                            }
                            else
                            {
                                mnConnect.Enabled = true;
                                mnDisconnect.Enabled = false;
                                dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = true;
                                dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = false;
                                dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = false;
                            }
                        }
                    }
                    // Repaints the tree and pumps messages so the new selection shows at once.
                    m_objInstTreeView.Refresh();
                    Application.DoEvents();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// m_objInstTreeView_MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objInstTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // Works from the selection MouseDown just set: a root updates the connect buttons and
            // may show the instrument menu, and any other node updates the trace menu's enabled
            // items and may show it.
            try
            {
                lock (this)
                {
                    // Captured here and used by the later menu and toolbar actions.
                    m_CurrentInstrTreeNode = m_objInstTreeView.SelectedNode;
                    if (m_CurrentInstrTreeNode == null)
                    {
                        return;
                    }
                    TreeNode m_objInstSelectedTreeNodeParent = m_objInstTreeView.SelectedNode.Parent;
                    // For a root node the parent is null, so UpdateScopeControls throws inside its
                    // own catch and the status labels keep their previous content.
                    UpdateScopeControls(m_objInstSelectedTreeNodeParent, m_objInstTreeView.SelectedNode.Text);
                    m_objInstTreeView.SelectedNode = m_CurrentInstrTreeNode;
                    Application.DoEvents();
                    // Guards against a tree emptied or deselected while messages were pumped just
                    // above.
                    if (m_objInstTreeView.Nodes.Count == 0)
                    {
                        return;
                    }
                    if (m_objInstTreeView.SelectedNode == null)
                    {
                        return;
                    }
                    if (m_objInstTreeView.SelectedNode.Parent == null)
                    {
                        // For root nodes, the node index is used directly as the TdsScopeList
                        // index.
                        if (((CONNECTEDTDS_DETAILS)(TdsScopeList[m_objInstTreeView.SelectedNode.Index])).m_bConnected)
                        {
                            mnConnect.Enabled = false;
                            mnDisconnect.Enabled = true;
                            dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = false;
                            dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = true;
                            dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = true;
                        }
                        else
                        {
                            mnConnect.Enabled = true;
                            mnDisconnect.Enabled = false;
                            dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = true;
                            dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = false;
                            dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = false;
                        }
                        if (e.Button == MouseButtons.Right)
                        {
                            m_objInstListContextMenu.Show(m_objInstTreeView, new Point(e.X, e.Y));
                            // The short sleep and the event pump let the context menu finish
                            // before the tree is refreshed.
                            System.Threading.Thread.Sleep(50);
                            Application.DoEvents();
                        }
                        // Sleep(0) yields the rest of the time slice before messages are pumped.
                        System.Threading.Thread.Sleep(0);
                        Application.DoEvents();
                        return;
                    }
                    else
                    {
                        // Trace and group nodes need a scope for the menus, so the first connected
                        // entry is looked up.
                        if (TdsScope == null)
                        {
                            SetConnectedScope(ref TdsScope);
                        }
                        TreeNode l_objCurNode = new TreeNode();
                        // Run mode, record length and acquisition mode apply only to live
                        // channels. They are disabled for Reference and Math entries.
                        if (m_objInstTreeView.SelectedNode.Parent.Text == "Channel" || m_objInstTreeView.SelectedNode.Parent.Text == "Reference" || m_objInstTreeView.SelectedNode.Parent.Text == "Math")
                        {
                            if (m_objInstTreeView.SelectedNode.Parent.Text != "Channel")
                            {
                                menuItem13.Enabled = false;
                                // mnRecLen can be null after a disconnect; the check keeps this
                                // from throwing.
                                if (CheckRecLenMenu())
                                {
                                    mnRecLen.Enabled = false;
                                }
                                mnAcqMode.Enabled = false;
                            }
                            else
                            {
                                menuItem13.Enabled = true;
                                if (CheckRecLenMenu())
                                {
                                    mnRecLen.Enabled = true;
                                }
                                mnAcqMode.Enabled = true;
                            }
                        }
                        // Also shown for group nodes; for those, the enabled items stay as the
                        // last trace click left them.
                        if (e.Button == MouseButtons.Right)
                        {
                            contextMenu1.Show(m_objInstTreeView, new Point(e.X, e.Y));
                        }
                    }
                    m_objInstTreeView.Refresh();
                    System.Threading.Thread.Sleep(0);
                    Application.DoEvents();
                }
            }
            catch
            {
                // Do Nothing.
            }
        }
        
        /// <summary>
        /// BuildContextMenu - Building context menu
        /// </summary>
        private void BuildContextMenu()
        {
            // Do nothing.
        }
        
        /// <summary>
        /// UpdatestatusInfo - Updates status bar 
        /// </summary>
        /// <param name="e"></param>
        private void UpdatestatusInfo(TreeViewEventArgs e)
        {
            // Do nothing.
        }
        /// <summary>
        /// m_objInstTreeView_AfterSelect - triggers after the instrument has been selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objInstTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Fills the three label pairs for a channel, name with ON or OFF, record length, and
        /// acquisition mode, all queried from TdsScope.
        /// </summary>
        private void ShowChannelControl(string p_sChannelName)
        {
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                lbStatus1.Show();
                lbStatus2.Show();
                lbStatus3.Show();
                lbStatus4.Show();
                lbStatus5.Show();
                lbStatus6.Show();
                lbStatus1.Text = p_sChannelName + ":";
                // Display state of the named trace as reported by the scope.
                bool bDisplayStatus = TdsScope.GetChState(p_sChannelName);
                if (bDisplayStatus)
                {
                    lbStatus4.Text = "ON";
                }
                else
                    lbStatus4.Text = "OFF";
                lbStatus2.Text = "Record Length:";
                long nRecLength = TdsScope.GetRecLength();
                lbStatus5.Text = Convert.ToString(nRecLength);
                lbStatus3.Text = "Acquisition Mode:";
                lbStatus6.Text = TdsScope.GetAcqMode();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Dispatches on the parent's text, so only trace leaves under Channel, Reference or Math
        /// update the labels; a group node's parent is the instrument root and matches none, and a
        /// null parent throws into the catch.
        /// </summary>
        private void UpdateScopeControls(TreeNode p_ParentNode, string p_sCurrentNodeText)
        {
            try
            {
                if (p_ParentNode.Text == "Channel")
                {
                    ShowChannelControl(p_sCurrentNodeText);
                }
                else if (p_ParentNode.Text == "Reference")
                {
                    ShowReferenceControl(p_sCurrentNodeText);
                }
                else if (p_ParentNode.Text == "Math")
                {
                    ShowMathControl(p_sCurrentNodeText);
                }
            }
            catch
            {
            }
        }
        private void HidePanelControl()
        {
        }
        /// <summary>
        /// Disconnect method
        /// </summary>
        /// <param name="nIndex"></param>
        private bool Disconnect(int nIndex)
        {
            // Returns false only when an exception reaches the catch, after its message;
            // mnDisconnect_Click does not look at the result and clears the dialog's connected
            // state either way.
            try
            {
                string l_strInterface = "";
                l_strInterface = ((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).m_strInterface;
                int l_nCount = TdsScopeList.Count;

                // The list slot is read before this count check, so an out-of-range index reaches
                // the catch and its error message.
                if (l_nCount == 0)
                {
                    return true;
                }
                if (((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).m_bConnected)
                {
                    // The entry's own scope becomes TdsScope, so later handlers act on this scope
                    // until ConnectTDS or RebuildInstrTree sets another.
                    TdsScope = ((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).Scope;
                }
                else
                {
                    return true;
                }
                // The port is closed only if the scope reports an open connection, but the list
                // entry is marked disconnected either way.
                if (TdsScope.IsConnected())
                {
                    TdsScope.Disconnect(l_strInterface);
                }
                // The entry is copied out, changed and stored back into the same slot.
                CONNECTEDTDS_DETAILS l_objParameter = (CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex]);
                l_objParameter.m_bConnected = false;
                l_objParameter.Scope = TdsScope;
                TdsScopeList[nIndex] = l_objParameter;
                return true;
            }
            catch
            {
                MessageBox.Show("1405:Disconnect failed.  Refresh Visa resource list and try to reconnect","Import from Oscilloscope");
                return false;
            }
        }
        
        /// <summary>
        /// Same layout as ShowChannelControl without the third row, so no acquisition mode is shown
        /// for a reference.
        /// </summary>
        private void ShowReferenceControl(string p_sRefName)
        {
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                lbStatus1.Show();
                lbStatus2.Show();
                lbStatus3.Hide();
                lbStatus4.Show();
                lbStatus5.Show();
                lbStatus6.Hide();
                lbStatus1.Text = p_sRefName + ":";
                bool bDisplayStatus = TdsScope.GetChState(p_sRefName);
                if (bDisplayStatus)
                {
                    lbStatus4.Text = "ON";
                }
                else
                    lbStatus4.Text = "OFF";
                lbStatus2.Text = "Record Length:";
                long nRecLength = TdsScope.GetRecLength();
                lbStatus5.Text = Convert.ToString(nRecLength);

            }
            catch
            {
            }
        }
        /// <summary>
        /// Like the reference view, but the second row shows the math equation text instead of a
        /// record length.
        /// </summary>
        private void ShowMathControl(string p_sMathName)
        {
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                lbStatus1.Show();
                lbStatus2.Show();
                lbStatus3.Hide();
                lbStatus4.Show();
                lbStatus5.Show();
                lbStatus6.Hide();
                lbStatus1.Text = p_sMathName + ":";
                bool bDisplayStatus = TdsScope.GetChState(p_sMathName);
                if (bDisplayStatus)
                {
                    lbStatus4.Text = "ON";
                }
                else
                    lbStatus4.Text = "OFF";
                lbStatus2.Text = "Math Equation:";
                lbStatus5.Text = TdsScope.MathOperation(m_objInstTreeView.SelectedNode.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Connect method - connecting TDS200/500
        /// </summary>
        /// <param name="nIndex"></param>
        private bool ConnectTDS(int nIndex)
        {
            // Becomes true when the entry ends up connected; the method returns false after a
            // failed Connect and its message.
            bool result = false;
            string l_strInterface = "";
            // Connecting an entry that is already connected is a no-op that reports success.
            if (((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).m_bConnected)
            {
                return true;
            }
            // An entry without its own scope object reuses the one from the main window. That
            // object also becomes m_fromMainTdsScope for later connects.
            if (((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).Scope == null)
            {
                TdsScope = m_fromMainTdsScope;
            }
            else
            {
                TdsScope = ((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).Scope;
            }
            // The interface string stored with the entry is what Connect opens.
            l_strInterface = ((CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex])).m_strInterface;

            m_fromMainTdsScope = TdsScope;
            result = TdsScope.Connect(l_strInterface);     
            if (result == false)
            {
                // On failure the list entry is left unchanged, while TdsScope and
                // m_fromMainTdsScope already refer to the scope that failed.
                MessageBox.Show("1406:Connect failed.\nRefresh Visa resource list, check if the instrument is properly connected and try again","Import from Oscilloscope");
                return false;
            }
            // The entry is written back to its list slot with the scope and the connected flag.
            // The other handlers find the active scope only through m_bConnected in this list.
            CONNECTEDTDS_DETAILS l_objParameter = (CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex]);
            l_objParameter.Scope = TdsScope;
            l_objParameter.m_bConnected = true;
            TdsScopeList[nIndex] = l_objParameter;
            // AddInstrTree attaches the subtree to whichever tree node is selected. That must be
            // the instrument's root node, which mnConnect_Click selects before calling here.
            AddInstrTree();
            return true;
        }

        private bool AddInstrTree()
        {
            try
            {
                // Holds the reference count returned by GetRefNumbers.
                int l_alRecLength = 0;
                TreeNode l_objCurNode = null;

                // Example: a scope reporting 4 channels, 2 references and 1 math trace gets
                // Channel with CH1 to CH4, Reference with REF1 and REF2, and Math with MATH1 under
                // the selected root.
                m_objRootNode = m_objInstTreeView.SelectedNode;
                // The group texts "Channel", "Reference" and "Math" and the child names CHn, REFn
                // and MATHn are compared literally elsewhere, in UpdateScopeControls, ItemDrag,
                // MouseUp and the toolbar actions. Child numbering starts at 1.
                TreeNode l_objChannelNode = new TreeNode("Channel");
                m_objRootNode.Nodes.Add(l_objChannelNode);

                int l_nChannelNumbers = TdsScope.GetChannelNumbers();
                for (int i = 0; i < l_nChannelNumbers; i++)
                {
                    l_objCurNode = new TreeNode();
                    l_objCurNode.Text = "CH" + Convert.ToString(i + 1);
                    l_objChannelNode.Nodes.Add(l_objCurNode);
                }

                TreeNode l_objReferenceNode = new TreeNode("Reference");
                m_objRootNode.Nodes.Add(l_objReferenceNode);

                l_alRecLength = TdsScope.GetRefNumbers();
                for (int i = 0; i < l_alRecLength; i++)
                {
                    l_objCurNode = new TreeNode();
                    l_objCurNode.Text = "REF" + Convert.ToString(i + 1);
                    l_objReferenceNode.Nodes.Add(l_objCurNode);
                }

                TreeNode l_objMathNode = new TreeNode("Math");
                m_objRootNode.Nodes.Add(l_objMathNode);

                int l_nMathNumbers = TdsScope.GetMathNumbers();
                for (int i = 0; i < l_nMathNumbers; i++)
                {
                    l_objCurNode = new TreeNode();
                    l_objCurNode.Text = "MATH" + Convert.ToString(i + 1);
                    l_objMathNode.Nodes.Add(l_objCurNode);
                }              
                // Expands all levels so every trace is visible at once.
                m_objRootNode.ExpandAll();
                return true;
            }
            catch
            {
                // Returns false when any query throws, possibly after some groups were already
                // added; ConnectTDS and RebuildInstrTree do not check the result.
                return false;
            }

        }
        /// <summary>
        /// m_objInstTreeView_BeforeSelect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_objInstTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        #endregion

        #region New Code

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only once; base.Dispose runs on every call.
            if (Disposed == false)
            {
                // Only a disposing call releases components and marks the form disposed; a call
                // with false goes straight to the base.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    Disposed = true;
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScopeAcquistion));
            this.m_StatusBar = new Label();
            this.InstListPanel = new Panel();
            this.m_objInstTreeView = new TreeView();
            this.m_LabelInstListHeader = new Label();
            this.InstSplitter = new Splitter();
            this.StatusPanel = new Panel();
            this.btnHelp = new Button();
            this.btnCancel = new Button();
            this.gpbox_Status = new GroupBox();
            this.Status1 = new Panel();
            this.Status2 = new Panel();
            this.lbStatus1 = new Label();
            this.lbStatus2 = new Label();
            this.lbStatus3 = new Label();
            this.lbStatus4 = new Label();
            this.lbStatus5 = new Label();
            this.lbStatus6 = new Label();
            this.m_LabelStatus = new Label();
            this.StatusSplitter = new Splitter();
            this.LocalFoldersPanel = new Panel();
            this.m_objLocalDirTreeView = new TreeView();
            this.m_objImageList = new ImageList(this.components);
            this.m_LabelLocalFolders = new Label();
            this.LocalSplitter = new Splitter();
            this.LocalFilesPanel = new Panel();
            this.m_objLocalFilesListView = new ListView();
            this.FileName = new ColumnHeader();
            this.FileSize = new ColumnHeader();
            this.m_LabelLocalFiles = new Label();
            this.m_objEditMenu = new ContextMenu();
            this.menuItem5 = new MenuItem();
            this.contextMenu1 = new ContextMenu();
            this.menuItem13 = new MenuItem();
            this.menuItem18 = new MenuItem();
            this.menuItem19 = new MenuItem();
            this.menuItem14 = new MenuItem();
            this.menuItem_NewRecLen = new MenuItem();
            this.RecLen500_1 = new MenuItem();
            this.RecLen2000_1 = new MenuItem();
            this.RecLen5000_1 = new MenuItem();
            this.RecLen10000_1 = new MenuItem();
            this.RecLen20000_1 = new MenuItem();
            this.RecLen50000_1 = new MenuItem();
            this.RecLen100000_1 = new MenuItem();
            this.RecLen200000_1 = new MenuItem();
            this.RecLen500000_1 = new MenuItem();
            this.RecLen1000000_1 = new MenuItem();
            this.RecLen2000000_1 = new MenuItem();
            this.RecLen4000000_1 = new MenuItem();
            this.RecLen8000000_1 = new MenuItem();
            this.mnRecLen = new MenuItem();
            this.RecLen500_2 = new MenuItem();
            this.RecLen10000_2 = new MenuItem();
            this.mnAcqMode = new MenuItem();
            this.mnSample = new MenuItem();
            this.mnAverage = new MenuItem();
            this.mnPeakDetect = new MenuItem();
            this.mnHiRes = new MenuItem();
            this.mnEnvelope = new MenuItem();
            this.mnAcquire = new MenuItem();
            this.m_objInstListContextMenu = new ContextMenu();
            this.mnConnect = new MenuItem();
            this.mnDisconnect = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.mnProperties = new MenuItem();
            this.dotNetBarMgr1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.barBottomDockSite = new DevComponents.DotNetBar.DockSite();
            this.barLeftDockSite = new DevComponents.DotNetBar.DockSite();
            this.barRightDockSite = new DevComponents.DotNetBar.DockSite();
            this.barTopDockSite = new DevComponents.DotNetBar.DockSite();
            this.InstListPanel.SuspendLayout();
            this.StatusPanel.SuspendLayout();
            this.gpbox_Status.SuspendLayout();
            this.Status2.SuspendLayout();
            this.LocalFoldersPanel.SuspendLayout();
            this.LocalFilesPanel.SuspendLayout();
            this.SuspendLayout();            
            // 
            // m_StatusBar
            // 
            this.m_StatusBar.BorderStyle = BorderStyle.Fixed3D;
            this.m_StatusBar.Dock = DockStyle.Bottom;
            this.m_StatusBar.Location = new System.Drawing.Point(0, 399);
            this.m_StatusBar.Name = "m_StatusBar";
            this.m_StatusBar.Size = new System.Drawing.Size(618, 8);
            this.m_StatusBar.TabIndex = 4;
            this.m_StatusBar.TextAlign = ContentAlignment.MiddleLeft;
            this.m_StatusBar.Visible = false;
            // 
            // InstListPanel
            // 
            this.InstListPanel.Controls.Add(this.m_objInstTreeView);
            this.InstListPanel.Controls.Add(this.m_LabelInstListHeader);
            this.InstListPanel.Dock = DockStyle.Left;
            this.InstListPanel.Location = new System.Drawing.Point(0, 24);
            this.InstListPanel.Name = "InstListPanel";
            this.InstListPanel.Size = new System.Drawing.Size(200, 247);
            this.InstListPanel.TabIndex = 7;
            // 
            // m_objInstTreeView
            // 
            this.m_objInstTreeView.Dock = DockStyle.Fill;
            this.m_objInstTreeView.HideSelection = false;
            this.m_objInstTreeView.ImageIndex = -1;
            this.m_objInstTreeView.Location = new System.Drawing.Point(0, 23);
            this.m_objInstTreeView.Name = "m_objInstTreeView";
            this.m_objInstTreeView.SelectedImageIndex = -1;
            this.m_objInstTreeView.Size = new System.Drawing.Size(200, 224);
            this.m_objInstTreeView.TabIndex = 1;
            this.m_objInstTreeView.AfterSelect += new TreeViewEventHandler(this.m_objInstTreeView_AfterSelect);
            this.m_objInstTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_objInstTreeView_MouseDown);
            this.m_objInstTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_objInstTreeView_MouseUp);
            this.m_objInstTreeView.ItemDrag += new ItemDragEventHandler(m_objInstTreeView_ItemDrag);
            this.m_objInstTreeView.BeforeSelect += new TreeViewCancelEventHandler(m_objInstTreeView_BeforeSelect);

            // 
            // m_LabelInstListHeader

            this.m_LabelInstListHeader.BorderStyle = BorderStyle.Fixed3D;
            this.m_LabelInstListHeader.Dock = DockStyle.Top;
            this.m_LabelInstListHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelInstListHeader.Location = new System.Drawing.Point(0, 0);
            this.m_LabelInstListHeader.Name = "m_LabelInstListHeader";
            this.m_LabelInstListHeader.Size = new System.Drawing.Size(200, 23);
            this.m_LabelInstListHeader.TabIndex = 0;
            this.m_LabelInstListHeader.Text = "Scope List";
            this.m_LabelInstListHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // InstSplitter
            // 
            this.InstSplitter.Location = new System.Drawing.Point(200, 24);
            this.InstSplitter.Name = "InstSplitter";
            this.InstSplitter.Size = new System.Drawing.Size(3, 247);
            this.InstSplitter.TabIndex = 8;
            this.InstSplitter.TabStop = false;
            // 
            // StatusPanel
            // 
            this.StatusPanel.Controls.Add(this.btnHelp);
            this.StatusPanel.Controls.Add(this.btnCancel);
            this.StatusPanel.Controls.Add(this.gpbox_Status);
            this.StatusPanel.Controls.Add(this.m_LabelStatus);
            this.StatusPanel.Dock = DockStyle.Bottom;
            this.StatusPanel.Location = new System.Drawing.Point(0, 279);
            this.StatusPanel.Name = "StatusPanel";
            this.StatusPanel.Size = new System.Drawing.Size(618, 120);
            this.StatusPanel.TabIndex = 5;
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(187)))), ((int)(((byte)(225)))));
            this.btnHelp.Location = new System.Drawing.Point(500, 84);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(72, 24);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(187)))), ((int)(((byte)(225)))));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.Location = new System.Drawing.Point(419, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            // 
            // gpbox_Status
            // 
            this.gpbox_Status.Controls.Add(this.Status1);
            this.gpbox_Status.Controls.Add(this.Status2);
            this.gpbox_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gpbox_Status.Location = new System.Drawing.Point(12, -1);
            this.gpbox_Status.Name = "gpbox_Status";
            this.gpbox_Status.Size = new System.Drawing.Size(358, 111);
            this.gpbox_Status.TabIndex = 3;
            this.gpbox_Status.TabStop = false;
            this.gpbox_Status.Text = "Status ";
            // 
            // Status1
            // 
            this.Status1.Location = new System.Drawing.Point(456, 88);
            this.Status1.Name = "Status1";
            this.Status1.Size = new System.Drawing.Size(8, 8);
            this.Status1.TabIndex = 1;
            this.Status1.Visible = false;
            // 
            // Status2
            // 
            this.Status2.BorderStyle = BorderStyle.Fixed3D;
            this.Status2.Controls.Add(this.lbStatus1);
            this.Status2.Controls.Add(this.lbStatus2);
            this.Status2.Controls.Add(this.lbStatus3);
            this.Status2.Controls.Add(this.lbStatus4);
            this.Status2.Controls.Add(this.lbStatus5);
            this.Status2.Controls.Add(this.lbStatus6);
            this.Status2.Location = new System.Drawing.Point(8, 16);
            this.Status2.Name = "Status2";
            this.Status2.Size = new System.Drawing.Size(341, 87);
            this.Status2.TabIndex = 2;
            this.Status2.Paint += new PaintEventHandler(this.Status2_Paint);
            // 
            // lbStatus1
            // 
            this.lbStatus1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.lbStatus1.Location = new System.Drawing.Point(0, 8);
            this.lbStatus1.Name = "lbStatus1";
            this.lbStatus1.Size = new System.Drawing.Size(128, 24);
            this.lbStatus1.TabIndex = 12;
            // 
            // lbStatus2
            // 
            this.lbStatus2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.lbStatus2.Location = new System.Drawing.Point(0, 32);
            this.lbStatus2.Name = "lbStatus2";
            this.lbStatus2.Size = new System.Drawing.Size(128, 24);
            this.lbStatus2.TabIndex = 13;
            // 
            // lbStatus3
            // 
            this.lbStatus3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.lbStatus3.Location = new System.Drawing.Point(0, 56);
            this.lbStatus3.Name = "lbStatus3";
            this.lbStatus3.Size = new System.Drawing.Size(128, 24);
            this.lbStatus3.TabIndex = 14;
            // 
            // lbStatus4
            // 
            this.lbStatus4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.lbStatus4.Location = new System.Drawing.Point(128, 8);
            this.lbStatus4.Name = "lbStatus4";
            this.lbStatus4.Size = new System.Drawing.Size(200, 24);
            this.lbStatus4.TabIndex = 15;
            // 
            // lbStatus5
            // 
            this.lbStatus5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.lbStatus5.Location = new System.Drawing.Point(128, 32);
            this.lbStatus5.Name = "lbStatus5";
            this.lbStatus5.Size = new System.Drawing.Size(200, 24);
            this.lbStatus5.TabIndex = 16;
            // 
            // lbStatus6
            // 
            this.lbStatus6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.lbStatus6.Location = new System.Drawing.Point(128, 56);
            this.lbStatus6.Name = "lbStatus6";
            this.lbStatus6.Size = new System.Drawing.Size(200, 24);
            this.lbStatus6.TabIndex = 17;
            // 
            // m_LabelStatus

            this.m_LabelStatus.Dock = DockStyle.Top;
            this.m_LabelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelStatus.Location = new System.Drawing.Point(0, 0);
            this.m_LabelStatus.Name = "m_LabelStatus";
            this.m_LabelStatus.Size = new System.Drawing.Size(618, 16);
            this.m_LabelStatus.TabIndex = 0;
            this.m_LabelStatus.TextAlign = ContentAlignment.MiddleLeft; 
            // 
            // StatusSplitter
            // 
            this.StatusSplitter.Dock = DockStyle.Bottom;
            this.StatusSplitter.Location = new System.Drawing.Point(0, 271);
            this.StatusSplitter.Name = "StatusSplitter";
            this.StatusSplitter.Size = new System.Drawing.Size(618, 8);
            this.StatusSplitter.TabIndex = 6;
            this.StatusSplitter.TabStop = false;
            // 
            // LocalFoldersPanel
            // 
            this.LocalFoldersPanel.Controls.Add(this.m_objLocalDirTreeView);
            this.LocalFoldersPanel.Controls.Add(this.m_LabelLocalFolders);
            this.LocalFoldersPanel.Dock = DockStyle.Left;
            this.LocalFoldersPanel.Location = new System.Drawing.Point(203, 24);
            this.LocalFoldersPanel.Name = "LocalFoldersPanel";
            this.LocalFoldersPanel.Size = new System.Drawing.Size(165, 247);
            this.LocalFoldersPanel.TabIndex = 9;
            // 
            // m_objLocalDirTreeView
            // 
            this.m_objLocalDirTreeView.CausesValidation = false;
            this.m_objLocalDirTreeView.Dock = DockStyle.Fill;
            this.m_objLocalDirTreeView.HideSelection = false;
            this.m_objLocalDirTreeView.ImageList = this.m_objImageList;
            this.m_objLocalDirTreeView.Location = new System.Drawing.Point(0, 23);
            this.m_objLocalDirTreeView.Name = "m_objLocalDirTreeView";
            this.m_objLocalDirTreeView.Size = new System.Drawing.Size(165, 224);
            this.m_objLocalDirTreeView.TabIndex = 1;
            this.m_objLocalDirTreeView.Click += new System.EventHandler(this.m_objLocalDirTreeView_Click);
            this.m_objLocalDirTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_objLocalDirTreeView_AfterSelect);
            this.m_objLocalDirTreeView.BeforeSelect += new TreeViewCancelEventHandler(m_objLocalDirTreeView_BeforeSelect);
            this.m_objLocalDirTreeView.BeforeExpand += new TreeViewCancelEventHandler(this.m_objLocalDirTreeView_BeforeExpand);
            // 
            // m_objImageList
            // 
            this.m_objImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.m_objImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("m_objImageList.ImageStream")));
            this.m_objImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_LabelLocalFolders

            this.m_LabelLocalFolders.BorderStyle = BorderStyle.Fixed3D;
            this.m_LabelLocalFolders.Dock = DockStyle.Top;
            this.m_LabelLocalFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelLocalFolders.Location = new System.Drawing.Point(0, 0);
            this.m_LabelLocalFolders.Name = "m_LabelLocalFolders";
            this.m_LabelLocalFolders.Size = new System.Drawing.Size(165, 23);
            this.m_LabelLocalFolders.TabIndex = 0;
            this.m_LabelLocalFolders.Text = "PC Folders";
            this.m_LabelLocalFolders.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelLocalFolders.Click += new System.EventHandler(this.m_LabelLocalFolders_Click);
            // 
            // LocalSplitter
            // 
            this.LocalSplitter.Location = new System.Drawing.Point(368, 24);
            this.LocalSplitter.Name = "LocalSplitter";
            this.LocalSplitter.Size = new System.Drawing.Size(3, 247);
            this.LocalSplitter.TabIndex = 10;
            this.LocalSplitter.TabStop = false;
            // 
            // LocalFilesPanel
            // 
            this.LocalFilesPanel.Controls.Add(this.m_objLocalFilesListView);
            this.LocalFilesPanel.Controls.Add(this.m_LabelLocalFiles);
            this.LocalFilesPanel.Dock = DockStyle.Fill;
            this.LocalFilesPanel.Location = new System.Drawing.Point(371, 24);
            this.LocalFilesPanel.Name = "LocalFilesPanel";
            this.LocalFilesPanel.Size = new System.Drawing.Size(247, 247);
            this.LocalFilesPanel.TabIndex = 11;
            // 
            // m_objLocalFilesListView
            // 
            this.m_objLocalFilesListView.AllowDrop = true;
            this.m_objLocalFilesListView.Columns.AddRange(new ColumnHeader[] { this.FileName, this.FileSize });
            this.m_objLocalFilesListView.Dock = DockStyle.Fill;
            this.m_objLocalFilesListView.Location = new System.Drawing.Point(0, 23);
            this.m_objLocalFilesListView.Name = "m_objLocalFilesListView";
            this.m_objLocalFilesListView.Size = new System.Drawing.Size(247, 224);
            this.m_objLocalFilesListView.SmallImageList = this.m_objImageList;
            this.m_objLocalFilesListView.TabIndex = 1;
            this.m_objLocalFilesListView.View = System.Windows.Forms.View.Details;
            this.m_objLocalFilesListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_objLocalFilesListView_MouseDown);
            this.m_objLocalFilesListView.DoubleClick += new System.EventHandler(this.m_objLocalFilesListView_DoubleClick);
            this.m_objLocalFilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_objLocalFilesListView_DragDrop);
            this.m_objLocalFilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_objLocalFilesListView_DragEnter);
            // 
            // FileName
            // 
            this.FileName.Text = "File(s)/Folder(s) Name";
            this.FileName.Width = 150;
            // 
            // FileSize

            this.FileSize.Text = "File Size";
            this.FileSize.Width = 100;
            // 
            // m_LabelLocalFiles

            this.m_LabelLocalFiles.BorderStyle = BorderStyle.Fixed3D;
            this.m_LabelLocalFiles.Dock = DockStyle.Top;
            this.m_LabelLocalFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LabelLocalFiles.Location = new System.Drawing.Point(0, 0);
            this.m_LabelLocalFiles.Name = "m_LabelLocalFiles";
            this.m_LabelLocalFiles.Size = new System.Drawing.Size(247, 23);
            this.m_LabelLocalFiles.TabIndex = 0;
            this.m_LabelLocalFiles.Text = "PC Files";
            this.m_LabelLocalFiles.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_objEditMenu
            // 
            this.m_objEditMenu.MenuItems.AddRange(new MenuItem[] { this.menuItem5 });
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 0;
            this.menuItem5.Text = "Paste";
            this.menuItem5.Popup += new System.EventHandler(this.menuItem5_Popup);
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click_1);
            this.menuItem5.Select += new System.EventHandler(this.menuItem5_Select);
            // 
            // contextMenu1
            // 
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            this.contextMenu1.MenuItems.AddRange(new MenuItem[] {
            this.menuItem13,
            this.menuItem14,
            this.menuItem_NewRecLen,
            this.mnRecLen,
            this.mnAcqMode,
            this.mnAcquire});                         
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 0;
            this.menuItem13.MenuItems.AddRange(new MenuItem[] {
            this.menuItem18,
            this.menuItem19});
            this.menuItem13.Text = "RunMode";
            this.menuItem13.Select += new System.EventHandler(this.menuItem13_Select);
            // 
            // menuItem18
            // 
            this.menuItem18.Checked = true;
            this.menuItem18.Index = 0;
            this.menuItem18.Text = "Continuous";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 1;
            this.menuItem19.Text = "Single Sequence";
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 1;
            this.menuItem14.Text = "-";
            // 
            // menuItem_NewRecLen
            // 
            this.menuItem_NewRecLen.Index = 2;
            this.menuItem_NewRecLen.MenuItems.AddRange(new MenuItem[] {
            this.RecLen500_1,
            this.RecLen2000_1,
            this.RecLen5000_1,
            this.RecLen10000_1,
            this.RecLen20000_1,
            this.RecLen50000_1,
            this.RecLen100000_1,
            this.RecLen200000_1,
            this.RecLen500000_1,
            this.RecLen1000000_1,
            this.RecLen2000000_1,
            this.RecLen4000000_1,
            this.RecLen8000000_1});
            this.menuItem_NewRecLen.Text = "Record Length";
            this.menuItem_NewRecLen.Visible = false;
            this.menuItem_NewRecLen.Popup += new System.EventHandler(this.menuItem_NewRecLen_Popup);
            // 
            // RecLen500_1
            // 
            this.RecLen500_1.Index = 0;
            this.RecLen500_1.Text = "500";
            // 
            // RecLen2000_1
            // 
            this.RecLen2000_1.Index = 1;
            this.RecLen2000_1.Text = "2000";
            // 
            // RecLen5000_1
            // 
            this.RecLen5000_1.Index = 2;
            this.RecLen5000_1.Text = "5000";
            // 
            // RecLen10000_1
            // 
            this.RecLen10000_1.Index = 3;
            this.RecLen10000_1.Text = "10000";
            // 
            // RecLen20000_1
            // 
            this.RecLen20000_1.Index = 4;
            this.RecLen20000_1.Text = "20000";
            // 
            // RecLen50000_1
            // 
            this.RecLen50000_1.Index = 5;
            this.RecLen50000_1.Text = "50000";
            // 
            // RecLen100000_1
            // 
            this.RecLen100000_1.Index = 6;
            this.RecLen100000_1.Text = "100000";
            // 
            // RecLen200000_1
            // 
            this.RecLen200000_1.Index = 7;
            this.RecLen200000_1.Text = "200000";
            // 
            // RecLen500000_1
            // 
            this.RecLen500000_1.Index = 8;
            this.RecLen500000_1.Text = "500000";
            // 
            // RecLen1000000_1
            // 
            this.RecLen1000000_1.Index = 9;
            this.RecLen1000000_1.Text = "1000000";
            // 
            // RecLen2000000_1
            // 
            this.RecLen2000000_1.Index = 10;
            this.RecLen2000000_1.Text = "2000000";
            // 
            // RecLen4000000_1
            // 
            this.RecLen4000000_1.Index = 11;
            this.RecLen4000000_1.Text = "4000000";
            // 
            // RecLen8000000_1
            // 
            this.RecLen8000000_1.Index = 12;
            this.RecLen8000000_1.Text = "8000000";
            // 
            // mnRecLen
            // 
            this.mnRecLen.Index = 3;
            this.mnRecLen.MenuItems.AddRange(new MenuItem[] {
            this.RecLen500_2,
            this.RecLen10000_2});
            this.mnRecLen.Text = "Record Length";
            this.mnRecLen.Popup += new System.EventHandler(this.mnRecLen_Popup);
            this.mnRecLen.Select += new System.EventHandler(this.mnRecLen_Select);
            // 
            // RecLen500_2
            // 
            this.RecLen500_2.Index = 0;
            this.RecLen500_2.Text = "500";
            // 
            // RecLen10000_2
            // 
            this.RecLen10000_2.Index = 1;
            this.RecLen10000_2.Text = "10000";
            // 
            // mnAcqMode
            // 
            this.mnAcqMode.Index = 4;
            this.mnAcqMode.MenuItems.AddRange(new MenuItem[] {
            this.mnSample,
            this.mnAverage,
            this.mnPeakDetect,
            this.mnHiRes,
            this.mnEnvelope});
            this.mnAcqMode.Text = "Acquisition mode";
            this.mnAcqMode.Popup += new System.EventHandler(this.mnAcqMode_Popup);
            this.mnAcqMode.Select += new System.EventHandler(this.mnAcqMode_Select);
            // 
            // mnSample
            // 
            this.mnSample.Index = 0;
            this.mnSample.Text = "Sample";
            this.mnSample.Click += new System.EventHandler(this.mnSample_Click);
            // 
            // mnAverage
            // 

            this.mnAverage.Index = 1;
            this.mnAverage.Text = "Average";
            this.mnAverage.Click += new System.EventHandler(this.mnAverage_Click);
            // 
            // mnPeakDetect
            // 
            this.mnPeakDetect.Index = 2;
            this.mnPeakDetect.Text = "Peak Detect";
            this.mnPeakDetect.Click += new System.EventHandler(this.mnPeakDetect_Click);
            // 
            // mnHiRes
            // 
            this.mnHiRes.Index = 3;
            this.mnHiRes.Text = "HiRes";
            this.mnHiRes.Click += new System.EventHandler(this.mnHiRes_Click);
            // 
            // mnEnvelope
            // 

            this.mnEnvelope.Index = 4;
            this.mnEnvelope.Text = "Envelope";
            this.mnEnvelope.Click += new System.EventHandler(this.mnEnvelope_Click);
            // 
            // mnAcquire
            // 
            this.mnAcquire.Index = 5;
            this.mnAcquire.Text = "Acquire";
            this.mnAcquire.Click += new System.EventHandler(this.mnAcquire_Click);
            // 
            // m_objInstListContextMenu
            // 
            this.m_objInstListContextMenu.MenuItems.AddRange(new MenuItem[] {
            this.mnConnect,
            this.mnDisconnect,
            this.menuItem2,
            this.mnProperties});
            this.m_objInstListContextMenu.Popup += new System.EventHandler(this.m_objInstListContextMenu_Popup);
            // 
            // mnConnect
            // 
            this.mnConnect.Index = 0;
            this.mnConnect.Text = "Connect";
            this.mnConnect.Click += new System.EventHandler(this.mnConnect_Click);
            // 
            // mnDisconnect
            // 
            this.mnDisconnect.Index = 1;
            this.mnDisconnect.Text = "Disconnect";
            this.mnDisconnect.Click += new System.EventHandler(this.mnDisconnect_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnProperties
            // 
            this.mnProperties.Index = 3;
            this.mnProperties.Text = "Properties";
            this.mnProperties.Click += new System.EventHandler(this.mnProperties_Click);
            // 
            // dotNetBarMgr1
            // 
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarMgr1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarMgr1.BottomDockSite = this.barBottomDockSite;
            this.dotNetBarMgr1.DefinitionName = "ScopeAcquistion.dotNetBarMgr1.xml";
            this.dotNetBarMgr1.Images = this.m_objImageList;
            this.dotNetBarMgr1.LeftDockSite = this.barLeftDockSite;
            this.dotNetBarMgr1.ParentForm = this;
            this.dotNetBarMgr1.RightDockSite = this.barRightDockSite;
            this.dotNetBarMgr1.TopDockSite = this.barTopDockSite;
            this.dotNetBarMgr1.ItemClick += new System.EventHandler(this.dotNetBarMgr1_ItemClick);
            // 
            // bar1: its definition file is lost, so it is built here
            // 
            DevComponents.DotNetBar.Bar bar1 = new DevComponents.DotNetBar.Bar("bar1", "Scope Acquisition", DevComponents.DotNetBar.eBarType.Toolbar);
            bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                new DevComponents.DotNetBar.ButtonItem("tb_Refresh", "Refresh"),
                new DevComponents.DotNetBar.ButtonItem("tb_Connect", "Connect"),
                new DevComponents.DotNetBar.ButtonItem("tb_Disconnect", "Disconnect"),
                new DevComponents.DotNetBar.ButtonItem("tb_Properties", "Properties"),
                new DevComponents.DotNetBar.ButtonItem("tb_NewWindow", "Open in New Window"),
                new DevComponents.DotNetBar.ButtonItem("tb_Filter", "Filter..."),
                new DevComponents.DotNetBar.ButtonItem("tb_EnableFilter", "Filter On/Off"),
                new DevComponents.DotNetBar.ButtonItem("tb_Help", "Help")});
            this.dotNetBarMgr1.Bars.Add(bar1);
            // 
            // barBottomDockSite
            // 
            this.barBottomDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.barBottomDockSite.BackgroundImageAlpha = ((byte)(255));
            this.barBottomDockSite.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barBottomDockSite.Location = new System.Drawing.Point(0, 407);
            this.barBottomDockSite.Name = "barBottomDockSite";
            this.barBottomDockSite.Size = new System.Drawing.Size(618, 0);
            this.barBottomDockSite.TabIndex = 15;
            this.barBottomDockSite.TabStop = false;
            // 
            // barLeftDockSite
            // 
            this.barLeftDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.barLeftDockSite.BackgroundImageAlpha = ((byte)(255));
            this.barLeftDockSite.Dock = System.Windows.Forms.DockStyle.Left;
            this.barLeftDockSite.Location = new System.Drawing.Point(371, 24);
            this.barLeftDockSite.Name = "barLeftDockSite";
            this.barLeftDockSite.Size = new System.Drawing.Size(0, 247);
            this.barLeftDockSite.TabIndex = 12;
            this.barLeftDockSite.TabStop = false;
            // 
            // barRightDockSite
            // 
            this.barRightDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.barRightDockSite.BackgroundImageAlpha = ((byte)(255));
            this.barRightDockSite.Dock = System.Windows.Forms.DockStyle.Right;
            this.barRightDockSite.Location = new System.Drawing.Point(618, 24);
            this.barRightDockSite.Name = "barRightDockSite";
            this.barRightDockSite.Size = new System.Drawing.Size(0, 247);
            this.barRightDockSite.TabIndex = 13;
            this.barRightDockSite.TabStop = false;
            // 
            // barTopDockSite
            // 
            this.barTopDockSite.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.barTopDockSite.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(187)))), ((int)(((byte)(225)))));
            this.barTopDockSite.BackgroundImageAlpha = ((byte)(255));
            this.barTopDockSite.Dock = System.Windows.Forms.DockStyle.Top;
            this.barTopDockSite.Location = new System.Drawing.Point(0, 0);
            this.barTopDockSite.Name = "barTopDockSite";
            this.barTopDockSite.Size = new System.Drawing.Size(618, 24);
            this.barTopDockSite.TabIndex = 14;
            this.barTopDockSite.TabStop = false;
            // 
            // ScopeAcquistion
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(618, 407);
            this.Controls.Add(this.barLeftDockSite);
            this.Controls.Add(this.barRightDockSite);
            this.Controls.Add(this.LocalFilesPanel);
            this.Controls.Add(this.LocalSplitter);
            this.Controls.Add(this.LocalFoldersPanel);
            this.Controls.Add(this.InstSplitter);
            this.Controls.Add(this.InstListPanel);
            this.Controls.Add(this.StatusSplitter);
            this.Controls.Add(this.StatusPanel);
            this.Controls.Add(this.m_StatusBar);
            this.Controls.Add(this.barTopDockSite);
            this.Controls.Add(this.barBottomDockSite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScopeAcquistion";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import from Scope";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ScopeAcquistion_Closing);
            this.Load += new System.EventHandler(this.ScopeAcquistion_Load);
            this.Activated += new System.EventHandler(this.ScopeAcquistion_Activated);
            this.InstListPanel.ResumeLayout(false);
            this.StatusPanel.ResumeLayout(false);
            this.gpbox_Status.ResumeLayout(false);
            this.Status2.ResumeLayout(false);
            this.LocalFoldersPanel.ResumeLayout(false);
            this.LocalFilesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Scope Acquistion Load method
        /// </summary>
        private void ScopeAcquistion_Load(object sender, EventArgs e)
        {
            // Nothing is scanned or listed unless Visa32.dll exists in the system directory. An
            // empty shared list starts a fresh scan; a populated list is redrawn from the existing
            // entries.
            if (!CheckVisa32dll())
                return;

            // TdsScopeList comes from the caller by reference and may already hold instruments
            // from an earlier session, including one that is still connected.
            if (TdsScopeList.Count == 0)
            {
                // Removes leaf instruments and disables Refresh before the scan begins.
                ClearInstrTree();
                RefreshList();
            }
            else
            {
                // Redraws every entry from the list, restoring the subtree of a connected one.
                RebuildInstrTree();
            }
        }

        /// <summary>
        /// ClearInstrTree - Clears Instrument Tree
        /// </summary>
        private void ClearInstrTree()
        {
            try
            {
                // Disable Refresh button during search for tds
                dotNetBarMgr1.Bars["bar1"].Items["tb_Refresh"].Enabled = false;
                // Only instrument nodes without children are removed, so connected scopes with an
                // expanded Channel/Reference/Math subtree stay. The i-- keeps the index on the
                // node that moved into the freed slot.
                for (int i = 0; i < m_objInstTreeView.Nodes.Count; i++)
                {
                    // Example: roots A (no children), B (with a subtree) and C (no children): A
                    // goes, i steps back to 0, B stays, C goes, leaving only B.
                    if (m_objInstTreeView.Nodes[i].GetNodeCount(true) == 0)
                    {
                        m_objInstTreeView.Nodes[i].Remove();
                        i--;
                    }
                }
                m_objInstTreeView.Refresh();
                Application.DoEvents();
                System.Threading.Thread.Sleep(0);
            }
            catch
            {
                // Do Nothing.
            }
        }

        /// <summary>
        /// CheckVisa32dll
        /// </summary>
        /// <returns></returns>
        public bool CheckVisa32dll()
        {
            // Becomes true when Visa32.dll is found, either as a file in the system directory or,
            // failing that, through ArbVisa's own check; any exception gives false.
            bool result = false;
            try
            {
                // Check Visa32.dll availability
                string l_strSysDir = Environment.SystemDirectory;
                if (Directory.Exists(l_strSysDir))
                {
                    if (File.Exists(l_strSysDir + "\\Visa32.dll"))
                    {
                        result = true;
                    }
                }
                // elsewhere, present where it loads
                result = result || new ArbVisa().CheckVisa32dll();
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// RefreshList - Refreshes list
        /// </summary>
        private void RefreshList()
        {
            // Scanner for this scan; it is given this form and the shared list.
            ScanResources l_objScanRes = null;

            try
            {
                // Is instrument scanner thread been created
                // Is thread still alive
                if ((m_InstrScannerThread != null) && m_InstrScannerThread.IsAlive)
                {
                    // A scan still running from any dialog instance ends this call without
                    // starting another.
                    return;
                }

                // Create scanner
                if (l_objScanRes == null)
                {

                    l_objScanRes = new ScanResources(this, TdsScopeList);

                    /// <summary>
                    /// NewResourceEvent event with the delegate Id
                    /// </summary>
                    l_objScanRes.NewResourceEvent += new ScanResources.NewResourceHandler(CatchNewResourceEvent);
                    // Create instrument Scanner thread
                    System.Threading.ThreadStart l_objStrSc = new System.Threading.ThreadStart(l_objScanRes.UpdateResList);
                    // Progress of the scan reaches the form through CatchNewResourceEvent,
                    // subscribed just above.
                    m_InstrScannerThread = new System.Threading.Thread(l_objStrSc);
                    m_InstrScannerThread.Name = "ScopeSannerThread";
                    m_InstrScannerThread.IsBackground = true;
                    // The scanner runs as a background thread, so it does not keep the process
                    // alive after the dialog and application close.
                    m_InstrScannerThread.Priority = System.Threading.ThreadPriority.Highest;
                    m_InstrScannerThread.Start();

                    //sleep for 1 second
                    System.Threading.Thread.Sleep(1000);
                    // The UI thread has slept one second by now, so this is the count the scanner
                    // held at that moment, not the final total; CatchNewResourceEvent updates it
                    // later.
                    m_nTotalResources = l_objScanRes.ResCount;
                }
            }
            catch
            {
                m_InstrScannerThread.Abort();
                m_InstrScannerThread.Join();
            }
        }

        /// <summary>
        /// FillInstrListTreeView1 - Filling Instrument List tree view
        /// </summary>
        public void FillInstrListTreeView1()
        {
            // Adds a root node for the newest list entry unless it is already connected, then
            // updates the Properties button and the status text.
            try
            {
                if (CheckVisa32dll() == false)
                    return;

                int nNumInstr = 0;
                string l_sInstrName = string.Empty;
                string l_sInterface = string.Empty;
                string sVisaRsrc = string.Empty;
                string instrName = string.Empty;

                nNumInstr = TdsScopeList.Count;
                // Only the most recently added list entry is shown. This is called once for each
                // resource the scanner adds, and an entry that is already connected is skipped.
                int l_Index = nNumInstr - 1;
                instrName = ((CONNECTEDTDS_DETAILS)(TdsScopeList[l_Index])).m_strInstrName;
                l_sInterface = ((CONNECTEDTDS_DETAILS)(TdsScopeList[l_Index])).m_strInterface;

                if (((CONNECTEDTDS_DETAILS)(TdsScopeList[l_Index])).m_bConnected)
                {
                    return;
                }

                // Create Tree Node
                m_objRootNode = new TreeNode(instrName);
                // Add instrument to Tree
                lock (this)
                {
                    m_objInstTreeView.Nodes.Add(m_objRootNode);
                    Thread.Sleep(0);
                    // Pumps messages so the new node is painted at once.
                    Application.DoEvents();
                }

                l_sInstrName = string.Empty;
                l_sInterface = string.Empty;
                instrName = string.Empty;

                // After adding, m_objRootNode follows the tree's selection, or stays null when
                // nothing is selected.
                m_objRootNode = null;
                if (m_objInstTreeView.SelectedNode != null)
                {
                    // Update root node information
                    m_objRootNode = m_objInstTreeView.SelectedNode;
                }

                nNumInstr = TdsScopeList.Count;
                if (nNumInstr == 0)
                {
                    UpdateToolbarButtons(false);
                }
                else
                {
                    // Any entry in the list makes Properties available.
                    dotNetBarMgr1.Bars["bar1"].Items["tb_Properties"].Enabled = true;
                }
                Application.DoEvents();
                Application.DoEvents();
                // The path is appended to the status text only while a scope is connected.
                if (m_bConnect)
                {
                    m_StatusBar.Text = strStatus + "              " + strPath1;
                }
            }
            catch
            {
                // Any failure, including an empty list where index -1 is read, resets the status
                // bar to the connection text alone.
                m_StatusBar.Text = strStatus;
                m_StatusBar.Invalidate();
            }
        }

        /// <summary>
        /// RebuildInstrTree - Rebuilds Instrument Tree
        /// </summary>
        public void RebuildInstrTree()
        {
            int nNumInstr = 0;
            string l_sInstrName = string.Empty;
            string l_sInterface = string.Empty;
            string sVisaRsrc = string.Empty;
            string instrName = string.Empty;
            try
            {
                if (CheckVisa32dll() == false)
                    return;

                // The whole tree is rebuilt from the list, so root i matches entry i.
                m_objInstTreeView.Nodes.Clear();
                nNumInstr = TdsScopeList.Count;
                for (int i = 0; i < nNumInstr; i++)
                {
                    instrName = ((CONNECTEDTDS_DETAILS)(TdsScopeList[i])).m_strInstrName;
                    l_sInterface = ((CONNECTEDTDS_DETAILS)(TdsScopeList[i])).m_strInterface;
                    bool bConnected = ((CONNECTEDTDS_DETAILS)(TdsScopeList[i])).m_bConnected;
                    // Create Tree Node
                    m_objRootNode = new TreeNode(instrName);
                    // Add instrument to Tree
                    lock (this)
                    {
                        m_objInstTreeView.Nodes.Add(m_objRootNode);
                        Thread.Sleep(0);
                        // A connected entry gets its channel subtree rebuilt and becomes the
                        // current scope and node, so reopening the dialog restores the connection
                        // without reconnecting.
                        if (bConnected)
                        {
                            TdsScope = ((CONNECTEDTDS_DETAILS)(TdsScopeList[i])).Scope;
                            // The new root is selected first because AddInstrTree attaches the
                            // groups to the selected node.
                            m_objInstTreeView.SelectedNode = m_objInstTreeView.Nodes[i];
                            AddInstrTree();
                            m_CurrentInstrTreeNode = m_objInstTreeView.Nodes[i];
                            m_bConnect = true;
                        }
                        m_objInstTreeView.Show();
                    }
                    Application.DoEvents();
                    l_sInstrName = string.Empty;
                    l_sInterface = string.Empty;
                    instrName = string.Empty;
                }

                m_objRootNode = null;
                if (m_objInstTreeView.SelectedNode != null)
                {
                    // Update root node information
                    m_objRootNode = m_objInstTreeView.SelectedNode;
                }

                // An empty list disables the instrument buttons; otherwise Properties is enabled.
                if(nNumInstr == 0 )
                {
                    UpdateToolbarButtons(false);
                }
                else
                {
                    dotNetBarMgr1.Bars["bar1"].Items["tb_Properties"].Enabled = true;
                }
            }
            catch
            {
                m_StatusBar.Text = strStatus;
                m_StatusBar.Invalidate();
            }
        }

        /// <summary>
        /// UpdateToolbarButtons
        /// </summary>
        /// <param name="p_bEnable"></param>
        private void UpdateToolbarButtons(bool p_bEnable)
        {
            // False disables Connect, Disconnect, Properties and Open in New Window, and true
            // enables all four; Filter On/Off is enabled in both cases.
            if (!p_bEnable)
            {
                dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Properties"].Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_EnableFilter"].Enabled = true;
            }
            else
            {
                dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Properties"].Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_EnableFilter"].Enabled = true;
            }
        }

		private void mnConnect_Click(object sender, System.EventArgs e)
		{
            // Works on the node captured at mouse up, also when called from the toolbar.
            m_objInstTreeView.SelectedNode = m_CurrentInstrTreeNode;
			if (m_objInstTreeView.SelectedNode == null)
			{
				return;
			}
			// The node index is the list index only for a root node; a trace or group node gives
			// its position among its siblings.
			int l_nIndex = m_objInstTreeView.SelectedNode.Index;

            // Only one scope may be connected at a time; m_bConnect tracks this for the whole
            // dialog.
            if (m_bConnect)
            {
                MessageBox.Show("1409:An Oscilloscope is already connected.  Disconnect it before connecting a different Oscilloscope", "Import from Oscilloscope");
                return;
            }
            if (ConnectTDS(l_nIndex))
            {
                mnConnect.Enabled = false;
                mnDisconnect.Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = true;
                // Set only after a successful connect, so a failed attempt leaves Connect
                // available.
                m_bConnect = true;
                System.Threading.Thread.Sleep(0);
                Application.DoEvents();
            }
		}

        private void mnDisconnect_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Works on the node captured at mouse up, as mnConnect_Click does.
                m_objInstTreeView.SelectedNode = m_CurrentInstrTreeNode; 
                if (m_objInstTreeView.SelectedNode == null)
                {
                    return;
                }
                // Disconnect acts only on an instrument's root node; a channel or group node is
                // ignored.
                if (m_objInstTreeView.SelectedNode.Parent != null)
                {
                    return;
                }
                string l_sInstrName = m_objInstTreeView.SelectedNode.Text;
                int nScopeIndex = m_objInstTreeView.SelectedNode.Index;
                // Its result is not checked; the dialog state below is reset even if the
                // disconnect showed an error message.
                Disconnect(nScopeIndex);
                m_bConnect = false;
                m_bFirstTime = true;
                // The Record Length submenu is disposed on disconnect. contextMenu1_Popup
                // recreates it, and m_bFirstTime = true makes that popup refill it from the scope
                // that is connected next.
                if (CheckRecLenMenu())
                {
                    RemoveRecLenMenuItem();
                }
                // The Channel, Reference and Math groups are removed, leaving the instrument as a
                // leaf root, which ClearInstrTree removes on the next refresh.
                m_objInstTreeView.SelectedNode.Nodes.Clear();
                m_objInstTreeView.Show();
                // Status text goes back to the not-connected text; the current path is kept.
                strStatus = "Scope Not Connected              ";
                m_StatusBar.Text = strStatus + strPath1;
                m_StatusBar.Invalidate();
                mnConnect.Enabled = true;
                mnDisconnect.Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Connect"].Enabled = true;
                dotNetBarMgr1.Bars["bar1"].Items["tb_NewWindow"].Enabled = false;
                dotNetBarMgr1.Bars["bar1"].Items["tb_Disconnect"].Enabled = false;
                System.Threading.Thread.Sleep(0);
                Application.DoEvents();
            }
            catch
            {

            }
        }

        private void mnAcquire_Click(object sender, EventArgs e)
        {
            // Stores the current node's text as it stands for a later Paste, for example CH2; a
            // group node's text would be stored the same way.
            strCurCh = m_CurrentInstrTreeNode.Text;
        }

        private void mnSample_Click(object sender, EventArgs e)
        {
            // Sets SAMPLE mode, refreshes the status labels, then restarts acquisition with RUN.
            string l_strAcqMode = "SAMPLE";
            try
            {
                // Unlike the HiRes and Envelope handlers, this one does not look up a scope first;
                // a null TdsScope throws and the catch ends it.
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    TdsScope.SetAcqMode(l_strAcqMode);
                    TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
                    UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
                    TdsScope.SetMode("RUN");
                }
            }
            catch
            {
            }
        }

        private void mnAverage_Click(object sender, EventArgs e)
        {
            // Same steps as Sample, with AVERAGE.
            string l_strAcqMode = "AVERAGE";
            try
            {
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    TdsScope.SetAcqMode(l_strAcqMode);
                    TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
                    UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
                    TdsScope.SetMode("RUN");
                }
            }
            catch
            {
            }
        }

        private void mnPeakDetect_Click(object sender, EventArgs e)
        {
            // Same steps as Sample, with PEAKDETECT.
            string l_strAcqMode = "PEAKDETECT";
            try
            {
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    TdsScope.SetAcqMode(l_strAcqMode);
                    TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
                    UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
                    TdsScope.SetMode("RUN");
                }
            }
            catch
            {
            }
        }

        private void m_objInstTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                // The text comes from the selected node, which MouseDown set to the node under the
                // cursor, not from e.Item.
                if (m_objInstTreeView.SelectedNode.Parent != null)
                {
                    
                    // Only trace leaves can be dragged. The drag data is the node text, such as
                    // "CH1", which the drop handler reads back as DataFormats.Text.
                    if (m_objInstTreeView.SelectedNode.Parent.Text == "Channel" || m_objInstTreeView.SelectedNode.Parent.Text == "Reference" || m_objInstTreeView.SelectedNode.Parent.Text == "Math")
                    {                        
                        string strTest = m_objInstTreeView.SelectedNode.Text;
                        // DoDragDrop blocks until the drop finishes or is cancelled, so the drop
                        // handler runs during this call.
                        m_objInstTreeView.DoDragDrop(strTest, DragDropEffects.Copy | DragDropEffects.Move);
                    } 
                }
            }
            catch
            {
            }
        }

        private void m_objLocalDirTreeView_Click(object sender, System.EventArgs e)
        {

        }

        private void m_objLocalDirTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // The previously selected folder's icon is reset to image 0; AfterSelect gives the new
            // node image 1.
            if (m_CurrentLocalTreeNode != null)
            {
                l_prevSelNode = m_CurrentLocalTreeNode;
                l_prevSelNode.ImageIndex = 0;                
                Invalidate();
            }
        }

        private void m_objInstListContextMenu_Popup(object sender, System.EventArgs e)
        {

        }

        private void menuItem18_Click(object sender, System.EventArgs e)
        {
            // RUNSTOP is the continuous setting; DropOrPaste stops the scope before reading while
            // this is in effect.
            string l_strStopAfter = "RUNSTOP";
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    // The check marks follow the scope's answer: if the run-mode change fails, the
                    // other item stays checked.
                    if (TdsScope.SetStopAfterState(l_strStopAfter))
                    {
                        // RUN is sent only after the stop-after state was accepted.
                        TdsScope.SetMode("RUN");
                        menuItem18.Checked = true;
                        menuItem19.Checked = false;
                    }
                    else
                    {
                        menuItem19.Checked = true;
                        menuItem18.Checked = false;
                    }
                }
            }
            catch
            {
            }
        }

        private void menuItem19_Click(object sender, System.EventArgs e)
        {
            // SEQUENCE is the single-sequence setting, so DropOrPaste reads without stopping the
            // scope first.
            string l_strStopAfter = "SEQUENCE";
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    if (TdsScope.SetStopAfterState(l_strStopAfter))
                    {
                        TdsScope.SetMode("RUN");
                        menuItem19.Checked = true;
                        menuItem18.Checked = false;
                    }
                    else
                    {
                        menuItem18.Checked = true;
                        menuItem19.Checked = false;
                    }
                }
            }
            catch
            {
            }
        }

        private void menuItem20_Click(object sender, System.EventArgs e)
        {
            // Record length requested by this handler: 500 points.
            long l_nRecordLength = 500;
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                {
                    return;
                }

                // The record length is sent only for model numbers of 3000 and above. Smaller
                // models just refresh the display and are set to RUN.
                if (TdsScope.nModelNum >= 3000)  
                    TdsScope.SetRecLength(l_nRecordLength);

                TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
                UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
                TdsScope.SetMode("RUN");
            }
            catch
            {
            }
        }

        private void menuItem21_Click(object sender, System.EventArgs e)
        {
            // Requests 10000 points under the same model-number rule as menuItem20_Click.
            long l_nRecordLength = 10000;
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                {
                    return;
                }
                if (TdsScope.nModelNum >= 3000)
                    TdsScope.SetRecLength(l_nRecordLength);
                TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;

                // RUN is sent before the labels are refreshed here, the reverse of
                // menuItem20_Click.
                TdsScope.SetMode("RUN");
                UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
            }
            catch
            {
            }
        }

        private void menuItem13_Select(object sender, System.EventArgs e)
        {
            // Runs when the RunMode item is highlighted and sets the check marks from the scope's
            // current stop-after state.
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                // Nothing is read from a disconnected scope; the check marks then stay as they
                // were.
                if (TdsScope.IsConnected())
                {
                    string l_strRunCount = "";
                    l_strRunCount = TdsScope.GetStopAfterState();
                    // Only RUNSTOP and SEQUENCE are recognised; any other answer leaves the check
                    // marks unchanged.
                    if (l_strRunCount.ToUpper() == "RUNSTOP")
                    {
                        menuItem18.Checked = true;
                        menuItem19.Checked = false;
                    }
                    else if (l_strRunCount.ToUpper() == "SEQUENCE")
                    {
                        menuItem18.Checked = false;
                        menuItem19.Checked = true;
                    }
                }
            }
            catch
            {
                // Do Nothing.
            }
        }

        private void mnAcqMode_Select(object sender, System.EventArgs e)
        {
            string l_sCurAcqMode = "";
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                {
                    return;
                }
                mnSample.Enabled = true;
                mnPeakDetect.Enabled = true;
                mnAverage.Enabled = true;
                mnHiRes.Enabled = true;
                mnEnvelope.Enabled = true;

                // HiRes and Envelope are disabled for model numbers below 4000. Every item is
                // re-enabled first, so switching to a higher model restores them.
                if (TdsScope.nModelNum < 4000)
                {
                    mnHiRes.Enabled = false;
                    mnEnvelope.Enabled = false;
                    // Lets the menu repaint with the disabled items before the scope is queried.
                    Thread.Sleep(0);
                    Application.DoEvents();
                }

                l_sCurAcqMode = TdsScope.GetAcqMode();

                // The scope's mode string is compared without case. An unrecognised mode leaves
                // the check marks as they were.
                if (l_sCurAcqMode.ToUpper() == "SAMPLE")
                {
                    mnSample.Checked = true;
                    mnPeakDetect.Checked = false;
                    mnAverage.Checked = false;
                    mnHiRes.Checked = false;
                    mnEnvelope.Checked = false;
                }
                else if (l_sCurAcqMode.ToUpper() == "PEAKDETECT")
                {
                    mnPeakDetect.Checked = true;
                    mnSample.Checked = false;
                    mnAverage.Checked = false;
                    mnHiRes.Checked = false;
                    mnEnvelope.Checked = false;
                }
                else if (l_sCurAcqMode.ToUpper() == "AVERAGE")
                {
                    mnAverage.Checked = true;
                    mnPeakDetect.Checked = false;
                    mnSample.Checked = false;
                    mnHiRes.Checked = false;
                    mnEnvelope.Checked = false;
                }
                else if (l_sCurAcqMode.ToUpper() == "HIRES")
                {
                    mnHiRes.Checked = true;
                    mnAverage.Checked = false;
                    mnSample.Checked = false;
                    mnPeakDetect.Checked = false;
                    mnEnvelope.Checked = false;
                }
                else if (l_sCurAcqMode.ToUpper() == "ENVELOPE")
                {
                    mnEnvelope.Checked = true;
                    mnAverage.Checked = false;
                    mnPeakDetect.Checked = false;
                    mnSample.Checked = false;
                    mnHiRes.Checked = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// menuItem5_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
        }

        private void menuItem5_Select(object sender, System.EventArgs e)
        {
        }

        private void menuItem5_Popup(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// menuItem5_Click_1 - pastes the acquired waveform into the selected PC folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem5_Click_1(object sender, System.EventArgs e)
        {
            // Same checks and transfer steps as the drop handler, but the trace comes from
            // strCurCh, set by Acquire.
            if (TdsScope == null)
            {
                SetConnectedScope(ref TdsScope);
            }
            if (m_objInstTreeView.SelectedNode == null)
            {
                return;
            }
            // The target is the folder tree's selection.
            TreeNode l_objTargetNode = m_objLocalDirTreeView.SelectedNode;
            if (l_objTargetNode == null)
            {
                return;
            }
            m_objLocalDirTreeView.SelectedNode = l_objTargetNode;
            string l_strCurveFile = TdsScope.Model + "_" + strCurCh + ".wfm";
            string l_strTargetPath = GetPathFromNode(l_objTargetNode);

            // strCurCh is set only by the Acquire menu item; Paste is disabled in the menu while
            // it is null.
            if (strCurCh.StartsWith("REF") && !TdsScope.GetChState(strCurCh))
            {
                MessageBox.Show("1403:Switch-on " + strCurCh + " on the Oscilloscope", "Import from Oscilloscope");
                this.Cursor = Cursors.Default;
                return;
            }
            string l_sMemName = strCurCh.ToUpper();
            if (l_sMemName.StartsWith("MATH"))
            {
                string l_strMathOp = TdsScope.MathOperation(l_sMemName);
                if (l_strMathOp.Equals("\" \""))
                {
                    MessageBox.Show("1411:No Math equation is set on the Oscilloscope", "Import from Oscilloscope");
                    return;
                }
                if (TdsScope.IsFrequencyDomain(l_sMemName))
                {
                    MessageBox.Show("1404:Frequency Domain Waveforms cannot be imported.  Select a Dual Math waveform", "Import from Oscilloscope");
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            // Exact, case-sensitive comparison with each listed name; answering No aborts the
            // paste.
            int l_nItemCount = m_objLocalFilesListView.Items.Count;
            for (int l_nItem = 0; l_nItem < l_nItemCount; l_nItem++)
            {
                if (m_objLocalFilesListView.Items[l_nItem].Text == l_strCurveFile)
                {
                    if (MessageBox.Show("1402:A file with this name already exists in this folder.\nDo you want to overwrite?", "Import from Oscilloscope", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }
                Application.DoEvents();
            }

            m_objFileTransferDlg = new FileTransferStatus();
            m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
            m_objFileTransferDlg.SetMin(0);
            // Progress range is twice the record length, as in the drop handler.
            m_objFileTransferDlg.SetMax(2 * (int)TdsScope.GetRecLength());
            Application.DoEvents();

            DropOrPaste(strCurCh, l_strTargetPath, false);
            // Labels are refreshed before the progress dialog closes here, the reverse of the drop
            // handler's order.
            UpdateScopeControls(m_CurrentInstrTreeNode.Parent, m_CurrentInstrTreeNode.Text);

            m_objFileTransferDlg.Close();
            m_objFileTransferDlg.Dispose();
            ConnectivityFilterSetup l_objFilterDlg = new ConnectivityFilterSetup();
            l_objFilterDlg.SetParent(this);
            l_objFilterDlg.m_objScopeAcqParent.m_bFilterOn = true;
            l_objFilterDlg.SetFilterInfo(m_bWaveformSel);

            AddFiles(l_objTargetNode);
            // Releases any mouse capture the folder tree still holds after the menu.
            m_objLocalDirTreeView.Capture = false;
            m_objLocalDirTreeView.Refresh();
            m_objLocalFilesListView.Refresh();
        }

        private void dotNetBarMgr1_ItemClick(object sender, EventArgs e)
        {
            try
            {
                // Dispatches on the toolbar item's name; the names are those given to bar1's
                // ButtonItems in InitializeComponent.
                DevComponents.DotNetBar.BaseItem sc = sender as DevComponents.DotNetBar.BaseItem;
                switch (sc.Name)
                {
                    case "tb_Connect":
                        // The toolbar reuses the context-menu handlers and passes null event
                        // arguments, which they do not read.
                        mnConnect_Click(this, null);
                        break;
                    case "tb_Disconnect":
                        mnDisconnect_Click(this, null);
                        break;
                    case "tb_Refresh":
                        // The Refresh button stays disabled while a scan runs. It is re-enabled
                        // right away if the scan cannot start, and otherwise by
                        // CatchNewResourceEvent once every resource has been reported.
                        sc.Enabled = false;
                        if (CheckVisa32dll() == false)
                        {
                            sc.Enabled = true;
                            return;
                        }

                        // Is thread still alive
                        if ((m_InstrScannerThread != null) && m_InstrScannerThread.IsAlive)
                        {
                            sc.Enabled = true;
                            return;
                        }

                        //Clear instr Tree
                        ClearInstrTree();
                        // Refresh list of instruments
                        RefreshList();
                        break;
                    case "tb_Properties":
                        mnProperties_Click(this, null);
                        break;
                    case "tb_EnableFilter":
                        m_bFilterOn = !m_bFilterOn;
                        // Switching the filter off saves the selection, shows only the entry at
                        // index 6 ("tfw") together with whatever indices 7 and 8 hold, refreshes
                        // the list, and then restores the saved selection. The stored filter is
                        // therefore unchanged and only the displayed list differs.
                        bool[] backupArr = new bool[m_nFilterFormatCount];
                        DevComponents.DotNetBar.ButtonItem toolbarRef = sc as DevComponents.DotNetBar.ButtonItem;
                        if (m_bFilterOn)
                        {
                            toolbarRef.ImageIndex = 1;
                        }
                        else
                        {
                            toolbarRef.ImageIndex = 2;
                            // Example: with the default all-true selection, entries 7 and 8 stay
                            // true, and with entry 8 set every file is still listed.
                            m_bWaveformSel.CopyTo(backupArr, 0);
                            m_bWaveformSel[0] = false;
                            m_bWaveformSel[1] = false;
                            m_bWaveformSel[2] = false;
                            m_bWaveformSel[3] = false;
                            m_bWaveformSel[4] = false;
                            m_bWaveformSel[5] = false;
                            m_bWaveformSel[6] = true;
                        }
                        
                        if (m_CurrentLocalTreeNode != null)
                        {
                            // Relists with the narrowed selection when the filter was just
                            // switched off.
                            AddFiles(m_CurrentLocalTreeNode);
                        }
                        if (m_bFilterOn == false)
                        backupArr.CopyTo(m_bWaveformSel, 0);
                        break;
                    case "tb_NewWindow":
                        try
                        {
                            string strAliasPath;
                            // Only the current node's text decides whether the action applies: a
                            // CH, REF or MATH prefix, compared in upper case; anything else
                            // returns at once.
                            string l_strTest = m_CurrentInstrTreeNode.Text.ToUpper();
                            if (!(l_strTest.StartsWith("CH") || l_strTest.StartsWith("REF") || l_strTest.StartsWith("MATH")))
                                return;

                            string strAliasName = m_CurrentInstrTreeNode.Text;                            
                            if (strAliasName.StartsWith("REF") && !TdsScope.GetChState(strAliasName))
                            {
                                MessageBox.Show("1403:Switch-on " + strAliasName + " on the Oscilloscope","Import from Oscilloscope");
                                this.Cursor = Cursors.Default;
                                return;
                            }
                            string l_sCurMemName = strAliasName.ToUpper();
                            if (l_sCurMemName.StartsWith("MATH"))
                            {
                                string l_MathOp = TdsScope.MathOperation(l_sCurMemName);
                                if (l_MathOp.Equals("\" \""))
                                {
                                    MessageBox.Show("1411:No Math equation is set on the Oscilloscope","Import from Oscilloscope");
                                    return;
                                }
                                bool l_bIsFreqDomain = TdsScope.IsFrequencyDomain(l_sCurMemName);
                                if (l_bIsFreqDomain)
                                {
                                    MessageBox.Show("1404:Frequency Domain Waveforms cannot be imported.  Select a Dual Math waveform","Import from Oscilloscope");
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }
                            
                            // A null folder selection makes GetPathFromNode return an empty
                            // string, and the Substring below then throws into the inner catch.
                            TreeNode l_objAcqSelectedNode = m_objLocalDirTreeView.SelectedNode;
                            strAliasPath = GetPathFromNode(l_objAcqSelectedNode);
                            int l_nDriveType = 0;                            
                            // Only the drive letter and colon are passed to GetDriveType. A result
                            // of 5 (CD-ROM) sends the file to C:\ instead.
                            l_nDriveType = PlatformInvokeKernel32.GetDriveType(strAliasPath.Substring(0,2));

                            if (l_nDriveType == 5)
                            {
                                strAliasPath = @"C:\";
                            }

                            m_objFileTransferDlg = new FileTransferStatus();

                            /// <summary>
                            /// FileTransferStatus event with the delegate Id
                            /// </summary>
                            m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);

                            m_objFileTransferDlg.SetMin(0);
                            m_objFileTransferDlg.SetMax(2 * (int)TdsScope.GetRecLength());

                            Application.DoEvents();
                            DropOrPaste(strAliasName, strAliasPath, true);
                            m_objFileTransferDlg.Close();
                            m_objFileTransferDlg.Dispose();
                            // As in the drop handler, the filter dialog is created and linked but
                            // not shown; here it is not given the selection.
                            ConnectivityFilterSetup l_objFilter = new ConnectivityFilterSetup();
                            l_objFilter.SetParent(this);
                            l_objFilter.m_objScopeAcqParent.m_bFilterOn = true;
                            UpdateScopeControls(m_CurrentInstrTreeNode.Parent, m_CurrentInstrTreeNode.Text);
                            Application.DoEvents();
                            // Relists the folder chosen at the start, even when the file went to
                            // C:\ instead.
                            AddFiles(l_objAcqSelectedNode);
                            m_objLocalFilesListView.Refresh();
                            Application.DoEvents();
                        }
                        catch
                        { return; }
                        break;
                    case "tb_Filter":
                        ConnectivityFilterSetup l_objFilterSetup = new ConnectivityFilterSetup();
                        l_objFilterSetup.SetParent(this);
                        l_objFilterSetup.SetFilterInfo(m_bWaveformSel);
                        // Modal; the code below runs after the dialog closes, whether or not the
                        // user changed anything.
                        l_objFilterSetup.ShowDialog();

                        // The dialog's selection array replaces this form's array, so from here on
                        // both refer to the filter state the dialog returned.
                        m_bWaveformSel = l_objFilterSetup.m_bWaveformSel;
                        TreeNode l_objFilterNode = m_objLocalDirTreeView.SelectedNode;
                        if (l_objFilterNode != null)
                        {
                            // Relists the selected folder with the new selection.
                            AddFiles(l_objFilterNode);
                        }

                        DevComponents.DotNetBar.ButtonItem l_mnBar = sc as DevComponents.DotNetBar.ButtonItem;
                        // The Filter button's own image follows m_bFilterOn: 1 when on, 2 when
                        // off.
                        if (m_bFilterOn == true)
                        {
                            l_mnBar.ImageIndex = 1;
                        }
                        else
                        {
                            l_mnBar.ImageIndex = 2;
                        }
                        break;
                    case "tb_Help":
                        ComboBox ref_objDummyCntrl = new System.Windows.Forms.ComboBox();
                        // The throwaway ComboBox serves only as the parent control that
                        // Help.ShowHelp requires.
                        Help.ShowHelp(ref_objDummyCntrl, "ArbExpress.chm", "/Dialog_Box/Import_from_Oscilloscope_Dialog_Box.htm");
                        ref_objDummyCntrl = null;
                        break;
                }

            }
            catch
            { 
            }
        }

        private void mnProperties_Click(object sender, System.EventArgs e)
        {
            int nIndex = 0;
            try
            {
                Properties l_objPropertyDlg = new Properties();
                TreeNode l_objSelectedNode = m_objInstTreeView.SelectedNode;
                // The list index is found from the selected node's depth: a root uses its own
                // index, a leaf uses its grandparent, and a group node uses its parent.
                if (l_objSelectedNode.Parent == null)
                {
                    nIndex = m_objInstTreeView.SelectedNode.Index;
                }
                else if (l_objSelectedNode.GetNodeCount(false) == 0)
                {
                    nIndex = l_objSelectedNode.Parent.Parent.Index;
                }
                else
                {
                    nIndex = l_objSelectedNode.Parent.Index;
                }
                CONNECTEDTDS_DETAILS l_objSelectedParameter = (CONNECTEDTDS_DETAILS)(TdsScopeList[nIndex]);
                // The dialog shows the bus, interface, instrument name and connect state of that
                // entry.
                l_objPropertyDlg.SetBusType(l_objSelectedParameter.m_BusName);
                l_objPropertyDlg.SetInterfaceName(l_objSelectedParameter.m_strInterface);
                l_objPropertyDlg.SetInstrumentName(l_objSelectedParameter.m_strInstrName);
                l_objPropertyDlg.SetConnectStatus(l_objSelectedParameter.m_bConnected);
                l_objPropertyDlg.ShowDialog();
                Application.DoEvents();
            }
            catch
            {
            }
        }
        private void m_LabelLocalFolders_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// ScopeAcquistion_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScopeAcquistion_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Runs while the form closes; the handler never cancels the close, and failures
                // are swallowed.
                ArbRegistry l_Reg = new ArbRegistry();
                int l_iValue = 0;
                // The selected folder path is saved under ScopeAcquisition/PCPath when the dialog
                // closes. Without a selection the catch skips the write.
                string l_strPCPath = m_objLocalDirTreeView.SelectedNode.FullPath;
                if (l_strPCPath == "")
                {
                    l_strPCPath = @"C:\";
                }
                l_Reg.WriteRegistry(l_iValue, "ScopeAcquisition", "PCPath", l_strPCPath);        
            }
            catch
            {
            }

        }

        /// <summary>
        /// Status2_Paint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Status2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// btnHelp_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // The clicked button serves as the parent control for the help window; the topic is
            // the one the toolbar Help item opens.
            Help.ShowHelp((Control)sender, "ArbExpress.chm", "/Dialog_Box/Import_from_Oscilloscope_Dialog_Box.htm");
        }

        private void m_objLocalFilesListView_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
            // Nothing happens without a selected item.
            if (m_objLocalFilesListView.SelectedIndices.Count < 1)
            {
                return;
            }
            // Only the first selected item is used.
            ListViewItem l_objSelItem = m_objLocalFilesListView.SelectedItems[0];
            string l_sSelectedItem = l_objSelItem.Text;
            // Only folder entries (image 0) can be opened by double-click. The matching child node
            // is then selected in the folder tree, which refills the list.
            if(l_objSelItem.ImageIndex != 0)
		    {
                return;
            }
                this.Cursor = Cursors.WaitCursor;
                // Cleared now; if no matching node is found, the list stays empty until another
                // folder is selected.
                m_objLocalFilesListView.Items.Clear();
                TreeNode l_objSelectedTreeNode = m_objLocalDirTreeView.SelectedNode;
                // The drive nodes hold a root such as "C:\" or "/", which FullPath would join again
                // with the tree's path separator, so paths are built from the node texts.
                DirectoryInfo l_objDirectory = new DirectoryInfo(GetPathFromNode(l_objSelectedTreeNode));
                TreeNode l_objCurNode = null;
                // The folder is expanded (its subfolders refilled) before one is selected: selecting
                // under a collapsed node expands it, and BeforeExpand would clear the node selected.
                l_objSelectedTreeNode.Expand();
                // Children are matched by text in tree order, case-sensitively against the list
                // item's text.
                l_objCurNode = l_objSelectedTreeNode.FirstNode;
                if (l_objCurNode == null)
                    return;

                while (l_objCurNode.Text != l_sSelectedItem)
                {
                    l_objCurNode = l_objCurNode.NextNode;
                }
                if (l_objCurNode == null)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                m_objLocalDirTreeView.SelectedNode = l_objCurNode;
                this.Cursor = Cursors.Default;
            }
            catch
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// SetConnectedScope -Setting Connected scope
        /// </summary>
        /// <param name="Scope"></param>
        private void SetConnectedScope(ref ScopeVisa Scope)
        {
            try
            {
                int l_nCount = TdsScopeList.Count;
                for (int i = 0; i < l_nCount; i++)
                {
                    // The first entry in the list marked connected becomes the scope in use.
                    // TdsScope stays null when none is connected, and callers then fail inside
                    // their own catch blocks.
                    if (((CONNECTEDTDS_DETAILS)(TdsScopeList[i])).m_bConnected)
                    {
                        Scope = ((CONNECTEDTDS_DETAILS)(TdsScopeList[i])).Scope;
                        break;
                    }
                }
            }
            catch
            {
                // On an exception, such as TdsScopeList being null, the scope is cleared to null.
                Scope = null;
            }
        }

        /// <summary>
        /// Explicit implementation, reached through an IDisposable reference; it goes through the
        /// same Dispose(bool) override with disposing true.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
        }

        private void mnHiRes_Click(object sender, EventArgs e)
        {
            // Same steps as Sample, with HIRES, but a null TdsScope is first looked up from the
            // list.
            string l_strAcqMode = "HIRES";
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    TdsScope.SetAcqMode(l_strAcqMode);
                    TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
                    UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
                    TdsScope.SetMode("RUN");
                }
            }
            catch
            {
            }
        }

        private void mnEnvelope_Click(object sender, EventArgs e)
        {
            // Same steps as HiRes, with ENVELOPE.
            string l_strAcqMode = "ENVELOPE";
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                if (!TdsScope.IsConnected())
                    return;
                else
                {
                    TdsScope.SetAcqMode(l_strAcqMode);
                    TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
                    UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
                    TdsScope.SetMode("RUN");
                }
            }
            catch
            {
            }
        }

        private void mnAcqMode_Popup(object sender, EventArgs e)
        {
            long l_nModelNum = 0;
            try
            {
                if (TdsScope == null)
                {
                    SetConnectedScope(ref TdsScope);
                }
                // Example: model number 3000 is below 4000 and loses HiRes; 4500 keeps it; 6000
                // falls between 5000 and 8000 and loses it; 8000 keeps it.
                l_nModelNum = TdsScope.nModelNum;
                // HiRes is removed from the acquisition-mode submenu for model numbers below 4000
                // and for those between 5000 and 8000, exclusive.
                if (l_nModelNum < 4000)
                {
                    // Removal lasts for the dialog's lifetime: nothing in this class adds mnHiRes
                    // back, so connecting a higher model later does not restore it.
                    mnAcqMode.MenuItems.Remove(mnHiRes);
                }
                else if (l_nModelNum > 5000 && l_nModelNum < 8000)
                {

                    mnAcqMode.MenuItems.Remove(mnHiRes);
                }
            }
            catch
            {
                // Do nothing.
            }
        }

        private void CatchNewResourceEvent(object sender, ScanResources.NewResourceArgs e)
        {
            // Called for each NewResourceEvent the scanner raises; it records progress and toggles
            // the Refresh button.
            m_CurrentResource = e.CurrentIndex;
            m_nTotalResources = (uint)e.TotalCount;
            if (m_nTotalResources == 0)
            {
                MessageBox.Show("1410:No resources are found.\nRefresh TekVisa Resource manager and click on Refresh button again","Import from Oscilloscope");
            }
            // Refresh is re-enabled only after the last resource has been reported. No resources
            // at all shows a message and also re-enables it, because 0 equals the starting index.
            if (m_nTotalResources == m_CurrentResource)
            {
                // Example: a total of 3 with current index 1 keeps Refresh disabled; the event
                // with index 3 enables it.
                dotNetBarMgr1.Bars["bar1"].Items["tb_Refresh"].Enabled = true;
            }
            else
            {
                dotNetBarMgr1.Bars["bar1"].Items["tb_Refresh"].Enabled = false;
            }

        }

        private void contextMenu1_Popup(object sender, EventArgs e)
        {            
            long l_nRecordLength = 0;
            if (TdsScope == null)
            {
                SetConnectedScope(ref TdsScope);
            }
            
            // Recreates the submenu if a disconnect removed it; the new one is empty until the
            // fill below.
            if (!CheckRecLenMenu())
            {
                CreateRecLenMenu();
            }
            // The first popup after a connect fills the submenu from the lengths the scope reports
            // and checks the current one. Later popups only move the check mark.
            if (m_bFirstTime )
            {
                m_bFirstTime = false;
                ArrayList l_alRecLength;
                // The scope returns the selectable lengths as strings, which become the item
                // texts.
                TdsScope.GetRecLengthList(out l_alRecLength);
                int nRecLenCount = l_alRecLength.Count;
                // Cleared so a refill after a reconnect does not append to earlier items.
                mnRecLen.MenuItems.Clear();
                for (int i = 0; i < nRecLenCount; i++)
                {
                    // Each item uses l_listRecLen_Click, which sets the length from the item's
                    // text.
                    mnRecLen.MenuItems.Add((string)l_alRecLength[i],new EventHandler(l_listRecLen_Click));
                    l_nRecordLength = TdsScope.GetRecLength();
                    // String comparison: a current length of 10000 checks the item whose text is
                    // 10000.
                    if (l_nRecordLength.ToString() == mnRecLen.MenuItems[i].Text)
                    {
                        mnRecLen.MenuItems[i].Checked = true;
                    }
                }
            }                           
            else
            {
                int Iter = mnRecLen.MenuItems.Count;
                // Read once; then exactly the item matching it is checked and every other item is
                // cleared.
                l_nRecordLength = TdsScope.GetRecLength();
                
                for (int i = 0; i < Iter; i++)
                    {
                        if (l_nRecordLength.ToString() == mnRecLen.MenuItems[i].Text)
                        {
                            mnRecLen.MenuItems[i].Checked = true;
                        }
                        else
                        {
                            mnRecLen.MenuItems[i].Checked = false;
                        }
                    }
            }
            Application.DoEvents();

            return;
        }

        /// <summary>
        /// l_listRecLen_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void l_listRecLen_Click(object sender, EventArgs e)
        {
            string l_sRecLength = "";
            bool l_bCurRecLengthExists = false;
            // Parent of the current node, used at the end to refresh the status labels.
            TreeNode l_objParentNode = m_CurrentInstrTreeNode.Parent;
            if (TdsScope == null)
            {
                SetConnectedScope(ref TdsScope);
            }
            // sender is the clicked item of the mnRecLen submenu.
            MenuItem l_mnCurItem = (MenuItem)sender;
            // The scope may settle on a different length from the one requested; SetRecLength2
            // returns the length actually set.
            long l_nCurRecLength = TdsScope.SetRecLength2(Convert.ToInt64(l_mnCurItem.Text));
            l_sRecLength = l_nCurRecLength.ToString();
            
            // When the actual length differs and no menu item shows it, the clicked item is
            // relabelled with the actual length so the menu matches the scope.
            if (!l_sRecLength.Equals(l_mnCurItem.Text))
            {
                int l_nMenuItemCount = mnRecLen.MenuItems.Count;
                for (int i = 0; i < l_nMenuItemCount; i++)
                {
                    if(mnRecLen.MenuItems[i].Text.Equals(l_sRecLength))
                    {
                        l_bCurRecLengthExists = true;
                        break;
                    }
                    else if (l_nCurRecLength != 10000)
                    {
                        l_bCurRecLengthExists = false;
                    }
                    else if (l_nCurRecLength != 500)
                    {
                        l_bCurRecLengthExists = false;
                    }
                }
                if (!l_bCurRecLengthExists)
                {
                    // Example: clicking 2000 when the scope settles on 2500, with no item reading
                    // 2500, relabels the clicked item 2500.
                    l_mnCurItem.Text = l_nCurRecLength.ToString();
                }
            }
            UpdateScopeControls(l_objParentNode, m_CurrentInstrTreeNode.Text);
        }

        protected void menuItem1_Click_1(object sender, System.EventArgs e)
        {

        }

        private void menuItem_NewRecLen_Popup(object sender, EventArgs e)
        {
            
        }

        private void ScopeAcquistion_Activated(object sender, EventArgs e)
        {
            // Sets Visible to true each time the form is activated.
            Visible = true;
        }

        private void mnRecLen_Popup(object sender, EventArgs e)
        {
            
        }

        private void mnRecLen_Select(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Disposes the submenu and clears the field, so CheckRecLenMenu reports false until
        /// CreateRecLenMenu builds a new one.
        /// </summary>
        private void RemoveRecLenMenuItem()
        {
            mnRecLen.Dispose();
            mnRecLen = null;
        }

        /// <summary>
        /// True while mnRecLen exists.
        /// </summary>
        private bool CheckRecLenMenu()
        {
            bool result = true;
            // A null mnRecLen means the submenu was removed on disconnect.
            if (mnRecLen == null)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Builds an empty Record Length item and puts it back in contextMenu1; its items are added
        /// by contextMenu1_Popup.
        /// </summary>
        private void CreateRecLenMenu()
        {
            mnRecLen = new MenuItem();
            // Inserted at position 2, among the menu's items.
            contextMenu1.MenuItems.Add(2, mnRecLen);
            mnRecLen.Text = "Record Length";
        }
        #endregion
    }
}
