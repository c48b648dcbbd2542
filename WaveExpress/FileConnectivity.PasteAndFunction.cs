/*
 * Handles this form's context-menu pastes into the instrument's edit and user memories, the marker
 * check boxes, drag hints, help, and the waveform and operating-mode lists. A file paste runs in a
 * fixed order. It loads the copied local file with ReadFileData2, shows a FileTransferStatus
 * progress dialog and sends the data with WriteFile2 (for user memories, WriteToAFG_USER follows).
 * It then makes that memory the chosen channel's function and mirrors the OpenChannel result into
 * AFGOnOffCheckBox. The form fields m_bLFLVCopyFlag, m_bEMEMFileCopyFlag_AFG3xxx, m_strLFileName,
 * m_strLFilePath and m_bAbortFlag carry the pending copy and the cancel state between handlers.
 * Choosing a waveform sets the frequency and phase limits by series and model and refits the mode
 * list, while SetAFGFunctionList_AFG3xxx refits the waveform list for a mode.
 */
using System;

using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using System.ComponentModel.Design;
using Microsoft.Win32;


namespace WaveExpress
{
	public partial class FileConnectivity:System.Windows.Forms.Form, IMessageFilter
	{
        //Methods
        #region Event Handlers
        private void ckMarker1On_CheckedChanged(object sender, System.EventArgs e)
        {
            // The two marker boxes are kept equal. Setting ckMarker2On raises its handler, which
            // writes the same value back into ckMarker1On. Because CheckedChanged fires only on a
            // real change, the echo stops there and the marker command below is sent once per
            // click. With no instrument object the boxes are not mirrored and nothing is sent.
            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }

                if (ckMarker1On.Checked)
                {
                    ckMarker2On.Checked = true;
                }
                else
                {
                    ckMarker2On.Checked = false;
                }

                // Only the model name in the case label gets a marker command; for any other
                // instrument the boxes change on screen only. Both boxes now hold the same value,
                // so the test comes down to ckMarker1On.Checked.
                switch (m_ObjInstr.m_strInstrName)
                {
                    case "AWG710B":
                        if ((ckMarker1On.Checked == true) || (ckMarker2On.Checked == true))
                        {
                            SetMarkerON();
                        }
                        else
                        {
                            SetMarkerOFF();
                        }
                        break;
                }

