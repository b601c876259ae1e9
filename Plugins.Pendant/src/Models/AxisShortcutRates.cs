/*
 * Holds, for one pendant control and one action id, a list of axis value change rates that can be
 * deep copied; it never builds a ControlAction itself. New instances start with a fresh list
 * filled from the default rates, which a constructor may replace. Clones copy each rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Cloneable;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Constants;
using Shared.Models;

namespace Plugins.Pendant.Models {
    [Serializable]
    public sealed class AxisShortcutRates : PendantFunction, IDeepCloneable<AxisShortcutRates> {
        public override PendantControl Control { get; set; }

        /// <summary>
        /// Always throws, so callers read ValueChangeRates rather than asking this function for an
        /// action.
        /// </summary>
        public override ControlAction CreateAction(float value) {
            throw new NotSupportedException("Axis shortcut rates do not create actions directly.");
        }

        public CompositeID Func { get; set; }

        public List<AxisValueChangeRate> ValueChangeRates { get; set; }

        public AxisShortcutRates() {
            ValueChangeRates = new List<AxisValueChangeRate>(PluginConstants.DefaultChangeRates);
        }

        public AxisShortcutRates(CompositeID func, PendantControl control) : this() {
            Func = func;
            Control = control;
        }

        /// <summary>
        /// The caller's list is kept as given, replacing the default list built by this(), so later
        /// edits to it show here, and null leaves ValueChangeRates null.
        /// </summary>
        public AxisShortcutRates(CompositeID func, PendantControl control, List<AxisValueChangeRate> changeRates) : this() {
            Func = func;
            Control = control;
            ValueChangeRates = changeRates;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        private AxisShortcutRates(AxisShortcutRates other) {
            Func = other.Func;
            Control = other.Control;
            // The list and its AxisValueChangeRate items are new, so editing a rate on the copy
            // leaves the source unchanged.
            ValueChangeRates = other.ValueChangeRates == null ? null : new List<AxisValueChangeRate>(other.ValueChangeRates.Select(x => x.DeepClone()));
        }

        public AxisShortcutRates DeepClone() {
            return new AxisShortcutRates(this);
        }
    }
}
