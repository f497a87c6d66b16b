using System;
using System.Collections.Generic;
namespace DriverObject
{
    /// <summary>
    /// 模块名称:设备
    /// 模块功能:一台设备的连接设置和它的组(NorteFen.xml 的 Device 节点)
    /// Passed by reference over .NET Remoting, so clients see the values the drivers update.
    /// </summary>
    public class Device<T> : MarshalByRefObject
    {
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// 驱动实例编号,由驱动写入
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 设备型号,即驱动插件的 Symbol
        /// </summary>
        public string Model { get; set; }
        public int LineNo { get; set; }
        public string Protocol { get; set; }
        public string LocalIP { get; set; }
        public int LocalPort { get; set; }
        public string RemoteIP { get; set; }
        public int RemotePort { get; set; }
        public int StationNo { get; set; }
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int Parity { get; set; }
        public int DataBits { get; set; }
        public int StopBits { get; set; }
        public bool IsUse { get; set; }
        public bool IsEnable { get; set; }
        /// <summary>
        /// Lives as long as the service that publishes it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
