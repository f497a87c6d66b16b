/*
 * Declares the delegate signatures used by the MicroScale control: a manual refresh of the work
 * order formula view that takes any object, a batch-complete notice carrying the work order number
 * and the completed batch count, and a parameterless queue-change notice. This part of the partial
 * class declares only these types and no events or handlers.
 */
using AutoScale.Model;
using AutoScale.BLL;
using System.Windows;
using System.Windows.Controls;
using Common;
using DeviceService;
using DataBackupRestore;
using UserAuthority;
using DeviceServiceEx;
using Melvirix;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model.ManualPC;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale.xaml 的互动逻辑
    /// </summary>
    /// 
    public partial class MicroScale : UserControl
    {
        #region 事件

        #region 上位PC事件

        /// <summary>
        /// 手动刷新工单配方界面的委托
        /// </summary>
        /// <param name="obj"></param>
        public delegate void ManualRefresh(object obj);

        #endregion

        #region 批次完成事件

        /// <summary>
        /// 批次完成
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="Batch">批次完成n次</param>
        public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);


        #endregion         

        #region 队列改变事件

        /// <summary>
        /// Carries no arguments, so handlers must read the current queue themselves.
        /// </summary>
        public delegate void QueueChangeEventArgs();

        #endregion

        #endregion
    }

}
