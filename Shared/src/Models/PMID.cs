namespace Shared.Models
{
    using System;

    using Shared.Enumerations;

    /// <summary>
    /// FieldCaption types allows to set the most important fields from "CommandsMap.conf" to named constants
    /// </summary>
    public sealed partial class PMID
    {
        /// <summary>
        /// The id of token pin.
        /// </summary>
        public static CompositeID TokenPinStatesId { get; } = new CompositeID(PMControlType.PreparedMessage, 1);
        
        /// <summary>
        /// The id of license info.
        /// </summary>
        public static CompositeID LicenseInfo { get; } = new CompositeID(PMControlType.LicenseInfo, 1);
        
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID TimeElapsedId { get; } = new CompositeID(PMControlType.Numeric, 1);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID TimeToCompleteId { get; } = new CompositeID(PMControlType.Numeric, 2);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID CurStringNumberId { get; } = new CompositeID(PMControlType.Numeric, 101);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID TotalStringsCountId { get; } = new CompositeID(PMControlType.Numeric, 102);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID LocalStringNumberId { get; } = new CompositeID(PMControlType.Numeric, 103);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisXCoordId { get; } = new CompositeID(PMControlType.Numeric, 201);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisYCoordId { get; } = new CompositeID(PMControlType.Numeric, 202);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisZCoordId { get; } = new CompositeID(PMControlType.Numeric, 203);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisACoordId { get; } = new CompositeID(PMControlType.Numeric, 204);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisBCoordId { get; } = new CompositeID(PMControlType.Numeric, 205);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisCCoordId { get; } = new CompositeID(PMControlType.Numeric, 206);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisUCoordId { get; } = new CompositeID(PMControlType.Numeric, 207);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisVCoordId { get; } = new CompositeID(PMControlType.Numeric, 208);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWCoordId { get; } = new CompositeID(PMControlType.Numeric, 209);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordXId { get; } = new CompositeID(PMControlType.Numeric, 211);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordYId { get; } = new CompositeID(PMControlType.Numeric, 212);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordZId { get; } = new CompositeID(PMControlType.Numeric, 213);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordAId { get; } = new CompositeID(PMControlType.Numeric, 214);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordBId { get; } = new CompositeID(PMControlType.Numeric, 215);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordCId { get; } = new CompositeID(PMControlType.Numeric, 216);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordUId { get; } = new CompositeID(PMControlType.Numeric, 217);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordVId { get; } = new CompositeID(PMControlType.Numeric, 218);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisMCoordWId { get; } = new CompositeID(PMControlType.Numeric, 219);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetXId { get; } = new CompositeID(PMControlType.Numeric, 221);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetYId { get; } = new CompositeID(PMControlType.Numeric, 222);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetZId { get; } = new CompositeID(PMControlType.Numeric, 223);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetAId { get; } = new CompositeID(PMControlType.Numeric, 224);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetBId { get; } = new CompositeID(PMControlType.Numeric, 225);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetCId { get; } = new CompositeID(PMControlType.Numeric, 226);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetUId { get; } = new CompositeID(PMControlType.Numeric, 227);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetVId { get; } = new CompositeID(PMControlType.Numeric, 228);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisWorkOffsetWId { get; } = new CompositeID(PMControlType.Numeric, 229);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetXId { get; } = new CompositeID(PMControlType.Numeric, 231);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetYId { get; } = new CompositeID(PMControlType.Numeric, 232);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetZId { get; } = new CompositeID(PMControlType.Numeric, 233);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetAId { get; } = new CompositeID(PMControlType.Numeric, 234);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetBId { get; } = new CompositeID(PMControlType.Numeric, 235);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetCId { get; } = new CompositeID(PMControlType.Numeric, 236);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetUId { get; } = new CompositeID(PMControlType.Numeric, 237);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetVId { get; } = new CompositeID(PMControlType.Numeric, 238);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisG92OffsetWId { get; } = new CompositeID(PMControlType.Numeric, 239);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetXId { get; } = new CompositeID(PMControlType.Numeric, 241);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetYId { get; } = new CompositeID(PMControlType.Numeric, 242);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetZId { get; } = new CompositeID(PMControlType.Numeric, 243);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetAId { get; } = new CompositeID(PMControlType.Numeric, 244);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetBId { get; } = new CompositeID(PMControlType.Numeric, 245);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetCId { get; } = new CompositeID(PMControlType.Numeric, 246);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetUId { get; } = new CompositeID(PMControlType.Numeric, 247);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetVId { get; } = new CompositeID(PMControlType.Numeric, 248);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisToolOffsetWId { get; } = new CompositeID(PMControlType.Numeric, 249);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID AxisXandYRotationId { get; } = new CompositeID(PMControlType.Numeric, 250);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisXId { get; } = new CompositeID(PMControlType.Numeric, 251);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisYId { get; } = new CompositeID(PMControlType.Numeric, 252);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisZId { get; } = new CompositeID(PMControlType.Numeric, 253);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisAId { get; } = new CompositeID(PMControlType.Numeric, 254);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisBId { get; } = new CompositeID(PMControlType.Numeric, 255);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisCId { get; } = new CompositeID(PMControlType.Numeric, 256);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisUId { get; } = new CompositeID(PMControlType.Numeric, 257);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisVId { get; } = new CompositeID(PMControlType.Numeric, 258);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID ModelAxisWId { get; } = new CompositeID(PMControlType.Numeric, 259);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogRate { get; } = new CompositeID(PMControlType.Numeric, 401);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogStepId { get; } = new CompositeID(PMControlType.Numeric, 402);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogRateMinId { get; } = new CompositeID(PMControlType.Numeric, 403);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogRateMaxId { get; } = new CompositeID(PMControlType.Numeric, 404);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogRateInUnitsId { get; } = new CompositeID(PMControlType.Numeric, 405);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID CurrentJogModeId { get; } = new CompositeID(PMControlType.Numeric, 406);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogXAnalog { get; } = new CompositeID(PMControlType.Numeric, 410);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogYAnalog { get; } = new CompositeID(PMControlType.Numeric, 411);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogZAnalog { get; } = new CompositeID(PMControlType.Numeric, 412);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogAAnalog { get; } = new CompositeID(PMControlType.Numeric, 413);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogBAnalog { get; } = new CompositeID(PMControlType.Numeric, 414);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogCAnalog { get; } = new CompositeID(PMControlType.Numeric, 415);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogUAnalog { get; } = new CompositeID(PMControlType.Numeric, 416);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogVAnalog { get; } = new CompositeID(PMControlType.Numeric, 417);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID JogWAnalog { get; } = new CompositeID(PMControlType.Numeric, 418);
        /// <summary>
        /// Plasma jog pending value X coordinate
        /// </summary>
        public static CompositeID JogPendMpgXId { get; } = new CompositeID(PMControlType.Numeric, 420);
        /// <summary>
        /// Plasma jog pending value Y coordinate
        /// </summary>
        public static CompositeID JogPendMpgYId { get; } = new CompositeID(PMControlType.Numeric, 421);
        /// <summary>
        /// Plasma jog pending value Z coordinate
        /// </summary>
        public static CompositeID JogPendMpgZId { get; } = new CompositeID(PMControlType.Numeric, 422);
        /// <summary>
        /// Plasma jog pending value A coordinate
        /// </summary>
        public static CompositeID JogPendMpgAId { get; } = new CompositeID(PMControlType.Numeric, 423);
        /// <summary>
        /// Plasma jog pending value B coordinate
        /// </summary>
        public static CompositeID JogPendMpgBId { get; } = new CompositeID(PMControlType.Numeric, 424);
        /// <summary>
        /// Plasma jog pending value C coordinate
        /// </summary>
        public static CompositeID JogPendMpgCId { get; } = new CompositeID(PMControlType.Numeric, 425);
        /// <summary>
        /// Plasma jog pending value U coordinate
        /// </summary>
        public static CompositeID JogPendMpgUId { get; } = new CompositeID(PMControlType.Numeric, 426);
        /// <summary>
        /// Plasma jog pending value V coordinate
        /// </summary>
        public static CompositeID JogPendMpgVId { get; } = new CompositeID(PMControlType.Numeric, 427);
        /// <summary>
        /// Plasma jog pending value W coordinate
        /// </summary>
        public static CompositeID JogPendMpgWId { get; } = new CompositeID(PMControlType.Numeric, 428);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrCurPercent { get; } = new CompositeID(PMControlType.Numeric, 601);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrCurMinuteId { get; } = new CompositeID(PMControlType.Numeric, 602);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrCurRevId { get; } = new CompositeID(PMControlType.Numeric, 603);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrMinId { get; } = new CompositeID(PMControlType.Numeric, 604);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrNormalId { get; } = new CompositeID(PMControlType.Numeric, 605);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrMaxId { get; } = new CompositeID(PMControlType.Numeric, 606);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrRrCurMinuteId { get; } = new CompositeID(PMControlType.Numeric, 607);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID FrOverrideIncrementalId { get; } = new CompositeID(PMControlType.Numeric, 608);
        /// <summary>
        /// Feed rate passed from Gcode
        /// </summary>
        public static CompositeID FeedRateFromGcodeId { get; } = new CompositeID(PMControlType.Numeric, 609);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrCurPercent { get; } = new CompositeID(PMControlType.Numeric, 701);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrCurMinuteId { get; } = new CompositeID(PMControlType.Numeric, 702);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrCurRevId { get; } = new CompositeID(PMControlType.Numeric, 703);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrMinId { get; } = new CompositeID(PMControlType.Numeric, 704);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrNormalId { get; } = new CompositeID(PMControlType.Numeric, 705);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrMaxId { get; } = new CompositeID(PMControlType.Numeric, 706);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID RrOverrideIncrementalId { get; } = new CompositeID(PMControlType.Numeric, 707);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID SpCurPercent { get; } = new CompositeID(PMControlType.Numeric, 801);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID SpCurMinuteId { get; } = new CompositeID(PMControlType.Numeric, 802);
        /// <summary>
        /// Number field (unused)
        /// </summary>
        public static CompositeID SpLowId { get; } = new CompositeID(PMControlType.Numeric, 804);
        /// <summary>
        /// Number field (unused)
        /// </summary>
        public static CompositeID SpNormalId { get; } = new CompositeID(PMControlType.Numeric, 805);
        /// <summary>
        /// Number field (unused)
        /// </summary>
        public static CompositeID SpHighId { get; } = new CompositeID(PMControlType.Numeric, 806);
        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID SpOverrideIncrementalId { get; } = new CompositeID(PMControlType.Numeric, 807);
        /// <summary>
        /// Spindle speed passed from Gcode
        /// </summary>
        public static CompositeID SpindleSpeedFromGcodeId { get; } = new CompositeID(PMControlType.Numeric, 808);

        /// <summary>
        /// ToolNumber Id.
        /// </summary>
        public static CompositeID ToolNumberId { get; } = new CompositeID(PMControlType.Numeric, 901);

        /// <summary>
        /// ToolHeigth Id.
        /// </summary>
        public static CompositeID ToolHeightId { get; } = new CompositeID(PMControlType.Numeric, 902);

        /// <summary>
        /// ToolDiam Id.
        /// </summary>
        public static CompositeID ToolDiamId { get; } = new CompositeID(PMControlType.Numeric, 903);

        /// <summary>
        /// Next com tool number (for messages before change)
        /// </summary>
        public static CompositeID ToolNumberNextId { get; } = new CompositeID(PMControlType.Numeric, 904);

        /// <summary>
        /// Diametr of round hole (cicle probing)
        /// </summary>
        public static CompositeID DiamRoundHole { get; } = new CompositeID(PMControlType.Numeric, 905);

        /// <summary>
        /// Length of square hole (square probing)
        /// </summary>
        public static CompositeID LengthSquareHole { get; } = new CompositeID(PMControlType.Numeric, 906);

        /// <summary>
        /// Width of square hole (square probing)
        /// </summary>
        public static CompositeID WidthSquareHole { get; } = new CompositeID(PMControlType.Numeric, 907);

        /// <summary>
        /// Hole center X (circle probing)
        /// </summary>
        public static CompositeID CenterXRoundHole { get; } = new CompositeID(PMControlType.Numeric, 908);

        /// <summary>
        /// Hole center Y (circle probing)
        /// </summary>
        public static CompositeID CenterYRoundHole { get; } = new CompositeID(PMControlType.Numeric, 909);

        /// <summary>
        /// Hole center X (square probing)
        /// </summary>
        public static CompositeID CenterXSquareHole { get; } = new CompositeID(PMControlType.Numeric, 910);

        /// <summary>
        /// Hole center Y (square probing)
        /// </summary>
        public static CompositeID CenterYSquareHole { get; } = new CompositeID(PMControlType.Numeric, 911);

        /// <summary>
        /// Maksimum probing Z coordinate
        /// </summary>
        public static CompositeID AllowableHeightForSquareStock { get; } = new CompositeID(PMControlType.Numeric, 912);

        /// <summary>
        /// Probing coordinate (not used)
        /// </summary>
        public static CompositeID StepOnYForRotationCS { get; } = new CompositeID(PMControlType.Numeric, 913);

        /// <summary>
        /// Orindal point to search (round workpiece)
        /// </summary>
        public static CompositeID OrientalDiamRoundStock { get; } = new CompositeID(PMControlType.Numeric, 914);

        /// <summary>
        /// Probing coordinate (not used)
        /// </summary>
        public static CompositeID CenterXRoundStock { get; } = new CompositeID(PMControlType.Numeric, 915);

        /// <summary>
        /// Center Y (round workpiece)
        /// </summary>
        public static CompositeID CenterYRoundStock { get; } = new CompositeID(PMControlType.Numeric, 916);

        /// <summary>
        /// Probing coordinate (not used)
        /// </summary>
        public static CompositeID CenterXSquareStock { get; } = new CompositeID(PMControlType.Numeric, 917);

        /// <summary>
        /// Probing coordinate (not used)
        /// </summary>
        public static CompositeID CenterYSquareStock { get; } = new CompositeID(PMControlType.Numeric, 918);

        /// <summary>
        /// Result workpiece (rectangle) lenght which is searched (rectangle workpiece)
        /// </summary>
        public static CompositeID FactLengthSquareStock { get; } = new CompositeID(PMControlType.Numeric, 919);

        /// <summary>
        /// Result workpiece (rectangle) width which is searched (rectangle workpiece)
        /// </summary>
        public static CompositeID FactWidthSquareStock { get; } = new CompositeID(PMControlType.Numeric, 920);

        /// <summary>
        /// Result workpiece (round) diameter which is searched (round woorkpiece)
        /// </summary>
        public static CompositeID FactDiamRoundStock { get; } = new CompositeID(PMControlType.Numeric, 921);

        /// <summary>
        /// Maximum z coordinate for searching (round woorkpiece)
        /// </summary>
        public static CompositeID AllowableHeightForRoundStock { get; } = new CompositeID(PMControlType.Numeric, 922);

        /// <summary>
        /// Moving value for grid to find hole (square hole), not used.
        /// </summary>
        public static CompositeID StepOnYForSquareHole { get; } = new CompositeID(PMControlType.Numeric, 923);

        /// <summary>
        /// Radius around the start point where we are searching the hole.
        /// </summary>
        public static CompositeID SearchingZoneForSquareStock { get; } = new CompositeID(PMControlType.Numeric, 924);

        /// <summary>
        /// X axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitXMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1021);

        /// <summary>
        /// Y axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitYMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1022);

        /// <summary>
        /// Z axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitZMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1023);

        /// <summary>
        /// A axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitAMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1024);

        /// <summary>
        /// B axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitBMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1025);

        /// <summary>
        /// C axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitCMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1026);

        /// <summary>
        /// U axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitUMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1027);

        /// <summary>
        /// V axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitVMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1028);

        /// <summary>
        /// W axis soft limit - working
        /// </summary>
        public static CompositeID AxisSoftLimitWMinusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1029);

        /// <summary>
        /// X axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitXPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1030);

        /// <summary>
        /// Y axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitYPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1031);

        /// <summary>
        /// Z axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitZPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1032);

        /// <summary>
        /// A axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitAPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1033);

        /// <summary>
        /// B axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitBPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1034);

        /// <summary>
        /// C axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitCPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1035);

        /// <summary>
        /// U axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitUPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1036);

        /// <summary>
        /// V axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitVPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1037);

        /// <summary>
        /// W axis soft limit + working
        /// </summary>
        public static CompositeID AxisSoftLimitWPlusWrkId { get; } = new CompositeID(PMControlType.Numeric, 1038);

        /// <summary>
        /// Gantry alignment rectangle along X
        /// </summary>
        public static CompositeID GantryAlignmentRectAlongX { get; } = new CompositeID(PMControlType.Numeric, 1201);

        /// <summary>
        /// Gantry alignment rectangle along Y
        /// </summary>
        public static CompositeID GantryAlignmentRectAlongY { get; } = new CompositeID(PMControlType.Numeric, 1202);

        /// <summary>
        /// Gantry width for alignment
        /// </summary>
        public static CompositeID GantryWidth { get; } = new CompositeID(PMControlType.Numeric, 1203);

        /// <summary>
        /// Gantry axis to alignment
        /// </summary>
        public static CompositeID GantryAxisToAlignment { get; } = new CompositeID(PMControlType.Numeric, 1204);

        /// <summary>
        /// Gantry alignment ideal diagonal
        /// </summary>
        public static CompositeID NumvalGantryAlignmentIdealDiagonal { get; } = new CompositeID(PMControlType.Numeric, 1205);

        /// <summary>
        /// Gantry cut point X coordinate
        /// </summary>
        public static CompositeID GantryPlasmaMark { get; } = new CompositeID(PMControlType.Numeric, 1206);
        
        /// <summary>
        /// Gantry alignment current move stage
        /// </summary>
        public static CompositeID GantryCurrentMoveStage { get; } = new CompositeID(PMControlType.Numeric, 1207);

        /// <summary>
        /// Port number for all parsed and ready for executing movements
        /// </summary>
        public static CompositeID FileGCodeOutPortId { get; } = new CompositeID(PMControlType.Numeric, 2101);

        /// <summary>
        /// Port number for all movements are treated as 3D movements (only file properties)
        /// </summary>
        public static CompositeID File3DPortId { get; } = new CompositeID(PMControlType.Numeric, 2102);
        
        /// <summary>
        /// Port number for GCode input
        /// </summary>
        public static CompositeID FileGCodeInPortId { get; } = new CompositeID(PMControlType.Numeric, 2103);

        /// <summary>
        /// Server state identificator
        /// </summary>
        public static CompositeID DevConnStateId { get; } = new CompositeID(PMControlType.Numeric, 2104);

        /// <summary>
        /// Number of clients currently connected to a service.
        /// </summary>
        public static CompositeID CurSrvClientsConnectedId { get; } = new CompositeID(PMControlType.Numeric, 2105);

        /// <summary>
        /// Module type identificator - readonly
        /// </summary>
        public static CompositeID CurrentModuleTypeId { get; } = new CompositeID(PMControlType.Numeric, 2106);

        /// <summary>
        /// Server state identificator of the second device in service
        /// </summary>
        public static CompositeID DevTHCConnStateId { get; } = new CompositeID(PMControlType.Numeric, 2107);

        /// <summary>
        /// Server - Represent UsedCacheSize.
        /// Number of pending gcode lines in server's memory
        /// </summary>
        public static CompositeID UsedCacheSize { get; } = new CompositeID(PMControlType.Numeric, 2108);
        /// <summary>
        /// Numeric 2109 sits in the server status run (2104 to 2111), right after UsedCacheSize at
        /// 2108. Keep new server readouts inside that run so they do not collide with the license
        /// numbers, which start at 2202.
        /// </summary>
        public static CompositeID ExecutingMacroId { get; } = new CompositeID(PMControlType.Numeric, 2109);

        /// <summary>
        /// Server - Represent ServerProtocolVersion.
        /// </summary>
        public static CompositeID ServerProtocolVersion { get; } = new CompositeID(PMControlType.Numeric, 2110);
        
        /// <summary>
        /// Client - Represent ClientProtocolVersion.
        /// </summary>
        public static CompositeID ClientProtocolVersion { get; } = new CompositeID(PMControlType.Numeric, 2111);

        /// <summary>
        /// License type identificator
        /// </summary>
        public static CompositeID LicenseTypeId { get; } = new CompositeID(PMControlType.Numeric, 2202);

        /// <summary>
        /// Represent RequestTrial.
        /// </summary>
        public static CompositeID RequestTrial { get; } = new CompositeID(PMControlType.Numeric, 2210);

        /// <summary>
        /// Output values
        /// </summary>
        public static CompositeID ActivateOutputId { get; } = new CompositeID(PMControlType.Numeric, 2301);

        /// <summary>
        /// Output values
        /// </summary>
        public static CompositeID DeactivateOutputId { get; } = new CompositeID(PMControlType.Numeric, 2302);

        /// <summary>
        /// Motor 0 traveled distance
        /// </summary>
        public static CompositeID DistanceMotor0 { get; } = new CompositeID(PMControlType.Numeric, 2400);

        /// <summary>
        /// Motor 1 traveled distance
        /// </summary>
        public static CompositeID DistanceMotor1 { get; } = new CompositeID(PMControlType.Numeric, 2401);

        /// <summary>
        /// Motor 2 traveled distance
        /// </summary>
        public static CompositeID DistanceMotor2 { get; } = new CompositeID(PMControlType.Numeric, 2402);

        /// <summary>
        /// Motor 3 traveled distance
        /// </summary>
        public static CompositeID DistanceMotor3 { get; } = new CompositeID(PMControlType.Numeric, 2403);

        /// <summary>
        /// Motor 4 traveled distance
        /// </summary>
        public static CompositeID DistanceMotor4 { get; } = new CompositeID(PMControlType.Numeric, 2404);

        /// <summary>
        /// Motor 5 traveled distance
        /// </summary>
        public static CompositeID DistanceMotor5 { get; } = new CompositeID(PMControlType.Numeric, 2405);

        /// <summary>
        /// Total distance traveled by X and Y axes
        /// </summary>
        public static CompositeID DistanceXY { get; } = new CompositeID(PMControlType.Numeric, 2406);

        /// <summary>
        /// Traveled distance of X and Y axes when plasma was on.
        /// </summary>
        public static CompositeID DistancePlasmaOnXY { get; } = new CompositeID(PMControlType.Numeric, 2407);

        /// <summary>
        /// Pierce count
        /// </summary>
        public static CompositeID CountPierce { get; } = new CompositeID(PMControlType.Numeric, 2408);

        /// <summary>
        /// Number of pierces during oxycutting.
        /// </summary>
        public static CompositeID CountOxyPierce { get; } = new CompositeID(PMControlType.Numeric, 2409);

        /// <summary>
        /// Distance of movies given by G1,G2,G3 in oxygen cutting mode (in plasma mode it is set to 0)
        /// </summary>
        public static CompositeID DistanceXYOxyCutting { get; } = new CompositeID(PMControlType.Numeric, 2410);

        /// <summary>
        /// Time power on
        /// </summary>
        public static CompositeID TimePwr { get; } = new CompositeID(PMControlType.Numeric, 2420);

        /// <summary>
        /// Time CNC idle
        /// </summary>
        public static CompositeID TimeIdle { get; } = new CompositeID(PMControlType.Numeric, 2421);

        /// <summary>
        /// Time GCode executing
        /// </summary>
        public static CompositeID TimeGCode { get; } = new CompositeID(PMControlType.Numeric, 2422);

        /// <summary>
        /// Time plasma on
        /// </summary>
        public static CompositeID TimePlasmaOn { get; } = new CompositeID(PMControlType.Numeric, 2423);

        /// <summary>
        /// Time oxygen cutting executing
        /// </summary>
        public static CompositeID TimeOxyCutting { get; } = new CompositeID(PMControlType.Numeric, 2424);

        /// <summary>
        /// Pipe diameter
        /// </summary>
        public static CompositeID PipeDiameterId { get; } = new CompositeID(PMControlType.Numeric, 3300);

        /// <summary>
        /// Pipe diameter change step
        /// </summary>
        public static CompositeID PipeDiameterIncValId { get; } = new CompositeID(PMControlType.Numeric, 3301);

        /// <summary>
        /// Pipe diameter max possible value
        /// </summary>
        public static CompositeID PipeMaxValueId { get; } = new CompositeID(PMControlType.Numeric, 3302);

        /// <summary>
        /// Gcode - dx Value
        /// </summary>
        public static CompositeID GcodeDxVal { get; } = new CompositeID(PMControlType.Numeric, 4204);

        /// <summary>
        /// Gcode - dy Value
        /// </summary>
        public static CompositeID GcodeDyVal { get; } = new CompositeID(PMControlType.Numeric, 4205);

        /// <summary>
        /// Gcode - dz Value
        /// </summary>
        public static CompositeID GcodeDzVal { get; } = new CompositeID(PMControlType.Numeric, 4206);

        /// <summary>
        /// Run M6
        /// </summary>
        public static CompositeID RunMSix { get; } = new CompositeID(PMControlType.Numeric, 4210);

        /// <summary>
        /// Numeric data parameters
        /// </summary>
        public static CompositeID NumvalUser0 { get; } = new CompositeID(PMControlType.Numeric, 5000);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser1 { get; } = new CompositeID(PMControlType.Numeric, 5001);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser2 { get; } = new CompositeID(PMControlType.Numeric, 5002);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser3 { get; } = new CompositeID(PMControlType.Numeric, 5003);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser4 { get; } = new CompositeID(PMControlType.Numeric, 5004);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser5 { get; } = new CompositeID(PMControlType.Numeric, 5005);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser6 { get; } = new CompositeID(PMControlType.Numeric, 5006);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser7 { get; } = new CompositeID(PMControlType.Numeric, 5007);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser8 { get; } = new CompositeID(PMControlType.Numeric, 5008);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser9 { get; } = new CompositeID(PMControlType.Numeric, 5009);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser10 { get; } = new CompositeID(PMControlType.Numeric, 5010);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser11 { get; } = new CompositeID(PMControlType.Numeric, 5011);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser12 { get; } = new CompositeID(PMControlType.Numeric, 5012);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser13 { get; } = new CompositeID(PMControlType.Numeric, 5013);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser14 { get; } = new CompositeID(PMControlType.Numeric, 5014);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser15 { get; } = new CompositeID(PMControlType.Numeric, 5015);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser16 { get; } = new CompositeID(PMControlType.Numeric, 5016);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser17 { get; } = new CompositeID(PMControlType.Numeric, 5017);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser18 { get; } = new CompositeID(PMControlType.Numeric, 5018);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser19 { get; } = new CompositeID(PMControlType.Numeric, 5019);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser20 { get; } = new CompositeID(PMControlType.Numeric, 5020);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser21 { get; } = new CompositeID(PMControlType.Numeric, 5021);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser22 { get; } = new CompositeID(PMControlType.Numeric, 5022);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser23 { get; } = new CompositeID(PMControlType.Numeric, 5023);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser24 { get; } = new CompositeID(PMControlType.Numeric, 5024);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser25 { get; } = new CompositeID(PMControlType.Numeric, 5025);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser26 { get; } = new CompositeID(PMControlType.Numeric, 5026);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser27 { get; } = new CompositeID(PMControlType.Numeric, 5027);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser28 { get; } = new CompositeID(PMControlType.Numeric, 5028);

        /// <summary>
        /// Number field
        /// </summary>
        public static CompositeID NumvalUser29 { get; } = new CompositeID(PMControlType.Numeric, 5029);

        /// <summary>
        /// Per-tool feed override for tools 1 to 31, numbered 6100 plus the tool number. For
        /// example, tool 7 is 6107 and tool 31 is 6131.
        /// </summary>
        public static CompositeID FroTool01 { get; } = new CompositeID(PMControlType.Numeric, 6101);
        /// <summary>
        /// Tool 2 is 6100 + 2 = 6102. Every member of this run keeps that rule, so a tool's id can
        /// be worked out from its number.
        /// </summary>
        public static CompositeID FroTool02 { get; } = new CompositeID(PMControlType.Numeric, 6102);
        public static CompositeID FroTool03 { get; } = new CompositeID(PMControlType.Numeric, 6103);
        public static CompositeID FroTool04 { get; } = new CompositeID(PMControlType.Numeric, 6104);
        public static CompositeID FroTool05 { get; } = new CompositeID(PMControlType.Numeric, 6105);
        public static CompositeID FroTool06 { get; } = new CompositeID(PMControlType.Numeric, 6106);
        public static CompositeID FroTool07 { get; } = new CompositeID(PMControlType.Numeric, 6107);
        public static CompositeID FroTool08 { get; } = new CompositeID(PMControlType.Numeric, 6108);
        public static CompositeID FroTool09 { get; } = new CompositeID(PMControlType.Numeric, 6109);
        /// <summary>
        /// Tool 10 is 6110. The tool number is the last two digits of the id, without a leading
        /// zero.
        /// </summary>
        public static CompositeID FroTool10 { get; } = new CompositeID(PMControlType.Numeric, 6110);
        public static CompositeID FroTool11 { get; } = new CompositeID(PMControlType.Numeric, 6111);
        public static CompositeID FroTool12 { get; } = new CompositeID(PMControlType.Numeric, 6112);
        public static CompositeID FroTool13 { get; } = new CompositeID(PMControlType.Numeric, 6113);
        public static CompositeID FroTool14 { get; } = new CompositeID(PMControlType.Numeric, 6114);
        public static CompositeID FroTool15 { get; } = new CompositeID(PMControlType.Numeric, 6115);
        public static CompositeID FroTool16 { get; } = new CompositeID(PMControlType.Numeric, 6116);
        public static CompositeID FroTool17 { get; } = new CompositeID(PMControlType.Numeric, 6117);
        public static CompositeID FroTool18 { get; } = new CompositeID(PMControlType.Numeric, 6118);
        public static CompositeID FroTool19 { get; } = new CompositeID(PMControlType.Numeric, 6119);
        public static CompositeID FroTool20 { get; } = new CompositeID(PMControlType.Numeric, 6120);
        public static CompositeID FroTool21 { get; } = new CompositeID(PMControlType.Numeric, 6121);
        public static CompositeID FroTool22 { get; } = new CompositeID(PMControlType.Numeric, 6122);
        public static CompositeID FroTool23 { get; } = new CompositeID(PMControlType.Numeric, 6123);
        public static CompositeID FroTool24 { get; } = new CompositeID(PMControlType.Numeric, 6124);
        public static CompositeID FroTool25 { get; } = new CompositeID(PMControlType.Numeric, 6125);
        public static CompositeID FroTool26 { get; } = new CompositeID(PMControlType.Numeric, 6126);
        public static CompositeID FroTool27 { get; } = new CompositeID(PMControlType.Numeric, 6127);
        public static CompositeID FroTool28 { get; } = new CompositeID(PMControlType.Numeric, 6128);
        public static CompositeID FroTool29 { get; } = new CompositeID(PMControlType.Numeric, 6129);
        /// <summary>
        /// Tool 31 ends the run at 6131. The next block, FroMinTool, starts straight after at 6132,
        /// so a 32nd tool here would take FroMinTool01's number.
        /// </summary>
        public static CompositeID FroTool30 { get; } = new CompositeID(PMControlType.Numeric, 6130);
        public static CompositeID FroTool31 { get; } = new CompositeID(PMControlType.Numeric, 6131);
        /// <summary>
        /// Per-tool minimum override, numbered 6131 plus the tool number. For example, tool 1 is
        /// 6132 and tool 31 is 6162.
        /// </summary>
        public static CompositeID FroMinTool01 { get; } = new CompositeID(PMControlType.Numeric, 6132);
        /// <summary>
        /// Tool 2 is 6131 + 2 = 6133. Unlike FroTool, the last two digits here are not the tool
        /// number.
        /// </summary>
        public static CompositeID FroMinTool02 { get; } = new CompositeID(PMControlType.Numeric, 6133);
        public static CompositeID FroMinTool03 { get; } = new CompositeID(PMControlType.Numeric, 6134);
        public static CompositeID FroMinTool04 { get; } = new CompositeID(PMControlType.Numeric, 6135);
        public static CompositeID FroMinTool05 { get; } = new CompositeID(PMControlType.Numeric, 6136);
        public static CompositeID FroMinTool06 { get; } = new CompositeID(PMControlType.Numeric, 6137);
        public static CompositeID FroMinTool07 { get; } = new CompositeID(PMControlType.Numeric, 6138);
        public static CompositeID FroMinTool08 { get; } = new CompositeID(PMControlType.Numeric, 6139);
        public static CompositeID FroMinTool09 { get; } = new CompositeID(PMControlType.Numeric, 6140);
        /// <summary>
        /// Tool 10 is 6131 + 10 = 6141.
        /// </summary>
        public static CompositeID FroMinTool10 { get; } = new CompositeID(PMControlType.Numeric, 6141);
        public static CompositeID FroMinTool11 { get; } = new CompositeID(PMControlType.Numeric, 6142);
        public static CompositeID FroMinTool12 { get; } = new CompositeID(PMControlType.Numeric, 6143);
        public static CompositeID FroMinTool13 { get; } = new CompositeID(PMControlType.Numeric, 6144);
        public static CompositeID FroMinTool14 { get; } = new CompositeID(PMControlType.Numeric, 6145);
        public static CompositeID FroMinTool15 { get; } = new CompositeID(PMControlType.Numeric, 6146);
        public static CompositeID FroMinTool16 { get; } = new CompositeID(PMControlType.Numeric, 6147);
        public static CompositeID FroMinTool17 { get; } = new CompositeID(PMControlType.Numeric, 6148);
        public static CompositeID FroMinTool18 { get; } = new CompositeID(PMControlType.Numeric, 6149);
        public static CompositeID FroMinTool19 { get; } = new CompositeID(PMControlType.Numeric, 6150);
        public static CompositeID FroMinTool20 { get; } = new CompositeID(PMControlType.Numeric, 6151);
        public static CompositeID FroMinTool21 { get; } = new CompositeID(PMControlType.Numeric, 6152);
        public static CompositeID FroMinTool22 { get; } = new CompositeID(PMControlType.Numeric, 6153);
        public static CompositeID FroMinTool23 { get; } = new CompositeID(PMControlType.Numeric, 6154);
        public static CompositeID FroMinTool24 { get; } = new CompositeID(PMControlType.Numeric, 6155);
        public static CompositeID FroMinTool25 { get; } = new CompositeID(PMControlType.Numeric, 6156);
        public static CompositeID FroMinTool26 { get; } = new CompositeID(PMControlType.Numeric, 6157);
        public static CompositeID FroMinTool27 { get; } = new CompositeID(PMControlType.Numeric, 6158);
        public static CompositeID FroMinTool28 { get; } = new CompositeID(PMControlType.Numeric, 6159);
        public static CompositeID FroMinTool29 { get; } = new CompositeID(PMControlType.Numeric, 6160);
        public static CompositeID FroMinTool30 { get; } = new CompositeID(PMControlType.Numeric, 6161);
        /// <summary>
        /// Tool 31 is 6162, the end of the minimum block. FroMaxTool01 takes 6163 next.
        /// </summary>
        public static CompositeID FroMinTool31 { get; } = new CompositeID(PMControlType.Numeric, 6162);
        /// <summary>
        /// Per-tool maximum override, numbered 6162 plus the tool number. For example, tool 1 is
        /// 6163 and tool 31 is 6193.
        /// </summary>
        public static CompositeID FroMaxTool01 { get; } = new CompositeID(PMControlType.Numeric, 6163);
        /// <summary>
        /// Tool 2 is 6162 + 2 = 6164.
        /// </summary>
        public static CompositeID FroMaxTool02 { get; } = new CompositeID(PMControlType.Numeric, 6164);
        public static CompositeID FroMaxTool03 { get; } = new CompositeID(PMControlType.Numeric, 6165);
        public static CompositeID FroMaxTool04 { get; } = new CompositeID(PMControlType.Numeric, 6166);
        public static CompositeID FroMaxTool05 { get; } = new CompositeID(PMControlType.Numeric, 6167);
        public static CompositeID FroMaxTool06 { get; } = new CompositeID(PMControlType.Numeric, 6168);
        public static CompositeID FroMaxTool07 { get; } = new CompositeID(PMControlType.Numeric, 6169);
        public static CompositeID FroMaxTool08 { get; } = new CompositeID(PMControlType.Numeric, 6170);
        public static CompositeID FroMaxTool09 { get; } = new CompositeID(PMControlType.Numeric, 6171);
        /// <summary>
        /// Tool 10 is 6162 + 10 = 6172.
        /// </summary>
        public static CompositeID FroMaxTool10 { get; } = new CompositeID(PMControlType.Numeric, 6172);
        public static CompositeID FroMaxTool11 { get; } = new CompositeID(PMControlType.Numeric, 6173);
        public static CompositeID FroMaxTool12 { get; } = new CompositeID(PMControlType.Numeric, 6174);
        public static CompositeID FroMaxTool13 { get; } = new CompositeID(PMControlType.Numeric, 6175);
        public static CompositeID FroMaxTool14 { get; } = new CompositeID(PMControlType.Numeric, 6176);
        public static CompositeID FroMaxTool15 { get; } = new CompositeID(PMControlType.Numeric, 6177);
        public static CompositeID FroMaxTool16 { get; } = new CompositeID(PMControlType.Numeric, 6178);
        public static CompositeID FroMaxTool17 { get; } = new CompositeID(PMControlType.Numeric, 6179);
        public static CompositeID FroMaxTool18 { get; } = new CompositeID(PMControlType.Numeric, 6180);
        public static CompositeID FroMaxTool19 { get; } = new CompositeID(PMControlType.Numeric, 6181);
        public static CompositeID FroMaxTool20 { get; } = new CompositeID(PMControlType.Numeric, 6182);
        public static CompositeID FroMaxTool21 { get; } = new CompositeID(PMControlType.Numeric, 6183);
        public static CompositeID FroMaxTool22 { get; } = new CompositeID(PMControlType.Numeric, 6184);
        public static CompositeID FroMaxTool23 { get; } = new CompositeID(PMControlType.Numeric, 6185);
        public static CompositeID FroMaxTool24 { get; } = new CompositeID(PMControlType.Numeric, 6186);
        public static CompositeID FroMaxTool25 { get; } = new CompositeID(PMControlType.Numeric, 6187);
        public static CompositeID FroMaxTool26 { get; } = new CompositeID(PMControlType.Numeric, 6188);
        public static CompositeID FroMaxTool27 { get; } = new CompositeID(PMControlType.Numeric, 6189);
        public static CompositeID FroMaxTool28 { get; } = new CompositeID(PMControlType.Numeric, 6190);
        public static CompositeID FroMaxTool29 { get; } = new CompositeID(PMControlType.Numeric, 6191);
        public static CompositeID FroMaxTool30 { get; } = new CompositeID(PMControlType.Numeric, 6192);
        /// <summary>
        /// Tool 31 is 6193. The numbers 6194 to 6200 are left free before the G-code feed block.
        /// </summary>
        public static CompositeID FroMaxTool31 { get; } = new CompositeID(PMControlType.Numeric, 6193);
        /// <summary>
        /// Per-tool feed taken from G-code, numbered 6200 plus the tool number. For example, tool 1
        /// is 6201 and tool 31 is 6231.
        /// </summary>
        public static CompositeID GcodeFeedTool01 { get; } = new CompositeID(PMControlType.Numeric, 6201);
        /// <summary>
        /// Tool 2 is 6202. As with FroTool, the last two digits are the tool number.
        /// </summary>
        public static CompositeID GcodeFeedTool02 { get; } = new CompositeID(PMControlType.Numeric, 6202);
        public static CompositeID GcodeFeedTool03 { get; } = new CompositeID(PMControlType.Numeric, 6203);
        public static CompositeID GcodeFeedTool04 { get; } = new CompositeID(PMControlType.Numeric, 6204);
        public static CompositeID GcodeFeedTool05 { get; } = new CompositeID(PMControlType.Numeric, 6205);
        public static CompositeID GcodeFeedTool06 { get; } = new CompositeID(PMControlType.Numeric, 6206);
        public static CompositeID GcodeFeedTool07 { get; } = new CompositeID(PMControlType.Numeric, 6207);
        public static CompositeID GcodeFeedTool08 { get; } = new CompositeID(PMControlType.Numeric, 6208);
        public static CompositeID GcodeFeedTool09 { get; } = new CompositeID(PMControlType.Numeric, 6209);
        /// <summary>
        /// Tool 10 is 6210.
        /// </summary>
        public static CompositeID GcodeFeedTool10 { get; } = new CompositeID(PMControlType.Numeric, 6210);
        public static CompositeID GcodeFeedTool11 { get; } = new CompositeID(PMControlType.Numeric, 6211);
        public static CompositeID GcodeFeedTool12 { get; } = new CompositeID(PMControlType.Numeric, 6212);
        public static CompositeID GcodeFeedTool13 { get; } = new CompositeID(PMControlType.Numeric, 6213);
        public static CompositeID GcodeFeedTool14 { get; } = new CompositeID(PMControlType.Numeric, 6214);
        public static CompositeID GcodeFeedTool15 { get; } = new CompositeID(PMControlType.Numeric, 6215);
        public static CompositeID GcodeFeedTool16 { get; } = new CompositeID(PMControlType.Numeric, 6216);
        public static CompositeID GcodeFeedTool17 { get; } = new CompositeID(PMControlType.Numeric, 6217);
        public static CompositeID GcodeFeedTool18 { get; } = new CompositeID(PMControlType.Numeric, 6218);
        public static CompositeID GcodeFeedTool19 { get; } = new CompositeID(PMControlType.Numeric, 6219);
        public static CompositeID GcodeFeedTool20 { get; } = new CompositeID(PMControlType.Numeric, 6220);
        public static CompositeID GcodeFeedTool21 { get; } = new CompositeID(PMControlType.Numeric, 6221);
        public static CompositeID GcodeFeedTool22 { get; } = new CompositeID(PMControlType.Numeric, 6222);
        public static CompositeID GcodeFeedTool23 { get; } = new CompositeID(PMControlType.Numeric, 6223);
        public static CompositeID GcodeFeedTool24 { get; } = new CompositeID(PMControlType.Numeric, 6224);
        public static CompositeID GcodeFeedTool25 { get; } = new CompositeID(PMControlType.Numeric, 6225);
        public static CompositeID GcodeFeedTool26 { get; } = new CompositeID(PMControlType.Numeric, 6226);
        public static CompositeID GcodeFeedTool27 { get; } = new CompositeID(PMControlType.Numeric, 6227);
        public static CompositeID GcodeFeedTool28 { get; } = new CompositeID(PMControlType.Numeric, 6228);
        public static CompositeID GcodeFeedTool29 { get; } = new CompositeID(PMControlType.Numeric, 6229);
        public static CompositeID GcodeFeedTool30 { get; } = new CompositeID(PMControlType.Numeric, 6230);
        /// <summary>
        /// Tool 31 is 6231. FroIncTool01 continues at 6232, so this block cannot grow without
        /// renumbering.
        /// </summary>
        public static CompositeID GcodeFeedTool31 { get; } = new CompositeID(PMControlType.Numeric, 6231);
        /// <summary>
        /// froCorToolCommand value for tool 1
        /// </summary>
        public static CompositeID FroIncTool01 { get; } = new CompositeID(PMControlType.Numeric, 6232);
        /// <summary>
        /// ..... for tool 2
        /// </summary>
        public static CompositeID FroIncTool02 { get; } = new CompositeID(PMControlType.Numeric, 6233);
        /// <summary>
        /// ..... for tool 3
        /// </summary>
        public static CompositeID FroIncTool03 { get; } = new CompositeID(PMControlType.Numeric, 6234);
        /// <summary>
        /// Tool 4 is 6231 + 4 = 6235. Each FroIncTool id is 6231 plus the tool number, from 6232
        /// for tool 1 up to 6262 for tool 31.
        /// </summary>
        public static CompositeID FroIncTool04 { get; } = new CompositeID(PMControlType.Numeric, 6235);
        /// <summary>
        /// Tool 5 is 6231 + 5 = 6236.
        /// </summary>
        public static CompositeID FroIncTool05 { get; } = new CompositeID(PMControlType.Numeric, 6236);
        public static CompositeID FroIncTool06 { get; } = new CompositeID(PMControlType.Numeric, 6237);
        public static CompositeID FroIncTool07 { get; } = new CompositeID(PMControlType.Numeric, 6238);
        public static CompositeID FroIncTool08 { get; } = new CompositeID(PMControlType.Numeric, 6239);
        public static CompositeID FroIncTool09 { get; } = new CompositeID(PMControlType.Numeric, 6240);
        /// <summary>
        /// Tool 10 is 6231 + 10 = 6241.
        /// </summary>
        public static CompositeID FroIncTool10 { get; } = new CompositeID(PMControlType.Numeric, 6241);
        public static CompositeID FroIncTool11 { get; } = new CompositeID(PMControlType.Numeric, 6242);
        public static CompositeID FroIncTool12 { get; } = new CompositeID(PMControlType.Numeric, 6243);
        public static CompositeID FroIncTool13 { get; } = new CompositeID(PMControlType.Numeric, 6244);
        public static CompositeID FroIncTool14 { get; } = new CompositeID(PMControlType.Numeric, 6245);
        public static CompositeID FroIncTool15 { get; } = new CompositeID(PMControlType.Numeric, 6246);
        public static CompositeID FroIncTool16 { get; } = new CompositeID(PMControlType.Numeric, 6247);
        public static CompositeID FroIncTool17 { get; } = new CompositeID(PMControlType.Numeric, 6248);
        public static CompositeID FroIncTool18 { get; } = new CompositeID(PMControlType.Numeric, 6249);
        public static CompositeID FroIncTool19 { get; } = new CompositeID(PMControlType.Numeric, 6250);
        /// <summary>
        /// Tool 20 is 6231 + 20 = 6251.
        /// </summary>
        public static CompositeID FroIncTool20 { get; } = new CompositeID(PMControlType.Numeric, 6251);
        public static CompositeID FroIncTool21 { get; } = new CompositeID(PMControlType.Numeric, 6252);
        public static CompositeID FroIncTool22 { get; } = new CompositeID(PMControlType.Numeric, 6253);
        public static CompositeID FroIncTool23 { get; } = new CompositeID(PMControlType.Numeric, 6254);
        public static CompositeID FroIncTool24 { get; } = new CompositeID(PMControlType.Numeric, 6255);
        public static CompositeID FroIncTool25 { get; } = new CompositeID(PMControlType.Numeric, 6256);
        public static CompositeID FroIncTool26 { get; } = new CompositeID(PMControlType.Numeric, 6257);
        public static CompositeID FroIncTool27 { get; } = new CompositeID(PMControlType.Numeric, 6258);
        public static CompositeID FroIncTool28 { get; } = new CompositeID(PMControlType.Numeric, 6259);
        public static CompositeID FroIncTool29 { get; } = new CompositeID(PMControlType.Numeric, 6260);
        /// <summary>
        /// Tool 30 is 6231 + 30 = 6261. Tool 31 follows at 6262, and the Velmeria values continue
        /// from 6263.
        /// </summary>
        public static CompositeID FroIncTool30 { get; } = new CompositeID(PMControlType.Numeric, 6261);
        /// <summary>
        /// frCorToolCommand value for tool 31
        /// </summary>
        public static CompositeID FroIncTool31 { get; } = new CompositeID(PMControlType.Numeric, 6262);

        /// <summary>
        /// Capex prepare - X correction value
        /// </summary>
        public static CompositeID VelmeriaWdPrepX { get; } = new CompositeID(PMControlType.Numeric, 6263);

        /// <summary>
        /// Capex prepare - Y correction value
        /// </summary>
        public static CompositeID VelmeriaWdPrepY { get; } = new CompositeID(PMControlType.Numeric, 6264);

        /// <summary>
        /// C correction value (current angle correction)
        /// </summary>
        public static CompositeID VelmeriaWdPrepC { get; } = new CompositeID(PMControlType.Numeric, 6265);

        /// <summary>
        /// Spindle speed correction value
        /// </summary>
        public static CompositeID VelmeriaWsSpindleFroCor { get; } = new CompositeID(PMControlType.Numeric, 6266);

        /// <summary>
        /// additional spindle speed in %
        /// </summary>
        public static CompositeID SpCurPercentAdditional { get; } = new CompositeID(PMControlType.Numeric, 6267);
        /// <summary>
        ///  Flow concrete
        /// </summary>
        public static CompositeID ConcreteFlowSsoHitherPercent { get; } = new CompositeID(PMControlType.Numeric, 6268);
        /// <summary>
        ///  Flow concrete
        /// </summary>
        public static CompositeID ConcreteFlowSsoFartherPercent { get; } = new CompositeID(PMControlType.Numeric, 6269);
        
        /// <summary>
        /// Cornervelocity tolerance
        /// </summary>
        public static CompositeID CVToleranceId { get; } = new CompositeID(PMControlType.Numeric, 11002);
        
        /// <summary>
        /// feedrate_init
        /// </summary>
        public static CompositeID FeedrateInitId { get; } = new CompositeID(PMControlType.Numeric, 11003);

        /// <summary>
        /// Gcode panel - go to first line
        /// </summary>
        public static CompositeID BtnGCodeFirstLineId { get; } = new CompositeID(PMControlType.Button, 101);

        /// <summary>
        /// Gcode panel - go to prev(10) lines
        /// </summary>
        public static CompositeID BtnGCodeFastLineUpId { get; } = new CompositeID(PMControlType.Button, 102);

        /// <summary>
        /// Gcode panel - go to prev line
        /// </summary>
        public static CompositeID BtnGCodeOneLineUpId { get; } = new CompositeID(PMControlType.Button, 103);

        /// <summary>
        /// Gcode panel - go to next line
        /// </summary>
        public static CompositeID BtnGCodeOneLineDownId { get; } = new CompositeID(PMControlType.Button, 104);

        /// <summary>
        /// Gcode panel - go to next(10) lines
        /// </summary>
        public static CompositeID BtnGCodeFastLineDownId { get; } = new CompositeID(PMControlType.Button, 105);

        /// <summary>
        /// Gcode panel - go to last line
        /// </summary>
        public static CompositeID BtnGCodeLastLineId { get; } = new CompositeID(PMControlType.Button, 106);

        /// <summary>
        /// Gcode panel - enter command to execution
        /// </summary>
        public static CompositeID BtnMdiEnterId { get; } = new CompositeID(PMControlType.Button, 107);

        /// <summary>
        /// Gcode panel - load file
        /// </summary>
        public static CompositeID BtnLoadGCodeId { get; } = new CompositeID(PMControlType.Button, 108);

        /// <summary>
        /// Gcode panel - edit file
        /// </summary>
        public static CompositeID BtnEditGCodeId { get; } = new CompositeID(PMControlType.Button, 110);

        /// <summary>
        /// Gcode panel - load false file (close)
        /// </summary>
        public static CompositeID BtnCloseGCodeId { get; } = new CompositeID(PMControlType.Button, 111);

        /// <summary>
        /// Gcode panel - check file
        /// </summary>
        public static CompositeID BtnCalculateTimeId { get; } = new CompositeID(PMControlType.Button, 112);

        /// <summary>
        /// Gcode panel - re open without cache
        /// </summary>
        public static CompositeID BtnReopenWithoutCache { get; } = new CompositeID(PMControlType.Button, 113);

        /// <summary>
        /// Gcode open the most recent file
        /// </summary>
        public static CompositeID BtnLoadRecentGCodeId { get; } = new CompositeID(PMControlType.Button, 114);

        /// <summary>
        /// Gcode go to the previous contour
        /// </summary>
        public static CompositeID BtnGCodePrevContourId { get; } = new CompositeID(PMControlType.Button, 115);

        /// <summary>
        /// Gcode go to the next contour
        /// </summary>
        public static CompositeID BtnGCodeNextContourId { get; } = new CompositeID(PMControlType.Button, 116);

        /// <summary>
        /// Activate the selected line to execute
        /// </summary>
        public static CompositeID BtnSetCurrentLineToExecuteId { get; } = new CompositeID(PMControlType.Button, 117);

        /// <summary>
        /// Clear G code cache.
        /// </summary>
        public static CompositeID BtnClearGCodeCacheId { get; } = new CompositeID(PMControlType.Button, 150);
        
        /// <summary>
        /// Update license info.
        /// </summary>
        public static CompositeID BtnUpdateLicenseInfo { get; } = new CompositeID(PMControlType.Button, 151);

        /// <summary>
        /// Machine control - rewind
        /// </summary>
        public static CompositeID BtnGcodeRewindId { get; } = new CompositeID(PMControlType.Button, 152);

        /// <summary>
        /// Machine control zero axis0 position
        /// </summary>
        public static CompositeID BtnZeroXId { get; } = new CompositeID(PMControlType.Button, 201);

        /// <summary>
        /// Machine control zero axis1 position
        /// </summary>
        public static CompositeID BtnZeroYId { get; } = new CompositeID(PMControlType.Button, 202);

        /// <summary>
        /// Machine control zero axis2 position
        /// </summary>
        public static CompositeID BtnZeroZId { get; } = new CompositeID(PMControlType.Button, 203);

        /// <summary>
        /// Machine control zero axis3 position
        /// </summary>
        public static CompositeID BtnZeroAId { get; } = new CompositeID(PMControlType.Button, 204);

        /// <summary>
        /// Machine control zero axis4 position
        /// </summary>
        public static CompositeID BtnZeroBId { get; } = new CompositeID(PMControlType.Button, 205);

        /// <summary>
        /// Machine control zero axis5 position
        /// </summary>
        public static CompositeID BtnZeroCId { get; } = new CompositeID(PMControlType.Button, 206);

        /// <summary>
        /// Machine control zero axis6 position
        /// </summary>
        public static CompositeID BtnZeroUId { get; } = new CompositeID(PMControlType.Button, 207);

        /// <summary>
        /// Machine control zero axis7 position
        /// </summary>
        public static CompositeID BtnZeroVId { get; } = new CompositeID(PMControlType.Button, 208);

        /// <summary>
        /// Machine control zero axis8 position
        /// </summary>
        public static CompositeID BtnZeroWId { get; } = new CompositeID(PMControlType.Button, 209);

        /// <summary>
        /// Machine control homing and zero axes
        /// </summary>
        public static CompositeID BtnHomingAndZeroId { get; } = new CompositeID(PMControlType.Button, 210);

        /// <summary>
        /// Machine control homing axes
        /// </summary>
        public static CompositeID BtnHomingId { get; } = new CompositeID(PMControlType.Button, 211);

        /// <summary>
        /// Machine control set M coordinate system
        /// </summary>
        public static CompositeID BtnMCoordId { get; } = new CompositeID(PMControlType.Button, 212);

        /// <summary>
        /// Machine control no soft limits
        /// </summary>
        public static CompositeID BtnSoftLimitsId { get; } = new CompositeID(PMControlType.Button, 213);
        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeXId { get; } = new CompositeID(PMControlType.Button, 214);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeYId { get; } = new CompositeID(PMControlType.Button, 215);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeZId { get; } = new CompositeID(PMControlType.Button, 216);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeAId { get; } = new CompositeID(PMControlType.Button, 217);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeBId { get; } = new CompositeID(PMControlType.Button, 218);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeCId { get; } = new CompositeID(PMControlType.Button, 219);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeUId { get; } = new CompositeID(PMControlType.Button, 220);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeVId { get; } = new CompositeID(PMControlType.Button, 221);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHomeWId { get; } = new CompositeID(PMControlType.Button, 222);

        /// <summary>
        /// First position for aligning the Gantry
        /// </summary>
        public static CompositeID BtnFirstAlignmentPositionId { get; } = new CompositeID(PMControlType.Button, 223);

        /// <summary>
        /// Second position for aligning the Gantry
        /// </summary>
        public static CompositeID BtnSecondAlignmentPositionId { get; } = new CompositeID(PMControlType.Button, 224);

        /// <summary>
        /// Delete gantry alignment values
        /// </summary>
        public static CompositeID BtnClearAlignmentId { get; } = new CompositeID(PMControlType.Button, 225);

        /// <summary>
        /// The per-axis half buttons run X, Y, Z, A, B, C, U, V, W from 226 to 234. Each is the
        /// matching BtnZero button plus 25; for example, BtnZeroXId 201 + 25 = 226.
        /// </summary>
        public static CompositeID BtnHalfXId { get; } = new CompositeID(PMControlType.Button, 226);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfYId { get; } = new CompositeID(PMControlType.Button, 227);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfZId { get; } = new CompositeID(PMControlType.Button, 228);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfAId { get; } = new CompositeID(PMControlType.Button, 229);
        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfBId { get; } = new CompositeID(PMControlType.Button, 230);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfCId { get; } = new CompositeID(PMControlType.Button, 231);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfUId { get; } = new CompositeID(PMControlType.Button, 232);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfVId { get; } = new CompositeID(PMControlType.Button, 233);

        /// <summary>
        /// Not able to use it! Duplicated identifier (NoticePanel control)
        /// </summary>
        public static CompositeID BtnHalfWId { get; } = new CompositeID(PMControlType.Button, 234);
        
        /// <summary>
        /// Safe move device from current position simultaneously for all axis
        /// </summary>
        public static CompositeID BtnSafeZId { get; } = new CompositeID(PMControlType.Button, 235);

        /// <summary>
        /// Selecting the coordinate system G54
        /// </summary>
        public static CompositeID BtnSelectG54Id { get; } = new CompositeID(PMControlType.Button, 236);

        /// <summary>
        /// Selecting the coordinate system G55
        /// </summary>
        public static CompositeID BtnSelectG55Id { get; } = new CompositeID(PMControlType.Button, 237);

        /// <summary>
        /// Selecting the coordinate system G56
        /// </summary>
        public static CompositeID BtnSelectG56Id { get; } = new CompositeID(PMControlType.Button, 238);

        /// <summary>
        /// Selecting the coordinate system G57
        /// </summary>
        public static CompositeID BtnSelectG57Id { get; } = new CompositeID(PMControlType.Button, 239);

        /// <summary>
        /// Selecting the coordinate system G58
        /// </summary>
        public static CompositeID BtnSelectG58Id { get; } = new CompositeID(PMControlType.Button, 240);

        /// <summary>
        /// Selecting the coordinate system G59
        /// </summary>
        public static CompositeID BtnSelectG59Id { get; } = new CompositeID(PMControlType.Button, 241);

        /// <summary>
        /// Cancel the limits of the X axis
        /// </summary>
        public static CompositeID BtnSoftLimitsX { get; } = new CompositeID(PMControlType.Button, 242);

        /// <summary>
        /// Cancel the limits of the Y axis
        /// </summary>
        public static CompositeID BtnSoftLimitsY { get; } = new CompositeID(PMControlType.Button, 243);

        /// <summary>
        /// Cancel the limits of the Z axis
        /// </summary>
        public static CompositeID BtnSoftLimitsZ { get; } = new CompositeID(PMControlType.Button, 244);

        /// <summary>
        /// Cancel the limits of the A axis
        /// </summary>
        public static CompositeID BtnSoftLimitsA { get; } = new CompositeID(PMControlType.Button, 245);

        /// <summary>
        /// Cancel the limits of the B axis
        /// </summary>
        public static CompositeID BtnSoftLimitsB { get; } = new CompositeID(PMControlType.Button, 246);

        /// <summary>
        /// Cancel the limits of the C axis
        /// </summary>
        public static CompositeID BtnSoftLimitsC { get; } = new CompositeID(PMControlType.Button, 247);

        /// <summary>
        /// Cancel the limits of the U axis
        /// </summary>
        public static CompositeID BtnSoftLimitsU { get; } = new CompositeID(PMControlType.Button, 248);

        /// <summary>
        /// Cancel the limits of the V axis
        /// </summary>
        public static CompositeID BtnSoftLimitsV { get; } = new CompositeID(PMControlType.Button, 249);

        /// <summary>
        /// Cancel the limits of the W axis
        /// </summary>
        public static CompositeID BtnSoftLimitsW { get; } = new CompositeID(PMControlType.Button, 250);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedX { get; } = new CompositeID(PMControlType.Button, 251);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedY { get; } = new CompositeID(PMControlType.Button, 252);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedZ { get; } = new CompositeID(PMControlType.Button, 253);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedA { get; } = new CompositeID(PMControlType.Button, 254);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedB { get; } = new CompositeID(PMControlType.Button, 255);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedC { get; } = new CompositeID(PMControlType.Button, 256);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedU { get; } = new CompositeID(PMControlType.Button, 257);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedV { get; } = new CompositeID(PMControlType.Button, 258);

        /// <summary>
        /// Force to set "referenced" Led. Only for PC simulation!
        /// </summary>
        public static CompositeID BtnRefForcedW { get; } = new CompositeID(PMControlType.Button, 259);

        /// <summary>
        /// Button 260 comes straight after the forced-reference buttons 251 to 259, and
        /// BtnReturnToFirstAlignmentPosition takes 261 next.
        /// </summary>
        public static CompositeID BtnSetActiveMotorsAll { get; } = new CompositeID(PMControlType.Button, 260);

        /// <summary>
        /// Return to first alignment position. (Gantry control panel)
        /// </summary>
        public static CompositeID BtnReturnToFirstAlignmentPosition { get; } = new CompositeID(PMControlType.Button, 261);

        /// <summary>
        /// Server control - machine start
        /// </summary>
        public static CompositeID BtnMachineStartId { get; } = new CompositeID(PMControlType.Button, 301);

        /// <summary>
        /// Server control - machine stop
        /// </summary>
        public static CompositeID BtnMachineStopId { get; } = new CompositeID(PMControlType.Button, 303);

        /// <summary>
        /// Server control - enable machine
        /// </summary>
        public static CompositeID BtnMachineEnableId { get; } = new CompositeID(PMControlType.Button, 305);

        /// <summary>
        /// Invert code (run)
        /// </summary>
        public static CompositeID BtnGCodeStartLineId { get; } = new CompositeID(PMControlType.Button, 308);

        /// <summary>
        /// Invert code (reverse run)
        /// </summary>
        public static CompositeID BtnGCodeReverseRunId { get; } = new CompositeID(PMControlType.Button, 309);

        /// <summary>
        /// BtnGCodeStartLineId - run selected gcode line
        /// </summary>
        public static CompositeID BtnGCodeExecuteLineId { get; } = new CompositeID(PMControlType.Button, 310);

        /// <summary>
        /// Talsarel simulation start
        /// </summary>
        public static CompositeID BtnTalsarelSimulationStart { get; } = new CompositeID(PMControlType.Button, 311);

        /// <summary>
        /// Hold run forward
        /// </summary>
        public static CompositeID BtnHoldRunForward { get; } = new CompositeID(PMControlType.Button, 312);

        /// <summary>
        /// Hold run reverse
        /// </summary>
        public static CompositeID BtnHoldRunReverse { get; } = new CompositeID(PMControlType.Button, 313);

        /// <summary>
        /// Cut button on TALSAREL control panel
        /// </summary>
        public static CompositeID BtnStopAndRewind { get; } = new CompositeID(PMControlType.Button, 314);

        /// <summary>
        /// Btn on TALSAREL capex control panel
        /// </summary>
        public static CompositeID BtnVelmeriaWireBreak { get; } = new CompositeID(PMControlType.Button, 315);

        /// <summary>
        /// Jog0 - Zero button
        /// </summary>
        public static CompositeID BtnJogZeroId { get; } = new CompositeID(PMControlType.Button, 401);

        /// <summary>
        /// Jog0 - Axes1 minus
        /// </summary>
        public static CompositeID BtnJogXMinusId { get; } = new CompositeID(PMControlType.Button, 402);

        /// <summary>
        /// Jog0 - Axes1 plus
        /// </summary>
        public static CompositeID BtnJogXPlusId { get; } = new CompositeID(PMControlType.Button, 403);

        /// <summary>
        /// Jog1 - Axes2 minus
        /// </summary>
        public static CompositeID BtnJogYMinusId { get; } = new CompositeID(PMControlType.Button, 404);

        /// <summary>
        /// Jog1 - Axes2 plus
        /// </summary>
        public static CompositeID BtnJogYPlusId { get; } = new CompositeID(PMControlType.Button, 405);

        /// <summary>
        /// Jog2 - Axes3 minus
        /// </summary>
        public static CompositeID BtnJogZMinusId { get; } = new CompositeID(PMControlType.Button, 406);

        /// <summary>
        /// Jog2 - Axes3 plus
        /// </summary>
        public static CompositeID BtnJogZPlusId { get; } = new CompositeID(PMControlType.Button, 407);

        /// <summary>
        /// Jog2 - Axes4 minus
        /// </summary>
        public static CompositeID BtnJogAMinusId { get; } = new CompositeID(PMControlType.Button, 408);

        /// <summary>
        /// Jog2 - Axes4 plus
        /// </summary>
        public static CompositeID BtnJogAPlusId { get; } = new CompositeID(PMControlType.Button, 409);

        /// <summary>
        /// Jog3 - Axes5 minus
        /// </summary>
        public static CompositeID BtnJogBMinusId { get; } = new CompositeID(PMControlType.Button, 410);

        /// <summary>
        /// Jog3 - Axes5 plus
        /// </summary>
        public static CompositeID BtnJogBPlusId { get; } = new CompositeID(PMControlType.Button, 411);

        /// <summary>
        /// Jog4 - Axes6 minus
        /// </summary>
        public static CompositeID BtnJogCMinusId { get; } = new CompositeID(PMControlType.Button, 412);

        /// <summary>
        /// Jog4 - Axes6 plus
        /// </summary>
        public static CompositeID BtnJogCPlusId { get; } = new CompositeID(PMControlType.Button, 413);

        /// <summary>
        /// Jog5 - Axes7 minus
        /// </summary>
        public static CompositeID BtnJogUMinusId { get; } = new CompositeID(PMControlType.Button, 414);

        /// <summary>
        /// Jog5 - Axes7 plus
        /// </summary>
        public static CompositeID BtnJogUPlusId { get; } = new CompositeID(PMControlType.Button, 415);

        /// <summary>
        /// Jog6 - Axes8 minus
        /// </summary>
        public static CompositeID BtnJogVMinusId { get; } = new CompositeID(PMControlType.Button, 416);

        /// <summary>
        /// Jog6 - Axes8 plus
        /// </summary>
        public static CompositeID BtnJogVPlusId { get; } = new CompositeID(PMControlType.Button, 417);

        /// <summary>
        /// Jog7 - Axes9 minus
        /// </summary>
        public static CompositeID BtnJogWMinusId { get; } = new CompositeID(PMControlType.Button, 418);

        /// <summary>
        /// Jog7 - Axes9 plus
        /// </summary>
        public static CompositeID BtnJogWPlusId { get; } = new CompositeID(PMControlType.Button, 419);

        /// <summary>
        /// Jog8 - Step control minus
        /// </summary>
        public static CompositeID BtnJrMinusId { get; } = new CompositeID(PMControlType.Button, 422);

        /// <summary>
        /// Jog8 - Step control plus
        /// </summary>
        public static CompositeID BtnJrPlusId { get; } = new CompositeID(PMControlType.Button, 423);

        /// <summary>
        /// Jog9 - Switch to step mode
        /// </summary>
        public static CompositeID BtnJogModeStepId { get; } = new CompositeID(PMControlType.Button, 424);

        /// <summary>
        /// Jog10 - Switch to continuous mode
        /// </summary>
        public static CompositeID BtnJogModeContId { get; } = new CompositeID(PMControlType.Button, 426);

        /// <summary>
        /// Jog11 - Switch to MPG mode
        /// </summary>
        public static CompositeID BtnJogModeMpgId { get; } = new CompositeID(PMControlType.Button, 427);

        /// <summary>
        /// Jog12 - Switch to units mode
        /// </summary>
        public static CompositeID BtnJogUnitsModeId { get; } = new CompositeID(PMControlType.Button, 428);

        /// <summary>
        /// Jog13 - X axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContXMinusId { get; } = new CompositeID(PMControlType.Button, 430);

        /// <summary>
        /// Jog13 - Y axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContYMinusId { get; } = new CompositeID(PMControlType.Button, 431);

        /// <summary>
        /// Jog13 - Z axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContZMinusId { get; } = new CompositeID(PMControlType.Button, 432);

        /// <summary>
        /// Jog13 - A axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContAMinusId { get; } = new CompositeID(PMControlType.Button, 433);

        /// <summary>
        /// Jog13 - B axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContBMinusId { get; } = new CompositeID(PMControlType.Button, 434);

        /// <summary>
        /// Jog13 - C axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContCMinusId { get; } = new CompositeID(PMControlType.Button, 435);

        /// <summary>
        /// Jog13 - U axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContUMinusId { get; } = new CompositeID(PMControlType.Button, 436);

        /// <summary>
        /// Jog13 - V axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContVMinusId { get; } = new CompositeID(PMControlType.Button, 437);

        /// <summary>
        /// Jog13 - W axis - pending - continuous - button "-"
        /// </summary>
        public static CompositeID BtnJogPendContWMinusId { get; } = new CompositeID(PMControlType.Button, 438);

        /// <summary>
        /// Jog13 - X axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContXPlusId { get; } = new CompositeID(PMControlType.Button, 439);

        /// <summary>
        /// Jog13 - Y axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContYPlusId { get; } = new CompositeID(PMControlType.Button, 440);

        /// <summary>
        /// Jog13 - Z axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContZPlusId { get; } = new CompositeID(PMControlType.Button, 441);

        /// <summary>
        /// Jog13 - A axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContAPlusId { get; } = new CompositeID(PMControlType.Button, 442);

        /// <summary>
        /// Jog13 - B axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContBPlusId { get; } = new CompositeID(PMControlType.Button, 443);

        /// <summary>
        /// Jog13 - C axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContCPlusId { get; } = new CompositeID(PMControlType.Button, 444);

        /// <summary>
        /// Jog13 - U axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContUPlusId { get; } = new CompositeID(PMControlType.Button, 445);

        /// <summary>
        /// Jog13 - V axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContVPlusId { get; } = new CompositeID(PMControlType.Button, 446);

        /// <summary>
        /// Jog13 - W axis - pending - continuous - button "+"
        /// </summary>
        public static CompositeID BtnJogPendContWPlusId { get; } = new CompositeID(PMControlType.Button, 447);

        /// <summary>
        /// Jog13 - X axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrXMinusId { get; } = new CompositeID(PMControlType.Button, 448);

        /// <summary>
        /// Jog13 - Y axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrYMinusId { get; } = new CompositeID(PMControlType.Button, 449);

        /// <summary>
        /// Jog13 - Z axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrZMinusId { get; } = new CompositeID(PMControlType.Button, 450);

        /// <summary>
        /// Jog13 - A axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrAMinusId { get; } = new CompositeID(PMControlType.Button, 451);

        /// <summary>
        /// Jog13 - B axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrBMinusId { get; } = new CompositeID(PMControlType.Button, 452);

        /// <summary>
        /// Jog13 - C axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrCMinusId { get; } = new CompositeID(PMControlType.Button, 453);

        /// <summary>
        /// Jog13 - U axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrUMinusId { get; } = new CompositeID(PMControlType.Button, 454);

        /// <summary>
        /// Jog13 - V axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrVMinusId { get; } = new CompositeID(PMControlType.Button, 455);

        /// <summary>
        /// Jog13 - W axis - pending - incremental - button "-"
        /// </summary>
        public static CompositeID BtnJogPendIncrWMinusId { get; } = new CompositeID(PMControlType.Button, 456);

        /// <summary>
        /// Jog13 - X axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrXPlusId { get; } = new CompositeID(PMControlType.Button, 457);

        /// <summary>
        /// Jog13 - Y axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrYPlusId { get; } = new CompositeID(PMControlType.Button, 458);

        /// <summary>
        /// Jog13 - Z axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrZPlusId { get; } = new CompositeID(PMControlType.Button, 459);

        /// <summary>
        /// Jog13 - A axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrAPlusId { get; } = new CompositeID(PMControlType.Button, 460);

        /// <summary>
        /// Jog13 - B axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrBPlusId { get; } = new CompositeID(PMControlType.Button, 461);

        /// <summary>
        /// Jog13 - C axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrCPlusId { get; } = new CompositeID(PMControlType.Button, 462);

        /// <summary>
        /// Jog13 - U axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrUPlusId { get; } = new CompositeID(PMControlType.Button, 463);

        /// <summary>
        /// Jog13 - V axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrVPlusId { get; } = new CompositeID(PMControlType.Button, 464);

        /// <summary>
        /// Jog13 - W axis - pending - incremental - button "+"
        /// </summary>
        public static CompositeID BtnJogPendIncrWPlusId { get; } = new CompositeID(PMControlType.Button, 465);

        /// <summary>
        /// Per-axis jog lock buttons, 470 to 478, in the order X, Y, Z, A, B, C, U, V, W. This is
        /// the same axis order as the analog jog values 410 to 418, so an axis index i maps to 470
        /// + i.
        /// </summary>
        public static CompositeID BtnJogLockX { get; } = new CompositeID(PMControlType.Button, 470);
        /// <summary>
        /// Y is axis index 1, so 470 + 1 = 471.
        /// </summary>
        public static CompositeID BtnJogLockY { get; } = new CompositeID(PMControlType.Button, 471);
        public static CompositeID BtnJogLockZ { get; } = new CompositeID(PMControlType.Button, 472);
        public static CompositeID BtnJogLockA { get; } = new CompositeID(PMControlType.Button, 473);
        public static CompositeID BtnJogLockB { get; } = new CompositeID(PMControlType.Button, 474);
        public static CompositeID BtnJogLockC { get; } = new CompositeID(PMControlType.Button, 475);
        public static CompositeID BtnJogLockU { get; } = new CompositeID(PMControlType.Button, 476);
        public static CompositeID BtnJogLockV { get; } = new CompositeID(PMControlType.Button, 477);
        /// <summary>
        /// W is the ninth axis, index 8, so 470 + 8 = 478.
        /// </summary>
        public static CompositeID BtnJogLockW { get; } = new CompositeID(PMControlType.Button, 478);

        /// <summary>
        /// Per-axis inverted analog jog buttons, 480 to 488, in the same X to W order as the lock
        /// buttons. Each is the matching lock button plus 10; for example, X is 470 + 10 = 480.
        /// </summary>
        public static CompositeID BtnInvertedAnalogJogX { get; } = new CompositeID(PMControlType.Button, 480);
        /// <summary>
        /// Y is 480 + 1 = 481.
        /// </summary>
        public static CompositeID BtnInvertedAnalogJogY { get; } = new CompositeID(PMControlType.Button, 481);
        public static CompositeID BtnInvertedAnalogJogZ { get; } = new CompositeID(PMControlType.Button, 482);
        public static CompositeID BtnInvertedAnalogJogA { get; } = new CompositeID(PMControlType.Button, 483);
        public static CompositeID BtnInvertedAnalogJogB { get; } = new CompositeID(PMControlType.Button, 484);
        public static CompositeID BtnInvertedAnalogJogC { get; } = new CompositeID(PMControlType.Button, 485);
        public static CompositeID BtnInvertedAnalogJogU { get; } = new CompositeID(PMControlType.Button, 486);
        public static CompositeID BtnInvertedAnalogJogV { get; } = new CompositeID(PMControlType.Button, 487);
        /// <summary>
        /// W is 480 + 8 = 488.
        /// </summary>
        public static CompositeID BtnInvertedAnalogJogW { get; } = new CompositeID(PMControlType.Button, 488);

        /// <summary>
        /// Probing on Z
        /// </summary>
        public static CompositeID BtnProbeZ { get; } = new CompositeID(PMControlType.Button, 501);
        /// <summary>
        /// Probing on X minus
        /// </summary>
        public static CompositeID BtnProbeXMinus { get; } = new CompositeID(PMControlType.Button, 502);
        /// <summary>
        /// Probing on X plus
        /// </summary>
        public static CompositeID BtnProbeXPlus { get; } = new CompositeID(PMControlType.Button, 503);
        /// <summary>
        /// Probing on Y minus
        /// </summary>
        public static CompositeID BtnProbeYMinus { get; } = new CompositeID(PMControlType.Button, 504);
        /// <summary>
        /// Probing on Y plus
        /// </summary>
        public static CompositeID BtnProbeYPlus { get; } = new CompositeID(PMControlType.Button, 505);

        /// <summary>
        /// Feed rate - Increase
        /// </summary>
        public static CompositeID BtnFrPlusId { get; } = new CompositeID(PMControlType.Button, 601);

        /// <summary>
        /// Feed rate - Decrease
        /// </summary>
        public static CompositeID BtnFrMinusId { get; } = new CompositeID(PMControlType.Button, 602);

        /// <summary>
        /// Feed rate - Minimum
        /// </summary>
        public static CompositeID BtnFrMinId { get; } = new CompositeID(PMControlType.Button, 603);

        /// <summary>
        /// Feed rate - Normal
        /// </summary>
        public static CompositeID BtnFrNormalId { get; } = new CompositeID(PMControlType.Button, 604);

        /// <summary>
        /// Feed rate - Maximum
        /// </summary>
        public static CompositeID BtnFrMaxId { get; } = new CompositeID(PMControlType.Button, 605);

        /// <summary>
        /// Feed rate - Lock feed/sro
        /// </summary>
        public static CompositeID BtnLockFroSroId { get; } = new CompositeID(PMControlType.Button, 606);

        /// <summary>
        /// Rapid rate - Increase
        /// </summary>
        public static CompositeID BtnRrPlus { get; } = new CompositeID(PMControlType.Button, 701);

        /// <summary>
        /// Rapid rate - Decrease
        /// </summary>
        public static CompositeID BtnRrMinus { get; } = new CompositeID(PMControlType.Button, 702);

        /// <summary>
        /// Rapid rate - Low
        /// </summary>
        public static CompositeID BtnRrMin { get; } = new CompositeID(PMControlType.Button, 703);

        /// <summary>
        /// Rapid rate - High
        /// </summary>
        public static CompositeID BtnRrMax { get; } = new CompositeID(PMControlType.Button, 705);

        /// <summary>
        /// Spindle rate - Low
        /// </summary>
        public static CompositeID BtnSpMinusId { get; } = new CompositeID(PMControlType.Button, 801);

        /// <summary>
        /// Spindle rate - High
        /// </summary>
        public static CompositeID BtnSpPlusId { get; } = new CompositeID(PMControlType.Button, 802);

        /// <summary>
        /// Spindle - CW
        /// </summary>
        public static CompositeID BtnSpCWId { get; } = new CompositeID(PMControlType.Button, 803);

        /// <summary>
        /// Spindle - CCW
        /// </summary>
        public static CompositeID BtnSpCCWId { get; } = new CompositeID(PMControlType.Button, 804);

        /// <summary>
        /// Spindle - Normal
        /// </summary>
        public static CompositeID BtnSpNormalId { get; } = new CompositeID(PMControlType.Button, 805);

        /// <summary>
        /// Spindle - Toggle CW CCW
        /// </summary>
        public static CompositeID BtnSpToggleId { get; } = new CompositeID(PMControlType.Button, 806);

        /// <summary>
        /// Gcode - Flood coolant - Toggle
        /// </summary>
        public static CompositeID BtnFloodToggleId { get; } = new CompositeID(PMControlType.Button, 807);

        /// <summary>
        /// Gcode - Mist coolant - Toggle
        /// </summary>
        public static CompositeID BtnMistToggleId { get; } = new CompositeID(PMControlType.Button, 808);

        /// <summary>
        /// Gcode - Hither(MainActuator) coolant - Minus
        /// </summary>
        public static CompositeID BtnHitherSpMinus { get; } = new CompositeID(PMControlType.Button, 809);

        /// <summary>
        /// Gcode - Hither(MainActuator) coolant - Plus
        /// </summary>
        public static CompositeID BtnHitherSpPlus { get; } = new CompositeID(PMControlType.Button, 810);

        /// <summary>
        /// Gcode - Farther(AdditionalActuator) coolant - Minus
        /// </summary>
        public static CompositeID BtnFartherSpMinus { get; } = new CompositeID(PMControlType.Button, 811);

        /// <summary>
        /// Gcode - Farther(AdditionalActuator) coolant - Plus
        /// </summary>
        public static CompositeID BtnFartherSpPlus { get; } = new CompositeID(PMControlType.Button, 812);

        /// <summary>
        /// Probing - macro run - probing round hole
        /// </summary>
        public static CompositeID BtnRoundHoleProbingRun { get; } = new CompositeID(PMControlType.Button, 813);

        /// <summary>
        /// Probing - macro run - probing round workpiece
        /// </summary>
        public static CompositeID BtnRoundWorkpieceProbingRun { get; } = new CompositeID(PMControlType.Button, 814);

        /// <summary>
        /// Probing - macro run - probing rectangle hole
        /// </summary>
        public static CompositeID BtnRectangleHoleProbingRun { get; } = new CompositeID(PMControlType.Button, 815);

        /// <summary>
        /// Probing - macro run - probing rectangle workpiece
        /// </summary>
        public static CompositeID BtnRectangleWorkpieceProbingRun { get; } = new CompositeID(PMControlType.Button, 816);

        /// <summary>
        /// sets rotate mode in 3d-visualization mode.
        /// </summary>
        public static CompositeID BtnSetRotateModeId { get; } = new CompositeID(PMControlType.Button, 1001);

        /// <summary>
        /// sets move mode in 3d-visualization mode.
        /// </summary>
        public static CompositeID BtnSetMoveModeId { get; } = new CompositeID(PMControlType.Button, 1002);

        /// <summary>
        /// sets move-up to (moveModeId = 1) or camera-positioning-up to (moveModeId = 2) depend on moveModeId in 3d-visualization mode.
        /// </summary>
        public static CompositeID BtnUp3DId { get; } = new CompositeID(PMControlType.Button, 1003);

        /// <summary>
        /// sets move-down to (moveModeId = 1) or camera-positioning-down to (moveModeId = 2) depend on moveModeId in 3d-visualization mode.
        /// </summary>
        public static CompositeID BtnDown3DId { get; } = new CompositeID(PMControlType.Button, 1004);

        /// <summary>
        /// sets move-left to (moveModeId = 1) or camera-positioning-left to (moveModeId = 2) depend on moveModeId in 3d-visualization mode.
        /// </summary>
        public static CompositeID BtnLeft3DId { get; } = new CompositeID(PMControlType.Button, 1005);

        /// <summary>
        /// sets move-right to (moveModeId = 1) or camera-positioning-right to (moveModeId = 2) depend on moveModeId in 3d-visualization mode.
        /// </summary>
        public static CompositeID BtnRight3DId { get; } = new CompositeID(PMControlType.Button, 1006);

        /// <summary>
        /// reset 3d-visualization mode position and scale to initial values.
        /// </summary>
        public static CompositeID BtnReset3DId { get; } = new CompositeID(PMControlType.Button, 1007);
        /// <summary>
        /// zoom 3d-visualization mode in.
        /// </summary>
        public static CompositeID BtnZoom3DInId { get; } = new CompositeID(PMControlType.Button, 1008);

        /// <summary>
        /// zoom 3d-visualization mode out.
        /// </summary>
        public static CompositeID BtnZoom3DOutId { get; } = new CompositeID(PMControlType.Button, 1009);

        /// <summary>
        /// sets zero value for all axes.
        /// </summary>
        public static CompositeID BtnZeroAllAxes { get; } = new CompositeID(PMControlType.Button, 200);

        /// <summary>
        /// reset 3d-visualization mode position to right value.
        /// </summary>
        public static CompositeID BtnReset3DRightId { get; } = new CompositeID(PMControlType.Button, 1011);
        /// <summary>
        /// reset 3d-visualization mode position to forward value.
        /// </summary>
        public static CompositeID BtnReset3DForwardId { get; } = new CompositeID(PMControlType.Button, 1012);
        /// <summary>
        /// reset 3d-visualization mode position to perspective value.
        /// </summary>
        public static CompositeID BtnReset3DPerspectiveId { get; } = new CompositeID(PMControlType.Button, 1013);
        
        /// <summary>
        /// increase value in incremental mode on focused textbox.
        /// </summary>
        public static CompositeID BtnIncreaseValue { get; } = new CompositeID(PMControlType.Button, 1014);
        /// <summary>
        /// decrease value in incremental mode on focused textbox.
        /// </summary>
        public static CompositeID BtnDecreaseValue { get; } = new CompositeID(PMControlType.Button, 1015);
        /// <summary>
        /// toggle selected axis place position to zero if all axes are homed.
        /// </summary>
        public static CompositeID BtnZeroCurrentAxisId { get; } = new CompositeID(PMControlType.Button, 1016);
        /// <summary>
        /// switch jog-mode between continuous-mode and step-mode.
        /// </summary>
        public static CompositeID BtnJogModeToggleId { get; } = new CompositeID(PMControlType.Button, 1017);
        /// <summary>
        /// set very-low jog-speed.
        /// </summary>
        public static CompositeID BtnSetJogSpeedVeryLowId { get; } = new CompositeID(PMControlType.Button, 1018);
        /// <summary>
        /// set low jog-speed.
        /// </summary>
        public static CompositeID BtnSetJogSpeedLowId { get; } = new CompositeID(PMControlType.Button, 1019);
        /// <summary>
        /// set max jog-speed.
        /// </summary>
        public static CompositeID BtnSetJogSpeedMaxId { get; } = new CompositeID(PMControlType.Button, 1020);
        /// <summary>
        /// switch jog-increment among flowing value: 0.1, 1, 10, 100, 1000;
        /// </summary>
        public static CompositeID BtnJogIncCycleStepSwitcher { get; } = new CompositeID(PMControlType.Button, 1021);
        /// <summary>
        /// sets half-value of current axis.
        /// </summary>
        public static CompositeID BtnHalfCurrentAxis { get; } = new CompositeID(PMControlType.Button, 1022);

        /// <summary>
        /// Macro buttons 01
        /// </summary>
        public static CompositeID BtnExecuteMacro01 { get; } = new CompositeID(PMControlType.Button, 1030);

        /// <summary>
        /// Macro buttons 02
        /// </summary>
        public static CompositeID BtnExecuteMacro02 { get; } = new CompositeID(PMControlType.Button, 1031);

        /// <summary>
        /// Macro buttons 03
        /// </summary>
        public static CompositeID BtnExecuteMacro03 { get; } = new CompositeID(PMControlType.Button, 1032);

        /// <summary>
        /// Macro buttons 04
        /// </summary>
        public static CompositeID BtnExecuteMacro04 { get; } = new CompositeID(PMControlType.Button, 1033);

        /// <summary>
        /// Macro buttons 05
        /// </summary>
        public static CompositeID BtnExecuteMacro05 { get; } = new CompositeID(PMControlType.Button, 1034);

        /// <summary>
        /// Macro buttons 06
        /// </summary>
        public static CompositeID BtnExecuteMacro06 { get; } = new CompositeID(PMControlType.Button, 1035);

        /// <summary>
        /// Macro buttons 07
        /// </summary>
        public static CompositeID BtnExecuteMacro07 { get; } = new CompositeID(PMControlType.Button, 1036);

        /// <summary>
        /// Macro buttons 08
        /// </summary>
        public static CompositeID BtnExecuteMacro08 { get; } = new CompositeID(PMControlType.Button, 1037);

        /// <summary>
        /// Macro buttons 09
        /// </summary>
        public static CompositeID BtnExecuteMacro09 { get; } = new CompositeID(PMControlType.Button, 1038);

        /// <summary>
        /// Macro buttons 10
        /// </summary>
        public static CompositeID BtnExecuteMacro10 { get; } = new CompositeID(PMControlType.Button, 1039);

        /// <summary>
        /// Macro buttons 11
        /// </summary>
        public static CompositeID BtnExecuteMacro11 { get; } = new CompositeID(PMControlType.Button, 1040);

        /// <summary>
        /// Macro buttons 12
        /// </summary>
        public static CompositeID BtnExecuteMacro12 { get; } = new CompositeID(PMControlType.Button, 1041);

        /// <summary>
        /// Macro buttons 13
        /// </summary>
        public static CompositeID BtnExecuteMacro13 { get; } = new CompositeID(PMControlType.Button, 1042);

        /// <summary>
        /// Macro buttons 14
        /// </summary>
        public static CompositeID BtnExecuteMacro14 { get; } = new CompositeID(PMControlType.Button, 1043);

        /// <summary>
        /// Macro buttons 15
        /// </summary>
        public static CompositeID BtnExecuteMacro15 { get; } = new CompositeID(PMControlType.Button, 1044);

        /// <summary>
        /// Macro buttons 16
        /// </summary>
        public static CompositeID BtnExecuteMacro16 { get; } = new CompositeID(PMControlType.Button, 1045);

        /// <summary>
        /// Macro buttons 17
        /// </summary>
        public static CompositeID BtnExecuteMacro17 { get; } = new CompositeID(PMControlType.Button, 1046);

        /// <summary>
        /// Macro buttons 18
        /// </summary>
        public static CompositeID BtnExecuteMacro18 { get; } = new CompositeID(PMControlType.Button, 1047);

        /// <summary>
        /// Macro buttons 19
        /// </summary>
        public static CompositeID BtnExecuteMacro19 { get; } = new CompositeID(PMControlType.Button, 1048);

        /// <summary>
        /// Macro buttons 20
        /// </summary>
        public static CompositeID BtnExecuteMacro20 { get; } = new CompositeID(PMControlType.Button, 1049);

        /// <summary>
        /// The numbers in these names (25, 50, 75, 100) do not appear in the ids. The ids are
        /// simply consecutive, 1100 to 1103, so a name's number cannot be used to work out its id.
        /// </summary>
        public static CompositeID BtnJogRate25 { get; } = new CompositeID(PMControlType.Button, 1100);
        /// <summary>
        /// The 50 button is 1101, one after the 25 button.
        /// </summary>
        public static CompositeID BtnJogRate50 { get; } = new CompositeID(PMControlType.Button, 1101);
        public static CompositeID BtnJogRate75 { get; } = new CompositeID(PMControlType.Button, 1102);
        /// <summary>
        /// The 100 button is 1103, the last of the four.
        /// </summary>
        public static CompositeID BtnJogRate100 { get; } = new CompositeID(PMControlType.Button, 1103);

        /// <summary>
        /// All check engine errors with kernel
        /// </summary>
        public static CompositeID BtnDebugSrvErrorId { get; } = new CompositeID(PMControlType.Button, 3999);
        /// <summary>
        /// All check network and kernel messages
        /// </summary>
        public static CompositeID BtnDebugSrvMsgId { get; } = new CompositeID(PMControlType.Button, 4000);

        /// <summary>
        /// Cancels current(but not network) message from kernel.
        /// </summary>
        public static CompositeID BtnCancelId { get; } = new CompositeID(PMControlType.Button, 2101);

        /// <summary>
        /// Shut down the TelreTro.NET.Server.
        /// </summary>
        public static CompositeID BtnShutdownServerId { get; } = new CompositeID(PMControlType.Button, 2102);

        /// <summary>
        /// Set default network settings.
        /// </summary>
        public static CompositeID BtnSetDefaultDeviceConfigId { get; } = new CompositeID(PMControlType.Button, 2103);

        /// <summary>
        /// Gantry control panel "Reset" button
        /// </summary>
        public static CompositeID BtnGantryAlignmentResetMoveStage { get; } = new CompositeID(PMControlType.Button, 2201);

        /// <summary>
        /// Decrease pipe diameter
        /// </summary>
        public static CompositeID BtnPipeDiameterMinusId { get; } = new CompositeID(PMControlType.Button, 3300);

        /// <summary>
        /// Increase pipe diameter
        /// </summary>
        public static CompositeID BtnPipeDiameterPlusId { get; } = new CompositeID(PMControlType.Button, 3301);

        /// <summary>
        /// Button froCorToolCommand for tool 1 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool01 { get; } = new CompositeID(PMControlType.Button, 5101);

        /// <summary>
        /// .... for tool 2 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool02 { get; } = new CompositeID(PMControlType.Button, 5102);

        /// <summary>
        /// .... for tool 3 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool03 { get; } = new CompositeID(PMControlType.Button, 5103);

        /// <summary>
        /// .... for tool 4 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool04 { get; } = new CompositeID(PMControlType.Button, 5104);

        /// <summary>
        /// .... for tool 5 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool05 { get; } = new CompositeID(PMControlType.Button, 5105);

        /// <summary>
        /// .... for tool 6 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool06 { get; } = new CompositeID(PMControlType.Button, 5106);

        /// <summary>
        /// .... for tool 7 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool07 { get; } = new CompositeID(PMControlType.Button, 5107);

        /// <summary>
        /// .... for tool 8 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool08 { get; } = new CompositeID(PMControlType.Button, 5108);

        /// <summary>
        /// .... for tool 9 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool09 { get; } = new CompositeID(PMControlType.Button, 5109);

        /// <summary>
        /// .... for tool 10 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool10 { get; } = new CompositeID(PMControlType.Button, 5110);

        /// <summary>
        /// .... for tool 11 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool11 { get; } = new CompositeID(PMControlType.Button, 5111);

        /// <summary>
        /// .... for tool 12 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool12 { get; } = new CompositeID(PMControlType.Button, 5112);

        /// <summary>
        /// .... for tool 13 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool13 { get; } = new CompositeID(PMControlType.Button, 5113);

        /// <summary>
        /// .... for tool 14 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool14 { get; } = new CompositeID(PMControlType.Button, 5114);

        /// <summary>
        /// .... for tool 15 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool15 { get; } = new CompositeID(PMControlType.Button, 5115);

        /// <summary>
        /// .... for tool 16 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool16 { get; } = new CompositeID(PMControlType.Button, 5116);

        /// <summary>
        /// .... for tool 17 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool17 { get; } = new CompositeID(PMControlType.Button, 5117);

        /// <summary>
        /// .... for tool 18 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool18 { get; } = new CompositeID(PMControlType.Button, 5118);
        /// <summary>
        /// .... for tool 19 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool19 { get; } = new CompositeID(PMControlType.Button, 5119);

        /// <summary>
        /// .... for tool 20 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool20 { get; } = new CompositeID(PMControlType.Button, 5120);

        /// <summary>
        /// .... for tool 21 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool21 { get; } = new CompositeID(PMControlType.Button, 5121);

        /// <summary>
        /// .... for tool 22 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool22 { get; } = new CompositeID(PMControlType.Button, 5122);

        /// <summary>
        /// .... for tool 23 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool23 { get; } = new CompositeID(PMControlType.Button, 5123);

        /// <summary>
        /// .... for tool 24 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool24 { get; } = new CompositeID(PMControlType.Button, 5124);

        /// <summary>
        /// .... for tool 25 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool25 { get; } = new CompositeID(PMControlType.Button, 5125);

        /// <summary>
        /// .... for tool 26 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool26 { get; } = new CompositeID(PMControlType.Button, 5126);

        /// <summary>
        /// .... for tool 27 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool27 { get; } = new CompositeID(PMControlType.Button, 5127);

        /// <summary>
        /// .... for tool 28 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool28 { get; } = new CompositeID(PMControlType.Button, 5128);

        /// <summary>
        /// .... for tool 29 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool29 { get; } = new CompositeID(PMControlType.Button, 5129);

        /// <summary>
        /// .... for tool 30 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool30 { get; } = new CompositeID(PMControlType.Button, 5130);

        /// <summary>
        /// .... for tool 31 - plus
        /// </summary>
        public static CompositeID BtnFroPlusTool31 { get; } = new CompositeID(PMControlType.Button, 5131);

        /// <summary>
        /// Button froCorToolCommand for tool 1 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool01 { get; } = new CompositeID(PMControlType.Button, 5151);

        /// <summary>
        /// Button froCorToolCommand for tool 2 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool02 { get; } = new CompositeID(PMControlType.Button, 5152);

        /// <summary>
        /// .... for tool 3 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool03 { get; } = new CompositeID(PMControlType.Button, 5153);
        /// <summary>
        /// .... for tool 4 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool04 { get; } = new CompositeID(PMControlType.Button, 5154);
        /// <summary>
        /// .... for tool 5 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool05 { get; } = new CompositeID(PMControlType.Button, 5155);

        /// <summary>
        /// .... for tool 6 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool06 { get; } = new CompositeID(PMControlType.Button, 5156);

        /// <summary>
        /// .... for tool 7 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool07 { get; } = new CompositeID(PMControlType.Button, 5157);

        /// <summary>
        /// .... for tool 8 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool08 { get; } = new CompositeID(PMControlType.Button, 5158);

        /// <summary>
        /// .... for tool 9 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool09 { get; } = new CompositeID(PMControlType.Button, 5159);

        /// <summary>
        /// .... for tool 10 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool10 { get; } = new CompositeID(PMControlType.Button, 5160);

        /// <summary>
        /// .... for tool 11 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool11 { get; } = new CompositeID(PMControlType.Button, 5161);

        /// <summary>
        /// .... for tool 12 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool12 { get; } = new CompositeID(PMControlType.Button, 5162);

        /// <summary>
        /// .... for tool 13 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool13 { get; } = new CompositeID(PMControlType.Button, 5163);

        /// <summary>
        /// .... for tool 14 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool14 { get; } = new CompositeID(PMControlType.Button, 5164);

        /// <summary>
        /// .... for tool 15 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool15 { get; } = new CompositeID(PMControlType.Button, 5165);

        /// <summary>
        /// .... for tool 16 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool16 { get; } = new CompositeID(PMControlType.Button, 5166);

        /// <summary>
        /// .... for tool 17 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool17 { get; } = new CompositeID(PMControlType.Button, 5167);

        /// <summary>
        /// .... for tool 18 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool18 { get; } = new CompositeID(PMControlType.Button, 5168);

        /// <summary>
        /// .... for tool 19 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool19 { get; } = new CompositeID(PMControlType.Button, 5169);

        /// <summary>
        /// .... for tool 20 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool20 { get; } = new CompositeID(PMControlType.Button, 5170);

        /// <summary>
        /// .... for tool 21 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool21 { get; } = new CompositeID(PMControlType.Button, 5171);

        /// <summary>
        /// .... for tool 22 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool22 { get; } = new CompositeID(PMControlType.Button, 5172);

        /// <summary>
        /// .... for tool 23 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool23 { get; } = new CompositeID(PMControlType.Button, 5173);

        /// <summary>
        /// .... for tool 24 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool24 { get; } = new CompositeID(PMControlType.Button, 5174);

        /// <summary>
        /// .... for tool 25 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool25 { get; } = new CompositeID(PMControlType.Button, 5175);

        /// <summary>
        /// .... for tool 26 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool26 { get; } = new CompositeID(PMControlType.Button, 5176);

        /// <summary>
        /// .... for tool 27 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool27 { get; } = new CompositeID(PMControlType.Button, 5177);

        /// <summary>
        /// .... for tool 28 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool28 { get; } = new CompositeID(PMControlType.Button, 5178);

        /// <summary>
        /// .... for tool 29 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool29 { get; } = new CompositeID(PMControlType.Button, 5179);

        /// <summary>
        /// .... for tool 30 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool30 { get; } = new CompositeID(PMControlType.Button, 5180);

        /// <summary>
        /// .... for tool 31 - minus
        /// </summary>
        public static CompositeID BtnFroMinusTool31 { get; } = new CompositeID(PMControlType.Button, 5181);

        /// <summary>
        /// Button 5182 comes straight after BtnFroMinusTool31 at 5181. A 32nd per-tool minus button
        /// would therefore collide with it.
        /// </summary>
        public static CompositeID BtnOpenPinLook { get; } = new CompositeID(PMControlType.Button, 5182);

        /// <summary>
        /// Confirmation to execute the waiting action.
        /// </summary>
        public static CompositeID BtnGenericActionConfirmationId { get; } = new CompositeID(PMControlType.Button, 10000);

        /// <summary>
        /// Rejection to execute the waiting action
        /// </summary>
        public static CompositeID BtnGenericActionRejectionId { get; } = new CompositeID(PMControlType.Button, 10001);

        /// <summary>
        /// Button 11004 shares the 11000 range with the Numeric ids CVToleranceId (11002) and
        /// FeedrateInitId (11003). These do not clash, because the control type is part of each
        /// CompositeID.
        /// </summary>
        public static CompositeID BtnClientNewGcode { get; } = new CompositeID(PMControlType.Button, 11004);

        /// <summary>
        /// Client-side buttons of the user macro list (add, remove, move up, move down).
        /// </summary>
        public static CompositeID BtnAddUserMacro { get; } = new CompositeID(PMControlType.Button, 11005);
        public static CompositeID BtnRemoveUserMacro { get; } = new CompositeID(PMControlType.Button, 11006);
        public static CompositeID BtnUpUserMacro { get; } = new CompositeID(PMControlType.Button, 11007);
        public static CompositeID BtnDownUserMacro { get; } = new CompositeID(PMControlType.Button, 11008);

        /// <summary>
        /// Current server status represented as string
        /// </summary>
        public static CompositeID CurrentStatusId { get; } = new CompositeID(PMControlType.String, 1, false);

        /// <summary>
        /// Current profile represented as string
        /// </summary>
        public static CompositeID CurrentProfileId { get; } = new CompositeID(PMControlType.String, 2, false);

        /// <summary>
        /// Current server text warnings.
        /// </summary>
        public static CompositeID SrvWarningId { get; } = new CompositeID(PMControlType.String, 3, false);

        /// <summary>
        /// GCode typed by user for MDI and executing
        /// </summary>
        public static CompositeID GCodeToEnterId { get; } = new CompositeID(PMControlType.String, 101, false);

        /// <summary>
        /// File path
        /// </summary>
        public static CompositeID FilePathId { get; } = new CompositeID(PMControlType.String, 102, false);

        /// <summary>
        /// Server engine text errors (compatible with zmq).
        /// </summary>
        public static CompositeID SrvErrorId { get; } = new CompositeID(PMControlType.String, 103, false);

        /// <summary>
        /// Server version number.
        /// </summary>
        public static CompositeID SrvVersionId { get; } = new CompositeID(PMControlType.String, 104, false);

        /// <summary>
        /// The current device information.
        /// </summary>
        public static CompositeID CurDeviceId { get; } = new CompositeID(PMControlType.String, 200, false);

        /// <summary>
        /// The all devices info.
        /// </summary>
        public static CompositeID AllDevicesId { get; } = new CompositeID(PMControlType.String, 201, false);

        /// <summary>
        /// The service name.
        /// </summary>
        public static CompositeID SrvNameId { get; } = new CompositeID(PMControlType.String, 202, false);

        /// <summary>
        /// The service config info
        /// </summary>
        public static CompositeID SrvConfigId { get; } = new CompositeID(PMControlType.String, 203, false);

        /// <summary>
        /// The device network settings.
        /// </summary>
        public static CompositeID DevNetworkSettingsId { get; } = new CompositeID(PMControlType.String, 204, false);

        /// <summary>
        /// The current M-G modal state.
        /// </summary>
        public static CompositeID CurModalStateId { get; } = new CompositeID(PMControlType.String, 207, false);

        /// <summary>
        /// The tool table configuration
        /// </summary>
        public static CompositeID ToolTableConfigId { get; } = new CompositeID(PMControlType.String, 209, false);

        /// <summary>
        /// The server locale.
        /// </summary>
        public static CompositeID ServerLocaleId { get; } = new CompositeID(PMControlType.String, 210, false);

        /// <summary>
        /// Change Device Name.
        /// </summary>
        public static CompositeID ChangeDeviceNameId { get; } = new CompositeID(PMControlType.String, 211, false);

        /// <summary>
        /// Background Operations List.
        /// </summary>
        public static CompositeID BgndOperationsList { get; } = new CompositeID(PMControlType.String, 212, false);

        /// <summary>
        /// Background Operations Start.
        /// </summary>
        public static CompositeID BgndOperationStart { get; } = new CompositeID(PMControlType.String, 213, false);

        /// <summary>
        /// Background Operations Stop.
        /// </summary>
        public static CompositeID BgndOperationStop { get; } = new CompositeID(PMControlType.String, 214, false);

        /// <summary>
        /// Modbus config
        /// </summary>
        public static CompositeID ModbusConfig { get; } = new CompositeID(PMControlType.String, 215, false);

        /// <summary>
        /// Com ports list.
        /// </summary>
        public static CompositeID ComPortsList { get; } = new CompositeID(PMControlType.String, 216, false);

        /// <summary>
        /// Modbus masters status.
        /// </summary>
        public static CompositeID ModbusMastersStatus { get; } = new CompositeID(PMControlType.String, 217, false);

        /// <summary>
        /// Modbus registers status.
        /// </summary>
        public static CompositeID ModbusRegistersStatus { get; } = new CompositeID(PMControlType.String, 218, false);

        /// <summary>
        /// ConfigDumpForced.
        /// </summary>
        public static CompositeID ConfigDumpForced { get; } = new CompositeID(PMControlType.String, 219, false);

        /// <summary>
        /// OperationResult.
        /// </summary>
        public static CompositeID OperationResult { get; } = new CompositeID(PMControlType.String, 220, false);

        /// <summary>
        /// AspirationConfig.
        /// </summary>
        public static CompositeID AspirationConfig { get; } = new CompositeID(PMControlType.String, 221, false);

        /// <summary>
        /// Current path to macros.
        /// </summary>
        public static CompositeID MacrosCurrentPath { get; } = new CompositeID(PMControlType.String, 222, false);

        /// <summary>
        /// Current path to brain configs.
        /// </summary>
        public static CompositeID BrainsCurrentPath { get; } = new CompositeID(PMControlType.String, 223, false);

        /// <summary>
        /// The server Periphs.
        /// </summary>
        public static CompositeID Periphs { get; } = new CompositeID(PMControlType.String, 224, false);

        /// <summary>
        /// List of the backup config-files (without its full path).
        /// </summary>
        public static CompositeID StrListBackupConfig { get; } = new CompositeID(PMControlType.String, 225, false);

        /// <summary>
        /// The selected backup config-file (name only) to recovery configuration.
        /// </summary>
        public static CompositeID StrSelectedBackupConfig { get; } = new CompositeID(PMControlType.String, 226, false);

        /// <summary>
        /// The hashed password for locked configuration.
        /// </summary>
        public static CompositeID ConfigurationPasswordHash { get; } = new CompositeID(PMControlType.String, 227, false);

        /// <summary>
        /// The list of the macros.
        /// </summary>
        public static CompositeID MacrosEditorList { get; } = new CompositeID(PMControlType.String, 228, false);

        /// <summary>
        /// The macros editor command (index to run, or path to stop).
        /// </summary>
        public static CompositeID MacrosEditorCommand { get; } = new CompositeID(PMControlType.String, 229, false);

        /// <summary>
        /// The license key.
        /// </summary>
        public static CompositeID DevLicenseKeyId { get; } = new CompositeID(PMControlType.String, 300, false);

        /// <summary>
        /// The device license state.
        /// </summary>
        public static CompositeID DevLicenseStateId { get; } = new CompositeID(PMControlType.String, 301, false);

        /// <summary>
        /// Get information about current MDI dialog as json array [id, state, btnPressed, txtValue].
        /// </summary>
        public static CompositeID MacrosDialogRequest { get; } = new CompositeID(PMControlType.String, 302, false);

        /// <summary>
        /// Send button pressed in current MDI dialog (json array [id, state, btnPressed, txtValue]).
        /// </summary>
        public static CompositeID MacrosDialogAnswer { get; } = new CompositeID(PMControlType.String, 303, false);

        /// <summary>
        /// Z coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox0 { get; } = new CompositeID(PMControlType.String, 1000, false);

        /// <summary>
        /// A coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox1 { get; } = new CompositeID(PMControlType.String, 1001, false);

        /// <summary>
        /// B coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox2 { get; } = new CompositeID(PMControlType.String, 1002, false);

        /// <summary>
        /// C coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox3 { get; } = new CompositeID(PMControlType.String, 1003, false);

        /// <summary>
        /// U coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox4 { get; } = new CompositeID(PMControlType.String, 1004, false);

        /// <summary>
        /// V coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox5 { get; } = new CompositeID(PMControlType.String, 1005, false);

        /// <summary>
        /// W coordinate - Negative Limits
        /// </summary>
        public static CompositeID StrUserTextBox6 { get; } = new CompositeID(PMControlType.String, 1006, false);

        /// <summary>
        /// X coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox7 { get; } = new CompositeID(PMControlType.String, 1007, false);

        /// <summary>
        /// Y coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox8 { get; } = new CompositeID(PMControlType.String, 1008, false);

        /// <summary>
        /// Z coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox9 { get; } = new CompositeID(PMControlType.String, 1009, false);

        /// <summary>
        /// A coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox10 { get; } = new CompositeID(PMControlType.String, 1010, false);

        /// <summary>
        /// B coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox11 { get; } = new CompositeID(PMControlType.String, 1011, false);

        /// <summary>
        /// C coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox12 { get; } = new CompositeID(PMControlType.String, 1012, false);

        /// <summary>
        /// U coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox13 { get; } = new CompositeID(PMControlType.String, 1013, false);

        /// <summary>
        /// V coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox14 { get; } = new CompositeID(PMControlType.String, 1014, false);

        /// <summary>
        /// W coordinate - Positive Limits
        /// </summary>
        public static CompositeID StrUserTextBox15 { get; } = new CompositeID(PMControlType.String, 1015, false);

        /// <summary>
        /// X coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox16 { get; } = new CompositeID(PMControlType.String, 1016, false);

        /// <summary>
        /// Y coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox17 { get; } = new CompositeID(PMControlType.String, 1017, false);

        /// <summary>
        /// Z coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox18 { get; } = new CompositeID(PMControlType.String, 1018, false);

        /// <summary>
        /// A coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox19 { get; } = new CompositeID(PMControlType.String, 1019, false);

        /// <summary>
        /// B coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox20 { get; } = new CompositeID(PMControlType.String, 1020, false);

        /// <summary>
        /// C coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox21 { get; } = new CompositeID(PMControlType.String, 1021, false);

        /// <summary>
        /// U coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox22 { get; } = new CompositeID(PMControlType.String, 1022, false);

        /// <summary>
        /// V coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox23 { get; } = new CompositeID(PMControlType.String, 1023, false);

        /// <summary>
        /// W coordinate - Servo Error
        /// </summary>
        public static CompositeID StrUserTextBox24 { get; } = new CompositeID(PMControlType.String, 1024, false);

        /// <summary>
        /// X coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox25 { get; } = new CompositeID(PMControlType.String, 1025, false);

        /// <summary>
        /// Y coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox26 { get; } = new CompositeID(PMControlType.String, 1026, false);

        /// <summary>
        /// Z coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox27 { get; } = new CompositeID(PMControlType.String, 1027, false);

        /// <summary>
        /// A coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox28 { get; } = new CompositeID(PMControlType.String, 1028, false);

        /// <summary>
        /// B coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox29 { get; } = new CompositeID(PMControlType.String, 1029, false);

        /// <summary>
        /// C coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox30 { get; } = new CompositeID(PMControlType.String, 1030, false);

        /// <summary>
        /// U coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox31 { get; } = new CompositeID(PMControlType.String, 1031, false);

        /// <summary>
        /// V coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox32 { get; } = new CompositeID(PMControlType.String, 1032, false);

        /// <summary>
        /// W coordinate - Following Error
        /// </summary>
        public static CompositeID StrUserTextBox33 { get; } = new CompositeID(PMControlType.String, 1033, false);

        /// <summary>
        /// X coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox34 { get; } = new CompositeID(PMControlType.String, 1034, false);

        /// <summary>
        /// Y coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox35 { get; } = new CompositeID(PMControlType.String, 1035, false);

        /// <summary>
        /// Z coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox36 { get; } = new CompositeID(PMControlType.String, 1036, false);

        /// <summary>
        /// A coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox37 { get; } = new CompositeID(PMControlType.String, 1037, false);

        /// <summary>
        /// B coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox38 { get; } = new CompositeID(PMControlType.String, 1038, false);

        /// <summary>
        /// C coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox39 { get; } = new CompositeID(PMControlType.String, 1039, false);

        /// <summary>
        /// U coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox40 { get; } = new CompositeID(PMControlType.String, 1040, false);

        /// <summary>
        /// V coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox41 { get; } = new CompositeID(PMControlType.String, 1041, false);

        /// <summary>
        /// W coordinate - Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox42 { get; } = new CompositeID(PMControlType.String, 1042, false);
        /// <summary>
        /// X coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox43 { get; } = new CompositeID(PMControlType.String, 1043, false);

        /// <summary>
        /// Y coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox44 { get; } = new CompositeID(PMControlType.String, 1044, false);

        /// <summary>
        /// Z coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox45 { get; } = new CompositeID(PMControlType.String, 1045, false);

        /// <summary>
        /// A coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox46 { get; } = new CompositeID(PMControlType.String, 1046, false);

        /// <summary>
        /// B coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox47 { get; } = new CompositeID(PMControlType.String, 1047, false);

        /// <summary>
        /// C coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox48 { get; } = new CompositeID(PMControlType.String, 1048, false);

        /// <summary>
        /// U coordinate - Aux Encoder Error
        /// </summary>
        public static CompositeID StrUserTextBox49 { get; } = new CompositeID(PMControlType.String, 1049, false);

        /// <summary>
        /// These homing LEDs use 214 to 222, the same numbers as the BtnHome buttons. They stay
        /// distinct only because their type is LED, so a lookup by number alone, without the type,
        /// would mix them up.
        /// </summary>
        public static CompositeID LedHomingXStateId { get; } = new CompositeID(PMControlType.LED, 214);
        /// <summary>
        /// Y homing LED is 214 + 1 = 215, in the same X to W order as BtnHomeYId.
        /// </summary>
        public static CompositeID LedHomingYStateId { get; } = new CompositeID(PMControlType.LED, 215);
        public static CompositeID LedHomingZStateId { get; } = new CompositeID(PMControlType.LED, 216);
        public static CompositeID LedHomingAStateId { get; } = new CompositeID(PMControlType.LED, 217);
        public static CompositeID LedHomingBStateId { get; } = new CompositeID(PMControlType.LED, 218);
        public static CompositeID LedHomingCStateId { get; } = new CompositeID(PMControlType.LED, 219);
        public static CompositeID LedHomingUStateId { get; } = new CompositeID(PMControlType.LED, 220);
        public static CompositeID LedHomingVStateId { get; } = new CompositeID(PMControlType.LED, 221);
        /// <summary>
        /// W homing LED is 222, the ninth axis.
        /// </summary>
        public static CompositeID LedHomingWStateId { get; } = new CompositeID(PMControlType.LED, 222);

        /// <summary>
        /// These forced-reference LEDs are 241 to 249, but the buttons that set them (BtnRefForcedX
        /// and on) are 251 to 259. The LED number is the button number minus 10, not the same
        /// number.
        /// </summary>
        public static CompositeID LedRefForcedX { get; } = new CompositeID(PMControlType.LED, 241);
        /// <summary>
        /// Y is 242. Its button, BtnRefForcedY, is 252.
        /// </summary>
        public static CompositeID LedRefForcedY { get; } = new CompositeID(PMControlType.LED, 242);
        public static CompositeID LedRefForcedZ { get; } = new CompositeID(PMControlType.LED, 243);
        public static CompositeID LedRefForcedA { get; } = new CompositeID(PMControlType.LED, 244);
        public static CompositeID LedRefForcedB { get; } = new CompositeID(PMControlType.LED, 245);
        public static CompositeID LedRefForcedC { get; } = new CompositeID(PMControlType.LED, 246);
        public static CompositeID LedRefForcedU { get; } = new CompositeID(PMControlType.LED, 247);
        public static CompositeID LedRefForcedV { get; } = new CompositeID(PMControlType.LED, 248);
        /// <summary>
        /// W is 249. Its button, BtnRefForcedW, is 259.
        /// </summary>
        public static CompositeID LedRefForcedW { get; } = new CompositeID(PMControlType.LED, 249);

        /// <summary>
        /// LED 250 comes right after the forced-reference LEDs. As a Button, 250 is BtnSoftLimitsW;
        /// the two differ only by type.
        /// </summary>
        public static CompositeID LedIgnoreMovesZIsActive { get; } = new CompositeID(PMControlType.LED, 250);

        /// <summary>
        /// These probing macro LEDs are 506 to 509, just after the BtnProbe buttons 501 to 505.
        /// Their order (round hole, square hole, round stock, square stock) is not the order of the
        /// run buttons 813 to 816 (round hole, round workpiece, rectangle hole, rectangle
        /// workpiece). Do not map one set to the other by position.
        /// </summary>
        public static CompositeID LedProbingMacroRoundHole { get; } = new CompositeID(PMControlType.LED, 506);

        /// <summary>
        /// The square hole LED is 507, second here. Its run button, BtnRectangleHoleProbingRun, is
        /// 815, which is third in its own run.
        /// </summary>
        public static CompositeID LedProbingMacroSquareHole { get; } = new CompositeID(PMControlType.LED, 507);

        /// <summary>
        /// The round stock LED is 508. Its run button, BtnRoundWorkpieceProbingRun, is 814. The
        /// misspelled member name is the public name and must be kept as it is.
        /// </summary>
        public static CompositeID LedProbingMacroRoudStock { get; } = new CompositeID(PMControlType.LED, 508);

        /// <summary>
        /// The square stock LED is 509. This one does line up with the last run button, 816.
        /// </summary>
        public static CompositeID LedProbingMacroSquareStock { get; } = new CompositeID(PMControlType.LED, 509);

        /// <summary>
        /// LED 809 shares its number with the Button BtnHitherSpPlus (810 is the next button). It
        /// is set apart only by the LED type.
        /// </summary>
        public static CompositeID LedSpindleChangingId { get; } = new CompositeID(PMControlType.LED, 809);

        /// <summary>
        /// LED 901 shares its number with the Numeric ToolNumberId, which is in the same tool
        /// group. It is set apart by type.
        /// </summary>
        public static CompositeID LedToolChangeId { get; } = new CompositeID(PMControlType.LED, 901);

        /// <summary>
        /// Server control - current server units (1 - mm, 0 - inch)
        /// </summary>
        public static CompositeID LedCurrentServerUnitsId { get; } = new CompositeID(PMControlType.LED, 1101);

        /// <summary>
        /// If there is no separate drives for rotary axes or if only one rotary axis is configured, the value is set to 0.
        /// </summary>
        public static CompositeID LedRotaryAxesAreConfiguredId { get; } = new CompositeID(PMControlType.LED, 1104);

        /// <summary>
        /// Axis X configured
        /// </summary>
        public static CompositeID LedAxisXConfigured { get; } = new CompositeID(PMControlType.LED, 1105);

        /// <summary>
        /// Axis Y configured
        /// </summary>
        public static CompositeID LedAxisYConfigured { get; } = new CompositeID(PMControlType.LED, 1106);

        /// <summary>
        /// Axis Z configured
        /// </summary>
        public static CompositeID LedAxisZConfigured { get; } = new CompositeID(PMControlType.LED, 1107);

        /// <summary>
        /// Axis A configured 
        /// </summary>
        public static CompositeID LedAxisAConfigured { get; } = new CompositeID(PMControlType.LED, 1108);

        /// <summary>
        /// Axis B configured 
        /// </summary>
        public static CompositeID LedAxisBConfigured { get; } = new CompositeID(PMControlType.LED, 1109);

        /// <summary>
        /// Axis C configured 
        /// </summary>
        public static CompositeID LedAxisCConfigured { get; } = new CompositeID(PMControlType.LED, 1110);

        /// <summary>
        /// Axis U configured 
        /// </summary>
        public static CompositeID LedAxisUConfigured { get; } = new CompositeID(PMControlType.LED, 1111);

        /// <summary>
        /// Axis V configured 
        /// </summary>
        public static CompositeID LedAxisVConfigured { get; } = new CompositeID(PMControlType.LED, 1112);

        /// <summary>
        /// Axis W configured 
        /// </summary>
        public static CompositeID LedAxisWConfigured { get; } = new CompositeID(PMControlType.LED, 1113);

        /// <summary>
        /// Client control - MOTOR_0 configured
        /// </summary>
        public static CompositeID LedMotorConfigured0 { get; } = new CompositeID(PMControlType.LED, 1114);

        /// <summary>
        /// Client control - MOTOR_1 configured
        /// </summary>
        public static CompositeID LedMotorConfigured1 { get; } = new CompositeID(PMControlType.LED, 1115);

        /// <summary>
        /// Client control - MOTOR_2 configured
        /// </summary>
        public static CompositeID LedMotorConfigured2 { get; } = new CompositeID(PMControlType.LED, 1116);

        /// <summary>
        /// Client control - MOTOR_3 configured
        /// </summary>
        public static CompositeID LedMotorConfigured3 { get; } = new CompositeID(PMControlType.LED, 1117);

        /// <summary>
        /// Client control - MOTOR_4 configured
        /// </summary>
        public static CompositeID LedMotorConfigured4 { get; } = new CompositeID(PMControlType.LED, 1118);

        /// <summary>
        /// Client control - MOTOR_5 configured
        /// </summary>
        public static CompositeID LedMotorConfigured5 { get; } = new CompositeID(PMControlType.LED, 1119);

        /// <summary>
        /// Client control - MOTOR_6 configured
        /// </summary>
        public static CompositeID LedMotorConfigured6 { get; } = new CompositeID(PMControlType.LED, 1120);

        /// <summary>
        /// Client control - MOTOR_7 configured
        /// </summary>
        public static CompositeID LedMotorConfigured7 { get; } = new CompositeID(PMControlType.LED, 1121);

        /// <summary>
        /// Client control - MOTOR_8 configured
        /// </summary>
        public static CompositeID LedMotorConfigured8 { get; } = new CompositeID(PMControlType.LED, 1122);

        /// <summary>
        /// Client control - MOTOR_9 configured
        /// </summary>
        public static CompositeID LedMotorConfigured9 { get; } = new CompositeID(PMControlType.LED, 1123);

        /// <summary>
        /// Client control - MOTOR_10 configured
        /// </summary>
        public static CompositeID LedMotorConfigured10 { get; } = new CompositeID(PMControlType.LED, 1124);

        /// <summary>
        /// Client control - MOTOR_11 configured
        /// </summary>
        public static CompositeID LedMotorConfigured11 { get; } = new CompositeID(PMControlType.LED, 1125);

        /// <summary>
        /// Client control - MOTOR_0 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled0 { get; } = new CompositeID(PMControlType.LED, 1126);

        /// <summary>
        /// Client control - MOTOR_1 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled1 { get; } = new CompositeID(PMControlType.LED, 1127);

        /// <summary>
        /// Client control - MOTOR_2 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled2 { get; } = new CompositeID(PMControlType.LED, 1128);

        /// <summary>
        /// Client control - MOTOR_3 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled3 { get; } = new CompositeID(PMControlType.LED, 1129);

        /// <summary>
        /// Client control - MOTOR_4 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled4 { get; } = new CompositeID(PMControlType.LED, 1130);

        /// <summary>
        /// Client control - MOTOR_5 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled5 { get; } = new CompositeID(PMControlType.LED, 1131);

        /// <summary>
        /// Client control - MOTOR_6 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled6 { get; } = new CompositeID(PMControlType.LED, 1132);

        /// <summary>
        /// Client control - MOTOR_7 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled7 { get; } = new CompositeID(PMControlType.LED, 1133);

        /// <summary>
        /// Client control - MOTOR_8 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled8 { get; } = new CompositeID(PMControlType.LED, 1134);

        /// <summary>
        /// Client control - MOTOR_9 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled9 { get; } = new CompositeID(PMControlType.LED, 1135);

        /// <summary>
        /// Client control - MOTOR_10 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled10 { get; } = new CompositeID(PMControlType.LED, 1136);

        /// <summary>
        /// Client control - MOTOR_11 not configured
        /// </summary>
        public static CompositeID LedMotorDisabled11 { get; } = new CompositeID(PMControlType.LED, 1137);

        /// <summary>
        /// Server control - file loading
        /// </summary>
        public static CompositeID LedFileLoadingId { get; } = new CompositeID(PMControlType.LED, 2101);

        /// <summary>
        /// Client control - gcode executing in m-mode (file/ver)
        /// </summary>
        public static CompositeID LedGCodeRunningId { get; } = new CompositeID(PMControlType.LED, 2102);

        /// <summary>
        /// Client control - gcode file processing
        /// </summary>
        public static CompositeID LedFileProcessingId { get; } = new CompositeID(PMControlType.LED, 2103);

        /// <summary>
        /// Client control - gcode executing in mdi mode
        /// </summary>
        public static CompositeID LedMdiRunningId { get; } = new CompositeID(PMControlType.LED, 2104);

        /// <summary>
        /// GCode program preparing
        /// </summary>
        public static CompositeID LedGcodePreparing { get; } = new CompositeID(PMControlType.LED, 2110);

        /// <summary>
        /// Shows alignment axis homing direction.
        /// </summary>
        public static CompositeID LedGantryAlignmentAxisHomingDirectionPositive { get; } = new CompositeID(PMControlType.LED, 2112);

        /// <summary>
        /// The is for anypin input configured led.
        /// </summary>
        public static CompositeID LedAnyProbeInputConfigured { get; } = new CompositeID(PMControlType.LED, 2120);

        /// <summary>
        /// The is for anypin 1 input configured led.
        /// </summary>
        public static CompositeID LedProbe1InputConfigured { get; } = new CompositeID(PMControlType.LED, 2121);

        /// <summary>
        /// The is for anypin2 input configured led.
        /// </summary>
        public static CompositeID LedProbe2InputConfigured { get; } = new CompositeID(PMControlType.LED, 2122);

        /// <summary>
        /// The is for anypin3 input configured led.
        /// </summary>
        public static CompositeID LedProbe3InputConfigured { get; } = new CompositeID(PMControlType.LED, 2123);

        /// <summary>
        /// Server experimental control - MDI execution is available
        /// </summary>
        public static CompositeID LedMdiExecutionAvailable { get; } = new CompositeID(PMControlType.LED, 2130);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser0 { get; } = new CompositeID(PMControlType.LED, 5000);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser1 { get; } = new CompositeID(PMControlType.LED, 5001);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser2 { get; } = new CompositeID(PMControlType.LED, 5002);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser3 { get; } = new CompositeID(PMControlType.LED, 5003);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser4 { get; } = new CompositeID(PMControlType.LED, 5004);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser5 { get; } = new CompositeID(PMControlType.LED, 5005);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser6 { get; } = new CompositeID(PMControlType.LED, 5006);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser7 { get; } = new CompositeID(PMControlType.LED, 5007);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser8 { get; } = new CompositeID(PMControlType.LED, 5008);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser9 { get; } = new CompositeID(PMControlType.LED, 5009);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser10 { get; } = new CompositeID(PMControlType.LED, 5010);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser11 { get; } = new CompositeID(PMControlType.LED, 5011);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser12 { get; } = new CompositeID(PMControlType.LED, 5012);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser13 { get; } = new CompositeID(PMControlType.LED, 5013);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser14 { get; } = new CompositeID(PMControlType.LED, 5014);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser15 { get; } = new CompositeID(PMControlType.LED, 5015);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser16 { get; } = new CompositeID(PMControlType.LED, 5016);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser17 { get; } = new CompositeID(PMControlType.LED, 5017);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser18 { get; } = new CompositeID(PMControlType.LED, 5018);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser19 { get; } = new CompositeID(PMControlType.LED, 5019);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser20 { get; } = new CompositeID(PMControlType.LED, 5020);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser21 { get; } = new CompositeID(PMControlType.LED, 5021);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser22 { get; } = new CompositeID(PMControlType.LED, 5022);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser23 { get; } = new CompositeID(PMControlType.LED, 5023);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser24 { get; } = new CompositeID(PMControlType.LED, 5024);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser25 { get; } = new CompositeID(PMControlType.LED, 5025);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser26 { get; } = new CompositeID(PMControlType.LED, 5026);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser27 { get; } = new CompositeID(PMControlType.LED, 5027);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser28 { get; } = new CompositeID(PMControlType.LED, 5028);

        /// <summary>
        /// User custom LED
        /// </summary>
        public static CompositeID LedUser29 { get; } = new CompositeID(PMControlType.LED, 5029);

        /// <summary>
        /// Torch driving - cutting speed
        /// </summary>
        public static CompositeID PlasmaCuttingFeed { get; } = new CompositeID(PMControlType.Numeric, 3001);

        /// <summary>
        /// Torch driving - cutting speed step
        /// </summary>
        public static CompositeID PlasmaCuttingFeedIncVal { get; } = new CompositeID(PMControlType.Numeric, 3002);

        /// <summary>
        /// Probe speed
        /// </summary>
        public static CompositeID PlasmaProbeFeed { get; } = new CompositeID(PMControlType.Numeric, 3003);

        /// <summary>
        /// Probe speed step
        /// </summary>
        public static CompositeID PlasmaProbeFeedIncVal { get; } = new CompositeID(PMControlType.Numeric, 3004);

        /// <summary>
        /// From 3005 to 3020, plasma settings come in pairs. The value takes an odd number and its
        /// step (IncVal) takes the next even number. For example, PlasmaPierceHeight is 3005 and
        /// its step is 3006.
        /// </summary>
        public static CompositeID PlasmaPierceHeight { get; } = new CompositeID(PMControlType.Numeric, 3005);

        /// <summary>
        /// This is the step for the pierce height, 3005 + 1.
        /// </summary>
        public static CompositeID PlasmaPierceHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 3006);

        /// <summary>
        /// Pierce delay value, 3007. Its step is 3008.
        /// </summary>
        public static CompositeID PlasmaPierceDelay { get; } = new CompositeID(PMControlType.Numeric, 3007);

        /// <summary>
        /// This is the step for the pierce delay, 3007 + 1.
        /// </summary>
        public static CompositeID PlasmaPierceDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 3008);

        /// <summary>
        /// Cutting height value, 3009. Its step is 3010.
        /// </summary>
        public static CompositeID PlasmaCuttingHeight { get; } = new CompositeID(PMControlType.Numeric, 3009);

        /// <summary>
        /// This is the step for the cutting height, 3009 + 1.
        /// </summary>
        public static CompositeID PlasmaCuttingHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 3010);

        /// <summary>
        /// Smart burn height value, 3011. Its step is 3012.
        /// </summary>
        public static CompositeID PlasmaSmartBurnHeight { get; } = new CompositeID(PMControlType.Numeric, 3011);

        /// <summary>
        /// This is the step for the smart burn height, 3011 + 1.
        /// </summary>
        public static CompositeID PlasmaSmartBurnHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 3012);

        /// <summary>
        /// Rapid height value, 3013. Its step is 3014.
        /// </summary>
        public static CompositeID PlasmaRapidHeight { get; } = new CompositeID(PMControlType.Numeric, 3013);

        /// <summary>
        /// This is the step for the rapid height, 3013 + 1.
        /// </summary>
        public static CompositeID PlasmaRapidHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 3014);

        /// <summary>
        /// Probe radius value, 3015. Its step is 3016.
        /// </summary>
        public static CompositeID PlasmaProbeRadius { get; } = new CompositeID(PMControlType.Numeric, 3015);

        /// <summary>
        /// This is the step for the probe radius, 3015 + 1.
        /// </summary>
        public static CompositeID PlasmaProbeRadiusIncVal { get; } = new CompositeID(PMControlType.Numeric, 3016);

        /// <summary>
        /// Nozzle height value, 3017. Its step is 3018.
        /// </summary>
        public static CompositeID PlasmaNozzleHeight { get; } = new CompositeID(PMControlType.Numeric, 3017);

        /// <summary>
        /// This is the step for the nozzle height, 3017 + 1.
        /// </summary>
        public static CompositeID PlasmaNozzleHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 3018);

        /// <summary>
        /// Arc transfer duration value, 3019. Its step is 3020.
        /// </summary>
        public static CompositeID PlasmaDurationArcTransfer { get; } = new CompositeID(PMControlType.Numeric, 3019);

        /// <summary>
        /// This is the step for the arc transfer duration, 3019 + 1. The value-and-step pairing
        /// stops after this number.
        /// </summary>
        public static CompositeID PlasmaDurationArcTransferIncVal { get; } = new CompositeID(PMControlType.Numeric, 3020);

        /// <summary>
        /// The simulation height (3021) and feed (3022) have no step entries. Because of them, the
        /// arc slowdown pairs that follow start at 3023.
        /// </summary>
        public static CompositeID ThcSimulationHeight { get; } = new CompositeID(PMControlType.Numeric, 3021);

        /// <summary>
        /// This is the simulation feed. Its alternate value is ThcSimulationFeedAlternate at 3033,
        /// declared further down.
        /// </summary>
        public static CompositeID ThcSimulationFeed { get; } = new CompositeID(PMControlType.Numeric, 3022);

        /// <summary>
        /// Arc slowdown uses 3023 for the radius and 3024 for the percent. Their steps follow as
        /// 3025 and 3026, so here a step is its value plus 2, not plus 1.
        /// </summary>
        public static CompositeID PlasmaArcSlowdownRadius { get; } = new CompositeID(PMControlType.Numeric, 3023);

        /// <summary>
        /// The percent is 3024, and its step is 3026 (3024 + 2).
        /// </summary>
        public static CompositeID PlasmaArcSlowdownPercent { get; } = new CompositeID(PMControlType.Numeric, 3024);

        /// <summary>
        /// This is the step for the radius, 3023 + 2.
        /// </summary>
        public static CompositeID PlasmaArcSlowdownRadiusIncVal { get; } = new CompositeID(PMControlType.Numeric, 3025);

        /// <summary>
        /// This is the step for the percent, 3024 + 2.
        /// </summary>
        public static CompositeID PlasmaArcSlowdownPercentIncVal { get; } = new CompositeID(PMControlType.Numeric, 3026);

        /// <summary>
        /// Probe start height is 3027, and its step is 3028. This is back to the value-plus-1
        /// pairing.
        /// </summary>
        public static CompositeID PlasmaProbeStartHeight { get; } = new CompositeID(PMControlType.Numeric, 3027);

        /// <summary>
        /// This is the step for the probe start height, 3027 + 1.
        /// </summary>
        public static CompositeID PlasmaProbeStartHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 3028);

        /// <summary>
        /// Numeric 3032 is declared here, but ThcSimulationFeedAlternate at 3033 is declared later.
        /// Check both spots before using a number in the 3030s.
        /// </summary>
        public static CompositeID PlasmaOhmicSensorDelta { get; } = new CompositeID(PMControlType.Numeric, 3032);

        /// <summary>
        /// Minimal threshold
        /// </summary>
        public static CompositeID PlasmaVoltageDesired { get; } = new CompositeID(PMControlType.Numeric, 3100);

        /// <summary>
        /// Minimal threshold step
        /// </summary>
        public static CompositeID PlasmaVoltageDesiredIncVal { get; } = new CompositeID(PMControlType.Numeric, 3101);

        /// <summary>
        /// Exceeding max value
        /// </summary>
        public static CompositeID PlasmaVoltageExcess { get; } = new CompositeID(PMControlType.Numeric, 3102);

        /// <summary>
        /// Exceeding max value step
        /// </summary>
        public static CompositeID PlasmaVoltageExcessIncVal { get; } = new CompositeID(PMControlType.Numeric, 3103);

        /// <summary>
        /// Voltage divider to convert to mV, is specified in user profile.
        /// </summary>
        public static CompositeID PlasmaVoltageDivider { get; } = new CompositeID(PMControlType.Numeric, 3104);

        /// <summary>
        /// Voltage divider to convert to mV step
        /// </summary>
        public static CompositeID PlasmaVoltageDividerIncVal { get; } = new CompositeID(PMControlType.Numeric, 3105);

        /// <summary>
        /// On which Z distance will be deactivated.
        /// </summary>
        public static CompositeID PlasmaRegulationDelay { get; } = new CompositeID(PMControlType.Numeric, 3106);

        /// <summary>
        /// On which Z distance will be deactivated. step value
        /// </summary>
        public static CompositeID PlasmaRegulationDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 3107);

        /// <summary>
        /// Working regulating speed
        /// </summary>
        public static CompositeID PlasmaRegulationSpeed { get; } = new CompositeID(PMControlType.Numeric, 3108);

        /// <summary>
        /// Working regulating speed step
        /// </summary>
        public static CompositeID PlasmaRegulationSpeedIncVal { get; } = new CompositeID(PMControlType.Numeric, 3109);

        /// <summary>
        /// Minimum regulating speed
        /// </summary>
        public static CompositeID PlasmaRegulationSpeedMin { get; } = new CompositeID(PMControlType.Numeric, 3110);

        /// <summary>
        /// Minimum regulating speed step
        /// </summary>
        public static CompositeID PlasmaRegulationSpeedMinIncVal { get; } = new CompositeID(PMControlType.Numeric, 3111);

        /// <summary>
        /// Numeric 3116 comes after the regulation minimum speed step at 3111.
        /// </summary>
        public static CompositeID PlasmaVoltageIncremental { get; } = new CompositeID(PMControlType.Numeric, 3116);

        /// <summary>
        /// Numeric 3200 to 3202 are plasma readouts. Buttons 3201 and 3202
        /// (PlasmaBtnVoltageDesiredMinus and PlasmaBtnVoltageDesiredPlus) have the same numbers but
        /// a different type.
        /// </summary>
        public static CompositeID PlasmaVoltageCurrent { get; } = new CompositeID(PMControlType.Numeric, 3200);

        /// <summary>
        /// This is the raw voltage reading, one after the current voltage at 3200.
        /// </summary>
        public static CompositeID PlasmaVoltageCurrentRaw { get; } = new CompositeID(PMControlType.Numeric, 3201);

        /// <summary>
        /// Numeric 3202, the Z correction. Its number matches PlasmaBtnVoltageDesiredPlus, which is
        /// set apart by the Button type.
        /// </summary>
        public static CompositeID PlasmaThcZCorrection { get; } = new CompositeID(PMControlType.Numeric, 3202);

        /// <summary>
        /// This alternate simulation feed is 3033, next to the ohmic delta at 3032, even though it
        /// is declared among the 3200 readouts.
        /// </summary>
        public static CompositeID ThcSimulationFeedAlternate { get; } = new CompositeID(PMControlType.Numeric, 3033);
        
        /// <summary>
        /// Plasma minus and plus buttons come in pairs: minus takes the odd number and plus the
        /// next even one. From 3001 to 3020, the minus button has the same number as the Numeric
        /// value it adjusts; for example, cutting feed is Numeric 3001 and its minus button is
        /// Button 3001.
        /// </summary>
        public static CompositeID PlasmaBtnCuttingFeedMinus { get; } = new CompositeID(PMControlType.Button, 3001);
        /// <summary>
        /// The plus button is 3002, the same number as the cutting feed step,
        /// PlasmaCuttingFeedIncVal.
        /// </summary>
        public static CompositeID PlasmaBtnCuttingFeedPlus { get; } = new CompositeID(PMControlType.Button, 3002);
        /// <summary>
        /// The probe feed minus button is 3003, matching the Numeric PlasmaProbeFeed.
        /// </summary>
        public static CompositeID PlasmaBtnProbeFeedMinus { get; } = new CompositeID(PMControlType.Button, 3003);
        public static CompositeID PlasmaBtnProbeFeedPlus { get; } = new CompositeID(PMControlType.Button, 3004);
        /// <summary>
        /// The pierce height minus button is 3005, matching its Numeric value.
        /// </summary>
        public static CompositeID PlasmaBtnPierceHeightMinus { get; } = new CompositeID(PMControlType.Button, 3005);
        public static CompositeID PlasmaBtnPierceHeightPlus { get; } = new CompositeID(PMControlType.Button, 3006);
        public static CompositeID PlasmaBtnPierceDelayMinus { get; } = new CompositeID(PMControlType.Button, 3007);
        public static CompositeID PlasmaBtnPierceDelayPlus { get; } = new CompositeID(PMControlType.Button, 3008);
        /// <summary>
        /// The cutting height minus button is 3009, matching its Numeric value.
        /// </summary>
        public static CompositeID PlasmaBtnCuttingHeightMinus { get; } = new CompositeID(PMControlType.Button, 3009);
        public static CompositeID PlasmaBtnCuttingHeightPlus { get; } = new CompositeID(PMControlType.Button, 3010);
        public static CompositeID PlasmaBtnSmartBurnHeightMinus { get; } = new CompositeID(PMControlType.Button, 3011);
        public static CompositeID PlasmaBtnSmartBurnHeightPlus { get; } = new CompositeID(PMControlType.Button, 3012);
        public static CompositeID PlasmaBtnRapidHeightMinus { get; } = new CompositeID(PMControlType.Button, 3013);
        public static CompositeID PlasmaBtnRapidHeightPlus { get; } = new CompositeID(PMControlType.Button, 3014);
        public static CompositeID PlasmaBtnProbeRadiusMinus { get; } = new CompositeID(PMControlType.Button, 3015);
        public static CompositeID PlasmaBtnProbeRadiusPlus { get; } = new CompositeID(PMControlType.Button, 3016);
        /// <summary>
        /// The nozzle height minus button is 3017, matching its Numeric value.
        /// </summary>
        public static CompositeID PlasmaBtnNozzleHeightMinus { get; } = new CompositeID(PMControlType.Button, 3017);
        public static CompositeID PlasmaBtnNozzleHeightPlus { get; } = new CompositeID(PMControlType.Button, 3018);
        /// <summary>
        /// The arc transfer minus button is 3019, matching its Numeric value. This is the last
        /// button whose number equals its value's number.
        /// </summary>
        public static CompositeID PlasmaBtnDurationArcTransferMinus { get; } = new CompositeID(PMControlType.Button, 3019);
        public static CompositeID PlasmaBtnDurationArcTransferPlus { get; } = new CompositeID(PMControlType.Button, 3020);
        /// <summary>
        /// The arc slowdown buttons are 3021 to 3024, but their values are Numeric 3023 and 3024.
        /// The numbers do not match here, because the button run has no gap where the simulation
        /// values (3021 and 3022) sit.
        /// </summary>
        public static CompositeID PlasmaBtnArcSlowdownRadiusMinus { get; } = new CompositeID(PMControlType.Button, 3021);
        public static CompositeID PlasmaBtnArcSlowdownRadiusPlus { get; } = new CompositeID(PMControlType.Button, 3022);
        /// <summary>
        /// The arc slowdown percent minus button is 3023. That number, as a Numeric, is the arc
        /// slowdown radius, not the percent.
        /// </summary>
        public static CompositeID PlasmaBtnArcSlowdownPercentMinus { get; } = new CompositeID(PMControlType.Button, 3023);
        public static CompositeID PlasmaBtnArcSlowdownPercentPlus { get; } = new CompositeID(PMControlType.Button, 3024);
        /// <summary>
        /// The probe start height buttons are 3025 and 3026, while the value is Numeric 3027.
        /// </summary>
        public static CompositeID PlasmaBtnProbeStartHeightMinus { get; } = new CompositeID(PMControlType.Button, 3025);
        public static CompositeID PlasmaBtnProbeStartHeightPlus { get; } = new CompositeID(PMControlType.Button, 3026);
        /// <summary>
        /// The voltage and regulation buttons run from 3201 in minus and plus pairs. They adjust
        /// Numeric values 3100 to 3111 in the same order, so the button number is not the value
        /// number plus a fixed amount.
        /// </summary>
        public static CompositeID PlasmaBtnVoltageDesiredMinus { get; } = new CompositeID(PMControlType.Button, 3201);
        public static CompositeID PlasmaBtnVoltageDesiredPlus { get; } = new CompositeID(PMControlType.Button, 3202);
        /// <summary>
        /// The voltage excess buttons are 3203 and 3204. They adjust Numeric 3102.
        /// </summary>
        public static CompositeID PlasmaBtnVoltageExcessMinus { get; } = new CompositeID(PMControlType.Button, 3203);
        public static CompositeID PlasmaBtnVoltageExcessPlus { get; } = new CompositeID(PMControlType.Button, 3204);
        /// <summary>
        /// The voltage divider buttons are 3205 and 3206. They adjust Numeric 3104.
        /// </summary>
        public static CompositeID PlasmaBtnVoltageDividerMinus { get; } = new CompositeID(PMControlType.Button, 3205);
        public static CompositeID PlasmaBtnVoltageDividerPlus { get; } = new CompositeID(PMControlType.Button, 3206);
        /// <summary>
        /// The regulation delay buttons are 3207 and 3208. They adjust Numeric 3106.
        /// </summary>
        public static CompositeID PlasmaBtnRegulationDelayMinus { get; } = new CompositeID(PMControlType.Button, 3207);
        public static CompositeID PlasmaBtnRegulationDelayPlus { get; } = new CompositeID(PMControlType.Button, 3208);
        /// <summary>
        /// The regulation speed buttons are 3209 and 3210. They adjust Numeric 3108.
        /// </summary>
        public static CompositeID PlasmaBtnRegulationSpeedMinus { get; } = new CompositeID(PMControlType.Button, 3209);
        public static CompositeID PlasmaBtnRegulationSpeedPlus { get; } = new CompositeID(PMControlType.Button, 3210);
        /// <summary>
        /// Decrease Regulation speed min value
        /// </summary>
        public static CompositeID PlasmaBtnRegulationSpeedMinMinus { get; } = new CompositeID(PMControlType.Button, 3211);
        /// <summary>
        /// Increase Regulation speed min value
        /// </summary>
        public static CompositeID PlasmaBtnRegulationSpeedMinPlus { get; } = new CompositeID(PMControlType.Button, 3212);
        
        /// <summary>
        /// Set Plasma torch
        /// </summary>
        public static CompositeID PlasmaBtnSetTorch { get; } = new CompositeID(PMControlType.Button, 3600);
        /// <summary>
        /// Set ArcOk used
        /// </summary>
        public static CompositeID PlasmaBtnSetArcOkUsed { get; } = new CompositeID(PMControlType.Button, 3601);
        /// <summary>
        /// Set Regulation used
        /// </summary>
        public static CompositeID PlasmaBtnSetRegulationUsed { get; } = new CompositeID(PMControlType.Button, 3602);
        /// <summary>
        /// Launch automatic z-probe
        /// </summary>
        public static CompositeID PlasmaBtnProbeStart { get; } = new CompositeID(PMControlType.Button, 3603);
        
        /// <summary>
        /// Button 3604 continues the plasma toggle run that starts at 3600.
        /// </summary>
        public static CompositeID PlasmaBtnVoltageAutoCapture { get; } = new CompositeID(PMControlType.Button, 3604);

        /// <summary>
        /// Buttons 3605 and 3606 move the torch up and down.
        /// </summary>
        public static CompositeID PlasmaBtnMoveTorchUp { get; } = new CompositeID(PMControlType.Button, 3605);

        public static CompositeID PlasmaBtnMoveTorchDown { get; } = new CompositeID(PMControlType.Button, 3606);

        /// <summary>
        /// The simulation buttons share the 3600 button range with the plasma buttons.
        /// </summary>
        public static CompositeID BtnSetSimulationActive { get; } = new CompositeID(PMControlType.Button, 3607);

        public static CompositeID BtnSetSimulationMarking { get; } = new CompositeID(PMControlType.Button, 3608);

        /// <summary>
        /// Button 3610 comes after 3608.
        /// </summary>
        public static CompositeID BtnSetAspirationManualControl { get; } = new CompositeID(PMControlType.Button, 3610);

        /// <summary>
        /// Button 3611 toggles the ohmic sensor, whose delta value is Numeric 3032.
        /// </summary>
        public static CompositeID PlasmaBtnUseOhmicSensor { get; } = new CompositeID(PMControlType.Button, 3611);

        /// <summary>
        /// These two buttons pick the primary simulation feed (Numeric 3022) or the alternate one
        /// (Numeric 3033).
        /// </summary>
        public static CompositeID BtnUseSimulationFeedPrimary { get; } = new CompositeID(PMControlType.Button, 3612);

        public static CompositeID BtnUseSimulationFeedAlternate { get; } = new CompositeID(PMControlType.Button, 3613);

        /// <summary>
        /// Strings 205, 206 and 208 fill the gaps between the main String block's 204, 207 and 209.
        /// Check this spot too before choosing a new String number in the 200s.
        /// </summary>
        public static CompositeID PlasmaThcAllDevices { get; } = new CompositeID(PMControlType.String, 205, false);
        /// <summary>
        /// String 206 is placed between PlasmaThcAllDevices at 205 and CurModalStateId at 207.
        /// </summary>
        public static CompositeID PlasmaThcSelectedDevice { get; } = new CompositeID(PMControlType.String, 206, false);
        /// <summary>
        /// String 208 is placed between CurModalStateId at 207 and ToolTableConfigId at 209.
        /// </summary>
        public static CompositeID PlasmaDevThcNetworkSettings { get; } = new CompositeID(PMControlType.String, 208, false);
        /// <summary>
        /// LEDs 2113 to 2115 come after LedGantryAlignmentAxisHomingDirectionPositive at 2112, in
        /// the main LED block. They are declared here, away from the rest of the block.
        /// </summary>
        public static CompositeID LedAspirationTableNotReady { get; } = new CompositeID(PMControlType.LED, 2113);
        public static CompositeID LedAspirationTableBusy { get; } = new CompositeID(PMControlType.LED, 2114);
        public static CompositeID LedAspirationTableConfigured { get; } = new CompositeID(PMControlType.LED, 2115);

        /// <summary>
        /// The plasma THC LEDs are 3000 to 3015. They share numbers with plasma Numeric and Button
        /// ids and are set apart only by the LED type.
        /// </summary>
        public static CompositeID PlasmaLedThcMoveEnable { get; } = new CompositeID(PMControlType.LED, 3000);
        /// <summary>
        /// LED 3001 shares its number with the Numeric PlasmaCuttingFeed and the Button
        /// PlasmaBtnCuttingFeedMinus.
        /// </summary>
        public static CompositeID PlasmaLedThcRegEnable { get; } = new CompositeID(PMControlType.LED, 3001);
        public static CompositeID PlasmaLedThcTorchOn { get; } = new CompositeID(PMControlType.LED, 3002);
        public static CompositeID PlasmaLedThcArcOk { get; } = new CompositeID(PMControlType.LED, 3003);
        public static CompositeID PlasmaLedThcUp { get; } = new CompositeID(PMControlType.LED, 3004);
        public static CompositeID PlasmaLedThcDown { get; } = new CompositeID(PMControlType.LED, 3005);
        public static CompositeID PlasmaLedThcPierced { get; } = new CompositeID(PMControlType.LED, 3006);
        /// <summary>
        /// LED 3007 is the THC online state. The next one, 3008, is the PLCM online state.
        /// </summary>
        public static CompositeID PlasmaLedThcOnline { get; } = new CompositeID(PMControlType.LED, 3007);
        public static CompositeID PlasmaLedThcPlcmOnline { get; } = new CompositeID(PMControlType.LED, 3008);
        public static CompositeID PlasmaLedThcVoltageAutoSnapEnable { get; } = new CompositeID(PMControlType.LED, 3009);
        public static CompositeID PlasmaLedThcLockedFeed { get; } = new CompositeID(PMControlType.LED, 3010);
        public static CompositeID PlasmaLedThcLockedVoltage { get; } = new CompositeID(PMControlType.LED, 3011);
        public static CompositeID PlasmaLedThcLockedCode { get; } = new CompositeID(PMControlType.LED, 3012);
        public static CompositeID PlasmaLedThcLockedLimits { get; } = new CompositeID(PMControlType.LED, 3013);
        public static CompositeID PlasmaLedThcLockedReg { get; } = new CompositeID(PMControlType.LED, 3014);
        /// <summary>
        /// LED 3015 is the last plasma LED.
        /// </summary>
        public static CompositeID PlasmaLedThcRegDelay { get; } = new CompositeID(PMControlType.LED, 3015);
        
        /// <summary>
        /// Torch driving - cutting speed
        /// </summary>
        public static CompositeID OxyCuttingFeed { get; } = new CompositeID(PMControlType.Numeric, 4001);
        
        /// <summary>
        /// Torch driving - cutting speed step
        /// </summary>
        public static CompositeID OxyCuttingFeedIncVal { get; } = new CompositeID(PMControlType.Numeric, 4002);
        
        /// <summary>
        /// Probe speed
        /// </summary>
        public static CompositeID OxyProbeFeed { get; } = new CompositeID(PMControlType.Numeric, 4003);
        
        /// <summary>
        /// Probe speed step
        /// </summary>
        public static CompositeID OxyProbeFeedIncVal { get; } = new CompositeID(PMControlType.Numeric, 4004);
        
        /// <summary>
        /// Oxy values and steps follow the value-then-value-plus-1 rule from 4011 to 4026. For
        /// example, preheat delay is 4011 and its step is 4012.
        /// </summary>
        public static CompositeID OxyPreheatDelay { get; } = new CompositeID(PMControlType.Numeric, 4011);
        
        /// <summary>
        /// This is the step for the preheat delay, 4011 + 1.
        /// </summary>
        public static CompositeID OxyPreheatDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 4012);
        
        /// <summary>
        /// Burning delay value, 4013. Its step is at 4014, under the name
        /// OxyCuttingPrepDelayIncVal.
        /// </summary>
        public static CompositeID OxyBurningDelay { get; } = new CompositeID(PMControlType.Numeric, 4013);
        
        /// <summary>
        /// This step is for the value at 4013, which is OxyBurningDelay, whatever its name says.
        /// The name is kept as it is.
        /// </summary>
        public static CompositeID OxyCuttingPrepDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 4014);
        
        /// <summary>
        /// Cut-off delay value, 4015. Its step is 4016.
        /// </summary>
        public static CompositeID OxyCutOffDelay { get; } = new CompositeID(PMControlType.Numeric, 4015);
        
        /// <summary>
        /// This is the step for the cut-off delay, 4015 + 1.
        /// </summary>
        public static CompositeID OxyCutOffDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 4016);
        
        /// <summary>
        /// Preheat-off delay value, 4017. Its step is 4018.
        /// </summary>
        public static CompositeID OxyPreheatOffDelay { get; } = new CompositeID(PMControlType.Numeric, 4017);
        
        /// <summary>
        /// This is the step for the preheat-off delay, 4017 + 1.
        /// </summary>
        public static CompositeID OxyPreheatOffDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 4018);
        
        /// <summary>
        /// Cutting height value, 4019. Its step is 4020.
        /// </summary>
        public static CompositeID OxyCuttingHeight { get; } = new CompositeID(PMControlType.Numeric, 4019);
        
        /// <summary>
        /// This is the step for the cutting height, 4019 + 1.
        /// </summary>
        public static CompositeID OxyCuttingHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 4020);
        
        /// <summary>
        /// Rapid height value, 4021. Its step is 4022.
        /// </summary>
        public static CompositeID OxyRapidHeight { get; } = new CompositeID(PMControlType.Numeric, 4021);
        
        /// <summary>
        /// This is the step for the rapid height, 4021 + 1.
        /// </summary>
        public static CompositeID OxyRapidHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 4022);
        
        /// <summary>
        /// Probe radius value, 4023. Its step is 4024.
        /// </summary>
        public static CompositeID OxyProbeRadius { get; } = new CompositeID(PMControlType.Numeric, 4023);
        
        /// <summary>
        /// This is the step for the probe radius, 4023 + 1.
        /// </summary>
        public static CompositeID OxyProbeRadiusIncVal { get; } = new CompositeID(PMControlType.Numeric, 4024);
        
        /// <summary>
        /// Nozzle height value, 4025. Its step is 4026.
        /// </summary>
        public static CompositeID OxyNozzleHeight { get; } = new CompositeID(PMControlType.Numeric, 4025);
        
        /// <summary>
        /// This is the step for the nozzle height, 4025 + 1.
        /// </summary>
        public static CompositeID OxyNozzleHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 4026);
        
        /// <summary>
        /// The mode, 4027, has no step entry. Because of it, the probe start height pair begins at
        /// 4028, an even number.
        /// </summary>
        public static CompositeID OxyMode { get; } = new CompositeID(PMControlType.Numeric, 4027);
        
        /// <summary>
        /// Probe start height value, 4028. Its step is 4029.
        /// </summary>
        public static CompositeID OxyProbeStartHeight { get; } = new CompositeID(PMControlType.Numeric, 4028);
        
        /// <summary>
        /// This is the step for the probe start height, 4028 + 1.
        /// </summary>
        public static CompositeID OxyProbeStartHeightIncVal { get; } = new CompositeID(PMControlType.Numeric, 4029);
        
        /// <summary>
        /// Arc slowdown uses 4033 for the radius and 4034 for the percent, with steps at 4035 and
        /// 4036. Each step is its value plus 2, and the declaration order here (radius, radius
        /// step, percent, percent step) is not the number order.
        /// </summary>
        public static CompositeID OxyArcSlowdownRadius { get; } = new CompositeID(PMControlType.Numeric, 4033);
        
        /// <summary>
        /// This is the step for the radius, 4033 + 2. It is declared before the percent value,
        /// which is 4034.
        /// </summary>
        public static CompositeID OxyArcSlowdownRadiusIncVal { get; } = new CompositeID(PMControlType.Numeric, 4035);
        
        /// <summary>
        /// The percent value is 4034, with its step at 4036.
        /// </summary>
        public static CompositeID OxyArcSlowdownPercent { get; } = new CompositeID(PMControlType.Numeric, 4034);
        
        /// <summary>
        /// This is the step for the percent, 4034 + 2.
        /// </summary>
        public static CompositeID OxyArcSlowdownPercentIncVal { get; } = new CompositeID(PMControlType.Numeric, 4036);
        
        /// <summary>
        /// Regulation and pressure settings from 4101 to 4124 come in pairs: an odd value and its
        /// step at the next even number.
        /// </summary>
        public static CompositeID OxyRegDelay { get; } = new CompositeID(PMControlType.Numeric, 4101);
        
        /// <summary>
        /// Delay step
        /// </summary>
        public static CompositeID OxyRegDelayIncVal { get; } = new CompositeID(PMControlType.Numeric, 4102);
        
        /// <summary>
        /// Regulation speed value, 4103. Its step is 4104.
        /// </summary>
        public static CompositeID OxyRegSpeed { get; } = new CompositeID(PMControlType.Numeric, 4103);
        
        /// <summary>
        /// Speed step
        /// </summary>
        public static CompositeID OxyRegSpeedIncVal { get; } = new CompositeID(PMControlType.Numeric, 4104);
        
        /// <summary>
        /// Min limit for correction
        /// </summary>
        public static CompositeID OxyCorrNegLimit { get; } = new CompositeID(PMControlType.Numeric, 4105);
        
        /// <summary>
        /// This is the step for the minimum correction limit, 4105 + 1.
        /// </summary>
        public static CompositeID OxyCorrNegLimitIncVal { get; } = new CompositeID(PMControlType.Numeric, 4106);
        
        /// <summary>
        /// Max limit for correction (clearance)
        /// </summary>
        public static CompositeID OxyCorrPosLimit { get; } = new CompositeID(PMControlType.Numeric, 4107);
        
        /// <summary>
        /// This is the step for the maximum correction limit, 4107 + 1.
        /// </summary>
        public static CompositeID OxyCorrPosLimitIncVal { get; } = new CompositeID(PMControlType.Numeric, 4108);
        
        /// <summary>
        /// Exceeding max value
        /// </summary>
        public static CompositeID OxyPressureMax { get; } = new CompositeID(PMControlType.Numeric, 4109);
        
        /// <summary>
        /// Exceeding max value
        /// </summary>
        public static CompositeID OxyPressureMaxIncVal { get; } = new CompositeID(PMControlType.Numeric, 4110);
        
        /// <summary>
        /// Minimum pressure
        /// </summary>
        public static CompositeID OxyPreheatPressureLow { get; } = new CompositeID(PMControlType.Numeric, 4111);
        
        /// <summary>
        /// This is the step for the low preheat pressure, 4111 + 1.
        /// </summary>
        public static CompositeID OxyPreheatPressureLowIncVal { get; } = new CompositeID(PMControlType.Numeric, 4112);
        
        /// <summary>
        /// Maximum pressure
        /// </summary>
        public static CompositeID OxyPreheatPressureHigh { get; } = new CompositeID(PMControlType.Numeric, 4113);
        
        /// <summary>
        /// This is the step for the high preheat pressure, 4113 + 1.
        /// </summary>
        public static CompositeID OxyPreheatPressureHighIncVal { get; } = new CompositeID(PMControlType.Numeric, 4114);

        /// <summary>
        /// Pierce pressure 1
        /// </summary>
        public static CompositeID OxyPiercePressure1 { get; } = new CompositeID(PMControlType.Numeric, 4115);

        /// <summary>
        /// This is the step for pierce pressure 1, 4115 + 1.
        /// </summary>
        public static CompositeID OxyPiercePressure1IncVal { get; } = new CompositeID(PMControlType.Numeric, 4116);

        /// <summary>
        /// Pierce pressure 2
        /// </summary>
        public static CompositeID OxyPiercePressure2 { get; } = new CompositeID(PMControlType.Numeric, 4117);

        /// <summary>
        /// This is the step for pierce pressure 2, 4117 + 1.
        /// </summary>
        public static CompositeID OxyPiercePressure2IncVal { get; } = new CompositeID(PMControlType.Numeric, 4118);

        /// <summary>
        /// Cutting pressure value, 4119. Its step is 4120.
        /// </summary>
        public static CompositeID OxyCuttingPressure { get; } = new CompositeID(PMControlType.Numeric, 4119);
        
        /// <summary>
        /// This is the step for the cutting pressure, 4119 + 1.
        /// </summary>
        public static CompositeID OxyCuttingPressureIncVal { get; } = new CompositeID(PMControlType.Numeric, 4120);

        
        /// <summary>
        /// Pierce delay 1
        /// </summary>
        public static CompositeID OxyPierceDelay1 { get; } = new CompositeID(PMControlType.Numeric, 4121);

        /// <summary>
        /// This is the step for pierce delay 1, 4121 + 1.
        /// </summary>
        public static CompositeID OxyPierceDelay1IncVal { get; } = new CompositeID(PMControlType.Numeric, 4122);

        /// <summary>
        /// Pierce delay 2
        /// </summary>
        public static CompositeID OxyPierceDelay2 { get; } = new CompositeID(PMControlType.Numeric, 4123);

        /// <summary>
        /// This is the step for pierce delay 2, 4123 + 1.
        /// </summary>
        public static CompositeID OxyPierceDelay2IncVal { get; } = new CompositeID(PMControlType.Numeric, 4124);

        
        /// <summary>
        /// Valve pressure readings, 4125 and 4126. They have no step entries.
        /// </summary>
        public static CompositeID OxyCurrentPressureValve1 { get; } = new CompositeID(PMControlType.Numeric, 4125);
        
        /// <summary>
        /// This is the second valve reading, one after valve 1.
        /// </summary>
        public static CompositeID OxyCurrentPressureValve2 { get; } = new CompositeID(PMControlType.Numeric, 4126);

        
        /// <summary>
        /// Oxy readouts are 4201 to 4203. The Numeric G-code deltas GcodeDxVal and the others carry
        /// on from 4204, so 4201 to 4206 is used by both groups.
        /// </summary>
        public static CompositeID OxyCorrection { get; } = new CompositeID(PMControlType.Numeric, 4201);
        
        /// <summary>
        /// Preheat time to complete, 4202, is paired with the elapsed time at 4203. This mirrors
        /// TimeToCompleteId and TimeElapsedId, at 2 and 1.
        /// </summary>
        public static CompositeID OxyPreheatTimeToComplete { get; } = new CompositeID(PMControlType.Numeric, 4202);
        
        /// <summary>
        /// Elapsed preheat time, 4203. The next number, 4204, is GcodeDxVal.
        /// </summary>
        public static CompositeID OxyPreheatTimeElapsed { get; } = new CompositeID(PMControlType.Numeric, 4203);
        
        
        
        /// <summary>
        /// Oxy minus buttons take the odd number and plus buttons the next even one. The minus
        /// button has the same number as the Numeric value it adjusts where such a value exists;
        /// for example, cutting feed is 4001 in both.
        /// </summary>
        public static CompositeID OxyBtnCuttingFeedMinus { get; } = new CompositeID(PMControlType.Button, 4001);
        
        /// <summary>
        /// The plus button is 4002, the same number as OxyCuttingFeedIncVal.
        /// </summary>
        public static CompositeID OxyBtnCuttingFeedPlus { get; } = new CompositeID(PMControlType.Button, 4002);
        
        /// <summary>
        /// The probe feed minus button is 4003, matching the Numeric OxyProbeFeed.
        /// </summary>
        public static CompositeID OxyBtnProbeFeedMinus { get; } = new CompositeID(PMControlType.Button, 4003);
        
        public static CompositeID OxyBtnProbeFeedPlus { get; } = new CompositeID(PMControlType.Button, 4004);
        
        /// <summary>
        /// Buttons 4005 to 4014 follow the same minus and plus pairing. For these numbers, the
        /// Numeric block pairs only 4011 to 4014 with the preheat and burning delays, under other
        /// names.
        /// </summary>
        public static CompositeID OxyBtnFiringSparkPrepDelayMinus { get; } = new CompositeID(PMControlType.Button, 4005);
        
        public static CompositeID OxyBtnFiringSparkPrepDelayPlus { get; } = new CompositeID(PMControlType.Button, 4006);
        
        public static CompositeID OxyBtnFiringSparkDelayMinus { get; } = new CompositeID(PMControlType.Button, 4007);
        
        public static CompositeID OxyBtnFiringSparkDelayPlus { get; } = new CompositeID(PMControlType.Button, 4008);
        
        public static CompositeID OxyBtnPreheatPrepDelayMinus { get; } = new CompositeID(PMControlType.Button, 4009);
        
        public static CompositeID OxyBtnPreheatPrepDelayPlus { get; } = new CompositeID(PMControlType.Button, 4010);
        
        /// <summary>
        /// The preheat delay minus button is 4011, matching the Numeric OxyPreheatDelay.
        /// </summary>
        public static CompositeID OxyBtnPreheatDelayMinus { get; } = new CompositeID(PMControlType.Button, 4011);
        
        public static CompositeID OxyBtnPreheatDelayPlus { get; } = new CompositeID(PMControlType.Button, 4012);
        
        /// <summary>
        /// The cutting preparation minus button is 4013. That number, as a Numeric, is
        /// OxyBurningDelay.
        /// </summary>
        public static CompositeID OxyBtnCuttingPrepDelayMinus { get; } = new CompositeID(PMControlType.Button, 4013);
        
        public static CompositeID OxyBtnCuttingPrepDelayPlus { get; } = new CompositeID(PMControlType.Button, 4014);
        
        /// <summary>
        /// The cut-off delay minus button is 4015, matching its Numeric value.
        /// </summary>
        public static CompositeID OxyBtnCutOffDelayMinus { get; } = new CompositeID(PMControlType.Button, 4015);
        
        public static CompositeID OxyBtnCutOffDelayPlus { get; } = new CompositeID(PMControlType.Button, 4016);
        
        /// <summary>
        /// The preheat-off delay minus button is 4017, matching its Numeric value.
        /// </summary>
        public static CompositeID OxyBtnPreheatOffDelayMinus { get; } = new CompositeID(PMControlType.Button, 4017);
        
        public static CompositeID OxyBtnPreheatOffDelayPlus { get; } = new CompositeID(PMControlType.Button, 4018);
        
        /// <summary>
        /// The cutting height minus button is 4019, matching its Numeric value.
        /// </summary>
        public static CompositeID OxyBtnCuttingHeightMinus { get; } = new CompositeID(PMControlType.Button, 4019);
        
        public static CompositeID OxyBtnCuttingHeightPlus { get; } = new CompositeID(PMControlType.Button, 4020);
        
        /// <summary>
        /// The rapid height minus button is 4021, matching its Numeric value.
        /// </summary>
        public static CompositeID OxyBtnRapidHeightMinus { get; } = new CompositeID(PMControlType.Button, 4021);
        
        public static CompositeID OxyBtnRapidHeightPlus { get; } = new CompositeID(PMControlType.Button, 4022);
        
        /// <summary>
        /// The probe radius minus button is 4023, matching its Numeric value.
        /// </summary>
        public static CompositeID OxyBtnProbeRadiusMinus { get; } = new CompositeID(PMControlType.Button, 4023);
        
        public static CompositeID OxyBtnProbeRadiusPlus { get; } = new CompositeID(PMControlType.Button, 4024);
        
        /// <summary>
        /// The nozzle height minus button is 4025, matching its Numeric value.
        /// </summary>
        public static CompositeID OxyBtnNozzleHeightMinus { get; } = new CompositeID(PMControlType.Button, 4025);
        
        public static CompositeID OxyBtnNozzleHeightPlus { get; } = new CompositeID(PMControlType.Button, 4026);
        
        /// <summary>
        /// The probe start height buttons are 4027 and 4028, while the value is Numeric 4028. The
        /// minus button is one lower than the value here, because of the mode value at 4027.
        /// </summary>
        public static CompositeID OxyBtnProbeStartHeightMinus { get; } = new CompositeID(PMControlType.Button, 4027);
        
        public static CompositeID OxyBtnProbeStartHeightPlus { get; } = new CompositeID(PMControlType.Button, 4028);
        
        /// <summary>
        /// The plus button is declared before the minus button. The numbers still pair minus 4029
        /// with plus 4030. These do not match the radius value at Numeric 4033.
        /// </summary>
        public static CompositeID OxyBtnArcSlowdownRadiusPlus { get; } = new CompositeID(PMControlType.Button, 4030);
        
        /// <summary>
        /// The radius minus button is 4029. It is declared after its plus button, 4030.
        /// </summary>
        public static CompositeID OxyBtnArcSlowdownRadiusMinus { get; } = new CompositeID(PMControlType.Button, 4029);
        
        /// <summary>
        /// The percent plus button is 4032, and its minus button is 4031. The value itself is
        /// Numeric 4034.
        /// </summary>
        public static CompositeID OxyBtnArcSlowdownPercentPlus { get; } = new CompositeID(PMControlType.Button, 4032);
        
        /// <summary>
        /// The percent minus button is 4031. It is declared after its plus button.
        /// </summary>
        public static CompositeID OxyBtnArcSlowdownPercentMinus { get; } = new CompositeID(PMControlType.Button, 4031);
        
        /// <summary>
        /// Regulation and pressure buttons are the Numeric value's number plus 100, with the plus
        /// button one higher. For example, OxyRegDelay is 4101, so its minus button is 4201 and its
        /// plus button is 4202.
        /// </summary>
        public static CompositeID OxyBtnRegDelayMinus { get; } = new CompositeID(PMControlType.Button, 4201);
        
        /// <summary>
        /// The plus button for the regulation delay is 4101 + 100 + 1 = 4202.
        /// </summary>
        public static CompositeID OxyBtnRegDelayPlus { get; } = new CompositeID(PMControlType.Button, 4202);
        
        /// <summary>
        /// The regulation speed is 4103, so its minus button is 4203.
        /// </summary>
        public static CompositeID OxyBtnRegSpeedMinus { get; } = new CompositeID(PMControlType.Button, 4203);
        
        public static CompositeID OxyBtnRegSpeedPlus { get; } = new CompositeID(PMControlType.Button, 4204);
        
        /// <summary>
        /// The maximum pressure is 4109, so its minus button is 4209.
        /// </summary>
        public static CompositeID OxyBtnPressureMaxMinus { get; } = new CompositeID(PMControlType.Button, 4209);
        
        public static CompositeID OxyBtnPressureMaxPlus { get; } = new CompositeID(PMControlType.Button, 4210);
        
        /// <summary>
        /// The low preheat pressure is 4111, so its minus button is 4211.
        /// </summary>
        public static CompositeID OxyBtnPreheatPressureLowMinus { get; } = new CompositeID(PMControlType.Button, 4211);
        
        public static CompositeID OxyBtnPreheatPressureLowPlus { get; } = new CompositeID(PMControlType.Button, 4212);
        
        /// <summary>
        /// The high preheat pressure is 4113, so its minus button is 4213.
        /// </summary>
        public static CompositeID OxyBtnPreheatPressureHighMinus { get; } = new CompositeID(PMControlType.Button, 4213);
        
        public static CompositeID OxyBtnPreheatPressureHighPlus { get; } = new CompositeID(PMControlType.Button, 4214);
        
        /// <summary>
        /// Pierce pressure 1 is 4115, so its minus button is 4215.
        /// </summary>
        public static CompositeID OxyBtnPiercePressure1Minus { get; } = new CompositeID(PMControlType.Button, 4215);
        
        public static CompositeID OxyBtnPiercePressure1Plus { get; } = new CompositeID(PMControlType.Button, 4216);

        /// <summary>
        /// Pierce pressure 2 is 4117, so its minus button is 4217.
        /// </summary>
        public static CompositeID OxyBtnPiercePressure2Minus { get; } = new CompositeID(PMControlType.Button, 4217);
        
        public static CompositeID OxyBtnPiercePressure2Plus { get; } = new CompositeID(PMControlType.Button, 4218);

        /// <summary>
        /// The cutting pressure is 4119, so its minus button is 4219.
        /// </summary>
        public static CompositeID OxyBtnCuttingPressureMinus { get; } = new CompositeID(PMControlType.Button, 4219);

        public static CompositeID OxyBtnCuttingPressurePlus { get; } = new CompositeID(PMControlType.Button, 4220);

        
        /// <summary>
        /// Pierce delay 1 is 4121, so its minus button is 4221.
        /// </summary>
        public static CompositeID OxyBtnPierceDelay1Minus { get; } = new CompositeID(PMControlType.Button, 4221);
        
        public static CompositeID OxyBtnPierceDelay1Plus { get; } = new CompositeID(PMControlType.Button, 4222);

        /// <summary>
        /// Pierce delay 2 is 4123, so its minus button is 4223.
        /// </summary>
        public static CompositeID OxyBtnPierceDelay2Minus { get; } = new CompositeID(PMControlType.Button, 4223);
        
        public static CompositeID OxyBtnPierceDelay2Plus { get; } = new CompositeID(PMControlType.Button, 4224);

        
        /// <summary>
        /// Oxy toggle and action buttons start at 4601. This mirrors the plasma toggles at 3600,
        /// shifted by 1000 and 1; for example, PlasmaBtnSetTorch is 3600 and this is 4601.
        /// </summary>
        public static CompositeID OxyBtnSetTorch { get; } = new CompositeID(PMControlType.Button, 4601);
        
        /// <summary>
        /// Button 4602 sets regulation use. It mirrors PlasmaBtnSetRegulationUsed at 3602.
        /// </summary>
        public static CompositeID OxyBtnSetRegUsed { get; } = new CompositeID(PMControlType.Button, 4602);
        
        /// <summary>
        /// Button 4603 starts the probe. It mirrors PlasmaBtnProbeStart at 3603.
        /// </summary>
        public static CompositeID OxyBtnProbeStart { get; } = new CompositeID(PMControlType.Button, 4603);
        
        public static CompositeID OxyBtnSetPreheat { get; } = new CompositeID(PMControlType.Button, 4604);
        
        public static CompositeID OxyBtnSetIgniter { get; } = new CompositeID(PMControlType.Button, 4605);
        
        public static CompositeID OxyBtnSetKeepPreheat { get; } = new CompositeID(PMControlType.Button, 4606);
        
        public static CompositeID OxyBtnSetKeepIgniter { get; } = new CompositeID(PMControlType.Button, 4607);
        
        /// <summary>
        /// The up and down output buttons are 4609 and 4610.
        /// </summary>
        public static CompositeID OxyBtnUpOutput { get; } = new CompositeID(PMControlType.Button, 4609);
        
        public static CompositeID OxyBtnDownOutput { get; } = new CompositeID(PMControlType.Button, 4610);
        
        /// <summary>
        /// There are two preheat abort buttons: 4611 aborts with training and 4612 aborts without
        /// it.
        /// </summary>
        public static CompositeID OxyBtnAbortPreheatWithTraining { get; } = new CompositeID(PMControlType.Button, 4611);
        
        public static CompositeID OxyBtnAbortPreheat { get; } = new CompositeID(PMControlType.Button, 4612);
        
        public static CompositeID OxyBtnSetManualPreheatMode { get; } = new CompositeID(PMControlType.Button, 4613);
        
        public static CompositeID OxyBtnIncreasePreheatTime { get; } = new CompositeID(PMControlType.Button, 4614);
        
        public static CompositeID OxyBtnActiveOutput { get; } = new CompositeID(PMControlType.Button, 4615);
        
        /// <summary>
        /// The manual regulation buttons are 4616 (up) and 4617 (down).
        /// </summary>
        public static CompositeID OxyBtnRegUpManual { get; } = new CompositeID(PMControlType.Button, 4616);
        
        public static CompositeID OxyBtnRegDownManual { get; } = new CompositeID(PMControlType.Button, 4617);
        
        /// <summary>
        /// Button 4618 is the last of the oxy buttons.
        /// </summary>
        public static CompositeID OxyBtnTurnAllGasOutputs { get; } = new CompositeID(PMControlType.Button, 4618);
        
        /// <summary>
        /// The oxy LEDs are 4001 to 4015. They share numbers with the oxy Numeric and Button ids
        /// and are set apart only by the LED type.
        /// </summary>
        public static CompositeID OxyLedMoveEna { get; } = new CompositeID(PMControlType.LED, 4001);
        
        public static CompositeID OxyLedRegEna { get; } = new CompositeID(PMControlType.LED, 4002);
        
        public static CompositeID OxyLedUp { get; } = new CompositeID(PMControlType.LED, 4003);
        
        public static CompositeID OxyLedDown { get; } = new CompositeID(PMControlType.LED, 4004);
        
        /// <summary>
        /// LED 4005 is the oxy online state. Its plasma counterpart is PlasmaLedThcOnline at 3007.
        /// </summary>
        public static CompositeID OxyLedOnline { get; } = new CompositeID(PMControlType.LED, 4005);

        /// <summary>
        /// LEDs 4006 to 4008 are the on states. LEDs 4009 to 4011 are the matching change states,
        /// each one 3 higher; for example, igniter on is 4006 and igniter change is 4009.
        /// </summary>
        public static CompositeID OxyLedIgniterOn { get; } = new CompositeID(PMControlType.LED, 4006);
        
        public static CompositeID OxyLedPreheatOn { get; } = new CompositeID(PMControlType.LED, 4007);

        public static CompositeID OxyLedCuttingOn { get; } = new CompositeID(PMControlType.LED, 4008);
        
        /// <summary>
        /// The igniter change LED is 4006 + 3 = 4009.
        /// </summary>
        public static CompositeID OxyLedIgniterChg { get; } = new CompositeID(PMControlType.LED, 4009);
        
        /// <summary>
        /// The preheat change LED is 4007 + 3 = 4010.
        /// </summary>
        public static CompositeID OxyLedPreheatChg { get; } = new CompositeID(PMControlType.LED, 4010);
        
        /// <summary>
        /// The cutting change LED is 4008 + 3 = 4011.
        /// </summary>
        public static CompositeID OxyLedCuttingChg { get; } = new CompositeID(PMControlType.LED, 4011);
        
        public static CompositeID OxyLedPreheatInProgress { get; } = new CompositeID(PMControlType.LED, 4012);
        
        /// <summary>
        /// The pierce LEDs are 4013 (on) and 4014 (change), declared next to each other.
        /// </summary>
        public static CompositeID OxyLedPierceOn { get; } = new CompositeID(PMControlType.LED, 4013);

        public static CompositeID OxyLedPierceChange { get; } = new CompositeID(PMControlType.LED, 4014);

        /// <summary>
        /// LED 4015 is the last oxy LED.
        /// </summary>
        public static CompositeID OxyLedUseAnalogValves { get; } = new CompositeID(PMControlType.LED, 4015);

        /// <summary>
        /// The Talsarel numerics are 6000 to 6004, just below the per-tool block that starts at
        /// 6101. Keep new Talsarel values under 6101.
        /// </summary>
        public static CompositeID TalsarelMachineType { get; } = new CompositeID(PMControlType.Numeric, 6000);
        
        /// <summary>
        /// The oscillator frequency is 6001, with its minimum, maximum and step at 6002 to 6004.
        /// </summary>
        public static CompositeID TalsarelOscillatorFreq { get; } = new CompositeID(PMControlType.Numeric, 6001);
        
        public static CompositeID TalsarelOscillatorFreqMin { get; } = new CompositeID(PMControlType.Numeric, 6002);
        
        public static CompositeID TalsarelOscillatorFreqMax { get; } = new CompositeID(PMControlType.Numeric, 6003);
        
        /// <summary>
        /// This is the step, 6004. It is used by the frequency minus and plus buttons, 5040 and
        /// 5039.
        /// </summary>
        public static CompositeID TalsarelOscillatorInc { get; } = new CompositeID(PMControlType.Numeric, 6004);
        
        
        /// <summary>
        /// Talsarel buttons run from 5000 to 5040. Button 5000 shares its number with the Numeric
        /// NumvalUser0 and the LED LedUser0, and is set apart only by type. The per-tool Fro
        /// buttons start at 5101, above this run.
        /// </summary>
        public static CompositeID TalsarelBtnWeldingPawRaise { get; } = new CompositeID(PMControlType.Button, 5000);

        /// <summary>
        /// The welding paw pair is 5000 (raise) and 5001 (lower). Each paw takes a raise and lower
        /// pair, in the order welding, stripper, ust, camera.
        /// </summary>
        public static CompositeID TalsarelBtnWeldingPawLow { get; } = new CompositeID(PMControlType.Button, 5001);

        /// <summary>
        /// The stripper paw pair is 5002 and 5003.
        /// </summary>
        public static CompositeID TalsarelBtnStripperPawRaise { get; } = new CompositeID(PMControlType.Button, 5002);

        public static CompositeID TalsarelBtnStripperPawLow { get; } = new CompositeID(PMControlType.Button, 5003);

        /// <summary>
        /// The ust paw pair is 5004 and 5005.
        /// </summary>
        public static CompositeID TalsarelBtnUstPawRaise { get; } = new CompositeID(PMControlType.Button, 5004);

        public static CompositeID TalsarelBtnUstPawLow { get; } = new CompositeID(PMControlType.Button, 5005);

        /// <summary>
        /// The camera paw pair is 5006 and 5007. The grip buttons continue from 5010.
        /// </summary>
        public static CompositeID TalsarelBtnCameraPawRaise { get; } = new CompositeID(PMControlType.Button, 5006);

        public static CompositeID TalsarelBtnCameraPawLow { get; } = new CompositeID(PMControlType.Button, 5007);

        /// <summary>
        /// The grip is 5010 (open) and 5011 (close). The park pairs follow from 5012, in the same
        /// welding, stripper, ust, camera order as the paws.
        /// </summary>
        public static CompositeID TalsarelBtnGripOpen { get; } = new CompositeID(PMControlType.Button, 5010);

        public static CompositeID TalsarelBtnGripClose { get; } = new CompositeID(PMControlType.Button, 5011);

        /// <summary>
        /// The welding park pair is 5012 and 5013.
        /// </summary>
        public static CompositeID TalsarelBtnWeldingParkOpen { get; } = new CompositeID(PMControlType.Button, 5012);

        public static CompositeID TalsarelBtnWeldingParkClose { get; } = new CompositeID(PMControlType.Button, 5013);

        /// <summary>
        /// The stripper park pair is 5014 and 5015.
        /// </summary>
        public static CompositeID TalsarelBtnStripperParkOpen { get; } = new CompositeID(PMControlType.Button, 5014);

        public static CompositeID TalsarelBtnStripperParkClose { get; } = new CompositeID(PMControlType.Button, 5015);

        /// <summary>
        /// The ust park pair is 5016 and 5017.
        /// </summary>
        public static CompositeID TalsarelBtnUstParkOpen { get; } = new CompositeID(PMControlType.Button, 5016);

        public static CompositeID TalsarelBtnUstParkClose { get; } = new CompositeID(PMControlType.Button, 5017);

        /// <summary>
        /// The camera park pair is 5018 and 5019.
        /// </summary>
        public static CompositeID TalsarelBtnCameraParkOpen { get; } = new CompositeID(PMControlType.Button, 5018);

        public static CompositeID TalsarelBtnCameraParkClose { get; } = new CompositeID(PMControlType.Button, 5019);

        /// <summary>
        /// The operator position buttons are 5020 (save) and 5021 (return).
        /// </summary>
        public static CompositeID TalsarelBtnSaveOperatorPosition { get; } = new CompositeID(PMControlType.Button, 5020);

        public static CompositeID TalsarelBtnReturnToOperatorPosition { get; } = new CompositeID(PMControlType.Button, 5021);

        /// <summary>
        /// Button 5022 probes Z for Talsarel. The general Z probe button, BtnProbeZ, is 501.
        /// </summary>
        public static CompositeID TalsarelBtnProbeZ { get; } = new CompositeID(PMControlType.Button, 5022);

        /// <summary>
        /// The four oscillator mode buttons are 5023 to 5026: ring, diagonal, horizontal, vertical.
        /// </summary>
        public static CompositeID TalsarelBtnOscillatorModeRing { get; } = new CompositeID(PMControlType.Button, 5023);

        public static CompositeID TalsarelBtnOscillatorModeDiagonal { get; } = new CompositeID(PMControlType.Button, 5024);

        public static CompositeID TalsarelBtnOscillatorModeHorizontal { get; } = new CompositeID(PMControlType.Button, 5025);

        public static CompositeID TalsarelBtnOscillatorModeVertical { get; } = new CompositeID(PMControlType.Button, 5026);

        /// <summary>
        /// The cut buttons are 5027 (open) and 5028 (close), and 5029 moves to the cut.
        /// </summary>
        public static CompositeID TalsarelBtnCutOpen { get; } = new CompositeID(PMControlType.Button, 5027);

        public static CompositeID TalsarelBtnCutClose { get; } = new CompositeID(PMControlType.Button, 5028);

        public static CompositeID TalsarelBtnMoveToCut { get; } = new CompositeID(PMControlType.Button, 5029);

        public static CompositeID TalsarelBtnWireFeed { get; } = new CompositeID(PMControlType.Button, 5030);

        /// <summary>
        /// The cut position buttons are 5031 (save) and 5032 (return). This mirrors the operator
        /// position pair at 5020 and 5021.
        /// </summary>
        public static CompositeID TalsarelBtnSaveCutPosition { get; } = new CompositeID(PMControlType.Button, 5031);

        public static CompositeID TalsarelBtnReturnToCutPosition { get; } = new CompositeID(PMControlType.Button, 5032);

        /// <summary>
        /// The Capex buttons are 5033 (on) and 5034 (off).
        /// </summary>
        public static CompositeID TalsarelBtnCapexOn { get; } = new CompositeID(PMControlType.Button, 5033);

        public static CompositeID TalsarelBtnCapexOff { get; } = new CompositeID(PMControlType.Button, 5034);

        /// <summary>
        /// The cap buttons are 5035 and 5036, followed by the pump at 5037 and the pump reset at
        /// 5038.
        /// </summary>
        public static CompositeID TalsarelBtnCap1 { get; } = new CompositeID(PMControlType.Button, 5035);

        public static CompositeID TalsarelBtnCap2 { get; } = new CompositeID(PMControlType.Button, 5036);

        public static CompositeID TalsarelBtnCapPump { get; } = new CompositeID(PMControlType.Button, 5037);

        public static CompositeID TalsarelBtnCapPumpReset { get; } = new CompositeID(PMControlType.Button, 5038);

        /// <summary>
        /// The frequency plus button, 5039, comes before its minus button, 5040. This is the
        /// reverse of the minus-then-plus order used elsewhere.
        /// </summary>
        public static CompositeID TalsarelBtnOscillatorFreqPlus { get; } = new CompositeID(PMControlType.Button, 5039);
        
        /// <summary>
        /// The frequency minus button is 5040, the last Talsarel button.
        /// </summary>
        public static CompositeID TalsarelBtnOscillatorFreqMinus { get; } = new CompositeID(PMControlType.Button, 5040);
        
        
        /// <summary>
        /// The Talsarel paw LEDs are 6000 to 6007. They share numbers with the Numeric 6000 to 6004
        /// ids and are set apart by type. Each paw takes a raising and lowering pair, in the same
        /// paw order as the buttons, so the LED number is the button number plus 1000; for example,
        /// button 5000 matches LED 6000.
        /// </summary>
        public static CompositeID TalsarelLedWeldingPawRaising { get; } = new CompositeID(PMControlType.LED, 6000);
        
        /// <summary>
        /// The lowering LED for the welding paw is 6001, matching button 5001.
        /// </summary>
        public static CompositeID TalsarelLedWeldingPawLowering { get; } = new CompositeID(PMControlType.LED, 6001);
        
        /// <summary>
        /// The stripper raising LED is 6002, matching button 5002.
        /// </summary>
        public static CompositeID TalsarelLedStripperPawRaising { get; } = new CompositeID(PMControlType.LED, 6002);
        
        public static CompositeID TalsarelLedStripperPawLowering { get; } = new CompositeID(PMControlType.LED, 6003);
        
        /// <summary>
        /// The ust raising LED is 6004, matching button 5004.
        /// </summary>
        public static CompositeID TalsarelLedUstPawRaising { get; } = new CompositeID(PMControlType.LED, 6004);
        
        public static CompositeID TalsarelLedUstPawLowering { get; } = new CompositeID(PMControlType.LED, 6005);
        
        /// <summary>
        /// The camera raising LED is 6006, matching button 5006.
        /// </summary>
        public static CompositeID TalsarelLedCameraPawRaising { get; } = new CompositeID(PMControlType.LED, 6006);
        
        public static CompositeID TalsarelLedCameraPawLowering { get; } = new CompositeID(PMControlType.LED, 6007);

        /// <summary>
        /// The cap input LEDs are 6010 to 6017. The two digits in each name map to consecutive
        /// numbers: 11 to 14 become 6010 to 6013, and 21 to 24 become 6014 to 6017.
        /// </summary>
        public static CompositeID TalsarelLedCapInput11 { get; } = new CompositeID(PMControlType.LED, 6010);

        /// <summary>
        /// Input 12 is 6011.
        /// </summary>
        public static CompositeID TalsarelLedCapInput12 { get; } = new CompositeID(PMControlType.LED, 6011);

        /// <summary>
        /// Input 13 is 6012.
        /// </summary>
        public static CompositeID TalsarelLedCapInput13 { get; } = new CompositeID(PMControlType.LED, 6012);

        /// <summary>
        /// Input 14 is 6013, the last of the first group.
        /// </summary>
        public static CompositeID TalsarelLedCapInput14 { get; } = new CompositeID(PMControlType.LED, 6013);

        /// <summary>
        /// Input 21 is 6014. It comes right after input 14, with no gap between the groups.
        /// </summary>
        public static CompositeID TalsarelLedCapInput21 { get; } = new CompositeID(PMControlType.LED, 6014);

        /// <summary>
        /// Input 22 is 6015.
        /// </summary>
        public static CompositeID TalsarelLedCapInput22 { get; } = new CompositeID(PMControlType.LED, 6015);

        /// <summary>
        /// Input 23 is 6016.
        /// </summary>
        public static CompositeID TalsarelLedCapInput23 { get; } = new CompositeID(PMControlType.LED, 6016);

        /// <summary>
        /// Input 24 is 6017, the last Talsarel LED.
        /// </summary>
        public static CompositeID TalsarelLedCapInput24 { get; } = new CompositeID(PMControlType.LED, 6017);
    }
}
