/*
 * Checks that ArbVisa turns an instrument name into a series code through its newer and older
 * lookups, one case per name.
 */
using ArbConnect;
using Xunit;

namespace WaveExpress.Tests
{
    // The model family that ArbVisa derives from the connected instrument's name picks the
    // command dialect of every transfer and setting.
    public class ArbVisaSeriesTests
    {
        static ArbVisa Named(string name)
        {
            ArbVisa visa = new ArbVisa();
            // Setting the name field directly runs each lookup without opening any instrument
            // session.
            visa.m_strInstrName = name;
            return visa;
        }

        /// <summary>
        /// Bare "AWG" gives 8, the same code as TDS2024, while an empty name gives 0.
        /// </summary>
        [Theory]
        [InlineData("AWG520", 0)]
        [InlineData("AWG2021", 1)]
        [InlineData("AFG320", 2)]
        [InlineData("AFG3102", 3)]
        [InlineData("AWG5014", 4)]
        [InlineData("MDO3104", 5)]
        [InlineData("MDO4104", 6)]
        [InlineData("AWG4162", 7)]
        [InlineData("TDS2024", 8)]
        [InlineData("AWG", 8)]
        [InlineData("", 0)]
        public void CheckAWGSeries_NEW_GivesTheFamilyOfTheModel(string name, int family)
        {
            Assert.Equal(family, Named(name).CheckAWGSeries_NEW());
        }

        /// <summary>
        /// The older lookup gives 0 for AFG2021, bare "AWG" and an empty name, so on bare "AWG" it
        /// disagrees with the newer one.
        /// </summary>
        [Theory]
        [InlineData("AWG520", 7u)]
        [InlineData("AWG5014", 8u)]
        [InlineData("AWG2021", 2u)]
        [InlineData("AFG320", 3u)]
        [InlineData("AFG2021", 0u)]
        [InlineData("AWG", 0u)]
        [InlineData("", 0u)]
        public void CheckAWGSeries_GivesTheOlderSeriesCode(string name, uint series)
        {
            Assert.Equal(series, Named(name).CheckAWGSeries());
        }
    }
}
