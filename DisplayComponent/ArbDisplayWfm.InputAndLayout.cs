using System;
using System.Drawing;
using System.Windows.Forms;
using ElmeVel;

// ArbDisplayWfm.AxesAndLabels.cs and ArbDisplayWfm.MarkerPatterns.cs name these namespaces; nothing in them is used.
namespace Arbitrary { }
namespace ArbDriverDef { }

namespace DisplayComponent
{
	/// <summary>
	/// The members the other parts of ArbDisplayWfm call: the codes and modes they compare with,
	/// the mouse and scroll handlers that CreateEventhandlers and the scroll-bar creators wire, the
	/// sample/pixel and volt/pixel conversions, cursor placement, layout of the plot, marker strip
	/// and scroll bars, edit modes and the host's data access.
	/// </summary>
	public partial class ArbDisplayWfm : System.Windows.Forms.Panel
	{
		#region Codes and modes
		public enum ZOOM_MODE { FHZMODE = 0, HZMODE = 1, VZMODE = 2 }
		public enum WFM_INDEX { WFM1INDEX = 0, WFM2INDEX = 1 }
		/// <summary>
		/// The edit modes of SetEditMode; the same numbers as Const.FREEHAND_EDIT .. POINT_DRAW.
		/// </summary>
		public enum INTERPOLATION_MODE { ARB_FREE_HAND = 0, ARB_HORIZONTAL_LINE = 1, ARB_VERTICAL_LINE = 2, ARB_POINT_DRAW = 3 }
		public enum LINE_STYLE { LDASH = Const.DASH, LSOLID = Const.SOLID }
		public enum LINE_WIDTH { LWIDTH2 = 2, LWIDTH3 = 3 }
		public enum CURSOR_PRIORITY { LOW_PRIORITY = 0, HIGH_PRIORITY = 1 }
		public enum CURSOR_STYLE { CURSOR1 = 0, CURSOR2 = 1 }
		public enum XUnitType { UNIT_TIME = Const.UNIT_TIME, UNIT_SAMPLES = Const.UNIT_POINT }
		/// <summary>
		/// Where ArbWfmPaste puts the block; the same numbers as Const.APPEND .. REPLACE.
		/// </summary>
		public enum PastePosition { PASTE_END = Const.APPEND, PASTE_START = Const.PREPEND, PASTE_SAMPLE = Const.ACTIVE_CURSOR, REPLACE = Const.REPLACE }
		public enum UNDO_STACK_OPERATION { UNDO_OPERATION_MARKERFH = EditOperation.FREEHANDEDITIING }
		public enum EDIT_OPERATION { OPERATION_MATH = EditOperation.FREEHANDEDITIING }

		/// <summary>
		/// Operation codes of the undo and redo entries (EditWaveform.m_nOperationType). Every edit
		/// that keeps the length and stores the old samples of its range is undone by swapping them
		/// back (ArbUndoRedoFreeHandDraw), so mirror, invert, marker patterns, math and freehand
		/// share the FREEHANDEDITIING code.
		/// </summary>
		public class EditOperation
		{
			public const int CUT = EDIT_CUT;
			public const int COPIED = EDIT_COPY;
			public const int FROMUSRDEF = EDIT_PASTE;
			public const int FREEHANDEDITIING = EDIT_GENERIC;
			public const int REPLACED = EDIT_REPLACE;
			public const int RESIZE = EDIT_RESIZE;
			public const int EDIT_MIRROR = FREEHANDEDITIING;
			public const int EDIT_REPLACE_DATA = REPLACED;
			public const int ePatGen = FREEHANDEDITIING;
		}

		/// <summary>
		/// Window messages ProcessCmdKey looks at.
		/// </summary>
		private class Win32
		{
			public const int WM_KEYDOWN = 0x100;
			public const int WM_KEYUP = 0x101;
			public const int WM_SYSKEYDOWN = 0x104;
		}
		#endregion

		#region Host data access
		/// <summary>
		/// Sets the two marker arrays of a waveform; each must be as long as its data.
		/// </summary>
		public void SetMarkerValue(int p_nIndex, int[] p_aMkr1Data, int[] p_aMkr2Data)
		{
			m_objWfmData[p_nIndex].mrkr1 = p_aMkr1Data;
			m_objWfmData[p_nIndex].mrkr2 = p_aMkr2Data;
		}

		public double[] GetWaveformData(int p_nIndex)
		{
			return m_objWfmData[p_nIndex].Data;
		}

		public int[] GetMarker1(int p_nIndex)
		{
			return m_objWfmData[p_nIndex].mrkr1;
		}

		public int[] GetMarker2(int p_nIndex)
		{
			return m_objWfmData[p_nIndex].mrkr2;
		}

