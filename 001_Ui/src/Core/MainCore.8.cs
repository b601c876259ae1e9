using System.Threading;
using Ui.Models;
using Ui.Persistence;
using Ui.Enumerations;

namespace Ui.Core
{
    public partial class MainCore
    {
        public void UpdatePinStates(PinStates states)
        {
            if (states != null)
            {
                // A count mismatch means the layout changed, so the list is rebuilt below instead
                // of updated in place.
                if (states.InputPins.Count != MachineState.PinState.InputPins.Count)
                {
                    CurrentPinStatesUpdated |= PinStateUpdated.InputPins;
                }
                else
                {
                    // Same count means same layout, so values are copied into the existing objects
                    // to keep bound widgets attached; PassValues returning true ends the search
                    // for that pin.
                    foreach (var inputSignal in MachineState.PinState.InputPins)
                    foreach (var signal in states.InputPins)
                        if (inputSignal.PassValues(signal))
                            break;
                }
                if (states.OutputPins.Count != MachineState.PinState.OutputPins.Count)
                {
                    CurrentPinStatesUpdated |= PinStateUpdated.OutputPins;
                }
                else
                {
                    foreach (var outputSignal in MachineState.PinState.OutputPins)
                    foreach (var signal in states.OutputPins)
                        if (outputSignal.PassValues(signal))
                            break;
                }
                if (states.MotorPins.Count != MachineState.PinState.MotorPins.Count)
                {
                    CurrentPinStatesUpdated |= PinStateUpdated.MotorPins;
                }
                else
                {
                    // Motor pins are matched by MotorId rather than by position, so a reordered
                    // list still lines up; a motor with no matching id is left unchanged.
                    foreach (var motorSignal in states.MotorPins)
                    foreach (var signal in MachineState.PinState.MotorPins)
                    {
                        if (!signal.MotorId.Equals(motorSignal.MotorId))
                            continue;

                        signal.HomeIsActive = motorSignal.HomeIsActive;
                        signal.LimitLowIsActive = motorSignal.LimitLowIsActive;
                        signal.LimitHighIsActive = motorSignal.LimitHighIsActive;
                        signal.LimitMiddleIsActive = motorSignal.LimitMiddleIsActive;

                        // A changed axis mapping is treated like a layout change: the flag is
                        // raised and the rest of this motor's values are left for the rebuild
                        // below.
                        if (signal.MappedAxisID != motorSignal.MappedAxisID)
                        {
                            CurrentPinStatesUpdated |= PinStateUpdated.MotorPins;
                            break;
                        }

                        signal.MappedAxisID = motorSignal.MappedAxisID;
                        signal.StepIsActive = motorSignal.StepIsActive;
                        signal.DirIsActive = motorSignal.DirIsActive;
                        signal.EnableIsActive = motorSignal.EnableIsActive;
                        break;
                    }
                }
                if (CurrentPinStatesUpdated != PinStateUpdated.None)
                {
                    if (CurrentPinStatesUpdated.HasFlag(PinStateUpdated.InputPins))
                    {
                        // Rebuilding adopts the received pin objects themselves, so later in-place
                        // updates write into them.
                        MachineState.PinState.InputPins.Clear();
                        foreach (var inputSignal in states.InputPins) MachineState.PinState.InputPins.Add(inputSignal);
                    }

                    if (CurrentPinStatesUpdated.HasFlag(PinStateUpdated.OutputPins))
                    {
                        MachineState.PinState.OutputPins.Clear();
                        foreach (var outputSignal in states.OutputPins) MachineState.PinState.OutputPins.Add(outputSignal);
                    }

                    if (CurrentPinStatesUpdated.HasFlag(PinStateUpdated.MotorPins))
                    {
                        MachineState.PinState.MotorPins.Clear();
                        foreach (var motorSignal in states.MotorPins) MachineState.PinState.MotorPins.Add(motorSignal);
                    }

                    // tell Xamls (widgets)
                    SignalXamlInit(CurrentPinStatesUpdated);
                    // The flags are cleared only after the widgets are told, so the next update
                    // starts from None.
                    CurrentPinStatesUpdated = PinStateUpdated.None;
                }
            }
        }

        // used to transmit the Gcode to azd
        public void SendGCodeToServer()
        {
            // The file is captured into a local first so the worker thread sends the value seen at
            // call time.
            var file = GCodeFile;
            if (file != null)
            {
                // Sending runs on its own thread so a large program does not block the UI; nothing
                // waits for it to finish.
                new Thread(() =>
                {
                    // send the file here
                    GCodeConnectionHandler.SendBigGCodeToServer(SrvIP, FileGCodeOutPort, file);
                }).Start();
            }
        }

        // used to load the gcode file
        public void LoadFileAndDrawVisual(string fileName, bool ignoreCache)
        {
            if (fileName != null)
            {
                // A null name is ignored; loading runs in the background and returns at once.
                new Thread(() => { FileOperations.Instance.ExecuteFileOperation(fileName, ignoreCache); })
                    .Start();
            }
        }
    }
}
