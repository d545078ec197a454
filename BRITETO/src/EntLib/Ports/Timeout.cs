namespace BRITETO.EntLib.Ports
{
    /// <summary>
    /// 超时结构体
    /// </summary>
    public struct Timeout
    {
        public int read_interval_Timeout;			// Maximum time between read chars. 
        /// <summary>
        /// By the field comments, a total timeout is multiplier × characters + constant; e.g. 10 ×
        /// 100 + 50 = 1050 ms.
        /// </summary>
        public int read_total_timeout_multiplier;	// Multiplier of characters. 
        public int read_total_timeout_constant;		// Constant in milliseconds. 
        public int write_total_timeout_multiplier;	// Multiplier of characters. 
        public int write_total_timeout_constant;	// Constant in milliseconds. 
        public int open_timeout_constant;
    }
}
