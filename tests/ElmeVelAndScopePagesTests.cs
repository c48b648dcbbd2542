using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElmeVel;
using Xunit;

namespace WaveExpress.Tests
{
    // The shared controls of ElmeVel and the scope acquisition pages, driven as their hosts drive them.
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
    }
}
