using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using Ui.Core;
using Ui.Helpers;
using Shared.Models;
using Ui.Models;
using Shared.Core;
using Common.Helpers.Methods;

namespace Ui.Persistence
{
    /// <summary>
    /// Loads NC files into the current file of the controls and
    /// reads license files.
    /// </summary>
    public class FileOperations
    {
        #region Members

        private bool fileLoaded;

        /// <summary>
        /// Gets or sets if a file is loaded or not.
        /// </summary>
        public bool FileLoaded
        {
            get
            {
                return fileLoaded;
            }
            set
            {
                //if the old value does not equal the new value, set the new value.
                if (value != fileLoaded)
                {
                    fileLoaded = value;

                    // Loaded notification carries the bounds state captured by ReadFile. Unloading
                    // resets that state.
                    if (value)
                    {
                        OnFileLoaded(true, fileBoundsChecked);
                    }
                    else
                    {
                        //reset other state members
                        fileBoundsChecked = false;
                    }
                }
            }
        }

        private bool fileBoundsChecked;

        internal event EventHandler<FileEvents.FileLoadedEventArgs> FileLoadedEvent;

        internal event EventHandler<FileEvents.FileLoadingEventArgs> FileLoading;

        /// <summary>
        /// Raised when the next block of the loaded file is to be sent to the controller.
        /// </summary>
        private event EventHandler<FileParameters> GCodeSentBlock;

        internal void AddGCodeBlockHandler(EventHandler<FileParameters> handler)
        {
            GCodeSentBlock += handler;
        }

        internal void RemoveGCodeBlockHandler(EventHandler<FileParameters> handler)
        {
            GCodeSentBlock -= handler;
        }

        private readonly PmControls Pm;
        #endregion Members

        #region Singleton Instance
        /// <summary>
        /// The file operations singleton object.
        /// </summary>

        static readonly Lazy<FileOperations> _lazyFileOperations = new Lazy<FileOperations>(() => new FileOperations());

        public static FileOperations Instance
        {
            get { return _lazyFileOperations.Value; }
        }

        #endregion Singleton Instance

        #region Events

        private void OnFileLoaded(bool loaded, bool boundsChecked)
        {
            FileLoadedEvent?.Invoke(this, new FileEvents.FileLoadedEventArgs(loaded, boundsChecked));
        }

        private void OnFileLoading(FileEvents.FileLoadingEventArgs args)
        {
            FileLoading?.Invoke(this, args);
        }

        /// <summary>
        /// Gets the source name reported when a file is loaded from a stream.
        /// </summary>
        private string StreamFileName
        {
            get { return (string)Application.Current.TryFindResource("StreamFileName"); }
        }

        #endregion Events

        #region File Reading/Writing

        /// <summary>
        /// Object used to serialize File Operations API.
        /// </summary>
        static readonly object fOLock = new object();

        /// <summary>
        /// Clears the information about the currently loaded file.
        /// </summary>
        public void ClearCurrentFileInfo()
        {
            // The shared static lock serializes clearing, loading and license reads.
            lock (fOLock)
            {
                Pm.CurrentFile = new GCodeFile();
                Pm.SetValue(PMID.TotalStringsCountId, 0d);
                Pm.SetStringValue(PMID.FilePathId, null);
                Pm.SetValue(PMID.CurStringNumberId, 0d);
                FileLoaded = false;
            }
        }

