/*
 * Ties a serial barcode reader to a station's bucket lid locks. Each scanned code is validated,
 * and the outcome, together with the number of lids the polling loop last saw open, decides
 * whether a scan-state relay signals an error or the matching bucket's lid-unlock relay is
 * written. A background worker reads the lid inputs about once a second while ReadBucketState is
 * true; its callback updates per-bucket properties and the shared RealTimeWeighing locking flags,
 * and an input change to "0" relocks every lid output. Lid writes are confirmed asynchronously:
 * the write callbacks set isWriteEntryCoverOpen or isWriteEntryCoverClose, the write methods wait
 * up to about three seconds for that flag and retry on a background worker while it stays false. A
 * confirmed unlock starts a timer built from the bucket auto-close time, which relocks all lids on
 * completion when its flag argument is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Configuration;
using System.Collections;
using DeviceService;
using AutoScale.Business.Common.SystemClass;
using UserAuthority.Common;
using AutoScale.BLL;
using AutoScale.Model;
using PCManualScale;
using static AutoScale.Business.Common.SystemClass.RealTimeValueMS;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Interaction logic for ucBarcodeScanMS.xaml
    /// </summary>
    public partial class ucBarcodeScanMS : UserControl
    {
        /// <summary>
        /// Shared buffer of log lines handed to WriteReadmeLog; most writers clear it before adding
        /// a line, while netBarcode_DataReceived only appends to it.
        /// </summary>
        ArrayList arrLog;

        /// <summary>
        /// Name passed to every readme log entry; the constructor's stationName argument selects
        /// the device service but does not change this value.
        /// </summary>
        public string StationName = "PCManualScaleBarcode";
        /// <summary>
        /// Result of IsValidBarcode for the last scan: 91 to 95 are alarm codes handled in
        /// QueryBarcode, any other positive value is a bucket number used to build
        /// "EntryCoverOutput" plus the number as an output title; 0 makes WriteEntryCoverOpen do
        /// nothing.
        /// </summary>
        int BucketNo = 0;
        /// <summary>
        /// Bucket number of the open lid met last in the most recent poll, or 0 when none was open.
        /// </summary>
        int OpenedBucketNo = 0;
        /// <summary>
        /// Count of lid inputs that read "1" in the most recent poll; reset to 0 at the start of
        /// each read callback.
        /// </summary>
        int OpenedBucketQty = 0;
        /// <summary>
        /// Loop condition of the polling worker; set true in the constructor before polling starts
        /// and false on unload, which ends the loop after its current one-second sleep.
        /// </summary>
        bool ReadBucketState = false;

        /// <summary>
        /// Backing fields for the change-detecting properties below; true means the matching lid
        /// input read "0".
        /// </summary>
        bool _BucketOpenConnectorState_NO1 = false;
        bool _BucketOpenConnectorState_NO2 = false;
        bool _BucketOpenConnectorState_NO3 = false;
        bool _BucketOpenConnectorState_NO4 = false;
        bool _BucketOpenConnectorState_NO5 = false;
        bool _BucketOpenConnectorState_NO6 = false;
        bool _BucketOpenConnectorState_NO7 = false;
        bool _BucketOpenConnectorState_NO8 = false;
        bool _BucketOpenConnectorState_NO9 = false;
        bool _BucketOpenConnectorState_NO10 = false;

        /// <summary>
        /// Raised only when a scanned barcode matched the single open bucket and was added to it.
        /// </summary>
        public event FeedinTanks AfterFeedinTanks;
        public delegate void FeedinTanks();
        /// <summary>
        /// Relock timer: its StableTimes is the bucket auto-close time in milliseconds, and its
        /// completion closes all lids when the flag it reports is true.
        /// </summary>
        private StableTimesClass stSignalTimes;
        /// <summary>
        /// Static, so its value is shared by every instance of the control.
        /// </summary>
        public static bool _isBarcodeScan = true;
        public static bool isBarcodeScan
        {
            get
            {
                return _isBarcodeScan;
            }
            set
            {
                _isBarcodeScan = value;
            }
        }

        /// <summary>
        /// Serial port wrapper created by BarcodeScan; its DataReceived event drives QueryBarcode.
        /// </summary>
        NetRs232 netBarcode;

        /// <summary>
        /// Device service whose Name equals the constructor's stationName; its IP, Port and
        /// StationNo address every relay read and write.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds;
        /// <summary>
        /// Device groups looked up by name: lid inputs are polled, lid outputs are the unlock
        /// relays, and the scan-state group holds the relay titled "BarcodeScanState"; any of them
        /// is null when the station lacks that group.
        /// </summary>
        Group gEntryCoverInput;
        Group gEntryCoverOutput;
        Group gBarcodeScanState;

        /// <summary>
        /// Handshake flags: each write method sets its flag false, the matching completion callback
        /// sets it true, and the wait loop in the write method polls it.
        /// </summary>
        bool isWriteEntryCoverOpen = true;
        bool isWriteEntryCoverClose = true;

        /// <summary>
        /// One protocol object per operation, so each read or write completion arrives in its own
        /// handler and tells which operation finished.
        /// </summary>
        FatekProtocol fpEntryCoverInput;
        FatekProtocol fpEntryCoverClose;
        FatekProtocol fpEntryCoverOpen;
        FatekProtocol fpBarcodeScanState;

        /// <summary>
        /// Builds only the XAML; no device service, groups, timer or polling are set up.
        /// </summary>
        public ucBarcodeScanMS()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Wires the station's devices in order: groups, protocol handlers, the relock timer, then
        /// the polling loop, which needs all of them in place.
        /// </summary>
        public ucBarcodeScanMS(string stationName)
        {
            InitializeComponent();
            
            // FirstOrDefault leaves ds null for an unknown station name, and the check below then
            // returns before any handler or polling exists.
            ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == stationName).FirstOrDefault();            
            // The station's lid inputs and outputs and its scan-state relay, the relock timer (the
            // manual scale's bucket close time) and the lid polling.
            if (ds == null) return;
            gEntryCoverInput = ds.listGroups.Where(g => g.Name == "EntryCoverInput").FirstOrDefault();
            gEntryCoverOutput = ds.listGroups.Where(g => g.Name == "EntryCoverOutput").FirstOrDefault();
            gBarcodeScanState = ds.listGroups.Where(g => g.Name == "BarcodeScanState").FirstOrDefault();
            fpEntryCoverInput = new FatekProtocol();
            fpEntryCoverInput.ReadMixedDataComplete += fpEntryCoverInput_ReadMixedDataComplete;
            fpEntryCoverOpen = new FatekProtocol();
            fpEntryCoverOpen.WriteMixedDataComplete += fpEntryCoverOpen_WriteMixedDataComplete;
            fpEntryCoverClose = new FatekProtocol();
            fpEntryCoverClose.WriteMixedDataComplete += fpEntryCoverClose_WriteMixedDataComplete;
            fpBarcodeScanState = new FatekProtocol();
            fpBarcodeScanState.WriteMixedDataComplete += fpBarcodeScanState_WriteMixedDataComplete;
            stSignalTimes = new StableTimesClass();
            // The auto-close time is taken in seconds and converted to milliseconds with
            // truncation; for example 2.5 gives 2500.
            stSignalTimes.stableTimesModel = new StableTimesModel() { StableTimes = (int)(RealTimeValueMS.manualWeightingParameter.BucketAutoCloseTime * 1000) };
            stSignalTimes.StableTimesReadCompleted += stSignalTimes_StableTimesCompleted;
            // Must be true before BucketStateScan starts, otherwise the worker's while loop exits
            // at once.
            ReadBucketState = true;
            BucketStateScan();
        }

        /// <summary>
        /// Opens the barcode port from the "ScanBarcodeCOM" app setting, five comma-separated
        /// parts: port name, baud rate, parity as an integer enum value, data bits and stop bits as
        /// an integer enum value; for example "COM3,9600,0,8,1" gives Parity.None and StopBits.One.
        /// </summary>
        public void BarcodeScan()
        {
            try
            {
                //打开RS232端口
                string[] temp = ConfigurationManager.AppSettings["ScanBarcodeCOM"].ToString().Split(new char[] { ',' });
                // With any other part count the port is not opened and nothing is logged; a
                // missing setting or a non-numeric part throws and is logged by the catch below.
                if (temp.Count() == 5)
                {
                    netBarcode = new NetRs232(temp[0], int.Parse(temp[1]), (Parity)int.Parse(temp[2]),
                        int.Parse(temp[3]), (StopBits)int.Parse(temp[4]));
                    netBarcode.DataReceived += netBarcode_DataReceived;
                    // The open result is only logged; a false result does not stop the control.
                    bool b = netBarcode.Open();
                    arrLog.Clear(); arrLog.Add("条码扫描RS232端口开启结果:" + b.ToString().ToUpper());
                    Common.Log.GetIns().WriteReadmeLog(arrLog,
                        Common.Log.LogType.MS_MachineState, StationName);
                }
            }
            catch (Exception ex)
            { Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error); }
        }
        /// <summary>
        /// Logs each received code and hands it to QueryBarcode; that method rethrows its errors,
        /// which land here, are shown in a message box and logged.
        /// </summary>
        void netBarcode_DataReceived(object sender, string data)
        {
            try
            {
                arrLog.Add("扫描条码内容：" + data);
                Common.Log.GetIns().WriteReadmeLog(arrLog,
                  Common.Log.LogType.MS_MachineState, StationName);
                QueryBarcode(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error); ;
            }
        }

        /// <summary>
        /// Starts the lid polling loop on a BackgroundWorker so the one-second reads and sleeps
        /// stay off the calling thread.
        /// </summary>
        void BucketStateScan()
        {
            try
            {
                BackgroundWorker tb = new BackgroundWorker();
                try
                {
                    tb.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        // With no input group or an empty one the worker returns at once and no
                        // lid state is ever read.
                        if (gEntryCoverInput != null && gEntryCoverInput.listDevices.Count > 0)
                        {
                            // The address list is built once, so devices added to the group later
                            // are not polled.
                            List<string> iAddress = new List<string>();
                            foreach (Device d in gEntryCoverInput.listDevices)
                            {
                                iAddress.Add(d.IO_Address);
                            }
                            // Each pass issues one relay read and sleeps 1000 ms; values arrive in
                            // fpEntryCoverInput_ReadMixedDataComplete, not here.
                            while (ReadBucketState)
                            {
                                try
                                {
                                    ((FatekProtocolYH)fpEntryCoverInput).ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.读继电器, iAddress.ToArray());
                                }
                                catch (Exception ex)
                                {
                                    // A failed read is logged and the loop continues with the next
                                    // pass.
                                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                        }
                    };
                    tb.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        tb.Dispose();
                    };
                    tb.RunWorkerAsync();
                }
                catch
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }
        /// <summary>
        /// Matches each returned address to a device of the input group and maps its title to a
        /// bucket number, updating that bucket's property, the shared locking flag and the open-lid
        /// count.
        /// </summary>
        void fpEntryCoverInput_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                List<string> lsIAddress = new List<string>();
                // Reset before counting so the count reflects only this poll.
                OpenedBucketQty = 0;
                foreach (var key in pointValue.Keys)
                {
                    foreach (Device d in gEntryCoverInput.listDevices)
                    {
                        if (key == d.IO_Address)
                        {
                            int BucketNoTemp = 0;
                            switch (d.Title)
                            {
                                case "EntryCoverInput1":
                                    BucketNoTemp = 1;
                                    // "0" makes the property true; the setter relocks all lids
                                    // only when this differs from the previous poll.
                                    BucketOpenConnectorState_NO1 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO1 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput2":
                                    BucketNoTemp = 2;
                                    BucketOpenConnectorState_NO2 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO2 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput3":
                                    BucketNoTemp = 3;
                                    BucketOpenConnectorState_NO3 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO3 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput4":
                                    BucketNoTemp = 4;
                                    BucketOpenConnectorState_NO4 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO4 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput5":
                                    BucketNoTemp = 5;
                                    BucketOpenConnectorState_NO5 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO5 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput6":
                                    BucketNoTemp = 6;
                                    BucketOpenConnectorState_NO6 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO6 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput7":
                                    BucketNoTemp = 7;
                                    BucketOpenConnectorState_NO7 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO7 = pointValue[key] == "0";
                                    break;
                                case "EntryCoverInput8":
                                    BucketNoTemp = 8;
                                    BucketOpenConnectorState_NO8 = pointValue[key] == "0";
                                    RealTimeWeighing.BucketLocking_NO8 = pointValue[key] == "0";
                                    break;
                            }
                            // Only "1" counts as open; a value other than "0" or "1" counts as
                            // neither. For example inputs 3 and 5 reading "1" give a count of 2
                            // and OpenedBucketNo of whichever was met last.
                            if (pointValue[key] == "1")
                            {
                                OpenedBucketQty++;
                                OpenedBucketNo = BucketNoTemp;
                            }
                        }
                    }
                }
                // Keeps OpenedBucketNo at 0 when no lid is open, since the loop above never clears
                // it.
                if (OpenedBucketQty == 0) OpenedBucketNo = 0;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }
        /// <summary>
        /// The setter acts only on a change, so repeated polls with the same value send no relay
        /// writes.
        /// </summary>
        public bool BucketOpenConnectorState_NO1
        {
            get { return _BucketOpenConnectorState_NO1; }
            set
            {
                if (_BucketOpenConnectorState_NO1 != value)
                {
                    _BucketOpenConnectorState_NO1 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO2
        {
            get { return _BucketOpenConnectorState_NO2; }
            set
            {
                if (_BucketOpenConnectorState_NO2 != value)
                {
                    _BucketOpenConnectorState_NO2 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO3
        {
            get { return _BucketOpenConnectorState_NO3; }
            set
            {
                if (_BucketOpenConnectorState_NO3 != value)
                {
                    _BucketOpenConnectorState_NO3 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO4
        {
            get { return _BucketOpenConnectorState_NO4; }
            set
            {
                if (_BucketOpenConnectorState_NO4 != value)
                {
                    _BucketOpenConnectorState_NO4 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO5
        {
            get { return _BucketOpenConnectorState_NO5; }
            set
            {
                if (_BucketOpenConnectorState_NO5 != value)
                {
                    _BucketOpenConnectorState_NO5 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO6
        {
            get { return _BucketOpenConnectorState_NO6; }
            set
            {
                if (_BucketOpenConnectorState_NO6 != value)
                {
                    _BucketOpenConnectorState_NO6 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO7
        {
            get { return _BucketOpenConnectorState_NO7; }
            set
            {
                if (_BucketOpenConnectorState_NO7 != value)
                {
                    _BucketOpenConnectorState_NO7 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO8
        {
            get { return _BucketOpenConnectorState_NO8; }
            set
            {
                if (_BucketOpenConnectorState_NO8 != value)
                {
                    _BucketOpenConnectorState_NO8 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO9
        {
            get { return _BucketOpenConnectorState_NO9; }
            set
            {
                if (_BucketOpenConnectorState_NO9 != value)
                {
                    _BucketOpenConnectorState_NO9 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        public bool BucketOpenConnectorState_NO10
        {
            get { return _BucketOpenConnectorState_NO10; }
            set
            {
                if (_BucketOpenConnectorState_NO10 != value)
                {
                    _BucketOpenConnectorState_NO10 = value;
                    ConnectorBucketEntryCoverOpenClose(value);
                }
            }
        }
        /// <summary>
        /// A true state relocks every lid output; a false state clears StableTimesFlag on the timer
        /// model, which fpEntryCoverOpen_WriteMixedDataComplete sets before starting the timer.
        /// </summary>
        void ConnectorBucketEntryCoverOpenClose(bool isClose)
        {
            if (isClose)
                WriteEntryCoverClose();
            else
                stSignalTimes.stableTimesModel.StableTimesFlag = false;
        }

        /// <summary>
        /// Validates a scanned code and either raises an alarm with the scan-state relay set to 1
        /// or unlocks the scanned bucket's lid.
        /// </summary>
        public void QueryBarcode(string data)
        {
            try
            {
                // Clears the scan-state relay before validation so a new scan starts from the
                // non-error state.
                WriteBarcodeScanState(0);
                //开启料桶盖需要验证一次条码
                B_MainForm b = new B_MainForm();

                // Codes 91 to 95 are alarms; each sets the relay to 1 and shows a modal box
                // through Dispatcher.Invoke, which blocks this thread until the box closes.
                BucketNo = b.IsValidBarcode(data);
                switch (BucketNo)
                {
                    case 91:
                        WriteBarcodeScanState(1);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A0011").ToString(), true).ShowDialog();
                        }));
                        break;
                    case 92:
                        WriteBarcodeScanState(1);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A0012").ToString(), true).ShowDialog();
                        }));
                        break;
                    case 93:
                        WriteBarcodeScanState(1);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A0013").ToString(), true).ShowDialog();
                        }));
                        break;
                    case 94:
                        WriteBarcodeScanState(1);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A0014").ToString(), true).ShowDialog();
                        }));
                        break;
                    case 95:
                        WriteBarcodeScanState(1);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            new WMsgBox("ALARM", "95: 无对应多级连接器", true).ShowDialog();
                        }));
                        break;
                    // Any other code is treated as a bucket number; zero or negative values reach
                    // WriteEntryCoverOpen only in the no-open-lid branch, where its BucketNo check
                    // makes it do nothing.
                    default:
                        if (OpenedBucketQty > 1)
                        {
                            WriteBarcodeScanState(1);
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                new WMsgBox("ALARM","93:多个桶盖被打开", true).ShowDialog();
                            }));
                        }
                        else if (OpenedBucketQty == 1)
                        {
                            // For example a scan of bucket 4 with only lid 4 open unlocks it,
                            // records the barcode and shows "code-4"; with only lid 6 open it
                            // raises the mismatch alarm instead.
                            if (BucketNo != OpenedBucketNo)
                            {
                                WriteBarcodeScanState(1);
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                new WMsgBox("ALARM", "94: 原料与打开的桶号不匹配",true).ShowDialog();
                                }));
                            }
                            else
                            {
                                // The unlock runs first and blocks for up to about three seconds
                                // waiting for confirmation, before the barcode is recorded and the
                                // event raised.
                                WriteEntryCoverOpen();
                                //添加条码
                                MaterialBarcodeModel mb = new MaterialBarcodeModel();
                                mb.Barcode = data;
                                mb.op1 = Mtd.UserName;
                                b.AddBarcodeToBucket(mb);
                                if (AfterFeedinTanks != null) AfterFeedinTanks();
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                    //提示扫码物料
                                    new WMsgBox(Application.Current.FindResource("A0047").ToString(), data + "-" + BucketNo).ShowDialog();
                                }));
                            }
                        }
                        else
                        {
                            // With no lid open the scanned bucket is unlocked without recording
                            // the barcode or raising AfterFeedinTanks.
                            WriteEntryCoverOpen();
                        }
                        break;
                }
            }
            catch
            {
                // Rethrown unchanged so netBarcode_DataReceived reports it.
                throw;
            }
        }
       
        /// <summary>
        /// Writes the single scan-state relay; 1 is written on every alarm path and 0 before
        /// validation. A missing device skips the write, and a null group throws and is logged.
        /// </summary>
        void WriteBarcodeScanState(int state)
        {
            try
            {
                Device d = gBarcodeScanState.listDevices.Where(p => p.Title == "BarcodeScanState").FirstOrDefault();
                if (d != null)
                {
                    string[,] comWrite = new string[1, 2];
                    comWrite[0, 0] = d.IO_Address;
                    comWrite[0, 1] = state.ToString();
                    ((FatekProtocolYH)fpBarcodeScanState).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.写继电器, comWrite);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }

        /// <summary>
        /// Acts only when the first value in the returned dictionary is "0", the same test the lid
        /// callbacks use for a completed write.
        /// </summary>
        void fpBarcodeScanState_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    arrLog.Clear(); arrLog.Add("条码扫描结果正确，错误指示");
                    Common.Log.GetIns().WriteReadmeLog(arrLog,
                        Common.Log.LogType.MS_MachineState, StationName);
                }
            }
            catch (Exception ex)
            { Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error); }
        }

        /// <summary>
        /// Unlocks the lid of BucketNo and clears the scan-state relay in one write, then waits for
        /// fpEntryCoverOpen_WriteMixedDataComplete to confirm it.
        /// </summary>
        void WriteEntryCoverOpen()
        {
            try
            {
                // Cleared before the write so a confirmation from an earlier write cannot satisfy
                // this wait.
                isWriteEntryCoverOpen = false;
                if (BucketNo > 0)
                {
                    // When no lid is open all lid outputs are relocked first, a blocking write
                    // with its own wait and retry.
                    if (OpenedBucketQty == 0)
                    {
                        WriteEntryCoverClose();
                    }
                    Device d = gEntryCoverOutput.listDevices.Where(p => p.Title == "EntryCoverOutput" + BucketNo.ToString()).FirstOrDefault();
                    Device bsI = gBarcodeScanState.listDevices.Where(p => p.Title == "BarcodeScanState").FirstOrDefault();
                    if (d != null)
                    {
                        string[,] comWrite = new string[2, 2];
                        comWrite[0, 0] = d.IO_Address;
                        comWrite[0, 1] = "1";
                        comWrite[1, 0] = bsI.IO_Address;
                        comWrite[1, 1] = "0";
                        ((FatekProtocolYH)fpEntryCoverOpen).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.写继电器, comWrite);

                        // Waits at most 30 steps of 100 ms, about three seconds, ending early once
                        // the callback sets the flag.
                        Task t = new Task(() =>
                        {
                            for (int i = 0; i * 100 < 3000; i++)
                            {
                                if (isWriteEntryCoverOpen) { break; }
                                else System.Threading.Thread.Sleep(100);
                            }
                        });
                        try
                        {
                            t.Start();
                            t.Wait();
                            t.Dispose();
                        }
                        finally { if (t != null) t.Dispose(); }

                        // Without confirmation the whole method runs again on a new worker,
                        // clearing the flag and rewriting; this repeats until a confirmation
                        // arrives or BucketNo drops to 0.
                        if (!isWriteEntryCoverOpen)
                        {
                            BackgroundWorker tb = new BackgroundWorker();
                            try
                            {
                                tb.DoWork += delegate (object send, DoWorkEventArgs args)
                                {
                                    WriteEntryCoverOpen();
                                };
                                tb.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                                {
                                    tb.Dispose();
                                };
                                tb.RunWorkerAsync();
                            }
                            finally { if (tb != null) tb.Dispose(); }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }
        /// <summary>
        /// On a confirmed unlock, releases the wait in WriteEntryCoverOpen and starts the relock
        /// timer with its flag set, so the lids close again after the auto-close time.
        /// </summary>
        void fpEntryCoverOpen_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    isWriteEntryCoverOpen = true;
                    stSignalTimes.stableTimesModel.StableTimesFlag = true;
                    stSignalTimes.Start();
                    arrLog.Clear(); arrLog.Add(string.Format("料桶{0}，入料盖开锁完成", BucketNo));
                    Common.Log.GetIns().WriteReadmeLog(arrLog,
                        Common.Log.LogType.MS_MachineState, StationName);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }

        /// <summary>
        /// Writes "0" to every lid output in one command, then waits and retries exactly as
        /// WriteEntryCoverOpen does, using isWriteEntryCoverClose.
        /// </summary>
        void WriteEntryCoverClose()
        {
            try
            {
                isWriteEntryCoverClose = false;
                if (gEntryCoverOutput != null && gEntryCoverOutput.listDevices.Count > 0)
                {
                    // For example three output devices give a 3 by 2 array of address and "0"
                    // pairs.
                    int c = gEntryCoverOutput.listDevices.Count;
                    string[,] comWrite = new string[c, 2];
                    int i;
                    for (i = 0; i < c; i++)
                    {
                        comWrite[i, 0] = gEntryCoverOutput.listDevices[i].IO_Address;
                        comWrite[i, 1] = "0";
                    }
                    ((FatekProtocolYH)fpEntryCoverClose).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.写继电器, comWrite);

                    Task t = new Task(() =>
                    {
                        for (int n = 0; n * 100 < 3000; n++)
                        {
                            if (isWriteEntryCoverClose) { break; }
                            else System.Threading.Thread.Sleep(100);
                        }
                    });
                    try
                    {
                        t.Start();
                        t.Wait();
                        t.Dispose();
                    }
                    finally { if (t != null) t.Dispose(); }

                    if (!isWriteEntryCoverClose)
                    {
                        BackgroundWorker tb = new BackgroundWorker();
                        try
                        {
                            tb.DoWork += delegate (object send, DoWorkEventArgs args)
                            {
                                WriteEntryCoverClose();
                            };
                            tb.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                            {
                                tb.Dispose();
                            };
                            tb.RunWorkerAsync();
                        }
                        finally { if (tb != null) tb.Dispose(); }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }

        }
        /// <summary>
        /// Relocks one bucket's output with a single write and no wait or retry; every
        /// parameterless call in this control binds to the overload above, since C# prefers the
        /// candidate that needs no default argument.
        /// </summary>
        void WriteEntryCoverClose(int BucketNO = 0)
        {
            try
            {
                if (BucketNO > 0)
                {
                    Device d = gEntryCoverOutput.listDevices.Where(p => p.Title == "EntryCoverOutput" + BucketNO.ToString()).FirstOrDefault();
                    if (d != null)
                    {
                        ((FatekProtocolYH)fpEntryCoverClose).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.写继电器,
                            new string[,] { { d.IO_Address, "0" } });
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }
        /// <summary>
        /// On a confirmed relock, releases the wait in WriteEntryCoverClose and stops the relock
        /// timer; the log names the current BucketNo, not the buckets written.
        /// </summary>
        void fpEntryCoverClose_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    isWriteEntryCoverClose = true;
                    stSignalTimes.Stop();
                    arrLog.Clear(); arrLog.Add(string.Format("料桶{0}，入料盖关锁完成", BucketNo));
                    Common.Log.GetIns().WriteReadmeLog(arrLog, Common.Log.LogType.MS_MachineState, StationName);
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
            }
        }

        /// <summary>
        /// Timer completion; the argument is unboxed as a bool, and only true relocks all lids.
        /// </summary>
        void stSignalTimes_StableTimesCompleted(object StableTimesFlag)
        {
            try
            {
                if ((bool)StableTimesFlag)
                {
                    WriteEntryCoverClose();
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.MS_Error);
                MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Stops the polling loop after its current sleep and sets BucketNo to 0, so a pending
        /// unlock retry returns without writing.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            BucketNo = 0;
            ReadBucketState = false;
        }
    }
}
