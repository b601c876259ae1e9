/*
 * Describes a software release for Json.NET serialization: name, version, update location,
 * checksum, notes path and a nested notes-text dictionary.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ui.Models
{
    public class SoftwareInfo
    {
        #region JSON

        [JsonProperty("notesTexts")]
        public Dictionary<string, Dictionary<string, string>> NotesTexts { get; set; }

        [JsonProperty("notes")]
        public string NotesPath { get; set; }

        [JsonProperty("crc")]
        public string CRC32 { get; set; }

        [JsonProperty("url")]
        public string UpdatePath { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        #endregion JSON

        #region Constructor

        public SoftwareInfo(string name, string version, string path)
        {
            Name = name;
            Version = version;
            UpdatePath = path;
        }

        /// <summary>
        /// Json.NET uses this public parameterless constructor when deserializing, then overwrites
        /// the properties present in the JSON. Text fields start empty rather than null, while
        /// CRC32, NotesPath and NotesTexts stay null.
        /// </summary>
        public SoftwareInfo()
        {
            Name = string.Empty;
            Version = string.Empty;
            UpdatePath = string.Empty;
        }

        #endregion Constructor
    }
}
