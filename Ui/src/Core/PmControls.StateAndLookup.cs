using Common.Collections;
using Shared.Abstract;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ui.Helpers;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using static ProtectionRuntime.HiddenStrings;

namespace Ui.Core
{
    /// <summary>
    /// Class to handle all PmControls
    /// </summary>
    public sealed partial class PmControls
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ControlActionData GetControlActionMetadata(string id, ControlActionFilter filter,
            ModuleType moduleType = ModuleType.All, ShortcutActionType shortcutType = ShortcutActionType.Press)
        {
            // Both cache keys are built from the control id. A missing entry, or one that is not a
            // string, gives a null name or description.
            var name = GetCache()[Rs(Xor(ENCODEDSTRINGS.ActNameKey), id)] as string;
            var description = GetCache()[Rs(Xor(ENCODEDSTRINGS.DescKey), id)] as string;
            return new ControlActionData(name, description, filter, moduleType, shortcutType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ControlActionData> GetControlsAvailableData(
            ControlActionFilter filter = ControlActionFilter.All, PMControlType controlType = PMControlType.NotDefined
            , ModuleType moduleRequired = ModuleType.All)
        {
            ControlActionDataLock.EnterReadLock();
            var controls = new List<ControlActionData>();

            foreach (var controlMetadata in ControlActionData)
            {
                var isMatch = controlType == PMControlType.NotDefined || controlType == controlMetadata.Key.ControlType;

                // Matching uses HasFlag on the caller's module set. A control whose ModuleRequired
                // is a subset of moduleRequired matches, and ModuleType.All bypasses the check
                // entirely.
                if (isMatch && (
                        moduleRequired == ModuleType.All ||
                        moduleRequired.HasFlag(controlMetadata.Value.ModuleRequired)
                    )) isMatch = true;
                else isMatch = false;

                if (isMatch)
                {
                    // With a specific filter, a control matches when its Filter contains every bit
                    // of that filter.
                    if (filter == ControlActionFilter.All ||
                        controlMetadata.Value.Filter.HasFlag(filter))
                    {
                        // This writes the key into the shared metadata object itself, so every
                        // returned entry carries its own composite id. The list holds those same
                        // objects, not copies.
                        controlMetadata.Value.ID = controlMetadata.Key;
                        controls.Add(controlMetadata.Value);
                    }
                }
            }

            // Sorting uses the default culture-sensitive string comparison on Name. It happens
            // before the read lock is released.
            controls = controls.OrderBy(d => d.Name).ToList();

            ControlActionDataLock.ExitReadLock();
            return controls;
        }

#if FOREIGN_DEMO_CONTROLS
        // Another program's demo set-up (objective, illumination and mode controls that this
        // program does not have); out of the build with the homing-dependent demo controls.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DemoModeControlEnabled()
        {
            // All three setup controls must be active. If any one of them is inactive, every
            // homing-dependent control is disabled in demo mode.
            return IsActive(OnObjectiveChange.CompositeId)
                   && IsActive(OnIlluminationSetup.CompositeId)
                   && IsActive(OnModeSetup.CompositeId);
        }
#endif

        /// <summary>
        /// Checks if a control is enabled.
        /// </summary>
        /// <param name="control"></param>
        /// <returns>False if the control is not enabled.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEnabled(CompositeID control)
        {
            // Outside demo mode a control counts as enabled exactly when bit 1 (value 2) of its
            // value is clear, e.g. a value of 3 is disabled and 1 is enabled.
            if (!_visualState.IsDemoMode)
                return ((uint)GetValue(control) & 2u) == 0u;

            // In demo mode a control must have bit 1 clear and also be listed in
            // ControlsEnabledInDemoMode. Homing-dependent controls additionally require objective,
            // illumination and mode setup all to be active.
#if FOREIGN_DEMO_CONTROLS
            if (HomingDependentControls.Contains(control))
            {
                if (((uint)GetValue(control) & 2u) != 0u)
                    return false;
                if (!ControlsEnabledInDemoMode.Contains(control))
                    return false;
                return DemoModeControlEnabled();
            }
#endif

            if (((uint)GetValue(control) & 2u) != 0u)
                return false;
            return ControlsEnabledInDemoMode.Contains(control);
        }

        /// <summary>
        /// Return true if control status is 'active', use this method for checking boolean states
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsActive(CompositeID control)
        {
            var type = control.ControlType;

            if (type == PMControlType.Button)
                return ((uint)GetValue(control) & 1u) != 0u;

            // Non-toggle controls are active only for a strictly positive value. Zero and negative
            // values are inactive.
            return GetValue(control) > 0;
        }

        /// <summary>
        /// Creates a list of motor mapping data between axes and motors. Should be called after
        /// settings have been read from device to generate correct list of motors and their current mapping.
        /// </summary>
        /// <see cref="ServerConfig.Device"/>
        /// <see cref="ConfigMotor.MappedToAxis"/>
        /// <see cref="Ui.Models.MotorMappingData"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Models.MotorMappingData> GetMotorsMappingData()
        {
            var data = new List<Models.MotorMappingData>();

            // Before settings are read, an empty list is returned rather than null.
            if (ServerSettings == null)
                return data;

            foreach (var motor in ServerSettings.Device.Motors)
            {
                // A negative MappedToAxis marks an unmapped motor, and such motors are left out of
                // the list.
                if (motor.MappedToAxis > -1)
                {
                    var axisName = GetAxisName(motor.MappedToAxis);
                    data.Add(new Models.MotorMappingData(motor.MotorId, motor.MappedToAxis, motor.MotorName, axisName));
                }
            }

            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetAxisName(int mappedToAxis)
        {
            var axisName = string.Empty;
            // An empty name is returned for a negative id, for missing settings, or when no axis
            // has a matching Id.
            if (ServerSettings == null || mappedToAxis < 0)
                return axisName;
            foreach (var axis in ServerSettings.Device.Axes)
            {
                if (axis.Id == mappedToAxis)
                {
                    axisName = axis.AxisName;
                    break;
                }
            }

            return axisName;
        }

        /// <summary>
        /// Resets controls to default state.
        /// </summary>
        /// <param name="usedControlsOnly">If set to true, ControlsUsed need to be set. Good for switching between hardware and data setups. Otherwise, all found controls are reset.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetControls(bool usedControlsOnly)
        {
            ControlsLock.EnterWriteLock();
            try
            {
                if (usedControlsOnly)
                {
                    // Ids in ControlsUsed that are absent from the control map are skipped, not
                    // reset.
                    foreach (var used in ControlsUsed)
                        if (IControls.ContainsKey(used))
                            ResetSingleControl(used);
                }
                else
                {
                    foreach (var idx in IControls)
                        ResetSingleControl(idx.Key);
                }
            }
            finally
            {
                ControlsLock.ExitWriteLock();
            }

            // The device info and licences are cleared after the control write lock is released.
            // SetLicenses takes its own separate lock.
            CurrentDevice = new DeviceInfo();

            SetLicenses(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetLicenses(HashSet<EvlaRix.Model.LicenseCode> licenses)
        {
            ActiveFeaturesLock.EnterWriteLock();
            try
            {
                _activeFeatures.Clear();
                // A null set clears all licences and skips the log line.
                if (licenses != null)
                {
                    foreach (var license in licenses)
                        _activeFeatures.Add(license);
                    Logger.LogInfo("[PmConrols] Licenses are enabled: " + string.Join(", ", _activeFeatures.Select(l => l.ToString())));
                }
            }
            finally
            {
                ActiveFeaturesLock.ExitWriteLock();
            }
            // Bindings are refreshed after the licence lock is released, also when the licences
            // were cleared.
            OnActiveFeaturesChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearPinStateList()
        {
            if (PinState == null)
                return;
            if (PinState.InputPins != null && PinState.InputPins.Count > 0)
                UtilityMethods.RunInDispatcherThread(new Action(PinState.InputPins.Clear));
            if (PinState.OutputPins != null && PinState.OutputPins.Count > 0)
                UtilityMethods.RunInDispatcherThread(new Action(PinState.OutputPins.Clear));
            if (PinState.MotorPins != null && PinState.MotorPins.Count > 0)
                UtilityMethods.RunInDispatcherThread(new Action(PinState.MotorPins.Clear));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetSingleControl(CompositeID idx)
        {
            var type = idx.ControlType;

            // String controls are reset from DefaultStringValue and all other types from
            // DefaultValue. The id must exist in the map, or the indexer throws.
            if (type == PMControlType.StrVal)
                IControls[idx].ControlStrValue = IControls[idx].DefaultStringValue;
            else
                IControls[idx].ControlValue = IControls[idx].DefaultControlValue;
        }

        /// <summary>
        /// Returns all found controls of specific type.
        /// </summary>
        /// <param name="controlType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IControl> GetControlsListByType(PMControlType controlType)
        {
            var controls = new List<IControl>();
            foreach (var item in IControls)
                if (item.Value.ControlType == controlType)
                    controls.Add(item.Value);
            return controls;
        }

        /// <summary>
        /// Returns control type if control object by name
        /// </summary>
        /// <param name="controlName">Name to seek. The name is in the form band.group.channel.feature.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PMControlType GetType(string controlName)
        {
            var controlType = PMControlType.NotDefined;
            // The first control with an equal name decides the type. An unknown name gives
            // PMControlType.NotDefined.
            foreach (var pmControl in IControls)
                if (pmControl.Value.ControlName == controlName)
                {
                    controlType = pmControl.Value.ControlType;
                    break;
                }

            return controlType;
        }

        /// <summary>
        /// Returns composite ID of control object by name
        /// </summary>
        /// <param name="controlName">Name to seek. Should be in the form band.group.channel.feature.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CompositeID GetCompositeId(string controlName)
        {
            var compositeId = new CompositeID();
            // There is no break here, so with duplicate names the last match wins. An unknown name
            // yields a default-constructed CompositeID.
            foreach (var pmControl in IControls)
                if (pmControl.Value.ControlName == controlName)
                {
                    compositeId = pmControl.Key;
                }
            return compositeId;
        }

        /// <summary>
        /// Seek controls by name and return index corresponding with Control object.
        /// </summary>
        /// <param name="controlName">Control name in form band.group.channel.feature.</param>
        /// <returns>Returns index if controlName matches</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetIndexNumber(string controlName)
        {
            uint index = 0;

            // An unknown name returns 0, which cannot be told apart from a control whose index
            // really is 0. With duplicate names the last match wins.
            foreach (var pmControl in IControls)
            {
                if (pmControl.Value.ControlName == controlName)
                {
                    index = pmControl.Key.IndexNumber;
                }
            }

            return index;
        }

        /// <summary>
        /// Seek a control by ID and return its name in form band.group.channel.feature.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Returns the control name, or null if entry doesn't exist</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetControlName(CompositeID id)
        {
            string controlName = null;
            // An unknown id returns null.
            if (IControls.TryGetValue(id, out var found))
                controlName = found.ControlName;
            return controlName;
        }

        /// <summary>
        /// Seek a control by ID and return Control corresponding to ID directly.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Control corresponding to ID. Check Control.ControlType against PMControlType.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IControl GetControlObject(CompositeID id)
        {
            // An unknown id returns null, because TryGetValue leaves found at its default value.
            IControls.TryGetValue(id, out var found);
            return found;
        }

        /// <summary>
        /// Returns PmString value of a control in String format.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Null if control doesn't exist or doesn't support the convertion.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStringValue(CompositeID id)
        {
            IControl control;
            ControlsLock.EnterReadLock();
            IControls.TryGetValue(id, out control);

            if (control == null)
            {
                ControlsLock.ExitReadLock();
                return null;
            }

            // The lock is released before ControlStrValue is read, so the read itself happens
            // outside the lock.
            ControlsLock.ExitReadLock();
            return control.ControlStrValue;
        }

        /// <summary>
        /// Sets control value if one is found.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="controlStrValue"></param>
        /// <returns>True if control exists.</returns>
        /// <seealso cref="IControl.SetStringValue(string)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetStringValue(CompositeID id, string controlStrValue)
        {
            bool status = false;
            ControlsLock.EnterWriteLock();
            // An unknown id changes nothing and returns false. The value is passed to the control
            // as given.
            if (IControls.ContainsKey(id))
            {
                IControls[id].ControlStrValue = controlStrValue;
                status = true;
            }
            ControlsLock.ExitWriteLock();
            return status;
        }

    }
}
