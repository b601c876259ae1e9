/*
 * Identifiers for licensable features and packages. The licence parser produces them by casting a
 * trial-mask bit position or a single code byte, and VisualHierarchy by parsing the XML code
 * attribute. A given number must therefore mean the same thing in the device data, in the XML and
 * here. Values not declared here can still appear after a cast, because an enum accepts any
 * integer of its underlying type.
 */
namespace EvlaRix.Model
{
    //Licenses codes type
    public enum LicenseCode
    {
        /// <summary>
        /// Zero is also what a failed Enum.TryParse in VisualHierarchy leaves behind, so a missing
        /// or unknown feature name in the XML becomes this member.
        /// </summary>
        LicFeatureUnused = 0, // this code isn't used

        /// <summary>
        /// Numbers are set explicitly and have gaps; for trial-mask codes the value equals the bit
        /// position, so 1 is the second bit from the top of mask byte 0.
        /// </summary>
        LicFeatureOneRotAxisIndex = 1,

        LicFeatureCalcExecTime = 3, // time is calculated during play mode

        LicFeatureMotorsUnlim = 5, // number of axis is unlimited in CNC-Setup

        LicFeatureRro = 6,

        LicFeatureReverseRun = 7,
        LicFeatureRotateCoordSystemG = 8,

        LicFeatureM10M11 = 10,

        // not used
        LicFeatureMotorAdditional = 11,

        LicFeatureDrillCycles = 12,

        LicFeatureMacros = 13,

        // Not used
        LicFeatureMultipleGui = 14,
        /// <summary>
        /// Giving a new member an existing number creates an alias, and converting that value back
        /// to a name then returns only one of them.
        /// </summary>
        LicFeatureClosedLoop = 15,
        LicFeatureSShapeAccel = 16,
        LicFeatureMachineStats = 17,
        LicFeatureTangentialKnife = 18,

        // Not used.
        LicFeature5AxisCont = 22,
        LicFeatureToolChangeAuto = 23,
        LicFeatureSsoToFro = 24,
        LicFeature3RotAxesIndex = 25,
        LicFeatureRotAxisSubst = 26,
        LicFeatureFeedCosnt5Axis = 27,
        LicFeatureRtcp = 28,
        LicFeatureRotateCsWithPart = 29,
        LicFeatureThcUpDown = 30,
        LicFeatureThcLib = 32,
        LicFeatureThcSmartPierce = 33,
        LicFeatureThcPerfectHole = 34,
        LicFeatureThcTubeCutting = 35,
        LicFeatureThcRegAdvanced = 36,
        LicFeatureThcProbingRadius = 37,
        LicFeatureThcSimulation = 38,
        LicFeatureThcIntelliStart = 39,
        LicFeatureCalcDecTime = 40,
        LicFeatureRotateCoordSystemGui = 41,
        LicFeatureIgnoreZandF = 42,
        LicFeatureSwSensorAlignment = 43,
        LicFeatureThcRegBlocking = 44,
        LicFeatureUandVandW = 45,
        LicFeatureTrajResume = 46,
        LicFeatureFastStart = 47,
        LicFeatureMacroTimeCalc = 48,
        LicFeatureProbeStartHeight = 49,
        LicFeatureThc = 50,
        LicFeatureOxy = 51,
        LicFeatureMotorAdditional2 = 52,
        LicFeatureMotorAdditional3 = 53,
        LicFeatureAdcInputs = 54,
        LicFeatureBrains = 55,
        LicFeatureSaveStateOnFailure = 56,
        LicFeatureMultipleSpindle = 57,
        LicFeatureAxisMotorSwitching = 58,
        LicFeatureThcLibFilled = 59,
        LicFeatureModbus = 60,
        LicFeaturePrerelease = 61,
        LicFeatureAspirationZones = 62,
        LicFeatureRollgang = 63,
        LicFeatureService = 64,
        LicFeatureSpindleStepDir = 65,
        LicFeatureCustomBuildVelmeria = 73,
        LicFeatureCustomBuildCysaRo = 74,
        LicFeatureCustomBuildCpr = 75,
        LicFeatureProbing = 76,
        LicFeatureCustomMiriTia = 77,

