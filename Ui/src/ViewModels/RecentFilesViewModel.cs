/*
 * Backs a recent-files dialog by taking the shared ListRecentFilesManager from the SimpleIoc
 * default container, exposing the selected entry and reporting the outcome through DialogResult.
 * The load command sets it to true, but only when a selected file has a non-empty CutName; the
 * close command sets it to false.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Windows;
using System.Windows.Input;
using Ui.Models;

namespace Ui.ViewModels
{
    public class RecentFilesViewModel : ViewModelBase
    {
        /// <summary>
        /// Lists the files of the shared recent-files manager.
        /// </summary>
        public RecentFilesViewModel()
        {
            // ListRecentFilesManager must already be registered with SimpleIoc when this
            // constructor runs.
            _RecentFilesManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ListRecentFilesManager>();
        }

        private RecentFileModel _selectedFile;
        public RecentFileModel SelectedFile
        {
            get { return _selectedFile; }
            set { Set(() => SelectedFile, ref _selectedFile, value); }
        }

        /// <summary>
        /// Stays null until a command runs: true means load, false means close.
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResult
        {
            get { return _dialogResult; }
            set { Set(() => DialogResult, ref _dialogResult, value); }
        }

        private readonly ListRecentFilesManager _RecentFilesManager;

        public ListRecentFilesManager RecentFilesManager
        {
            get { return _RecentFilesManager; }
        }

        private ICommand _RecentFileLoadCommand;
        public ICommand RecentFileLoadCommand
        {
            get
            {
                // Created on the first read and then cached, so every binding gets the same
                // command instance.
                return _RecentFileLoadCommand ?? (_RecentFileLoadCommand = new RelayCommand(() =>
                {
                    DialogResult = true;
                }, () =>
                {
                    // Load stays disabled until a selected entry has a non-empty CutName.
                    return SelectedFile != null && !String.IsNullOrEmpty(SelectedFile.CutName);
                }));
            }
        }
        private ICommand _RecentFileCloseCommand;
        public ICommand RecentFileCloseCommand
        {
            get
            {
                return _RecentFileCloseCommand ?? (_RecentFileCloseCommand = new RelayCommand(() =>
                {
                    DialogResult = false;
                }));
            }
        }
    }
}
