/*
 * Declares the enums and integer constants shared by the scale logic: run states, parameter
 * groups, log types, PLC flag values, signal handles, alarm codes and communication types. Several
 * of them carry meaning in their numeric values or Description texts. Reordering or renumbering
 * members changes what is written to the PLC, stored in the database or used as a log file name.
 */
using System.ComponentModel;

namespace CustomScale.Business.Common.SystemManage.SystemEnum
{
    /// <summary>
    /// 运行状态(运行按钮的状态机)
    /// </summary>
    public enum RunningState
    {
        /// <summary>
        /// Values are implicit, from IDLE = 0 to DEMARCATE = 10, so inserting a member shifts every
        /// value after it.
        /// </summary>
        IDLE,
        Ready,
        RUNNING,
        Pause,
        MANUAL,
        Error,
        //以下由主程序的单机/双机画面使用
        Normal,
        Disconnect,
        AUTO,
        CALUPDATE,
        DEMARCATE
    }

    /// <summary>
    /// 系统参数类型(参数组)
    /// </summary>
    public enum SystemSettingTypeEnum
    {
        /// <summary>
        /// The first member is value 0.
        /// </summary>
        defualt,
        MachineType,
        BucketType,
        EmptyMachine,
        VibrationOpen,
        VibrationClose,
        MeasuringTimeout,
        OtherSystemParameter
    }

    /// <summary>
    /// 日志类型,描述为日志文件名
    /// </summary>
    public enum LogTypeEnum
    {
        [Description("配方下载")]
        FormulaDownload,
        [Description("数据上传")]
        DataUpload,
        [Description("手动计量")]
        ManualMeasuring,
        [Description("计量旗标")]
        FlagOfMeasurement,
        [Description("下一次计量旗标")]
        NextMeasurementFlag
    }

    /// <summary>
    /// 下一次计量旗标,其值写入PLC
    /// </summary>
    public enum NextMeasuringEnum
    {
        /// <summary>
        /// Fixed values 0 to 5, written as they are to the PLC.
        /// </summary>
        [Description("默认")]
        MeasuringDefault = 0,
        [Description("同配方入桶")]
        SameFormulaIntoBarrel = 1,
        [Description("同配方不入桶")]
        SameFormulaNotIntoBarrel = 2,
        [Description("不同配方入桶")]
        DifferentFormulaIntoBarrel = 3,
        [Description("进空桶")]
        IntoTheEmptyBarrels = 4,
        [Description("计量结束")]
        MeasurementEnd = 5,
        //OPC 线路的三个下一次计量旗标点(SYS_FLAG_FRG/EWTC/BATC), NONE 为三点一起写
        NONE,
        /// <summary>
        /// Continuing after MeasurementEnd = 5, NONE is 6, FRG 7, EWTC 8 and BATC 9, so they never
        /// equal one of the PLC flag values.
        /// </summary>
        FRG,
        EWTC,
        BATC
    }

    /// <summary>
    /// 手动计量信号,其值为信号点的ClientHandle
    /// </summary>
    public enum ManualMeasuringSignal
    {
        /// <summary>
        /// Each number identifies a signal point, so changing a value points the member at a
        /// different signal.
        /// </summary>
        DownloadManualFormulaSignal = 1,
        ManualStopWeighing = 2,
        ManualMobileChainConveyor = 3,
        MachineUpAndDown = 4,
        StartTheManualMeasurement = 5,
        ScaleCheckStart = 6
    }

    /// <summary>
    /// 工单计量状态
    /// </summary>
    public enum WorkOrderMeasuring
    {
        /// <summary>
        /// IDEL is 0, the starting state.
        /// </summary>
        IDEL,
        Measuring,
        WaitDownLoadFormula
    }

    /// <summary>
    /// 机台参数变化
    /// </summary>
    public enum MachineParametersChangeEnum
    {
        Pause,
        Manual
    }

