using WaveExpress;
using Xunit;

namespace WaveExpress.Tests
{
    // The sweep's start and end frequencies are checked on their own value, not on the
    // single frequency of the other shapes.
    public class ValidateUtilTests
    {
        [Fact]
        public void SweepFrequenciesAreCheckedOnTheirOwnValue()
        {
            ValidateUtil objValidate = new ValidateUtil();
            string sErr;
            Assert.True(objValidate.SetStartFrequencyValue("10k", out sErr));
            Assert.True(objValidate.SetEndFrequencyValue("1M", out sErr));
            Assert.False(objValidate.SetStartFrequencyValue("0.0k", out sErr));
            Assert.Equal("1201:\nenter a value", sErr);
            Assert.False(objValidate.SetEndFrequencyValue("0.0k", out sErr));
        }

        // Text that does not parse is refused, not taken as success with the old value kept.
        [Fact]
        public void UnparsablePointsPerCycleAndToneSpacingAreRefused()
        {
            ValidateUtil objValidate = new ValidateUtil();
            string sErr;
            Assert.False(objValidate.SetPointPerCycleValue("1.2.3", out sErr));
            Assert.Equal("1202:\nInvalid Value", sErr);
            Assert.True(objValidate.SetToneSpacingValue("1k", out sErr));
            Assert.False(objValidate.SetToneSpacingValue("1.2.3k", out sErr));
            Assert.Equal("1202:\nInvalid Value", sErr);
        }

        // A pulse's delay, width, rise and fall together must stay below the total points.
        [Fact]
        public void APulseWhoseWidthDoesNotFitBesideItsEdgesIsRefused()
        {
            ValidateUtil objValidate = new ValidateUtil();
            string sErr;
            Assert.True(objValidate.SetTotalNumOfPoints("1000", out sErr));
            Assert.True(objValidate.SetDelayValue("300", out sErr));
            Assert.True(objValidate.SetPulseWidthValue("500", out sErr));
            Assert.True(objValidate.SetRiseTime("100", out sErr));
            Assert.True(objValidate.SetFallTime("100", out sErr));
            Assert.False(objValidate.IsParametersValidForPulse(out sErr));
            Assert.StartsWith("1227:", sErr);
        }
    }
}
