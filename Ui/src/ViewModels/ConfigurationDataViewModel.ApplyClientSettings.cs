using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using Common.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Models;

namespace Ui.ViewModels
{
    /// <summary>
    ///     This ViewModel exist for better communication between UI and Core Subsystem regarding Configuration Data
    /// </summary>
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Commands's handlers
        /// <summary>
        ///     Verifies the necessary stuff before updating Client Settings System part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ApplyClientSettings()
        {
            if (ClientSettingsLocalCopy == null)
                return;

            // Snapshot old and new units before anything is applied; later steps compare them
            // after the local copy is cloned into the live settings.
            _previousDistanceUnit = _pmControls.ClientSettings.System.DistanceUnits;
            _distanceUnit = ClientSettingsLocalCopy.System.DistanceUnits;

            // System settings are only applied when marked dirty; unit conversion and the init
            // string check sit inside, so they are skipped for clean settings.
            if (ClientSettingsLocalCopy.System.Dirty)
            {
                if (Equals(_pmControls.ClientSettings.System.DefaultLanguage, ClientSettingsLocalCopy.System.DefaultLanguage) == false)
                {
                    _srvFileErrorMessage = Application.Current.TryFindResource("") as string;
                    _customReportTemplateFolder = Application.Current.TryFindResource("") as string;
                    // Resource strings are read before the culture switch, so they hold text in
                    // the previous language.
                    _localizationManager.SetApplicationCulture(ClientSettingsLocalCopy.System.DefaultLanguage);
                    OnLanguageChanged();
                }

                if (_distanceUnit.Equals(_previousDistanceUnit) == false)
                {
                    SimpleIoc.Default.GetInstance<CommonVisualState>().CurrentUnits = _distanceUnit;

                    foreach (var axisInfo in AxesInfo)
                    {
                        // The minimum is recomputed from the fixed millimetre constant, not from
                        // the current value, so repeated unit switches do not accumulate rounding.
                        axisInfo.Axis.ParametersMinValue = _pmControls.ConvertControlValue(_previousDistanceUnit, _distanceUnit, PMConstants.AxisParametersMinMm, false);
                    }

                    // Called after the new units are set, so a dialog answer here can still change
                    // ClientSettingsLocalCopy before it is cloned below.
                    VerifyDistanceUnitsInInitString();
                }
            }

            if (ClientSettingsLocalCopy.Visual.Dirty)
            {
                var previewViewModel = SimpleIoc.Default.GetInstance<PreviewControlViewModel>();
                // Restriction follows whether a password is stored: an empty string turns it off.
                SimpleIoc.Default.GetInstance<PasswordViewModel>().RestrictAccess =
                    _pmControls.GetStringValue(PMID.ConfigurationPasswordHash) != string.Empty;
                previewViewModel.ApplyVisualSettings(ClientSettingsLocalCopy.Visual);
                _themeManager.ApplyTheme(ClientSettingsLocalCopy.Visual.CurrentTheme);
                ClientSettingsLocalCopy.Visual.Dirty = false;
            }

            // The font size previewed on the visual page is committed with the other settings.
            var commonVisualState = SimpleIoc.Default.GetInstance<CommonVisualState>();
            commonVisualState.SetUserFontSizeValue(commonVisualState.DefaultFontSize);

            var usermacroviewModel = SimpleIoc.Default.GetInstance<UserMacroControlViewModel>();
            // Macros are always copied from the macro view, dirty or not; Clear first so entries
            // are not duplicated.
            ClientSettingsLocalCopy.Macros.UserMacros.Clear();
            ClientSettingsLocalCopy.Macros.UserMacros.AddRange(usermacroviewModel.UserMacroList);

            ApplyJogSteps(_jogSteps, false);

            // Deep clone so later edits to the local copy do not leak into the live settings.
            _pmControls.ClientSettings = ClientSettingsLocalCopy.DeepClone();
            // Compares against the snapshot taken at entry, not the value possibly changed by the
            // init string check.
            _distanceUnitChanged = !_previousDistanceUnit.Equals(_distanceUnit);

            if (_distanceUnitChanged)
            {
                //Update opened pages with new UOM
                MainCore.Instance.UpdateDistanceUnitsDependentControlEventHandler(this,
                    new DistanceUnitsUpdatedEventArgs(_previousDistanceUnit, _distanceUnit,
                        _pmControls.ControlsInMillimeters));
                MainCore.Instance.UpdateControlInsideClientEventHandler(this,
                    new EventArgs<HashSet<CompositeID>>(new HashSet<CompositeID> { PMID.LedCurrentServerUnitsId }));

                SettingsUpdated.Raise(this, new SettingsUpdatedEventArgs(false, false, true));
            }

            _clientVisualState.TabStripPositionSet = ClientSettingsLocalCopy.Visual.TabPosition;

            // Saved after all changes, including units and macros, then the change flag is reset
            // so the saved state counts as unchanged.
            _xmlConfig.SaveClientSettings(_pmControls.ClientSettings);
            _pmControls.ClientSettings.AreChanged = false;
        }

        /// <summary>
        ///     Checks the distance units against the units parameters of the G-code init string
        ///     and, after the user confirms, brings them into line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void VerifyDistanceUnitsInInitString()
        {
            // Either units param already set for the chosen units means the init string agrees;
            // nothing to ask.
            if (_distanceUnit == DistanceUnits.Metric && GCodeInitStringParams[6].IsDefined)
                return;

            if (_distanceUnit == DistanceUnits.Inches && GCodeInitStringParams[5].IsDefined)
                return;

            // Units unchanged but the init string lacks the matching param: offer to take the
            // units from the init string instead of rewriting it.
            if (_distanceUnit.Equals(_previousDistanceUnit))
            {
                if (HelperMethods.ShowMessageDialog((string)Application.Current.TryFindResource(""),
                        (string)Application.Current.TryFindResource(""), MessageButtons.YesNo, MessageBoxImage.Question,
                        default(CancellationToken), default(CancellationToken)) == false)
                    return;

                // Metric wins if both params are defined; if neither is, the units stay as they
                // are.
                if (GCodeInitStringParams[6].IsDefined)
                    ClientSettingsLocalCopy.System.DistanceUnits = DistanceUnits.Metric;
                else if (GCodeInitStringParams[5].IsDefined)
                    ClientSettingsLocalCopy.System.DistanceUnits = DistanceUnits.Inches;
                return;
            }

            if (HelperMethods.ShowMessageDialog((string)Application.Current.TryFindResource(""),
                    (string)Application.Current.TryFindResource(""), MessageButtons.YesNo, MessageBoxImage.Question,
                    default(CancellationToken), default(CancellationToken)) == false)
                return;

            // Units changed: set the matching param and clear the other so the init string never
            // carries both.
            if (_distanceUnit == DistanceUnits.Metric)
            {
                GCodeInitStringParams[6].IsDefined = true;
                GCodeInitStringParams[5].IsDefined = false;
                // Another design's init-string control id: no such control here.
#if FOREIGN_DESIGN
                ControlActionDone.Raise(this,
                    new EventArgs<ControlAction>(new ControlAction(CompositeID.GCodeInitString, "")));
#endif
            }
            else if (_distanceUnit == DistanceUnits.Inches)
            {
                GCodeInitStringParams[5].IsDefined = true;
                GCodeInitStringParams[6].IsDefined = false;
                // Another design's init-string control id: no such control here.
#if FOREIGN_DESIGN
                ControlActionDone.Raise(this,
                    new EventArgs<ControlAction>(new ControlAction(CompositeID.GCodeInitString, "")));
#endif
            }

            UpdateGCodeData();
        }
        #endregion
    }
}
