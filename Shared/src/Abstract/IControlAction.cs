/*
 * Pairs a control's composite ID with the numeric value to apply to it.
 */
namespace Shared.Abstract
{
    #region Using Directives

    using Models;

    #endregion

    public interface IControlAction
    {
        CompositeID         controlID       { get; set; }
        double              ControlValue    { get; set; }
    }
}
