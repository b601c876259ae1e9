using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Shared.Enumerations;
using Shared.Models;
using Shared.Constants;
using Ui.Enumerations;
using Ui.Models;

namespace Ui.Constants
{
    public static partial class PMConstants
    {
        /// <summary>
        /// Runs once, before the first use of any PMConstants member. If any step throws, for
        /// example a Uri that fails to parse or an AppSettingsUtils or localization call that
        /// fails, the whole type surfaces as a TypeInitializationException on every later access.
        /// Several steps below read fields set earlier in this body, so keep their relative order.
        /// </summary>
        static PMConstants()
        {
            /* application */
            OfficialProductWebSite = "https://www.product.example";
            DeveloperWebSite = "https://www.developer.example";
            // OfficialProductWebSite must already be assigned here. Otherwise new Uri receives
            // null and throws, which fails the whole type initialisation.
            OfficialProductWebSiteUri = new Uri(PMConstants.OfficialProductWebSite);
            // The Russian page is the base address with "/ru" appended, so the base must not end
            // with a slash or the result contains a double slash.
            OfficialProductWebSiteRuUri = new Uri(PMConstants.OfficialProductWebSite + "/ru");
            // Depends on DeveloperWebSite being set two lines above; moving this earlier passes
            // null to the Uri constructor.
            DeveloperWebSiteUri = new Uri(PMConstants.DeveloperWebSite);
            MinimalSizeX = 800.0;
            MinimalSizeY = 600.0;
            ScreensaverMinimalSizeX = 75.0;
            // An int with no unit in the name; callers decide how it is interpreted.
            PollingInterval = 20;
            
            /* communication */
            LocalSourceEndPoint = 5000;
            RemoteSourceEndPoint = 5000;
            LocalTargetEndPoint = 5000;
            LocalHost = (new IPAddress(new byte[] { 127, 0, 0, 1 })).ToString();

            /* timeouts */
            TimeoutToDisableAlerts = new TimeSpan(30, 0, 0, 0);

            /* interface */
#if FOREIGN_CONSTANTS
            From0AtTopLeftCorner = AppSettingsUtils.UseGlass;
#endif
            CanvasBackColor = Colors.LightGreen;
            // Reads From0AtTopLeftCorner, so it must stay after that assignment. Before it, the
            // field still holds its default false and the colour would always be Red.
            CanvasForeColor = (PMConstants.From0AtTopLeftCorner) ? Colors.Blue : Colors.Red;


            /* trashHold */
            TreatAsNil = 0.00014;
            // 1000 mm equals 39.370078716 inches 
            // 1 mm equals 0.039370078716 inches 
            // 1 inch equals 25.4 mm 
            MillimeterInInches = 25.4;
            // Must follow the MillimeterInInches assignment; before it the divisor is 0.0 and the
            // result would be positive infinity. With 25.4 the result is 1 / 25.4 ≈ 0.0393700787.
            InchInMillimeters = 1 / MillimeterInInches;

            // Set once here; any code comparing exception kinds reads this shared value.
#if FOREIGN_CONSTANTS
            UnhandledExceptionType = ExceptionType.Unhandled;
#endif

            /* Speed ranges */
            SpeedXyzMinimum = 0;
            // The alert values lie inside the hard range: minimum 0 ≤ 300 alert ≤ 2500 alert ≤
            // 5000 maximum. Keep that ordering when editing.
            SpeedXyzMinimumAlert = 300;
            SpeedXyzMaximum = 5000;
            SpeedXyzMaximumAlert = 2500;
            SpeedXyzJog = 400;
            SpeedAllenMinimum = 200;
            SpeedAllenMaximum = 2000;
            AccelerationAllenMinimum = 100;
            AccelerationAllenMaximum = 2000000;
            AccelerationXyzMinimumAlert = 100;
            AccelerationXyzMaximum = 10000000;
            // The acceleration alert of 3000 is far below the hard maximum of 10,000,000, so the
            // hard limit is effectively a sanity bound.
            AccelerationXyzMaximumAlert = 3000;
            DecelerationXyzMinimumAlert = 100;
            DecelerationXyzMaximum = 10000000;
            DecelerationXyzMaximumAlert = 3000;
            AccelerationAllenRepresser = 100;
            SpeedAllenRepresser = 600;
            SpeedPenetrationMinimum = 0;
            SpeedPenetrationMaximum = 10;
            SpeedXyzMinimumAbsolute = 0;
            SpeedAllenMinimumAbsolute = 0;

            /* units and rates */
            PixelInDip = 1;
            // Depends on PixelInDip being assigned first; with PixelInDip = 1 this equals
            // FromDipUnitToInchRate unchanged.
#if FOREIGN_CONSTANTS
            PixelInInch = PMConstants.PixelInDip * FromDipUnitToInchRate;
#endif
#if FOREIGN_CONSTANTS
            MilliInCenti = 100;
#endif
#if FOREIGN_CONSTANTS
            MicroInCenti = 10000;
#endif

            /* sound */
            DefaultBeepFrequency = 1000;
            DefaultBeepDuration = 100;

            /* Keyboard */
            Wow64DisableWow64FsRedirection = new IntPtr(0x0000);
            // The default shortcuts are the keyboard manager's default gestures, filled here so
            // that they are in place before the client settings are read.
            foreach (KeyValuePair<CompositeID, GestureInfo> gesture in Ui.Core.KeyboardManager.CreateDefaultGestures())
                defaultKeyboardShortcuts.Add(gesture.Key, new KeyboardShortcutInfo(gesture.Value.Gesture, gesture.Value.ModuleRequired));

            /* ui dimensions */
            DoubleBorderThickness = 2.0;
            RoundedBorderRadius = 2.0;
            RoundedBorderThickness = 1;
            BusyIndicatorDelayTime = 300;

            /* dialog */
            MethodAccessAttemptsIterationTimeout = 50;

            /* fonts */
            DefaultFontFamilyName = "Segoe UI";
            LogFontFamilyName = "Segoe UI";

            /* fonts - sizes */
            MinimumFontSize = 9.0; // in DIP - device independent pixel, means actual size in this px dimension
            DefaultFontSize = 11.0; // in DIP
            PocketsDefaultFontSize = 16.0; // in DIP
            PocketsMinFontSize = 5.0; // in DIP
            BigFontSize = 20.0; // in DIP
            BiggestFontSize = 24.0; // in DIP
            LogFontSize = 18.0; // in DIP

            /* max timeouts */

            Timeout10Sec = 10000;
            // Both values are milliseconds: 10,000 ms is 10 s, and 100 ms is 0.1 s.
            Timeout100MilliSec = 100;

            /* pen search data */
            PenSearchConnectSeconds = 29;
            PenSearchLongtimeSeconds = 60;
            PenSearchShorttimeSeconds = 6;
            PenSearchShorttimeShortSeconds = 1;

            /* pen size */
            ScalePenToDefaultColumnWidthFactor = 0.5;
            PenSize = 29;
            ConsumableShortsMinCount = 3;

            /* diagram */
            MaximumXTraverseDistance = 500;
            MaximumYTraverseDistance = 500;
            // Integer division on ints: 500 / 2 = 250. An odd Y distance would drop the half, for
            // example 501 / 2 = 250. Must stay after the Y assignment, or the result is 0.
            MaximumZTraverseDistance = MaximumYTraverseDistance / 2;
            DiagramChordSize = 40;
            DoublingDiagramChordSize = false;

            // manual control
            MoveMargin = 1.865;

            // screen
            Aspect43 = 4.0 / 3.0;
            Aspect169 = 16.0 / 9.0;
            // A resolution of 1024 combined with the short side of 768 matches the 4:3 aspect
            // stored in Aspect43.
            MinimumMonitorResolution = 1024;
            MaxShortMinimumMonitorResolution = 768;
            DistanceRelativeMonitorDiarameterThreshould = 0.7;
            ExternalMonitorDpi = 75;

            // number of columns used in
            NumberOfColumnsExcel = 16;
            NumberOfColumnsRenbetec = 33;

            // Shuttle
            DefaultBaudRate = 9600;

            // Ini
            ApplicationNameContainer = "Container";
            ApplicationNameMachine = "Machine";
            ApplicationNamePocket = "Pocket";
            ApplicationNameShuttle = "Shuttle";
            ApplicationNameUi = "Ui";
            ApplicationNameLicense = "License";

            // Logging 
#if FOREIGN_CONSTANTS
            ClientLogFolder = AppSettingsUtils.LogPath + Path.DirectorySeparatorChar + AppSettingsUtils.LogFolderClient + Path.DirectorySeparatorChar;
            MachineLogFolder = AppSettingsUtils.LogPath + Path.DirectorySeparatorChar + AppSettingsUtils.LogFolderMachine + Path.DirectorySeparatorChar;
            ProcessLogFolder = AppSettingsUtils.LogPath + Path.DirectorySeparatorChar + AppSettingsUtils.LogFolderProcess + Path.DirectorySeparatorChar;
#else
            ClientLogFolder = Path.Combine(SharedConstants.RootProfileDirectory, "Client", "Logs") + Path.DirectorySeparatorChar;
#endif
            // 1024 * 25 * 25 * 160 = 102,400,000 bytes, about 97.7 MiB. The product fits in uint
            // with room to spare.
            ControlLogFileLimit = 1024 * 25 * 25 * 160; // equals roughly 100 megabytes
            // 1024 * 32 * 16 * 50 = 26,214,400 bytes, exactly 25 MiB.
            MachineLogFileLimit = 1024 * 32 * 16 * 50; // equals roughly 25 megabytes
            ProcessLogFileLimit = 1024 * 25 * 25 * 160; // equals roughly 100 megabytes
            ControlLogFileName = "ClientControlLog.txt";
            NativeLogFileName = "ClientNativeLog.txt";
            MachineLogFileName = "MachineMessageLog.txt";
            ProcessLogFileName = "ProcessLog.txt";

            // Language
            DefaultUICulture = "ru";

            // Update service address
            UpdateServiceUri = new Uri("http://update.example/InstallUpdateService.asmx?wsdl");
#if FOREIGN_CONSTANTS
            NextValidLotUpdateServiceObject = "SDKService";
            NextValidLotUpdateServiceD2Host = "203.0.113.2";
            NextValidLotUpdateServiceExec = "duration_2";
            NextValidLotUpdateServiceExec2 = "3";
#endif

            // Update app
            UpdateAppFileName = "update.example/update.zip";

            // SDK app
            SdkAppFileName = "sdk.example/FTSBSource.dll";
            SdkAppFileName2 = "storage.example/FTSBSource.dll";

#if FOREIGN_CONSTANTS
            // sdk paths
            if (AppSettingsUtils.IsNextValidLotActivated())
            {
                // Both branches assign the same two folders under TempPath, each ending in a
                // separator, so callers can append a file name directly.
                SdkAppResultFilePath = AppSettingsUtils.TempPath + Path.DirectorySeparatorChar + "FTSBOIFiles" + Path.DirectorySeparatorChar;
                SdkAppOtherFilePath = AppSettingsUtils.TempPath + Path.DirectorySeparatorChar + "FTSBOIFiles2" + Path.DirectorySeparatorChar;
            }
            else
            {
                SdkAppResultFilePath = AppSettingsUtils.TempPath + Path.DirectorySeparatorChar + "FTSBOIFiles" + Path.DirectorySeparatorChar;
                SdkAppOtherFilePath = AppSettingsUtils.TempPath + Path.DirectorySeparatorChar + "FTSBOIFiles2" + Path.DirectorySeparatorChar;
            }
#endif

            // Machine messages
#if FOREIGN_CONSTANTS
            MessageInfoNextValidLotTryingApply = AppLocalizationUtils.Instance.GetLocalization(LocalizedStrings.StatusPenConfigurationTryingApply);
#endif

            // Heads
            GoalMargin = 0.0027;
            GoalMarginRotation = 0.027;
            HeadStep = 0.0125;
            HeadsRollbackMargin = 5.0;
            // Allowed range covers ±720 degrees, so stored angles may exceed one full turn.
            MaximumPenDollRotationAngle = 720d; /* two full circle turns */
            ExecutePenHeadRotationsChangeCommands = true;
#if FOREIGN_CONSTANTS
            CheckLimitsBeforeMakeHeadCommands = false;
#endif

            // The first-doll offsets are used together with LastRDollOffset. First and last R
            // differ by 6.0, from 204.24 to 210.24.
            FirstXDollOffset = 0.1651;
            FirstYDollOffset = 0.0785;
            FirstZDollOffset = -0.077;
            FirstRDollOffset = 204.24;
            LastRDollOffset = 210.24;
            RorMaximumRpm = 10;
            RorMinimumRpm = 1;
            // Expressed as a percentage, so 300 means three times the base speed, not 300 RPM.
            RorWithHeadsMaximumSpeed = 300d; // 300%

            /* monitoring */
            MaximumTimeIdle = new TimeSpan(30, 0, 30, 0);
            MonitoringIntervalSeconds = 1;
            // Built from MonitoringIntervalSeconds, so that assignment must come first. With 1
            // second this yields TimeSpan 00:00:01.
            MonitoringInterval = new TimeSpan(0, 0, MonitoringIntervalSeconds);

            /* logging */
            ClientControlLogLimit = 200L * ControlLogFileLimit;
#if FOREIGN_CONSTANTS
            ClientNativeLogLimit = 75L * NativeLogFileLimit;
#endif
            // 100 * 26,214,400 = 2,621,440,000 bytes. That already exceeds int.MaxValue, so the
            // long multiplication is required here too.
            MachineLogLimit = 100L * MachineLogFileLimit;
            ProcessLogLimit = 75L * ProcessLogFileLimit;
            // The file counts repeat the multipliers used for the total limits above, 200, 75, 100
            // and 75. Change both together so that total = count * per-file limit still holds.
            LogFileMaximumFilesCountClientControl = 200;
            LogFileMaximumFilesCountClientNative = 75;
            LogFileMaximumFilesCountMachine = 100;
            LogFileMaximumFilesCountProcess = 75;

            /* targeting */
            TargetedMachineNumber = 1;

            /* tool numbers */
            ToolNames = new Dictionary<ToolNumbers, ToolInfo>
            {
                {ToolNumbers.Tool_0, new ToolInfo {NotUsed = false}},
                {ToolNumbers.Tool_1, new ToolInfo(){}},
                {ToolNumbers.Tool_2, new ToolInfo(){}},
                {ToolNumbers.Tool_3, new ToolInfo(){}},
                {ToolNumbers.Tool_4, new ToolInfo(){}},
                {ToolNumbers.Tool_5, new ToolInfo(){}},
                {ToolNumbers.Tool_6, new ToolInfo(){}},
                {ToolNumbers.Tool_7, new ToolInfo(){}},
                {ToolNumbers.Tool_8, new ToolInfo(){}},
                {ToolNumbers.Tool_9, new ToolInfo(){}},
                {ToolNumbers.Tool_10, new ToolInfo(){}},
                {ToolNumbers.Tool_11, new ToolInfo(){}},
                {ToolNumbers.Tool_12, new ToolInfo(){}},
                {ToolNumbers.Tool_13, new ToolInfo(){}},
                {ToolNumbers.Tool_14, new ToolInfo(){}},
                {ToolNumbers.Tool_15, new ToolInfo(){}},
                {ToolNumbers.Tool_16, new ToolInfo(){}},
                {ToolNumbers.Tool_17, new ToolInfo(){}},
                {ToolNumbers.Tool_18, new ToolInfo(){}},
                {ToolNumbers.Tool_19, new ToolInfo(){}},
                {ToolNumbers.Tool_20, new ToolInfo(){}},
                {ToolNumbers.Tool_21, new ToolInfo(){}},
                {ToolNumbers.Tool_22, new ToolInfo(){}},
                {ToolNumbers.Tool_23, new ToolInfo(){}},
                {ToolNumbers.Tool_24, new ToolInfo(){}},
                {ToolNumbers.Tool_25, new ToolInfo(){}},
                {ToolNumbers.Tool_26, new ToolInfo(){}},
                {ToolNumbers.Tool_27, new ToolInfo(){}},
                {ToolNumbers.Tool_28, new ToolInfo(){}},
                {ToolNumbers.Tool_29, new ToolInfo(){}},
                {ToolNumbers.Tool_30, new ToolInfo(){}},
                {ToolNumbers.Tool_31, new ToolInfo(){}},
            }; 

            /* pocket names */
            PocketNames = new Dictionary<PocketNumbers, PocketInfo>
            {
                {PocketNumbers.Pocket_0, new PocketInfo {NotUsed = false, NotFillable = true } },
                {PocketNumbers.Pocket_1, new PocketInfo(){}},
                {PocketNumbers.Pocket_2, new PocketInfo(){}},
                {PocketNumbers.Pocket_3, new PocketInfo(){}},
                {PocketNumbers.Pocket_4, new PocketInfo(){}},
                {PocketNumbers.Pocket_5, new PocketInfo(){}},
                {PocketNumbers.Pocket_6, new PocketInfo(){}},
                {PocketNumbers.Pocket_7, new PocketInfo(){}},
                {PocketNumbers.Pocket_8, new PocketInfo(){}},
                {PocketNumbers.Pocket_9, new PocketInfo(){}},
                {PocketNumbers.Pocket_10, new PocketInfo(){}},
                {PocketNumbers.Pocket_11, new PocketInfo(){}},
                {PocketNumbers.Pocket_12, new PocketInfo(){}},
                {PocketNumbers.Pocket_13, new PocketInfo(){}},
                {PocketNumbers.Pocket_14, new PocketInfo(){}},
                {PocketNumbers.Pocket_15, new PocketInfo(){}},
                {PocketNumbers.Pocket_16, new PocketInfo(){}},
                {PocketNumbers.Pocket_17, new PocketInfo(){}},
                {PocketNumbers.Pocket_18, new PocketInfo(){}},
                {PocketNumbers.Pocket_19, new PocketInfo(){}},
                {PocketNumbers.Pocket_20, new PocketInfo(){}},
                {PocketNumbers.Pocket_21, new PocketInfo(){}},
                {PocketNumbers.Pocket_22, new PocketInfo(){}},
                {PocketNumbers.Pocket_23, new PocketInfo(){}},
                {PocketNumbers.Pocket_24, new PocketInfo(){}},
                {PocketNumbers.Pocket_25, new PocketInfo(){}},
                {PocketNumbers.Pocket_26, new PocketInfo(){}},
                {PocketNumbers.Pocket_27, new PocketInfo(){}},
                {PocketNumbers.Pocket_28, new PocketInfo(){}},
                {PocketNumbers.Pocket_29, new PocketInfo(){}},
                {PocketNumbers.Pocket_30, new PocketInfo(){}},
                {PocketNumbers.Pocket_31, new PocketInfo(){}},
            };

#if FOREIGN_CONSTANTS
            /* shuttle */
            Baudrate = 9600;

            // shuttle
            ActivityStatuses = new Dictionary<string, string>
            {
                {"Начато выполнение процедурой подключения к принтеру", "Установка связи с принтером"},
                {"ConnectToPrinter run", "Установка связи с принтером"},
                {"ConnectToPrinter done", "Установка связи с принтером выполнена"},
                {"Завершено выполнение процедурой подключения к принтеру", "Установка связи с принтером выполнена"},
                {"Действия по обработке результатов выполнения параллельных задач сервера произведены", "Установка связи с принтером выполнена"},
                {" apply config", "Применение конфигурации"},
            };

            /* output strings */
            ErrorInSourceFilePackCommand = string.Empty;
            NoProtocolInSourceFilePackCommand = string.Empty;

            /* punching parts with value kind and decimal places */
            PunchingProductInfoGtinPartParts = new Dictionary<string, Dictionary<string, string>>
            {
                    {
                        ValueKind.Init.To1, new Dictionary<string, string>()
                        {
                            {ValueKind.DataInteger.To2, "01"},
                            {ValueKind.DataInteger.To3, "02"},
                            {ValueKind.DataInteger.To4, "10"},
                            {ValueKind.DataInteger.To5, "???"},
                        }
                    },
                    {
                        ValueKind.Init.To6, new Dictionary<string, string>()
                        {
                            {ValueKind.DataInteger.To7, "300000"},
                        }
                    },
                    {
                        ValueKind.Init.To16, new Dictionary<string, string>()
                        {
                            {ValueKind.DataInteger.To16, "310000"},
                        }
                    },
                    {
                        ValueKind.Init.To27, new Dictionary<string, string>()
                        {
                            {ValueKind.DataInteger.To27, "3100"},
                            {ValueKind.DataInteger.To28, "3101"},
                            {ValueKind.DataInteger.To29, "3102"},
                            {ValueKind.DataInteger.To30, "3103"},
                            {ValueKind.DataInteger.To31, "3104"},
                            {ValueKind.DataInteger.To32, "3105"},
                            {ValueKind.DataInteger.To33, "3106"},
                            {ValueKind.DataInteger.To34, "3107"},
                            {ValueKind.DataInteger.To35, "3108"},
                            {ValueKind.DataInteger.To36, "3109"},
                            {ValueKind.DataInteger.To37, "8102"},
                        }
                    }
            };
            
            /* output strings */
            ErrorInSourceFileTraysParam = string.Empty;
            NoProtocolInSourceFileTraysParam = string.Empty;

            /* PNP device */
            PnpClassGuidGuids = new Dictionary<string, string>
            {
                {
                    Machine.EquipmentClasses.PM2.ToString(),
                    "{4D36E978-E325-11CE-BFC1-08002BE10318},"
                },
                {
                    Machine.EquipmentClasses.PMKX.ToString(),
                    "{4D36E96B-E325-11CE-BFC1-08002BE10318}," // "Keyboard" 
                }
            };

            // These part names are matched as plain strings elsewhere, so spelling and case
            // matter.
            PrinterKxPartName = "PMKX_Printer";
            PrinterPwPartName = "PMPW_Printer";

            /* geometries to fit page settings (landscape orientation) */
            PageOrientationSliceFileNames = new List<string>
             {
                "119",
                "18.5"
             };

            /* Drivers */
            Smart3000Drivers = new List<string>
            {
                "Pmsurdmx",
                "Pmsurdvx",
            };

            /* pixel to unit transformation */
            KxUPxWidth = 2560;
            KxUPxHeight = 1440;

            /* unit to device pixel transformation */
            PwDPxWidth = 800;
            PwDPxHeight = 600;

            /* I/O */
            IOCoordinateTemplate = "{0}x{1}";
            IOXIndex = 0;
            IOYIndex = 1;
            IOFillColorIndex = 2;
            IOStrokeColorIndex = 3;
            // The pen and text slots use negative indices while coordinates and colours use 0 to
            // 3. Keep all eight values distinct.
            IOPenWidthIndex = -4;
            IOPenHeightIndex = -3;
            IOPenColorIndex = -2;
            IOTextIndex = -1;

            // The file name and the embedded resource name must stay in step. The resource name is
            // the default namespace plus the folder plus the file name.
            DatabaseFileName = "default-database.json";
            DatabaseFileResourceName = "Ui.Resources.default-database.json";

            /* actions that uses clipboard */
            ActionsUsingClipboardFilter = new List<ActionType> 
            { 
                ActionType.UnSelectAll,
                ActionType.SelectAll,
                ActionType.Copy,
                ActionType.Cut,
                ActionType.Paste,
                ActionType.Lasso,
                ActionType.Union,
                ActionType.MoveToLowerLayer,
                ActionType.MoveToUpperLayer,
                ActionType.MoveElementLeft,
                ActionType.MoveElementRight,
            };

            /* what operations are RW */
            RWLimitedPmOperations = new List<OperationType>()
            { 
                OperationType.Scan,
                OperationType.Print,
                OperationType.Pause,
                OperationType.Stop,
                OperationType.Test,
            };

            SingleTabloidDiagramChordSize = 20;

            /* corners used in DNP */
            MarkXAngleDegrees = 42.5;
            MarkYAngleDegrees = 47.5;
            // Degrees to radians: 42.5 / 180 * π ≈ 0.7418 rad. This must follow the degree
            // assignment above, or it computes from 0 and gives 0.
            MarkXAngleRadians = Math.PI * (PMConstants.MarkXAngleDegrees / 180);
            // 47.5 / 180 * π ≈ 0.8290 rad. The X and Y angles sum to 90 degrees.
            MarkYAngleRadians = Math.PI * (PMConstants.MarkYAngleDegrees / 180);

            /* controlled network file names */
            ControlledNetworkFileNames = new List<string>
            {
                "sdk.example/version.txt",
                "sdk.example/license-active.json.dat",

                // license
                "license.example/license.txt",
            };

            // ui constants
           // executeProducer
            ExecuteProducerProductNormsParam = "packTaskNorms";
            ExecuteProducerProductParam = "doPrint";
            ExecuteProducerProductAction = "doPrint";
            ExecuteProducerGeneratorNormsParam = "packTaskGenNorms";
            ExecuteProducerGeneratorParam = "doGen";
            // Relative path built with a literal backslash, so it only forms a valid nested path
            // where backslash is the directory separator.
            ProducerPath = @"Producer\netcoreapp3.1\Producer.dll";
            Prod1v2N3PresetId = "CamPlugPresetE0D303BD587E49538B6FF2DCA39E2745";
            Prod1v3N3PresetId = "CamPlugPresetE0D303BD587E49538B6FF2DCA39E2745";
            Prod2v2N1PresetId = "CamPlugPreset35F637FC5CE34F37A39301A975EE01FF";
            Prod3v2N2PresetId = "CamPlugPreset1DD91F1799ED40A681D18E4486AD058D";
            Prod1v2N1SN3PresetId = "CamPlugPresetBCD4CBE41EF047C99CBB10A4F7751585";
            Prod2v2N1SN3PresetId = "CamPlugPresetA51400DB8C59469DB8035D52A0C4565C";
            Prod3v2N1SN3PresetId = "CamPlugPreset8879773188F848269DACDD5848A22E57";
            DefaultOrderID = 380063;
            Prod1OrderData_DefaultAddress10 = 1;
            Prod1OrderData_DefaultStartAddress = 0;
            Prod1OrderData_DefaultEndAddress = 0;
            Prod1OrderData_DefaultNormNumber = 1;
            Prod1OrderData_DefaultTemplateNumber = 1;
            Prod1UpdatedAppTransportBagSkuId = "119.70003.01.";
            Prod1SkuId = "119.70003.01.";
            Prod2SkuId = "119.70003.02.";
            Prod3SkuId = "119.70003.03.";
            Prod1AgeSkuId = "63";
            MaximumSizeOfObjectLogCanSerialized = 256;
            Producer2240 = "2240";
            ProducerProductNumber1 = "80";
            // Array positions are significant, and the empty strings hold places. Insert or remove
            // entries only in step with the code that reads them by index.
            ProducerRequestBimation80 = new[]
            {
                "Regex",
                ValidateUsedDataByRegex,
                "",
                "Parity",
                ValidateUsedDataByParity,
                "",
                ValidateUsedDataByBimation,
            };
            // Positional like the array above; the bimation parameter sits at index 4 between
            // empty placeholders.
            UpdateAppBimationParameters = new[]
            {
                ProducerRequestParams.BimationParameter,
                "",
                "",
                "",
                BimationParameter80,
                "",
                "",
            };
            AppLinkLocator = ValueCode.SerialCompleteGTIN;
            PackKitProductParams = new[]
            {
                "dataSource1CPackKit",
                "bimationPackKit",
                "bimation80RawImagesPackKit"
            };
            ExecuteProducerPrintingPenParam = "printingPen";
            // Relative path. It resolves against the process working directory, not the executable
            // location.
            ApplicationProductsPath = @"Producer" + Path.DirectorySeparatorChar + "temp";
#endif
        }

