/*
 * Integer status codes and IO control query codes for the port layer. Zero means success and every
 * failure code is negative: general errors run from -1 to -9, and IO errors run from -300 down to
 * -372. All of them are plain ints, so callers compare results against these names rather than
 * against literals.
 */
namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Constants
    {
        public const int E_SUCCESS = 0;
        public const int E_INVALID_PARAMETER = -1;
        public const int E_NO_ENOUGH_BUFFER = -2;
        public const int E_INVALID_MODEL_TYPE = -3;
        public const int E_NOT_SUPPORT = -4;
        public const int E_NOT_OPEN = -5;
        public const int E_BAD_HANDLE = -6;
        /* 该接口目前未实现 */
        public const int E_NOT_IMPLEMENTED = -7;
        public const int E_INVALID_MODEL = -8;
        public const int E_NOT_ENOUGH_MEMORY = -9;
        public const int E_BASE = -100;
        /// <summary>
        /// The IO codes group by their tens digit, for example the write codes -321 and -322.
        /// Values are skipped inside the range, so code must not assume the set is contiguous or
        /// loop over it.
        /// </summary>
        public const int E_IO_ERROR = -300;
        public const int E_IO_INVALID_SETTING = -301;
        public const int E_IO_NAME_TOO_LONG = -302;
        public const int E_IO_OS_VERSION_TOO_LOW = -304;
        public const int E_IO_INVALID_HANDLE = -308;
        public const int E_IO_PORT_NOT_OPEN = -309;
        public const int E_PORT_ALREADY_OPEN = -310;
        public const int E_IO_PORT_OPEN_FAILED = -311;
        public const int E_IO_GETATTR_ERROR = -312;
        public const int E_IO_SETATTR_ERROR = -313;
        public const int E_IO_WRITE_FAILED = -321;
        public const int E_IO_WRITE_TIMEOUT = -322;
        public const int E_IO_READ_FAILED = -331;
        public const int E_IO_READ_TIMEOUT = -332;
        public const int E_IO_USB_DEVICE_NOT_FOUND = -372;

        /// <summary>
        /// 检测GetReadSupport查询动作
        /// </summary>
        public const int IO_CONTROL_LPT_GETREADSUPPORT = 0x00000002;
        /// <summary>
        /// 检测是否USBLPT查询动作
        /// </summary>
        public const int IO_CONTROL_USB_ISUSBLPT = 0x00000005;
        /// <summary>
        /// 检测USBLPT是否支持GetReadSupport查询动作
        /// </summary>
        public const int IO_CONTROL_USB_USBLPTGETREADSUPPORT = 0x00000007;
    }
}
