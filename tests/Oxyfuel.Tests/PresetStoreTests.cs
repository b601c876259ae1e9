using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Common.Collections;
using Oxyfuel.Models;
using Oxyfuel.Services;
using Shared.Enumerations;
using Xunit;

namespace Oxyfuel.Tests
{
    /// <summary>
    /// The preset store the preset view model reads and writes (through OxyfuelPresetService,
    /// whose WPF-typed members Mono cannot load): the presets XML file of PresetsProvider, in a
    /// folder of its own per test. The preset view model (and so its selection) cannot be loaded
    /// under Mono either: it holds a FrameworkElement field.
    /// </summary>
    public class PresetStoreTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "OxyfuelTests" + Guid.NewGuid().ToString("N"));

        private string File => Path.Combine(this._folder, PresetsProvider.PresetsFileName);

        public void Dispose()
        {
            if (Directory.Exists(this._folder))
            {
                Directory.Delete(this._folder, true);
            }
        }

        private PresetsProvider NewStore()
        {
            var store = new PresetsProvider(this.File);
            store.EnsurePresetsFile();
            return store;
        }

        private static OxyPreset Preset(string name, double cuttingFeed)
        {
            return new OxyPreset(new OxyPresetMetadata(PresetType.UserPreset, name) { DistanceUnits = DistanceUnits.Metric, Thickness = 12.5 })
            {
                CuttingFeed = cuttingFeed,
                PreheatDelay = 7.25
            };
        }

        [Fact]
        public void SavedPresetIsReadBack()
        {
            this.NewStore().SetPresets(Preset("Steel 10", 420.5));

            var read = this.NewStore().GetPresets(out bool complete).Single();

            Assert.True(complete);
            Assert.Equal("Steel 10", read.Metadata.Name);
            Assert.Equal(420.5, read.CuttingFeed);
            Assert.Equal(7.25, read.PreheatDelay);
            Assert.Equal(12.5, read.Metadata.Thickness);
        }

        [Fact]
        public void PresetSavedAsNewIsStoredOnceBesideTheOneSelectedBefore()
        {
            var store = this.NewStore();
            store.SetPresets(Preset("Old", 300));
            var saved = new OxyPreset(new OxyPresetMetadata(PresetType.UserDefaults, "New preset 07,03,2024 9:05") { DistanceUnits = DistanceUnits.Metric })
            {
                CuttingFeed = 420.5
            };

            // Stored when the new preset is taken up, then again when it is selected and applied.
            store.SetPresets(saved);
            store.SetPresets(saved, null, null, null);
            var presets = this.NewStore().GetPresets(out _);

            Assert.Equal(new[] { "Old", saved.Metadata.Name }, presets.Select(p => p.Metadata.Name));
            Assert.Equal(300, presets[0].CuttingFeed);
            Assert.Equal(420.5, presets[1].CuttingFeed);
            Assert.Equal(PresetType.UserDefaults, presets[1].Metadata.PresetType);
        }

        [Fact]
        public void ValuesWrittenInOneLanguageAreReadInAnother()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var store = this.NewStore();
                store.SetPresets(Preset("A", 1));
                var changed = Preset("A", 420.5);
                store.SetPresets(changed);

                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                var read = this.NewStore().GetPresets(out _).Single();

                Assert.Equal(420.5, read.CuttingFeed);
                Assert.Equal(12.5, read.Metadata.Thickness);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RenamedPresetIsStoredOnceUnderItsNewName()
        {
            var store = this.NewStore();
            var preset = Preset("Old", 300);
            store.SetPresets(preset);

            preset.Metadata.Name = "New";
            store.SetPresets(preset, true, "Old", "New");

            Assert.Equal(new[] { "New" }, store.GetPresets(out _).Select(p => p.Metadata.Name));
        }

        [Fact]
        public void DeletedPresetIsGone()
        {
            var store = this.NewStore();
            var keep = Preset("Keep", 1);
            var drop = Preset("Drop", 2);
            store.SetPresets(keep);
            store.SetPresets(drop);

            Assert.True(store.DeletePreset(drop));

            Assert.Equal(new[] { "Keep" }, store.GetPresets(out _).Select(p => p.Metadata.Name));
        }

        [Fact]
        public void MovedPresetTakesItsNewPosition()
        {
            var store = this.NewStore();
            foreach (var name in new[] { "A", "B", "C" })
            {
                store.SetPresets(Preset(name, 1));
            }

            store.MovePreset(Preset("C", 1), 0);

            Assert.Equal(new[] { "C", "A", "B" }, store.GetPresets(out _).Select(p => p.Metadata.Name));
        }

        [Fact]
        public void ImportReplacesTheStoreAndExportWritesIt()
        {
            var store = this.NewStore();
            store.SetPresets(Preset("Mine", 1));
            string exported = Path.Combine(this._folder, "export.xml");
            Assert.True(store.DoExport(exported));
            store.SetPresets(Preset("Later", 2));

            var imported = store.DoImport(exported);

            Assert.Equal(new[] { "Mine" }, imported.Select(p => p.Metadata.Name));
            Assert.Equal(new[] { "Mine" }, store.GetPresets(out _).Select(p => p.Metadata.Name));
        }

        [Fact]
        public void FileOfTheOldLayoutIsConverted()
        {
            Directory.CreateDirectory(this._folder);
            new XDocument(new XElement("ProgramParameters", new XElement("Feed", "5"))).Save(this.File);

            var store = this.NewStore();
            store.SetPresets(Preset("A", 1));

            var root = XDocument.Load(this.File).Root;
            Assert.Equal("PmPresets", root.Name.LocalName);
            Assert.NotNull(root.Element("ProgramParameters").Element("Feed"));
            Assert.Equal("A", store.GetPresets(out _).Single().Metadata.Name);
        }

        [Fact]
        public void PresetsOfAnotherProcessAreSkipped()
        {
            var store = this.NewStore();
            store.SetPresets(new OxyPreset(new OxyPresetMetadata(PresetType.Plasma, "Plasma")));
            store.SetPresets(Preset("Oxy", 1));

            Assert.Equal(new[] { "Oxy" }, store.GetPresets(out _).Select(p => p.Metadata.Name));
        }
    }
}
