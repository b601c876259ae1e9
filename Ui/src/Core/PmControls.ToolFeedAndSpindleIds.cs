/*
 * Gives code in the assembly access to individual members of PMID through small static getters on
 * the partial PmControls class, each returning the member typed as object. The per-tool members
 * come in four numbered families (FroMinTool23 through 31, then FroMaxTool, GcodeFeedTool and
 * FroIncTool from 01 through 31), followed by single members for the Velmeria, Rr, Sp, coolant,
 * LED, tool and pipe-diameter names. No getter takes parameters, keeps state or calls another, so
 * they can be called in any order and any number of times. Callers must cast the object result or
 * compare it with Equals to use it as its real type.
 */
using System.Runtime.CompilerServices;
using Shared.Models;

namespace Ui.Core
{
    public sealed partial class PmControls
    {
        /// <summary>
        /// NoInlining stops the JIT from copying this body into callers, so each getter stays a
        /// separate method at runtime that shows up as its own frame in stack traces. Removing the
        /// attribute lets the JIT inline the PMID read wherever the getter is called. Every getter
        /// below carries the same attribute, so any new getter should too to behave the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool23()
        {
            // Returning object hides the member's real type from callers. Two results compared
            // with == as object use reference equality, not value equality, so compare them with
            // Equals or cast them back first.
            return PMID.FroMinTool23;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool24()
        {
            // Tool suffixes are two-digit and zero-padded, and no getter takes a tool index. A
            // caller that picks a tool at runtime has to map the number to the matching getter
            // itself, for example 25 to GetFroMinTool25.
            return PMID.FroMinTool24;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool25()
        {
            return PMID.FroMinTool25;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool26()
        {
            return PMID.FroMinTool26;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool27()
        {
            // The FroMin family stops at 31, the same upper bound as the FroMax, GcodeFeed and
            // FroInc families below. A tool number above 31 has no getter in any family.
            return PMID.FroMinTool27;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool28()
        {
            return PMID.FroMinTool28;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool29()
        {
            // Like its neighbours, this getter reads PMID.FroMinTool29 fresh on every call and
            // caches nothing in PmControls. Changing that member changes what every caller sees,
            // without any change here.
            return PMID.FroMinTool29;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool30()
        {
            return PMID.FroMinTool30;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMinTool31()
        {
            return PMID.FroMinTool31;
        }

        /// <summary>
        /// The FroMax family starts at 01 and runs to 31. Tool n maps to GetFroMaxTool followed by
        /// n padded to two digits. For tool 7 that is GetFroMaxTool07, which returns
        /// PMID.FroMaxTool07.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool01()
        {
            return PMID.FroMaxTool01;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool02()
        {
            return PMID.FroMaxTool02;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool03()
        {
            return PMID.FroMaxTool03;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool04()
        {
            return PMID.FroMaxTool04;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool05()
        {
            return PMID.FroMaxTool05;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool06()
        {
            return PMID.FroMaxTool06;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool07()
        {
            // This getter is the worked case above: tool 7 becomes the suffix 07, so the call
            // returns PMID.FroMaxTool07 unchanged and typed as object.
            return PMID.FroMaxTool07;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool08()
        {
            return PMID.FroMaxTool08;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool09()
        {
            return PMID.FroMaxTool09;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool10()
        {
            return PMID.FroMaxTool10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool11()
        {
            return PMID.FroMaxTool11;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool12()
        {
            return PMID.FroMaxTool12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool13()
        {
            return PMID.FroMaxTool13;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool14()
        {
            return PMID.FroMaxTool14;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool15()
        {
            // The suffix number is the only link between a getter and its PMID member.
            // GetFroMaxTool15 returns PMID.FroMaxTool15, and the same numbering holds across all
            // four families, so tool 15's FroMax, GcodeFeed and FroInc values all come from
            // members ending in 15.
            return PMID.FroMaxTool15;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool16()
        {
            return PMID.FroMaxTool16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool17()
        {
            return PMID.FroMaxTool17;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool18()
        {
            return PMID.FroMaxTool18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool19()
        {
            return PMID.FroMaxTool19;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool20()
        {
            return PMID.FroMaxTool20;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool21()
        {
            return PMID.FroMaxTool21;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool22()
        {
            return PMID.FroMaxTool22;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool23()
        {
            // GetFroMaxTool23 and GetFroMinTool23 return two separate PMID members. Nothing here
            // links or checks the two, such as requiring one to be lower than the other.
            return PMID.FroMaxTool23;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool24()
        {
            return PMID.FroMaxTool24;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool25()
        {
            return PMID.FroMaxTool25;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool26()
        {
            return PMID.FroMaxTool26;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool27()
        {
            return PMID.FroMaxTool27;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool28()
        {
            return PMID.FroMaxTool28;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool29()
        {
            return PMID.FroMaxTool29;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool30()
        {
            return PMID.FroMaxTool30;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroMaxTool31()
        {
            // Last FroMax getter. Its suffix 31 matches the highest suffix in the FroMin family
            // above.
            return PMID.FroMaxTool31;
        }

        /// <summary>
        /// The GcodeFeed family uses the same 01 to 31 numbering as the FroMax family. Each getter
        /// returns PMID.GcodeFeedTool with the same suffix. For example, tool 12 uses
        /// GetGcodeFeedTool12.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool01()
        {
            return PMID.GcodeFeedTool01;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool02()
        {
            return PMID.GcodeFeedTool02;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool03()
        {
            return PMID.GcodeFeedTool03;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool04()
        {
            return PMID.GcodeFeedTool04;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool05()
        {
            return PMID.GcodeFeedTool05;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool06()
        {
            return PMID.GcodeFeedTool06;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool07()
        {
            return PMID.GcodeFeedTool07;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool08()
        {
            return PMID.GcodeFeedTool08;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool09()
        {
            return PMID.GcodeFeedTool09;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool10()
        {
            return PMID.GcodeFeedTool10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool11()
        {
            return PMID.GcodeFeedTool11;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool12()
        {
            // GetGcodeFeedTool12 is the tool-12 case: the call returns PMID.GcodeFeedTool12 with
            // nothing added or changed.
            return PMID.GcodeFeedTool12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool13()
        {
            return PMID.GcodeFeedTool13;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool14()
        {
            return PMID.GcodeFeedTool14;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool15()
        {
            return PMID.GcodeFeedTool15;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool16()
        {
            return PMID.GcodeFeedTool16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool17()
        {
            return PMID.GcodeFeedTool17;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool18()
        {
            return PMID.GcodeFeedTool18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool19()
        {
            return PMID.GcodeFeedTool19;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool20()
        {
            return PMID.GcodeFeedTool20;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool21()
        {
            return PMID.GcodeFeedTool21;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool22()
        {
            return PMID.GcodeFeedTool22;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool23()
        {
            return PMID.GcodeFeedTool23;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool24()
        {
            return PMID.GcodeFeedTool24;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool25()
        {
            return PMID.GcodeFeedTool25;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool26()
        {
            return PMID.GcodeFeedTool26;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool27()
        {
            return PMID.GcodeFeedTool27;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool28()
        {
            return PMID.GcodeFeedTool28;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool29()
        {
            return PMID.GcodeFeedTool29;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool30()
        {
            return PMID.GcodeFeedTool30;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGcodeFeedTool31()
        {
            // Last GcodeFeed getter. Its suffix 31 keeps this family the same length as the FroMax
            // and FroInc families.
            return PMID.GcodeFeedTool31;
        }

        /// <summary>
        /// The FroInc family repeats the 01 to 31 scheme once more. When adding a tool slot, each
        /// of the four families needs its own new getter and PMID member, or that slot will exist
        /// in some families and not others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool01()
        {
            return PMID.FroIncTool01;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool02()
        {
            return PMID.FroIncTool02;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool03()
        {
            return PMID.FroIncTool03;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool04()
        {
            return PMID.FroIncTool04;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool05()
        {
            return PMID.FroIncTool05;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool06()
        {
            return PMID.FroIncTool06;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool07()
        {
            return PMID.FroIncTool07;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool08()
        {
            return PMID.FroIncTool08;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool09()
        {
            return PMID.FroIncTool09;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool10()
        {
            return PMID.FroIncTool10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool11()
        {
            return PMID.FroIncTool11;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool12()
        {
            return PMID.FroIncTool12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool13()
        {
            return PMID.FroIncTool13;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool14()
        {
            return PMID.FroIncTool14;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool15()
        {
            return PMID.FroIncTool15;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool16()
        {
            return PMID.FroIncTool16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool17()
        {
            return PMID.FroIncTool17;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool18()
        {
            return PMID.FroIncTool18;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool19()
        {
            return PMID.FroIncTool19;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool20()
        {
            return PMID.FroIncTool20;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool21()
        {
            return PMID.FroIncTool21;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool22()
        {
            return PMID.FroIncTool22;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool23()
        {
            return PMID.FroIncTool23;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool24()
        {
            return PMID.FroIncTool24;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool25()
        {
            return PMID.FroIncTool25;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool26()
        {
            return PMID.FroIncTool26;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool27()
        {
            return PMID.FroIncTool27;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool28()
        {
            return PMID.FroIncTool28;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool29()
        {
            return PMID.FroIncTool29;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool30()
        {
            return PMID.FroIncTool30;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFroIncTool31()
        {
            // Last numbered getter in the file. Everything after this point returns a single PMID
            // member with no tool suffix.
            return PMID.FroIncTool31;
        }

        /// <summary>
        /// The three VelmeriaWdPrep getters differ only in their X, Y or C suffix and return three
        /// separate PMID members. Callers that need all three must call each getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVelmeriaWdPrepX()
        {
            return PMID.VelmeriaWdPrepX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVelmeriaWdPrepY()
        {
            return PMID.VelmeriaWdPrepY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVelmeriaWdPrepC()
        {
            return PMID.VelmeriaWdPrepC;
        }

        /// <summary>
        /// Returns PMID.VelmeriaWsSpindleFroCor as object. It is a single member, not part of the
        /// numbered per-tool families above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVelmeriaWsSpindleFroCor()
        {
            return PMID.VelmeriaWsSpindleFroCor;
        }

        /// <summary>
        /// The four BtnRr getters (Plus, Minus, Min, Max) each return their own PMID member. None
        /// of them reads or changes any Rr value itself. They only hand the PMID member to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnRrPlus()
        {
            return PMID.BtnRrPlus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnRrMinus()
        {
            return PMID.BtnRrMinus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnRrMin()
        {
            return PMID.BtnRrMin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnRrMax()
        {
            return PMID.BtnRrMax;
        }

        /// <summary>
        /// RrCurPercent, RrCurMinuteId and RrCurRevId are three separate PMID members. Nothing here
        /// keeps them consistent with each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRrCurPercent()
        {
            return PMID.RrCurPercent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRrCurMinuteId()
        {
            return PMID.RrCurMinuteId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRrCurRevId()
        {
            return PMID.RrCurRevId;
        }

        /// <summary>
        /// The RrMin, RrNormal and RrMax Id getters return three separate members. These getters do
        /// not enforce any order among the values, such as Min being no larger than Max.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRrMinId()
        {
            return PMID.RrMinId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRrNormalId()
        {
            return PMID.RrNormalId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRrMaxId()
        {
            return PMID.RrMaxId;
        }

        /// <summary>
        /// The BtnSp getters below (Minus, Plus, CW, CCW, Normal, Toggle) each return a distinct
        /// PMID member named after the button. They have no shared state, so calling one does not
        /// affect another.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSpMinusId()
        {
            return PMID.BtnSpMinusId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSpPlusId()
        {
            return PMID.BtnSpPlusId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSpCWId()
        {
            return PMID.BtnSpCWId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSpCCWId()
        {
            return PMID.BtnSpCCWId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSpNormalId()
        {
            return PMID.BtnSpNormalId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnSpToggleId()
        {
            return PMID.BtnSpToggleId;
        }

        /// <summary>
        /// The Flood and Mist toggle getters are independent. Each returns its own PMID member as
        /// object, and neither depends on the other or on any spindle getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFloodToggleId()
        {
            return PMID.BtnFloodToggleId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnMistToggleId()
        {
            return PMID.BtnMistToggleId;
        }

        /// <summary>
        /// Returns PMID.BtnVelmeriaWireBreak with no other work, like the rest of the file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnVelmeriaWireBreak()
        {
            return PMID.BtnVelmeriaWireBreak;
        }

        /// <summary>
        /// The four getters from here form two pairs, Hither and Farther, each with Minus and Plus.
        /// Each getter returns its own PMID member. Mixing up a Hither and a Farther getter would
        /// hand the caller the other pair's member without any error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnHitherSpMinus()
        {
            return PMID.BtnHitherSpMinus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnHitherSpPlus()
        {
            return PMID.BtnHitherSpPlus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFartherSpMinus()
        {
            return PMID.BtnFartherSpMinus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnFartherSpPlus()
        {
            return PMID.BtnFartherSpPlus;
        }

        /// <summary>
        /// Returns PMID.LedSpindleChangingId. The getter is named after an LED but returns a PMID
        /// member just like the button getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedSpindleChangingId()
        {
            return PMID.LedSpindleChangingId;
        }

        /// <summary>
        /// SpCurPercent, SpCurMinuteId and the SpLow, SpNormal and SpHigh Id getters follow the
        /// same pattern as the Rr group above. Each returns one PMID member as object, and nothing
        /// here relates their values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpCurPercent()
        {
            return PMID.SpCurPercent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpCurMinuteId()
        {
            return PMID.SpCurMinuteId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpLowId()
        {
            return PMID.SpLowId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpNormalId()
        {
            return PMID.SpNormalId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpHighId()
        {
            return PMID.SpHighId;
        }

        /// <summary>
        /// Returns PMID.SpindleSpeedFromGcodeId. Like the others, this getter only reads the member
        /// and does no G-code handling itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpindleSpeedFromGcodeId()
        {
            return PMID.SpindleSpeedFromGcodeId;
        }

        /// <summary>
        /// SpCurPercentAdditional is a separate PMID member from SpCurPercent. The two getters
        /// share no code or value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpCurPercentAdditional()
        {
            return PMID.SpCurPercentAdditional;
        }

        /// <summary>
        /// The ConcreteFlowSso getters come as a Hither and Farther pair, matching the naming of
        /// the button pairs above. Each returns its own PMID member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConcreteFlowSsoHitherPercent()
        {
            return PMID.ConcreteFlowSsoHitherPercent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConcreteFlowSsoFartherPercent()
        {
            return PMID.ConcreteFlowSsoFartherPercent;
        }

        /// <summary>
        /// LedToolChangeId is separate from LedSpindleChangingId, and each getter returns its own
        /// PMID member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLedToolChangeId()
        {
            return PMID.LedToolChangeId;
        }

        /// <summary>
        /// The ToolNumber, ToolHeight and ToolDiam Id getters each return one PMID member with no
        /// tool suffix. Unlike the numbered families, they have no per-tool variants in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolNumberId()
        {
            return PMID.ToolNumberId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolHeightId()
        {
            return PMID.ToolHeightId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolDiamId()
        {
            return PMID.ToolDiamId;
        }

        /// <summary>
        /// Returns PMID.ToolTableConfigId as object. Callers cast it back to the member's real type
        /// before use, as with every getter here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolTableConfigId()
        {
            return PMID.ToolTableConfigId;
        }

        /// <summary>
        /// Last getter in the file. Only the Minus button member for the pipe diameter has a getter
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBtnPipeDiameterMinusId()
        {
            return PMID.BtnPipeDiameterMinusId;
        }
    }
}
