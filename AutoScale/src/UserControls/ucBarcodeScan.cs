/*
 * Checks each scanned material barcode against the bucket the PLC reports as open, and writes a
 * result code back to the PLC. On load it opens the serial scanner when isBarcodeScan is true. It
 * also starts a background loop that reads the bucket open bits once a second. The read callback
 * sets the lock lamps and the shared counters OpenedBucketQty and OpenedBucketNo. QueryBarcode
 * reads those counters, chooses a result code and sends it through WriteScanData; on success it
 * records the barcode and raises AfterFeedinTanks. The write-complete callback starts an 8-second
 * timer that clears the result unless another scan is written first.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AutoScale.BLL;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using Common;
using DeviceService;
using Mtd = UserAuthority.Common.Mtd;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 微量秤机台(MMicroScale01)的投料扫码防呆, 与单闸门机台的 ucSBarcodeScan 同一做法: 扫描枪(ScanBarcodeCOM)读到的物料条码
    /// 核对后把结果码(桶号, 或 91~96 的错误码)与"扫码完成"写给 PLC(BucketsAndBarcode 组), PLC 的开桶状态每秒读回料桶锁定灯;
    /// 开着的正是条码的料桶时记下条码并触发 AfterFeedinTanks. isBarcodeScan 为 false 时扫描枪由宿主窗口开, 宿主把条码交给 QueryBarcode.
    /// 宿主把它隐藏着加进画面, 没有自己的视图.
    /// </summary>
    public class ucBarcodeScan : UserControl
    {
        public delegate void FeedinTanks();
        public event FeedinTanks AfterFeedinTanks;

        /// <summary>
        /// Static, so one setting covers every instance on every station; it is read only in
        /// UserControl_Loaded, so changing it has no effect on a control that is already loaded.
        /// </summary>
        static bool _isBarcodeScan = true;
        public static bool isBarcodeScan
        {
            get { return _isBarcodeScan; }
            set { _isBarcodeScan = value; }
        }

        /// <summary>
        /// Selects the device entry from LoadDeviceXml.listDeviceServices by name; subclasses
        /// override it to point the same logic at another machine.
        /// </summary>
        protected virtual string StationName { get { return "MMicroScale01"; } }

        /// <summary>
        /// 料桶锁定灯所在的实时值(BucketLocking_NO1...)
        /// </summary>
        protected virtual object RealTimeWeighing { get { return RealTimeValue.RealTimeWeighing; } }

        /// <summary>
        /// false: 不连 PLC(ucBarcodeScanNoPLC), 合格的条码即记入其料桶
        /// </summary>
        protected virtual bool UsesPLC { get { return true; } }

        Business.Common.SystemClass.DeviceService ds;
        Group gg;
        /// <summary>
        /// The polling read, the result write and the delayed clear each use their own protocol
        /// object. The clear goes through fpBarcodeWrite2, which has no completion handler, so it
        /// never restarts the clear timer.
        /// </summary>
        FatekProtocol fpBarcodeRead = new FatekProtocol();
        FatekProtocol fpBarcodeWrite1 = new FatekProtocol();
        FatekProtocol fpBarcodeWrite2 = new FatekProtocol();
        NetRs232 nrs;
        /// <summary>
        /// Loop flag for the polling thread; Unloaded sets it false and the thread ends after its
        /// current one-second sleep.
        /// </summary>
        bool ReadBucketState = false;
        /// <summary>
        /// False from the moment a result is written; the clear timer checks it every second and
        /// quits when it is false, so a new scan cancels a pending clear.
        /// </summary>
        bool WaitingScan = true;
        /// <summary>
        /// Written by the polling callback and read by QueryBarcode. OpenedBucketNo is 0 when no
        /// bucket is open; with several open it keeps the last one met in the key order.
        /// </summary>
        int OpenedBucketNo = 0;
        int OpenedBucketQty = 0;

        public ucBarcodeScan()
        {
            Loaded += UserControl_Loaded;
            Unloaded += (s, e) => { ReadBucketState = false; };
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isBarcodeScan)
                {
                    // Expects five comma-separated fields; the third and fifth are cast to the
                    // Parity and StopBits enums, so 0 means Parity.None and 1 means StopBits.One.
                    // With fewer than five fields the whole method returns, so PLC polling is not
                    // started either.
                    string[] parms = SysteSetting.ScanBarcodeCOM.Split(',');
                    if (parms.Count() < 5) return;
                    nrs = new NetRs232(parms[0], Int32.Parse(parms[1]), (Parity)Int32.Parse(parms[2]), Int32.Parse(parms[3]), (StopBits)Int32.Parse(parms[4]));
                    // Exceptions from QueryBarcode are logged here, so a bad scan cannot escape
                    // the receive callback.
                    nrs.DataReceived += (s, data) =>
                    {
                        try { QueryBarcode(data); }
                        catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan); }
                    };
                    Log.GetIns().WriteReadmeLog(new List<string>() { "条码扫描RS232端口开启结果:" + nrs.Open().ToString().ToUpper() }, Log.LogType.BarcodeScan);
                }
                // Without a PLC there is no polling and no lamp update; OpenedBucketQty stays 0
                // and QueryBarcode records every barcode that passes.
                if (!UsesPLC)
                    return;
                // If the station or the BucketsAndBarcode group is missing, a later line throws
                // and the catch logs it, so polling never starts.
                ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == StationName).FirstOrDefault();
                gg = ds.listGroups.Where(g => g.Name == "BucketsAndBarcode").FirstOrDefault();
                fpBarcodeRead.ReadSeriesDataComplete += fpBarcodeRead_ReadSeriesDataComplete;
                fpBarcodeWrite1.WriteMixedDataComplete += fpBarcodeWrite1_WriteMixedDataComplete;
                //监控料桶开关状态
                Business.Common.SystemClass.Device d = gg.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                ReadBucketState = true;
                // Reads once per second for as long as ReadBucketState is true; as a background
                // thread it does not keep the process alive.
                Thread t = new Thread(() =>
                {
                    while (ReadBucketState)
                    {
                        fpBarcodeRead.ReadSeriesData(ds.IP, Int32.Parse(ds.Port), ds.StationNo, CommandCode.ReadSeriesData_0444, d.IO_Address, d.Length);
                        Thread.Sleep(1000);
                    }
                });
                t.IsBackground = true;
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// 料桶开关状态: "0" 锁定, "1" 开; 桶号由地址第 4~5 位相对 IsBucketOpen 起点算出
        /// </summary>
        private void fpBarcodeRead_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Recounted from zero on every read, so the count matches only the latest
                // snapshot.
                OpenedBucketQty = 0;
                Business.Common.SystemClass.Device d = gg.listDevices.Where(p => p.Title == "IsBucketOpen").FirstOrDefault();
                // Characters 4 to 5 of the start address, minus one. If IsBucketOpen has "05"
                // there, addressIndex is 4; a key with "05" is bucket 1 and a key with "07" is
                // bucket 3.
                int addressIndex = Int32.Parse(d.IO_Address.Substring(3, 2)) - 1;
                foreach (string item in pointValue.Keys)
                {
                    int bucketNo = Int32.Parse(item.Substring(3, 2)) - addressIndex;
                    // The lamp is found by reflection as BucketLocking_NO plus the bucket number.
                    // A bucket with no such property still counts as open; it just has no lamp.
                    System.Reflection.PropertyInfo locking = RealTimeWeighing.GetType().GetProperty("BucketLocking_NO" + bucketNo);
                    if (locking != null)
                        locking.SetValue(RealTimeWeighing, pointValue[item] == "0");
                    if (pointValue[item] == "1")
                    {
                        OpenedBucketQty++;
                        OpenedBucketNo = bucketNo;
                    }
                }
                // Resets the number when nothing is open, so a stale bucket number cannot match a
                // later scan.
                if (OpenedBucketQty == 0) OpenedBucketNo = 0;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        /// <summary>
        /// 核对扫描的条码: 91~94 条码不合格, 96 开了不止一个料桶, 95 开着的不是条码的料桶(各记报警并提示)
        /// </summary>
        public void QueryBarcode(string data)
        {
            AlarmModel am = new AlarmModel() { AlarmNote = data, AlarmGroup = "E3" };
            B_MainForm b = new B_MainForm();
            // Returns either the bucket number that belongs to the barcode or an error code from
            // 91 to 94.
            int barcodeIndex = b.IsValidBarcode(data);
            int result = barcodeIndex;
            string msg = null;
            // Checks run in this order: bad barcode, then more than one open bucket, then the
            // wrong bucket. The message key is built from the code; for example, 91 gives 91 - 80
            // = 11, which is "A0011".
            if (barcodeIndex >= 91 && barcodeIndex <= 94)
                msg = "A00" + (barcodeIndex - 80);
            else if (OpenedBucketQty > 1)
            {
                // This case shows its message directly and leaves msg null. The 96 code goes to
                // the PLC, but no alarm log is written and the barcode is not recorded.
                result = 96;
                ShowMessage("ALARM", "96:" + Application.Current.FindResource("A0016"));
            }
            else if (OpenedBucketQty == 1 && barcodeIndex != OpenedBucketNo)
            {
                result = 95;
                msg = "A0015";
            }
            // Written before any alarm or record, so the PLC gets the result on every branch. This
            // includes the case with no bucket open, where the bucket number is sent but nothing
            // is recorded.
            WriteScanData(result);
            if (msg != null)
            {
                am.AlarmCode = result.ToString();
                am.AlarmMsg = msg;
                ShowMessage("ALARM", result + ": " + Application.Current.FindResource(msg));
                b.AddAlarmLog(am);
            }
            else if (OpenedBucketQty == 1 || !UsesPLC)
            {
                b.AddBarcodeToBucket(new MaterialBarcodeModel() { Barcode = data, op1 = Mtd.UserName });
                if (AfterFeedinTanks != null) AfterFeedinTanks();
                ShowMessage(Application.Current.FindResource("A0047").ToString(), data);
            }
        }

        static void ShowMessage(string title, string content)
        {
            // Dispatcher.Invoke is synchronous and the box is modal, so the calling thread (often
            // the serial receive callback) waits until the user closes it. A title of ALARM
            // selects the alarm form of the box.
            Application.Current.Dispatcher.Invoke(new Action(() => { new WMsgBox(title, content, title == "ALARM").ShowDialog(); }));
        }

        /// <summary>
        /// 结果码与"扫码完成"写给 PLC; PLC 8 秒内没再扫码则两者清回 0
        /// </summary>
        private void WriteScanData(int i)
        {
            if (!UsesPLC)
                return;
            try
            {
                Business.Common.SystemClass.Device d1 = gg.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Business.Common.SystemClass.Device d2 = gg.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                // Cleared before the write, so a clear timer started by an earlier scan stops at
                // its next one-second check.
                WaitingScan = false;
                // A single mixed write sets BarcodeScanComplete to "1" and BucketOpenNo to the
                // result passed through Convert10To16 with width 4.
                fpBarcodeWrite1.WriteMixedData(ds.IP, Int32.Parse(ds.Port), ds.StationNo, CommandCode.WriteContinousCoildMixedData_0Fh,
                    new string[,] { { d1.IO_Address, "1" }, { d2.IO_Address, new Function().Convert10To16(i, 4) } });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BarcodeScan);
            }
        }

        private void fpBarcodeWrite1_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Example: a scan written at t = 0 starts a timer. A second scan at t = 3 sets the
            // flag false, so the first timer quits, and the second write's completion starts a new
            // 8-second wait.
            WaitingScan = true;
            Thread t = new Thread(() =>
            {
                for (int i = 0; i < 8 && WaitingScan; i++)
                    Thread.Sleep(1000);
                if (!WaitingScan)
                    return;
                Business.Common.SystemClass.Device d1 = gg.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Business.Common.SystemClass.Device d2 = gg.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                // After 8 quiet seconds it writes "0" to both points, resetting the PLC handshake.
                fpBarcodeWrite2.WriteMixedData(ds.IP, Int32.Parse(ds.Port), ds.StationNo, CommandCode.WriteContinousCoildMixedData_0Fh,
                    new string[,] { { d1.IO_Address, "0" }, { d2.IO_Address, new Function().Convert10To16(0, 4) } });
            });
            t.IsBackground = true;
            t.Start();
        }
    }

    /// <summary>
    /// 不连 PLC 的投料扫码(M0402): 条码只在程序里核对, 合格即记入其料桶并触发 AfterFeedinTanks
    /// </summary>
    public class ucBarcodeScanNoPLC : ucBarcodeScan
    {
        /// <summary>
        /// With this override nothing touches the PLC, and QueryBarcode records every barcode that
        /// passes IsValidBarcode.
        /// </summary>
        protected override bool UsesPLC { get { return false; } }
    }
}
