/*
 * Backs a dialog for picking a module and a theme. The constructor takes PmControls and
 * ThemeManager from the SimpleIoc container and then picks a starting module from the module name
 * saved in client settings. Choosing a module writes its UniqueID back to those settings and turns
 * on the OK button. SelectModuleCommand closes the dialog by setting DialogResult to true, and
 * CurrentThemeChangedCommand applies the theme the user picked. TrySelectModule turns a ModuleType
 * into an id and runs the same lookup again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Common.Themes;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Shared.Enumerations;
using Ui.Core;
using Ui.Models;

namespace Ui.ViewModels
{
    public class ModuleSelectionViewModel : ViewModelBase
    {
        private readonly PmControls _environment;
        private readonly ThemeManager _themeManager;
        private List<ModuleContext> _moduleList;
        private ModuleContext _selectedModule;
        private List<ThemeEntity> _themes;
        private bool? _dialogResult;
        private bool _btnOkEnabled;
        private bool _isDefaultModuleFound;
        private ICommand _selectModuleCommand;
        private ICommand _currentThemeChangedCommand;


        /// <summary>
        /// Only GetDefaultModule sets this in this class, and only to true, so once a match is
        /// found it stays true after later lookups.
        /// </summary>
        public bool IsDefaultModuleFound
        {
            get => _isDefaultModuleFound;
            set => _isDefaultModuleFound = value;
        }
        public List<ThemeEntity> Themes
        {
            get => _themes;
            set
            {
                _themes = value;
                RaisePropertyChanged(nameof(Themes));
            }
        }

        public ThemeEntity CurrentTheme => _themeManager.CurrentTheme;

        public bool IsDefaultModuleSet
        {
            // Reads and writes the shared client settings directly; change notification fires only
            // when the value actually changes.
            get => _environment.ClientSettings.System.IsDefaultModuleSet;

            set
            {
                if (_environment.ClientSettings.System.IsDefaultModuleSet != value)
                {
                    _environment.ClientSettings.System.IsDefaultModuleSet = value;
                    RaisePropertyChanged(nameof(IsDefaultModuleSet));
                }
            }
        }

        public ModuleContext SelectedModule
        {
            get => _selectedModule;
            set
            {
                // A null value keeps the previous selection but turns off OK.
                if (value == null)
                {
                    BtnOkEnabled = false;
                    return;
                }

                // Picking the module that is already selected turns OK back on without raising
                // notifications or rewriting the settings.
                if (Equals(_selectedModule, value))
                {
                    BtnOkEnabled = true;
                    return;
                }

                _selectedModule = value;
                // This saved name is what GetDefaultModule later splits on " (" and compares to
                // UniqueID.
                _environment.ClientSettings.System.DefaultModuleName = _selectedModule.UniqueID;
                RaisePropertyChanged(nameof(SelectedModule));
                // IsVerticalHere is computed from SelectedModule, so it must be notified as well.
                RaisePropertyChanged(nameof(IsVerticalHere));
                BtnOkEnabled = true;
            }
        }

        public List<ModuleContext> ModuleList
        {
            get => _moduleList;
            set
            {
                // Null or the same list is ignored, so the previous list stays bound.
                if (value != null && _moduleList != value)
                {
                    _moduleList = value;
                    RaisePropertyChanged(nameof(ModuleList));
                }
            }
        }

        public bool? DialogResult
        {
            get => _dialogResult;
            set
            {
                _dialogResult = value;
                RaisePropertyChanged(nameof(DialogResult));
            }
        }

        public bool BtnOkEnabled
        {
            get => _btnOkEnabled;
            set
            {
                _btnOkEnabled = value;
                RaisePropertyChanged(nameof(BtnOkEnabled));
            }
        }

        public bool IsVerticalHere
        {
            get
            {
                // Needs a selected module; the check is a case-sensitive substring match.
                return SelectedModule.Name.Contains("Vertikal");
            }
        }
        /// <summary>
        /// Created lazily once; CanSelect allows it only while a module is selected.
        /// </summary>
        public ICommand SelectModuleCommand => _selectModuleCommand ?? (_selectModuleCommand = new RelayCommand<object>(ProcesSelection, CanSelect));
        public ICommand CurrentThemeChangedCommand => _currentThemeChangedCommand ?? (_currentThemeChangedCommand = new RelayCommand<SelectionChangedEventArgs>(ProcessThemeChanging));


        public ModuleSelectionViewModel(List<ModuleContext> moduleList)
        {
            // In the designer the constructor stops here, so both services stay null and no setup
            // runs.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) return;

            _environment = SimpleIoc.Default.GetInstance<PmControls>();
            _themeManager = SimpleIoc.Default.GetInstance<ThemeManager>();
            ModuleSelectionViewModelSetup(moduleList);
        }

        private void ModuleSelectionViewModelSetup(List<ModuleContext> moduleList)
        {
            _moduleList = moduleList;

            // With a null or empty list there is no selection, Themes stays null and OK stays off.
            if (moduleList != null && _moduleList.Count > 0)
            {
                SelectedModule = GetDefaultModule(_environment.ClientSettings.System.DefaultModuleName);
                Themes = _themeManager.AvailableThemes;
                BtnOkEnabled = true;
            }
        }
        #region Commmands

        private void ProcesSelection(object parameter)
        {
            var args = parameter as MouseButtonEventArgs;
            // A null parameter or one of another type confirms at once; a mouse event confirms
            // only while a ListBox holds mouse capture.
            if (args == null || args.MouseDevice.Captured is ListBox)
                DialogResult = true;
        }

        private void ProcessThemeChanging(SelectionChangedEventArgs o)
        {
            // Only the first added item is used; the cast gives null if it is not a ThemeEntity.
            _themeManager.ApplyTheme(o.AddedItems[0] as ThemeEntity);
        }

        #endregion

        private ModuleContext GetDefaultModule(string defaultModule)
        {
            // The fallback is the first module ModuleManager reports as selected, otherwise the
            // first entry, so the list must not be empty.
            var module = _moduleList.FirstOrDefault(m => ModuleManager.IsSelectedModule(m.UniqueID)) ?? _moduleList[0];

            // Keeps the text before " (", for example "Alpha (3)" gives "Alpha"; an empty name
            // gives null, which matches no UniqueID, so the fallback is returned.
            var moduleNameWithoutId = defaultModule.Split(new[] { " (" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

            foreach (var listedModule in _moduleList)
            {
                if (listedModule.UniqueID.Equals(moduleNameWithoutId))
                {
                    IsDefaultModuleFound = true;
                    return listedModule;
                }
            }
            return module;
        }

        internal bool TrySelectModule(ModuleType module)
        {
            var currentModule = ModuleManager.GetModuleId(module);
            // GetDefaultModule falls back to a list entry, so this returns true whenever the list
            // has items.
            SelectedModule = GetDefaultModule(currentModule);
            return SelectedModule != null;
        }

        private bool CanSelect(object obj) => SelectedModule != null;
    }
}
