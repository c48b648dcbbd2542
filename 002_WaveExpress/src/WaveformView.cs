using System;
using System.Windows.Forms;
using DisplayComponent;
using DevComponents.DotNetBar;

namespace WaveExpress
{
	/// <summary>
	/// The document window of the main window (MDI child, "Wave Book n"): shows the waveforms of
	/// one CalibMDIDoc, at most two, on a DisplayComponent.ArbDisplayWfm. Slot n of the display
	/// holds series n of the document. The menu and toolbar commands reach the window through
	/// ExecuteToolbarCommands (one case per item name); the display's state events are passed on
	/// to the main window's toolbars, and while the window is active its commands of the merged
	/// menus (mnuCh_..) and its clock in the status bar are joined to the main window's bars.
	/// </summary>
	public class WaveformView : System.Windows.Forms.Form, IMdiChildMenuMerge
	{
		public DisplayComponent.ArbDisplayWfm arbDisplayWfm1;

		private CalibMDIDoc m_objDoc;
		private MainForm m_objMainForm;
		private int m_nActiveWaveform;
		private int m_nInstrument;
		private int m_nChannelNo = 1;
		private double m_dbSamplingRate;
		/// <summary>
		/// "Wave Book n-" as given by the document; the file names of its waveforms follow it.
		/// </summary>
		private string m_sCaption = "";
		private string m_sCursorDiff = "";
		private ValidateUtil m_objFormatUtil = new ValidateUtil();
		/// <summary>
		/// The main window's bars while this window's items are merged into them (else null), and
		/// the status bar label that shows the clock.
		/// </summary>
		private DotNetBarManager m_objBarManager;
		private LabelItem m_objClockLabel;

		public WaveformView(CalibMDIDoc p_objDoc, MainForm p_objMainForm)
		{
			m_objDoc = p_objDoc;
			m_objMainForm = p_objMainForm;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.arbDisplayWfm1 = new DisplayComponent.ArbDisplayWfm();
			this.SuspendLayout();
			// 
			// arbDisplayWfm1
			// 
			this.arbDisplayWfm1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.arbDisplayWfm1.Name = "arbDisplayWfm1";
			this.arbDisplayWfm1.ArbUndoEvent += new ArbDisplayWfm.ArbWfmUndoEventHandler(this.arbDisplayWfm1_ArbUndoEvent);
			this.arbDisplayWfm1.ArbRedoEvent += new ArbDisplayWfm.ArbWfmRedoEventHandler(this.arbDisplayWfm1_ArbRedoEvent);
			this.arbDisplayWfm1.ArbZoomInEvent += new ArbDisplayWfm.ArbWfmZoomInEventHandler(this.arbDisplayWfm1_ArbZoomInEvent);
			this.arbDisplayWfm1.ArbZoomOutEvent += new ArbDisplayWfm.ArbWfmZoomOutEventHandler(this.arbDisplayWfm1_ArbZoomOutEvent);
			this.arbDisplayWfm1.ArbFitWndEvent += new ArbDisplayWfm.ArbWfmFitWndEventHandler(this.arbDisplayWfm1_ArbFitWndEvent);
			this.arbDisplayWfm1.ArbFhandEvent += new ArbDisplayWfm.ArbWfmFhandEventHandler(this.arbDisplayWfm1_ArbFhandEvent);
			this.arbDisplayWfm1.ArbEditTrackStateChanged += new ArbDisplayWfm.ArbWfmEnableGraticuleEventHandler(this.arbDisplayWfm1_ArbEditTrackStateChanged);
			this.arbDisplayWfm1.ArbGraticuleTrackStateChanged += new ArbDisplayWfm.ArbWfmEnableGraticuleEventHandler(this.arbDisplayWfm1_ArbGraticuleTrackStateChanged);
			this.arbDisplayWfm1.ArbCursorShowHideTrackStateChanged += new ArbDisplayWfm.ArbWfmCursorShowHideEventHandler(this.arbDisplayWfm1_ArbCursorShowHideTrackStateChanged);
			this.arbDisplayWfm1.ArbXAxisUnitChangeEvent += new ArbDisplayWfm.ArbWfmXAxisUnitEventHandler(this.arbDisplayWfm1_ArbXAxisUnitChangeEvent);
			this.arbDisplayWfm1.ArbMkrEvent += new ArbDisplayWfm.ArbMkrEventHandler(this.arbDisplayWfm1_ArbMkrEvent);
			this.arbDisplayWfm1.ArbPDModeEvent += new ArbDisplayWfm.ArbWfmPDModeHandler(this.arbDisplayWfm1_ArbPDModeEvent);
			this.arbDisplayWfm1.ArbActiveWfmEvent += new ArbDisplayWfm.ArbActiveWfmEventHandler(this.arbDisplayWfm1_ArbActiveWfmEvent);
			this.arbDisplayWfm1.cursorDragBegin += new ArbDisplayWfm.ArbWfmCursorEventHandler(this.arbDisplayWfm1_cursorDragBegin);
			// 
			// WaveformView
			// 
			this.ClientSize = new System.Drawing.Size(640, 420);
			this.Controls.Add(this.arbDisplayWfm1);
			this.Name = "WaveformView";
			this.Text = "Wave Book";
			this.Resize += new System.EventHandler(this.WaveformView_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WaveformView_Closing);
			this.Closed += new System.EventHandler(this.WaveformView_Closed);
			this.ResumeLayout(false);
		}

