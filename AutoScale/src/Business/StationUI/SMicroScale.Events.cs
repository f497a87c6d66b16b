/*
 * Declares three delegate types nested in the SMicroScale user control: a manual refresh carrying
 * one object, a batch-complete callback taking a work order number and a batch number, and a
 * parameterless queue-change signal.
 */
using System.Windows;
using System.Windows.Controls;
using AutoScale.Business.Common.SystemClass;
using Common;
using DeviceService;
using CustomControl;
using AutoScale.Model;
using AutoScale.Business.Common;
using System.Drawing.Printing;
using System.ServiceProcess;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// SMicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        public delegate void ManualRefresh(object obj);
        public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);
        public delegate void QueueChangeEventArgs();
    }
}
