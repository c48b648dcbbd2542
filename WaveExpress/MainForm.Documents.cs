/*
 * Manages the wave books of the main window: it creates them, fills them from standard-waveform
 * dialogs or from waveform files, closes them and lays out their windows, and enables or disables
 * menu and toolbar items to match. A book is a CalibMDIDoc whose first entry in viewList is its
 * WaveformView. The rb_NewWnd and rb_ExistingWnd options decide whether a request builds a new
 * book or reuses m_objExistingDoc. Registering a new book raises documentCount, gives it a docID,
 * adds it to DocList and adds a combo-box entry. Each failure or cancel path undoes those steps on
 * a book that still holds no series. Most methods end in a catch that swallows the exception, so a
 * failure part way leaves whatever state was reached.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using DevComponents.DotNetBar;
using ArbConnect;
using DisplayComponent;
using Beltara.WFSPagesEX;
using CalibMessages;
using Zalrotor.Tekscpi;
using Zalrotor.Tekvisa;
using Zalrotor.Devices;


namespace WaveExpress
{
	public partial class MainForm : System.Windows.Forms.Form,IMessageFilter
    {
        /// <summary>
        /// Turns the name of the clicked menu or toolbar item into a waveform type index, for
        /// example "tb_Sweep" gives 9. It then gets a book through New(1) and runs the StdWaveform
        /// dialog on it. OK loads the waveform into the book, and Cancel takes back what was added.
        /// </summary>
        public void NewWaveformHandler(string p_sFn)
        {
            int                WaveType;
            CalibMDIDoc        Doc;
            string             name;
            bool               m_bConnected=false;
            string             m_strInstrName=null;
            StdWaveform        dlg;
            System.Windows.Forms.DialogResult ret;

            WaveformView       t;

            try
            {
                // Zero is also the sine index, so a name that matches no case, such as a menu item
                // handled elsewhere, still opens the dialog with the sine type.
                WaveType = 0;
                string sFn = p_sFn;

                switch (sFn)
                {
                    case "mnu_Sine":
                    case "tb_Sine":
                        WaveType = 0;
                        break;
                    case "mnu_Square":
                    case "tb_Square":
                        WaveType = 1;
                        break;
                    case "mnu_Tri":
                    case "tb_Triangle":
                        WaveType = 2;
                        break;
                    case "mnu_Pulse":
                    case "tb_Pulse":
                        WaveType = 3;
                        break;
                    case "mnu_Noise":
                    case "tb_Noise":
                        WaveType = 4;
                        break;
                    case "mnu_Dc":
                    case "tb_Dc":
                        WaveType = 5;
                        break;
                    case "mnu_ExpRise":
                    case "tb_ExpRise":
                        WaveType = 6;
                        break;
                    case "mnu_ExpDecay":
                    case "tb_ExpDecay":
                        WaveType = 7;
                        break;
                    case "mnu_Sinc":
                    case "tb_Sinc":
                        WaveType = 8;
                        break;
                    case "mnu_Sweep":
                    case "tb_Sweep":
                        WaveType = 9;
                        break;
                    case "mnu_MT":
                    case "tb_MT":
                        WaveType = 10;
                        break;
                    case "mnu_Lorentz":
                    case "tb_Lorentz":
                        WaveType = 11;
                        break;
                }

                if (WaveType == -1)
                {
                    return;
                }

                // The argument 1 makes New call NewDocument_EX rather than NewBlankDocument. With
                // rb_NewWnd checked, New has already registered the book and raised documentCount
                // when it returns.
                Doc = New(1);
                if (Doc == null)
                {
                    return;
                }
                name = Directory.GetCurrentDirectory();
                name = name + @"\Waveform" + (documentCount).ToString() + ".wfm";

                // Ethernet is checked first and VISA second, so when both report a connection the
                // VISA instrument name wins because it is written last. Only the VISA path updates
                // option6Available. With neither connected, the dialog gets a null name and false.
                if (m_objArbEther != null && m_objArbEther.GetConnectionStatus())
                {
                    m_bConnected = true;
                    if (m_objArbEther.GetConnectionStatus())
                    {
                        m_strInstrName = m_objArbEther.m_strInstrName;
                    }
                    else
                    {
                        m_strInstrName = "";
                    }
                }

                if (m_objArbVisa != null && m_objArbVisa.GetConnectionStatus())
                {
                    m_bConnected = true;
                    if (m_objArbVisa.GetConnectionStatus())
                    {
                        m_strInstrName = m_objArbVisa.m_strInstrName;
                        option6Available = m_objArbVisa.option6Available;
                    }
                    else
                    {
                        m_strInstrName = "";                        
                    }

                }

                dlg = new StdWaveform(Doc, WaveType, this, m_strInstrName, m_bConnected);

                // The view is taken before the dialog runs so that both result branches can use
                // it. A first view that is not a WaveformView throws here, and the outer catch
                // ends the handler without showing the dialog.
                t = (WaveformView)dlg.m_objDoc.viewList[0];
                
                ret = dlg.ShowDialog();

                // On OK the views are redrawn and the waveform is loaded before the cursor
                // difference is recomputed. The waveform list is enabled only when the view
                // reports more than one waveform.
                if (DialogResult.OK == ret)
                {
                    /* OK */
                    dlg.m_objDoc.UpdateAllViews_EX();
                    dlg.m_objDoc.LoadWaveform();
                    t.SetCurosrDiff();
                    EnableWaveformList(t.IsMultipleWaveformPresent());
                }
                else if (DialogResult.Cancel == ret)
                {
                    // With at most one series, the whole book is undone in this order: combo
                    // entry, views, counter, DocList entry, then the menus are disabled if no book
                    // is left, and finally the book is disposed.
                    if (dlg.m_objDoc.WfmSeriesList.Count <= 1)
                    {
                        RemoveComboBoxEntry(dlg.m_objDoc.docID);
                        dlg.m_objDoc.viewList.Clear();
                        documentCount--;
                        // The clamp keeps the counter from going below zero when it was already 0
                        // before the decrement.
                        if (documentCount < 0)
                            documentCount = 0;
                        RemoveFromDocList(dlg.m_objDoc.docID);

                        if (DocList.Count <= 0)
                            DisableItems();
                        dlg.m_objDoc.Dispose();
                        dlg.m_objDoc = null;
                    }
                    else
                    {
                        // With several series, only the last one is removed and disposed, and the
                        // active index is clamped to the new last index. For example, with 2
                        // series and ActiveWaveform 1, Count drops to 1, so ActiveWaveform becomes
                        // 0.
                        WaveformSeries WfmSeries = (WaveformSeries)dlg.m_objDoc.WfmSeriesList[dlg.m_objDoc.WfmSeriesList.Count - 1];
                        dlg.m_objDoc.WfmSeriesList.Remove(WfmSeries);
                        WfmSeries.Dispose();
                        if (t.ActiveWaveform > dlg.m_objDoc.WfmSeriesList.Count - 1)
                            t.ActiveWaveform = dlg.m_objDoc.WfmSeriesList.Count - 1;
                    }
                }
                else
                {
                }

                // Reached after OK and after Cancel. Any other dialog result changes nothing but
                // this disposal.
                dlg.Dispose();
            }
            catch
            {
            }
        }

        private void MenuItemHandler(object sender, System.EventArgs e)
        {

        }

        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {

        }

        /// <summary>
        /// Closes the MDI children in MdiChildren order and exits the application only if none of
        /// the closes set AppClose. m_bExitUnderWay is cleared again after Application.Exit
        /// returns, so a later call to Exit can start a new exit.
        /// </summary>
        private void Exit()
        {
            foreach (Form ChildForm in this.MdiChildren)
            {
                ChildForm.Close();
                // A book whose question was cancelled stops the exit, as it stops Close All.
                if (AppClose)
                    break;
            }
            if (AppClose != true && !m_bExitUnderWay)
            {
                // Mono's Application.Exit raises this window's Closing again, whose handler calls
                // Exit: the flag keeps that from starting the exit a second time.
                m_bExitUnderWay = true;
                Application.Exit();
                m_bExitUnderWay = false;
            }
        }

        /// <summary>
        /// Each refresh recomputes every view's picture-box size and Y axis, so the drawings follow
        /// the window sizes that the tiling has just set.
        /// </summary>
        private void TileHor()
        {
            RefreshAllDoc();
            this.LayoutMdi(MdiLayout.TileHorizontal);
            RefreshAllDoc();
        }

        private void TileVer()
        {
            this.LayoutMdi(MdiLayout.TileVertical);
            RefreshAllDoc();
        }

        private void Cascade()
        {
            // Unlike the two tile layouts, cascading does not call RefreshAllDoc afterwards.
            this.LayoutMdi(MdiLayout.Cascade);
        }

        /// <summary>
        /// Clears the contents of the book behind the active view. When no MDI child is active,
        /// nothing happens.
        /// </summary>
        private void Clear()
        {
            WaveformView wfmView = (WaveformView)this.ActiveMdiChild;
			if (wfmView != null)
			{
				CalibMDIDoc doc = wfmView.GetDocument();
				doc.DeleteContents();
			}
        }

        /// <summary>
        /// Chooses the target book from the window options, asks for a file, checks its extension
        /// and loads it with OpenDocument_EX. A new book with no series is undone again when the
        /// user cancels, the extension is rejected or the load fails.
        /// </summary>
        private void Open()
        {
            try
            {
                CalibMDIDoc doc = null;
                // Create a new window
                if (rb_NewWnd.Checked)
                {
                    // CreateDocument registers the book at once, which is why every early exit
                    // below undoes the counter, combo entry and DocList entry for a book with no
                    // series.
                    doc = this.CreateDocument();
                }
                else if (rb_ExistingWnd.Checked)
                {
                    if (m_objExistingDoc == null)
                    {
                        MessageBox.Show(" No Wave Book available to open new Waveform");
                        return;
                    }
                    else
                    {
                        doc = m_objExistingDoc;
                    }
                }

                // If neither window option is checked, doc is still null and this line throws; the
                // empty catch then ends Open without a message.
                WaveformView wfmView = (WaveformView)doc.viewList[0];
                OpenFileDialog openDlg = new OpenFileDialog();
                // The "All Files" entry lets any name through the dialog, so the extension test
                // below still has to run on the chosen name.
                openDlg.Filter = "Wfm (*" + fileExtn_WFM + ")|*" + fileExtn_WFM + "|Pat (*" + fileExtn_PAT + ")|*" + 
                                 fileExtn_PAT + "|BeltaraScope Wfm (*.wfm)|*.wfm|csv (*" + fileExtn_CSV + ")|*" + fileExtn_CSV + 
                                 "|Txt (*" + fileExtn_ASCII + ")|*" + fileExtn_ASCII + "|Tfw (*" + fileExtn_TFW + ")|*" + fileExtn_TFW + 
                                 "|Isf (*" + fileExtn_ISF + ")|*" + fileExtn_ISF + "|All Files (*.*)|*.*";
                openDlg.FileName = "";
                openDlg.DefaultExt = fileExtn_WFM;
                openDlg.CheckFileExists = true;
                openDlg.CheckPathExists = true;

                System.Windows.Forms.DialogResult result;
                // A name passes the test only if it ends in one of the six extension constants,
                // either exactly or in its fully upper-case form. A mixed-case ending is rejected.
                if ((result = openDlg.ShowDialog()) == DialogResult.OK)
                {
                    // Not a File with expected extensions
                    if (!openDlg.FileName.EndsWith(fileExtn_WFM) &&
                        !openDlg.FileName.EndsWith(fileExtn_WFM.ToUpper()) &&
                        !openDlg.FileName.EndsWith(fileExtn_PAT) &&
                        !openDlg.FileName.EndsWith(fileExtn_PAT.ToUpper()) &&
                        !openDlg.FileName.EndsWith(fileExtn_CSV) &&
                        !openDlg.FileName.EndsWith(fileExtn_CSV.ToUpper()) &&
                        !openDlg.FileName.EndsWith(fileExtn_ASCII) &&
                        !openDlg.FileName.EndsWith(fileExtn_ASCII.ToUpper()) &&
                        !openDlg.FileName.EndsWith(fileExtn_TFW) &&
                        !openDlg.FileName.EndsWith(fileExtn_TFW.ToUpper()) &&
                        !openDlg.FileName.EndsWith(fileExtn_ISF) &&
                        !openDlg.FileName.EndsWith(fileExtn_ISF.ToUpper()))
                    {
                        MessageBox.Show("7004:Unexpected file format", "ArbExpress", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        // A book that holds no series is undone and disposed. A book that already
                        // holds waveforms keeps them, and only its active index is clamped to the
                        // last series.
                        if (doc.WfmSeriesList.Count < 1)
                        {
                            RemoveComboBoxEntry(doc.docID);
                            doc.viewList.Clear();
                            documentCount--;
                            if (documentCount < 0)
                                documentCount = 0;
                            RemoveFromDocList(doc.docID);

                            if (DocList.Count <= 0)
                                DisableItems();

                            doc.Dispose();
                            doc = null;
                        }
                        else
                        {
                            if (wfmView.ActiveWaveform > doc.WfmSeriesList.Count - 1)
                                wfmView.ActiveWaveform = doc.WfmSeriesList.Count - 1;
                        }
                        return;
                    }

                    // With no active child yet, the items are enabled here so that they are on
                    // before the first book's view is shown.
                    if (this.ActiveMdiChild == null)
                        this.EnableItems();

                    if (doc == null)
                        return;

                    this.Cursor = Cursors.WaitCursor;
                    // A non-zero return means the load failed. A book with no series is then taken
                    // out of the counter, the combo box and DocList. This path neither clears its
                    // views nor disposes it.
                    int ret = doc.OpenDocument_EX(openDlg.FileName);
                    if (ret != 0)
                    {
                        if (doc.WfmSeriesList.Count < 1)
                        {
                            documentCount--;
                            if (documentCount < 0)
                                documentCount = 0;
                            RemoveComboBoxEntry(doc.docID);
                            RemoveFromDocList(doc.docID);

                            if (DocList.Count <= 0)
                                DisableItems();

                            doc = null;
                        }
                        return;
                    }
                    // Only a successful load shows the view and turns on the menus and both
                    // toolbars.
                    wfmView.Show();
                    this.EnableItems();
                    EnableStdToolbarButton();
                    EnableWFMToolbarButtons();
                }
                else if (doc.WfmSeriesList.Count < 1)
                {
                    RemoveComboBoxEntry(doc.docID);
                    doc.viewList.Clear();
                    documentCount--;
                    if (documentCount < 0)
                        documentCount = 0;
                    RemoveFromDocList(doc.docID);

                    if (DocList.Count <= 0)
                        DisableItems();

                    doc.Dispose();
                    doc = null;
                }
                else
                {
                    if (wfmView.ActiveWaveform > doc.WfmSeriesList.Count - 1)
                        wfmView.ActiveWaveform = doc.WfmSeriesList.Count - 1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows Open, but the file name comes from the caller instead of a dialog, so there is
        /// no cancel branch. The same six extension constants are accepted in exact or upper-case
        /// form.
        /// </summary>
        private void Open_CmdLine(string p_sFileName)
        {
            try
            {
                CalibMDIDoc doc = null;
                // Create a new window
                if (rb_NewWnd.Checked)
                {
                    doc = this.CreateDocument();
                }
                else if (rb_ExistingWnd.Checked)
                {
                    if (m_objExistingDoc == null)
                    {
                        MessageBox.Show(" No Wave Book available to open new Waveform");
                        return;
                    }
                    else
                    {
                        doc = m_objExistingDoc;
                    }
                }

                // As in Open, a null doc, which happens when neither window option is checked,
                // throws here and the exception is swallowed.
                WaveformView wfmView = (WaveformView)doc.viewList[0];

                // Not a File with expected extensions
                if (!p_sFileName.EndsWith(fileExtn_WFM) &&
                    !p_sFileName.EndsWith(fileExtn_WFM.ToUpper()) &&
                    !p_sFileName.EndsWith(fileExtn_PAT) &&
                    !p_sFileName.EndsWith(fileExtn_PAT.ToUpper()) &&
                    !p_sFileName.EndsWith(fileExtn_CSV) &&
                    !p_sFileName.EndsWith(fileExtn_CSV.ToUpper()) &&
                    !p_sFileName.EndsWith(fileExtn_ASCII) &&
                    !p_sFileName.EndsWith(fileExtn_ASCII.ToUpper()) &&
                    !p_sFileName.EndsWith(fileExtn_TFW) &&
                    !p_sFileName.EndsWith(fileExtn_TFW.ToUpper()) &&
                    !p_sFileName.EndsWith(fileExtn_ISF) &&
                    !p_sFileName.EndsWith(fileExtn_ISF.ToUpper()))
                {
                    MessageBox.Show("7004:Unexpected file format", "ArbExpress", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    if (doc.WfmSeriesList.Count < 1)
                    {
                        RemoveComboBoxEntry(doc.docID);
                        doc.viewList.Clear();
                        documentCount--;
                        if (documentCount < 0)
                            documentCount = 0;
                        RemoveFromDocList(doc.docID);

                        if (DocList.Count <= 0)
                            DisableItems();

                        doc.Dispose();
                        doc = null;
                    }
                    else
                    {
                        if (wfmView.ActiveWaveform > doc.WfmSeriesList.Count - 1)
                            wfmView.ActiveWaveform = doc.WfmSeriesList.Count - 1;
                    }
                    return;
                }

                if (this.ActiveMdiChild == null)
                    this.EnableItems();

                if (doc == null)
                    return;

                this.Cursor = Cursors.WaitCursor;
                int ret = doc.OpenDocument_EX(p_sFileName);
                if (ret != 0)
                {
                    // After a failed load, a book with no series loses its counter slot, combo
                    // entry and DocList entry. A book that already holds waveforms is left
                    // unchanged.
                    if (doc.WfmSeriesList.Count < 1)
                    {
                        documentCount--;
                        if (documentCount < 0)
                            documentCount = 0;
                        RemoveComboBoxEntry(doc.docID);
                        RemoveFromDocList(doc.docID);

                        if (DocList.Count <= 0)
                            DisableItems();

                        doc = null;
                    }
                    return;
                }
                wfmView.Show();
                this.EnableItems();
                EnableStdToolbarButton();
                EnableWFMToolbarButtons();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a file's waveform to p_doc, where p_nWfmCount is the number of waveforms it already
        /// holds. A count of 2 or more gets the limit message, 1 opens the dialog, and 0 or a
        /// negative count returns without doing anything. p_nWfmCount and p_nWfmSize are passed
        /// through to OpenDocument_in_Existing_Window_EX.
        /// </summary>
        public void Open_From_WaveformView(CalibMDIDoc p_doc, int p_nWfmCount, int p_nWfmSize)
        {
            WaveformView wfmView = (WaveformView)this.ActiveMdiChild;
            try
            {
                if (p_nWfmCount > 1)
                {
                    MessageBox.Show("6001: Only two waveforms can be opened in a Wave Book", "ArbExpress", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                else if (p_nWfmCount == 1)
                {
                    OpenFileDialog openDlg = new OpenFileDialog();
                    openDlg.Filter = "Wfm (*" + fileExtn_WFM + ")|*" + fileExtn_WFM + "|Pat (*" + fileExtn_PAT + ")|*" + 
                                     fileExtn_PAT + "|BeltaraScope Wfm (*.wfm)|*.wfm|csv (*" + fileExtn_CSV + ")|*" + 
                                     fileExtn_CSV + "|Txt (*" + fileExtn_ASCII + ")|*" + fileExtn_ASCII + 
                                     "|Mat (*.mat)|*.mat|All Files (*.*)|*.*";
                    openDlg.FileName = "";
                    openDlg.DefaultExt = fileExtn_WFM;
                    openDlg.CheckFileExists = true;
                    openDlg.CheckPathExists = true;

                    System.Windows.Forms.DialogResult result;
                    if ((result = openDlg.ShowDialog()) == DialogResult.OK)
                    {
                        // Not a File with expected extensions
                        if (!openDlg.FileName.EndsWith(fileExtn_WFM) &&
                            !openDlg.FileName.EndsWith(fileExtn_WFM.ToUpper()) &&
                            !openDlg.FileName.EndsWith(fileExtn_PAT) &&
                            !openDlg.FileName.EndsWith(fileExtn_PAT.ToUpper()) &&
                            !openDlg.FileName.EndsWith(fileExtn_CSV) &&
                            !openDlg.FileName.EndsWith(fileExtn_CSV.ToUpper()) &&
                            !openDlg.FileName.EndsWith(fileExtn_ASCII) &&
                            !openDlg.FileName.EndsWith(fileExtn_ASCII.ToUpper()))
                        {
                            MessageBox.Show("7004:Unexpected file format", "ArbExpress", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            return;
                        }

                        // A rejected name or a failed load here never removes anything, because
                        // the book already existed before the call.
                        if (this.ActiveMdiChild == null)
                            this.EnableItems();

                        int ret = p_doc.OpenDocument_in_Existing_Window_EX(openDlg.FileName, p_nWfmCount, p_nWfmSize);
                        if (ret != 0)
                        {
                            return;
                        }
                        else
                        {
                            // The waveform-list state is read from the active child's view, taken
                            // at the start of the method, not from the view of p_doc.
                            EnableWaveformList(wfmView.IsMultipleWaveformPresent());
                        }
                    }
                    else
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a default path from the working directory and documentCount + 1; with a count of
        /// 3 it ends in "\Waveform4.wfm". A p_nType of 0 fills the book with NewBlankDocument, and
        /// any other value uses NewDocument_EX.
        /// </summary>
        public CalibMDIDoc New(int p_nType)
        {
			CalibMDIDoc doc = null;
            try
            {
                if (this.ActiveMdiChild == null)
                    this.EnableItems();

                string name = Directory.GetCurrentDirectory();
                name = name + @"\Waveform" + (documentCount + 1).ToString() + ".wfm";			
                int ret = 0;
                // A new book is registered only after the fill returned 0, so a failed fill leaves
                // the counter, DocList and combo box untouched. A reused existing book is never
                // registered again.
                if (rb_NewWnd.Checked)
                {
                    doc = new CalibMDIDoc(this, name, p_nType);
                    if (p_nType == 0)
                    {
                        ret = doc.NewBlankDocument(name);
                    }
                    else
                    {
                        ret = doc.NewDocument_EX(name);
                    }
                    // The ID is assigned from the incremented counter, so IDs start at 1, and it
                    // is moved past any ID still held by an open book.
                    if (ret == 0)
                    {
                        documentCount++;
                        doc.docID = GetUnusedDocID(documentCount);
                        DocList.Add(doc);
                        AddToExistingWindowComboBox(doc.docID);
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (rb_ExistingWnd.Checked)
                {
                    if (m_objExistingDoc == null)
                    {
                        MessageBox.Show("No Wave Book available to open new Waveform");
                        return null;
                    }
                    else
                    {
                        doc = m_objExistingDoc;
                        if (p_nType == 0)
                        {
                            ret = doc.NewBlankDocument(name);
                        }
                        else
                        {
                            ret = doc.NewDocument_EX(name);
                        }
                        if (ret != 0)
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }

                if (doc == null)
                    return null;

                EnableStdToolbarButton();
                EnableWFMToolbarButtons();
                return doc;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n Exception in Mainform New function \n");
                return null;
            }
        }

		/// <summary>
		/// Makes one pass over DocList and raises p_nID to one past every ID that is at least the
		/// current value. For IDs {3, 2} and a start of 2: 3 &gt;= 2 gives 4, then 2 &lt; 4 leaves
		/// 4. IDs below the running value are skipped, and the running value only grows past those
		/// that match, so the result never equals an ID in DocList.
		/// </summary>
		public int GetUnusedDocID(int p_nID)
		{
			foreach (CalibMDIDoc d in DocList)
			{
				if (d.docID >= p_nID)
					p_nID = d.docID + 1;
			}
			return p_nID;
		}

		// Add new document
		private CalibMDIDoc CreateDocument(string p_Str, int p_nType)
        {
            try
            {
                if (rb_NewWnd.Checked)
                {
					CalibMDIDoc doc = new CalibMDIDoc(this, p_Str, p_nType);
					documentCount++;
					doc.docID = GetUnusedDocID(documentCount);
					DocList.Add(doc);
					AddToExistingWindowComboBox(doc.docID);
					return doc;
				}
                return null;
            }
            catch 
            {  
            }
            return null;
		}

		// Add new document
		private CalibMDIDoc CreateDocument()
		{
            try
            {
                if (rb_NewWnd.Checked)
                {
					CalibMDIDoc doc = new CalibMDIDoc(this);					
					documentCount++;
					doc.docID = GetUnusedDocID(documentCount);					
					DocList.Add(doc);
					AddToExistingWindowComboBox(doc.docID);
					return doc;
				}
				return null; 
            }
            catch 
            {
            }
            return null;
		}

        /// <summary>
        /// Removes the first book with the given ID from DocList and the combo box and lowers the
        /// counter, clamped at 0. The break is needed because removing from DocList in the middle
        /// of a foreach would make the next step of the loop throw. The book itself is not disposed
        /// here.
        /// </summary>
        private void DestroyDocument(int p_nDocID)
        {
            try
            {
                foreach (CalibMDIDoc doc in DocList)
                {
                    if (doc.docID == p_nDocID)
                    {
                        RemoveComboBoxEntry(p_nDocID);
                        DocList.Remove(doc);
                        documentCount--;
                        if (documentCount < 0)
                            documentCount = 0;
                        break;
                    }
                }
            }
            catch { }
        }

        // Close all documents
        private void CloseAll()
        {
            try
            {
                AppClose = false;
                while (this.ActiveMdiChild != null && AppClose != true)
                {
                    WaveformView wfmView = (WaveformView)this.ActiveMdiChild;
                    wfmView.Close();
                }
                if (this.ActiveMdiChild == null)
                    this.CB_WaveBook.Items.Clear();
            }
            catch
            {
                Trace.WriteLine("\n EXCEPTION in MainForm::CloseAll");
            }
        }

        /// <summary>
        /// Resizes and redraws the first view of every book in DocList. The single try around the
        /// loop means one failure skips the remaining books.
        /// </summary>
        private void RefreshAllDoc()
        {
            try
            {
                WaveformView wfmView;
                foreach (CalibMDIDoc doc in DocList)
                {
                    wfmView = (WaveformView)doc.viewList[0];
                    if (wfmView != null)
                    {
                        wfmView.arbDisplayWfm1.SetPicBoxSize();
                        wfmView.SetYAxisParam();
                        wfmView.arbDisplayWfm1.InvalidateDispComp();
                        wfmView.Refresh();
                    }
                }
            }
            catch
            {
                Trace.WriteLine("\n EXCEPTION in MainForm::RefreshAllDoc");
            }
        }

        /// <summary>
        /// Greys out the items that need an open book, including the point-draw bar, the
        /// existing-window option and the multi-waveform panel. A missing item name throws and
        /// leaves the later items as they were.
        /// </summary>
        public void DisableItems()
        {
            try
            {
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_Save"].Enabled = false;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_SaveAs"].Enabled = false;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_Close"].Enabled = false;

                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_Cascade"].Enabled = false;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_TileVer"].Enabled = false;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_TileHor"].Enabled = false;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_CloseAll"].Enabled = false;

                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Save"].Enabled = false;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Cut"].Enabled = false;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Copy"].Enabled = false;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Paste"].Enabled = false;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Undo"].Enabled = false;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Redo"].Enabled = false;

                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Marker"].Enabled = false;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_FreeHand"].Enabled = false;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_HorDraw"].Enabled = false;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_VerDraw"].Enabled = false;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Cursor"].Enabled = false;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_PD_Enable"].Enabled = false;

                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Prev_Point"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Next_Point"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Table"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_DeletePoint"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_OntheFly_Enable"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_ClearAll"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Compile"].Enabled = false;
                dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].Enabled = false;


                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Validate"].Enabled = false;

                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomIn"].Enabled = false;
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_HorZoomIn"].Enabled = false;
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomOut"].Enabled = false;
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_Fit2Wnd"].Enabled = false;

                rb_ExistingWnd.Enabled = false;
                panelEx_MultiWfm_Subpanel.Enabled = false;

                // The channel side menus are removed only while an instrument is connected, and
                // AddChannelSideMenus in EnableItems has the same condition. A null VISA object
                // throws here, after all the items above have been disabled.
                if ((m_objArbVisa.GetConnectionStatus()) || (m_objArbEther.GetConnectionStatus()))
                    RemoveChannelSideMenus();
            }
            catch
            {
                Trace.WriteLine("\n EXCEPTION in DisableItems in MainForm");
            }
        }

        /// <summary>
        /// Turns back on the menu, standard, waveform and zoom items that DisableItems turns off.
        /// It leaves alone the point-draw bar items, the existing-window option and the
        /// multi-waveform panel. The empty catch hides a missing item name or a null connection
        /// object.
        /// </summary>
        public void EnableItems()
        {
            try
            {
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_Save"].Enabled = true;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_SaveAs"].Enabled = true;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_Close"].Enabled = true;

                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_Cascade"].Enabled = true;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_TileVer"].Enabled = true;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_TileHor"].Enabled = true;
                dotNetBarManager1.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_CloseAll"].Enabled = true;

                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Save"].Enabled = true;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Cut"].Enabled = true;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Copy"].Enabled = true;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Paste"].Enabled = true;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Undo"].Enabled = true;
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Redo"].Enabled = true;

                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Marker"].Enabled = true;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_FreeHand"].Enabled = true;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_HorDraw"].Enabled = true;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_VerDraw"].Enabled = true;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Cursor"].Enabled = true;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_PD_Enable"].Enabled = true;

                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Validate"].Enabled = true;

                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomIn"].Enabled = true;
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_HorZoomIn"].Enabled = true;
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomOut"].Enabled = true;
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_Fit2Wnd"].Enabled = true;

                if ((m_objArbVisa.GetConnectionStatus()) || (m_objArbEther.GetConnectionStatus()))
                    AddChannelSideMenus();
            }
            catch { }
        }

    }
}
