/*
 * Holds file-related settings (editor path, G-code extension filter, bug report path and the size
 * limit for heuristic encoding detection) that tell listeners about changes and record that they
 * changed. Each of these setters acts only when the new value differs: it stores the value, sets
 * AreChanged and raises PropertyChanged. Within this class, AreChanged is set back to false only
 * by the copy constructor, which DeepClone uses.
 */
using GalaSoft.MvvmLight.Ioc;
using System.ComponentModel;
using Common.Cloneable;
using Common.Helpers.Methods;
using Ui.Constants;

namespace Ui.Models
{
    /// <summary>
    /// File-related general settings to be persisted by PM
    /// </summary>
    public class FileSettings : IDeepCloneable<FileSettings>, INotifyPropertyChanged
    {
        private string editorPath;
        private string gcodeExtensions;
        private string bugReportPath;
        private long maxGcodeSizeForHeuristic;
        /// <summary>
        /// At minimum we keep track of whether any settings have changed between save events by default.
        /// </summary>
        public bool AreChanged { get; set; }

        /// <summary>
        /// The maximum file size for the GCode a user has selected that PM should attempt automatic heuristic encoding detection on
        /// </summary>
        public long MaxGcodeSizeForHeuristic
        {
            get => maxGcodeSizeForHeuristic;
            set
            {
                // Assigning the current value again does nothing, so it neither marks the settings
                // changed nor raises a notification.
                if (maxGcodeSizeForHeuristic != value)
                {
                    maxGcodeSizeForHeuristic = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(MaxGcodeSizeForHeuristic));
                }
            }
        }
        public string BugReportPath
        {
            get => bugReportPath;
            set
            {
                // String inequality compares contents, so assigning an equal string held in a
                // different instance is not counted as a change.
                if (bugReportPath != value)
                {
                    bugReportPath = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(BugReportPath));
                }
            }
        }
        /// <summary>
        /// G-Code extension filter, comma separated
        /// </summary>
        public string GCodeExtensions
        {
            get => gcodeExtensions;
            set
            {
                if (gcodeExtensions != value)
                {
                    gcodeExtensions = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(GCodeExtensions));
                }
            }
        }
        public string EditorPath
        {
            get => editorPath;
            set
            {
                if (editorPath != value)
                {
                    editorPath = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(EditorPath));
                }
            }
        }
        ListRecentFilesManager recentFilesManager;
        /// <summary>
        /// Unlike the other properties, replacing the manager neither sets AreChanged nor raises
        /// PropertyChanged.
        /// </summary>
        public ListRecentFilesManager RecentFilesManager
        {
            get { return recentFilesManager; }
            set { recentFilesManager = value; }
        }
        

        #region Constructors
        public FileSettings()
        {
            editorPath = string.Empty;
            gcodeExtensions = string.Empty;
            bugReportPath = string.Empty;
            // ListRecentFilesManager is resolved from the SimpleIoc default container, so it must
            // be resolvable there before this constructor runs.
            RecentFilesManager = SimpleIoc.Default.GetInstance<ListRecentFilesManager>();
            maxGcodeSizeForHeuristic = PMConstants.MaxGcodeFileSizeForHeuristicEncodingDetection;
        }
        private FileSettings(FileSettings obj)
        {
            // These assignments go through the setters, so they raise PropertyChanged and usually
            // set AreChanged; no listener can be attached to the new object yet.
            this.EditorPath = obj.EditorPath;
            this.GCodeExtensions = obj.GCodeExtensions;
            this.BugReportPath = obj.BugReportPath;
            // The original and the clone share the same manager instance.
            this.RecentFilesManager = obj.RecentFilesManager;
            this.MaxGcodeSizeForHeuristic = obj.MaxGcodeSizeForHeuristic;
            // This reset must come after the setters above, or a new clone would report itself
            // changed.
            this.AreChanged = false;
        }
        #endregion

        public FileSettings DeepClone()
        {
            return new FileSettings(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
