using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;
using Common.Helpers;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Ionic.Zip;
using Microsoft.Win32;
using Shared.Core;
using Ui.Constants;
using Ui.Core;
using Ui.Helpers;
using Ui.XmlConfiguration;
using WPFFolderBrowser;

namespace Ui.ViewModels
{
    /// <summary>
    /// Backs the support screen. Step one picks a folder and builds the encrypted report archive;
    /// step two opens or mails that archive. The StepOne/StepTwo flags drive which controls are
    /// enabled.
    /// </summary>
    public class BugReportViewModel : ViewModelBase
    {
        /// <summary>
        ///     The key used to encrypt bug report archives
        /// </summary>
        private static readonly byte[] ArchiveKey;

        /// <summary>
        ///     The initialization vector used to encrypt bug report archives
        /// </summary>
        private static readonly byte[] ArchiveIv;

        /// <summary>
        ///     The cipher used to encrypt bug report archives
        /// </summary>
        private static readonly RijndaelManaged ArchiveCipher;

        /// <summary>
        /// The code fixes no archive key; the archives are encrypted with this key and vector.
        /// </summary>
        static BugReportViewModel()
        {
            ArchiveKey = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            ArchiveIv = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            ArchiveCipher = new RijndaelManaged { Key = ArchiveKey, IV = ArchiveIv };
        }

        /// <summary>
        ///     The PMControls singleton
        /// </summary>
        private PmControls _pmControls;

        /// <summary>
        ///     The configuration manager
        /// </summary>
        private XmlConfig _configManager;

        private ConfigurationDataViewModel _dataViewModel;

        /// <summary>
        ///     Folder names whose files are left out of bug reports
        /// </summary>
        private readonly List<string> _debugSourceLocations;

        /// <summary>
        ///     The status of the step one group
        /// </summary>
        private string _bugReportStatus;

        /// <summary>
        ///     Step one control group is enabled
        /// </summary>
        private bool _stepOneControlsEnabled;

        /// <summary>
        ///     Step two control group is enabled
        /// </summary>
        private bool _stepTwoControlsEnabled;

        /// <summary>
        ///     Indicates that a mail client is available
        /// </summary>
        private bool _mailClientIsPresent;

        /// <summary>
        ///     The name of the bug report
        /// </summary>
        private string _bugReportName;

        private ICommand _defineBugReportPathCommand;

        private ICommand _collectDebugInfoCommand;

        private ICommand _sendReportByMailCommand;

        private ICommand _stepTwoOpenFolderCommand;

        private ICommand _reportViewLoadedCommand;

        private ICommand _reportViewActivatedCommand;

        /// <summary>
        ///     The file name of the active bug report
        /// </summary>
        public string BugReportName
        {
            get { return _bugReportName; }
            set { _bugReportName = value; }
        }

        /// <summary>
        ///     The address bug reports are sent to
        /// </summary>
        public string SupportEmailAddress
        {
            get { return _pmControls.ClientSettings.System.SupportEmailAddress; }
            set
            {
                // The getter reads the active settings, while the change is written to the local
                // copy and flagged through UpdateControlsChangedHandler.
                if (_pmControls.ClientSettings.System.SupportEmailAddress == value)
                {
                    return;
                }

                _dataViewModel.ClientSettingsLocalCopy.System.SupportEmailAddress = value;
                _dataViewModel.UpdateControlsChangedHandler();
                RaisePropertyChanged(() => SupportEmailAddress);
            }
        }

        public bool MailClientIsPresent
        {
            get { return _mailClientIsPresent; }
            set
            {
                _mailClientIsPresent = value;
                RaisePropertyChanged(() => MailClientIsPresent);
            }
        }

        public bool StepTwoControlsEnabled
        {
            get { return _stepTwoControlsEnabled; }
            set
            {
                _stepTwoControlsEnabled = value;
                RaisePropertyChanged(() => StepTwoControlsEnabled);
            }
        }

        public bool StepOneControlsEnabled
        {
            get { return _stepOneControlsEnabled; }
            set
            {
                _stepOneControlsEnabled = value;
                RaisePropertyChanged(() => StepOneControlsEnabled);
            }
        }

