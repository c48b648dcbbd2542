using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics ;
using System.Collections;
using ArbDriverDef;

namespace DisplayComponent
{
	public partial class ArbDisplayWfm : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Records the cursor range of the current waveform on the undo stack before an edit
		/// changes it, so the snapshot must be taken before any sample is written.
		/// </summary>
		public void PushDataToStack()
		{
			long lStartPoint = 0;	// To store starting point of highlighted area
			long lEndPoint = 0;		// To store end point of highlighted area
			bool bOut = false;	
		
			EditWaveform objWfmEdited = new EditWaveform();

			// Being the undo functionality
			// Get the start and end sample numbers and temp
			GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);
			
			// Store the edition information in waveform structure
			objWfmEdited = new EditWaveform(1, 1);
			// The snapshot covers the inclusive range from start to end, so a range of 10 to 19
			// stores 10 samples of data and of each marker.
			objWfmEdited.m_nStart = lStartPoint;
			objWfmEdited.m_nEnd = lEndPoint;
			objWfmEdited.m_nOperationType = ( int ) EditOperation.ePatGen;
			objWfmEdited.m_aWfmData = GetEditedData(lStartPoint, lEndPoint ,m_nCurrentWfmIndex);
			
			objWfmEdited.m_aMkr1Data = GetEditedMkr1Data(lStartPoint, lEndPoint ,m_nCurrentWfmIndex);
			objWfmEdited.m_aMkr2Data = GetEditedMkr2Data(lStartPoint, lEndPoint ,m_nCurrentWfmIndex);
				
			// The view limits are stored with the snapshot so that undo can restore the zoom that
			// was on screen when the edit was made.
			objWfmEdited.m_nEditXMax = m_objWfmData[m_nCurrentWfmIndex].xMax;
			objWfmEdited.m_nEditXMin = m_objWfmData[m_nCurrentWfmIndex].xMin;

			// Store the waveform id to undo and redo correctly for multiple waveforms
			objWfmEdited.m_nWfmID = m_nCurrentWfmIndex;

			SetCursorPosinStack (ref objWfmEdited, bOut, lStartPoint, lEndPoint) ;

