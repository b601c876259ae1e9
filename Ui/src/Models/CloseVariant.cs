/*
 * Immutable pairing of an AppCloseVariants value with a display name and description, all set once
 * in the constructor and exposed through read-only properties.
 */
using Ui.Enumerations;

namespace Ui.Models
{
    public class CloseVariant
    {
        private readonly AppCloseVariants variantId;
        private readonly string name;
        private readonly string description;
        public AppCloseVariants VariantId => variantId;
        public string Name => name;
        public string Description => description;

        public CloseVariant(AppCloseVariants variantId, string name, string description)
        {
            this.variantId = variantId;
            this.name = name;
            this.description = description;
        }
    }
}
