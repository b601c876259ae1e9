namespace Ui.Models
{
    /// <summary>
    /// One pin of the device as reported by the controller: its number, its direction and the
    /// name shown for it.
    /// </summary>
    public class HardwarePin
    {
        /// <summary>
        /// How a pin may be used.
        /// </summary>
        public enum PinType
        {
            None,
            Input,
            Output,
            Fixed,
            Bidirectional
        }

        public HardwarePin(int id, PinType pinType, string friendlyName)
        {
            this.Id = id;
            this.PType = pinType;
            this.FriendlyName = friendlyName;
        }

        /// <summary>
        /// Pin number on the device; negative for "not mapped".
        /// </summary>
        public int Id { get; }

        public PinType PType { get; }

        public string FriendlyName { get; }

        /// <summary>
        /// Name of the hardware the entry stands for, as shown in the pin lists.
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// Tool tip of the entry.
        /// </summary>
        public string Description { get; set; }

        public override string ToString()
        {
            return this.FriendlyName;
        }
    }
}
