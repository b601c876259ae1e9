using System;

namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// Identifies one connected XHC pendant. Two instances describe the same pendant when their
    /// interface paths match.
    /// </summary>
    public class ShuttleInfo : IEquatable<ShuttleInfo>
    {
        public int VendorId { get; }
        public int ProductId { get; }
        public string InterfacePath { get; }

        /// <summary>
        /// Set by the controller that takes the pendant, since gray and orange WHB04B pendants
        /// report the same ids.
        /// </summary>
        public Whb04BModification Modification { get; set; }

        public ShuttleInfo(int vendorId, int productId, string interfacePath)
        {
            VendorId = vendorId;
            ProductId = productId;
            InterfacePath = interfacePath;
        }

        public bool Equals(ShuttleInfo other)
        {
            return other != null && string.Equals(InterfacePath, other.InterfacePath, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ShuttleInfo);
        }

        public override int GetHashCode()
        {
            return InterfacePath == null ? 0 : InterfacePath.ToUpperInvariant().GetHashCode();
        }
    }
}
