namespace Shared.Models
{
    /// <summary>
    /// A control of the controller as the Ui's control catalogue lists it.
    /// </summary>
    public class PmControl
    {
    }

    /// <summary>
    /// A catalogue control shown in the Ui, named by its id.
    /// </summary>
    public class PmControlUi : PmControl
    {
        public CompositeID Id { get; set; }
    }
}
