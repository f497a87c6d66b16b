/*
 * Holds the declared state of a partial VanScale class: a driver sub-server, a device channel and
 * its state group, handshake objects, Dountdown instances paired with sub-groups, and the events
 * the class exposes. No logic appears here; it only shows which fields each feature area uses.
 * Most fields are private and start null until assigned; the boolean flags start false.
 */
#region 引用...

using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.CustomModel;
using System.Collections;
using System.Collections.Generic;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
#endregion

namespace CustomScale.Business.CustomScale
{
    public partial class VanScale
    {
        #region 设备定义....

        /// <summary>
        /// A non-generic ArrayList, so entries are stored as object and must be cast when read.
        /// </summary>
        private ArrayList arrLog;        
        /// <summary>
        /// 子设备定义
        /// </summary>
        private ISubServer ISubServer;
        /// <summary>
        /// The channel is typed on Group&lt;Item&gt;, the same type as GroupState, while the
        /// feature groups below are held only through the ISubGroup interface.
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;
        private Group<Item> GroupState;
        private ISubGroup ISubGroupState;

        /// <summary>
        /// Reset and run use the IPCRequestHandshake type, while formula, empty-bucket check and
        /// data upload use the separate IPLCRepuestHandshake type.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeSystemReset;
        /// <summary>
        /// Reset, formula, bucket weighing, next measuring flag and manual measuring signal each
        /// pair a Dountdown with an ISubGroup of the same name.
        /// </summary>
        private Dountdown DountdownPCControlReset;
        private ISubGroup ISubGroupPCControlReset;

        private ISubGroup ISubGroupPause;
        private ISubGroup ISubGroupAuto_Manual;

        /// <summary>
        /// Public, unlike most fields here, so code outside the class can reach this handshake
        /// directly.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeFormula;
        private Dountdown DountdownFormula;
        private ISubGroup ISubGroupFormula;

        /// <summary>
        /// The empty-bucket check has a handshake and a Dountdown but no matching ISubGroup field.
        /// </summary>
        private IPLCRepuestHandshake IPLCRepuestHandshakeEmptyBucketCheckScale;
        private Dountdown DountdownEmptyBucketCheckScale;

        #region   自动称重有关

        /// <summary>
        /// Public like the formula handshake, so callers outside the class can reach it.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload;
        private Dountdown DountdownBucketWeighing;
        private ISubGroup ISubGroupBucketWeighing;
        private ISubGroup ISubGroupScaleRealValue;

        private Dountdown DountdownNextMeasuringFlag;
        private ISubGroup ISubGroupNextMeasuringFlag;

        #endregion


        #region 点击称重有关
        /// <summary>
        /// An array of sub-groups whose length is not set by this declaration; it stays null until
        /// assigned.
        /// </summary>
        private ISubGroup[] ISubGroupConduitWeighing;//主体点测
        #endregion

        private IPCRequestHandshake IPCRequestHandshakeSystemRun;

        private ISubGroup ISubGroupControlPoint;

        private ISubGroup ISubGroupMeasuringFlag;
        private ISubGroup ISubGroupVibrationOpen;
        private ISubGroup ISubGroupVibrationClose;

        private ISubGroup ISubGroupMeasuringTimeout;
        private ISubGroup ISubGroupOtherSystemParameter;
        private ISubGroup ISubGroupMachineType;
        private ISubGroup ISubGroupBlankingWay;
        private ISubGroup ISubGroupEmptyMachine;

        private ISubGroup ISubGroupAlarm;

        private Dountdown DountdownManualMeasuringSignal;
        private ISubGroup ISubGroupManualMeasuringSignal;

        private ISubGroup ISubGroupBarcodeCodeScanning;
        private ISubGroup ISubGroupPCAlarm;

        #endregion

        #region 定义回调函数

