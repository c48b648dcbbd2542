/*
 * Moves waveform data between a local file list, an instrument's edit-memory label and its USER1
 * to USER4 memory labels by drag-and-drop and context menus. It also creates and deletes folders
 * on the instrument and sets the range of the phase spinner. Drag text carries three
 * comma-separated fields, and the drop targets act only when the third field is "Local" or
 * "Remote". A drop on a USER label goes through AFGDrgDrop, which writes the data to the
 * instrument, copies it into that memory, relabels the controls, selects the memory as the
 * channel's function and opens the channel. Form fields such as m_bLocalItemDrgFlag,
 * m_bLFLVCopyFlag, m_bEMEMFileCopyFlag_AFG3xxx and m_bAbortFlag carry state between the
 * mouse-down, copy and drop handlers. Most handlers catch every exception and only write a Trace
 * line.
 */
using System;
using System.Drawing;
using ArbConnect;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Threading;
using ElmeVel;

namespace WaveExpress
{
    public partial class FileConnectivity :System.Windows.Forms.Form, IMessageFilter
    {
        /// <summary>
        /// Static, so every instance of the form shares this one thread reference; it starts as
        /// null.
        /// </summary>
        public static System.Threading.Thread t = null;
        /// <summary>
        /// A TreeNode with one extra public flag, false until a caller sets it; the constructor
        /// only passes the display text on to TreeNode.
        /// </summary>
        public  class  DirectoryNode : TreeNode 
        {
            public  bool SubDirectoriesAdded;

   public  DirectoryNode(string text) : base(text) { }
        }

