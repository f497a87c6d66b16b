using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using AutoScale.Model;
using ModbusInterface;
using DeviceService;
using AutoScale.Business.Common.SystemClass;
using DeviceServiceEx;
using Common;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        /// <summary>
        /// 批次完成委托
        /// </summary>
        public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);

        /// <summary>
        /// 队列改变委托
        /// </summary>
        public delegate void QueueChangeEventArgs();  
        /// <summary>
        /// 界面手动刷新委托
        /// </summary>
        /// <param name="obj"></param>
        public delegate void ManualRefresh(object obj);  
    }
}
