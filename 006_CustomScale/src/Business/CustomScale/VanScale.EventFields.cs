namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// 事件的后备名称:VanScale 的其它部分以这些名称触发事件(名称按事件声明的次序排列,
    /// kl=第一个事件 FormulaReceiveONComplete ... ll=SystemResetInitLoadComplete)
    /// </summary>
    public partial class VanScale
    {
        private DeviceActionEventArgs kl { get { return FormulaReceiveONComplete; } }
        private DeviceActionEventArgs km { get { return FormulaAutoWriteComplete; } }
        private DeviceActionEventArgs kp { get { return FormulaRequestComplete; } }
        private DeviceActionEventArgs kq { get { return DataUpLoadReceiveONComplete; } }
        private DataUpLoadEventArgs kr { get { return DataUpLoadBucketComplete; } }
        private DeviceActionEventArgs kt { get { return DataUpLoadRequestComplete; } }
        private DataUpLoadEventArgs ku { get { return DataUpLoadMeasureBucketComplete; } }
        private DeviceActionEventArgs kv { get { return SystemRunComplete; } }
        private DeviceActionEventArgs kw { get { return SystemRestartComplete; } }
        private DeviceActionEventArgs kx { get { return SystemResetComplete; } }
        private DeviceActionEventArgs ky { get { return NextMeasurementFlagComplete; } }
        private RealTimeValueEventArgs kz { get { return RealTimeValue; } }
        private DataUpLoadEventArgs la { get { return ScaleRealTimeValue; } }
        private ManualMeasuringSignalWriteCompleteEventArgs lc { get { return ManualMeasuringSignalWriteComplete; } }
        private SaveParameterActionEventArgs ld { get { return SaveParameterComplete; } }
        private GetDoubleValueEventArgs le { get { return GetDoubleParameterComplete; } }
        private GetBoolenValueEventArgs lf { get { return GetBoolenParameterComplete; } }

        //VanScale.FormulaUpload 中显式事件的后备字段
        private DeviceActionEventArgs lg;
        private DeviceActionEventArgs lh;
        private DeviceActionEventArgs li;
        private ConnectionEventArgs lj;
        private DeviceActionEventArgs lk;
        private DeviceActionEventArgs ll;

        /// <summary>
        /// 自动/手动信号写入结束(VanScale.SignalWrites)
        /// </summary>
        public event DeviceActionEventArgs DeviceActionEvent;
    }
}