		/// <summary>
		/// Sets the last visible sample of a waveform, for example after the host resized it.
		/// </summary>
		public void SetMaxPointValue(int p_nIndex, long p_nMaxPoint)
		{
			m_objWfmData[p_nIndex].xMax = p_nMaxPoint;
		}
		#endregion

		#region Coordinate conversions
		/// <summary>
		/// Plot x of a sample: the visible span xMin..xMax covers the plot width.
		/// </summary>
		private float GetLocfromPoint(long p_nSamplingIndex)
		{
			long nLength = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
			if (nLength <= 0)
				return 0;
			return (float)((p_nSamplingIndex - m_objWfmData[m_nCurrentWfmIndex].xMin) * (double)m_WfmDisplayPicCtrl.Width / nLength);
		}

		/// <summary>
		/// Sample under a plot x; not clamped, so callers can tell a point outside the data.
		/// </summary>
		private long GetPointfromLoc(int p_nPosX)
		{
			return GetPointfromLoc(p_nPosX, m_WfmDisplayPicCtrl.Width);
		}

		/// <summary>
		/// Sample under an x of the marker strip, kept inside the visible span because the result
		/// indexes the marker arrays directly.
		/// </summary>
		private long GetPointfromLocMarker(int p_nPosX)
		{
			long nPoint = GetPointfromLoc(p_nPosX, m_MarkerPicCtrl.Width);
			return Math.Max(m_objWfmData[m_nCurrentWfmIndex].xMin, Math.Min(m_objWfmData[m_nCurrentWfmIndex].xMax, nPoint));
		}

		private long GetPointfromLoc(int p_nPosX, int p_nWidth)
		{
			long nLength = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
			if (p_nWidth <= 0)
				return m_objWfmData[m_nCurrentWfmIndex].xMin;
			return m_objWfmData[m_nCurrentWfmIndex].xMin + (long)Math.Round((double)p_nPosX * nLength / p_nWidth);
		}

		/// <summary>
		/// Volt at a plot y on the current Y axis; the inverse of GetPixfromVolt.
		/// </summary>
		private double GetVoltfromPix(int p_nPosY)
		{
			double nMin = m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;
			double nMax = m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal;
			if (m_WfmDisplayPicCtrl.Height <= 0)
				return nMin;
			return nMin + (m_WfmDisplayPicCtrl.Height - p_nPosY) * (nMax - nMin) / m_WfmDisplayPicCtrl.Height;
		}

		/// <summary>
		/// Plot y of a volt, the same mapping the point-draw points are drawn with.
		/// </summary>
		private float GetPixfromVolt(double p_nVoltValue)
		{
			return GetPDPixfromVolt(p_nVoltValue);
		}
		#endregion

		#region Cursors
		/// <summary>
		/// The cursor range: start and end are the lower and higher cursor sample, and crossed is
		/// true when cursor 1 stands right of cursor 2.
		/// </summary>
		private void GetCursorPoint(ref long p_nStart, ref long p_nEnd, ref bool p_bCrossed)
		{
			p_bCrossed = m_objCursor1.m_nSamplingIndex > m_objCursor2.m_nSamplingIndex;
			p_nStart = Math.Min(m_objCursor1.m_nSamplingIndex, m_objCursor2.m_nSamplingIndex);
			p_nEnd = Math.Max(m_objCursor1.m_nSamplingIndex, m_objCursor2.m_nSamplingIndex);
		}

		/// <summary>
		/// Start is the active cursor's sample and end the other cursor's. The active cursor is the
		/// one the arrow keys move (see MoveCursorLeft); p_bCursor2 is true when that is cursor 2,
		/// so SetCursorPosinStack puts each position back on its own cursor.
		/// </summary>
		private void GetActiveCursorPoint(ref long p_nStart, ref long p_nEnd, ref bool p_bCursor2)
		{
			p_bCursor2 = !m_objCursor1.m_bSelected && m_objCursor1.m_nPriority == (int)CURSOR_PRIORITY.LOW_PRIORITY;
			p_nStart = p_bCursor2 ? m_objCursor2.m_nSamplingIndex : m_objCursor1.m_nSamplingIndex;
			p_nEnd = p_bCursor2 ? m_objCursor1.m_nSamplingIndex : m_objCursor2.m_nSamplingIndex;
		}

		/// <summary>
		/// Stores the cursor positions with an undo entry, in the form GetCursorPoint gives them.
		/// </summary>
		private void SetCursorPosinStack(ref EditWaveform p_objWfmEdit, bool p_bCrossed, long p_nStart, long p_nEnd)
		{
			p_objWfmEdit.m_nCursor1Pos = p_bCrossed ? p_nEnd : p_nStart;
			p_objWfmEdit.m_nCursor2Pos = p_bCrossed ? p_nStart : p_nEnd;
		}

