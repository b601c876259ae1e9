/*
 * Holds the pendant plugin's display state, including DPI scale, font size, busy flags, connection
 * state, loaded module and theme, and reports changes through INotifyPropertyChanged. The host
 * pushes key/value parameters into UpdateVisualState, which hands each one to a property setter or
 * to the localization or theme manager taken from SimpleIoc. UpdateWindowVisualState reads the DPI
 * scale from the window once, then picks a font size by matching the client width against a
 * media-query table. MinWindowWidth, MinWindowHeight and MainWindowShouldBeShaded are computed
 * each time they are read, so the setters of the values they depend on also raise their change
 * notifications.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Common.Constants;
using Common.Helpers.Methods;
using Common.Resources.Languages;
using Common.Themes;
using Common.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;
using Shared.Constants;
using Shared.Enumerations;
using Shared.Models;

#endregion

namespace Plugins.Pendant.Core
{
    public class PendantVisualState: INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Set only after the DPI scale has been read from a non-null window, so a null window
        /// leaves it false and the read is tried again on the next update.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Refreshed on every read of IsVerticalWindow and not read anywhere else.
        /// </summary>
        private bool _isVertical;

        private double _dpiScaleX;
        private double _dpiScaleY;
        private string _currentTheme;
        private ModuleType _loadedModule;

        private bool _isBusy;
        private bool _deviceIsBusy;
        private bool _dataGridIsUpdating;
        private bool _childWindowIsShown;
        private double _fontSize;
        private PendantConnectionState _deviceState;

        #endregion

        #region Public Properties

        public ModuleType LoadedModule
        {
            get => _loadedModule;
            set
            {
                if (_loadedModule == value)
                    return;
                _loadedModule = value;
                PropertyChanged.Raise(this, "LoadedModule");
            }
        }

        public double DpiScaleX
        {
            get => _dpiScaleX;
            set
            {
                // Changes within the tolerance are ignored, which avoids extra notifications.
                // MinWindowWidth is raised as well because it is computed from this scale.
                if (Math.Abs(_dpiScaleX - value) <= PluginConstants.MinDoubleValueDifference)
                    return;

                _dpiScaleX = value;
                PropertyChanged.Raise(this, "DpiScaleX");
                PropertyChanged.Raise(this, "MinWindowWidth");
            }
        }

        public double DpiScaleY
        {
            get => _dpiScaleY;
            set
            {
                if (Math.Abs(_dpiScaleY - value) <= PluginConstants.MinDoubleValueDifference)
                    return;

                _dpiScaleY = value;
                PropertyChanged.Raise(this, "DpiScaleY");
                PropertyChanged.Raise(this, "MinWindowHeight");
            }
        }

        public string CurrentTheme
        {
            get => _currentTheme;
            set
            {
                // There is no equality check and no change notification, so every assignment, even
                // of the same name, makes the ThemeManager apply the theme again.
                _currentTheme = value;

                var themeManager = SimpleIoc.Default.GetInstance<ThemeManager>();
                themeManager.ApplyTheme(_currentTheme);
            }
        }

        public bool IsVerticalWindow
        {
            get
            {
                // Orientation comes from the shared CommonVisualState on each read, so this class
                // raises no notification when the host's orientation changes.
                var visualState = SimpleIoc.Default.GetInstance<CommonVisualState>();
                _isVertical = visualState.IsMainWindowVertical;
                return _isVertical;
            }
        }

        public double FontSize
        {
            get => _fontSize;
            set
            {
                // Uses a strict comparison, so a difference exactly equal to FontValueDifference
                // is applied, unlike the DPI setters.
                if (Math.Abs(_fontSize - value) < CommonSharedConstants.FontValueDifference)
                    return;
                _fontSize = value;
                PropertyChanged.Raise(this, "FontSize");
            }
        }

        public double MinWindowHeight
        {
            get
            {
                // When vertical, the width and height constants swap roles. For example, with
                // DpiScaleY 1.5 the result is 1.5 × MinWindowWidth instead of 1.5 ×
                // MinWindowHeight.
                if (IsVerticalWindow)
                {
                    return DpiScaleY*CommonSharedConstants.MinWindowWidth;
                }
                return CommonSharedConstants.MinWindowHeight*DpiScaleY;
            }
            set
            {
                // The assigned value is discarded. Setting the property only makes bindings read
                // the computed minimum again.
                PropertyChanged.Raise(this, "MinWindowHeight");
            }
        }

        public double MinWindowWidth
        {
            get
            {
                if (IsVerticalWindow)
                {
                    return DpiScaleX*CommonSharedConstants.MinWindowHeight;
                }
                // A horizontal window uses the constant for adapted modules, not MinWindowWidth.
                return CommonSharedConstants.MinWindowWidthForAdaptedModules*DpiScaleX;
            }
            set
            {
                PropertyChanged.Raise(this, "MinWindowWidth");
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy == value)
                    return;

                _isBusy = value;
                PropertyChanged.Raise(this, "IsBusy");
                // Raised too because MainWindowShouldBeShaded is computed from this flag.
                PropertyChanged.Raise(this, "MainWindowShouldBeShaded");
            }
        }

        public bool DeviceIsBusy
        {
            get => _deviceIsBusy;
            set
            {
                if (_deviceIsBusy == value)
                    return;
                _deviceIsBusy = value;
                PropertyChanged.Raise(this, "DeviceIsBusy");
                PropertyChanged.Raise(this, "MainWindowShouldBeShaded");
            }
        }

        public bool MainWindowShouldBeShaded => IsBusy || DeviceIsBusy;

        /// <summary>
        /// Not a real visual state.
        /// Prevents elements from being updated when the window is already shown.
        /// </summary>
        public bool ChildWindowIsShown
        {
            get => _childWindowIsShown;
            set
            {
                if (_childWindowIsShown == value)
                    return;
                _childWindowIsShown = value;
                // Showing a child window marks the plugin busy and so shades the main window.
                // Hiding it sets IsBusy to false, whatever else had set it.
                IsBusy = value;
                PropertyChanged.Raise(this, "ChildWindowIsShown");
            }
        }

        public bool DataGridIsUpdating
        {
            get => _dataGridIsUpdating;
            set
            {
                if (_dataGridIsUpdating == value)
                    return;
                _dataGridIsUpdating = value;
                PropertyChanged.Raise(this, "DataGridIsUpdating");
            }
        }

        public PendantConnectionState DeviceState
        {
            get => _deviceState;
            set
            {
                if (_deviceState == value)
                    return;
                _deviceState = value;
                PropertyChanged.Raise(this, "DeviceState");
            }
        }

        #endregion

        #region Ctors

        public PendantVisualState()
        {
            // In the designer Initialize is skipped, so the DPI scales and font size stay 0.
            if(LicenseManager.UsageMode != LicenseUsageMode.Designtime)
                Initialize();
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            // Fields are written directly, so no notifications fire. A scale of 1 keeps the
            // minimum sizes unscaled until a window has been measured.
            _dpiScaleX = 1;
            _dpiScaleY = 1;
            _fontSize = PluginConstants.DefaultFontSize;
            _isBusy = false;
        }

        /// <summary>
        /// Parameters are applied in array order, so a later entry with the same key overrides an
        /// earlier one. Unknown keys and None are ignored.
        /// </summary>
        public void UpdateVisualState(VisualStateParameter[] info)
        {
            // Color functionality
            // When this module is being loaded, the main host has the saved color theme in the visual state.
            foreach (var p in info)
            {
                switch (p.ParameterKey)
                {
                    case HostParameter.None:
                        break;
                    case HostParameter.FontSize:
                        // The current FontSize is passed to GetDouble as its fallback argument.
                        FontSize = HelperMethods.GetDouble(p.ParameterValue, FontSize);
                        break;
                    case HostParameter.CurrentCulture:
                        // If no culture can be resolved from the value,
                        // SharedConstants.FallbackCulture is used.
                        CultureInfo culture = HelperMethods.GetGenericCulture(p.ParameterValue) ??
                        SharedConstants.FallbackCulture;
                        var localization = SimpleIoc.Default.GetInstance<LocalizationManager>();
                        localization.SetApplicationCulture(culture);
                        break;
                    case HostParameter.LoadedModule:
                        ModuleType module;
                        bool parsed = Enum.TryParse(p.ParameterValue, out module);
                        // A value that Enum.TryParse cannot match to a ModuleType leaves
                        // LoadedModule unchanged, and the loop moves on to the next parameter.
                        if (!parsed) continue;
                        LoadedModule = module;
                        break;
                    case HostParameter.CurrentTheme:
                        CurrentTheme = p.ParameterValue;
                        break;
                    default:
                        break;
                }
            }

        }

        private void InitializeWindowVisualState(Window window)
        {
            if (window == null)
                return;

            var scaleTransform = HelperMethods.GetDPIScale(window);

            // Assigning through the properties raises DpiScaleX/Y and the matching MinWindow*
            // notifications.
            DpiScaleX = scaleTransform.ScaleX;
            DpiScaleY = scaleTransform.ScaleY;

            _initialized = true;
        }

        public void UpdateWindowVisualState(Window window)
        {
            // The DPI scale is read only on the first successful call and is not re-read if the
            // window later moves to another monitor.
            if (!_initialized)
                InitializeWindowVisualState(window);

            var info = window.GetWindowInfo();

            double width = info.rcClient.Width;

            // Each update overwrites any font size the host set through UpdateVisualState, because
            // it is derived again from the current width.
            FontSize = GetFontSize(width);
        }

        /// <summary>
        /// Walks MediaQueries in enumeration order and returns the value of the first entry whose
        /// key × DpiScaleY is at least the width, or MaxFontSize if none match. For example, with
        /// entries 600→12 and 900→14, DpiScaleY 1.25 and width 800, the first limit is 750 and is
        /// skipped, and 1125 matches, so the result is 14. The outcome depends on the table's
        /// order.
        /// </summary>
        private double GetFontSize(double clientWidth)
        {
            double setProperty = CommonSharedConstants.MaxFontSize;
            foreach (var query in CommonSharedConstants.MediaQueries)
            {
                if (clientWidth > query.Key*DpiScaleY)
                    continue;
                setProperty = query.Value;
                break;
            }
            return setProperty;
        }
        #endregion

        #region INPC
        /// <summary>
        /// Raised through the Raise helper with string property names, which must match the
        /// property names exactly for bindings to update.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
