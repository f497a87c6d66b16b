/*
 * Gives VanScale private delegate fields that back its explicitly declared events, together with
 * the public DeviceActionEvent.
 */
namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// VanScale.FormulaUpload 中显式事件的后备字段, 以及 VanScale.SignalWrites 的自动/手动信号写入结束事件
    /// </summary>
    public partial class VanScale
    {
        //VanScale.FormulaUpload 中显式事件的后备字段
        private DeviceActionEventArgs scanWriteComplete;
        private DeviceActionEventArgs scanResetBucketNoComplete;
        private DeviceActionEventArgs scanResetFlagComplete;
        private ConnectionEventArgs connectionComplete;
        /// <summary>
        /// This field has no counterpart in OPCScale, which in turn keeps a boolean-parameter field
        /// that VanScale lacks.
        /// </summary>
        private DeviceActionEventArgs scaleCheckRecordData;
        private DeviceActionEventArgs systemResetInitLoadComplete;

        /// <summary>
        /// 自动/手动信号写入结束(VanScale.SignalWrites)
        /// </summary>
        public event DeviceActionEventArgs DeviceActionEvent;
    }
}