		/// <summary>
		/// Puts the cursors on two samples, kept inside the current waveform, and shows their
		/// positions and amplitudes.
		/// </summary>
		public void SetCursorPosition(long p_nCursor1Pos, long p_nCursor2Pos)
		{
			try
			{
				long nLast = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1;
				m_objCursor1.m_nSamplingIndex = Math.Max(0, Math.Min(nLast, p_nCursor1Pos));
				m_objCursor2.m_nSamplingIndex = Math.Max(0, Math.Min(nLast, p_nCursor2Pos));
				m_objCursor1.m_nAmplitude = m_objWfmData[m_nCurrentWfmIndex].Data[m_objCursor1.m_nSamplingIndex];
				m_objCursor2.m_nAmplitude = m_objWfmData[m_nCurrentWfmIndex].Data[m_objCursor2.m_nSamplingIndex];
				UpdateCursorLabels(m_objCursor1);
				UpdateCursorLabels(m_objCursor2);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Puts the cursors on two times in seconds (sample = time x clock).
		/// </summary>
		public void SetCursorPosition(double p_dbCursor1Time, double p_dbCursor2Time)
		{
			SetCursorPosition((long)Math.Round(p_dbCursor1Time * m_nClockValue), (long)Math.Round(p_dbCursor2Time * m_nClockValue));
		}

		/// <summary>
		/// Moves the selected cursor to an x while it is dragged, by its line in the plot (offset 0)
		/// or by its head in the panel (offset m_nLeftOffset).
		/// </summary>
		private void DragSelectedCursor(int p_nPosX, int p_nOffset)
		{
			if (m_objCursor1.m_bSelected)
				UpdateCursorDragEvents(p_nPosX, ref m_objCursor1, p_nOffset);
			else
				UpdateCursorDragEvents(p_nPosX, ref m_objCursor2, p_nOffset);
			WfmCursor objCursor = m_objCursor1.m_bSelected ? m_objCursor1 : m_objCursor2;
			ShowCursorLable(GetCursorLablePos(objCursor));
			UpdateCursorLabels(objCursor);
			InvalidateDispComp();
		}

		/// <summary>
		/// Ends a cursor drag: tells the host where the cursor stopped and hides its label.
		/// </summary>
		private void EndCursorDrag()
		{
			bHaveMouse = false;
			m_nCursor_cross = false;
			FireCursorDragEvent(m_objCursor1.m_bSelected ? m_objCursor1 : m_objCursor2);
			HideCursorLable();
			m_objCurrentSystemCursorType = GetEditModeCursor();
			UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
			InvalidateDispComp();
		}
		#endregion

		#region Mouse handlers of the panel (cursor heads) and of the plot
		private void ArbPanel_MouseDown(object sender, MouseEventArgs e)
		{
			m_PanelMouseDown = new Point(e.X, e.Y);
			if (e.Button == MouseButtons.Left && (IsClickonCursorHead(m_objCursor1) || IsClickonCursorHead(m_objCursor2)))
			{
				UpdateCursors(m_PanelMouseDown, m_nLeftOffset, m_nTopOffset);
				bHaveMouse = true;
			}
		}

		private void ArbPanel_MouseMove(object sender, MouseEventArgs e)
		{
			if (bHaveMouse && e.Button == MouseButtons.Left)
				DragSelectedCursor(e.X, m_nLeftOffset);
		}

		private void ArbPanel_MouseUp(object sender, MouseEventArgs e)
		{
			if (bHaveMouse)
				EndCursorDrag();
		}

		/// <summary>
		/// A double click on a cursor head asks the host for the cursor setup.
		/// </summary>
		private void ArbPanel_DoubleClick(object sender, EventArgs e)
		{
			if (IsClickonCursorHead(m_objCursor1) || IsClickonCursorHead(m_objCursor2))
				FireEventCursorSetup(m_PanelMouseDown);
		}

		/// <summary>
		/// Left button: zoom starts a rubber band, point draw adds a point or takes one to drag,
		/// the draw modes start an edit, otherwise a click on a cursor line takes that cursor.
		/// </summary>
		private void ArbDisplayWfm_MouseDown(object sender, MouseEventArgs e)
		{
			m_nCurrentPoint = new Point(e.X, e.Y);
			if (e.Button != MouseButtons.Left || !m_bFileOpen)
				return;
			try
			{
				if (m_bZoom || m_bHorizontalZoom)
				{
					InitZoomRectPoint(m_bHorizontalZoom ? new Point(e.X, 0) : m_nCurrentPoint);
					if (m_bHorizontalZoom)
						m_nRectEndYPoint = m_WfmDisplayPicCtrl.Height;
					m_bIsDragging = true;
					m_bUserRectVisible = true;
				}
				else if (m_bPointDraw)
				{
					if (m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() > 0 && IsRegionOverLap(m_nCurrentPoint))
					{
						m_bPointDrawDrag = true;
						InvalidateDispComp();
					}
					else
						AddPDPoint(m_nCurrentPoint);
				}
				else if (m_bFreeHandEdit || m_bHorizEdit || m_bVerticalEdit)
				{
					m_FHEBackUp = (double[])m_objWfmData[m_nCurrentWfmIndex].Data.Clone();
					WfmFreehandStart(m_nCurrentPoint);
					if (m_nEditSampleIndex < 0 || m_nEditSampleIndex > m_objWfmData[m_nCurrentWfmIndex].xMax)
						m_FHEBackUp = null;
					m_objFHEWfm.m_nMin = m_objFHEWfm.m_nMax = m_nEditSampleIndex;
					InvalidateDispComp();
				}
				else if (GetSelectedCursor(m_nCurrentPoint, 0, m_WfmDisplayPicCtrl.Height) != CursorSelection.CURSOR_NOT_SELECTED)
				{
					UpdateCursors(m_nCurrentPoint, 0, m_WfmDisplayPicCtrl.Height);
					bHaveMouse = true;
				}
			}
			catch
			{
			}
		}

		private void ArbDisplayWfm_MouseMove(object sender, MouseEventArgs e)
		{
			if (!m_bFileOpen)
				return;
			UpdateMouseMoveEvent(e.X, e.Y);
			if (e.Button != MouseButtons.Left)
				return;
			try
			{
				if (m_bIsDragging)
				{
					m_nRectEndXPoint = e.X;
					ValidateTractXPos(ref m_nRectEndXPoint);
					if (!m_bHorizontalZoom)
					{
						m_nRectEndYPoint = e.Y;
						ValidateTractYPos(ref m_nRectEndYPoint);
					}
					InvalidateDispComp();
				}
				else if (m_bPointDrawDrag)
					UpdatePDDragEvent(e.X, e.Y);
				else if (m_FHEBackUp != null)
				{
					WfmFreehandDraw(new Point(e.X, e.Y));
					m_objFHEWfm.m_nMin = Math.Min(m_objFHEWfm.m_nMin, m_objFHEWfm.m_nPnt);
					m_objFHEWfm.m_nMax = Math.Max(m_objFHEWfm.m_nMax, m_objFHEWfm.m_nPnt);
				}
				else if (bHaveMouse)
					DragSelectedCursor(e.X, 0);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Ends what the press started: the rubber band zooms, a freehand edit goes on the undo
		/// stack, a dragged cursor is reported. The right button asks the host for its menu.
		/// </summary>
		private void ArbDisplayWfm_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					FireArbDisplayContextMenu(new Point(e.X, e.Y));
					return;
				}
				if (m_bIsDragging)
				{
					m_bIsDragging = false;
					m_bUserRectVisible = false;
					ArbZoom();
					InitilizeZoomVar();
				}
				else if (m_bPointDrawDrag)
					m_bPointDrawDrag = false;
				else if (m_FHEBackUp != null)
					PushFreehandEdit();
				else if (bHaveMouse)
					EndCursorDrag();
			}
			catch
			{
			}
		}

		/// <summary>
		/// A double click on a cursor line asks the host for the cursor setup.
		/// </summary>
		private void ArbDisplayWfm_DoubleClick(object sender, EventArgs e)
		{
			if (GetSelectedCursor(m_nCurrentPoint, 0, m_WfmDisplayPicCtrl.Height) != CursorSelection.CURSOR_NOT_SELECTED)
				FireEventCursorSetup(new Point(m_nCurrentPoint.X + m_nLeftOffset, m_nCurrentPoint.Y + m_nTopOffset));
		}

		/// <summary>
		/// Pushes the samples a freehand, horizontal or vertical draw changed, as they were before
		/// it, so undo and redo swap them (ArbUndoRedoFreeHandDraw).
		/// </summary>
		private void PushFreehandEdit()
		{
			long nStart = (long)m_objFHEWfm.m_nMin, nEnd = (long)m_objFHEWfm.m_nMax;
			long nCursorStart = 0, nCursorEnd = 0;
			bool bCrossed = false;
			EditWaveform objWfmEdit = new EditWaveform(1, 1);

			objWfmEdit.m_nStart = nStart;
			objWfmEdit.m_nEnd = nEnd;
			objWfmEdit.m_nOperationType = EditOperation.FREEHANDEDITIING;
			objWfmEdit.m_aWfmData = GetDrawEditedData(nStart, nEnd, m_FHEBackUp);
			objWfmEdit.m_aMkr1Data = GetEditedMkr1Data(nStart, nEnd, m_nCurrentWfmIndex);
			objWfmEdit.m_aMkr2Data = GetEditedMkr2Data(nStart, nEnd, m_nCurrentWfmIndex);
			objWfmEdit.m_nEditXMax = m_objWfmData[m_nCurrentWfmIndex].xMax;
			objWfmEdit.m_nEditXMin = m_objWfmData[m_nCurrentWfmIndex].xMin;
			objWfmEdit.m_nWfmID = m_nCurrentWfmIndex;
			GetCursorPoint(ref nCursorStart, ref nCursorEnd, ref bCrossed);
			SetCursorPosinStack(ref objWfmEdit, bCrossed, nCursorStart, nCursorEnd);
			m_FHEBackUp = null;

			m_objUndoStack.Push(objWfmEdit);
			FireEnableUndoEvent(true);
			if (m_objRedoStack.Count > 0)
			{
				m_objRedoStack.Clear();
				FireEnableRedoEvent(false);
			}
			if (m_objZoomPosStack.Count == 0)
				ShiftYAxisParam();
			InvalidateDispComp();
		}
		#endregion

		#region Scroll bars and layout
		/// <summary>
		/// Lays out the plot inside the label margins, the marker strip under it (when markers are
		/// shown) and the scroll bars beside and below, for the control's current size.
		/// </summary>
		public void SetPicBoxSize()
		{
			try
			{
				m_nMarkerHeight = m_bMarkerVisible ? Const.MARKER_HEIGHT : 0;
				int nWidth = ClientSize.Width - m_nLeftOffset - m_nRightOffset;
				int nHeight = ClientSize.Height - m_nTopOffset - m_nBottomOffset - m_nMarkerHeight;
				if (nWidth <= 0 || nHeight <= 0)
					return;

				m_WfmDisplayPicCtrl.Bounds = new Rectangle(m_nLeftOffset, m_nTopOffset, nWidth, nHeight);
				m_WfmDisplayPicCtrl.BackColor = m_BGColor;
				m_MarkerPicCtrl.Bounds = new Rectangle(m_nLeftOffset, m_WfmDisplayPicCtrl.Bottom + Const.MARKER_TOP_OFFSET,
					nWidth, Const.MARKER_HEIGHT - Const.MARKER_TOP_OFFSET);
				m_MarkerPicCtrl.BackColor = m_BGColor;
				m_MarkerPicCtrl.Visible = m_bMarkerVisible;

				SetHScrollLocation();
				SetVScrollLocation();
			}
			catch
			{
			}
		}

		private void SetHScrollLocation()
		{
			if (hScrollBar1 == null)
				return;
			hScrollBar1.SetBounds(m_WfmDisplayPicCtrl.Left, ClientSize.Height - m_nHScrollLocationOffset,
				m_WfmDisplayPicCtrl.Width, hScrollBar1.Height);
			SetScrollHDim();
		}

		private void SetVScrollLocation()
		{
			if (vScrollBar1 == null)
				return;
			vScrollBar1.SetBounds(m_WfmDisplayPicCtrl.Right, m_WfmDisplayPicCtrl.Top, Const.VSCROLL_WIDTH, m_WfmDisplayPicCtrl.Height);
			SetScrollVDim();
		}

		/// <summary>
		/// Shows the horizontal scroll bar while only part of the samples is in view; its value is
		/// the first visible sample and its thumb the visible span.
		/// </summary>
		private void SetScrollHDim()
		{
			if (hScrollBar1 == null)
				return;
			long nLast = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1;
			long nSpan = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
			if (nSpan <= 0 || nSpan >= nLast)
			{
				hScrollBar1.Hide();
				return;
			}
			hScrollBar1.Minimum = 0;
			hScrollBar1.Maximum = (int)nLast;
			hScrollBar1.LargeChange = (int)nSpan + 1;
			hScrollBar1.SmallChange = Math.Max(1, (int)nSpan / 10);
			hScrollBar1.Value = (int)m_objWfmData[m_nCurrentWfmIndex].xMin;
			hScrollBar1.Show();
		}

		/// <summary>
		/// Shows the vertical scroll bar while the Y axis shows only part of the full range
		/// (m_nAxisMinValue..m_nAxisMaxValue). Its unit is a plot pixel at the current scale and its
		/// value the distance of the axis top below the top of the full range.
		/// </summary>
		private void SetScrollVDim()
		{
			if (vScrollBar1 == null)
				return;
			double dbFull = m_nAxisMaxValue - m_nAxisMinValue;
			double dbView = m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal - m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;
			int nHeight = m_WfmDisplayPicCtrl.Height;
			if (dbView <= 0 || dbView >= dbFull || nHeight <= 0)
			{
				vScrollBar1.Hide();
				return;
			}
			int nRange = (int)(nHeight * dbFull / dbView);
			int nValue = (int)((m_nAxisMaxValue - m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal) * nHeight / dbView);
			vScrollBar1.Minimum = 0;
			vScrollBar1.Maximum = nRange;
			vScrollBar1.LargeChange = nHeight;
			vScrollBar1.SmallChange = Math.Max(1, nHeight / 10);
			m_nPrevScrollValue = Math.Max(0, Math.Min(nRange - nHeight + 1, nValue));
			vScrollBar1.Value = m_nPrevScrollValue;
			vScrollBar1.Show();
		}

		/// <summary>
		/// Moves the visible sample span of every waveform to the scroll bar's value.
		/// </summary>
		private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			long nSpan = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
			for (int i = 0; i < m_nWfmCount; i++)
			{
				m_objWfmData[i].xMin = e.NewValue;
				m_objWfmData[i].xMax = Math.Min(e.NewValue + nSpan, m_objWfmData[i].Data.GetLength(0) - 1);
			}
			InvalidateDispComp();
		}

