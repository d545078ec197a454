namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 为端口的各种设置准备的接口。
    /// </summary>
    public interface IPortSettings
    {
        /// <summary>
        /// 设置端口参数
        /// </summary>
        /// <param name="portSettings">N项参数设置，如COM1,115200,EvenParity,8，NONE</param>
        void SetPortProperties(params string[] portSettings);
        /// <summary>
        /// 返回端口参数字符串
        /// </summary>
        /// <returns></returns>
        string GenConfigureString();
        /// <summary>
        /// 由端口字符串设置端口
        /// </summary>
        /// <param name="configure"></param>
        void SetByConfigureString(string configure);
    }
}
