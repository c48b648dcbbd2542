/*
 * These tests drive an ArbDisplayWfm placed in a shown Form, as a document window would. The
 * constructor loads a 1000-sample ramp with all-zero markers at a 1 MHz clock. Mouse input is
 * simulated by invoking the protected Control handlers through reflection. Results are read back
 * through the display's getters, its public fields and its events. xUnit builds a new instance for
 * each test, so every test starts from the freshly loaded ramp, and Dispose closes the form
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DisplayComponent;
using Xunit;

namespace WaveExpress.Tests
{
    // The waveform display and editor as a document window drives it: data and markers in, then the
    // toolbar calls and the mouse on the plot.
    public class ArbDisplayWfmTests : IDisposable
    {
        /// <summary>
        /// Sample count of the ramp; X spreads these samples over N - 1 intervals of the plot
        /// width.
        /// </summary>
        const int N = 1000;
        readonly Form m_objForm = new Form { ClientSize = new Size(700, 500) };
        readonly ArbDisplayWfm m_objDisp = new ArbDisplayWfm { Size = new Size(700, 500) };
        /// <summary>
        /// Reference ramp that is never handed to the display; only clones are, so comparisons
        /// against it stay valid after edits.
        /// </summary>
        readonly double[] m_aRamp = new double[N];
        /// <summary>
        /// Written by the ArbMouseMoveEvt handler on every mouse move, and read by
        /// SampleUnderMiddle and the zoom test.
        /// </summary>
        ArbDisplayWfm.Coordinate m_objLastMove;

        public ArbDisplayWfmTests()
        {
            // Values run from 0 to 0.999; for example, sample 500 holds 0.5.
            for (int i = 0; i < N; i++)
                m_aRamp[i] = i / (double)N;
            m_objForm.Controls.Add(m_objDisp);
            m_objForm.Show();
            // Subscribed before any mouse call, so every simulated move updates m_objLastMove.
            m_objDisp.ArbMouseMoveEvt += (s, e) => m_objLastMove = e.MouseMoveEvent;
            // At 1e6 samples per second one sample lasts 1 µs, so the times 2e-4 and 5e-4 given to
            // SetCursorPosition land on samples 200 and 500.
            m_objDisp.SetClockValue(1e6);
            m_objDisp.SetDataValue(0, (double[])m_aRamp.Clone());
            m_objDisp.SetMarkerValue(0, new int[N], new int[N]);
            // Loaded only after its data and markers are set for slot 0.
            m_objDisp.LoadWaveForm(0);
        }

        public void Dispose()
        {
            // Disposing the form also disposes the display it contains.
            m_objForm.Dispose();
        }

        /// <summary>
        /// The plot picture box receives the simulated mouse input, while the display itself
        /// receives the clicks on cursor heads.
        /// </summary>
        PictureBox Plot { get { return m_objDisp.m_WfmDisplayPicCtrl; } }

        // Plot x of a sample while the whole waveform is in view.
        int X(long sample)
        {
            // Rounded linear map: sample 0 maps to x 0 and sample 999 to the full plot width. It
            // is only valid while the whole waveform is in view.
            return (int)Math.Round(sample * (double)Plot.Width / (N - 1));
        }

        static void Mouse(Control target, string handler, MouseButtons button, int x, int y)
        {
            // OnMouseDown, OnMouseMove and OnMouseUp are protected, so they are found by name and
            // invoked with a single click count and zero wheel delta; a misspelt name makes
            // GetMethod return null.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>
        /// Press, one move at the midpoint, a move to the end, then release. When the start and end
        /// are equal, as in point drawing, this behaves as a click.
        /// </summary>
        void Drag(int x1, int y1, int x2, int y2)
        {
            Mouse(Plot, "OnMouseDown", MouseButtons.Left, x1, y1);
            Mouse(Plot, "OnMouseMove", MouseButtons.Left, (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse(Plot, "OnMouseMove", MouseButtons.Left, x2, y2);
            Mouse(Plot, "OnMouseUp", MouseButtons.Left, x2, y2);
        }

        long SampleUnderMiddle()
        {
            // A move with no button held at the plot centre; the handler fills m_objLastMove
            // before the call returns.
            Mouse(Plot, "OnMouseMove", MouseButtons.None, Plot.Width / 2, Plot.Height / 2);
            return m_objLastMove.m_nSamplingIndex;
        }

        [Fact]
        public void BoxZoomShowsTheDraggedSpanAndZoomFitShowsAllAgain()
        {
            // The centre of the full view lies near sample (N - 1) / 2 = 499.5.
            Assert.InRange(SampleUnderMiddle(), 498, 501);
            Assert.Equal(m_aRamp[m_objLastMove.m_nSamplingIndex], m_objLastMove.m_nVoltValue);

            // The box covers samples 200 to 400 and nearly the full height, so after zooming the
            // centre falls near sample 300.
            m_objDisp.SetZoomMode(0, true);
            Drag(X(200), 20, X(400), Plot.Height - 20);
            Assert.InRange(SampleUnderMiddle(), 298, 302);

            m_objDisp.ArbZoomFit();
            Assert.InRange(SampleUnderMiddle(), 498, 501);
        }
        [Fact]
        public void CursorsArePlacedBySampleOrTimeAndDraggedByTheirLine()
        {
            ArbDisplayWfm.CursorPosition objDragged = new ArbDisplayWfm.CursorPosition();
            m_objDisp.cursorDragBegin += (s, e) => objDragged = e.CursorDragEvent;

            m_objDisp.SetCursorPosition(100L, 300L);
            Assert.Equal(100, m_objDisp.m_objCursor1.m_nSamplingIndex);
            Assert.Equal(m_aRamp[300], m_objDisp.m_objCursor2.m_nAmplitude);
            // Out-of-range samples are clamped to 0 and N - 1 = 999.
            m_objDisp.SetCursorPosition(-5L, 5000L);
            Assert.Equal(new long[] { 0, N - 1 }, new[] { m_objDisp.m_objCursor1.m_nSamplingIndex, m_objDisp.m_objCursor2.m_nSamplingIndex });
            m_objDisp.SetCursorPosition(2e-4, 5e-4);
            Assert.Equal(new long[] { 200, 500 }, new[] { m_objDisp.m_objCursor1.m_nSamplingIndex, m_objDisp.m_objCursor2.m_nSamplingIndex });

            // Pressing at cursor 2's x (sample 500) grabs that cursor and moves it to about sample
            // 700. Cursor 1 stays where it was, and the drag event reports the new position.
            Drag(X(500), 100, X(700), 100);
            Assert.InRange(m_objDisp.m_objCursor2.m_nSamplingIndex, 698, 702);
            Assert.Equal(200, m_objDisp.m_objCursor1.m_nSamplingIndex);
            Assert.Equal(m_objDisp.m_objCursor2.m_nSamplingIndex, objDragged.m_nSamplingIndex);
            Assert.Equal(m_aRamp[objDragged.m_nSamplingIndex], objDragged.m_nAmplitude);
        }

        [Fact]
        public void FreehandDrawAndShiftAreUndoneAndRedone()
        {
            // Freehand drawing at y 10, close to the top edge, puts values above the ramp maximum
            // of 0.999 between samples 100 and 200, while sample 300 is left untouched.
            m_objDisp.SetEditMode(0, true);
            Drag(X(100), 10, X(200), 10);
            // A copy is taken so that later edits cannot change the expected values.
            double[] aDrawn = (double[])m_objDisp.GetWaveformData(0).Clone();
            Assert.True(aDrawn[150] > 1.0);
            Assert.Equal(m_aRamp[300], aDrawn[300]);

            m_objDisp.ArbWfmUndo();
            Assert.Equal(m_aRamp, m_objDisp.GetWaveformData(0));
            m_objDisp.ArbWfmRedo();
            Assert.Equal(aDrawn, m_objDisp.GetWaveformData(0));

            m_objDisp.SetEditMode(0, false);
            // Shifting left by 3 inside samples 0 to 9 rotates the range: new[0] = old[3], and
            // old[0] wraps round to new[7].
            m_objDisp.SetCursorPosition(0L, 9L);
            m_objDisp.Shift_Points = 3;
            m_objDisp.button_Left_Click(true, 0);
            Assert.Equal(aDrawn[3], m_objDisp.GetWaveformData(0)[0]);
            Assert.Equal(aDrawn[0], m_objDisp.GetWaveformData(0)[7]);
            m_objDisp.ArbWfmUndo();
            Assert.Equal(aDrawn, m_objDisp.GetWaveformData(0));
        }

        [Fact]
        public void CopiedCursorRangeIsPastedAtTheStartAndTheUndoTakesItOut()
        {
            // The cursors are given in reverse order; the copied range is still samples 10 to 19,
            // ten lines starting with sample 10.
            m_objDisp.SetCursorPosition(19L, 10L);
            m_objDisp.CopyToClipBoard();
            // One sample per line; the first tab-separated field of each line is the sample value.
            string[] aLines = Clipboard.GetText().Trim('\n').Split('\n');
            Assert.Equal(10, aLines.Length);
            double[] aData = new double[10];
            for (int i = 0; i < 10; i++)
                aData[i] = double.Parse(aLines[i].Split('\t')[0]);
            Assert.Equal(m_aRamp[10], aData[0]);

            // Pasting ten samples at the start gives 1010 samples: positions 0 to 9 hold
            // ramp[10..19], and the original ramp begins at position 10.
            m_objDisp.ArbWfmPaste(aData, new int[10], new int[10], (int)ArbDisplayWfm.PastePosition.PASTE_START);
            double[] aPasted = m_objDisp.GetWaveformData(0);
            Assert.Equal(N + 10, aPasted.Length);
            Assert.Equal(m_aRamp[19], aPasted[9]);
            Assert.Equal(m_aRamp[0], aPasted[10]);

            m_objDisp.ArbWfmUndo();
            Assert.Equal(m_aRamp, m_objDisp.GetWaveformData(0));

            // a paste that fails (no markers) leaves no undo entry that would take samples out
            m_objDisp.ArbWfmPaste(aData, null, null, (int)ArbDisplayWfm.PastePosition.PASTE_START);
            m_objDisp.ArbWfmUndo();
            Assert.Equal(m_aRamp, m_objDisp.GetWaveformData(0));
        }

        // With two waveforms loaded as a book loads them, unloading the first moves the second into
        // its slot, and the undo of a drawing on the second follows it there.
        [Fact]
        public void UndoFollowsTheSecondWaveformIntoTheFirstSlotOnUnload()
        {
            // The second waveform is all zeros and is loaded into slot 1, which is made current so
            // the drawing goes to it.
            double[] aSecond = new double[N];
            m_objDisp.SetDataValue(1, (double[])aSecond.Clone());
            m_objDisp.SetMarkerValue(1, new int[N], new int[N]);
            m_objDisp.SetCurrentWaveformIndex(1);
            m_objDisp.LoadWaveForm(1);
            m_objDisp.SetEditMode(0, true);
            Drag(X(100), 10, X(200), 10);
            Assert.NotEqual(aSecond, m_objDisp.GetWaveformData(1));

            m_objDisp.UnLoadWaveform(0);
            m_objDisp.ArbWfmUndo();
            Assert.Equal(aSecond, m_objDisp.GetWaveformData(0));
        }

        [Fact]
        public void MarkerPatternFillsTheCursorRangeOfTheSelectedMarker()
        {
            bool bEdited = false;
            m_objDisp.ArbEditMkrEvent += (s, e) => bEdited = e.MarkerEditEvent;
            // The cursor range covers samples 4 to 9.
            m_objDisp.SetCursorPosition(4L, 9L);
            // contextMenu1 is private, so it is read through reflection; the test depends on the
            // item order.
            ContextMenu objMenu = (ContextMenu)typeof(ArbDisplayWfm)
                .GetField("contextMenu1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_objDisp);

            objMenu.MenuItems[0].PerformClick();  // Create 0/1 pattern
            // Within samples 4 to 9 the pattern alternates from 0 at sample 4: samples 5, 7 and 9
            // become 1. Samples outside the range and marker 2 stay at 0.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 0, 1, 0, 1, 0 }, SubArray(m_objDisp.GetMarker1(0), 11));
            Assert.True(bEdited);
            Assert.Equal(new int[11], SubArray(m_objDisp.GetMarker2(0), 11));

            m_objDisp.ArbWfmUndo();
            Assert.Equal(new int[N], m_objDisp.GetMarker1(0));
        }

        [Fact]
        public void PointDrawPointsAreAddedDraggedAndDeleted()
        {
            int nHigh = Plot.Height / 4, nLow = Plot.Height * 3 / 4;   // inside the ramp's volts: the axis stays
            m_objDisp.PointDrawInterpolationMode = 0;   // linear
            // Edit mode 3 is point drawing with linear interpolation. Each click adds a point, and
            // two points at the same height give a flat line, so sample 400 equals sample 200.
            m_objDisp.SetEditMode(3, true);
            Drag(X(200), nHigh, X(200), nHigh);
            Drag(X(600), nHigh, X(600), nHigh);
            double[] aData = m_objDisp.GetWaveformData(0);
            double dbHigh = aData[200];
            Assert.Equal(dbHigh, aData[400], 6);
            Assert.True(dbHigh > m_aRamp[700]);
            Assert.Equal(m_aRamp[100], aData[100]);

            Drag(X(600) + 1, nHigh, X(600) + 1, nLow);   // beside the point, inside its mark
            Assert.True(m_objDisp.GetWaveformData(0)[601] < m_aRamp[300]);

            // A click at 400 adds a third point on the flat line, so the data is unchanged.
            // Deleting it makes sample 400 interpolate between the high point at 200 and the
            // lowered point at 600.
            Drag(X(400), nHigh, X(400), nHigh);
            Assert.Equal(dbHigh, m_objDisp.GetWaveformData(0)[400], 6);
            m_objDisp.SetActivePDPoint(1);
            m_objDisp.DeletePDPoint();
            Assert.InRange(m_objDisp.GetWaveformData(0)[400], m_aRamp[300], dbHigh - 0.2);
            m_objDisp.ArbWfmUndo();
            Assert.Equal(dbHigh, m_objDisp.GetWaveformData(0)[400], 6);
        }

        /// <summary>
        /// One recorder is made for each event, so the name it appends shows which event was
        /// raised.
        /// </summary>
        class Recorder
        {
            public string m_strName;
            public List<string> m_lstRaised;
            public void On(object sender, EventArgs e) { m_lstRaised.Add(m_strName); }
        }

        [Fact]
        public void EveryEventReachesItsSubscriber()
        {
            List<string> lstRaised = new List<string>();
            List<string> lstDeclared = new List<string>();
            // DeclaredOnly limits the list to events declared on ArbDisplayWfm and leaves out
            // those inherited from Control; the test expects exactly 18.
            foreach (EventInfo objEvent in typeof(ArbDisplayWfm).GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                Recorder objRecorder = new Recorder { m_strName = objEvent.Name, m_lstRaised = lstRaised };
                // Binding On to each event's handler type requires that type to accept an object
                // sender and an EventArgs-derived argument.
                objEvent.AddEventHandler(m_objDisp, Delegate.CreateDelegate(objEvent.EventHandlerType, objRecorder, typeof(Recorder).GetMethod("On")));
                lstDeclared.Add(objEvent.Name);
            }
            Assert.Equal(18, lstDeclared.Count);

            m_objDisp.UpdateState();                                   // the toolbar states
            m_objDisp.SetCursorPosition(200L, 500L);
            Mouse(m_objDisp, "OnMouseDown", MouseButtons.Left, X(200) + 60, 45);   // cursor 1 head
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(m_objDisp, new object[] { EventArgs.Empty });
            Mouse(m_objDisp, "OnMouseUp", MouseButtons.Left, X(200) + 60, 45);
            SampleUnderMiddle();
            // A right-button release on the plot.
            Mouse(Plot, "OnMouseUp", MouseButtons.Right, 50, 50);
            m_objDisp.SetEditMode(3, true);
            m_objDisp.SetDataValue(1, (double[])m_aRamp.Clone());
            m_objDisp.SetMarkerValue(1, new int[N], new int[N]);
            m_objDisp.SetCurrentWaveformIndex(1);
            ((ContextMenu)typeof(ArbDisplayWfm).GetField("contextMenu1", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(m_objDisp)).MenuItems[2].PerformClick();     // Clear pattern

            lstDeclared.Sort();
            // Some events are raised more than once, so duplicates are removed before the sorted
            // names are compared.
            List<string> lstDistinct = new List<string>(new HashSet<string>(lstRaised));
            lstDistinct.Sort();
            Assert.Equal(lstDeclared, lstDistinct);
        }

        /// <summary>
        /// Copies the first count elements; for example, the first 11 marker values compared above.
        /// </summary>
        static int[] SubArray(int[] data, int count)
        {
            int[] part = new int[count];
            Array.Copy(data, part, count);
            return part;
        }
    }
}
