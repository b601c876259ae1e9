using System.Linq;
using EvlaRix.Model;
using Ui.LicenseFeatures;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The licence-features bitfield the controller sends: bit 7 of byte i is code i*8, bit 0 is
    /// code i*8+7.
    /// </summary>
    public class ActiveFeaturesParserTests
    {
        [Fact]
        public void SetBitsBecomeTheirFeatureCodes()
        {
            var features = (ActiveFeatures)new ActiveFeaturesParser().Parse(new byte[] { 0x40, 0x05 });

            Assert.Equal(new[] { 1, 13, 15 }, features.Select(f => (int)f).OrderBy(c => c));
        }

        [Fact]
        public void NoDataMeansNoFeature()
        {
            Assert.Empty((ActiveFeatures)new ActiveFeaturesParser().Parse(new byte[0]));
        }
    }
}
