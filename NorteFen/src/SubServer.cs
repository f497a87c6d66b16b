/*
 * Connects to a remote device-driver data service and manages named item groups on top of it.
 * Connect builds the service settings and, unless the service is local, registers an IPC, TCP or
 * HTTP remoting client channel. It then gets a proxy to the remote MessageMarshal object, takes
 * its device list and deep-copies it into Devices. CreateGroup builds SubGroup objects whose items
 * are matched by path against that device list, and it wires their read and write completions back
 * to the proxy as path/value lists. Connect has to succeed before groups are created, because the
 * group lookup searches the device list captured at connection time.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;

using System.Collections.Generic;
using System.Linq;

using DriverServiceEx.Device;
using CymeTor;
using MessageMarshal;
using NorteFen.Log;

namespace NorteFen
{
    /// <summary>
    /// Holds the remote proxy, two views of the device tree and the live group list. ExistGroup and
    /// CreateGroupTemp share the group list and lock on the list itself.
    /// </summary>
    public class SubServer : DriverServiceEx.ISubServer, IDisposable
    {
        #region <<私有变量>>
        /// <summary>
        /// 消息封送对象
        /// </summary>
        private CymeTor.AdvancedServer vsas;
        /// <summary>
        /// Proxy obtained in InitMarshal. It stays null when the service is Local or the channel
        /// setup failed, and then the completion handlers send nothing.
        /// </summary>
        private MessageMarshal.MessageMarshal TestMarshalObject;

        /// <summary>
        /// 设备服务列表
        /// </summary>
        private List<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> bv;
        /// <summary>
        /// Device list exactly as read from the remote proxy. CreateGroupTemp searches it by item
        /// path, and every new SubGroup receives it in its constructor.
        /// </summary>
        private List<DriverObject.Device<DriverObject.Group<DriverObject.Item>>> DeviceServers
        {
            get { return this.bv; }
            set { this.bv = value; }
        }
        /// <summary>
        /// 设备列表
        /// </summary>
        public List<global::DriverServiceEx.Device.Device<global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>>> Devices
        {
            // Deep copy of the remote device tree in DriverServiceEx types. ClearUpDevices
            // rebuilds it after each successful channel setup, and it is null before that.
            get { return this.bw; }
            set { this.bw = value; }
        }
        private List<global::DriverServiceEx.Device.Device<global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>>> bw;
        /// <summary>
        /// Live groups looked up by GroupName. CreateGroupTemp refuses a name that is already
        /// present, so each name appears at most once.
        /// </summary>
        internal List<SubGroup> SubGroups = new List<SubGroup>();
        #endregion
        #region <<根据地址或端口号连接数据>>
        /// <summary>
        /// 实现驱动数据基本服务接口.
        /// </summary>
        /// <param name="RemoteAddress"></param>
        /// <returns></returns>
        public bool Connect(string RemoteAddress = "127.0.0.1")
        {
            // Any exception from building the settings or from InitMarshal is turned into false.
            // InitMarshal logs and rethrows, so channel and proxy errors end up here.
            try
            {
                // A new settings object is built on every call, and its serviceEnum alone decides
                // whether any remoting is set up.
                this.vsas = new global::CymeTor.AdvancedServer();
                //选用的远程连接通道方式为非本地.
                if (global::CymeTor.ServiceEnum.Local != this.vsas.serviceSetting.serviceEnum)
                {
                    //初始化消息对象.
                    this.InitMarshal(this.vsas.serviceSetting, RemoteAddress);
                }
                // Also reached for a Local service. In that case no channel is registered,
                // TestMarshalObject stays null and DeviceServers keeps whatever value it had
                // before.
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region <<创建项目组>>
        /// <summary>
        /// 创建项目组：组名称为创建项目组名称
        /// </summary>
        /// <param name="Group"></param>
        /// <returns></returns>
        public DriverServiceEx.ISubGroup CreateGroup(Group<DriverServiceEx.Device.Item> Group)
        {
            try
            {
                // The group's own Name becomes the key, so creating the same group twice returns
                // null the second time.
                return this.CreateGroupTemp(Group, Group.Name);
            }
            catch (Exception ex)
            {
                // Failures, such as a null Group, are logged as System errors and mapped to null.
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        /// <summary>
        /// 创建项目组：组名称可自定义,区别原创建项目组名称，便于引用同一个组
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="GroupName">组名称自定义</param>
        /// <returns></returns>
        public DriverServiceEx.ISubGroup CreateGroup(Channel<Group<DriverServiceEx.Device.Item>> Channel, string GroupName)
        {
            try
            {
                // Exact, case-sensitive name match against the channel's groups. If names repeat,
                // the first match wins.
                Group<DriverServiceEx.Device.Item> group = Channel.ListItems.Where(n => n.Name == GroupName).FirstOrDefault();
                if (null != group)
                {
                    // The key is the channel name, an underscore and the group name. For example,
                    // channel Line1 and group Status give Line1_Status, so the same group under
                    // two channels gets two distinct keys.
                    return this.CreateGroupTemp(group, Channel.Name + "_" + group.Name);
                }
                else
                {
                    // An unknown group name returns null without writing any log entry.
                    return null;
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        /// <summary>
        /// 删除指定的Group
        /// </summary>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public bool RemoveGroup(string GroupName)
        {
            try
            {
                // Only the first group with this exact name is taken.
                SubGroup group = SubGroups.Where(n => n.GroupName == GroupName).FirstOrDefault();
                if (null != group)
                {
                    //从组集合中移出.
                    bool result = SubGroups.Remove(group);
                    //变量对象进行清理，触发基本的资源清理，方便垃圾回收机制进行回收内存
                    group.Dispose();
                    group = null;
                    // The group is disposed whatever Remove returned, and the caller only sees
                    // Remove's result.
                    return result;
                }
                else
                {
                    // An unknown name returns false without logging.
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return false;
            }
        }
        /// <summary>
        /// 查看指定的Group是否存在
        /// </summary>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public bool ExistGroup(string GroupName)
        {
            try
            {
                bool exist;
                // The scan runs under the same lock that CreateGroupTemp takes when it adds a
                // group.
                lock (SubGroups) exist = SubGroups.Where(n => n.GroupName == GroupName).Count() > 0;
                if (exist)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return false;
            }
        }
        /// <summary>
        /// 创建项目组
        /// </summary>
        /// <param name="Group"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        private DriverServiceEx.ISubGroup CreateGroupTemp(Group<DriverServiceEx.Device.Item> Group, string GroupName)
        {
            // The duplicate-name check runs first. An existing key writes an "Exist" note to the
            // PLC log and returns null instead of replacing the group.
            try
            {
                //判断同名是否存在
                if (ExistGroup(GroupName))
                {
                    //组已存在
                    ArrayList list = new ArrayList();
                    list.Add(string.Format("{0} 组已存在", GroupName));
                    Log.Log.GetIns().WriteReadmeLog(list, NorteFen.Log.Log.LogType.PlcLog, "Exist");
                    return null;
                }

                //连接组 变量集合的同步要 双方
                SubGroup tSubGroup = new SubGroup(Group.Write, Group.Read, Group.DataChange, Group.UpdateRate, Group.TransactionID, this.DeviceServers);
                // Completions raised by this group flow into the two handlers below, which forward
                // them to the remote proxy.
                tSubGroup.WriteComplete += new SubGroup.WriteCompleteEventHandler(this.CreateGroup_WriteComplete);
                tSubGroup.ReadComplete += new SubGroup.ReadCompleteEventHandler(this.CreateGroup_ReadComplete);
                // DeviceGroup keeps the caller's group object, while Items receives fresh copies
                // built below.
                tSubGroup.DeviceGroup = Group;
                tSubGroup.GroupName = GroupName;
                // Items starts empty and receives only paths found on some remote device. Paths
                // that no device has are logged and dropped.
                tSubGroup.Items = new List<global::DriverServiceEx.Device.Item>();
                //组填入
                foreach (var g2 in Group.ListItems)
                {
                    //取得item的路径在设备符合的组
                    var client = from n in this.DeviceServers
                                 where n.ListItems.Any(d => d.ListItems.Any(i => i.Path.Equals(g2.Path)))
                                 select n;
                    // The query is deferred, so Count() and ToList() each enumerate the device
                    // list again.
                    if (null != client && client.Count() > 0)
                    {
                        //深度复制属性.
                        foreach (var item in client.ToList())
                        {
                            //属性项的搜索
                            foreach (var g1 in item.ListItems)
                            {
                                // break leaves only this innermost loop. A path present in several
                                // groups or devices therefore adds one copy per matching group:
                                // path A in groups G1 and G2 of one device adds two items.
                                foreach (var i in g1.ListItems)
                                {
                                    if (g2.Path == i.Path)
                                    {
                                        // Path, Byte, ClientHandle, DecimalDigit and DataType are
                                        // copied from the caller's item g2, not from the matched
                                        // device item i. The device item only confirms that the
                                        // path exists.
                                        global::DriverServiceEx.Device.Item item2 = new global::DriverServiceEx.Device.Item();
                                        item2.Path = g2.Path;
                                        item2.Byte = g2.Byte;
                                        item2.ClientHandle = g2.ClientHandle;
                                        item2.DecimalDigit = g2.DecimalDigit;
                                        item2.DataType = g2.DataType;
                                        tSubGroup.Items.Add(item2);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each missing path writes its own two-line "Exist" entry that names the
                        // group and the path.
                        ArrayList list = new ArrayList();
                        list.Add(string.Format("组 {0} ", GroupName));
                        list.Add(string.Format("项 {0} Server中不存在", g2.Path));
                        Log.Log.GetIns().WriteReadmeLog(list, NorteFen.Log.Log.LogType.PlcLog, "Exist");
                    }
                }
                // InitTimer is called only once Items is complete. The group becomes visible to
                // ExistGroup only after that call.
                tSubGroup.InitTimer();
                lock (SubGroups) this.SubGroups.Add(tSubGroup);
                return tSubGroup;
            }
            catch (Exception ex)
            {
                // Any failure logs and returns null without adding the group. One example is a
                // null DeviceServers before Connect has set it, for a group that has items.
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        #endregion
        #region <<创建监控对象>>
        /// <summary>
        /// 监控设备插座连路日志名，写入日志
        /// </summary>
        /// <param name="LogName"></param>
        /// <returns></returns>
        public DriverServiceEx.Handshake.IMonitorDevice CreateMonitor(string LogName)
        {
            try
            {
                // The monitor receives only the log name and no reference to this server.
                DriverServiceEx.Handshake.IMonitorDevice monitor =
                    new global::NorteFen.Handshake.MonitorDevice(LogName);
                return monitor;
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        /// <summary>
        /// 创建PC向PLC请求握手，组名称为创建项目组名称
        /// </summary>
        /// <returns></returns>
        public DriverServiceEx.Handshake.IPCRequestHandshake CreatePCRequestHandshake(Group<DriverServiceEx.Device.Item> Group)
        {
            try
            {
                // Both handshake kinds receive this instance together with the group or the
                // channel and name. Construction errors are logged and mapped to null, as in the
                // group factories.
                DriverServiceEx.Handshake.IPCRequestHandshake request =
                    new global::NorteFen.Handshake.PCRequestHandshake(this, Group);
                return request;
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        /// <summary>
        /// 创建PC向PLC请求握手，组名称可自定义,区别原创建项目组名称，便于引用同一个组
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public DriverServiceEx.Handshake.IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<DriverServiceEx.Device.Item>> Channel, string GroupName)
        {
            try
            {
                DriverServiceEx.Handshake.IPCRequestHandshake request =
                    new global::NorteFen.Handshake.PCRequestHandshake(this, Channel, GroupName);
                return request;
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        /// <summary>
        /// 创建PLC向PC请求握手，组名称为创建项目组名称
        /// </summary>
        /// <returns></returns>
        public DriverServiceEx.Handshake.IPLCRepuestHandshake CreatePLCRepuestHandshake(Group<DriverServiceEx.Device.Item> Group)
        {
            try
            {
                DriverServiceEx.Handshake.IPLCRepuestHandshake request =
                    new global::NorteFen.Handshake.PLCRepuestHandshake(this, Group);
                return request;
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        /// <summary>
        /// 创建PLC向PC请求握手，组名称可自定义,区别原创建项目组名称，便于引用同一个组
        /// </summary>
        /// <param name="Channel"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public DriverServiceEx.Handshake.IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<DriverServiceEx.Device.Item>> Channel, string GroupName)
        {
            try
            {
                DriverServiceEx.Handshake.IPLCRepuestHandshake request =
                    new global::NorteFen.Handshake.PLCRepuestHandshake(this, Channel, GroupName);
                return request;
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                return null;
            }
        }
        #endregion

        #region << 相关的远程消息对象初始化>>
        /// <summary>
        /// 初始化消息对象.
        /// </summary>
        /// <param name="serviceSetting"></param>
        /// <param name="RemoteAddress"></param>
        private void InitMarshal(ServiceSetting serviceSetting, string RemoteAddress)
        {
            // Every channel kind does the same steps: register a client channel with binary
            // formatting, get a proxy for the TestMarshalObject.soap URI, read its device list,
            // then rebuild Devices. Activator.GetObject does not contact the server, so an
            // unreachable server first fails when DeviceServers is read. An unmatched channel kind
            // does nothing.
            try
            {
                //客户端接收格式化提供者.
                BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                //信道选用哈希表.
                IDictionary bucket = new Hashtable();
                //选用的信道类别为 Ipc信道 信道取得从对象取得(客户端)
                switch (serviceSetting.channelEnum)
                {
                    case ChannelEnum.Ipc://Ipc信道 说是适合同机间通讯，但只对.NET平台之间，注意有权限问题起.
                        {
                            //指定客户端端口号.
                            bucket["portName"] = serviceSetting.PortName;
                            IpcClientChannel MyIpcChannel = new IpcClientChannel(bucket, clientProvider);
                            //注册适应 客户端-服务器端通讯通道.
                            ChannelServices.RegisterChannel(MyIpcChannel, false);
                            //客户端从服务器端取得对象服务.
                            TestMarshalObject = (MessageMarshal.MessageMarshal)Activator.GetObject(typeof(MessageMarshal.MessageMarshal), string.Format("ipc://{0}/TestMarshalObject.soap", serviceSetting.PortName));
                            //注册设备服务列表.
                            this.DeviceServers = TestMarshalObject.DeviceServers;
                            //清理订阅组
                            this.ClearUpDevices();
                        }
                        break;
                    case ChannelEnum.Tcp://Tcp信道 网络区域通讯.
                        {
                            //指定客户端端口号.其它站点和这个站点用更稳定的Tcp连接 仅限于Tcp/Ip.
                            bucket["port"] = serviceSetting.Port;
                            // Remoting refuses a second channel registered under the same name.
                            // Calling Connect again without Dispose therefore throws here, and
                            // Connect returns false.
                            TcpClientChannel MyTcpChannel = new TcpClientChannel(bucket, clientProvider);
                            //注册适应 客户端-服务器端通讯通道.
                            ChannelServices.RegisterChannel(MyTcpChannel, false);
                            //客户端从服务器端取得对象服务.
                            TestMarshalObject = (MessageMarshal.MessageMarshal)Activator.GetObject(typeof(MessageMarshal.MessageMarshal), string.Format("tcp://{0}:{1}/TestMarshalObject.soap", RemoteAddress, serviceSetting.Port));
                            //注册设备服务列表.
                            this.DeviceServers = TestMarshalObject.DeviceServers;
                            //清理订阅组
                            this.ClearUpDevices();
                        }
                        break;
                    // Same steps as TCP, but the URL uses http with the same address and port, and
                    // the client side still uses binary formatting.
                    case ChannelEnum.Http://Http信道 网络区域通讯.渠道比Tcp差.
                        {
                            //指定客户端端口号.其它站点和这个站点用通用的Http连接 Tcp连接不能通用的情况
                            bucket["port"] = serviceSetting.Port;
                            HttpClientChannel MyHttpChannel = new HttpClientChannel(bucket, clientProvider);
                            //注册适应 客户端-服务器端通讯通道.
                            ChannelServices.RegisterChannel(MyHttpChannel, false);
                            //客户端从服务器端取得对象服务.
                            TestMarshalObject = (MessageMarshal.MessageMarshal)Activator.GetObject(typeof(MessageMarshal.MessageMarshal), string.Format("http://{0}:{1}/TestMarshalObject.soap", RemoteAddress, serviceSetting.Port));
                            //注册设备服务列表.
                            this.DeviceServers = TestMarshalObject.DeviceServers;
                            //清理订阅组
                            this.ClearUpDevices();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
                // The rethrow lets Connect catch the exception and report false after it has been
                // logged here.
                throw;
            }
        }
        #endregion
        #region << 接口实现对应的回调方法>>

        /// <summary>
        /// Turns each completed read item into a SubItem holding only Path and Value, then sends
        /// the list with the flag true. An empty array sends nothing, and so does a missing proxy.
        /// Exceptions, such as a lost remote connection, are logged as Error and not rethrown.
        /// </summary>
        private void CreateGroup_ReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (null != TestMarshalObject)
                {
                    List<DriverObject.SubItem> subItems = new List<DriverObject.SubItem>();
                    foreach (var item in ItemValues)
                    {
                        DriverObject.SubItem subItem = new global::DriverObject.SubItem();
                        subItem.Path = item.Path;
                        subItem.Value = item.Value;
                        subItems.Add(subItem);
                    }
                    if (subItems.Count > 0)
                    {
                        TestMarshalObject.Send(true, subItems);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Same conversion as the read handler, but Send receives false. That flag is all that
        /// tells the remote side a write completion from a read completion.
        /// </summary>
        private void CreateGroup_WriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (null != TestMarshalObject)
                {
                    List<DriverObject.SubItem> subItems = new List<DriverObject.SubItem>();
                    foreach (var item in ItemValues)
                    {
                        DriverObject.SubItem subItem = new global::DriverObject.SubItem();
                        subItem.Path = item.Path;
                        subItem.Value = item.Value;
                        subItems.Add(subItem);
                    }
                    if (subItems.Count > 0)
                    {
                        TestMarshalObject.Send(false, subItems);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Devices is replaced by an empty list before copying, so a failure partway through leaves
        /// a partial copy rather than the previous tree.
        /// </summary>
        private void ClearUpDevices()
        {
            try
            {
                this.Devices = new List<global::DriverServiceEx.Device.Device<global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>>>();
                //深度复制属性.
                foreach (var item in this.DeviceServers)
                {
                    global::DriverServiceEx.Device.Device<global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>> device = new global::DriverServiceEx.Device.Device<global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>>();
                    device.ListItems = new List<global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>>();
                    device.LineNo = item.LineNo;
                    device.Name = item.Name;
                    //属性的搜索
                    foreach (var g in item.ListItems)
                    {
                        global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item> group = new global::DriverServiceEx.Device.Group<global::DriverServiceEx.Device.Item>();
                        group.ListItems = new List<global::DriverServiceEx.Device.Item>();
                        group.DataChange = g.DataChange;
                        group.Name = g.Name;
                        group.Read = g.Read;
                        group.SystemFlag = g.SystemFlag;
                        group.TransactionID = g.TransactionID;
                        group.UpdateRate = g.UpdateRate;
                        group.Write = g.Write;
                        foreach (var i in g.ListItems)
                        {
                            global::DriverServiceEx.Device.Item item1 = new global::DriverServiceEx.Device.Item();
                            item1.Address = i.Address;
                            item1.Name = i.Name;
                            // The source property is ItemByte while the target is Byte.
                            // ClientHandle and Value are not copied into Devices.
                            item1.Byte = i.ItemByte;
                            item1.DataType = i.DataType;
                            item1.ItemType = i.ItemType;
                            item1.DecimalDigit = i.DecimalDigit;
                            item1.Description = i.Description;
                            item1.Path = i.Path;
                            group.ListItems.Add(item1);
                        }
                        device.ListItems.Add(group);
                    }
                    this.Devices.Add(device);
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
            }
        }
        #endregion

        #region <<对象销毁清理回调>>
        /// <summary>
        /// 对象销毁清理回调
        /// </summary>
        public void Dispose()
        {
            try
            {
                // RegisteredChannels lists every channel in the application domain, so this also
                // removes channels registered elsewhere in the process. The groups in SubGroups
                // are not disposed here.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                {
                    ChannelServices.UnregisterChannel(channel);
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, NorteFen.Log.Log.LogType.System);
            }
        }
        #endregion

        #region << 加锁对象 >>
        /// <summary>
        /// 加锁对象
        /// </summary>
        protected object lockOperation = new object();
        #endregion
    }
}
