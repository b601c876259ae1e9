using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Common.Collections;
using Common.Constants;
using Common.Helpers.Methods;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Ui.Constants;
using Ui.Core;
using Ui.Models;
using Ui.XmlConfiguration.Parsers;

namespace Ui.XmlConfiguration
{
	/// <summary>
	/// Handles the loading and saving of Xml format project and client configuration files.
	/// </summary>
	public partial class XmlConfig
	{
		/// <summary>
		///     Used to strip illegal characters, since it causes an error in the XmlDocument.
		/// </summary>
		private readonly Regex m_invalidXmlChars = new Regex(
			@"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF]",
			RegexOptions.Compiled);

		/// <summary>
		/// Reference of PmControls that is loaded only one instance. It is supplying controls when needed.
		/// </summary>
		private readonly PmControls m_pmControls = SimpleIoc.Default.GetInstance<PmControls>();

		private readonly LocalizationManager m_localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();

		private static readonly object m_objLock = new object();
		public string ConfigFileName { get; set; }
		private readonly ModifierKeysConverter m_keyModifierConverter = new ModifierKeysConverter();
		private readonly KeyConverter m_keyConverter = new KeyConverter();
		private readonly DistanceUnits m_valueModifiers;

		/// <summary>
		/// Units of the lengths and feeds stored in the server configuration.
		/// </summary>
		private static readonly DistanceUnits StoredDistanceUnits = DistanceUnits.Metric;

		public bool Initialized { get; private set; }

		public DeviceDescriptorParserFactory DeviceFactory { get; }

		/// <summary>
		/// Constructs the xml configuration file for the client.
		/// </summary>
		public XmlConfig()
		{
			DeviceFactory = new DeviceDescriptorParserFactory();
		}

		/// <summary>
		/// Loads the configuration file for the client.
		/// </summary>
		/// <param name="configFileName"> Configuration file to be loaded. </param>
		/// <returns> Loaded configuration file. </returns>
		private XDocument LoadClientConfiguration(out LoadConfigStatus status, string configFileName = null)
		{
			try
			{
				// The shared static lock serializes this read with every save on any instance, so
				// a file that is halfway written is never parsed.
				lock (m_objLock)
				{
					using (var fs = new FileStream(
						string.IsNullOrEmpty(configFileName) ? ConfigFileName : configFileName,
						FileMode.Open,
						FileAccess.Read,
						FileShare.Read))
					{
						var settings = new XmlReaderSettings();
						// Characters outside the XML range are let through here rather than
						// rejected, so a settings file holding such characters still loads instead
						// of raising XmlException.
						settings.CheckCharacters = false;

						using (var reader = XmlReader.Create(fs, settings))
						{
							// MoveToContent skips the declaration, whitespace and comments to
							// reach the root element; the status is set only after the file has
							// opened.
							reader.MoveToContent();
							status = LoadConfigStatus.Ok;
							return XDocument.Load(reader);
						}
					}
				}
			}
			catch (FileNotFoundException e)
			{
				// if no client config file then use the default
				status = LoadConfigStatus.ClientFileDoesntExist;
				// A missing file is an expected first-run case, so it is logged as Info with no
				// dialog; Init then creates the defaults.
				Logger.Log(string.Format(Common.Resources.Languages.Localization.LoggerConstants.ClientFileMissing, e.Message), Logger.Level.Info);
			}
			catch (IOException e)
			{
				status = LoadConfigStatus.IoError;
				Logger.Log(e.Message, Logger.Level.Error);
				HelperMethods.ShowMessageDialog(
					m_localizationManager.GetString(PMStrings.CFG_ErrorLoadingAnyOtherWays),
					m_localizationManager.GetString(MessageBoxStrings.MessageBoxErrorCaption),
					MessageButtons.Ok,
					MessageBoxImage.Error);
				// After a failed read the user is shown the error and the settings are written
				// back through the overload taking a flag; the status stays IoError, so Init
				// reports failure.
				SaveClientSettings(true);
			}
			catch (UnauthorizedAccessException e)
			{
				status = LoadConfigStatus.InsufficientPrivilegies;
				Logger.Log(e.Message, Logger.Level.Error);
				HelperMethods.ShowMessageDialog(
					m_localizationManager.GetString(PMStrings.CFG_ReadAccessRequired),
					m_localizationManager.GetString(MessageBoxStrings.MessageBoxErrorCaption),
					MessageButtons.Ok,
					MessageBoxImage.Error);
				SaveClientSettings(true);
			}
			catch (XmlException e)
			{
				status = LoadConfigStatus.ParsingError;
				Logger.Log(e.Message, Logger.Level.Error);
				// Only a "Yes" answer relabels the broken file as missing, which lets Init
				// overwrite it with defaults; "No" keeps ParsingError and leaves the file
				// untouched.
				if (HelperMethods.ShowMessageDialog(
					m_localizationManager.GetString(PMStrings.CFG_WantToRevertToDefault),
					m_localizationManager.GetString(MessageBoxStrings.MessageBoxErrorCaption),
					MessageButtons.YesNo,
					MessageBoxImage.Error))
				{
					// treat bad config file as missing, so a new one with defaults is created
					status = LoadConfigStatus.ClientFileDoesntExist;
				}
			}
			catch (Exception e)
			{
				status = LoadConfigStatus.UnknownError;
				Logger.Log(e.Message, Logger.Level.Error);
				// Non-critical unknown errors are swallowed and give a null document; critical
				// ones are rethrown with their original stack.
				if (HelperMethods.IsExceptionMessageCritical(e))
				{
					throw;
				}
			}

			return null;
		}

