using Common.Configurations;
using Ui.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The controller's macro list (the macros editor control's value), as the macro settings read it.
    /// </summary>
    public class MacrosManagerTests
    {
        private const string MacrosXml =
            "<macros>" +
            "<Section Type=\"TableModel\" Name=\"Probe\" IsCustom=\"true\" IsEditable=\"true\"><Content>4731</Content></Section>" +
            "<Section Type=\"ProcessingModel\" Name=\"Cooling\"><Content>4D38</Content></Section>" +
            "<Section Type=\"Unknown\" Name=\"Other\" />" +
            "<Section Type=\"TableModel\" Name=\"Park\" />" +
            "</macros>";

        [Fact]
        public void MacrosAndBackgroundOperationsAreReadIntoTheirLists()
        {
            var manager = SerializationOperations<MacrosManager>.DeserializeFromXMLString(MacrosXml);

            Assert.Equal(new[] { "Probe", "Park" }, manager.MacrosList.ConvertAll(m => m.Name));
            Assert.True(manager.MacrosList[0].IsCustom);
            Assert.Equal("4731", manager.MacrosList[0].Content);
            Assert.Equal("Cooling", Assert.Single(manager.BrainsList).Name);
            Assert.Equal("4D38", manager.BrainsList[0].Content);
        }
    }
}
