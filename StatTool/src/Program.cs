/*
 * Gathers device statistics and the previous server version from log text and prints them as CSV
 * on standard output. With no arguments it prints help. With a single argument, that argument is
 * itself parsed as log text. Otherwise, switches select a directory, file pattern and size limit,
 * and the newest matching files are scanned until both a stat block and a version line are found.
 * Metadata (run time, new and previous version) is written before the counter and timer values,
 * optionally preceded by a header row and by the content of an input file. Every exit goes through
 * ExitApp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StatTool
{
    /// <summary>
    /// Main program class
    /// </summary>
    class Program
    {
        /// <summary>
        /// Command line arguments
        /// </summary>
        static readonly Dictionary<string, CmdArg> CmdArgs = new Dictionary<string, CmdArg>
        {
            {ArgKeyWdir, new CmdArg(Environment.CurrentDirectory, "Working directory")},
            {ArgKeyInpFile, new CmdArg(string.Empty, "The input file to which new content will be added")},
            {ArgKeyFpattern, new CmdArg("*.txt", "File name pattern for search")},
            {ArgKeyFsizeMax, new CmdArg(MaxFileSize.ToString(), "Max file size, KB")},
            {ArgKeyVerNew, new CmdArg("unknown", "Version of new software")},
            {ArgKeyOutFormat, new CmdArg(OutFormats.Csv.ToString("G"), "Output format, e.g. csv, txt etc")},
            {ArgKeyIncludeHeader, new CmdArg(false.ToString(), "Include first line as header")},
        };

        #region Cmd args keys

        /// <summary>
        /// These keys must match switch names exactly, since both dictionaries compare keys
        /// case-sensitively; the size limit is passed as -fsizeMax.
        /// </summary>
        const string ArgKeyWdir = "wdir";
        const string ArgKeyFpattern = "fpattern";
        const string ArgKeyFsizeMax = "fsizeMax";
        const string ArgKeyVerNew = "vernew";
        const string ArgKeyOutFormat = "oformat";
        const string ArgKeyIncludeHeader = "includeheader";
        const string ArgKeyInpFile = "inpfile";

        #endregion

        /// <summary>
        /// Default size limit in kilobytes: 5 * 1024 = 5120 KB. It also appears as the fsizeMax
        /// default in the help text.
        /// </summary>
        private const long MaxFileSize = 5 * 1024;

        static Dictionary<string, string> _metadata = null;
        /// <summary>
        /// Filled only when more than one argument is given. It is a lazy query, so files are
        /// listed and sorted only when the loop below enumerates it.
        /// </summary>
        static IOrderedEnumerable<string> _files;
        static string _directContent = null;

        public static void Main(string[] args)
        {
            try
            {
                // если работа идет в режиме по умолчанию, то выводим помощь и выходим
                if (args.Length == 0)
                {
                    Console.WriteLine(BuildHelp());
                    // Environment.Exit does not return, so nothing after this call runs.
                    ExitApp(ExitCodes.Success);
                }

                // парсинг параметров командной строки
                if (args.Length == 1) // в этом случае один прямой контент из 1-го аргумента
                {
                    _directContent = args[0];
                }
                else
                {
                    // Copies the parsed switches into CmdArgs; on failure it prints help and exits
                    // with CmdArgsInvalid.
                    ParseCmdArgs(args);

                    // определяем рабочую директорию
                    string wDir = CmdArgs[ArgKeyWdir].Passed ? CmdArgs[ArgKeyWdir].Value : CmdArgs[ArgKeyWdir].DefaultValue;
                    wDir = Environment.ExpandEnvironmentVariables(wDir);
                    // задаем шаблон имен файлов
                    string fPattern = CmdArgs[ArgKeyFpattern].Passed ? CmdArgs[ArgKeyFpattern].Value : CmdArgs[ArgKeyFpattern].DefaultValue;

                    if (!Directory.Exists(wDir))
                    {
                        Console.Error.WriteLine($"Directory '{wDir}' is not found");
                        ExitApp(ExitCodes.WdirNotFound);
                    }

                    if (!CmdArgs[ArgKeyFsizeMax].Passed || !long.TryParse(CmdArgs[ArgKeyFsizeMax].Value, out long maxSize))
                    {
                        maxSize = MaxFileSize;
                    }

                    // Size is compared in whole kilobytes after integer division. With the 5120 KB
                    // limit, a 5,243,903-byte file counts as 5120 and is kept, while 5,243,904
                    // bytes gives 5121 and is skipped. The newest files by last write time come
                    // first.
                    _files = Directory.GetFiles(wDir, fPattern)
                        .Where(d => new FileInfo(d).Length / 1024 <= maxSize) // фильтруем файлы по максимальному размеру
                        .OrderByDescending(d => new FileInfo(d).LastWriteTime); // и сортируем по убыванию
                }

                IParser<DevStatModel> devParser = new DevStatParser();
                IParser<SrvVersion> verParser = new SrvVerSubstringParser();
                DevStatModel stat = null; // модель с данными стат. счетчиков и таймеров
                SrvVersion verSys = null;  // информация о версии системы

                // если входной, прямой контент пуст, то определяем данные из первого удачного файла:
                // статистика устр-ва и версия ПО
                if (string.IsNullOrEmpty(_directContent))
                {
                    // поиск и загрузка данных из файлов
                    foreach (var file in _files)
                    {
                        string fileData = File.ReadAllText(file);
                        // The two results may come from different files, and each is kept once
                        // found. An empty file makes TryParse log an error to standard error and
                        // return false, and the scan goes on.
                        if (stat == null)
                            devParser.TryParse(fileData, out stat);

                        if (verSys == null)
                            verParser.TryParse(fileData, out verSys);

                        // Stops reading as soon as both values are known; otherwise every matching
                        // file is read.
                        if (stat != null && verSys != null)
                            break;
                    }
                }
                else
                {
                    // Parse is used here rather than TryParse, so an exception reaches the outer
                    // catch and exits with UnknownError. Text without the stat block returns null
                    // and exits with Success below. verSys stays null in this mode, so VerPrev
                    // becomes "unknown".
                    stat = devParser.Parse(_directContent);
                }

                // если данные стат. счетчиков не найдены, то выходим
                if (stat == null)
                    ExitApp(ExitCodes.Success);

                // дополнительные данные, которые добавляем в вывод (обычно это заголовочная часть csv)
                DateTime dtNow = DateTime.Now;   // дата выполнения операции
                // The header and the value row both enumerate this one dictionary, so metadata
                // columns stay aligned.
                string verNew = CmdArgs[ArgKeyVerNew].Passed ? CmdArgs[ArgKeyVerNew].Value : CmdArgs[ArgKeyVerNew].DefaultValue;
                // InstallTime is formatted with the invariant culture as MM/dd/yyyy HH:mm:ss, and
                // InstallTimeUnix converts the same local time to UTC seconds.
                _metadata = new Dictionary<string, string>
                {
                    {"InstallTime", dtNow.ToString(CultureInfo.InvariantCulture)},
                    {"InstallTimeUnix", dtNow.ToUnixTime().ToString()},
                    {"VerNew", verNew},
                    {"VerPrev", verSys?.VerStr ?? "unknown"}
                };

                OutFormats outFormat = OutFormats.Csv;
                // Parsing ignores case, so "csv" and "CSV" both select Csv; "Unknown" or an
                // unparsable name exits with UnsupportedOutFormat.
                if (CmdArgs[ArgKeyOutFormat].Passed)
                {
                    // проверяем корректность переданного выходного формата и получаем его на выход
                    if (Enum.TryParse(CmdArgs[ArgKeyOutFormat].Value, true, out outFormat) && outFormat != OutFormats.Unknown)
                    {
                        
                    }
                    else
                    {
                        Console.Error.WriteLine($"Unsupported output format passed <{CmdArgs[ArgKeyOutFormat].Value}>");
                        ExitApp(ExitCodes.UnsupportedOutFormat);
                    }
                }

                // пока только поддерживается формат csv на выходе
                if (outFormat == OutFormats.Csv)
                {
                    // The header is off unless -includeheader is passed as "1" or as a value
                    // bool.TryParse reads as true, in any case. A bare -includeheader also counts,
                    // since CmdArgsParser stores "true" for it.
                    bool includeHeader = bool.Parse(CmdArgs[ArgKeyIncludeHeader].DefaultValue);
                    if (CmdArgs[ArgKeyIncludeHeader].Passed)
                    {
                        if (CmdArgs[ArgKeyIncludeHeader].Value == "1" || (bool.TryParse(CmdArgs[ArgKeyIncludeHeader].Value, out bool tmp) && tmp))
                        {
                            includeHeader = true;
                        }
                    }

                    // Without a header, the existing input file is echoed first, so the new row is
                    // printed after its content.
                    if (!includeHeader && CmdArgs[ArgKeyInpFile].Passed && File.Exists(CmdArgs[ArgKeyInpFile].Value))
                    {
                        string existingContent = File.ReadAllText(CmdArgs[ArgKeyInpFile].Value);
                        if (existingContent.Length > 0)
                            Console.WriteLine(existingContent);
                    }

                    // если задан хидер (по каким бы критериям мы в свое время его ни решили вклюячть),
                    // то выведем таковой
                    if (includeHeader)
                    {
                        // Only the metadata column names are compared with the input file; with
                        // the current keys this is "InstallTime,InstallTimeUnix,VerNew,VerPrev,".
                        string csvHeader = CsvBuilder.Build(_metadata.Keys.ToList());

                        // если задан входной файл, то подгрузим его и проверим, не является ли новый заголовок
                        // дублирующим из файла, если является, то не будем его выводить (сравнение идет до 
                        // устранения \r\n
                        // входная строка (данные и информация о ПО)
                        if (CmdArgs[ArgKeyInpFile].Passed)
                        {
                            string inpFile = CmdArgs[ArgKeyInpFile].Value;
                            if (File.Exists(inpFile))
                            {
                                string inpFileContent = File.ReadAllText(inpFile);
                                if (inpFileContent.Length > 0)
                                {
                                    Console.WriteLine(inpFileContent);

                                    // If the echoed file already starts with the same metadata
                                    // header, a second header row is not printed.
                                    if (inpFileContent.StartsWith(csvHeader))
                                    {
                                        includeHeader = false;
                                    }
                                }
                            }
                        }

                        // вывод хидера
                        if (includeHeader)
                        {
                            // Header row: metadata keys, then counter names, then timer names,
                            // each part ending with a comma, e.g. "...,VerPrev,d1,d2,T1,".
                            Console.Write(csvHeader);
                            Console.Write(CsvBuilder.Build(stat.DistCounters.Keys.ToList()));
                            Console.Write(CsvBuilder.Build(stat.Timers.Keys.ToList()));
                            Console.WriteLine();
                        }
                    }

                    // вывод метаданных (работает всегда)
                    Console.Write(CsvBuilder.Build(_metadata.Values.ToList()));

                    // статистики устройства
                    Console.Write(CsvBuilder.Build(stat.DistCounters.Values.ToList()));
                    // The data row follows the header's column order; when the log had no Timers
                    // section, this part is empty.
                    Console.Write(CsvBuilder.Build(stat.Timers.Values.ToList()));
                    Console.WriteLine();
                }

                // пауза в дебаге
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    // Waits for Enter only when a debugger is attached, keeping the console open.
                    Console.ReadLine();
                }

                ExitApp(ExitCodes.Success);
            }
            catch (Exception ex)
            {
                // Any exception not handled above is written to standard error and ends the
                // process with UnknownError.
                Console.Error.WriteLine(ex);
                ExitApp(ExitCodes.UnknownError);
            }
        }

        static void ParseCmdArgs(string[] args)
        {
            try
            {
                CmdArgsParser parser = new CmdArgsParser(args);
                foreach (KeyValuePair<string, CmdArg> kvp in CmdArgs)
                {
                    // Switches not declared in CmdArgs are ignored. Declared ones that were not
                    // passed keep Passed false, so callers use DefaultValue.
                    if (parser.Params.ContainsKey(kvp.Key))
                    {
                        kvp.Value.Passed = true;
                        kvp.Value.Value = parser[kvp.Key];
                    }
                }

            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Console.WriteLine(BuildHelp());
                ExitApp(ExitCodes.CmdArgsInvalid);
            }
        }

        static string BuildHelp()
        {
            StringBuilder strB = new StringBuilder();
            strB.AppendLine("Utility for preparing statistics using log files as input");
            strB.AppendLine();
            strB.AppendLine("Arguments:");
            foreach (KeyValuePair<string, CmdArg> kvp in CmdArgs)
            {
                // Each line shows a switch with its description and default; wdir's default is the
                // current directory captured when CmdArgs was built.
                strB.AppendLine($"-{kvp.Key} - {kvp.Value.Descr} (default {kvp.Value.DefaultValue})");
            }

            strB.AppendLine();
            strB.AppendLine("Usage:");
            strB.AppendLine($"{AppDomain.CurrentDomain.FriendlyName} -wdir \"D:\\logs\" -fpattern \"Renbetec.log*\" -includeheader 1");
            return strB.ToString();
        }

        static void ExitApp(ExitCodes code)
        {
            // Ends the process immediately with the enum's numeric value, e.g. WdirNotFound gives
            // exit code 3.
            Environment.Exit((int)code);
        }
    }
}
