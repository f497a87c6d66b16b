/*
 * Describes an OPC client session. The client connects to a server description, creates groups, a
 * monitor and the two handshake objects from its channels, and disconnects at the end.
 * ServerShutDown reports when the server goes down.
 */
using System.Collections.Generic;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork.ReceiveEvent;
namespace DeviceServiceEx
{
    /// <summary>
    /// OPC 客户端基本服务:连接 OPC 服务器,创建项目组、监控和握手
    /// </summary>
    public interface IOPCServer
    {
        event ServerShutDownEventHandler ServerShutDown;
        /// <summary>
        /// 已创建的组,按组名
        /// </summary>
        Dictionary<string, Group<Item>> ListGroups { get; }
        bool ConnectRemoteServer(Server<Channel<Group<Item>>> DeviceServer);
        void DisConnectRemoteServer();
        /// <param name="DataChange">订阅组的资料异动;null 不订阅</param>
        IOPCGroup CreateGroup(Group<Item> Group, DataChangeEventHandler DataChange);
        /// <summary>
        /// Builds the group from a channel and a group name instead of from a ready Group.
        /// </summary>
        IOPCGroup CreateGroup(Channel<Group<Item>> Channel, string GroupName, DataChangeEventHandler DataChange);
        IMonitorDevice CreateMonitor(string LogName);
        IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> Channel, string GroupName);
        IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> Channel, string GroupName);
    }
}