		/// <summary>
		/// Moves the visible volt window down the full range by the scroll bar's value.
		/// </summary>
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			double dbView = m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal - m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;
			if (m_WfmDisplayPicCtrl.Height <= 0)
				return;
			double dbMax = m_nAxisMaxValue - e.NewValue * dbView / m_WfmDisplayPicCtrl.Height;
			SetYAxisMaxVal(dbMax);
			SetYAxisMinVal(dbMax - dbView);
			for (int i = 0; i < m_nWfmCount; i++)
			{
				m_objWfmData[i].yMax = dbMax;
				m_objWfmData[i].yMin = dbMax - dbView;
			}
			m_nPrevScrollValue = e.NewValue;
			InvalidateDispComp();
		}
		#endregion

		#region Y range, axes and zoom limits
		/// <summary>
		/// The volt range a waveform is shown in: its lowest to highest sample, widened by an eighth
		/// of the span on each side (by 0.5 for a flat waveform).
		/// </summary>
		private void SetYMinMaxValue(ref double p_nYMin, ref double p_nYMax, int p_nWfmIndex)
		{
			double nMin = 0, nMax = 0;
			GetMinMax(m_objWfmData[p_nWfmIndex].Data, 0, m_objWfmData[p_nWfmIndex].Data.GetLength(0), ref nMin, ref nMax);
			double nPad = (nMax == nMin) ? 0.5 : (nMax - nMin) / 8;
			p_nYMin = nMin - nPad;
			p_nYMax = nMax + nPad;
		}

