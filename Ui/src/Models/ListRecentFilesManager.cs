/*
 * Keeps a most-recent-first list of recent files capped at PMConstants.MaxRecentFiles.
 * AddRecentFile wraps the path in a RecentFileModel and looks for an entry with the same CutName.
 * A match is replaced by the new model at the front; otherwise the new model is inserted at the
 * front, dropping the oldest entry when the list is full.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;
using Ui.Constants;

namespace Ui.Models
{
    public class ListRecentFilesManager : ObservableObject
    {
        /// <summary>
        /// newFile and existingFile are per-call state set by AddRecentFile and read by its
        /// helpers, so the helpers only work right after it assigns them.
        /// </summary>
        private RecentFileModel newFile;
        private RecentFileModel existingFile;
        private LinkedList<RecentFileModel> recentFileModelList = new LinkedList<RecentFileModel>();
        public LinkedList<RecentFileModel> RecentFileModelList { get => recentFileModelList; private set => recentFileModelList = value; }
        internal void AddRecentFile(string filePath)
        {
            newFile = new RecentFileModel(filePath);
            this.existingFile = RecentFileModelList.FirstOrDefault(new System.Func<RecentFileModel, bool>(IsSameFile));
            if (!(existingFile is null))
            {
                MoveToFront();
            }
            else
            {
                AddNew();
            }
        }
        private void MoveToFront()
        {
            RecentFileModelList.Remove(existingFile);
            // The old node is discarded and the fresh model takes its place, so the list never
            // holds two entries with the same CutName.
            RecentFileModelList.AddFirst(newFile);
        }
        private void AddNew()
        {
            // With a cap of 5 and 5 entries, the last is removed before inserting, so the count
            // stays at 5.
            if (RecentFileModelList.Count >= PMConstants.MaxRecentFiles)
            {
                RecentFileModelList.RemoveLast();
            }
            RecentFileModelList.AddFirst(newFile);
        }
        private bool IsSameFile(RecentFileModel file)
        {
            return file.CutName == newFile.CutName;
        }
    }
}