        /// <summary>
        /// Reads in an NC file from a stream.
        /// </summary>
        /// <param name="stream">The NC file stream.</param>
        /// <param name="boundsChecked">The bounds check state reported once the file is loaded.</param>
        /// <returns>TRUE if the read was successful</returns>
        private bool ReadFile(Stream stream, bool boundsChecked)
        {
            try
            {
                // Setting this to false at the start clears the bounds state. If an exception
                // occurs, the catch block leaves the file marked as not loaded while
                // Pm.CurrentFile may hold a partial result.
                FileLoaded = false;

                //create a list for the file contents file.
                var FileContentsList = new List<GCodeString>();

                //serialize this section of code to avoid issues
                lock (fOLock)
                {
                    Pm.CurrentFile = new GCodeFile();
                    Encoding encoding = Encoding.Default;

                    //read in our file's contents file.
                    using (Stream contentsFileStream = stream)
                    {
                        Logger.LogMessage("File loading was initiated with memory consumption: " + HelperMethods.BytesToMegabytes(contentsFileStream.Length) + " " + contentsFileStream.Length + " " + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);

                        //the first bytes are read for the preamble detection
                        byte[] fileBytes = contentsFileStream.Length == 0 ? new byte[0] : new byte[4];
                        int bytesRead = 0, offset = 0, bytesToRead = fileBytes.Length;
                        bool preambleChecked = false;

                        // Reads until the 4-byte probe buffer is full, then until the whole file
                        // is in memory. A 0-byte stream gets an empty buffer and skips the loop,
                        // so Encoding.Default stays in effect.
                        while (bytesToRead > 0) // Read may return anything from 0 to numBytesToRead.
                        {
                            bytesRead = contentsFileStream.Read(fileBytes, offset, bytesToRead);

                            if (bytesRead == 0)
                                break;

                            // A read that does not fill the probe buffer only moves the offset on.
                            // The probe buffer is inspected once, as soon as all 4 bytes are in.
                            // If that never happens, preamble detection is skipped and fileBytes
                            // is trimmed to the bytes read.
                            if (preambleChecked || bytesRead < bytesToRead)
                            {
                                offset += bytesRead;
                                bytesToRead -= bytesRead;
                                continue;
                            }

                            Logger.LogMessage("File preamble detection initiated.", Logger.Level.Info);

                            encoding = DetectInputCodepage(fileBytes);

                            Logger.LogMessage("File encoding after preamble detection confirmed to have encoding format: " + encoding, Logger.Level.Info);

                            // The preamble of the returned encoding tells how many leading bytes
                            // to strip. UTF-8 gives 3 bytes and UTF-16 gives 2, so a 100-byte
                            // UTF-8 file with a byte order mark yields a 97-byte buffer.
                            byte[] preamble = encoding.GetPreamble();
                            bool hasPreamble = preamble.Length != 0;
                            Pm.CurrentFile.HasPreamble = hasPreamble;

                            if (hasPreamble)
                            {
                                //skip the preamble bytes and read the remaining data
                                int dataLength = (int)contentsFileStream.Length - preamble.Length;
                                fileBytes = new byte[dataLength];
                                bytesToRead = dataLength;
                                offset = 0;
                                contentsFileStream.Seek(preamble.Length, SeekOrigin.Begin);
                            }
                            else
                            {
                                //resize the buffer to hold the whole file
                                Array.Resize(ref fileBytes, (int)contentsFileStream.Length);
                                bytesToRead = (int)contentsFileStream.Length - offset - bytesRead;
                                offset += bytesRead;
                            }

                            preambleChecked = true;
                        }

                        if (!preambleChecked)
                            Array.Resize(ref fileBytes, offset);

                        Logger.LogMessage("File reading complete. Maximum file size for heuristic encoding detection in megabytes: " + HelperMethods.BytesToMegabytes(Pm.ClientSettings.File.MaxGcodeSizeForHeuristic), Logger.Level.Info);

                        Encoding heuristicEncoding = Encoding.Default;

                        // The heuristic pass runs only when no byte order mark was found and the
                        // file is below the configured size limit. It reads the whole stream a
                        // second time.
                        if (encoding.Equals(Encoding.Default) && contentsFileStream.Length < Pm.ClientSettings.File.MaxGcodeSizeForHeuristic)
                        {
                            Logger.LogMessage("Heuristic encoding detection initiated." + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);

                            contentsFileStream.Seek(0, SeekOrigin.Begin);
                            heuristicEncoding = DetectEncodingHeuristically(contentsFileStream);

                            Logger.LogMessage("File encoding after heuristic detection has confirmed to have encoding format: " + heuristicEncoding + " " + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);
                        }

                        // UTF-8 content, whether found by its byte order mark or by strict
                        // decoding, is stored unchanged. The byte order mark was already stripped.
                        if (encoding is UTF8Encoding || heuristicEncoding is UTF8Encoding)
                        {
                            Logger.LogMessage("File convert bypassed as no encoding conversion was necessary.", Logger.Level.Info);
                            Pm.CurrentFile.FileBytes = fileBytes;
                        }
                        else
                        {
                            //Convert the bytes to UTF8 for consumption by the library, this will ensure proper
                            //string representation
                            Encoding sourceEncoding = encoding.Equals(Encoding.Default) ? heuristicEncoding : encoding;
                            Logger.LogMessage("File conversion with encoding " + sourceEncoding + ", begining " + Encoding.UTF8 + " conversion" + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);
                            Pm.CurrentFile.FileBytes = Encoding.Convert(sourceEncoding, Encoding.UTF8, fileBytes);
                        }
                    }

                    //calculate hash
                    Logger.LogMessage("Computing BLAKE2 hash" + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);
                    // The hash is taken over the converted UTF-8 bytes, so the same text in
                    // different source encodings can give the same hash.
                    Pm.CurrentFile.Hash = UtilityMethods.GetHash(Pm.CurrentFile.FileBytes);
                    Logger.LogMessage("BLAKE2 hash valid." + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);

                    //Read
                    Logger.LogMessage("NC Code loading initiation." + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);
                    using (var Stream = new MemoryStream(Pm.CurrentFile.FileBytes))
                        using (var contentsFileReader = new StreamReader(Stream, Encoding.UTF8))
                        {
                            string contentsFileString;
                            int line = 0;

                            // Line numbers are zero-based. ContourStartLines holds the same
                            // indices as GCodeString.
                            while ((contentsFileString = contentsFileReader.ReadLine()) != null)
                            {
                                FileContentsList.Add(new GCodeString(line, contentsFileString));

                                //add all of the required strings for heuristics
                                if (UtilityMethods.IsNewContourStartLine(contentsFileString))
                                {
                                    //add this line number to the list
                                    Pm.CurrentFile.ContourStartLines.Add(line);
                                }

                                line++;
                            }
                        }

                    //log memory consumption here
                    Logger.LogMessage("File heuristics are detected and stored. " + FileContentsList.Count + " " + HelperMethods.GetMemoryConsumption(), Logger.Level.Info);

                    Pm.CurrentFile.Lines = FileContentsList;

                    Pm.CurrentFile.LinesCount = FileContentsList.Count;

                    Pm.SetValue(PMID.TotalStringsCountId, FileContentsList.Count);

                    // This must be set before FileLoaded becomes true, because the setter raises
                    // FileLoadedEvent with the current fileBoundsChecked value.
                    fileBoundsChecked = boundsChecked;

                    //set the value of this property
                    FileLoaded = true;
                }

                return true;
            }
            catch (Exception Ex)
            {
                FileLoaded = false;

                // Critical exceptions propagate to the caller. All others are logged and reported
                // as a false return.
                if (Logger.IsCritical(Ex)) 
                    throw;

                Logger.Log(Ex, Logger.Level.Error);

                return false;
            }
        }