        #region build parameters
        public static double PixelInDip;
        public static double PixelInInch;

        #endregion
        #region Control dimensions Constants

        public static double BigIconSize;
        public static double StandardIconSize;

        public static double MinimalSizeX;
        public static double MinimalSizeY;

        public static double ScreensaverMinimalSizeX;

        public static double DefaultButtonSize;

        public static double DefaultScreenWidth; /* landscape */
        public static double DefaultSideBarDialogWidth;

        /// <summary>
        /// Read-only alias with no separate storage; changing BigIconSize changes this value.
        /// </summary>
        public static double BigButtonSize { get { return PMConstants.BigIconSize; } }

        /// <summary>
        /// A static field initialiser, so it runs before the static constructor body and does not
        /// depend on anything assigned there.
        /// </summary>
        public readonly static Point BottomRightShift = new Point(3, -55);
        #endregion

        #region Constants

        public static int PollingInterval;
        /* communication */
        public static int LocalTargetEndPoint;

        /* sources */
        public static int LocalSourceEndPoint;
        public static int RemoteSourceEndPoint;

        /* local host */
        public static string LocalHost;

        /* fonts */
        public static string DefaultFontFamilyName { get; set; }
        public static string LogFontFamilyName { get; set; }

        /* timeouts */
        public static TimeSpan TimeoutToDisableAlerts;

