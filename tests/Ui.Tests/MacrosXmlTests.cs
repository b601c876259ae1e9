using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Common.Configurations;
using Ui.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The macros list as MacrosSettingsViewModel exchanges it with the controller: each change
    /// goes out as the manager's XML (SortAndSave) and the list comes back in sections read by the
    /// models. The view model itself holds WPF collection views and does not load under Mono.
    /// </summary>
    public class MacrosXmlTests
    {
        private static XElement Written(MacrosManager manager)
        {
            return XDocument.Parse(SerializationOperations<MacrosManager>.SerializeToXMLString(manager)).Root;
        }

        [Fact]
        public void ACreatedMacroGoesOutAsItsCommandAndName()
        {
            var root = Written(new MacrosManager { ModifiedMacro = new MacroModel("Probe") { Command = "start" } });

            Assert.Equal("macros", root.Name.LocalName);
            var macro = Assert.Single(root.Elements("Macro"));
            Assert.Equal(new[] { "MacroModel", "start", "Probe" },
                new[] { (string)macro.Attribute("Type"), (string)macro.Attribute("Command"), (string)macro.Attribute("Name") });
            Assert.Null(macro.Element("Content"));
        }

        [Fact]
        public void OnlyOneDefinitionIsWrittenAndCustomMacrosAndUpdatesCarryTheirText()
        {
            // An update is an imported file's text or a chosen template's hash (ImportMacro, ChangeMacro).
            var update = Written(new MacrosManager
            {
                ModifiedMacro = new MacroModel("Probe") { Command = "update", Content = "9F2C" }
            }).Elements("Macro").Single();
            var custom = Written(new MacrosManager
            {
                ModifiedMacro = new MacroModel("Park") { Command = "Custom", Content = "4731" },
                ModifiedBrain = new BgndOperationModel("Cooling") { Command = "start" }
            }).Elements("Macro").Single();
            var operation = Written(new MacrosManager
            {
                ModifiedBrain = new BgndOperationModel("Cooling") { Command = "update", Content = "4D38" }
            }).Elements("Macro").Single();

            Assert.Equal("Park", (string)custom.Attribute("Name"));
            Assert.Equal("4731", (string)custom.Element("Content"));
            Assert.Equal("9F2C", (string)update.Element("Content"));
            Assert.Equal(new[] { "BgndOperationModel", "update", "Cooling", "4D38" },
                new[] { (string)operation.Attribute("Type"), (string)operation.Attribute("Command"), (string)operation.Attribute("Name"), (string)operation.Element("Content") });
        }

        [Fact]
        public void AMacroSectionFromTheControllerIsRead()
        {
            var macro = new MacroModel("Probe");
            var section = "<Section Type=\"TableModel\" Name=\"Probe\" IsCustom=\"true\" IsModified=\"false\" IsEditable=\"true\"><Content>4731</Content></Section>";

            macro.ReadXml(XmlReader.Create(new System.IO.StringReader(section)));

            Assert.True(macro.IsCustom);
            Assert.True(macro.IsEditable);
            Assert.False(macro.HasTemplates);
            Assert.Equal("4731", macro.Content);
        }
    }
}
