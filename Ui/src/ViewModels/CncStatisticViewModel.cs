/*
 * Shows a controller's running statistics (axis distances, pierce counts and cutting, G-code, idle
 * and power times) as bindable properties, and writes them to a text file on request. Every getter
 * reads the current value from the shared PmControls store on each call, so nothing is cached
 * here. When the controls-updated event reports changed ids, the two lookup tables built in the
 * constructor turn each id into the property names to refresh. The table keys are also the list of
 * values the export walks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.Collections;
using Common.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using Shared.Models;
using GalaSoft.MvvmLight.Messaging;
using Shared.Enumerations;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;
using Shared.Core;
using Common.Helpers.Methods;
using Ui.Abstract;
using Ui.Core;

namespace Ui.ViewModels
{
    public class CncStatisticViewModel : GalaSoft.MvvmLight.ViewModelBase, IDialogRequestClose, IControlsUpdatedEventSubscriber
    {
        /// <summary>
        /// Created once in the constructor and returned by ControlsUpdatedEventHandler, so every
        /// caller gets the same delegate instance.
        /// </summary>
        readonly EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;
        readonly PmControls _pMControls;
        readonly ClientVisualState _clientVisualState;
        /// <summary>
        /// Maps a statistic id to the property names raised when that id changes; an id can map to
        /// several names, though each id here has one.
        /// </summary>
        Dictionary<CompositeID, string[]> _statisticPropertyNames;
        /// <summary>
        /// Has exactly the same keys as _statisticPropertyNames, because AddStatistic fills both
        /// together; the export relies on that.
        /// </summary>
        Dictionary<CompositeID, ModuleType> _statisticModules;
        readonly ICommand _closeCommand;
        readonly ICommand _exportStatisticCommand;

        /// <summary>
        /// The statistics are read from the controller's controls; the window is shown by the
        /// caller's dialog service.
        /// </summary>
        public CncStatisticViewModel(Wpf.DialogService.Abstract.IDialogService dialogService)
        {
            _pMControls = SimpleIoc.Default.GetInstance<PmControls>();
            _clientVisualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            _controlsUpdatedEventHandler = ControlsUpdatedEvent;
            _closeCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnClose);
            _exportStatisticCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ExportStatistic);

            // Each statistic's id, the property that shows it and the module it belongs to.
            _statisticPropertyNames = new Dictionary<CompositeID, string[]>();
            _statisticModules = new Dictionary<CompositeID, ModuleType>();
            // Dictionary.Add throws ArgumentException on a duplicate id, so each id may be
            // registered only once.
            AddStatistic(PMID.DistanceMotor0, nameof(DistMotor0), ModuleType.All);
            AddStatistic(PMID.DistanceMotor1, nameof(DistMotor1), ModuleType.All);
            AddStatistic(PMID.DistanceMotor2, nameof(DistMotor2), ModuleType.All);
            AddStatistic(PMID.DistanceMotor3, nameof(DistMotor3), ModuleType.All);
            AddStatistic(PMID.DistanceMotor4, nameof(DistMotor4), ModuleType.All);
            AddStatistic(PMID.DistanceMotor5, nameof(DistMotor5), ModuleType.All);
            AddStatistic(PMID.DistanceXY, nameof(DistXY), ModuleType.All);
            AddStatistic(PMID.DistancePlasmaOnXY, nameof(DistPlasmaOnXY), ModuleType.Plasma);
            AddStatistic(PMID.DistanceXYOxyCutting, nameof(DistXYOxyCutting), ModuleType.Oxyfuel);
            AddStatistic(PMID.CountPierce, nameof(PlasmaPierceCount), ModuleType.Plasma);
            AddStatistic(PMID.CountOxyPierce, nameof(OxyPierceCount), ModuleType.Oxyfuel);
            AddStatistic(PMID.TimeOxyCutting, nameof(TimeOxyCutting), ModuleType.Oxyfuel);
            AddStatistic(PMID.TimePlasmaOn, nameof(TimePlasmaCutting), ModuleType.Plasma);
            AddStatistic(PMID.TimeGCode, nameof(TimeOfGCode), ModuleType.All);
            AddStatistic(PMID.TimeIdle, nameof(TimeOfIdle), ModuleType.All);
            AddStatistic(PMID.TimePwr, nameof(TimePower), ModuleType.All);
        }

        /// <summary>
        /// Adds to both tables in the same call, which keeps their key sets equal.
        /// </summary>
        private void AddStatistic(CompositeID id, string propertyName, ModuleType module)
        {
            _statisticPropertyNames.Add(id, new[] { propertyName });
            _statisticModules.Add(id, module);
        }

        public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
        {
            get { return _controlsUpdatedEventHandler; }
        }

        /// <summary>
        /// Ids with no mapped property are skipped. For example, a set holding DistanceXY and an
        /// unmapped id raises PropertyChanged for "DistXY" only.
        /// </summary>
        private void ControlsUpdatedEvent(object sender, Common.EventArgs.EventArgs<HashSet<CompositeID>> e)
        {
            foreach (var item in e.Data)
            {
                RaiseStatisticChanged(item);
            }
        }

        private void RaiseStatisticChanged(CompositeID id)
        {
            if (_statisticPropertyNames.ContainsKey(id))
            {
                foreach (var item in _statisticPropertyNames[id])
                {
                    // The binding re-reads the getter, which fetches the fresh value from
                    // _pMControls.
                    RaisePropertyChanged(item);
                }
            }
        }

        #region DialogRequestClose
        public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;

        private void OnDialogRequestClose(bool? dialogResult)
        {
            // Does nothing when no dialog service has subscribed.
            CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(dialogResult));
        }
        #endregion

        public double DistMotor0
        {
            get { return _pMControls.GetValue(PMID.DistanceMotor0); }
        }

        public double DistMotor1
        {
            get { return _pMControls.GetValue(PMID.DistanceMotor1); }
        }

        public double DistMotor2
        {
            get { return _pMControls.GetValue(PMID.DistanceMotor2); }
        }

        public double DistMotor3
        {
            get { return _pMControls.GetValue(PMID.DistanceMotor3); }
        }

        public double DistMotor4
        {
            get { return _pMControls.GetValue(PMID.DistanceMotor4); }
        }

        public double DistMotor5
        {
            get { return _pMControls.GetValue(PMID.DistanceMotor5); }
        }

        public double DistXY
        {
            get { return _pMControls.GetValue(PMID.DistanceXY); }
        }

        public double DistPlasmaOnXY
        {
            get { return _pMControls.GetValue(PMID.DistancePlasmaOnXY); }
        }

        public double DistXYOxyCutting
        {
            get { return _pMControls.GetValue(PMID.DistanceXYOxyCutting); }
        }

        /// <summary>
        /// Counts are exposed as double because PmControls.GetValue returns double for every id.
        /// </summary>
        public double PlasmaPierceCount
        {
            get { return _pMControls.GetValue(PMID.CountPierce); }
        }

        public double OxyPierceCount
        {
            get { return _pMControls.GetValue(PMID.CountOxyPierce); }
        }

        public string TimeOxyCutting
        {
            // The stored value is taken as seconds; 3725 becomes a TimeSpan of 1 h 2 min 5 s
            // before it is formatted. TimeSpan.FromSeconds throws OverflowException for values
            // beyond TimeSpan's range and ArgumentException for NaN.
            get { return Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pMControls.GetValue(PMID.TimeOxyCutting))); }
        }

        public string TimePlasmaCutting
        {
            get { return Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pMControls.GetValue(PMID.TimePlasmaOn))); }
        }

        public string TimeOfGCode
        {
            get { return Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pMControls.GetValue(PMID.TimeGCode))); }
        }

        public string TimeOfIdle
        {
            get { return Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pMControls.GetValue(PMID.TimeIdle))); }
        }

        public string TimePower
        {
            get { return Common.Helpers.Methods.HelperMethods.TimeSpanToReadableString(TimeSpan.FromSeconds(_pMControls.GetValue(PMID.TimePwr))); }
        }

        public bool IsPlasmaAndOxyfuelModuleOn
        {
            get
            {
                // True when either the Oxyfuel or the Plasma flag is set in the loaded module
                // mask, not only when both are set.
                return _clientVisualState.LoadedModule.HasFlag(ModuleType.Oxyfuel) ||
                        _clientVisualState.LoadedModule.HasFlag(ModuleType.Plasma);
            }
        }

        public ICommand CloseCommand
        {
            get { return _closeCommand; }
        }

        private void OnClose()
        {
            // Closes with a positive dialog result, true.
            OnDialogRequestClose(true);
        }

        public ICommand ExportStatisticCommand
        {
            get { return _exportStatisticCommand; }
        }

        private void ExportStatistic()
        {
            // The device info string is used only as the suggested file name.
            string serialNum = SimpleIoc.Default.GetInstance<MainWindowViewModel>().CurDeviceInfo;

            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = serialNum,
                DefaultExt = ".txt",
                RestoreDirectory = true,
                // A text file, as the macro files are saved (an invalid filter throws).
                Filter = "Text Files (.txt)|*.txt|Normal Files(*.*)|*.*"
            };
            // ShowDialog returns a nullable bool, so both false (cancel) and null end the export
            // without writing anything.
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            string fileName = saveFileDialog.FileName;

            // Read once per export, so every line uses the same units even if they change during
            // the write.
            Common.Collections.DistanceUnits distanceUnits = SimpleIoc.Default.GetInstance<CommonVisualState>().CurrentUnits;

            // This StreamWriter constructor creates the file or overwrites an existing one; it
            // does not append.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                // Lines are written in the dictionary's enumeration order. The module value is not
                // read, so every registered statistic is written whatever module is loaded.
                foreach (var item in _statisticModules)
                {
                    string name;
                    string unit;
                    // The label's resource key is the first property name mapped to the same id,
                    // so every key here must also be in _statisticPropertyNames or the indexer
                    // throws KeyNotFoundException. A missing resource gives a null label.
                    name = (string)Application.Current.TryFindResource(string.Format("{0}", _statisticPropertyNames[item.Key].First()));
                    // string.Format with an enum gives its name, so the unit label is the resource
                    // keyed by that name. The same unit text follows every label, and a missing
                    // resource becomes an empty string when concatenated.
                    unit = Application.Current.TryFindResource(string.Format("{0}", distanceUnits)) as string;
                    writer.Write(name + unit);
                    // Time statistics are written as raw seconds, not in the readable form the
                    // properties give. Each line is label plus unit, a space, then the value in
                    // the current culture's number format.
                    double val = _pMControls.GetValue(item.Key);
                    writer.Write(" ");
                    writer.WriteLine(val);
                }
            }
        }
    }
}