        /// <summary>
        ///     The folder generated bug reports are stored in
        /// </summary>
        public string BugReportPath
        {
            get { return _pmControls.ClientSettings.File.BugReportPath; }
            set
            {
                _pmControls.ClientSettings.File.BugReportPath = value;

                // Without a path no report can be collected
                if (_pmControls.ClientSettings.File.BugReportPath == string.Empty)
                {
                    StepOneControlsEnabled = false;
                    StepTwoControlsEnabled = false;
                }
                else
                {
                    StepOneControlsEnabled = true;
                }

                RaisePropertyChanged(() => BugReportPath);
            }
        }

        public string BugReportStatus
        {
            get { return _bugReportStatus; }
            set
            {
                _bugReportStatus = value;
                RaisePropertyChanged(() => BugReportStatus);
            }
        }

        /// <summary>
        ///     The working directory, which holds the program's own files (settings, logs, presets)
        /// </summary>
        internal string ApplicationDirectory
        {
            get { return _pmControls.WorkingDirectory; }
        }

        /// <summary>
        ///     Defines the path to store generated bug reports at
        /// </summary>
        public ICommand DefineBugReportPathCommand
        {
            get { return _defineBugReportPathCommand ?? (_defineBugReportPathCommand = new RelayCommand(AddDebugInformationFolderExecute)); }
        }

        /// <summary>
        ///     Collects information relevant to fixing a bug and saving it in a zip file
        /// </summary>
        public ICommand CollectDebugInfoCommand
        {
            get { return _collectDebugInfoCommand ?? (_collectDebugInfoCommand = new RelayCommand(CollectDebugInformationExecute)); }
        }

        /// <summary>
        ///     Sends a mail message with the bug report to the support email address
        /// </summary>
        public ICommand SendReportByMailCommand
        {
            get { return _sendReportByMailCommand ?? (_sendReportByMailCommand = new RelayCommand(SendDebugInformationByMailExecute)); }
        }

        /// <summary>
        ///     Opens the folder containing the active bug report in windows explorer
        /// </summary>
        public ICommand OpenReportFolderInExplorerCommand
        {
            get { return _stepTwoOpenFolderCommand ?? (_stepTwoOpenFolderCommand = new RelayCommand(OpenFolderInExplorerExecute)); }
        }

        /// <summary>
        ///     Fires when the report window has been loaded
        /// </summary>
        public ICommand ReportViewLoadedCommand
        {
            get { return _reportViewLoadedCommand ?? (_reportViewLoadedCommand = new RelayCommand<RoutedEventArgs>(LoadBugReportViewExecute)); }
        }

        /// <summary>
        ///     Fires when the report window becomes the focused window
        /// </summary>
        public ICommand ReportViewActivatedCommand
        {
            get { return _reportViewActivatedCommand ?? (_reportViewActivatedCommand = new RelayCommand(ActivateReportViewExecute)); }
        }

        /// <summary>
        /// Prepares the report window; no folder names are left out of the report.
        /// </summary>
        public BugReportViewModel()
        {
            _debugSourceLocations = new List<string>();
            InitializeReportView();
        }

