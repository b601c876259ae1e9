using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common.Configurations;
using Common.EventArgs;
using Shared.Models;
using Ui.Core;
using Ui.Models;
using Ui.ViewModels;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The tool table's XML as ToolTableViewModel exchanges it with the controller: SetConfig
    /// reads the controller's ToolTableConfig, Ok writes it back unindented. Only a table without
    /// tool rows is built here: Tool's constructor reads PMConstants.Int32DefaultValue, and
    /// PMConstants holds WPF colours and does not load under Mono; so do ToolTableViewModel's add,
    /// remove and pocket-number rules.
    /// </summary>
    public class ToolTableTests
    {
        [Fact]
        public void TheGeneralToolChangePositionIsReadFromTheControllerAndWrittenBackInItsNames()
        {
            var fromController = "<tool_table_config><tools /><use_general_toolchange_pos>true</use_general_toolchange_pos>" +
                                 "<general_toolchange_pos X=\"10\" Z=\"-5.5\" W=\"2\" /></tool_table_config>";

            var config = SerializationOperations<ToolTableConfig>.DeserializeFromXMLString(fromController);

            Assert.True(config.UseGenToolChangePos);
            Assert.Empty(config.Tools);
            Assert.Equal(new[] { 10, 0, -5.5, 2 }, new[] { config.GenToolChangePos.PosX, config.GenToolChangePos.PosY, config.GenToolChangePos.PosZ, config.GenToolChangePos.PosW });

            var root = XDocument.Parse(SerializationOperations<ToolTableConfig>.SerializeToXMLString(config, false)).Root;

            Assert.Equal("tool_table_config", root.Name.LocalName);
            Assert.NotNull(root.Element("tools"));
            Assert.Equal("true", (string)root.Element("use_general_toolchange_pos"));
            Assert.Equal(new[] { "10", "-5.5", "2" },
                new[] { "X", "Z", "W" }.Select(name => (string)root.Element("general_toolchange_pos").Attribute(name)));
        }

        [Fact]
        public void TheToolInfoPanelShowsANewNextToolNumber()
        {
            var toolInfo = new mToolInfoControlViewModel(new PmControls());
            var raised = new List<string>();
            toolInfo.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            toolInfo.ControlsUpdatedEventHandler(this, new EventArgs<HashSet<CompositeID>>(new HashSet<CompositeID> { PMID.ToolNumberNextId }));

            Assert.Contains(nameof(mToolInfoControlViewModel.NextToolNumber), raised);
        }
    }
}
