/*
 * Implements the main window's startup, shutdown, instrument connection and toolbar/menu command
 * state. Main sets up culture and crash handling, enforces one running instance, and runs
 * MainForm. When the form closes, ClosingMainAppHandler saves settings to the registry, stops the
 * scope scanner thread and disconnects the VISA and Ethernet objects. InstrumentConnect records
 * each new connection in m_ConnectedInstrList and builds the per-channel "send waveform" submenus.
 * Most other methods keep a DotNetBar toolbar button and its main-menu twin in the same Enabled or
 * Checked state, usually touching the menu item only while an MDI child is open. They also push
 * waveform size, sampling rate and instrument settings into the active WaveformView and its
 * document.
 */
namespace WaveExpress
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Diagnostics;

    using ArbConnect;
    using System.Threading;
    using DevComponents.DotNetBar;
    using System.Globalization;

    public partial class MainForm : System.Windows.Forms.Form, IMessageFilter {

        /// <summary>
        /// Handles closing of the main form. It runs three independent try blocks, so a failure in
        /// one does not stop the next: registry save, connection shutdown, then marker settings.
        /// </summary>
        public void ClosingMainAppHandler(object sender, CancelEventArgs e) {
            // Check if exit is called from close
            if (AppClose) {
                // When AppClose is set, the close is cancelled and nothing below runs, so no
                // settings are saved and no connection is closed.
                e.Cancel = true;
                return;
            }


            try {
                // All registry writes share one try block, so the first write that throws skips
                // every later write in the block.
                ArbRegistry arbregistryobj = new ArbRegistry();
                arbregistryobj.WriteRegistry(1, "Application", "InstrName", InstrName);
                arbregistryobj.WriteRegistry(1, "Application", "TimeScale", m_bShowTimeScale.ToString());

                string strVal = null;
                // The shortcut dock window is stored as "0" when it is in auto-hide mode and "1"
                // when it stays visible.
                if (dotNetBarManager1.Bars["dockwindow4"].AutoHide) {
                    strVal = ("0");
                } else {
                    strVal = ("1");
                }

                arbregistryobj.WriteRegistry(1, "Application", "Shortcut View", strVal);
                arbregistryobj.WriteToRegistry(0, "ShiftProperties", "Points", textBox_Edit_Points.Text);
                arbregistryobj.WriteToRegistry(0, "ShiftProperties", "Amplitude", textBox_Edit_Amp.Text);

                // Save Shift Rotate properties
                if (rb_Rotate.Checked) {
                    // The rotate radio button is stored as "0" and the other choice as "1", so
                    // whatever reads ShiftRotate back must use the same mapping.
                    arbregistryobj.WriteToRegistry(0, "ShiftProperties", "ShiftRotate", "0");
                } else {
                    arbregistryobj.WriteToRegistry(0, "ShiftProperties", "ShiftRotate", "1");
                }
                arbregistryobj.WriteToRegistry(0, "ShiftProperties", "Direction", m_sDirection);

                arbregistryobj = null;
            } catch {
            }

            // Close socket connection
            try {
                //Abort and wait only if Scopeacq window has been opned atleast onece.
                if (l_objScopeAcq != null && ScopeAcquistion.m_InstrScannerThread != null && ScopeAcquistion.m_InstrScannerThread.IsAlive) {
                    // Thread.Abort raises a ThreadAbortException inside the scanner thread, and
                    // Join then blocks the UI thread until that thread has ended.
                    ScopeAcquistion.m_InstrScannerThread.Abort();

                    ScopeAcquistion.m_InstrScannerThread.Join();

                    // Yields the time slice repeatedly until IsAlive reports false.
                    while (ScopeAcquistion.m_InstrScannerThread.IsAlive)
                        Thread.Sleep(0);
                }

                // Each transport object is disconnected and then nulled, so later code that tests
                // these fields sees no live connection.
                if (m_objArbVisa != null) {
                    m_objArbVisa.Disconnect();
                    m_objArbVisa = null;
                }

                if (m_objArbEther != null) {
                    m_objArbEther.Disconnect();
                    m_objArbEther = null;
                }

                this.Exit();
                this.Kill2();

            } catch {
            }

            // Marker settings are saved in a separate try block, so they are written even if the
            // registry or disconnect steps above failed.
            try {
                Utils objutils = new Utils();
                objutils.Set_MkrSettings_To_Registry(MainMarkerVisible);
            } catch { }
        }

        /// <summary>
        /// The single-threaded apartment is required for Windows Forms controls, the clipboard and
        /// COM-based components used by the UI.
        /// </summary>
        [STAThread]
        public static void Main(string[] args) {
            // Uses the invariant culture on the UI thread so numbers are formatted and parsed with
            // '.' as the decimal separator whatever the user's locale.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            Arguments CommandLine = new Arguments(args);

            string arg = null;
            string WFM_File = null;

            // With the C switch, exactly two arguments make the second one the connect resource
            // string. Any other count prints a message and starts with no connect string. Without
            // the switch, a single argument is taken as a waveform file to open.
            if (CommandLine["C"] != null) {
                Console.WriteLine("Connect value: " + (args.GetLength(0) > 1 ? args[1] : string.Empty));
                if (args.GetLength(0) == 2) {
                    arg = args[1];
                }
                else {
                    Console.WriteLine("\n No Resource string given as input ");

                }
            } else if (args.GetLength(0) == 1) {
                WFM_File = args[0];
            }


            // Registered before the form is created, so unhandled exceptions from construction
            // onward reach FinalExceptionHandler.
            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(FinalExceptionHandler);


            // success, only instance
            using (Mutex mut = new Mutex(false, "SINGLE_INSTANCE_MUTEX")) {
                // WaitOne with a zero timeout returns at once. A false result means another
                // process holds the named mutex, so this one shows an error and exits.
                if (!mut.WaitOne(0, false) ) {
                    MessageBox.Show("1001: ArbExpress Instance already running",
                    "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The mutex stays owned for the whole life of Application.Run because the using
                // block only disposes it after the form's message loop ends.
                MainForm AppForm = new MainForm(arg, WFM_File); ;

                try {
                    BeltaraSplashScreen.ShowSplashScreen();
                } catch { }

                // Clears the layout flag before the first message pump. DoEvents lets the splash
                // screen and any pending window messages be processed.
                AppForm.m_bLayoutCalled = false;
                Application.DoEvents();

                // These sleeps hold the splash screen for 2690 ms in total
                // (500+900+100+400+50+240+500) before the main form is shown.
                Thread.Sleep(500);
                Thread.Sleep(900);
                Thread.Sleep(100);
                Thread.Sleep(400);
                Thread.Sleep(50);
                Thread.Sleep(240);
                Thread.Sleep(500);
                GC.Collect();

                Application.Run(AppForm);
            } 
        }

        /// <summary>
        /// Last-chance handler for exceptions no code caught. A restart is offered only when the
        /// runtime reports the process is terminating.
        /// </summary>
        private static void FinalExceptionHandler(object Sender, UnhandledExceptionEventArgs Args) {
            Exception ex = (Exception)Args.ExceptionObject;
            GC.Collect();

            if(Args.IsTerminating && MessageBox.Show("Application has detected fatal error." +
            "\nClick OK button to restart ArbExpress again.", "ArbExpress", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
            == DialogResult.OK ) {
                // Asks the message loop to end, then launches a new process from the same
                // executable path.
                Application.Exit();
                Process.Start(Application.ExecutablePath);
            }

        }

        private void menuItem1_Click(object sender, System.EventArgs e) {
        }

        private void menuItem1_Click_1(object sender, System.EventArgs e) {
        }

        #region CONNECTIVITY

        /// <summary>
        /// Called when a VISA or Ethernet object reports a connection. It records the instrument
        /// and makes it the current one.
        /// </summary>
        public void InstrumentConnect(object sender, ArbConnectParam e) {
            string strInterfaceType  = string.Empty;

            try {
                // When the flag is already set, the call only clears it and returns. Since a
                // handled call sets the flag at the end, the next call after it is consumed this
                // way and the one after that is recorded.
                if (m_bArbFlag) {
                    m_bArbFlag = false;
                    return;
                }

                m_bArbConnected = true;
                // The transport is chosen from the runtime type name of the sender. Only a type
                // named exactly "ArbVisa" counts as VISA, and any other sender is treated as
                // Ethernet.
                Type objCaller = sender.GetType();

                if (objCaller.Name == "ArbVisa") {
                    strInterfaceType = "VISA";
                } else {
                    strInterfaceType = "ETHERNET";
                }

                // Declared without new and then filled field by field, so this is a value type.
                // The list therefore holds its own copy, and m_connectedInstrDetails gets a
                // separate copy.
                CONNECTEDINSTR_DETAILS objConnectedElement;

                if (strInterfaceType == "VISA") {
                    objConnectedElement.m_strConnectionType = strInterfaceType;
                    objConnectedElement.m_strInterfaceString = m_objArbVisa.m_sInterfaceString;
                    objConnectedElement.m_strInstrName = m_objArbVisa.m_strInstrName;
                    objConnectedElement.m_nviAWGSession = m_objArbVisa.m_nviAWGSession;
                    objConnectedElement.m_nDefaultRM = m_objArbVisa.m_nDefaultRM;
                    objConnectedElement.m_objArbRef = m_objArbVisa;
                    m_ConnectedInstrList.Add(objConnectedElement);
                    m_connectedInstrDetails = objConnectedElement;
                    InstrName = m_objArbVisa.m_strInstrName;
                } else {
                    objConnectedElement.m_strConnectionType = strInterfaceType;
                    objConnectedElement.m_strInterfaceString = m_objArbEther.m_sInterfaceString;
                    objConnectedElement.m_strInstrName = m_objArbEther.m_strInstrName;
                    objConnectedElement.m_objArbRef = m_objArbEther;
                    // Ethernet connections have no VISA session or resource manager, so both
                    // handles are stored as zero.
                    objConnectedElement.m_nviAWGSession = 0;
                    objConnectedElement.m_nDefaultRM = 0;
                    m_ConnectedInstrList.Add(objConnectedElement);
                    m_connectedInstrDetails = objConnectedElement;
                    InstrName = m_objArbEther.m_strInstrName;
                }

                m_bArbFlag = true;
                // Channel submenus are only built when a waveform window is open, because
                // AddChannelSideMenus also updates that window's context menu.
                if (this.ActiveMdiChild != null)
                {
                    this.AddChannelSideMenus();
                }

            } catch {
                System.Diagnostics.Trace.WriteLine("Exception in MainForm->InstrumentConnect(object sender, ArbConnect.ArbConnectParam e )");
            }
        }

        public void SetIVisaObjAddr(ref ArbConnect.ArbVisa m_objIVisa) {
        }

        /// <summary>
        /// Builds one "Channel n" entry per instrument channel under both the toolbar's and the
        /// Communication menu's send-waveform items.
        /// </summary>
        private void AddChannelSideMenus()
        {
            try
            {
                Utils objUtils = new Utils();
                // The channel count comes back as a string for the connected instrument name. If
                // it cannot be converted, Convert.ToInt32 throws and the catch leaves the menus
                // unchanged.
                string strCh = objUtils.GetChannelFromInstrument(m_connectedInstrDetails.m_strInstrName);

                int iNoOfCh = Convert.ToInt32(strCh);
                string strMenuItemName = "mnuCh ";
                string strMenuName = "Channel ";

                // Example: a count of 2 creates items named "mnuCh 1" and "mnuCh 2" with captions
                // "Channel 1" and "Channel 2". Each item object is added to both submenus.
                for (int j = 0; j < iNoOfCh; j++)
                {
                    string name = strMenuItemName + (j + 1).ToString();
                    string menuName = strMenuName + (j + 1).ToString();
                    ButtonItem newItem = new ButtonItem(name, menuName);
 
                    this.dotNetBarManager1.Bars["InstBar"].Items["tb_SendWfm"].SubItems.Add(newItem);
                    this.dotNetBarManager1.Bars["mainmenu"].Items["mnu_Comm"].SubItems["mnu_SendWfm"].SubItems.Add(newItem);
                }

                this.dotNetBarManager1.Bars["InstBar"].RecalcLayout();
                // The cast throws InvalidCastException if the active child is another form type.
                // The catch then skips the context-menu update.
                WaveformView objWaveView = (WaveformView)this.ActiveMdiChild;

                if (objWaveView != null)
                {
                    objWaveView.AddChannelContextSideMenus();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reverses AddChannelSideMenus by clearing both send-waveform submenus and the active
        /// view's channel context entries.
        /// </summary>
        public void RemoveChannelSideMenus()
        {
            try
            {
                (this.dotNetBarManager1.Bars["InstBar"].Items["tb_SendWfm"].SubItems as DevComponents.DotNetBar.SubItemsCollection).Clear();
                (this.dotNetBarManager1.Bars["mainmenu"].Items["mnu_Comm"].SubItems["mnu_SendWfm"].SubItems as DevComponents.DotNetBar.SubItemsCollection).Clear();

                // Both bars are recalculated so the emptied submenus are redrawn without stale
                // entries.
                this.dotNetBarManager1.Bars["InstBar"].RecalcLayout();
                this.dotNetBarManager1.Bars["mainmenu"].RecalcLayout();

                WaveformView objWaveView = (WaveformView)this.ActiveMdiChild;
                if (objWaveView != null)
                {
                    objWaveView.RemoveChannelContextSideMenus();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region WORKSPACE functions Arb

        /// <summary>
        /// Opens the file-transfer dialog modally, passing the connection objects and lists by
        /// reference so the dialog can change the form's own fields.
        /// </summary>
        public void ArbFileTransfer(bool bHideInstrCntrl) {
            try {
                // bArbConnect stays true while the modal dialog is open, so a second request
                // during that time does nothing.
                if (!bArbConnect) {
                    this.Cursor = Cursors.WaitCursor;
                    // Wraps the backing list in a thread-safe wrapper before handing it to the
                    // dialog.
                    m_ArbList = ArrayList.Synchronized(m_ArbList1);

                    m_objFTDlg = new FileConnectivity(this, ref m_objArbVisa, ref m_objArbEther,
                                                             ref m_ConnectedInstrList,
                                                             ref m_ArbList, bHideInstrCntrl);

                    bArbConnect = true;
                    // ShowDialog blocks here until the dialog closes. Only then is the cursor
                    // restored and the guard cleared.
                    m_objFTDlg.ShowDialog();
                    this.Cursor = Cursors.Default;
                    bArbConnect = false;
                }
            } catch { }
        }
        /// <summary>
        /// Opens the scope acquisition dialog once at a time, guarded by bScopeAcq in the same way
        /// as ArbFileTransfer.
        /// </summary>
        private void ScopeAcquisition() {
            try {
                if (!bScopeAcq) {
                    m_ConnectedScopeList = ArrayList.Synchronized(m_ConnectedScopeList1);

                    // The dialog object is kept in l_objScopeAcq after it closes.
                    // ClosingMainAppHandler tests this field before touching the scanner thread.
                    l_objScopeAcq = new ScopeAcquistion(ref m_TdsScope, ref m_ConnectedScopeList);

                    // Waveforms imported from the scope are routed to AutoloadTdsWfm through this
                    // event.
                    l_objScopeAcq.ImportWaveformEvent += new WaveExpress.ScopeAcquistion.ImportWaveformEventHandler(AutoloadTdsWfm);

                    bScopeAcq = true;
                    l_objScopeAcq.ShowDialog();
                    bScopeAcq = false;
                }
            } catch { 
            }
        }
        /// <summary>
        /// Opens the scope acquisition wizard. Unlike ScopeAcquisition, it has no re-entry flag,
        /// and each call builds a new sheet.
        /// </summary>
        private void ScopeAcquisitionWizard() {
            try {
                m_ConnectedScopeList = ArrayList.Synchronized(m_ConnectedScopeList1);
                m_objScopeAcqSheet = new ScopeAcqSheet(ref m_TdsScope, ref m_ConnectedScopeList, this);

                m_objScopeAcqSheet.ShowDialog();
            } catch {
            }
        }

        private void InstrumentControl() {
        }

        #endregion

        #region TOOLBAR functions Arb

        # region STANDARD toolbar functions

        /// <summary>
        /// Enables or disables Undo on the standard toolbar and in the Edit menu together.
        /// </summary>
        public void SetCommandUndo(bool p_bVal) {
            try {
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Undo"].Enabled = p_bVal;
                dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_Undo"].Enabled = p_bVal;
            } catch { }
        }

        /// <summary>
        /// Enables or disables Redo on the standard toolbar and in the Edit menu together.
        /// </summary>
        public void SetCommandRedo(bool p_bVal) {
            try {
                dotNetBarManager1.Bars["TB_Standard"].Items["tb_Redo"].Enabled = p_bVal;
                dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_Redo"].Enabled = p_bVal;
            } catch { }
        }

        /// <summary>
        /// Paste is enabled only when the caller asks for it and GlobalClass reports data is
        /// available. Either condition being false takes the disable branch.
        /// </summary>
        public void EnablePasteTBButton(bool p_bVal) {
            try {
                if (p_bVal && GlobalClass.IsDataAvailable) {
                    this.dotNetBarManager1.Bars["TB_Standard"].Items["tb_Paste"].Enabled = true;
                    this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_Paste"].Enabled = true;

                    // The active child's context-menu Paste entry follows the same state as the
                    // toolbar and menu.
                    if (this.ActiveMdiChild != null) {
                        WaveformView objWindow = (WaveformView)this.ActiveMdiChild;
                        objWindow.EnabledPasteCMnu(true);

                    }
                } else {
                    // The toolbar button is always disabled here, but the Edit menu item and
                    // context menu are only disabled when a waveform window is open.
                    this.dotNetBarManager1.Bars["TB_Standard"].Items["tb_Paste"].Enabled = false;
                    if (this.ActiveMdiChild != null) {
                        WaveformView objWindow = (WaveformView)this.ActiveMdiChild;
                        this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_Paste"].Enabled = false;
                        objWindow.EnabledPasteCMnu(false);
                    }
                }
            } catch {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION in EnablePasteTBButton");
            }
        }

        /// <summary>
        /// Sets the checked state of the Cursor button on the waveform toolbar only; no menu item
        /// is touched.
        /// </summary>
        public void SetCommandCursor(bool p_bVal) {
            try {
                ButtonItem cursorButtonItem = (ButtonItem)this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Cursor"];
                cursorButtonItem.Checked = p_bVal;
            } catch {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION in EnablePasteTBButton");
            }
        }

        /// <summary>
        /// Sets the checked state of the Marker button on the waveform toolbar only.
        /// </summary>
        public void SetCommandMarker(bool p_bVal) {
            try {
                ButtonItem markerButtonItem = (ButtonItem)this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Marker"];
                markerButtonItem.Checked = p_bVal;
            } catch { }
        }

        /// <summary>
        /// Stores the time-scale flag even with no window open. The closing handler saves it to the
        /// registry, while the menu check mark is only updated when a child is active.
        /// </summary>
        public void SetTimescale(bool p_bVal) {
            try {
                m_bShowTimeScale = p_bVal;

                if (this.ActiveMdiChild != null) {
                    ButtonItem mnubarItem2 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_TimeScale"];
                    mnubarItem2.Checked = p_bVal;
                }
            } catch { }
        }

        /// <summary>
        /// Opens the waveform properties dialog. Only an OK result resizes the active window's
        /// waveforms, using the size, resample, rate and instrument fields as they stand at that
        /// point.
        /// </summary>
        public void SetCommandWaveformProperties() {
            try {
                WaveformPoperties objWFMProperties = new WaveformPoperties(this);

                if (objWFMProperties.ShowDialog() == DialogResult.OK) {
                    this.ResizeWaveform();
                }
            } catch { }
        }

        /// <summary>
        /// Resizes every waveform in the active document to m_nWaveformSize using m_nResample, and
        /// applies m_dbSR and m_nInstr.
        /// </summary>
        private void ResizeWaveform() {
            try {
                double[] arrResample = null;
                int[] arrMarkers1 = null;
                int[] arrMarkers2 = null;

                WaveformSeries objWaveformSeries = null;

                WaveformView objWaveformView = null;
                CalibMDIDoc objWaveDocument = null;

                if (this.ActiveMdiChild == null){
                    return;
                }

                objWaveformView = (WaveformView)this.ActiveMdiChild;
                objWaveDocument = objWaveformView.GetDocument();

                // The view gets the new sampling rate before the document check, so it is updated
                // even when no document is returned.
                objWaveformView.SetSamplingRate(m_dbSR);

                if (objWaveDocument == null)
                {
                    return;
                }

                // Marks the first two dirty flags of the document so its changes are treated as
                // unsaved.
                objWaveDocument.isDirty[0] = true;
                objWaveDocument.isDirty[1] = true;

                //Resize all the waveforms

                for (int iWfm = 0; iWfm < objWaveDocument.WfmSeriesList.Count; iWfm++) {
                    // The view's current samples and both marker arrays are copied into the series
                    // first, so the resize starts from what is on screen.
                    arrResample = objWaveformView.GetWaveformData(iWfm);

                    arrMarkers1 = objWaveformView.GetMarker1(iWfm);
                    arrMarkers2 = objWaveformView.GetMarker2(iWfm);

                    long lSize = arrResample.GetLength(0);

                    objWaveformSeries = objWaveDocument.GetWaveformSeries(iWfm);
                    objWaveformSeries.SetWaveformData(arrResample, arrMarkers1, arrMarkers2);
                    // Push the waveform onto the undo stack before it is resized.
                    objWaveformView.PushDataToStack(iWfm);
                    objWaveformSeries.ResizeWaveform(m_nWaveformSize, m_nResample);
                    objWaveformSeries.SetSamplingRate(m_dbSR);
                    objWaveformSeries.InstrumentID = m_nInstr;

                    // The resized samples and markers are written back from the series into the
                    // view.
                    objWaveformView.SetDataValue(iWfm, objWaveformSeries.m_dbVal);
                    objWaveformView.SetMarkerValue(iWfm,
                                        objWaveformSeries.m_nMark1,
                                        objWaveformSeries.m_nMark2);
                    // The last valid point index is the size minus one. For example, a size of
                    // 1000 gives a maximum point of 999.
                    objWaveformView.SetMaxPointValue(iWfm, m_nWaveformSize - 1);

                    arrResample = null;
                }

                // After all waveforms are resized, the cursors span the full new range, from 0 to
                // size minus one.
                objWaveformView.SetCursorOnResize(0, m_nWaveformSize - 1);

            } catch {
            }
        }

        /// <summary>
        /// Stores the chosen instrument, size, sampling rate and resample settings in the form's
        /// fields, and pushes instrument and rate into the active view.
        /// </summary>
        public void SetWaveformProperties(int p_nInstr, long p_nWfmSize, double p_dbSR, int p_nResample)
        {
            try
            {
                m_dbSR = p_dbSR;
                m_nInstr = p_nInstr;
                m_nResample = p_nResample;
                Utils objeUtils = new Utils();
                // The displayed instrument name is looked up from the numeric ID, so InstrName
                // always follows p_nInstr.
                this.InstrName = objeUtils.GetFullInstrumentNameFromID(p_nInstr);

                m_nWaveformSize = p_nWfmSize;

                if (this.ActiveMdiChild != null)
                {
                    WaveformView objWaveView = (WaveformView)this.ActiveMdiChild;
                    objWaveView.Instrument = m_nInstr;
                    objWaveView.SetSamplingRate(p_dbSR);

                    CalibMDIDoc objWaveDoc = objWaveView.GetDocument();

                    if (objWaveDoc == null)
                    {
                        return;
                    }

                    // ActiveWaveform indexes WfmSeriesList. An index outside the list throws and
                    // the catch ends the method.
                    WaveformSeries objWaveSeries = (WaveformSeries)objWaveDoc.WfmSeriesList[objWaveView.ActiveWaveform];
                    if (objWaveSeries == null)
                    {
                        return;
                    }

                    // For instruments in the AFG3K ID range, the rate passed in is replaced by one
                    // derived from the waveform size. This override is skipped when there is no
                    // document or active series.
                    if (m_nInstr >= (int)Utils.EnumInstrumentIndex.MIN_AFG3K_MODEL &&
                        m_nInstr <= (int)Utils.EnumInstrumentIndex.AFG_n_MAX_AFG3K_MODEL)
                    {
                        p_dbSR = GetAFG3KSampling_Rate(p_nWfmSize);
                        m_dbSR = p_dbSR;
                        objWaveView.SetSamplingRate(p_dbSR);
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Fills the ref parameters with the current instrument, size and sampling rate. It returns
        /// 0 when they come from the active waveform series and -1 in every other case.
        /// </summary>
        public int GetWaveformProperties(ref int p_nInstr, ref long p_nWfmSize, ref double p_dbSR)
        {
            WaveformView objWaveView = (WaveformView)this.ActiveMdiChild;

            try
            {

                Utils objeUtils = new Utils();
                string strID = objeUtils.GetIDFromInstrument(this.InstrName);
                // The instrument ID is derived from InstrName. When no view is open, it is
                // replaced by the stored m_nInstr just below.
                p_nInstr = Convert.ToInt32(strID);

                if (objWaveView == null)
                    {
                    p_nInstr = m_nInstr;
                    p_nWfmSize = m_nWaveformSize;
                    p_dbSR = m_dbSR;
                    // With no waveform window, the stored fields are returned together with -1, so
                    // callers can tell these are defaults and not read from a waveform.
                    return -1;
                }

                CalibMDIDoc objWaveDoc = objWaveView.GetDocument();
                if (objWaveDoc == null)
                {
                    return -1;
                }

                WaveformSeries objWaveSeries = (WaveformSeries)objWaveDoc.WfmSeriesList[objWaveView.ActiveWaveform];

                if (objWaveSeries == null)
                {
                    return -1;
                }

                // If the display component's size disagrees with the series size, the active
                // series is refreshed before it is read.
                if (!objWaveView.CheckWfmSizeWithDisplayComponent(objWaveSeries.WaveformSize))
                {
                    objWaveView.UpdateActiveWaveformSeries();
                }

                // The size is cast to int before being stored into the long parameter, so values
                // above int.MaxValue do not survive this step.
                p_nWfmSize = (int)objWaveSeries.WaveformSize;
                p_dbSR = objWaveSeries.m_dbSamplingRate;

                if (p_nInstr >= (int)Utils.EnumInstrumentIndex.MIN_AFG3K_MODEL &&
                    p_nInstr <= (int)Utils.EnumInstrumentIndex.AFG_n_MAX_AFG3K_MODEL)
                {
                    // For AFG3K-range instruments, the rate is recomputed from the size and
                    // written back to m_dbSR, the series and the view, so all three agree.
                    p_dbSR = GetAFG3KSampling_Rate(p_nWfmSize);

                    m_dbSR = p_dbSR;
                    objWaveSeries.SetSamplingRate(p_dbSR);
                    objWaveView.SetSamplingRate(p_dbSR);
                }
            }
            catch
            {
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Picks one of two sampling rates from the instrument spec for InstrName, depending on the
        /// waveform size.
        /// </summary>
        public double GetAFG3KSampling_Rate(long p_nSize) {
            // Starts from the ONE_M_RATE value. This is what is returned if loading the spec
            // throws before a rate is chosen.
            double dbSR = (int)Utils.SAMPLING_RATE.ONE_M_RATE;

            try {
                TourbillonInstSpec objTourbillion = new TourbillonInstSpec(0, 0);
                InstrumentSpec objISpec = new InstrumentSpec();

                objISpec.GetInstSpecForTourbillon(ref objTourbillion, InstrName);

                // Sizes up to and including the MAX_SAMPLING_RATE threshold take StepOne_SR, and
                // larger sizes take StepTwo_SR. A size equal to the threshold therefore uses the
                // first rate.
                if (p_nSize <= (int) Utils.LOW_FREQ.MAX_SAMPLING_RATE) {
                    dbSR = objTourbillion.StepOne_SR;
                } else {
                    dbSR = objTourbillion.StepTwo_SR;
                }

            } catch {
                // Ignore
            }
            return dbSR;
        }

        /// <summary>
        /// Mode 0 checks or clears the box zoom-in pair and always clears the horizontal zoom pair.
        /// Mode 1 does the reverse. Any other mode changes nothing.
        /// </summary>
        public void SetCommandZoomIN(int p_nMode, bool p_bVal) {
            try {
                ButtonItem zoomInItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomIn"]);
                ButtonItem mnubarItem = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_ZoomIn"];
                ButtonItem incZooomItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Zoom"].Items["tb_HorZoomIn"]);
                ButtonItem mnubarItem1 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_HorZoomIn"];

                if (p_nMode == 0) {
                    zoomInItem.Checked = p_bVal;
                    mnubarItem.Checked = p_bVal;
                    incZooomItem.Checked = false;
                    mnubarItem1.Checked = false;
                } else if (p_nMode == 1) {
                    zoomInItem.Checked = false;
                    mnubarItem.Checked = false;
                    incZooomItem.Checked = p_bVal;
                    mnubarItem1.Checked = p_bVal;
                }
            } catch { }
        }

        /// <summary>
        /// Sets only the horizontal zoom-in pair and leaves the box zoom-in buttons as they are.
        /// </summary>
        public void SetCommandHorZoomIN(bool p_bVal) {
            try {
                ButtonItem incZooomItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Zoom"].Items["tb_HorZoomIn"]);
                ButtonItem mnubarItem1 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_HorZoomIn"];

                incZooomItem.Checked = p_bVal;
                mnubarItem1.Checked = p_bVal;
            } catch { }
        }

        /// <summary>
        /// The zoom-out toolbar button is always updated, but its menu twin only while a waveform
        /// window is open.
        /// </summary>
        public void SetCommandZoomOUT(bool p_bVal) {
            try {
                ButtonItem zoomOutItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomOut"]);
                zoomOutItem.Enabled = p_bVal;

                if (this.ActiveMdiChild != null) {
                    ButtonItem mnubarItem = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_ZoomOut"];
                    mnubarItem.Enabled = p_bVal;
                }
            } catch { }
        }

        /// <summary>
        /// Enables or disables fit-to-window on both the zoom toolbar and the Display menu.
        /// </summary>
        public void SetCommandZoomFit2Wnd(bool p_bVal) {
            try {
                dotNetBarManager1.Bars["TB_Zoom"].Items["tb_Fit2Wnd"].Enabled = p_bVal;
                dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_Fit2Wnd"].Enabled = p_bVal;
            } catch { }
        }

        # endregion

        #region EDIT MODE toolbar functions

        /// <summary>
        /// Turns the four drawing tools on or off together. The Edit menu entries follow only when
        /// a waveform window is open.
        /// </summary>
        public void SetEditMode(bool p_bVal) {
            try {
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_FreeHand"].Enabled = p_bVal;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_HorDraw"].Enabled = p_bVal;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_VerDraw"].Enabled = p_bVal;
                dotNetBarManager1.Bars["TB_Waveform"].Items["tb_PD_Enable"].Enabled = p_bVal;

                if (this.ActiveMdiChild != null) {
                    this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_FreeHand"].Enabled = p_bVal;
                    this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_HorDraw"].Enabled = p_bVal;
                    this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_VerDraw"].Enabled = p_bVal;
                    this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_EnablePtDraw"].Enabled = p_bVal;
                }
            }catch { }

        }

        /// <summary>
        /// Makes the four drawing modes mutually exclusive: the chosen mode's toolbar and menu pair
        /// get p_bVal and the other three pairs are cleared.
        /// </summary>
        public void SetCommandFreeHandEdit(int p_Mode, bool p_bVal)
        {
            try
            {
                ButtonItem freeHandItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_FreeHand"]);
                ButtonItem mnubarItem = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_FreeHand"];

                ButtonItem hordrawItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_HorDraw"]);
                ButtonItem mnubarItem1 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_HorDraw"];

                ButtonItem verDrawItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_VerDraw"]);
                ButtonItem mnubarItem2 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_VerDraw"];

                ButtonItem PDDrawItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_PD_Enable"]);
                ButtonItem mnubarItem3 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_EnablePtDraw"];

                bool blnFlag = false;
                switch (p_Mode)
                {
                    // MODE_NONE clears all four pairs regardless of p_bVal and resets EditMode.
                    case (int)DrawMode.MODE_NONE:

                        freeHandItem.Checked = false;
                        mnubarItem.Checked = false;

                        hordrawItem.Checked = false;
                        mnubarItem1.Checked = false;

                        verDrawItem.Checked = false;
                        mnubarItem2.Checked = false;

                        PDDrawItem.Checked = false;
                        mnubarItem3.Checked = false;
                        EditMode = (int)DrawMode.MODE_NONE;

                        break;
                    case (int)DrawMode.MODE_FREE_HAND:

                        freeHandItem.Checked = p_bVal;
                        mnubarItem.Checked = p_bVal;
                        hordrawItem.Checked = false;
                        mnubarItem1.Checked = false;
                        verDrawItem.Checked = false;
                        mnubarItem2.Checked = false;
                        PDDrawItem.Checked = false;
                        mnubarItem3.Checked = false;
                        // EditMode changes only when the mode is switched on. Turning free-hand
                        // off unchecks its buttons but leaves EditMode unchanged.
                        if (p_bVal)
                            EditMode = (int)DrawMode.MODE_FREE_HAND;
                        break;

                    case (int)DrawMode.MODE_HOR_SCAN:

                        freeHandItem.Checked = false;
                        mnubarItem.Checked = false;
                        hordrawItem.Checked = p_bVal;
                        mnubarItem1.Checked = p_bVal;
                        verDrawItem.Checked = false;
                        mnubarItem2.Checked = false;
                        PDDrawItem.Checked = false;
                        mnubarItem3.Checked = false;
                        // Same rule as free-hand. For example, MODE_HOR_SCAN with false clears
                        // every button, leaves EditMode as it was, and disables the point-draw
                        // controls below.
                        if (p_bVal)
                            EditMode = (int)DrawMode.MODE_HOR_SCAN;
                        break;

                    case (int)DrawMode.MODE_VER_LINE_SCAN:

                        freeHandItem.Checked = false;
                        mnubarItem.Checked = false;
                        hordrawItem.Checked = false;
                        mnubarItem1.Checked = false;
                        verDrawItem.Checked = p_bVal;
                        mnubarItem2.Checked = p_bVal;
                        PDDrawItem.Checked = false;
                        mnubarItem3.Checked = false;
                        if (p_bVal)
                            EditMode = (int)DrawMode.MODE_VER_LINE_SCAN;

                        break;
                    case (int)DrawMode.MODE_POINT_DRAW:

                        freeHandItem.Checked = false;
                        mnubarItem.Checked = false;
                        hordrawItem.Checked = false;
                        mnubarItem1.Checked = false;
                        verDrawItem.Checked = false;
                        mnubarItem2.Checked = false;
                        PDDrawItem.Checked = p_bVal;
                        mnubarItem3.Checked = p_bVal;
                        // Point draw is the only mode that resets EditMode to MODE_NONE when
                        // switched off.
                        if (p_bVal)
                            EditMode = (int)DrawMode.MODE_POINT_DRAW;
                        else
                            EditMode = (int)DrawMode.MODE_NONE;

                        // blnFlag is true only when point draw is switched on, so the point-draw
                        // menu and toolbar controls below are enabled only in that case.
                        blnFlag = p_bVal;
                        break;
                    default:
                        // An unknown mode resets EditMode and returns before the point-draw
                        // controls are updated, leaving all check marks as they were.
                        EditMode = (int)DrawMode.MODE_NONE;
                        return;
                }

                // Runs for every known mode, enabling the point-draw controls only for point draw
                // on and disabling them otherwise.
                EnablePD_Menu_ToolbarButtons(blnFlag);
            }
            catch { }
        }

        /// <summary>
        /// Sets the graticule check mark in the Display menu, but only while a waveform window is
        /// open.
        /// </summary>
        public void ShowGraticule(bool p_bVal) {

            try {
                if (this.ActiveMdiChild != null) {
                    ButtonItem mnubarItem3 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_Graticule"];
                    mnubarItem3.Checked = p_bVal;
                }
            } catch { }
        }

        /// <summary>
        /// Asks the view settings object to load the waveform display settings. Any failure is
        /// ignored.
        /// </summary>
        public void LoadNewVisualSettings() {
            try {
                 m_objViewSettings.LoadWaveformSettings();
            } catch { }
        }

        public void SetCommandCursorStatus() {
        }

        /// <summary>
        /// An axis type of 0 checks the time-scale menu item, and any other value clears it.
        /// </summary>
        public void SetCommandXAxisType(int p_nVal)
        {
            try
            {
                if (this.ActiveMdiChild != null)
                {
                    ButtonItem mnubarItem2 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_TimeScale"];
                    mnubarItem2.Checked = (p_nVal == 0) ? true : false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks or unchecks the Marker icon
        /// </summary>
        public void SetMarker(bool p_bVal)
        {
            try
            {
                // The toolbar Marker button is always updated.
                ButtonItem cursorButtonItem = (ButtonItem)(this.dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Marker"]);
                cursorButtonItem.Checked = p_bVal;

                // The Display menu Marker item is only updated while a waveform window is open.
                if (this.ActiveMdiChild != null)
                {
                    ButtonItem mnubarItem1 = (ButtonItem)this.dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnuCh_Marker"];
                    mnubarItem1.Checked = p_bVal;
                }
            }
            catch { }
        }
        #endregion


        #endregion

    }
}
