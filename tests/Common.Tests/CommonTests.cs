using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using Common.Configurations;
using Common.Constants;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Xunit;

namespace Common.Tests
{
    public class CommonTests
    {
        public class Sample
        {
            public string Name { get; set; }

            public double Value { get; set; }

            public List<int> Items { get; set; }
        }

        [Fact]
        public void GetDouble_ReadsInvariantThenCurrentCultureElseDefault()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                Assert.Equal(1.5, HelperMethods.GetDouble("1.5", -1));
                Assert.Equal(1.5, HelperMethods.GetDouble("1,5", -1));
                Assert.Equal(-1, HelperMethods.GetDouble("abc", -1));
                Assert.Equal(0, HelperMethods.GetDoubleOrDefault(null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void IntegerAndBooleanParsing_FallBackToDefault()
        {
            Assert.Equal(42, HelperMethods.GetInt32("42", -1));
            Assert.Equal(-1, HelperMethods.GetInt32("4.2", -1));
            Assert.True(HelperMethods.StringToBoolean(" True "));
            Assert.True(HelperMethods.StringToBoolean(string.Empty, true));
            Assert.False(HelperMethods.StringToBoolean("1"));
        }

        [Fact]
        public void IsApproximatelyEqual_UsesDoubleValueDifference()
        {
            Assert.True(1.0.IsApproximatelyEqual(1.0 + CommonSharedConstants.DoubleValueDifference / 2));
            Assert.False(1.0.IsApproximatelyEqual(1.0 + CommonSharedConstants.DoubleValueDifference * 2));
            Assert.True(1.0.DifferentFrom(1.001));
            Assert.False(((double?)null).IsApproximatelyEqual(0));
        }

        [Fact]
        public void Serialization_RoundTripsThroughStringAndElement()
        {
            var sample = new Sample { Name = "Plate", Value = 2.5, Items = new List<int> { 1, 2 } };

            var xml = SerializationOperations<Sample>.SerializeToXMLString(sample, false);
            var fromString = SerializationOperations<Sample>.DeserializeFromXMLString(xml);
            var fromElement = SerializationOperations<Sample>.DeserializeFromXElement(XElement.Parse(xml));

            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
            foreach (var copy in new[] { fromString, fromElement })
            {
                Assert.Equal("Plate", copy.Name);
                Assert.Equal(2.5, copy.Value);
                Assert.Equal(new[] { 1, 2 }, copy.Items);
            }

            Assert.Null(SerializationOperations<Sample>.DeserializeFromXMLString("<Other />"));
            Assert.Null(SerializationOperations<Sample>.DeserializeFromXMLString("not xml"));
        }

        [Fact]
        public void CmdLineParser_ReadsWhatThePluginManagerWrites()
        {
            // Built as PluginManager starts the plugin host; the system splits it at spaces.
            var arguments = string.Format(CultureInfo.InvariantCulture, CommonSharedConstants.ArgTemplate, "plugin")
                            + string.Format(CultureInfo.InvariantCulture, CommonSharedConstants.ArgValueTemplate, @"C:\Program Files\App\Plugins\Pendant\Pendant.pmplugin")
                            + string.Format(CultureInfo.InvariantCulture, CommonSharedConstants.ArgTemplate, "endpoint")
                            + string.Format(CultureInfo.InvariantCulture, CommonSharedConstants.ArgValueTemplate, "net.pipe://localhost/plugins/1")
                            + string.Format(CultureInfo.InvariantCulture, CommonSharedConstants.ArgTemplate, CommonSharedConstants.WorkingDirectoryArg)
                            + string.Format(CultureInfo.InvariantCulture, CommonSharedConstants.ArgValueTemplate, @"C:\Program Files\App\Plugins\");
            var args = new List<string> { @"C:\Program Files\App\Ui.exe" };
            args.AddRange(arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));

            var parameters = new CMDLineParser(args.ToArray()).Params;

            Assert.Equal(3, parameters.Count);
            Assert.Equal(@"C:\Program Files\App\Plugins\Pendant\Pendant.pmplugin", parameters["plugin"]);
            Assert.Equal("net.pipe://localhost/plugins/1", parameters["endpoint"]);
            Assert.Equal(@"C:\Program Files\App\Plugins\", parameters[CommonSharedConstants.WorkingDirectoryArg]);
            Assert.Equal(string.Empty, new CmdLineParser(new[] { "-demo" }).Params["DEMO"]);
        }

        [Fact]
        public void ElementOrEmpty_MarksMissingElementsAsNotPresent()
        {
            var root = XElement.Parse("<Config><System Language=\"ru\" /></Config>");

            Assert.True(root.ElementOrEmpty("System").IsNotNull());
            Assert.Equal("ru", root.ElementOrEmpty("System").AttributeValueOrEmpty("Language"));
            Assert.False(root.ElementOrEmpty("Modules").IsNotNull());
            Assert.True(root.ElementOrEmpty("Modules").IsEmpty());
            Assert.Equal(string.Empty, ((XElement)null).ElementOrEmpty("System").AttributeValueOrEmpty("Language"));
        }

        [Fact]
        public void PlacementOrderAndUniqueNames()
        {
            Assert.Equal(3, HelperMethods.CountListMembers("021"));
            Assert.Equal(2, HelperMethods.GetPlcmntOrderListItem("021", 1));
            Assert.Equal(-1, HelperMethods.GetPlcmntOrderListItem("0x1", 1));
            Assert.Equal("New (2)", HelperMethods.GenerateUniqueName("New", new List<string> { "new", "New (1)" }, StringComparison.OrdinalIgnoreCase));
        }
    }
}
