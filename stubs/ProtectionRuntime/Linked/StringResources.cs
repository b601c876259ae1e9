// Stand-in for the protection runtime's hidden-string table that the Ui reaches as StringResources
// (Models/MotorState reads it by key, ProgramControlViewModel names resource keys and property
// names by StrID constants). Linked into the Ui project, in namespace Ui where both callers find it.
// It holds none of the hidden text: each constant is a placeholder made from its own name, and the
// table returns a placeholder made from the key.
namespace Ui
{
    /// <summary>
    /// Placeholder string constants and table.
    /// </summary>
    internal static class StringResources
    {
        /// <summary>
        /// Gets the placeholder table.
        /// </summary>
        internal static ProtectionRuntime.StringTable Table => ProtectionRuntime.StringTable.Current;

        internal const string StrID115384 = "str#" + nameof(StrID115384);
        internal const string StrID149890 = "str#" + nameof(StrID149890);
        internal const string StrID150386 = "str#" + nameof(StrID150386);
        internal const string StrID150434 = "str#" + nameof(StrID150434);
        internal const string StrID150496 = "str#" + nameof(StrID150496);
        internal const string StrID150564 = "str#" + nameof(StrID150564);
        internal const string StrID150624 = "str#" + nameof(StrID150624);
        internal const string StrID150690 = "str#" + nameof(StrID150690);
        internal const string StrID150752 = "str#" + nameof(StrID150752);
        internal const string StrID190792 = "str#" + nameof(StrID190792);
    }
}
