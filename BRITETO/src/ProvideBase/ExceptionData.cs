/*
 * Defines an exception that carries, besides its message, an ExceptionAction chosen when it is
 * thrown; the enum has only the value All.
 */
using System;

namespace BRITETO.ProvideBase
{
    /// <summary>
    /// 异常发生后的处理方式
    /// </summary>
    public enum ExceptionAction
    {
        All
    }

    /// <summary>
    /// 带处理方式的业务异常
    /// </summary>
    public class ExceptionData : Exception
    {
        public ExceptionAction Action { get; private set; }

        public ExceptionData(string message, ExceptionAction action)
            : base(message)
        {
            Action = action;
        }
    }
}
