namespace VanFxView
{
    /// <summary>
    /// FX 软元件在 MC 协议 1E 帧(二进制)中的软元件代码
    /// </summary>
    public enum FXSoftElementEnum
    {
        D = 0x4420,
        R = 0x5220,
        /// <summary>
        /// 定时器当前值
        /// </summary>
        TN = 0x544E,
        /// <summary>
        /// 定时器触点
        /// </summary>
        TS = 0x5453,
        /// <summary>
        /// 计数器当前值
        /// </summary>
        CN = 0x434E,
        /// <summary>
        /// 计数器触点
        /// </summary>
        CS = 0x4353,
        X = 0x5820,
        Y = 0x5920,
        M = 0x4D20,
        S = 0x5320
    }
}