        /* interface */
        public static bool From0AtTopLeftCorner;

        /* tresholds */
        public static double TreatAsNil;

        /* measurement unit conversions */
        public static double MillimeterInInches;
        public static double InchInMillimeters;

        /* DialodResult */
#if FOREIGN_CONSTANTS
        public static ExceptionType UnhandledExceptionType;
#endif

        /* Speed ranges */
        public static int SpeedXyzMinimum;
        public static int SpeedXyzMinimumAlert;
        public static int SpeedXyzMaximum;
        public static int SpeedXyzMaximumAlert;
        public static int SpeedXyzMinimumAbsolute;
        public static int SpeedXyzJog;
        public static int SpeedAllenMinimum;
        public static int SpeedAllenMaximum;
        public static int SpeedAllenRepresser;
        public static int SpeedAllenMinimumAbsolute;
        public static int SpeedPenetrationMinimum;
        public static int SpeedPenetrationMaximum;

        public static int AccelerationAllenRepresser;
        public static int AccelerationAllenMinimum;
        public static int AccelerationAllenMaximum;

        public static int AccelerationXyzMinimumAlert;
        public static int AccelerationXyzMaximum;
        public static int AccelerationXyzMaximumAlert;

        public static int DecelerationXyzMinimumAlert;
        public static int DecelerationXyzMaximum;
        public static int DecelerationXyzMaximumAlert;