                return;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in ckMarker1On_CheckedChanged");
            }

        }

        /// <summary>
        /// Mirrors ckMarker2On into ckMarker1On and has no instrument check of its own. The change
        /// it makes raises ckMarker1On_CheckedChanged, which does the null check and sends the
        /// marker command. A click on either box therefore ends in the same place.
        /// </summary>
        private void ckMarker2On_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (ckMarker2On.Checked)
                {
                    ckMarker1On.Checked = true;
                }
                else
                {
                    ckMarker1On.Checked = false;
                }
                return;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in ckMarker2On_CheckedChanged");
            }
        }

        //Paste -EMEM(AFG3xxx)
        private void AFGEditMemTxtBoxPaste()
        {
            // Pastes the copied local file into the edit memory, and runs only while
            // m_bLFLVCopyFlag is set; otherwise the cursor turns to VSplit. Each return after the
            // wait cursor is set restores the cursor itself, since there is no finally block. The
            // two returns before the prompt leave the cursor as it was.
            uint nRetVal = m_nFail;
            bool bRet = false;
            try
            {

              if (m_bLFLVCopyFlag)
                {
                    // The local drag flag is cleared on every paste, even one that stops at the
                    // checks just below.
                    if (m_bLocalItemDrgFlag == true)
                    {
                        m_bLocalItemDrgFlag = false;
                    }

                    // Both a name and a path are needed to find the local file; if either is empty
                    // the method returns before the prompt.
                    if (m_strLFileName == "" || m_strLFilePath == "")
                    {
                        return;
                    }

                    DialogResult diaRes = MessageBox.Show("1622 : Are you sure you want to overwrite EMEM with " + m_strLFileName + "?", "ArbExpress - AWG/AFG File Connectivity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Answering No returns before anything is loaded or any cursor change.
                    if (diaRes == DialogResult.No)
                    {
                        return;
                    }

                    this.Cursor = Cursors.WaitCursor;
                    // A nonzero result from ReadFileData2 means the load failed.
                    // m_nTotalFileDataPoints, read after this call, sizes the progress bar.
                    nRetVal = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to Write to the instrument",
                                            "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        return;

                    }

                    // File transfer will be necessary
                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent +=
                        new FileTransferStatus.FileTransferCancelArgsHandler(
                        this.SetCancelState);
                    // The bar runs from 0 to twice the point count; for example, 4000 points give
                    // a maximum of 8000. DoEvents lets the dialog paint and take a Cancel click
                    // before the blocking write starts.
                    m_objFileTransferDlg.SetMin(0);
                    m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints * 2));
                    m_objFileTransferDlg.Show();
                    Application.DoEvents();

                    // Channel 1 is closed before the write, whichever channel is selected. The
                    // selected channel is used only later, when the function is set and the output
                    // reopened.
                    short nChannelNo = 1;
                    bRet = m_ObjInstr.CloseChannel(nChannelNo);

                    // The file is written to m_strRFilePath on the instrument under the local file
                    // name.
                    nRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to write to the instrument",
                            "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }

                    // The EMEM label is updated as soon as the write succeeds, before the abort
                    // check, so it shows the new file even when the transfer is then aborted.
                    UpdateAFGMemTxtBox("EMEM", m_strLFileName);

                    // A set abort flag stops the paste before the function change, and the flag is
                    // cleared so the next transfer starts unset.
                    if (m_bAbortFlag == true)
                    {
                        this.Cursor = Cursors.Default;
                        m_bAbortFlag = false;
                        return;
                    }

                    this.Cursor = Cursors.Default;
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();

                    short nChannelSelected = this.GetChannelSelected();

                    // If setting the function fails, the method returns with the output and
                    // AFGOnOffCheckBox untouched. Otherwise the box follows whether OpenChannel
                    // succeeded.
                    bRet = m_ObjInstr.SetAFGFunction(nChannelSelected,"EMEM");
                    if (bRet == false)
                    {
                        return;
                    }

                    bRet = m_ObjInstr.OpenChannel(nChannelSelected);
                    if (bRet == false)
                    {
                        AFGOnOffCheckBox.Checked = false;
                    }
                    else
                    {
                        AFGOnOffCheckBox.Checked = true;
                    }
                    return;


                }
                else
                {
                    // With no local file copied there is nothing to paste, and the VSplit cursor
                    // is the only feedback.
                    this.Cursor = System.Windows.Forms.Cursors.VSplit;
                    return;
                }
            }
            catch
            {
                Trace.WriteLine("AFGEditMemTxtBoxPaste exception in Fileconnectivity.cs");
            }
        }

        /// <summary>
        /// Context-menu entry for pasting into EMEM. Every path in the try block returns, so the
        /// cursor reset after it runs only when an exception reached the catch. The catch also
        /// closes any open progress dialog.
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

                return;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_EMEMCtxPaste_Click");
                this.Cursor = Cursors.Default;
                CloseFileTransferDlg();

            }
            this.Cursor = Cursors.Default;
        }


        private void afgHelpButton_Click(object sender, System.EventArgs e)
        {
            try
            {

                // Opens the help file at the file-transfer topic. The sender is cast to Control
                // for the parent; a sender that is not a Control throws, and that exception is
                // only traced.
                Help.ShowHelp((Control)sender,
                                "ArbExpress.chm",
                                "/Communicate_with_instruments/AWG_AFG_File_Transfer.htm");

            }
            catch
            {
                Trace.WriteLine("afgHelpButton_Click exception");
            }
        }

        /// <summary>
        /// Text data gets the Copy effect and anything else gets None, so the cursor shows whether
        /// a drop on this user-memory label is accepted. The three label handlers differ only in
        /// their trace text.
        /// </summary>
        private void m_LabelAFGUSER2File_DragEnter(object sender,
                                        System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
                return;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER2File_DragEnter exception");
            }
        }
        /// <summary>
        /// Same rule as the USER2 label: text gives Copy, anything else gives None.
        /// </summary>
        private void m_LabelAFGUSER3File_DragEnter(object sender,
                                                   System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
                return;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER3File_DragEnter exception");
            }
        }
        /// <summary>
        /// Same rule as the USER2 label: text gives Copy, anything else gives None.
        /// </summary>
        private void m_LabelAFGUSER4File_DragEnter(object sender,
                                                   System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
                return;
            }
            catch
            {
                Trace.WriteLine("m_LabelAFGUSER4File_DragEnter exception");
            }
        }

        /// <summary>
        /// Each user-memory paste item passes its memory name. That name is used in the prompt, in
        /// WriteToAFG_USER and as the function name sent to the instrument.
        /// </summary>
        private void m_User1CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                UserTxtBoxPaste("User1");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_User1CtxPaste_Click");
            }
        }

        /// <summary>
        /// Pastes into a user memory from one of two sources, tested in order: a copied local file,
        /// or else the edit memory when m_bEMEMFileCopyFlag_AFG3xxx is set. With neither, the
        /// cursor turns to VSplit. Every path in the try block returns, so the final cursor reset
        /// runs only after the catch, which also reports the failure and closes the progress
        /// dialog.
        /// </summary>
        private void UserTxtBoxPaste(string p_strUserName)
        {
            bool bRet = false;
            uint nRetVal = 1;

            try
            {
                if (m_ObjInstr == null)
                {
                    return;
                }


                // If both copy flags are set, the local file wins and the edit-memory copy is not
                // attempted.
                if (m_bLFLVCopyFlag == true)
                {
                    if (m_strLFileName == "" || m_strLFilePath == "")
                    {
                        return;
                    }

                    DialogResult diaRes = MessageBox.Show("1624 : Are you sure you want to overwrite " + p_strUserName + " with " +
                                        m_strLFileName + "?", "ArbExpress - AWG/AFG File Connectivity",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (diaRes == DialogResult.No)
                    {
                        return;
                    }

                    // Beyond this point a failing load or write resets the cursor before
                    // returning.
                    this.Cursor = Cursors.WaitCursor;
                    nRetVal = m_ObjInstr.ReadFileData2(m_strLFileName, m_strLFilePath);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to Write to the instrument",
                                            "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    if (m_strLFileName == "")
                    {
                        return;
                    }

                    // File transfer will be necessary
                    m_objFileTransferDlg = new FileTransferStatus();
                    m_objFileTransferDlg.FileTransferCancelEvent +=
                        new FileTransferStatus.FileTransferCancelArgsHandler(
                        this.SetCancelState);
                    m_objFileTransferDlg.SetMin(0);
                    // The progress range is twice the loaded point count, as in the EMEM paste;
                    // for example, 2500 points give 5000.
                    m_objFileTransferDlg.SetMax((int)(m_ObjInstr.m_nTotalFileDataPoints * 2));
                    m_objFileTransferDlg.Show();
                    Application.DoEvents();

                    nRetVal = m_ObjInstr.WriteFile2(m_strRFilePath, m_strLFileName);
                    if (nRetVal != 0)
                    {
                        MessageBox.Show("1605 : Unable to write to the instrument",
                                            "ArbExpress-AWG/AFG File Transfer and Control");
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }

                    // Abort is checked after the file write but before WriteToAFG_USER, so a
                    // cancel skips writing the named memory and leaves its label unchanged.
                    if (m_bAbortFlag == true)
                    {
                        this.Cursor = Cursors.Default;
                        m_bAbortFlag = false;
                        return;
                    }

                    // Once the file is on the instrument, WriteToAFG_USER is called with the
                    // memory name. The memory label then shows the local file name.
                    nRetVal = m_ObjInstr.WriteToAFG_USER(p_strUserName);

                    this.Cursor = Cursors.Default;
                    m_objFileTransferDlg.Close();
                    m_objFileTransferDlg.Dispose();
                    UpdateAFGMemTxtBox(p_strUserName, m_strLFileName);

                    short nChannelSelected = this.GetChannelSelected();

                    // If the function change fails, the method returns with AFGOnOffCheckBox
                    // unchanged. Otherwise the box follows whether OpenChannel succeeded on the
                    // selected channel.
                    bRet = m_ObjInstr.SetAFGFunction(nChannelSelected, p_strUserName);
                    if (bRet == false)
                    {
                        this.Cursor = Cursors.Default;
                        m_objFileTransferDlg.Close();
                        m_objFileTransferDlg.Dispose();
                        return;
                    }

                    bRet = m_ObjInstr.OpenChannel(nChannelSelected);
                    if (bRet == false)
                    {
                        AFGOnOffCheckBox.Checked = false;
                    }
                    else
                    {
                        AFGOnOffCheckBox.Checked = true;
                    }

                    return;
                }          
                else if (m_bEMEMFileCopyFlag_AFG3xxx == true)
                {
                    // The edit-memory path shows its own progress dialog and switches the function
                    // itself.
                    CopyEMEM_To_USER(p_strUserName);
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.VSplit;
                    return;
                }
                return;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in UserTxtPaste");
                MessageBox.Show("1605 : Unable to Write to the instrument",
                                            "ArbExpress-AWG/AFG File Transfer and Control");
                this.Cursor = Cursors.Default;
                CloseFileTransferDlg();

            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the edit memory into the named user memory. The EMEM size reported by the
        /// instrument sizes the progress bar, then WriteToAFG_USER runs, and the function and
        /// output are switched as in the file paste. An empty memory name or a missing instrument
        /// object returns at once.
        /// </summary>
        private void CopyEMEM_To_USER(string p_sUSERMem)
        {
            bool bRet = false;
            try
            {
                if (m_ObjInstr == null || p_sUSERMem == "")
                {
                    return;
                }

                string sEMEMSize = "";
                this.Cursor = Cursors.WaitCursor;
                bRet = m_ObjInstr.GetAFG_EMEMSize( ref sEMEMSize);
                if (bRet == false)
                {
                    return;
                }

                // The size comes back as text: "4096" gives a bar maximum of 8192. Text that is
                // not a whole number throws FormatException, which the catch traces before any
                // dialog is created.
                int nEMEMSize = Convert.ToInt32(sEMEMSize);
                m_objFileTransferDlg = new FileTransferStatus();
                m_objFileTransferDlg.FileTransferCancelEvent +=
                    new FileTransferStatus.FileTransferCancelArgsHandler(
                    this.SetCancelState);

                m_objFileTransferDlg.SetMin(0);
                m_objFileTransferDlg.SetMax(nEMEMSize*2);
                m_objFileTransferDlg.Show();
                Application.DoEvents();

                // A set abort flag stops the copy before the memory is written, and the flag is
                // cleared for the next transfer.
                if (m_bAbortFlag == true)
                {
                    this.Cursor = Cursors.Default;
                    m_bAbortFlag = false;
                    return;
                }

                m_ObjInstr.WriteToAFG_USER(p_sUSERMem);

                // The EMEM label takes the local file name only when one is known, while the
                // user-memory label below is updated in either case.
                if (m_strLFileName != "")
                {
                    this.m_LabelAFGEMEMFile_AFG3xxx.Text = m_strLFileName;
                }
                UpdateAFGMemTxtBox(p_sUSERMem, m_strLFileName);

                this.Cursor = Cursors.Default;
                m_objFileTransferDlg.Close();
                m_objFileTransferDlg.Dispose();

                short nChannelSelected = this.GetChannelSelected();

                // As in the other pastes, a failed function change leaves the on/off box as it
                // was.
                bRet = m_ObjInstr.SetAFGFunction(nChannelSelected, p_sUSERMem);
                if (bRet == false)
                {
                    return;
                }

                bRet = m_ObjInstr.OpenChannel(nChannelSelected);
                if (bRet == false)
                {
                    AFGOnOffCheckBox.Checked = false;
                }
                else
                {
                    AFGOnOffCheckBox.Checked = true;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in CopyEMEM_To_USER");
            }
        }

        /// <summary>
        /// Pastes into User2 through the shared user-memory path.
        /// </summary>
        private void m_User2CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                UserTxtBoxPaste("User2");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_User2CtxPaste_Click");
            }
        }

        /// <summary>
        /// Pastes into User3 through the shared user-memory path.
        /// </summary>
        private void m_Use3CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                UserTxtBoxPaste("User3");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_Use3CtxPaste_Click");
            }
        }

        /// <summary>
        /// Pastes into User4 through the shared user-memory path.
        /// </summary>
        private void m_User4CtxPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                UserTxtBoxPaste("User4");
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity Exception in m_Use3CtxPaste_Click");
            }
        }

        /// <summary>
        /// On entering the EMEM size box, EnterEMEM records whether the text holds a K. An empty
        /// box returns without calling it, so the flag keeps its value.
        /// </summary>
        private void EMEMSizedomainUpDown_Enter(object sender, System.EventArgs e)
        {
            string strControlText = string.Empty;
            try
            {
                strControlText = EMEMSizedomainUpDown.Text;

                if (strControlText == "")
                {
                    return;
                }
                EnterEMEM(strControlText);

                return;
            }
            catch
            {
				Trace.WriteLine("Fileconnectivity Exception in EMEMSizedomainUpDown_Enter");
            }
        }

        /// <summary>
        /// Sets m_bKCharPresentFlag when the text holds K or k anywhere, as in "16K" or "16k". It
        /// never clears the flag; the Leave handler does that, so text without a K keeps whatever
        /// value the flag already had.
        /// </summary>
        private void EnterEMEM(string strCtrlVal)
        {
            try
            {
                int nChar = -1;
                nChar = strCtrlVal.IndexOf("K");
                // Check we havent passed in a lower case K character
                if (nChar == -1)
                {
                    nChar = strCtrlVal.IndexOf("k");

                }

                if (nChar != -1)
                {
                    m_bKCharPresentFlag = true;
                }

            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in EnterPhase()");
            }

        }

        /// <summary>
        /// Clears the K flag on leaving, so the flag covers only the time the box has focus.
        /// </summary>
        private void EMEMSizedomainUpDown_Leave(object sender, System.EventArgs e)
        {
            m_bKCharPresentFlag = false;
        }

        /// <summary>
        /// Sets the output frequency limits and the phase range for the chosen waveform, using the
        /// series number from CheckAWGSeries_NEW. Only series 2 and 3 are handled; any other value
        /// changes nothing. Within a series, a waveform name that is not listed leaves the
        /// frequency control's enabled state and limits as they were.
        /// </summary>
        private void FunctionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strControlText = "";
            try
            {
                if (this.m_ObjInstr == null)
                {
                    return;
                }

                int Series = this.m_ObjInstr.CheckAWGSeries_NEW();
                strControlText = FunctionComboBox.Text;
                if (strControlText == "")
                {
                    return;
                }
                switch (Series)
                {
                    // Series 2 uses one table for all models, with SetMaxMinStep taking maximum,
                    // minimum and step. For example, user waveforms span 10 mHz to 1.6 MHz in
                    // steps of 1. DC and Noise disable the frequency control instead.
                    case 2:
                        switch (strControlText)
                        {
                            case "USER1":
                            case "USER2":
                            case "USER3":
                            case "USER4":
                            case "EDIT":
                                OutputFrequencydomainUpDown.Enabled = true;
                                OutputFrequencydomainUpDown.SetMaxMinStep(1.6e6, 10.0E-3, 1);
                                break;
                            case "Triangle":
                            case "Ramp":
                            case "Pulse":
                                OutputFrequencydomainUpDown.Enabled = true;
                                OutputFrequencydomainUpDown.SetMaxMinStep(100.0E+3, 10.0E-3, 1);
                                break;
                            case "Sine":
                            case "Square":
                                OutputFrequencydomainUpDown.Enabled = true;
                                OutputFrequencydomainUpDown.SetMaxMinStep(16.0E+6, 10.0E-3, 1);
                                break;
                            case "DC":
                            case "Noise":
                                OutputFrequencydomainUpDown.Enabled = false;
                                break;
                        }
                        SetAFGPhaseCtrlRange(strControlText, OprtgModeComboBox.Text);
                        break;

                    // Series 3 picks limits by model. The first pair of model names gets the
                    // lowest maximum, the second pair a middle one, and any other name the
                    // highest. For a user waveform on the second pair the range is 1 mHz to 50 MHz
                    // in 10 mHz steps; the built-in shapes start at 10 mHz instead.
                    case 3:
                        switch (strControlText)
                        {
                            case "USER1":
                            case "USER2":
                            case "USER3":
                            case "USER4":
                            case "EDIT":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if (m_ObjInstr.m_strInstrName == "AFG3021" || m_ObjInstr.m_strInstrName == "AFG3022")
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(12.5e6, 1.0E-3, 10.0E-3);
                                }
                                else if (m_ObjInstr.m_strInstrName == "AFG3101" || m_ObjInstr.m_strInstrName == "AFG3102")
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(50e6, 1.0E-3, 10.0E-3);
                                }
                                else
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(125.0E+6, 1.0E-3, 10.0E-3);
                                }
                                break;
                            case "SINC":
                            case "Gaussian":
                            case "Lorentz":
                            case "Exp Rise":
                            case "Exp Decay":
                            case "Haversine":
                            case "Ramp":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if ((m_ObjInstr.m_strInstrName == "AFG3021" || m_ObjInstr.m_strInstrName == "AFG3022"))
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(200e3, 0.01, 10.0E-3);
                                }
                                else if (m_ObjInstr.m_strInstrName == "AFG3101" || m_ObjInstr.m_strInstrName == "AFG3102")
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(1.0e6, 0.01, 10.0E-3);
                                }
                                else
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(5e6, 0.01, 10.0E-3);
                                }
                                break;
                            case "Square":
                            case "Pulse":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if ((m_ObjInstr.m_strInstrName == "AFG3021" || m_ObjInstr.m_strInstrName == "AFG3022"))
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(10e6, 0.01, 10.0E-3);
                                }
                                else if (m_ObjInstr.m_strInstrName == "AFG3101" || m_ObjInstr.m_strInstrName == "AFG3102")
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(50e6, 0.01, 10.0E-3);
                                }
                                else
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(125.0E+6, 0.01, 10.0E-3);
                                }
                                break;
                            case "Sine":
                                this.OutputFrequencydomainUpDown.Enabled = true;
                                if ((m_ObjInstr.m_strInstrName == "AFG3021" || m_ObjInstr.m_strInstrName == "AFG3022"))
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(20e6, 0.01, 10.0E-3);
                                }
                                else if (m_ObjInstr.m_strInstrName == "AFG3101" || m_ObjInstr.m_strInstrName == "AFG3102")
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(100e6, 0.01, 10.0E-3);
                                }
                                else
                                {
                                    OutputFrequencydomainUpDown.SetMaxMinStep(250.0E+6, 0.01, 10.0E-3);
                                }
                                break;
                            case "Noise":
                            case "DC":
                            case "Sweep":
                                this.OutputFrequencydomainUpDown.Enabled = false;
                                break;
                        }
                        // The phase range is set against the current mode first. The mode list is
                        // then fitted to the new waveform, which may move the mode to Continuous.
                        SetAFG3XXXPhaseCtrlRange(strControlText, OprtgModeComboBox.Text);
                        UpdateOperatingModeList(strControlText);
                        break;
                }


            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in FunctionComboBox_SelectedIndexChanged()");
            }


        }

        /// <summary>
        /// Fits the operating-mode list to the waveform. Pulse gets a list without Sweep. Sine,
        /// Square and Ramp get the full list from UpdateOperatingModeList_Full_AFG3xxx. Any other
        /// waveform keeps the current list but is moved off Sweep. An empty waveform name returns
        /// before the list or the selection is touched.
        /// </summary>
        private void UpdateOperatingModeList(string strFunction)
        {
            string strOprtgMode = "";

            try
            {
                if (strFunction == "")
                {
                    return;
                }

                // The mode is saved before Clear, because clearing the items drops the selection.
                // Changing the list also raises the combo box's own change events.
                strOprtgMode = OprtgModeComboBox.Text;
                //Handle change in list cont it generates the event handler 
                switch (strFunction)
                {
                    // With mode "Burst Gated", the rebuild drops the selection and the restore at
                    // the end finds it again at index 4. With "Modulation AM", which this list
                    // lacks, the box ends with nothing selected.
                    case "Pulse":
                        // Sweep not supported in pulse mode
                        OprtgModeComboBox.Items.Clear();

                        OprtgModeComboBox.Items.Add("Continuous");
                        OprtgModeComboBox.Items.Add("Burst 1-Cycle");
                        OprtgModeComboBox.Items.Add("Burst N-Cycles");
                        OprtgModeComboBox.Items.Add("Burst Inf-Cycles");
                        OprtgModeComboBox.Items.Add("Burst Gated");
                        OprtgModeComboBox.Items.Add("Modulation PM");

                        // Need to change the current selection from sweep to cont
                        if (strOprtgMode == "Sweep")
                        {
                            ChangeModeFromSweep_To_Cont_AFG3xxx();
                        }
                        break;

                    case "Sine":
                    case "Square":
                    case "Ramp":
                       UpdateOperatingModeList_Full_AFG3xxx();
                        break;
                    // The list itself is kept here. For example, a Gaussian waveform in Sweep mode
                    // moves to Continuous while the Sweep entry stays in the list.
                    default:
                        if ((strOprtgMode == "Sweep"))
                        {
                            ChangeModeFromSweep_To_Cont_AFG3xxx();
                        }
                        break;
                }

            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in UpdateOperatingModeList()");
            }
            // This runs even after an exception and, when the rebuild dropped the selection,
            // restores the saved mode by text. A Continuous choice made above is kept.
            if (OprtgModeComboBox.SelectedIndex == -1)
            {
                OprtgModeComboBox.SelectedIndex = OprtgModeComboBox.FindStringExact(strOprtgMode);
            }

        }

        /// <summary>
        /// FindString matches a prefix and ignores case, returning -1 when no item starts with the
        /// text. A list without Continuous therefore ends with nothing selected.
        /// </summary>
        private void ChangeModeFromSweep_To_Cont_AFG3xxx()
        {

            int k = 0;
            try
            {
                k = OprtgModeComboBox.FindString("Continuous");
                OprtgModeComboBox.SelectedIndex = k;
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in ChangeModeFromSweep_To_Cont_AFG3xxx()");
            }
        }

        /// <summary>
        /// Rebuilds the waveform list for the operating mode. Modulation PM allows only Pulse. The
        /// other modulations and Sweep drop Pulse, DC and Noise. Burst modes drop DC and Noise. Any
        /// other mode gets every waveform. The selection is restored by name afterwards, or the first
        /// waveform is chosen when the new list does not hold it.
        /// </summary>
        private void SetAFGFunctionList_AFG3xxx(string strOprtgMode)
        {
            int k = 0;
            string strFunction = "";
            try
            {
                // An empty mode returns before both the rebuild and the restore below, so the
                // waveform box is left untouched.
                if (strOprtgMode == "")
                {
                    return;
                }

                // The current waveform is saved before Clear drops the selection.
                strFunction = FunctionComboBox.Text;
                switch (strOprtgMode)
                {
                    case "Modulation PM":
                        this.FunctionComboBox.Items.Clear();
                        this.FunctionComboBox.Items.AddRange(new object[] {
                                                                            "Pulse"
                                                                            });

                        break;

                    case "Modulation FSK":
                    case "Modulation FM":
                    case "Modulation AM":
                    case "Sweep":
                        this.FunctionComboBox.Items.Clear();
                        this.FunctionComboBox.Items.AddRange(new object[] {
                                                                            "Sine","Square",
                                                                            "Ramp","USER1","USER2","USER3","USER4","EDIT",
                                                                            "SINC", "Gaussian", "Lorentz",
                                                                            "Exp Rise","Exp Decay", "Haversine"
                                                                          });

                        break;

                    case "Burst 1-Cycle":
                    case "Burst N-Cycles":
                    case "Burst Inf-Cycles":
                    case "Burst Gated":
                        this.FunctionComboBox.Items.Clear();
                        this.FunctionComboBox.Items.AddRange(new object[] {
                                                                            "Sine",
                                                                            "Square","Pulse","Ramp",
                                                                            "USER1","USER2","USER3","USER4","EDIT",
                                                                            "SINC", "Gaussian", "Lorentz",
                                                                            "Exp Rise","Exp Decay", "Haversine"
                                                                          });

                        break;

                    default:
                        this.FunctionComboBox.Items.Clear();
                        this.FunctionComboBox.Items.AddRange(new object[] {
                                                                            "Sine",
                                                                            "Square","Ramp","Pulse","DC","Noise",
                                                                            "USER1","USER2","USER3","USER4","EDIT",
                                                                            "SINC", "Gaussian", "Lorentz",
                                                                            "Exp Rise","Exp Decay", "Haversine"
                                                                          });

                        break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in SetAFGFunctionList_AFG3xxx()");
            }
            // This runs even if rebuilding failed. The saved waveform is restored by text, or the
            // first item is selected when the new list does not hold it.
            k = this.FunctionComboBox.FindStringExact(strFunction);
            // For example, switching to Modulation PM with Sine selected: Sine is not in the
            // one-item list, so k becomes 0 and Pulse is selected. An empty list leaves k at -1,
            // which clears the selection. A changed index raises
            // FunctionComboBox_SelectedIndexChanged, which fits the mode list to the new waveform.
            if (k == -1 && this.FunctionComboBox.Items.Count > 0)
            {
                k = 0;
            }
            this.FunctionComboBox.SelectedIndex = k;

        }


        /// <summary>
        /// Sets the phase control to -180 to 180 degrees in 0.1 steps for the listed waveforms, and
        /// only when the mode text equals Continuous or Burst exactly. Any other mode text, DC,
        /// Pulse and Noise, and any waveform not in the list, leave the phase range as it was.
        /// </summary>
        private void SetAFG3XXXPhaseCtrlRange(string strFunction, string strOprtgMode)
        {
            try
            {
                string strControlText = strFunction;
                switch (strControlText)
                {
                    case "USER1":
                    case "USER2":
                    case "USER3":
                    case "USER4":
                    case "EDIT":
                    case "Ramp":
                    case "Sine":
                    case "Gaussian":
                    case "Lorentz":
                    case "Exp Raise":
                    case "Exp Decay":
                    case "Haversine":
                        {
                            if ((strOprtgMode == "Continuous") || (strOprtgMode == "Burst"))
                            {
                                this.PhasedomainUpDown.SetMaxMinStep(180.0, -180.0, 0.1);
                            }
                        }
                        break;
                    case "DC":
                    case "Pulse":
                    case "Noise":
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("Fileconnectivity exception in SetAFGPhaseOutputFreqCtrlRange()");
            }


        }


        #endregion
    }
}
