/*
 * Maps a one-based output number to the port and inversion setting held in twenty separately named
 * Output properties, so an output can be chosen by index instead of by property name. Both lookups
 * use the same numbering, so one index gives the port and inversion of the same output. Any index
 * outside 1 to 20 returns PMConstants.Int32DefaultValue rather than throwing.
 */
using System;
using Ui.Constants;


namespace Ui.Models
{
    public partial class Mach3XMLConfiguration
    {
        public partial class PreferencesAttribute
        {
            /// <summary>
            /// Index 1 reads Output1Port and index 20 reads Output20Port; there is no zero-based
            /// offset.
            /// </summary>
            private Int32 GetPort(int index)
            {
                // Each case returns at once, so no break statements are needed and exactly one
                // property is read per call.
                switch (index)
                {
                    case 1:
                        return Output1Port;

                    case 2:
                        return Output2Port;

                    case 3:
                        return Output3Port;

                    case 4:
                        return Output4Port;

                    case 5:
                        return Output5Port;

                    case 6:
                        return Output6Port;

                    case 7:
                        return Output7Port;

                    case 8:
                        return Output8Port;

                    case 9:
                        return Output9Port;

                    case 10:
                        return Output10Port;

                    case 11:
                        return Output11Port;

                    case 12:
                        return Output12Port;

                    case 13:
                        return Output13Port;

                    case 14:
                        return Output14Port;

                    case 15:
                        return Output15Port;

                    case 16:
                        return Output16Port;

                    case 17:
                        return Output17Port;

                    case 18:
                        return Output18Port;

                    case 19:
                        return Output19Port;

                    case 20:
                        return Output20Port;
                }

                // Reached for 0, negative numbers and anything above 20, such as 21, so callers
                // must compare the result with PMConstants.Int32DefaultValue to tell a missing
                // output from a real port.
                return PMConstants.Int32DefaultValue;
            }

            /// <summary>
            /// Returns the inversion setting as an Int32, numbered 1 to 20 like GetPort so both
            /// values describe the same output.
            /// </summary>
            private Int32 GetInverted(int index)
            {
                switch (index)
                {
                    case 1:
                        return Output1Inverted;

                    case 2:
                        return Output2Inverted;

                    case 3:
                        return Output3Inverted;

                    case 4:
                        return Output4Inverted;

                    case 5:
                        return Output5Inverted;

                    case 6:
                        return Output6Inverted;

                    case 7:
                        return Output7Inverted;

                    case 8:
                        return Output8Inverted;

                    case 9:
                        return Output9Inverted;

                    case 10:
                        return Output10Inverted;

                    case 11:
                        return Output11Inverted;

                    case 12:
                        return Output12Inverted;

                    case 13:
                        return Output13Inverted;

                    case 14:
                        return Output14Inverted;

                    case 15:
                        return Output15Inverted;

                    case 16:
                        return Output16Inverted;

                    case 17:
                        return Output17Inverted;

                    case 18:
                        return Output18Inverted;

                    case 19:
                        return Output19Inverted;

                    case 20:
                        return Output20Inverted;
                }

                // Falls back to the same default as GetPort, so an unknown index yields that
                // default for both port and inversion.
                return PMConstants.Int32DefaultValue;
            }
        }
    }

}