        /// <summary>
        /// Resolves the shared services. Every other member reads these fields, so this has to run
        /// first.
        /// </summary>
        private void InitializeReportView()
        {
            // This is our pmlib object sitting in the ioc container
            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();

            // we need this to save the client settings
            _configManager = SimpleIoc.Default.GetInstance<XmlConfig>();

            // Locate the ConfigurationViewModel instance to access most of the window settings
            _dataViewModel = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();

            // Check if the config has a bug report path at all
            if ((_pmControls.ClientSettings.File.BugReportPath == string.Empty))
            {
                StepOneControlsEnabled = false;
                StepTwoControlsEnabled = false;
            }
            else
            {
                StepOneControlsEnabled = true;
            }

            BugReportName = string.Empty;
            BugReportStatus = string.Empty;

            // Try getting the path to the email client from the registry
            try
            {
                // Registry.GetValue returns null when the key is missing and the given default ""
                // when the value is missing. Only the Outlook client key is checked.
                object mailPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail\Microsoft Outlook\shell\open\command", "", "");
                if (mailPath != null)
                {
                    if ((mailPath as string) != "")
                    {
                        MailClientIsPresent = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown; any other registry failure just leaves the
                // mail option off.
                if (Logger.IsCritical(ex))
                {
                    throw;
                }

                Logger.Log(ex, Logger.Level.Error, "");
            }
        }

        private void AddDebugInformationFolderExecute()
        {
            // Reset all status messages
            BugReportStatus = string.Empty;

            WPFFolderBrowserDialog dialog = new WPFFolderBrowserDialog();

            CreateDebugInformationFolderIfNotExisting(BugReportPath);
            dialog.InitialDirectory = BugReportPath;
            dialog.ShowHiddenItems = true;

            bool? result = dialog.ShowDialog();
            // A null dialog result is treated like a cancel.
            if (result ?? false)
            {
                BugReportPath = dialog.FileName;
            }

            // Resave the client settings if the user changed the archive destination
            _configManager.SaveClientSettings(_pmControls.ClientSettings);
        }

        private void CollectDebugInformationExecute()
        {
            // Disabling step one while the background task runs keeps the collection from being
            // started twice.
            StepOneControlsEnabled = false;

            // Reset the status message
            BugReportStatus = string.Empty;

            // The collection runs on a separate task, so the status and button properties are set
            // from that task.
            Common.Helpers.Methods.HelperMethods.StartNewTask(CollectDebugInfoTask, null);
        }

        private void SendDebugInformationByMailExecute()
        {
            string reportFile = Path.Combine(BugReportPath, BugReportName);

            string mailSubject = (Application.Current.TryFindResource("defaultBugReportSubject") as string) ?? string.Empty;
            string mailMessage = (Application.Current.TryFindResource("defaultBugReportMessage") as string) ?? string.Empty;

            // Use the configured support address or fall back to the default one
            string defaultEmailAddress = SupportEmailAddress ?? PMConstants.DefaultSupportEmailAddress;

            // Nothing to send if the report file is missing
            if (!File.Exists(reportFile))
            {
                return;
            }

            MapiMailMessage message = new MapiMailMessage(mailSubject, mailMessage);
            message.Recipients.Add(defaultEmailAddress);
            message.Files.Add(reportFile);

            // Show email client with predefined subject, message and attachment
            BugReportStatus = message.ShowDialog() == 0 ? Application.Current.FindResource("bugReportEmailSent") as string : Application.Current.FindResource("bugReportEmailCancelled") as string;
        }

        private void OpenFolderInExplorerExecute()
        {
            // "/select," makes the file browser open the folder with the report file highlighted.
            string executable = "/select, " + Path.Combine(BugReportPath, BugReportName);
            Process.Start("explorer.exe", executable);
        }

        private static void LoadBugReportViewExecute(RoutedEventArgs e)
        {
            // Only a Window source is handled; the element named by the attached property gets the
            // initial focus.
            Window window = e.Source as Window;
            if (window == null)
            {
                return;
            }

            FrameworkElement element = window.GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;
            if (element == null)
            {
                return;
            }

            element.Focus();
        }

        private void ActivateReportViewExecute()
        {
            // With no folder or no report yet, the current state is kept.
            if (BugReportPath == string.Empty)
            {
                return;
            }

            if (BugReportName == string.Empty)
            {
                return;
            }

            // The report still exists, so the current state stays
            if (File.Exists(Path.Combine(BugReportPath, BugReportName)))
            {
                return;
            }

            // The report was removed outside the application, so the screen returns to step one.
            StepOneControlsEnabled = true;
            StepTwoControlsEnabled = false;
        }

        private string RunSysInfoTool()
        {
            // The tool sits in the parent folder of the executing assembly
            string assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The tool is looked up beside the parent of the assembly folder. Its log is then
            // expected in ApplicationDirectory, because that is the working directory the tool is
            // started with.
            string toolPath = Path.Combine(Directory.GetParent(assemblyDirectory).FullName, PMConstants.SysInfoToolName);

            if (!File.Exists(toolPath))
            {
                return null;
            }

            Process reportCompilation = new Process();
            reportCompilation.StartInfo.FileName = toolPath;
            reportCompilation.StartInfo.WorkingDirectory = ApplicationDirectory;
            reportCompilation.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            reportCompilation.Start();
            // The wait is at most 10 seconds. On a timeout the process is still running and null
            // is returned, so the caller will not try to delete a file still in use.
            if (!reportCompilation.WaitForExit(PMConstants.Timeout10Sec))
            {
                return null;
            }

            // The path is returned even if the tool wrote nothing; the caller checks that the file
            // exists before deleting it.
            return Path.Combine(ApplicationDirectory, PMConstants.SysInfoLogName);
        }

        private static void CheckPostMortemFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }

            Logger.LogInfo(string.Format("Checking post-mortem folder {0}.", folder));

            DateTime now = DateTime.Now;
            // With a retention of 7 days and now at the 10th, 12:00, files created before the 3rd,
            // 12:00 count as outdated. They are only logged, never deleted.
            DateTime cutoff = now.AddDays(-PMConstants.PostMortemRetentionDays);
            Logger.LogInfo(string.Format("Post-mortem files older than {0} are outdated.", cutoff));

            string[] files = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories);
            for (int index = 0; index < files.Length; index++)
            {
                string file = files[index];
                DateTime created = File.GetCreationTime(file);
                Logger.LogDebug(string.Format("Post-mortem file created {0}: {1}", created, file));

                if (created < cutoff)
                {
                    Logger.LogWarn(string.Format("Outdated post-mortem file created {0}: {1}", created, file));
                }
            }
        }

