using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Data;
using Oxyfuel.Models;

namespace Oxyfuel.Services
{
    /// <summary>
    /// The oxyfuel preset store over the presets XML file of <see cref="PresetsProvider"/>.
    /// </summary>
    internal class OxyfuelPresetService : IOxyfuelPresetService
    {
        private readonly PresetsProvider _provider;

        /// <summary>
        /// Initializes a new instance of the <see cref="OxyfuelPresetService"/> class over the
        /// presets file in the client's working directory.
        /// </summary>
        public OxyfuelPresetService()
            : this(new PresetsProvider())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OxyfuelPresetService"/> class.
        /// </summary>
        /// <param name="provider">The presets file.</param>
        internal OxyfuelPresetService(PresetsProvider provider)
        {
            this._provider = provider;
        }

        /// <inheritdoc />
        public bool IsInitialized { get; private set; }

        /// <inheritdoc />
        public string OutputFilePath => this._provider.XmlFile;

        /// <inheritdoc />
        public void Refresh()
        {
            this._provider.EnsurePresetsFile();
            this.IsInitialized = true;
        }

        /// <inheritdoc />
        public List<OxyPreset> GetAllPresets(out bool isComplete)
        {
            return this._provider.GetPresets(out isComplete);
        }

        /// <inheritdoc />
        public bool UpdatePreset(OxyPreset preset)
        {
            return this._provider.SetPresets(preset);
        }

        /// <inheritdoc />
        public bool Save(OxyPreset preset, bool? shouldReplace, string oldName, string newName)
        {
            return this._provider.SetPresets(preset, shouldReplace, oldName, newName);
        }

        /// <inheritdoc />
        public bool ReplacePresetName(OxyPreset preset, bool shouldReplace, string oldName, string newName)
        {
            return this._provider.SetPresets(preset, shouldReplace, oldName, newName);
        }

        /// <inheritdoc />
        public bool Contains(OxyPreset preset)
        {
            return this._provider.GetPresets(out _).Any(p => p.Metadata.Name.Equals(preset.Metadata.Name));
        }

        /// <inheritdoc />
        public bool Delete(OxyPreset preset)
        {
            return this._provider.DeletePreset(preset);
        }

        /// <inheritdoc />
        public void MovePreset(OxyPreset preset, int position)
        {
            this._provider.MovePreset(preset, position);
        }

        /// <inheritdoc />
        public void ApplySelectedPreset(OxyPreset preset, Binding nameBinding, Binding valuesBinding, string name)
        {
            var copy = preset.DeepClone();
            copy.Metadata.Name = name;
            this._provider.SetPresets(copy);
        }

        /// <inheritdoc />
        public List<OxyPreset> GetPresetFromLibrary(string path)
        {
            var library = new PresetsProvider(Path.Combine(path, Path.GetFileName(this._provider.XmlFile)));
            return library.GetPresets(out _);
        }

        /// <inheritdoc />
        public List<OxyPreset> Import(string filePath)
        {
            return this._provider.DoImport(filePath);
        }

        /// <inheritdoc />
        public bool Export(string filePath)
        {
            return this._provider.DoExport(filePath);
        }
    }
}
