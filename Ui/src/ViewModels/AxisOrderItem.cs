namespace Ui.ViewModels
{
    /// <summary>
    /// An axis in the preparation move order list.
    /// </summary>
    public class AxisOrderItem
    {
        public AxisOrderItem(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; }

        public string Name { get; }
    }
}