        /* colors */
        public static Color CanvasBackColor;
        public static Color CanvasForeColor;

        /* Sound */
        public static int DefaultBeepFrequency, DefaultBeepDuration;

        /* Keyboard */
        public static IntPtr Wow64DisableWow64FsRedirection;

        /* Ui dimensions */
        public static double DoubleBorderThickness;
        public static int BusyIndicatorDelayTime;
        public static double RoundedBorderRadius;
        public static double RoundedBorderThickness;

        /* dialog */
        public static int MethodAccessAttemptsIterationTimeout;

        public static double MinimumFontSize;
        public static double DefaultFontSize;
        public static double PocketsDefaultFontSize;
        public static double PocketsMinFontSize;
        public static double BigFontSize;
        public static double BiggestFontSize;
        public static double LogFontSize;

        /* max timeouts */
        public static int Timeout10Sec;
        public static int Timeout100MilliSec;

        /* pen size */
        public static double ScalePenToDefaultColumnWidthFactor;
        public static int PenSize; /* a.k.a  tool number */
        public static int ConsumableShortsMinCount;
        public static int TwoPenTestNumberOfRepeats;
        public static int NotConsumableCount;
        public static int ConsumableCount;
        public static int NotTouchCount;

        /* diagram */
        public static int MaximumXTraverseDistance;
        public static int MaximumYTraverseDistance;
        public static int MaximumZTraverseDistance;
        public static int DiagramChordSize;
        public static bool DoublingDiagramChordSize;

