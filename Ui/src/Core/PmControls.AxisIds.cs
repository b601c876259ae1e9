/*
 * Exposes 143 read-only internal static properties on PmControls. Each one forwards to the member
 * of the same name on Shared.Models.PMID and returns it typed as object. No state is kept here:
 * every getter reads PMID again on each call, so callers see whatever PMID holds at that moment,
 * and no call order is required. Every getter carries MethodImplOptions.NoInlining, so the JIT
 * keeps each access as a real call into its own get_ method instead of folding the PMID read into
 * the caller. Most names come in blocks of nine, one per letter X, Y, Z, A, B, C, U, V and W.
 */
namespace Ui.Core
{
    public sealed partial class PmControls {
        /// <summary>
        /// Only two Zero entries exist, for V and W; there are none for X through U. Like every
        /// property here it has a getter and no setter, so assigning to it does not compile. Being
        /// static, it is read as PmControls.BtnZeroVId without any instance of the class.
        /// </summary>
        internal static object BtnZeroVId
        {
            // The attribute sits on the get accessor, so it applies to the compiled get_BtnZeroVId
            // method. The JIT must emit a call for each read instead of inlining the PMID access
            // at the call site. The same attribute on every accessor below has the same effect for
            // its own getter.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnZeroVId; }
        }

