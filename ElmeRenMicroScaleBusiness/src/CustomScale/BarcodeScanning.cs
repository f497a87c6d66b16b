/*
 * Listens to a barcode scanner on a network serial link and checks each scan against the weighing
 * buckets. For each scan, netBarcode_DataReceived calls OpenDoubleBucketJudge to find which
 * bucket, if any, is alone in the locked state. It calls IsValidBarcode to ask the business layer
 * which bucket or alarm code the barcode belongs to, and on a match records the barcode with
 * AddBarcodeToBucket. The outcome becomes an alarm or confirmation dialog through ShowALARM and is
 * reported through the ScanBarcodeComplete and AddBarcodeComplete events. The isScanComplete flag
 * drops scans that arrive while one is still being handled.
 */
using System;
using System.Linq;
using Common;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using System.IO.Ports;
using ElmeRen.MicroScale.Business.Common.SystemManage;
using DeviceService;
using AutoScale.Model;
using System.ComponentModel;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using WMsgBox = AutoScale.WMsgBox;


namespace ElmeRen.MicroScale.Business.CustomScale
{
    public class BarcodeScanning
    {
      
        /// <summary>
        /// 扫描并验证完成时
        /// </summary>
        /// <param name="BucketNO">称量桶号</param>
        public delegate void ScanBarcodeCompleteEventArgs(int BucketNO,object obj);
        /// <summary>
        /// 扫描验证
        /// </summary>
        public event ScanBarcodeCompleteEventArgs ScanBarcodeComplete;
        /// <summary>
        /// 新增条码完成
        /// </summary>
        public event ScanBarcodeCompleteEventArgs AddBarcodeComplete;
        /// <summary>
        /// 试扫条码完成
        /// </summary>
        public event ScanBarcodeCompleteEventArgs TestBarcodeComplete;

        /// <summary>
        /// Business-layer object used to validate barcodes, record a barcode against a bucket and
        /// save alarm logs.
        /// </summary>
        AutoScale.BLL.B_MainForm bm = new AutoScale.BLL.B_MainForm();
        PropertyUI.DProperty.TanksNotify TanksRealTime;
        private SystemSetting systemSetting;
        private NetRs232 netBarcode;
        private System.Collections.ArrayList arrLog;
        /// <summary>
        /// isScanComplete is true while no scan is being handled; the receive handler clears it on
        /// entry and restores it in finally.
        /// </summary>
        private bool isSingleMachine = true, isScanComplete = true, test = true;

        public BarcodeScanning(PropertyUI.DProperty.TanksNotify TanksRealTime, SystemSetting systemSetting)
        {
            this.TanksRealTime = TanksRealTime;
            this.systemSetting = systemSetting;
            isSingleMachine = false;

            try
            {
                // ScanBarcodeCOM must be a comma-separated list of exactly five parts: a port name
                // followed by four integers, the second and fourth cast to the Parity and StopBits
                // enums. With any other count nothing is opened and netBarcode stays null, so no
                // scans arrive. A parse or open failure is logged and construction still
                // completes.
                string[] strBarcode = this.systemSetting.ScanBarcodeCOM.Split(',');
                if (strBarcode.Count() == 5)
                {
                    netBarcode = new NetRs232(strBarcode[0], int.Parse(strBarcode[1]), (Parity)int.Parse(strBarcode[2]), int.Parse(strBarcode[3]), (StopBits)int.Parse(strBarcode[4]));
                    netBarcode.DataReceived += new DeviceService.NetWork.ReceiveEvent.StringDataReceivedHandler(netBarcode_DataReceived);
                    netBarcode.Open();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.Application);
            }

        }
        /// <summary>
        /// 网络串口对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        public void netBarcode_DataReceived(object sender, string data)
        {
            try
            {
                // A scan arriving while another is still being validated is only logged and
                // otherwise dropped.
                if (!isScanComplete)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(string.Format("正在扫描验证中...{0}", data));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, "Barcode");
                    return;
                }
                isScanComplete = false;

                int result = 0;
                arrLog = new System.Collections.ArrayList();
                arrLog.Add(string.Format("条码{0}=====================================================================", data));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, TypeHelper.GetIns().GetDescription<SystemEnum.LogTypeEnum>(SystemEnum.LogTypeEnum.Barcode));

