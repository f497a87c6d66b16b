/*
 * Declares the shared state of the MicroScalePCMS control, which drives a PLC-connected scale
 * together with a manual weighing station. The fields hold FatekProtocol objects for PLC
 * operations, monitors and notifiers for startup, reset and handshakes, and printers. Static
 * queues and lists are shared by every instance. Subscribers attach through the delegate types and
 * the two custom events, whose handlers are stored in private fields for other parts of the class
 * to invoke. MState keeps the running state in two places and repaints the start button on the UI
 * thread each time it is set.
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
    /// MicroScalePCMS: the delegates, fields and state the other pieces share.
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        /// <summary>
        /// 手动刷新工单配方界面的委托
        /// </summary>
        public delegate void ManualRefresh(object obj);

        /// <summary>
        /// 批次完成
        /// </summary>
        public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);

        /// <summary>
        /// 队列改变
        /// </summary>
        public delegate void QueueChangeEventArgs();

        /// <summary>
        /// 工单完工条码列印
        /// </summary>
        public delegate void WorkOrderBarcodePrintArgs(string WorkOrderNo);

        private MasterMonitor MMReadPLC;
        private Group StartupGroup;
        private MasterNotify MNStartup;
        private Group ResetGroup;
        private MasterNotify MNReset;

        /// <summary>
        /// Kept as separate objects per PLC operation, with ON/OFF pairs for download, upload,
        /// pause and PC alarm.
        /// </summary>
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

        /// <summary>
        /// Sixteen entries whose text equals their index, "0" through "15", so channel i reads as
        /// the string of i.
        /// </summary>
        string[] strChannelNo = new string[16] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };

        /// <summary>
        /// 每台秤的料桶序号(两桶一秤)
        /// </summary>
        public static int[] ScaleIndex;

        /// <summary>
        /// 工站定值信息
        /// </summary>
        public static Queue<ScaleSchedulingNotify> qScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();

        /// <summary>
        /// 手工磅批次(等待手工磅计量或其结果)
        /// </summary>
        public static Queue<ScaleSchedulingNotify> qMSScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();

        /// <summary>
        /// 用于保存 定值信息
        /// </summary>
        public static List<WorkCommandModel> listWorkCommandModels = new List<WorkCommandModel>();

        /// <summary>
        /// 微机完工条码 / 手工磅完工条码, paired by work order and batch
        /// </summary>
        public static List<WorkOrderCompletionBarcodeModel> listWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();
        /// <summary>
        /// Counterpart of listWorkOrderCompletionBarcodeModels for the manual scale; both lists are
        /// static and shared by every instance.
        /// </summary>
        public static List<WorkOrderCompletionBarcodeModel> listMSWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();

        /// <summary>
        /// 计量控制信号
        /// </summary>
        public static MeteringControl meteringControl = MeteringControl.MeteringDefault;

        /// <summary>
        /// 手自动模式
        /// </summary>
        public static RunningType runningType = RunningType.AUTO;

        /// <summary>
        /// These two static handlers are shared by all instances; the handler fields below belong
        /// to one instance.
        /// </summary>
        private static QueueChangeEventArgs queueChangeHandler;
        private static BatchCompleteEventArgs batchCompleteHandler;
        /// <summary>
        /// Backing fields for the custom events and delegate types; a null field means no
        /// subscriber, so invoking one needs a null check.
        /// </summary>
        private Action<WorkOrderModel> msGetWorkOrderDetailHandler;
        private Action msStartWeighingHandler;
        private ManualRefresh manualRefreshHandler;
        private WorkOrderBarcodePrintArgs workOrderBarcodePrintHandler;
        private ManualMode mm;

        /// <summary>
        /// 手工磅取本批次工单明细
        /// </summary>
        public event Action<WorkOrderModel> MSGetWorkOrderDetailEvent
        {
            // Subscribers are combined into msGetWorkOrderDetailHandler, so the class invokes the
            // field directly; adding the same handler twice makes it run twice.
            add { msGetWorkOrderDetailHandler += value; }
            remove { msGetWorkOrderDetailHandler -= value; }
        }

        /// <summary>
        /// 手工磅开始称量
        /// </summary>
        public event Action MSStartWeighingEvent
        {
            // Same pattern: subscribers are combined into msStartWeighingHandler.
            add { msStartWeighingHandler += value; }
            remove { msStartWeighingHandler -= value; }
        }

        /// <summary>
        /// 运行状态: kept in RunningState and RealTimeValueMS.runningState, shown on btnStart
        /// </summary>
        public StateMachine MState
        {
            // Reads the RunningState field that the setter writes.
            get { return RunningState; }
            set
            {
                // Both stores happen on the calling thread before the UI update, so other code
                // sees the new state before the button is repainted.
                RunningState = value;
                RealTimeValueMS.runningState = value;
                // Dispatcher.Invoke is synchronous. Called from a worker thread, the setter blocks
                // until the UI thread has repainted the button; called on the UI thread, it runs
                // the lambda inline.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // States with no case here, such as Error, leave the button text and colour as
                    // they were.
                    switch (value)
                    {
                        case StateMachine.IDLE:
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
                        // Pause uses the same green as RUNNING; only the resource key for the text
                        // differs.
                        case StateMachine.Pause:
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0513");
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                            break;
                    }
                }));
            }
        }
    }
}
