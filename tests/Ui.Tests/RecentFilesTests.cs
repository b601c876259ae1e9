using System.Linq;
using Ui.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The recent-files list: the settings file lists its entries, and loading a listed file again
    /// finds it and moves it to the front. (A new file is added through PMConstants.MaxRecentFiles;
    /// PMConstants holds WPF colours and does not load under Mono.)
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
    }
}
