using System.Collections.Generic;
using System.Windows.Data;
using Oxyfuel.Models;

namespace Oxyfuel.Services
{
    /// <summary>
    /// The store of the oxyfuel presets that the preset view model reads and writes.
    /// </summary>
    internal interface IOxyfuelPresetService
    {
        /// <summary>
        /// Gets a value indicating whether the store file has been made ready by <see cref="Refresh"/>.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets the path of the store file.
        /// </summary>
        string OutputFilePath { get; }

        /// <summary>
        /// Creates the store file when it is missing or cannot be read.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Reads every preset of the store.
        /// </summary>
        /// <param name="isComplete">False when the store could not be read.</param>
        /// <returns>The presets.</returns>
        List<OxyPreset> GetAllPresets(out bool isComplete);

        /// <summary>
        /// Writes a preset to the store, adding it when no preset has its name.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <returns>True when the store was written.</returns>
        bool UpdatePreset(OxyPreset preset);

        /// <summary>
        /// Writes a preset to the store, found by its old name and renamed when asked.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <param name="shouldReplace">True to rename the stored preset to <paramref name="newName"/>.</param>
        /// <param name="oldName">The name the preset is stored under, or null for its own name.</param>
        /// <param name="newName">The new name, or null.</param>
        /// <returns>True when the store was written.</returns>
        bool Save(OxyPreset preset, bool? shouldReplace, string oldName, string newName);

        /// <summary>
        /// Renames a stored preset.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <param name="shouldReplace">True to rename the stored preset.</param>
        /// <param name="oldName">The name the preset is stored under.</param>
        /// <param name="newName">The new name.</param>
        /// <returns>True when the store was written.</returns>
        bool ReplacePresetName(OxyPreset preset, bool shouldReplace, string oldName, string newName);

        /// <summary>
        /// Returns a value indicating whether the store holds a preset with the name of the given one.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <returns>True when the store holds it.</returns>
        bool Contains(OxyPreset preset);

        /// <summary>
        /// Removes a preset from the store.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <returns>False when the store could not be written.</returns>
        bool Delete(OxyPreset preset);

        /// <summary>
        /// Moves a stored preset to another position of the store.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <param name="position">The new position.</param>
        void MovePreset(OxyPreset preset, int position);

        /// <summary>
        /// Stores a copy of a preset under another name.
        /// </summary>
        /// <param name="preset">The preset.</param>
        /// <param name="nameBinding">A binding of the caller's view; the XML store does not use it.</param>
        /// <param name="valuesBinding">A binding of the caller's view; the XML store does not use it.</param>
        /// <param name="name">The name of the copy.</param>
        void ApplySelectedPreset(OxyPreset preset, Binding nameBinding, Binding valuesBinding, string name);

        /// <summary>
        /// Reads the presets of the store file in another folder.
        /// </summary>
        /// <param name="path">The folder.</param>
        /// <returns>The presets.</returns>
        List<OxyPreset> GetPresetFromLibrary(string path);

        /// <summary>
        /// Replaces the store by the presets of a file.
        /// </summary>
        /// <param name="filePath">The file.</param>
        /// <returns>The imported presets, or null when the file could not be read.</returns>
        List<OxyPreset> Import(string filePath);

        /// <summary>
        /// Writes the store to a file.
        /// </summary>
        /// <param name="filePath">The file.</param>
        /// <returns>True when the file was written.</returns>
        bool Export(string filePath);
    }
}
