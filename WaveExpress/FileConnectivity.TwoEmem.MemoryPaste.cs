/*
 * Pastes waveform data into the instrument's edit memories (EMEM, EMEM1, EMEM2) and user memories
 * (User1 to User4). Form flags pick the source. m_bLFLVCopyFlag takes a local file, which is read
 * with ReadFileData2 and sent with WriteFile2. The two m_bEMEM*FileCopyFlag_AFG3xxx flags instead
 * copy edit memory through CopyEMEM_To_USER, after enter_ch is set. Each transfer shares
 * m_objFileTransferDlg as its progress dialog and m_bAbortFlag as its cancel signal, then sets the
 * channel function, reopens the output and refreshes the controls. Drag-enter handlers accept text
 * drops, and the EMEM size box tracks whether its text contains a K.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using System.IO;
using ArbConnect;
using PreviewComponent;
using DotNetBarIntf;
using System.Runtime.Remoting.Messaging;
using DisplayComponent;

namespace WaveExpress
{
    /// <summary>
    /// Summary description for FileConnectivity.
    /// Handles all the events generated while communicating to instument,
    /// key board shortcuts, drag and drop events to support file transfer between instrument and
    /// client machine and client machine and instrument.
    /// </summary>
    public partial class FileConnectivity : System.Windows.Forms.Form, IMessageFilter
    {
        /// <summary>
        /// Pastes into EMEM, or EMEM1 when has2EMEM is set. The flags are tested in a fixed order:
        /// local-file copy, then the EMEM1 copy, then the EMEM2 copy. When none is set, only the
        /// cursor changes. Every exception is caught and traced here, so the caller's catch block
        /// never runs for this method.
        /// </summary>
        private void AFGEditMemTxtBoxPaste()
        {
            // Starts as m_nFail so the status reads as failure until an instrument call replaces
            // it.
            uint nRetVal = m_nFail;
            bool blnRetVal = false;
            // The selected channel is used for the write, the function setting and the output, but
            // not for the channel-close step below.
            short ch = GetChannelSelected();
            // Queried once at the start; type 5 or 6 widens the progress range, and type 7
            // switches the function name to ARBB1.
            int componentType = m_ObjInstr.CheckAWGSeries_NEW();

            try
            {
                if (m_bLFLVCopyFlag == true)
                {
                    // The local drag flag is only cleared here, never read, so a pending drag
                    // state does not carry past this paste.
                    if (m_bLocalItemDrgFlag == true)
                    {
                        m_bLocalItemDrgFlag = false;
                    }
                    // With no local file name or path there is nothing to send, so this returns
                    // without a prompt or any instrument I/O.
                    if ((m_strLFileName == "") || (m_strLFilePath == ""))
                    {
                        return;
                    }

                    // has2EMEM only changes which memory name the prompt shows. Answering No
                    // returns before the cursor or instrument is touched.
                    if (has2EMEM == true)
                        {
                            DialogResult retVal1 = MessageBox.Show("1622 : Are you sure you want to overwrite EMEM1 with " + m_strLFileName + "?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (retVal1 == DialogResult.No)
                            {
                                return;
                            }
                        }
                        else
                        {
                            DialogResult retVal1 = MessageBox.Show("1622 : Are you sure you want to overwrite EMEM with " + m_strLFileName + "?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (retVal1 == DialogResult.No)
                            {
                                return;
                            }
                        }

                    this.Cursor = Cursors.WaitCursor;
                    // Loads the local file into the instrument object; a nonzero result is a
                    // failure. The progress range below reads m_nTotalFileDataPoints afterwards,
                    // so this read must come first.
                    nRetVal = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);

                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // A new dialog is made for each transfer and kept in a field so the click
                    // handler's catch can close it. Its cancel event is routed to SetCancelState.
                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    // Progress maximum is data points times the divider, e.g. 1000 points gives
                    // 2000, or 4000 for component types 5 and 6.
                    int divider = 2;
		 if ((componentType==5)||(componentType==6)) divider = 4;
                    m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*divider));
                    m_objFileTransferDlg.Show();
                    // Lets the dialog paint before the blocking write starts.
                    Application.DoEvents();
                    // Channel 1 output is closed before the write whatever channel is selected;
                    // the selected channel is only reopened further down.
                    short chTemp = 1;
                    blnRetVal = m_ObjInstr.CloseChannel(chTemp);
                    // Sends the loaded data to the remote path m_strRFilePath for the selected
                    // channel. On failure the dialog is closed and disposed before returning.
                    nRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName, ch, has2EMEM);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }

                    // The memory label is updated before the abort check, so a cancelled transfer
                    // still shows the new file name.
                    if (has2EMEM == true)
                    {
                             UpdateAFGMemTxtBox("EMEM1", m_strLFileName);
                    }
                    else
                    {
                   	     UpdateAFGMemTxtBox("EMEM", m_strLFileName);
                    }

                    // On abort this returns without setting the function or reopening the output.
                    // Clearing the flag keeps the next transfer from stopping at once.
                    if (m_bAbortFlag == true)
                    {
                        this.Cursor = Cursors.Default;
                        m_bAbortFlag = false;
                        return;
                    }
                    
                    this.Cursor = Cursors.Default;
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                    // With two edit memories, type 7 uses the function name ARBB1 and other types
                    // use EMEM1; with one edit memory the name is EMEM.
                    if (has2EMEM == true)
                    {
                        // If AWGS* then set the function
 			if (componentType == 7)
			{
                        	 blnRetVal = m_ObjInstr.SetAFGFunction(ch, "ARBB1");
                        } 
			else
			{
	                   	 blnRetVal = m_ObjInstr.SetAFGFunction(ch, "EMEM1");
                        }
                    }
                    else
                    {
                        blnRetVal = m_ObjInstr.SetAFGFunction(ch, "EMEM");
                	}
                   
                    // If the function cannot be set, this returns with the output still closed and
                    // the on/off checkbox unchanged.
                    if (blnRetVal == false)
                    {
                         return;
                    }
                    // The on/off checkbox mirrors whether the output could be reopened on the
                    // selected channel.
                    blnRetVal = m_ObjInstr.OpenChannel(ch);
                    if (blnRetVal == false)
                    {
                        AFGOnOffCheckBox.Checked = false;
                    }
                    else
                    {
                        AFGOnOffCheckBox.Checked = true;
                    }
                    UpdateControls(ch);
                }
                else if (m_bEMEM1FileCopyFlag_AFG3xxx == true)
                {
                    // enter_ch is read by CopyEMEM_To_USER for the write itself, so it must be set
                    // before the call; the second argument, 1, is the channel whose memory size is
                    // queried.
                    enter_ch = 1;
                    if(has2EMEM == true)
                    {
                        CopyEMEM_To_USER("EMEM1",1);
                    }
                    else
                    {
                        CopyEMEM_To_USER("EMEM",1);
                    }
                    UpdateControls(ch);
		 }
                else if (m_bEMEM2FileCopyFlag_AFG3xxx == true)
                {
                    // The EMEM2 copy flag always targets EMEM1, whatever has2EMEM is, using
                    // channel 2 as the source.
                    enter_ch = 2;
                    CopyEMEM_To_USER("EMEM1",2);
                    UpdateControls(ch);
		 }
                else
                {
                    // When no source flag is set, only the cursor changes; m_EMEMCtxPaste_Click
                    // then sets it back to Default after this returns.
                    this.Cursor = Cursors.VSplit;
                }
            }
            catch
            {
                Trace.WriteLine("AFGEditMemTxtBoxPaste exception in Fileconnectivity.cs");
            }
        }

        /// <summary>
        /// Context-menu paste for the EMEM/EMEM1 box; it does nothing until an instrument object
        /// exists.
        /// </summary>
        private void m_EMEMCtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }
                AFGEditMemTxtBoxPaste();
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_EMEMCtxPaste_Click");
                this.Cursor = Cursors.Default;
                // Closes and disposes the shared progress dialog from the last transfer, as the
                // paste may have left it open.
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
            }
            // Reached after a normal return from the paste or after the catch, so the cursor is
            // reset whether the paste ended early or not.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same flow as AFGEditMemTxtBoxPaste but aimed at EMEM2. Here channel 2 is closed and
        /// written, the progress range is always twice the point count, and the component type is
        /// queried only after the transfer.
        /// </summary>
        private void AFGEditMem2TxtBoxPaste()
        {
            uint nRetVal = m_nFail;
            bool blnRetVal = false;
            short ch = GetChannelSelected();
            try
            {
                if (m_bLFLVCopyFlag == true)
                {
                    if (m_bLocalItemDrgFlag == true)
                    {
                        m_bLocalItemDrgFlag = false;
                    }
                    if ((m_strLFileName == "") || (m_strLFilePath == ""))
                    {
                        return;
                    }
                    // The prompt always names EMEM2; has2EMEM is not consulted here.
                    DialogResult retVal1 = MessageBox.Show("1622 : Are you sure you want to overwrite EMEM2 with " + m_strLFileName + "?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (retVal1 == DialogResult.No)
                    { 
                        return;
                    }
                    this.Cursor = Cursors.WaitCursor;
                    nRetVal = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);

                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    // No divider here: 1000 points always gives a maximum of 2000.
                    m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints * 2));
                    m_objFileTransferDlg.Show();
                    Application.DoEvents();
                    // chTemp 2 is both the channel closed and the channel passed to WriteFile2,
                    // while the function and output below use the selected channel.
                    short chTemp = 2;
                    blnRetVal = m_ObjInstr.CloseChannel(chTemp);
                    nRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName, chTemp, has2EMEM);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }

                    // As with EMEM1, the label changes before the abort check.
                    UpdateAFGMemTxtBox("EMEM2", m_strLFileName);

                    if (m_bAbortFlag == true)
                    {
                        this.Cursor = Cursors.Default;
                        m_bAbortFlag = false;
                        return;
                    }
                     
                    this.Cursor = Cursors.Default;
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                    // Only type 7 maps to ARBB2; every other type uses EMEM2.
                    int componentType = m_ObjInstr.CheckAWGSeries_NEW();

                        if(componentType == 7)
                        {
                            blnRetVal=m_ObjInstr.SetAFGFunction(ch, "ARBB2");
                        } 
			else
			{
	                        blnRetVal=m_ObjInstr.SetAFGFunction(ch, "EMEM2");
                        }
                    

                    if (blnRetVal == false)
                    {
                        return;
                    }
                    blnRetVal = m_ObjInstr.OpenChannel(ch);
                    if (blnRetVal == false)
                    {
                        AFGOnOffCheckBox.Checked = false;
                    }
                    else
                    {
                        AFGOnOffCheckBox.Checked = true;
                    }
                    UpdateControls(ch);
                }
                else if (m_bEMEM1FileCopyFlag_AFG3xxx == true)
                {
                    // The EMEM1 copy flag copies into EMEM2 with channel 1 as the size source; the
                    // EMEM2 flag does the same with channel 2.
                    enter_ch = 1;
                    CopyEMEM_To_USER("EMEM2", 1);
                    UpdateControls(ch); 
                }
                else if (m_bEMEM2FileCopyFlag_AFG3xxx == true)
                {
                    enter_ch = 2;
                    CopyEMEM_To_USER("EMEM2",2);
                    UpdateControls(ch);
                }
                else
                {
                    this.Cursor = Cursors.VSplit;
                }
            }
            catch
            {
                Trace.WriteLine("AFGEditMem2TxtBoxPaste exception in Fileconnectivity.cs");
            }
        }
        /// <summary>
        /// Context-menu paste for the EMEM2 box, guarded and cleaned up the same way as the EMEM
        /// handler.
        /// </summary>
        private void m_EMEM2CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }
                AFGEditMem2TxtBoxPaste();
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_EMEM2CtxPaste_Click");
                this.Cursor = Cursors.Default;
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Event associated to open help documents while file connectivtiy operations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void afgHelpButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the file-transfer topic of ArbExpress.chm, with the clicked control as
                // parent.
                Help.ShowHelp((Control)sender, "ArbExpress.chm", "/Communicate_with_instruments_AWG_AFG_File_Transfer.htm");
            }
            catch
            {
                Trace.WriteLine("afgHelpButton_Click exception");
            }
        }

        /// <summary>
        /// Drops onto the USER2 label are offered a copy effect only when text is present; other
        /// data gets no effect.
        /// </summary>
        private void m_LabelAFGUSER2File_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text) == true)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_DragEnter exception");
            }
        }

        /// <summary>
        /// Same text-only rule for the USER3 label.
        /// </summary>
        private void m_LabelAFGUSER3File_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text) == true)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_DragEnter exception");
            }
        }
        /// <summary>
        /// Same text-only rule for the USER4 label.
        /// </summary>
        private void m_LabelAFGUSER4File_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text) == true)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER4File_DragEnter exception");
            }
        }

 
        /// <summary>
        /// Function used to determine User locks button paste event to handle the respectve viewing status.
        /// </summary>
        
        private void m_User1CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The user name becomes the prompt text, the WriteToAFG_USER target, the label key
                // and the function name.
                UserTxtBoxPaste("User1");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_User1CtxPaste_Click");
            }
        }

        /// <summary>
        /// Pastes a local file into a user memory: the file is written with channel 0 and then
        /// moved into the named user memory. Unlike the EMEM paths, no channel is closed first, and
        /// the instrument null check is done here.
        /// </summary>
        private void UserTxtBoxPaste(string p_strUserName)
        {
            bool blnRetVal = false;
            // Starts at 1; the checks below treat any nonzero result as failure.
            uint nRetVal = 1;
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }
                if (m_bLFLVCopyFlag == true)
                {
                    if ((m_strLFileName == "") || (m_strLFilePath == ""))
                    {
                        return;
                    }
                    // Answering No returns before any I/O and without changing the cursor.
                    DialogResult retVal1 = MessageBox.Show("1624 : Are you sure you want to overwrite " + p_strUserName + " with " + m_strLFileName + "?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (retVal1 == DialogResult.No)
                    {
                        return;
                    }
                    this.Cursor = Cursors.WaitCursor;
                    // Must run before the progress range is set, since that range reads
                    // m_nTotalFileDataPoints, e.g. 500 points gives a maximum of 1000.
                    nRetVal = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);

                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    if (m_strLFileName == "")
                    {
                        return;
                    }
                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints*2));
                    m_objFileTransferDlg.Show();
                    Application.DoEvents();

                    // The selected channel is used only to set the function and the output; both
                    // writes use channel 0.
                    short ch = GetChannelSelected();
                    nRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName, 0, has2EMEM);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }
                    // Abort is checked after the file write but before the data is moved into user
                    // memory, so a cancel leaves the user memory and label unchanged.
                    if (m_bAbortFlag == true)
                    {
                        this.Cursor = Cursors.Default;
                        m_bAbortFlag = false;
                        return;
                    }
                    // Copies the written data into the named user memory with channel 0; the
                    // label, function and output steps below run after it whatever it returns.
                    nRetVal = m_ObjInstr.WriteToAFG_USER(p_strUserName, 0, has2EMEM);   

                    this.Cursor = Cursors.Default;
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                    UpdateAFGMemTxtBox(p_strUserName, m_strLFileName);
                    // The user memory name itself is passed as the function, so the channel then
                    // plays that memory.
                    blnRetVal = m_ObjInstr.SetAFGFunction(ch, p_strUserName);
                    if (blnRetVal == false)
                    {
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }
                    blnRetVal = m_ObjInstr.OpenChannel(ch);
                    if (blnRetVal == false)
                    {
                        AFGOnOffCheckBox.Checked = false;
                    }
                    else
                    {
                        AFGOnOffCheckBox.Checked = true;
                    }

                    UpdateControls(ch);
                }
                else if (m_bEMEM1FileCopyFlag_AFG3xxx == true)
                {
                    // Source channel 1 for the size query. CopyEMEM_To_USER reads enter_ch for the
                    // copy itself, so it is set to the same channel here.
                    enter_ch = 1;
                    // The second argument, 1, is the channel whose edit memory size sets the
                    // progress range.
                    CopyEMEM_To_USER(p_strUserName,1);
                }
                else if (m_bEMEM2FileCopyFlag_AFG3xxx == true)
                {
                    // Channel 2 is used both for the size query and, through enter_ch, for the
                    // copy.
                    enter_ch = 2;
                    CopyEMEM_To_USER(p_strUserName,2);

                }
                else
                {
                    // No source flag set: only the cursor changes, and the final line below resets
                    // it.
                    this.Cursor = Cursors.VSplit;
                }
            }
            catch
            {
                // Unlike the EMEM paths, an exception here shows the write-failure message to the
                // user as well as tracing it.
                Trace.WriteLine("Fileconnectivity Exception in UserTxtPaste");
                MessageBox.Show("1605 : Unable to Write to the instrument", "ArbExpress-AWG/AFG File Transfer and Control");
                this.Cursor = Cursors.Default;
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
            }
            // Reached after the normal flow or the catch, so the cursor is reset; the
            // User*CtxPaste handlers add no cleanup of their own.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Function to copy the edit memory contents to the given memory location through the instrument
        /// </summary>
        /// <param name="p_sUSERMem"></param>
        private void CopyEMEM_To_USER( string p_sUSERMem, short channel)
        {
            // Copies edit memory into the memory named p_sUSERMem. The size is queried on the
            // given channel, progress runs to twice that size, the write uses enter_ch, and the
            // selected channel is then set to play the target memory.
            bool blnRetVal = false;
            short ch = channel;
            try
            {
                // An empty target name or no instrument returns before the cursor changes.
                if ((m_ObjInstr == null)||(p_sUSERMem==""))
                {
                    return;
                }
                string sEMEMSize = "";
                this.Cursor = Cursors.WaitCursor;
                // If the size query fails, this returns with the wait cursor set; the callers'
                // final cursor reset restores it.
                blnRetVal = m_ObjInstr.GetAFG_EMEMSize(ref sEMEMSize, ch,has2EMEM);
                if (blnRetVal == false)
                {
                    return;
                }
                // The size comes back as text, e.g. "16384" gives 16384 and a progress maximum of
                // 32768. Non-numeric text throws and is traced by the catch below.
                int nEMEMSize = Convert.ToInt32(sEMEMSize);
                
                m_objFileTransferDlg = new FileTransferStatus();
                m_objFileTransferDlg.FileTransferCancelEvent += new FileTransferStatus.FileTransferCancelArgsHandler(SetCancelState);
                m_objFileTransferDlg.SetMin(0);
                m_objFileTransferDlg.SetMax(nEMEMSize*2);
                m_objFileTransferDlg.Show();
                Application.DoEvents();
                // Abort is checked before the copy, so a cancel leaves the target memory and
                // labels unchanged.
                if (m_bAbortFlag == true)
                {
                    this.Cursor = Cursors.Default;
                    m_bAbortFlag = false;
                    return;
                }
                // Uses the field enter_ch rather than the channel parameter, so callers must set
                // enter_ch before calling.
                m_ObjInstr.WriteToAFG_USER(p_sUSERMem, enter_ch, has2EMEM);

                // The EMEM label shows the last local file name only when one is set; an empty
                // name leaves the label as it was.
                if (m_strLFileName != "")
                {
                    m_LabelAFGEMEMFile_AFG3xxx.Text = m_strLFileName;
                }
                UpdateAFGMemTxtBox(p_sUSERMem, m_strLFileName);

                this.Cursor = Cursors.Default;
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();
                // ch is switched from the size-query channel to the selected channel before the
                // function and output are set.
                ch = GetChannelSelected();
                blnRetVal = m_ObjInstr.SetAFGFunction(ch, p_sUSERMem);
                if (blnRetVal == false)
                {
                    return;
                }
                blnRetVal = m_ObjInstr.OpenChannel(ch);
                if (blnRetVal == false)
                {
                    AFGOnOffCheckBox.Checked = false;
                }
                else
                {
                    AFGOnOffCheckBox.Checked = true;
                }
                UpdateControls(ch);
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in CopyEMEM_To_USER");
            }
        }
        
        private void m_User2CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same paste for User2.
                UserTxtBoxPaste("User2");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_User2CtxPaste_Click");
            }
        }

        private void m_Use3CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same paste for User3.
                UserTxtBoxPaste("User3");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_Use3CtxPaste_Click");
            }
        }
        private void m_User4CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same paste for User4.
                UserTxtBoxPaste("User4");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_Use3CtxPaste_Click");
            }
        }

        /// <summary>
        /// On entering the size box, a non-empty text is scanned for a K unit letter; empty text is
        /// skipped.
        /// </summary>
        private void EMEMSizedomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string ctrlVal = string.Empty;
            try
            {
                ctrlVal = EMEMSizedomainUpDown.Text;
                if (ctrlVal == "")
                {
                    return;
                }
                EnterEMEM(ctrlVal);

            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in EMEMSizedomainUpDown_Enter");
            }
        }
        /// <summary>
        /// check for special characters
        /// </summary>
        /// <param name="strCtrlVal">control value</param>
        private void EnterEMEM(string strCtrlVal)
        {
            try
            {
                int indexD = -1;
                // Looks for an upper-case K first, then a lower-case k. For example "16K" gives
                // index 2 and sets the flag, while "16000" leaves the flag as it was. The flag is
                // only set here, never cleared.
                indexD = strCtrlVal.IndexOf("K");
                if (indexD == -1)
                {
                    indexD = strCtrlVal.IndexOf("k");
                }
                if (indexD != -1)
                {
                    m_bKCharPresentFlag = true;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in EnterPhase()");
            }
        }
        private void EMEMSizedomainUpDown_Leave(object sender, System.EventArgs e)
        {
            // Leaving the size box is the only place the K flag is cleared, so it holds only while
            // focus stays in the box.
            m_bKCharPresentFlag = false;
        }
    }
}
