namespace Ui.ViewModels.Settings
{
    /// <summary>
    /// An axis a motor can be assigned to, as offered in the motor settings.
    /// </summary>
    public class AxisName
    {
        public AxisName(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }

        public string Name { get; }
    }
}
