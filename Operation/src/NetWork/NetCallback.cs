using System;
using System.Collections.Generic;
using DriverObject;

namespace Operation.NetWork
{
    /// <summary>
    /// 模块名称: 接收到请求时回调使用的参数
    /// 模块功能: 接收到请求时回调使用的参数  
    /// </summary>
    public class NetCallback : IDisposable
    {

        public TCPClient TcpClient { get; set; }
        public UDPClient UdpClient { get; set; }

        /// <summary>
        /// Set by NetRs232Client.Send to the port holder that it writes through.
        /// </summary>
        public Rs232Client Rs232Client { get; set; }

        /// <summary>
        /// 保存采集项 从此采样项开始下标
        /// </summary>
        public SubItem StartItem { get; set; }
       

        /// <summary>
        /// 保存采集项 采样长度
        /// </summary>
        public int Length { get; set; }


        /// <summary>
        /// 保存采集项 采样读写
        /// </summary>
        public bool OperationType { get; set; }

        /// <summary>
        /// 保存采集项 事物ID
        /// </summary>
        public int TransactionID { get; set; }
        /// <summary>
        /// 保存采集项 数据集合
        /// </summary>
        public List<SubItem> ItemValues { get; set; }

        /// <summary>
        /// 保存采集项对应的设备的回路
        /// </summary>
        public string LoopBackCurrent { get; set; }

        /// <summary>
        /// Resets only Length, TransactionID and StartItem. The client references, OperationType,
        /// ItemValues and LoopBackCurrent keep their values.
        /// </summary>
        public void Dispose()
        {
            Length = 0;
            TransactionID = 0;
            StartItem = null;
        }
    }
}
