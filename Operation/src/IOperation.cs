using System;
using System.Collections.Generic;
using DriverObject;
namespace Operation
{
    /// <summary>
    /// Like IController without Symbol. Reads and writes return nothing; results arrive through
    /// OperationComplete.
    /// </summary>
    public interface IOperation
    {
        int Connect(Device<Group<Item>> ServerItem);
        /// <summary>
        /// 执行读取任务
        /// </summary>
        /// <param name="DeviceName"></param>
        /// <param name="ItemValues"></param>
        void ReadRun(String DeviceName, List<SubItem> ItemValues);
        /// <summary>
        /// 执行写任务
        /// </summary>
        /// <param name="DeviceName"></param>
        /// <param name="ItemValues"></param>
        void WriteRun(String DeviceName, List<SubItem> ItemValues);
        /// <summary>
        /// 完成
        /// </summary>
        event Action<Boolean, List<SubItem>> OperationComplete;
        
    }
}
