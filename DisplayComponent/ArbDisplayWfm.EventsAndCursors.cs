/*
 * Raises the display panel's notification events and keeps its two waveform cursors, zoom and edit
 * state, and waveform bookkeeping in step. Each Fire method wraps a value in its own event-args
 * object and invokes the matching event, discarding any exception so a failing handler never
 * breaks the caller. UpdateState reads the zoom stack, the zoom and edit flags and the undo and
 * redo stacks, then fires a run of these events so a host can refresh its buttons. The cursor
 * methods hit-test mouse points against narrow bands around each cursor, settle overlaps by
 * priority, and clamp sample indices to the active waveform. LoadWaveForm, SetYAxisParam and
 * Math_Normalize update the shared m_objWfmData array and then repaint through InvalidateDispComp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DisplayComponent
{
	public partial class ArbDisplayWfm : System.Windows.Forms.Panel
	{

		/* BLOCK__START>>>>>>PRIVATE EVENT FIRING METHODS *************************************************************/
		private void FireEnableGraticuleEvent()
		{
			// Reports the current value of the m_bEnableGraticule field rather than a parameter,
			// so callers must set that field first; any exception from the handler is discarded.
			try
			{
				ArbWfmEnableGraticuleEventHandlerArgs e =null;
				e= new ArbWfmEnableGraticuleEventHandlerArgs(m_bEnableGraticule);
				if(e != null)
					ArbGraticuleTrackStateChanged(this,e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reuses the graticule event-args type to carry the edit-enabled flag to
		/// ArbEditTrackStateChanged. UpdateState passes false while any zoom level is stacked and
		/// true at the unzoomed level.
		/// </summary>
		private void FireEnableEditEvent(bool p_bEnable)
		{
			try
			{
				ArbWfmEnableGraticuleEventHandlerArgs e =null;
				e= new ArbWfmEnableGraticuleEventHandlerArgs(p_bEnable);
				if(e != null)
				{
					ArbEditTrackStateChanged(this,e);
					
				}
			}

			catch
			{
			}
		
		}

		/// <summary>
		/// Passes the x-axis unit code, an XUnitType value such as UNIT_TIME or UNIT_SAMPLES, to
		/// ArbXAxisUnitChangeEvent. Called from SetXUnitType and at the end of every UpdateState.
		/// </summary>
		private void FireAxisUnitChangeEvent(int p_bXScale)
		{
			ArbWfmXAxisUnitEventHandlerArgs e=null;
			try
			{
				e= new ArbWfmXAxisUnitEventHandlerArgs(p_bXScale);
				if(e != null)
					ArbXAxisUnitChangeEvent(this,e);
			}
			catch
			{
			}
			

		}

		
		/// <summary>
		/// Tells listeners whether the two waveform cursors are shown; UpdateState passes
		/// m_bCursorVisible.
		/// </summary>
		private void FireShowHideCursorEvent(bool p_bShowCursor)
		{
			ArbWfmCursorShowHideEventHandlerArgs e=null;
			try
			{
				e= new ArbWfmCursorShowHideEventHandlerArgs(p_bShowCursor);
				if(e != null)
					ArbCursorShowHideTrackStateChanged(this,e);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Raises ArbDispContextMenuEvt with the point it was given so a host can open a menu
		/// there; nothing is raised when no handler is attached.
		/// </summary>
		private void FireArbDisplayContextMenu(Point p_nMenuPos)
		{
			Point MenuPosition = new Point(0,0);

			//Reposition Pop up menu
			MenuPosition.X =p_nMenuPos.X + 60;
			MenuPosition.Y = p_nMenuPos.Y + 60 +5;
			//Fire Menu Event
			try
			{
				ArbDispContextMenuEventHandlerArgs e= new ArbDispContextMenuEventHandlerArgs(p_nMenuPos);
				if(ArbDispContextMenuEvt != null)
					ArbDispContextMenuEvt(this,e);  
			
			}
			catch
			{
			}
			
		}

		
		/// <summary>
		/// The args object is built before the try, so only the handler call is guarded. Fired from
		/// UpdateState and right after Math_Normalize pushes an undo entry.
		/// </summary>
		private void FireEnableUndoEvent(bool p_bEnable)
		{
			//fire event
			ArbWfmUndoEventHandlerArgs e= new ArbWfmUndoEventHandlerArgs(p_bEnable);
			try
			{
				if (ArbUndoEvent != null)
					ArbUndoEvent(this,e);
			}
			catch
			{
			}
		}


		/// <summary>
		/// Works like FireEnableUndoEvent but for the redo stack; UpdateState passes true whenever
		/// m_objRedoStack holds any entry.
		/// </summary>
		private void FireEnableRedoEvent(bool p_bEnable)
		{
			//fire event
			ArbWfmRedoEventHandlerArgs e= new ArbWfmRedoEventHandlerArgs(p_bEnable);
			try
			{
				if (ArbRedoEvent != null)
					ArbRedoEvent(this,e);
			}
			catch
			{
			}
		}


		/// <summary>
		/// Forwards the coordinate filled in by UpdateMouseMoveEvent to ArbMouseMoveEvt; nothing is
		/// raised when no handler is attached.
		/// </summary>
		private void FireMouseMoveEvent(Coordinate p_objMouseMoveCoord)
		{
			ArbWfmMouseMoveEventHandlerArgs e= new ArbWfmMouseMoveEventHandlerArgs(p_objMouseMoveCoord);
			try
			{
				if (ArbMouseMoveEvt != null)
					ArbMouseMoveEvt(this,e);
			}
			catch
			{
			}
		}

		
		/// <summary>
		/// Copies the dragged cursor's sample index, style and amplitude into a CursorPosition,
		/// adds a time string when the axis shows time, refreshes that cursor's text box, then
		/// raises cursorDragBegin.
		/// </summary>
		private void FireCursorDragEvent(WfmCursor p_objCursor)
		{

			// Declared without initialisation and filled field by field; all four fields are
			// assigned before the struct is passed on.
			CursorPosition p_objCursorPos;
			string strVoltage="";

			try
			{
				p_objCursorPos.m_nSamplingIndex	= p_objCursor.m_nSamplingIndex;
				p_objCursorPos.m_nCursorType	= p_objCursor.m_nStyle;
				// Stays empty unless the x-axis unit is time, so handlers get no time text in
				// samples mode.
				p_objCursorPos.m_sTimeValue		= "";
				p_objCursorPos.m_nAmplitude		= p_objCursor.m_nAmplitude;

				if(m_nUnitType == (int)XUnitType.UNIT_TIME)
				{
					// The sample index divided by m_nClockValue is formatted by LabelTimeFormat,
					// and the seconds unit is appended after that text is produced.
					m_objAutoAxis.LabelTimeFormat(p_objCursorPos.m_nSamplingIndex/m_nClockValue,ref strVoltage);
					strVoltage = strVoltage + "s";
					p_objCursorPos.m_sTimeValue = strVoltage;
				}
				

				// update cursor labels
				UpdateCursorLabels(p_objCursor);  

				ArbWfmCursorEventHandlerArgs e= new ArbWfmCursorEventHandlerArgs(p_objCursorPos);
				if (cursorDragBegin != null)
					cursorDragBegin(this,e);


			}
			catch
			{
			}			
		}
		
		/// <summary>
		/// Carries both a ZOOM_MODE value and the enable flag, so one event serves the full,
		/// horizontal and vertical zoom buttons; UpdateState may fire it up to three times in one
		/// call.
		/// </summary>
		private void FireEnableZoomInEvent(int p_nZoomMode, bool p_bEnable)
		{
			try
			{
				ArbWfmZoomInEventHandlerArgs e= new ArbWfmZoomInEventHandlerArgs(p_nZoomMode,p_bEnable);
				if(ArbZoomInEvent != null)
					ArbZoomInEvent(this,e);  
			}

			catch
			{
			}
		}
		
		/// <summary>
		/// Enables or disables zoom out; UpdateState enables it only while the zoom stack is
		/// non-empty.
		/// </summary>
		private void FireEnableZoomOutEvent(bool p_bEnable)
		{
			try
			{
				ArbWfmZoomOutEventHandlerArgs e= new ArbWfmZoomOutEventHandlerArgs(p_bEnable);
				if(ArbZoomOutEvent != null)
					ArbZoomOutEvent(this,e);  
			}
			catch
			{
			}
		}
				
		/// <summary>
		/// Enables or disables fit-to-window, following the same zoom-stack rule as zoom out in
		/// UpdateState.
		/// </summary>
		private void FireEnableFitWndEvent(bool p_bEnable)
		{
			try
			{
				ArbWfmFitWndEventHandlerArgs e= new ArbWfmFitWndEventHandlerArgs(p_bEnable);
				if(ArbFitWndEvent != null)
					ArbFitWndEvent(this,e);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Reports whether markers are visible; UpdateState passes m_bMarkerVisible.
		/// </summary>
		private void FireEnableMkrEvent(bool p_bEnable)
		{
			try
			{
				ArbMkrEventHandlerArgs e= new ArbMkrEventHandlerArgs(p_bEnable);
				if(ArbMkrEvent != null)
					ArbMkrEvent(this,e);
			}
			catch
			{
			}
		}
		
		private void FireEditMkrEvent(bool p_bEdited)
		{
			try
			{
				ArbMkrEditEventHandlerArgs e= new ArbMkrEditEventHandlerArgs(p_bEdited);
				if(ArbEditMkrEvent != null)
					ArbEditMkrEvent(this,e);
			}
			catch
			{
			}
		}
		private void FireActiveWfmEvent(int p_nIndex)
		{
			try
			{
				ArbActiveWfmEventHandlerArgs e= new ArbActiveWfmEventHandlerArgs(p_nIndex);
				if(ArbActiveWfmEvent != null)
					ArbActiveWfmEvent(this,e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Bundles the point-draw interpolation mode and the m_bDynamicCompile flag into a
		/// PDModeInfo. It is public, and UpdateState calls it only while m_bPointDraw is set.
		/// </summary>
		public void FirePDModeEvent()
		{	
			try
			{	
				PDModeInfo PDMode = new PDModeInfo();
				PDMode.m_nInterpolationMode = PointDrawInterpolationMode;
				PDMode.m_bDynamicCompile = m_bDynamicCompile;

				ArbWfmPDModeHandlerArgs e= new ArbWfmPDModeHandlerArgs(PDMode);
				if(ArbPDModeEvent != null)
					ArbPDModeEvent(this,e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reports an edit mode as an INTERPOLATION_MODE value with its flag; UpdateState sends -1
		/// with false when no edit mode is to be restored.
		/// </summary>
		private void FireEnableFhandEvent(int p_nMode, bool p_bVal)
		{
			try
			{
				ArbWfmFhandEventHandlerArgs e= new ArbWfmFhandEventHandlerArgs(p_nMode,p_bVal);
				if(ArbFhandEvent != null)
					ArbFhandEvent(this,e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Passes the given panel point to CursorSetupEvent.
		/// </summary>
		private void FireEventCursorSetup(Point m_PanelPoint)
		{
			try
			{
				ArbCursorSetupEventHandlerArgs e= new ArbCursorSetupEventHandlerArgs(m_PanelPoint);
				if(CursorSetupEvent != null)
					CursorSetupEvent(this,e);
			}
			catch
			{
			}
		}
		/* <<<<<<BLOCK__END >>>>>>*/
		
		/* BLOCK__START>>>>>>PRIVATE UTILITY METHODS *************************************************************/
		private void UpdateCursorPriority(WfmCursor p_objCursor)
		{
			// Gives the passed cursor high priority and the other one low. Any style other than
			// CURSOR1 counts as cursor 2. These priorities decide which cursor wins in
			// UpdateCursors when both are under the mouse.
			try
			{
				if (p_objCursor.m_nStyle == (int)CURSOR_STYLE.CURSOR1)
				{
					m_objCursor1.m_nPriority = (int)CURSOR_PRIORITY.HIGH_PRIORITY;
					m_objCursor2.m_nPriority = (int)CURSOR_PRIORITY.LOW_PRIORITY;
				}
				else
				{
					m_objCursor1.m_nPriority = (int)CURSOR_PRIORITY.LOW_PRIORITY;
					m_objCursor2.m_nPriority = (int)CURSOR_PRIORITY.HIGH_PRIORITY;
				}

			}
			catch
			{
			}
		}

		/// <summary>
		/// Leaves exactly one of the two cursors selected, chosen by style the same way as in
		/// UpdateCursorPriority.
		/// </summary>
		private void UpdateCursorSelection(WfmCursor p_objCursor)
		{
			try
			{
				if(p_objCursor.m_nStyle == (int)CURSOR_STYLE.CURSOR1)
				{
					m_objCursor1.m_bSelected = true;
					m_objCursor2.m_bSelected = false;
				}
				else
				{
					m_objCursor2.m_bSelected = true;
					m_objCursor1.m_bSelected = false;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Hit-tests a mouse point against both cursors and makes the one found both selected and
		/// high priority, then repaints. Returns at once when cursors are hidden.
		/// </summary>
		private void UpdateCursors(Point p_nCurrentPoint,int p_nLeftOffset, int p_nTopOffset)
		{
			if(!m_bCursorVisible)
				return;

			try
			{
				CursorSelection nResult = CursorSelection.CURSOR_NOT_SELECTED;
				nResult = GetSelectedCursor(p_nCurrentPoint, p_nLeftOffset,p_nTopOffset);
				// A miss returns before the repaint, so only a hit causes InvalidateDispComp to
				// run.
				if( nResult == 	CursorSelection.CURSOR_NOT_SELECTED)
					return;
				switch(nResult)
				{
					case CursorSelection.CURSOR1_SELECTED:
					{
						UpdateCursorPriority(m_objCursor1);
						UpdateCursorSelection(m_objCursor1);
					}
					break;
				
					case CursorSelection.CURSOR2_SELECTED:
					{
						UpdateCursorPriority(m_objCursor2);
						UpdateCursorSelection(m_objCursor2);
					}
					break;
				
					// When the bands overlap, the cursor that already has higher priority keeps
					// it, so repeated clicks on the overlap keep picking the same cursor. With
					// equal priorities cursor 2 wins.
					case CursorSelection.BOTH_CURSOR_SELECTED:
					{
						if(m_objCursor1.m_nPriority > m_objCursor2.m_nPriority)
						{
							UpdateCursorPriority(m_objCursor1);
							UpdateCursorSelection(m_objCursor1);
						}
						else
						{
							UpdateCursorPriority(m_objCursor2);
							UpdateCursorSelection(m_objCursor2);
						}
					}
					break;
				}
				


				InvalidateDispComp();
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Moves a dragged cursor to the sample under p_nPosX. p_nOffset is where the plot starts
		/// in the coordinates of p_nPosX; positions left of it snap to xMin and positions past
		/// offset plus plot width snap to xMax.
		/// </summary>
		private void UpdateCursorDragEvents(int p_nPosX, ref WfmCursor p_objCursor, int p_nOffset)
		{
			long nPointIndex = 0;

			try
			{
				if(!m_bCursorVisible)
					return;

				//Compare Cursor with Data min and max values.
				if(p_nPosX < p_nOffset)
				{
					p_objCursor.m_nSamplingIndex = m_objWfmData[m_nCurrentWfmIndex].xMin;
				}	
				else if(p_nPosX > (p_nOffset + m_WfmDisplayPicCtrl.Width))
				{
					p_objCursor.m_nSamplingIndex = m_objWfmData[m_nCurrentWfmIndex].xMax;
				}
				else
				{
					// Converts to a plot-relative pixel before mapping to a sample. Example:
					// p_nPosX 160 with offset 60 asks GetPointfromLoc for pixel 100.
					nPointIndex = GetPointfromLoc(p_nPosX - p_nOffset);
					p_objCursor.m_nSamplingIndex = nPointIndex;
				}
				// Amplitude is read after the index is settled, so it matches the cursor's new
				// sample.
				p_objCursor.m_nAmplitude = m_objWfmData[m_nCurrentWfmIndex].Data[p_objCursor.m_nSamplingIndex];

				// set cursor cross for horizontal zoom
				if(p_nOffset == 0)
				{
					// An offset of 0 sets the SizeWE pointer on the plot control, any other offset
					// on this panel; m_nCursor_cross is set in both cases.
					m_objCurrentSystemCursorType = SystemCursor.CURSOR_CROSS;
					UpdateSystemCursor(m_objCurrentSystemCursorType,m_WfmDisplayPicCtrl);
					m_nCursor_cross = true;
				}
				else
				{
					m_objCurrentSystemCursorType = SystemCursor.CURSOR_CROSS;
					UpdateSystemCursor(m_objCurrentSystemCursorType,this);
					m_nCursor_cross = true;
				}
			
			}
			catch
			{
			}
		}

		/// <summary>
		/// Fills m_objMouseMoveCoord for the pixel under the mouse and fires ArbMouseMoveEvt. Only
		/// samples strictly between 0 and xMax are reported, so moves over the first or last sample
		/// fire nothing.
		/// </summary>
		private void UpdateMouseMoveEvent(int p_nXPos, int p_nYPos)
		{
			string strWfmVal="";
			try
			{
				long nPointIndex = GetPointfromLoc(p_nXPos);

				// The sampling index is stored even when the point is out of range and no event
				// follows.
				m_objMouseMoveCoord.m_nSamplingIndex = nPointIndex;

				if((nPointIndex>0) && (nPointIndex < m_objWfmData[m_nCurrentWfmIndex].xMax))
				{
					// While any edit mode is on, the value follows the mouse's y pixel through
					// GetVoltfromPix; otherwise it is the stored sample at that index.
					if(m_objFHEWfm.m_bEdit || m_bHorizEdit || m_bVerticalEdit || m_bPointDraw)
						m_objMouseMoveCoord.m_nVoltValue = GetVoltfromPix(p_nYPos);
					else
						m_objMouseMoveCoord.m_nVoltValue = m_objWfmData[m_nCurrentWfmIndex].Data[nPointIndex];
					
					m_objMouseMoveCoord.m_sTimeValue = "";

					// In time units the index is divided by m_nClockValue and formatted; in sample
					// units the time text stays empty.
					if(m_nUnitType == (int)XUnitType.UNIT_TIME)
					{
						//Format for us, ms, ns data.. 
						m_objAutoAxis.LabelTimeFormat(m_objMouseMoveCoord.m_nSamplingIndex/m_nClockValue,ref strWfmVal);
						strWfmVal = strWfmVal + "s";

						m_objMouseMoveCoord.m_sTimeValue = strWfmVal ;
					}

					FireMouseMoveEvent(m_objMouseMoveCoord);
				}
			}
			catch
			{
			}
		}

		//Update  the controls UI state
		public void UpdateState()
		{
			// A non-empty zoom stack means the view is zoomed in: editing is disabled, and zoom
			// in, zoom out and fit are enabled for the first of full, horizontal or vertical zoom
			// that is on. Clearing m_bRestoreEdit keeps edit modes from being re-enabled below.
			if(m_objZoomPosStack.Count >= 1)
			{
				FireEnableEditEvent(false);
					
				if(m_bZoom)
				{
					FireEnableZoomInEvent((int)ZOOM_MODE.FHZMODE,true);
					FireEnableZoomOutEvent(true);
					FireEnableFitWndEvent(true);
				}
				else if(m_bHorizontalZoom)
				{
					FireEnableZoomInEvent((int)ZOOM_MODE.HZMODE,true);
					FireEnableZoomOutEvent(true);
					FireEnableFitWndEvent(true);
				}
				else if(m_bVerticalZoom)
				{
					FireEnableZoomInEvent((int)ZOOM_MODE.VZMODE,true);
					FireEnableZoomOutEvent(true);
					FireEnableFitWndEvent(true);
				}
				
				m_bRestoreEdit = false;
			}
			else
			{
				// At the unzoomed level editing is allowed and zoom out and fit are disabled. If
				// neither full nor horizontal zoom is armed, every zoom flag including vertical,
				// the drag state and the rubber-band rectangle are cleared and both controls get
				// the default pointer.
				FireEnableEditEvent(true);

				if(m_bZoom)
				{
					FireEnableZoomInEvent((int)ZOOM_MODE.FHZMODE,true);
					FireEnableZoomOutEvent(false);
					FireEnableFitWndEvent(false);
				}
				else if(m_bHorizontalZoom)
				{
					FireEnableZoomInEvent((int)ZOOM_MODE.HZMODE,true);
					FireEnableZoomOutEvent(false);
					FireEnableFitWndEvent(false);
				}
				else
				{
					m_bZoom = false;
					m_bHorizontalZoom = false;
					m_bVerticalZoom = false;
					m_bIsDragging = false;
					m_bUserRectVisible = false;

					FireEnableZoomInEvent((int)ZOOM_MODE.FHZMODE,false);
					FireEnableZoomInEvent((int)ZOOM_MODE.HZMODE,false);
					FireEnableZoomInEvent((int)ZOOM_MODE.VZMODE,false);
					FireEnableZoomOutEvent(false);
					FireEnableFitWndEvent(false);
					UpdateSystemCursor(SystemCursor.CURSOR_DEFAULT,m_WfmDisplayPicCtrl);
					UpdateSystemCursor(SystemCursor.CURSOR_DEFAULT,this);
					// Only this branch sets m_bRestoreEdit true; with full or horizontal zoom
					// armed at the unzoomed level it keeps its previous value.
					m_bRestoreEdit  =true;

				}
			}
			// Re-enables the first active edit mode in the order free hand, horizontal, vertical,
			// point draw, both toward the host through the event and inside the control through
			// SetEditMode.
			if((m_bFreeHandEdit || m_bHorizEdit || m_bVerticalEdit ||m_bPointDraw) && m_bRestoreEdit)
			{
				if(m_bFreeHandEdit)
				{
					FireEnableFhandEvent((int)INTERPOLATION_MODE.ARB_FREE_HAND,true);
					SetEditMode((int)INTERPOLATION_MODE.ARB_FREE_HAND,true);
				}
				else if(m_bHorizEdit)
				{
					FireEnableFhandEvent((int)INTERPOLATION_MODE.ARB_HORIZONTAL_LINE,true);
					SetEditMode((int)INTERPOLATION_MODE.ARB_HORIZONTAL_LINE,true);
				}
				else if(m_bVerticalEdit)
				{
					FireEnableFhandEvent((int)INTERPOLATION_MODE.ARB_VERTICAL_LINE,true);
					SetEditMode((int)INTERPOLATION_MODE.ARB_VERTICAL_LINE,true);
				}
				else if (m_bPointDraw)
				{   
					FireEnableFhandEvent((int)INTERPOLATION_MODE.ARB_POINT_DRAW,true);
					SetEditMode((int)INTERPOLATION_MODE.ARB_POINT_DRAW,true);
				}

			}
			else
				FireEnableFhandEvent(-1,false);
	

			// m_bReportingState is true only around the undo and redo notifications and is cleared
			// right after them.
			m_bReportingState = true;
			if(m_objUndoStack.Count > 0)
				FireEnableUndoEvent(true);
			else if(m_objUndoStack.Count <= 0)
				FireEnableUndoEvent(false);

			if(m_objRedoStack.Count > 0)
				FireEnableRedoEvent(true);
			else if(m_objRedoStack.Count <= 0)
				FireEnableRedoEvent(false);
			m_bReportingState = false;

			if(m_bPointDraw)
				FirePDModeEvent();


			// These four are fired on every call whatever the zoom state, so the graticule,
			// marker, cursor and unit controls in the host are resynchronised each time.
			FireEnableGraticuleEvent();
			FireEnableMkrEvent(m_bMarkerVisible);
			FireShowHideCursorEvent(m_bCursorVisible);
			FireAxisUnitChangeEvent(m_nUnitType);
		}

		//Copies the wfm and axis to clipboard..
		public void CopyBitmap()	
		{	
			// Copies the whole panel, from its top-left corner at its current width and height, to
			// the clipboard through ClipBoardManager.
			try
			{
				Rectangle rect = new Rectangle(0,0,Width,Height);
				CopyBitmaptoClipBoard(rect);
			}
			catch
			{
			}
		}
		
		private void CopyBitmaptoClipBoard(Rectangle p_objCopyRect)
		{
			ClipBoardManager objClip = new ClipBoardManager(this);
			objClip.CopyToClipBoard(p_objCopyRect);
		}
		
		/// <summary>
		/// Computes the base-10 exponent of the value's magnitude by scaling it into the range 1 to
		/// 10. Example: 250 is divided three times to 0.25, then multiplied once to 2.5, giving 3 -
		/// 1 = 2; 0.05 gives -2 and exactly 1 gives 0.
		/// </summary>
		private int	ScaleExponent(double p_nValue)
		{
			int p_nExpValue=0;
			double nValue;
			nValue = Math.Abs(p_nValue);

			try
			{
				while (nValue > 1)
				{
					nValue = nValue / 10;
					p_nExpValue= p_nExpValue+1;
				}

				while (nValue < 1)
				{
					nValue = nValue * 10;
					p_nExpValue= p_nExpValue-1;
				}
			}
			catch
			{
			}

			return p_nExpValue;
		}

		/// <summary>
		/// Shifts a y position by the current vertical scroll offset so it refers to the scrolled
		/// content.
		/// </summary>
		private void TranslateYLocation(ref int p_nPosY)
		{
			p_nPosY = p_nPosY + m_nScrollYOffset;
		}

		private void PicBoxGrading(System.Windows.Forms.PaintEventArgs e,int p_nLeft,int p_nTop,int p_nWidth, int p_nHeight, Color p_nFromColor,Color p_nToColor, bool p_bBottom)
		{}
		
		/// <summary>
		/// Makes the given waveform active: checks its radio button, draws it solid and every other
		/// loaded waveform dashed, then repaints. Any index other than 0 checks and enables the
		/// second radio button.
		/// </summary>
		public void SetCurrentWaveformIndex(int p_nWfmIndex)
		{
			m_nCurrentWfmIndex = p_nWfmIndex;
			if(m_nCurrentWfmIndex == 0)
			{
				radioButton_wfm1.Checked = true;
			}
			else
			{
				radioButton_wfm2.Checked = true;
				radioButton_wfm2.Enabled = true;
			}
			m_objWfmData[m_nCurrentWfmIndex].m_nLineStyle = (int)LINE_STYLE.LSOLID;

			for(int i=0; i<m_nWfmCount; i++)
			{
				if(m_nCurrentWfmIndex !=i)
				{
					m_objWfmData[i].m_nLineStyle = (int)LINE_STYLE.LDASH;
				}
			}

			InvalidateDispComp();
		}

		public void LoadWaveForm(int p_nCurrentWfmIndex)
		{
			try
			{
				// Registers a waveform whose samples are already in m_objWfmData at the active
				// index. The count is raised, undo and redo history are cleared and UpdateState
				// reports that, then the x range, clock and line style are set.
				m_nWfmCount++;
				
				if(m_nWfmCount >=1)
				{
					m_objUndoStack.Clear();
					m_objRedoStack.Clear();
					UpdateState();
				}
		
				// m_nFileSize is the active waveform's sample count and xMax is one less, so the
				// range spans every sample. Example: 1000 samples give xMin 0 and xMax 999.
				m_nFileSize = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0);
				
				// The picture box is resized only for the first waveform.
				if(m_nCurrentWfmIndex ==0)
					SetPicBoxSize();
				
				//Set Wfm variables ..
				m_objWfmData[m_nCurrentWfmIndex].dblClock = m_nClockValue;
				m_objWfmData[m_nCurrentWfmIndex].m_bExistWfm = true;
				m_objWfmData[m_nCurrentWfmIndex].xMax 		= m_nFileSize-1;
				m_objWfmData[m_nCurrentWfmIndex].xMin 		= 0;
				
				//Set Wfm line view params
				if(m_nCurrentWfmIndex == (int)WFM_INDEX.WFM1INDEX)
				{
					SetWaveformColor(Waveform1Color,m_nCurrentWfmIndex);
				}
				else
				{
					//do not change the 1st waveform color
					SetWaveformColor(Waveform2Color,p_nCurrentWfmIndex);
					
				}
				
				// The newest waveform gets width 3 and a solid line; when the second arrives, the
				// first is redrawn thinner and dashed so the two can be told apart.
				if(p_nCurrentWfmIndex == (int)WFM_INDEX.WFM1INDEX && m_nWfmCount == 1)
				{
					
					SetWaveformLineWidth((int)LINE_WIDTH.LWIDTH3,m_nCurrentWfmIndex);
					SetWaveformLineStyle((int)LINE_STYLE.LSOLID,m_nCurrentWfmIndex);
				}
				else if(p_nCurrentWfmIndex == (int)WFM_INDEX.WFM2INDEX && m_nWfmCount == 2)
				{
					SetWaveformLineWidth((int)LINE_WIDTH.LWIDTH2,(int)WFM_INDEX.WFM1INDEX);
					SetWaveformLineStyle((int)LINE_STYLE.LDASH,(int)WFM_INDEX.WFM1INDEX);
					
					SetWaveformLineWidth((int)LINE_WIDTH.LWIDTH3,(int)WFM_INDEX.WFM2INDEX);
					SetWaveformLineStyle((int)LINE_STYLE.LSOLID,(int)WFM_INDEX.WFM2INDEX);
				}
					

				// Loading the first waveform also clears zoom history, builds both scroll bars and
				// the event handlers, and switches the x axis back to samples.
				if(m_nCurrentWfmIndex == (int)WFM_INDEX.WFM1INDEX)
				{
					m_objUndoStack.Clear();
					m_objRedoStack.Clear();
					m_objZoomPosStack.Clear();
					m_bFileOpen = true;
					
					CreateVScrollBars();
					CreateHScrollBars();

					CreateEventhandlers();

					SetXUnitType((int)XUnitType.UNIT_SAMPLES);
				}
						
				// Starts the vertical scroll reference at half the plot height.
				m_nPrevScrollValue = m_WfmDisplayPicCtrl.Height/2;
				
				//Update the voltage scales and zoom parameters
				SetYAxisParam();

				SetCursorPosition(0, (int)(m_objWfmData[m_nCurrentWfmIndex].xMax));
				
				InvalidateDispComp();
			}

			catch
			{
			}
		}

		/// <summary>
		/// Stores the unit first, then refreshes both cursor text boxes and notifies listeners of
		/// the new unit.
		/// </summary>
		public void SetXUnitType(int p_nUnitType)
		{
			m_nUnitType = p_nUnitType;
			UpdateCursorLabels(m_objCursor1);
			UpdateCursorLabels(m_objCursor2);
			FireAxisUnitChangeEvent(p_nUnitType);
		}

		public void SetYAxisParam()
		{
			try
			{
				// Recomputes yMin and yMax for each loaded waveform and stops at the first empty
				// one, then rebuilds axis labels and moves the vertical scroll bar to match.
				for(int i =0; i < m_nWfmCount;i ++)
				{
					if(m_objWfmData[i].Data.GetLength(0) <= 0)
						break;
					
						SetYMinMaxValue(ref m_objWfmData[i].yMin, ref m_objWfmData[i].yMax, i);
				}
				
				//Set axis labels
				SetAxisRange();
			
				//Adjust the vertical scroll value
				SetVScrollLocation();
			}
			
			catch
			{
			}
		}

		/// <summary>
		/// Same recalculation as SetYAxisParam but leaves the vertical scroll position where it is.
		/// </summary>
		public void ShiftYAxisParam()
		{
			try
			{
				for(int i =0; i < m_nWfmCount;i ++)
				{
					if(m_objWfmData[i].Data.GetLength(0) <= 0)
						break;
						SetYMinMaxValue(ref m_objWfmData[i].yMin, ref m_objWfmData[i].yMax, i);
				}
				
				//Set axis labels
				SetAxisRange();
			}
			
			catch
			{
			}
		}


		/// <summary>
		/// Invalidate followed by Update makes each control paint at once instead of waiting for
		/// the message queue; the marker strip is repainted only while markers are visible.
		/// </summary>
		public void InvalidateDispComp()
		{
			try
			{
				m_WfmDisplayPicCtrl.Invalidate();
				m_WfmDisplayPicCtrl.Update();
				if(m_bMarkerVisible)
				{
					m_MarkerPicCtrl.Invalidate();
					m_MarkerPicCtrl.Update();
				}
				this.Invalidate();
				this.Update();
			}
			catch
			{
			}
		}
		/// <summary>
		/// Clamps an x pixel to the range 0 through the plot width; the width itself is allowed.
		/// </summary>
		private void ValidateTractXPos(ref int p_nXPos)
		{
			try
			{
				//Track Boarders
				if(p_nXPos < 0)
					p_nXPos = 0;
				else if(p_nXPos > m_WfmDisplayPicCtrl.Width)
					p_nXPos = m_WfmDisplayPicCtrl.Width;
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Clamps a y pixel to the range 0 through the plot height; the height itself is allowed.
		/// </summary>
		private void ValidateTractYPos(ref int p_nYPos)
		{
			try
			{
				//Track Boarders
				if(p_nYPos < 0)
					p_nYPos = 0;
				else if(p_nYPos > m_WfmDisplayPicCtrl.Height)
					p_nYPos = m_WfmDisplayPicCtrl.Height;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns the loaded waveform count and the active waveform's sample count through the ref
		/// parameters.
		/// </summary>
		public void GetArbWfmParam(ref int p_nWfmCount, ref int p_nFileSize)
		{
			p_nWfmCount	= m_nWfmCount;
			p_nFileSize = m_nFileSize;
		}


		public System.Drawing.Color GetMarker1Color()
		{
			return m_nMarker1Color;
		}


		public System.Drawing.Color GetMarker2Color()
		{
			return m_nMarker2Color;
		}

		/// <summary>
		/// Tests the last mouse-down point m_PanelMouseDown against a 10 by 20 box at y 40 to 60,
		/// centred 60 pixels right of the cursor's plot x. Example: a cursor at plot x 100 has its
		/// box at x 155 to 165. Returns false when that x lies past the plot width, cursors are
		/// hidden, or the cursor is out of range.
		/// </summary>
		private bool IsClickonCursorHead(WfmCursor p_objCursor)
		{
			float fPosX = 0;
			float fPosY = 40;

			try
			{
				PointF pHead = new PointF( GetLocfromPoint(p_objCursor.m_nSamplingIndex), 0);
				fPosX = pHead.X + 60;

				RectangleF rect = new RectangleF(fPosX - 5, fPosY, 10, 20);
				Region rgn = new System.Drawing.Region(rect);
	
				if(pHead.X > m_WfmDisplayPicCtrl.Width)	//cursor is outside rect..
					return false;

				if(!m_bCursorVisible)
					return false;

				if(!IsCursorInRange(p_objCursor))
					return false;

				if(rgn.IsVisible(m_PanelMouseDown))
					return true;
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// The range check is inclusive at both ends of the active waveform's xMin and xMax.
		/// </summary>
		private bool IsCursorInRange(WfmCursor p_objCursor)
		{
			try
			{
				if(p_objCursor.m_nSamplingIndex >= m_objWfmData[m_nCurrentWfmIndex].xMin && p_objCursor.m_nSamplingIndex <= m_objWfmData[m_nCurrentWfmIndex].xMax)
					return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Builds a 10-pixel-wide band centred on each cursor, shifted right by p_nLeftOffset and
		/// p_nTopOffset pixels tall from y 0, and checks whether the point falls inside. Example: a
		/// cursor at plot x 200 with left offset 60 gives a band from x 255 to 265.
		/// m_objCursorRegion is left holding cursor 2's band.
		/// </summary>
		private CursorSelection GetSelectedCursor(Point p_nCurrentPoint,int p_nLeftOffset, int p_nTopOffset)
		{
			bool _m_bC1Selected = false;
			bool _m_bC2Selected = false;
			float fCursorLoc1 = 0;
			float fCursorLoc2 = 0;

			int nCursorPos = 0;
			const int CURSORLIMIT = 10;

			try
			{
				fCursorLoc1= GetLocfromPoint(m_objCursor1.m_nSamplingIndex);
				nCursorPos = (int)fCursorLoc1 - CURSORLIMIT/2 + p_nLeftOffset;
				m_objCursorRegion = new Region(new Rectangle(nCursorPos,0,CURSORLIMIT,p_nTopOffset));

				if(m_objCursorRegion.IsVisible(p_nCurrentPoint))
					_m_bC1Selected = true;
				
				fCursorLoc2= GetLocfromPoint(m_objCursor2.m_nSamplingIndex);
				nCursorPos = (int)fCursorLoc2 - CURSORLIMIT/2 + p_nLeftOffset;
				m_objCursorRegion = new Region(new Rectangle(nCursorPos,0,CURSORLIMIT,p_nTopOffset));

				if(m_objCursorRegion.IsVisible(p_nCurrentPoint))
					_m_bC2Selected = true;

				// A hit on both is reported as one result so UpdateCursors can settle the overlap
				// by priority.
				if(_m_bC1Selected)
				{
					if(_m_bC2Selected)
						return CursorSelection.BOTH_CURSOR_SELECTED;
				}
				if(_m_bC1Selected)
					return CursorSelection.CURSOR1_SELECTED;
				if(_m_bC2Selected)
					return CursorSelection.CURSOR2_SELECTED;

			}
			catch
			{
			}

			return CursorSelection.CURSOR_NOT_SELECTED;
		}

		/// <summary>
		/// Sets the mouse pointer for a mode on the given control and, for most modes, on this
		/// panel too. Default changes only the given control, zoom changes only one of the two, and
		/// crosshair gives the control the standard Cross but the panel CrossHairCursor.
		/// </summary>
		public void UpdateSystemCursor(SystemCursor p_objSysCursor, Control p_nControl)
		{

			try
			{
				switch(p_objSysCursor)
				{

					case SystemCursor.CURSOR_DEFAULT:
					{
						p_nControl.Cursor = System.Windows.Forms.Cursors.Default;
						break;
					}
					case SystemCursor.CURSOR_CROSS:
					{
						p_nControl.Cursor = System.Windows.Forms.Cursors.SizeWE;
						this.Cursor = System.Windows.Forms.Cursors.SizeWE;
						break;
					}
					case SystemCursor.CURSOR_ZOOM:
					{
						if(p_nControl == (System.Windows.Forms.Control)m_WfmDisplayPicCtrl)
							p_nControl.Cursor = ZoomCursor;
						else
							this.Cursor = ZoomCursor;
						break;
					}
						
					case SystemCursor.CURSOR_FH_DRAW:
					{
						p_nControl.Cursor = FreeDrawCursor;
						this.Cursor = FreeDrawCursor;
						break;
					}

					case SystemCursor.CURSOR_HOR_DRAW:
					{
						p_nControl.Cursor = HorDrawCursor;
						this.Cursor = HorDrawCursor;
						break;
					}

					case SystemCursor.CURSOR_VER_DRAW:
					{
						p_nControl.Cursor = VerDrawCursor;
						this.Cursor = VerDrawCursor;
						break;
					}
					case SystemCursor.CURSOR_POINT_DRAW:
					{
						p_nControl.Cursor = PointDrawCursor;
						this.Cursor = PointDrawCursor;
						break;
					}

					case SystemCursor.CURSOR_CROSSHAIR:
					{
						p_nControl.Cursor = Cursors.Cross;
						this.Cursor = CrossHairCursor;
						break;
					}
				}

			}

			catch
			{
			}
		}

		/// <summary>
		/// Besides answering, syncs the radio buttons: with one waveform or none, the second button
		/// is disabled and unchecked and the first is checked.
		/// </summary>
		public bool IsMultipleWaveform()
		{
			bool bIsMultipleWaveform =false;

			try
			{
				if(m_nWfmCount > 1)
				{
					bIsMultipleWaveform = true;
					radioButton_wfm2.Enabled = true;
				}
				else
				{
					bIsMultipleWaveform = false;
					radioButton_wfm2.Enabled = false;
					radioButton_wfm2.Checked = false;
					radioButton_wfm1.Checked = true;

				}
			}
			catch
			{
			}
			return bIsMultipleWaveform;
		}

		/// <summary>
		/// Writes the cursor's text to textBox_cur1 for CURSOR1 and to textBox_cur2 for any other
		/// style.
		/// </summary>
		private void UpdateCursorLabels(WfmCursor p_objCursor)
		{
			string strCursorText="";

			try
			{
				if(p_objCursor.m_nStyle == (int)CURSOR_STYLE.CURSOR1)
				{
					GetCursorText(ref strCursorText,p_objCursor.m_nSamplingIndex);
					textBox_cur1.Text = strCursorText;
				}
				else
				{
					GetCursorText(ref strCursorText,p_objCursor.m_nSamplingIndex);
					textBox_cur2.Text = strCursorText;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Clamps each cursor into 0 through the last sample index of the active waveform; when no
		/// full or horizontal zoom is on, it is also raised to xMin. The upper bound is the data
		/// end, not xMax. Both labels are refreshed afterwards.
		/// </summary>
		private void ValidateCursorPos()
		{
			try
			{
				// validate cursor range for cursor1
				if(m_objCursor1.m_nSamplingIndex > (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1))
					m_objCursor1.m_nSamplingIndex = (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1);

				if(m_objCursor1.m_nSamplingIndex < 0 )
					m_objCursor1.m_nSamplingIndex=0;
								
				if(!m_bHorizontalZoom && !m_bZoom)
				{
					if((m_objWfmData[m_nCurrentWfmIndex].xMin >= 0) && (m_objCursor1.m_nSamplingIndex < m_objWfmData[m_nCurrentWfmIndex].xMin))
						m_objCursor1.m_nSamplingIndex = m_objWfmData[m_nCurrentWfmIndex].xMin;
				}	
				
				// validate cursor range for cursor2
				if(m_objCursor2.m_nSamplingIndex > (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1))
					m_objCursor2.m_nSamplingIndex = (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1);

				if(m_objCursor2.m_nSamplingIndex < 0)
					m_objCursor2.m_nSamplingIndex = 0;
				
				if(!m_bHorizontalZoom && !m_bZoom)
				{
					if((m_objWfmData[m_nCurrentWfmIndex].xMin >= 0) && (m_objCursor2.m_nSamplingIndex < m_objWfmData[m_nCurrentWfmIndex].xMin))
						m_objCursor2.m_nSamplingIndex = m_objWfmData[m_nCurrentWfmIndex].xMin;
					
				}

				UpdateCursorLabels(m_objCursor1);
				UpdateCursorLabels(m_objCursor2);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rescales the active waveform about its midpoint so that its y range maps to -1..1.
		/// Example: yMin 2, yMax 6 gives offset 4 and half-span 2, so 6 becomes 1 and 2 becomes -1.
		/// The whole waveform is saved on the undo stack before the data changes.
		/// </summary>
		public void Math_Normalize()
		{
			long nStart=0, nEnd=0;
			bool nActiveCursor=false;

			try
			{
				EditWaveform objEditWfm = new EditWaveform(1, 1);

				//Set up undo parameters
				GetMinMax(m_objWfmData[m_nCurrentWfmIndex].Data, 0,m_objWfmData[m_nCurrentWfmIndex].xMax+1, ref (m_objWfmData[m_nCurrentWfmIndex].yMinReal),ref (m_objWfmData[m_nCurrentWfmIndex].yMaxReal));
					
				// yMin and yMax are overwritten with the freshly scanned real values so the
				// half-span and midpoint below come from the current data.
				m_objWfmData[m_nCurrentWfmIndex].yMin   =  m_objWfmData[m_nCurrentWfmIndex].yMinReal; 
				m_objWfmData[m_nCurrentWfmIndex].yMax   =  m_objWfmData[m_nCurrentWfmIndex].yMaxReal; 

				// Half-span and midpoint are taken from yMin and yMax, which now hold the
				// yMinReal and yMaxReal just computed.
				double nNormVolt = (m_objWfmData[m_nCurrentWfmIndex].yMax - m_objWfmData[m_nCurrentWfmIndex].yMin)/2;
				double nOffset   = (m_objWfmData[m_nCurrentWfmIndex].yMax + m_objWfmData[m_nCurrentWfmIndex].yMin)/2;
				// The active cursor positions are fetched here and later passed to
				// SetCursorPosinStack together with the undo record.
				GetActiveCursorPoint(ref nStart,ref nEnd, ref nActiveCursor);
				
				objEditWfm.m_nStart 			= 0;
				objEditWfm.m_nEnd 				= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
				objEditWfm.m_nWfmID				= m_nCurrentWfmIndex;
				objEditWfm.m_nOperationType		= (int)EDIT_OPERATION.OPERATION_MATH;
				// The undo entry keeps all samples as they were before the math runs, so it
				// must be built before ScalarMath.
				objEditWfm.m_aWfmData			= GetDrawEditedData(objEditWfm.m_nStart, objEditWfm.m_nEnd,	m_objWfmData[m_nCurrentWfmIndex].Data);
				
				
				//Set up cursor params
				SetCursorPosinStack(ref objEditWfm,nActiveCursor,nStart,nEnd);

				//push to stack
				m_objUndoStack.Push(objEditWfm);

				//enable undo button
				FireEnableUndoEvent(true);

				//Call math function on ARB Wfm
				ScalarMath(MathOperation.FUNC_SUB, ref m_objWfmData[m_nCurrentWfmIndex].Data,nOffset,0,m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0));
				// Subtracting the midpoint must come before dividing: it centres the data on zero,
				// and dividing by the half-span then scales the extremes to -1 and 1.
				ScalarMath(MathOperation.FUNC_DIV, ref m_objWfmData[m_nCurrentWfmIndex].Data,nNormVolt,0,m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0));
	
				//Update Min, Max values
				GetMinMax(m_objWfmData[m_nCurrentWfmIndex].Data, 0,m_objWfmData[m_nCurrentWfmIndex].xMax+1, ref (m_objWfmData[m_nCurrentWfmIndex].yMinReal),ref (m_objWfmData[m_nCurrentWfmIndex].yMaxReal));
					
				// Min and max are rescanned from the scaled data, and SetYAxisParam then rebuilds
				// the axis labels from them.
				m_objWfmData[m_nCurrentWfmIndex].yMin   =  m_objWfmData[m_nCurrentWfmIndex].yMinReal; 
				m_objWfmData[m_nCurrentWfmIndex].yMax   =  m_objWfmData[m_nCurrentWfmIndex].yMaxReal; 

				//Update Display
				SetYAxisParam();
	
				//Update Display
				InvalidateDispComp();				
				
			}
			catch
			{
			}
		}
		/* <<<<<<BLOCK__END >>>>>>*/
	}
}
