using System;
using System.Collections.Generic;
using DriverObject;
namespace Operation
{
    /// <summary>
    /// Every call is keyed by Symbol, and reads and writes also name the device. Results arrive
    /// through OperationComplete rather than as return values.
    /// </summary>
    public interface IController 
    {
        /// <summary>
        /// 设置要连接的设备
        /// </summary>
        /// <param name="Symbol"></param>
        /// <param name="ServerItem"></param>
        void DeviceSwitch(String Symbol, Device<Group<Item>> ServerItem);
        /// <summary>
        /// 执行读取任务
        /// </summary>
        /// <param name="Symbol"></param>
        /// <param name="DeviceName"></param>
        /// <param name="ItemValues"></param>
        void ReadRun(String Symbol, String DeviceName, List<SubItem> ItemValues);
        /// <summary>
        /// 执行写任务
        /// </summary>
        /// <param name="Symbol"></param>
        /// <param name="DeviceName"></param>
        /// <param name="ItemValues"></param>
        void WriteRun(String Symbol, String DeviceName, List<SubItem> ItemValues);

        /// <summary>
        /// 完成
        /// </summary>
        event Action<Boolean, List<SubItem>> OperationComplete;
        
    }
}
