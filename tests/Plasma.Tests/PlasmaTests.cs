using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Common.Collections;
using Common.Configurations;
using Plasma.Aspiration.Models;
using Plasma.Data.FavoritePresetsReader;
using Plasma.Enumerations;
using Plasma.Models;
using Shared.Enumerations;
using Shared.Models;
using Ui.Core;
using Xunit;

namespace Plasma.Tests
{
    /// <summary>
    /// The preset library jobs are not tested here: the preset view model holds WPF-typed fields,
    /// and its store (PresetStore) reads PMConstants in its constructor, whose WPF-typed static
    /// fields Mono cannot load. Only the library reader is reached, made without its constructor.
    /// </summary>
    public class PlasmaTests
    {
        private static AspirationConfig TwoZoneConfig(Axis orientation)
        {
            var config = new AspirationConfig { IsEnabled = true, ZoneOverlap = 12.5, ZoneTurnOffDelay = 1.5, AspiratorTurnOffDelay = 2, AspiratorSlowdownTime = 0.5 };
            var zones = config.Zones;
            zones.XCount = 2;
            zones.YCount = 1;
            zones.AxesOrientation = orientation;
            zones.ZonesCollection.Add(new Zone(0, 1000.5, 3000));
            zones.ZonesCollection.Add(new Zone(1, 1500, 3000));
            zones.ZonesCollection[0].ZoneOutputs.Add(new ZoneOutput(3));
            zones.ZonesCollection[1].ZoneOutputs.Add(new ZoneOutput(4));
            zones.ZonesCollection[1].ZoneOutputs.Add(new ZoneOutput(5));
            zones.FinalizeZones();
            return config;
        }

        [Fact]
        public void Module_IsKnownToTheHostAsPlasma()
        {
            var module = new Main();

            Assert.True(Guid.TryParse(module.GetId(), out Guid id) && id != Guid.Empty);
            Assert.Equal(ModuleManager.PlasmaModuleId, module.GetId());
            Assert.Equal(ModuleType.Plasma, module.GetModuleType());
            Assert.DoesNotContain(Axis.Unknown, module.GetSupportedAxes());
        }

