/*
 * Unlike Item and Group, it is not remotable by reference, so changes on the receiving side do not
 * affect the sender's copy.
 */
using System;
namespace DriverObject
{
    /// <summary>
    /// 模块名称:操作项
    /// 模块功能:驱动内部和读写请求中传递的变量副本,按地址类型和编号拆分
    /// Sent by value (client to service in MessageMarshal.Send).
    /// </summary>
    [Serializable]
    public class SubItem
    {
        /// <summary>
        /// Full address text. AddressType and AddressNumber hold its parts.
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 地址类型,如 D、M、X、TN
        /// </summary>
        public string AddressType { get; set; }
        public int AddressNumber { get; set; }
        /// <summary>
        /// 同一 Path 拆成多个字时的序号
        /// </summary>
        public int PathSort { get; set; }
        public string DeviceName { get; set; }
        public string DeviceModel { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string DataType { get; set; }
        public string Description { get; set; }
        public int ItemByte { get; set; }
        public int ItemType { get; set; }
        public int DecimalDigit { get; set; }
        public int ClientHandle { get; set; }
        public int ServerHandle { get; set; }
        public int OperationFlag { get; set; }
        public int OperationLength { get; set; }
        public bool SystemFlag { get; set; }
        public bool DefaultReadFlag { get; set; }
        public bool ReadFlag { get; set; }
        public bool WriteFlag { get; set; }
        /// <summary>
        /// The three value fields are typed object, so whatever they hold must itself be
        /// serializable for the copy to cross a boundary.
        /// </summary>
        public object Value { get; set; }
        public object ReadValue { get; set; }
        public object WriteValue { get; set; }
    }
}
