/*
 * Edits and views the sample arrays of the display's waveforms: pasting, replacing and freehand
 * blocks, undoing and redoing them, copying a selection to the clipboard as text, and stepping
 * through zoom levels. Each edit rebuilds a waveform's Data, mrkr1 and mrkr2 arrays as new arrays,
 * copying a prefix, a block and a tail with Array.Copy. Paste records one EditWaveform per
 * waveform on m_objUndoStack. Undo moves entries to m_objRedoStack and redo moves them back, each
 * time applying the inverse change. The zoom stack holds the views saved before each zoom-in, and
 * its count decides whether an edit resets the visible range to the whole record or only clamps
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Resources;

namespace DisplayComponent
{
    public partial class ArbDisplayWfm : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Undoes one step across all waveforms by popping one entry per waveform, from the last
        /// waveform down to the first. ArbPaste pushes entries for waveforms 0 upward, so this
        /// order pairs each popped entry with the nLoop it was recorded for. The entries then land
        /// on the redo stack with waveform 0 on top, which is the order ArbWfmRedo pops them in.
        /// </summary>
        public void ArbWfmUndo()
        {
            try {
                // These zeroed cursor positions are what SetCursorPosition receives at the end
                // when m_nWfmCount is zero and the loop never runs.
                EditWaveform objWfmEdit = new EditWaveform();
                objWfmEdit.m_nCursor1Pos = 0;
                objWfmEdit.m_nCursor2Pos = 0;
                objWfmEdit.m_nEditXMax = 0;
                objWfmEdit.m_nEditXMin = 0;

                for (int nLoop = m_nWfmCount - 1; nLoop >= 0; nLoop--) {
                    // Running out of entries ends the undo here: the undo button is disabled and
                    // the display repainted, but the y-axis, cursor and scroll updates below are
                    // skipped.
                    if (m_objUndoStack.Count == 0) {
                        FireEnableUndoEvent(false);
                        InvalidateDispComp();
                        return;
                    }

                    objWfmEdit = (EditWaveform)m_objUndoStack.Pop();
                    if (m_objUndoStack.Count == 0) {
                        FireEnableUndoEvent(false);
                    }

                    // Freehand and replace entries carry their own waveform index in m_nWfmID,
                    // while paste, cut and resize entries are applied to the waveform of the
                    // current loop pass.
                    if (objWfmEdit.m_nOperationType == EditOperation.FREEHANDEDITIING) {
                        ArbUndoRedoFreeHandDraw(ref objWfmEdit);
                    }

                    if (objWfmEdit.m_nOperationType == EditOperation.REPLACED) {
                        ArbUndoRedoReplace(ref objWfmEdit);
                    }

                    if (objWfmEdit.m_nOperationType == EditOperation.RESIZE) {
                        ArbWfmUndoRedoResize(ref objWfmEdit, nLoop);
                    }
                    // Each popped entry moves to the redo stack after its inverse is applied, so
                    // ArbWfmRedo can apply it again.
                    m_objRedoStack.Push(objWfmEdit);
                    if (m_objRedoStack.Count > 0) {
                        FireEnableRedoEvent(true);
                    }

                    // A paste from user data is undone by removing a block of m_aWfmData's length
                    // at m_nStart; ModifyWfmData also moves both cursors to m_nStart.
                    if (objWfmEdit.m_nOperationType == EditOperation.FROMUSRDEF) {
                        ModifyWfmData(objWfmEdit, nLoop);
#region ZOOM POSITIONING
                        // With no saved zoom level the view is widened to the whole, now shorter,
                        // record. When zoomed, the right edge is clamped to the last sample, and
                        // if even the left edge lies past the end the zoom is dropped by
                        // ArbZoomFit, which needs the stack to be non-empty, as it is in this
                        // branch.
                        if (m_objZoomPosStack.Count == 0) {
                        m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                        } else {
                            if (m_objWfmData[nLoop].xMax > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                                m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                            }
                            if (m_objWfmData[nLoop].xMin > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                                ArbZoomFit();
                            }
                        }
    #endregion
                    }

                    // A cut is undone by inserting the stored samples and markers back at
                    // m_nStart. This lengthens the record, so only the right edge needs checking
                    // afterwards.
                    if (objWfmEdit.m_nOperationType == EditOperation.CUT) {
                        ArbWfmPasteWithinDisp(objWfmEdit.m_aWfmData, objWfmEdit.m_aMkr1Data, objWfmEdit.m_aMkr2Data,
                            objWfmEdit.m_nStart, nLoop);
#region ZOOM POSITIONING
                        if (m_objZoomPosStack.Count == 0) {
                        m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                        } else if (m_objWfmData[nLoop].xMax > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                            m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                        }
		#endregion
                    }
                }

                // The y-axis range is recomputed only at full view; while zoomed, the y limits set
                // by ArbZoom are kept.
                if (m_objZoomPosStack.Count == 0) {
                 SetYAxisParam();
                }



                // The cursors are restored from the last entry popped, which belongs to waveform
                // 0.
                ValidateCursorPos();
                SetCursorPosition(objWfmEdit.m_nCursor1Pos, objWfmEdit.m_nCursor2Pos);
                SetScrollHDim();
                InvalidateDispComp();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Rebuilds the waveform named by m_nWfmID at its recorded length m_nEditXMax + 1, putting
        /// the stored block back at m_nStart. The result is the current prefix before m_nStart,
        /// then the stored block, then the last m_nEditXMax - m_nEnd samples of the current record.
        /// Example: recorded length 100 (m_nEditXMax 99), m_nStart 10, m_nEnd 19, a 10-sample block
        /// and a current record of 105 samples. The tail is 80 samples read from index 25 and
        /// written from index 20, filling exactly 100. The sizes line up only when the block length
        /// equals m_nEnd - m_nStart + 1.
        /// </summary>
        public void ArbUndoRedoReplace(ref EditWaveform p_objWfmEdit)
        {
            long lTemp = 0;
            long lTotalRecordLength = 0;
            lTotalRecordLength = p_objWfmEdit.m_nEditXMax + 1;

            double[] ExTempData = new double[lTotalRecordLength];
            int[] ExTempmkr1Data = new int[lTotalRecordLength];
            int[] ExTempmkr2Data = new int[lTotalRecordLength];

            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].Data, ExTempData, (int)p_objWfmEdit.m_nStart);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1, ExTempmkr1Data, (int)p_objWfmEdit.m_nStart);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2, ExTempmkr2Data, (int)p_objWfmEdit.m_nStart);

            Array.Copy(p_objWfmEdit.m_aWfmData, 0, ExTempData, (int)p_objWfmEdit.m_nStart, p_objWfmEdit.m_aWfmData.GetLength(0));
            // The marker copies take their count from the data block, so the stored marker arrays
            // must be at least as long as m_aWfmData.
            Array.Copy(p_objWfmEdit.m_aMkr1Data, 0, ExTempmkr1Data, (int)p_objWfmEdit.m_nStart,
            p_objWfmEdit.m_aWfmData.GetLength(0));
            Array.Copy(p_objWfmEdit.m_aMkr2Data, 0, ExTempmkr2Data, (int)p_objWfmEdit.m_nStart,
            p_objWfmEdit.m_aWfmData.GetLength(0));

            lTemp = p_objWfmEdit.m_aWfmData.GetLength(0) + p_objWfmEdit.m_nStart;

            // The tail is counted back from the end of the current record, so it lands in the same
            // place whatever length the replacement had.
            long lTemp2 = p_objWfmEdit.m_nEditXMax - p_objWfmEdit.m_nEnd;
            long lTemp1 = m_objWfmData[p_objWfmEdit.m_nWfmID].Data.GetLength(0) - lTemp2;
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].Data, (int)lTemp1, ExTempData, (int)lTemp, (int)lTemp2);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1, (int)lTemp1, ExTempmkr1Data, (int)lTemp,
                (int)lTemp2);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2, (int)lTemp1, ExTempmkr2Data, (int)lTemp,
                (int)lTemp2);

            // Only the arrays assigned next are kept. xMax is set to the last index, which shows
            // the whole record.
            m_objWfmData[p_objWfmEdit.m_nWfmID].Data = new double[lTotalRecordLength];
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1 = new int[lTotalRecordLength];
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2 = new int[lTotalRecordLength];
            m_objWfmData[p_objWfmEdit.m_nWfmID].Data = ExTempData;
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1 = ExTempmkr1Data;
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2 = ExTempmkr2Data;
            m_objWfmData[p_objWfmEdit.m_nWfmID].xMax = lTotalRecordLength - 1;
            ExTempData = null;
        }

        /// <summary>
        /// Routes a paste request: the three insert positions go to ArbPaste, REPLACE goes to
        /// ArbReplace, and any other value does nothing.
        /// </summary>
        public void ArbWfmPaste(double[] p_objPasteData, int[] p_objMarker1Data, int[] p_objMarker2Data,
            int p_nPastePosition)
        {
            try {
                switch (p_nPastePosition) {
                    case (int)PastePosition.PASTE_END:
                    case (int)PastePosition.PASTE_START:
                    case (int)PastePosition.PASTE_SAMPLE:
                        ArbPaste(p_objPasteData, p_objMarker1Data, p_objMarker2Data, p_nPastePosition);
                        break;

                    case (int)PastePosition.REPLACE:
                        ArbReplace(p_objPasteData, p_objMarker1Data, p_objMarker2Data);
                        break;
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Inserts the same block into every waveform at one sample position and records an undo
        /// entry for each. The position comes from the current waveform: the active cursor for
        /// PASTE_SAMPLE, its first visible sample for PASTE_START, or one past its last visible
        /// sample for PASTE_END. A null block returns before anything changes. Any other failure is
        /// caught here, leaving waveforms that were already pasted changed and their entries
        /// pushed.
        /// </summary>
        public void ArbPaste(double[] p_objPasteData, int[] p_objMarker1Data, int[] p_objMarker2Data,
            int p_nPastePosition)
        {
            try {
                bool bSelectedCursor = false;
                long nStartPoint = 0;
                long nEndPoint = 0;

                if (p_objPasteData == null) {
                    return;
                }

                EditWaveform objWfmEdit;

                // For PASTE_SAMPLE, GetActiveCursorPoint fills both points and the flag that
                // SetCursorPosinStack uses; the other cases leave nEndPoint at 0 and the flag
                // false.
                switch (p_nPastePosition) {
                    case (int)PastePosition.PASTE_SAMPLE:
                        GetActiveCursorPoint(ref nStartPoint, ref nEndPoint, ref bSelectedCursor);
                        break;

                    case (int)PastePosition.PASTE_START:
                        nStartPoint = m_objWfmData[m_nCurrentWfmIndex].xMin;
                        break;

                    case (int)PastePosition.PASTE_END:
                        // The block goes in after the last sample in view.
                        nStartPoint = m_objWfmData[m_nCurrentWfmIndex].xMax + 1;
                        break;
                }

                // The insert point is computed once, before this loop, so every waveform gets the
                // block at the same index even if their views differ.
                for (int nLoop = 0; nLoop < m_nWfmCount; nLoop++) {
                    //add it to the undo stack
                    objWfmEdit = new EditWaveform(1, 1);
                    objWfmEdit.m_nStart = nStartPoint;
                    // m_nEnd, m_nEditXMax and m_nEditXMin record this waveform's view as it was
                    // before the insert.
                    objWfmEdit.m_nEnd = m_objWfmData[nLoop].xMax;
                    objWfmEdit.m_nOperationType = EditOperation.FROMUSRDEF;
                    objWfmEdit.m_nEditXMax = m_objWfmData[nLoop].xMax;
                    objWfmEdit.m_nEditXMin = m_objWfmData[nLoop].xMin;
                    // The entry holds references to the caller's arrays, not copies. Later changes
                    // to those arrays change what undo and redo insert or remove.
                    objWfmEdit.m_aWfmData = p_objPasteData;
                    objWfmEdit.m_aMkr1Data = p_objMarker1Data;
                    objWfmEdit.m_aMkr2Data = p_objMarker2Data;
                    objWfmEdit.m_nWfmID = nLoop;

                    SetCursorPosinStack(ref objWfmEdit, bSelectedCursor, nStartPoint, nEndPoint);

                    //Insert Waveforms at the current cursor position; a failed insert throws
                    //before its undo entry is pushed
                    ArbWfmPasteWithinDisp(p_objPasteData, p_objMarker1Data, p_objMarker2Data,
                         nStartPoint, nLoop);
                    m_objUndoStack.Push(objWfmEdit);
#region ZOOM POSITIONING
                    // At full view the visible range is stretched to include the inserted samples;
                    // when zoomed, only the right edge is clamped to the new last sample.
                    if (m_objZoomPosStack.Count == 0) {
                        m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                    } else if (m_objWfmData[nLoop].xMax > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                        m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                    }
                    #endregion
                }

                // Undo is enabled only after every waveform has been pasted. Scroll limits and the
                // y-axis then follow the new lengths.
                FireEnableUndoEvent(true);
                SetScrollHDim();
                if (m_objZoomPosStack.Count == 0) {
                    SetYAxisParam();
                }
                InvalidateDispComp();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Inserts a block of samples and markers into waveform p_nWfmIndex, so the new record is
        /// the prefix, then the block, then the old samples from p_nStartPoint on. Example:
        /// inserting a 20-sample block at 30 into 100 samples gives 120 samples, with the block at
        /// 30..49 and old samples 30..99 at 50..119. p_nStartPoint must lie between 0 and the old
        /// length, and the marker blocks must be as long as the data block. Otherwise Array.Copy
        /// throws and the exception is rethrown to the caller. xMax is left for the caller to
        /// adjust.
        /// </summary>
        public void ArbWfmPasteWithinDisp(double[] p_nPasteData, int[] p_objMarker1Data, int[] p_objMarker2Data,
            long p_nStartPoint, int p_nWfmIndex)
        {
            try {
                long lNewRecordSize = m_objWfmData[p_nWfmIndex].Data.GetLength(0) + p_nPasteData.GetLength(0);

                //Temporary locations to store the data
                double[] aTempData = new double[lNewRecordSize];
                int[] aTempMkr1 = new int[lNewRecordSize];
                int[] aTempMkr2 = new int[lNewRecordSize];

                long lLoop = 0;
                //Copies from start to the Start point          
                Array.Copy(m_objWfmData[p_nWfmIndex].Data, aTempData, (int)p_nStartPoint);
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr1, aTempMkr1, (int)p_nStartPoint);
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr2, aTempMkr2, (int)p_nStartPoint);
                lLoop = p_nStartPoint;

                long lTemp = 0;
                //user defined data is pasted next to the start Point
                Array.Copy(p_nPasteData, (int)lTemp, aTempData, (int)lLoop, p_nPasteData.GetLength(0));
                Array.Copy(p_objMarker1Data, (int)lTemp, aTempMkr1, (int)lLoop, p_objMarker1Data.GetLength(0));
                Array.Copy(p_objMarker2Data, (int)lTemp, aTempMkr2, (int)lLoop, p_objMarker2Data.GetLength(0));
                lLoop = lLoop + p_nPasteData.GetLength(0);

                //Data is pasted till the end
                lTemp = p_nStartPoint;
                // The tail count is the new length minus the end of the block, which equals the
                // old length minus p_nStartPoint (120 - 50 = 70 in the example above).
                int nTempEndPoint = (int)(aTempData.GetLength(0) - lLoop);
                Array.Copy(m_objWfmData[p_nWfmIndex].Data,
                    (int)lTemp, aTempData, (int)(lLoop),
                    (int)(nTempEndPoint));
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr1,
                (int)lTemp, aTempMkr1, (int)(lLoop),
                (int)(nTempEndPoint));
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr2,
                     (int)lTemp, aTempMkr2, (int)(lLoop),
                     (int)(nTempEndPoint));

                // The new arrays themselves become the waveform's arrays; nothing is copied again.
                SetWaveformData((int)lNewRecordSize, aTempData, aTempMkr1, aTempMkr2, p_nWfmIndex);

                InvalidateDispComp();
            } catch (Exception ex) {
                throw;
            }
        }

        /// <summary>
        /// Copies the samples between the two cursors of the current waveform to the clipboard as
        /// text. Each sample becomes one line holding the value, marker 1 and marker 2, separated
        /// by tabs. The numbers are formatted with ToString, which uses the current culture. A
        /// failure is only written to the trace output.
        /// </summary>
        public void CopyToClipBoard()
        {
            DataObject objData = new DataObject();
            int i = 0;
            string strData = "";
            bool bSelectedCursor = false;
            long nCursor1 = 0;
            long nCursor2 = 0;

            // The entry only carries the selected slices here and is not pushed on the undo stack.
            EditWaveform objWfmEdit = new EditWaveform();

            try {
                GetCursorPoint(ref nCursor1, ref nCursor2, ref bSelectedCursor);
                objWfmEdit.m_nStart = nCursor1;
                objWfmEdit.m_nEnd = nCursor2;
                objWfmEdit.m_nOperationType = EditOperation.COPIED;
                objWfmEdit.m_aWfmData = GetEditedData(nCursor1, nCursor2, m_nCurrentWfmIndex);
                objWfmEdit.m_aMkr1Data = GetEditedMkr1Data(nCursor1, nCursor2, m_nCurrentWfmIndex);
                objWfmEdit.m_aMkr2Data = GetEditedMkr2Data(nCursor1, nCursor2, m_nCurrentWfmIndex);

                // An empty selection leaves the clipboard unchanged. Otherwise the text is set as
                // DataFormats.Text with conversion to compatible formats allowed, and
                // SetDataObject's true keeps it on the clipboard after the application exits.
                if (objWfmEdit.m_aWfmData.GetLength(0) != 0) {
                    for (i = 0; i < objWfmEdit.m_aWfmData.GetLength(0); i++) {
                        strData = strData + objWfmEdit.m_aWfmData[i].ToString() + '\t' +
                            objWfmEdit.m_aMkr1Data[i].ToString() + '\t' +
                            objWfmEdit.m_aMkr2Data[i].ToString();

                        strData = strData + '\n';
                    }

                    // replace it in dataobject as a text
                    objData.SetData(DataFormats.Text, true, strData);

                    // put dataobject onto clipboard
                    Clipboard.SetDataObject(objData, true);
                }
            } catch (Exception ex){
                 Trace.WriteLine("Exception in CopyToClipBoard DisplayComponent");
            }
        }

      /// <summary>
      /// Stores the three arrays as waveform p_nWfmIndex's data and markers. The caller's arrays
      /// themselves are kept, so the caller must not reuse them. p_nSize does not limit the stored
      /// length.
      /// </summary>
      private void SetWaveformData(int p_nSize, double[] p_aTempData, int[] p_aMkr1Data, int[] p_aMkr2Data,
             int p_nWfmIndex)
        {
            try{
				 m_objWfmData[p_nWfmIndex].Data = null;
                m_objWfmData[p_nWfmIndex].Data = new double[p_nSize];
                m_objWfmData[p_nWfmIndex].mrkr1 = new int[p_nSize];
                m_objWfmData[p_nWfmIndex].mrkr2 = new int[p_nSize];

                m_objWfmData[p_nWfmIndex].Data = p_aTempData;
                m_objWfmData[p_nWfmIndex].mrkr1 = p_aMkr1Data;
                m_objWfmData[p_nWfmIndex].mrkr2 = p_aMkr2Data;
            }  catch (Exception ex){
               }
        }

        /// <summary>
        /// Redoes one step across all waveforms, popping one entry per waveform from waveform 0
        /// upward, the reverse of the undo order, and pushing each back on the undo stack. The
        /// starting entry, marked CUT with zeroed cursors, is what sets the cursors when the loop
        /// does not run.
        /// </summary>
        public void ArbWfmRedo()
        {
            EditWaveform objWfmEdit = new EditWaveform();
            objWfmEdit.m_nCursor1Pos = 0;
            objWfmEdit.m_nCursor2Pos = 0;
            objWfmEdit.m_nReplaceCursor1Pos = 0;
            objWfmEdit.m_nReplaceCursor2Pos = 0;
            objWfmEdit.m_nOperationType = EditOperation.CUT;
            try {
                for (int nLoop = 0; nLoop < m_nWfmCount; nLoop++) {
                    // An empty redo stack stops the loop, but unlike in undo, the y-axis, cursor
                    // and scroll updates below still run.
                    if (m_objRedoStack.Count == 0) {
                        FireEnableRedoEvent(false);
                        InvalidateDispComp();
                        break;
                    }
                    objWfmEdit = (EditWaveform)m_objRedoStack.Pop();

                    if (m_objRedoStack.Count == 0) {
                        FireEnableRedoEvent(false);
                    }
                    long lTemp = 0;

                    // A cut is redone by removing the stored block again at m_nStart. If the
                    // record is already shorter than the block, the method returns at once,
                    // skipping the remaining waveforms and the display updates.
                    if (objWfmEdit.m_nOperationType == EditOperation.CUT) {
                        lTemp = m_objWfmData[nLoop].Data.GetLength(0) - objWfmEdit.m_aWfmData.GetLength(0);
                        if (lTemp >= 0) {
                            ModifyWfmData(objWfmEdit, nLoop);
#region ZOOM POSITIONING
                            // Same zoom handling as after a removal in undo: full view when no
                            // zoom level is saved; otherwise clamp the right edge and drop the
                            // zoom if the left edge is past the end.
                            if (m_objZoomPosStack.Count == 0) {
                            m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                            } else {
                                if (m_objWfmData[nLoop].xMax > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                                    m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                                }
                                if (m_objWfmData[nLoop].xMin > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                                    ArbZoomFit();
                                }
                            }
#endregion
                        } else {
                            return;
                        }
                    }

                    // A paste is redone by inserting the stored block again at m_nStart,
                    // lengthening the record.
                    if (objWfmEdit.m_nOperationType == EditOperation.FROMUSRDEF) {
                        ArbWfmPasteWithinDisp(objWfmEdit.m_aWfmData, objWfmEdit.m_aMkr1Data, objWfmEdit.m_aMkr2Data,
                            objWfmEdit.m_nStart, nLoop);
#region ZOOM POSITIONING
                        if (m_objZoomPosStack.Count == 0) {
                            m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                        } else if (m_objWfmData[nLoop].xMax > m_objWfmData[nLoop].Data.GetLength(0) - 1) {
                            m_objWfmData[nLoop].xMax = m_objWfmData[nLoop].Data.GetLength(0) - 1;
                        }
		#endregion
                    }


                    // The freehand call swaps the entry's block with the samples on screen, so the
                    // same call serves both undo and redo.
                    if (objWfmEdit.m_nOperationType == EditOperation.FREEHANDEDITIING) {
                        ArbUndoRedoFreeHandDraw(ref objWfmEdit);
                    }

                    if (objWfmEdit.m_nOperationType == EditOperation.RESIZE) {
                        ArbWfmUndoRedoResize(ref objWfmEdit, nLoop);
                    }

                    if (objWfmEdit.m_nOperationType == EditOperation.REPLACED) {
                        ArbReplace(ref objWfmEdit);
                    }

                    // Undo is re-enabled after each entry that is applied.
                    m_objUndoStack.Push(objWfmEdit);
                    FireEnableUndoEvent(true);
                }
                
                if (m_objZoomPosStack.Count == 0) {
                SetYAxisParam();
                }

                // The cursors are set from the last entry popped: a replace uses its saved replace
                // positions, and other operations use the ordinary ones.
                ValidateCursorPos();

                //Set the cursor to its previous position
                if (objWfmEdit.m_nOperationType == EditOperation.REPLACED) {
                    SetCursorPosition(objWfmEdit.m_nReplaceCursor1Pos, objWfmEdit.m_nReplaceCursor2Pos);
                } else {
                    SetCursorPosition(objWfmEdit.m_nCursor1Pos, objWfmEdit.m_nCursor2Pos);
                }

                SetScrollHDim();
                InvalidateDispComp();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Swaps a same-length block between the entry and waveform m_nWfmID, starting at m_nStart.
        /// The new arrays take the prefix and tail from the current record and the middle from the
        /// entry. The entry's arrays are then overwritten with the samples that were on screen, so
        /// a second call restores them. Example: with 100 samples, start 40 and a 10-sample block,
        /// 0..39 are copied, 40..49 come from the entry and 50..99 are copied, so the record stays
        /// 100 samples long.
        /// </summary>
        public void ArbUndoRedoFreeHandDraw(ref EditWaveform p_objWfmEdit)
        {
            long lTemp = 0;
            long lTotalRecordLength = m_objWfmData[p_objWfmEdit.m_nWfmID].Data.GetLength(0);

            double[] ExTempData = new double[lTotalRecordLength];
            int[] ExTempmkr1Data = new int[lTotalRecordLength];
            int[] ExTempmkr2Data = new int[lTotalRecordLength];

            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].Data, ExTempData, (int)p_objWfmEdit.m_nStart);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1, ExTempmkr1Data, (int)p_objWfmEdit.m_nStart);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2, ExTempmkr2Data, (int)p_objWfmEdit.m_nStart);

            Array.Copy(p_objWfmEdit.m_aWfmData, 0, ExTempData, (int)p_objWfmEdit.m_nStart, p_objWfmEdit.m_aWfmData.GetLength(0));
            Array.Copy(p_objWfmEdit.m_aMkr1Data, 0, ExTempmkr1Data, (int)p_objWfmEdit.m_nStart,
    p_objWfmEdit.m_aMkr1Data.GetLength(0));
            Array.Copy(p_objWfmEdit.m_aMkr2Data, 0, ExTempmkr2Data, (int)p_objWfmEdit.m_nStart,
            p_objWfmEdit.m_aMkr2Data.GetLength(0));

            // lTemp is the first sample after the block, and lTemp2 is the number of samples from
            // there to the end.
            lTemp = p_objWfmEdit.m_aWfmData.GetLength(0) + p_objWfmEdit.m_nStart;

            long lTemp2 = m_objWfmData[p_objWfmEdit.m_nWfmID].Data.GetLength(0) - p_objWfmEdit.m_nStart - p_objWfmEdit.m_aWfmData.GetLength(0);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].Data, (int)lTemp, ExTempData, (int)lTemp, (int)lTemp2);

            //set the markers
            if (m_bMarkerVisible) {
                // With markers visible and m_nMkrSelected at 0, the marker tail is measured from
                // the marker 1 block; otherwise it reuses the data block's bounds.
                if (m_nMkrSelected == 0) {
                    lTemp = p_objWfmEdit.m_aMkr1Data.GetLength(0) + p_objWfmEdit.m_nStart;
                    lTemp2 = m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1.GetLength(0) - p_objWfmEdit.m_nStart -
p_objWfmEdit.m_aMkr1Data.GetLength(0);
                } else if (m_nMkrSelected == 0) {
                    lTemp = p_objWfmEdit.m_aMkr2Data.GetLength(0) + p_objWfmEdit.m_nStart;
                    lTemp2 = m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2.GetLength(0) - p_objWfmEdit.m_nStart -
                        p_objWfmEdit.m_aMkr2Data.GetLength(0);
                }
            }

            // Both marker tails use the same bounds, so the marker blocks are expected to match
            // the data block in length.
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1, (int)lTemp, ExTempmkr1Data, (int)lTemp, (int)lTemp2);
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2, (int)lTemp, ExTempmkr2Data, (int)lTemp, (int)lTemp2);

            //copy the undone data
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].Data, p_objWfmEdit.m_nStart,
p_objWfmEdit.m_aWfmData, 0, p_objWfmEdit.m_aWfmData.GetLength(0));
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1, p_objWfmEdit.m_nStart,
p_objWfmEdit.m_aMkr1Data, 0, p_objWfmEdit.m_aMkr1Data.GetLength(0));
            Array.Copy(m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2, p_objWfmEdit.m_nStart,
                p_objWfmEdit.m_aMkr2Data, 0, p_objWfmEdit.m_aMkr2Data.GetLength(0));

            // By this point the entry's arrays hold the on-screen samples that are being replaced.
            // Only the arrays assigned next are kept, and the length and xMax are unchanged.
            m_objWfmData[p_objWfmEdit.m_nWfmID].Data = new double[lTotalRecordLength];
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1 = new int[lTotalRecordLength];
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2 = new int[lTotalRecordLength];

            m_objWfmData[p_objWfmEdit.m_nWfmID].Data = ExTempData;
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr1 = ExTempmkr1Data;
            m_objWfmData[p_objWfmEdit.m_nWfmID].mrkr2 = ExTempmkr2Data;
        }

        /// <summary>
        /// Removes a block of the entry's data length at m_nStart from the current waveform
        /// (m_nCurrentWfmIndex, not the entry's m_nWfmID) and sets xMax to show the whole shorter
        /// record. Example: with 120 samples and a 20-sample block at 30, 0..29 are kept and
        /// 50..119 move to 30..99, giving 100 samples. The cursors are not moved here.
        /// </summary>
        public void ArbUndoPaste(EditWaveform p_objWfmEdit)
        {
            long lTemp = 0;
            try {
                long lIncr = m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - p_objWfmEdit.m_aWfmData.GetLength(0);
                double[] ExTempData = new double[(int)lIncr];
                int[] ExTempmkr1Data = new int[(int)lIncr];
                int[] ExTempmkr2Data = new int[(int)lIncr];

                Array.Copy(m_objWfmData[m_nCurrentWfmIndex].Data, ExTempData, (int)p_objWfmEdit.m_nStart);
                Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1, ExTempmkr1Data, (int)p_objWfmEdit.m_nStart);
                Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2, ExTempmkr2Data, (int)p_objWfmEdit.m_nStart);

                lTemp = p_objWfmEdit.m_nStart;

                long lTemp2 = p_objWfmEdit.m_nStart + p_objWfmEdit.m_aWfmData.GetLength(0);
                int lTemp3 = (int)(m_objWfmData[m_nCurrentWfmIndex].Data.GetLength(0) - lTemp2);
                Array.Copy(m_objWfmData[m_nCurrentWfmIndex].Data,
                    (int)lTemp2, ExTempData, (int)lTemp, lTemp3);
                Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr1,
                    (int)lTemp2, ExTempmkr1Data, (int)lTemp, lTemp3);
                Array.Copy(m_objWfmData[m_nCurrentWfmIndex].mrkr2,
                    (int)lTemp2, ExTempmkr2Data, (int)lTemp, lTemp3);

                m_objWfmData[m_nCurrentWfmIndex].Data = new double[(int)lIncr];
                m_objWfmData[m_nCurrentWfmIndex].Data = ExTempData;
                m_objWfmData[m_nCurrentWfmIndex].mrkr1 = ExTempmkr1Data;
                m_objWfmData[m_nCurrentWfmIndex].mrkr2 = ExTempmkr2Data;
                m_objWfmData[m_nCurrentWfmIndex].xMax = lIncr - 1;
                InvalidateDispComp();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Removes a block of p_objwfm.m_aWfmData's length, starting at m_nStart, from waveform
        /// p_nWfmIndex, and places both cursors at m_nStart. Example: with 120 samples and a
        /// 20-sample block at 30, 0..29 are kept and 120 - 20 - 30 = 70 samples move from index 50
        /// to index 30, giving 100 samples. The block must lie inside the record. xMax is left for
        /// the caller.
        /// </summary>
        private void ModifyWfmData(EditWaveform p_objwfm, int p_nWfmIndex)
        {
            int lsize = p_objwfm.m_aWfmData.GetLength(0);
            //Prepare for Undo or Redo
            try {
                long lNewRecordSize = m_objWfmData[p_nWfmIndex].Data.GetLength(0) - lsize;

                double[] ExTempData = new double[lNewRecordSize];
                int[] ExTempmkr1Data = new int[lNewRecordSize];
                int[] ExTempmkr2Data = new int[lNewRecordSize];
                int nLoop = 0;

                if (p_objwfm.m_nStart == 0) {
                    m_objCursor1.m_nSamplingIndex = 0;
                    m_objCursor2.m_nSamplingIndex = 0;
                }

                Array.Copy(m_objWfmData[p_nWfmIndex].Data, ExTempData, (int)p_objwfm.m_nStart);
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr1, ExTempmkr1Data, (int)p_objwfm.m_nStart);
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr2, ExTempmkr2Data, (int)p_objwfm.m_nStart);

                nLoop = (int)p_objwfm.m_nStart;

                // Both cursors move to m_nStart, where the samples that followed the removed block
                // now begin.
                if (p_objwfm.m_nStart == 0) {
                    m_objCursor1.m_nSamplingIndex = 0;
                    m_objCursor2.m_nSamplingIndex = 0;
                } else {
                    m_objCursor1.m_nSamplingIndex = nLoop;
                    m_objCursor2.m_nSamplingIndex = nLoop;
                }

                // lTemp counts the samples after the block, and lTemp2 is where they start in the
                // old record.
                long lTemp = m_objWfmData[p_nWfmIndex].Data.GetLength(0) - p_objwfm.m_aWfmData.GetLength(0) -
                    p_objwfm.m_nStart;

                long lTemp2 = p_objwfm.m_nStart + p_objwfm.m_aWfmData.GetLength(0);
                Array.Copy(m_objWfmData[p_nWfmIndex].Data,
                    (int)lTemp2, ExTempData, (int)nLoop, (int)lTemp);
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr1,
                    (int)lTemp2, ExTempmkr1Data, (int)nLoop, (int)lTemp);
                Array.Copy(m_objWfmData[p_nWfmIndex].mrkr2,
                    (int)lTemp2, ExTempmkr2Data, (int)nLoop, (int)lTemp);

                // The length passed is taken from the built array, so it matches what was copied.
                SetWaveformData((int)ExTempData.GetLength(0), ExTempData, ExTempmkr1Data, ExTempmkr2Data,
                    p_nWfmIndex);
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Turns box zoom on or off. Turning it on disables editing and shows the zoom cursor.
        /// Turning it off ends any drag, hides the user rectangle, disables the three zoom-in
        /// events and restores the first pending edit mode, checked in the order freehand,
        /// horizontal, vertical, then m_bRestorePDEdit, clearing only that mode's flag.
        /// </summary>
        public void SetArbZoomIn(bool p_bValue)
        {
            m_bZoom = p_bValue;

            if (m_bZoom) {
                FireEnableEditEvent(false);
                m_bRestoreEdit = false;
                UpdateSystemCursor(SystemCursor.CURSOR_ZOOM, m_WfmDisplayPicCtrl);
            } else {
                m_bIsDragging = false;
                m_bUserRectVisible = false;
                FireEnableZoomInEvent(0, false);
                FireEnableZoomInEvent(2, false);
                FireEnableZoomInEvent(1, false);
                if (m_bRestoreFreeHandEdit) {
                    m_bRestoreFreeHandEdit = false;
                    SetEditMode(0, true);
                } else if (m_bRestoreHorizEdit) {
                    m_bRestoreHorizEdit = false;
                    SetEditMode(1, true);
                } else if (m_bRestoreVerticalEdit) {
                    m_bRestoreVerticalEdit = false;
                    SetEditMode(2, true);
                } else if (m_bRestorePDEdit) {
                    m_bRestorePDEdit = false;
                    SetEditMode(3, true);
                }

                UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
            }
        }

        /// <summary>
        /// Applies the zoom rectangle to all waveforms. SetZoomLimits supplies the new x and y
        /// limits; a negative x limit cancels box zoom, and a span under 10 samples only repaints,
        /// so no level is saved (limits 200 and 205 differ by 5, so nothing changes). Otherwise the
        /// current waveform's view is pushed as the level ArbZoomOut returns to, and every waveform
        /// gets the same limits.
        /// </summary>
        private void ArbZoom()
        {
            long xMin = 0;
            long xMax = 0;
            double YMax = 0;
            double YMin = 0;

            try {
                SetZoomLimits(ref xMin, ref xMax, ref YMax, ref YMin);

                if (xMin < 0 || xMax < 0) {
                    m_bZoom = false;
                    return;
                }

                if ((xMax - xMin) < 10) {
                    InvalidateDispComp();
                    return;
                }
                ZoomPositionInfo objWfmZoomPos = new ZoomPositionInfo(m_objWfmData[m_nCurrentWfmIndex].xMin,
                    m_objWfmData[m_nCurrentWfmIndex].xMax,
                    m_objWfmData[m_nCurrentWfmIndex].yMin,
                    m_objWfmData[m_nCurrentWfmIndex].yMax);
                m_objZoomPosStack.Push(objWfmZoomPos);
                for (int i = 0; i < m_nWfmCount; i++) {
                    m_objWfmData[i].xMax = xMax;
                    m_objWfmData[i].xMin = xMin;
                    m_objWfmData[i].yMax = YMax;
                    m_objWfmData[i].yMin = YMin;
                }

                SetYAxisMaxVal(YMax);
                SetYAxisMinVal(YMin);

                // Vertical scroll limits are updated unless in horizontal zoom, and horizontal
                // ones unless in vertical zoom.
                if (!m_bHorizontalZoom) {
                    SetScrollVDim();
                }

                if (!m_bVerticalZoom) {
                    SetScrollHDim();
                }

                UpdateState();
                InvalidateDispComp();
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Steps back one zoom level by popping the saved view and handing it to
        /// UpdateScrollValues. With nothing saved, it only hides the horizontal scrollbar,
        /// refreshes the cursors and clears the max-zoom flag. In both paths editing stays disabled
        /// while box or horizontal zoom mode is on.
        /// </summary>
        public void ArbZoomOut()
        {
            ZoomPositionInfo objWfmZoomPos;
            try {
                ResetUserRect();

                if (m_objZoomPosStack.Count == 0) {
                    hScrollBar1.Hide();
                    m_bMaxZoomLevelReached = false;
                    UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
                    UpdateSystemCursor(m_objCurrentSystemCursorType, this);
                    if (m_bZoom || m_bHorizontalZoom) {
                        FireEnableEditEvent(false);
                        m_bRestoreEdit = false;
                    }
                    return;
                }

                objWfmZoomPos = (ZoomPositionInfo)m_objZoomPosStack.Pop();
                m_bMaxZoomLevelReached = false;

                UpdateScrollValues(objWfmZoomPos);

                // The current cursor type is switched to the zoom cursor and recorded in
                // m_objCurrentSystemCursorType, so later UpdateSystemCursor calls keep showing it.
                m_objCurrentSystemCursorType = SystemCursor.CURSOR_ZOOM;
                UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);

                UpdateState();
                SetScrollHDim();
                InvalidateDispComp();

                if (m_bZoom || m_bHorizontalZoom) {
                    FireEnableEditEvent(false);
                    m_bRestoreEdit = false;
                }
            } catch (Exception ex) {
            }
        }

        /// <summary>
        /// Returns to the view saved before the first zoom-in: all later levels are discarded and
        /// the bottom entry is popped and restored, leaving the stack empty. It also turns off box
        /// and horizontal zoom. The stack must hold at least one entry, because Pop on an empty
        /// stack throws InvalidOperationException.
        /// </summary>
        public void ArbZoomFit()
        {
            m_bZoom = false;
            m_bHorizontalZoom = false;

            // The one entry left is the view saved by the first ArbZoom push.
            while (m_objZoomPosStack.Count > 1) {
                m_objZoomPosStack.Pop();
            }

            ZoomPositionInfo objWfmZoomPos = (ZoomPositionInfo)m_objZoomPosStack.Pop();
            UpdateScrollValues(objWfmZoomPos);
            UpdateState();

            ResetUserRect();
            hScrollBar1.Hide();
            SetScrollVDim();
            UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
            UpdateSystemCursor(m_objCurrentSystemCursorType, this);
            m_bMaxZoomLevelReached = false;
            InvalidateDispComp();
        }

        /// <summary>
        /// Clears the stored corners of the drawn zoom rectangle.
        /// </summary>
        private void ResetUserRect()
        {
            m_nRectStartXPoint = 0;
            m_nRectStartYPoint = 0;
            m_nRectEndXPoint = 0;
            m_nRectEndYPoint = 0;
        }

        /// <summary>
        /// Mode 0 sets box zoom and mode 1 sets horizontal zoom from p_bChecked, each switching the
        /// other off; any other value leaves both flags unchanged. If any zoom mode, vertical
        /// included, is then on, editing is disabled and the zoom cursor is shown. Otherwise
        /// editing is enabled and the first pending freehand, horizontal or vertical edit mode is
        /// restored, in that order.
        /// </summary>
        public void SetZoomMode(int p_bZoomMode, bool p_bChecked)
        {
            try {
                switch (p_bZoomMode) {
                    case 0:
                        m_bZoom = p_bChecked;
                        m_bHorizontalZoom = false;
                        break;
                    case 1:
                        m_bZoom = false;
                        m_bHorizontalZoom = p_bChecked;
                        if (m_bHorizontalZoom) {
                            // m_bHZoomFlag is set here when horizontal zoom turns on and is not
                            // cleared by this method.
                            m_bHZoomFlag = true;
                        }
                        break;
                }

                if (m_bZoom || m_bVerticalZoom || m_bHorizontalZoom) {
                    FireEnableEditEvent(false);
                    m_bRestoreEdit = false;
                    m_objCurrentSystemCursorType = SystemCursor.CURSOR_ZOOM;
                    UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
                } else {
                    m_bIsDragging = false;
                    m_bUserRectVisible = false;
                    FireEnableZoomInEvent(0, false);
                    FireEnableZoomInEvent(2, false);
                    FireEnableZoomInEvent(1, false);
                    FireEnableEditEvent(true);
                    m_bRestoreEdit = true;
                    if (m_bRestoreFreeHandEdit) {
                        m_bRestoreFreeHandEdit = false;
                        SetEditMode(0, true);
                    } else if (m_bRestoreHorizEdit) {
                        m_bRestoreHorizEdit = false;
                        SetEditMode(1, true);
                    } else if (m_bRestoreVerticalEdit) {
                        m_bRestoreVerticalEdit = false;
                        SetEditMode(2, true);
                    }
                    UpdateSystemCursor(m_objCurrentSystemCursorType, m_WfmDisplayPicCtrl);
                    UpdateSystemCursor(m_objCurrentSystemCursorType, this);
                }
                InvalidateDispComp();
            } catch (Exception ex) {
            }
        }
    }
}