        //测试密炼机配方
        public event DeviceActionEventArgs FormulaReceiveONComplete;
        //测试密炼机配方
        public event DeviceActionEventArgs FormulaAutoWriteComplete;
        //测试密炼机配方
        public event DeviceActionEventArgs FormulaManualWriteComplete;
        //测试密炼机配方
        public event DeviceActionEventArgs FormulaReceiveOFFComplete;
        //配方读取
        public event DeviceActionEventArgs FormulaRequestComplete;

        //手动处理信号下发完成
        public event DeviceActionEventArgs DataUpLoadReceiveONComplete;
        //配方下发
        public event DataUpLoadEventArgs DataUpLoadBucketComplete;
        //手动处理信号取消下发完成
        public event DeviceActionEventArgs DataUpLoadReceiveOFFComplete;
        //手动上传数据请求
        public event DeviceActionEventArgs DataUpLoadRequestComplete;
        //上传测量称数据
        public event DataUpLoadEventArgs DataUpLoadMeasureBucketComplete;

        /// <summary>
        /// 系统运行回调
        /// </summary>
        public event DeviceActionEventArgs SystemRunComplete;
        /// <summary>
        /// 系统重启回调
        /// </summary>
        public event DeviceActionEventArgs SystemRestartComplete;
        /// <summary>
        /// 系统初始化RESET回调
        /// </summary>
        public event DeviceActionEventArgs SystemResetComplete;
        /// <summary>
        /// 下一目标称量值回调
        /// </summary>
        public event DeviceActionEventArgs NextMeasurementFlagComplete;

        /// <summary>
        /// 实时过程数据
        /// </summary>
        public event RealTimeValueEventArgs RealTimeValue;

        /// <summary>
        ///PLC请求上传实时值，下发中间料斗数据
        /// </summary>
        public event DataUpLoadEventArgs ScaleRealTimeValue;

        /// <summary>
        /// Unlike the events above, this event and those down to DisConnectionEventArgs carry no
        /// comment.
        /// </summary>
        public event DeviceActionEventArgs PCAlarmComplete;

        /// <summary>
        /// Uses its own ManualMeasuringSignalWriteCompleteEventArgs delegate rather than
        /// DeviceActionEventArgs.
        /// </summary>
        public event ManualMeasuringSignalWriteCompleteEventArgs
            ManualMeasuringSignalWriteComplete;

        public event SaveParameterActionEventArgs SaveParameterComplete;
       

        public event GetDoubleValueEventArgs GetDoubleParameterComplete;

        public event GetBoolenValueEventArgs  GetBoolenParameterComplete;

        /// <summary>
        /// Despite the EventArgs suffix, these two names are events of the DeviceActionEventArgs
        /// delegate type, not argument classes.
        /// </summary>
        public event DeviceActionEventArgs StopCompleteEventArgs;
        public event DeviceActionEventArgs StartCompleteEventArgs;

        /// <summary>
        /// 掉线回调
        /// </summary>
        public event ConnectionEventArgs DisConnectionEventArgs;
        #endregion

        /// <summary>
        /// Protected, so derived classes can read the settings as well.
        /// </summary>
        protected SystemSetting systemSetting;
        #region   私有变量

        //配方是否已下发
        private bool isFormulaWrite = false;

        /// <summary>
        /// Holds FormulaDetailModel entries; null until assigned, so reading it first needs a null
        /// check.
        /// </summary>
        private List<FormulaDetailModel> listBucketFormulas;

        //是否料斗称量已读取
        private bool isBucketWeighingRead = false;
        //PC控制复位指令
        private bool isPCControlReset = false;
        //暂停标识
        private bool isPause;
        //自动称量标识
        private bool isAuto_Manual;

        //报警信号读取
        private bool isPCAlarm = false;
        //目标下一称量值
        private bool isNextMeasuringFlag = false;

        //手动称量信号
        private bool isManualMeasuringSignal = false;

        //扫码称量信号
        private bool isBarcodeCodeScanning = false;

        #endregion
    }
}
