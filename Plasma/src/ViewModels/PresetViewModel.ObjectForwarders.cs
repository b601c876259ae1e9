/*
 * Gives PresetViewModel eighteen double settings as auto-properties and a large set of static
 * forwarders, most of which take their arguments as object, cast them to a concrete WPF, storage
 * or model type, and make a single member access or call. Each preset setting has a group of four:
 * an Id method that returns the setting's key from the shared PMID table, a Get and a Set that
 * read or write that field on a Preset passed in, and an IncrementId that returns the key for its
 * step value. The remaining forwarders wrap collection views, file dialogs, windows, strings,
 * logging and storage in the same cast-and-call way. Every method is marked NoInlining, so the JIT
 * keeps each one as a separate call. A wrong argument type surfaces as an InvalidCastException
 * inside the forwarder rather than at the caller.
 */
namespace Plasma.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;

    using Microsoft.Win32;

    using Plasma.Models;

    using Shared.Core;

    using Common.Helpers.Methods;
    using Common.Helpers.Methods.OsInterop;

    using EvlaRix.Model;

    using Pm = Shared.Models.PMID;

    public partial class PresetViewModel : ViewModelBase
    {
        /// <summary>
        /// These are plain auto-properties with no change notification, and the static Get and Set
        /// helpers below act on a Preset argument, never on these view-model values.
        /// </summary>
        public double ProbeFeed { get; set; }

        public double PierceHeight { get; set; }

        public double PierceDelay { get; set; }

        public double CuttingHeight { get; set; }

        public double DurationArcTransfer { get; set; }

        public double RapidHeight { get; set; }

        public double ProbeRadius { get; set; }

        public double NozzleHeight { get; set; }

        /// <summary>
        /// The voltage settings are unchecked doubles; this class applies no range or sign check to
        /// any of them.
        /// </summary>
        public double VoltageDesired { get; set; }

        public double VoltageExcess { get; set; }

        public double VoltageDivider { get; set; }

        public double RegulationDelay { get; set; }

        public double SmartBurnHeight { get; set; }

        public double RegulationSpeed { get; set; }

        public double RegulationSpeedMin { get; set; }

        /// <summary>
        /// The key helpers for this setting use the Pipe entries of the PMID table, not a
        /// Tube-named entry.
        /// </summary>
        public double TubeDiameter { get; set; }

        public double ArcSlowdownRadius { get; set; }

        public double ArcSlowdownPercent { get; set; }

        /// <summary>
        /// Returns the key as object, so a value-type key is boxed and callers must unbox or cast
        /// it back to its declared type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ProbeFeedId()
        {
            return Pm.PlasmaProbeFeed;
        }

        /// <summary>
        /// Casting null to Preset succeeds and the property read then throws
        /// NullReferenceException; any non-Preset object throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetProbeFeed(object preset)
        {
            return ((Preset)preset).ProbeFeed;
        }

        /// <summary>
        /// Writes straight into the Preset instance the caller holds, so the caller's object
        /// changes; no validation or notification happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProbeFeed(object preset, double value)
        {
            ((Preset)preset).ProbeFeed = value;
        }

        /// <summary>
        /// Gives the key for the probe feed's step value, paired with ProbeFeedId; both come from
        /// Shared.Models.PMID, aliased as Pm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ProbeFeedIncrementId()
        {
            return Pm.PlasmaProbeFeedIncVal;
        }

        /// <summary>
        /// Pierce height has the same four-method group as probe feed and reads and writes
        /// Preset.PierceHeight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PierceHeightId()
        {
            return Pm.PlasmaPierceHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPierceHeight(object preset)
        {
            return ((Preset)preset).PierceHeight;
        }

        /// <summary>
        /// Returns nothing, so the caller cannot tell from this call whether the stored value
        /// actually changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPierceHeight(object preset, double value)
        {
            ((Preset)preset).PierceHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PierceHeightIncrementId()
        {
            return Pm.PlasmaPierceHeightIncVal;
        }

        /// <summary>
        /// Like every Id method, this one takes no arguments, so it can be called before any Preset
        /// exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PierceDelayId()
        {
            return Pm.PlasmaPierceDelay;
        }

        /// <summary>
        /// The double is copied out, so changing the returned value leaves the Preset untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPierceDelay(object preset)
        {
            return ((Preset)preset).PierceDelay;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPierceDelay(object preset, double value)
        {
            ((Preset)preset).PierceDelay = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PierceDelayIncrementId()
        {
            return Pm.PlasmaPierceDelayIncVal;
        }

        /// <summary>
        /// Cutting height group; its Get and Set go through the same Preset cast as the others and
        /// fail the same way on null or a wrong type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CuttingHeightId()
        {
            return Pm.PlasmaCuttingHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCuttingHeight(object preset)
        {
            return ((Preset)preset).CuttingHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCuttingHeight(object preset, double value)
        {
            ((Preset)preset).CuttingHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CuttingHeightIncrementId()
        {
            return Pm.PlasmaCuttingHeightIncVal;
        }

        /// <summary>
        /// Arc transfer duration group; the key and increment key come from matching
        /// Plasma-prefixed PMID entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DurationArcTransferId()
        {
            return Pm.PlasmaDurationArcTransfer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDurationArcTransfer(object preset)
        {
            return ((Preset)preset).DurationArcTransfer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDurationArcTransfer(object preset, double value)
        {
            ((Preset)preset).DurationArcTransfer = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DurationArcTransferIncrementId()
        {
            return Pm.PlasmaDurationArcTransferIncVal;
        }

        /// <summary>
        /// Rapid height group, which has the same shape and failure cases as the groups above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RapidHeightId()
        {
            return Pm.PlasmaRapidHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRapidHeight(object preset)
        {
            return ((Preset)preset).RapidHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRapidHeight(object preset, double value)
        {
            ((Preset)preset).RapidHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RapidHeightIncrementId()
        {
            return Pm.PlasmaRapidHeightIncVal;
        }

        /// <summary>
        /// Probe radius group; this helper returns the key only, with no value attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ProbeRadiusId()
        {
            return Pm.PlasmaProbeRadius;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetProbeRadius(object preset)
        {
            return ((Preset)preset).ProbeRadius;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProbeRadius(object preset, double value)
        {
            ((Preset)preset).ProbeRadius = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ProbeRadiusIncrementId()
        {
            return Pm.PlasmaProbeRadiusIncVal;
        }

        /// <summary>
        /// Nozzle height group, which reads and writes Preset.NozzleHeight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NozzleHeightId()
        {
            return Pm.PlasmaNozzleHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetNozzleHeight(object preset)
        {
            return ((Preset)preset).NozzleHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNozzleHeight(object preset, double value)
        {
            ((Preset)preset).NozzleHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NozzleHeightIncrementId()
        {
            return Pm.PlasmaNozzleHeightIncVal;
        }

        /// <summary>
        /// Desired voltage group; the Set helper stores any double, including negative values or
        /// NaN, without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VoltageDesiredId()
        {
            return Pm.PlasmaVoltageDesired;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetVoltageDesired(object preset)
        {
            return ((Preset)preset).VoltageDesired;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVoltageDesired(object preset, double value)
        {
            ((Preset)preset).VoltageDesired = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VoltageDesiredIncrementId()
        {
            return Pm.PlasmaVoltageDesiredIncVal;
        }

        /// <summary>
        /// Excess voltage group, which keeps the same key and increment-key pairing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VoltageExcessId()
        {
            return Pm.PlasmaVoltageExcess;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetVoltageExcess(object preset)
        {
            return ((Preset)preset).VoltageExcess;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVoltageExcess(object preset, double value)
        {
            ((Preset)preset).VoltageExcess = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VoltageExcessIncrementId()
        {
            return Pm.PlasmaVoltageExcessIncVal;
        }

        /// <summary>
        /// Voltage divider group; nothing here guards against zero, so any division by this value
        /// elsewhere has to handle it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VoltageDividerId()
        {
            return Pm.PlasmaVoltageDivider;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetVoltageDivider(object preset)
        {
            return ((Preset)preset).VoltageDivider;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVoltageDivider(object preset, double value)
        {
            ((Preset)preset).VoltageDivider = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VoltageDividerIncrementId()
        {
            return Pm.PlasmaVoltageDividerIncVal;
        }

        /// <summary>
        /// Regulation delay group, which reads and writes Preset.RegulationDelay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegulationDelayId()
        {
            return Pm.PlasmaRegulationDelay;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRegulationDelay(object preset)
        {
            return ((Preset)preset).RegulationDelay;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRegulationDelay(object preset, double value)
        {
            ((Preset)preset).RegulationDelay = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegulationDelayIncrementId()
        {
            return Pm.PlasmaRegulationDelayIncVal;
        }

        /// <summary>
        /// Smart burn height group, with the same four-method shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SmartBurnHeightId()
        {
            return Pm.PlasmaSmartBurnHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSmartBurnHeight(object preset)
        {
            return ((Preset)preset).SmartBurnHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSmartBurnHeight(object preset, double value)
        {
            ((Preset)preset).SmartBurnHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SmartBurnHeightIncrementId()
        {
            return Pm.PlasmaSmartBurnHeightIncVal;
        }

        /// <summary>
        /// Regulation speed group; no ordering against RegulationSpeedMin is enforced by these
        /// setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegulationSpeedId()
        {
            return Pm.PlasmaRegulationSpeed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRegulationSpeed(object preset)
        {
            return ((Preset)preset).RegulationSpeed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRegulationSpeed(object preset, double value)
        {
            ((Preset)preset).RegulationSpeed = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegulationSpeedIncrementId()
        {
            return Pm.PlasmaRegulationSpeedIncVal;
        }

        /// <summary>
        /// Minimum regulation speed group, which has its own key and increment key separate from
        /// RegulationSpeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegulationSpeedMinId()
        {
            return Pm.PlasmaRegulationSpeedMin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRegulationSpeedMin(object preset)
        {
            return ((Preset)preset).RegulationSpeedMin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRegulationSpeedMin(object preset, double value)
        {
            ((Preset)preset).RegulationSpeedMin = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegulationSpeedMinIncrementId()
        {
            return Pm.PlasmaRegulationSpeedMinIncVal;
        }

        /// <summary>
        /// Tube diameter uses the Pipe-named keys of the PMID table for both its value and its
        /// increment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TubeDiameterId()
        {
            return Pm.PipeDiameterId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTubeDiameter(object preset)
        {
            return ((Preset)preset).TubeDiameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTubeDiameter(object preset, double value)
        {
            ((Preset)preset).TubeDiameter = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TubeDiameterIncrementId()
        {
            return Pm.PipeDiameterIncValId;
        }

        /// <summary>
        /// A separate maximum-value key exists only for the tube setting, and it has no Get or Set
        /// pair here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TubeMaxValueId()
        {
            return Pm.PipeMaxValueId;
        }

        /// <summary>
        /// Arc slowdown radius group, which reads and writes Preset.ArcSlowdownRadius.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ArcSlowdownRadiusId()
        {
            return Pm.PlasmaArcSlowdownRadius;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetArcSlowdownRadius(object preset)
        {
            return ((Preset)preset).ArcSlowdownRadius;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArcSlowdownRadius(object preset, double value)
        {
            ((Preset)preset).ArcSlowdownRadius = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ArcSlowdownRadiusIncrementId()
        {
            return Pm.PlasmaArcSlowdownRadiusIncVal;
        }

        /// <summary>
        /// Arc slowdown percent group; the value is a plain double, so no 0 to 100 range is applied
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ArcSlowdownPercentId()
        {
            return Pm.PlasmaArcSlowdownPercent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetArcSlowdownPercent(object preset)
        {
            return ((Preset)preset).ArcSlowdownPercent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArcSlowdownPercent(object preset, double value)
        {
            ((Preset)preset).ArcSlowdownPercent = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ArcSlowdownPercentIncrementId()
        {
            return Pm.PlasmaArcSlowdownPercentIncVal;
        }

        /// <summary>
        /// Delegates to RuntimeGuard.Instance.Initialize, with no arguments and no result passed
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            RuntimeGuard.Instance.Initialize();
        }

        /// <summary>
        /// Returns MVVM Light's process-wide default SimpleIoc container as object, so callers cast
        /// it back to SimpleIoc before they register or resolve.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIocContainer()
        {
            return SimpleIoc.Default;
        }

        /// <summary>
        /// Setting Source makes the CollectionViewSource build a view over the new collection, so
        /// call this before GetCollectionView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCollectionSource(object viewSource, object source)
        {
            ((CollectionViewSource)viewSource).Source = source;
        }

        /// <summary>
        /// Returns View as object; it is null while the view source has no Source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionView(object viewSource)
        {
            return ((CollectionViewSource)viewSource).View;
        }

        /// <summary>
        /// Returns the view's own SortDescriptions collection, not a copy, so adding to it re-sorts
        /// that view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSortDescriptions(object view)
        {
            return ((ICollectionView)view).SortDescriptions;
        }

        /// <summary>
        /// Subscribes without ever unsubscribing: passing the same handler twice makes it run twice
        /// on each change, and a handler that is not an EventHandler throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCurrentChangedHandler(object view, object handler)
        {
            ((ICollectionView)view).CurrentChanged += (EventHandler)handler;
        }

        /// <summary>
        /// GetType is an instance call, so a null value throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetObjectType(object value)
        {
            return value.GetType();
        }

        /// <summary>
        /// Returns the routed event's Source, which can differ from OriginalSource when the event
        /// passed through a composite element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventSource(object args)
        {
            return ((RoutedEventArgs)args).Source;
        }

        /// <summary>
        /// Returns the effective value boxed as object; the arguments must be a DependencyObject
        /// and a DependencyProperty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDependencyValue(object element, object property)
        {
            return ((DependencyObject)element).GetValue((DependencyProperty)property);
        }

        /// <summary>
        /// Returns false when focus could not be moved, for example when the element is not
        /// focusable, not visible or disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusElement(object element)
        {
            return ((UIElement)element).Focus();
        }

        /// <summary>
        /// The message and source are cast to string, so any other type throws before Logger is
        /// reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object message, Logger.Level level, object source)
        {
            Logger.LogMessage((string)message, level, (string)source);
        }

        /// <summary>
        /// Uses Preset's != operator, which compares references unless Preset overloads it; in that
        /// case two distinct presets with equal values still count as differing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PresetsDiffer(object first, object second)
        {
            return (Preset)first != (Preset)second;
        }

        /// <summary>
        /// Forwards the license check to PmControls.FeatureIsActive; the code argument is already
        /// typed, and only the controls object is cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFeatureActive(object controls, LicenseCode code)
        {
            return ((Ui.Core.PmControls)controls).FeatureIsActive(code);
        }

        /// <summary>
        /// Returns the client configuration's Modules as object, typed as whatever ClientConfig
        /// declares.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object config)
        {
            return ((Ui.Models.ClientConfig)config).Modules;
        }

        /// <summary>
        /// Unlike most forwarders, this one returns a typed ModuleType instead of object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Shared.Enumerations.ModuleType GetLoadedModule(object visualState)
        {
            return ((Ui.ViewModels.ClientVisualState)visualState).LoadedModule;
        }

        /// <summary>
        /// The process is cast to string, so null stores null and any non-string throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLastUsedProcess(object module, object process)
        {
            ((Ui.Models.ModuleEntity)module).LastUsedProcess = (string)process;
        }

        /// <summary>
        /// Returns the configuration view model's local settings copy as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClientSettingsLocalCopy(object configuration)
        {
            return ((Ui.ViewModels.ConfigurationDataViewModel)configuration).ClientSettingsLocalCopy;
        }

        /// <summary>
        /// string.Concat treats null as empty, so Concat(null, "x") gives "x"; a non-string
        /// argument throws at its cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Application.Current is null when no WPF Application object exists in the process, so
        /// callers need to check it before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentApplication()
        {
            return Application.Current;
        }

        /// <summary>
        /// FindResource throws ResourceReferenceKeyNotFoundException when the key is missing,
        /// unlike TryFindResource, which returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindApplicationResource(object application, object key)
        {
            return ((Application)application).FindResource(key);
        }

        /// <summary>
        /// The message is cast to string before the main window view model shows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowServerWarning(object mainWindow, object message)
        {
            ((Ui.ViewModels.MainWindowViewModel)mainWindow).ShowServerWarning((string)message);
        }

        /// <summary>
        /// Format("{0} of {1}", 3, 5) gives "3 of 5"; a format that uses {2} throws
        /// FormatException, and a null format throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Format(object format, object first, object second)
        {
            return string.Format((string)format, first, second);
        }

        /// <summary>
        /// Close raises the window's Closing event, and a handler can cancel the close there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWindow(object window)
        {
            ((Window)window).Close();
        }

        /// <summary>
        /// Passes back the path returned by UtilityMethods unchanged, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMach3DirectoryPath()
        {
            return Ui.Helpers.UtilityMethods.GetMach3DirectiryPath();
        }

        /// <summary>
        /// Returns the operating system path for the given special folder, for example
        /// Environment.SpecialFolder.MyDocuments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// Returns true for null, empty or whitespace-only text, so "  " gives true; a non-string
        /// throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        /// <summary>
        /// Directory.Exists returns false instead of throwing for null, invalid paths or folders
        /// the process cannot access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// This one-argument overload fills {0} only, so a {1} in the format throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Format(object format, object argument)
        {
            return string.Format((string)format, argument);
        }

        /// <summary>
        /// Each dialog setter casts to the Microsoft.Win32 FileDialog base type, so it accepts both
        /// open and save dialogs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultExt(object dialog, object extension)
        {
            ((FileDialog)dialog).DefaultExt = (string)extension;
        }

        /// <summary>
        /// The filter must be description and pattern pairs separated by '|', for example
        /// "Text|*.txt"; an odd number of parts throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilter(object dialog, object filter)
        {
            ((FileDialog)dialog).Filter = (string)filter;
        }

        /// <summary>
        /// Sets the starting folder from a string; a null object passes the cast as a null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInitialDirectory(object dialog, object directory)
        {
            ((FileDialog)dialog).InitialDirectory = (string)directory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileName(object dialog, object fileName)
        {
            ((FileDialog)dialog).FileName = (string)fileName;
        }

        /// <summary>
        /// Returns the dialog's full file path as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }

        /// <summary>
        /// Unlike IsNullOrWhiteSpace, a string of spaces counts as non-empty here, so " " gives
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// The action must be a parameterless Action, and the state object goes to
        /// HelperMethods.StartNewTask as a separate argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartNewTask(object action, object state)
        {
            HelperMethods.StartNewTask((Action)action, state);
        }

        /// <summary>
        /// Passes back the bool result of the store's Update unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdatePreset(object store, object preset)
        {
            return ((PresetStorage.PresetStore)store).Update((Preset)preset);
        }

        /// <summary>
        /// CurrentPosition is -1 when the view is empty or before its first item, and it equals the
        /// item count when past the last item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCurrentPosition(object view)
        {
            return ((ICollectionView)view).CurrentPosition;
        }

        /// <summary>
        /// RemoveAt throws ArgumentOutOfRangeException for an index below 0 or at or above Count,
        /// so a -1 position must not reach it; later items shift down by one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemovePresetAt(object presets, int index)
        {
            ((List<Preset>)presets).RemoveAt(index);
        }

        /// <summary>
        /// Returns local time, not UTC, so the result depends on the machine's time zone and
        /// daylight saving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Three-part concat in which nulls count as empty, so "a", null, "c" gives "ac".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// The units value is already typed, and only the metadata object is cast, to
        /// PresetMetadata.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDistanceUnits(object metadata, Common.Collections.DistanceUnits value)
        {
            ((PresetMetadata)metadata).DistanceUnits = value;
        }

        /// <summary>
        /// Add returns nothing, unlike UpdatePreset, so the caller gets no success flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddPreset(object store, object preset)
        {
            ((PresetStorage.PresetStore)store).Add((Preset)preset);
        }

        /// <summary>
        /// The cast throws if the object is not a PresetApplyForEachViewModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCloseTrigger(object viewModel, bool value)
        {
            ((PresetApplyForEachViewModel)viewModel).CloseTrigger = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWindows(object application)
        {
            return ((Application)application).Windows;
        }

        /// <summary>
        /// WPF throws InvalidOperationException if the owner is the window itself or has not yet
        /// been shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOwner(object window, object owner)
        {
            ((Window)window).Owner = (Window)owner;
        }

        /// <summary>
        /// Child elements inherit this DataContext unless they set their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataContext(object element, object dataContext)
        {
            ((FrameworkElement)element).DataContext = dataContext;
        }

        /// <summary>
        /// Delegates to ExtensionMethods.GetWindowInfo and returns its WindowInfo as a typed
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WindowInfo GetWindowInfo(object window)
        {
            return ExtensionMethods.GetWindowInfo((Window)window);
        }

        /// <summary>
        /// The X and Y DPI scale factors are read separately from the same client visual state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDpiScaleX(object visualState)
        {
            return ((Ui.ViewModels.ClientVisualState)visualState).DpiScaleX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDpiScaleY(object visualState)
        {
            return ((Ui.ViewModels.ClientVisualState)visualState).DpiScaleY;
        }

        /// <summary>
        /// The multipliers are floats and the maximum height is a double, so arithmetic that mixes
        /// them promotes the float to double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetApplyForEachHeightMultiplier()
        {
            return Ui.Constants.PMConstants.PresetApplyForEachWindowHeightMultiplier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetApplyForEachWidthMultiplier()
        {
            return Ui.Constants.PMConstants.PresetApplyForEachWindowWidthMultiplier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxApplyForEachHeight()
        {
            return Ui.Constants.PMConstants.MaxPresetApplyForEachWindowHeight;
        }

        /// <summary>
        /// When MinHeight and MaxHeight conflict, WPF layout gives MinHeight precedence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinHeight(object element, double height)
        {
            ((FrameworkElement)element).MinHeight = height;
        }

        /// <summary>
        /// Accepts double.PositiveInfinity, which is the WPF default and leaves the height
        /// unbounded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxHeight(object element, double height)
        {
            ((FrameworkElement)element).MaxHeight = height;
        }
    }
}