    /// <summary>
    /// 机器报警种类,其值为报警语言代码"AG1xx"的后两位
    /// </summary>
    public enum MachineAlarmEnum
    {
        /// <summary>
        /// Values run from FailureBarrel = 1 to StackingTimeout = 15 in declaration order, so
        /// inserting a member changes every later code.
        /// </summary>
        FailureBarrel = 1,
        EmergencyStop,
        AbnormalLifting,
        PLC_Communication_PLC,
        MotorOverload,
        BarrelInsufficient,
        BarrelDischarge,
        DeliveryLocation,
        ManualIllegal,
        ConveyorOverload,
        RollerConveyorOverload,
        AbnormalRollerConveyorOverload,
        TotalWeightOverproof,
        TroubleshootingPushRodCylinder,
        StackingTimeout
    }

    /// <summary>
    /// 报警类型,其值作为报警代码存入数据库
    /// </summary>
    public enum AlarmEnum
    {
        /// <summary>
        /// None is 0, then TimeOut 1 up to MachineFaultSignal 10.
        /// </summary>
        None = 0,
        TimeOut,
        MotorOverload,
        StableTimeOut,
        OtherAlarm,
        MeasuringSurplus,
        ScaleWeightChecking,
        Abnormal,
        NoMeasurement,
        TopFeedingBucketAlarm,
        MachineFaultSignal,
        /// <summary>
        /// ScaleAlarmOne is 11 and ScaleAlarmTen is 20, so scale n is stored as 10 + n.
        /// </summary>
        ScaleAlarmOne, ScaleAlarmTwo, ScaleAlarmThree, ScaleAlarmFour, ScaleAlarmFive,
        ScaleAlarmSix, ScaleAlarmSeven, ScaleAlarmEight, ScaleAlarmNine, ScaleAlarmTen,
        /// <summary>
        /// MachineAlarmSignalOne is 21 up to MachineAlarmSignalFifty at 70, so signal n is 20 + n;
        /// stored codes depend on this order.
        /// </summary>
        MachineAlarmSignalOne, MachineAlarmSignalTwo, MachineAlarmSignalThree, MachineAlarmSignalFour, MachineAlarmSignalFive,
        MachineAlarmSignalSix, MachineAlarmSignalSeven, MachineAlarmSignalEight, MachineAlarmSignalNine, MachineAlarmSignalTen,
        MachineAlarmSignalEleven, MachineAlarmSignalTwelve, MachineAlarmSignalThirteen, MachineAlarmSignalFourteen, MachineAlarmSignalFifteen,
        MachineAlarmSignalSixteen, MachineAlarmSignalSeventeen, MachineAlarmSignalEighteen, MachineAlarmSignalNineteen, MachineAlarmSignalTwenty,
        MachineAlarmSignalTwentyOne, MachineAlarmSignalTwentyTwo, MachineAlarmSignalTwentyThree, MachineAlarmSignalTwentyFour, MachineAlarmSignalTwentyFive,
        MachineAlarmSignalTwentySix, MachineAlarmSignalTwentySeven, MachineAlarmSignalTwentyEight, MachineAlarmSignalTwentyNine, MachineAlarmSignalThirty,
        MachineAlarmSignalThirtyOne, MachineAlarmSignalThirtyTwo, MachineAlarmSignalThirtyThree, MachineAlarmSignalThirtyFour, MachineAlarmSignalThirtyFive,
        MachineAlarmSignalThirtySix, MachineAlarmSignalThirtySeven, MachineAlarmSignalThirtyEight, MachineAlarmSignalThirtyNine, MachineAlarmSignalForty,
        MachineAlarmSignalFortyOne, MachineAlarmSignalFortyTwo, MachineAlarmSignalFortyThree, MachineAlarmSignalFortyFour, MachineAlarmSignalFortyFive,
        MachineAlarmSignalFortySix, MachineAlarmSignalFortySeven, MachineAlarmSignalFortyEight, MachineAlarmSignalFortyNine, MachineAlarmSignalFifty
    }

    /// <summary>
    /// 通讯方式 SystemSetting.CommType(int)的值: 0 永宏 PLC(VELRINIXScale), 1 OPC(OPCScale), 2 子系统(VanScale)
    /// </summary>
    public static class CommTypeEnum
    {
        /// <summary>
        /// Plain int constants, so they compare directly with the integer CommType setting without
        /// casts.
        /// </summary>
        public const int YHComm = 0;
        public const int OPCComm = 1;
        public const int SubComm = 2;
    }
}
