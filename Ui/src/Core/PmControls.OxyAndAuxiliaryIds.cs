/*
 * Exposes a long run of PMID members through parameterless static getters on PmControls, each of
 * which reads one member when called and returns it typed as object. No getter takes arguments,
 * keeps state or calls another, so they can be called in any order by any code with internal
 * access. Each method name is Get followed by the exact PMID member name it returns, so the getter
 * for a member can be found by name alone. Data moves in one step, from the PMID member to the
 * caller, with no conversion, check or caching in between.
 */
using Shared.Models;
using Microsoft.Win32;
using System.Windows;

namespace Ui.Core
{
    public sealed partial class PmControls
    {
        #region PARAMETERIZED CONTROL PROPERTIES
        /// <summary>
        /// The return type is object rather than the member's own type, so callers must cast the
        /// result or compare it with Equals. If PMID members are value types, each call boxes a
        /// fresh copy, and == between two results compares references, which gives false even when
        /// both calls read the same member.
        /// </summary>
        internal static object GetOxyRegSpeedIncVal() {
            return PMID.OxyRegSpeedIncVal;
        }
        /// <summary>
        /// From here most Oxy getters come in pairs: a member X followed by XIncVal. The two read
        /// separate PMID members, and nothing here ties their values together, so editing one
        /// getter of a pair leaves its partner unchanged.
        /// </summary>
        internal static object GetOxyCorrNegLimit() {
            return PMID.OxyCorrNegLimit;
        }
        internal static object GetOxyCorrNegLimitIncVal() {
            return PMID.OxyCorrNegLimitIncVal;
        }
        internal static object GetOxyCorrPosLimit() {
            return PMID.OxyCorrPosLimit;
        }
        internal static object GetOxyCorrPosLimitIncVal() {
            return PMID.OxyCorrPosLimitIncVal;
        }
        /// <summary>
        /// GetOxyCorrection has no IncVal partner, unlike the limit getters around it. A getter
        /// like these compiles only if the named PMID member exists, so adding a partner takes both
        /// the member and a getter named to match.
        /// </summary>
        internal static object GetOxyCorrection() {
            return PMID.OxyCorrection;
        }
        /// <summary>
        /// Both preheat time getters are plain reads with no IncVal companion. Nothing in this
        /// class compares OxyPreheatTimeElapsed with OxyPreheatTimeToComplete, so any ordering
        /// between the two values is not enforced here.
        /// </summary>
        internal static object GetOxyPreheatTimeToComplete() {
            return PMID.OxyPreheatTimeToComplete;
        }
        internal static object GetOxyPreheatTimeElapsed() {
            return PMID.OxyPreheatTimeElapsed;
        }
        /// <summary>
        /// The arc slowdown radius and percent getters follow the X and XIncVal pairing used above.
        /// Each of the four reads its own member independently.
        /// </summary>
        internal static object GetOxyArcSlowdownRadius() {
            return PMID.OxyArcSlowdownRadius;
        }
        internal static object GetOxyArcSlowdownRadiusIncVal() {
            return PMID.OxyArcSlowdownRadiusIncVal;
        }
        internal static object GetOxyArcSlowdownPercent() {
            return PMID.OxyArcSlowdownPercent;
        }
        internal static object GetOxyArcSlowdownPercentIncVal() {
            return PMID.OxyArcSlowdownPercentIncVal;
        }
        /// <summary>
        /// The four jog rate getters differ only in the number that ends each name: 25, 50, 75 and
        /// 100. These numbers are part of the member names only; no value is computed from them in
        /// this class.
        /// </summary>
        internal static object GetBtnJogRate25() {
            return PMID.BtnJogRate25;
        }
        internal static object GetBtnJogRate50() {
            return PMID.BtnJogRate50;
        }
        internal static object GetBtnJogRate75() {
            return PMID.BtnJogRate75;
        }
        internal static object GetBtnJogRate100() {
            return PMID.BtnJogRate100;
        }
        /// <summary>
        /// The pressure getters from here to the cutting pressure pair repeat the X and XIncVal
        /// pattern five more times. Pierce pressure uses the suffixes 1 and 2, and these suffixes
        /// match the pierce delay pairs that follow only by name.
        /// </summary>
        internal static object GetOxyPressureMax() {
            return PMID.OxyPressureMax;
        }
        internal static object GetOxyPressureMaxIncVal() {
            return PMID.OxyPressureMaxIncVal;
        }
        internal static object GetOxyPreheatPressureLow() {
            return PMID.OxyPreheatPressureLow;
        }
        internal static object GetOxyPreheatPressureLowIncVal() {
            return PMID.OxyPreheatPressureLowIncVal;
        }
        internal static object GetOxyPreheatPressureHigh() {
            return PMID.OxyPreheatPressureHigh;
        }
        internal static object GetOxyPreheatPressureHighIncVal() {
            return PMID.OxyPreheatPressureHighIncVal;
        }
        internal static object GetOxyPiercePressure1() {
            return PMID.OxyPiercePressure1;
        }
        internal static object GetOxyPiercePressure1IncVal() {
            return PMID.OxyPiercePressure1IncVal;
        }
        internal static object GetOxyPiercePressure2() {
            return PMID.OxyPiercePressure2;
        }
        internal static object GetOxyPiercePressure2IncVal() {
            return PMID.OxyPiercePressure2IncVal;
        }
        internal static object GetOxyCuttingPressure() {
            return PMID.OxyCuttingPressure;
        }
        internal static object GetOxyCuttingPressureIncVal() {
            return PMID.OxyCuttingPressureIncVal;
        }
        /// <summary>
        /// The pierce delays close the paired run. With these, eight pressure or delay members have
        /// an IncVal getter, and those eight are the ones that get OxyBtn Minus and Plus getters
        /// further down.
        /// </summary>
        internal static object GetOxyPierceDelay1() {
            return PMID.OxyPierceDelay1;
        }
        internal static object GetOxyPierceDelay1IncVal() {
            return PMID.OxyPierceDelay1IncVal;
        }
        internal static object GetOxyPierceDelay2() {
            return PMID.OxyPierceDelay2;
        }
        internal static object GetOxyPierceDelay2IncVal() {
            return PMID.OxyPierceDelay2IncVal;
        }
        /// <summary>
        /// The two current pressure valve getters have no IncVal or OxyBtn companions. Their
        /// numbering 1 and 2 is a naming match with the pierce getters and nothing more.
        /// </summary>
        internal static object GetOxyCurrentPressureValve1() {
            return PMID.OxyCurrentPressureValve1;
        }
        internal static object GetOxyCurrentPressureValve2() {
            return PMID.OxyCurrentPressureValve2;
        }
        /// <summary>
        /// The OxyBtn getters come in Minus then Plus order for each of the eight members noted
        /// above. The corr limit, arc slowdown and reg speed getters have IncVal getters but no
        /// OxyBtn pair here, so a new pair for them needs both PMID members and both getters.
        /// </summary>
        internal static object GetOxyBtnPressureMaxMinus() {
            return PMID.OxyBtnPressureMaxMinus;
        }
        internal static object GetOxyBtnPressureMaxPlus() {
            return PMID.OxyBtnPressureMaxPlus;
        }
        internal static object GetOxyBtnPreheatPressureLowMinus() {
            return PMID.OxyBtnPreheatPressureLowMinus;
        }
        internal static object GetOxyBtnPreheatPressureLowPlus() {
            return PMID.OxyBtnPreheatPressureLowPlus;
        }
        internal static object GetOxyBtnPreheatPressureHighMinus() {
            return PMID.OxyBtnPreheatPressureHighMinus;
        }
        internal static object GetOxyBtnPreheatPressureHighPlus() {
            return PMID.OxyBtnPreheatPressureHighPlus;
        }
        internal static object GetOxyBtnPiercePressure1Minus() {
            return PMID.OxyBtnPiercePressure1Minus;
        }
        internal static object GetOxyBtnPiercePressure1Plus() {
            return PMID.OxyBtnPiercePressure1Plus;
        }
        internal static object GetOxyBtnPiercePressure2Minus() {
            return PMID.OxyBtnPiercePressure2Minus;
        }
        internal static object GetOxyBtnPiercePressure2Plus() {
            return PMID.OxyBtnPiercePressure2Plus;
        }
        internal static object GetOxyBtnCuttingPressureMinus() {
            return PMID.OxyBtnCuttingPressureMinus;
        }
        internal static object GetOxyBtnCuttingPressurePlus() {
            return PMID.OxyBtnCuttingPressurePlus;
        }
        internal static object GetOxyBtnPierceDelay1Minus() {
            return PMID.OxyBtnPierceDelay1Minus;
        }
        internal static object GetOxyBtnPierceDelay1Plus() {
            return PMID.OxyBtnPierceDelay1Plus;
        }
        internal static object GetOxyBtnPierceDelay2Minus() {
            return PMID.OxyBtnPierceDelay2Minus;
        }
        internal static object GetOxyBtnPierceDelay2Plus() {
            return PMID.OxyBtnPierceDelay2Plus;
        }
        /// <summary>
        /// The three OxyLed getters read independent members. None is derived from the pierce delay
        /// or pressure getters above.
        /// </summary>
        internal static object GetOxyLedPierceOn() {
            return PMID.OxyLedPierceOn;
        }
        internal static object GetOxyLedPierceChange() {
            return PMID.OxyLedPierceChange;
        }
        internal static object GetOxyLedUseAnalogValves() {
            return PMID.OxyLedUseAnalogValves;
        }
        /// <summary>
        /// The four simulation getters split into two Set and two Use members. The Use pair ends in
        /// Primary and Alternate, and nothing here makes the two exclusive of each other.
        /// </summary>
        internal static object GetBtnSetSimulationActive() {
            return PMID.BtnSetSimulationActive;
        }
        internal static object GetBtnSetSimulationMarking() {
            return PMID.BtnSetSimulationMarking;
        }
        internal static object GetBtnUseSimulationFeedPrimary() {
            return PMID.BtnUseSimulationFeedPrimary;
        }
        internal static object GetBtnUseSimulationFeedAlternate() {
            return PMID.BtnUseSimulationFeedAlternate;
        }
        /// <summary>
        /// This getter stands alone, with no Btn partner that reads a matching member.
        /// </summary>
        internal static object GetLedIgnoreMovesZIsActive() {
            return PMID.LedIgnoreMovesZIsActive;
        }
        /// <summary>
        /// The three Bgnd getters return the list, start and stop members separately. Reading one
        /// does not read or change the others.
        /// </summary>
        internal static object GetBgndOperationsList() {
            return PMID.BgndOperationsList;
        }
        internal static object GetBgndOperationStart() {
            return PMID.BgndOperationStart;
        }
        internal static object GetBgndOperationStop() {
            return PMID.BgndOperationStop;
        }
        /// <summary>
        /// GetBrainsCurrentPath returns the member itself, as every getter here does. It does not
        /// return a path string built from it.
        /// </summary>
        internal static object GetBrainsCurrentPath() {
            return PMID.BrainsCurrentPath;
        }
        /// <summary>
        /// The Modbus and ComPorts getters share the object return type used throughout. Nothing in
        /// their signatures tells the caller the shape of the data tied to each member, so the
        /// caller must already know it.
        /// </summary>
        internal static object GetModbusConfig() {
            return PMID.ModbusConfig;
        }
        internal static object GetComPortsList() {
            return PMID.ComPortsList;
        }
        internal static object GetModbusMastersStatus() {
            return PMID.ModbusMastersStatus;
        }
        internal static object GetModbusRegistersStatus() {
            return PMID.ModbusRegistersStatus;
        }
        /// <summary>
        /// ConfigDumpForced and OperationResult are read on demand like the rest. Calling either
        /// getter triggers nothing beyond reading the member.
        /// </summary>
        internal static object GetConfigDumpForced() {
            return PMID.ConfigDumpForced;
        }
        internal static object GetOperationResult() {
            return PMID.OperationResult;
        }
        /// <summary>
        /// The StrUserTextBox getters are split: 0 to 9 come here and 10 to 49 after the NumvalUser
        /// getters, fifty in all. Their position in the file has no effect, because each getter is
        /// independent.
        /// </summary>
        internal static object GetStrUserTextBox0() {
            return PMID.StrUserTextBox0;
        }
        internal static object GetStrUserTextBox1() {
            return PMID.StrUserTextBox1;
        }
        internal static object GetStrUserTextBox2() {
            return PMID.StrUserTextBox2;
        }
        internal static object GetStrUserTextBox3() {
            return PMID.StrUserTextBox3;
        }
        internal static object GetStrUserTextBox4() {
            return PMID.StrUserTextBox4;
        }
        internal static object GetStrUserTextBox5() {
            return PMID.StrUserTextBox5;
        }
        internal static object GetStrUserTextBox6() {
            return PMID.StrUserTextBox6;
        }
        internal static object GetStrUserTextBox7() {
            return PMID.StrUserTextBox7;
        }
        internal static object GetStrUserTextBox8() {
            return PMID.StrUserTextBox8;
        }
        internal static object GetStrUserTextBox9() {
            return PMID.StrUserTextBox9;
        }
        /// <summary>
        /// Only three NumvalUser getters exist, numbered 0 to 2. Their numbering is separate from
        /// the StrUserTextBox numbering.
        /// </summary>
        internal static object GetNumvalUser0() {
            return PMID.NumvalUser0;
        }
        internal static object GetNumvalUser1() {
            return PMID.NumvalUser1;
        }
        internal static object GetNumvalUser2() {
            return PMID.NumvalUser2;
        }
        /// <summary>
        /// The StrUserTextBox run resumes at 10 and continues without gaps to 49. When adding 50 or
        /// later, the suffix must match the PMID member exactly, because the getter name alone does
        /// not bind it.
        /// </summary>
        internal static object GetStrUserTextBox10() {
            return PMID.StrUserTextBox10;
        }
        internal static object GetStrUserTextBox11() {
            return PMID.StrUserTextBox11;
        }
        internal static object GetStrUserTextBox12() {
            return PMID.StrUserTextBox12;
        }
        internal static object GetStrUserTextBox13() {
            return PMID.StrUserTextBox13;
        }
        internal static object GetStrUserTextBox14() {
            return PMID.StrUserTextBox14;
        }
        internal static object GetStrUserTextBox15() {
            return PMID.StrUserTextBox15;
        }
        internal static object GetStrUserTextBox16() {
            return PMID.StrUserTextBox16;
        }
        internal static object GetStrUserTextBox17() {
            return PMID.StrUserTextBox17;
        }
        internal static object GetStrUserTextBox18() {
            return PMID.StrUserTextBox18;
        }
        internal static object GetStrUserTextBox19() {
            return PMID.StrUserTextBox19;
        }
        internal static object GetStrUserTextBox20() {
            return PMID.StrUserTextBox20;
        }
        internal static object GetStrUserTextBox21() {
            return PMID.StrUserTextBox21;
        }
        internal static object GetStrUserTextBox22() {
            return PMID.StrUserTextBox22;
        }
        internal static object GetStrUserTextBox23() {
            return PMID.StrUserTextBox23;
        }
        internal static object GetStrUserTextBox24() {
            return PMID.StrUserTextBox24;
        }
        internal static object GetStrUserTextBox25() {
            return PMID.StrUserTextBox25;
        }
        internal static object GetStrUserTextBox26() {
            return PMID.StrUserTextBox26;
        }
        internal static object GetStrUserTextBox27() {
            return PMID.StrUserTextBox27;
        }
        internal static object GetStrUserTextBox28() {
            return PMID.StrUserTextBox28;
        }
        internal static object GetStrUserTextBox29() {
            return PMID.StrUserTextBox29;
        }
        internal static object GetStrUserTextBox30() {
            return PMID.StrUserTextBox30;
        }
        internal static object GetStrUserTextBox31() {
            return PMID.StrUserTextBox31;
        }
        internal static object GetStrUserTextBox32() {
            return PMID.StrUserTextBox32;
        }
        internal static object GetStrUserTextBox33() {
            return PMID.StrUserTextBox33;
        }
        internal static object GetStrUserTextBox34() {
            return PMID.StrUserTextBox34;
        }
        internal static object GetStrUserTextBox35() {
            return PMID.StrUserTextBox35;
        }
        internal static object GetStrUserTextBox36() {
            return PMID.StrUserTextBox36;
        }
        internal static object GetStrUserTextBox37() {
            return PMID.StrUserTextBox37;
        }
        internal static object GetStrUserTextBox38() {
            return PMID.StrUserTextBox38;
        }
        internal static object GetStrUserTextBox39() {
            return PMID.StrUserTextBox39;
        }
        internal static object GetStrUserTextBox40() {
            return PMID.StrUserTextBox40;
        }
        internal static object GetStrUserTextBox41() {
            return PMID.StrUserTextBox41;
        }
        internal static object GetStrUserTextBox42() {
            return PMID.StrUserTextBox42;
        }
        internal static object GetStrUserTextBox43() {
            return PMID.StrUserTextBox43;
        }
        internal static object GetStrUserTextBox44() {
            return PMID.StrUserTextBox44;
        }
        internal static object GetStrUserTextBox45() {
            return PMID.StrUserTextBox45;
        }
        internal static object GetStrUserTextBox46() {
            return PMID.StrUserTextBox46;
        }
        internal static object GetStrUserTextBox47() {
            return PMID.StrUserTextBox47;
        }
        internal static object GetStrUserTextBox48() {
            return PMID.StrUserTextBox48;
        }
        internal static object GetStrUserTextBox49() {
            return PMID.StrUserTextBox49;
        }
        /// <summary>
        /// The four LedUser getters, numbered 0 to 3, have their own numbering, unrelated to the
        /// text box and Numval user getters.
        /// </summary>
        internal static object GetLedUser0() {
            return PMID.LedUser0;
        }
        internal static object GetLedUser1() {
            return PMID.LedUser1;
        }
        internal static object GetLedUser2() {
            return PMID.LedUser2;
        }
        internal static object GetLedUser3() {
            return PMID.LedUser3;
        }
        /// <summary>
        /// The gantry getters return alignment and size members as stored in PMID. No diagonal or
        /// distance is computed in this class.
        /// </summary>
        internal static object GetGantryAlignmentRectAlongX() {
            return PMID.GantryAlignmentRectAlongX;
        }
        internal static object GetGantryAlignmentRectAlongY() {
            return PMID.GantryAlignmentRectAlongY;
        }
        internal static object GetGantryWidth() {
            return PMID.GantryWidth;
        }
        internal static object GetGantryAxisToAlignment() {
            return PMID.GantryAxisToAlignment;
        }
        /// <summary>
        /// Despite its name, this getter derives nothing from the width or rectangle getters. It
        /// only reads its own member.
        /// </summary>
        internal static object GetNumvalGantryAlignmentIdealDiagonal() {
            return PMID.NumvalGantryAlignmentIdealDiagonal;
        }
        internal static object GetGantryPlasmaMark() {
            return PMID.GantryPlasmaMark;
        }
        /// <summary>
        /// GetGantryCurrentMoveStage and GetBtnGantryAlignmentResetMoveStage read two separate
        /// members. Calling the Btn getter does not reset or change the stage member.
        /// </summary>
        internal static object GetGantryCurrentMoveStage() {
            return PMID.GantryCurrentMoveStage;
        }
        internal static object GetBtnGantryAlignmentResetMoveStage() {
            return PMID.BtnGantryAlignmentResetMoveStage;
        }
        /// <summary>
        /// The homing direction Led getter reads a single member. It does not return a pair of
        /// positive and negative values.
        /// </summary>
        internal static object GetLedGantryAlignmentAxisHomingDirectionPositive() {
            return PMID.LedGantryAlignmentAxisHomingDirectionPositive;
        }
        /// <summary>
        /// The four Aspiration getters read one config member and three table Led members. The Led
        /// members are read independently of the config member.
        /// </summary>
        internal static object GetAspirationConfig() {
            return PMID.AspirationConfig;
        }
        internal static object GetLedAspirationTableNotReady() {
            return PMID.LedAspirationTableNotReady;
        }
        internal static object GetLedAspirationTableBusy() {
            return PMID.LedAspirationTableBusy;
        }
        internal static object GetLedAspirationTableConfigured() {
            return PMID.LedAspirationTableConfigured;
        }
        /// <summary>
        /// The last three getters are Talsarel button members: raise and low for the welding paw,
        /// and raise for the stripper paw. Each returns its own member with the same object typing
        /// as every getter above.
        /// </summary>
        internal static object GetTalsarelBtnWeldingPawRaise() {
            return PMID.TalsarelBtnWeldingPawRaise;
        }
        internal static object GetTalsarelBtnWeldingPawLow() {
            return PMID.TalsarelBtnWeldingPawLow;
        }
        internal static object GetTalsarelBtnStripperPawRaise() {
            return PMID.TalsarelBtnStripperPawRaise;
        }
        #endregion
    }
}
