using System.Collections.Generic;
using EvlaRix.Model;
using Ui.Core;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The features the controller's licence data reports are the only active ones: each report
    /// replaces the last, and the view models are told.
    /// </summary>
    public class LicenceFeaturesTests
    {
        [Fact]
        public void ReportedFeaturesReplaceTheActiveOnes()
        {
            var controls = new PmControls();
            var changes = 0;
            controls.ActiveFeaturesChanged += (sender, e) => changes++;

            Assert.False(controls.FeatureIsActive(LicenseCode.LicFeatureMacros));
            controls.ResolveMenuButtons(new HashSet<LicenseCode> { LicenseCode.LicFeatureMacros });
            Assert.True(controls.FeatureIsActive(LicenseCode.LicFeatureMacros));
            controls.ResolveMenuButtons(new HashSet<LicenseCode> { LicenseCode.LicFeatureModbus });

            Assert.False(controls.FeatureIsActive(LicenseCode.LicFeatureMacros));
            Assert.True(controls.FeatureIsActive(LicenseCode.LicFeatureModbus));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void LosingTheControllerClearsTheFeaturesAndTellsTheViewModels()
        {
            var controls = new PmControls();
            controls.ResolveMenuButtons(new HashSet<LicenseCode> { LicenseCode.LicFeatureMacros });
            var changes = 0;
            controls.ActiveFeaturesChanged += (sender, e) => changes++;

            controls.ResetControls(false);

            Assert.False(controls.FeatureIsActive(LicenseCode.LicFeatureMacros));
            Assert.Equal(1, changes);
        }
    }
}
