/*
 * Builds the pendant's gray-display text as three joined segments: a status or jog-mode segment,
 * the selected axis position, and a feed segment whose extra field depends on the loaded module.
 * Each value is read live from the shared PendantControls through GetHostControlValue on every
 * call. The first two segments are padded or cut to fixed widths. If reading a value throws, that
 * segment falls back to blanks or an empty string.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Core;
using Plugins.Pendant.Models;
using Plugins.Pendant.XHCModule;
using Shared.Enumerations;
using Shared.Models;

#endregion

namespace Plugins.Pendant.Controllers {
	/// <summary>
    ///     Provides a class to build the display string for the gray display model or series
    /// </summary>
    public class Whb04BGrayDisplayInfoBuilder {
        #region Fields

        /// <summary>
        /// Width of the first segment (11) and of the second (16). The fixed status texts below are
        /// already exactly 11 characters.
        /// </summary>
        private const int FirstLineLength = 11;
        private const int LineLength = 16;
        /// <summary>
        /// The rate is right-aligned in three places, so 50 gives "CONT    50%", which is 11
        /// characters.
        /// </summary>
        private const string JogContTemplate = "CONT   {0,3:F0}%";
        /// <summary>
        /// A step of 0.01 gives "STEP  0.010", which is 11 characters. A step of 10 gives "STEP
        /// 10.000", which the first-line trim cuts to "STEP  10.00".
        /// </summary>
        private const string JogStepTemplate = "STEP  {0:F3}";
        private const string JogMpgTemplate = "MPG    MODE";
        private const string CncOff = "CNC IS OFF ";
        private const string NoAxis = "SELECT AXIS";
        private const string EmptyFirstLine = "           ";
        private const string EmptyLine = "                ";
        private const string MachineCoordTemplate = "{0}m: {1:F3}";
        private const string WorkCoordTemplate = "{0}w: {1:F3}";
        /// <summary>
        /// Alignment widths are minimums, so values of up to five digits keep the feed and spindle
        /// pieces at 8 and 7 characters, and larger values widen them.
        /// </summary>
        private const string FeedTemplate = "F:{0,5:F0} ";
        private const string SpindleTemplate = "S:{0,5:F0}";
        /// <summary>
        /// With the feed prefix, the plasma segment is 8 + 9 = 17 characters and the milling one is
        /// 15. The third segment is never padded or trimmed.
        /// </summary>
        private const string VoltageTemplate = "U: {0,5:F1} ";
        /// <summary>
        /// Resolved from the MvvmLight default container when the builder is constructed, so
        /// PendantControls must be registered before then.
        /// </summary>
        private readonly PendantControls _controls = SimpleIoc.Default.GetInstance<PendantControls>();

        /// <summary>
        /// Only the six axis positions are keys. Off and any other switch value miss the lookup and
        /// get a blank second segment.
        /// </summary>
        private readonly Dictionary<WHB04BSwitchControl, AxisCoordPair> _coordMapping = new Dictionary<WHB04BSwitchControl, AxisCoordPair>
        {
            {WHB04BSwitchControl.X, new AxisCoordPair(PMID.AxisXCoordId, PMID.AxisMCoordXId)},
            {WHB04BSwitchControl.Y, new AxisCoordPair(PMID.AxisYCoordId, PMID.AxisMCoordYId)},
            {WHB04BSwitchControl.Z, new AxisCoordPair(PMID.AxisZCoordId, PMID.AxisMCoordZId)},
            {WHB04BSwitchControl.A, new AxisCoordPair(PMID.AxisACoordId, PMID.AxisMCoordAId)},
            {WHB04BSwitchControl.B, new AxisCoordPair(PMID.AxisBCoordId, PMID.AxisMCoordBId)},
            {WHB04BSwitchControl.C, new AxisCoordPair(PMID.AxisCCoordId, PMID.AxisMCoordCId)}
        };

        #endregion

        /// <summary>
        ///     Builds a display string based on the current loaded module and a set of pendant properties
        /// </summary>
        /// <param name="loadedModule">The currently loaded module.</param>
        /// <param name="axisSwitchPosition">The pendant's selected axis.</param>
        /// <param name="jogSwitchPosition">The pendant's currently selected jog step.</param>
        /// <returns>The display string for the pendant.</returns>
        public string BuildDisplayString(ModuleType loadedModule, WHB04BSwitchControl axisSwitchPosition,
            WHB04BSwitchControl jogSwitchPosition) {
            // The segments are joined in display order: status or jog, then axis position, then
            // feed.
            return GetFirstLine(axisSwitchPosition) + GetSecondLine(axisSwitchPosition) + GetThirdLine(loadedModule);
        }

        private string GetFirstLine(WHB04BSwitchControl axisSwitch) {
            try {
                // A machine-enable value below 1.0 takes precedence, so the axis check and the
                // jog-mode lookup run only while the machine is enabled.
                if (_controls.GetHostControlValue(PMID.BtnMachineEnableId) < 1.0)
                    return CncOff;
                if (axisSwitch == WHB04BSwitchControl.Off)
                    return NoAxis;
                string line;
                // The host value is a double, which is truncated to int before the enum cast. A
                // value matching none of the three modes falls to the blank default.
                switch ((PendantJogMode)(int)_controls.GetHostControlValue(PMID.CurrentJogModeId)) {
                    case PendantJogMode.Mpg:
                        line = JogMpgTemplate;
                        break;
                    case PendantJogMode.Continuous:
                        line = string.Format(JogContTemplate, _controls.GetHostControlValue(PMID.JogRate));
                        break;
                    case PendantJogMode.Step:
                        line = string.Format(JogStepTemplate, _controls.GetHostControlValue(PMID.JogStepId));
                        break;
                    default:
                        line = EmptyFirstLine;
                        break;
                }

                // Pads short text with spaces or cuts long text to exactly 11 characters.
                return FirstLineLength > line.Length ? line + new string(' ', FirstLineLength - line.Length) : line.Substring(0, FirstLineLength);
            } catch (Exception) {
                // Any failure yields 11 blanks, so the later segments keep their positions.
                return EmptyFirstLine;
            }
        }

        private string GetSecondLine(WHB04BSwitchControl axisSwitch) {
            StringBuilder sb;
            try {
                sb = new StringBuilder();
                // A positive value selects machine coordinates; zero or negative selects work
                // coordinates.
                var isMCoord = _controls.GetHostControlValue(PMID.BtnMCoordId) > 0;
                sb.Append(_coordMapping.ContainsKey(axisSwitch)
                    ? CreateSecondLine(isMCoord, axisSwitch, _coordMapping[axisSwitch])
                    : EmptyLine);
            } catch (Exception) {
                return EmptyLine;
            }

            return sb.ToString();
        }

        private string CreateSecondLine(bool isMCoord, WHB04BSwitchControl axisSwitch, AxisCoordPair coordPair) {
            string workLine;
            if (isMCoord) {
                // The axis label is the enum name (X to C); a long value makes the text exceed 16
                // characters and gets cut by the substring below.
                workLine = string.Format(MachineCoordTemplate, axisSwitch, _controls.GetHostControlValue(coordPair.MachineCoordID));
                // Machine-coordinate text is forced to 16 characters, so "Xm: 12.345" gains six
                // trailing spaces.
                return LineLength > workLine.Length ? workLine + new string(' ', LineLength - workLine.Length) : workLine.Substring(0, LineLength);
            }
            workLine = string.Format(WorkCoordTemplate, axisSwitch, _controls.GetHostControlValue(coordPair.WorkCoordID));
            // Work-coordinate text follows the same rule: "Zw: -1234.567" has 13 characters and
            // gains three spaces.
            return LineLength > workLine.Length ? workLine + new string(' ', LineLength - workLine.Length) : workLine.Substring(0, LineLength);
        }

        private string GetThirdLine(ModuleType module) {
            try {
                var builder = new StringBuilder();
                // Any module other than these three leaves the builder empty, giving an empty
                // third segment.
                switch (module) {
                    case ModuleType.Oxyfuel:
                        builder.Append(GetOxyfuelThirdLine());
                        break;
                    case ModuleType.Milling:
                        builder.Append(GetMillingThirdLine());
                        break;
                    case ModuleType.Plasma:
                        builder.Append(GetPlasmaThirdLine());
                        break;
                }

                return builder.ToString();
            } catch (Exception) {
                return string.Empty;
            }
        }

        private string GetMillingThirdLine() {
            // A feed of 1500 and a spindle value of 12000 give "F: 1500 S:12000".
            return GetFeedString() + string.Format(SpindleTemplate, _controls.GetHostControlValue(PMID.SpCurMinuteId));
        }

        private string GetPlasmaThirdLine() {
            // A feed of 1500 and a voltage of 120.5 give "F: 1500 U: 120.5 ".
            return GetFeedString() + string.Format(VoltageTemplate, _controls.GetHostControlValue(PMID.PlasmaVoltageCurrent));
        }

        private string GetOxyfuelThirdLine() {
            return GetFeedString();
        }

        private string GetFeedString() {
            // Oxyfuel shows only this piece, so a feed of 800 gives "F:  800 ".
            return string.Format(FeedTemplate, _controls.GetHostControlValue(PMID.FrCurMinuteId));
        }
    }
}
