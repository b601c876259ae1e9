using System;
using Wpf.DialogService.Services;
using Xunit;

namespace Wpf.DialogService.Tests
{
    /// <summary>
    /// The view lookup behind DialogService.Show and ShowDialog. DialogService itself names WPF
    /// types, which Mono lacks, so the tests go through the registry it keeps.
    /// </summary>
    public class ViewRegistryTests
    {
        private class EditViewModel
        {
        }

        private class MasterViewModel
        {
        }

        private class EditView
        {
        }

        private class OtherEditView
        {
        }

        [Fact]
        public void RegisterMapsViewModelToViewUntilUnregistered()
        {
            var registry = new ViewRegistry(null);
            registry.Register(typeof(EditViewModel), typeof(EditView));

            Assert.Equal(typeof(EditView), registry.GetViewType(typeof(EditViewModel)));
            Assert.Throws<ArgumentException>(() => registry.Register(typeof(EditViewModel), typeof(OtherEditView)));

            registry.Unregister(typeof(EditViewModel));
            registry.Register(typeof(EditViewModel), typeof(OtherEditView));
            Assert.Equal(typeof(OtherEditView), registry.GetViewType(typeof(EditViewModel)));
        }

        [Fact]
        public void ChildFallsBackToParentRegistrationsButPrefersItsOwn()
        {
            var parent = new ViewRegistry(null);
            parent.Register(typeof(EditViewModel), typeof(EditView));
            parent.Register(typeof(MasterViewModel), typeof(EditView));
            var child = new ViewRegistry(parent);
            child.Register(typeof(MasterViewModel), typeof(OtherEditView));

            Assert.Equal(typeof(EditView), child.GetViewType(typeof(EditViewModel)));
            Assert.Equal(typeof(OtherEditView), child.GetViewType(typeof(MasterViewModel)));
        }

        [Fact]
        public void UnregisteredViewModelThrowsThroughTheWholeChain()
        {
            var parent = new ViewRegistry(null);
            var child = new ViewRegistry(parent);
            child.Register(typeof(MasterViewModel), typeof(EditView));

            Assert.Throws<InvalidOperationException>(() => parent.GetViewType(typeof(EditViewModel)));
            Assert.Throws<InvalidOperationException>(() => child.GetViewType(typeof(EditViewModel)));
        }
    }
}
