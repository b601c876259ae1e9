namespace Plasma.PresetStorage
{
    using System.Collections.Generic;
    using System.IO;

    using Plasma.Data.FavoritePresetsReader;
    using Plasma.Models;

    /// <summary>
    /// The preset library of the preset view model: the plasma preset library file, read and written by
    /// <see cref="FavoritePresetsReader"/>.
    /// </summary>
    internal class PresetStore : FavoritePresetsReader
    {
        /// <summary>
        /// Gets the full path of the library file.
        /// </summary>
        internal string PresetsFilePath
        {
            get { return LibraryFilePath; }
        }

        /// <summary>
        /// Gets whether the library file exists.
        /// </summary>
        internal bool HasPresetsFile
        {
            get { return File.Exists(LibraryFilePath); }
        }

        /// <summary>
        /// Makes the library file readable, writing the default presets when it can't be loaded.
        /// </summary>
        internal void Load()
        {
            EnsureLibraryFile();
        }

        /// <summary>
        /// Reads the presets of the library.
        /// </summary>
        /// <param name="result">True if the file was read, false otherwise.</param>
        /// <returns>The presets; empty when none were read.</returns>
        internal List<Preset> GetPresets(out bool result)
        {
            return GetFavoritePresets(out result);
        }

        /// <summary>
        /// Prepares a preset read from the library for use. The reader hands out presets with all
        /// their values, so nothing is left to load.
        /// </summary>
        /// <param name="preset">The preset.</param>
        internal void LoadPreset(Preset preset)
        {
        }

        /// <summary>
        /// Takes over a preset file as the library and reads its presets.
        /// </summary>
        /// <param name="filePath">The file chosen by the user.</param>
        /// <returns>The presets of the file, or null if an error occurred.</returns>
        internal List<Preset> LoadPresetFile(string filePath)
        {
            return FindPresetinFile(filePath);
        }

        /// <summary>
        /// Writes a preset into the library, replacing the one of the same name.
        /// </summary>
        /// <param name="preset">The preset.</param>
        internal void SavePreset(Preset preset)
        {
            UpdatePreset(preset);
        }

        /// <summary>
        /// Adds a new preset to the library.
        /// </summary>
        /// <param name="preset">The preset.</param>
        internal void Add(Preset preset)
        {
            UpdatePreset(preset);
        }

        /// <summary>
        /// Removes a preset from the library.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <returns>True if successful, false otherwise.</returns>
        internal bool DeletePreset(Preset preset)
        {
            return RemovePreset(preset);
        }
    }
}