        /// <summary>
        /// Reads in an NC file from a file path.
        /// </summary>
        /// <param name="fp">NC file path</param>
        /// <param name="boundsChecked">The bounds check state reported once the file is loaded.</param>
        /// <returns>TRUE if the read succeeded.</returns>
        internal bool ReadFile(string fp, bool boundsChecked)
        {
            OnFileLoading(new FileEvents.FileLoadingEventArgs(FileEvents.FileLoadingEventArgs.LoadSource.File, fp));
            // The loading event fires before the file is opened, so it is raised even when the
            // path cannot be opened. An open failure then throws to the caller instead of
            // returning false, because it happens outside ReadFile's try block.
            return ReadFile(new FileStream(fp, FileMode.Open, FileAccess.Read), boundsChecked);
        }

        /// <summary>
        /// Loads an NC file from a stream.
        /// </summary>
        /// <param name="stream">The file stream.</param>
        /// <returns>TRUE if the file was loaded.</returns>
        internal bool LoadFileFromStream(Stream stream)
        {
            var args = new FileEvents.FileLoadingEventArgs(FileEvents.FileLoadingEventArgs.LoadSource.Stream, StreamFileName);
            OnFileLoading(args);
            // Stream loads always report the bounds as checked. ReadFile disposes the given
            // stream.
            return ReadFile(stream, true);
        }

