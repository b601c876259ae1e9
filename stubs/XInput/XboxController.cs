// Stand-in for the gamepad access of the system xinput DLL (Windows only), not served as a package:
// it calls the DLL where it is there; without it no gamepad is connected.
using System;
using System.Runtime.InteropServices;

namespace Plugins.Pendant.XInputModule {
    /// <summary>
    /// One gamepad slot of the xinput DLL.
    /// </summary>
    public class XboxController {
        private const string XInputDll = "xinput9_1_0.dll";
        private const int ErrorSuccess = 0;

        private readonly UserIndex _userIndex;

        public XboxController(UserIndex userIndex) {
            _userIndex = userIndex;
        }

        /// <summary>
        /// False when no gamepad is in the slot or the xinput DLL is missing.
        /// </summary>
        public bool IsConnected {
            get {
                var state = new XInputState();
                return Call(() => XInputGetState((int)_userIndex, ref state)) == ErrorSuccess;
            }
        }

        public XInputState GetState() {
            var state = new XInputState();
            Call(() => XInputGetState((int)_userIndex, ref state));
            return state;
        }

        public XInputCapabilities GetCapabilities() {
            var capabilities = new XInputCapabilities();
            Call(() => XInputGetCapabilities((int)_userIndex, 0, ref capabilities));
            return capabilities;
        }

        public void Vibrate(XInputVibration vibration) {
            Call(() => XInputSetState((int)_userIndex, ref vibration));
        }

        private static int Call(Func<int> function) {
            try {
                return function();
            }
            catch (DllNotFoundException) {
                return -1;
            }
            catch (EntryPointNotFoundException) {
                return -1;
            }
        }

        [DllImport(XInputDll)]
        private static extern int XInputGetState(int userIndex, ref XInputState state);

        [DllImport(XInputDll)]
        private static extern int XInputGetCapabilities(int userIndex, int flags, ref XInputCapabilities capabilities);

        [DllImport(XInputDll)]
        private static extern int XInputSetState(int userIndex, ref XInputVibration vibration);
    }
}
