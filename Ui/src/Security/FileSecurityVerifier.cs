/*
 * Asks the Windows WinVerifyTrust API whether a file passes Authenticode verification, marshalling
 * an action GUID and a trust-data structure into unmanaged buffers for the call and reducing the
 * returned status to a bool.
 */
using System;
using System.Runtime.InteropServices;
using ALRIDEX.WinTrust;

namespace Ui.Security
{
    /// <summary>
    /// Verifies the Authenticode trust of a local file.
    /// </summary>
    internal static class FileSecurityVerifier
    {
        /// <summary>
        /// Parsed with new Guid on every call, so it must be text Guid accepts, or verification
        /// throws FormatException instead of returning false.
        /// </summary>
        private const string GenericVerifyActionId = "UNREADABLE_ACTION_GUID";

        [DllImport("Wintrust.dll", EntryPoint = "WinVerifyTrust")]
        private static extern uint WinVerifyTrust(IntPtr hwnd, IntPtr actionId, IntPtr trustData);

        private static uint WinVerifyTrust(string fileName)
        {
            Guid actionId = new Guid(GenericVerifyActionId);
            uint result = 0u;

            // The three using blocks keep the file info and both buffers alive until the native
            // call returns, then dispose them in reverse order.
            using (WinTrustFileInfo fileInfo = new WinTrustFileInfo(fileName, Guid.Empty))
            using (UnmanagedPointer guidPointer = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
            using (UnmanagedPointer trustDataPointer = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))), AllocMethod.HGlobal))
            {
                WinTrustData trustData = new WinTrustData(fileInfo);

                IntPtr guidPtr = guidPointer;
                IntPtr dataPtr = trustDataPointer;
                Marshal.StructureToPtr(actionId, guidPtr, true);
                Marshal.StructureToPtr(trustData, dataPtr, true);
                result = WinVerifyTrust(IntPtr.Zero, guidPtr, dataPtr);
            }

            return result;
        }

        /// <summary>
        /// Verifies the trust of a file using Authenticode.
        /// </summary>
        /// <param name="fileName">Initialized full path file name.</param>
        /// <returns>True is file is verified, otherwise false.</returns>
        public static bool IsTrusted(string fileName)
        {
            // Only a zero status counts as trusted; any other returned code yields false.
            return WinVerifyTrust(fileName) == 0u;
        }
    }
}