        /// <summary>
        /// Guesses the type of encoding used within a text by its byte order mark.
        /// </summary>
        /// <param name="bytes">The first bytes of the text to test.</param>
        /// <returns></returns>
        private static Encoding DetectInputCodepage(byte[] bytes)
        {
            // Fewer than 2 bytes cannot hold a byte order mark.
            if (bytes.Length < 2)
            { return Encoding.Default; }

            if (bytes[0] == 0xfe && bytes[1] == 0xff)
            { return new UnicodeEncoding(true, true); }

            if (bytes[0] == 0xff && bytes[1] == 0xfe)
            {
                // FF FE 00 00 is not accepted as little-endian UTF-16 and falls back to Default.
                if (bytes.Length >= 4 && bytes[2] == 0x00 && bytes[3] == 0x00)
                { return Encoding.Default; }

                return new UnicodeEncoding(false, true);
            }

            if (bytes.Length >= 3 && bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf)
            { return Encoding.UTF8; }

            return Encoding.Default;
        }

        /// <summary>
        /// Tries to detect the UTF-8 type for a text file
        /// </summary>
        /// <param name="stream">Any stream.</param>
        /// <returns></returns>
        public Encoding DetectEncodingHeuristically(Stream stream)
        {
            long position = stream.Position;

            try
            { 
                // Strict UTF-8 decoding throws on invalid bytes, which triggers the fallback. Byte
                // order mark detection may replace the reported encoding.
                var sr = new StreamReader(stream, new UTF8Encoding(false, true), true);

                sr.ReadToEnd();
                // The reader is not disposed, so the caller's stream stays open. The stream is
                // left at its end.
                return sr.CurrentEncoding;
            }
            catch (DecoderFallbackException)
            {
                Logger.LogMessage("UTF-8 encoding invalid during Encoding Heuristics method.", Logger.Level.Info);

                //retry with the default encoding
                stream.Position = position;
                var sr = new StreamReader(stream, Encoding.Default);

                sr.ReadToEnd();
                return sr.CurrentEncoding;
            }
        }

        #endregion File Reading/Writing

        private FileOperations()
        {
            Pm = SimpleIoc.Default.GetInstance<PmControls>();
        }
        
        #region License Operations

        /// <summary>
        /// Loads a single serial number from a text file
        /// </summary>
        public string LoadLicenseFile(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    Logger.LogMessage("License manager error. No license file was found in this application's directory. " + filePath, Logger.Level.Warning);
                    // A missing file returns an empty string, while a read error returns null, so
                    // callers can tell the two cases apart.
                    return string.Empty;
                }

                //serialize this section of code to avoid issues
                object fLock = fOLock;
                string sSerial;

                lock (fLock)
                {
                    sSerial = File.ReadAllText(filePath, Encoding.UTF8);
                }

                // Surrounding whitespace and line breaks are removed from the serial number.
                return sSerial.Trim();
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex)) 
                    throw;

                Logger.Log(ex, Logger.Level.Error);
                return null;
            }
        }

        #endregion License Operations
    }
}
