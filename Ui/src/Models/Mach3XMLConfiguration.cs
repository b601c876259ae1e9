using System;


namespace Ui.Models
{
    /// <summary>
    /// Mach3 Profile in XML file
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "profile")]
    public partial class Mach3XMLConfiguration
    {
        /// <summary>
        /// XmlSerializer writes this as a "Preferences" element under "profile"; a null value omits
        /// it.
        /// </summary>
        public PreferencesAttribute Preferences { get; set; }

        // Default settings
        public Mach3XMLConfiguration()
        {
            // Starts a new profile with an empty preferences section, so it is never null.
            Preferences = new PreferencesAttribute();
        }
    }
}