        /* manual control */
        public static double MoveMargin;

        /* screen */
        public static double Aspect43;
        public static double Aspect169;
        public static double DistanceRelativeMonitorDiarameterThreshould;
        public static double MinimumMonitorResolution;
        public static double MaxShortMinimumMonitorResolution;
        public static double ExternalMonitorDpi;

        /* pixel to unit transformation dimensions */
        public static int KxUPxWidth;
        public static int KxUPxHeight;

        /* unit to device pixel transformation  dimensions */
        public static int PwDPxWidth;
        public static int PwDPxHeight;

        /* number of columns in generators */
        public static int NumberOfColumnsExcel;
        public static int NumberOfColumnsRenbetec;

        public static string QuantityCountableElementStepUpCommand;
        public static string QuantityCountableElementStepDownCommand;

        /* STATUS provider */
        public static int TargetedMachineNumber;

        /* Shuttle */
        public static int DefaultBaudRate;

        public static int IOXIndex;
        public static int IOYIndex;
        public static int IOFillColorIndex;
        public static int IOStrokeColorIndex;
        public static int IOPenWidthIndex;
        public static int IOPenHeightIndex;
        public static int IOPenColorIndex;
        public static int IOTextIndex;

        public static string DefaultUICulture;
        public static string IOCoordinateTemplate;

