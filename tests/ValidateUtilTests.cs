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
    }
}
