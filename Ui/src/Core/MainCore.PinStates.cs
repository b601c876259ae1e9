/*
 * Merges incoming pin snapshots into the shared _Controls.PinState and starts background threads
 * that send or load G-code. UpdatePinStates updates existing entries in place when list sizes
 * match. It replaces a whole list when its size differs or, for motors, when an axis mapping
 * changes. Replaced lists are recorded as flags in the _PinState field, reported in a single
 * change event, and then cleared. The two file methods start a thread and return at once.
 */
using System.Threading;
using Ui.Models;
using Ui.Persistence;
using Ui.Enumerations;
using Ui.Network;
using Shared.Models;

namespace Ui.Core
{
    public partial class MainCore
    {
        public void UpdatePinStates(PinStates states)
        {
            if (states != null)
            {
                // A size mismatch skips per-entry matching and marks the list for full replacement
                // further down.
                if (states.InputPins.Count != _Controls.PinState.InputPins.Count)
                {
                    _PinState |= PinStateUpdated.InputPins;
                }
                else
                {
                    // Each existing pin is offered the incoming signals in order and stops at the
                    // first one PassValues accepts. No flag is set on this path, so the list
                    // itself is kept.
                    foreach (var inputSignal in _Controls.PinState.InputPins)
                    foreach (var signal in states.InputPins)
                        if (inputSignal.PassValues(signal))
                            break;
                }
                if (states.OutputPins.Count != _Controls.PinState.OutputPins.Count)
                {
                    _PinState |= PinStateUpdated.OutputPins;
                }
                else
                {
                    foreach (var outputSignal in _Controls.PinState.OutputPins)
                    foreach (var signal in states.OutputPins)
                        if (outputSignal.PassValues(signal))
                            break;
                }
                if (states.MotorPins.Count != _Controls.PinState.MotorPins.Count)
                {
                    _PinState |= PinStateUpdated.MotorPins;
                }
                else
                {
                    // Motors are paired by MotorId, so an incoming motor with no matching id
                    // changes nothing.
                    foreach (var motorSignal in states.MotorPins)
                    foreach (var signal in _Controls.PinState.MotorPins)
                    {
                        if (!signal.MotorId.Equals(motorSignal.MotorId))
                            continue;

                        // These four flags are copied before the axis check, so they are written
                        // even when the list is then replaced.
                        signal.HomeIsActive = motorSignal.HomeIsActive;
                        signal.LimitLowIsActive = motorSignal.LimitLowIsActive;
                        signal.LimitHighIsActive = motorSignal.LimitHighIsActive;
                        signal.LimitMiddleIsActive = motorSignal.LimitMiddleIsActive;

                        // A changed axis mapping is treated as a structural change that replaces
                        // the whole motor list. The break ends only the search for this motor; the
                        // remaining incoming motors are still matched.
                        if (signal.MappedAxisID != motorSignal.MappedAxisID)
                        {
                            _PinState |= PinStateUpdated.MotorPins;
                            break;
                        }

                        signal.MappedAxisID = motorSignal.MappedAxisID;
                        signal.StepIsActive = motorSignal.StepIsActive;
                        signal.DirIsActive = motorSignal.DirIsActive;
                        signal.EnableIsActive = motorSignal.EnableIsActive;
                        break;
                    }
                }
                // Flags from all three lists are collected first, so one call raises at most one
                // event that names every replaced list.
                if (_PinState != PinStateUpdated.None)
                {
                    if (_PinState.HasFlag(PinStateUpdated.InputPins))
                    {
                        _Controls.PinState.InputPins.Clear();
                        // The incoming signal objects themselves become the new entries.
                        foreach (var inputSignal in states.InputPins) _Controls.PinState.InputPins.Add(inputSignal);
                    }

                    if (_PinState.HasFlag(PinStateUpdated.OutputPins))
                    {
                        _Controls.PinState.OutputPins.Clear();
                        foreach (var outputSignal in states.OutputPins) _Controls.PinState.OutputPins.Add(outputSignal);
                    }

                    if (_PinState.HasFlag(PinStateUpdated.MotorPins))
                    {
                        _Controls.PinState.MotorPins.Clear();
                        foreach (var motorSignal in states.MotorPins) _Controls.PinState.MotorPins.Add(motorSignal);
                    }

                    // tell Xamls (widgets)
                    RaisePinStateChanged(_PinState);
                    // Cleared so the next update reports only its own changes.
                    _PinState = PinStateUpdated.None;
                }
            }
        }

        // used to transmit the Gcode to azd
        public void SendGCodeToServer()
        {
            var file = _Controls.CurrentFile;
            if (file != null)
            {
                // The thread uses the file reference read above, so a later change to CurrentFile
                // does not alter this send.
                new Thread(() =>
                {
                    // send the file here
                    new TCPClient().SendBigGCodeToServer(SrvIP, FileGCodeOutPort, file);
                }).Start();
            }
        }

        // used to load the gcode file
        public void LoadFileAndDrawVisual(string fileName, bool ignoreCache)
        {
            if (fileName != null)
            {
                // A null name is ignored; loading runs in the background and returns at once.
                // Reopening without the cache presses the controller's button for it before the
                // file is announced again.
                new Thread(() =>
                {
                    // The button press is sent before reading starts, so the controller gets it
                    // ahead of the file.
                    if (ignoreCache)
                        NotifyServer(new ControlAction(PMID.BtnReopenWithoutCache, 1d));
                    FileOperations.Instance.ReadFile(fileName, false);
                }).Start();
            }
        }
    }
}
