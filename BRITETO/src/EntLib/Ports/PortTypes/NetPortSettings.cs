/*
 * Holds the printer's IP address and TCP port and converts them to and from the "ip,port"
 * configure string. SetByConfigureString splits on commas, trims each part and parses the second
 * as the port.
 */
namespace BRITETO.EntLib.Ports.PortTypes
{
    /// <summary>
    /// 网络端口参数：打印机的IP地址和TCP端口，配置字符串为 "ip,port"
    /// </summary>
    public class NetPortSettings : IPortSettings
    {
        public string IPAddress { get; set; }
        public int Port { get; set; }

        public void SetPortProperties(params string[] portSettings)
        {
            IPAddress = portSettings[0].Trim();
            Port = int.Parse(portSettings[1].Trim());
        }

        public string GenConfigureString()
        {
            return IPAddress + "," + Port;
        }

        public void SetByConfigureString(string configure)
        {
            SetPortProperties(configure.Split(','));
        }
    }
}