		/// <summary>
		/// The full Y range is the union of the loaded waveforms' ranges; the axis shows all of it.
		/// </summary>
		private void SetAxisRange()
		{
			if (m_nWfmCount <= 0)
				return;
			m_nAxisMinValue = m_objWfmData[0].yMin;
			m_nAxisMaxValue = m_objWfmData[0].yMax;
			for (int i = 1; i < m_nWfmCount; i++)
			{
				m_nAxisMinValue = Math.Min(m_nAxisMinValue, m_objWfmData[i].yMin);
				m_nAxisMaxValue = Math.Max(m_nAxisMaxValue, m_objWfmData[i].yMax);
			}
			SetYAxisMinVal(m_nAxisMinValue);
			SetYAxisMaxVal(m_nAxisMaxValue);
		}

		private void SetYAxisMinVal(double p_nYMinVal)
		{
			m_objAutoAxis.SetYAxisMinValue(p_nYMinVal);
		}

		private void SetYAxisMaxVal(double p_nYMaxVal)
		{
			m_objAutoAxis.SetYAxisMaxValue(p_nYMaxVal);
		}

		/// <summary>
		/// Fits the X axis to the visible samples (in seconds in time units) and both axes to the
		/// plot size. The volt range stays as SetAxisRange, zoom or scrolling left it.
		/// </summary>
		private void SetPicWfmAxis(Waveform p_objWfmData)
		{
			double dbScale = (m_nUnitType == (int)XUnitType.UNIT_TIME && m_nClockValue > 0) ? m_nClockValue : 1;
			m_objAutoAxis.SetXAxisMinValue(p_objWfmData.xMin / dbScale);
			m_objAutoAxis.SetXAxisMaxValue(p_objWfmData.xMax / dbScale);
			m_objAutoAxis.SetXAxisMinPos(0);
			m_objAutoAxis.SetXAxisMaxPos(m_WfmDisplayPicCtrl.Width);
			m_objAutoAxis.SetYAxisMinPos(0);
			m_objAutoAxis.SetYAxisMaxPos(m_WfmDisplayPicCtrl.Height);
			using (Graphics objGraphics = CreateGraphics())
			{
				SizeF objSize = objGraphics.MeasureString("X", m_objLabelFont);
				m_objAutoAxis.SetXAxisCharWidth((long)objSize.Width, (long)objSize.Height);
				m_objAutoAxis.SetYAxisCharWidth((long)objSize.Width, (long)objSize.Height);
			}
		}

