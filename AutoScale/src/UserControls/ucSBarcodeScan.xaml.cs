/*
 * Connects a serial barcode scanner to a PLC reached through FatekProtocol, checks each scanned
 * code against the buckets that are open and writes a result code back to the PLC. Loading the
 * control looks up the device service and the "BucketsAndBarcode" device group, creates the
 * protocol objects, opens the scanner port and starts a background loop that reads the bucket-open
 * inputs once a second. Each read result rebuilds OpenedBucketQty and OpenedBucketNo and the
 * per-bucket lock flags on the shared real-time object, and QueryBarcode reads these counts when a
 * scan arrives. Every result write sets the scan-complete coil; its completion callback waits up
 * to eight seconds and clears the coil and bucket number unless WriteScanData runs again first,
 * which it detects through WaitingScan. Unloading stops the polling loop and closes the port.
 */
using AutoScale.Business.Common.SystemClass;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DeviceService;
using UserAuthority.Common;

using System.ComponentModel;
using AutoScale.Model;
using AutoScale.BLL;
using Common;

using Mtd = UserAuthority.Common.Mtd;

namespace AutoScale.UserControls
{
    /// <summary>
    /// ucSBarcodeScan.xaml 的交互逻辑
    /// </summary>
    public partial class ucSBarcodeScan : UserControl
    {
        /// <summary>
        /// 单闸门机台的实时值(料桶锁定状态写在这里)
        /// </summary>
        static AutoScale.Business.PropertyUI.SRealTimeWeighingNotify Ax { get { return SRealTimeValue.RealTimeWeighing; } }

        /// <summary>
        /// 大料桶状态
        /// </summary>
        Group gg;
        /// <summary>
        /// Reads the bucket-open inputs each polling cycle; its results arrive in
        /// fpBarcodeRead_ReadSeriesDataComplete.
        /// </summary>
        DeviceService.FatekProtocol fpBarcodeRead;

        /// <summary>
        /// IO写入1
        /// </summary>
        DeviceService.FatekProtocol fpBarcodeWrite1;

        /// <summary>
        /// IO写入0
        /// </summary>
        DeviceService.FatekProtocol fpBarcodeWrite2;

        /// <summary>
        /// 扫描枪串口
        /// </summary>
        NetRs232 nrs;

        /// <summary>
        /// 放料后事件
        /// </summary>
        public event FeedinTanks AfterFeedinTanks;
        /// <summary>
        /// Handlers take no arguments and are raised on the thread that delivered the scan, before
        /// the confirmation dialog is shown.
        /// </summary>
        public delegate void FeedinTanks();

        public ucSBarcodeScan()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before scan() starts the worker so the polling loop's condition is already true
            // when it begins; Unloaded sets it back to false.
            ReadBucketState = true;
            // FirstOrDefault gives null when no group has this name, and the later device lookups
            // in scan() then throw into its catch, which only logs.
            gg = ds.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();

            fpBarcodeRead = new FatekProtocol();
            fpBarcodeRead.ReadSeriesDataComplete += fpBarcodeRead_ReadSeriesDataComplete;

            // Only this writer has a completion handler, so only result writes start the delayed
            // reset; the reset itself goes through fpBarcodeWrite2 and does not call back.
            fpBarcodeWrite1 = new FatekProtocol();
            fpBarcodeWrite1.WriteMixedDataComplete += fpBarcodeWrite1_WriteMixedDataComplete;

            fpBarcodeWrite2 = new FatekProtocol();

            scan();
        }

        /// <summary>
        /// A field initializer, so it runs before the constructor and is set when Loaded fires; it
        /// is null if no device service has this name.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SMicroScale01").FirstOrDefault();

        /// <summary>
        /// 监控料桶开关状态
        /// </summary>
        private bool ReadBucketState = false;