                // result is 0 when no bucket is locked, 100 when two or more are, and otherwise
                // the number of the single locked bucket. i is the bucket number or alarm code
                // returned by validation, or 0 on error.
                result = OpenDoubleBucketJudge();
                int i = 0;
                i = IsValidBarcode(data);
                bool IsCloseLock = false;
                if (result == 0)
                {
                    // No locked bucket: nothing is recorded and i passes through unchanged. For
                    // example, i = 3 shows no dialog, because ShowALARM ignores values below 90,
                    // and gives ScanBarcodeComplete(3, true).
                    IsCloseLock = (i <= 48);
                }
                else if (result == 100)
                {
                    // Several buckets are locked at once, so the scan is refused with alarm 96
                    // whatever the barcode validated to.
                    i = 96;
                }
                else
                {
                    if (i == result)
                    {
                        // The single locked bucket matches the validation result, so the barcode
                        // is recorded and i becomes 100 plus the bucket: bucket 3 gives 103.
                        // AddBarcodeComplete gets 103, ShowALARM gets 100 (the confirmation
                        // dialog) and ScanBarcodeComplete gets 3 with IsCloseLock false. If
                        // recording throws, the outer catch logs it and neither event is raised.
                        AddBarcodeToBucket(data);
                        i = 100 + result;
                        IsCloseLock = false;
                        //扫描成功时
                        if (this.AddBarcodeComplete != null)
                        {
                            AddBarcodeComplete(i, null);
                        }
                    }
                    else if (i > 90 && i <95)
                    {
                    }
                    else
                    {
                        // Any other result, such as a different bucket number, becomes mismatch
                        // alarm 95; validation codes 91 to 94 pass through unchanged to show their
                        // own alarm.
                        i = 95;
                    }
                }

