namespace Ui.Helpers
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Threading;

    using Microsoft.Win32;

    using Shared.Core;

    public static class UtilityMethods
    {
        /// <summary>
        /// Built once when the class is initialized, so hex conversion never formats numbers per
        /// byte.
        /// </summary>
        private static readonly uint[] Lookup = CreateLookup();

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetValidatedIpString(string ipString, string defaultIP)
        {
            string retValue;

            if (IPAddress.TryParse(ipString, out _))
            {
                retValue = ipString;
            }
            else
            {
                retValue = defaultIP;
            }

            return retValue;
        }

        /// <summary>
        /// Start list of methods in a queue on a background thread
        /// </summary>
        /// <param name="methods"> the methods to run on a background thread </param>
        /// <param name="lockObject">optional object to use for locking between the operations. If not passed, no locking will occur </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartTasksInQueue(Action[] methods, object lockObject = null)
        {
            if (methods == null)
            {
                return;
            }

            // LongRunning asks the scheduler for a dedicated thread, because the queued actions
            // may block for a long time. The call returns at once without waiting for the actions.
            Task.Factory.StartNew(
                () =>
                {
                    var lockTaken = false;

                    Action[] safeMethods;
                    try
                    {
                        if (lockObject != null)
                        {
                            // The lock is held for the whole sequence, so two queues sharing one
                            // lock object never interleave their actions. The lockTaken flag makes
                            // the finally block release the lock only when it was actually
                            // acquired.
                            Monitor.Enter(lockObject, ref lockTaken);
                            safeMethods = methods;
                        }
                        else
                        {
                            safeMethods = methods;
                        }

                        for (var index = 0; index < safeMethods.Length; index++)
                        {
                            // Actions run strictly in array order. An exception stops the
                            // remaining actions, and the lock is still released by the finally
                            // block.
                            safeMethods[index]();
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }
                },
                TaskCreationOptions.LongRunning);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunInDispatcherThread(Action method)
        {
            // Without a running WPF application the action is silently skipped.
            if (Application.Current != null)
            {
                var dispatch = Application.Current.Dispatcher;
                // When already on the UI thread, the action is called directly, because a
                // synchronous Invoke from that thread is not needed. Otherwise the caller blocks
                // until the UI thread has run it.
                if (dispatch.CheckAccess())
                {
                    method();
                }
                else
                {
                    dispatch.Invoke(method, DispatcherPriority.Normal, new object[0]);
                }
            }
        }

        /// <summary>
        /// This function returns whether a md5 hash is zero.
        /// </summary>
        /// <param name="hash"> The hash to verify. </param>
        /// <returns> Whether the hash is zero. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsZeroMD5Hash(byte[] hash)
        {
            // Only a 16-byte buffer, the MD5 length, can count as zero. Null or other lengths
            // return false rather than throwing.
            if (hash == null || hash.Length != 16)
            {
                return false;
            }

            return hash.All(bt => bt == 0);
        }

        /// <summary>
        /// Creates the lookup table holding the two hexadecimal characters of every byte value
        /// </summary>
        /// <returns> The Lookup table </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static uint[] CreateLookup()
        {
            var result = new uint[256];
            for (var i = 0; i < 256; i++)
            {
                var s = i.ToString("X2");
                {
                    // Packs the two hex digits of one byte into one uint: the high digit in the
                    // low 16 bits and the low digit in the high 16 bits. For 0xAB, "AB" gives 'A'
                    // (0x41) + ('B' << 16), so one array read yields both characters.
                    result[i] = s[0] + ((uint)s[1] << 16);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts a byte array to a hexadecimal string. The string is of size bytes*2
        /// </summary>
        /// <param name="bytes"> A byte array </param>
        /// <returns> An hexadecimal string of size 2*bytes </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ByteArrayToHex(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            var lookup = Lookup;
            var result = new char[bytes.Length * 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                var val = lookup[bytes[i]];
                // The cast to char keeps only the low 16 bits, which hold the first hex digit; the
                // shift on the next line brings the second digit down.
                result[2 * i] = (char)val;
                result[(2 * i) + 1] = (char)(val >> 16);
            }

            return new string(result);
        }

        /// <summary>
        /// Converts an hexadecimal string into an array of bytes. The string must have an even size or an exception will be thrown
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] StringToByteArray(string hex)
        {
            // An odd length is rejected before any conversion, so every byte always has both its
            // nibbles. A null string throws on this line.
            if (hex.Length % 2 == 1)
            {
                throw new Exception("The binary key cannot have an odd number of digits");
            }

            // The output holds half as many bytes as there are characters, so "ABCD" gives two
            // bytes.
            var arr = new byte[hex.Length >> 1];

            for (var i = 0; i < (hex.Length >> 1); ++i)
            {
                // Each output byte comes from two characters, the high nibble first: "1F" gives (1
                // << 4) + 15 = 31.
                arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + GetHexVal(hex[(i << 1) + 1]));
            }

            return arr;
        }

        /// <summary>
        /// Simple retrieval of byte values from a hex character
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetHexVal(char hex)
        {
            var val = hex;

            // Digits '0'-'9' (codes below 58) subtract 48, and anything else subtracts 55, which
            // maps 'A'-'F' to 10-15. Lower-case letters and other characters are not checked and
            // give values outside 0-15.
            return val - (val < 58 ? 48 : 55);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBindingUpdating(System.Windows.Data.BindingExpression binding)
        {
            if (binding.Status.Equals(BindingStatus.AsyncRequestPending))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the Directory path where the Mach3 interface is located
        /// </summary>
        /// <returns> The directory path to Mach3.exe or null if unable to locate the interface </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMach3DirectiryPath()
        {
            string mach3Directory;
            var is64Bit = Environment.Is64BitOperatingSystem;
            try
            {
                RegistryKey series4Registry;
                // On a 64-bit OS the key sits under WOW6432Node, the 32-bit registry view.
                if (is64Bit)
                {
                    series4Registry =
                        Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\ArtSoft\Mach4\Mach4Install_R3_0");
                }
                else
                {
                    series4Registry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ArtSoft\Mach4\Mach4Install_R3_0");
                }

                if (series4Registry == null)
                {
                    Logger.LogMessage("UtilityMethods.GetMach3DirectiryPath", Logger.Level.Debug, string.Empty);
                    return null;
                }

                // A present key without INSTALLDIR returns an empty string, not null. Callers must
                // check for both, as IsMach3FoundInSystem does.
                mach3Directory = (string)series4Registry.GetValue("INSTALLDIR", string.Empty);

                return mach3Directory;
            }
            catch (Exception exe)
            {
                Logger.Log(exe, Logger.Level.Error, string.Empty);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMach3FoundInSystem()
        {
            string path;
            path = UtilityMethods.GetMach3DirectiryPath();

            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            // The registry value alone is not trusted; the directory must also exist on disk.
            return Directory.Exists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNewContourStartLine(string gCodeLine)
        {
            // Matches only lines that begin with lower-case "g0". "G0" and lines with leading
            // spaces do not match, and "g01" does match.
            return Regex.IsMatch(gCodeLine, @"^(g0)", RegexOptions.Compiled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetHash(byte[] file)
        {
            if (file == null)
            {
                return null;
            }

            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(file);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetHash(byte[] file, int offset)
        {
            if (file == null)
            {
                return null;
            }

            using (MD5 md5 = MD5.Create())
            {
                // Hashes from offset to the end of the array. An offset larger than the length
                // makes the count negative, and ComputeHash throws.
                return md5.ComputeHash(file, offset, file.Length - offset);
            }
        }

        /// <summary>
        ///     This function reads a resource text file and returns it's readable text.
        /// </summary>
        /// <param name="filename">The name of the file to read e.g. Readme.txt </param>
        /// <returns> The text extracted from the file </returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetResourceTextFile(string filename)
        {
            string result;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filename))
            using (var sr = new StreamReader(stream))
            {
                result = sr.ReadToEnd();
            }

            return result;
        }

        /// <summary>
        /// This function writes bytes out to a file. This function is used to create resource files.
        /// </summary>
        /// <param name="resourceName">The name of the resource to extract the text from.</param>
        /// <param name="fileName">The name of the file to create.</param>
        /// <returns>Whether the function succeeded</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteResourceToFile(string resourceName, string fileName)
        {
            var succeeded = false;

            try
            {
                using (var resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                using (var file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    if (resource != null)
                    {
                        resource.CopyTo(file);
                        succeeded = true;
                    }
                    else
                    {
                        succeeded = false;
                    }
                }
            }
            catch (Exception)
            {
                // Any IO or access failure is reported only as false.
                succeeded = false;
            }

            return succeeded;
        }

        /// <summary>
        /// Parse a string and remove / replace illegal characters.
        /// </summary>
        /// <param name="source">     The string to sanitize.</param>
        /// <returns>The string will all illegal characters removed or replaced</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SanitizeXmlString(string source)
        {
            // Avoid null string referenced errors
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var buffer = new StringBuilder(source.Length);

            // The string is walked one UTF-16 char at a time, so no value exceeds 0xFFFF and the
            // supplementary range below never matches. Surrogate chars from 0xD800 to 0xDFFF fail
            // the test and are dropped, which removes any character outside the BMP.
            foreach (var ch in source)
            {
                // Avoid illegal characters and illegal string constructs.
                if (IsLegalXmlChar(ch))
                {
                    buffer.Append(ch);
                }
            }

            return buffer.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsLegalXmlChar(int a)
        {
            return a == 0x9 
                || a == 0xA
                || a == 0xD
                || a >= 0x20 && a <= 0xD7FF
                || a >= 0xE000 && a <= 0xFFFD
                || a >= 0x10000 && a <= 0x10FFFF;
        }

        /// <summary>
        /// Calculates a hash value based on a string. The string will be converted to a byte array.<br/>
        /// The returned hash is a string of hexadecimal characters.
        /// </summary>
        /// <param name="text">The text to create a hash out of.</param>
        /// <returns>a hex string </returns>       
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetStringMd5Hash(string text)
        {
            // Null and empty text both return an empty string instead of the hash of zero bytes.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var md5 = MD5.Create();
            var inputBytes = Encoding.UTF8.GetBytes(text);
            var hash = md5.ComputeHash(inputBytes);
            // BitConverter gives upper-case pairs separated by dashes, such as "0A-1B". Removing
            // the dashes leaves 32 hex characters, the same format as ByteArrayToHex.
            var hexString = BitConverter.ToString(hash);
            var noDashString = hexString.Replace("-", string.Empty);
            return noDashString;
        }

        /// <summary>
        /// The default config filter used by all platform file filters
        /// </summary>
        /// <returns> a filter string for configs </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DefaultConfigFilterString()
        {
            // A missing resource turns into null, and the StringBuilder then starts empty. The
            // result is still "|" joined with the other part. The name pairs are joined with "|",
            // the separator for file-dialog filters.
            var buffer = new StringBuilder(Application.Current.TryFindResource("ConfigFilter") as string);
            buffer.Append("|");
            buffer.Append(Application.Current.TryFindResource("AllFileFilter") as string);
            return buffer.ToString();
        }
    }
}
