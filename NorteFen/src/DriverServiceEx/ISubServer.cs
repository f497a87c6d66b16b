/*
 * Defines the server-level entry point. The caller connects to the device service, then creates,
 * checks or removes named groups. Monitors and handshakes are created from a group, or from a
 * channel plus a group name.
 */
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
namespace DriverServiceEx
{
    /// <summary>
    /// 驱动数据基本服务:连接设备服务,创建项目组、监控和握手
    /// </summary>
    public interface ISubServer
    {
        /// <summary>
        /// Uses the local machine when no address is given.
        /// </summary>
        bool Connect(string RemoteAddress = "127.0.0.1");
        ISubGroup CreateGroup(Group<Item> Group);
        ISubGroup CreateGroup(Channel<Group<Item>> Channel, string GroupName);
        bool RemoveGroup(string GroupName);
        bool ExistGroup(string GroupName);
        IMonitorDevice CreateMonitor(string LogName);
        IPCRequestHandshake CreatePCRequestHandshake(Group<Item> Group);
        IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> Channel, string GroupName);
        IPLCRepuestHandshake CreatePLCRepuestHandshake(Group<Item> Group);
        IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> Channel, string GroupName);
    }
}