        /// <summary>
        /// 扫描扫描枪
        /// </summary>
        private void scan()
        {
            try
            {
                List<string> log = new List<string>();

                //打开扫码枪串口
                string[] parms = SysteSetting.ScanBarcodeCOM.Split(new char[] { ',' });
                // The setting is read as port name, baud rate, parity, data bits and stop bits,
                // the last four as integers; with fewer than five parts the method returns without
                // opening the port or starting the bucket polling, and a part that fails to parse
                // is logged by the catch.
                if (parms.Count() < 5) return;
                nrs = new NetRs232(parms[0], Int32.Parse(parms[1]), (Parity)Int32.Parse(parms[2]), Int32.Parse(parms[3]), (StopBits)Int32.Parse(parms[4]));
                nrs.DataReceived += nrs_DataReceived;
                bool Ops = nrs.Open();
                log.Add("条码扫描RS232端口开启结果:" + Ops.ToString().ToUpper());
                // The open result is logged whether it is true or false; a port that fails to open
                // still leaves polling to start below.
                Common.Log.GetIns().WriteReadmeLog(log, Log.LogType.BarcodeScan);

                //监控料桶开关状态
                var d = gg.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                // The loop checks ReadBucketState once per pass, so after Unloaded clears it the
                // worker ends within about one second and then disposes itself.
                var bw = new System.ComponentModel.BackgroundWorker();
                bw.DoWork += (send, args) =>
                {
                    while (ReadBucketState)
                    {
                        // d was looked up once before the loop; an exception thrown here ends the
                        // loop, and RunWorkerCompleted only disposes the worker without reading
                        // args.Error.
                        fpBarcodeRead.ReadSeriesData(ds.IP, Int32.Parse(ds.Port), ds.StationNo, CommandCode.ReadSeriesData_0444, d.IO_Address, d.Length);
                        Thread.Sleep(1000);
                    }
                };
                bw.RunWorkerCompleted += (send, args) =>
                {
                    bw.Dispose();
                };

                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// 扫描枪读码后核对
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        private void nrs_DataReceived(object sender, string data)
        {
            try
            {
                // Exceptions rethrown by QueryBarcode stop here, where they are shown and logged
                // so they do not reach the port's reader.
                QueryBarcode(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// 料桶开关状态
        /// </summary>
        private void fpBarcodeRead_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                List<string> log = new List<string>();

                // The count is rebuilt from zero on every poll, so a scan sees only the state of
                // the latest completed read.
                OpenedBucketQty = 0;
                //获取桶号的PLC地址偏移量
                Device d = gg.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                // Keys and the device address carry the input number in characters 3–4; for
                // example, if the address holds "05" there, addressIndex is 4, so a key holding
                // "07" maps to bucket 3 and the first input is always bucket 1.
                int addressIndex = Int32.Parse(d.IO_Address.Substring(3, 2)) - 1;
                int bucketNo;
                foreach (var item in pointValue.Keys)
                {
                    bucketNo = Int32.Parse(item.Substring(3, 2)) - addressIndex;
                    switch (bucketNo)
                    {
                        case 1:
                            // A value of "0" means the bucket is locked and any other value
                            // unlocks it; buckets numbered outside 1–10 change no flag but are
                            // still counted below when their value is "1".
                            SRealTimeValue.RealTimeWeighing.BucketLocking_NO1 = pointValue[item] == "0" ? true : false;
                            break;
                        case 2:
                            Ax.BucketLocking_NO2 = pointValue[item] == "0" ? true : false;
                            break;
                        case 3:
                            Ax.BucketLocking_NO3 = pointValue[item] == "0" ? true : false;
                            break;
                        case 4:
                            Ax.BucketLocking_NO4 = pointValue[item] == "0" ? true : false;
                            break;
                        case 5:
                            Ax.BucketLocking_NO5 = pointValue[item] == "0" ? true : false;
                            break;
                        case 6:
                            Ax.BucketLocking_NO6 = pointValue[item] == "0" ? true : false;
                            break;
                        case 7:
                            Ax.BucketLocking_NO7 = pointValue[item] == "0" ? true : false;
                            break;
                        case 8:
                            Ax.BucketLocking_NO8 = pointValue[item] == "0" ? true : false;
                            break;
                        case 9:
                            Ax.BucketLocking_NO9 = pointValue[item] == "0" ? true : false;
                            break;
                        case 10:
                            Ax.BucketLocking_NO10 = pointValue[item] == "0" ? true : false;
                            break;
                    }

                    if (pointValue[item] == "1")
                    {
                        OpenedBucketQty++;
                        // When several buckets are open this keeps the last one seen, which
                        // QueryBarcode does not use because it rejects that case with code 96.
                        OpenedBucketNo = bucketNo;
                    }
                }

                // Resets the bucket number only when nothing is open, so a single open bucket
                // keeps its number for comparison with the scanned index.
                if (OpenedBucketQty == 0) OpenedBucketNo = 0;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// 核对扫描数据
        /// </summary>
        /// <param name="data"></param>
        public void QueryBarcodeYSZ(string data)
        {
            // AlarmCode is never set in this method, so the alarm record below is added only if
            // AlarmModel supplies a code itself.
            AlarmModel TimeOutCollect_Am = new AlarmModel();
            TimeOutCollect_Am.AlarmNote = data;
            TimeOutCollect_Am.AlarmGroup = "E3";

            try
            {
                B_MainForm b = new B_MainForm();
                //检查扫描的码是否为允许的条码
                int barcodeIndex = b.IsValidBarcode(data);

                // Unlike QueryBarcode, the index is written and the barcode recorded without
                // checking the rejection codes or the open buckets.
                WriteScanData(barcodeIndex);

                Model.MaterialBarcodeModel mb = new Model.MaterialBarcodeModel();
                mb.Barcode = data;
                mb.op1 = Mtd.UserName;
                b.AddBarcodeToBucket(mb);

                //自动投料
                if (AfterFeedinTanks != null) AfterFeedinTanks();
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Dispatcher.Invoke runs the dialog on the UI thread and waits until it is
                    // closed; the PLC write and the bucket record are already done by then.
                    WMsgBox box = new WMsgBox(Application.Current.FindResource("A0047").ToString(), data);
                    box.ShowDialog();
                }));

                if (!string.IsNullOrEmpty(TimeOutCollect_Am.AlarmCode)) b.AddAlarmLog(TimeOutCollect_Am);

            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 核对扫描数据
        /// </summary>
        /// <param name="data"></param>
        public void QueryBarcode(string data)
        {
            AlarmModel TimeOutCollect_Am = new AlarmModel();
            TimeOutCollect_Am.AlarmNote = data;
            TimeOutCollect_Am.AlarmGroup = "E3";

            try
            {
                B_MainForm b = new B_MainForm();
                //检查扫描的码是否为允许的条码
                int barcodeIndex = b.IsValidBarcode(data);

                // IsValidBarcode returns either a rejection code from 91 to 94 or a bucket index;
                // each rejection code is written to the PLC, shown in a modal alarm and stored as
                // an alarm record with its resource key.
                switch (barcodeIndex)
                {
                    case 91:
                        // The PLC write comes before the dialog, so the PLC gets the result while
                        // the operator still has the alarm open.
                        WriteScanData(barcodeIndex);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox box = new WMsgBox("ALARM", "91: " + Application.Current.FindResource("A0011").ToString(), true);
                            box.ShowDialog();
                        }));
                        TimeOutCollect_Am.AlarmCode = "91";
                        TimeOutCollect_Am.AlarmMsg = "A0011";
                        break;
                    case 92:
                        WriteScanData(barcodeIndex);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox box = new WMsgBox("ALARM", "92: " + Application.Current.FindResource("A0012").ToString(), true);
                            box.ShowDialog();
                        }));
                        TimeOutCollect_Am.AlarmCode = "92";
                        TimeOutCollect_Am.AlarmMsg = "A0012";
                        break;
                    case 93:
                        WriteScanData(barcodeIndex);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox box = new WMsgBox("ALARM", "93: " + Application.Current.FindResource("A0013").ToString(), true);
                            box.ShowDialog();
                        }));
                        TimeOutCollect_Am.AlarmCode = "93";
                        TimeOutCollect_Am.AlarmMsg = "A0013";
                        break;
                    case 94:
                        WriteScanData(barcodeIndex);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox box = new WMsgBox("ALARM", "94: " + Application.Current.FindResource("A0014").ToString(), true);
                            box.ShowDialog();
                        }));
                        TimeOutCollect_Am.AlarmCode = "94";
                        TimeOutCollect_Am.AlarmMsg = "A0014";
                        break;
                    default:
                        // More than one open bucket means the scan cannot be matched; code 96 is
                        // written and shown, but AlarmCode stays empty, so no alarm record is
                        // added.
                        if (OpenedBucketQty > 1)
                        {
                            WriteScanData(96);
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                WMsgBox box = new WMsgBox("ALARM", "96:" + Application.Current.FindResource("A0016").ToString(), true);
                                box.ShowDialog();
                            }));
                        }
                        else if (OpenedBucketQty == 1)
                        {
                            // With exactly one open bucket the scanned index must equal its
                            // number; for example, index 3 with bucket 5 open is written as 95 and
                            // stored as an alarm.
                            if (barcodeIndex != OpenedBucketNo)
                            {

                                WriteScanData(95);
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    WMsgBox box = new WMsgBox("ALARM", "95: " + Application.Current.FindResource("A0015").ToString(), true);
                                    box.ShowDialog();
                                }));
                                TimeOutCollect_Am.AlarmCode = "95";
                                TimeOutCollect_Am.AlarmMsg = "A0015";
                            }
                            else
                            {
                                // A match writes the bucket index, records the barcode under the
                                // current user and raises AfterFeedinTanks before the confirmation
                                // dialog blocks this thread.
                                WriteScanData(barcodeIndex);

                                Model.MaterialBarcodeModel mb = new Model.MaterialBarcodeModel();
                                mb.Barcode = data;
                                mb.op1 = Mtd.UserName;
                                b.AddBarcodeToBucket(mb);

                                //自动投料
                                if (AfterFeedinTanks != null) AfterFeedinTanks();
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    WMsgBox box = new WMsgBox(Application.Current.FindResource("A0047").ToString(), data);
                                    box.ShowDialog();
                                }));

                            }
                        }
                        else
                        {
                            // With no bucket open the index is still written to the PLC, but no
                            // barcode record, event, dialog or alarm follows.
                            WriteScanData(barcodeIndex);
                        }
                        break;
                }

                // Only cases that set AlarmCode reach this line with a code: 91–95 do, and 96 does
                // not.
                if (!string.IsNullOrEmpty(TimeOutCollect_Am.AlarmCode)) b.AddAlarmLog(TimeOutCollect_Am);
            }
            catch
            {
                // Rethrows with the original stack trace so nrs_DataReceived shows and logs the
                // error.
                throw;
            }
        }

        /// <summary>
        /// 写入扫描后数据
        /// </summary>
        /// <param name="i"></param>
        private void WriteScanData(int i)
        {
            try
            {
                Device d1 = gg.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d2 = gg.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();

                // Sets the scan-complete coil to "1" and writes the result code as a four-digit
                // value from Convert10To16.
                string[,] parms = { { d1.IO_Address, "1" }, { d2.IO_Address, new Function().Convert10To16(i, 4) } };

                fpBarcodeWrite1.WriteMixedData(ds.IP, Int32.Parse(ds.Port), ds.StationNo, CommandCode.WriteContinousCoildMixedData_0Fh, parms);

                // Clearing the flag makes a reset wait still running from an earlier write stop
                // early and skip its reset, so it cannot wipe this newer result.
                WaitingScan = false;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// 扫描完成IO 1写入回调
        /// </summary>
        private void fpBarcodeWrite1_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Only a completion whose first entry is "0" starts the wait and reset; other
                // results leave the coil as written.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    WaitingScan = true;
                    // t.Wait() blocks this callback for up to about eight seconds, checking
                    // WaitingScan once a second.
                    using (Task t = new Task(() =>
                    {
                        int i = 0;
                        while (i < 8 && WaitingScan)
                        {
                            Thread.Sleep(1000);
                            i++;
                        }
                    }))
                    {
                        t.Start();
                        t.Wait();
                    }

                    // Still true means no new WriteScanData ran during the wait, so the coil and
                    // bucket number are returned to 0.
                    if (WaitingScan)
                    {
                        Device d1 = gg.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                        Device d2 = gg.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();

                        string[,] parms = { { d1.IO_Address, "0" }, { d2.IO_Address, new Function().Convert10To16(0, 4) } };

                        // Sent through the second writer, which has no completion handler, so this
                        // reset does not start another wait.
                        fpBarcodeWrite2.WriteMixedData(ds.IP, Int32.Parse(ds.Port), ds.StationNo, CommandCode.WriteContinousCoildMixedData_0Fh, parms);

                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// Starts true; WriteScanData clears it and the write callback sets it again before its
        /// wait.
        /// </summary>
        private bool WaitingScan = true;
        //已开启料桶号，默认为0
        private int OpenedBucketNo = 0;
        //料桶开启数量，默认为0
        private int OpenedBucketQty = 0;

        /// <summary>
        /// Stopping the flag ends the polling worker; the handler is removed before Close so no
        /// scan arrives during shutdown, and the null check covers a scan() that returned before
        /// creating the port.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ReadBucketState = false;
            if (nrs != null)
            {
                nrs.DataReceived -= nrs_DataReceived;
                nrs.Close();
                nrs = null;
            }
        }
    }
}