        private bool IsDebugSourceFile(string tempFile)
        {
            // Null or empty paths are reported as not belonging to a debug source.
            if (string.IsNullOrEmpty(tempFile))
            {
                return false;
            }

            string fileDirectory = Directory.GetParent(tempFile).FullName.ToLowerInvariant();

            foreach (string knownFilePart in _debugSourceLocations)
            {
                // This is a case-insensitive substring match on the full folder path. A listed
                // name anywhere in the path, including a parent folder, excludes the file.
                if (fileDirectory.Contains(knownFilePart.ToLowerInvariant()))
                {
                    return false;
                }
            }

            return true;
        }

        private void CreateBugReportArchive()
        {
            Logger.LogDebug("Archive Creation Test 1: Starting archive process.");

            // The archive name holds the version of the running application
            string baseName = Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace('.', '_');

            string archivePath = Path.Combine(BugReportPath, PMConstants.ReportFileNameBase + baseName + "." + PMConstants.ReportArchiveExtension);

            // Update the file name if the file already exists
            archivePath = Common.Helpers.Methods.HelperMethods.GetUniqueFilePath(archivePath);
            // Stored before the archive is written, so a failure message can still name the
            // report.
            BugReportName = Path.GetFileName(archivePath);

            string codeBaseFolder = ApplicationDirectory;
            Logger.LogDebug(string.Format("Test 1: Searching debug files in {0}.", codeBaseFolder));

            // Search all files within the application folder which hold debugging relevant information
            string[] InfoFileLocations = Directory.GetFiles(codeBaseFolder, "*.*", SearchOption.AllDirectories).Where(IsDebugSourceFile).ToArray();

            Logger.LogDebug(string.Format("Test 2: Basic info acquired, {0} bugreport sources.", InfoFileLocations.Length));

            #region Archive Creation
            using (ZipFile ZipThemAll = new ZipFile { CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression })
            {
                foreach (string filePath in InfoFileLocations)
                {
                    string directoryName = Path.GetDirectoryName(filePath);
                    // The entry folder inside the archive is the file's folder with the
                    // application folder removed. For example, C:\App\logs\a.log under C:\App is
                    // stored under \logs.
                    ZipThemAll.AddFile(filePath, directoryName == null ? null : directoryName.Replace(codeBaseFolder, string.Empty));
                }

                // Display the number of entries to be saved
                Logger.LogDebug(string.Format("Archive Creation Test 2: Save archive with {0} entries to stream.", ZipThemAll.Count));

                using (MemoryStream memStream = new MemoryStream())
                {
                    // The whole zip is built in memory before encryption, so memory use grows with
                    // the total size of the collected files.
                    ZipThemAll.Save(memStream);
                    Logger.LogDebug("Archive Creation Test 3: Acquired original zip in memory stream.");

                    // Here we create a protected bugreport from the zipped information
                    using (FileStream fileStream = new FileStream(archivePath, FileMode.Create))
                    {
                        using (CryptoStream outputCryptoStream = new CryptoStream(fileStream, ArchiveCipher.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            // CryptoStream only writes its final padded block when it is disposed,
                            // so the file is complete only after this using block ends, not when
                            // the log line below runs.
                            byte[] buffer = new byte[1048576]; // read in chunks of 1 MB
                            int bytesRead;

                            // Saving the zip leaves the memory stream positioned at its end.
                            // Without rewinding, the first Read returns 0 and the encrypted file
                            // would hold only padding.
                            memStream.Seek(0, SeekOrigin.Begin);
                            while ((bytesRead = memStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                outputCryptoStream.Write(buffer, 0, bytesRead);
                            }

                            Logger.LogDebug(string.Format("Archive Creation Test 4: Save archive to destination path at size {0}.", archivePath));
                        }
                    }

                    // Update ui button state
                    StepTwoControlsEnabled = true;

                    string reportStatusMessage = Application.Current.TryFindResource("bugReportBugReportCreated") as string;
                    // The resource is a format string that takes the report name as {0}.
                    BugReportStatus = string.Format(reportStatusMessage, BugReportName);
                }
            }

            #endregion
        }

        /// <summary>
        ///     Shows a failure message and resets the step controls
        /// </summary>
        private void ShowReportFailure(string message)
        {
            // The argument is shown as the status text as it is.
            BugReportStatus = message;

            // Enable controls - the step one in ui only
            StepOneControlsEnabled = true;
            // Step two stays off because no usable archive exists.
            StepTwoControlsEnabled = false;
        }

        /// <summary>
        ///     Directory check for debug information save destination path
        /// </summary>
        private void CreateDebugInformationFolderIfNotExisting(string path)
        {
            try
            {
                // Determine whether the directory exists.
                if (!Directory.Exists(path))
                {
                    // Try to create the directory.
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
                Logger.LogWarn(string.Format("Could not create the bug report folder {0}.", path ?? "%userprofile%"));

                // Could not create directory -> fall back to the local application data folder
                BugReportPath = Environment.ExpandEnvironmentVariables(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PMConstants.BugReportPathDefault));

                // Verify the directory recently set actually exists
                if (!Directory.Exists(BugReportPath))
                {
                    // Try to create the directory.
                    Directory.CreateDirectory(BugReportPath);
                }
            }
        }

        private void CollectDebugInfoTask()
        {
            string sysInfoLogPath = null;

            try
            {
                // Check the post-mortem folders for outdated files
                CheckPostMortemFolder(Path.Combine(_pmControls.WorkingDirectory, PMConstants.LogsFolderName));
                CheckPostMortemFolder(Path.Combine(_pmControls.WorkingDirectory, PMConstants.TempFolderName));
            }
            catch (Exception ex)
            {
                // We move on anyway
                Logger.Log(ex, Logger.Level.Warn, "");
            }

            // Verify existing path settings
            CreateDebugInformationFolderIfNotExisting(BugReportPath);

            // Info file
            try
            {
                sysInfoLogPath = RunSysInfoTool();
            }
            catch (Exception ex)
            {
                // INFO file couldn't be created by application
                // But we move on anyway
                Logger.Log(ex, Logger.Level.Warn, "");
            }

            try
            {
                // Collect all bugreport information of the running application
                CreateBugReportArchive();
            }
            catch (Exception e)
            {
                Logger.Log(e, Logger.Level.Error, "");

                // Update ui label only
                string transientReport = Application.Current.FindResource("bugReportCollectionInfoFailed") as string;
                ShowReportFailure(string.Format(transientReport, BugReportName));
            }
            finally
            {
                // Removing the system info log after archiving keeps it out of the application
                // folder, so a later report does not pick up a stale copy.
                if (!string.IsNullOrEmpty(sysInfoLogPath))
                {
                    if (File.Exists(sysInfoLogPath))
                    {
                        File.Delete(sysInfoLogPath);
                    }
                }

                // Step one is re-enabled here whether or not the archive succeeded; it was
                // disabled when the task started.
                StepOneControlsEnabled = true;
            }
        }
    }
}
