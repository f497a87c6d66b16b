/*
 * Declares the shared state of the OPC-based scale class: one OPC server, one weighing channel
 * and, for each PLC function area (system state and reset, pause and auto/manual, formula,
 * empty-bucket and bucket weighing, system run, control parameters, manual weight entry, barcode
 * scanning), IOPCGroup fields, often paired with a Dountdown and a handshake object. Public events
 * carry results out to subscribers. Private bool flags, all starting false, and a formula list
 * starting null, are kept between calls as the class's working state.
 */
using CustomScale.Business.Common.SystemManage.SystemClass;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using System.Collections;
using System.Collections.Generic;
using CustomScale.Business.CustomModel;

namespace CustomScale.Business.CustomScale
{
    public partial class OPCScale
    {
        #region Private Field

        /// <summary>
        /// A non-generic ArrayList, so each element is stored as object and needs a cast when read
        /// back.
        /// </summary>
        private ArrayList arrLog;

        //定义采集器OPC 服务对象
        private IOPCServer IOPCServer = null;

        //测重OPC数据通道
        private Channel<Group<Item>> IDeviceChannel = null;

        private IOPCGroup IOPCGroupPLCConnectionState;
        private IOPCGroup IOPCGroupSystemState;

        #region 系统运行情况

        #region 系统状态读取项

        private Dountdown DountdownSystemState;

        /// <summary>
        /// OPC 系统状态读取点组。如果要增加或删除状态读取点，请更新并保证index 总是为读取值的顺序下标。
        /// </summary>
        private Group<Item> OPCSystemGroup;

        private IMonitorDevice IMonitorDeviceSystemState;

        #endregion

        #region 系统状态复位

        /// <summary>
        /// 系统复位握手接口
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeSystemReset;

        private Dountdown DountdownPCControlReset;
        private IOPCGroup IOPCGroupPCControlReset;

        #endregion

        #region 功能项

        private IOPCGroup IOPCGroupPause;
        private IOPCGroup IOPCGroupAuto_Manual;
        #endregion

        #endregion

        #region 配方相关

        /// <summary>
        /// Unlike most handshakes here, this one is a public field, so code outside the class can
        /// read or replace it.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeFormula;
        private Dountdown DountdownFormula;
        private IOPCGroup IOPCGroupFormula;

        #endregion

        #region 斗秤重相关

        #region 空斗秤重

        private IPLCRepuestHandshake IPLCRepuestHandshakeEmptyBucketCheckScale;
        private Dountdown DountdownEmptyBucketCheckScale;

        #endregion

        #region 斗秤重

        /// <summary>
        /// Public like the formula handshake, so outside code can reach the data-upload handshake
        /// directly.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload;
        private Dountdown DountdownBucketWeighing;
        private IOPCGroup IOPCGroupBucketWeighing;

        private IOPCGroup IOPCGroupScaleRealValue;//实时重量值（模拟量）

        private Dountdown DountdownNextMeasuringFlag;
        private IOPCGroup IOPCGroupNextMeasuringFlag;//下次测重标志

        /// <summary>
        /// Both arrays stay null until assigned, so indexing either one earlier throws a
        /// NullReferenceException.
        /// </summary>
        private Group<Item>[] OPCGroupConduitWeighing;
        private IOPCGroup[] IOPCGroupConduitWeighing;

        #endregion

        #endregion

        #region 系统运转

        private IPCRequestHandshake IPCRequestHandshakeSystemRun;

        #endregion

        #region 控制参数

        private IOPCGroup IOPCGroupControlPoint;

        private IOPCGroup IOPCGroupMeasuringFlag;
        private IOPCGroup IOPCGroupVibrationOpen;
        private IOPCGroup IOPCGroupVibrationClose;
        private IOPCGroup IOPCGroupMeasuringTimeout;
        private IOPCGroup IOPCGroupOtherSystemParameter;
        private IOPCGroup IOPCGroupMachineType;
        private IOPCGroup IOPCGroupBlankingWay;
        private IOPCGroup IOPCGroupEmptyMachine;

        private IOPCGroup IOPCGroupAlarm;
        #endregion

        #region 手输重量

        private Dountdown DountdownManualMeasuringSignal;
        private IOPCGroup IOPCGroupManualMeasuringSignal;

        #endregion

        #region 二维码扫描

        private IOPCGroup IOPCGroupBarcodeCodeScanning;
        private IOPCGroup IOPCGroupPCAlarm;

        #endregion

        #endregion

        #region protected Field

        /// <summary>
        /// Protected and null by default, so derived classes can reach it and must not use it
        /// before it is set.
        /// </summary>
        protected SystemSetting systemSetting = null;

        #endregion
        #region 事件

        /// <summary>
        /// Every event type here is a delegate type despite the EventArgs suffix, since C# events
        /// must be declared with a delegate type; each event is null while it has no subscribers.
        /// </summary>
        public event DeviceActionEventArgs FormulaReceiveONComplete;
        public event DeviceActionEventArgs FormulaAutoWriteComplete;
        public event DeviceActionEventArgs FormulaManualWriteComplete;
        public event DeviceActionEventArgs FormulaReceiveOFFComplete;
        public event DeviceActionEventArgs FormulaRequestComplete;

        public event DeviceActionEventArgs DataUpLoadReceiveONComplete;
        public event DataUpLoadEventArgs DataUpLoadBucketComplete;
        public event DeviceActionEventArgs DataUpLoadReceiveOFFComplete;
        public event DeviceActionEventArgs DataUpLoadRequestComplete;

        public event DataUpLoadEventArgs DataUpLoadMeasureBucketComplete;

        public event DeviceActionEventArgs SystemRunComplete;
        public event DeviceActionEventArgs SystemRestartComplete;
        public event DeviceActionEventArgs SystemResetComplete;

        public event DeviceActionEventArgs NextMeasurementFlagComplete;
        public event RealTimeValueEventArgs RealTimeValue;
        public event DataUpLoadEventArgs ScaleRealTimeValue;

        public event DeviceActionEventArgs PCAlarmComplete;

        public event ManualMeasuringSignalWriteCompleteEventArgs ManualMeasuringSignalWriteComplete;

        public event SaveParameterActionEventArgs SaveParameterComplete;
        public event GetDoubleValueEventArgs GetDoubleParameterComplete;
        #endregion

        /// <summary>
        /// Like every bool flag below, this starts false.
        /// </summary>
        private bool isFormulaWrite = false;
        /// <summary>
        /// Null until a formula list is assigned, so readers must handle null.
        /// </summary>
        private List<FormulaDetailModel> listBucketFormulas = null;
        private bool isBucketWeighingRead = false;

        private bool isPCControlReset = false;
        private bool isPause = false;
        private bool isAuto_Manual = false;
        private bool isPCAlarm = false;
        private bool isNextMeasuringFlag = false;
        private bool isManualMeasuringSignal = false;
        private bool isBarcodeCodeScanning = false;
    }
}
