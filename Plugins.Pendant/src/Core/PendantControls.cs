/*
 * Keeps the state a pendant plugin works from: the pendant's own axis and button readings, plus
 * the numeric and string values last pushed by the host. Host updates come in through
 * UpdateSubscribedControls, which stores each value and then runs any action registered for that
 * ID. Those actions either refresh min/max bounds for feed, rapid and spindle percent functions
 * from the host's limit values, or raise ControlUpdated when the jog mode changes. Readers query
 * everything through the Get methods, which return a default instead of failing when an ID has
 * never been stored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using Common.EventArgs;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;
using Shared.Models;

namespace Plugins.Pendant.Core
{
    public sealed class PendantControls
    {
        /// <summary>
        /// Seeded in the constructor with a fixed set of axes and buttons. SetPendantControlValue
        /// only changes keys that already exist, so this set never grows.
        /// </summary>
        private readonly ConcurrentDictionary<PendantControl, float> _controls;

        //Holds the last updated values of host controls (e.g.: AXIS, feed etc.)
        private readonly ConcurrentDictionary<CompositeID, double> _hostControlValues;

        //Holds the last updated values of strings from value controls (e.g.: code number)
        private readonly ConcurrentDictionary<CompositeID, string> _hostStringValues;

        /// <summary>
        /// Maps a host control ID to an action that runs right after that ID's value is stored. It
        /// is filled once in the constructor and only read after that.
        /// </summary>
        private readonly Dictionary<CompositeID, Action> _relatedFunctions;
        /// <summary>
        /// Bounds handed out for analog jog axes, override percentages and jog rate. The feed,
        /// rapid and spindle entries are the targets of the related functions.
        /// </summary>
        private readonly Dictionary<CompositeID, MinMaxPair> _defaultAxisFunctionValues;

        /// <summary>
        /// Raised only through the related function for CurrentJogModeId, after the new jog mode
        /// value has been stored.
        /// </summary>
        internal event EventHandler<EventArgs<CompositeID>> ControlUpdated;

        private void OnControlUpdated(CompositeID e)
        {
            if (ControlUpdated != null)
                ControlUpdated(this, new EventArgs<CompositeID>(e));
        }

        public PendantConfig PendantSettings { get; set; }
        public RangeEnabledObservableCollection<ControlActionData> ActionsAvailable { get; }

        public string WorkingDirectory { get; internal set; }

        public PendantControls()
        {
            // In designer mode the constructor stops here, so every collection and both properties
            // stay null.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            PendantSettings = new PendantConfig();
            ActionsAvailable = new RangeEnabledObservableCollection<ControlActionData>();

            _controls = new ConcurrentDictionary<PendantControl, float>();
            _hostControlValues = new ConcurrentDictionary<CompositeID, double>();
            _hostStringValues = new ConcurrentDictionary<CompositeID, string>();
            _relatedFunctions = new Dictionary<CompositeID, Action>();
            _defaultAxisFunctionValues = new Dictionary<CompositeID, MinMaxPair>
            {
                {PMID.JogXAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogYAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogZAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogAAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogBAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogCAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogUAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogVAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.JogWAnalog, new MinMaxPair(PluginConstants.DefaultAxisMinValue, PluginConstants.DefaultAxisMaxValue)},
                {PMID.FrCurPercent, new MinMaxPair(PluginConstants.DefaultPercentMinValue, PluginConstants.DefaultPercentMaxValue)},
                {PMID.RrCurPercent, new MinMaxPair(PluginConstants.DefaultPercentMinValue, PluginConstants.DefaultPercentMaxValue)},
                {PMID.SpCurPercent, new MinMaxPair(PluginConstants.DefaultPercentMinValue, PluginConstants.DefaultPercentMaxValue)},
                {PMID.JogRate, new MinMaxPair(PluginConstants.DefaultPercentMinValue, PluginConstants.DefaultPercentMaxValue)}
            };

            //Initializes _controls with default values.
            _controls.TryAdd(PendantControl.Axis0, 0);
            _controls.TryAdd(PendantControl.Axis1, 0);
            _controls.TryAdd(PendantControl.Axis2, 0);
            _controls.TryAdd(PendantControl.Axis3, 0);
            _controls.TryAdd(PendantControl.Axis4, 0);
            _controls.TryAdd(PendantControl.Axis5, 0);
            _controls.TryAdd(PendantControl.Axis6, 0);
            _controls.TryAdd(PendantControl.Axis7, 0);
            _controls.TryAdd(PendantControl.Axis8, 0);
            _controls.TryAdd(PendantControl.Axis9, 0);
            _controls.TryAdd(PendantControl.Axis10, 0);
            _controls.TryAdd(PendantControl.Axis11, 0);
            _controls.TryAdd(PendantControl.Axis12, 0);
            _controls.TryAdd(PendantControl.Axis13, 0);
            _controls.TryAdd(PendantControl.Axis14, 0);
            _controls.TryAdd(PendantControl.Axis15, 0);
            _controls.TryAdd(PendantControl.Axis16, 0);
            _controls.TryAdd(PendantControl.Axis17, 0);
            _controls.TryAdd(PendantControl.Axis18, 0);
            _controls.TryAdd(PendantControl.Axis19, 0);

            _controls.TryAdd(PendantControl.Button0, 0);
            _controls.TryAdd(PendantControl.Button1, 0);
            _controls.TryAdd(PendantControl.Button2, 0);
            _controls.TryAdd(PendantControl.Button3, 0);
            _controls.TryAdd(PendantControl.Button4, 0);
            _controls.TryAdd(PendantControl.Button5, 0);
            _controls.TryAdd(PendantControl.Button6, 0);
            _controls.TryAdd(PendantControl.Button7, 0);
            _controls.TryAdd(PendantControl.Button8, 0);
            _controls.TryAdd(PendantControl.Button9, 0);
            _controls.TryAdd(PendantControl.Button10, 0);
            _controls.TryAdd(PendantControl.Button11, 0);
            _controls.TryAdd(PendantControl.Button12, 0);
            _controls.TryAdd(PendantControl.Button13, 0);
            _controls.TryAdd(PendantControl.Button14, 0);
            _controls.TryAdd(PendantControl.Button15, 0);
            _controls.TryAdd(PendantControl.Button16, 0);
            _controls.TryAdd(PendantControl.Button17, 0);
            _controls.TryAdd(PendantControl.Button18, 0);
            _controls.TryAdd(PendantControl.Button19, 0);

            // Must run after _defaultAxisFunctionValues and _relatedFunctions are created, because
            // the registered actions read both.
            FillRelatedFunctions();
        }

        /// <summary>
        /// An ID outside the seeded set gives 0, the default of TryGetValue's out value, not an
        /// error.
        /// </summary>
        public float GetPendantControlValue(PendantControl id)
        {
            float controlValue;
            _controls.TryGetValue(id, out controlValue);

            return controlValue;
        }

        /// <summary>
        /// Returns false for an ID outside the seeded set and leaves the dictionary unchanged. The
        /// ContainsKey check and the write are two separate steps.
        /// </summary>
        public bool SetPendantControlValue(PendantControl id, float controlValue)
        {
            if (!_controls.ContainsKey(id))
                return false;

            _controls[id] = controlValue;
            return true;
        }

        /// <summary>
        /// Any value above zero counts as pressed, so 0.5 gives true. An unknown ID reads as 0 and
        /// gives false.
        /// </summary>
        public bool IsButtonPressed(PendantControl id)
        {
            var controlValue = GetPendantControlValue(id);
            return controlValue > 0;
        }

        /// <summary>
        /// Gives 0 for an ID the host has not sent yet, or for any ID after
        /// ClearSubscribedControls.
        /// </summary>
        public double GetHostControlValue(CompositeID source)
        {
            double controlValue;
            _hostControlValues.TryGetValue(source, out controlValue);

            return controlValue;
        }

        /// <summary>
        /// Writes the same store as host updates but skips _relatedFunctions. Changing a limit ID
        /// here does not refresh the matching bounds.
        /// </summary>
        public void OverrideHostControlValue(CompositeID id, double controlValue)
        {
            _hostControlValues.AddOrUpdate(id, controlValue, (key, value) => controlValue);
        }

        /// <summary>
        /// Gives null for an ID that has no stored string.
        /// </summary>
        public string GetHostStringValue(CompositeID source)
        {
            string controlValue;
            _hostStringValues.TryGetValue(source, out controlValue);

            return controlValue;
        }

        /// <summary>
        /// Either array in the package may be null. Only the non-null parts are applied, so a
        /// package with only strings leaves numeric values untouched.
        /// </summary>
        public void UpdateSubscribedControls(ControlStatePackage states)
        {
            if (states.ControlsData != null)
                UpdateHostControls(states.ControlsData);

            if (states.StringsData != null)
                UpdateHostStringControls(states.StringsData);
        }

        private void UpdateHostControls(IEnumerable<ControlState> states)
        {
            foreach (var control in states)
            {
                // The value is stored before the related action runs. That action reads the limits
                // back through GetHostControlValue, so it must see the new value.
                _hostControlValues.AddOrUpdate(control.ID, control.Value, (key, oldValue) => control.Value);

                Action relatedFunction;
                // Example: FrMaxId arrives with 150. The value is stored, then the action reads
                // FrMinId and FrMaxId and puts them into the FrCurPercent pair. If FrMinId was
                // never sent, the minimum reads as 0.
                if (_relatedFunctions.TryGetValue(control.ID, out relatedFunction))
                {
                    relatedFunction.Invoke();
                }
            }
        }

        /// <summary>
        /// String updates only store values. No related actions run for them.
        /// </summary>
        private void UpdateHostStringControls(StringControlState[] states)
        {
            var l = states.Length;
            for (int i = 0; i < l; i++)
            {
                _hostStringValues.AddOrUpdate(states[i].ID, states[i].Value, (key, oldValue) => states[i].Value);
            }
        }

        /// <summary>
        /// Clears only host-sent values. Pendant readings and the default bounds stay as they are.
        /// </summary>
        public void ClearSubscribedControls()
        {
            _hostControlValues.Clear();
            _hostStringValues.Clear();
        }

        /// <summary>
        /// Returns without doing anything when valueToUpdate has no default pair. The two limit IDs
        /// are read from the host values stored so far.
        /// </summary>
        private void UpdateDefaultAxisValues(CompositeID valueToUpdate, CompositeID minLimit, CompositeID maxLimit)
        {
            MinMaxPair newMinMaxValues;

            if (!_defaultAxisFunctionValues.TryGetValue(valueToUpdate, out newMinMaxValues)) return;

            newMinMaxValues.MinValue = GetHostControlValue(minLimit);
            newMinMaxValues.MaxValue = GetHostControlValue(maxLimit);

        }

        /// <summary>
        /// Both limit IDs of a function map to the same action, so the bounds follow whichever
        /// limit changes. Calling this twice would throw, because Dictionary.Add rejects duplicate
        /// keys.
        /// </summary>
        private void FillRelatedFunctions()
        {
            _relatedFunctions.Add(PMID.FrMaxId, () => UpdateDefaultAxisValues(PMID.FrCurPercent, PMID.FrMinId, PMID.FrMaxId));
            _relatedFunctions.Add(PMID.FrMinId, () => UpdateDefaultAxisValues(PMID.FrCurPercent, PMID.FrMinId, PMID.FrMaxId));
            _relatedFunctions.Add(PMID.RrMinId, () => UpdateDefaultAxisValues(PMID.RrCurPercent, PMID.RrMinId, PMID.RrMaxId));
            _relatedFunctions.Add(PMID.RrMaxId, () => UpdateDefaultAxisValues(PMID.RrCurPercent, PMID.RrMinId, PMID.RrMaxId));
            _relatedFunctions.Add(PMID.SpLowId, () => UpdateDefaultAxisValues(PMID.SpCurPercent, PMID.SpLowId, PMID.SpHighId));
            _relatedFunctions.Add(PMID.SpHighId, () => UpdateDefaultAxisValues(PMID.SpCurPercent, PMID.SpLowId, PMID.SpHighId));
            _relatedFunctions.Add(PMID.CurrentJogModeId, () => OnControlUpdated(PMID.CurrentJogModeId));
        }

        /// <summary>
        /// IDs with a stored default pair return that pair. Other IDs get a new pair filled in by
        /// their control type.
        /// </summary>
        public MinMaxPair GetDefaultFunctionMinMaxValues(CompositeID functionId)
        {
            MinMaxPair pair;

            if (_defaultAxisFunctionValues.TryGetValue(functionId, out pair))
            {
                return pair;
            }

            pair = new MinMaxPair();

            // Buttons get 0 to 3, LEDs get 0 to 1, and string values get NaN for both bounds. Any
            // other control type gets the pair exactly as its parameterless constructor made it.
            switch (functionId.ControlType)
            {
                case Shared.Enumerations.PMControlType.Button:
                    pair.MinValue = 0;
                    pair.MaxValue = 3;
                    break;

                case Shared.Enumerations.PMControlType.LED:
                    pair.MinValue = 0;
                    pair.MaxValue = 1;
                    break;

                case Shared.Enumerations.PMControlType.StrVal:
                    pair.MinValue = Double.NaN;
                    pair.MaxValue = Double.NaN;
                    break;
            }

            return pair;
        }
    }
}