		/// <summary>
		/// Turns the rubber band into the samples and volts to zoom to. The limits are -1 when the
		/// band has no width (or, for a box zoom, no height).
		/// </summary>
		private void SetZoomLimits(ref long p_nXMin, ref long p_nXMax, ref double p_nYMax, ref double p_nYMin)
		{
			int nLeft = Math.Min(m_nRectStartXPoint, m_nRectEndXPoint), nRight = Math.Max(m_nRectStartXPoint, m_nRectEndXPoint);
			int nTop = Math.Min(m_nRectStartYPoint, m_nRectEndYPoint), nBottom = Math.Max(m_nRectStartYPoint, m_nRectEndYPoint);
			p_nXMin = p_nXMax = -1;
			if (nRight == nLeft || (!m_bHorizontalZoom && nBottom == nTop))
				return;
			p_nXMin = Math.Max(0, GetPointfromLoc(nLeft));
			p_nXMax = Math.Min(m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1, GetPointfromLoc(nRight));
			p_nYMax = m_bHorizontalZoom ? m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal : GetVoltfromPix(nTop);
			p_nYMin = m_bHorizontalZoom ? m_objAutoAxis.m_objWfmYAxis1.m_nMinVal : GetVoltfromPix(nBottom);
		}
		#endregion

		#region Pens
		private void SetWaveformLineWidth(int p_nLineWidth, int p_nWfmIndex)
		{
			m_objWfmData[p_nWfmIndex].m_nLineWidth = p_nLineWidth;
		}

