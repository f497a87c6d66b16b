namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// OPC 线路的固定名称: OPCScale 绑定的通道(OPC 服务器 "Scale01" 下的 OPCChannel 的 Name)
    /// </summary>
    public static class ParameterHelper
    {
        public const string IDeviceChannelConst = "Channel1";
    }

    /// <summary>
    /// 配方组中手动计量信号与手动确认完成两点的名称
    /// </summary>
    public static class DebugValue
    {
        public const string PC_ManualMeasuringSignal = "PC_ManualMeasuringSignal";
        public const string PC_ManualConfirmFinish = "PC_ManualConfirmFinish";
    }

    /// <summary>
    /// 开关点的值
    /// </summary>
    public enum ValueEnum
    {
        FALSE = 0,
        TRUE = 1
    }
}