        // Module features checked by the oxyfuel and plasma modules; 78-87 are the bit positions
        // the controller reports them under.
        ExternalZPilot = 78,
        ExternalZPro = 79,
        AspirationControlCC1 = 80,
        AspirationControlCC3 = 81,
        AnalogDataAcquisition = 82,
        AmbientTemperatureMonitoring = 83,
        Plasma = 84,
        PlasmaPro = 85,
        Professional = 86,
        PresetLibrary = 87,

        // packages, which include some basic codes
        LicFeaturePackageOneRotAxis = 1001,
        /// <summary>
        /// Feature and trial blocks carry a one-byte code, so they cannot produce values above 255;
        /// a trial mask reaches 1001 only if it is at least 126 bytes long, so these codes
        /// otherwise come only from the XML.
        /// </summary>
        LicFeaturePackage5AxisIndex = 1002,
        LicFeaturePackage5AxisCont = 1003,
        LicFeaturePackageMillFull = 1004,
        LicFeaturePackageMillBasic = 1005,
        LicFeaturePackagePlasmaTubeCutting = 1006,
        LicFeaturePackagePlasmaBasic = 1007,
        LicFeaturePackagePlasmaAdvanced = 1008,
        LicFeaturePackagePlasmaFull = 1009,
        LicFeaturePackagePlOxyFull = 1010,
        /// <summary>
        /// Values jump from 1010 to 1107, so a numeric range over these codes would include
        /// undeclared values.
        /// </summary>
        LicFeaturePackageCnc5786 = 1107,
        LicFeaturePackageCnc86E = 1108,
        LicFeaturePackageCnc862P1 = 1109,
        LicFeaturePackageCnc110MrSr = 1110,
        LicFeaturePackageCnc110MpSp = 1111,
        LicFeaturePackagePresentMilling = 1112,

        LicFeaturePackagePresentPlasma = 1113,
        LicFeaturePackageCnc57 = 1114,
        LicFeaturePackageCnc86 = 1115,
        LicFeaturePackageFull = 1116,
        LicFeaturePackageFullMilling = 1117,
        LicFeaturePackageFullThermal = 1118,

        //basic codes for non-infinite and smart features
        LicFeature3Motors = 2001, // Used.
        /// <summary>
        /// Codes from 2001 onward can come from licence data only through a trial mask of at least
        /// 251 bytes.
        /// </summary>
        LicFeatureSpindlePwm = 2002, // Used.
        LicFeatureMotionModes = 2003, // Used.
        LicFeatureSoftLimits = 2004, // Used.
        LicFeatureSaveStateRegular = 2005, // Used.
        LicFeatureDiagnosticSignalState = 2006, // Used.
        LicFeatureConfigImport = 2007, // Used.
        LicFeatureSetupWizardCalibration = 2008, // Used.
        LicFeatureSetupWizardCalc = 2009, // Used.
        LicFeaturePendantsWhb = 2010, // Used.
        LicFeaturePendantsJoysticks = 2011, // Used.
        LicFeaturePendantsR1 = 2012, // Used.
        LicFeatureVisualization3D = 2013,
        LicFeatureVisualizationClassic = 2014,
        LicFeatureBounds = 2015,
        LicFeatureSelectLineMouse = 2016,
        LicFeatureVisualizationQuality = 2017,
        LicFeatureVisualizationColors = 2018,
        LicFeatureFileCache = 2019,
        LicFeatureFileSizeUnlim = 2020,
        LicFeatureFileDragAndDrop = 2021, // Used.
        LicFeatureGuiPredefinedScreensets = 2022, // Used.
        LicFeatureGuiColors = 2023, // Used.
        LicFeatureGuiMacroButtons = 2024, // Used.
        LicFeatureGuiTouch = 2025, // Used.
        LicFeatureGantryAlignment = 2026,
        LicFeatureTrivialAspirationTable = 2027,
        LicFeatureCoolant = 2028,
    }
}
