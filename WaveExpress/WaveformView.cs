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
		/// <summary>
		/// The menu of a right click on the plot: the paste positions of ArbWfmPaste and the
		/// waveform math of this window.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu_Display;
		private System.Windows.Forms.MenuItem mnuPasteStart;
		private System.Windows.Forms.MenuItem mnuPasteEnd;
		private System.Windows.Forms.MenuItem mnuPasteCursor;
		private System.Windows.Forms.MenuItem mnuReplace;
		private System.Windows.Forms.MenuItem mnuMath;
		private System.Windows.Forms.MenuItem mnuSendWfm;

		public WaveformView(CalibMDIDoc p_objDoc, MainForm p_objMainForm)
		{
			m_objDoc = p_objDoc;
			m_objMainForm = p_objMainForm;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.arbDisplayWfm1 = new DisplayComponent.ArbDisplayWfm();
			this.contextMenu_Display = new System.Windows.Forms.ContextMenu();
			this.mnuPasteStart = new System.Windows.Forms.MenuItem("Paste at &Start", new System.EventHandler(this.mnuPaste_Click));
			this.mnuPasteEnd = new System.Windows.Forms.MenuItem("Paste at &End", new System.EventHandler(this.mnuPaste_Click));
			this.mnuPasteCursor = new System.Windows.Forms.MenuItem("Paste at &Cursor", new System.EventHandler(this.mnuPaste_Click));
			this.mnuReplace = new System.Windows.Forms.MenuItem("&Replace Between Cursors", new System.EventHandler(this.mnuPaste_Click));
			this.mnuMath = new System.Windows.Forms.MenuItem("Waveform &Math...", new System.EventHandler(this.mnuMath_Click));
			this.mnuSendWfm = new System.Windows.Forms.MenuItem("Send to &Arb");
			this.mnuSendWfm.Visible = false;
			this.SuspendLayout();
			// 
			// contextMenu_Display
			// 
			this.contextMenu_Display.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuPasteStart, this.mnuPasteEnd, this.mnuPasteCursor, this.mnuReplace, new System.Windows.Forms.MenuItem("-"), this.mnuMath, this.mnuSendWfm});
			EnabledPasteCMnu(GlobalClass.IsDataAvailable);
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
			this.arbDisplayWfm1.ArbDispContextMenuEvt += new ArbDisplayWfm.ArbDispContextMenuEventHandler(this.arbDisplayWfm1_ArbDispContextMenuEvt);
			// 
			// WaveformView
			// 
			this.ClientSize = new System.Drawing.Size(640, 420);
			this.Controls.Add(this.arbDisplayWfm1);
			this.Name = "WaveformView";
			this.Text = "Wave Book";
			// The display's own size: a book loaded before it is shown is laid out when its display
			// takes the window's size, as a resize of the window lays it out.
			this.arbDisplayWfm1.Resize += new System.EventHandler(this.WaveformView_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WaveformView_Closing);
			this.Closed += new System.EventHandler(this.WaveformView_Closed);
			// Mono raises the main window's MdiChildActivate only when a book is shown or Activate()d;
			// a title-bar click, Tile or a close gives the next book the focus (its Activated is not
			// raised again after a control outside the books had the focus).
			this.GotFocus += new System.EventHandler(m_objMainForm.MainForm_MdiChildActivate);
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
			// Mono draws a book's title bar itself and does not draw it again for a new text
			// (WM_NCPAINT asks for it)
			if (this.Visible)
			{
				Message objPaintTitle = Message.Create(this.Handle, 0x0085, IntPtr.Zero, IntPtr.Zero);
				WndProc(ref objPaintTitle);
			}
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
					// the first load resets the axis to samples; the time axis read at start follows it
					if (p_nWfm == 0 && m_objMainForm.MainTimeScale)
						arbDisplayWfm1.SetXUnitType((int)ArbDisplayWfm.XUnitType.UNIT_TIME);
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
			if (e.UndoEvent && !arbDisplayWfm1.m_bReportingState)
				m_objDoc.isDirty[0] = m_objDoc.isDirty[1] = true;
		}

		private void arbDisplayWfm1_ArbRedoEvent(object sender, ArbDisplayWfm.ArbWfmRedoEventHandlerArgs e)
		{
			m_objMainForm.SetCommandRedo(e.RedoEvent);
			if (e.RedoEvent && !arbDisplayWfm1.m_bReportingState)
				m_objDoc.isDirty[0] = m_objDoc.isDirty[1] = true;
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
					case "tb_Undo":
					case "mnuCh_Undo":
						arbDisplayWfm1.ArbWfmUndo();
						break;
					case "tb_Redo":
					case "mnuCh_Redo":
						arbDisplayWfm1.ArbWfmRedo();
						break;
					case "tb_Cut":
					case "mnuCh_Cut":
						CopySelection();
						arbDisplayWfm1.ArbWfmCut();
						break;
					case "tb_Copy":
						CopySelection();
						break;
					case "tb_Paste":
					case "mnuCh_Paste":
						// With the preference to ask for the paste type the paste menu comes up
						// over the plot; else the block goes in at the active cursor.
						if (m_objMainForm.ShowPasteType)
							ShowDisplayMenu(arbDisplayWfm1.m_WfmDisplayPicCtrl.PointToClient(Control.MousePosition));
						else
							Paste((int)ArbDisplayWfm.PastePosition.PASTE_SAMPLE);
						break;
					case "tb_ZoomIn":
					case "mnuCh_ZoomIn":
						arbDisplayWfm1.SetZoomMode((int)ArbDisplayWfm.ZOOM_MODE.FHZMODE, !((ButtonItem)p_objItem).Checked);
						UpdateState();
						break;
					case "tb_HorZoomIn":
					case "mnuCh_HorZoomIn":
						arbDisplayWfm1.SetZoomMode((int)ArbDisplayWfm.ZOOM_MODE.HZMODE, !((ButtonItem)p_objItem).Checked);
						UpdateState();
						break;
					case "tb_ZoomOut":
					case "mnuCh_ZoomOut":
						arbDisplayWfm1.ArbZoomOut();
						break;
					case "tb_Fit2Wnd":
					case "mnuCh_Fit2Wnd":
						arbDisplayWfm1.ArbZoomFit();
						break;
					case "mnuCh_Graticule":
						arbDisplayWfm1.GraticuleVisible = !arbDisplayWfm1.GraticuleVisible;
						break;
					case "mnuCh_TimeScale":
					{
						bool bTime = arbDisplayWfm1.GetXUnitType() != (int)ArbDisplayWfm.XUnitType.UNIT_TIME;
						arbDisplayWfm1.SetXUnitType(bTime ? (int)ArbDisplayWfm.XUnitType.UNIT_TIME : (int)ArbDisplayWfm.XUnitType.UNIT_SAMPLES);
						arbDisplayWfm1.InvalidateDispComp();
						m_objMainForm.SetTimescale(bTime);
						break;
					}
					case "tb_Cursor":
						arbDisplayWfm1.m_bCursorVisible = !arbDisplayWfm1.m_bCursorVisible;
						arbDisplayWfm1.InvalidateDispComp();
						UpdateState();
						break;
					case "tb_Marker":
					case "mnuCh_Marker":
						arbDisplayWfm1.MarkerVisible = !arbDisplayWfm1.MarkerVisible;
						arbDisplayWfm1.SetPicBoxSize();
						arbDisplayWfm1.InvalidateDispComp();
						UpdateState();
						break;
					case "tb_FreeHand":
					case "mnuCh_FreeHand":
						arbDisplayWfm1.SetEditMode((int)ArbDisplayWfm.INTERPOLATION_MODE.ARB_FREE_HAND, !((ButtonItem)p_objItem).Checked);
						break;
					case "tb_HorDraw":
					case "mnuCh_HorDraw":
						arbDisplayWfm1.SetEditMode((int)ArbDisplayWfm.INTERPOLATION_MODE.ARB_HORIZONTAL_LINE, !((ButtonItem)p_objItem).Checked);
						break;
					case "tb_VerDraw":
					case "mnuCh_VerDraw":
						arbDisplayWfm1.SetEditMode((int)ArbDisplayWfm.INTERPOLATION_MODE.ARB_VERTICAL_LINE, !((ButtonItem)p_objItem).Checked);
						break;
					case "tb_PD_Enable":
					case "mnuCh_EnablePtDraw":
						// Point draw starts smooth and compiled on the fly, as the main window's
						// point-draw bar shows it when it is turned on.
						if (!((ButtonItem)p_objItem).Checked)
						{
							arbDisplayWfm1.PointDrawInterpolationMode = (int)PD_Interpolation.SPLINE;
							arbDisplayWfm1.SetDynamicCompile(true);
						}
						arbDisplayWfm1.SetEditMode((int)ArbDisplayWfm.INTERPOLATION_MODE.ARB_POINT_DRAW, !((ButtonItem)p_objItem).Checked);
						break;
					case "tb_PD_Prev_Point":
					case "mnuCh_PrevPDPoint":
						arbDisplayWfm1.SetPreviousPDPoint();
						break;
					case "tb_PD_Next_Point":
					case "mnuCh_NextPDPoint":
						arbDisplayWfm1.SetNextPDPoint();
						break;
					case "tb_PD_DeletePoint":
					case "mnuCh_DeletePoint":
						arbDisplayWfm1.DeletePDPoint();
						break;
					case "tb_PD_Table":
					case "mnuCh_EditPtDrawTable":
						EditPointTable();
						break;
					case "tb_PD_Compile":
					case "mnuCh_CompilePtDraw":
						arbDisplayWfm1.CompilePointDraw();
						break;
					case "tb_PD_OntheFly_Enable":
					case "mnuCh_PD_DynCompile":
						arbDisplayWfm1.SetDynamicCompile(m_objMainForm.EnablePointDraw_Compile());
						break;
					case "tb_PD_ClearAll":
					case "mnuCh_PD_ClearAll":
						ClearPDPoints();
						arbDisplayWfm1.InvalidateDispComp();
						break;
					case "tb_PD_Inter_Linear":
					case "mnuCh_PD_Linear":
						SetPDInterpolation(PD_Interpolation.LINEAR);
						break;
					case "tb_PD_Inter_Smooth":
					case "mnuCh_PD_smooth":
						SetPDInterpolation(PD_Interpolation.SPLINE);
						break;
					case "tb_PD_Inter_Staircase":
					case "mnuCh_PD_Staircase":
						SetPDInterpolation(PD_Interpolation.STAIRCASE);
						break;
					case "tb_Validate":
						ValidateWaveform();
						break;
					case "tb_Save":
					case "mnu_Save":
						SaveWaveform(m_nActiveWaveform, false);
						break;
					case "mnu_SaveAs":
						SaveWaveform(m_nActiveWaveform, true);
						break;
					case "tb_SendWfm":
					case "mnu_SendWfm":
						// The instrument takes the waveform's file: it is saved first.
						if (SaveWaveform(m_nActiveWaveform, false))
						{
							WaveformSeries objSeries = m_objDoc.GetWaveformSeries(m_nActiveWaveform);
							m_objMainForm.SendWaveform(objSeries.m_sFilePath, objSeries.Amplitude, objSeries.Offset, (short)m_nChannelNo, m_objMainForm.ChannelOutput);
						}
						break;
				}
				SetCurosrDiff();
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

		/// <summary>
		/// Puts the samples and markers between the cursors of the active waveform where every
		/// book pastes from (the main window's GlobalClass), and as text on the clipboard.
		/// </summary>
		private void CopySelection()
		{
			long nStart = Math.Min(arbDisplayWfm1.m_objCursor1.m_nSamplingIndex, arbDisplayWfm1.m_objCursor2.m_nSamplingIndex);
			int nSize = (int)(Math.Abs(arbDisplayWfm1.m_objCursor2.m_nSamplingIndex - arbDisplayWfm1.m_objCursor1.m_nSamplingIndex) + 1);
			double[] aData = new double[nSize];
			int[] aMkr1 = new int[nSize], aMkr2 = new int[nSize];
			Array.Copy(GetWaveformData(m_nActiveWaveform), nStart, aData, 0, nSize);
			Array.Copy(GetMarker1(m_nActiveWaveform), nStart, aMkr1, 0, nSize);
			Array.Copy(GetMarker2(m_nActiveWaveform), nStart, aMkr2, 0, nSize);
			m_objMainForm.SetGlobalClassData(aData, aMkr1, aMkr2);
			arbDisplayWfm1.CopyToClipBoard();
			m_objMainForm.EnablePasteTBButton(true);
		}

		/// <summary>
		/// Pastes the copied block into this book at a PastePosition of the display.
		/// </summary>
		private void Paste(int p_nPosition)
		{
			double[] aData = m_objMainForm.GetGlobalClassData();
			if (aData == null)
				return;
			arbDisplayWfm1.ArbWfmPaste(aData, m_objMainForm.GetGlobalClassM1(), m_objMainForm.GetGlobalClassM2(), p_nPosition);
		}

		/// <summary>
		/// Shows the plot's menu at a point of the plot, its paste items enabled while there is a
		/// block to paste.
		/// </summary>
		private void ShowDisplayMenu(System.Drawing.Point p_objPos)
		{
			EnabledPasteCMnu(GlobalClass.IsDataAvailable);
			contextMenu_Display.Show(arbDisplayWfm1.m_WfmDisplayPicCtrl, p_objPos);
		}

		public void EnabledPasteCMnu(bool p_bEnable)
		{
			mnuPasteStart.Enabled = p_bEnable;
			mnuPasteEnd.Enabled = p_bEnable;
			mnuPasteCursor.Enabled = p_bEnable;
			mnuReplace.Enabled = p_bEnable;
		}

		private void arbDisplayWfm1_ArbDispContextMenuEvt(object sender, ArbDisplayWfm.ArbDispContextMenuEventHandlerArgs e)
		{
			ShowDisplayMenu(e.DisplayContextMenuEvent);
		}

		private void mnuPaste_Click(object sender, System.EventArgs e)
		{
			int nPosition = (int)ArbDisplayWfm.PastePosition.PASTE_SAMPLE;
			if (sender == mnuPasteStart)
				nPosition = (int)ArbDisplayWfm.PastePosition.PASTE_START;
			else if (sender == mnuPasteEnd)
				nPosition = (int)ArbDisplayWfm.PastePosition.PASTE_END;
			else if (sender == mnuReplace)
				nPosition = (int)ArbDisplayWfm.PastePosition.REPLACE;
			Paste(nPosition);
			SetCurosrDiff();
		}

		/// <summary>
		/// Waveform math on the active waveform of this book (with the copied block as the vector
		/// operand). The dialog computes from the document's series, which first takes the
		/// waveform as shown; its OK puts the result into every view of the book.
		/// </summary>
		private void mnuMath_Click(object sender, System.EventArgs e)
		{
			try
			{
				UpdateActiveWaveformSeries();
				NewWaveformMath objMath = new NewWaveformMath(m_objDoc, m_nActiveWaveform, 0, arbDisplayWfm1.m_objCursor1.m_nSamplingIndex,
					arbDisplayWfm1.m_objCursor2.m_nSamplingIndex, m_objMainForm.GetGlobalClassData());
				objMath.ShowDialog(this);
				objMath.Dispose();
				SetCurosrDiff();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in mnuMath_Click in WaveformView");
			}
		}

		/// <summary>
		/// Before the math result goes into the display: the waveform as it is goes on the undo
		/// stack (and the redo stack is emptied).
		/// </summary>
		public void MathUndoStack()
		{
			arbDisplayWfm1.PushDataToStack_Norm();
		}

		/// <summary>
		/// After the math result is in the display: the cursors show its amplitudes and the
		/// window is drawn again.
		/// </summary>
		public void MathRedoStack()
		{
			arbDisplayWfm1.SetCursorPosition(arbDisplayWfm1.m_objCursor1.m_nSamplingIndex, arbDisplayWfm1.m_objCursor2.m_nSamplingIndex);
			arbDisplayWfm1.InvalidateDispComp();
		}

		/// <summary>
		/// The number of point-draw points of the active waveform; waveform math is refused while
		/// there are any, since compiling them would draw over the result.
		/// </summary>
		public int IsClearPointDraw()
		{
			return arbDisplayWfm1.GetPointDrawData().GetItemCount();
		}

		/// <summary>
		/// Shift or rotate from the main window's shift panel: left and right by Shift_Points
		/// samples (rotate or shift with zeros), up and down by Shift_Voltage, all between the
		/// cursors.
		/// </summary>
		public void WaveformShift(WfmShiftDirection p_eDirection, bool p_bRotate)
		{
			switch (p_eDirection)
			{
				case WfmShiftDirection.LEFT:
					arbDisplayWfm1.button_Left_Click(p_bRotate, arbDisplayWfm1.Shift_Points);
					break;
				case WfmShiftDirection.RIGHT:
					arbDisplayWfm1.button_Right_Click(p_bRotate, arbDisplayWfm1.Shift_Points);
					break;
				case WfmShiftDirection.UP:
					arbDisplayWfm1.button_Up_Click();
					break;
				case WfmShiftDirection.DOWN:
					arbDisplayWfm1.button_Down_Click();
					break;
			}
			SetCurosrDiff();
		}

		private void ClearPDPoints()
		{
			ElmeVel.PointDrawData objPoints = arbDisplayWfm1.GetPointDrawData();
			while (objPoints.GetItemCount() > 0)
				objPoints.DeletePointDrawItem(0);
			arbDisplayWfm1.SetActivePDPoint(0);
		}

		/// <summary>
		/// Sets the interpolation of the point draw, tells the main window, and draws the curve
		/// again (compiled when compile on the fly is on).
		/// </summary>
		private void SetPDInterpolation(PD_Interpolation p_eMode)
		{
			arbDisplayWfm1.PointDrawInterpolationMode = (int)p_eMode;
			arbDisplayWfm1.FirePDModeEvent();
			if (arbDisplayWfm1.GetPointDrawData().GetItemCount() > 1)
				arbDisplayWfm1.CompilePointDrawAndPaint();
		}

		/// <summary>
		/// The point-draw points of the active waveform as a table of sample and volts; the rows
		/// as edited there (inside the waveform, one per sample) replace the points, and the
		/// curve is drawn again.
		/// </summary>
		private void EditPointTable()
		{
			ElmeVel.PointDrawData objPoints = arbDisplayWfm1.GetPointDrawData();
			Form objDlg = new Form();
			DataGridView objGrid = new DataGridView();
			Button btnOk = new Button(), btnCancel = new Button();
			objDlg.Text = "Point Table";
			objDlg.ClientSize = new System.Drawing.Size(300, 320);
			objDlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			objDlg.MaximizeBox = false;
			objDlg.MinimizeBox = false;
			objDlg.ShowInTaskbar = false;
			objDlg.StartPosition = FormStartPosition.CenterParent;
			objGrid.SetBounds(8, 8, 284, 268);
			objGrid.Columns.Add("Sample", "Sample");
			objGrid.Columns.Add("Volts", "Volts");
			objGrid.Columns[0].ValueType = typeof(long);
			objGrid.Columns[1].ValueType = typeof(double);
			ElmeVel.PointDraw objPoint = new ElmeVel.PointDraw(0, 0, 0);
			for (int i = 0; objPoints.GetPointDrawArrayItem(i, ref objPoint); i++)
				objGrid.Rows.Add(objPoint.m_nSamplingIndex, objPoint.m_nVoltValue);
			btnOk.Text = "OK";
			btnOk.DialogResult = DialogResult.OK;
			btnOk.SetBounds(136, 286, 75, 25);
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(217, 286, 75, 25);
			objDlg.Controls.AddRange(new Control[] { objGrid, btnOk, btnCancel });
			objDlg.AcceptButton = btnOk;
			objDlg.CancelButton = btnCancel;
			if (objDlg.ShowDialog(this) == DialogResult.OK)
			{
				ClearPDPoints();
				long nLast = GetWaveformSize(m_nActiveWaveform) - 1;
				foreach (DataGridViewRow objRow in objGrid.Rows)
				{
					int nIndex = 0;
					if (objRow.IsNewRow || objRow.Cells[0].Value == null || objRow.Cells[1].Value == null)
						continue;
					long nSample = Convert.ToInt64(objRow.Cells[0].Value);
					if (nSample >= 0 && nSample <= nLast && objPoints.IsSampleIndexUnique(nSample, ref nIndex))
						objPoints.Add(nSample, Convert.ToDouble(objRow.Cells[1].Value));
				}
				arbDisplayWfm1.CompilePointDrawAndPaint();
			}
			objDlg.Dispose();
		}

		/// <summary>
		/// Checks the points of the active waveform against the limits of the instrument chosen in
		/// the main window (with none chosen, the first model, as the Standard Waveform dialog
		/// takes); ValidatePoints tells what is wrong.
		/// </summary>
		private void ValidateWaveform()
		{
			string sInstrName = m_objMainForm.InstrName ?? new Utils().GetFullInstrumentNameFromID(0);
			if (m_objMainForm.ValidatePoints(GetWaveformSize(m_nActiveWaveform), sInstrName) == 0)
				MessageBox.Show("The waveform is valid for " + sInstrName + ".", "WaveExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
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

		/// <summary>
		/// Gives the plot's menu one "Channel N" send item for each channel of the connected
		/// instrument, as the main window's Send Waveform lists have.
		/// </summary>
		public void AddChannelContextSideMenus()
		{
			mnuSendWfm.MenuItems.Clear();
			int nChannels = Convert.ToInt32(new Utils().GetChannelFromInstrument(m_objMainForm.InstrName));
			for (int nCh = 1; nCh <= nChannels; nCh++)
				mnuSendWfm.MenuItems.Add(new System.Windows.Forms.MenuItem("Channel " + nCh, new System.EventHandler(this.mnuSendChannel_Click)));
			mnuSendWfm.Visible = nChannels > 0;
		}

		public void RemoveChannelContextSideMenus()
		{
			mnuSendWfm.MenuItems.Clear();
			mnuSendWfm.Visible = false;
		}

		private void mnuSendChannel_Click(object sender, System.EventArgs e)
		{
			m_nChannelNo = ((System.Windows.Forms.MenuItem)sender).Index + 1;
			ExecuteToolbarCommands(new DevComponents.DotNetBar.ButtonItem("mnu_SendWfm", "Send to Arb"));
		}

		/// <summary>
		/// MainForm.LoadNewVisualSettings calls this through m_objViewSettings, which nothing in
		/// the program sets, so no job reaches it.
		/// </summary>
		public void LoadWaveformSettings() { throw new NotImplementedException(); }
	}
}