		#region Document and waveforms

		/// <summary>
		/// Index of the waveform the commands work on (0 or 1, the document's series index).
		/// </summary>
		public int ActiveWaveform
		{
			get { return m_nActiveWaveform; }
			set
			{
				m_nActiveWaveform = value;
				int nLoaded = 0, nSize = 0;
				arbDisplayWfm1.GetArbWfmParam(ref nLoaded, ref nSize);
				if (value >= 0 && value < nLoaded)
					arbDisplayWfm1.SetCurrentWaveformIndex(value);
			}
		}

		/// <summary>
		/// Output channel a send goes to (set before the send command of a channel item).
		/// </summary>
		public int ChannelNo
		{
			set { m_nChannelNo = value; }
		}

		/// <summary>
		/// Instrument ID (SSPL_INSTRUMENTS) the waveforms are made for; an AWG2000 model saves
		/// .wfm files in the AWG2000 layout.
		/// </summary>
		public int Instrument
		{
			set { m_nInstrument = value; }
		}

		public CalibMDIDoc GetDocument()
		{
			return m_objDoc;
		}

		/// <summary>
		/// Sets the caption's prefix ("Wave Book n-"); the file names of the waveforms follow it.
		/// </summary>
		public void SetWindowCaption(string p_sCaption)
		{
			m_sCaption = p_sCaption;
			UpdateCaption();
		}

		private void UpdateCaption()
		{
			Utils objUtils = new Utils();
			string sNames = "";
			for (int i = 0; i < m_objDoc.WfmSeriesList.Count; i++)
			{
				WaveformSeries objSeries = (WaveformSeries)m_objDoc.WfmSeriesList[i];
				if (objSeries.m_sFilePath == null)
					continue;
				sNames += (sNames.Length > 0 ? ", " : "") + objUtils.ExtractNamefrompath(objSeries.m_sFilePath);
			}
			this.Text = m_sCaption + sNames;
		}

		/// <summary>
		/// Puts series p_nWfm of the document (samples, markers, clock) into slot p_nWfm of the
		/// display, without redrawing; LoadWaveform shows it.
		/// </summary>
		public void DisplayWaveform_EX(int p_nWfm)
		{
			WaveformSeries objSeries = m_objDoc.GetWaveformSeries(p_nWfm);
			if (objSeries == null)
				return;
			m_dbSamplingRate = objSeries.m_dbSamplingRate;
			arbDisplayWfm1.SetClockValue(objSeries.m_dbSamplingRate);
			arbDisplayWfm1.SetDataValue(p_nWfm, objSeries.m_dbVal);
			arbDisplayWfm1.SetMarkerValue(p_nWfm, objSeries.m_nMark1, objSeries.m_nMark2);
		}

