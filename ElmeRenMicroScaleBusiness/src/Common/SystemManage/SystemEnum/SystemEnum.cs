/*
 * Shared enumerations for the scale business code. Several of their numbers are sent to the PLC or
 * matched against configured client handles, and the LogTypeEnum descriptions name the logs.
 */
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 报警类型
    /// </summary>
    public enum AlarmEnum
    {
        None = 0,
        /// <summary>
        /// The values are implicit and follow None, so TimeOut is 1 and LowLevel is 9.
        /// </summary>
        TimeOut,
        MeasuringSurplus,
        MotorOverload,
        Abnormal,
        OtherAlarm,
        StableTimeOut,
        ScaleWeightChecking,
        NoMeasurement,
        LowLevel
    }

    /// <summary>
    /// 下一次计量旗标(写入PLC的值)
    /// </summary>
    public enum NextMeasuringEnum
    {
        /// <summary>
        /// These numbers are written to the PLC as they stand, so changing one changes what the PLC
        /// receives.
        /// </summary>
        MeasuringDefault = 0,
        SameFormulaIntoBarrel = 1,
        SameFormulaNotIntoBarrel = 2,
        DifferentFormulaIntoBarrel = 3,
        IntoTheEmptyBarrels = 4,
        MeasurementEnd = 5
    }

    /// <summary>
    /// 是否入桶
    /// </summary>
    public enum NextInBarrelEnum
    {
        IntoBarrel = 0,
        NotIntoBarrel = 1,
        MeasurementEnd = 2
    }

    /// <summary>
    /// 系统参数类型(即参数组的ClientHandle)
    /// </summary>
    public enum SystemSettingTypeEnum
    {
        /// <summary>
        /// Each number must equal the ClientHandle of a parameter group, so renumbering breaks that
        /// lookup.
        /// </summary>
        defualt = 0,
        VibrationOpen = 1,
        VibrationClose = 2,
        MeasuringTimeout = 3,
        OtherSystemParameter = 4,
        MachineType = 5,
        BucketType = 6,
        EmptyMachine = 7
    }

    /// <summary>
    /// 手动信号(即点位的MonitoringItems/ClientHandle)
    /// </summary>
    public enum ManualMeasuringSignal
    {
        /// <summary>
        /// Scale code casts these to int and matches them against a device's ClientHandle. For
        /// example, MachineUpAndDown finds the devices with handle 3.
        /// </summary>
        StartTheManualMeasurement = 1,
        ManualStopWeighing = 2,
        MachineUpAndDown = 3,
        ManualMobileChainConveyor = 4,
        ScaleCheckStart = 5,
        ScaleCalibrationStart = 6,
        DownloadManualFormulaSignal = 7,
        ManualWeigingBlockCylinder = 8
    }

    /// <summary>
    /// 日志分类(描述即日志目录名)
    /// </summary>
    public enum LogTypeEnum
    {
        /// <summary>
        /// This description, joined with a scale's LogTypeName, forms the log name, so editing it
        /// sends new entries to a different log.
        /// </summary>
        [Description("条码")]
        Barcode,
        [Description("数据上传")]
        DataUpload,
        [Description("计量旗标")]
        FlagOfMeasurement,
        [Description("配方下载")]
        FormulaDownload,
        [Description("手动计量")]
        ManualMeasuring,
        [Description("下一次计量旗标")]
        NextMeasurementFlag,
        [Description("标签打印")]
        LabelPrint,
        [Description("按钮动作")]
        ButtonAction,
        [Description("其他")]
        Other
    }

    /// <summary>
    /// 实时旗标分类
    /// </summary>
    public enum RealTimeFlagEnum
    {
        Alarm,
        Control,
        MeasuringSignals,
        PCConnection,
        PLCConnection
    }

    /// <summary>
    /// 实时数值分类
    /// </summary>
    public enum DicDoubleFlagEnum
    {
        DataUpload,
        ScaleRealValue,
        Speed,
        TankMeasuring
    }

    /// <summary>
    /// 实时流量分类
    /// </summary>
    public enum RealTimeFlowEnum
    {
        ScaleValue,
        Speed,
        Measuring
    }

    /// <summary>
    /// 称量桶号
    /// </summary>
    public enum BucketNoEnum
    {
        /// <summary>
        /// Numbering starts at 1, so Bucket24 is 24 and each value equals its bucket number.
        /// </summary>
        Bucket1 = 1, Bucket2, Bucket3, Bucket4, Bucket5, Bucket6, Bucket7, Bucket8, Bucket9, Bucket10, Bucket11, Bucket12,
        Bucket13, Bucket14, Bucket15, Bucket16, Bucket17, Bucket18, Bucket19, Bucket20, Bucket21, Bucket22, Bucket23, Bucket24
    }

    /// <summary>
    /// 工单计量状态
    /// </summary>
    public enum WorkOrderMeasuring
    {
        IDEL,
        WaitDownLoadFormula
    }

    /// <summary>
    /// 原料计量状态
    /// </summary>
    public enum MaterialMeteringStateEnum
    {
        /// <summary>
        /// With no explicit values, Normal is 0, which is also the value of an unset field of this
        /// type.
        /// </summary>
        Normal,
        Ordered,
        Metering,
        NotMeasured
    }
}
