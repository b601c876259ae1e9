/*
 * Describes a plugin through settable fields: identity, version, internal and display names and
 * descriptions, file path, and whether it can be executed.
 */
namespace Shared.Abstract
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Equality with another context comes from IEquatable; each implementer decides which fields
    /// count.
    /// </summary>
    public interface IPluginContext : IEquatable<IPluginContext>
    {
        string      UniqueID                { get; set; }
        string      Version                 { get; set; }
        string      Name                    { get; set; }
        string      UserFriendlyName        { get; set; }
        string      Description             { get; set; }
        string      UserFriendlyDescription { get; set; }
        string      FilePath                { get; set; }
        bool        IsExecutable            { get; set; }
    }
}
