namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// Base of the values shown on a pendant display. The subclass tells which frame is built.
    /// </summary>
    public class ShuttleValue
    {
    }

    /// <summary>
    /// A display value that is sent as ready-made text.
    /// </summary>
    public class ShuttleValuePacket : ShuttleValue
    {
    }

    /// <summary>
    /// Text for the gray WHB04B display, as built by Whb04BGrayDisplayInfoBuilder.
    /// </summary>
    public class Whb04BGrayValue : ShuttleValuePacket
    {
        public string DisplayString { get; }

        public Whb04BGrayValue(string displayString)
        {
            DisplayString = displayString;
        }
    }

    /// <summary>
    /// Coordinates, overrides, feed, spindle, jog step and units for the WHB04L display.
    /// </summary>
    public class Whb04LValue : ShuttleValue
    {
        public double WorkX { get; set; }
        public double WorkY { get; set; }
        public double WorkZ { get; set; }
        public double MachineX { get; set; }
        public double MachineY { get; set; }
        public double MachineZ { get; set; }
        public double Fro { get; set; }
        public double Sro { get; set; }
        public double CurrentFeed { get; set; }
        public double CurrentSpindle { get; set; }
        public JogStepDisplayMode StepValue { get; set; }
        public byte CurrentUnits { get; set; }
    }

    /// <summary>
    /// The three coordinates shown on the orange WHB04B display and its mode marks.
    /// </summary>
    public class Whb04BOrangeValue : ShuttleValue
    {
        public bool IsMachineCoords { get; set; }
        public bool IsIncrementalJog { get; set; }
        public double CoordFirst { get; set; }
        public double CoordSecond { get; set; }
        public double CoordThird { get; set; }
    }
}