		private void SetWaveformLineStyle(int p_nLineStyle, int p_nWfmIndex)
		{
			m_objWfmData[p_nWfmIndex].m_nLineStyle = p_nLineStyle;
		}

		private void SetWaveformColor(Color p_nColor, int p_nWfmIndex)
		{
			m_objWfmData[p_nWfmIndex].m_Color = p_nColor;
		}

		private Color GetWaveformColor(int p_nWfmIndex)
		{
			return m_objWfmData[p_nWfmIndex].m_Color;
		}

		private int GetWavefomLineWidth(int p_nWfmIndex)
		{
			return m_objWfmData[p_nWfmIndex].m_nLineWidth;
		}

		/// <summary>
		/// Line style codes (Const.DASH .. SOLID) to pen dash styles.
		/// </summary>
		private void GetWaveformPenStyle(ref Pen p_WfmPen, int p_nWfmIndex)
		{
			switch (m_objWfmData[p_nWfmIndex].m_nLineStyle)
			{
				case Const.DASH:
					p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					break;
				case Const.DASHDOT:
					p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
					break;
				case Const.DASHDOTDOT:
					p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
					break;
				case Const.DOT:
					p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					break;
				default:
					p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					break;
			}
		}
		#endregion

		#region Edit modes, point draw and edit snapshots
		/// <summary>
		/// Turns one draw mode (INTERPOLATION_MODE) on or off; turning one on turns the others off.
		/// A mode turned off while zoom holds editing back is brought back when zoom ends.
		/// </summary>
		public void SetEditMode(int p_nMode, bool p_bOn)
		{
			if (!p_bOn && !m_bRestoreEdit)
			{
				m_bRestoreFreeHandEdit = p_nMode == (int)INTERPOLATION_MODE.ARB_FREE_HAND;
				m_bRestoreHorizEdit = p_nMode == (int)INTERPOLATION_MODE.ARB_HORIZONTAL_LINE;
				m_bRestoreVerticalEdit = p_nMode == (int)INTERPOLATION_MODE.ARB_VERTICAL_LINE;
				m_bRestorePDEdit = p_nMode == (int)INTERPOLATION_MODE.ARB_POINT_DRAW;
			}
			m_bFreeHandEdit = p_bOn && p_nMode == (int)INTERPOLATION_MODE.ARB_FREE_HAND;
			m_bHorizEdit = p_bOn && p_nMode == (int)INTERPOLATION_MODE.ARB_HORIZONTAL_LINE;
			m_bVerticalEdit = p_bOn && p_nMode == (int)INTERPOLATION_MODE.ARB_VERTICAL_LINE;
			m_bPointDraw = p_bOn && p_nMode == (int)INTERPOLATION_MODE.ARB_POINT_DRAW;
			m_objFHEWfm.m_bEdit = m_bFreeHandEdit;

			m_objCurrentSystemCursorType = GetEditModeCursor();
			UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
			FireEnableFhandEvent(p_nMode, p_bOn);
			if (m_bPointDraw)
				FirePDModeEvent();
			InvalidateDispComp();
		}

		/// <summary>
		/// The mouse cursor of the current zoom or draw mode.
		/// </summary>
		private SystemCursor GetEditModeCursor()
		{
			if (m_bZoom || m_bHorizontalZoom)
				return SystemCursor.CURSOR_ZOOM;
			if (m_bFreeHandEdit)
				return SystemCursor.CURSOR_FH_DRAW;
			if (m_bHorizEdit)
				return SystemCursor.CURSOR_HOR_DRAW;
			if (m_bVerticalEdit)
				return SystemCursor.CURSOR_VER_DRAW;
			if (m_bPointDraw)
				return SystemCursor.CURSOR_POINT_DRAW;
			return SystemCursor.CURSOR_DEFAULT;
		}

