/*
 * Defines group-level driver operations for one Group<Item>. These are asynchronous reads and
 * writes of items, whose completion is reported through events, plus data-change notification.
 */
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
namespace DriverServiceEx
{
    /// <summary>
    /// 子组:非同步读写和资料异动
    /// </summary>
    public interface ISubGroup
    {
        event AsyncReadCompleteEventHandler AsyncReadComplete;
        event AsyncWriteCompleteEventHandler AsyncWriteComplete;
        event DataChangedEventHandler DataChanged;
        Group<Item> DeviceGroup { get; set; }
        void AsyncRead(Item[] ItemValues, object requestHandle);
        void AsyncWrite(Item[] ItemValues, object requestHandle);
        /// <summary>
        /// 组内全部点位写入同一开关值("1"/"0")
        /// </summary>
        void AsyncWrite(bool Value, object requestHandle);
        bool ResetDeviceGroupValue();
    }
}
