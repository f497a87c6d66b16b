using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using DeviceService;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using UserAuthority;
using Melvirix.MicroScale;
using AutoScale.Business.Common;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class SMicroScale : System.Windows.Controls.UserControl
    {

        #region Group && Device

        /// <summary>
        /// 模拟心跳读取PLC系统内部M1033用
        /// </summary>
        private MasterMonitor MMReadPLC;
        #region MStartup
        /// <summary>
        /// Startup Group
        /// </summary>
        private Group StartupGroup;
        /// <summary>
        /// Startup Notify
        /// </summary>
        private MasterNotify MNStartup;
        #endregion
        #region Reset
        /// <summary>
        /// Restet Devcie
        /// </summary>
        private Group ResetGroup;
        /// <summary>
        /// Reset Notify
        /// </summary>
        private MasterNotify MNReset;
        private FatekProtocol FpSystemReset;
        #endregion

        #region Modbus Device
        #region Download Device       
        #region Group
        /// <summary>
        /// 下载装置
        /// </summary>
        private FatekProtocol FpDownLoad;
        private FatekProtocol FpDownLoadSetValue;	//投入公式設定值
        private FatekProtocol FpDownLoadSpeed2;		//公式2投入速度
        private FatekProtocol FpDownLoadSpeed3;		//公式3投入速度
        private FatekProtocol FpDownLoadInch;		//点动投入速度
        private FatekProtocol FpDownLoadDrop;		//残余量吐出计量值
        private FatekProtocol FpDownLoadOverproof;	//超量计量值
        private FatekProtocol FpDownLoadON;			//开关［On］
        private FatekProtocol FpDownLoadOFF;		//开关［Off］
        #endregion

        #region Device

        private Device DownloadDevice;
        private ReceiveNotify RNDownloadDevice;
        #endregion
        #endregion
        #region Upload Device
        #region Group
        private FatekProtocol FpUpLoad;						//加速值 
        private FatekProtocol FpUpLoadON;						//开关［On］
        private FatekProtocol FpUpLoadOFF;					//开关［Off］
        #endregion
        #region Device
        private Device UploadDevice;
        private ReceiveNotify RNUploadDevice;
        #endregion
        #endregion
        #region Real-time Device
        private FatekProtocol FpRealTimeWeighing;				//实时重量
        private FatekProtocol FpRealTimeMeasurement;			//实时计量值
        #endregion
        #region Ready Operate
        /// <summary>
        /// Ready Operate
        /// </summary>
        private FatekProtocol FpSystemReady;		//系统准备完成
        #endregion
        #region 防呆
        private FatekProtocol FpFoolProofing;				//防呆
        #endregion

        #region Switch On/Off
        private FatekProtocol FpConnectionStatus;			//通讯状态
        private FatekProtocol FpAlarm;						//报警
        private FatekProtocol FpPCRest;						//计量机输入信号：PC REST	
        private FatekProtocol FpPCUnRest;					//计量机输入信号：PC UNREST	
        #endregion
        #region Load
        private ReadMoreMonitor RMMDownloadSignal_Handshake;
        private ReadMoreMonitor RMMUploadSignal_Handshake;
        #endregion
        #region Info
        #region Pause
        private FatekProtocol FpPauseON;
        private FatekProtocol FpPauseOFF;
        #endregion
        #region Manual
        private FatekProtocol FpAutoManual;
        private FatekProtocol FpPCAlarmON;
        #endregion
        #region Error
        private FatekProtocol FpPCAlarmOFF;
        #endregion
        #endregion
        #endregion

        #region Read PLC monitor

        private ReadMonitor RMPLCRest;				//读取计量机REST状态
        private ReadMonitor RMPLCRUNNING;			//读取计量机Running状态
        private ReadMonitor RMPLCManual;			//读取计量机PC Alarm打开状态

        private ReadMonitor RMPLCAuto;				//读取计量机PC Alarm关闭状态
        #endregion

        #endregion
        #region Other
        private AutoScale.Business.Common.SystemClass.DeviceService deviceService;

        #region Print-------------------

        /// <summary>
        /// 打印纯条形码
        /// </summary>
        private PrintBarcode printService;

        /// <summary>
        /// 打印ERROR
        /// </summary>
        private PrintBarcode printErrorService;

        private AutoScale.BarcodePrint.Printer barcodePrinter;

        private AutoScale.Business.PropertyUI.ScaleSchedulingNotify ScaleModel;

        #endregion

        #endregion


        /// <summary>
        /// 各channel对应的SerialPort port no.
        /// </summary>
        private string[] strChannelNo;

        /// <summary>
        /// Static, so every SMicroScale instance in the process shares this array.
        /// </summary>
        public static int[] ScaleIndex;
        /// <summary>
        /// Static event arguments are one object shared by all instances. Setting fields for one
        /// station overwrites what another station may still be reading.
        /// </summary>
        private static QueueChangeEventArgs queueChangeArgs;
        private static BatchCompleteEventArgs batchCompleteArgs;
        private ManualRefresh manualRefreshHandler;
        private ManualMode mm;

        #region 机台状态


        #region 依赖属性

        /// <summary>
        /// The one place the state paints the start button: the property's change callback
        /// (xStateMachine, SMicroScale.Controls.cs) calls this setter, so a state set through WPF paints it alike.
        /// </summary>
        public StateMachine MState
        {
            get { return (StateMachine)GetValue(xStateMachine); }
            set
            {
                // SetValue with an unchanged value does not raise the property-changed callback,
                // so the button refresh below also runs here to repaint even when the state is set
                // again to the same value.
                // Invoke blocks the caller until the UI thread has set the state and updated the
                // button, so this setter may be used from device or monitor threads. Called from
                // the UI thread it runs inline.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(xStateMachine, value);
                    // Reads back through the getter, so the value switched on is the one the
                    // dependency property holds after SetValue.
                    switch (MState)
                    {
                        case StateMachine.IDLE:
                            SRealTimeValue.runningState = StateMachine.IDLE;
                            RunningState = StateMachine.IDLE;
                            btnStart.SetResourceReference(System.Windows.Controls.Button.ContentProperty, "W0510");
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                            btnStart.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 146, 4));
                            break;
                        case StateMachine.Ready:
                            SRealTimeValue.runningState = StateMachine.Ready;
                            RunningState = StateMachine.Ready;
                            btnStart.SetResourceReference(System.Windows.Controls.Button.ContentProperty, "W0511");
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                            btnStart.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 51, 153));
                            break;
                        case StateMachine.RUNNING:
                            btnStart.SetResourceReference(System.Windows.Controls.Button.ContentProperty, "W0512");
                            SRealTimeValue.runningState = StateMachine.RUNNING;
                            RunningState = StateMachine.RUNNING;
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                            btnStart.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
                            break;
                        case StateMachine.Pause:
                            btnStart.SetResourceReference(System.Windows.Controls.Button.ContentProperty, "W0513");
                            SRealTimeValue.runningState = StateMachine.Pause;
                            RunningState = StateMachine.Pause;
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                            btnStart.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 204, 0));
                            break;
                    }
                }));
            }
        }

        #endregion

        #endregion
    }
}