			// A new edit makes any redone history invalid, so the redo stack is emptied after the
			// push and the redo button is switched off.
			FireEnableUndoEvent(true);
			m_objUndoStack.Push(objWfmEdited);
			if (m_objRedoStack.Count > 0)		// If Redo Stack is not Empty
			{
				while (m_objRedoStack.Count > 0)
				{
					// Clear the Redo stack 
					m_objRedoStack.Pop();
				}
				FireEnableRedoEvent(false);  //  Clear the redo buttons	
			}
			// With no zoom history the view is reset to the full waveform. When zoomed, xMax is
			// only clamped so it never points past the last sample.
			if (m_objZoomPosStack.Count == 0)
			{
				m_objWfmData[m_nCurrentWfmIndex].xMax = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
			}
			else
			{
				if (m_objWfmData[m_nCurrentWfmIndex].xMax > m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1)
				{
					m_objWfmData[m_nCurrentWfmIndex].xMax = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
				}
			}
		}//PushDataToStack
		/// <summary>
		/// Same as PushDataToStack, but the snapshot always covers the whole current waveform from
		/// sample 0 to the last sample, whatever the cursors show.
		/// </summary>
		public void PushDataToStack_Norm()
		{


			// The flag is passed only to fill the cursor fields of the stack entry. The range
			// itself ignores the cursors.
			bool bOut = false;	// Not used just used to get the marker cursor position  
		
			EditWaveform objWfmEdited = new EditWaveform();

			// Any failure while building the snapshot is swallowed, so the caller goes on with no
			// undo entry pushed.
			try{
				objWfmEdited = new EditWaveform(1, 1);

				objWfmEdited.m_nStart = 0 ;
				objWfmEdited.m_nEnd = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
				objWfmEdited.m_nOperationType = (int) EditOperation.ePatGen;
				objWfmEdited.m_aWfmData = GetEditedData(0, objWfmEdited.m_nEnd ,m_nCurrentWfmIndex);
				objWfmEdited.m_aMkr1Data = GetEditedMkr1Data(0, objWfmEdited.m_nEnd , m_nCurrentWfmIndex);
				objWfmEdited.m_aMkr2Data = GetEditedMkr2Data(0, objWfmEdited.m_nEnd , m_nCurrentWfmIndex);
				
				objWfmEdited.m_nEditXMax = m_objWfmData[m_nCurrentWfmIndex].xMax;
				objWfmEdited.m_nEditXMin = m_objWfmData[m_nCurrentWfmIndex].xMin;

				// Store the waveform id
				objWfmEdited.m_nWfmID = m_nCurrentWfmIndex;

				SetCursorPosinStack (ref objWfmEdited, bOut, 0, objWfmEdited.m_nEnd) ;

				FireEnableUndoEvent(true);
				m_objUndoStack.Push(objWfmEdited);
				if (m_objRedoStack.Count > 0)		// If Redo Stack is not Empty
				{
					while (m_objRedoStack.Count > 0)
					{
						// Clear the Redo stack 
						m_objRedoStack.Pop();
					}
					FireEnableRedoEvent(false);  //  Clear the redo buttons
		
				}
				if (m_objZoomPosStack.Count == 0)
				{
					m_objWfmData[m_nCurrentWfmIndex].xMax = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
				}
				else
				{
					if (m_objWfmData[m_nCurrentWfmIndex].xMax > m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1)
					{
						m_objWfmData[m_nCurrentWfmIndex].xMax = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
					}
				}


			}
			catch
			{
						


			}
		}//PushDataToStack_Norm


		#region Paint Function for Marker State - Code

		/// <summary>
		/// This function draws the marker in range 0 to 1
		/// </summary>
		/// <param name="e"></param>
		private void DrawMarker(PaintEventArgs e)
		{
			try
			{
				// Draws both marker tracks for the visible range xMin..xMax. Each marker is drawn
				// as 0 or 1 inside its own quarter-height band.
				long i, nLen, nArraySize;
				float nXMove, nXPos, nY1Pos, nY2Pos, nPrevX, nPrevY1, nPrevY2;
				int nCurrentY1, nCurrentY2, nPrevY1Value, nPrevY2Value;
				

				// store the local variables from the Top, Height and width of the picture box
				float nTop = m_MarkerPicCtrl.Top ;
				float nWidth = m_MarkerPicCtrl.Width;

				// With a box 80 pixels high, one level step is 20 pixels. The marker 1 baseline is
				// 30 pixels down, so high is drawn at 10. The marker 2 baseline is 70 pixels down,
				// so high is at 50.
				float nLoc = (m_MarkerPicCtrl.Height/4);			// Height of one marker level
				float nDispMkr2Loc = nTop + ( ( 7 * m_MarkerPicCtrl.Height ) / 8 );		// Level of marker 2
				float nDispMkr1Loc = nTop + ( ( 3 * m_MarkerPicCtrl.Height ) / 8 ) ;		// Level of marker 1

				// Find marker start and end position
				nLen = m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin;
				// If the waveform file is not properly downloaded then the length will be zero - Avoid DivideByZero exception
				if (nLen <= 0)
				{
					return;
				}
				// Local variable - Calculte the array size
				nArraySize = (long) (nLen/nWidth);
				
				// Define two pens to draw the markers
				System.Drawing.Pen ppn1 = new System.Drawing.Pen(m_nMarker1Color, 1);
				System.Drawing.Pen ppn2 = new System.Drawing.Pen(m_nMarker2Color, 1);
				// Local variable - To store the position
				nXPos = 0f;
				
				// The top is subtracted because the Graphics object paints in the picture box's
				// own coordinates, while the levels were computed from its position in the parent.
				nY1Pos = nDispMkr1Loc - (nLoc) * m_objWfmData[m_nCurrentWfmIndex].mrkr1[m_objWfmData[m_nCurrentWfmIndex].xMin] - (nTop);
				nY2Pos = nDispMkr2Loc - (nLoc) * m_objWfmData[m_nCurrentWfmIndex].mrkr2[m_objWfmData[m_nCurrentWfmIndex].xMin] - (nTop);

				// If the only two sample numbers are there then draw just a line
				if (nLen == 0 )
				{
					e.Graphics.DrawLine(ppn1, (float)0, nY1Pos, nWidth, nY1Pos);
					e.Graphics.DrawLine(ppn2, (float)0, nY2Pos, nWidth, nY2Pos);
					return;
				}
				// Local variable - to draw the state machine
				nXMove = nWidth/nLen;

				// if the wave form sample is more than the picture box width then draw a state machine
				if(nArraySize > 1 )
				{
					nPrevX = 0;
				
					// Get the value and draw a line at the start position
					nPrevY1Value = GetMarkerState(m_objWfmData[m_nCurrentWfmIndex].mrkr1, m_objWfmData[m_nCurrentWfmIndex].xMin+1, nArraySize);
					// For a mixed first block there is no earlier level to go by, so the first
					// visible sample is used instead.
					if(nPrevY1Value == 2) // DNC- Don't care
					{
						nPrevY1Value = m_objWfmData[m_nCurrentWfmIndex].mrkr1[m_objWfmData[m_nCurrentWfmIndex].xMin];
					}
					nPrevY2Value = GetMarkerState(m_objWfmData[m_nCurrentWfmIndex].mrkr2, m_objWfmData[m_nCurrentWfmIndex].xMin+1, nArraySize);
					if(nPrevY2Value == 2) // DNC- Don't care
					{
						nPrevY2Value = m_objWfmData[m_nCurrentWfmIndex].mrkr2[m_objWfmData[m_nCurrentWfmIndex].xMin];
					}

					nPrevY1 = nDispMkr1Loc - ( nLoc * nPrevY1Value ) - nTop;
					nPrevY2 = nDispMkr2Loc - ( nLoc * nPrevY2Value ) - nTop;
					// Draw rest of the waveform
					for(i = ( m_objWfmData[m_nCurrentWfmIndex].xMin + nArraySize ) ; i <= m_objWfmData[m_nCurrentWfmIndex].xMax ; i += nArraySize )
					{
						// Go to the next X position
						nXPos = (i - m_objWfmData[m_nCurrentWfmIndex].xMin) * nXMove;
						e.Graphics.DrawLine(ppn1, nPrevX , nPrevY1, nXPos, nPrevY1);
						e.Graphics.DrawLine(ppn2, nPrevX , nPrevY2, nXPos, nPrevY2);

						nCurrentY1 = GetMarkerState(m_objWfmData[m_nCurrentWfmIndex].mrkr1, i, nArraySize);
						// State 3 means the next block would end past xMax. Drawing stops there,
						// so the final partial block is not drawn.
						if (nCurrentY1 == 3)
						{
							break;
						}

						if(nCurrentY1 == 2) // DNC- Don't care
						{
							// A mixed block is drawn as the opposite of the previous level, so
							// that activity inside one pixel still shows up as a transition on
							// screen.
							nCurrentY1 = 1 - nPrevY1Value;
						}
						nCurrentY2 = GetMarkerState(m_objWfmData[m_nCurrentWfmIndex].mrkr2, i, nArraySize);
						if(nCurrentY2 == 2) // DNC- Don't care
						{
							nCurrentY2 = 1 - nPrevY2Value;
						}
						// Assign the charted locations to start positions
						nY1Pos = nDispMkr1Loc - ( nLoc * nCurrentY1 ) - nTop;
						nY2Pos = nDispMkr2Loc - ( nLoc * nCurrentY2 ) - nTop;

						e.Graphics.DrawLine(ppn1, nXPos , nPrevY1 , nXPos , nY1Pos );
						e.Graphics.DrawLine(ppn2, nXPos , nPrevY2 , nXPos , nY2Pos  );
						
						nPrevY1Value = nCurrentY1;
						nPrevY2Value = nCurrentY2;
						nPrevX = nXPos;
						nPrevY1 = nY1Pos;
						nPrevY2 = nY2Pos;

					}//for(i = ( lXMin + lArraySize ) ; i <= lXMax ; i += lArraySize )
				}
				else if(nArraySize == 1 )
				{

					nPrevX = 0;
					nXPos = nXMove;
					nY1Pos = nDispMkr1Loc - ( nLoc) * m_objWfmData[m_nCurrentWfmIndex].mrkr1[m_objWfmData[m_nCurrentWfmIndex].xMin] - nTop;
					nY2Pos = nDispMkr2Loc - ( nLoc) * m_objWfmData[m_nCurrentWfmIndex].mrkr2[m_objWfmData[m_nCurrentWfmIndex].xMin] - nTop;
					e.Graphics.DrawLine(ppn1, nPrevX, nY1Pos, nXPos, nY1Pos); // Draw line for the starting position
					e.Graphics.DrawLine(ppn2, nPrevX, nY2Pos, nXPos, nY2Pos); // Draw line for the starting position


					for( i = m_objWfmData[m_nCurrentWfmIndex].xMin + 1 ; i <= m_objWfmData[m_nCurrentWfmIndex].xMax ; i ++ )
					{
						nPrevX = nXPos;
						nPrevY1 = nY1Pos;
						nPrevY2 = nY2Pos;
						
						nY1Pos = nDispMkr1Loc - ( nLoc ) * m_objWfmData[m_nCurrentWfmIndex].mrkr1[ i ] - nTop;
						nY2Pos = nDispMkr2Loc - ( nLoc ) * m_objWfmData[m_nCurrentWfmIndex].mrkr2[ i ] - nTop;
						// Draw the transition between previous and current level
						e.Graphics.DrawLine(ppn1, nXPos, nPrevY1,nXPos , nY1Pos );  // Transition Line
						e.Graphics.DrawLine(ppn2, nXPos, nPrevY2,nXPos , nY2Pos );  // Transition Line
						// Go to the next X position
						nXPos += nXMove;
						e.Graphics.DrawLine(ppn1, nPrevX, nY1Pos, nXPos, nY1Pos); // between the pulses
						e.Graphics.DrawLine(ppn2, nPrevX, nY2Pos, nXPos, nY2Pos); // between the pulses
					}//for( i = lXMin + 1 ; i <= lXMax ; i ++ )
				}

				else
				{
					nPrevX = 0;
					nPrevY1 = nDispMkr1Loc - ( nLoc ) * m_objWfmData[m_nCurrentWfmIndex].mrkr1[m_objWfmData[m_nCurrentWfmIndex].xMin] - nTop;
					nPrevY2 = nDispMkr2Loc - ( nLoc ) * m_objWfmData[m_nCurrentWfmIndex].mrkr2[m_objWfmData[m_nCurrentWfmIndex].xMin] - nTop;
				
					// Draw the previous to current sample
					for( i = m_objWfmData[m_nCurrentWfmIndex].xMin + 1 ; i <= m_objWfmData[m_nCurrentWfmIndex].xMax ; i ++ )
					{
						// Go to the next X position
						nXPos = (i - m_objWfmData[m_nCurrentWfmIndex].xMin) * nXMove ;
						e.Graphics.DrawLine(ppn1, nPrevX, nPrevY1, nXPos, nPrevY1);
						e.Graphics.DrawLine(ppn2, nPrevX, nPrevY2, nXPos, nPrevY2);

						nY1Pos = nDispMkr1Loc - ( nLoc ) * m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] - nTop;
						nY2Pos = nDispMkr2Loc - ( nLoc ) * m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] - nTop;

						// Draw the transition lines
						e.Graphics.DrawLine(ppn1, nXPos, nPrevY1, nXPos, nY1Pos);
						e.Graphics.DrawLine(ppn2, nXPos, nPrevY2, nXPos, nY2Pos);

						nPrevX = nXPos;
						nPrevY1 = nY1Pos;
						nPrevY2 = nY2Pos;
					}//for( i = lXMin + 1 ; i <= lXMax ; i ++ )
				}
				// The pens are disposed only on the normal path. An exception caught below leaves
				// them to the finalizer.
				ppn1.Dispose();
				ppn2.Dispose();
			}//Try
			catch
			{
				System.Diagnostics.Trace.WriteLine("exception in drawmarker fn") ;
			}

		}//ArbDispWfm.DrawMarker


		/// <summary>
		/// This function returns the Marker State
		/// </summary>
		/// <param name="mrkr">Pointer to the Data array</param>
		/// <param name="startPos">Index from where to start the lookup in the Data array</param>
		/// <param name="nLen">Number of samples in a display box</param>
		/// <returns></returns>
		private int GetMarkerState(int[] mrkr, long startPos, long nLen)
		{
			// Reduces the block mrkr[startPos .. startPos+nLen-1] to one state. It returns the
			// common value if all compared samples agree, 2 if any differs, and 3 if the block end
			// passes xMax.
			int nState = 2;		// Don't care

			try
			{
				// nLen is reused here as the index of the last sample in the block. With startPos
				// 100 and a block of 10, it becomes 109.
				nLen = startPos + nLen - 1;
				if(nLen > m_objWfmData[m_nCurrentWfmIndex].xMax)
				{
					nState = 3;		// End of the waveform
					return nState;
				}
				// Take the waveform value at the last position
				nState = mrkr[nLen];
				// The walk goes backward from the last sample and stops when it reaches startPos.
				if(nLen> 1 )
				{
					nLen --;
				}
				// Get the waveform value at every position
				while( nLen != startPos  )
				{
					// If the value does not match with any value then Don't care
					if (nState != mrkr[nLen])
					{
						nState = 2;
					}

					nLen --;

					// If length is  -1, AV : break to avoid the stackOverflow
					if(nLen< 0)
						break;
				}//while(nLen != startPos )
				// If the data is 1 keep it high
				if (nState == 1)
				{
					nState = 1;
				}
				// If the data is 0 keep it low
				else if(nState == 0)
				{
					nState = 0;
				}
			}
			catch
			{

			}
			return nState;
		}//GetMarkerState
		/// <summary>
		/// This function redraws  the X position markers
		/// </summary>
		/// <param name="nMkr">Marker number </param>
		/// <param name="lPosX">X position</param>
		private void RedrawMarker(int nMkr,long lPosX,int iLevel)
		{
			// Repaints a single sample of a marker track straight onto the control, outside the
			// Paint cycle, so the drawing is lost on the next full repaint.
			float nXMove;
			float nXPos;
			float nXNextPos;
			float nOffSet;
			float nTop;
			float nHeight;
			int nPrevLevel;
			int nNextLevel;

			// Define a graphics instance to paint on picture box
			Graphics objGraphics = m_MarkerPicCtrl.CreateGraphics();

			// Define a pen
			System.Drawing.Pen pPen = new System.Drawing.Pen(System.Drawing.Color.LightGreen,1);

			// Calculate the XMove
			nXMove = ( (float) m_MarkerPicCtrl.Width ) / Math.Max( 1L, m_objWfmData[m_nCurrentWfmIndex].xMax - m_objWfmData[m_nCurrentWfmIndex].xMin );

			// Calculate X position
			nXPos = ( lPosX - m_objWfmData[m_nCurrentWfmIndex].xMin ) * nXMove ;
			// Next X
			nXNextPos = nXPos + nXMove;

			// Calculate top position
			nTop = m_MarkerPicCtrl.Top + ( nMkr * 4 + 3 ) * (m_MarkerPicCtrl.Height ) / 8;

			// calculate height
			nHeight = m_MarkerPicCtrl.Height / 4;
								
			// Get the value at X position
			if (lPosX > m_objWfmData[m_nCurrentWfmIndex].xMin)
			{
				// The neighbour levels are read from the marker chosen by m_nMkrSelected, not from
				// nMkr, so the two are expected to name the same marker.
				nPrevLevel = ( m_nMkrSelected == 0 )?(m_objWfmData[m_nCurrentWfmIndex].mrkr1[lPosX - 1]):(m_objWfmData[m_nCurrentWfmIndex].mrkr2[lPosX - 1]);
			}
			else
			{
				// The first visible sample has no left neighbour, so low is assumed.
				nPrevLevel = 0;
			}
			if (lPosX < m_objWfmData[m_nCurrentWfmIndex].xMax)
			{
				nNextLevel = ( m_nMkrSelected == 0 )?(m_objWfmData[m_nCurrentWfmIndex].mrkr1[lPosX + 1]):(m_objWfmData[m_nCurrentWfmIndex].mrkr2[lPosX + 1]);
			}
			else
			{
				nNextLevel = 0;
			}
			// Check for boundary condition and Avoid first sample
			if (   ( lPosX > m_objWfmData[m_nCurrentWfmIndex].xMin )
				&& (iLevel == nPrevLevel )  ) // Check whether we are high or low
			{
				// Go and round off the earlier level
				objGraphics.DrawLine(pPen, nXPos , nTop, nXPos ,(nTop - nHeight) );

			}
			// This draws the line at the opposite level first, and the line at iLevel is drawn
			// over it further down.
			nOffSet = nTop - ( (1-iLevel) * nHeight );
            objGraphics.DrawLine(pPen, nXPos , nOffSet, nXPos + nXMove ,nOffSet); 
					
			// Avoid last sample
			if(   ( lPosX < m_objWfmData[m_nCurrentWfmIndex].xMax ) 
				&& ( iLevel == nNextLevel  ))
			{
				objGraphics.DrawLine(pPen, nXNextPos , nTop , nXNextPos , (nTop - nHeight) );  // Transition Line
			}
						
			if((lPosX > m_objWfmData[m_nCurrentWfmIndex].xMin ) && ( iLevel != nPrevLevel  ))
			{
				// Draw the vertical transition line
				objGraphics.DrawLine(pPen, nXPos , nTop , nXPos , (nTop - nHeight) );  // Transition Line
			}

			/*  Draw the vertical track, transition line and otherline */
			// reset the offest value		
			nOffSet = nTop - ( iLevel * nHeight );

			objGraphics.DrawLine(pPen, nXPos , nOffSet, nXPos + nXMove ,nOffSet); 
								
			// Avoid last sample
			if(   ( lPosX < m_objWfmData[m_nCurrentWfmIndex].xMax ) 
				&& ( iLevel != nNextLevel  ))
			{
				objGraphics.DrawLine(pPen, nXNextPos , nTop , nXNextPos , (nTop - nHeight) );  // Transition Line
			}
			pPen.Dispose();
			objGraphics.Dispose();
		}//ArbDispWfm.RedrawMarker

		#endregion Paint Function for Marker State - Code

		#region Pattern Generation Functions
		/// <summary>
		/// This function gets the edited marker data based upon start and end sample numbers
		/// </summary>
		/// <param name="p_nStartPoint">Start sample number</param>
		/// <param name="p_nEndPoint">End sample number</param>
		/// <param name="p_nWfmIndex">Waveform Id</param>
		/// <returns></returns>
		private int[] GetEditedMkr1Data(long p_nStartPoint, long p_nEndPoint,int p_nWfmIndex)
		{
			// Local variable to get the array size
			int nArraySize = (int) ( p_nEndPoint - p_nStartPoint + 1);
			int[] anEditedWfm = null;
			if (nArraySize == 0)
			{
				Trace.WriteLine("Marker1 data btw the cursors is zero because of edit operation "); 
				return anEditedWfm;
			}
			// Create memory for the integer array
			anEditedWfm = new int[nArraySize];
			// Copy the data based on start and end sample numbers to new array
			Array.Copy(m_objWfmData[p_nWfmIndex].mrkr1, (int) p_nStartPoint, 
				anEditedWfm,0 , nArraySize);
			
			return anEditedWfm;
		}//int[] PatternGen.GetEditedMkr1Data
		/// <summary>
		/// This function gets the edited marker data based upon start and end sample numbers
		/// </summary>
		/// <param name="p_nStartPoint">Start sample number</param>
		/// <param name="p_nEndPoint">End sample number</param>
		/// <param name="p_nWfmIndex">Waveform Id</param>
		/// <returns></returns>
		private int[] GetEditedMkr2Data(long p_nStartPoint, long p_nEndPoint,int p_nWfmIndex)
		{
			// Local variable to get the array size
			int nArraySize = (int) ( p_nEndPoint - p_nStartPoint + 1);
			int[] anEditedWfm = null;
			if (nArraySize == 0)
			{
				Trace.WriteLine("Marker2 data btw the cursors is zero because of edit operations "); 

				return anEditedWfm;
			}
			// Create memory for the integer array
			anEditedWfm = new int[nArraySize];
			// Copy the data based on start and end sample numbers to new array
			Array.Copy(m_objWfmData[p_nWfmIndex].mrkr2, (int) p_nStartPoint, 
				anEditedWfm,0 , nArraySize);
			
			return anEditedWfm;
		}//int[] PatternGen.GetEditedMkr2Data
		#endregion Pattern Generation Functions

		#region Marker Menu - Fires
		/// <summary>
		/// This function will generate the random patter based upon the user selected date
		/// It uses the random function to get the random number between 0 and 1
		/// and stores in Marker array
		/// </summary>
		private void RndPatMenuItem_Click(object sender, System.EventArgs e) 
		{
			System.Random nRndObj = new Random();
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);

				PushDataToStack(lStartPoint , lEndPoint , bOut);

				if(0 == m_nMkrSelected)
				{
					for (int i = (int)lStartPoint; i <= lEndPoint; i++)
					{
						// Next(0,2) returns only 0 or 1, because the upper bound is excluded.
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] = nRndObj.Next(0,2);
					}
				}
				else
				{
					for (int i = (int) lStartPoint; i <= lEndPoint; i++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] = nRndObj.Next(0,2);
					}
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine(" Exception in random pattern - Markers");
			}
		}//private void RndPatMenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		///  This function will generate the pattern in this format
		///  ex.       Index        0 1 0 1 0 1 0 1 0 1
		///  
		/// </summary>
		private void ZeroOnePatMenuItem_Click(object sender, System.EventArgs e) 
		{
			int nVal = 1;
			bool bOut=false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);
				
				PushDataToStack(lStartPoint , lEndPoint , bOut);
				if(0 == m_nMkrSelected)
				{
					for (int i = (int)lStartPoint; i <= lEndPoint; i ++)
					{
						nVal = 1 - nVal;
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] = nVal;
					}
				}
				else
				{
					for (int i = (int)lStartPoint; i <= lEndPoint; i ++)
					{
						nVal = 1-  nVal;
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] = nVal;
					}
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine(" Exception in zero one pattern - Markers");
			}
		}// private void ZeroOnePatMenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function will clear the selected marker over the whole waveform
		/// and stores undo information for all the waveforms 
		/// </summary>
		private void ClearPatMenuItem_Click(object sender, System.EventArgs e) 
		{
			// Clears the selected marker over the whole current waveform. It pushes one
			// full-length undo entry per waveform, so a single clear adds m_nWfmCount entries to
			// the stack.
			EditWaveform objWfmEdited = new EditWaveform();
			objWfmEdited.m_aWfmData = null;
	
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);

				/* Store the undo information for all the Waveforms */
				for( int n = 0; n < m_nWfmCount; n ++)
				{
					objWfmEdited = new EditWaveform(1, 1);
					objWfmEdited.m_aWfmData = null;
					objWfmEdited.m_nStart = 0 ;
					// The range of every entry is taken from the length of the current waveform,
					// even for entry n, so the waveforms are expected to have equal length.
					objWfmEdited.m_nEnd = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1;
					objWfmEdited.m_nOperationType = (int) EditOperation.ePatGen;
					objWfmEdited.m_aWfmData = GetEditedData(0, m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1, n) ;
					objWfmEdited.m_aMkr1Data = GetEditedMkr1Data(0, m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1, n );
					objWfmEdited.m_aMkr2Data = GetEditedMkr2Data(0, m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0)-1, n );
					objWfmEdited.m_nEditXMax = m_objWfmData[n].xMax;
					objWfmEdited.m_nEditXMin = m_objWfmData[n].xMin;

					// Update the waveform id
					objWfmEdited.m_nWfmID = n;

					SetCursorPosinStack (ref objWfmEdited, bOut, lStartPoint, lEndPoint) ;

					FireEnableUndoEvent(true);
					m_objUndoStack.Push(objWfmEdited);
					if (m_objRedoStack.Count > 0)		// If Redo Stack is not Empty
					{
						while (m_objRedoStack.Count > 0)
						{
							// Clear the Redo stack
							m_objRedoStack.Pop();
						}
						FireEnableRedoEvent(false);  //  Clear the redo buttons
					}
					// Check with zoom out functionality and change the size accordingly
					if (m_objZoomPosStack.Count == 0)
					{
						m_objWfmData[n].xMax = m_objWfmData[n].Data.GetLength(0)-1;
					}
					else
					{
						if (m_objWfmData[n].xMax > m_objWfmData[n].Data.GetLength(0)-1)
						{
							m_objWfmData[n].xMax = m_objWfmData[n].Data.GetLength(0)-1;
						}
					}
				}
				// Clear the marker data of the whole waveform
				if(0 == m_nMkrSelected)
				{
					// Only the current waveform's marker is cleared. The other waveforms only get
					// undo entries.
					for (int i = 0; i <= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] = 0;
					}
				}
				else
				{
					for (int i = 0; i <= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - 1; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] = 0;
					}
				}
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine(" Exception in clear pattern - Markers");
			}
		}// private void ClearPatMenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function is used for invert functionality
		///  Eg:    if the data between the defined range is 1 0 0 1 1 0 0
		///  so after invert the data becomes
		///           0 1 1 0 0 1 1
		/// </summary>
		private void InvertPatMenuItem_Click(object sender, System.EventArgs e) 
		{
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);
				
				PushDataToStack(lStartPoint , lEndPoint , bOut);
				// Invert the marker data between two cursors
				if(0 == m_nMkrSelected)
				{
					for (int i = (int)lStartPoint; i <= lEndPoint; i ++)
					{
						// Markers hold 0 or 1, so 1 - x swaps them.
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] = 1 - m_objWfmData[m_nCurrentWfmIndex].mrkr1[i];
					}
				}
				else
				{
					for (int i = (int) lStartPoint; i <= lEndPoint; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] = 1 - m_objWfmData[m_nCurrentWfmIndex].mrkr2[i];
					}
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine(" Exception in invert pattern - Markers");
			}
		}//private void InvertPatMenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function will free hand the data between the cursors for only if one
		/// waveform is available
		/// </summary>
		private void FhndmenuItem_Click(object sender, System.EventArgs e) 
		{
			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}

				// This only arms freehand mode. The samples are edited by mouse handling while
				// m_bEdit is set, and a right click ends it, as the tooltip says.
				m_objFHEMkr.m_bEdit = true;
				ButtontoolTip.SetToolTip(m_MarkerPicCtrl, "right click to end");

				// Redraw the cursors
				InvalidateDispComp();
				if(0 == m_nMkrSelected)
				{
					HighlightMarker(m_nMkrSelected, m_objMkr1Rect);
				}
				else
				{
					HighlightMarker(m_nMkrSelected,m_objMkr2Rect);
				}

				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine("Exception in Freehand - markers");
			}
		}//private void FhndmenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function will shift the waveform between the cursors towards 
		/// right by one sample.
		/// Soo the last element  of the array  will not  be at the same
		/// level as before. AS we are shifting the waveform content to the
		/// next sample, then we have to fill some value at the first sample.
		/// value will be "0" always
		/// </summary>
		private void ShiftRmenuItem_Click(object sender, System.EventArgs e)
		{
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);

				PushDataToStack(lStartPoint , lEndPoint , bOut);

				// Array.Copy handles an overlapping source and target within the same array
				// correctly. A range 5..8 holding a b c d becomes 0 a b c after the shift.
				int iMoveCount = (int) (lEndPoint - lStartPoint + 1 );
				// Shift the marker contents to marker array
				if(0 == m_nMkrSelected)
				{
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1, (int)lStartPoint, m_objWfmData[m_nCurrentWfmIndex].mrkr1, 
						(int)lStartPoint + 1, iMoveCount - 1);
					// Fill the start location with zro
					m_objWfmData[m_nCurrentWfmIndex].mrkr1[(int) lStartPoint] = 0 ;
				}
				else
				{
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2, (int)lStartPoint, m_objWfmData[m_nCurrentWfmIndex].mrkr2, 
						(int)lStartPoint + 1, iMoveCount - 1);
					// Fill the start location with zro
					m_objWfmData[m_nCurrentWfmIndex].mrkr2[(int) lStartPoint] = 0;
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine("Exception in shift right- markers");
			}
		}//private void ShiftRmenuItem_Click(object sender, System.EventArgs e)

		/// <summary>
		/// This function will shift the waveform between the cursors towards 
		/// Left by one sample.
		/// Soo the last element  of the array  will not  be at the same
		/// level as before. AS we are shifting the waveform content to the
		/// previous sample, then we have to fill some value at the last sample.
		/// value will be "0" always
		/// </summary>
		private void ShiftLmenuItem_Click(object sender, System.EventArgs e) 
		{
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);
				
				PushDataToStack(lStartPoint , lEndPoint , bOut);

				// A range 5..8 holding a b c d becomes b c d 0 after the shift.
				int iMoveCount = (int) (lEndPoint - lStartPoint + 1);
				// Shift the marker contents to marker array
				if(0 == m_nMkrSelected)
				{
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1, (int)lStartPoint + 1, 
						m_objWfmData[m_nCurrentWfmIndex].mrkr1, (int)lStartPoint , iMoveCount - 1);
					// Fill the end location with zro
					m_objWfmData[m_nCurrentWfmIndex].mrkr1[lEndPoint] = 0;
				}
				else
				{
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2, (int)lStartPoint + 1, 
						m_objWfmData[m_nCurrentWfmIndex].mrkr2, (int)lStartPoint , iMoveCount - 1);
					m_objWfmData[m_nCurrentWfmIndex].mrkr2[lEndPoint] = 0;
				}
				// Redraw the waveform
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine("Exception in shift left pattern - markers");
			}
		}//private void ShiftLmenuItem_Click(object sender, System.EventArgs e)

		/// <summary>
		/// This function will be rotate the waveform data between two cursor points
		/// Eg : if the waveform is like 
		///         1 0 0 1 0 1 1 1 0 0 1 1
		/// after this operation  The data will become 
		///         1 1 0 0 1 0 1 1 1 0 0 1
		/// 
		/// </summary>
		private void RotateRmenuItem_Click(object sender, System.EventArgs e) 
		{
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);

				PushDataToStack(lStartPoint , lEndPoint , bOut);

				int nLastElem;
				// The last element is saved before the copy overwrites it. A range 5..8 holding a
				// b c d becomes d a b c.
				int iMoveCount = (int) (lEndPoint - lStartPoint + 1);
				// Shift the marker contents to marker array
				if(0 == m_nMkrSelected)
				{
					// Get the last element
					nLastElem = m_objWfmData[m_nCurrentWfmIndex].mrkr1[(int) lEndPoint];
					// Move the array contents towards right by one step
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1, (int)lStartPoint, m_objWfmData[m_nCurrentWfmIndex].mrkr1, 
						(int)lStartPoint + 1, iMoveCount - 1);
					// Fill the last element at the first Poit
					m_objWfmData[m_nCurrentWfmIndex].mrkr1[ (int) lStartPoint ] = nLastElem;		
				}
				else
				{
					// Get the last element
					nLastElem = m_objWfmData[m_nCurrentWfmIndex].mrkr2[ (int) lEndPoint ];
					// Move the array contents towards right by one step
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2, (int)lStartPoint, m_objWfmData[m_nCurrentWfmIndex].mrkr2, 
						(int)lStartPoint + 1, iMoveCount - 1);
					// Fill the last element at the first Poit
					m_objWfmData[m_nCurrentWfmIndex].mrkr2[ (int) lStartPoint ] = nLastElem;		
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine("Exception in rotate right - markers");
			}
		}//private void RotateRmenuItem_Click(object sender, System.EventArgs e) 
		/// <summary>
		/// This function will be rotate the waveform data between two cursor points
		/// Eg : if the waveform is like 
		///         1 0 0 1 0 1 1 1 0 0 1 1
		/// after this operation  The data will become 
		///         0 0 1 0 1 1 1 0 0 1 1 1
		/// 
		/// </summary>
		private void RotateLmenuItem_Click(object sender, System.EventArgs e) 
		{
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);

				PushDataToStack(lStartPoint , lEndPoint , bOut);

				int lFirstElem;
				// The first element is saved before the copy overwrites it. A range 5..8 holding a
				// b c d becomes b c d a.
				int iMoveCount = (int) (lEndPoint - lStartPoint + 1);
				// Shift the marker contents to marker array
				if(0 == m_nMkrSelected)
				{
					// Get the First element
					lFirstElem = m_objWfmData[m_nCurrentWfmIndex].mrkr1[(int) lStartPoint];
					// Move the array contents towards left by one step
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1, (int)lStartPoint + 1, m_objWfmData[m_nCurrentWfmIndex].mrkr1, 
						(int)lStartPoint , iMoveCount - 1);
					// Fill the first element at the last Poit
					m_objWfmData[m_nCurrentWfmIndex].mrkr1[(int)lEndPoint] = lFirstElem;		
				}
				else
				{
					// Get the First element
					lFirstElem = m_objWfmData[m_nCurrentWfmIndex].mrkr2[lStartPoint];
					// Move the array contents towards left by one step
					Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2, (int)lStartPoint + 1, m_objWfmData[m_nCurrentWfmIndex].mrkr2, 
						(int)lStartPoint , iMoveCount - 1);
					// Fill the first element at the last Poit
					m_objWfmData[m_nCurrentWfmIndex].mrkr2[lEndPoint] = lFirstElem;		
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine("Exception in rotate right - markers");
			}
		}//private void RotateLmenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function will generate the waveform data between the cursors 
		/// based upon the pattern drawn on paint window (Test Pattern dialog box)
		/// </summary>
		private void SetPatternMenuItem_Click(object sender, System.EventArgs e) 
		{
			bool bOut = false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}
				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);

				PushDataToStack(lStartPoint , lEndPoint , bOut);
			
				int iMoveCount = (int) (lEndPoint - lStartPoint + 1);


				// The dialog opens with the currently selected marker checked. The user's choice
				// in the dialog then decides which marker is written.
				if (0 == m_nMkrSelected)
				{
					this.m_objPattern.radioButton_Mkr1.Checked = true;
				}
				else
				{
					this.m_objPattern.radioButton_Mkr2.Checked = true;
				}

				/* Repaint the cursors to refesh the screen before showing 
				 * the dialog */
				InvalidateDispComp();

				// Open the dialog box to enter the pattern
				this.m_objPattern.ShowDialog();
				// A null pattern after the dialog closes is taken as "nothing to apply".
				if (null == m_objPattern.m_aPattern)
				{
					return;
				}
				// Set the checked buttons  for the next iteration
				if(this.m_objPattern.radioButton_Mkr1.Checked == true)
				{
					m_nMkrSelected = 0;
				}
				else if(this.m_objPattern.radioButton_Mkr2.Checked == true)
				{
					m_nMkrSelected = 1;
				}

				// Shift the marker contents to marker array
				int iAryDimension = this.m_objPattern.m_aPattern.GetLength(0);
				// This gives the number of whole repeats of the pattern, and iDivNum gives the
				// samples left over. For 10 samples and a 4-sample pattern, 2 full copies are made
				// and then the first 2 pattern samples are written.
				int iOddNum = (int) ( iMoveCount / iAryDimension );
				// A zero-length pattern would throw here, and that is caught by the handler below.
				int iDivNum = (int) ( iMoveCount % iAryDimension );
				int nStart = (int) lStartPoint ;
				
				if(0 == m_nMkrSelected)
				{
					// entire division
					for (int x = 0 ; x < iOddNum ; x ++)
					{
						Array.Copy(this.m_objPattern.m_aPattern, 0, 
							m_objWfmData[m_nCurrentWfmIndex].mrkr1, nStart, 
							iAryDimension);
						nStart += iAryDimension;
					}
					/* partial division */
					if (iDivNum > 0)
					{
						for(int a = 0; a < iDivNum; a ++)
						{
							m_objWfmData[m_nCurrentWfmIndex].mrkr1[nStart + a ] = this.m_objPattern.m_aPattern[a];
						}
					}
				}//if(0 == m_nMkrSelected)
				else if(1 == m_nMkrSelected)
				{
					// entire division
					for (int x = 0 ; x < iOddNum ; x ++)
					{
						Array.Copy(this.m_objPattern.m_aPattern, 0, 
							m_objWfmData[m_nCurrentWfmIndex].mrkr2, nStart, 
							iAryDimension);
						nStart += iAryDimension;
					}
					/* partial division */
					if (iDivNum > 0)
					{
						for(int a = 0; a < iDivNum; a ++)
						{
							m_objWfmData[m_nCurrentWfmIndex].mrkr2[nStart + a ] = this.m_objPattern.m_aPattern[a];
						}
					}
				}//if(1 == m_nMkrSelected)
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine("Exception in set pattern");
			}
		}//private void SetPatternMenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function makes the waveform between the cursors to Logic High
		/// </summary>
		private void MakeHighMenuItem_Click(object sender, System.EventArgs e) 
		{
			// Same flow as the other edits. The range is snapshotted first and then every sample
			// between the cursors is set to 1.
			int nVal = 1;
			bool bOut=false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}

				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);
				
				PushDataToStack(lStartPoint , lEndPoint , bOut);
				// Set the marker data to High between the cursors
				if(0 == m_nMkrSelected)
				{
					for (int i = (int)lStartPoint; i <= lEndPoint; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] = nVal;
					}
				}
				else
				{
					for (int i = (int) lStartPoint; i <= lEndPoint; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] = nVal;
					}
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine(" Exception in MakeHigh - Markers");
			}
		}//private void MakeHighMenuItem_Click(object sender, System.EventArgs e) 

		/// <summary>
		/// This function makes the waveform between the cursors to Logic Low
		/// </summary>
		private void MakeLowMenuItem_Click(object sender, System.EventArgs e) 
		{
			// Same flow as MakeHigh, but every sample between the cursors is set to 0.
			int nVal = 0;
			bool bOut=false;
			long lStartPoint =0;
			long lEndPoint = 0;

			try
			{
				// If some data is there then proceed otherwise return
				if(0 >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
				{
					return;
				}

				// Get the start and end sample numbers and temp
				GetCursorPoint(ref lStartPoint, ref lEndPoint, ref bOut);
				
				PushDataToStack(lStartPoint , lEndPoint , bOut);

				// Set the marker data to Low between the cursors
				if(0 == m_nMkrSelected)
				{
					for (int i = (int)lStartPoint; i <= lEndPoint; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr1[i] = nVal;
					}
				}
				else
				{
					for (int i = (int) lStartPoint; i <= lEndPoint; i ++)
					{
						m_objWfmData[m_nCurrentWfmIndex].mrkr2[i] = nVal;
					}
				}
				// Redraw the cursors
				InvalidateDispComp();
				FireEditMkrEvent(true);
			}
			catch
			{
				Trace.WriteLine(" Exception in MakeLow - Markers");
			}
		}//private void MakeLowMenuItem_Click(object sender, System.EventArgs e) 
		#endregion Marker Menu - Fires
	}




}
