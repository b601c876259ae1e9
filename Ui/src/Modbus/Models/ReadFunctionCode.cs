/*
 * Values are the standard Modbus function codes: 3 reads holding registers, 4 reads input
 * registers.
 */
namespace Ui.Modbus.Models
{
    public enum ReadFunctionCode
    {
        ReadHoldingRegister = 3,
        ReadInputRegisters = 4,
    }
}
