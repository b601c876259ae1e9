/*
 * Describes a host control: its wire type and name, a current value in numeric and string form
 * that callers can set, and a default for each form.
 */
namespace Shared.Abstract
{
    #region Using Directives

    using Enumerations;

    #endregion

    public interface IControl
    {
        PMControlType   ControlType             { get; }
        string          ControlName             { get; }

        double          ControlValue            { get; set; }
        string          ControlStrValue         { get; set; }

        double          DefaultControlValue     { get; }
        string          DefaultStringValue      { get; }
    }
}
