/*
 * Exposes one shared ExceptionHandler. It shows an exception's message, without its type or stack,
 * in a modal error box owned by the given window and titled with the program name.
 */
using System;
using System.Windows.Forms;

namespace JalnoTra
{
    /// <summary>
    /// 当前程序的服务：异常处理
    /// </summary>
    public static class CurrentProvider
    {
        public static readonly ExceptionHandler ExceptionHandler = new ExceptionHandler();
    }

    public class ExceptionHandler
    {
        /// <summary>
        /// 把异常显示给用户
        /// </summary>
        public void ProcessException(IWin32Window owner, Exception exception)
        {
            MessageBox.Show(owner, exception.Message, "JalnoTra", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
