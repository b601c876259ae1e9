using System.Runtime.InteropServices;

namespace Common.Helpers.Methods.OsInterop
{
    /// <summary>
    /// Window information as returned by the user32 GetWindowInfo function.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowInfo
    {
        /// <summary>
        /// Size of the structure in bytes.
        /// </summary>
        public uint cbSize;

        /// <summary>
        /// Window rectangle in screen pixels.
        /// </summary>
        public RECT rcWindow;

        /// <summary>
        /// Client rectangle in screen pixels.
        /// </summary>
        public RECT rcClient;

        /// <summary>
        /// Window styles.
        /// </summary>
        public uint dwStyle;

        /// <summary>
        /// Extended window styles.
        /// </summary>
        public uint dwExStyle;

        /// <summary>
        /// Window status.
        /// </summary>
        public uint dwWindowStatus;

        /// <summary>
        /// Width of the window border in pixels.
        /// </summary>
        public uint cxWindowBorders;

        /// <summary>
        /// Height of the window border in pixels.
        /// </summary>
        public uint cyWindowBorders;

        /// <summary>
        /// Window class atom.
        /// </summary>
        public ushort atomWindowType;

        /// <summary>
        /// Windows version of the application that created the window.
        /// </summary>
        public ushort wCreatorVersion;
    }

    /// <summary>
    /// A rectangle in pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// Left edge.
        /// </summary>
        public int Left;

        /// <summary>
        /// Top edge.
        /// </summary>
        public int Top;

        /// <summary>
        /// Right edge.
        /// </summary>
        public int Right;

        /// <summary>
        /// Bottom edge.
        /// </summary>
        public int Bottom;

        /// <summary>
        /// Gets the width.
        /// </summary>
        public int Width => Right - Left;

        /// <summary>
        /// Gets the height.
        /// </summary>
        public int Height => Bottom - Top;
    }

    /// <summary>
    /// user32 functions.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetWindowInfo(System.IntPtr hwnd, ref WindowInfo pwi);
    }
}
