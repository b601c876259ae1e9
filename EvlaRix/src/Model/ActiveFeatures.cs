/*
 * Holds the set of enabled license codes; HashSet semantics keep each code at most once.
 */
using System.Collections.Generic;

namespace EvlaRix.Model
{
    public class ActiveFeatures : HashSet<LicenseCode>
    {
        public ActiveFeatures() { }
    }
}
