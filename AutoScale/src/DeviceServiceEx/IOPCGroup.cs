/*
 * Describes one OPC group and its items. Asynchronous reads and writes report through the two
 * completion events, while the Dictionary form of Write is synchronous. DeviceGroup is the item
 * group this object works on.
 */
using System.Collections.Generic;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork.ReceiveEvent;
using DeviceServiceEx.OPCDevice;
namespace DeviceServiceEx
{
    /// <summary>
    /// OPC 组:同步/非同步读写
    /// </summary>
    public interface IOPCGroup
    {
        event AsyncReadCompleteEventHandler AsyncReadComplete;
        event AsyncWriteCompleteEventHandler AsyncWriteComplete;
        Group<Item> DeviceGroup { get; set; }
        /// <summary>
        /// 读取组中全部项目
        /// </summary>
        void AsyncRead(object requestHandle);
        /// <summary>
        /// Reads only the given items; the handle is an object the caller supplies for this
        /// request.
        /// </summary>
        void AsyncRead(Item[] ItemValues, object requestHandle);
        void AsyncWrite(Item ItemValue, object requestHandle);
        void AsyncWrite(Item[] ItemValues, object requestHandle);
        void AsyncWrite(IDevicePropertySets Device, object Value, object requestHandle);
        void Write(Item[] ItemValues, object requestHandle);
        /// <summary>
        /// 同步写入:项目名 -> 值
        /// </summary>
        void Write(Dictionary<string, int> ItemValues);
        /// <summary>
        /// 按项目名取得项目
        /// </summary>
        List<IDevicePropertySets> GetItems(string Name);
        void Refresh();
        bool ResetDeviceGroupValue();
    }
}