        /// <summary>
        /// The result is typed object, so comparing two of these values with == in C# compares
        /// references, not contents. To compare what PMID holds, use Equals or object.Equals(a, b).
        /// For example, BtnZeroVId == BtnZeroWId is true only when both reads return the very same
        /// object.
        /// </summary>
        internal static object BtnZeroWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnZeroWId; }
        }

        /// <summary>
        /// If the PMID member behind this getter is a value type, the conversion to object boxes
        /// it, making a new object on each read. Two reads of BtnHomingAndZeroId would then be
        /// Equals but not ReferenceEquals, and an == test between them would be false.
        /// </summary>
        internal static object BtnHomingAndZeroId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomingAndZeroId; }
        }

        /// <summary>
        /// Opens the nine-entry BtnHome block, ordered X, Y, Z, A, B, C, U, V, W. The BtnHalf,
        /// BtnSoftLimits, LedHoming, LedAxis, Coord, MCoord, WorkOffset, G92Offset and ToolOffset
        /// blocks below use the same order, so an entry in one block can be matched to its
        /// counterpart in another by position.
        /// </summary>
        internal static object BtnHomeXId
        {
            // A read of PmControls.BtnHomeXId calls get_BtnHomeXId, which evaluates
            // Shared.Models.PMID.BtnHomeXId and returns that value as object. Nothing is stored on
            // PmControls, so a second read repeats the same lookup.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeXId; }
        }

        /// <summary>
        /// The name Shared in Shared.Models.PMID is resolved from inside Ui.Core. C# therefore
        /// searches Ui.Core and then Ui for a member named Shared before the global namespace. A
        /// type or namespace named Shared added under Ui would change what these getters bind to.
        /// </summary>
        internal static object BtnHomeYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeYId; }
        }

        /// <summary>
        /// Each getter stands alone: none reads another property of PmControls. Renaming or
        /// removing one entry therefore touches only the callers that name it and the single PMID
        /// member it reads.
        /// </summary>
        internal static object BtnHomeZId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeZId; }
        }

        /// <summary>
        /// A reflection lookup by name finds this property only with BindingFlags.Static |
        /// BindingFlags.NonPublic, for example typeof(PmControls).GetProperty("BtnHomeAId", ...).
        /// It is internal and static, so BindingFlags.Public alone returns null.
        /// </summary>
        internal static object BtnHomeAId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeAId; }
        }

        internal static object BtnHomeBId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeBId; }
        }

        /// <summary>
        /// Being internal, these getters can be called only from this assembly and from any
        /// assembly granted InternalsVisibleTo. Code outside those has to reach the values some
        /// other way, such as through PMID itself if its members are visible there.
        /// </summary>
        internal static object BtnHomeCId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeCId; }
        }

        internal static object BtnHomeUId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeUId; }
        }

        /// <summary>
        /// The getter has no locking and holds no data of its own, so calling it from several
        /// threads adds no shared state here. Any thread-safety of the returned value comes from
        /// what PMID exposes.
        /// </summary>
        internal static object BtnHomeVId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeVId; }
        }

        internal static object BtnHomeWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomeWId; }
        }

        /// <summary>
        /// The BtnRefForced block drops the Id suffix used by BtnHome and BtnHalf and lists its
        /// letters as A, B, C, Z, X, Y, U, V, W, so X is not first. Neither difference changes
        /// behaviour, since each getter stands alone, but a search for names ending in Id will miss
        /// these nine.
        /// </summary>
        internal static object BtnRefForcedA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedA; }
        }

        internal static object BtnRefForcedB
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedB; }
        }

        internal static object BtnRefForcedC
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedC; }
        }

        /// <summary>
        /// Here Z comes before X and Y, while the LedRefForced block below lists X, Y, Z. When
        /// pairing a BtnRefForced entry with its LedRefForced counterpart, match by letter, not by
        /// position.
        /// </summary>
        internal static object BtnRefForcedZ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedZ; }
        }

        internal static object BtnRefForcedX
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedX; }
        }

        internal static object BtnRefForcedY
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedY; }
        }

        internal static object BtnRefForcedU
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedU; }
        }

        internal static object BtnRefForcedV
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedV; }
        }

        internal static object BtnRefForcedW
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnRefForcedW; }
        }

        /// <summary>
        /// BtnHomingId and the BtnSoftLimitsId below it have no axis letter and stand apart from
        /// the per-letter blocks. Each simply forwards its PMID member like the rest.
        /// </summary>
        internal static object BtnHomingId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHomingId; }
        }

        internal static object BtnSoftLimitsId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsId; }
        }

        /// <summary>
        /// The three alignment entries, First, Second and Clear, form their own group with no axis
        /// letter. Their order in this class says nothing about when callers read them, since none
        /// of these getters keeps or checks state.
        /// </summary>
        internal static object BtnFirstAlignmentPositionId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnFirstAlignmentPositionId; }
        }

        internal static object BtnSecondAlignmentPositionId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSecondAlignmentPositionId; }
        }

        internal static object BtnClearAlignmentId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnClearAlignmentId; }
        }

        /// <summary>
        /// Starts the BtnHalf block of nine getters in X to W order. For example, BtnHalfUId is the
        /// seventh entry and reads PMID.BtnHalfUId, lining up with BtnHomeUId, the seventh entry of
        /// the BtnHome block.
        /// </summary>
        internal static object BtnHalfXId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfXId; }
        }

        internal static object BtnHalfYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfYId; }
        }

        internal static object BtnHalfZId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfZId; }
        }

        internal static object BtnHalfAId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfAId; }
        }

        internal static object BtnHalfBId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfBId; }
        }

        internal static object BtnHalfCId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfCId; }
        }

        internal static object BtnHalfUId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfUId; }
        }

        internal static object BtnHalfVId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfVId; }
        }

        internal static object BtnHalfWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnHalfWId; }
        }

        /// <summary>
        /// The BtnSelect block has six entries, G54 through G59, which are numbered rather than
        /// lettered, so it does not line up with the nine-letter blocks. The digits are taken
        /// unchanged from the PMID member names.
        /// </summary>
        internal static object BtnSelectG54Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSelectG54Id; }
        }

        internal static object BtnSelectG55Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSelectG55Id; }
        }

        internal static object BtnSelectG56Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSelectG56Id; }
        }

        internal static object BtnSelectG57Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSelectG57Id; }
        }

        internal static object BtnSelectG58Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSelectG58Id; }
        }

        internal static object BtnSelectG59Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSelectG59Id; }
        }

        /// <summary>
        /// The per-letter BtnSoftLimits entries have no Id suffix, unlike BtnSoftLimitsId above,
        /// which has no letter. BtnSoftLimitsId and BtnSoftLimitsX are different properties reading
        /// different PMID members.
        /// </summary>
        internal static object BtnSoftLimitsX
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsX; }
        }

        internal static object BtnSoftLimitsY
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsY; }
        }

        internal static object BtnSoftLimitsZ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsZ; }
        }

        internal static object BtnSoftLimitsA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsA; }
        }

        internal static object BtnSoftLimitsB
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsB; }
        }

        internal static object BtnSoftLimitsC
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsC; }
        }

        internal static object BtnSoftLimitsU
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsU; }
        }

        internal static object BtnSoftLimitsV
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsV; }
        }

        internal static object BtnSoftLimitsW
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.BtnSoftLimitsW; }
        }

        /// <summary>
        /// LedHoming entries place the letter between Homing and StateId, so the letter is not the
        /// last character as it is in BtnHome. Code that derives one name from another as text,
        /// such as a reflection lookup, has to follow each block's own pattern.
        /// </summary>
        internal static object LedHomingXStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingXStateId; }
        }

        internal static object LedHomingYStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingYStateId; }
        }

        internal static object LedHomingZStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingZStateId; }
        }

        internal static object LedHomingAStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingAStateId; }
        }

        internal static object LedHomingBStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingBStateId; }
        }

        internal static object LedHomingCStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingCStateId; }
        }

        internal static object LedHomingUStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingUStateId; }
        }

        internal static object LedHomingVStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingVStateId; }
        }

        internal static object LedHomingWStateId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedHomingWStateId; }
        }

        /// <summary>
        /// Nine LedRefForced getters with the letters A, B, C, X, Y, Z, U, V, W, again without an
        /// Id suffix. Their values are read from PMID exactly as for the Btn entries, and the
        /// object return type gives callers no way to tell the groups apart by type.
        /// </summary>
        internal static object LedRefForcedA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedA; }
        }

        internal static object LedRefForcedB
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedB; }
        }

        internal static object LedRefForcedC
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedC; }
        }

        internal static object LedRefForcedX
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedX; }
        }

        internal static object LedRefForcedY
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedY; }
        }

        internal static object LedRefForcedZ
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedZ; }
        }

        internal static object LedRefForcedU
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedU; }
        }

        internal static object LedRefForcedV
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedV; }
        }

        internal static object LedRefForcedW
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedRefForcedW; }
        }

        /// <summary>
        /// LedAxis entries end in Configured with no Id. Like the rest, this getter computes
        /// nothing about the axis itself; it only returns the PMID member named LedAxisXConfigured.
        /// </summary>
        internal static object LedAxisXConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisXConfigured; }
        }

        internal static object LedAxisYConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisYConfigured; }
        }

        internal static object LedAxisZConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisZConfigured; }
        }

        internal static object LedAxisAConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisAConfigured; }
        }

        internal static object LedAxisBConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisBConfigured; }
        }

        internal static object LedAxisCConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisCConfigured; }
        }

        internal static object LedAxisUConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisUConfigured; }
        }

        internal static object LedAxisVConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisVConfigured; }
        }

        internal static object LedAxisWConfigured
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.LedAxisWConfigured; }
        }

        /// <summary>
        /// The Axis blocks that follow, Coord, MCoord, WorkOffset, G92Offset and ToolOffset, each
        /// hold nine getters. Coord puts the letter before the word, while MCoord, WorkOffset,
        /// G92Offset and ToolOffset put it after.
        /// </summary>
        internal static object AxisXCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisXCoordId; }
        }

        internal static object AxisYCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisYCoordId; }
        }

        internal static object AxisZCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisZCoordId; }
        }

        internal static object AxisACoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisACoordId; }
        }

        internal static object AxisBCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisBCoordId; }
        }

        internal static object AxisCCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisCCoordId; }
        }

        internal static object AxisUCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisUCoordId; }
        }

        internal static object AxisVCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisVCoordId; }
        }

        internal static object AxisWCoordId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWCoordId; }
        }

        /// <summary>
        /// Pairing by letter works like this: AxisXCoordId and AxisMCoordXId both name X, but they
        /// are separate getters reading separate PMID members. PmControls does not relate one to
        /// the other.
        /// </summary>
        internal static object AxisMCoordXId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordXId; }
        }

        internal static object AxisMCoordYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordYId; }
        }

        internal static object AxisMCoordZId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordZId; }
        }

        internal static object AxisMCoordAId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordAId; }
        }

        internal static object AxisMCoordBId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordBId; }
        }

        internal static object AxisMCoordCId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordCId; }
        }

        internal static object AxisMCoordUId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordUId; }
        }

        internal static object AxisMCoordVId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordVId; }
        }

        internal static object AxisMCoordWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisMCoordWId; }
        }

        /// <summary>
        /// No getter here computes anything from the others. A WorkOffset value is not derived in
        /// this class from the Coord or MCoord values; it is read straight from PMID like every
        /// other entry.
        /// </summary>
        internal static object AxisWorkOffsetXId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetXId; }
        }

        internal static object AxisWorkOffsetYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetYId; }
        }

        internal static object AxisWorkOffsetZId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetZId; }
        }

        internal static object AxisWorkOffsetAId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetAId; }
        }

        internal static object AxisWorkOffsetBId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetBId; }
        }

        internal static object AxisWorkOffsetCId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetCId; }
        }

        internal static object AxisWorkOffsetUId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetUId; }
        }

        internal static object AxisWorkOffsetVId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetVId; }
        }

        internal static object AxisWorkOffsetWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisWorkOffsetWId; }
        }

        /// <summary>
        /// Nine G92Offset getters run from X to W. As with the BtnSelect block, the digits are part
        /// of the name and match the PMID member names exactly.
        /// </summary>
        internal static object AxisG92OffsetXId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetXId; }
        }

        internal static object AxisG92OffsetYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetYId; }
        }

        internal static object AxisG92OffsetZId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetZId; }
        }

        internal static object AxisG92OffsetAId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetAId; }
        }

        internal static object AxisG92OffsetBId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetBId; }
        }

        internal static object AxisG92OffsetCId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetCId; }
        }

        internal static object AxisG92OffsetUId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetUId; }
        }

        internal static object AxisG92OffsetVId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetVId; }
        }

        internal static object AxisG92OffsetWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisG92OffsetWId; }
        }

        /// <summary>
        /// ToolOffset is the last of the five nine-letter Axis blocks. Five blocks times nine
        /// letters gives 45 of the 143 getters.
        /// </summary>
        internal static object AxisToolOffsetXId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetXId; }
        }

        internal static object AxisToolOffsetYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetYId; }
        }

        internal static object AxisToolOffsetZId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetZId; }
        }

        internal static object AxisToolOffsetAId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetAId; }
        }

        internal static object AxisToolOffsetBId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetBId; }
        }

        internal static object AxisToolOffsetCId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetCId; }
        }

        internal static object AxisToolOffsetUId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetUId; }
        }

        internal static object AxisToolOffsetVId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetVId; }
        }

        internal static object AxisToolOffsetWId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisToolOffsetWId; }
        }

        /// <summary>
        /// The single rotation entry names both X and Y in one property instead of one property per
        /// letter. Unlike the blocks around it, there is no per-letter set to keep in step with it.
        /// </summary>
        internal static object AxisXandYRotationId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisXandYRotationId; }
        }

        /// <summary>
        /// The AxisSoftLimit block has two getters per letter, Minus then Plus, giving 18 entries
        /// from X to W. For example, the fifth and sixth are AxisSoftLimitZMinusWrkId and
        /// AxisSoftLimitZPlusWrkId.
        /// </summary>
        internal static object AxisSoftLimitXMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitXMinusWrkId; }
        }

        internal static object AxisSoftLimitXPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitXPlusWrkId; }
        }

        internal static object AxisSoftLimitYMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitYMinusWrkId; }
        }

        internal static object AxisSoftLimitYPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitYPlusWrkId; }
        }

        internal static object AxisSoftLimitZMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitZMinusWrkId; }
        }

        internal static object AxisSoftLimitZPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitZPlusWrkId; }
        }

        internal static object AxisSoftLimitAMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitAMinusWrkId; }
        }

        internal static object AxisSoftLimitAPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitAPlusWrkId; }
        }

        /// <summary>
        /// The Minus and Plus getters for a letter are two independent reads. This class enforces
        /// no relation between the two PMID members; it only forwards each one.
        /// </summary>
        internal static object AxisSoftLimitBMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitBMinusWrkId; }
        }

        internal static object AxisSoftLimitBPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitBPlusWrkId; }
        }

        internal static object AxisSoftLimitCMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitCMinusWrkId; }
        }

        internal static object AxisSoftLimitCPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitCPlusWrkId; }
        }

        internal static object AxisSoftLimitUMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitUMinusWrkId; }
        }

        internal static object AxisSoftLimitUPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitUPlusWrkId; }
        }

        internal static object AxisSoftLimitVMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitVMinusWrkId; }
        }

        internal static object AxisSoftLimitVPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitVPlusWrkId; }
        }

        internal static object AxisSoftLimitWMinusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitWMinusWrkId; }
        }

        /// <summary>
        /// This is the last of the 18 soft-limit entries. W is the ninth letter, so its pair fills
        /// positions 17 and 18.
        /// </summary>
        internal static object AxisSoftLimitWPlusWrkId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.AxisSoftLimitWPlusWrkId; }
        }

        /// <summary>
        /// Only X and Y have a ModelAxis entry, and these are the last two of the 143 getters. As
        /// with the BtnZero pair at the top, this letter set is a subset, not the full nine.
        /// </summary>
        internal static object ModelAxisXId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.ModelAxisXId; }
        }

        /// <summary>
        /// This is the final getter, and it has the same shape as every other one here. A new entry
        /// means repeating that shape: an internal static object property whose NoInlining getter
        /// returns the PMID member of the same name.
        /// </summary>
        internal static object ModelAxisYId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Shared.Models.PMID.ModelAxisYId; }
        }
    }
}
