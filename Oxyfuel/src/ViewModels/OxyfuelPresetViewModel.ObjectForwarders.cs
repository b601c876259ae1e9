/*
 * Static forwarders for OxyfuelPresetViewModel, each taking untyped object arguments, casting them
 * to one concrete type and making a single member access or call. They cover reading and writing
 * OxyPreset fields, returning the PMID key for each field, WPF collection views, bindings,
 * windows, file dialogs, file and path calls, logging, and calls into OxyfuelPresetManager and
 * other view models. Every method carries NoInlining, so the JIT keeps each one as its own call
 * frame. None holds state, and none checks its input: a wrong runtime type throws
 * InvalidCastException, and null casts through and then throws NullReferenceException on the
 * member access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Common.Helpers.Methods;
using Microsoft.Win32;
using Oxyfuel.Models;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Constants;
using Ui.Helpers;
using Ui.Models;
using Wpf.Core.Helpers;
using Common.Collections;
using Common.Enumerations;
using Ui.Enumerations;
using Ui.ViewModels;
using Ui.Views.OxyfuelViews;
using Cursors = System.Windows.Input.Cursors;
using Shared.Core;
using Shared.Enumerations;
using System.Runtime.CompilerServices;

namespace Oxyfuel.ViewModels
{
    public partial class OxyfuelPresetViewModel : ViewModelBase
    {
        /// <summary>
        /// Writes the probe radius straight into the OxyPreset field; the value is stored as given,
        /// with no range check here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetProbeRadius(object e, double value)
        {
            ((OxyPreset)e).ProbeRadius = value;
        }

        /// <summary>
        /// Each preset field below comes as a triple: the PMID key for the field, a getter and a
        /// setter. The key is returned as object, so a value-type key is boxed on each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNozzleHeightParameterId()
        {
            return PMID.OxyNozzleHeight;
        }

        /// <summary>
        /// Reads NozzleHeight from the preset; e must be an OxyPreset, and null throws on the field
        /// access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetNozzleHeight(object e)
        {
            return ((OxyPreset)e).NozzleHeight;
        }

        /// <summary>
        /// Assigns NozzleHeight on the OxyPreset passed in; the caller's instance is changed in
        /// place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetNozzleHeight(object e, double value)
        {
            ((OxyPreset)e).NozzleHeight = value;
        }

        /// <summary>
        /// Returns the PMID key for the regulation delay, following the same key, getter and setter
        /// pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegDelayParameterId()
        {
            return PMID.OxyRegDelay;
        }

        /// <summary>
        /// Reads RegDelay from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetRegDelay(object e)
        {
            return ((OxyPreset)e).RegDelay;
        }

        /// <summary>
        /// Writes RegDelay on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetRegDelay(object e, double value)
        {
            ((OxyPreset)e).RegDelay = value;
        }

        /// <summary>
        /// Returns the PMID key for the regulation speed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegSpeedParameterId()
        {
            return PMID.OxyRegSpeed;
        }

        /// <summary>
        /// Reads RegSpeed from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetRegSpeed(object e)
        {
            return ((OxyPreset)e).RegSpeed;
        }

        /// <summary>
        /// Writes RegSpeed on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetRegSpeed(object e, double value)
        {
            ((OxyPreset)e).RegSpeed = value;
        }

        /// <summary>
        /// Unlike the other keys in this group, this one is PMID.PipeDiameterId and carries no Oxy
        /// prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPipeDiameterParameterId()
        {
            return PMID.PipeDiameterId;
        }

        /// <summary>
        /// Reads PipeDiameter from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetPipeDiameter(object e)
        {
            return ((OxyPreset)e).PipeDiameter;
        }

        /// <summary>
        /// Writes PipeDiameter on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetPipeDiameter(object e, double value)
        {
            ((OxyPreset)e).PipeDiameter = value;
        }

        /// <summary>
        /// Returns the PMID key for the arc slowdown radius, which is paired below with the arc
        /// slowdown percent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArcSlowdownRadiusParameterId()
        {
            return PMID.OxyArcSlowdownRadius;
        }

        /// <summary>
        /// Reads ArcSlowdownRadius from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetArcSlowdownRadius(object e)
        {
            return ((OxyPreset)e).ArcSlowdownRadius;
        }

        /// <summary>
        /// Writes ArcSlowdownRadius on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetArcSlowdownRadius(object e, double value)
        {
            ((OxyPreset)e).ArcSlowdownRadius = value;
        }

        /// <summary>
        /// Returns the PMID key for the arc slowdown percent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArcSlowdownPercentParameterId()
        {
            return PMID.OxyArcSlowdownPercent;
        }

        /// <summary>
        /// Reads ArcSlowdownPercent as a double; whether it is held as 0 to 100 or as a fraction is
        /// not set here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetArcSlowdownPercent(object e)
        {
            return ((OxyPreset)e).ArcSlowdownPercent;
        }

        /// <summary>
        /// Writes ArcSlowdownPercent unchanged, with no scaling or clamping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetArcSlowdownPercent(object e, double value)
        {
            ((OxyPreset)e).ArcSlowdownPercent = value;
        }

        /// <summary>
        /// Returns the PMID key for the preheat delay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreheatDelayParameterId()
        {
            return PMID.OxyPreheatDelay;
        }

        /// <summary>
        /// Reads PreheatDelay from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetPreheatDelay(object e)
        {
            return ((OxyPreset)e).PreheatDelay;
        }

        /// <summary>
        /// Writes PreheatDelay on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetPreheatDelay(object e, double value)
        {
            ((OxyPreset)e).PreheatDelay = value;
        }

        /// <summary>
        /// Returns the PMID key for the preheat off delay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreheatOffDelayParameterId()
        {
            return PMID.OxyPreheatOffDelay;
        }

        /// <summary>
        /// Reads PreheatOffDelay from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetPreheatOffDelay(object e)
        {
            return ((OxyPreset)e).PreheatOffDelay;
        }

        /// <summary>
        /// Writes PreheatOffDelay on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetPreheatOffDelay(object e, double value)
        {
            ((OxyPreset)e).PreheatOffDelay = value;
        }

        /// <summary>
        /// Returns the PMID key for the burning delay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBurningDelayParameterId()
        {
            return PMID.OxyBurningDelay;
        }

        /// <summary>
        /// Reads BurningDelay from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetBurningDelay(object e)
        {
            return ((OxyPreset)e).BurningDelay;
        }

        /// <summary>
        /// Writes BurningDelay on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetBurningDelay(object e, double value)
        {
            ((OxyPreset)e).BurningDelay = value;
        }

        /// <summary>
        /// Returns the PMID key for the cut off delay, the last triple in the preset group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCutOffDelayParameterId()
        {
            return PMID.OxyCutOffDelay;
        }

        /// <summary>
        /// Reads CutOffDelay from the OxyPreset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPresetCutOffDelay(object e)
        {
            return ((OxyPreset)e).CutOffDelay;
        }

        /// <summary>
        /// Writes CutOffDelay on the OxyPreset passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPresetCutOffDelay(object e, double value)
        {
            ((OxyPreset)e).CutOffDelay = value;
        }

        /// <summary>
        /// Runs ServiceBootstrapper.Registration.Initialize; services it registers can be resolved
        /// from the container below only after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeServices()
        {
            ServiceBootstrapper.Registration.Initialize();
        }

        /// <summary>
        /// Returns the process-wide SimpleIoc.Default container as object, so callers share one
        /// registry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIocContainer()
        {
            return SimpleIoc.Default;
        }

        /// <summary>
        /// Setting Source on a CollectionViewSource makes it build a new View, so a View read
        /// before this call is not the one in use afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCollectionSource(object e, object m)
        {
            ((CollectionViewSource)e).Source = m;
        }

        /// <summary>
        /// Returns the view created for the current Source; it is null while no Source is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionView(object e)
        {
            return ((CollectionViewSource)e).View;
        }

        /// <summary>
        /// Returns the live SortDescriptionCollection; adding to it re-sorts the view at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSortDescriptions(object e)
        {
            return ((ICollectionView)e).SortDescriptions;
        }

        /// <summary>
        /// Subscribes m, which must be an EventHandler; a delegate of any other type throws on the
        /// cast. Subscribing twice makes the handler run twice, and the view keeps the handler's
        /// target alive for as long as it is subscribed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCurrentChangedHandler(object e, object m)
        {
            ((ICollectionView)e).CurrentChanged += (EventHandler)m;
        }

        /// <summary>
        /// Returns Source, the element that raised the event as seen at the current handler, which
        /// can differ from OriginalSource when the event bubbled up from inside a template.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventSource(object e)
        {
            return ((RoutedEventArgs)e).Source;
        }

        /// <summary>
        /// Returns the effective value of the dependency property, after styles, bindings and
        /// inheritance are applied, boxed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDependencyValue(object e, object m)
        {
            return ((DependencyObject)e).GetValue((DependencyProperty)m);
        }

        /// <summary>
        /// Returns true only if the element actually took logical and keyboard focus; a hidden,
        /// disabled or non-focusable element returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusElement(object e)
        {
            return ((UIElement)e).Focus();
        }

        /// <summary>
        /// Both e and o are cast to string before being passed to Logger.LogMessage together with
        /// the level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object e, Shared.Core.Logger.Level m, object o)
        {
            Logger.LogMessage((string)e, m, (string)o);
        }

        /// <summary>
        /// Uses whatever != means for OxyPreset; if the type defines no operator, this is reference
        /// inequality, so two presets with equal fields still count as different.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ArePresetsDifferent(object e, object m)
        {
            return (OxyPreset)e != (OxyPreset)m;
        }

        /// <summary>
        /// Returns the result of UtilityMethods.GetMach3DirectiryPath as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMach3DirectoryPath()
        {
            return UtilityMethods.GetMach3DirectiryPath();
        }

        /// <summary>
        /// Environment.GetFolderPath returns an empty string, not null, when the folder does not
        /// exist on the machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialFolderPath(Environment.SpecialFolder e)
        {
            return Environment.GetFolderPath(e);
        }

        /// <summary>
        /// True for null, for "" and for strings made only of whitespace, such as "  ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object e)
        {
            return string.IsNullOrWhiteSpace((string)e);
        }

        /// <summary>
        /// Directory.Exists returns false, without throwing, for null, for invalid paths and for
        /// paths the process cannot access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object e)
        {
            return Directory.Exists((string)e);
        }

        /// <summary>
        /// Because m has the static type object, this calls the single-argument Format overload, so
        /// an array passed as m fills {0} as one object. Any {1} or higher index in the format
        /// throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object e, object m)
        {
            return string.Format((string)e, m);
        }

        /// <summary>
        /// DefaultExt is appended when the user types a file name with no extension.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultExtension(object e, object m)
        {
            ((FileDialog)e).DefaultExt = (string)m;
        }

        /// <summary>
        /// Application.Current is null when no WPF Application object exists in the process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentApplication()
        {
            return Application.Current;
        }

        /// <summary>
        /// TryFindResource returns null when the key is missing, where FindResource would throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TryFindResource(object e, object m)
        {
            return ((Application)e).TryFindResource(m);
        }

        /// <summary>
        /// The filter must be pairs of description and pattern joined by '|', such as "Text|*.txt";
        /// any other shape throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileFilter(object e, object m)
        {
            ((FileDialog)e).Filter = (string)m;
        }

        /// <summary>
        /// Sets the folder the file dialog opens in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInitialDirectory(object e, object m)
        {
            ((FileDialog)e).InitialDirectory = (string)m;
        }

        /// <summary>
        /// Sets the file name the dialog shows before the user picks one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFileName(object e, object m)
        {
            ((FileDialog)e).FileName = (string)m;
        }

        /// <summary>
        /// After the dialog returns, this holds the full path the user chose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileName(object e)
        {
            return ((FileDialog)e).FileName;
        }

        /// <summary>
        /// String != compares by value with ordinal rules, so "a" and "A" differ and two nulls do
        /// not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsDiffer(object e, object m)
        {
            return (string)e != (string)m;
        }

        /// <summary>
        /// Passes the action and the extra argument m to HelperMethods.StartNewTask; e must be an
        /// Action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartNewTask(object e, object m)
        {
            HelperMethods.StartNewTask((Action)e, m);
        }

        /// <summary>
        /// String concatenation treats a null operand as empty, so null plus "x" gives "x".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object e, object m)
        {
            return (string)e + (string)m;
        }

        /// <summary>
        /// Reads the Modules property from the ClientConfig.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object e)
        {
            return ((ClientConfig)e).Modules;
        }

        /// <summary>
        /// Returns the module currently marked as loaded in the ClientVisualState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModuleType GetLoadedModule(object e)
        {
            return ((ClientVisualState)e).LoadedModule;
        }

        /// <summary>
        /// Stores the process name as the entity's last used process; m must be a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLastUsedProcess(object e, object m)
        {
            ((ModuleEntity)e).LastUsedProcess = (string)m;
        }

        /// <summary>
        /// Returns the ClientSettingsLocalCopy held by the ConfigurationDataViewModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClientSettingsLocalCopy(object e)
        {
            return ((ConfigurationDataViewModel)e).ClientSettingsLocalCopy;
        }

        /// <summary>
        /// Close raises the Closing event first, so a handler can cancel it and leave the window
        /// open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWindow(object e)
        {
            ((Window)e).Close();
        }

        /// <summary>
        /// Returns the ItemCollection of the ItemsControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItems(object e)
        {
            return ((ItemsControl)e).Items;
        }

        /// <summary>
        /// Unlike the ICollectionView forwarders, this casts to the CollectionView class, so an
        /// object that only implements the interface throws here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object e)
        {
            return ((CollectionView)e).Count;
        }

        /// <summary>
        /// An index of -1 clears the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedIndex(object e, int m)
        {
            ((Selector)e).SelectedIndex = m;
        }

        /// <summary>
        /// Returns -1 when nothing is selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedIndex(object e)
        {
            return ((Selector)e).SelectedIndex;
        }

        /// <summary>
        /// The limit check is made by OxyfuelPresetManager for the given preset, and its answer is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsProductLimitReached(object e, object m)
        {
            return ((OxyfuelPresetManager)e).IsProductLimitReached((OxyPreset)m);
        }

        /// <summary>
        /// ICollectionView reports -1 when the current item sits before the first item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCurrentPosition(object e)
        {
            return ((ICollectionView)e).CurrentPosition;
        }

        /// <summary>
        /// RemoveAt shifts later presets down by one; an index outside 0 to Count-1, including -1,
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemovePresetAt(object e, int m)
        {
            ((List<OxyPreset>)e).RemoveAt(m);
        }

        /// <summary>
        /// DateTime.Now is local time, so the result depends on the machine's time zone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Three-string overload of ConcatStrings; any null part is treated as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object e, object m, object o)
        {
            return (string)e + (string)m + (string)o;
        }

        /// <summary>
        /// Sets the distance units on the OxyPresetMetadata passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDistanceUnits(object e, DistanceUnits value)
        {
            ((OxyPresetMetadata)e).DistanceUnits = value;
        }

        /// <summary>
        /// Sets CloseTrigger on the apply-for-each view model to the value given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCloseTrigger(object e, bool value)
        {
            ((OxyfuelPresetApplyForEachViewModel)e).CloseTrigger = value;
        }

        /// <summary>
        /// Returns the WindowCollection of windows created on the application's thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetApplicationWindows(object e)
        {
            return ((Application)e).Windows;
        }

        /// <summary>
        /// m is cast to Window, and null clears the owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOwner(object e, object m)
        {
            ((Window)e).Owner = (Window)m;
        }

        /// <summary>
        /// DataContext is inherited by child elements that do not set their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDataContext(object e, object m)
        {
            ((FrameworkElement)e).DataContext = m;
        }

        /// <summary>
        /// Forwards to ExtensionMethods.GetWindowInfo for the window and returns its
        /// OsInterop.WindowInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static OsInterop.WindowInfo GetWindowInformation(object e)
        {
            return ExtensionMethods.GetWindowInfo((System.Windows.Window)e);
        }

        /// <summary>
        /// Horizontal DPI scale as held by the ClientVisualState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDpiScaleX(object e)
        {
            return ((ClientVisualState)e).DpiScaleX;
        }

        /// <summary>
        /// Vertical DPI scale as held by the ClientVisualState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDpiScaleY(object e)
        {
            return ((ClientVisualState)e).DpiScaleY;
        }

        /// <summary>
        /// This constant is a float, whereas the maximum sizes further down are doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetApplyForEachHeightMultiplier()
        {
            return PMConstants.PresetApplyForEachWindowHeightMultiplier;
        }

        /// <summary>
        /// Width multiplier constant for the apply-for-each window, also a float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float GetApplyForEachWidthMultiplier()
        {
            return PMConstants.PresetApplyForEachWindowWidthMultiplier;
        }

        /// <summary>
        /// Maximum height constant for the apply-for-each window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxApplyForEachHeight()
        {
            return PMConstants.MaxPresetApplyForEachWindowHeight;
        }

        /// <summary>
        /// WPF keeps MinHeight over MaxHeight if the two conflict.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinHeight(object e, double m)
        {
            ((FrameworkElement)e).MinHeight = m;
        }

        /// <summary>
        /// Sets MaxHeight on the element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxHeight(object e, double m)
        {
            ((FrameworkElement)e).MaxHeight = m;
        }

        /// <summary>
        /// Maximum width constant for the apply-for-each window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxApplyForEachWidth()
        {
            return PMConstants.MaxPresetApplyForEachWindowWidth;
        }

        /// <summary>
        /// Sets MinWidth on the element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinWidth(object e, double m)
        {
            ((FrameworkElement)e).MinWidth = m;
        }

        /// <summary>
        /// WPF keeps MinWidth over MaxWidth if the two conflict.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxWidth(object e, double m)
        {
            ((FrameworkElement)e).MaxWidth = m;
        }

        /// <summary>
        /// Returns MinWidth, which is 0 unless it has been set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMinWidth(object e)
        {
            return ((FrameworkElement)e).MinWidth;
        }

        /// <summary>
        /// Sets the window's Left in device-independent units.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWindowLeft(object e, double m)
        {
            ((Window)e).Left = m;
        }

        /// <summary>
        /// Returns MinHeight, which is 0 unless it has been set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMinHeight(object e)
        {
            return ((FrameworkElement)e).MinHeight;
        }

        /// <summary>
        /// Sets the window's Top in device-independent units.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWindowTop(object e, double m)
        {
            ((Window)e).Top = m;
        }

        /// <summary>
        /// Returns the TextBox text as object; it is never null for a standard TextBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextBoxText(object e)
        {
            return ((TextBox)e).Text;
        }

        /// <summary>
        /// Passes e to the class's IsInputValid and returns its answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateInput(object e)
        {
            return IsInputValid(e);
        }

        /// <summary>
        /// Returns null when the property on the element has no binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementBindingExpression(object e, object m)
        {
            return ((FrameworkElement)e).GetBindingExpression((DependencyProperty)m);
        }

        /// <summary>
        /// UpdateTarget pulls the current source value back into the control, discarding what the
        /// user typed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateBindingTarget(object e)
        {
            ((BindingExpressionBase)e).UpdateTarget();
        }

        /// <summary>
        /// True when the last validation added an error to the binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BindingHasError(object e)
        {
            return ((BindingExpressionBase)e).HasError;
        }

        /// <summary>
        /// UpdateSource pushes the control's value to the source and runs validation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateBindingSource(object e)
        {
            ((BindingExpressionBase)e).UpdateSource();
        }

        /// <summary>
        /// Returns the binding expression of the control for the property, or null if it is not
        /// bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlBindingExpression(object e, object m)
        {
            return ((FrameworkElement)e).GetBindingExpression((DependencyProperty)m);
        }

        /// <summary>
        /// ValidateWithoutUpdate runs the validation rules and returns their result without writing
        /// the value to the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateBinding(object e)
        {
            return ((BindingExpressionBase)e).ValidateWithoutUpdate();
        }

        /// <summary>
        /// Runs the same ValidateWithoutUpdate call and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateBindingWithoutUpdate(object e)
        {
            return ((BindingExpressionBase)e).ValidateWithoutUpdate();
        }

        /// <summary>
        /// Returns the text typed into the AutoCompleteBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAutoCompleteText(object e)
        {
            return ((AutoCompleteBox)e).Text;
        }

        /// <summary>
        /// Returns the Key recorded in the KeyEventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Key GetPressedKey(object e)
        {
            return ((KeyEventArgs)e).Key;
        }

        /// <summary>
        /// Returns whether the AutoCompleteBox drop-down is open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDropDownOpen(object e)
        {
            return ((AutoCompleteBox)e).IsDropDownOpen;
        }

        /// <summary>
        /// Returns the selected item of the AutoCompleteBox, or null when none is selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAutoCompleteSelectedItem(object e)
        {
            return ((AutoCompleteBox)e).SelectedItem;
        }

        /// <summary>
        /// Returns the number of strings in the suggestions collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSuggestionsCount(object e)
        {
            return ((Collection<string>)e).Count;
        }

        /// <summary>
        /// The maximum number of suggestions, from PMConstants.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxSuggestionsCount()
        {
            return PMConstants.MaxSuggestionsCount;
        }

        /// <summary>
        /// Removes one suggestion by index; an index out of range throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSuggestionAt(object e, int m)
        {
            ((Collection<string>)e).RemoveAt(m);
        }

        /// <summary>
        /// Keyboard.Focus returns the element that holds keyboard focus after the call, which may
        /// not be e if focus was refused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FocusKeyboard(object e)
        {
            return Keyboard.Focus((IInputElement)e);
        }

        /// <summary>
        /// Hands the action to UtilityMethods.RunInDispatcherThread; e must be an Action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunInDispatcherThread(object e)
        {
            UtilityMethods.RunInDispatcherThread((Action)e);
        }

        /// <summary>
        /// If m is a rooted path, Path.Combine returns m and drops e.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object e, object m)
        {
            return Path.Combine((string)e, (string)m);
        }

        /// <summary>
        /// File.Exists returns false, without throwing, for null, for invalid paths and for
        /// directories.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object e)
        {
            return File.Exists((string)e);
        }

        /// <summary>
        /// Returns whatever OxyfuelPresetManager.LoadPresetFromZ12File produces, as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadPreset(object e)
        {
            return ((OxyfuelPresetManager)e).LoadPresetFromZ12File();
        }

        /// <summary>
        /// Returns null for a root path such as "C:\".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object e)
        {
            return Path.GetDirectoryName((string)e);
        }

        /// <summary>
        /// CreateDirectory also creates missing parent folders and does nothing if the folder
        /// already exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectory(object e)
        {
            return Directory.CreateDirectory((string)e);
        }

        /// <summary>
        /// If o is false and the target exists, File.Copy throws IOException; if o is true, the
        /// target is overwritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyFile(object e, object m, bool o)
        {
            File.Copy((string)e, (string)m, o);
        }

        /// <summary>
        /// Passes the exception, the level and the message text to Logger.Log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogException(object e, Shared.Core.Logger.Level m, object o)
        {
            Logger.Log((Exception)e, m, (string)o);
        }

        /// <summary>
        /// Returns the boolean result of FetchOxyFilesFromZPresets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FetchOxyFiles(object e)
        {
            return ((OxyfuelPresetManager)e).FetchOxyFilesFromZPresets();
        }

        /// <summary>
        /// Calls ImportPresetFromZUsb on the manager; any result it produces is not passed back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImportPresetFromUsb(object e)
        {
            ((OxyfuelPresetManager)e).ImportPresetFromZUsb();
        }

        /// <summary>
        /// Two-argument overload: placeholders {0} and {1} are filled, and {2} or higher throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object e, object m, object o)
        {
            return string.Format((string)e, m, o);
        }

        /// <summary>
        /// Writes CuttingFeed on the ParametersViewModel passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametersCuttingFeed(object e, double value)
        {
            ((ParametersViewModel)e).CuttingFeed = value;
        }

        /// <summary>
        /// Writes ProbeStartHeight on the ParametersViewModel passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametersProbeStartHeight(object e, double value)
        {
            ((ParametersViewModel)e).ProbeStartHeight = value;
        }

        /// <summary>
        /// Writes ProbeFeed on the ParametersViewModel passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametersProbeFeed(object e, double value)
        {
            ((ParametersViewModel)e).ProbeFeed = value;
        }

        /// <summary>
        /// Writes CuttingHeight on the ParametersViewModel passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetParametersCuttingHeight(object e, double value)
        {
            ((ParametersViewModel)e).CuttingHeight = value;
        }
    }
}