        public static string ErrorInSourceFilePackCommand;
        public static string NoProtocolInSourceFilePackCommand;

        public static string ErrorInSourceFileTraysParam;
        public static string NoProtocolInSourceFileTraysParam;

        public static Dictionary<string, string> CartridgeActivationStatuses;
        public static Dictionary<string, Dictionary<string, string>> PunchingProductInfoGtinPartParts;
        public static List<string> CartridgeLocalizedStatuses;
        public static string CartridgeStatusNameClosed;
        public static string CartridgeStatusNamePending;
        public static string CartridgeStatusNameTimeout;

        public static Dictionary<string, string> ActivityStatuses;
        public static List<string> FunctionalConnectionErrors;
        public static Dictionary<string, string> PnpClassGuidGuids;

        public static string PrinterKxPartName;
        public static string PrinterPwPartName;
        public static string PrinterKxData;

        public static List<string> PageOrientationSliceFileNames;

#if FOREIGN_CONSTANTS
        public static List<ActionType> ActionsUsingClipboardFilter;
#endif
        public static List<OperationType> RWLimitedPmOperations; 

        public static int SingleTabloidDiagramChordSize;

        public static List<string> ControlledNetworkFileNames;
        #endregion

        #region Databases

        public static bool ExecutePenHeadRotationsChangeCommands;
        public static double GoalMargin;
        public static double GoalMarginRotation;
        public static double HeadStep;
        public static double HeadsRollbackMargin;
        public static double MaximumPenDollRotationAngle;
        public static Double FirstXDollOffset;
        public static Double FirstYDollOffset;
        public static Double FirstZDollOffset;
        public static Double FirstRDollOffset;
        public static Double LastRDollOffset;
        public static Int64 RorMinimumRpm;
        public static Int64 RorMaximumRpm;
        public static double RorWithHeadsMaximumSpeed;
        public static TimeSpan MaximumTimeIdle;

