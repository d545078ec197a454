/*
 * The selectable serial baud rates; each member's value equals its rate, so casting to int yields
 * the number directly.
 */
namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 波特率
    /// </summary>
    public enum SerialPortBaudRates
    {
        BaudRate_1200 = 1200,
        BaudRate_2400 = 2400,
        BaudRate_4800 = 4800,
        BaudRate_9600 = 9600,
        BaudRate_19200 = 19200,
        BaudRate_38400 = 38400,
        BaudRate_57600 = 57600,
        BaudRate_115200 = 115200,
        BaudRate_230400 = 230400
    }
}
