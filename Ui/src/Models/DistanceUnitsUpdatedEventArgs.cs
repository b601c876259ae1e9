/*
 * Event data for a distance-units change: the units before and after the change, plus a set of
 * control IDs tied to it. The constructor stores all three values, and the read-only properties
 * return them unchanged.
 */
using System;
using System.Collections.Generic;
using Shared.Models;

namespace Ui.Models
{
    public class DistanceUnitsUpdatedEventArgs : EventArgs
    {
        readonly Common.Collections.DistanceUnits _prevDistanceUnits;
        readonly Common.Collections.DistanceUnits _newDistanceUnits;
        readonly HashSet<CompositeID> _controls;

        public Common.Collections.DistanceUnits DistanceUnitsPrev => _prevDistanceUnits;
        public Common.Collections.DistanceUnits DistanceUnitsNext => _newDistanceUnits;
        public HashSet<CompositeID> Controls => _controls;

        public DistanceUnitsUpdatedEventArgs(Common.Collections.DistanceUnits distanceUnitsPrev, Common.Collections.DistanceUnits distanceUnitsNext,
                                            HashSet<CompositeID> controls)
        {
            _prevDistanceUnits = distanceUnitsPrev;
            _newDistanceUnits = distanceUnitsNext;
            // A null set becomes an empty one, so handlers can always iterate Controls. A non-null
            // set is stored by reference, so later changes the caller makes to it show up here.
            _controls = controls ?? new HashSet<CompositeID>();
        }
    }
}
