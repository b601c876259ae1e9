// Stand-in for NullGuard's AllowNullAttribute (the package is not served by any registry here). It
// only marks a member; no null checks are woven into the code.
using System;

namespace NullGuard
{
    /// <summary>
    /// Marks a property, parameter or return value that may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class AllowNullAttribute : Attribute
    {
    }
}
