using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Core;
using Ui.ViewModels;
using Xunit;

// The view models under test find their services in SimpleIoc.Default, which every test class of
// this assembly shares, so the classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ui.Tests
{
    /// <summary>
    /// The settings password: whether one is set follows the controller's password hash, and the
    /// button that sends a new one follows the entries. Sending itself and the access-control
    /// packets can't run under Mono (they reach WPF types: message boxes, PMConstants' colours).
    /// </summary>
    public class SettingsPasswordTests
    {
        [Fact]
        public void SetButtonFollowsTheEntriesAndTheStoredHash()
        {
            var controls = new PmControls();
            if (SimpleIoc.Default.IsRegistered<PmControls>()) SimpleIoc.Default.Unregister<PmControls>();
            SimpleIoc.Default.Register(() => controls);
            try
            {
                var password = new PasswordViewModel(null);
                var notices = 0;
                password.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(PasswordViewModel.BtnSetPasswordEnabled)) notices++; };

                // No password yet: a new one, typed twice alike.
                Assert.True(password.PasswordNotSet);
                password.NewPassword = "secret";
                Assert.False(password.BtnSetPasswordEnabled);
                password.RepeatPassword = "secret";
                Assert.True(password.BtnSetPasswordEnabled);

                // A password is set: the old one is needed, and two empty entries remove it.
                controls.SetStringValue(PMID.ConfigurationPasswordHash, "5ebe2294ecd0e0f08eab7690d2a6ee69");
                Assert.False(password.PasswordNotSet);
                Assert.False(password.BtnSetPasswordEnabled);
                password.OldPassword = "old";
                Assert.True(password.BtnSetPasswordEnabled);
                password.RepeatPassword = "other";
                Assert.False(password.BtnSetPasswordEnabled);
                password.NewPassword = null;
                password.RepeatPassword = null;
                Assert.True(password.BtnSetPasswordEnabled);

                // Each entry tells the view that the button may have changed.
                Assert.Equal(6, notices);
            }
            finally
            {
                SimpleIoc.Default.Unregister<PmControls>();
            }
        }

        [Fact]
        public void ANewPasswordNotRepeatedCannotBeSent()
        {
            var controls = new PmControls();
            if (SimpleIoc.Default.IsRegistered<PmControls>()) SimpleIoc.Default.Unregister<PmControls>();
            SimpleIoc.Default.Register(() => controls);
            try
            {
                controls.SetStringValue(PMID.ConfigurationPasswordHash, "5ebe2294ecd0e0f08eab7690d2a6ee69");
                var password = new PasswordViewModel(null) { OldPassword = "old", NewPassword = "new" };

                Assert.False(password.BtnSetPasswordEnabled);
            }
            finally
            {
                SimpleIoc.Default.Unregister<PmControls>();
            }
        }
    }
}