		/// <summary>
		/// Writes the document to fileName, or to ConfigFileName when fileName is null or empty,
		/// and returns true only when the save completed.
		/// </summary>
		private bool SaveClientSettings(XDocument xmlDoc, string fileName = null)
		{
			if (xmlDoc == null)
			{
				throw new ArgumentNullException(nameof(xmlDoc));
			}

			lock (m_objLock)
			{
				string clientFileName = string.IsNullOrEmpty(fileName) ? ConfigFileName : fileName;

				try
				{
					if (!Directory.Exists(Path.GetDirectoryName(clientFileName)))
					{
						var dirName = Path.GetDirectoryName(clientFileName);
						// A bare file name has no directory part, so nothing is created and the
						// stream below opens relative to the current directory.
						if (string.IsNullOrEmpty(dirName))
						{
							Logger.Log("Path to client config file is not retrievable. Do nothing.", Logger.Level.Error);
						}
						else
						{
							Directory.CreateDirectory(dirName);
						}
					}

					// FileMode.Create truncates any existing file, and FileShare.None blocks
					// readers until the new content is fully written.
					using (var fs = new FileStream(
						clientFileName,
						FileMode.Create,
						FileAccess.Write,
						FileShare.None))
					{
						var settings = new XmlWriterSettings();
						// The FileStream's own using block disposes the stream, so the writer is
						// told not to close it.
						settings.CloseOutput = false;
						settings.Indent = true;

						using (var writer = XmlWriter.Create(fs, settings))
						{
							// The namespace check runs before saving so the file is written with
							// the schema namespace.
							PutIntoSchemaNamespace(xmlDoc, PMConstants.SchemaNameSpace);
							xmlDoc.Save(writer);
							Logger.Log(string.Format(
								Common.Resources.Languages.Localization.LoggerConstants.XmlStreamCreated,
								clientFileName), Logger.Level.Info);
						}
					}
					return true;
				}
				catch (IOException e)
				{
					Logger.Log(e.Message, Logger.Level.Error);
					// A dialog result of false triggers the fallback save with the flag; true
					// skips it, and either way the method returns false.
					if (!HelperMethods.ShowMessageDialog(
						m_localizationManager.GetString(PMStrings.CFG_CantAccessFile),
						m_localizationManager.GetString(PMStrings.Xam_SaveDialog_Title),
						MessageButtons.YesNo,
						MessageBoxImage.Warning))
					{
						SaveClientSettings(true);
					}
				}
				catch (UnauthorizedAccessException e)
				{
					Logger.Log(e.Message, Logger.Level.Error);
					if (!HelperMethods.ShowMessageDialog(
						m_localizationManager.GetString(PMStrings.CFG_NoWriteAccess),
						m_localizationManager.GetString(PMStrings.Xam_SaveDialog_Title),
						MessageButtons.YesNo,
						MessageBoxImage.Warning))
					{
						SaveClientSettings(true);
					}
				}
				catch (Exception e)
				{
					Logger.Log(e.Message, Logger.Level.Error);
					if (HelperMethods.IsExceptionMessageCritical(e))
					{
						throw;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Writes the settings in use (new defaults when there are none yet) to the settings file
		/// again, after a read or a write of that file failed.
		/// </summary>
		/// <param name="retry">True when an earlier access to the file failed.</param>
		/// <returns>True when the file was written.</returns>
		public bool SaveClientSettings(bool retry)
		{
			return SaveClientSettings(m_pmControls.ClientSettings ?? new ClientConfig());
		}

		/// <summary>
		/// Puts the elements that carry no namespace into the schema namespace; an empty schema
		/// namespace leaves the document as it is.
		/// </summary>
		private static void PutIntoSchemaNamespace(XDocument xmlDoc, string schemaNamespace)
		{
			if (string.IsNullOrEmpty(schemaNamespace))
			{
				return;
			}

			XNamespace ns = schemaNamespace;
			foreach (var element in xmlDoc.Descendants())
			{
				if (element.Name.Namespace == XNamespace.None)
				{
					element.Name = ns + element.Name.LocalName;
				}
			}
		}

		///<summary>
		///	Sets Initialized property
		///</summary>
		///<returns>Initialized property</returns>
		public bool Init(string workingDirectory)
		{
			string clientConfigDirectory;
			LoadConfigStatus status;

			Initialized = false;

			// Get client config file path
			clientConfigDirectory = Path.Combine(workingDirectory, PMConstants.ClientConfigFolder);
			// The folder is created before loading so that a later default save has a directory to
			// write into.
			if (!Directory.Exists(clientConfigDirectory))
			{
				// Client config folder doesn't exist - create it
				Directory.CreateDirectory(clientConfigDirectory);
			}

			ConfigFileName = Path.Combine(clientConfigDirectory, PMConstants.ClientConfigFileName);

			XDocument doc = LoadClientConfiguration(out status);
			if (doc != null)
			{
				Initialized = true;
			}
			else
			{
				// Client configuration file is missing => create new one with defaults
				Initialized = status == LoadConfigStatus.ClientFileDoesntExist && CreateDefaultClientConfig();
			}

			return Initialized;
		}

		/// <summary>
		/// Builds a ClientConfig with default editor and bug report paths under the Windows and
		/// local application data folders, default shortcuts and macros, and no plugin states, then
		/// saves it.
		/// </summary>
		private bool CreateDefaultClientConfig()
		{
			var tempDocument = new ClientConfig
			{
				File =
				{
					EditorPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows),
						PMConstants.EditorPathDefault),
					BugReportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
						PMConstants.BugReportPathDefault),
					GCodeExtensions = PMConstants.GCodeExtensionsDefault,
					MaxGcodeSizeForHeuristic = PMConstants.MaxGcodeFileSizeForHeuristicEncodingDetection
				},
				Input =
				{
					Shortcuts = PMConstants.DefaultKeyboardShortcuts
				},
				Macros =
				{
					UserMacros = GetDefaultUserMacros()
				},
				Plugins =
				{
					PluginsActivity = new Dictionary<Shared.Abstract.IPluginContext, bool>()
				}
			};

			return SaveClientSettings(tempDocument);
		}
	}
}