		/// <summary>
		/// Shows series p_nWfm and makes it the active waveform, showing the window too (a book
		/// made for a standard waveform or an equation is created hidden). The display loads a
		/// slot once (loading sets up its scroll bars and mouse handlers and counts the waveform);
		/// a slot already loaded is only shown again with its new data over its whole length.
		/// </summary>
		public void LoadWaveform(int p_nWfm)
		{
			try
			{
				WaveformSeries objSeries = m_objDoc.GetWaveformSeries(p_nWfm);
				if (objSeries == null || objSeries.m_dbVal == null)
					return;
				DisplayWaveform_EX(p_nWfm);
				int nLoaded = 0, nSize = 0;
				arbDisplayWfm1.GetArbWfmParam(ref nLoaded, ref nSize);
				m_nActiveWaveform = p_nWfm;
				arbDisplayWfm1.SetCurrentWaveformIndex(p_nWfm);
				if (p_nWfm >= nLoaded)
				{
					arbDisplayWfm1.LoadWaveForm(p_nWfm);
				}
				else
				{
					long nLast = objSeries.m_dbVal.GetLength(0) - 1;
					arbDisplayWfm1.SetMaxPointValue(p_nWfm, nLast);
					arbDisplayWfm1.SetYAxisParam();
					arbDisplayWfm1.SetCursorPosition(0L, nLast);
					arbDisplayWfm1.InvalidateDispComp();
				}
				UpdateCaption();
				SetCurosrDiff();
				if (!this.Visible)
					this.Show();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in LoadWaveform in WaveformView");
			}
		}

		/// <summary>
		/// Number of points of waveform p_nWfm as shown (the series' size while the display does
		/// not hold it).
		/// </summary>
		public long GetWaveformSize(int p_nWfm)
		{
			double[] dbData = arbDisplayWfm1.GetWaveformData(p_nWfm);
			if (dbData == null)
				return GetWaveformSize_StdWfm(p_nWfm);
			return dbData.GetLength(0);
		}

		/// <summary>
		/// Number of points of series p_nWfm, which a standard waveform fills before it is shown.
		/// </summary>
		public long GetWaveformSize_StdWfm(int p_nWfm)
		{
			WaveformSeries objSeries = m_objDoc.GetWaveformSeries(p_nWfm);
			return objSeries == null ? 0 : objSeries.WaveformSize;
		}

		public double[] GetWaveformData(int p_nWfm)
		{
			return arbDisplayWfm1.GetWaveformData(p_nWfm);
		}

		public int[] GetMarker1(int p_nWfm)
		{
			return arbDisplayWfm1.GetMarker1(p_nWfm);
		}

		public int[] GetMarker2(int p_nWfm)
		{
			return arbDisplayWfm1.GetMarker2(p_nWfm);
		}

		public void SetDataValue(int p_nWfm, double[] p_dbData)
		{
			arbDisplayWfm1.SetDataValue(p_nWfm, p_dbData);
		}

		public void SetMarkerValue(int p_nWfm, int[] p_nMarker1, int[] p_nMarker2)
		{
			arbDisplayWfm1.SetMarkerValue(p_nWfm, p_nMarker1, p_nMarker2);
		}

		/// <summary>
		/// Last sample shown of the active waveform.
		/// </summary>
		public void SetMaxPointValue(long p_nMaxPoint)
		{
			arbDisplayWfm1.SetMaxPointValue(m_nActiveWaveform, p_nMaxPoint);
		}

		public void SetMaxPointValue(int p_nWfm, long p_nMaxPoint)
		{
			arbDisplayWfm1.SetMaxPointValue(p_nWfm, p_nMaxPoint);
		}

		/// <summary>
		/// The clock of the book's waveforms (they share one), as the display's time axis and the
		/// status bar show it.
		/// </summary>
		public void SetSamplingRate(double p_dbSR)
		{
			m_dbSamplingRate = p_dbSR;
			arbDisplayWfm1.SetClockValue(p_dbSR);
			arbDisplayWfm1.InvalidateDispComp();
			SetClockInStatusBar();
		}

