/*
 * Holds the state that the other parts of this WPF weighing-station control share: PLC monitors
 * and notify groups, one FatekProtocol for each command sent for download, upload, status and
 * reset, the devices with their receive notifications, print and scheduling services, and the
 * delegates behind the public events. Setting MState is the one path shown that changes the
 * running state. It writes the instance value and the static copy in RealTimeValue_2412MS, then
 * repaints the start button on the UI thread. FormulaGroupKey gives nine-part value equality so
 * work-order rows can be grouped or used as dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AutoScale.BarcodePrint;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using DeviceService;
using WorkOrderModel = AutoScale.Model.ManualPC.WorkOrderModel;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS: the fields and state the other pieces share.
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        private MasterMonitor MMReadPLC;
        private Group StartupGroup;
        private MasterNotify MNStartup;
        private Group ResetGroup;
        private MasterNotify MNReset;

        private FatekProtocol FpSystemReset;
        private FatekProtocol FpDownLoad;
        private FatekProtocol FpDownLoadSetValue;
        private FatekProtocol FpDownLoadSpeed2;
        private FatekProtocol FpDownLoadSpeed3;
        private FatekProtocol FpDownLoadInch;
        private FatekProtocol FpDownLoadDrop;
        private FatekProtocol FpDownLoadOverproof;
        private FatekProtocol FpDownLoadON;
        private FatekProtocol FpDownLoadOFF;
        private Device DownloadDevice;
        private ReceiveNotify RNDownloadDevice;

        private FatekProtocol FpUpLoad;
        private FatekProtocol FpUpLoadON;
        private FatekProtocol FpUpLoadOFF;
        private Device UploadDevice;
        private ReceiveNotify RNUploadDevice;

        private FatekProtocol FpRealTimeWeighing;
        private FatekProtocol FpRealTimeMeasurement;
        private FatekProtocol FpSystemReady;
        private FatekProtocol FpFoolProofing;
        private FatekProtocol FpConnectionStatus;
        private FatekProtocol FpAlarm;
        private FatekProtocol FpPCRest;
        private FatekProtocol FpPCUnRest;
        private ReadMoreMonitor RMMDownloadSignal_Handshake;
        private ReadMoreMonitor RMMUploadSignal_Handshake;
        private FatekProtocol FpPauseON;
        private FatekProtocol FpPauseOFF;
        private FatekProtocol FpAutoManual;
        private FatekProtocol FpPCAlarmON;
        private FatekProtocol FpPCAlarmOFF;
        private ReadMonitor RMPLCRest;
        private ReadMonitor RMPLCRUNNING;
        private ReadMonitor RMPLCManual;
        private ReadMonitor RMPLCAuto;

        private AutoScale.Business.Common.SystemClass.DeviceService deviceService;
        private PrintBarcode printService;
        private PrintBarcode printErrorService;
        private Printer barcodePrinter;
        private ScaleSchedulingNotify ScaleModel;

        string[] strChannelNo;

        /// <summary>
        /// 每台秤的料桶序号(两桶一秤)
        /// </summary>
        public static int[] ScaleIndex;

        /// <summary>
        /// The event accessors below add to and remove from these fields. Delegates are immutable,
        /// so each add or remove stores a new combined delegate, and a field becomes null once its
        /// last handler is removed.
        /// </summary>
        private Action<WorkOrderModel> msGetWorkOrderDetailHandler;
        private Action msStartWeighingHandler;
        private Action<WorkOrderCompletionBarcodeModel> workOrderBatchCompleteHandler;
        private ManualRefresh manualRefreshHandler;
        private ManualMode mm;

        private bool _contentLoaded;
        internal Grid LayoutBody;
        internal Button btnStart;
        internal Button btnManual;
        internal Button btnError;

        /// <summary>
        /// 手工磅取本批次工单明细
        /// </summary>
        public event Action<WorkOrderModel> msGetWorkOrderDetail
        {
            // Adding the same handler twice puts it in the invocation list twice. One remove then
            // takes out only its last occurrence.
            add { msGetWorkOrderDetailHandler += value; }
            remove { msGetWorkOrderDetailHandler -= value; }
        }

        /// <summary>
        /// 手工磅开始称量
        /// </summary>
        public event Action MSStartWeighing
        {
            add { msStartWeighingHandler += value; }
            remove { msStartWeighingHandler -= value; }
        }

        /// <summary>
        /// 运行状态: kept in RunningState and RealTimeValue_2412MS.runningState, shown on btnStart
        /// </summary>
        public StateMachine MState
        {
            get { return RunningState; }
            set
            {
                // Both copies of the state are written before the setter waits on the UI thread,
                // so readers of the static value see the new state even while the repaint is still
                // pending.
                RunningState = value;
                RealTimeValue_2412MS.runningState = value;
                // Dispatcher.Invoke runs the update synchronously on the button's UI thread. The
                // setter can therefore be called from worker threads, but it does not return until
                // the button has been updated.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // States outside these four leave the button's text and background unchanged.
                    // RUNNING and Pause share one background and differ only in their resource
                    // key.
                    switch (value)
                    {
                        case StateMachine.IDLE:
                            // SetResourceReference binds the content to the resource key rather
                            // than copying its current value, so the label follows later changes
                            // to that resource.
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0510");
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                            break;
                        case StateMachine.Ready:
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0511");
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(0, 51, 153));
                            break;
                        case StateMachine.RUNNING:
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0512");
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                            break;
                        case StateMachine.Pause:
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0513");
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                            break;
                    }
                }));
            }
        }

        /// <summary>
        /// 实时报警: the alarms now standing on this line in a list window
        /// </summary>
        private void btnRealTimeAlarm_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // The alarm set is copied into a new list first, so the window shows a snapshot
                // that later changes to alarmHashSet do not touch. ShowDialog blocks until the
                // window is closed.
                new ScaleSupplementaryAlarmWindow(new List<string>(RealTimeValue_2412MS.alarmHashSet), "").ShowDialog();
            }));
        }
    }

    /// <summary>
    /// 工单分组键(工单号, 产品, 配方名, 批次, 工单状态, 插单, 排序, 排名, 当前批次)
    /// </summary>
    public class FormulaGroupKey<T1, T2, T3, T4, T5, T6, T7, T8, T9>
    {
        public T1 WorkOrderNo { get; private set; }
        public T2 ProductNo { get; private set; }
        public T3 FormulaName { get; private set; }
        public T4 Batch { get; private set; }
        public T5 OrderState { get; private set; }
        public T6 IsJump { get; private set; }
        public T7 Sort { get; private set; }
        public T8 DenseRank { get; private set; }
        public T9 CurrentBatch { get; private set; }

        /// <summary>
        /// All components have private setters and are set only here. A key's hash therefore stays
        /// stable inside a dictionary or grouping, as long as the component objects themselves do
        /// not change.
        /// </summary>
        public FormulaGroupKey(T1 workOrderNo, T2 productNo, T3 formulaName, T4 batch, T5 orderState, T6 isJump, T7 sort, T8 denseRank, T9 currentBatch)
        {
            WorkOrderNo = workOrderNo; ProductNo = productNo; FormulaName = formulaName; Batch = batch; OrderState = orderState;
            IsJump = isJump; Sort = sort; DenseRank = denseRank; CurrentBatch = currentBatch;
        }

        private object[] Keys()
        {
            return new object[] { WorkOrderNo, ProductNo, FormulaName, Batch, OrderState, IsJump, Sort, DenseRank, CurrentBatch };
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for null or any other type, including a FormulaGroupKey with
            // different type arguments, so those compare unequal.
            FormulaGroupKey<T1, T2, T3, T4, T5, T6, T7, T8, T9> other = obj as FormulaGroupKey<T1, T2, T3, T4, T5, T6, T7, T8, T9>;
            if (other == null) return false;
            object[] a = Keys(), b = other.Keys();
            // object.Equals compares position by position and treats two nulls as equal. Keys
            // match only when all nine components match in order.
            for (int i = 0; i < a.Length; i++)
                if (!object.Equals(a[i], b[i])) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Components are mixed in order. If the first component hashes to 5, h becomes
            // 17*31+5=532; a null second component then gives 532*31=16492. Overflow wraps under
            // C#'s default unchecked arithmetic. Equal keys feed the same values in the same
            // order, so they always get equal hashes.
            int h = 17;
            foreach (object o in Keys())
                h = h * 31 + (o == null ? 0 : o.GetHashCode());
            return h;
        }
    }

    /// <summary>
    /// 称量记录的状态: 工单开始记录(原料号 00000)与批次完成记录(99999)
    /// </summary>
    public static class ResultState
    {
        public enum RecordStatus
        {
            Start = 1,
            Completion = 2
        }
    }
}
