/*
 * Plain data classes that describe an OPC setup. A server holds a list of channels, each channel a
 * list of groups, and each group a list of items, through the generic ListItems properties.
 * DeviceServer carries the connection settings and the defaults for new groups. Item holds both an
 * item's configuration and its last read or write result.
 */
using System.Collections.Generic;
namespace DeviceServiceEx.Device
{
    /// <summary>
    /// OPC 服务器连接参数
    /// </summary>
    public class DeviceServer
    {
        public string RemoteIP { get; set; }
        public string ServerName { get; set; }
        public bool DefaultGroupIsActive { get; set; }
        /// <summary>
        /// Default deadband and update rate that a group uses when it does not set its own.
        /// </summary>
        public float DefaultGroupDeadband { get; set; }
        public int DefaultGroupUpdateRate { get; set; }
    }

    /// <summary>
    /// OPC 服务器:Server&lt;Channel&lt;Group&lt;Item&gt;&gt;&gt;
    /// </summary>
    public class Server<T> : DeviceServer
    {
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// 通道:一条线的组,项目的 ItemID 以通道名为前缀
    /// </summary>
    public class Channel<T>
    {
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
        public string LineNo { get; set; }
    }

    /// <summary>
    /// 项目组
    /// </summary>
    public class Group<T> where T : Item
    {
        public List<T> ListItems { get; set; }
        /// <summary>
        /// Lowercase alias that returns the same List object as ListItems, not a copy, and has no
        /// setter.
        /// </summary>
        public List<T> listItems { get { return ListItems; } }
        public string Name { get; set; }
        public bool Read { get; set; }
        public bool Write { get; set; }
        public bool DataChange { get; set; }
        public bool IsSubscribed { get; set; }
        public int Sort { get; set; }
        /// <summary>
        /// 刷新频率(毫秒)
        /// </summary>
        public int UpdateRate { get; set; }
        /// <summary>
        /// Identifies a group's read or write transaction.
        /// </summary>
        public int TransactionID { get; set; }
    }

    /// <summary>
    /// 项目:ItemID 对应 OPC 服务器中的变量
    /// </summary>
    public class Item
    {
        public string ItemID { get; set; }
        public string Name { get; set; }
        public string KeyName { get; set; }
        /// <summary>
        /// 设定文件中的类型,如 GET
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 字数
        /// </summary>
        public int Byte { get; set; }
        /// <summary>
        /// ClientHandle and ServerHandle link an item to the client and server sides of the OPC
        /// connection.
        /// </summary>
        public int ClientHandle { get; set; }
        public int ServerHandle { get; set; }
        /// <summary>
        /// For example, a DecimalValue of 1234 with DecimalDigit 2 stands for 12.34.
        /// </summary>
        public int DecimalDigit { get; set; }
        /// <summary>
        /// Raw value as read or to be written; BooleanValue below holds the value as a bit.
        /// </summary>
        public object Value { get; set; }
        public bool BooleanValue { get; set; }
        /// <summary>
        /// 未除小数位的整数值:实际值 = DecimalValue / 10^DecimalDigit
        /// </summary>
        public int DecimalValue { get; set; }
        /// <summary>
        /// OPC 品质,如 Good、Bad
        /// </summary>
        public string Quality { get; set; }
        /// <summary>
        /// 读写结果:true 成功
        /// </summary>
        public bool ResultID { get; set; }
    }
}
