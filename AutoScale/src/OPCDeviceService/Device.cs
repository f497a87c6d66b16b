/*
 * Describes an OPC server as read from the device XML. A server holds groups directly and also
 * holds channels, each channel holds its own groups, and each group holds its items. These objects
 * only carry settings; nothing here opens a connection.
 */
using System.Collections.Generic;

namespace OPCDeviceService.Device
{
    /// <summary>
    /// OPC服务器设定(旧版设定模型,由设备XML的OPCServer节点读入)
    /// </summary>
    public class Server
    {
        public string Name { get; set; }
        public string ChannelName { get; set; }
        public string ServerIP { get; set; }
        public string ServerName { get; set; }
        public bool DefaultGroupIsActive { get; set; }
        public float DefaultGroupDeadband { get; set; }
        public int DefaultGroupUpdateRate { get; set; }
        /// <summary>
        /// These lists are not created here and are null until the reader assigns them.
        /// </summary>
        public List<Group> listGroups { get; set; }
        public List<Channel> listChannels { get; set; }
    }

    /// <summary>
    /// 通道(一条线)
    /// </summary>
    public class Channel
    {
        public string Name { get; set; }
        /// <summary>
        /// A channel carries its line number as text next to its name.
        /// </summary>
        public string LineNo { get; set; }
        public List<Group> listGroups { get; set; }
    }

    /// <summary>
    /// 项目组
    /// </summary>
    public class Group
    {
        public string Name { get; set; }
        public int UpdateRate { get; set; }
        public bool IsSubscribed { get; set; }
        public bool DataChange { get; set; }
        public bool Write { get; set; }
        public bool Read { get; set; }
        public int TransactionID { get; set; }
        public List<Item> listItems { get; set; }
    }

    /// <summary>
    /// 项目(OPC变量)
    /// </summary>
    public class Item
    {
        public string ItemID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int ClientHandle { get; set; }
        public int ServerHandle { get; set; }
        public int DecimalDigit { get; set; }
        public int Byte { get; set; }
    }
}
