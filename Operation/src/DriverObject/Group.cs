/*
 * Describes one group of device variables as a remotable object that other application domains use
 * by reference.
 */
using System;
using System.Collections.Generic;
namespace DriverObject
{
    /// <summary>
    /// 模块名称:组
    /// 模块功能:设备下的一组变量(NorteFen.xml 的 Group 节点)
    /// </summary>
    public class Group<T> : MarshalByRefObject
    {
        public List<T> ListItems { get; set; }
        public string Name { get; set; }
        public int StationNo { get; set; }
        /// <summary>
        /// 系统组:其变量只表示连接状态
        /// </summary>
        public bool SystemFlag { get; set; }
        public bool DataChange { get; set; }
        public bool Read { get; set; }
        public bool Write { get; set; }
        public int TransactionID { get; set; }
        public int UpdateRate { get; set; }
        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the object is never disconnected
        /// while proxies still use it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