        /// <summary>
        /// Sets the phase spinner's maximum, minimum and step from the function name and
        /// operating-mode text. A range of (0, 0, 0) pins phase at zero, and (360, -360, 1) allows
        /// whole degrees either way. Any exception, such as a frequency that will not parse, is
        /// written to Trace and leaves the range as it was.
        /// </summary>
        private void SetAFGPhaseCtrlRange(string strFunction, string strOprtgMode)
        {
            string strOutputFreq = "";
            try
            {
                switch (strFunction)
                {
                    // For the user memories, the edit memory and the triangle, ramp and pulse
                    // shapes, phase is fixed only in continuous mode.
                    case "USER1":
                    case "USER2":
                    case "USER3":
                    case "USER4":
                    case "EDIT":
                    case "Triangle":
                    case "Ramp":
                    case "Pulse":
                        // This is an exact, case-sensitive match, so any other mode text,
                        // including an empty one, takes the ±360 branch.
                        if (strOprtgMode == "Continuous")
                        {
                            PhasedomainUpDown.SetMaxMinStep(0, 0, 0);
                        }
                        else // Burst/Gated/Triggered
                        {
                            PhasedomainUpDown.SetMaxMinStep(360, -360, 1);
                        }
                        break;
                    case "Sine":
                    case "Square":
                        if (strOprtgMode == "Continuous")
                        {
                            PhasedomainUpDown.SetMaxMinStep(360, -360, 1);
                        }
                        else // Burst/Gated/Triggered
                        {
                            // The out value is thrown away on the next line, which reads m_dbFreq
                            // instead, so this call has to run first for that field to be current.
                            SetFrequencyValue(OutputFrequencydomainUpDown.Text, out strOutputFreq);          // sets m_dbFreq
                            strOutputFreq = m_dbFreq.ToString();
                            // The limit is inclusive: at 100000 the ±360 range stays, and at
                            // 100001 phase is pinned to 0. The double goes to a string and back to
                            // a double, so a value that fails to parse ends in the catch.
                            if (System.Convert.ToDouble(strOutputFreq) <= 100000)
                                PhasedomainUpDown.SetMaxMinStep(360, -360, 1);  // sine, square
                            else
                                PhasedomainUpDown.SetMaxMinStep(0, 0, 0);
                        }
                        break;
                    // Any other function name leaves the spinner's current range untouched.
                    default:
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in SetAFGPhaseOutputFreqCtrlRange()");
            }
        }

        /// <summary>
        /// Shows the create-folder dialog, which is given this form, and on OK creates a folder
        /// named by m_sNewFolderName under the current remote path. The remote views are refreshed
        /// even when the dialog is cancelled. Any exception is swallowed with no trace.
        /// </summary>
        private void mnu_RemoteList_CreateFolder_Click(object sender, System.EventArgs e)
        {
            try
            {
                CreateFolderDlg objFolderDlg = new CreateFolderDlg(this);
                DialogResult Result =  objFolderDlg.ShowDialog();
                if (Result == DialogResult.OK)
                {
                    string strPath;
                    // ModifyRFilePath turns the current remote path into a prefix: empty at the
                    // root names, or the path ending in "/".
                    strPath = ModifyRFilePath(m_strRFilePath);
                    m_ObjInstr.CreateFolder(strPath, m_sNewFolderName);
                }
                UpdateRemoteViews();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Turns a remote path into a prefix for a child name. "MAIN" and "FLOPPY" become "" so
        /// that a child sits at the root. Any other path loses its trailing NUL characters and
        /// gains "/", so "WAVES\0\0" becomes "WAVES/". A null input throws inside the try and comes
        /// back as null.
        /// </summary>
        private string ModifyRFilePath(string p_sPath)
        {
            try
            {
                // Only the exact bare names match; "MAIN/" or "main" take the else branch and gain
                // a slash.
                if (p_sPath.CompareTo("MAIN") == 0 || p_sPath.CompareTo("FLOPPY") == 0)
                {
                    p_sPath = "";
                }
                else
                {
                    p_sPath = p_sPath.TrimEnd(new char[]
				    {
					    '\0'
				    });
                    p_sPath += "/";
                }
            }
            catch
            {
            }
            return p_sPath;
        }

        /// <summary>
        /// Deletes the selected remote item. A file is deleted at once. A folder is first made the
        /// current directory so that GetFileList lists its contents; it is deleted only if that
        /// list is empty. The path shapes depend on the series number that CheckAWGSeries returns.
        /// For any series value other than 2, 7 or 8, no path is built and bGoNxt stays false.
        /// </summary>
        private void mnu_RemoteList_DeleteFolder_Click(object sender, System.EventArgs e)
        {
            // Starts as the failure code, so only a zero return from SetHeader2000 lets the
            // series-2 branch go on.
            uint status = m_nFail;
            string strFolderPath = "", strMSIS = "", strFolderPath2 = "", strWFMPath = "";
            bool bGoNxt = false;
            try
            {
                switch (m_ObjInstr.CheckAWGSeries())
                {
                    case 7:
                    case 8:
                        // A tag of 0 marks a folder; any other tag is treated as a file.
                        if (GetRFLVSelectedItemTag() == 0)  // folder
                        {
                            strFolderPath = ModifyRFilePath(m_strRFilePath);
                            strMSIS = m_ObjInstr.GetDefaultMSIS();
                            strFolderPath += m_strRemoteSelectedItem;
                            strFolderPath2 = strFolderPath;
                            strMSIS     = FormatMSISNameStrh(strMSIS);
                            // For example, with a formatted storage name M, a prefix "WAVES/" and
                            // a selection "SUB", strFolderPath2 becomes "WAVES/SUB" and
                            // strFolderPath becomes "M/WAVES/SUB".
                            strFolderPath = strMSIS + "/" + strFolderPath;
                            // Entering the folder is what makes the GetFileList call below list
                            // the folder's contents rather than its parent's.
                            m_ObjInstr.ChDir(strFolderPath);
                        }
                        else               // file 
                        {
                            bGoNxt = true;
                            strFolderPath2 = m_strRemoteSelectedItem;
                        }
                        break;
                    case 2:
                        strMSIS = m_ObjInstr.GetDefaultMSIS();
                        strMSIS = FormatMSISNameStrh(strMSIS);
                        strFolderPath = strMSIS + "\\" + m_strRemoteSelectedItem;
                        strFolderPath2 = m_strRemoteSelectedItem;
                        // A nonzero status shows the error and returns before any directory
                        // change, delete or view refresh.
                        status = m_ObjInstr.SetHeader2000(1);
                        if (status != 0)
                        {
                            MessageBox.Show("1602 : Error getting instrument's file list ,folder list", "AWG/AFG File Transfer and Control");
                            return;
                        }
                        // The default-directory reply is stripped of quotes and newlines, then
                        // joined directly after the storage name with no separator added here.
                        m_ObjInstr.GetDiskDefaultDirectory_AWG2K(ref strWFMPath);
                        strWFMPath = ExtractDriveName(strWFMPath);
                        if (GetRFLVSelectedItemTag() == 0)  // Folder
                            m_ObjInstr.ChDir(strMSIS + strWFMPath + m_strRemoteSelectedItem);
                        else
                            bGoNxt = true;
                        break;
                }

                // Files skip the listing and emptiness check and are deleted by storage name and
                // item name.
                if (bGoNxt)
                {
                    m_ObjInstr.DeleteFile(strMSIS, strFolderPath2);
                }

                else
                {
                    // Lists the directory entered above, which fills m_catlogAList.
                    m_ObjInstr.GetFileList(m_ObjInstr.m_strInstrName);

                    // One or more entries in the folder blocks the delete and shows a message
                    // instead.
                    if (m_ObjInstr.m_catlogAList.Count > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Folder is not empty, cannot delete the folder");
                    }
                    else
                    {
                        if (m_ObjInstr.CheckAWGSeries() == 2)
                            m_ObjInstr.ChDir(strMSIS + strWFMPath);  // To overcome, can not delete current dir
                        m_ObjInstr.DeleteFolder(strFolderPath2, strMSIS);
                    }
                }
                // Refreshes after a delete or after the non-empty message, but not after the early
                // return on a header failure.
                UpdateRemoteViews();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes double quotes and newlines from both ends of the reply only; quotes inside the
        /// string stay. For example, "\"X:\"\n" becomes X:. A null input throws inside the try, and
        /// "" is returned.
        /// </summary>
        private string ExtractDriveName(string p_sMSIS)
        {
            string strMSISVal = "";

            try
            {
                strMSISVal = (p_sMSIS.Trim(new char[] { '"', '\n' })); //should not contain '"'
            }
            catch
            {
            }

            return strMSISVal;
        }

        /// <summary>
        /// Re-applies the phase limits when the operating mode changes, choosing the range method
        /// by series number. Other series values and a missing instrument change nothing.
        /// </summary>
        private void OprtgModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ObjInstr == null) return;
                int nAWGSeries = m_ObjInstr.CheckAWGSeries_NEW(); 

                switch (nAWGSeries)
                {
                    case 2 :    // AFG3xxx
                        SetAFGPhaseCtrlRange(FunctionComboBox.Text, OprtgModeComboBox.Text);
                        break;
                    case 3 :    // AFG3xxx_VER2
                        SetAFG3XXXPhaseCtrlRange(FunctionComboBox.Text, OprtgModeComboBox.Text);
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in OprtgModeComboBox_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Accepts only drag text whose third field is "Local": it copies the local selection, then
        /// pastes it into the edit memory. If GetData returns no text, ToString throws, and the
        /// catch resets the cursor and closes any transfer dialog.
        /// </summary>
        private void m_LabelAFGEMEMFile_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (m_ObjInstr == null) return;
                string strLFileName = e.Data.GetData(DataFormats.Text).ToString();
                string[] sStrings = strLFileName.Split(new char[] { ',' });
                
                if ((sStrings.Length == 3) && (sStrings[2] == "Local"))
                {
                    ListViewCopy();
                    AFGEditMemTxtBoxPaste();
                }
            }
            catch
            {
                Trace.WriteLine("FileConnectivity Exception in m_LabelAFGEMEMFile_AFG3xxx_DragDrop()");
                Cursor = Cursors.Default;
                CloseFileTransferDlg();
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Accepts any drop that offers text; the text is checked only when the drop happens.
        /// </summary>
        private void m_LabelAFGEMEMFile_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.All;
                }
                else
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGEMEMFile_AFG3xxx_DragEnter exception");
            }
        }

        /// <summary>
        /// Each USERn drop handler differs only in the memory name it passes to AFGDrgDrop.
        /// </summary>
        private void m_LabelAFGUSER1File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                AFGDrgDrop(e, "USER1");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_DragDrop exception");
            }
        }

