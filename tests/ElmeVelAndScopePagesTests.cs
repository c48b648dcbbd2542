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
    }
}
