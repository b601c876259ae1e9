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

        public AxisOrderItem AxisToMove {
            get { return JAFMAFEAAACHEEPNFPJHHPINFCAAKLLPMNDE; }
            set {
                // Notifies only when the reference changes, so reassigning the same item raises no
                // change notification.
                if (JAFMAFEAAACHEEPNFPJHHPINFCAAKLLPMNDE != value) {
                    JAFMAFEAAACHEEPNFPJHHPINFCAAKLLPMNDE = value;
                    RaisePropertyChanged(nameof(AxisToMove));
                }
            }
        }
        /// <summary>
        /// The order of axis i.e. X Y Z or it can be Z X Y and so on
        /// </summary>
        public ObservableCollection<AxisOrderItem> AxisMoveOrder {
            get { return GPFBDFECOCCGMGNNCDKLIEDKOGKOPHAJNAEI; }
            set {
                // Assigning a new collection notifies bindings even when it is the same instance;
                // changes inside the collection are reported by the collection itself.
                GPFBDFECOCCGMGNNCDKLIEDKOGKOPHAJNAEI = value;
                RaisePropertyChanged(nameof(AxisMoveOrder));
            }
        }

        /// <summary>
        /// Main select in the Editor for choosing the jogging increments
        /// </summary>
        public RangeEnabledObservableCollection<JogStep> JogIncrementsList => IACDKEOKABADEALCBEKMMDBHANBIOFMHIOEC;

        /// <summary>
        /// The currently selected value in the dropdown
        /// </summary>
        public JogStep SelectedJogIncrementValue {
            get {
                // While the settings screen is open, every read relabels the jog step list:
                // continuous steps get the localized own-jog caption and all others have their
                // formatted value cleared to null.
                if (KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG.SettingsAreOpen) {
                    foreach (var item in JogIncrementsList) {
                        item.FormattedValue = item.IsContinuous ?
                            $"{SettingsLocale.OwnJogType}" :
                            null;
                    }
                }
                return ENAEKGEFOJEBLMFEHOMFDLGONJAENGCCJJEC;
            }
            set {
                if (ENAEKGEFOJEBLMFEHOMFDLGONJAENGCCJJEC == value) {
                    return;
                }
                ENAEKGEFOJEBLMFEHOMFDLGONJAENGCCJJEC = value;
                RaisePropertyChanged(nameof(SelectedJogIncrementValue));
                // Jog speed values depend on the selected step, so they are refreshed only when a
                // step is chosen; clearing the selection leaves them as they were.
                if (value != null)
                {
                    RaisePropertyChanged(nameof(JogSpeedView));
                    RaisePropertyChanged(nameof(JogSpeed));
                    RaisePropertyChanged(nameof(JogSpeedPerMinute));
                }
                // The gesture view is refreshed on every step change, including a change to null.
                RaisePropertyChanged(nameof(GesturesView));
            }
        }

        public RangeEnabledObservableCollection<GestureInfo> Gestures => ABDJEBPCCGJAMLHBHPNGBNHDNBIDDNCIPBHO;
        public ICollectionView GesturesView => JFKBPMLBMGAFJNBGBDKBPKADOAIBEABKHNGL;

        public GestureInfo SelectedGesture {
            get { return DHPHKFJCBJDDELJPODKEBDALLJFGAFDCCNAG; }
            set {
                // Null is ignored, so the selection can be replaced but never cleared through this
                // setter.
                if (value == null) {
                    return;
                }

                // A gesture whose properties all match the current selection is ignored, so
                // reselecting an equal copy does not replace the edited gesture or raise a change
                // notification.
                if (DHPHKFJCBJDDELJPODKEBDALLJFGAFDCCNAG.CompareByProperties(value)) {
                    return;
                }
                DHPHKFJCBJDDELJPODKEBDALLJFGAFDCCNAG = value;

                // The gesture to edit is taken from the newly selected gesture so that edits apply
                // to it.
                IOHEOBCEELIKEAJOEOJIDNOMEENCAKHFBCPO = value.GestureToEdit;

                RaisePropertyChanged(nameof(SelectedGesture));
            }
        }

        public CultureInfo Language {
            get { return LMBBMJAINNFJFCJKGEEHGBDDAOPMBFDELKDB; }
            set {
                if (value == null) {
                    return;
                }

                // Equals is called on the stored culture, so this field must hold a culture before
                // the first assignment or the setter throws.
                if (LMBBMJAINNFJFCJKGEEHGBDDAOPMBFDELKDB.Equals(value)) {
                    return;
                }
                LMBBMJAINNFJFCJKGEEHGBDDAOPMBFDELKDB = value;

                // Without a local settings copy the new language is kept only in this view model
                // and is neither written to the default language nor logged.
                if (ClientSettingsLocalCopy == null) {
                    return;
                }
                ClientSettingsLocalCopy.System.DefaultLanguage = value;
                Logger.Log($"DefaultLanguage set to {ClientSettingsLocalCopy.System.DefaultLanguage}", Logger.Level.Info, "");
            }
        }

        public Dictionary<CultureInfo, string> AllLanguages => FFMONICCOHICJDPMGJONHOMCCIPHCBPGAGMJ;

        public List<DistanceUnitsModel> DistanceUnitsModels => FALAKCAAKPDPENGDBCFIKKKCJMGJNBIEOKKD;

        public List<TabStripPlacementVariant> TabPlacementVariants {
            get { return GMJNCANEJHPBKHKKJAEBBJOGKADDKGJAMAKN; }
            set {
                GMJNCANEJHPBKHKKJAEBBJOGKADDKGJAMAKN = value;
                RaisePropertyChanged(nameof(TabPlacementVariants));
            }
        }

        public List<VisualizationQualityVariant> VisualizationQualityVariants {
            get { return HAKCPMDLLCBGHIGINDDOFFDDNPAPFIGIELIM; }
            set {
                HAKCPMDLLCBGHIGINDDOFFDDNPAPFIGIELIM = value;
                RaisePropertyChanged(nameof(VisualizationQualityVariants));
            }
        }

        public double TempStepsPer {
            get { return DHPIMNKJGBONDGLNNBBODFOHCIHDOEBBDAAG; }
            set {
                DHPIMNKJGBONDGLNNBBODFOHCIHDOEBBDAAG = value;
                RaisePropertyChanged(nameof(TempStepsPer));
            }
        }
        public double TempVelocity {
            get { return LKHAKEOGMJFJGBLMKMEFOMONOBKLCOLJJJKC; }
            set {
                LKHAKEOGMJFJGBLMKMEFOMONOBKLCOLJJJKC = value;
                RaisePropertyChanged(nameof(TempVelocity));
            }
        }
        public double StepsFrequency {
            get { return KNNFOEGAGFMNAEPBNDKDJDMKIBBJBDOBIOMI; }
            internal set {
                KNNFOEGAGFMNAEPBNDKDJDMKIBBJBDOBIOMI = value;
                // The value is always stored, but bindings are notified only while the settings
                // screen is open; if it is closed, the view shows the old value until it raises
                // its own notification.
                if (KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG.SettingsAreOpen) {
                    RaisePropertyChanged(nameof(StepsFrequency));
                }
            }
        }

        public string EditorPath {
            get => EKDLBGHNCEBEFCHLJOJEJBGCMHJNPNPOBNEK;
            set {
                EKDLBGHNCEBEFCHLJOJEJBGCMHJNPNPOBNEK = value;
                // Any assignment marks the settings as changed, even an unchanged path and even
                // while the settings screen is closed.
                IsChanged = true;

                // The path reaches the local settings copy only while the settings screen is open;
                // a value set while it is closed stays in this view model alone.
                if (KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG.SettingsAreOpen) {
                    if (ClientSettingsLocalCopy != null) {
                        ClientSettingsLocalCopy.File.EditorPath = value;
                    }

                    RaisePropertyChanged(nameof(EditorPath));
                }
            }

        }
        public string SrvIpToFind {
            get => DDBDGLKHGHMAKJKIONLKIEPECKEBMEBFBDFC;
            set {
                // Equal values are skipped, and notification depends on the settings screen being
                // open, as with the steps frequency.
                if (DDBDGLKHGHMAKJKIONLKIEPECKEBMEBFBDFC != value) {
                    DDBDGLKHGHMAKJKIONLKIEPECKEBMEBFBDFC = value;
                    if (KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG.SettingsAreOpen) {
                        RaisePropertyChanged(nameof(SrvIpToFind));
                    }
                }
            }
        }

        public int SrvPortToFind {
            get => HEDLNAOEDOEBKHBOLMLGKHIDJFPMEEDDHOOB;
            set {
                // Same rule as the server address: equal values are skipped and notification
                // happens only while settings are open.
                if (HEDLNAOEDOEBKHBOLMLGKHIDJFPMEEDDHOOB != value) {
                    HEDLNAOEDOEBKHBOLMLGKHIDJFPMEEDDHOOB = value;
                    if (KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG.SettingsAreOpen) {
                        RaisePropertyChanged(nameof(SrvPortToFind));
                    }
                }
            }
        }


        public ObservableCollection<InitStringParam> GCodeInitStringParams {
            get { return DJJGDJDFGCOJNNOMOOIMPPOLLFKOMKMPOIIJ; }
            set {
                DJJGDJDFGCOJNNOMOOIMPPOLLFKOMKMPOIIJ = value;
                RaisePropertyChanged(nameof(GCodeInitStringParams));
            }
        }
        public string GCodeInitString {
            get => IHNAGKPAAPFPKOIHOJBOBPMNGIDGFGBAAEAF;
            set {
                IHNAGKPAAPFPKOIHOJBOBPMNGIDGFGBAAEAF = value;
                // The start-up command text is always stored but announced only while the settings
                // screen is open.
                if (KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG.SettingsAreOpen) {
                    RaisePropertyChanged(nameof(GCodeInitString));
                }

            }
        }
        public RangeEnabledObservableCollection<HardwarePin> HardwarePins => IOCIILMAGNGOKJEPKNBBDOFBMHNGDGDAOMFK;
        public List<CollectionViewEntity> HardwarePinsSpindleViews => GAEIMKJILENAMBJILMCPHKAJMDMJMNJFKJEP;
        public Dictionary<string, CollectionViewEntity> SpindleInputsPinCollection => PGDHNBGHGKCIFOFPIMONAOBHGKOKOCJDEEIF;
        public List<List<CollectionViewEntity>> HardwarePinsPinoutViews => BPDILFGMGPCMPIIOOIBNILNJMAPFLEOINPAI;

        public bool IsChanged {
            get { return HAFFJAOIKADIMMOGMCDNBMGNFGNIAKHHMMJH; }
            // Set raises the change notification only when the flag actually changes.
            set { Set(nameof(IsChanged), ref HAFFJAOIKADIMMOGMCDNBMGNFGNIAKHHMMJH, value); }
        }

        #endregion
    }
}