		/// <summary>
		/// After a resize: the cursors at the given samples, the amplitude axis of the new data.
		/// </summary>
		public void SetCursorOnResize(long p_nCursor1, long p_nCursor2)
		{
			arbDisplayWfm1.SetCursorPosition(p_nCursor1, p_nCursor2);
			arbDisplayWfm1.SetYAxisParam();
			arbDisplayWfm1.InvalidateDispComp();
			SetCurosrDiff();
		}

		public void SetYAxisParam()
		{
			arbDisplayWfm1.SetYAxisParam();
			arbDisplayWfm1.InvalidateDispComp();
		}

		/// <summary>
		/// Puts the whole waveform p_nWfm on the display's undo stack, so a resize can be undone.
		/// </summary>
		public void PushDataToStack(int p_nWfm)
		{
			arbDisplayWfm1.PushDatatoStack_Resize(p_nWfm);
		}

		public bool IsMultipleWaveformPresent()
		{
			return arbDisplayWfm1.IsMultipleWaveform();
		}

		/// <summary>
		/// True when the active waveform as shown has p_nSize points.
		/// </summary>
		public bool CheckWfmSizeWithDisplayComponent(long p_nSize)
		{
			return GetWaveformSize(m_nActiveWaveform) == p_nSize;
		}

		/// <summary>
		/// Copies the active waveform as shown (edits included) into its series.
		/// </summary>
		public void UpdateActiveWaveformSeries()
		{
			WaveformSeries objSeries = m_objDoc.GetWaveformSeries(m_nActiveWaveform);
			if (objSeries == null)
				return;
			objSeries.SetWaveformData(GetWaveformData(m_nActiveWaveform), GetMarker1(m_nActiveWaveform), GetMarker2(m_nActiveWaveform));
		}

		#endregion

		#region Status and toolbar state

		/// <summary>
		/// Passes the display's state (undo/redo, zoom, edit mode, cursors, markers, axis unit,
		/// point draw) on to the main window's toolbars and menus; the display answers with its
		/// events.
		/// </summary>
		public void UpdateState()
		{
			arbDisplayWfm1.UpdateState();
			SetClockInStatusBar();
		}

		/// <summary>
		/// Shows the active waveform's clock, its points and the cursor span in the main window's
		/// status bar.
		/// </summary>
		public void SetClockInStatusBar()
		{
			if (m_objClockLabel == null)
				return;
			double dbSR = m_dbSamplingRate;
			WaveformSeries objSeries = m_objDoc.GetWaveformSeries(m_nActiveWaveform);
			if (objSeries != null)
				dbSR = objSeries.m_dbSamplingRate;
			m_objClockLabel.Text = "Clock: " + m_objFormatUtil.FormatValue(dbSR) + "S/s   Points: " + GetWaveformSize(m_nActiveWaveform) + m_sCursorDiff;
		}

		/// <summary>
		/// Works out the span between the two cursors (points and time) for the status bar.
		/// </summary>
		public void SetCurosrDiff()
		{
			long nDiff = Math.Abs(arbDisplayWfm1.m_objCursor2.m_nSamplingIndex - arbDisplayWfm1.m_objCursor1.m_nSamplingIndex);
			m_sCursorDiff = "   Cursors: " + nDiff + " points";
			if (m_dbSamplingRate > 0)
				m_sCursorDiff += " (" + m_objFormatUtil.FormatValue(nDiff / m_dbSamplingRate) + "s)";
			SetClockInStatusBar();
		}

		public void GetWaveformShiftProperties(ref long p_nIndex, ref double p_dbVal)
		{
			p_nIndex = arbDisplayWfm1.Shift_Points;
			p_dbVal = arbDisplayWfm1.Shift_Voltage;
		}

		public void SetWaveformShiftProperties(long p_nIndex, double p_dbVal)
		{
			arbDisplayWfm1.Shift_Points = p_nIndex;
			arbDisplayWfm1.Shift_Voltage = p_dbVal;
		}