        private void m_LabelAFGUSER1File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {

            // Any text-format drop is allowed; the three-field check happens later, in AFGDrgDrop.
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.All;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        private void m_LabelAFGUSER2File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                AFGDrgDrop(e, "USER2");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_DragDrop exception");
            }
        }

        private void m_LabelAFGUSER2File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.All;
                }
                else
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_AFG3xxx_DragEnter exception");
            }
        }

        /// <summary>
        /// Enables the frequency spinner only for series 3: it is disabled when the mode reply is
        /// exactly "SWE" or the function reply starts with "DC" or "PRN". For other series the
        /// instrument is still queried, but the control is left as it is.
        /// </summary>
        private void EnableFrequency()
        {
            string  strOperatingmode = "", strFunction = "";
            short nCh;
            int nAWGSeries;
            
            nCh = GetChannelSelected();
            nAWGSeries = m_ObjInstr.CheckAWGSeries_NEW();
            // The mode and function are read back from the instrument for the selected channel,
            // not taken from the combo boxes.
            m_ObjInstr.GetAFGOperatingMode(nCh, ref strOperatingmode);
            m_ObjInstr.GetAFGFunction(nCh , ref strFunction);
            if (nAWGSeries == 3)
            {
                if (strOperatingmode.Equals("SWE") || strFunction.StartsWith("DC") || strFunction.StartsWith("PRN")) OutputFrequencydomainUpDown.Enabled = false;
                else OutputFrequencydomainUpDown.Enabled = true;
            }
        }

        private void m_LabelAFGUSER3File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                AFGDrgDrop(e, "USER3");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_AFG3xxx_DragDrop exception");
            }
        }

        private void m_LabelAFGUSER3File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.All;
                }
                else
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_AFG3xxx_DragEnter exception");
            }
        }

        private void m_LabelAFGUSER4File_AFG3xxx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                AFGDrgDrop(e, "USER4");
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER4File_AFG3xxx_DragDrop exception");
            }
        }

        /// <summary>
        /// Fills a user memory from one of two sources. If m_bLocalItemDrgFlag is set, the local
        /// file is loaded and written to the instrument. If not, the drop is taken as coming from
        /// the edit memory, and its size is queried. Both paths show a progress dialog, check the
        /// abort flag and call WriteToAFG_USER. They then relabel the controls, select the memory
        /// as the function of the selected channel and open that channel. Each No answer or failed
        /// step returns early, and the returns inside the try skip the cursor reset at the end.
        /// </summary>
        private void AFGDrgDrop(System.Windows.Forms.DragEventArgs e, string p_sUSERMem)
        {
            // Starts as the failure code until an instrument call returns its own status.
            uint nStatus = m_nFail;
            bool status = false;
            bool bFileWritten = false;
            string strMemFileName = "";
            try
            {
                // A missing instrument or an empty memory name ends the drop before the data is
                // read.
                if (m_ObjInstr == null || p_sUSERMem == "") return;
                string strDragData = e.Data.GetData(DataFormats.Text).ToString();
                short nCh;
                DialogResult Result;

                if (m_bLocalItemDrgFlag)
                {
                    // The flag is cleared at once, even if this drop is refused, so the next drop
                    // from the edit-memory label is not taken as a local one.
                    m_bLocalItemDrgFlag = false;
                    string[] sStrings = strDragData.Split(new char[] { ',' });
                    // Drag text is expected as three comma-separated fields with the third naming
                    // the source. Any other shape, or a source other than "Local", writes nothing.
                    if ((sStrings.Length == 3) && (sStrings[2] == "Local"))
                    {
                        ListViewCopy();
                        // The write goes ahead only if m_bLFLVCopyFlag is set after ListViewCopy.
                        // If not, the cursor is left as VSplit.
                        if (m_bLFLVCopyFlag)
                        {
                            if (m_strLFileName == "" || m_strLFilePath == "") return;
                            Result = MessageBox.Show("1624 : Are you sure you want to overwrite " + p_sUSERMem + " with " + m_strLFileName + "?",
                                "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (Result == DialogResult.No) return;

                            Cursor = Cursors.WaitCursor;
                            // Loads the local file into the instrument object. The progress
                            // maximum below is read from m_nTotalFileDataPoints after this call.
                            nStatus = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
                            if (nStatus != 0)
                            {
                                MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                                Cursor = Cursors.Default;
                                return;
                            }
                            if (m_strLFileName == "") return;
                            strMemFileName = m_strLFileName;

                            m_objFileTransferDlg = new FileTransferStatus();
                            m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                            m_objFileTransferDlg.SetMin(0);
                            // The maximum is twice the point count: 4000 points gives 8000. The
                            // product is computed as a long and cast to int.
                            m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints * 2L));
                            m_objFileTransferDlg.Show();
                            // Lets the dialog paint before the blocking instrument calls that
                            // follow.
                            Application.DoEvents();

                            // Channel 1 is closed before the write whatever channel is selected;
                            // its result is replaced before anyone reads it.
                            status = m_ObjInstr.CloseChannel(1);
                            nStatus = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);
                            if (nStatus != 0)
                            {
                                MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                                Cursor = Cursors.Default;
                                m_objFileTransferDlg.Close();
                                m_objFileTransferDlg.Dispose();
                                return;
                            }
                            // Marks the local path, so the edit-memory label takes the local file
                            // name after the memory write.
                            bFileWritten = true;
                        }
                        else
                        {
                            Cursor = Cursors.VSplit;
                            return;
                        }
                    }
                    else return;
                }
                else
                {
                    // Edit-memory path: no file is written; the data already in edit memory is
                    // copied into the user memory.
                    string strEMEMSize = "";
                    Result = MessageBox.Show("1623 : Are you sure you want to overwrite " + p_sUSERMem + " with EMEMFile?",
                        "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (Result == DialogResult.No) return;

                    Cursor = Cursors.WaitCursor;
                    status = m_ObjInstr.GetAFG_EMEMSize(ref strEMEMSize);
                    // A false size query ends the drop before any dialog is created.
                    if (!status) return;
                    // Convert.ToInt32 throws on a non-numeric size reply. The catch then closes the
                    // transfer dialog only if one exists.
                    int nEMEMSize = Convert.ToInt32(strEMEMSize);

                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    // For example, a size reply of "16384" gives a progress maximum of 32768.
                    m_objFileTransferDlg.SetMax(nEMEMSize * 2);
                    m_objFileTransferDlg.Show();
                    Application.DoEvents();
                    // On this path both the user-memory label and the edit-memory label get the
                    // literal text "EMEMFile".
                    strMemFileName = "EMEMFile";
                }

                // If the abort flag is already set, it is cleared and nothing is copied into the
                // user memory.
                if (m_bAbortFlag)
                {
                    Cursor = Cursors.Default;
                    m_bAbortFlag = false;
                    return;
                }

                // The progress dialog is closed and disposed whether the copy succeeds or fails;
                // only then is the status checked.
                nStatus = m_ObjInstr.WriteToAFG_USER(p_sUSERMem);
                Cursor = Cursors.Default;
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
                if (nStatus != 0)
                {
                    MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                    return;
                }

                // UpdateAFGMemTxtBox below sets the same label again with strMemFileName, which on
                // this path is the same name.
                if (bFileWritten && m_strLFileName != "")
                {
                    m_LabelAFGEMEMFile_AFG3xxx.Text = m_strLFileName;
                }
                UpdateAFGMemTxtBox(p_sUSERMem, strMemFileName);

                // The memory becomes the function of the currently selected channel. If that
                // fails, the channel is not opened and the checkbox keeps its state; otherwise the
                // checkbox shows whether opening succeeded.
                nCh = GetChannelSelected();
                status = m_ObjInstr.SetAFGFunction(nCh, p_sUSERMem);
                if (!status) return;
                status = m_ObjInstr.OpenChannel(nCh);
                if (!status) AFGOnOffCheckBox.Checked = false;
                else AFGOnOffCheckBox.Checked = true;
            }
            catch
            {
                Trace.WriteLine("FileConnectivity Exception in m_LabelAFGUSER4File_AFG3xxx_DragDrop()");
                Cursor = Cursors.Default;
                CloseFileTransferDlg();
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows a file name on the memory labels. The name is upper-cased first, so "user2"
        /// matches USER2. Each USERn case sets both that memory's label and the edit-memory label;
        /// "EMEM" sets only the edit-memory label. Any other name changes nothing, and a null
        /// argument returns at once.
        /// </summary>
        private void UpdateAFGMemTxtBox(string p_sUSERMem,string p_strLFileName)
        {
            try
            {
                if (p_sUSERMem == null || p_strLFileName == null) return;
                switch (p_sUSERMem.ToUpper())
                {
                    case ("EMEM") :
                        m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName; 
                        break;
                    case ("USER1") :
                        m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName; 
                        m_LabelAFGUSER1File_AFG3xxx.Text = p_strLFileName;
                        break;
                    case ("USER2"):
                        m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName;
                        m_LabelAFGUSER2File_AFG3xxx.Text = p_strLFileName;
                        break;
                    case ("USER3"):
                        m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName;
                        m_LabelAFGUSER3File_AFG3xxx.Text = p_strLFileName;
                        break;
                    case ("USER4"):
                        m_LabelAFGEMEMFile_AFG3xxx.Text = p_strLFileName;
                        m_LabelAFGUSER4File_AFG3xxx.Text = p_strLFileName;
                        break;
                }
            }
            catch
            {
            }
        }
        private void m_LabelAFGUSER4File_AFG3xxx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {

            try
            {

                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.All;
                }
                else
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER4File_AFG3xxx_DragEnter exception");
            }
        }

        /// <summary>
        /// A right click shows the edit-memory context menu. Paste is enabled only when
        /// m_bLFLVCopyFlag is set, and Copy depends on the series when an instrument exists; with
        /// no instrument, Copy keeps its last state. Any other button selects the label text and
        /// starts a drag with that plain text. Because m_bLocalItemDrgFlag is not set by this drag,
        /// a drop on a USER label takes the edit-memory path.
        /// </summary>
        private void m_LabelAFGEMEMFile_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int nDeviceType = 5;
            
            try
            {
                Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    if (m_bLFLVCopyFlag)
                    {
                        m_EMEMCtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_EMEMCtxPaste.Enabled = false;
                    }
                    if (m_ObjInstr != null)
                    {
                        nDeviceType = m_ObjInstr.CheckAWGSeries_NEW();
                        if (nDeviceType == 2)
                        {
                            m_EMEMCtxCopy.Enabled = false;  // AFG3xxx doesn't need the copy menu 
                        }
                        else
                        {
                            m_EMEMCtxCopy.Enabled = true;   // AFG3xxx_VER2 requires the copy menu
                        }
                    }
                    EMEMContxtMenu.Show(m_LabelAFGEMEMFile_AFG3xxx, new Point(e.X, e.Y));
                }
                else
                {
                    m_LabelAFGEMEMFile_AFG3xxx.SelectAll();
                    // DoDragDrop blocks until the drop finishes or is cancelled.
                    m_LabelAFGEMEMFile_AFG3xxx.DoDragDrop(m_LabelAFGEMEMFile_AFG3xxx.SelectedText, DragDropEffects.Copy | DragDropEffects.Move); //drag event will begin here.
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGEMEMFile_AFG3xxx_MouseDown exception");
            }
           }
        /// <summary>
        /// Paste is enabled if either a local copy or an edit-memory copy is pending. Unlike the
        /// edit-memory label, a left click here only selects the text and starts no drag. The USER2
        /// to USER4 handlers below follow the same pattern.
        /// </summary>
        private void m_LabelAFGUSER1File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    if (m_bLFLVCopyFlag || m_bEMEMFileCopyFlag_AFG3xxx)
                    {
                        m_User1CtxPaste.Enabled = true;
                    }
                    else
                    {
                         m_User1CtxPaste.Enabled = false;
                    }
                    User1CtxMenu.Show(m_LabelAFGUSER1File_AFG3xxx, new Point(e.X, e.Y));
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

        private void m_LabelAFGUSER2File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    if (m_bLFLVCopyFlag || m_bEMEMFileCopyFlag_AFG3xxx)
                    {
                        m_User2CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User2CtxPaste.Enabled = false;
                    }
                    User2CtxMenu.Show(m_LabelAFGUSER2File_AFG3xxx, new Point(e.X, e.Y));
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

        private void m_LabelAFGUSER3File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            try
            {
                Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    if (m_bLFLVCopyFlag || m_bEMEMFileCopyFlag_AFG3xxx)
                    {
                        m_User3CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User3CtxPaste.Enabled = false;
                    }
                    User3CtxMenu.Show(m_LabelAFGUSER3File_AFG3xxx, new Point(e.X, e.Y));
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

        private void m_LabelAFGUSER4File_AFG3xxx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            try
            {
                Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    if (m_bLFLVCopyFlag || m_bEMEMFileCopyFlag_AFG3xxx)
                    {
                        m_User4CtxPaste.Enabled = true;
                    }
                    else
                    {
                        m_User4CtxPaste.Enabled = false;
                    }
                    User4CtxMenu.Show(m_LabelAFGUSER4File_AFG3xxx, new Point(e.X, e.Y));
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
        /// Records a pending edit-memory copy, which enables Paste on the USER menus at their next
        /// right click, and enables the local list's paste item.
        /// </summary>
        private void m_EMEMCtxCopy_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_bEMEMFileCopyFlag_AFG3xxx = true;
                m_LocalListVPastectxmenu.Enabled = true;
            }
            catch
            {
                Trace.WriteLine("m_EMEMCtxCopy_Click exception");
            }
        }

        /// <summary>
        /// Any exception from LoadFileinAWG is written to Trace instead of reaching the form.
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
        /// When selected an item in the remote view its added in the text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objRemoteListView_Click(object sender, System.EventArgs e)
        {
            string sFileName = "";
            // A placeholder that the selected item replaces; with nothing selected it is not used.
            ListViewItem lvItem = new ListViewItem("item1", 0);
            int indexcount = 0;
            try
            {

                indexcount = m_objRemoteListView.SelectedIndices.Count;
                if (indexcount > 0)
                {
                    lvItem = m_objRemoteListView.SelectedItems[0];
                    sFileName = m_objRemoteListView.SelectedItems[0].Text;
                    // Only items whose tag is 1 fill the text box. A null or non-int Tag makes the
                    // cast throw, which is written to Trace.
                    if (sFileName != "" && (int)lvItem.Tag == 1)
                    {
                        LoadFileTextBox.Text = sFileName;
                    }
                }

            }
            catch
            {
                Trace.WriteLine("m_objRemoteListView_Click exception Fileconnectivity");
            }
        }

        /// <summary>
        /// Only remote items are taken: for drag text "A,B,Remote" the text box becomes "A". Text
        /// in any other shape is ignored.
        /// </summary>
        private void LoadFileTextBox_DragDrop_1(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                string strLFileName = e.Data.GetData(DataFormats.Text).ToString();
                string[] sStrings = strLFileName.Split(new char[] { ',' });

                if ((sStrings.Length == 3) && (sStrings[2] == "Remote"))
                {
                    LoadFileTextBox.Text = sStrings[0];
                }
                else
                {
                    return;
                }
            }
            catch
            {
                Trace.WriteLine("FileConnectivity Exception in LoadFileTextBox_DragDrop()");
            }
        }

        /// <summary>
        /// Unlike the label targets, this one checks the content at drag-enter time, so the Copy
        /// effect is shown only for three-field text from the remote list; all other drags get
        /// None.
        /// </summary>
        private void LoadFileTextBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    string strMsg = e.Data.GetData(DataFormats.Text).ToString();
                    string[] sStrings = strMsg.Split(new char[] { ',' });

                    if ((sStrings.Length == 3) && (sStrings[2] == "Remote"))
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                        return;
                    }
                }
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
            catch
            {
                Trace.WriteLine("FileConnectivity Exception in LoadFileTextBox_DragEnter()");
            }
        }

        /// <summary>
        /// Has the same signature as FTUpdateCursorMethod, so that method can be wrapped in this
        /// delegate.
        /// </summary>
        public delegate void FTUpdateCursor(bool p_bVal);
        /// <summary>
        /// True sets the wait cursor and false the default cursor; any exception is swallowed.
        /// </summary>
        private void FTUpdateCursorMethod(bool p_bWait)
        {
            try
            {
                if (p_bWait)
                    this.Cursor = Cursors.WaitCursor;
                else
                    this.Cursor = Cursors.Default;  // the menus and Apply wait for Default, which Mono tells from Arrow
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clears the previous error first, then shows the message from SetPhaseValue if the new
        /// text is rejected. m_sErrorMsg is a field shared with other validators through the out
        /// argument.
        /// </summary>
        private void PhasedomainUpDown_TextChanged(object sender, EventArgs e)
        {
            try
            {
                errorProvider1.SetError(PhasedomainUpDown, "");
                if (!SetPhaseValue(PhasedomainUpDown.Text, out m_sErrorMsg))
                {
                    errorProvider1.SetError(PhasedomainUpDown, m_sErrorMsg);
                }
            }
            catch
            {
                Trace.WriteLine("Exception in PhasedomainUpDown_TextChanged");
            }
        }

        private void PhasedomainUpDown_SelectedItemChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pairs a resource string with the instrument object opened on it.
        /// </summary>
        private struct CONNECTED_INSTR_LIST
        {
            public string   InterfaceString;  // Resourcestring
            public ArbConnect.ArbBase m_ObjInstrRef;
        }

        /// <summary>
        /// Both handles start at 0 and are static, so every instance of the form shares them.
        /// </summary>
        private static UInt32 m_nviAWGSession = 0, m_nDefaultRM = 0;
        /// <summary>
        /// To get the drive list 
        /// </summary>
        public class PlatformInvokeKernel32
        {
            /// <summary>
            /// These match the standard Win32 GetDriveType return codes for fixed, removable and
            /// CD-ROM drives.
            /// </summary>
            public const int DRIVE_FIXED = 3;
            public const int DRIVE_REMOVABLE = 2;
            public const int DRIVE_CDROM = 5;
            /// <summary>
            /// Calls the Win32 GetDriveType, which takes a root path such as "C:\\" and returns one
            /// of the codes above or another drive type. With CharSet.Auto, the wide-character
            /// entry point is used on NT-based Windows.
            /// </summary>
            [DllImport("KERNEL32", CharSet = CharSet.Auto)]
            public static extern int GetDriveType(string lpRootPathName);
        }
    }

    /// <summary>
    /// File-type and query codes are public static fields rather than constants, so any code can
    /// change them at run time. The two negative values mark unrecognised CSV and other files.
    /// </summary>
    public class Const
    {
        public static	 int	FILE_CSVWFM			 = 0;
        public static	 int	FILE_CSVPAT			 = 1;
        public static	 int	FILE_AWG500WFM		 = 2;
        public static	 int	FILE_AWG500PAT		 = 3;
        public static	 int	FILE_AWG400WFM		 = 4;
        public static	 int	FILE_AWG400PAT		 = 5;
        public static	 int	FILE_AWG2000WFM		 = 6;
        public static	 int	FILE_AWG3000WFM		 = 9;
        public static	 int	FILE_UNKNOWN_CSV	 = -1;
        public static	 int	FILE_UNKNOWN			 = -5;
    									    
        /// <summary>
        /// The query codes start at 102 and stay apart from the file-type codes above.
        /// </summary>
        public static int      QUERY_AWG500_WFMSIZE      = 102;
        public static	 int	QUERY_AWG500_PATSIZE	 = 103;
        public static	 int	QUERY_AWG400_PATSIZE	 = 104;
    }


}
