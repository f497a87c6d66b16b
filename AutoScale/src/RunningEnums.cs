namespace AutoScale
{
    // The station classes, their hosts and the RealTimeValue holders name these without a using,
    // from every AutoScale.* namespace, so they stand in the root namespace.

    /// <summary>
    /// 机台运行状态
    /// </summary>
    public enum StateMachine
    {
        IDLE,
        Error,
        RUNNING,
        Ready,
        Pause
    }

    /// <summary>
    /// 运行方式: 手动/自动
    /// </summary>
    public enum RunningType
    {
        Default,
        Manual,
        AUTO
    }

    /// <summary>
    /// 下料计量方式(同桶/异桶/空桶...)
    /// </summary>
    public enum MeteringControl
    {
        MeteringDefault,
        SameMeasurement,
        SameMeasurementInBarrel,
        DifferentMeasurementInBarrel,
        EmptyBarrel,
        MeasurementEnd
    }
}
