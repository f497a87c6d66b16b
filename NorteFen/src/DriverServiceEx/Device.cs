/*
 * Declares plain data holders for a device configuration tree. A device lists channels or groups,
 * a channel lists groups, and a group lists items. Group is the only type with behavior: a name
 * lookup over its items.
 */
using System.Collections.Generic;
using System.Linq;
namespace DriverServiceEx.Device
{
    /// <summary>
    /// 设备服务:Device&lt;Channel&lt;Group&lt;Item&gt;&gt;&gt; 或 Device&lt;Group&lt;Item&gt;&gt;
    /// </summary>
    public class Device<T>
    {
        /// <summary>
        /// Holds Channel or Group objects, depending on the type argument. Nothing here creates the
        /// list, so it stays null until assigned.
        /// </summary>
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
        public int LineNo { get; set; }
        public string RemoteIP { get; set; }
        public int RemotePort { get; set; }
    }

    /// <summary>
    /// 通道:一条线的组
    /// </summary>
    public class Channel<T>
    {
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
        public string LineNo { get; set; }
        /// <summary>
        /// 启用;设定文件不给出时为 true(VanScale 取第一个启用的通道)
        /// </summary>
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// 项目组
    /// </summary>
    public class Group<T> where T : Item
    {
        /// <summary>
        /// T is constrained to Item so SeekItems can read Name.
        /// </summary>
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
        public bool Read { get; set; }
        public bool Write { get; set; }
        public bool DataChange { get; set; }
        /// <summary>
        /// 刷新频率(毫秒)
        /// </summary>
        public int UpdateRate { get; set; }
        public int TransactionID { get; set; }
        public string SubscriptionHandle { get; set; }
        public bool SystemFlag { get; set; }

        /// <summary>
        /// 按名称查找组中的项目
        /// </summary>
        public List<T> SeekItems(string Name)
        {
            // Exact, case-sensitive match that returns every item with that name as a new list,
            // empty when none match. Throws if ListItems was never assigned.
            return ListItems.Where(v => v.Name == Name).ToList();
        }
    }

    /// <summary>
    /// 项目:Path 对应设备服务中的变量
    /// </summary>
    public class Item
    {
        public Item()
        {
        }

        /// <summary>
        /// For cases where only handles and a value are known. Every other property keeps its
        /// default.
        /// </summary>
        public Item(int ClientHandle, int ServerHandle, object Value)
        {
            this.ClientHandle = ClientHandle;
            this.ServerHandle = ServerHandle;
            this.Value = Value;
        }

        public string Path { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// 字数(同设备服务的 ItemByte)
        /// </summary>
        public int Byte { get; set; }
        public int ItemByte { get; set; }
        public int ItemType { get; set; }
        public string DataType { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// 设定文件中的类型,如 GET
        /// </summary>
        public string Type { get; set; }
        public int ClientHandle { get; set; }
        public int ServerHandle { get; set; }
        public int DecimalDigit { get; set; }
        public object Value { get; set; }
        public object OldValue { get; set; }
        public bool BooleanValue { get; set; }
        public long DecimalValue { get; set; }
        public byte[] ByteValue { get; set; }
        public byte[] BinaryValue { get; set; }
        public bool ReadFlag { get; set; }
        public bool WriteFlag { get; set; }
        /// <summary>
        /// 读写结果:true 成功
        /// </summary>
        public bool ResultID { get; set; }
    }
}
