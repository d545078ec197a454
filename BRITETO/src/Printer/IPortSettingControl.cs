/*
 * Lets a WinForms container control expose the IPortSettings object it edits, readable and
 * replaceable by the hosting form.
 */
using System.Windows.Forms;
using BRITETO.EntLib.Ports;

namespace BRITETO.Printer
{
    /// <summary>
    /// 端口参数设置接口类
    /// </summary>
    public interface IPortSettingControl : IContainerControl
    {
        /// <summary>
        /// 端口参数设置类接口
        /// </summary>
        IPortSettings PortSettings
        {
            get;
            set;
        }
    }
}
