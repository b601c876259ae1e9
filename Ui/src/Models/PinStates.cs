/*
 * Groups motor, input-signal and output-signal states as three lists behind getter-only
 * properties; the list references are fixed at construction, though their contents stay changeable
 * through the getters.
 */
using System.Collections.Generic;
using System.Windows;

namespace Ui.Models
{
    public class PinStates
    {
        private readonly List<MotorState>  _motorPinsList;
        private readonly List<InputSignalState> _inputPinsList;
        private readonly List<OutputSignalState> _outputPinsList;

        public List<MotorState>  MotorPins
        {
            get { return _motorPinsList; }
        }

        public List<InputSignalState> InputPins
        {
            get { return _inputPinsList; }
        }

        public List<OutputSignalState> OutputPins
        {
            get { return _outputPinsList; }
        }

        /// <summary>
        /// Empty lists keep all three properties non-null with this overload.
        /// </summary>
        public PinStates()
        {
            _inputPinsList = new List<InputSignalState>();
            _outputPinsList = new List<OutputSignalState>();
            _motorPinsList = new List<MotorState>();
        }

        /// <summary>
        /// Stores the caller's lists as given rather than copies, so later changes on either side
        /// are shared; null arguments stay null.
        /// </summary>
        public PinStates(List<InputSignalState> inputPins, List<OutputSignalState> outputPins,
                         List<MotorState>  motorPins)
        {
            _inputPinsList = inputPins;
            _outputPinsList = outputPins;
            _motorPinsList = motorPins;
        }
    }
}
