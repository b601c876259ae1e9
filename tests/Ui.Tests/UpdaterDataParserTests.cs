using System.Collections.Generic;
using Ui.Models;
using Ui.Network;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The version list the update check downloads.
    /// </summary>
    public class UpdaterDataParserTests
    {
        [Fact]
        public void VersionListIsRead()
        {
            const string json = "[{\"Name\":\"Client\",\"Version\":\"2.1.0\",\"UpdatePath\":\"u.zip\"," +
                                "\"NotesTexts\":{\"2.1.0\":{\"en\":\"Fixes\"}}}]";

            Assert.True(new UpdaterDataParser().TryParseVersionJson(json, out List<SoftwareInfo> result));
            Assert.Equal("2.1.0", result[0].Version);
            Assert.Equal("Fixes", result[0].NotesTexts["2.1.0"]["en"]);
        }

        [Fact]
        public void BrokenTextIsRefused()
        {
            Assert.False(new UpdaterDataParser().TryParseVersionJson("{not json", out List<SoftwareInfo> result));
            Assert.Null(result);
        }
    }
}
