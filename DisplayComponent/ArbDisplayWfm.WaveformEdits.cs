/*
 * Edits the waveforms held by the arbitrary-waveform display panel in place: it mirrors, negates
 * or offsets a selection, replaces a selection with new samples and markers, rotates or zero-fills
 * a selection to the left or right, and adds point-draw points. The cursor-driven edits get an
 * inclusive range from GetCursorPoint and apply it to every loaded waveform (m_nWfmCount of them).
 * They save the prior samples as undo data, either as one EditWaveform per waveform on
 * m_objUndoStack or through PushDataToStack. They then recompute the axes or scroll sizes and
 * repaint through InvalidateDispComp. Shared state includes m_objWfmData (per-waveform samples,
 * markers and x/y view limits), m_nCurrentWfmIndex, the zoom stack whose emptiness is treated as
 * "not zoomed", and the undo and redo stacks that UnLoadWaveform filters and renumbers. Most
 * methods swallow exceptions, so a failure part way through a loop leaves the waveforms already
 * handled in their edited state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using ElmeVel;



namespace DisplayComponent
{	
	public partial class ArbDisplayWfm : System.Windows.Forms.Panel  
	{
        /// <summary>
        /// This function operates on the specified item in the waveform array,
        /// by performing the given opertion with the argumént.
        /// Parameter operation accepts mathematical operators( -,/ only) and 
        /// defined constants like ADD_TO, SUBTRACT, DIVIDE_BY
        /// Operator param must be a Double variable.
        /// </summary>
        private void ScalarMath(MathOperation p_nOpe , ref double[] p_aWfmData, double p_ndblParam, long p_nStart, long p_nStop)
        {
            // Only FUNC_SUB and FUNC_DIV change data; any other operation leaves the array
            // untouched. The range is inclusive at both ends, so start 2, stop 4 and param 0.5
            // with FUNC_SUB lower elements 2, 3 and 4 by 0.5 each. An index out of range is caught
            // silently, and elements already processed keep their new values.
            try
            {
                int i;
                switch (p_nOpe)
                {
                    case MathOperation.FUNC_SUB:

                        for (i = (int)p_nStart; i <= p_nStop; i++)
                        {
                            p_aWfmData[i] -= p_ndblParam;
                        }
                        break;

                    case MathOperation.FUNC_DIV:

                        for (i = (int)p_nStart; i <= p_nStop; i++)
                        {
                            p_aWfmData[i] /= p_ndblParam;
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scans the inclusive slice from p_nStartPos to p_nStartPos + p_nLength - 1, walking
        /// backwards, and writes its extremes to the ref outputs. When the slice runs past the
        /// array, both outputs are left exactly as the caller passed them.
        /// </summary>
        private void GetMinMax( double[] p_aWfmData, long p_nStartPos, long p_nLength, ref double p_nYMin, ref double p_nYMax )
        {
            try
            {
                // From here p_nLength holds the exclusive end index of the slice rather than its
                // length.
                p_nLength += p_nStartPos;

                if(( p_nLength - 1 ) >= p_aWfmData.GetLength(0))
                {
                    return;
                }

                // Both extremes are seeded from the last element of the slice, so a one-element
                // slice returns that element as both min and max.
                p_nYMax = p_aWfmData[ p_nLength - 1];
                p_nYMin = p_aWfmData[ p_nLength - 1];

                if( p_nLength > 1)
                {
                    p_nLength -= 1;
                    // Trace for start 2, length 3: the end becomes 5 and the seed is index 4, then
                    // the loop visits 3 and 2 and stops when the counter equals the start. Index 4
                    // is compared against itself, which changes nothing.
                    while( p_nLength != p_nStartPos )
                    {
                        p_nLength -= 1;
                
                        if( p_nYMax < p_aWfmData[ p_nLength] )
                        {
                            p_nYMax = p_aWfmData[ p_nLength];
                        }

                        if( p_nYMin > p_aWfmData[ p_nLength] )
                        {
                            p_nYMin = p_aWfmData[ p_nLength];
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies a zoom position into the view limits of every waveform, then either resets the
        /// vertical view (when not zoomed) or widens the Y axis to fit the zoom and resizes the
        /// vertical scroll bar.
        /// </summary>
        private void UpdateScrollValues(ZoomPositionInfo p_objZoomPos )
        {
            for (int i = 0; i < m_nWfmCount; i++)
            {
                m_objWfmData[i].xMax = p_objZoomPos.m_nXMaxPos;
                // The bound is tested against the current waveform's length, but xMax is clamped
                // to each waveform's own last index.
                if (m_objWfmData[i].xMax >= m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0))
                {
                    m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
                }

                //for undo of reset after zoom
                if (m_objZoomPosStack.Count == 0)
                {
                    // With no zoom entries left, every waveform shows its full width whatever the
                    // zoom position said.
                    m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
                }

                m_objWfmData[i].xMin = p_objZoomPos.m_nXMinPos;
                m_objWfmData[i].yMax = p_objZoomPos.m_nYMaxVolt;
                m_objWfmData[i].yMin = p_objZoomPos.m_nYMinVolt;
            }

            // Unzoomed: the scroll position returns to half the picture height and the Y axis is
            // recomputed from the data, so the axis widening below is skipped.
            if (m_objZoomPosStack.Count == 0)
            {
                m_nPrevScrollValue = m_WfmDisplayPicCtrl.Height / 2;
                SetYAxisParam();
                return;
            }

            // The axis is only ever widened here, never narrowed, so a zoom range inside the
            // current axis leaves the axis as it is.
            if (p_objZoomPos.m_nYMinVolt < m_objAutoAxis.m_objWfmYAxis1.m_nMinVal)
            {
                SetYAxisMinVal(p_objZoomPos.m_nYMinVolt);
            }

            if (p_objZoomPos.m_nYMaxVolt > m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
            {
                SetYAxisMaxVal(p_objZoomPos.m_nYMaxVolt);
            }

            SetScrollVDim();
        }
		/// <summary>
		/// Reverses the selected samples of every loaded waveform in place and pushes one undo
		/// entry per waveform that holds the samples as they were before the reversal.
		/// </summary>
		public void ArbWfmMirror()
		{
			bool bIsWhole = false;
			long nStartPos = 0, nEndPos = 0;
			EditWaveform objEditWfm;
            // EditWaveform is a value type, since a field of an unassigned local can be set only
            // on a struct. Each Push therefore stores its own copy of the entry.
            objEditWfm.m_aWfmData = null;

			// An empty current waveform makes this a no-op: there is no edit, no undo entry and no
			// repaint.
			if ( m_objWfmData[m_nCurrentWfmIndex].Data.GetLength( 0) <= 0 )
			{				
				return;
			}
			
			// Gets the inclusive selection and whether it covers the whole waveform. The same
			// range is then used for every waveform.
			GetCursorPoint( ref nStartPos , ref nEndPos , ref bIsWhole );

			for (int i = 0; i < m_nWfmCount; i++)
			{				
				objEditWfm = new EditWaveform(1, 1);
				objEditWfm.m_aWfmData = null;
			
				objEditWfm.m_nStart = nStartPos;
				objEditWfm.m_nEnd = nEndPos;			
				// GetMirrorData reverses the range inside the waveform and returns the pre-edit
				// slice, which becomes the entry's undo data.
				objEditWfm.m_aWfmData = GetMirrorData( nStartPos , nEndPos, i );
				objEditWfm.m_nOperationType =(int) EditOperation.EDIT_MIRROR;
				objEditWfm.m_nWfmID = i;
				objEditWfm.m_nEditXMax = m_objWfmData[i].xMax;
				objEditWfm.m_nEditXMin = m_objWfmData[i].xMin;

				SetCursorPosinStack( ref objEditWfm ,bIsWhole, nStartPos, nEndPos );
				FireEnableUndoEvent( true );
				m_objUndoStack.Push( objEditWfm );
			}
			// The cursors are revalidated after all waveforms have been edited, and only then is
			// the panel repainted.
			ValidateCursorPos();
			InvalidateDispComp();
		}
		/// <summary>
		/// Same flow as the mirror edit, but each slice is passed through GetInvertedData. That
		/// call negates the slice, or adds or subtracts Shift_Voltage when the UP or DOWN flag is
		/// set.
		/// </summary>
		public void ArbWfmInvert()
		{
			bool bIsWhole = false;
			long nStartPos = 0, nEndPos = 0;
			EditWaveform objEditWfm;
            objEditWfm.m_aWfmData = null;

			if ( m_objWfmData[m_nCurrentWfmIndex].Data.GetLength( 0) <= 0 )
			{				
				return;
			}
			
			GetCursorPoint( ref nStartPos , ref nEndPos , ref bIsWhole );

			for (int i = 0; i < m_nWfmCount; i++)
			{				
				objEditWfm = new EditWaveform(1, 1);
				objEditWfm.m_aWfmData = null;
			
				objEditWfm.m_nStart = nStartPos;
				objEditWfm.m_nEnd = nEndPos;			
				objEditWfm.m_aWfmData = GetInvertedData( nStartPos , nEndPos, i );
				objEditWfm.m_nOperationType =(int) EditOperation.EDIT_MIRROR;
				objEditWfm.m_nWfmID = i;
				objEditWfm.m_nEditXMax = m_objWfmData[i].xMax;
				objEditWfm.m_nEditXMin = m_objWfmData[i].xMin;

				SetCursorPosinStack( ref objEditWfm ,bIsWhole, nStartPos, nEndPos );
				FireEnableUndoEvent( true );
				m_objUndoStack.Push( objEditWfm );
			}
            //SAR 39696:Check Y-axis values and shift axis and then invalidate
            ShiftYAxisParam();
            ValidateCursorPos();
			InvalidateDispComp();
			// Both direction flags are cleared after each call, so the next call negates unless a
			// flag is set again beforehand.
			UP = false;
			DOWN = false;
		}
        
		
		/// <summary>
		/// Rewrites the inclusive range of one waveform in place and returns the slice as it was
		/// before the change, for use as undo data.
		/// </summary>
		private double[] GetInvertedData( long p_nStartPoint, long p_nStopPoint, int p_nWfmIndex)
		{
			// Inclusive count: start 10 and stop 13 give 4 samples.
			long nLength = (p_nStopPoint - p_nStartPoint) + 1;
			double[] aSelectedData = null;
			double[] aInvertedWfm = null;
            try
            {
                // A zero count occurs only when stop is one below start. In that case null is
                // returned and the waveform is untouched.
                if (nLength == 0)
                {
                    return aSelectedData;
                }

                aSelectedData = new double[nLength];
                aInvertedWfm = new double[nLength];

                //Copy the entire waveform with offset depending on point
                Array.Copy(m_objWfmData[p_nWfmIndex].Data, (int)p_nStartPoint, aInvertedWfm, 0, (int)nLength);

                for (int i = 0; i < nLength; i++)
                {
                    //depending on shift select a point to shift up or down
                    if (DOWN)
                    {
                        aInvertedWfm[i] = aInvertedWfm[i] + (-m_dbOffset_To_Shift);
                    }
                    else if (UP)
                    {
                        aInvertedWfm[i] = aInvertedWfm[i] + m_dbOffset_To_Shift;
                    }
                    else
                    {
                        // With neither flag set, each sample is negated, for example 0.3 becomes
                        // -0.3.
                        aInvertedWfm[i] = aInvertedWfm[i] * -1;
                    }
                }
                // The original slice is copied out before the new values are written back, which
                // is why the returned array holds the pre-edit samples.
                Array.Copy(m_objWfmData[p_nWfmIndex].Data, (int)p_nStartPoint, aSelectedData, 0, (int)nLength);
                Array.Copy(aInvertedWfm, 0, m_objWfmData[p_nWfmIndex].Data, (int)p_nStartPoint, (int)nLength);
			}
			catch
			{
			}
			return aSelectedData;
		}
		/// <summary>
		/// Reverses the inclusive range of one waveform in place and returns the pre-edit slice.
		/// For example, data [a,b,c,d,e] with range 2 to 4 becomes [a,b,e,d,c], and [c,d,e] is
		/// returned.
		/// </summary>
		private double[] GetMirrorData( long p_nStartPoint, long p_nStopPoint, int p_nWfmIndex)
		{
			long nLength = (p_nStopPoint - p_nStartPoint) + 1; 
			double[] aSelectedData = null;
			double[] aReversedWfm = null;
            try
            {
                if (nLength == 0)
                {
                    return aSelectedData;
                }

                aSelectedData = new double[nLength];
                aReversedWfm = new double[nLength];

                for (int i = 0; i < nLength; i++)
                {
                    // Reads backwards from the stop index. p_nStopPoint is a by-value parameter,
                    // so decrementing it affects only this loop.
                    aReversedWfm[i] = m_objWfmData[p_nWfmIndex].Data[p_nStopPoint];
                    p_nStopPoint--;
                }
                // The start index was never moved, so this still copies the untouched original
                // range before the reversed values overwrite it.
                Array.Copy(m_objWfmData[p_nWfmIndex].Data, (int)p_nStartPoint, aSelectedData, 0, (int)nLength);
                Array.Copy(aReversedWfm, 0, m_objWfmData[p_nWfmIndex].Data, (int)p_nStartPoint, (int)nLength);
            }
            catch
            {
            }
			return aSelectedData;
		}
		/// <summary>
		/// Replaces the cursor selection of every waveform with the given samples and markers. The
		/// waveform grows or shrinks by the difference between the replacement length and the
		/// selection length.
		/// </summary>
		public void ArbReplace(double[] p_nReplaceData, int[] p_objMarker1Data, int[] p_objMarker2Data)
		{
			bool bIsWhole = false;
			long nStartPos = 0, nEndPos = 0;
			EditWaveform objEditWfm;
            objEditWfm.m_aWfmData = null;
			

            long nLength = 0;


            if (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) <= 0)
            {				
				return;
			}
			
			GetCursorPoint( ref nStartPos , ref nEndPos , ref bIsWhole );

            try
            {
                for (int i = 0; i < m_nWfmCount; i++)
                {
                    objEditWfm = new EditWaveform(1, 1);
                    objEditWfm.m_aWfmData = null;

                    objEditWfm.m_nStart = nStartPos;
                    objEditWfm.m_nEnd = nEndPos;
                    objEditWfm.m_nCursor1Pos = nStartPos;
                    objEditWfm.m_nCursor2Pos = nEndPos;

                    // The results of these three calls for the current range are stored in the
                    // entry as its data, before the arrays are rebuilt below.
                    objEditWfm.m_aWfmData = GetEditedData(nStartPos, nEndPos, i);
                    objEditWfm.m_aMkr1Data = GetEditedMkr1Data(nStartPos, nEndPos, i);
                    objEditWfm.m_aMkr2Data = GetEditedMkr2Data(nStartPos, nEndPos, i);

                    objEditWfm.m_nOperationType = (int)EditOperation.EDIT_REPLACE_DATA;
                    objEditWfm.m_nWfmID = i;
                    objEditWfm.m_nEditXMax = m_objWfmData[i].xMax;
                    objEditWfm.m_nEditXMin = m_objWfmData[i].xMin;


                    // The replace-source range comes from the cursor positions held in
                    // m_objCopyWfm, not from the current selection.
                    objEditWfm.m_nReplaceStart = m_objCopyWfm.m_nCursor1Pos;
                    objEditWfm.m_nReplaceEnd = m_objCopyWfm.m_nCursor2Pos;
                    objEditWfm.m_aReplacWfmData = p_nReplaceData;
                    objEditWfm.m_aReplacMkr1Data = p_objMarker1Data;
                    objEditWfm.m_aReplacMkr2Data = p_objMarker2Data;

                    objEditWfm.m_nReplaceCursor1Pos = nStartPos; ;
                    // The recorded end is start plus the replacement length. Start 10 with 4 new
                    // samples gives 10 to 14.
                    objEditWfm.m_nReplaceCursor2Pos = nStartPos + p_nReplaceData.GetLength(0);

                    SetCursorPosinStack(ref objEditWfm, bIsWhole, nStartPos, nEndPos);
                    FireEnableUndoEvent(true);
                    m_objUndoStack.Push(objEditWfm);

                    // New length = old length - selection length + replacement length. Example:
                    // 100 samples with selection 10..19 (10 points) and 4 new points gives 94; 15
                    // new points give 105.
                    int nSelectedLength = (int)(nEndPos - nStartPos + 1);
                    if (Math.Abs(nEndPos - nStartPos + 1) == p_nReplaceData.GetLength(0))
                    {
                        nLength = m_objWfmData[i].Data.GetLength(0);
                    }
                    else if (Math.Abs(nSelectedLength) > p_nReplaceData.GetLength(0))
                    {
                        long lDiff = Math.Abs(nSelectedLength) - p_nReplaceData.GetLength(0);
                        nLength = m_objWfmData[i].Data.GetLength(0) - lDiff;
                    }

                    else if (Math.Abs(nSelectedLength) < p_nReplaceData.GetLength(0))
                    {

                        long lDiff = p_nReplaceData.GetLength(0) - Math.Abs(nSelectedLength);
                        nLength = m_objWfmData[i].Data.GetLength(0) + lDiff;
                    }
                    double[] aWfmData = new double[nLength];
                    int[] aMrkr1Data = new int[nLength];
                    int[] aMrkr2Data = new int[nLength];
                    // The prefix [0, start) of samples and both marker arrays is carried over
                    // unchanged.
                    System.Array.Copy(m_objWfmData[i].Data, 0, aWfmData, 0, (int)nStartPos);
                    System.Array.Copy(m_objWfmData[i].mrkr1, 0, aMrkr1Data, 0, (int)nStartPos);
                    System.Array.Copy(m_objWfmData[i].mrkr2, 0, aMrkr2Data, 0, (int)nStartPos);

                    long nIndex = nStartPos;
                    long nSrcIndex = 0;

                    // Each array is copied using its own length, so the marker arrays are expected
                    // to match the sample replacement in length.
                    System.Array.Copy(p_nReplaceData, (int)nSrcIndex, aWfmData, (int)nIndex, p_nReplaceData.GetLength(0));
                    System.Array.Copy(p_objMarker1Data, (int)nSrcIndex, aMrkr1Data, (int)nIndex, p_objMarker1Data.GetLength(0));
                    System.Array.Copy(p_objMarker2Data, (int)nSrcIndex, aMrkr2Data, (int)nIndex, p_objMarker2Data.GetLength(0));
                    nIndex += p_nReplaceData.GetLength(0);
                    nSrcIndex = nEndPos + 1;
                    // The tail starts just after the old selection and fills the rest of the new
                    // arrays. In the 94-sample example it is 94 - 14 = 80 points read from index
                    // 20.
                    int nCount = (int)(aWfmData.GetLength(0) - nIndex);
                    System.Array.Copy(m_objWfmData[i].Data, (int)nSrcIndex, aWfmData, (int)nIndex, nCount);
                    System.Array.Copy(m_objWfmData[i].mrkr1, (int)nSrcIndex, aMrkr1Data, (int)nIndex, nCount);
                    System.Array.Copy(m_objWfmData[i].mrkr2, (int)nSrcIndex, aMrkr2Data, (int)nIndex, nCount);
                    // The rebuilt arrays replace the waveform's data, and the view limits below
                    // are checked against that new length.
                    SetWaveformData((int)nLength, aWfmData, aMrkr1Data, aMrkr2Data, i);

                    // Unzoomed views show the full new length. Zoomed views only clamp xMax when
                    // the waveform has shrunk below it.
                    if (m_objZoomPosStack.Count == 0)
                    {
                        m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
                    }
                    else if (m_objWfmData[i].xMax > (m_objWfmData[i].Data.GetLength(0) - 1))
                    {
                        m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
                    }

                }
                // Afterwards the cursors span the inserted block, and the horizontal scroll range
                // is recomputed because the length may have changed.
                SetCursorPosition(nStartPos, nStartPos + p_nReplaceData.GetLength(0));
                FireEnableUndoEvent(true);
                SetScrollHDim();
                //SAR 39060:Added following Y-axis calcs during Insert
                if (m_objZoomPosStack.Count == 0)
                {
                    SetYAxisParam();
                }
                InvalidateDispComp();
            }
            catch
            {
            }
		}

      

		/// <summary>
		/// Performs the same replacement, but takes the range and the replacement samples and
		/// markers from the given entry instead of the cursors. bIsWhole stays false, and the new
		/// undo entry does not set the cursor or replace-range fields.
		/// </summary>
		public void ArbReplace(ref EditWaveform p_objEditWaveform)
        {

			bool bIsWhole = false;
			long nStartPos = 0, nEndPos = 0;
			EditWaveform objEditWfm;
            objEditWfm.m_aWfmData = null;

            long nLength = 0;


            if (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) <= 0)
            {				
				return;
			}
            
			
			nStartPos = p_objEditWaveform.m_nStart;
			nEndPos = p_objEditWaveform.m_nEnd;

            try
            {
                for (int i = 0; i < m_nWfmCount; i++)
                {
                    objEditWfm = new EditWaveform(1, 1);
                    objEditWfm.m_aWfmData = null;

                    objEditWfm.m_nStart = nStartPos;
                    objEditWfm.m_nEnd = nEndPos;

                    objEditWfm.m_aWfmData = GetEditedData(nStartPos, nEndPos, i);
                    objEditWfm.m_aMkr1Data = GetEditedMkr1Data(nStartPos, nEndPos, i);
                    objEditWfm.m_aMkr2Data = GetEditedMkr2Data(nStartPos, nEndPos, i);

                    objEditWfm.m_nOperationType = (int)EditOperation.EDIT_REPLACE_DATA;
                    objEditWfm.m_nWfmID = i;
                    objEditWfm.m_nEditXMax = m_objWfmData[i].xMax;
                    objEditWfm.m_nEditXMin = m_objWfmData[i].xMin;
                    objEditWfm.m_aReplacWfmData = p_objEditWaveform.m_aReplacWfmData;
                    objEditWfm.m_aReplacMkr1Data = p_objEditWaveform.m_aReplacMkr1Data;
                    objEditWfm.m_aReplacMkr2Data = p_objEditWaveform.m_aReplacMkr2Data;

                    SetCursorPosinStack(ref objEditWfm, bIsWhole, nStartPos, nEndPos);
                    FireEnableUndoEvent(true);
                    m_objUndoStack.Push(objEditWfm);

                    int nSelectedLength = (int)(nEndPos - nStartPos + 1);
                    // The same length arithmetic as the cursor-driven overload, using the entry's
                    // replacement samples as the new block.
                    if (Math.Abs(nEndPos - nStartPos + 1) == p_objEditWaveform.m_aReplacWfmData.GetLength(0))
                    {
                        nLength = m_objWfmData[i].Data.GetLength(0);
                    }
                    else if (Math.Abs(nSelectedLength) > p_objEditWaveform.m_aReplacWfmData.GetLength(0))
                    {
                        long lDiff = Math.Abs(nSelectedLength) - p_objEditWaveform.m_aReplacWfmData.GetLength(0);
                        nLength = m_objWfmData[i].Data.GetLength(0) - lDiff;
                    }

                    else if (Math.Abs(nSelectedLength) < p_objEditWaveform.m_aReplacWfmData.GetLength(0))
                    {

                        long lDiff = p_objEditWaveform.m_aReplacWfmData.GetLength(0) - Math.Abs(nSelectedLength);
                        nLength = m_objWfmData[i].Data.GetLength(0) + lDiff;
                    }
                    double[] aWfmData = new double[nLength];
                    int[] aMrkr1Data = new int[nLength];
                    int[] aMrkr2Data = new int[nLength];
                    System.Array.Copy(m_objWfmData[i].Data, 0, aWfmData, 0, (int)nStartPos);
                    System.Array.Copy(m_objWfmData[i].mrkr1, 0, aMrkr1Data, 0, (int)nStartPos);
                    System.Array.Copy(m_objWfmData[i].mrkr2, 0, aMrkr2Data, 0, (int)nStartPos);

                    long nIndex = nStartPos;
                    long nSrcIndex = 0;

                    System.Array.Copy(p_objEditWaveform.m_aReplacWfmData, (int)nSrcIndex, aWfmData, (int)nIndex, p_objEditWaveform.m_aReplacWfmData.GetLength(0));
                    System.Array.Copy(p_objEditWaveform.m_aReplacMkr1Data, (int)nSrcIndex, aMrkr1Data, (int)nIndex, p_objEditWaveform.m_aReplacMkr1Data.GetLength(0));
                    System.Array.Copy(p_objEditWaveform.m_aReplacMkr2Data, (int)nSrcIndex, aMrkr2Data, (int)nIndex, p_objEditWaveform.m_aReplacMkr2Data.GetLength(0));
                    nIndex += p_objEditWaveform.m_aReplacWfmData.GetLength(0);
                    nSrcIndex = nEndPos + 1;
                    int nCount = (int)(aWfmData.GetLength(0) - nIndex);
                    System.Array.Copy(m_objWfmData[i].Data, (int)nSrcIndex, aWfmData, (int)nIndex, nCount);
                    System.Array.Copy(m_objWfmData[i].mrkr1, (int)nSrcIndex, aMrkr1Data, (int)nIndex, nCount);
                    System.Array.Copy(m_objWfmData[i].mrkr2, (int)nSrcIndex, aMrkr2Data, (int)nIndex, nCount);
                    SetWaveformData((int)nLength, aWfmData, aMrkr1Data, aMrkr2Data, i);

                    if (m_objZoomPosStack.Count == 0)
                    {
                        m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
                    }
                    else if (m_objWfmData[i].xMax > (m_objWfmData[i].Data.GetLength(0) - 1))
                    {
                        m_objWfmData[i].xMax = m_objWfmData[i].Data.GetLength(0) - 1;
                    }

                }
                SetCursorPosition(nStartPos, nStartPos + p_objEditWaveform.m_aReplacWfmData.GetLength(0));
                FireEnableUndoEvent(true);
                SetScrollHDim();
                //SAR 39060:Added following Y-axis calcs during Insert
                if (m_objZoomPosStack.Count == 0)
                {
                    SetYAxisParam();
                }
                InvalidateDispComp();
            }
            catch
            {
            }
		}
		/// <summary>
		/// Removes one of at most two loaded waveforms. Its undo and redo entries are discarded
		/// first, and the remaining one (if any) becomes slot 0 and the current waveform.
		/// </summary>
		public void UnLoadWaveform( int p_nWfmIndex)
        {
            try
            {
                // Undo and redo entries are flushed by index before slots shift. Entries for
                // waveform 1 take ID 0 when it moves to slot 0.
                FlushUndoRedoStack(p_nWfmIndex);

                // With two loaded, removing slot 0 moves slot 1 down. In either case slot 1 is
                // emptied and slot 0 becomes current.
                if (m_nWfmCount == 2)
                {
                    if (p_nWfmIndex == 0)
                    {
                        m_objWfmData[0] = m_objWfmData[1];
                    }
                    m_objWfmData[1].Data = null;
                    m_nCurrentWfmIndex = 0;
                }
                else
                {
                    // With only one loaded, it is emptied and the current index becomes -1, which
                    // skips the restyling and the Y-axis recalculation below.
                    m_objWfmData[0].Data = null;
                    m_nCurrentWfmIndex = -1;
                }
                m_nWfmCount--;
                //SAR 39061:while unloading wfm,change wfm1 line property
                if (m_nCurrentWfmIndex == 0)
                {
                    
                    // The surviving waveform is given the waveform-1 color, line width and line
                    // style, because it now occupies slot 0.
                    SetWaveformColor(Waveform1Color, m_nCurrentWfmIndex);
                    SetWaveformLineWidth(3, m_nCurrentWfmIndex);
                    SetWaveformLineStyle(4, m_nCurrentWfmIndex);                    
                }
                
                if (m_nWfmCount > 0)
                {
                    SetYAxisParam();
                }
                InvalidateDispComp();
                //SAR 39645:Call GC to get memory after unload wfm
                System.GC.Collect();
            }
            catch
            {
            }
		}
		/// <summary>
		/// Drops entries of the given slot from both stacks, and disables undo or redo in the UI
		/// when the matching stack ends up empty. It never re-enables either.
		/// </summary>
		private void FlushUndoRedoStack(int p_nWfmIndex)
        {
            try
            {
                ClearStack(ref m_objUndoStack, p_nWfmIndex);

                if (m_objUndoStack.Count == 0)
                {
                    FireEnableUndoEvent(false);
                }

                ClearStack(ref m_objRedoStack, p_nWfmIndex);

                if (m_objRedoStack.Count == 0)
                {
                    FireEnableRedoEvent(false);
                }
            }
            catch
            {
            }
		}
		/// <summary>
		/// Filters the stack but keeps the order of what remains, each entry of a later slot moved
		/// down one. Popping into a temporary stack reverses the entries, and pushing them back
		/// reverses them again.
		/// </summary>
		private void ClearStack(ref Stack p_objStack, int p_nWfmIndex)
        {
            try
            {
                EditWaveform objEditWfm;
                Stack objTempStack = new Stack();

                while (p_objStack.Count > 0)
                {
                    objEditWfm = (EditWaveform)p_objStack.Pop();

                    if (objEditWfm.m_nWfmID != p_nWfmIndex)
                    {
                        // Only IDs above the removed slot move down. For example, removing slot 0
                        // turns entries for ID 1 into ID 0.
                        if (objEditWfm.m_nWfmID > p_nWfmIndex)
                        {
                            // Because the entry is an unboxed struct copy, the decrement takes
                            // effect only because this modified copy is what gets pushed.
                            objEditWfm.m_nWfmID--;
                        }
                        objTempStack.Push(objEditWfm);
                    }
                }

                p_objStack.Clear();

                while (objTempStack.Count > 0)
                {
                    objEditWfm = (EditWaveform)objTempStack.Pop();
                    p_objStack.Push(objEditWfm);
                }
            }
            catch
            {
            }
		}

		/// <summary>
		/// Builds cursor label text: for unit type 0 a time in seconds, otherwise the raw sample
		/// index. For example, index 500 with a clock value of 1000 passes 0.5 to LabelTimeFormat
		/// and then appends "s".
		/// </summary>
		private void GetCursorText(ref string p_sCursorPos , long p_nSamplingIndex) //Zoom & Scroll
		{
			p_sCursorPos = "";	
            try
            {
                if (m_nUnitType == 0)
                {
                    m_objAutoAxis.LabelTimeFormat(p_nSamplingIndex / (double)m_nClockValue, ref p_sCursorPos);
                    p_sCursorPos = p_sCursorPos + "s";
                }
                else
                {
                    p_sCursorPos = p_nSamplingIndex.ToString();
                }
            }
            catch
            {
            }
           
		}

		//SAR 40065:When Tab is clicked, evaluate Picturebox Size
		private void ArbDisplayWfm_Enter(object sender, System.EventArgs e)
		{		
            try
            {
                // The picture box is resized before repainting, so the first paint after entering
                // uses the current panel size.
                SetPicBoxSize();
                InvalidateDispComp();
            }
            catch
            {
            }
        }

		private void ArbDisplayWfm_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Rescales the stored vertical scroll position when the picture height changes, so the
		/// view keeps the same relative place.
		/// </summary>
		private void ResetPrevScrollValue( int p_nPrevHeight , int p_nCurrentHeight )
		{
			double dbCurrent = 0, dbPrev = 0;
			double dbPrevYAxisDiff = 0;
            double dbNewYDiff = 0, dbFactor=0;

			if( m_objZoomPosStack.Count == 0 )
			{
                // Unzoomed: the scale is a plain height ratio. Going from 400 to 600 pixels turns
                // a position of 200 into 300, and the scroll bar itself is not touched.
                dbFactor=(double)p_nCurrentHeight/(double)p_nPrevHeight;
				m_nPrevScrollValue = (int)( m_nPrevScrollValue * dbFactor );
				return;
			}
			
			// Zoomed: this computes how many pixels the whole axis span would take at each height,
			// given the visible Y range. Axis span 10, visible range 2 and heights 400 and 600
			// give 2000 and 3000, a factor of 1.5.
			dbNewYDiff = m_objWfmData[m_nCurrentWfmIndex].yMax - m_objWfmData[m_nCurrentWfmIndex].yMin;
            dbCurrent = (m_nAxisMaxValue - m_nAxisMinValue);            

            //SAR 40591 Divide ny zero
            if (dbNewYDiff == 0)
            {
                dbNewYDiff = 1;
            }
            // Both virtual heights are truncated to whole pixels before their ratio is taken.
            dbPrev = (int)((p_nPrevHeight * dbCurrent) / dbNewYDiff);
            dbCurrent = (int)((p_nCurrentHeight * dbCurrent) / dbNewYDiff);

            dbFactor= dbCurrent / dbPrev;
            m_nPrevScrollValue = (int)(m_nPrevScrollValue * dbFactor);

            vScrollBar1.Value = m_nPrevScrollValue;
		}
        

        /// <summary>
        /// Parses a value such as "2.5ms": a trailing "s" is dropped, then an optional m, u, n or p
        /// prefix divides the number. "2.5ms" becomes 2.5 / 1000 = 0.0025, and "10" gives 10.
        /// </summary>
        private double GetValueFromString(string p_Str)
        {
            string sTempStr;
            // An empty string, or one that is only "s", makes a Substring call throw here, outside
            // the try, so the exception reaches the caller.
            if (p_Str.Substring(p_Str.Length - 1, 1) == "s")
            {
                sTempStr = p_Str.Substring(0, p_Str.Length - 1);
            }
            else
            {
                sTempStr = p_Str;

            }
            string sUnit = sTempStr.Substring(sTempStr.Length - 1, 1);
            double dblValue = 0;
            try
            {
                if (sUnit == "m" || sUnit == "u" || sUnit == "n" || sUnit == "p")
                {
                    string sVal = sTempStr.Substring(0, sTempStr.Length - 1);
                    dblValue = Convert.ToDouble(sVal);

                    if (sUnit == "m")
                    {
                        dblValue /= 1000;
                    }
                    else if (sUnit == "u")
                    {
                        dblValue /= 1000000;
                    }
                    else if (sUnit == "n")
                    {
                        dblValue /= 1000000000;
                    }
                    else if (sUnit == "p")
                    {
                        dblValue /= 1000000000000;
                    }
                    return dblValue;
                }
                else
                {
                    dblValue = Convert.ToDouble(sTempStr);
                }
            }
            catch
            {
                Trace.WriteLine("\n Exception in GetValueFromString in display component");
                
            }
            return dblValue;
        }

        private void radioButton_wfm1_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires for both the button being checked and the one being unchecked,
            // so the Checked test makes only the newly selected waveform act.
            if (radioButton_wfm1.Checked)
            {
                SetCurrentWaveformIndex(0);
                FireActiveWfmEvent(0);
            }
        }

        private void radioButton_wfm2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton_wfm2.Checked)
            {
                SetCurrentWaveformIndex(1);
                FireActiveWfmEvent(1);
            }
        }
		
        /// <summary>
        /// Turns a click into a sample index and a voltage for the current waveform. The first
        /// point is always added; a click at a sample index that already has a point moves that
        /// point to the new voltage; otherwise a new point is added unless the click lands on an
        /// existing marker or the point limit is reached.
        /// </summary>
        public void AddPDPoint(Point p_nPDPoint)
        {
            int nItemIndex = 0;
            long nSamplingPoint = GetPointfromLoc(p_nPDPoint.X);
            double dblVoltValue = GetVoltfromPix(p_nPDPoint.Y);

            if (m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() == 0)
            {
                m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.Add(nSamplingPoint, dblVoltValue);
                // Each path that stores a point also makes it the active point, which is looked up
                // by its sample index.
                m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawItem(nSamplingPoint, ref m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);
                InvalidateDispComp();
                return;
            }

            // When the index is not unique, nItemIndex comes back holding the existing item, and
            // only its voltage changes.
            if (!m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.IsSampleIndexUnique(nSamplingPoint, ref nItemIndex))
            {
                m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.SetPointDrawItem(nItemIndex, nSamplingPoint, dblVoltValue);
                m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawItem(nSamplingPoint, ref m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);
                CompilePointDrawAndPaint();
            }
            else if (!IsRegionOverLap(p_nPDPoint))
            {
                if (m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() >= MAX_PD_COUNT)
                {
                    MessageBox.Show("1801: Only " + MAX_PD_COUNT.ToString() + " PD Points are allowed.", "Point Draw Edit");
                    return;
                }

                m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.Add(nSamplingPoint, dblVoltValue);
                m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawItem(nSamplingPoint, ref m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint);
                CompilePointDrawAndPaint();
            }


            InvalidateDispComp();
        }

        /// <summary>
        /// Returns true when the click falls inside the 8x8 marker box of the neighbouring point
        /// just below or just above the click's sample index. On a hit it also makes that point
        /// active.
        /// </summary>
        public bool IsRegionOverLap(Point p_nPDPoint)
        {
            bool bOverLap = true;
            int nCount = 0, nMarkDim = 0;
            long nSamplingIndex = 0;
            float nPelX = 0, nPelY = 0;

            try
            {
                nSamplingIndex = GetPointfromLoc(p_nPDPoint.X);
                Point objSelectionPt = p_nPDPoint;

                //Check if the selected region is overlapping any pd 's
                // Calculate the scaling factor for markers
                nMarkDim = 8;
                nMarkDim += 2;  // 1 too hide half of preceding pdpoint and 1 - to hide half of suceeding pdpoint

                PointDraw objFirstPoint;
                objFirstPoint.m_nIndex = 0;
                objFirstPoint.m_nSamplingIndex = 0;
                objFirstPoint.m_nVoltValue = 0;

                //Find the nearest item below the current value.
                nCount = m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount() - 1;

                // Scans from the last item down to the first whose sample index is below the
                // click. If none qualifies, the loop ends at -1 with item 0 still loaded.
                for (; nCount >= 0; nCount--)
                {
                    m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(nCount, ref objFirstPoint);

                    if (objFirstPoint.m_nSamplingIndex < nSamplingIndex)
                    {
                        break;
                    }
                }
                nPelX = GetLocfromPoint(objFirstPoint.m_nSamplingIndex);
                nPelY = GetPixfromVolt(objFirstPoint.m_nVoltValue);

                // Example: a point drawn at pixel (100, 50) gives a box from x 96 and y 45, with
                // width and height 8. Rectangle.Contains includes the left and top edges but not
                // the right and bottom ones.
                Rectangle objRect = new Rectangle((int)nPelX - 8 / 2, (int)nPelY - nMarkDim / 2, 8, 8);

                Region reg = new Region(objRect);

                if (objRect.Contains(objSelectionPt))
                {
                    m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = nCount;
                    return bOverLap;
                }

                //Find the immediate item after the current value.
                nCount = 0;

                // Forward scan for the first item whose sample index is above the click. If none
                // qualifies, nCount ends at the item count with the last item loaded.
                for (; nCount < m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetItemCount(); nCount++)
                {
                    m_objWfmData[m_nCurrentWfmIndex].m_PointDrawData.GetPointDrawArrayItem(nCount, ref objFirstPoint);

                    if (objFirstPoint.m_nSamplingIndex > nSamplingIndex)
                    {
                        break;
                    }
                }

                //Evaluate current markers coordinates.
                nPelX = GetLocfromPoint(objFirstPoint.m_nSamplingIndex);
                nPelY = GetPixfromVolt(objFirstPoint.m_nVoltValue);


                // This box is offset by nMarkDim / 2, which is 5 pixels, on both axes.
                objRect = new Rectangle((int)nPelX - nMarkDim / 2, (int)nPelY - nMarkDim / 2, 8, 8);
                reg = new Region(objRect);


                if (objRect.Contains(objSelectionPt))
                {
                    m_objWfmData[m_nCurrentWfmIndex].m_nActivePDPoint = nCount;
                    return bOverLap;
                }
                return false;
            }
            catch
            {
            }
            return false;
        }

		/// <summary>
		/// Number of positions used by the left and right shifts. Values larger than the selection
		/// are reduced modulo its length there.
		/// </summary>
		public long Shift_Points
		{
			get
			{
				return m_nPoints_To_Shift;
			}
			set
			{
				m_nPoints_To_Shift = value;
			}
				
		}
		/// <summary>
		/// Voltage offset that GetInvertedData adds or subtracts when the UP or DOWN flag is set.
		/// </summary>
		public double Shift_Voltage
		{
			get
			{
				return m_dbOffset_To_Shift;
			}
			set
			{
				m_dbOffset_To_Shift = value;
			}
			
		}
		/// <summary>
		/// Moves the selection of every waveform left by Shift_Points positions. When p_bVal is
		/// true the samples rotate so nothing is lost; when false the vacated end is filled with
		/// zeros.
		/// </summary>
		public void button_Left_Click( bool p_bVal , long p_nStep)
		{		
			bool bIsWhole = false;
			long nStartPos = 0, nEndPos = 0;		
			bool bSelect = p_bVal;
			double temp = 0;
            try
            {

                if (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) <= 0)
                {				
                    return;
                }			

                GetCursorPoint(ref nStartPos , ref nEndPos, ref bIsWhole  );
                // The selection is saved for undo before any sample changes.
                PushDataToStack( nStartPos , nEndPos , bIsWhole );

                int nSelectedLength = (int)(nEndPos - nStartPos + 1);
                long nLength = 0;
                // Reduces the shift to less than the selection length: selection 10 with a shift
                // of 23 gives 3, and a shift of exactly 10 gives 0, which leaves the data
                // unchanged. This applies to the zero-fill mode as well.
                if (m_nPoints_To_Shift > nSelectedLength)
                {
                    nLength = m_nPoints_To_Shift % nSelectedLength;
                }
                //SAR 40523
                else if (m_nPoints_To_Shift == nSelectedLength)
                {
                    nLength = 0;
                }
                else
                {
                    nLength = m_nPoints_To_Shift;
                }
                for (int i=0;i<m_nWfmCount;i++)
                {
                    
                    if (bSelect)
                                
                    {
                        // Rotates one step per pass: the first sample is saved, the rest move down
                        // one, and the saved sample goes to the end. [1,2,3,4] becomes [2,3,4,1].
                        // Array.Copy handles this overlapping copy within one array correctly.
                        for (int j = 0; j < nLength; j++)
                        {
                            temp = m_objWfmData[i].Data[nStartPos];
                            System.Array.Copy(m_objWfmData[i].Data, (int)nStartPos + 1, m_objWfmData[i].Data, (int)nStartPos, (int)(nSelectedLength - 1));
                            m_objWfmData[i].Data[nEndPos] = temp;
                        }
                    }
                    else
                    {
                        if (nLength > m_objWfmData[i].Data.GetLength(0))
                        {
                            for (int k = 0; k < m_objWfmData[i].Data.GetLength(0); k++)
                            {
                                m_objWfmData[i].Data[k] = 0;
                            }
                        }
                        else
                        {
                            // Zero-fill shift: [1,2,3,4,5] shifted by 2 becomes [3,4,5,0,0].
                            System.Array.Copy(m_objWfmData[i].Data, (int)nStartPos + nLength, m_objWfmData[i].Data, (int)nStartPos, (int)(nSelectedLength - nLength));
                            for (int m = 0; m < nLength; m++)
                            {
                                m_objWfmData[i].Data[nEndPos - m] = 0;
                            }
                        }
                    }
                }
                // The Y axis is recomputed from the new data whether or not the view is zoomed.
                SetYAxisParam();
                InvalidateDispComp();

            }
            catch
            {
                Trace.WriteLine("Exception in shift left pattern - data");
            }
		}
		/// <summary>
		/// Mirror image of the left shift. With p_bVal true the selection rotates right; otherwise
		/// it shifts right and zeros are written at the start of the selection.
		/// </summary>
		public void button_Right_Click(bool p_bVal , long p_nStep)
		{		
			bool bIsWhole = false;
			long nStartPos = 0, nEndPos = 0;		
			bool bSelect = p_bVal;
			double temp = 0;

            try
            {
                if (m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) <= 0)
                {				
                    return;
                }

                GetCursorPoint(ref nStartPos, ref nEndPos, ref bIsWhole);
                PushDataToStack(nStartPos, nEndPos, bIsWhole);

                int nSelectedLength = (int)(nEndPos - nStartPos + 1);
                long nLength = 0;
                if (m_nPoints_To_Shift > nSelectedLength)
                {
                    nLength = m_nPoints_To_Shift % nSelectedLength;
                }

                else if (m_nPoints_To_Shift == nSelectedLength)
                {
                    nLength = 0;
                }
                else
                {
                    nLength = m_nPoints_To_Shift;
                }
                for (int i = 0; i < m_nWfmCount; i++)
                {
                    //SAR 40525 Changed logic for shift, as it moves based on shift points and preserves data
                    
                    if (bSelect)
                    {
                        for (int j = 0; j < nLength; j++)
                        {
                            // Rotates one step per pass: the last sample is saved, the rest move
                            // up one, and the saved sample goes to the start. [1,2,3,4] becomes
                            // [4,1,2,3]. Array.Copy copies overlapping ranges as if through a
                            // temporary buffer, so no sample is overwritten before it is read.
                            temp = m_objWfmData[i].Data[nEndPos];
                            //SAR 40525
                            System.Array.Copy(m_objWfmData[i].Data, (int)nStartPos, m_objWfmData[i].Data, (int)nStartPos + 1, (int)(nSelectedLength - 1));
                            m_objWfmData[i].Data[nStartPos] = temp;
                        }
                    }
                    else
                    {
                        if (nLength > m_objWfmData[i].Data.GetLength(0))
                        {
                            for (int k = 0; k < m_objWfmData[i].Data.GetLength(0); k++)
                            {
                                m_objWfmData[i].Data[k] = 0;
                            }
                        }
                        else
                        {
                            //SAR 40525
                            System.Array.Copy(m_objWfmData[i].Data, (int)nStartPos, m_objWfmData[i].Data, (int)nStartPos + nLength, (int)(nSelectedLength - nLength));
                            // Zero-fill shift: [1,2,3,4,5] shifted by 2 becomes [0,0,1,2,3].
                            for (int m = 0; m < nLength; m++)
                            {
                                m_objWfmData[i].Data[nStartPos + m] = 0;
                            }
                        }
                    }
                }
                SetYAxisParam();
                InvalidateDispComp();
            }
            catch
            {
                Trace.WriteLine("Exception in shift right- data");
            }
        }
	}
	
}
