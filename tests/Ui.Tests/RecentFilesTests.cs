using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using Ui.Models;
using Ui.ViewModels;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The recent files: the settings file lists its entries, and loading a listed file again
    /// finds it and moves it to the front (a new file is added through PMConstants.MaxRecentFiles;
    /// PMConstants holds WPF colours and does not load under Mono). The recent-files window's
    /// rules, which OpenRecentFile (MainCore.FilesAndControls.cs) reads once the window has closed: a file opens
    /// only when one with a name was chosen and loaded; closing cancels.
    /// </summary>
    public class RecentFilesTests
    {
        [Fact]
        public void AListedFileLoadedAgainIsFoundAndMovedToTheFront()
        {
            var manager = new ListRecentFilesManager();
            manager.RecentFileModelList.AddLast(new RecentFileModel("a.nc"));
            manager.RecentFileModelList.AddLast(new RecentFileModel("b.nc"));

            manager.AddRecentFile("b.nc");

            Assert.Equal(new[] { "b.nc", "a.nc" }, manager.RecentFileModelList.Select(f => f.CutName));
        }

        [Fact]
        public void OnlyAChosenNamedFileIsLoadedAndClosingCancels()
        {
            if (!SimpleIoc.Default.IsRegistered<ListRecentFilesManager>())
                SimpleIoc.Default.Register<ListRecentFilesManager>();
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "G0 X0 Y0\nG1 X10\n");
            var viewModel = new RecentFilesViewModel();

            Assert.False(viewModel.RecentFileLoadCommand.CanExecute(null));
            viewModel.SelectedFile = new RecentFileModel(string.Empty);
            Assert.False(viewModel.RecentFileLoadCommand.CanExecute(null));

            viewModel.SelectedFile = new RecentFileModel(path);
            Assert.True(viewModel.RecentFileLoadCommand.CanExecute(null));
            viewModel.RecentFileLoadCommand.Execute(null);
            Assert.True(viewModel.DialogResult);

            viewModel.RecentFileCloseCommand.Execute(null);
            Assert.False(viewModel.DialogResult);
            File.Delete(path);
        }
    }
}
