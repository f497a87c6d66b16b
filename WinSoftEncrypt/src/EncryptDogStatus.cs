namespace WinSoftEncrypt
{
    /// <summary>
    /// 加密狗状态；枚举名称即提示信息XML中的 WordCode Code
    /// </summary>
    public enum EncryptDogStatus
    {
        /// <summary>
        /// 成功（默认值）
        /// </summary>
        StatusOK = 0,
        /// <summary>
        /// 其他错误：校验数据不符或执行异常
        /// </summary>
        UnknownStatus = 1,
        /// <summary>
        /// 未找到加密狗
        /// </summary>
        Hasp_NOT_FOUND = 2,
        /// <summary>
        /// 授权已过期
        /// </summary>
        Hasp_EXPIRED = 3,
        /// <summary>
        /// 系统时间被回调
        /// </summary>
        Hasp_W32_ClockRolledBack = 4,
    }
}