		private void arbDisplayWfm1_ArbUndoEvent(object sender, ArbDisplayWfm.ArbWfmUndoEventHandlerArgs e)
		{
			m_objMainForm.SetCommandUndo(e.UndoEvent);
		}

		private void arbDisplayWfm1_ArbRedoEvent(object sender, ArbDisplayWfm.ArbWfmRedoEventHandlerArgs e)
		{
			m_objMainForm.SetCommandRedo(e.RedoEvent);
		}

		private void arbDisplayWfm1_ArbZoomInEvent(object sender, ArbDisplayWfm.ArbWfmZoomInEventHandlerArgs e)
		{
			m_objMainForm.SetCommandZoomIN(e.ZoomMode, e.EnableDisableZoom);
		}

		private void arbDisplayWfm1_ArbZoomOutEvent(object sender, ArbDisplayWfm.ArbWfmZoomOutEventHandlerArgs e)
		{
			m_objMainForm.SetCommandZoomOUT(e.ZoomOutEvent);
		}

		private void arbDisplayWfm1_ArbFitWndEvent(object sender, ArbDisplayWfm.ArbWfmFitWndEventHandlerArgs e)
		{
			m_objMainForm.SetCommandZoomFit2Wnd(e.FitWndEvent);
		}

		private void arbDisplayWfm1_ArbFhandEvent(object sender, ArbDisplayWfm.ArbWfmFhandEventHandlerArgs e)
		{
			m_objMainForm.SetCommandFreeHandEdit(e.FhandMode, e.FhandEvent);
		}

		private void arbDisplayWfm1_ArbEditTrackStateChanged(object sender, ArbDisplayWfm.ArbWfmEnableGraticuleEventHandlerArgs e)
		{
			m_objMainForm.SetEditMode(e.GraticuleShowHide);
		}

		private void arbDisplayWfm1_ArbGraticuleTrackStateChanged(object sender, ArbDisplayWfm.ArbWfmEnableGraticuleEventHandlerArgs e)
		{
			m_objMainForm.ShowGraticule(e.GraticuleShowHide);
		}

		private void arbDisplayWfm1_ArbCursorShowHideTrackStateChanged(object sender, ArbDisplayWfm.ArbWfmCursorShowHideEventHandlerArgs e)
		{
			m_objMainForm.SetCommandCursor(e.CursorShowHide);
		}

		private void arbDisplayWfm1_ArbXAxisUnitChangeEvent(object sender, ArbDisplayWfm.ArbWfmXAxisUnitEventHandlerArgs e)
		{
			m_objMainForm.SetCommandXAxisType(e.XAxisUnitChange);
		}

		private void arbDisplayWfm1_ArbMkrEvent(object sender, ArbDisplayWfm.ArbMkrEventHandlerArgs e)
		{
			m_objMainForm.SetMarker(e.MarkerEvent);
		}

		private void arbDisplayWfm1_ArbPDModeEvent(object sender, ArbDisplayWfm.ArbWfmPDModeHandlerArgs e)
		{
			m_objMainForm.EnablePointDraw_Compile(e.PDMode.m_bDynamicCompile);
			m_objMainForm.SetPointDrawInterpolationMode((PD_Interpolation)e.PDMode.m_nInterpolationMode, true);
		}

		/// <summary>
		/// The display's Waveform 1/2 buttons choose the active waveform.
		/// </summary>
		private void arbDisplayWfm1_ArbActiveWfmEvent(object sender, ArbDisplayWfm.ArbActiveWfmEventHandlerArgs e)
		{
			m_nActiveWaveform = e.ActiveWfmEvent;
			SetClockInStatusBar();
		}

		private void arbDisplayWfm1_cursorDragBegin(object sender, ArbDisplayWfm.ArbWfmCursorEventHandlerArgs e)
		{
			SetCurosrDiff();
		}

		#endregion

		#region Commands

