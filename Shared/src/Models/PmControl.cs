namespace Shared.Models
{
    using Shared.Abstract;
    using Shared.Enumerations;

    /// <summary>
    /// A control of the controller as the Ui's control catalogue lists it, with its current value.
    /// </summary>
    public class PmControl : IControl
    {
        public PMControlType ControlType { get; set; }

        public string ControlName { get; set; }

        public double ControlValue { get; set; }

        public string ControlStrValue { get; set; }

        public double DefaultControlValue { get; set; }

        public string DefaultStringValue { get; set; }
    }

    /// <summary>
    /// A catalogue control shown in the Ui, named by its id.
    /// </summary>
    public class PmControlUi : PmControl
    {
        public CompositeID Id { get; set; }
    }
}
