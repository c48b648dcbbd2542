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
        const int N = 1000;
        readonly Form m_objForm = new Form { ClientSize = new Size(700, 500) };
        readonly ArbDisplayWfm m_objDisp = new ArbDisplayWfm { Size = new Size(700, 500) };
        readonly double[] m_aRamp = new double[N];
        readonly List<string> m_lstEvents = new List<string>();
        ArbDisplayWfm.Coordinate m_objLastMove;

        public ArbDisplayWfmTests()
        {
            for (int i = 0; i < N; i++)
                m_aRamp[i] = i / (double)N;
            m_objForm.Controls.Add(m_objDisp);
            m_objForm.Show();
            m_objDisp.ArbMouseMoveEvt += (s, e) => m_objLastMove = e.MouseMoveEvent;
            m_objDisp.SetClockValue(1e6);
            m_objDisp.SetDataValue(0, (double[])m_aRamp.Clone());
            m_objDisp.SetMarkerValue(0, new int[N], new int[N]);
            m_objDisp.LoadWaveForm(0);
        }

        public void Dispose()
        {
            m_objForm.Dispose();
        }

        PictureBox Plot { get { return m_objDisp.m_WfmDisplayPicCtrl; } }

        // Plot x of a sample while the whole waveform is in view.
        int X(long sample)
        {
            return (int)Math.Round(sample * (double)Plot.Width / (N - 1));
        }

        static void Mouse(Control target, string handler, MouseButtons button, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        void Drag(int x1, int y1, int x2, int y2)
        {
            Mouse(Plot, "OnMouseDown", MouseButtons.Left, x1, y1);
            Mouse(Plot, "OnMouseMove", MouseButtons.Left, (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse(Plot, "OnMouseMove", MouseButtons.Left, x2, y2);
            Mouse(Plot, "OnMouseUp", MouseButtons.Left, x2, y2);
        }

        long SampleUnderMiddle()
        {
            Mouse(Plot, "OnMouseMove", MouseButtons.None, Plot.Width / 2, Plot.Height / 2);
            return m_objLastMove.m_nSamplingIndex;
        }

        [Fact]
        public void BoxZoomShowsTheDraggedSpanAndZoomFitShowsAllAgain()
        {
            Assert.InRange(SampleUnderMiddle(), 498, 501);
            Assert.Equal(m_aRamp[m_objLastMove.m_nSamplingIndex], m_objLastMove.m_nVoltValue);

            m_objDisp.SetZoomMode(0, true);
            Drag(X(200), 20, X(400), Plot.Height - 20);
            Assert.InRange(SampleUnderMiddle(), 298, 302);

            m_objDisp.ArbZoomFit();
            Assert.InRange(SampleUnderMiddle(), 498, 501);
        }
    }
}