		/// <summary>
		/// Carries out the menu or toolbar command of p_objItem (by its name) on this window.
		/// </summary>
		public void ExecuteToolbarCommands(DevComponents.DotNetBar.BaseItem p_objItem)
		{
			try
			{
				switch (p_objItem.Name)
				{
					case "tb_Save":
					case "mnu_Save":
						SaveWaveform(m_nActiveWaveform, false);
						break;
					case "mnu_SaveAs":
						SaveWaveform(m_nActiveWaveform, true);
						break;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in ExecuteToolbarCommands in WaveformView");
			}
		}

		/// <summary>
		/// Saves waveform p_nWfm: to its own file in the format of its extension, or, for Save As
		/// and for a waveform never saved, to the file chosen in the save dialog. The main window's
		/// preferences decide whether a setup file goes with it and whether the waveform is
		/// normalized first. Returns false when the dialog is cancelled.
		/// </summary>
		private bool SaveWaveform(int p_nWfm, bool p_bSaveAs)
		{
			WaveformSeries objSeries = m_objDoc.GetWaveformSeries(p_nWfm);
			if (objSeries == null)
				return false;
			Utils objUtils = new Utils();
			// An AWG2000 model takes the AWG2000 .wfm layout (file type 6).
			bool bIs2000 = (m_nInstrument == (int)SSPL_INSTRUMENTS.AWG2021 || m_nInstrument == (int)SSPL_INSTRUMENTS.AWG2005);
			string sFileName = null;
			if (p_bSaveAs || objSeries.IsNewWaveform)
			{
				SaveFileDialog objDlg = new SaveFileDialog();
				objDlg.Filter = "Wfm (*" + MainForm.fileExtn_WFM + ")|*" + MainForm.fileExtn_WFM + "|Pat (*" + MainForm.fileExtn_PAT + ")|*" + MainForm.fileExtn_PAT +
								"|csv (*" + MainForm.fileExtn_CSV + ")|*" + MainForm.fileExtn_CSV + "|Txt (*" + MainForm.fileExtn_ASCII + ")|*" + MainForm.fileExtn_ASCII +
								"|Tfw (*" + MainForm.fileExtn_TFW + ")|*" + MainForm.fileExtn_TFW;
				objDlg.FileName = objUtils.ExtractNamefrompath(objSeries.m_sFilePath);
				objDlg.DefaultExt = MainForm.fileExtn_WFM;
				objDlg.OverwritePrompt = true;
				if (objDlg.ShowDialog() != DialogResult.OK)
					return false;
				sFileName = objDlg.FileName;
			}

			objSeries.SaveSetFile = m_objMainForm.SaveSetFile;
			if (m_objMainForm.NormOnSave && p_nWfm == m_nActiveWaveform)
				arbDisplayWfm1.Math_Normalize();

			if (sFileName == null)
			{
				m_objDoc.SaveDocument(p_nWfm, bIs2000);
			}
			else
			{
				string sInstrument = objUtils.GetFullInstrumentNameFromID(objSeries.InstrumentID);
				bool bIs2k4k = sInstrument.StartsWith("MDO3") || sInstrument.StartsWith("MDO4");
				int nFileType = objUtils.GetFileExtVal(sFileName, bIs2k4k);
				if (bIs2000 && nFileType == Const.FILE_AWG500WFM)
					nFileType = Const.FILE_AWG2000WFM;
				string sCaption = "";
				m_objDoc.SaveDocumentAs(p_nWfm, sFileName, objUtils.GetFileExt(sFileName), nFileType, ref sCaption);
			}
			UpdateCaption();
			return true;
		}

		#endregion

		#region Menu merge (IMdiChildMenuMerge)

		/// <summary>
		/// While this window is the active one, the commands of the merged menus (mnuCh_..) that
		/// the main window's dispatcher leaves to the window reach ExecuteToolbarCommands, and the
		/// main window's status bar shows this window's clock.
		/// </summary>
		public bool AddMergeItems(DotNetBarManager mainManager)
		{
			Bar objStatusBar = mainManager.Bars["Main_statusBar"];
			if (objStatusBar == null)
				return false;
			m_objClockLabel = objStatusBar.Items["st_WfmClock"] as LabelItem;
			if (m_objClockLabel == null)
			{
				m_objClockLabel = new LabelItem("st_WfmClock", "");
				objStatusBar.Items.Add(m_objClockLabel);
			}
			m_objBarManager = mainManager;
			m_objBarManager.ItemClick += new EventHandler(MergedItemClick);
			SetClockInStatusBar();
			return true;
		}

		public void RemoveMergeItems(DotNetBarManager mainManager)
		{
			mainManager.ItemClick -= new EventHandler(MergedItemClick);
			if (m_objClockLabel != null)
				m_objClockLabel.Text = "";
			m_objClockLabel = null;
			m_objBarManager = null;
		}

		private void MergedItemClick(object sender, EventArgs e)
		{
			BaseItem objItem = sender as BaseItem;
			// mnuCh_Cut and mnuCh_ShortCutView have cases of their own in the main window.
			if (objItem == null || !objItem.Name.StartsWith("mnuCh_") || objItem.Name == "mnuCh_Cut" || objItem.Name == "mnuCh_ShortCutView")
				return;
			ExecuteToolbarCommands(objItem);
		}

		#endregion

		#region Window events

		private void WaveformView_Resize(object sender, System.EventArgs e)
		{
			arbDisplayWfm1.SetPicBoxSize();
			arbDisplayWfm1.InvalidateDispComp();
		}

		/// <summary>
		/// A book with unsaved waveforms asks whether to save them; Cancel keeps the window open
		/// and tells the main window (AppClose), which then stops closing all windows or exiting.
		/// </summary>
		private void WaveformView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool bDirty = false;
			for (int i = 0; i < m_objDoc.WfmSeriesList.Count && i < m_objDoc.isDirty.Length; i++)
				bDirty |= m_objDoc.isDirty[i];
			if (bDirty)
			{
				DialogResult nRet = MessageBox.Show("Save changes to " + this.Text + "?", "WaveExpress", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (nRet == DialogResult.Yes)
				{
					for (int i = 0; i < m_objDoc.WfmSeriesList.Count && !e.Cancel; i++)
					{
						if (m_objDoc.isDirty[i] && !SaveWaveform(i, false))
							e.Cancel = true;
					}
				}
				else if (nRet == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
				else
				{
					// Not saved on purpose: exiting closes the windows a second time (Exit after
					// the main window's own closing), which must not ask again.
					m_objDoc.isDirty[0] = false;
					m_objDoc.isDirty[1] = false;
				}
			}
			m_objMainForm.AppClose = e.Cancel;
		}

		/// <summary>
		/// Takes the book out of the main window's lists (Wave Book box, documents, count) and
		/// frees its waveforms; with no book left the document commands are turned off.
		/// </summary>
		private void WaveformView_Closed(object sender, System.EventArgs e)
		{
			try
			{
				if (m_objBarManager != null)
					RemoveMergeItems(m_objBarManager);
				m_objDoc.viewList.Remove(this);
				if (m_objMainForm.GetDocumentPos(m_objDoc.docID) != m_objDoc)
					return;
				m_objMainForm.RemoveComboBoxEntry(m_objDoc.docID);
				m_objMainForm.RemoveFromDocList(m_objDoc.docID);
				m_objDoc.DecrementDocumentCount();
				if (m_objMainForm.DocList.Count <= 0)
				{
					m_objMainForm.SetActiveDocument(null);
					m_objMainForm.DisableItems();
				}
				m_objDoc.Dispose();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in WaveformView_Closed");
			}
		}

		#endregion

		#region Left to the editing commands

		public void MathUndoStack() { throw new NotImplementedException(); }
		public void MathRedoStack() { throw new NotImplementedException(); }
		public int IsClearPointDraw() { throw new NotImplementedException(); }
		public void LoadWaveformSettings() { throw new NotImplementedException(); }
		public void AddChannelContextSideMenus() { throw new NotImplementedException(); }
		public void RemoveChannelContextSideMenus() { throw new NotImplementedException(); }
		public void EnabledPasteCMnu(bool p_bEnable) { throw new NotImplementedException(); }
		public void WaveformShift(WfmShiftDirection p_eDirection, bool p_bRotate) { throw new NotImplementedException(); }

		#endregion
	}
}