        [Fact]
        public void Module_SubscribesTheIdsTheHostPanelsRead()
        {
            var module = new Main();
            HashSet<CompositeID> announced = null;
            module.PmControlsReady += (sender, e) => announced = e.Data;
            typeof(Main).GetMethod("RegisterPlasmaIDs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);

            // The G-code panel and progress window, the tool table, the probing panel.
            Assert.Contains(PMID.LedFileProcessingId, announced);
            Assert.Contains(PMID.ToolTableConfigId, announced);
            Assert.Contains(PMID.CenterXRoundHole, announced);
        }

        [Fact]
        public void AspirationConfig_XmlRoundTrip_UnderACommaCulture()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var xml = SerializationOperations<AspirationConfig>.SerializeToXMLString(TwoZoneConfig(Axis.BackLeft), false);
                var read = SerializationOperations<AspirationConfig>.DeserializeFromXMLString(xml);

                Assert.StartsWith("<aspiration_config", xml.Substring(xml.IndexOf('<', 1)));
                Assert.Contains("Width=\"1000.5\"", xml);
                Assert.Contains("<zone_overlap>12.5</zone_overlap>", xml);
                Assert.True(read.IsEnabled);
                Assert.Equal(12.5, read.ZoneOverlap);
                Assert.Equal(1.5, read.ZoneTurnOffDelay);
                Assert.Equal(2500.5, read.Zones.TableDimensionAlongX);
                Assert.Equal(new[] { 0, 1 }, read.Zones.ZonesCollection.Select(z => z.Id));
                Assert.Equal(1000.5, read.Zones.ZonesCollection[0].Width);
                Assert.Equal(1000.5, read.Zones.ZonesCollection[1].Xmin);
                Assert.Equal(new[] { 4, 5 }, read.Zones.ZonesCollection[1].ZoneOutputs.Select(o => o.Index));
                Assert.True(read.Zones.ZonesCollection.All(z => z.IsEnabled));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void BackRightZones_AreWrittenSwapped_AndStayUnchangedInMemory()
        {
            var config = TwoZoneConfig(Axis.BackRight);
            var xml = SerializationOperations<AspirationConfig>.SerializeToXMLString(config, false);
            var read = SerializationOperations<AspirationConfig>.DeserializeFromXMLString(xml);

            Assert.Contains("Width=\"3000\"", xml);
            Assert.Equal(1000.5, config.Zones.ZonesCollection[0].Width);
            Assert.Equal(1000.5, read.Zones.ZonesCollection[0].Width);
            Assert.Equal(3000, read.Zones.ZonesCollection[0].Height);
            // BackRight swaps the axes of the machine coordinates.
            Assert.Equal(1000.5, config.Zones.ZonesCollection[1].Ymin);
            Assert.Equal(0, config.Zones.ZonesCollection[1].Xmin);
        }

        [Fact]
        public void ZoneGrid_IsLaidOutRowByRow_AndTableDimensionsFollowOnlyRealChanges()
        {
            var zones = new Zones { XCount = 2, YCount = 2, TableDimensionAlongX = 250.5, TableDimensionAlongY = 100 };
            for (var i = 0; i < 4; i++)
            {
                zones.ZonesCollection.Add(new Zone(i, 100 + 50 * (i % 2), 40 + 10 * (i / 2)));
            }

            zones.RecalculateZonePositions();
            zones.AdjustTableDimensions();

            Assert.Equal(new[] { 0.0, 100, 0, 100 }, zones.ZonesCollection.Select(z => z.XminDisplay));
            Assert.Equal(new[] { 0.0, 0, 40, 40 }, zones.ZonesCollection.Select(z => z.YminDisplay));
            Assert.Equal(250.5, zones.TableDimensionAlongX);
            Assert.Equal(90, zones.TableDimensionAlongY);
        }

        [Fact]
        public async Task Zones_WithoutCountX_LoadWithoutHanging_AndKeepTheStoredTable()
        {
            var xml = "<zones count_y=\"1\" dim_along_x=\"2500\" dim_along_y=\"3000\"><zone id=\"0\" Width=\"1000\" Height=\"3000\"/><zone id=\"1\" Width=\"1500\" Height=\"3000\"/></zones>";
            var zones = new Zones();

            var read = Task.Run(() => zones.ReadXml(XmlReader.Create(new StringReader(xml))));

            Assert.Same(read, await Task.WhenAny(read, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.Equal(2, zones.ZonesCollection.Count);
            Assert.Equal(2500, zones.TableDimensionAlongX);
            Assert.Equal(3000, zones.TableDimensionAlongY);
        }

        [Fact]
        public void Zone_IsEnabledOnlyWhenEveryOutputHasAnIndex()
        {
            var zone = new Zone(0);
            zone.UpdateIsEnabled();
            Assert.False(zone.IsEnabled);

            zone.ZoneOutputs.Add(new ZoneOutput(2));
            zone.UpdateIsEnabled();
            Assert.True(zone.IsEnabled);

            zone.ZoneOutputs.Add(new ZoneOutput());
            zone.UpdateIsEnabled();
            Assert.False(zone.IsEnabled);
        }

        [Fact]
        public void Zones_InAListAreEachReadFromTheirOwnElement()
        {
            var xml = "<ArrayOfZone><Zone Width=\"1\" Height=\"2\"><ZoneOutput Index=\"3\"/></Zone><Zone Width=\"4\" Height=\"5\"/></ArrayOfZone>";

            var zones = (List<Zone>)new XmlSerializer(typeof(List<Zone>)).Deserialize(new StringReader(xml));

            Assert.Equal(new[] { 1.0, 4 }, zones.Select(z => z.Width));
            Assert.Equal(new[] { 2.0, 5 }, zones.Select(z => z.Height));
        }

        [Fact]
        public void PresetLibrary_ThatCannotBeOpenedNow_IsNotOverwritten()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, "<library/>");
            var reader = (FavoritePresetsReader)FormatterServices.GetUninitializedObject(typeof(FavoritePresetsReader));
            typeof(FavoritePresetsReader).GetField("myFileAccessLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, new object());
            typeof(FavoritePresetsReader).GetField("myLibraryFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, path);

            // Another program holds the file: it lets others write, not read.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Write))
            {
                reader.EnsureLibraryFile();
            }

            Assert.Equal("<library/>", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void PresetMetadata_WithoutName_IsNamedFromItsValues_AndComparedIgnoringCase()
        {
            var metadata = new PresetMetadata(string.Empty, PlasmaCuttingSystem.HyperthermPowermax105, 105, MaterialType.MildSteel, 6, ConsumablesType.Shielded, DistanceUnits.Metric, true);
            var inches = new PresetMetadata(null, "Other", 0, "Steel", 0.25, ConsumablesType.NotSet, DistanceUnits.Inches);

            Assert.Equal("105AmpShieldedMildSteel@/6mm", metadata.Name);
            Assert.Equal("Steel@/0.25inch", inches.Name);
            Assert.Equal(metadata, metadata.DeepClone("105ampshieldedmildsteel@/6MM"));
            Assert.NotEqual(metadata, metadata.DeepClone("other"));
        }
    }
}
