/*
 * Draws a sampled waveform preview inside a Windows Forms panel. The panel holds an inner picture
 * box: the box paints the grid, the axis ticks, the border, the trace and the two cursor lines,
 * and the panel paints a triangular marker above each cursor in the strip left above the box. A
 * caller hands over the sample array with SetDataValue, sets the sizing parent with SetParent, and
 * then calls LoadWaveForm. LoadWaveForm sizes the box, derives the x and y ranges, attaches the
 * paint handlers and places the cursors at both ends. Every draw step reads the same waveform
 * slot, the shared AutoAxis object and the flags m_bFileOpen and m_bClearFlag. Almost every method
 * swallows its exceptions, so a failure shows up only as a step that was skipped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace PreviewComponent
{ 
	public enum CursorSelection
	{
		CURSOR1_SELECTED = 0,
		CURSOR2_SELECTED,
		BOTH_CURSOR_SELECTED,
		CURSOR_NOT_SELECTED
	};
	public class ArbPreview : System.Windows.Forms.Panel
		{
			 //Form Offset
				const int m_nFormLeftOffset = 0;
				const int m_nFormTopOffset = 0;
				const int m_nFormRightOffset = 0;
				const int m_nFormBottomOffset = 0;
									
			 //PicBox offset
				const int m_nTopOffset = 10;
				const int m_nBottomOffset = 0;
				/// <summary>
				/// Insets of the picture box inside the panel. The box sits 5 px in from the left
				/// and loses 5 px on each side in width. The 10 px top inset is the strip where
				/// DrawArrow paints the cursor markers.
				/// </summary>
				const int m_nRightOffset = 5;
				const int m_nLeftOffset = 5;
				
				/// <summary>
				/// Inner control where the waveform, grid and cursor lines are painted. The panel
				/// itself paints only the cursor arrows.
				/// </summary>
				System.Windows.Forms.PictureBox m_WfmDisplayPicCtrl;
				/// <summary>
				/// Set by SetParent; SetPicBoxSize reads its width and height, so it must be set
				/// before LoadWaveForm.
				/// </summary>
				System.Windows.Forms.Control m_objParent;

				System.ComponentModel.IContainer components;

				System.Drawing.Color m_WfmDisplayPicCtrlBorder = Color.LightGray;
				
				System.Drawing.Color m_BGColor = System.Drawing.Color.Black;

				private bool m_bEnableGraticule = true;
				private bool m_bCursorVisible = true;
				private bool m_bCursorShade   = true;
				/// <summary>
				/// Pixel row of the y = 0 line, computed in DrawWaveForm only when the data range
				/// crosses zero.
				/// </summary>
				private float m_nZeroLineStart;

				/// <summary>
				/// Pixels per sample (xInc) and pixels per amplitude unit (yInc), recomputed on
				/// every DrawWaveForm call.
				/// </summary>
				float       xInc,
							yInc;
				/// <summary>
				/// Samples per drawn column. Both GetLocfromPoint and DrawWaveForm overwrite it, so
				/// its value depends on which of them ran last.
				/// </summary>
				long		wfmStep; 
				/// <summary>
				/// Amplitude that maps to the bottom pixel row, taken from the y axis minimum.
				/// </summary>
				float		yOffset;
				double      m_nClockValue;
				/// <summary>
				/// Selects the slot of m_objWfmData used by every read and write; nothing here
				/// changes it from 0.
				/// </summary>
				int m_nCurrentWfmIndex = 0;				
				Waveform[] m_objWfmData = new Waveform[2];
				/// <summary>
				/// Set by ClearPreview and reset by LoadWaveForm. While it is set, the picture box
				/// is painted black and the cursors and arrows are skipped.
				/// </summary>
				bool	m_bClearFlag	 = false;
				/// <summary>
				/// A value of 1 (set in Initilize) keeps time labels on the x axis; any other value
				/// takes the frequency scaling path in DrawXAxis.
				/// </summary>
				int		m_nUnitType = 0; // for setting the unit to points or time


				/// <summary>
				/// Becomes true only at the end of a LoadWaveForm that succeeds; both paint
				/// handlers return early until then.
				/// </summary>
				bool m_bFileOpen;
				AutoAxis m_objAutoAxis;

				/// <summary>
				/// Cursor1 starts with priority 1, so the paint handlers draw it last, on top of
				/// cursor2.
				/// </summary>
				WfmCursor m_objCursor1;
				WfmCursor m_objCursor2;
		
				public ArbPreview()
				{
					
					// Each step runs in order and any exception is swallowed, so a failure in an
					// early step leaves the later ones undone.
					try
					{
						CreatePicBox();
						
						InitializeComponent();
						   
						Initilize();
					}
					catch
					{
					}
				}
				#region private methods
				
				/// <summary>
				/// Sets the defaults: a light green, solid (style 4), 2 px trace, a fresh AutoAxis,
				/// and two cursors at sample 0, coloured green and red.
				/// </summary>
				private void Initilize()
				{
					try
					{
						m_objWfmData[m_nCurrentWfmIndex].m_Color = System.Drawing.Color.LightGreen;
						m_objWfmData[m_nCurrentWfmIndex].m_nLineStyle = 4;
						m_objWfmData[m_nCurrentWfmIndex].m_nLineWidth = 2;
						m_objAutoAxis = new AutoAxis();
						m_objAutoAxis.CreateWaveformAxis();
						m_nUnitType = 1;
						m_objCursor1 = new WfmCursor(0);
						m_objCursor1.m_nPriority = 1;
						m_objCursor1.m_nColor  = System.Drawing.Color.Green;
						m_objCursor2 = new WfmCursor(0);                        
						m_objCursor2.m_nStyle = 1;                              
						m_objCursor2.m_nPriority = 0;
						m_objCursor2.m_nColor = Color.Red;
					}
					catch
					{
					}
				}
				private void CreatePicBox()
				{
					try
					{
					// The 10 x 10 size is only a placeholder; SetPicBoxSize gives the box its real
					// position and size.
					m_WfmDisplayPicCtrl = new System.Windows.Forms.PictureBox();
					this.Controls.Add(m_WfmDisplayPicCtrl);
					
					m_WfmDisplayPicCtrl.Left = 0;
					m_WfmDisplayPicCtrl.Top  = 0;						
					m_WfmDisplayPicCtrl.Width = m_nTopOffset;
					m_WfmDisplayPicCtrl.Height = m_nTopOffset;
					m_WfmDisplayPicCtrl.BackColor = Color.Black;
					}
					catch
					{
					}
				}
				/// <summary>
				/// Draws nothing itself. It loads the waveform's ranges and the box's pixel extents
				/// into AutoAxis and then lets AutoAxis choose the tick intervals. DrawXAxis and
				/// DrawYAxis read those intervals, so this must run before them.
				/// </summary>
				private void DrawGrid(System.Windows.Forms.PaintEventArgs e, Waveform p_objWfmData)
				{
					try
					{
		
						SetPicWfmAxis(p_objWfmData);	
						m_objAutoAxis.SetIntervals(ref(m_objAutoAxis.m_objWfmXAxis1));
						m_objAutoAxis.SetIntervals(ref(m_objAutoAxis.m_objWfmYAxis1));
					}
					catch
					{
					}
					
				}
				private void DrawYAxis(System.Windows.Forms.PaintEventArgs e)
				{
					try
					{
						double nMinValue = 0;
						double nCurrentValue = 0;
						float  nXPoint = 0;
						long   nLineCount = 0;
						Pen objGridLinePen = new Pen(Color.FromArgb(100,100,100));
						objGridLinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						objGridLinePen.Width = 1;
						
						Pen objtickPen = new Pen(Color.White);
						objtickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						objtickPen.Width = 1;
						
						nXPoint = 0;
						
						float nAxisWidth = 6;
						// A flat axis has no scale, so no horizontal lines are drawn.
						if (m_objAutoAxis.m_objWfmYAxis1.m_nMinVal == m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
						{
							return;
						}


						if (m_objAutoAxis.m_objWfmYAxis1.m_nMinVal >= 0)
						{
							// Rounds min/interval to the nearest whole line index, away from zero
							// on halves. For example, a min of 2.3 with interval 1 gives (long)2.8
							// = 2.
							nLineCount = (long) (m_objAutoAxis.m_objWfmYAxis1.m_nMinVal / m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval + 0.5);
						}
						else
						{
							nLineCount = (long) (m_objAutoAxis.m_objWfmYAxis1.m_nMinVal / m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval - 0.5);
						}
						
						nMinValue = nLineCount * m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;
						
						// The rounded start can fall below the axis minimum; here 2 < 2.3, so the
						// first line moves up one interval to 3.
						if (nMinValue < m_objAutoAxis.m_objWfmYAxis1.m_nMinVal)
						{
							nMinValue = nMinValue + m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval ;
						}
																								
						
						for (nCurrentValue = nMinValue ;nCurrentValue <= m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal;nCurrentValue = nCurrentValue + m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval)
						{				
											
							double CurrentValue = m_objAutoAxis.ScaledPixel(nCurrentValue, m_objAutoAxis.m_objWfmYAxis1);
							
							// ScaledPixel counts upward from the bottom, while GDI+ y grows
							// downward, so the value is flipped against the box height.
							CurrentValue = m_WfmDisplayPicCtrl.Height - CurrentValue;
							
							//Ticks on the Left and Right Side
							e.Graphics.DrawLine(objtickPen,nXPoint,(float)CurrentValue,(float)nAxisWidth , (float)CurrentValue);
							// Ticks are 6 px long at both the left and right edges, and the
							// optional grid line spans the gap between them.
							e.Graphics.DrawLine(objtickPen, m_WfmDisplayPicCtrl.Width - nAxisWidth, (float)CurrentValue, m_WfmDisplayPicCtrl.Width, (float)CurrentValue);
							
							if (m_bEnableGraticule)
							{
								//Drawing the Grid
								e.Graphics.DrawLine(objGridLinePen, nAxisWidth, (float)CurrentValue, m_WfmDisplayPicCtrl.Width - nAxisWidth, (float)CurrentValue);
							}							
						}
					}
					catch
					{
					}
				
				}
				
				private void DrawXAxis(System.Windows.Forms.PaintEventArgs e)
				{
					try
					{
						double nMinValue = 0;
						double nCurrentValue = 0;
						float  nYPoint = 0;
						float  nAxisheight = 0;
						float  height;
						long   nLineCount = 0;
						double nFreqFactor = 0;
						String FreqUnit = "";
						String LabelFormat ="";
						double unitValue = 0;
						Pen objGridLinePen = new Pen(Color.FromArgb(100,100,100));
						objGridLinePen.Width = 1;
						objGridLinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						Pen objtickPen = new Pen(Color.White);
						objtickPen.Width = 1;
						objtickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

						//Defining initial Y Pos
						nAxisheight = 0;

						
						height = nAxisheight + m_WfmDisplayPicCtrl.Height;
						if (m_nUnitType == 1)// If UnitType is a Time unit
						{
							// Rounds the time axis interval to a whole number of samples; 99.6
							// becomes 100. Applying it again leaves the value unchanged.
							m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval = (long)(m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval +0.5);
							m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval = (long)(m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval +0.5);
						}
						else // Set the Frequeny unit value to Max Frequency
						{
							// Fills nFreqFactor, FreqUnit and LabelFormat from the x maximum; the
							// frequency path later divides by nFreqFactor.
							m_objAutoAxis.LabelFormat(ref(m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal), ref (nFreqFactor), ref (FreqUnit), ref (LabelFormat));
							m_objAutoAxis.LabelFormat(ref(m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal), ref (nFreqFactor), ref (FreqUnit), ref (LabelFormat));
						}
						
						
						if (m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval != 0)
						{						
							// First vertical line at min/interval rounded to the nearest whole
							// number, times interval. For example, with min 0 and interval 100,
							// lines fall at 0, 100, 200 and so on up to the maximum.
							nLineCount = (long) (m_objAutoAxis.m_objWfmXAxis1.m_nMinVal / m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval  + 0.5);
					
							nMinValue	= nLineCount * m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval;
											
							for (nCurrentValue  = nMinValue ;nCurrentValue<= m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal ;nCurrentValue = nCurrentValue + m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval)
							{					
								
								// Despite its name, nYPoint holds an x pixel column.
								nYPoint = (float)(m_objAutoAxis.ScaledPixel(nCurrentValue, m_objAutoAxis.m_objWfmXAxis1));
				
								//Drawing ticks at the Top and Down of the Display area				
								e.Graphics.DrawLine(objtickPen, (float)nYPoint, nAxisheight,(float)nYPoint, (float)nAxisheight  + 5);
	 
		
								// Ticks are 5 px long at the top and bottom edges, and the grid
								// line joins them.
								e.Graphics.DrawLine(objtickPen, (float)nYPoint, height, (float)nYPoint, height - 5);
 
		
								if (m_bEnableGraticule)
								{
									//Drawing the Grid
									e.Graphics.DrawLine(objGridLinePen, (float)nYPoint, nAxisheight+ 5, (float)nYPoint, height - 5);
								}			
				
								//Displaying the value next to the ticks(For Designer POrt)
								if(m_nUnitType == 1)
								{
									unitValue = nCurrentValue;
								}
								else
								{
									unitValue = nCurrentValue /nFreqFactor;
								}

								String l = unitValue.ToString();

							}
						}
						else
						{
							// With no interval, a single full-height line is drawn at the x
							// minimum.
							nCurrentValue = m_objAutoAxis.m_objWfmXAxis1.m_nMinVal;
							nYPoint = (float)(m_objAutoAxis.ScaledPixel(nCurrentValue, m_objAutoAxis.m_objWfmXAxis1));
							nYPoint = nYPoint +0 ;
							e.Graphics.DrawLine(objGridLinePen, (float)nYPoint, nAxisheight, (float)nYPoint, height);

						}
					}
					catch
					{
					}
					
				}

				private void DrawCursor(System.Windows.Forms.PaintEventArgs e, WfmCursor p_objCursor)
				{
					try
					{
						// Position is in picture box pixels. m_nYPos is set to 0 by the paint
						// handler, so the line runs the full height.
						System.Drawing.PointF ptPoint = new PointF(GetLocfromPoint(p_objCursor.m_nSamplingIndex),0);
						if(false == m_bCursorVisible)
						{
							return ;
						}

						Pen curPen = new Pen(p_objCursor.m_nColor,1);
						if (true == (IsCursorInRange(p_objCursor)))
						{
                            e.Graphics.DrawLine(curPen,ptPoint.X ,p_objCursor.m_nYPos, ptPoint.X ,m_WfmDisplayPicCtrl.Height-0);
						}
					}
					catch
					{
					}
				}
                private void DrawArrow(System.Windows.Forms.PaintEventArgs e, WfmCursor p_objCursor)
                {
                    float fOffset = 0;

                    PointF ptPoint = new PointF(GetLocfromPoint(p_objCursor.m_nSamplingIndex), 0);
                    try
                    {
                        // The picture box sits 5 px right of and 10 px below the panel origin. The
                        // triangle apex (x+5, 10) therefore touches the top of the box directly
                        // above the cursor line, with a 10 px wide base at y = 0.
                        fOffset = ptPoint.X + 5;
                        if (ptPoint.X > m_WfmDisplayPicCtrl.Width)
                        {
                            return;
                        }
                        if (false == m_bCursorVisible)
                        {
                            return;
                        }
                        if (false == (IsCursorInRange(p_objCursor)))
                        {
                            return;
                        }

                        PointF[] ptArrowOutline = {new PointF(fOffset, 10),
                                                  new PointF(fOffset - 5 , 0), 
                                                  new PointF(fOffset + 5, 0) }; 

                        e.Graphics.FillPolygon(new SolidBrush(p_objCursor.m_nColor), ptArrowOutline);

                        // Turns on double-buffered user painting for the panel; it runs only when
                        // an arrow was actually drawn.
                        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
                    }
                    catch
                    {
                    }
                }				
				private void DrawWaveformBorder(System.Windows.Forms.PaintEventArgs e)
				{
					try
					{
						Pen objthinPen = new Pen(m_WfmDisplayPicCtrlBorder);
						// Width-1 and Height-1 keep the right and bottom edges inside the client
						// area.
						e.Graphics.DrawRectangle(objthinPen,0,0,m_WfmDisplayPicCtrl.Width - 1, m_WfmDisplayPicCtrl.Height - 1);
					}
					catch
					{
					}
				}
				private void DrawWaveForm(System.Windows.Forms.PaintEventArgs e)
				{
					long count , nLength;	
					float xcoor,y1,x1,y2;
					 
					//Color spec for the Zero Line.
					Pen		objPenZeroLine = new Pen(System.Drawing.Color.DarkGray,2);

					
					double		p_nYminval	= 0;
					double		p_nYmaxval	= 0;
				
					try
					{
						// Painting the whole area black covers the grid, axes and border that the
						// handler has already drawn.
						if (m_bClearFlag)
						{
							Rectangle objRectangle = new Rectangle(0, 0, this.Width , this.Height);
							e.Graphics.FillRectangle(new SolidBrush(Color.Black), objRectangle);
							return ;
						}

                        float nCursor1Pos = GetLocfromPoint(m_objCursor1.m_nSamplingIndex);
                        float nCursor2Pos = GetLocfromPoint(m_objCursor2.m_nSamplingIndex);
                        float nTemp;
                        // The cursors are sorted by pixel so the shaded window between them has a
                        // positive width whichever cursor sits to the left.
                        if (nCursor1Pos > nCursor2Pos)
                        {
                            nTemp = nCursor1Pos;
                            nCursor1Pos = nCursor2Pos;
                            nCursor2Pos = nTemp;
                        }
                        float nLen = Math.Abs(nCursor2Pos - nCursor1Pos);
                        RectangleF cursorWindow = new RectangleF(nCursor1Pos, 0, nLen, this.Height);
                        if (m_bCursorShade)
                        e.Graphics.FillRectangle(new SolidBrush(Color.White), cursorWindow);
                    
                        //To Set the Waveform Line Style
                        Pen objWfmLinePen = new Pen(m_objWfmData[m_nCurrentWfmIndex].m_Color,m_objWfmData[m_nCurrentWfmIndex].m_nLineWidth);
						objWfmLinePen.Color = m_objWfmData[m_nCurrentWfmIndex].m_Color;

						GetWaveformPenStyle(ref objWfmLinePen);

						// Span of the x axis in samples. For 10000 samples, xMin 0 and xMax 9999,
						// this gives 9999.
						nLength = (long)(m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal - m_objAutoAxis.m_objWfmXAxis1.m_nMinVal);
						if ( nLength <= 0 )
						{
							return;
						}

						// The division is integer division, so it truncates before Math.Round sees
						// it. For example, 9999 / 500 px = 19 samples per column.
						wfmStep = (long)Math.Round((decimal)(nLength / this.Width));

						//Y and X Ranges
						if (m_objWfmData[m_nCurrentWfmIndex].yMax != m_objWfmData[m_nCurrentWfmIndex].yMin)
							yInc = m_WfmDisplayPicCtrl.Height /(float)(m_objWfmData[m_nCurrentWfmIndex].yMax - m_objWfmData[m_nCurrentWfmIndex].yMin);
						else
							yInc  = 0;

						//The Min value is Always the offset the Y-axis 
						yOffset = (float)m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;	
			
						//Drawing the Zero Line
						if ((m_objWfmData[m_nCurrentWfmIndex].yMin < 0)&&(0 < m_objWfmData[m_nCurrentWfmIndex].yMax))
						{
				
							// With yOffset -1 and yInc 100, zero lands at 200 - 100 = 100, the
							// middle row.
							m_nZeroLineStart = m_WfmDisplayPicCtrl.Height - (0 - yOffset) * yInc;
				

							e.Graphics.DrawLine(objPenZeroLine,0,m_nZeroLineStart,this.Width,m_nZeroLineStart);

	
						}			
					
						//For the First Point
						xcoor = 0; 
						y1  = (float)(m_WfmDisplayPicCtrl.Height - (m_objWfmData[m_nCurrentWfmIndex].Data[m_objWfmData[m_nCurrentWfmIndex].xMin] - yOffset) * yInc);
						y2 = y1;
						x1 = 0;

						xInc = m_WfmDisplayPicCtrl.Width /(float)nLength;

						count = m_objWfmData[m_nCurrentWfmIndex].xMin;
					
						// Dense data: each block of wfmStep samples becomes one column. Lines run
						// from the previous point to the block's minimum and maximum, so short
						// spikes stay visible.
						if (1 < wfmStep)
						{
							while (count  <= m_objWfmData[m_nCurrentWfmIndex].xMax)
							{
								xcoor = (count - m_objWfmData[m_nCurrentWfmIndex].xMin) * xInc;

								// If a block would run past the end of the array, GetMinMax leaves
								// both values unchanged, so the last partial block repeats the
								// previous block's extremes.
								GetMinMax(m_objWfmData[m_nCurrentWfmIndex].Data, count, wfmStep, ref p_nYminval, ref p_nYmaxval);

								y1  = (float)(m_WfmDisplayPicCtrl.Height - (p_nYminval - yOffset) * yInc);

								e.Graphics.DrawLine(objWfmLinePen,(float)x1,(float)y2,xcoor,y1);

								y1 = (float)(m_WfmDisplayPicCtrl.Height - (p_nYmaxval - yOffset) * yInc);


								e.Graphics.DrawLine(objWfmLinePen, (float)x1, (float)y2, xcoor, y1);

								x1 = xcoor;
								y2 = y1;

								count = count + wfmStep;
							}
						}
						else
						{
						
							// Sparse data is drawn as a staircase: a horizontal run of xInc per
							// sample, then a vertical step to the next sample's level.
							e.Graphics.DrawLine(objWfmLinePen,(float)xcoor,(float)y1,xcoor + xInc, y1);

							xcoor += xInc;
							count = m_objWfmData[m_nCurrentWfmIndex].xMin + 1;
						
							for (;count <= m_objWfmData[m_nCurrentWfmIndex].xMax; count++)
							{
								x1 = xcoor;
								y2  = y1;
								y1  = (float)(m_WfmDisplayPicCtrl.Height - (m_objWfmData[m_nCurrentWfmIndex].Data[count] - yOffset) * yInc  );
							
							
								// x1 equals xcoor here, so this is the vertical step from the
								// previous level to the new one.
								e.Graphics.DrawLine(objWfmLinePen, (float)x1, (float)y2, xcoor, y1);
							
								xcoor =  (float)(xcoor + xInc);
								e.Graphics.DrawLine(objWfmLinePen, (float)x1, (float)y1, xcoor, (float)y1);
									

							}
						}
					}
					catch
					{
					}

				}

				#endregion
				#region Component designer generated code
				
				/// <summary>
				/// Clean up any resources being used.
				/// </summary>
				protected override void Dispose( bool disposing )
				{
					// Only managed components are released when disposing; base cleanup always
					// runs.
					if( disposing )
					{
						if(components != null)
						{
							components.Dispose();
						}
					}
					base.Dispose( disposing );
				}
		
				/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
					this.BackColor = System.Drawing.Color.Black;
					this.Enter += new System.EventHandler(this.ArbPreview_Enter);
				}
				#endregion
				#region EventHandlers
				/// <summary>
				/// Panel paint: draws only the two cursor arrows. Whichever cursor is drawn second
				/// appears on top; cursor1 goes second when its priority is 1, and cursor2 goes
				/// second otherwise.
				/// </summary>
				private void ArbPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
				{
					try
					{
						if (false == m_bFileOpen)
							return;

						if (true == m_bClearFlag)
						{
							return;
						}

						if (m_objCursor1.m_nPriority == 1)
						{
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
				/// <summary>
				/// Picture box paint. DrawGrid must come first because it sets up the axes. The
				/// waveform is drawn after the grid and border, and the cursor lines come last so
				/// they sit over the trace.
				/// </summary>
				private void ArbDisplayPicCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
				{
					try
					{
						
						if (false == m_bFileOpen)
							return;
						DrawGrid(e, m_objWfmData[m_nCurrentWfmIndex]);
						DrawXAxis(e);
						DrawYAxis(e);
						DrawWaveformBorder(e);
						DrawWaveForm(e);
						// Resetting m_nYPos makes each cursor line start at the top edge.
						m_objCursor1.m_nYPos = m_objCursor2.m_nYPos = 0;
						if (true == m_bClearFlag)
						{
							return;
						}
						if (m_objCursor1.m_nPriority == 1)
						{
						           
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
				#endregion
				#region public methods

				/// <summary>
				/// Only moves the end of the drawn range. LoadWaveForm overwrites xMax from the
				/// data length.
				/// </summary>
				public void SetMaxPointValue(long p_nMaxPoint)
				{
					try
					{
						m_objWfmData[m_nCurrentWfmIndex].xMax =  p_nMaxPoint;
					}
					catch
					{
					}
				}
				public void SetCursorVisible(bool p_bCursorVisible)
				{
					try
					{
						m_bCursorVisible = p_bCursorVisible;
						// Repaints at once so the cursor lines and arrows appear or disappear
						// immediately.
						InvalidateDispComp();
					}
					catch
					{
					}
				}

				public void SetCursorShade(bool p_bCursorVisible)
				{
					try
					{
						// Controls the white band that DrawWaveForm fills between the two cursors.
						m_bCursorShade = p_bCursorVisible;
						InvalidateDispComp();
					}
					catch
					{
					}
				}
				public void SetParent(System.Windows.Forms.Form p_objParent)
				{
				
					try
					{
						// A Form is also a Control, so both overloads fill the same field.
						m_objParent = p_objParent;					
					}
					catch
					{
					}
				}
				public void SetParent(System.Windows.Forms.Control p_objParent)
				{
				
					try
					{
						m_objParent = p_objParent;					
					}
					catch
					{
					}
				}

				public void SetPicBoxSize()
				{

					try
					{

				
						// The panel is moved to the origin first. If m_objParent is null, the next
						// line throws and the catch leaves the rest of the layout unchanged.
						this.Location = new Point(0,0);
						this.Width    = m_objParent.Width;
						// The panel fills the parent's width and its height minus 50. For example,
						// a 600 x 450 parent gives a 600 x 400 panel, and the picture box is then
						// 590 x 390 at (5, 10).
						this.Height   = m_objParent.Height - 50;



						int bitmapheight = this.Height -  m_nTopOffset ;
						int bitmapwidth  = this.Width  - m_nRightOffset - m_nLeftOffset ;
						if ((bitmapwidth <= 0)||(bitmapheight <=0))
						{
							InvalidateDispComp();
							return ;
						}

						// The layout is skipped unless the panel is more than 20 px tall, since
						// the box height must exceed the 10 px top inset.
						if ((bitmapheight <= m_nTopOffset )||(bitmapheight <=0))
						{
							InvalidateDispComp();
							return ;
						}

						//Sets the left top width height of the Waveform displaying Picture box
						m_WfmDisplayPicCtrl.Left   = (int)m_nLeftOffset;

						m_WfmDisplayPicCtrl.Top    = (int)m_nTopOffset;

						m_WfmDisplayPicCtrl.Width  = (int)bitmapwidth;

						m_WfmDisplayPicCtrl.Height	= (int)bitmapheight;
						m_WfmDisplayPicCtrl.BackColor	= m_BGColor;

						//For the Designer Port
						this.BackColor				   = Color.Black ;

					}
					catch
					{
					}
				}
				public void SetWavefomLineStyle(int p_nlineStyle)
				{
				
					try
					{
						m_objWfmData[m_nCurrentWfmIndex].m_nLineStyle = p_nlineStyle;
						// Invalidate followed by Update forces the picture box to repaint
						// synchronously, so the new style shows at once.
						m_WfmDisplayPicCtrl.Invalidate();
						m_WfmDisplayPicCtrl.Update();
					}
					catch
					{
					}
				}
				public void SetWavefomLineWidth(int p_nLineWidth)
				{
					
					try
					{
						m_objWfmData[m_nCurrentWfmIndex].m_nLineWidth = p_nLineWidth;
						m_WfmDisplayPicCtrl.Invalidate();
						m_WfmDisplayPicCtrl.Update();
					}
					catch
					{
					}
				}
				public void SetCursor1Color(System.Drawing.Color p_nCursor1Color)
				{
					try
					{
						m_objCursor1.m_nColor = p_nCursor1Color;
                        InvalidateDispComp();
					}
					catch
					{
					}
				}
				public void SetCursor2Color(System.Drawing.Color p_nCursor2Color)
				{
					try
					{
						m_objCursor2.m_nColor = p_nCursor2Color;
                        InvalidateDispComp();
					}
					catch
					{
					}
				}
				public void SetWaveformBackgroundColor(System.Drawing.Color p_nobjWaveformColor)
				{
					try
					{
						// The colour is also kept in the field because SetPicBoxSize reapplies it
						// to the picture box.
						m_BGColor =p_nobjWaveformColor;
						m_WfmDisplayPicCtrl.BackColor = m_BGColor;
					}
					catch
					{
					}				
				}



				public Color GetWaveformBGColor()
				{
					return m_BGColor;
				}

				/// <summary>
				/// Each cursor must lie in [0, xMax]. The method returns -1 if cursor1 is out of
				/// range, leaving both cursors unchanged. It returns -2 if cursor2 is out of range,
				/// after cursor1 has already moved and without a repaint. It returns 0 otherwise,
				/// including when an exception is swallowed.
				/// </summary>
				public int SetCursorPosition(int p_nCursor1Position, int p_nCursor2Position)
				{
					try
					{
						if (p_nCursor1Position < 0)
						{
							return -1;
						}
						if (p_nCursor1Position > (m_objWfmData[m_nCurrentWfmIndex].xMax))
						{
							return -1;
						}
						m_objCursor1.m_nSamplingIndex = p_nCursor1Position;
					
						if (p_nCursor2Position < 0)
						{
							return -2;
						}
						if (p_nCursor2Position > (m_objWfmData[m_nCurrentWfmIndex].xMax))
						{
							return -2;
						}
						m_objCursor2.m_nSamplingIndex = p_nCursor2Position;

						InvalidateDispComp();
					}
					catch
					{
					}

					return 0;
				}
				/// <summary>
				/// Returns -1 when p_nType is outside 0..1; otherwise it repaints both controls and
				/// returns 0.
				/// </summary>
				public int SetCursorPosition(int p_nType,double p_nSeconds)
				{
					try
					{
						if ((p_nType <0) ||  (p_nType >1))
						{
							return -1;
						}
					
						InvalidateDispComp();
					}
					catch
					{
					}
					return 0;
				}
				
				public void SetWavefomColor(System.Drawing.Color p_nobjWaveformColor)
				{
					try
					{
						m_objWfmData[m_nCurrentWfmIndex].m_Color = p_nobjWaveformColor;
						m_WfmDisplayPicCtrl.Invalidate();
						m_WfmDisplayPicCtrl.Update();
					}
					catch
					{
					}
				}
				// Show or hide the Graticule 
				public void ShowGraticule(bool p_bShowGraticule)
				{
					try
					{
						// Read by DrawXAxis and DrawYAxis to decide whether grid lines are drawn
						// between the edge ticks.
						m_bEnableGraticule = p_bShowGraticule;
						InvalidateDispComp();
					}
					catch
					{
					}
				}
				private void SetPicWfmAxis(Waveform p_objWfmData)
				{
					try
					{
						//Setting the X-Axis Values
		
		
						Graphics objGrahics = this.CreateGraphics();
						// The size of one "X" in the panel font becomes the character width and
						// height that AutoAxis uses when spacing intervals.
						SizeF	sizefObj = objGrahics.MeasureString("X", this.Font);
		
						m_objAutoAxis.SetXAxisMinValue(p_objWfmData.xMin);
						m_objAutoAxis.SetXAxisMaxValue(p_objWfmData.xMax);
						m_objAutoAxis.SetXAxisMinPos(0);
						// The x axis maps the sample range onto 0..box width, and the y axis maps
						// the amplitude range onto 0..box height.
						m_objAutoAxis.SetXAxisMaxPos(m_WfmDisplayPicCtrl.Width);
						m_objAutoAxis.SetXAxisCharWidth((long)sizefObj.Width,(long)sizefObj.Height);
		
						m_objAutoAxis.SetYAxisMinValue(p_objWfmData.yMin);
						m_objAutoAxis.SetYAxisMaxValue(p_objWfmData.yMax);
						m_objAutoAxis.SetYAxisMinPos(0);
						m_objAutoAxis.SetYAxisMaxPos(m_WfmDisplayPicCtrl.Height);
						m_objAutoAxis.SetYAxisCharWidth((long)sizefObj.Width,(long)sizefObj.Height);
					}
					catch
					{
					}
			
				}
				private void SetMinMaxValue(ref double p_nYMin, ref double p_nYMax)
				{
					long   count = 0;
					// Data[0] is read outside the try block, so a null or empty array throws to
					// the caller. LoadWaveForm then skips its remaining steps.
					double YMin = m_objWfmData[m_nCurrentWfmIndex].Data[count];
					double YMax = m_objWfmData[m_nCurrentWfmIndex].Data[count];
				

					try
					{

						// Scans samples 0..xMax inclusive, so xMax must already be the last valid
						// index.
						for (count = 0; count<= m_objWfmData[m_nCurrentWfmIndex].xMax; count ++)
						{
					
							if (YMin > m_objWfmData[m_nCurrentWfmIndex].Data[count])
							{
								YMin  = m_objWfmData[m_nCurrentWfmIndex].Data[count];
							}
					
							if (YMax < m_objWfmData[m_nCurrentWfmIndex].Data[count])
							{
								YMax  = m_objWfmData[m_nCurrentWfmIndex].Data[count];
							}
						}

						double offsetValue = 0;
				
						offsetValue = GetOffsetValue(YMin, YMax);

						// The range is padded equally on both sides. For example, min -2 and max 6
						// give an offset of 1, so the range becomes -3..7.
						p_nYMin = YMin + (-offsetValue);
						p_nYMax = YMax + offsetValue;

						if (p_nYMin == 0 && p_nYMax == 0) 
						{
							p_nYMin = 0; 
							p_nYMax = 1;

						}
					}
					catch
					{
					}
				}
				
				
				// This function will return the Offset Value to be used for the Y-Axis minimum and maximum value
				private double GetOffsetValue(double p_nMinAmpValue, double p_nMaxAmpValue)
				{
					double nOffsetValue = (double)0.5;					 
					try
					{

						// Any range with distinct min and max gets padding of one eighth of its
						// span, while a flat signal gets a fixed 0.5. For example, constant 3
						// becomes 2.5..3.5.
						double nDiffValue = Math.Abs(p_nMaxAmpValue - p_nMinAmpValue);

						if (p_nMinAmpValue == 0 && p_nMaxAmpValue == 0) //If all the points in the waveform are zero then we...
						{
							return nOffsetValue;
						}

						if (p_nMinAmpValue == p_nMaxAmpValue) //If all the points in the waveform are of same value..
						{
							return nOffsetValue;
						}

						if (p_nMaxAmpValue < 0)				//If all the points in the waveform are negative..
						{
							return  (nDiffValue / 8);
						}

						if (p_nMaxAmpValue == 0) 				//For both positive and negative points...
						{
							return  (nDiffValue / 8);
						}

						if (p_nMaxAmpValue > 0)				//If all the points in the wavefom are positive..
						{
							return  (nDiffValue / 8);
						}

					}
					catch
					{
						Trace.WriteLine("Exception in GetOffsetvalue in previewcomp");
					}
					return nOffsetValue;
				}
				
				public double[] GetDataValue()
				{
					// Returns the array reference itself, so changes a caller makes to it alter
					// the data that is drawn.
					return m_objWfmData[m_nCurrentWfmIndex].Data;
				}	
				
				public int GetWavefomLinestyle()
				{
					return m_objWfmData[m_nCurrentWfmIndex].m_nLineStyle;
				}
				
				public int GetWavefomLineWidth()
				{
					return m_objWfmData[m_nCurrentWfmIndex].m_nLineWidth;
				}

				public System.Drawing.Color GetCursor1Color()
				{
					return m_objCursor1.m_nColor;
				}

				public System.Drawing.Color GetCursor2Color()
				{
					return (m_objCursor2.m_nColor);
				}
				/// <summary>
				/// Maps a sample index to a pixel column in the picture box, clamped to 0..width-1,
				/// and returns 0 when xMin equals xMax.
				/// </summary>
				private float GetLocfromPoint(long p_nSamplingIndex)
				{
					float fPosition = 0;

					try
					{
						long length = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
						if (0 == length)
						{
							return fPosition;
						}
						// The step is round(length / panel width) + 1. For example, 9999 / 500
						// gives 19, so the step is 20. With fewer samples than pixels the step is
						// 1, and no snapping happens.
						wfmStep = (long)Math.Round((decimal)(length / this.Width));
						wfmStep++;

						float divfactor = (float)m_WfmDisplayPicCtrl.Width/ length;
						// Snaps the index to a multiple of the step. A remainder of 5 or less
						// rounds down and a larger one rounds up. For example, with step 20, index
						// 123 becomes 120 and index 137 becomes 140.
						int nRemainder = (int) (p_nSamplingIndex % wfmStep);
						if (nRemainder != 0)
						{
							p_nSamplingIndex -= nRemainder;

							if (nRemainder > 5)
							{
							   p_nSamplingIndex +=  (int)wfmStep;
							}

						}

						// For example, index 140 with length 9999 and a 490 px box gives 140 x
						// 0.049 ≈ 6.9 px.
						fPosition = (p_nSamplingIndex - m_objWfmData[m_nCurrentWfmIndex].xMin) *	divfactor;
				


						if (fPosition >= m_WfmDisplayPicCtrl.Width)
						{
							fPosition = m_WfmDisplayPicCtrl.Width - 1;
						}
						else if (fPosition < 0) 
						{
							fPosition = 0;
						}

					}
					catch
					{
					}
					return fPosition;

				}
				
				private void GetWaveformPenStyle(ref System.Drawing.Pen p_WfmPen)
				{
					// Styles 0 to 4 map to dash, dash-dot, dash-dot-dot, dot and solid; any other
					// value also draws solid.
					switch(m_objWfmData[m_nCurrentWfmIndex].m_nLineStyle)
					{
						case 0: //Dash
							p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
							break;
						case 1: //Dash Dot
							p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
							break;
						case 2: //Dash Dot Dot
							p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
							break;
						case 3: //Dot
							p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;	
							break;
						case 4: //Solid
							p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
							break;
						default: //Solid
							p_WfmPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
							break;

					}
				}
				/// <summary>
				/// The data must already be set through SetDataValue and the parent through
				/// SetParent. SetClockValue should come first as well, since its value is copied
				/// here.
				/// </summary>
				public void LoadWaveForm()
				{
					try
					{

						//Set the Wavefoem Ranges 
						SetPicBoxSize();

						// The last valid index becomes xMax; a 1000-sample array gives 999.
						m_objWfmData[m_nCurrentWfmIndex].xMax = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1;

						m_objWfmData[m_nCurrentWfmIndex].dblClock = m_nClockValue;

						m_objWfmData[m_nCurrentWfmIndex].m_bExistWfm = true;
						
						m_objWfmData[m_nCurrentWfmIndex].lnPoints = m_objWfmData[m_nCurrentWfmIndex].xMax; // xMax is reset as the file of 100 samples may be opened 
   						
						m_objWfmData[m_nCurrentWfmIndex].xMin = 0;
			
						// yMin and yMax are padded here; DrawWaveForm later scales against these
						// padded values.
						SetMinMaxValue(ref m_objWfmData[m_nCurrentWfmIndex].yMin, ref m_objWfmData[m_nCurrentWfmIndex].yMax);
						
						m_bClearFlag = false;

						m_bFileOpen = true;
						
						//Create Events
						CreateEventhandlers();

						// Places cursor1 at the first sample and cursor2 at the last.
						SetCursorPosition(0,(int)m_objWfmData[m_nCurrentWfmIndex].xMax);

						InvalidateDispComp();
					}
					catch
					{
					}
				}
				
				public void SetDataValue(double [] p_nAmplitudeData)
				{
					try
					{
						m_objWfmData[m_nCurrentWfmIndex].Data = p_nAmplitudeData;
					}
					catch
					{
					}

				}
				private void CreateEventhandlers()
				{
					//Called each time the file is read, so earlier handlers are detached first
					this.Paint -= new PaintEventHandler(this.ArbPanel_Paint);
					// Removing a handler that was never attached has no effect, so the first load
					// works the same as a reload.
					this.Paint += new PaintEventHandler(this.ArbPanel_Paint);
					this.m_WfmDisplayPicCtrl.Paint -= new System.Windows.Forms.PaintEventHandler(this.ArbDisplayPicCtrl_Paint);
					this.m_WfmDisplayPicCtrl.Paint += new System.Windows.Forms.PaintEventHandler(this.ArbDisplayPicCtrl_Paint);

				}
				
				public void InvalidateDispComp()
				{
					try
					{
						 // Repaints the picture box (grid, trace and lines) and then the panel
						 // (arrows), each synchronously.
						 m_WfmDisplayPicCtrl.Invalidate();
						 m_WfmDisplayPicCtrl.Update();

						 this.Invalidate();
						 this.Update();

					}
					catch
					{
					}
				}
                

				private bool IsCursorInRange(WfmCursor p_objCursor)
				{
					bool nStatus = false;
					try
					{
						// Both bounds are inclusive; indices outside [xMin, xMax] draw neither a
						// line nor an arrow.
						if ((p_objCursor.m_nSamplingIndex >= m_objWfmData[m_nCurrentWfmIndex].xMin) && 
							(p_objCursor.m_nSamplingIndex <= m_objWfmData[m_nCurrentWfmIndex].xMax))
						{
							nStatus = true;
						}
						else
						{
							nStatus = false;
						}
					}
					catch
					{
					}
					return nStatus;
				}
				public void ClearPreview()
				{
					try
					{
						// Stays set until the next LoadWaveForm resets it.
						m_bClearFlag = true;
						InvalidateDispComp();
					}
					catch
					{
					}

				}
			
				public void SetClockValue (double p_nClockValue)
				{
					// Takes effect only on the next LoadWaveForm, which copies it into the
					// waveform.
					m_nClockValue = p_nClockValue;
				}


				/// <summary>
				/// Finds the minimum and maximum of Data[start .. start+length-1]. If that block
				/// would run past the array, the ref values are left as they were.
				/// </summary>
				private void GetMinMax(double[] p_aWfmData,long p_nStartPos ,long p_nLength,ref double  p_nYMin,ref double p_nYMax)

				{

					try
					{
						p_nLength = p_nStartPos + p_nLength;

						//If the Length chosen is greater then       
						//the waveform length the return
						if ((p_nLength-1)>= p_aWfmData.GetLength(0))
						{
							return ;
						}

						
						// Starts from the last sample in the block and walks down to the start.
						// For example, start 20 and length 20 reads index 39 first, then 38 down
						// to 20.
						p_nYMax = p_aWfmData[p_nLength -1];
						p_nYMin = p_aWfmData[p_nLength -1];
									      
						// Loop based on the length
						if (p_nLength > 1)
						{
							for (p_nLength--;p_nLength!=p_nStartPos;)
							{ 
								p_nLength--;
								if (p_nYMax < p_aWfmData[p_nLength])
									p_nYMax = p_aWfmData[p_nLength];

								if (p_nYMin > p_aWfmData[p_nLength])
									p_nYMin = p_aWfmData[p_nLength];
							}
						}
       
					}
					catch
					{
					}

				}

				#endregion
				/// <summary>
				/// On focus entry the layout is recomputed from the parent and both controls are
				/// repainted.
				/// </summary>
				private void ArbPreview_Enter(object sender, System.EventArgs e)
				{
				
					SetPicBoxSize();
					InvalidateDispComp();
				}
			}
}