		private int GetPrevPDPoint(int p_nIndex)
		{
			return Math.Max(0, p_nIndex - 1);
		}

		private int GetNextPDPoint(int p_nIndex)
		{
			return Math.Min(m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() - 1, p_nIndex + 1);
		}

		/// <summary>
		/// Removes the active point-draw point; the point after it (or the new last one) becomes
		/// active and the curve is drawn again.
		/// </summary>
		public void DeletePDPoint()
		{
			PointDrawData objPoints = m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData;
			objPoints.DeletePointDrawItem(m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);
			m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint =
				Math.Max(0, Math.Min(m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint, objPoints.GetItemCount() - 1));
			CompilePointDrawAndPaint();
		}

		/// <summary>
		/// A copy of the samples p_nStart..p_nEnd of a waveform; null for an empty range.
		/// </summary>
		private double[] GetEditedData(long p_nStart, long p_nEnd, int p_nWfmIndex)
		{
			return GetDrawEditedData(p_nStart, p_nEnd, m_objWfmData[p_nWfmIndex].Data);
		}

		private double[] GetDrawEditedData(long p_nStart, long p_nEnd, double[] p_aData)
		{
			int nSize = (int)(p_nEnd - p_nStart + 1);
			if (nSize <= 0)
				return null;
			double[] aData = new double[nSize];
			Array.Copy(p_aData, (int)p_nStart, aData, 0, nSize);
			return aData;
		}

		private int[] GetFHEditedMKrData(long p_nStart, long p_nEnd, int[] p_aMkrData)
		{
			int nSize = (int)(p_nEnd - p_nStart + 1);
			if (nSize <= 0)
				return null;
			int[] aData = new int[nSize];
			Array.Copy(p_aMkrData, (int)p_nStart, aData, 0, nSize);
			return aData;
		}
		#endregion

		#region Host commands
		/// <summary>
		/// Takes the samples between the cursors out of every waveform and pushes one CUT entry
		/// per waveform in ascending index order, as ArbPaste does, so undo puts the block back at
		/// its start and redo takes it out again. A range holding the whole record is left alone.
		/// </summary>
		public void ArbWfmCut()
		{
			long nStart = 0, nEnd = 0;
			bool bCrossed = false;
			GetCursorPoint(ref nStart, ref nEnd, ref bCrossed);
			if (nEnd - nStart + 1 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				return;
			for (int i = 0; i < m_nWfmCount; i++)
			{
				EditWaveform objWfmEdit = new EditWaveform(1, 1);
				objWfmEdit.m_nStart = nStart;
				objWfmEdit.m_nEnd = nEnd;
				objWfmEdit.m_nOperationType = EditOperation.CUT;
				objWfmEdit.m_aWfmData = GetEditedData(nStart, nEnd, i);
				objWfmEdit.m_aMkr1Data = GetEditedMkr1Data(nStart, nEnd, i);
				objWfmEdit.m_aMkr2Data = GetEditedMkr2Data(nStart, nEnd, i);
				objWfmEdit.m_nEditXMax = m_objWfmData[i].xMax;
				objWfmEdit.m_nEditXMin = m_objWfmData[i].xMin;
				objWfmEdit.m_nWfmID = i;
				SetCursorPosinStack(ref objWfmEdit, bCrossed, nStart, nEnd);
				m_objUndoStack.Push(objWfmEdit);
				ModifyWfmData(objWfmEdit, i);
				if (m_objZoomPosStack.Count == 0 || m_objWfmData[i].xMax > m_objWfmData[i].Data.GetLength(0) - 1)
					m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
			}
			FireEnableUndoEvent(true);
			if (m_objRedoStack.Count > 0)
			{
				m_objRedoStack.Clear();
				FireEnableRedoEvent(false);
			}
			ValidateCursorPos();
			SetCursorPosition(m_objCursor1.m_nSamplingIndex, m_objCursor2.m_nSamplingIndex);
			SetScrollHDim();
			if (m_objZoomPosStack.Count == 0)
				SetYAxisParam();
			InvalidateDispComp();
		}

		/// <summary>
		/// Whether the graticule lines are drawn; setting it redraws and tells the host
		/// (ArbGraticuleTrackStateChanged).
		/// </summary>
		public bool GraticuleVisible
		{
			get { return m_bEnableGraticule; }
			set
			{
				m_bEnableGraticule = value;
				FireEnableGraticuleEvent();
				InvalidateDispComp();
			}
		}

		/// <summary>
		/// The point-draw points of the current waveform, for the host's point table.
		/// </summary>
		public PointDrawData GetPointDrawData()
		{
			return m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData;
		}
		#endregion
	}
}
