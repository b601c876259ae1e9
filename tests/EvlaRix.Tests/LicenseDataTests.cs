using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvlaRix.DataService;
using EvlaRix.Model;
using Xunit;

namespace EvlaRix.Tests
{
    public class LicenseDataTests
    {
        /// <summary>
        /// A made-up generation-1 licence-info payload: header sizes 4/136/2, serial 0x00A1B2C3,
        /// period end 2026-01-01Z, owner "Sample Owner Ltd", trial mask codes 1 and 10, limited
        /// features 13 and 60, one trial for code 3 with 7 days 1 hour left.
        /// </summary>
        private static byte[] Payload(params byte[] limitedCodes)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(new byte[] { 4, 136, 2, 0 });
            var info = new byte[136];
            BitConverter.GetBytes(0x00A1B2C3u).CopyTo(info, 0);
            BitConverter.GetBytes(1767225600u).CopyTo(info, 8);
            Encoding.UTF8.GetBytes("Sample Owner Ltd").CopyTo(info, 56);
            writer.Write(info);
            writer.Write(new byte[] { 0x40, 0x20 });
            uint[] expiries = { 1798761600u, 1767225600u };
            writer.Write(new byte[] { (byte)limitedCodes.Length, 0 });
            for (var i = 0; i < limitedCodes.Length; i++)
            {
                writer.Write(limitedCodes[i]);
                writer.Write(expiries[i]);
            }
            writer.Write(new byte[] { 1, 0, 3 });
            writer.Write(86400u * 7 + 3600);
            return stream.ToArray();
        }

        [Fact]
        public void ParseReadsGenerationOneLicenseInfo()
        {
            var info = (LicenseInfo)new LicenseInfoParser().Parse(Payload(13, 60));

            Assert.Equal(0x00A1B2C3u, info.Serial);
            Assert.Equal(1767225600u, info.LicensePeriodEnd);
            Assert.Equal("Sample Owner Ltd", info.OwnerName);
            Assert.True(info.TrialsUnavailable.SetEquals(new[] { LicenseCode.LicFeatureOneRotAxisIndex, LicenseCode.LicFeatureM10M11 }));
            Assert.Equal(new DateTime(2027, 1, 1, 0, 0, 0, DateTimeKind.Utc), info.LimitedFeatures[LicenseCode.LicFeatureMacros].EndTime);
            Assert.Equal(new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc), info.LimitedFeatures[LicenseCode.LicFeatureModbus].EndTime);
            Assert.Equal(new TimeSpan(7, 1, 0, 0), info.Trials[LicenseCode.LicFeatureCalcExecTime].RemainingTime);
        }

        [Fact]
        public void ParseRejectsShortOrCorruptPayload()
        {
            var payload = Payload(13, 60);
            var parser = new LicenseInfoParser();

            Assert.ThrowsAny<Exception>(() => parser.Parse(payload.Take(payload.Length - 3).ToArray()));
            Assert.ThrowsAny<Exception>(() => parser.Parse(payload.Take(100).ToArray()));
            // The same feature code twice.
            Assert.Throws<ArgumentException>(() => parser.Parse(Payload(13, 13)));
        }

        [Fact]
        public async Task CatalogueIsReadFromTheEmbeddedResource()
        {
            var loaded = new TaskCompletionSource<SoftwareFeatures>();
            new XmlLicenceInfoService().GetLicenceInfoAsync(loaded.SetResult);
            Assert.Same(loaded.Task, await Task.WhenAny(loaded.Task, Task.Delay(30000)));
            var catalogue = await loaded.Task;

            var root = Assert.Single(catalogue.VisualHierarchy.FeatureTrees);
            Assert.Equal(CategoryCode.MainRoot, ((CategoryNode)root.Content).Code);
            Assert.True(catalogue.CategoryLinear.Categories.ContainsKey(CategoryCode.MainRoot));
            Assert.Equal("Macros", catalogue.FeatureLinear.Features[LicenseCode.LicFeatureMacros].Text["en"]);
            // Every feature the tree shows has its entry, and every licence code is shown.
            var shown = root.Children.SelectMany(c => c.Children).Select(n => ((FeatureNode)n.Content).Code).ToList();
            Assert.All(shown, code => Assert.True(catalogue.FeatureLinear.Features.ContainsKey(code)));
            Assert.Equal(Enum.GetValues(typeof(LicenseCode)).Length - 1, shown.Distinct().Count());
        }

        [Fact]
        public void LicenseFileIsReadAsUtf8AndTrimmedOnly()
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "\r\n  KEY-ÄÖ 01+/=\t\r\n", new UTF8Encoding(true));
                Assert.Equal("KEY-ÄÖ 01+/=", LicenseFileLoader.LoadLicenseFile(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LicenseFileLoaderThrowsForMissingFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lic");
            Assert.Throws<FileNotFoundException>(() => LicenseFileLoader.LoadLicenseFile(path));
        }
    }
}