        public static int MonitoringIntervalSeconds;
        public static TimeSpan MonitoringInterval;

        #endregion
        #region logging
        
        public static long ClientControlLogLimit;
        public static long ClientNativeLogLimit;
        public static long MachineLogLimit;
        public static long ProcessLogLimit;

        #region logging I/O

        public static uint ControlLogFileLimit;
        public static uint MachineLogFileLimit;
        public static uint ProcessLogFileLimit;
        
        public static string ControlLogFileName;
        public static string NativeLogFileName;

        public static string ClientLogFolder;
        public static string MachineLogFolder;
        public static string ProcessLogFolder;

        public static string MachineLogFileName;
        public static string ProcessLogFileName;

        public static int LogFileMaximumFilesCountClientControl;
        public static int LogFileMaximumFilesCountClientNative;
        public static int LogFileMaximumFilesCountMachine;
        public static int LogFileMaximumFilesCountProcess;
        #endregion
        
        #region logging DB

        public static bool MachineLogDbAsyncEnsureIndexCall;
        public static string MachineLogDbContainerName;
        public static string MachineLogDbLogCollectionName;
        public static int MachineLogDbPageLimit;
        public static string MachineLogDbSetName;
        public static string MachineLogDbUsername;
        public static System.Net.IPAddress MachineLogDbIp;

