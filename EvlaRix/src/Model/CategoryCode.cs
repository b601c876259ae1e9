/*
 * Codes for category nodes in the feature tree. VisualHierarchy parses them by member name from
 * the XML code attribute, and a name that cannot be parsed yields Unknown.
 */
namespace EvlaRix.Model
{
    public enum CategoryCode
    {
        Unknown = 0,

        MainRoot = 10000,

        DefaultFeatures = 10001,

        /// <summary>
        /// Members from here on take consecutive values starting at 10002, so inserting one shifts
        /// the values of all later members.
        /// </summary>
        GeneralFeatures,
        GlobalModules,
        ThermalCutting,
        Plasma,
        Oxyfuel,
        Milling,
        Lathe,
        Printing3D,
        Laser,
        DefaultMachineSetup,
        TrajectoryPreview,
        GcodeFileHandling,
        Ui,
        MotorsAndAxes,
        GcodeExecution,
        InputOutputControl,
        AdvancedFeatures,
        QualityImprovement,
        PerfomanceImprovement,
        SpecialFeatures,
        BaseMillingFeatures,
        MultiAxisMachining,
        MillingRotaryAxis,
        MillingFiveAxesIndex,
        MillingFiveAxesCont,
        MillingFull,
        MillingMinimal,
        PlasmaTubeCutter,
        PlasmaOxyCutting,
        PlasmaFull,
        PlasmaAdvanced,
        PlasmaBase,
        SetupWizard,
        Pendants,
        Visualization
    }
}
