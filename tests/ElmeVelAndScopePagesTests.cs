using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElmeVel;
using ScopeAcqPages;
using Xunit;

namespace WaveExpress.Tests
{
    // The shared controls of ElmeVel and the scope acquisition pages, driven as their hosts drive them.
    [Collection("WinForms")]
    public class ElmeVelAndScopePagesTests
    {
        static long[] Samples(PointDrawData data)
        {
            long[] samples = new long[data.GetItemCount()];
            PointDraw point = new PointDraw();
            for (int i = 0; i < samples.Length; i++)
            {
                Assert.True(data.GetPointDrawArrayItem(i, ref point));
                samples[i] = point.m_nSamplingIndex;
            }
            return samples;
        }

        // Point draw adds points anywhere and drags them past their neighbours; the spline and the
        // drag code read them back in sample order and find a moved point again by its sample.
        [Fact]
        public void PointDrawData_KeepsPointsSortedThroughAddMoveAndDelete()
        {
            PointDrawData data = new PointDrawData();
            data.Add(50, 1.0);
            data.Add(10, -1.0);
            data.Add(30, 0.5);
            Assert.Equal(new long[] { 10, 30, 50 }, Samples(data));

            int index = -1;
            Assert.False(data.IsSampleIndexUnique(30, ref index));
            Assert.Equal(1, index);
            Assert.True(data.IsSampleIndexUnique(31, ref index));

            data.SetPointDrawItem(0, 70, 2.0);
            Assert.Equal(new long[] { 30, 50, 70 }, Samples(data));
            Assert.True(data.GetPointDrawItem(70, ref index));
            Assert.Equal(2, index);

            data.DeletePointDrawItem(1);
            Assert.Equal(new long[] { 30, 70 }, Samples(data));
            PointDraw point = new PointDraw();
            Assert.False(data.GetPointDrawArrayItem(2, ref point));
        }

        // Resize with the sinc method: one period of a sine resampled to more and to fewer points
        // stays that sine, and old samples keep their values where they land on the new grid.
        [Theory]
        [InlineData(64, 160)]
        [InlineData(200, 50)]
        public void ResampleAlgo_ResamplesOnePeriodOfASine(int oldSize, int newSize)
        {
            double[] src = Enumerable.Range(0, oldSize).Select(i => Math.Sin(2 * Math.PI * i / oldSize)).ToArray();
            double[] dst = new double[newSize];
            new ResampleAlgo().Interpolate(src, ref dst);
            for (int k = 0; k < newSize; k++)
                Assert.InRange(dst[k] - Math.Sin(2 * Math.PI * k / newSize), -0.01, 0.01);
        }

        // The palette opens on a click; picking a swatch shows that colour and reports it.
        [Fact]
        public void ColorPickCtrl_ReportsTheColourPickedInItsPalette()
        {
            using (Form host = new Form())
            {
                ColorPickCtrl picker = new ColorPickCtrl();
                host.Controls.Add(picker);
                host.Show();
                Color reported = Color.Empty;
                picker.ColorChange += (s, e) => reported = e.SelColor;

                picker.PerformClick();
                ColorPaletteDialog palette = Application.OpenForms.OfType<ColorPaletteDialog>().Single();
                palette.Controls.OfType<Button>().First(b => b.BackColor == Color.Red).PerformClick();

                Assert.Equal(Color.Red, reported);
                Assert.Equal(Color.Red, picker.InnerRectColor);
                Assert.Empty(Application.OpenForms.OfType<ColorPaletteDialog>());
            }
        }

        class ShiftPadButton : GradientButton
        {
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        // The shift pad's buttons report each release with its point; a left button is clipped to
        // its rounded left end, a centre button to a circle.
        [Fact]
        public void GradientButton_RaisesButtonClickEventAndTakesItsShape()
        {
            ShiftPadButton button = new ShiftPadButton();
            new Panel().Controls.Add(button);
            button.Size = new Size(40, 20);
            button.CornerRadius = 10;
            Point clicked = Point.Empty;
            button.ButtonClickEvent += (s, e) => clicked = e.ButtonClickEvent;
            button.Release(7, 9);
            Assert.Equal(new Point(7, 9), clicked);

            using (Bitmap bmp = new Bitmap(40, 20))
            {
                button.SetButtonAllign(0);
                button.DrawToBitmap(bmp, new Rectangle(0, 0, 40, 20));
                Assert.False(button.Region.IsVisible(0, 0));
                Assert.True(button.Region.IsVisible(38, 1));
                button.SetButtonAllign(4);
                button.DrawToBitmap(bmp, new Rectangle(0, 0, 40, 20));
                Assert.False(button.Region.IsVisible(38, 1));
                Assert.True(button.Region.IsVisible(20, 10));
            }
        }

        static T Find<T>(Control page, string name) where T : Control
        {
            return (T)page.Controls.Find(name, true).Single();
        }

        // The acquisition sheet lists the scope's modes and record lengths on the page, then hears
        // of the user's choices through the page's three events.
        [Fact]
        public void SetupAcquisition_RaisesModeSourceAndLengthFromItsControls()
        {
            using (Form host = new Form())
            {
                SetupAcquisition page = new SetupAcquisition();
                host.Controls.Add(page);
                host.Show();
                page.UpdateAcquisitionMode(new ArrayList { "SAMPLE", "AVERAGE" });
                page.UpdateRecordLength(new ArrayList { "500", "10000" });
                page.SetMathNumber(1);
                string mode = null, source = null;
                long length = 0;
                page.AcqModeEvent += (s, e) => mode = e.AcqModeEvent;
                page.DataSourceEvent += (s, e) => source = e.DataSourceEvent;
                page.RecLengthEvent += (s, e) => length = e.RecLengthEvent;

                ComboBox modes = Find<ComboBox>(page, "m_AcqMode");
                modes.SelectedIndex = 1;
                Find<ComboBox>(page, "m_RecLength").SelectedIndex = 1;
                Assert.Equal("AVERAGE", mode);
                Assert.Equal(10000, length);
                Assert.Equal(10000, page.GetRecordlength());

                Find<RadioButton>(page, "m_Math1").Checked = true;
                Assert.Equal("MATH1", source);
                Assert.False(modes.Enabled);
                Find<RadioButton>(page, "m_Ch2").Checked = true;
                Assert.Equal("CH2", page.GetDataSource());
                Assert.Equal("CH2", source);
                Assert.True(modes.Enabled);
            }
        }

        // The import page previews the acquired record and rotates it by the chosen count before
        // the sheet takes it, leaving the caller's array alone.
        [Theory]
        [InlineData(0, new double[] { 4, 5, 1, 2, 3 })]
        [InlineData(1, new double[] { 3, 4, 5, 1, 2 })]
        public void ReadytoImportWaveform_RotatesThePreviewedRecord(int state, double[] expected)
        {
            using (Form host = new Form())
            {
                ReadytoImportWaveform page = new ReadytoImportWaveform();
                host.Controls.Add(page);
                host.Show();
                double[] record = { 1, 2, 3, 4, 5 };
                page.SetPreviewData(record);
                page.SetRotatePoint(2);
                page.SetRotateState(state);
                Find<Button>(page, "Rotate").PerformClick();
                Assert.Equal(expected, page.GetWaveformData());
                Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, record);
            }
        }
    }
}
