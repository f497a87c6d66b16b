/*
 * Holds the state of the partial class Scale: an OPC server reference, device Groups,
 * FatekProtocol command fields, handshake objects, Dountdown countdowns, System.Timers.Timer
 * instances and a BackgroundWorker, sorted into regions by task such as formula download,
 * real-time display, bucket upload, calibration and barcode scanning. Each public event has custom
 * accessors that pass subscriptions on to a matching private delegate field. The delegate types
 * declared at the end set those event signatures. The timers, lists, arrays and delegates start
 * out null and must be assigned before use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using DeviceService.Device;
using ElmeRen.MicroScale.Business.Common;
using DeviceService.Handshake;
using DeviceService;
using System.ComponentModel;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using System.Windows.Forms;
using DeviceServiceEx;
using System.Threading;
using ElmeRen.MicroScale.Business.CustomModel;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
   internal partial class Scale
    {
        #region OPC客户端连接

        /// <summary>
        /// OPC server reference for the client connection. It has no initializer, so it stays null
        /// until assigned.
        /// </summary>
        private IOPCServer IOPCServer;

        //成套地仓连接
        private DeviceServiceEx.Device.Channel<DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>> IDeviceChannel;
        #endregion
        /// <summary>
        /// Adding a handler combines it into eConnectionRealTime and removing takes it out again.
        /// Once the last handler is removed the field goes back to null, so any raise has to test
        /// for null first. Handlers receive a RealTimeFlagEnum flag with a Dictionary&lt;int,
        /// bool&gt;.
        /// </summary>
        public event RealTimeValueEventArgs EConnectionRealTime { add { eConnectionRealTime += value; } remove { eConnectionRealTime -= value; } }

        /// <summary>
        /// Same forwarding pattern onto eMeasuringSignalsRealTime, with the bool-map signature of
        /// RealTimeValueEventArgs.
        /// </summary>
        public event RealTimeValueEventArgs EMeasuringSignalsRealTime { add { eMeasuringSignalsRealTime += value; } remove { eMeasuringSignalsRealTime -= value; } }


        /// <summary>
        /// Forwards to eAlarmRealTime. Several events share RealTimeValueEventArgs, so the
        /// RealTimeFlag argument is what tells a handler which bool map it received.
        /// </summary>
        public event RealTimeValueEventArgs EAlarmRealTime { add { eAlarmRealTime += value; } remove { eAlarmRealTime -= value; } }

        /// <summary>
        /// Forwards to eTankMeasuringComplete. Handlers get a DicDoubleFlagEnum flag plus a map
        /// from int keys to double values.
        /// </summary>
        public event DicDoubleEventArgs ETankMeasuringComplete { add { eTankMeasuringComplete += value; } remove { eTankMeasuringComplete -= value; } }

        /// <summary>
        /// Forwards to eTankInchComplete. Unlike the DicDouble events, the first argument is a
        /// plain int bucket number rather than a flag.
        /// </summary>
        public event DicBucketDoubleEventArgs ETankInchComplete { add { eTankInchComplete += value; } remove { eTankInchComplete -= value; } }

        /// <summary>
        /// Forwards to eScaleRealValue, using the same flag-plus-double-map signature as
        /// ETankMeasuringComplete.
        /// </summary>
        public event DicDoubleEventArgs EScaleRealValue { add { eScaleRealValue += value; } remove { eScaleRealValue -= value; } }

        /// <summary>
        /// Forwards to eSpeedRealValue, also with the DicDoubleEventArgs signature.
        /// </summary>
        public event DicDoubleEventArgs ESpeedRealValue { add { eSpeedRealValue += value; } remove { eSpeedRealValue -= value; } }

        /// <summary>
        /// Forwards to eControlRealValue and carries a bool map, not doubles.
        /// </summary>
        public event RealTimeValueEventArgs EControlRealValue { add { eControlRealValue += value; } remove { eControlRealValue -= value; } }

        /// <summary>
        /// Forwards to eSystemRunCompete. It takes no arguments, so handlers learn only that the
        /// event fired.
        /// </summary>
        public event DeviceActionEventArgs ESystemRunCompete { add { eSystemRunCompete += value; } remove { eSystemRunCompete -= value; } }

        SystemSetting systemSetting;

        /// <summary>
        /// The type has the same name as the imported DeviceService namespace, so it is written
        /// with its full path.
        /// </summary>
        DeviceService.Device.DeviceService deviceService;
        #region 配料总控

        #region 组云群组

        Group InteractionGroup;

        Group RealTimeGroup;

        /// <summary>
        /// Paired with H_SystemRun, which is a PCRequestHandshake. That type differs from the
        /// PLCRepuestHandshake used by formula download, data upload, check and calibration.
        /// </summary>
        Group SystemRunGroup;

        #region 动作使能

        /// <summary>
        /// 设备开关机握手协议
        /// </summary>
        PCRequestHandshake H_SystemRun;
      #endregion


        #region 配方下传组

        /// <summary>
        /// Paired with DownLoadFormulaReceiveGroup and the H_DownLoadFormula handshake in the
        /// formula download region.
        /// </summary>
        Group FormulaGroupModel;

        Group DownLoadFormulaReceiveGroup;


        /// <summary>
        /// 配方下载握手协议
        /// </summary>
        public PLCRepuestHandshake H_DownLoadFormula;

        /// <summary>
        /// Each downloaded value kind has its own FatekProtocol field, from FpDownLoadSetValue
        /// through FpDownLoadFlag.
        /// </summary>
        FatekProtocol FpDownLoadSetValue;

            FatekProtocol FpDownLoadSpeed2;

                FatekProtocol FpDownLoadSpeed3;

                FatekProtocol FpDownLoadInch;

                FatekProtocol FpDownLoadDrop;

            FatekProtocol FpDownLoadOverproof;

            FatekProtocol FpDownLoadInchOn;

            FatekProtocol FpDownLoadInchOff;

            FatekProtocol FpDownLoadBucketNO;

            FatekProtocol FpDownLoadFlag;

        /// <summary>
        /// 配方下载倒计时
        /// </summary>
        Dountdown DountdownFormula;

        /// <summary>
        /// Reference-type field with no initializer, so it is null until a list is created.
        /// </summary>
        List<FormulaSetCompleteModel> listSetFormula;
#endregion


        #region 行集完成

        /// <summary>
        /// Countdown for bucket weighing, kept apart from DountdownFormula so each can run on its
        /// own.
        /// </summary>
        Dountdown DountdownBucketWeighing;
        Group DataUpLoadGroup;

        Group DataUpLoadBucketGroup;

        Group DataUpLoadReceiveGroup;

        /// <summary>
        /// 行数据验证握手协议
        /// </summary>
        public PLCRepuestHandshake H_DataUpLoad;

        /// <summary>
        /// Protocol for the data-upload region, alongside the H_DataUpLoad handshake and its
        /// receive group.
        /// </summary>
        FatekProtocol FpDataUpLoad;

        //上行数据行集完成标志
        Device NextMeasurementFlagDevice;

        /// <summary>
        /// 个体计量完成标志位
        /// </summary>
        FatekProtocol FpNextMeasurementFlag;

        /// <summary>
        /// 个体计量完成标志倒计时
        /// </summary>
        Dountdown DountdownNextMeasuringFlag;
        #endregion

        #region 实时值显示

        /// <summary>
        /// 称重值
        /// </summary>
        public Group gScaleValue;

        /// <summary>
        /// Each real-time value kind has its own FatekProtocol, FpRealTimeScaleValue through
        /// FpRealTimeHandshake.
        /// </summary>
        FatekProtocol FpRealTimeScaleValue;
        /// <summary>
        /// 配料状态
        /// </summary>
        FatekProtocol FpRealTimeMeasurement;
        /// <summary>
        /// 运行速度
        /// </summary>
        public Group gMeasurement;

        /// <summary>
        /// Public, like gScaleValue, gMeasurement, gAlarm and gHandshake, so code outside the class
        /// can reach these groups directly.
        /// </summary>
        public Group gSpeed;

        FatekProtocol FpRealTimeSpeed;

        /// <summary>
        /// 报警信息
        /// </summary>
        public Group gAlarm;

        FatekProtocol FpRealTimeAlarm;

        /// <summary>
        /// 动作握手
        /// </summary>
        public Group gHandshake;

        

        FatekProtocol FpRealTimeHandshake;
        /// <summary>
        /// The Alarm and Handshake reads as InitLoadOPCAlarm/InitLoadOPCControlPoint set them up;
        /// bRunTime_DoWork repeats them in each RunRealTimeValue cycle
        /// </summary>
        System.Action ReadOPCAlarm, ReadOPCControlPoint;
        /// <summary>
        /// Reader object used by the real-time read cycle that bRunTime drives.
        /// </summary>
        MoreDeviceRead RealTimeReadValue;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. Handlers that touch Windows
        /// Forms controls must marshal back to the UI thread.
        /// </summary>
        System.Timers.Timer DountdownRealTimeReadValueTimeOut;

        System.Timers.Timer DountdownRealTimeReadValue;

        /// <summary>
        /// Kept separate from DountdownRealTimeRunScaleValueTimeOut, so the run and its timeout are
        /// started and stopped on their own.
        /// </summary>
        System.Timers.Timer DountdownRealTimeRunScaleValue;

        /// <summary>
        /// DoWork runs off the UI thread. ProgressChanged and RunWorkerCompleted are posted through
        /// the synchronization context captured when RunWorkerAsync is called.
        /// </summary>
        BackgroundWorker bRunTime;

        System.Timers.Timer DountdownRealTimeRunScaleValueTimeOut;
        #endregion

        #region 实跑数据上传

        /// <summary>
        /// 1#皮带称上传添加
        /// </summary>
        public Group RunRealTimeGroup;

        /// <summary>
        /// Protocol paired with RunRealTimeGroup for uploading run data.
        /// </summary>
        FatekProtocol FpRunRealTime;
        
        #endregion

        #region 秤斗数据上传group

        /// <summary>
        /// Array of DeviceServiceEx groups for bucket upload. It is null until allocated, and
        /// Length fixes how many groups it can hold.
        /// </summary>
        DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>[] OPCGroupConduitWeighing;

        /// <summary>
        /// IOPCGroup references for the same bucket-upload region.
        /// </summary>
        IOPCGroup[] IOPCGroupConduitWeighing;

        /// <summary>
        /// 秤斗数据上传
        /// </summary>
        FatekProtocol[] FpDataUpLoadBucket;
    

        #endregion
      #region  残斗数据上传group
        /// <summary>
        /// Array of protocols for the leftover-bucket upload region, used with DataInchGroup and
        /// DataInchPEGroup.
        /// </summary>
        FatekProtocol[] FpDataInchData;
        Group DataInchGroup;

        Group DataInchPEGroup;


        /// <summary>
        /// DeviceServiceEx groups for the same leftover-bucket data, alongside IOPCGroupInchData.
        /// </summary>
        DeviceServiceEx.Device.Group<DeviceServiceEx.Device.Item>[] OPCGroupInchData;

        IOPCGroup[] IOPCGroupInchData;

        #endregion

     

        #region 通讯状态检测

        /// <summary>
        /// 通讯检测
        /// </summary>
        FatekProtocol FpConnectionStatus;

        /// <summary>
        /// Countdown for the communication-status check that goes with FpConnectionStatus.
        /// </summary>
        Dountdown DountdownConnectionStatus;


        /// <summary>
        /// 程控系统收料复位
        /// </summary>
        Dountdown DountdownPCControlReset;
        #endregion

        #region 系统复位

        /// <summary>
        /// Group and protocol pair for system reset.
        /// </summary>
        Group SystemResetGroup;

        FatekProtocol FpSystemReset;
        #endregion

        #region 故障后重启

        /// <summary>
        /// Restart after fault uses a PCRequestHandshake, the same type as H_SystemRun.
        /// </summary>
        Group SystemRestartGroup;

        /// <summary>
        /// 故障后重启
        /// </summary>
        PCRequestHandshake H_SystemRestart;

        #endregion

        #region 暂停计量

        /// <summary>
        /// Pause is driven through a Device plus FpPause, not through a Group.
        /// </summary>
        Device PauseDevice;

        /// <summary>
        /// 动作时电脑执行
        /// </summary>
        FatekProtocol FpPause;

        #endregion

        #region  手动自动转换

        /// <summary>
        /// 手自动备案
        /// </summary>
        FatekProtocol FpAutoManual;

        /// <summary>
        /// Auto/manual switching is likewise a Device paired with FpAutoManual.
        /// </summary>
        Device AutoManualDevice;

        #endregion

        #region 震动打开
        // <summary>
        /// 震动打开
        /// </summary>
        FatekProtocol FpVibrationOpen;

        /// <summary>
        /// 震动打开group
        /// </summary>
        Group VibrationOpenGroup;

        #endregion

        #region 震动关闭

        // <summary>
        /// 震动关闭
        /// </summary>
        FatekProtocol FpVibrationClose;

        /// <summary>
        /// 震动关闭group
        /// </summary>
        Group VibrationCloseGroup;
        #endregion

        #region 配料超时

        // <summary>
        /// 配料超时
        /// </summary>
        FatekProtocol FpMeasuringTimeout;

        /// <summary>
        /// 配料超时group
        /// </summary>
        Group MeasuringTimeoutGroup;
        #endregion

        #region 其他系统参数

        // <summary>
        /// 其他系统参数
        /// </summary>
        FatekProtocol FpOtherSystemParameter;

        /// <summary>
        /// 其他系统参数group
        /// </summary>
        Group OtherSystemParameterGroup;
        #endregion


        #region 黑白料方式

        /// <summary>
        /// Blanking-way settings combine a protocol, a group and DountdownBlankingWay.
        /// </summary>
        FatekProtocol FpBlankingWay;

        Group BlankingWayGroup;

        /// <summary>
        /// 黑白料方式倒计时
        /// </summary>
        Dountdown DountdownBlankingWay;

        #endregion

        #region 配料机类型

        /// <summary>
        /// 配料机类型协议
        /// </summary>
        FatekProtocol FpMachineType;
        /// <summary>
        /// Group for FpMachineType.
        /// </summary>
        Group MachineTypeGroup;
        #endregion

        #region 空斗配料

        /// <summary>
        /// 空斗配料协议
        /// </summary>
        FatekProtocol FpEmptyMachine;
        /// <summary>
        /// Group for FpEmptyMachine.
        /// </summary>
        Group EmptyMachineGroup;
        #endregion

        #region 配料报警信号结束

        /// <summary>
        /// Device that FpPCAlarm is sent through.
        /// </summary>
        Device PCAlarmDevice;

        /// <summary>
        /// 配料报警信号结束
        /// </summary>
        FatekProtocol FpPCAlarm;
        #endregion

        #region 条码扫描
        
        /// <summary>
        /// 条码扫描添加协议
        /// </summary>
        Group BarcodeCodeScanningGroup;

        /// <summary>
        /// Scanning uses four protocols: scan, bucket number, reset bucket and reset flag.
        /// </summary>
        FatekProtocol FpBarcodeCodeScanning;

        /// <summary>
        /// 扫描斗号
        /// </summary>
        FatekProtocol FpBarcodeCodeBucketNo;

        FatekProtocol FpScanResetBucket;

        FatekProtocol FpScanResetFlag;

        /// <summary>
        /// Three independent timers, so the scan-OK, bucket-number and timeout phases can each be
        /// started and stopped on their own.
        /// </summary>
        System.Timers.Timer ScanBarcodeOKTimer;

        System.Timers.Timer BucketNOTimer;

        System.Timers.Timer ScanTimeOutTimer;

        #endregion

        #region 手动配料信号发送
        
        /// <summary>
        /// 手动配料信号发送、手动标定信号发送
        /// </summary>
        Group ManualMeasuringSignalGroup;

        /// <summary>
        /// One device carries both FpManualMeasuringSignalOn and FpManualMeasuringSignalOff.
        /// </summary>
        Device ManualMeasuringSignalDevice;

        FatekProtocol FpManualMeasuringSignalOn;

        FatekProtocol FpManualMeasuringSignalOff;


        #endregion

        #region 手动配料
        /// <summary>
        /// 手动配料添加协议
        /// </summary>
        Group ManualMeasuringGroup;

        /// <summary>
        /// ManualMeasuringGroup holds both this protocol and FpManualCalibration.
        /// </summary>
        FatekProtocol FpManualMeasuring;

        /// <summary>
        /// 手动标定
        /// </summary>
        FatekProtocol FpManualCalibration;
        #endregion

        #region 校校验

        /// <summary>
        /// 电脑校验
        /// </summary>
        Group CheckScaleReceiveGroup;

        /// <summary>
        /// 校验握手协议
        /// </summary>
        public PLCRepuestHandshake H_CheckScale;

        /// <summary>
        /// 用以启动校验重量
        /// </summary>
        Group CheckScaleWeightGroup;

        /// <summary>
        /// Sent through CheckScaleWeightGroup, while check results come back through
        /// CheckScaleReceiveGroup and H_CheckScale.
        /// </summary>
        FatekProtocol FpCheckScaleWeight;

        /// <summary>
        /// 下发数据倒计时
        /// </summary>
        Dountdown DountdownCheckScale;

        /// <summary>
        /// 下发数据倒计时
        /// </summary>
        Dountdown DountdownCheckScaleNo;
        #endregion


        #region 标定

        /// <summary>
        /// 电脑标定
        /// </summary>
        Group CalibrationScaleReceiveGroup;

        /// <summary>
        /// 标定握手协议
        /// </summary>
        public PLCRepuestHandshake H_CalibrationScale;
        /// <summary>
        /// 下发数据倒计时
        /// </summary>
        Dountdown DountdownCalibrationScale;
        /// <summary>
        /// 下发数据倒计时
        /// </summary>
        Dountdown DountdownCalibrationScaleNo;

        /// <summary>
        /// 用以启动标定重量
        /// </summary>
        Group CalibrationWeightGroup;

        /// <summary>
        /// Calibration mirrors the check region: a receive group, a handshake, two countdowns and
        /// this weight protocol.
        /// </summary>
        FatekProtocol FpCalibrationWeight;

        #endregion
      




        /// <summary>
        /// Protected, so derived classes can use it too. It is a non-generic ArrayList, so every
        /// element comes back as object and needs a cast.
        /// </summary>
        protected ArrayList arrLog;

      
        #region 委托申明
        /// <summary>
        /// Signature for the bool-map events: a RealTimeFlagEnum selector plus values keyed by int.
        /// </summary>
        public delegate void RealTimeValueEventArgs(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue);




        /// <summary>
        /// Signature for the double-map events, selected by DicDoubleFlagEnum.
        /// </summary>
        public delegate void DicDoubleEventArgs(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue);

        /// <summary>
        /// Takes the bucket number directly, with no flag.
        /// </summary>
        public delegate void DicBucketDoubleEventArgs(int bucket, Dictionary<int, double> dicValue);
        public delegate void DeviceActionEventArgs();

        public delegate void DeviceActionIntEventArgs(DeviceActionIntEventArgs e);

        public delegate void DeviceActionParamEventArgs(int Flag);


        /// <summary>
        /// Passes a scale number and a weight as double.
        /// </summary>
        public delegate void CheckScaleEventArgs(int ScaleNo, double Weight);

        /// <summary>
        /// Takes a bool WB and an int array ClientHandle. The array reference may be null.
        /// </summary>
        public delegate void ManualSignalEventArgs(bool WB, int[] ClientHandle);

      
        #endregion




      
       
      
      
      
       
        #endregion
        #endregion
    }
}
