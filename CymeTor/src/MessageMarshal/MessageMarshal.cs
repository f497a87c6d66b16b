using System;
using System.Collections.Generic;
using DriverObject;
namespace MessageMarshal
{
    /// <summary>
    /// 读(true)或写(false)请求
    /// </summary>
    public delegate void SendMessageHandler(bool brw, List<SubItem> ItemValues);

    /// <summary>
    /// 模块名称:消息封送对象
    /// 模块功能:AdvancedServer 发布的远程对象;客户端取设备列表,并通过 Send 提交读写请求
    /// </summary>
    public class MessageMarshal : MarshalByRefObject
    {
        public List<Device<Group<Item>>> DeviceServers { get; set; }

        public event SendMessageHandler SendEvent;

        /// <summary>
        /// 提交读写请求,在服务端触发 SendEvent
        /// </summary>
        public void Send(bool brw, List<SubItem> ItemValues)
        {
            if (SendEvent != null)
            {
                SendEvent(brw, ItemValues);
            }
        }

        /// <summary>
        /// Published once for the life of the service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
