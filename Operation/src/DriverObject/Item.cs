/*
 * Describes one device variable: its address, type metadata, and current, read and write values.
 * It is a remotable object that callers in other application domains reach by reference.
 */
using System;
namespace DriverObject
{
    /// <summary>
    /// 模块名称:变量
    /// 模块功能:设备的一个地址及其当前值。Path 为 设备名.组名.变量名
    /// </summary>
    public class Item : MarshalByRefObject
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string DataType { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// 字数:0 位,1 单字,2 双字,3 四字,100 字符串
        /// </summary>
        public int ItemByte { get; set; }
        /// <summary>
        /// 0 位,1 数值,2 字符串
        /// </summary>
        public int ItemType { get; set; }
        public short Length { get; set; }
        public int DecimalDigit { get; set; }
        public int ClientHandle { get; set; }
        public int ServerHandle { get; set; }
        public int OperationFlag { get; set; }
        public int OperationLength { get; set; }
        public bool SystemFlag { get; set; }
        public bool DefaultReadFlag { get; set; }
        public bool ReadFlag { get; set; }
        public bool WriteFlag { get; set; }
        public object Value { get; set; }
        public object ReadValue { get; set; }
        public object WriteValue { get; set; }
        public bool BooleanValue { get; set; }
        public long DecimalValue { get; set; }
        public byte[] ByteValue { get; set; }
        /// <summary>
        /// An infinite lease keeps the instance reachable through remoting for the life of its
        /// domain.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
