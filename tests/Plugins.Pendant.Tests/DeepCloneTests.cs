using Plugins.Pendant.Models;
using Shared.Enumerations;
using Shared.Models;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class DeepCloneTests
    {
        [Fact]
        public void EditingARateOnTheCloneLeavesTheSourceRate()
        {
            var source = new AxisShortcutRates(PMID.JogPendMpgXId, PendantControl.Axis0);

            source.DeepClone().ValueChangeRates[0].ChangeRate = 9;

            Assert.Equal(1.0, source.ValueChangeRates[0].ChangeRate);
        }

        [Fact]
        public void EditingAProfileOnTheCloneLeavesTheSourceProfile()
        {
            var source = new InputSettings();
            source.Profiles.Add(new Whb04BPendantProfile(1, ModuleType.Milling, PendantInputType.Whb04BGray) { Name = "Mill" });

            source.DeepClone().Profiles[0].Name = "Edited";

            Assert.Equal("Mill", source.Profiles[0].Name);
        }
    }
}
