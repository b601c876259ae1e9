using System.Linq;

namespace Ui.Abstract
{
	/// <summary>
	/// Configuration Manager Module. Provides general infrastructure and
	/// handles global settings.
	/// </summary>
	public interface IConfigManager
	{
		/// <summary>
		/// Manager name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Path to the MPower processing engine.
		/// </summary>
        string CNCSoftwarePath { get; }

		/// <summary>
		/// Indicates whether the source for <paramref name="GetConfiguration"/>.
		/// </summary>
        bool ConfigurationIsCorrect { get; }

		/// <summary>
		/// Currently loaded configuration.
		/// </summary>
        Ui.XmlConfiguration.Models.ServerConfig GetConfiguration { get; }

        /// <summary>
        /// Chooses which file a later Import reads.
        /// </summary>
        void SelectTargetConfigurationFile(string fileName);

		/// <summary>
		/// Nullification of <paramref name="GetConfiguration"/> and reload of the configuration file from disk.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the import succeeded, otherwise <c>false</c>.
        /// </returns>
        bool Import();

        /// <summary>
        /// Writes the given configuration to the path. The result reports whether the export
        /// succeeded.
        /// </summary>
        bool Export(Ui.XmlConfiguration.Models.ServerConfig exportedConfiguration, string path);
	}

}
