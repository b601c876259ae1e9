/*
 * Marks a Modbus item as input, output or both; Input is zero.
 */
namespace Ui.Modbus.Models
{
    public enum Direction
    {
        Input = 0,
        Output = 1,
        InputOutput = 2
    }
}
