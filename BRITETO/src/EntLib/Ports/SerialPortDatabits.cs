/*
 * Data-bit choices whose integer values equal the bit count, five through eight.
 */
namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 数据位数
    /// </summary>
    public enum SerialPortDatabits
    {
        FiveBits = 5,
        SixBits = 6,
        SeventBits = 7,
        EightBits = 8
    }
}
