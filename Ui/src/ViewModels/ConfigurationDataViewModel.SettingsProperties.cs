/*
 * Exposes the settings-dialog values of the configuration view model as bindable properties over
 * private backing fields. Many setters raise PropertyChanged only while
 * _clientVisualState.SettingsAreOpen, so writes made while settings are closed update the field
 * without notifying the view. Some setters also copy the new value into ClientSettingsLocalCopy
 * when that copy exists, and EditorPath marks the model as changed. Choosing a jog step
 * re-notifies the jog speed properties and GesturesView, and reading the jog step relabels the
 * step list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using Common;
using Common.Collections;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvlaRix;
using Shared;
using Shared.Abstract;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Models;
using Ui.Utils;
using Ui.Views;
using Wpf.DialogService;
using Clipboard = System.Windows.Clipboard;
using Color = System.Windows.Media.Color;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using DragDrop = System.Windows.DragDrop;
using DragEventArgs = System.Windows.DragEventArgs;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;

namespace Ui.ViewModels {
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher,
        IControlsUpdatedEventSubscriber {

        #region Fields

        /// <summary>
        /// Notifies only when the new item differs from the current one by the != operator, so
        /// assigning the same item again raises nothing.
        /// </summary>
        public AxisOrderItem AxisToMove {
            get { return _selectedAxisOrderItem; }
            set {
                if (_selectedAxisOrderItem != value) {
                    _selectedAxisOrderItem = value;
                    RaisePropertyChanged(nameof(AxisToMove));
                }
            }
        }
        /// <summary>
        /// The order of axis i.e. X Y Z or it can be Z X Y and so on
        /// </summary>
        public ObservableCollection<AxisOrderItem> AxisMoveOrder {
            // Replacing the collection always notifies, even when the same instance is assigned
            // again.
            get { return _axisOrder; }
            set {
                _axisOrder = value;
                RaisePropertyChanged(nameof(AxisMoveOrder));
            }
        }

        /// <summary>
        /// Main select in the Editor for choosing the jogging increments
        /// </summary>
        public RangeEnabledObservableCollection<JogStep> JogIncrementsList => _jogSteps;

        /// <summary>
        /// The currently selected value in the dropdown
        /// </summary>
        public JogStep SelectedJogIncrementValue {
            // Reading has a side effect: while settings are open, every read rewrites
            // FormattedValue on each step, giving continuous steps the localized own-jog-type text
            // and clearing it to null on all others.
            get {
                if (_clientVisualState.SettingsAreOpen) {
                    foreach (var item in JogIncrementsList) {
                        item.FormattedValue = item.IsContinuous ?
                            $"{SettingsLocale.OwnJogType}" :
                            null;
                    }
                }
                return _jogStep;
            }
            set {
                // Assigning the current step again returns early, so no property notifications are
                // repeated.
                if (_jogStep == value) {
                    return;
                }
                _jogStep = value;
                RaisePropertyChanged(nameof(SelectedJogIncrementValue));
                // The jog speed properties are notified only for a non-null step, while
                // GesturesView is notified in every case, including null. These names are plain
                // strings, so the compiler does not check them if those properties are renamed.
                if (value != null)
                {
                    RaisePropertyChanged("JogSpeedView");
                    RaisePropertyChanged("JogSpeed");
                    RaisePropertyChanged("JogSpeedPerMinute");
                }
                RaisePropertyChanged(nameof(GesturesView));
            }
        }

        /// <summary>
        /// Both members return the backing objects themselves, so changes made through them act on
        /// the view model's own collection and view.
        /// </summary>
        public RangeEnabledObservableCollection<GestureInfo> Gestures => _gestures;
        public ICollectionView GesturesView => _gesturesView;

        public GestureInfo SelectedGesture {
            get { return _selectedGesture; }
            set {
                // A null value is ignored, so a binding cannot clear the selection.
                if (value == null) {
                    return;
                }

                if (_selectedGesture.Equals(value)) {
                    return;
                }
                _selectedGesture = value;

                // Keeps the selected gesture's GestureToEdit text as it was at selection time,
                // before any edit is made.
                _gestureTextBeforeEdit = value.GestureToEdit;

                RaisePropertyChanged(nameof(SelectedGesture));
            }
        }

        /// <summary>
        /// Null or equal values are ignored, and this setter raises no PropertyChanged.
        /// </summary>
        public CultureInfo Language {
            get { return _selectedCulture; }
            set {
                if (value == null) {
                    return;
                }

                if (_selectedCulture.Equals(value)) {
                    return;
                }
                _selectedCulture = value;

                // The field is updated before this check, so without a local settings copy the new
                // culture is held here but not written to the settings and not logged.
                if (ClientSettingsLocalCopy == null) {
                    return;
                }
                ClientSettingsLocalCopy.System.DefaultLanguage = value;
                Logger.Log($"DefaultLanguage set to {ClientSettingsLocalCopy.System.DefaultLanguage}", Logger.Level.Info, "");
            }
        }

        /// <summary>
        /// The dictionary is returned as is, so callers share the backing instance.
        /// </summary>
        public Dictionary<CultureInfo, string> AllLanguages => _availableCultures;

        public List<DistanceUnitsModel> DistanceUnitsModels => _distanceUnits;

        /// <summary>
        /// Assigning a new list always notifies, with no equality check.
        /// </summary>
        public List<TabStripPlacementVariant> TabPlacementVariants {
            get { return _tabStripPlacementVariants; }
            set {
                _tabStripPlacementVariants = value;
                RaisePropertyChanged(nameof(TabPlacementVariants));
            }
        }

        /// <summary>
        /// Assigning a new list always notifies, with no equality check.
        /// </summary>
        public List<VisualizationQualityVariant> VisualizationQualityVariants {
            get { return _visualizationQualityVariants; }
            set {
                _visualizationQualityVariants = value;
                RaisePropertyChanged(nameof(VisualizationQualityVariants));
            }
        }

        /// <summary>
        /// Both temporary values notify on every assignment, whether or not settings are open.
        /// </summary>
        public double TempStepsPer {
            get { return _tempStepsPer; }
            set {
                _tempStepsPer = value;
                RaisePropertyChanged(nameof(TempStepsPer));
            }
        }
        public double TempVelocity {
            get { return _tempVelocity; }
            set {
                _tempVelocity = value;
                RaisePropertyChanged(nameof(TempVelocity));
            }
        }
        /// <summary>
        /// Only code in the same assembly can assign this, and the view is told only while settings
        /// are open.
        /// </summary>
        public double StepsFrequency {
            get { return _stepsFrequency; }
            internal set {
                _stepsFrequency = value;
                if (_clientVisualState.SettingsAreOpen) {
                    RaisePropertyChanged(nameof(StepsFrequency));
                }
            }
        }

        public string EditorPath {
            get => _editorPath;
            set {
                // IsChanged becomes true on every assignment, even when the path is unchanged or
                // settings are closed.
                _editorPath = value;
                IsChanged = true;

                // The path reaches ClientSettingsLocalCopy.File only while settings are open and a
                // local copy exists; otherwise it stays only in _editorPath.
                if (_clientVisualState.SettingsAreOpen) {
                    if (ClientSettingsLocalCopy != null) {
                        ClientSettingsLocalCopy.File.EditorPath = value;
                    }

                    RaisePropertyChanged(nameof(EditorPath));
                }
            }

        }
        public string SrvIpToFind {
            get => _serverIpText;
            set {
                // IP text and port notify only when the value actually differs and settings are
                // open.
                if (_serverIpText != value) {
                    _serverIpText = value;
                    if (_clientVisualState.SettingsAreOpen) {
                        RaisePropertyChanged(nameof(SrvIpToFind));
                    }
                }
            }
        }

        public int SrvPortToFind {
            get => _serverPort;
            set {
                if (_serverPort != value) {
                    _serverPort = value;
                    if (_clientVisualState.SettingsAreOpen) {
                        RaisePropertyChanged(nameof(SrvPortToFind));
                    }
                }
            }
        }


        public ObservableCollection<InitStringParam> GCodeInitStringParams {
            get { return _initStringParams; }
            set {
                // Assigning a new collection always notifies the view.
                _initStringParams = value;
                RaisePropertyChanged(nameof(GCodeInitStringParams));
            }
        }
        public string GCodeInitString {
            get => _initString;
            set {
                // There is no equality check, so an unchanged string still notifies while settings
                // are open.
                _initString = value;
                if (_clientVisualState.SettingsAreOpen) {
                    RaisePropertyChanged(nameof(GCodeInitString));
                }

            }
        }
        /// <summary>
        /// These members expose the backing pin collections and lookup map directly, with no
        /// setters.
        /// </summary>
        public RangeEnabledObservableCollection<HardwarePin> HardwarePins => _pins;
        public List<CollectionViewEntity> HardwarePinsSpindleViews => _singleControllerVariants;
        public Dictionary<string, CollectionViewEntity> SpindleInputsPinCollection => _singleControllerVariantsMap;
        public List<List<CollectionViewEntity>> HardwarePinsPinoutViews => _controllerVariants;

        public bool IsChanged {
            get { return _isChanged; }
            // The MvvmLight Set helper assigns the field and raises PropertyChanged only when the
            // new value differs from the old one.
            set { Set(nameof(IsChanged), ref _isChanged, value); }
        }

        #endregion
    }
}
