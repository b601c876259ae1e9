namespace Common.Collections
{
    /// <summary>
    /// Machine axes. The numbers are exchanged with the controller and stored in configuration files.
    /// </summary>
    public enum Axis
    {
        /// <summary>
        /// No axis.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// X axis.
        /// </summary>
        X = 0,

        /// <summary>
        /// Y axis.
        /// </summary>
        Y,

        /// <summary>
        /// Z axis.
        /// </summary>
        Z,

        /// <summary>
        /// A axis.
        /// </summary>
        A,

        /// <summary>
        /// B axis.
        /// </summary>
        B,

        /// <summary>
        /// C axis.
        /// </summary>
        C,

        /// <summary>
        /// U axis.
        /// </summary>
        U,

        /// <summary>
        /// V axis.
        /// </summary>
        V,

        /// <summary>
        /// W axis.
        /// </summary>
        W,

        /// <summary>
        /// Spindle.
        /// </summary>
        Spindle,

        /// <summary>
        /// Orientation with the origin at the back left corner.
        /// </summary>
        BackLeft,

        /// <summary>
        /// Orientation with the origin at the back right corner.
        /// </summary>
        BackRight
    }
}
