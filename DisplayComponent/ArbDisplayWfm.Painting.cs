namespace DisplayComponent
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
    using System.ComponentModel;
    using System.Diagnostics;
	using ElmeVel;

	public partial class ArbDisplayWfm:Panel
	{


		private void PushDataToStack(long l_nPointIndex1, long l_nPointIndex2, System.Boolean l_nInterChange)
		{
			EditWaveform waveData = new EditWaveform();
			waveData.m_aWfmData = null;

			// One undo entry is pushed per waveform, so every waveform's data and markers can be
			// restored together.
			for (int iWfmCount = 0; iWfmCount < m_nWfmCount; iWfmCount++)
			{
				waveData = new EditWaveform(1, 1);
				waveData.m_aWfmData = null;
				waveData.m_nStart = l_nPointIndex1;
				waveData.m_nEnd = l_nPointIndex2;
				waveData.m_nOperationType = (short)(short)UNDO_STACK_OPERATION.UNDO_OPERATION_MARKERFH;
				waveData.m_aWfmData = GetEditedData(l_nPointIndex1, l_nPointIndex2, iWfmCount);
				waveData.m_aMkr1Data = GetEditedMkr1Data(l_nPointIndex1, l_nPointIndex2, iWfmCount);
				waveData.m_aMkr2Data = GetEditedMkr2Data(l_nPointIndex1, l_nPointIndex2, iWfmCount);
				waveData.m_nEditXMax = m_objWfmData[iWfmCount].xMax;
				waveData.m_nEditXMin = m_objWfmData[iWfmCount].xMin;
				waveData.m_nWfmID = iWfmCount;
				SetCursorPosinStack(ref waveData, l_nInterChange, l_nPointIndex1, l_nPointIndex2);
				//Enable undo menu item
				FireEnableUndoEvent(true);
				m_objUndoStack.Push(waveData);
				// A new edit makes the redo history invalid, so it is emptied and the redo menu is
				// disabled.
				if (m_objRedoStack.Count > 0)
				{
					while (m_objRedoStack.Count > 0)
					{
						m_objRedoStack.Pop();
					}
					//Disable redo menu item
					FireEnableRedoEvent(false);
				}

				// The edit may change the data length. When not zoomed, the view snaps to the full
				// new length. When zoomed, the view is only clamped so it stays inside the data.
				if (m_objZoomPosStack.Count == 0)
				{
					m_objWfmData[iWfmCount].xMax = m_objWfmData[iWfmCount].Data.GetLength(0) - 1;
				}
				else
				{
					if (m_objWfmData[iWfmCount].xMax > m_objWfmData[iWfmCount].Data.GetLength(0) - 1)
						m_objWfmData[iWfmCount].xMax = m_objWfmData[iWfmCount].Data.GetLength(0) - 1;
				}
			}
		}



		private void DrawWaveformBorder(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Pen objPen = new Pen(m_WfmDisplayPicCtrlBorder);

			e.Graphics.DrawRectangle(objPen, 0, 0,
				m_WfmDisplayPicCtrl.Width - 1, m_WfmDisplayPicCtrl.Height - 1);
			objPen.Dispose();
        }


		private void DrawMarkerBorder(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Pen objPen = new Pen(m_WfmDisplayPicCtrlBorder);

			// The width and height are 3 pixels smaller, matching the marker regions that end 2
			// pixels short of the control's width.
			e.Graphics.DrawRectangle(objPen, 0, 0,
				m_MarkerPicCtrl.Bounds.Width - 3, m_MarkerPicCtrl.Bounds.Height - 3);

			objPen.Dispose();
		}


		private void DrawWaveForm(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Pen xLinePen = new Pen(System.Drawing.Color.DarkGray, 2);
			double min = 0;
			double max = 0;
			long i;
			float xPos1, xPos2, yPos1, yPos2, yPos3, yPos4;

			for (int nWfmCount = 0; nWfmCount < m_nWfmCount; nWfmCount++)
			{
				try
				{
					System.Drawing.Pen objPen = new Pen(GetWaveformColor(nWfmCount), (float)GetWavefomLineWidth(nWfmCount));
					GetWaveformPenStyle(ref objPen, nWfmCount);

					// number of points to be plotted
					long nRange = m_objWfmData[nWfmCount].xMax - m_objWfmData[nWfmCount].xMin;
					// This skips only this waveform, so later waveforms are still drawn.
					if (nRange <= 0)
					{
						objPen.Dispose();
						continue;
					}

					// check if multiple sampling points need to plotted
					wfmStep = (long)System.Math.Round((decimal)(nRange / this.Width));

					double maxVal = m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal;
					double minVal = m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;
					double nRangeVal = maxVal - minVal;

					// increments of y value
					if (m_objWfmData[nWfmCount].yMax != m_objWfmData[nWfmCount].yMin)
						yInc = (float)((float)m_WfmDisplayPicCtrl.Height / nRangeVal);
					else
						yInc = 0;

					// y offset
					yOffset = (float)m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;

					// The zero line is drawn only when the range crosses zero, and only once for
					// the first waveform, so overlaid waveforms do not redraw it.
					if (m_objWfmData[nWfmCount].yMin < 0 && 0 < m_objWfmData[nWfmCount].yMax)
					{
						m_nZeroLineStart = m_WfmDisplayPicCtrl.Height - (-yOffset * yInc);
						if (nWfmCount == 0)
							e.Graphics.DrawLine(xLinePen, 0, m_nZeroLineStart ,
								this.Width, m_nZeroLineStart);
					}

					// first point location
					xPos1 = 0;
					yPos1 = (float)(m_WfmDisplayPicCtrl.Height -
						(m_objWfmData[nWfmCount].Data[m_objWfmData[nWfmCount].xMin] - yOffset) * yInc);
					yPos4 = yPos1;
					xPos2 = 0;
					// x increment
					xInc = (float)m_WfmDisplayPicCtrl.Width / nRange;
					xInc = (float)((float)m_WfmDisplayPicCtrl.Width / (float)nRange);

					i = m_objWfmData[nWfmCount].xMin;
					
					// With more than one sample per pixel, each step draws lines from the previous
					// pixel column to the min and the max of the next wfmStep samples, so short
					// peaks stay visible.
					if (wfmStep > 1)
					{
						// plot multiple points
						while (i <= m_objWfmData[nWfmCount].xMax)
						{
							xPos1 = (i - m_objWfmData[nWfmCount].xMin) * xInc;
							GetMinMax(m_objWfmData[nWfmCount].Data, i, wfmStep, ref min, ref max);
							// first point
							yPos1 = (float)(m_WfmDisplayPicCtrl.Height - (min - yOffset) * yInc);
							e.Graphics.DrawLine(objPen, xPos2, yPos4, xPos1, yPos1);

							// second point
							yPos3 = (float)(m_WfmDisplayPicCtrl.Height - (max - yOffset) * yInc);
							e.Graphics.DrawLine(objPen, xPos2, yPos4, xPos1, yPos3);

							// next coordinates					
							xPos2 = xPos1;
							yPos4 = yPos3;
							i += wfmStep;
						}
					}
					else
					{
						// The first sample is drawn as a flat segment one x increment wide, so
						// each sample covers its full slot.
						e.Graphics.DrawLine(objPen, xPos1, yPos1, xPos1 + xInc, yPos1);

						xPos1 = xPos1 + xInc;

						i = m_objWfmData[nWfmCount].xMin + 1;
						for (i = m_objWfmData[nWfmCount].xMin + 1; i <= m_objWfmData[nWfmCount].xMax; i++)
						{
							xPos2 = xPos1;
							yPos2 = yPos1;
							yPos1 = (float)(m_WfmDisplayPicCtrl.Height - (m_objWfmData[nWfmCount].Data[i] - yOffset) * yInc);
							// This draws the vertical rise from the previous level to the new
							// sample, and the next line draws the flat run at the new level, so
							// the trace forms steps.
							e.Graphics.DrawLine(objPen, xPos2, yPos2, xPos1, yPos1);

							xPos1 = (float)(xPos1 + xInc);
							e.Graphics.DrawLine(objPen, xPos2, yPos1, xPos1, yPos1);
						}
					}

                    objPen.Dispose();
				}
				catch
				{
				}
			}

			xLinePen.Dispose();
		}

		private void DrawTractRect(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Pen objPen = new Pen(new HatchBrush(HatchStyle.DiagonalBrick, System.Drawing.Color.White), 2);
			
			// The pen is created before this early return.
			if (!m_bUserRectVisible)
				return;

			// normalize X
			int x1 = m_nRectStartXPoint;
			int y1 = m_nRectStartYPoint;
			int x2 = m_nRectEndXPoint;
			int y2 = m_nRectEndYPoint;

			if (x1 > x2)
			{
				int t = x1;
				x1 = x2;
				x2 = t;
			}

			// normalize Y
			if (y1 > y2)
			{
				int t = y1;
				y1 = y2;
				y2 = t;
			}

			if (m_bIsDragging)
			{
				// draw hatched rectangle
				e.Graphics.DrawRectangle(objPen, x1, y1, x2 - x1, y2 - y1);
			}
			objPen.Dispose();
		}

		private void DrawPointMarker(System.Drawing.Point p_nPosition)
		{
		}

		// DrawPDPoints - This function draws all the point draw points
		private void DrawPDPoints(System.Windows.Forms.PaintEventArgs e)
		{
			System.Boolean anSuccess = false;

			// get the points
			PointDraw aPoint = new PointDraw();
			aPoint.m_nIndex = 0;
			aPoint.m_nSamplingIndex = 0;
			aPoint.m_nVoltValue = 0.0;

			float x = 0;
			float y = 0;

			try
			{
				for (int i=0; i<m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount(); i++)
				{
					anSuccess = m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(i, ref aPoint);
					if (anSuccess)
					{
						// The active point is skipped here because DrawActivePDPoint draws it
						// afterwards with its own pen.
						if (m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint != i )
						{
							// Points outside the visible x range are not drawn.
							if (aPoint.m_nSamplingIndex >= m_objWfmData[m_nCurrentWfmIndex].xMin &&
								aPoint.m_nSamplingIndex <= m_objWfmData[m_nCurrentWfmIndex].xMax)
							{
								// get the screen location of the 
								// point draw point
								x = GetPDLocfromPoint(aPoint.m_nSamplingIndex);
								y = GetPDPixfromVolt(aPoint.m_nVoltValue);

								// draw cross in its place
								e.Graphics.DrawLine(m_PDCross, x-4, y-4, x+4, y+4);
								e.Graphics.DrawLine(m_PDCross, x+4, y-4, x-4, y+4);
							}
						}
					}
				}

				// highlight the current point
				DrawActivePDPoint(e);
			}
			catch
			{
			}
		}

		// DrawActivePDPoint - This function draws the active point differently for
		// the point draw points
		private void DrawActivePDPoint(System.Windows.Forms.PaintEventArgs e)
		{
			System.Boolean anSuccess = false;
			
			// variables required for drawing the active pd point
			float x = 0;
			float y = 0;

			// get the points
			PointDraw aPointDraw = new PointDraw();

			aPointDraw.m_nIndex = 0;
			aPointDraw.m_nSamplingIndex = 0;
			aPointDraw.m_nVoltValue = 0.0;

			try
			{
				// check if there are any point draw points
				if (m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() == 0)
					return;

				anSuccess = m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(
					m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint, ref aPointDraw);

				if (anSuccess)
				{
					if (aPointDraw.m_nSamplingIndex >= m_objWfmData[m_nCurrentWfmIndex].xMin &&
						aPointDraw.m_nSamplingIndex <= m_objWfmData[m_nCurrentWfmIndex].xMax)
					{
						// get the screen location of the 
						// point draw point
						x = GetPDLocfromPoint(aPointDraw.m_nSamplingIndex);
						y = GetPDPixfromVolt(aPointDraw.m_nVoltValue);

						// draw cross in its place
						e.Graphics.DrawLine(m_ActivePDCross, x-4, y-4, x+4, y+4);
						e.Graphics.DrawLine(m_ActivePDCross, x+4, y-4, x-4, y+4);
					}
				}
			}
			catch
			{
			}
		}


		// WfmFreehandStart - This function is called to start the freehand edit on the waveform
		private void WfmFreehandStart(System.Drawing.Point p_nCurrentPoint)
		{
			// get the y position
			int lYPos = p_nCurrentPoint.Y;

			try
			{
				// get the sampling index of this point
				m_nEditSampleIndex = GetPointfromLoc(p_nCurrentPoint.X);
				// Clicks left of the data or beyond the visible end are ignored.
				if (m_nEditSampleIndex < 0 || m_nEditSampleIndex > m_objWfmData[m_nCurrentWfmIndex].xMax)
					return;

				// get the y value from the location
				TranslateYLocation(ref lYPos);
				// Get the start voltage
				m_nEditStartVolt = (double)GetVoltfromPix(lYPos);
				// Drag is set only when the click actually changed the sample value.
				if (m_objWfmData[m_nCurrentWfmIndex].Data[m_nEditSampleIndex] == m_nEditStartVolt)
				{
					m_objFHEWfm.m_bDrag = false;
				}
				else
				{
					m_objWfmData[m_nCurrentWfmIndex].Data[m_nEditSampleIndex] = m_nEditStartVolt;
					m_objFHEWfm.m_bDrag = true;
				}

				// The y axis grows to include the new value so the edited point stays on screen.
				if (m_nEditStartVolt > m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
					m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal = m_nEditStartVolt;

				if (m_nEditStartVolt < m_objAutoAxis.m_objWfmYAxis1.m_nMinVal)
					m_objAutoAxis.m_objWfmYAxis1.m_nMinVal = m_nEditStartVolt;

				// initial start point
				m_objFHEWfm.m_nPnt = m_nEditSampleIndex;
			}
			catch
			{
			}
		}

		// WfmFreehandDraw - This function is called when the mouse is down and moving and the
		// freehand tool is selected
		private void WfmFreehandDraw(System.Drawing.Point p_nPos)
		{
			// declare local vars
			double Volt = 0.0;
			int lYPos = p_nPos.Y;

			try
			{
				// get the voltage
				TranslateYLocation(ref lYPos);
				Volt = (double)GetVoltfromPix(lYPos);

				// call the function to modify the data
				MofiyData_FreeHand(Volt, p_nPos.X);

				// update the screen
				InvalidateDispComp();
			}
			catch
			{
			}
		}

		// MofiyData_FreeHand - This function modifies the waveform in the free hand mode
		private void MofiyData_FreeHand(double p_nVolt, int p_nPosX)
		{
			// declare local vars
			long i, nPointIndex, s1, s2;
			long nStart;

			try
			{
				// The previous sample index seeds this move, so fast mouse moves fill every sample
				// in between and not just the one under the cursor.
				nStart = m_objFHEWfm.m_nPnt;
				
				// get the point the mouse is over
				nPointIndex = GetPointfromLoc( p_nPosX);
				if (nPointIndex < 0 || nPointIndex > m_objWfmData[m_nCurrentWfmIndex].xMax)
					return;

				s1 = (nStart < nPointIndex ? nStart : nPointIndex);
				s2 = (nStart < nPointIndex ? nPointIndex : nStart);

				// modify the data points
				for (i=s1; i<s2; i++)
				{
					// In vertical mode only the starting sample changes. In horizontal mode the
					// range is held at the start voltage.
					if (m_bVerticalEdit)
						m_objWfmData[m_nCurrentWfmIndex].Data[m_nEditSampleIndex] = p_nVolt;
					else if (m_bHorizEdit)
						m_objWfmData[m_nCurrentWfmIndex].Data[i] = m_nEditStartVolt;
					else
						m_objWfmData[m_nCurrentWfmIndex].Data[i] = p_nVolt;


					// Horizontal edits reuse the start voltage, which is already inside the axis
					// limits, so the axis is not updated.
					if (!m_bHorizEdit)
					{
						// check if the volt exceeds
						// max or min
						if (p_nVolt > m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
							m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal = p_nVolt;
						if (p_nVolt < m_objAutoAxis.m_objWfmYAxis1.m_nMinVal)
							m_objAutoAxis.m_objWfmYAxis1.m_nMinVal = p_nVolt;
					}
				}

				// A zero-length range leaves i at s1, so that value is used as the end index.
				if (i == m_nEditSampleIndex)
				{
					// if no increment was seen, take last
					m_nEndSampleIndex = s1;
				}
				else
				{
					m_nEndSampleIndex = i;
				}
				// reinit the freehand edit waveform
				m_objFHEWfm.m_nPnt = nPointIndex;
			}
			catch
			{
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			if (disposing && components != null) {
				components.Dispose();
			}

			// These pens belong to this control and are released with it.
			m_PDCross.Dispose();
			m_ActivePDCross.Dispose();

            CursorImageList.Dispose();
			base.Dispose(disposing);
        }

		
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArbDisplayWfm));
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.ZeroOnePatMenuItem = new System.Windows.Forms.MenuItem();
            this.RndPatMenuItem = new System.Windows.Forms.MenuItem();
            this.ClearPatMenuItem = new System.Windows.Forms.MenuItem();
            this.InvertPatMenuItem = new System.Windows.Forms.MenuItem();
            this.FhndmenuItem = new System.Windows.Forms.MenuItem();
            this.ShiftmenuItem = new System.Windows.Forms.MenuItem();
            this.ShiftRmenuItem = new System.Windows.Forms.MenuItem();
            this.ShiftLmenuItem = new System.Windows.Forms.MenuItem();
            this.SetPatternmenuItem = new System.Windows.Forms.MenuItem();
            this.MakeHighMenuItem = new System.Windows.Forms.MenuItem();
            this.MakeLowMenuItem = new System.Windows.Forms.MenuItem();
            this.RotatemenuItem = new System.Windows.Forms.MenuItem();
            this.RotateRmenuItem = new System.Windows.Forms.MenuItem();
            this.RotateLmenuItem = new System.Windows.Forms.MenuItem();
            this.CursorImageList = new System.Windows.Forms.ImageList(this.components);
            this.ButtontoolTip = new System.Windows.Forms.ToolTip(this.components);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ZeroOnePatMenuItem,
            this.RndPatMenuItem,
            this.ClearPatMenuItem,
            this.InvertPatMenuItem,
            this.FhndmenuItem,
            this.ShiftmenuItem,
            this.SetPatternmenuItem,
            this.MakeHighMenuItem,
            this.MakeLowMenuItem,
            this.RotatemenuItem});
            // 
            // ZeroOnePatMenuItem
            // 
            this.ZeroOnePatMenuItem.Index = 0;
            this.ZeroOnePatMenuItem.Text = "Create 0/1 pattern";
            this.ZeroOnePatMenuItem.Click += new System.EventHandler(this.ZeroOnePatMenuItem_Click);
            // 
            // RndPatMenuItem
            // 
            this.RndPatMenuItem.Index = 1;
            this.RndPatMenuItem.Text = "Random pattern";
            this.RndPatMenuItem.Click += new System.EventHandler(this.RndPatMenuItem_Click);
            // 
            // ClearPatMenuItem
            // 
            this.ClearPatMenuItem.Index = 2;
            this.ClearPatMenuItem.Text = "Clear pattern";
            this.ClearPatMenuItem.Click += new System.EventHandler(this.ClearPatMenuItem_Click);
            // 
            // InvertPatMenuItem
            // 
            this.InvertPatMenuItem.Index = 3;
            this.InvertPatMenuItem.Text = "Invert pattern";
            this.InvertPatMenuItem.Click += new System.EventHandler(this.InvertPatMenuItem_Click);
            // 
            // FhndmenuItem
            // 
            this.FhndmenuItem.Index = 4;
            this.FhndmenuItem.Text = "Freehand";
            this.FhndmenuItem.Click += new System.EventHandler(this.FhndmenuItem_Click);
            // 
            // ShiftmenuItem
            // 
            this.ShiftmenuItem.Index = 5;
            this.ShiftmenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ShiftRmenuItem,
            this.ShiftLmenuItem});
            this.ShiftmenuItem.Text = "Shift";
            // 
            // ShiftRmenuItem
            // 
            this.ShiftRmenuItem.Index = 0;
            this.ShiftRmenuItem.Text = "Right";
            this.ShiftRmenuItem.Click += new System.EventHandler(this.ShiftRmenuItem_Click);
            // 
            // ShiftLmenuItem
            // 
            this.ShiftLmenuItem.Index = 1;
            this.ShiftLmenuItem.Text = "Left";
            this.ShiftLmenuItem.Click += new System.EventHandler(this.ShiftLmenuItem_Click);
            // 
            // SetPatternmenuItem
            // 
            this.SetPatternmenuItem.Index = 6;
            this.SetPatternmenuItem.Text = "SetPattern";
            this.SetPatternmenuItem.Click += new System.EventHandler(this.SetPatternMenuItem_Click);
            // 
            // MakeHighMenuItem
            // 
            this.MakeHighMenuItem.Index = 7;
            this.MakeHighMenuItem.Text = "Make High";
            this.MakeHighMenuItem.Click += new System.EventHandler(this.MakeHighMenuItem_Click);
            // 
            // MakeLowMenuItem
            // 
            this.MakeLowMenuItem.Index = 8;
            this.MakeLowMenuItem.Text = "Make Low";
            this.MakeLowMenuItem.Click += new System.EventHandler(this.MakeLowMenuItem_Click);
            // 
            // RotatemenuItem
            // 
            this.RotatemenuItem.Index = 9;
            this.RotatemenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.RotateRmenuItem,
            this.RotateLmenuItem});
            this.RotatemenuItem.Text = "Rotate";
            // 
            // RotateRmenuItem
            // 
            this.RotateRmenuItem.Index = 0;
            this.RotateRmenuItem.Text = "Right";
            this.RotateRmenuItem.Click += new System.EventHandler(this.RotateRmenuItem_Click);
            // 
            // RotateLmenuItem
            // 
            this.RotateLmenuItem.Index = 1;
            this.RotateLmenuItem.Text = "Left";
            this.RotateLmenuItem.Click += new System.EventHandler(this.RotateLmenuItem_Click);
            // 
            // CursorImageList
            // 
            this.CursorImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.CursorImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("CursorImageList.ImageStream")));
            this.CursorImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ArbDisplayWfm
            // 
            this.Enter += new System.EventHandler(this.ArbDisplayWfm_Enter);

        }
		#endregion



		private void ArbPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!m_bFileOpen)
				return;

			try
			{
				DrawXAxisLabel(e);
				DrawYAxisLabel(e);

				if (m_bMarkerVisible)
					DrawMarkerLables(e);

				// The cursor with priority is drawn last so it sits on top where the two overlap.
				if (m_objCursor1.m_nPriority == 1)
				{
					// cursor1 has priority so print cursor2 first
					DrawArrow(e, m_objCursor2);
					DrawArrow(e, m_objCursor1);
				}
				else
				{
					DrawArrow(e, m_objCursor1);
					DrawArrow(e, m_objCursor2);
				}
			}
			catch
			{
			}
		}

		private void ArbDisplayPicCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			if (!m_bFileOpen)
				return;

			try
			{
				// do the painting
				DrawGrid(e, m_objWfmData[m_nCurrentWfmIndex]);
				DrawTractRect(e);
				DrawXAxis(e);
				DrawYAxis(e);
				DrawWaveformBorder(e);
				DrawWaveForm(e);

				if (m_bPointDraw)
					DrawPDPoints(e);

				// The y positions are reset before the cursors are drawn again.
				m_objCursor1.m_nYPos = m_objCursor2.m_nYPos = 0;


				if (m_objCursor1.m_nPriority == 1)
				{
					// cursor1 has priority so print cursor2 first
					DrawCursor(e, m_objCursor2);
					DrawCursor(e, m_objCursor1);
				}
				else
				{
					DrawCursor(e, m_objCursor1);
					DrawCursor(e, m_objCursor2);
				}

			}
			catch
			{
			}
		}

		private void ArbMarkerPicCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_bMarkerVisible)
			{
				// The regions are rebuilt on every paint so they follow the control's current
				// size.
				DrawMarkerBorder(e);
				// create the marker regions
				CreateMkrRegions();
				DrawMarker(e);

				if (m_objCursor1.m_nPriority == 1)
				{
					// cursor1 has priority so print cursor2 first
					DrawCursor(e, m_objCursor2);
					DrawCursor(e, m_objCursor1);
				}
				else
				{
					DrawCursor(e, m_objCursor1);
					DrawCursor(e, m_objCursor2);
				}
			}
		}		


		// CreateMkrRegions - This function creates the mkr regions for the two markers
		private void CreateMkrRegions()
		{
			// create the marker regions
			m_objMkr1Rect = new Rectangle(0, 0, m_MarkerPicCtrl.Width - 2,
				m_MarkerPicCtrl.Height / 2 - 1);
			m_objMkr1Rgn = new Region(m_objMkr1Rect);

			m_objMkr2Rect = new Rectangle(0, m_MarkerPicCtrl.Height / 2 + 1,
				m_MarkerPicCtrl.Width - 2,
				m_MarkerPicCtrl.Height / 2 - 4);
			m_objMkr2Rgn = new Region(m_objMkr2Rect);
		}

		// ArbMarkerPicCtrl_MouseDown - This function calculates the mouse click position
		private void ArbMarkerPicCtrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// do the marker selection feature
			SelectMarker(e);

			// do not allow if no active point on amplitude display
			if (m_objWfmData[m_nCurrentWfmIndex].xMax == 0)
				return;

			if (e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				m_nMkrFHStartPos = m_nMkrFHEndPos = e.X;
				if (m_objFHEMkr.m_bEdit)
				{
					// save the old data in case an undo operation
					// is required, we need to use old data because
					// undo on marker freehand needs old as well as
					// new data
					int nLen = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0);
					m_FHEMkrBackUp = new int[nLen];

					// backup for undo
					if (m_nMkrSelected == 0)
						System.Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1, 0,
							m_FHEMkrBackUp, 0, nLen);
					else
						System.Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2, 0,
							m_FHEMkrBackUp, 0, nLen);

					long lIndexPoint = GetPointfromLocMarker( e.X);
					int lMarkerState = MarkerLevel(m_nMkrSelected, e.Y);

					m_objFHEMkr.m_bDrag = true;
					// The clicked sample is set on mouse down as well, so a click without any
					// movement still edits one point.
					RedrawMarker(m_nMkrSelected, lIndexPoint, lMarkerState);


					// update the marker array
					if (m_nMkrSelected == 0)
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[lIndexPoint] = lMarkerState;
					else
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[lIndexPoint] = lMarkerState;

				}
			}
			// do the painting
			InvalidateDispComp();

			if (m_objFHEMkr.m_bEdit)
			{
				// highlight marker rect
				if (m_nMkrSelected == 0)
					HighlightMarker(m_nMkrSelected, m_objMkr1Rect);
				else
					HighlightMarker(m_nMkrSelected, m_objMkr2Rect);
			}
		}

		// ArbMarkerPicCtrl_MouseMove - This function tracks the mouse movements and update
		// the markers on the screen.
		private void ArbMarkerPicCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// remember the mouse event for use later
			mouseEvent = e;

			if(e.Button == System.Windows.Forms.MouseButtons.Left && m_objFHEMkr.m_bEdit && m_objFHEMkr.m_bDrag)
			{
				// Compute the end pos
				if (e.X > m_nMkrFHEndPos)
					m_nMkrFHEndPos = e.X;
				if (e.X < m_nMkrFHStartPos)
					m_nMkrFHStartPos = e.X;

				long lIndexPoint = GetPointfromLocMarker( e.X);
				int lMarkerState = MarkerLevel(m_nMkrSelected, e.Y);

				RedrawMarker(m_nMkrSelected, lIndexPoint, lMarkerState);

				// update the marker array
				if (m_nMkrSelected == 0)
					m_objWfmData[m_nCurrentWfmIndex].mrkr1[lIndexPoint] = lMarkerState;
				else
					m_objWfmData[m_nCurrentWfmIndex].mrkr2[lIndexPoint] = lMarkerState;

				// do the painting
				InvalidateDispComp();
			  
				if (m_objFHEMkr.m_bEdit)
				{
					// highlight the marker rect
					if (m_nMkrSelected == 0)
						HighlightMarker(m_nMkrSelected, m_objMkr1Rect);
					else
						HighlightMarker(m_nMkrSelected, m_objMkr2Rect);
				}
			}
			// set the system mouse cursor to default
			UpdateSystemCursor(SystemCursor.CURSOR_DEFAULT, m_MarkerPicCtrl);		
		}

		// MarkerLevel - This function gets the correct level of the marker
		private int MarkerLevel(int nMkr, long y)
		{
				// The threshold sits halfway down the selected marker's half of the control. With
				// a height of 100, marker 0 switches at y 25 and marker 1 at y 75. Points above it
				// give 1 (high), points below give 0.
				int nMarkerFreeHandY = (nMkr * 2 * m_MarkerPicCtrl.Height + m_MarkerPicCtrl.Height) / 4;
				if (y < nMarkerFreeHandY)
				{
					return 1;
				}
				else
				{
					return 0;
				}
		}

		private void HighlightMarker(int m_nMkrSelected, Rectangle rect)
		{
			Graphics graph = m_MarkerPicCtrl.CreateGraphics();
			System.Drawing.Pen objPen = new Pen(Color.Yellow, 1);
			if (m_nMkrSelected == 0)
			{
				// marker 1 update
				graph.DrawRectangle(objPen, rect);
			}
			else if (m_nMkrSelected == 1)
			{
				// marker 2 update
				graph.DrawRectangle(objPen, rect);
			}

			graph.Dispose();
			objPen.Dispose();

		}
		// ArbMarkerPicCtrl_MouseUp - This function gets the mouse up message
		private void ArbMarkerPicCtrl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			EditWaveform WaveData = new EditWaveform(1, 1);
			System.Boolean bInterchange = false;
			long s1Pos = 0;
			long s2Pos = 0;

			try
			{
				// get the cursor position
				GetCursorPoint(ref s1Pos, ref s2Pos, ref bInterchange);

				// finalize marker freehand
				if (m_objFHEMkr.m_bEdit)
				{
					// Min and Max order the range because the drag can run in either direction.
					WaveData.m_nStart = (long)System.Math.Min(GetPointfromLocMarker(m_nMkrFHStartPos), GetPointfromLocMarker(m_nMkrFHEndPos));  
					WaveData.m_nEnd = (long)System.Math.Max(GetPointfromLocMarker(m_nMkrFHStartPos), GetPointfromLocMarker(m_nMkrFHEndPos));  
					WaveData.m_nWfmID = m_nCurrentWfmIndex;
					WaveData.m_nOperationType = (short)(short) UNDO_STACK_OPERATION.UNDO_OPERATION_MARKERFH;
					// save the new data in case an undo operation is required
					if (m_nMkrSelected == 0)
						WaveData.m_aMkr1Data = GetFHEditedMKrData(WaveData.m_nStart, WaveData.m_nEnd, m_FHEMkrBackUp);
					else
						WaveData.m_aMkr2Data = GetFHEditedMKrData(WaveData.m_nStart, WaveData.m_nEnd, m_FHEMkrBackUp);

					// A right-button release ends freehand mode and pushes one undo entry for the
					// whole edit. A left release only ends the current drag, so later drags go
					// into the same entry.
					if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						m_objFHEMkr.m_bEdit = false;
						SetCursorPosinStack(ref WaveData, bInterchange, s1Pos, s2Pos);
						m_objUndoStack.Push(WaveData);
						FireEnableUndoEvent(true);
						ButtontoolTip.SetToolTip(m_MarkerPicCtrl, "");
					}
					else
					{
						m_objFHEMkr.m_bDrag = false;
					}

					if (m_objFHEMkr.m_bEdit)
					{
						// highlight the marker rect
						if (m_nMkrSelected == 0)
							HighlightMarker(m_nMkrSelected, m_objMkr1Rect);
						else
							HighlightMarker(m_nMkrSelected, m_objMkr2Rect);
					}

				}
			}
			catch
			{
				Trace.WriteLine("Exception in mrk fhand mouseup");
			}

		}

		// SelectMarker - This function selects the marker and
		// changes the display to indicate selected marker
		private void SelectMarker(System.Windows.Forms.MouseEventArgs e)
		{
			// get the cursor position
			Point objPos = new Point(e.X, e.Y); 
			
			// if the right button is pressed, show the context menu
			if((e.Button == System.Windows.Forms.MouseButtons.Right))
			{
				// do not show menu if fh is on
				if (m_objFHEMkr.m_bEdit)
					return;

				// select marker1
				if (m_objMkr1Rgn.IsVisible(objPos))
				{
					m_nMkrSelected = 0;
					HighlightMarker(m_nMkrSelected, m_objMkr1Rect);
				}
				// select marker2
				if (m_objMkr2Rgn.IsVisible(objPos))
				{
					m_nMkrSelected = 1;
					HighlightMarker(m_nMkrSelected, m_objMkr2Rect);
				}
				// The menu is shown even when the click is outside both regions, and then the
				// previously selected marker stays selected.
				contextMenu1.Show(m_MarkerPicCtrl, new System.Drawing.Point(e.X, e.Y));
			}
		}

		// SetClockValue - This function sets the clock value into the internal array. Its used
		// in effecting the scale factor on the x-axis
		public void SetClockValue(double p_nClockValue)
		{
			m_nClockValue = p_nClockValue;

			// Every waveform gets the same clock value, so all x axes keep the same scale.
			for(int i=0; i<m_objWfmData.GetLength(0); i++)
				m_objWfmData[i].dblClock = m_nClockValue;
		}

		// SetDataValue - This function sets the waveform data into the amplitude array
		public void SetDataValue(double[] p_dbAmplitudeData)
		{
			try
			{
				m_objWfmData[m_nCurrentWfmIndex].Data = p_dbAmplitudeData;
			}
			catch
			{
			}
		}

		// SetDataValue - This function sets the waveform data into the amplitude array
		public void SetDataValue(int p_nIndex, double[] p_dbAmplitudeData)
		{
			try
			{
				m_objWfmData[p_nIndex].Data = p_dbAmplitudeData;
			}
			catch
			{
			}
		}

		// SetActivePDPoint - This function sets the active point draw point index
		public void SetActivePDPoint(int p_nActivePDPoint)
		{
			try
			{
				m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = p_nActivePDPoint;
			}
			catch
			{
			}
		}

		// GetActivePDPoint - This function gets the active point draw point index
		public int GetActivePDPoint()
		{
			int anActivePD = 0;

			try
			{
				anActivePD = m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint;
			}
			catch
			{
			}

			return anActivePD;
		}

		// SetPreviousPD - This function sets the previous point draw point
		public void SetPreviousPDPoint()
		{
			try
			{
				if (m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() <= 0)
					return;
				
				// A negative active index is only reset to 0 here, without stepping to the
				// previous point.
				if (m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint < 0)
				{
					m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = 0;
					return;
				}

				m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = 
					GetPrevPDPoint(m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);

				InvalidateDispComp();
			}
			catch
			{
			}
		}

		// SetNextPDPoint - This function sets the next point draw point
		public void SetNextPDPoint()
		{
			try
			{
				if (m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() <= 0)
					return;
				
				// A negative active index is only reset to 0 here, without stepping to the next
				// point.
				if (m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint < 0)
				{
					m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = 0;
					return;
				}

				m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = 
					GetNextPDPoint(m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);

				InvalidateDispComp();
			}
			catch
			{
			}
		}

	}
}
