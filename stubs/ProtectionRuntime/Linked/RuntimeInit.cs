// Stand-in for the protection runtime's per-instance initialisation that the Ui's runtime classes
// (EmbeddedAssemblyResolver, MetadataTokenResolver, ProtectionStub, ControlsListWriter,
// TransferListener) call from their constructors.
// Linked into the Ui project (these are parts of the Ui's own partial classes). It does nothing.
namespace RuntimeAssemblies
{
    internal partial class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Would register the instance with the runtime; does nothing.
        /// </summary>
        internal static void InitializeInstance(object instance)
        {
        }
    }
}

namespace RuntimeMetadata
{
    internal partial class MetadataTokenResolver
    {
        /// <summary>
        /// Would register the instance with the runtime; does nothing.
        /// </summary>
        internal static void InitializeInstance(object instance)
        {
        }
    }
}

namespace RuntimeStartup
{
    internal partial class ProtectionStub
    {
        /// <summary>
        /// Would register the instance with the runtime; does nothing.
        /// </summary>
        internal static void InitializeInstance(object instance)
        {
        }
    }
}

namespace Ui.Helpers
{
    public partial class ControlsListWriter
    {
        /// <summary>
        /// Would register the instance with the runtime; does nothing.
        /// </summary>
        internal static void fti(object instance)
        {
        }
    }
}

namespace Ui.Network
{
    internal partial class TransferListener
    {
        /// <summary>
        /// Would register the instance with the runtime; does nothing.
        /// </summary>
        internal static void fai(object instance)
        {
        }
    }
}
