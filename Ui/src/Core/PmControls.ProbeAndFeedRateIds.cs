/*
 * Exposes a long run of parameterless static accessors on PmControls, each returning one member of
 * PMID as object and doing nothing else. The accessors come in runs that follow PMID's member
 * names: five JogPendMpg entries, a jog-mode and an MDI entry, five probe buttons, four
 * probe-configured entries, six Fr buttons, eight Fr values, and per-tool series numbered 01 to 31
 * for BtnFroPlusTool, BtnFroMinusTool and FroTool and 01 to 22 for FroMinTool. This part of the
 * class stores no state, and no accessor calls another, so they can be called in any order and any
 * number of times. Each one is marked MethodImplOptions.NoInlining, so the JIT keeps it as its own
 * call rather than folding its body into callers.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Shared.Models;

namespace Ui.Core
{
    public sealed partial class PmControls
    {
        /// <summary>
        /// Internal and static, so these accessors need no PmControls instance and are reachable
        /// only from the same assembly. Because the result is typed object, callers must cast or
        /// pattern-match to use it, and == on two results compares references: if the PMID member
        /// is a value type, each call boxes a fresh object, so two equal values compare unequal
        /// unless Equals is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJogPendMpgBId() { return PMID.JogPendMpgBId; }

        /// <summary>
        /// Each accessor is named Get plus the exact PMID member it returns, for example
        /// GetJogPendMpgCId returns PMID.JogPendMpgCId. Nothing enforces that pairing, so keep it
        /// by hand when adding or renaming entries, or a search by one name will miss the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJogPendMpgCId() { return PMID.JogPendMpgCId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJogPendMpgUId() { return PMID.JogPendMpgUId; }

        /// <summary>
        /// The jog run here covers the letters B, C, U, V and W, one accessor each, declared in
        /// that order; order carries no meaning because no accessor depends on another.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJogPendMpgVId() { return PMID.JogPendMpgVId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJogPendMpgWId() { return PMID.JogPendMpgWId; }

        /// <summary>
        /// Nothing is cached in this part of the class: each call returns whatever
        /// PMID.CurrentJogModeId yields at that moment, so a later change to the PMID member shows
        /// up on the next call without any refresh step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentJogModeId() { return PMID.CurrentJogModeId; }

        /// <summary>
        /// Unlike most neighbours, the PMID member returned here has no Id suffix; the rule of Get
        /// plus member name still holds, so the accessor name keeps that same form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedMdiExecutionAvailable() { return PMID.LedMdiExecutionAvailable; }

        /// <summary>
        /// Five probe-button accessors: a single Z entry, then a minus and a plus entry for X and
        /// again for Y. The methods hold no logic, so any rule about which probe directions are
        /// allowed is not applied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnProbeZ() { return PMID.BtnProbeZ; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnProbeXMinus() { return PMID.BtnProbeXMinus; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnProbeXPlus() { return PMID.BtnProbeXPlus; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnProbeYMinus() { return PMID.BtnProbeYMinus; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnProbeYPlus() { return PMID.BtnProbeYPlus; }

        /// <summary>
        /// Four accessors of the Led...InputConfigured form: one AnyProbe entry followed by
        /// numbered entries 1 to 3. None of them computes anything, so nothing here derives the
        /// AnyProbe value from the numbered ones; each is an independent read of its own PMID
        /// member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedAnyProbeInputConfigured() { return PMID.LedAnyProbeInputConfigured; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedProbe1InputConfigured() { return PMID.LedProbe1InputConfigured; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedProbe2InputConfigured() { return PMID.LedProbe2InputConfigured; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedProbe3InputConfigured() { return PMID.LedProbe3InputConfigured; }

        /// <summary>
        /// Six Btn Fr accessors follow: Plus, Minus, Min, Normal and Max, then LockFroSro. The Min,
        /// Normal and Max names recur in the Fr value accessors further down, but each accessor
        /// reads its own distinct PMID member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFrPlusId() { return PMID.BtnFrPlusId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFrMinusId() { return PMID.BtnFrMinusId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFrMinId() { return PMID.BtnFrMinId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFrNormalId() { return PMID.BtnFrNormalId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFrMaxId() { return PMID.BtnFrMaxId; }

        /// <summary>
        /// Reads PMID.BtnLockFroSroId; like every accessor in this file it takes no arguments and
        /// has no side effects, so calling it repeatedly, for example on every UI refresh, changes
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnLockFroSroId() { return PMID.BtnLockFroSroId; }

        /// <summary>
        /// Start of eight Fr value accessors; this first one returns a member without the Id
        /// suffix, while the next seven keep it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrCurPercent() { return PMID.FrCurPercent; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrCurMinuteId() { return PMID.FrCurMinuteId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrCurRevId() { return PMID.FrCurRevId; }

        /// <summary>
        /// FrMin, FrNormal and FrMax mirror the BtnFrMin, BtnFrNormal and BtnFrMax accessors above
        /// by name, but no code here links a button accessor to its value accessor; a caller that
        /// needs both must call each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrMinId() { return PMID.FrMinId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrNormalId() { return PMID.FrNormalId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrMaxId() { return PMID.FrMaxId; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrRrCurMinuteId() { return PMID.FrRrCurMinuteId; }

        /// <summary>
        /// The Fr value run ends with GetFeedRateFromGcodeId, the only accessor in it spelled out
        /// as FeedRate instead of the Fr prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFeedRateFromGcodeId() { return PMID.FeedRateFromGcodeId; }

        /// <summary>
        /// Start of the BtnFroPlusTool series, numbered with two digits from 01 to 31. The
        /// zero-padding keeps sorted names in numeric order: GetBtnFroPlusTool02 sorts before
        /// GetBtnFroPlusTool10, whereas unpadded names would sort 10 before 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool01() { return PMID.BtnFroPlusTool01; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool02() { return PMID.BtnFroPlusTool02; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool03() { return PMID.BtnFroPlusTool03; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool04() { return PMID.BtnFroPlusTool04; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool05() { return PMID.BtnFroPlusTool05; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool06() { return PMID.BtnFroPlusTool06; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool07() { return PMID.BtnFroPlusTool07; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool08() { return PMID.BtnFroPlusTool08; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool09() { return PMID.BtnFroPlusTool09; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool10() { return PMID.BtnFroPlusTool10; }

        /// <summary>
        /// Code that builds these names from a tool number must pad to two digits: tool 11 gives
        /// "GetBtnFroPlusTool" + 11.ToString("D2") = "GetBtnFroPlusTool11", and tool 5 gives
        /// "...Tool05", not "...Tool5". Because the methods are internal, a reflection lookup needs
        /// BindingFlags.NonPublic | BindingFlags.Static.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool11() { return PMID.BtnFroPlusTool11; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool12() { return PMID.BtnFroPlusTool12; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool13() { return PMID.BtnFroPlusTool13; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool14() { return PMID.BtnFroPlusTool14; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool15() { return PMID.BtnFroPlusTool15; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool16() { return PMID.BtnFroPlusTool16; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool17() { return PMID.BtnFroPlusTool17; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool18() { return PMID.BtnFroPlusTool18; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool19() { return PMID.BtnFroPlusTool19; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool20() { return PMID.BtnFroPlusTool20; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool21() { return PMID.BtnFroPlusTool21; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool22() { return PMID.BtnFroPlusTool22; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool23() { return PMID.BtnFroPlusTool23; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool24() { return PMID.BtnFroPlusTool24; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool25() { return PMID.BtnFroPlusTool25; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool26() { return PMID.BtnFroPlusTool26; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool27() { return PMID.BtnFroPlusTool27; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool28() { return PMID.BtnFroPlusTool28; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool29() { return PMID.BtnFroPlusTool29; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool30() { return PMID.BtnFroPlusTool30; }

        /// <summary>
        /// Last accessor of the plus series. The BtnFroMinusTool series below uses the same 01 to
        /// 31 numbering, so each tool number n has one plus and one minus accessor; for example, 07
        /// pairs GetBtnFroPlusTool07 with GetBtnFroMinusTool07.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroPlusTool31() { return PMID.BtnFroPlusTool31; }

        /// <summary>
        /// Start of the BtnFroMinusTool series, 01 to 31, laid out exactly like the plus series,
        /// each accessor again returning only its matching PMID member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool01() { return PMID.BtnFroMinusTool01; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool02() { return PMID.BtnFroMinusTool02; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool03() { return PMID.BtnFroMinusTool03; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool04() { return PMID.BtnFroMinusTool04; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool05() { return PMID.BtnFroMinusTool05; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool06() { return PMID.BtnFroMinusTool06; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool07() { return PMID.BtnFroMinusTool07; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool08() { return PMID.BtnFroMinusTool08; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool09() { return PMID.BtnFroMinusTool09; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool10() { return PMID.BtnFroMinusTool10; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool11() { return PMID.BtnFroMinusTool11; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool12() { return PMID.BtnFroMinusTool12; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool13() { return PMID.BtnFroMinusTool13; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool14() { return PMID.BtnFroMinusTool14; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool15() { return PMID.BtnFroMinusTool15; }

        /// <summary>
        /// The NoInlining mark on every accessor means each one shows up as its own frame in stack
        /// traces and profiler output, which helps to tell which of these near-identical numbered
        /// accessors a caller actually reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool16() { return PMID.BtnFroMinusTool16; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool17() { return PMID.BtnFroMinusTool17; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool18() { return PMID.BtnFroMinusTool18; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool19() { return PMID.BtnFroMinusTool19; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool20() { return PMID.BtnFroMinusTool20; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool21() { return PMID.BtnFroMinusTool21; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool22() { return PMID.BtnFroMinusTool22; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool23() { return PMID.BtnFroMinusTool23; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool24() { return PMID.BtnFroMinusTool24; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool25() { return PMID.BtnFroMinusTool25; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool26() { return PMID.BtnFroMinusTool26; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool27() { return PMID.BtnFroMinusTool27; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool28() { return PMID.BtnFroMinusTool28; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool29() { return PMID.BtnFroMinusTool29; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool30() { return PMID.BtnFroMinusTool30; }

        /// <summary>
        /// Last minus accessor, numbered 31, the same top number as the plus series.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFroMinusTool31() { return PMID.BtnFroMinusTool31; }

        /// <summary>
        /// Start of the FroTool series, again numbered 01 to 31. These names drop the Btn prefix
        /// used by the two series above, so name-building code must use "GetFroTool" + number, for
        /// example "GetFroTool03".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool01() { return PMID.FroTool01; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool02() { return PMID.FroTool02; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool03() { return PMID.FroTool03; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool04() { return PMID.FroTool04; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool05() { return PMID.FroTool05; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool06() { return PMID.FroTool06; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool07() { return PMID.FroTool07; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool08() { return PMID.FroTool08; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool09() { return PMID.FroTool09; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool10() { return PMID.FroTool10; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool11() { return PMID.FroTool11; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool12() { return PMID.FroTool12; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool13() { return PMID.FroTool13; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool14() { return PMID.FroTool14; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool15() { return PMID.FroTool15; }

        /// <summary>
        /// Each FroTool accessor, like every other in the file, returns a fresh read of its PMID
        /// member and keeps nothing between calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool16() { return PMID.FroTool16; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool17() { return PMID.FroTool17; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool18() { return PMID.FroTool18; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool19() { return PMID.FroTool19; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool20() { return PMID.FroTool20; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool21() { return PMID.FroTool21; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool22() { return PMID.FroTool22; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool23() { return PMID.FroTool23; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool24() { return PMID.FroTool24; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool25() { return PMID.FroTool25; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool26() { return PMID.FroTool26; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool27() { return PMID.FroTool27; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool28() { return PMID.FroTool28; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool29() { return PMID.FroTool29; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool30() { return PMID.FroTool30; }

        /// <summary>
        /// Last FroTool accessor, number 31; that is the third per-tool series in this file to run
        /// from 01 to 31.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroTool31() { return PMID.FroTool31; }

        /// <summary>
        /// Start of the FroMinTool series. In this part it runs from 01 to 22, not to 31 like the
        /// three series above, so mapping a tool number to all four accessor names by pattern needs
        /// two ranges: tool 23 has GetFroTool23 here but no GetFroMinTool23 in this part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool01() { return PMID.FroMinTool01; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool02() { return PMID.FroMinTool02; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool03() { return PMID.FroMinTool03; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool04() { return PMID.FroMinTool04; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool05() { return PMID.FroMinTool05; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool06() { return PMID.FroMinTool06; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool07() { return PMID.FroMinTool07; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool08() { return PMID.FroMinTool08; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool09() { return PMID.FroMinTool09; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool10() { return PMID.FroMinTool10; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool11() { return PMID.FroMinTool11; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool12() { return PMID.FroMinTool12; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool13() { return PMID.FroMinTool13; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool14() { return PMID.FroMinTool14; }

        /// <summary>
        /// FroMinTool15 sits in the middle of the run, in the same Get-plus-member form and with
        /// the same two-digit padding as the series above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool15() { return PMID.FroMinTool15; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool16() { return PMID.FroMinTool16; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool17() { return PMID.FroMinTool17; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool18() { return PMID.FroMinTool18; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool19() { return PMID.FroMinTool19; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool20() { return PMID.FroMinTool20; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool21() { return PMID.FroMinTool21; }

        /// <summary>
        /// Final accessor in this part of PmControls, FroMinTool22. Any new entry added after it
        /// should copy the same form: internal static, object return, NoInlining, and a name of Get
        /// plus the PMID member it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool22() { return PMID.FroMinTool22; }
    }
}
