/*
 * Holds one scale station control's PLC command and monitor objects, device and notify handles,
 * printers and the running state that drives the start button. Each PLC action has its own
 * FatekProtocol field, and on and off commands sit in separate fields, grouped by function.
 * Setting MState moves onto the button's dispatcher, stores the state, copies it into
 * RealTimeValue.runningState and RunningState, and restyles the start button. ScaleIndex and the
 * two event-argument fields are static, so every instance shares them.
 */
using AutoScale.Business;
using AutoScale.Business.Common;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using DataBackupRestore;
using DeviceService;
using System;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AutoScale.BarcodePrint;

namespace AutoScale.Business.StationUI
{
    public partial class MicroScale : UserControl
    {
        #region DataMenber

        private MasterMonitor MMReadPLC;
        private Group StartupGroup;
        private MasterNotify MNStartup;
        private Group ResetGroup;
        private MasterNotify MNReset;

        #region 系統復歸
        private FatekProtocol FpSystemReset;
        #endregion

        #region 下料
        private FatekProtocol FpDownLoad;
        private FatekProtocol FpDownLoadSetValue;
        private FatekProtocol FpDownLoadSpeed2;
        private FatekProtocol FpDownLoadSpeed3;
        private FatekProtocol FpDownLoadInch;
        private FatekProtocol FpDownLoadDrop;
        private FatekProtocol FpDownLoadOverproof;
        /// <summary>
        /// Each switched output has one protocol object per target value, so a caller picks the ON
        /// or OFF field rather than passing a flag.
        /// </summary>
        private FatekProtocol FpDownLoadON;
        private FatekProtocol FpDownLoadOFF;

        private Device DownloadDevice;
        private ReceiveNotify RNDownloadDevice;
        #endregion

        #region 上料
        private FatekProtocol FpUpLoad;
        private FatekProtocol FpUpLoadON;
        private FatekProtocol FpUpLoadOFF;

        private Device UploadDevice;
        private ReceiveNotify RNUploadDevice;
        #endregion

        private FatekProtocol FpRealTimeWeighing;
        private FatekProtocol FpRealTimeMeasurement;

        #region 系統Ready
        private FatekProtocol FpSystemReady;
        #endregion

        private FatekProtocol FpFoolProofing;

        #region 錯誤跳出
        private FatekProtocol FpConnectionStatus;
        private FatekProtocol FpAlarm;
        #endregion

        #region PC持續運作中
        /// <summary>
        /// FpPCRest and FpPCUnRest form the same kind of pair as the ON/OFF fields.
        /// </summary>
        private FatekProtocol FpPCRest;
        private FatekProtocol FpPCUnRest;
        #endregion

        #region Read
        private ReadMoreMonitor RMMDownloadSignal_Handshake;
        private ReadMoreMonitor RMMUploadSignal_Handshake;
        #endregion

        #region 暫停
        private FatekProtocol FpPauseON;
        private FatekProtocol FpPauseOFF;
        #endregion

        #region 手動、自動
        private FatekProtocol FpAutoManual;
        #endregion

        #region 警告燈號
        private FatekProtocol FpPCAlarmON;
        private FatekProtocol FpPCAlarmOFF;
        #endregion

        #region PLC狀態
        private ReadMonitor RMPLCRest;
        private ReadMonitor RMPLCRUNNING;
        private ReadMonitor RMPLCManual;
        private ReadMonitor RMPLCAuto;
        #endregion

        private AutoScale.Business.Common.SystemClass.DeviceService deviceService;
        private PrintBarcode printService;
        private PrintBarcode printErrorService;
        private Printer barcodePrinter;
        private ScaleSchedulingNotify ScaleModel;

        #endregion

        /// <summary>
        /// Channel labels indexed by channel number, so strChannelNo[10] yields "10"; valid indices
        /// run from 0 to 15, and any other index throws IndexOutOfRangeException.
        /// </summary>
        string[] strChannelNo = new string[16] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };

        /// <summary>
        /// Static, so all MicroScale instances read and write the same array; it stays null until
        /// something assigns it.
        /// </summary>
        public static int[] ScaleIndex;
        /// <summary>
        /// Both event-argument objects are static and shared by every instance rather than created
        /// per event.
        /// </summary>
        private static MicroScale.QueueChangeEventArgs queueChangeArgs;
        private static MicroScale.BatchCompleteEventArgs batchCompleteArgs;
        private MicroScale.ManualRefresh manualRefreshHandler;
        private ManualMode mm;

        internal Grid LayoutBody;
        internal Button btnStart;
        internal Button btnManual;
        internal Button btnError;

        /// <summary>
        /// Setter writes the dependency property, then updates the start button, both on its
        /// dispatcher thread, so it can be called from PLC or worker threads. Dispatcher.Invoke is
        /// synchronous: a caller on another thread blocks until the UI thread has applied the
        /// change.
        /// </summary>
        public StateMachine MState
        {
            // Unlike the setter, the getter does not marshal to the dispatcher, so it must be read
            // on the control's own thread.
            get { return (StateMachine)GetValue(xStateMachine); }
            set
            {
                // The setter needs btnStart to be assigned first, since its dispatcher is used
                // before anything is stored.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // The value is stored first so the switch below, reading MState back through
                    // the getter on the UI thread, sees the new state.
                    SetValue(xStateMachine, value);
                    // A state without a case here is still stored, but the button,
                    // RealTimeValue.runningState and RunningState keep their previous values.
                    switch (MState)
                    {
                        case StateMachine.IDLE:
                            // Each handled case copies the state into RealTimeValue.runningState
                            // and RunningState, so those copies can be read without this control's
                            // dependency property.
                            RealTimeValue.runningState = StateMachine.IDLE;
                            RunningState = StateMachine.IDLE;
                            // SetResourceReference refers to the resource key rather than copying
                            // its value once, so the content follows later changes to that
                            // resource.
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0510");
                            // Every handled state enables the button, so after any of the four it
                            // is clickable again.
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new SolidColorBrush(Colors.White);
                            // White text on orange marks IDLE; Ready keeps white text on dark
                            // blue.
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(230, 146, 4));
                            break;
                        case StateMachine.Ready:
                            RealTimeValue.runningState = StateMachine.Ready;
                            RunningState = StateMachine.Ready;
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0511");
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new SolidColorBrush(Colors.White);
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(0, 51, 153));
                            break;
                        case StateMachine.RUNNING:
                            // RUNNING and Pause both use black text on green, so only the
                            // content's resource key tells them apart.
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0512");
                            RealTimeValue.runningState = StateMachine.RUNNING;
                            RunningState = StateMachine.RUNNING;
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new SolidColorBrush(Colors.Black);
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                            break;
                        case StateMachine.Pause:
                            btnStart.SetResourceReference(ContentControl.ContentProperty, "W0513");
                            RealTimeValue.runningState = StateMachine.Pause;
                            RunningState = StateMachine.Pause;
                            btnStart.IsEnabled = true;
                            btnStart.Foreground = new SolidColorBrush(Colors.Black);
                            btnStart.Background = new SolidColorBrush(Color.FromRgb(102, 204, 0));
                            break;
                    }
                }));
            }
        }
    }

}