        public static bool TestDbProcessLogDbAsyncEnsureIndexCall;
        public static string TestDbProcessLogDbContainerName;
        public static string TestDbProcessLogDbLogCollectionName;
        public static string TestDbProcessLogDbSetName;
        public static string TestDbProcessLogDbUsername;
        public static System.Net.IPAddress TestDbProcessLogDbIp;

        #endregion
        #endregion
        #region resources
        public static List<string> SmartDrivers;

        public static List<string> Smart3000Drivers;

        /* database */
        public static string DatabaseFileName;
        public static string DatabaseFileResourceName;

        public static double PenSearchConnectSeconds;
        public static double PenSearchLongtimeSeconds;
        public static double PenSearchShorttimeSeconds;
        public static double PenSearchShorttimeShortSeconds;

        public static Uri OfficialProductWebSiteUri;
        public static Uri OfficialProductWebSiteRuUri;
        public static Uri DeveloperWebSiteUri;

        #endregion
        #region shuttle

        public static int Baudrate;
        public static string ApplicationNameContainer;
        public static string ApplicationNameMachine;
        public static string ApplicationNamePocket;
        public static string ApplicationNameShuttle;
        public static string ApplicationNameUi;
        public static string ApplicationNameLicense;
        #endregion

        #region tools|pockets

        public static Dictionary<ToolNumbers, ToolInfo> ToolNames;
        public static Dictionary<PocketNumbers, PocketInfo> PocketNames;

        #endregion

        #region sdk & update

        public static Uri UpdateServiceUri;

        public static string UpdateAppFileName2;
        public static string DeveloperWebSite;
        public static string OfficialProductWebSite;
        public static string SdkAppFileName2;
        public static string UpdateAppFileName;
        public static string SdkAppFileName;

        /* sdk result location - for local computer - it is pocket 4 */
        static string SdkAppResultFilePath;

        /* other location - on remote pockets, it is pocket 1 or 3 */
        public static string SdkAppOtherFilePath;

        #endregion


        #region messages
        /* info, attention, notes etc */
        public static string MessageInfoNextValidLotTryingApply;
        #endregion
        #region punching
        public static double MarkXAngleDegrees;
        public static double MarkYAngleDegrees;
        public static double MarkXAngleRadians;
        public static double MarkYAngleRadians;
        #endregion
    }
}
