/*
 * Enumerates the 32 tool numbers 0 to 31, each value equal to the number in its member name, and
 * every member carries the same description text.
 */
using System.ComponentModel;

namespace Ui.Enumerations
{
    //Номера инструментов [0..31]
    public enum ToolNumbers
    {
        /// <summary>
        /// Every member uses the same Description.ToolNumber value, so the description alone cannot
        /// tell tools apart; the integer value does. An attribute argument must be a compile-time
        /// constant, so ToolNumber is a constant.
        /// </summary>
        [Description(Description.ToolNumber)]
        Tool_0 = 0,

        [Description(Description.ToolNumber)]
        Tool_1 = 1,

        [Description(Description.ToolNumber)]
        Tool_2 = 2,

        [Description(Description.ToolNumber)]
        Tool_3 = 3,

        [Description(Description.ToolNumber)]
        Tool_4 = 4,

        [Description(Description.ToolNumber)]
        Tool_5 = 5,

        [Description(Description.ToolNumber)]
        Tool_6 = 6,

        [Description(Description.ToolNumber)]
        Tool_7 = 7,

        [Description(Description.ToolNumber)]
        Tool_8 = 8,

        [Description(Description.ToolNumber)]
        Tool_9 = 9,

        /// <summary>
        /// From Tool_10 on, names have two digits, but values still equal the suffix, so casting
        /// the int 10 gives Tool_10.
        /// </summary>
        [Description(Description.ToolNumber)]
        Tool_10 = 10,

        [Description(Description.ToolNumber)]
        Tool_11 = 11,

        [Description(Description.ToolNumber)]
        Tool_12 = 12,

        [Description(Description.ToolNumber)]
        Tool_13 = 13,

        [Description(Description.ToolNumber)]
        Tool_14 = 14,

        [Description(Description.ToolNumber)]
        Tool_15 = 15,

        [Description(Description.ToolNumber)]
        Tool_16 = 16,

        [Description(Description.ToolNumber)]
        Tool_17 = 17,

        [Description(Description.ToolNumber)]
        Tool_18 = 18,

        [Description(Description.ToolNumber)]
        Tool_19 = 19,

        [Description(Description.ToolNumber)]
        Tool_20 = 20,

        [Description(Description.ToolNumber)]
        Tool_21 = 21,

        [Description(Description.ToolNumber)]
        Tool_22 = 22,

        [Description(Description.ToolNumber)]
        Tool_23 = 23,

        [Description(Description.ToolNumber)]
        Tool_24 = 24,

        [Description(Description.ToolNumber)]
        Tool_25 = 25,

        [Description(Description.ToolNumber)]
        Tool_26 = 26,

        [Description(Description.ToolNumber)]
        Tool_27 = 27,

        [Description(Description.ToolNumber)]
        Tool_28 = 28,

        [Description(Description.ToolNumber)]
        Tool_29 = 29,

        [Description(Description.ToolNumber)]
        Tool_30 = 30,

        /// <summary>
        /// Tool_31 closes the range; casting 32 or a negative int to ToolNumbers still compiles but
        /// yields a value with no named member and no description.
        /// </summary>
        [Description(Description.ToolNumber)]
        Tool_31 = 31
    }
}