                // Values above 100 are capped to 100 for the dialog, and ScanBarcodeComplete
                // receives the bucket number on success or the raw code otherwise.
                ShowALARM(i > 100 ? 100 : i, data);
                if (this.ScanBarcodeComplete != null)
                {
                    ScanBarcodeComplete(i < 100 ? i : i - 100, IsCloseLock);
                }
                isScanComplete = true;
            }
            catch (Exception exp)
            {
                isScanComplete = true;
                Log.GetIns().WriteErrorLog(exp, Log.LogType.Application);
            }
            finally
            {
                // Restored even when an exception escapes, so one failing scan cannot block later
                // ones.
                isScanComplete = true;
            }
        }
        /// <summary>
        /// 双桶同时开启
        /// </summary>
        /// <returns></returns>
        private int OpenDoubleBucketJudge()
        {
            //多桶一起开时判断
            int result = 0;
            try
            {
                int HolperCount = 0, BucketNo = 0;
                // The code reflects over every public property of TanksRealTime whose type name is
                // TankNotify and counts those with BucketNoLock set. Exactly one locked bucket
                // returns its BucketNo, none returns 0, and two or more return 100.
                System.Type type = this.TanksRealTime.GetType();
                System.Reflection.PropertyInfo[] pros = type.GetProperties();//获取这个类型的公共属性集合  
                if (pros != null && pros.Count() > 0)
                {
                    foreach (System.Reflection.PropertyInfo pi in pros)
                    {
                        if (pi != null && pi.PropertyType.Name == "TankNotify")
                        {
                            object obj = pi.GetValue(this.TanksRealTime, null);//根据指定对象d获取属性的值  
                            TankNotify mtn = (TankNotify)obj;
                            // A null TankNotify value throws here; the catch logs it and the
                            // method returns 0, the same result as no locked bucket.
                            if (mtn.BucketNoLock)
                            {
                                HolperCount += 1;
                                BucketNo = mtn.BucketNo;
                            }
                        }
                    }
                }

                if (HolperCount == 1)
                {
                    result = BucketNo;
                }
                else if (HolperCount == 0)
                {
                    result = 0;
                }
                else
                {
                    result = 100;
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.Application);
            }
            return result;
        }
        /// <summary>
        /// 验证条码
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int IsValidBarcode(string data)
        {
            int i = 0;
            try
            {
                // Any exception from the business layer is turned into result 0.
                i = bm.IsValidBarcode(data);
            }
            catch (Exception exp)
            {
                i = 0;
                Log.GetIns().WriteErrorLog(exp, Log.LogType.Application);
            }
            return i;
        }

        /// <summary>
        /// 扫描并验证完成
        /// </summary>
        /// <param name="data"></param>
        private void AddBarcodeToBucket(string data)
        {

            try
            {
                AutoScale.Model.MaterialBarcodeModel materialModel = new AutoScale.Model.MaterialBarcodeModel();
                materialModel.Barcode = data;
                materialModel.op1 = systemSetting.OperatorID;
                bm.AddBarcodeToBucket(materialModel);
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.Barcode);
                // Rethrown after logging, so the caller's catch stops the success path.
                throw;
            }
        }

        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="AlarmCode">0：下发成功 91：任务不存在 92：称量机未锁上，请联系手动投料  93：称量机不允许开锁 94：条码已经使用 95：条码不匹配
        /// 96当前条码不允许使用</param>
        private void ShowALARM(int AlarmCode, string data)
        {
            try
            {
                // Values below 90 show nothing and save nothing.
                if (AlarmCode < 90)
                {
                    return;
                }
                // The dialog and log write run on a BackgroundWorker so the scan handler does not
                // wait for them. Dispatcher.Invoke blocks that worker until the user closes the
                // modal dialog, and only then is the alarm saved.
                using (var b = new BackgroundWorker())
                {
                    //执行
                    b.DoWork += (send, args) =>
                    {
                        //新增ALARM日志
                        AlarmModel AlarmObj = new AlarmModel();
                        AlarmObj.AlarmNote = data;
                        AlarmObj.AlarmGroup = "E3";//默认机台 
                        AlarmObj.AlarmCode = AlarmCode.ToString();

                        // Codes 91 to 96 each show their resource text prefixed by the code and
                        // store that resource key as AlarmMsg. Code 100 shows a titled dialog
                        // containing the scanned barcode. Any other code shows no dialog but is
                        // still saved when below 100, with AlarmMsg unset.
                        switch (AlarmCode)
                        {
                            case 91:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "91: " + System.Windows.Application.Current.FindResource("A0011").ToString(), true).ShowDialog();
                                }));
                                AlarmObj.AlarmMsg = "A0011";
                                break;
                            case 92:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "92: " + System.Windows.Application.Current.FindResource("A0012").ToString(), true).ShowDialog();
                                }));
                                AlarmObj.AlarmMsg = "A0012";
                                break;
                            case 93:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "93: " + System.Windows.Application.Current.FindResource("A0013").ToString(), true).ShowDialog();
                                }));
                                AlarmObj.AlarmMsg = "A0013";
                                break;
                            case 94:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "94: " + System.Windows.Application.Current.FindResource("A0014").ToString(), true).ShowDialog();
                                }));
                                AlarmObj.AlarmMsg = "A0014";
                                break;
                            case 95:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "95: " + System.Windows.Application.Current.FindResource("A0015").ToString(), true).ShowDialog();
                                }));
                                AlarmObj.AlarmMsg = "A0015";
                                break;
                            case 96:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "96: " + System.Windows.Application.Current.FindResource("A0016").ToString(), true).ShowDialog();
                                }));
                                AlarmObj.AlarmMsg = "A0016";
                                break;
                            case 100:
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox(System.Windows.Application.Current.FindResource("A0047").ToString(), data).ShowDialog();
                                }));
                                break;
                        }

                        //保存 
                        if (AlarmCode < 100)
                        {
                            // The confirmation case 100 is never written to the alarm log.
                            bm.AddAlarmLog(AlarmObj);
                        }

                    };
                    //执行完成
                    b.RunWorkerCompleted += (send, args) =>
                    {
                        b.Dispose();
                    };
                    // The outer catch covers only setting up the worker. An exception inside
                    // DoWork is handed by BackgroundWorker to RunWorkerCompleted, and the handler
                    // here only disposes the worker.
                    b.RunWorkerAsync();
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.Application);
            }
        }

    }
}
