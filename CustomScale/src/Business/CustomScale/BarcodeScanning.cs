/*
 * Reads barcodes from a serial scanner and checks each one against the single bucket that is
 * currently open; when they match, it stores the barcode as that bucket's record. The constructor
 * opens the port from a comma-separated setting, wires its data handler and prepares two one-shot
 * countdown timers. Each received barcode goes through OpenBucketJudge, IsValidBarcode and, on a
 * match, AddBarcodeToBucket. It ends in a code that ShowALARM displays and logs on a background
 * worker and that ScanBarcodeComplete reports to listeners. The public countdown methods raise
 * ScanBarcodeOKTimerEnd or BucketNOTimerEnd with a one-entry dictionary when their timer runs out.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Windows.Threading;
using System.Timers;
using AutoScale.BLL;
using AutoScale.Model;
using DeviceService;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.PropertyUI;
using Common;


namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// 扫描条码
    /// </summary>
    public class BarcodeScanning
    {
         //料桶实时状态
        BucketRealValueNotify bucketRealValueNotify;
        SystemSetting systemSetting;
        /// <summary>
        /// Shared helper used for the barcode check, the barcode save and the alarm log; it is
        /// created once along with the instance.
        /// </summary>
        B_MainForm bm = new B_MainForm();
        /// <summary>
        /// Stays null when the port setting does not split into five parts or when opening throws,
        /// and then no data events arrive.
        /// </summary>
        NetRs232 netBarcode;

        /// <summary>
        /// 条码检查完成
        /// </summary>
        bool isScanComplete = true;

        /// <summary>
        /// 扫描条码后,再旗标等待倒计时
        /// </summary>
        System.Timers.Timer ScanBarcodeOKTimer;
        /// <summary>
        /// 扫描条码后,自动关桶时间倒计时
        /// </summary>
        System.Timers.Timer BucketNOTimer;

        /// <summary>
        /// The first argument is an alarm code, 0 for a successful scan, or 100 for
        /// AddBarcodeComplete; this class always passes null as the second argument.
        /// </summary>
        public delegate void ScanBarcodeCompleteEventArgs(int BucketNO, object obj);//扫描条码完成委托
        public event ScanBarcodeCompleteEventArgs ScanBarcodeComplete;//扫描条码完成事件 
        public event ScanBarcodeCompleteEventArgs AddBarcodeComplete;//条码实绩处理完成事件

        /// <summary>
        /// Both countdown events pass a new dictionary holding a single key whose value is 0.
        /// </summary>
        public delegate void ScanBarcodeTimerCompleteEventArgs(Dictionary<string, int> dicValue);//扫描条码倒计时完成委托
        public event ScanBarcodeTimerCompleteEventArgs ScanBarcodeOKTimerEnd;//扫描条码旗标,倒计时完成事件 
        public event ScanBarcodeTimerCompleteEventArgs BucketNOTimerEnd;//扫描条码+桶号,倒计时完成事件 

        /// <summary>
        /// Replaced by a fresh list before every log write, so each write gets just its own
        /// message.
        /// </summary>
        ArrayList arrLog;

        #region [ 构造函数 ]
        /// <summary>
        /// 构造函数
        /// </summary>
        public BarcodeScanning(BucketRealValueNotify bucketRealValueNotify, SystemSetting systemSetting)
        {
            this.bucketRealValueNotify = bucketRealValueNotify;
            this. systemSetting = systemSetting;
            //打开扫描枪串口
            try
            {
                // Needs exactly five comma-separated parts. The first is passed as a string, the
                // second and fourth as integers, and the third and fifth as the numeric values of
                // the Parity and StopBits enums, so a ",0," third part gives Parity.None and a
                // final "1" gives StopBits.One. Any other part count skips the port without a log
                // entry. A parse or open failure is logged as a warning and construction goes on.
                string[] strAll = this.systemSetting.ScanBarcodeCOM.Split(',');
                if (strAll.Count() == 5)
                {
                    netBarcode = new NetRs232(strAll[0], int.Parse(strAll[1]),(Parity) int.Parse(strAll[2]), int.Parse(strAll[3]), (StopBits)int.Parse(strAll[4]));
                    netBarcode.DataReceived += new DeviceService.NetWork.ReceiveEvent.StringDataReceivedHandler(netBarcode_DataReceived);
                    netBarcode.Open();
                  
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }

            //条码扫描完成后,自动关桶的倒计时
            BucketNOTimer = new System.Timers.Timer();
            // Created disabled. BucketNOTimerCountdown starts it and its Elapsed handler stops it,
            // so it fires once, 8000 ms after the most recent start.
            BucketNOTimer.Enabled = false;
            BucketNOTimer.Interval =8000;
            BucketNOTimer.Elapsed += new System.Timers.ElapsedEventHandler(BucketNOTimer_Elapsed);

            //条码扫描完成显示OK旗标后关闭的倒计时
            ScanBarcodeOKTimer = new System.Timers.Timer();
            // Same one-shot pattern as the bucket timer, but with a 2000 ms wait;
            // ScanBarcodeOKCountdown starts it.
            ScanBarcodeOKTimer.Enabled = false;
            ScanBarcodeOKTimer.Interval = 2000;
            ScanBarcodeOKTimer.Elapsed += new System.Timers.ElapsedEventHandler(ScanBarcodeOKTimer_Elapsed);
        }
        #endregion [ 构造函数 ]

        #region [ 方法 ]

        #region [ 条码扫描事件 ]
        /// <summary>
        /// 扫描到条码后的事件
        /// </summary>
        /// <param name="data"></param>
        public void netBarcode_DataReceived(object sender, string data)
        {
            try
            {

                #region [ 空值判断 ]
                // While isScanComplete is false, an incoming barcode is written to the Barcode
                // debug log and dropped, not queued. The flag only covers the synchronous checks,
                // because ShowALARM returns before its dialog closes.
                if (!isScanComplete)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("正在扫描验证中...{0}", data));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Barcode");
                    return;
                }
                #endregion [ 空值判断 ]

                // Cleared here and set back on every exit path, including the finally block, so an
                // exception cannot leave later scans blocked.
                isScanComplete = false;
                //判断当前开桶
                int bucketNo = OpenBucketJudge();
                int AlarmCode = 0;

                #region [ 条码格式检查 ]

                // The result is treated either as a bucket number taken from the barcode or as an
                // alarm code from 91 to 94; 0 comes back when the check throws.
                AlarmCode = IsValidBarcode(data);

                #endregion [ 条码格式检查 ]

                #region [ 加入条码到实绩 ]
                // With no bucket open, the check result passes unchanged to ShowALARM and
                // ScanBarcodeComplete.
                if(bucketNo==0)
                {
        
                }
                else if (bucketNo == 100)
                {
                    // When more than one bucket is open, this overrides whatever the barcode check
                    // returned.
                    AlarmCode = 96;
                }
                else 
                {
                    // Example: with one open bucket numbered 3, a barcode that checks to 3 is
                    // stored, sets the code to 100, raises AddBarcodeComplete(100), shows the
                    // success box and reports 0 to ScanBarcodeComplete. A barcode that checks to 5
                    // becomes alarm 95, while a result of 92 stays 92.
                    if (AlarmCode == bucketNo)
                    {
                        // If saving throws, the exception reaches the catch below, so this scan
                        // raises no events and shows no alarm.
                        AddBarcodeToBucket(data);
                        AlarmCode = 100;
                        if (AddBarcodeComplete != null)
                        {
                            //发出处理完成事件
                            AddBarcodeComplete(AlarmCode, null);
                        }
                    }
                    else
                    {
                        if (AlarmCode >90 && AlarmCode <95)
                        {

                        }
                        else
                        {
                            AlarmCode = 95;
                        }
                    
                    }
                }

                #endregion [ 加入条码到实绩 ]
                ShowALARM(AlarmCode, data);

                if (ScanBarcodeComplete != null)
                {
                    // Listeners receive 0 on success and the alarm code otherwise; any code of 100
                    // or more counts as success.
                    if (AlarmCode < 100)
                    {
                        ScanBarcodeComplete(AlarmCode, null);//不等于100,未成功二维码
                    }
                    else
                    {
                        ScanBarcodeComplete(0, null);//成功二维码
                    }
                   
                }
                isScanComplete = true;
            }
            catch (System.Exception ex)
            {
                isScanComplete = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }
            finally
            {
                isScanComplete = true; 
            }
        }
        #endregion [ 条码扫描事件 ]


        //判断当前开桶
        int OpenBucketJudge()
        {
            // Stays 0 if reading the properties throws, so an error gives the same result as
            // having no open bucket.
            int BucketNoResult = 0;
            try
            {
                int BucketCout = 0; //开桶数量
                int BucketNo = 0;

                #region [ 循环桶实绩 ]
                // Reads every public property of the notify object by reflection and casts each
                // value to BucketRealTimeValueNotify. A bucket counts as open when BucketNoLock is
                // true, and the last open one found supplies the bucket number.
                Type x = bucketRealValueNotify.GetType();
                PropertyInfo[] p = x.GetProperties();
                if (p != null && p.Count() > 0)
                {
                    foreach (PropertyInfo info in p)
                    {
                        object obj11 = info.GetValue(bucketRealValueNotify, null);
                        BucketRealTimeValueNotify record11 = (BucketRealTimeValueNotify)obj11;
                                              
                        if (record11.BucketNoLock)
                        {
                            BucketCout += 1;
                            BucketNo = record11.BucketNo;
                        }

                    }
                }
                
                #endregion [ 循环桶实绩 ]

                #region [ 扫描二维码时开桶数量判断 ]
                // Example: locks set on buckets 2 and 4 give a count of 2 and the result 100; a
                // lock on bucket 4 alone gives 4; no locks give 0.
                if (BucketCout == 1)
                {
                    #region [成功 ]
                    //仅有一桶,允许扫描
                    BucketNoResult = BucketNo;
                    #endregion [成功 ]
                }
                else if (BucketCout == 0)
                {
                    #region [ 未开桶 ]
                    //扫描时,没有桶开门 
                    BucketNoResult = 0;
                    #endregion [ 未开桶 ]

                }
                else//(BucketCout > 1)
                {
                    #region [ 同时多桶开启 ]
                    //给出提示,不允许同时多桶开启中扫描条码,若同时2桶开门得到结果可能造成误判桶号
                    BucketNoResult = 100;
                    
                    #endregion [ 同时多桶开启 ]
                }
                #endregion [ 扫描二维码时开桶数量判断 ]
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }

            return BucketNoResult;

        }


        /// <summary>
        /// 判断二维码是否符合要求
        /// </summary>
        int IsValidBarcode(string data)
        {
            int BucketNoResult = 0;
            try
            {

                BucketNoResult = bm.IsValidBarcode(data);
            }
            catch (System.Exception ex)
            {
                // A check that throws is logged and returned as 0.
                BucketNoResult = 0;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }

            return BucketNoResult;

        }

        /// <summary>
        /// 保存扫描二维码到桶中实绩
        /// </summary>
        void AddBarcodeToBucket(string data)
        {
            try
            {

                // Records the barcode together with the current operator ID from the settings as
                // op1.
                MaterialBarcodeModel model = new MaterialBarcodeModel();
                model.Barcode =data;
                model.op1 = systemSetting.OperatorID;

                bm.AddBarcodeToBucket(model);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                // Rethrown after logging, so the caller does not report a failed save as a
                // success.
                throw;
            }

        }


        void ShowALARM(int AlarmCode, string data)
        {
            try
            {

           
                // Codes below 90 produce neither a dialog nor an alarm log entry.
                if (AlarmCode < 90)
                {
                    return;
                }

                // The dialogs and the log write run on a BackgroundWorker, so this method returns
                // at once instead of waiting for a dialog to close.
                using (System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker())
                { 
                    bw.DoWork += delegate(object send, DoWorkEventArgs args) //异步写日志
                    {
                        AlarmModel result = new AlarmModel();
                        result.AlarmNote = data;
                        result.AlarmGroup = "E3";
                        result.AlarmCode = AlarmCode.ToString();

                        switch (AlarmCode)
                        {
                            case 91:
                                //"BarcodeScanningFail,条码未扫描，请手动预约正确条码"
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The text is the numeric code followed by the application
                                    // resource named by the key; the same key is stored as
                                    // AlarmMsg.
                                    new WMsgBox("ALARM", "91: " + System.Windows.Application.Current.FindResource("A0011").ToString(), true).ShowDialog();

                                }));
                                result.AlarmMsg = "A0011";
                                break;
                            case 92:
                                //条码长度不正确
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "92: " + System.Windows.Application.Current.FindResource("A0012").ToString(), true).ShowDialog();

                                }));
                                result.AlarmMsg = "A0012";
                                break;
                            case 93:
                                //条码数据不正确,22位有误
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "93: " + System.Windows.Application.Current.FindResource("A0013").ToString(), true).ShowDialog();

                                }));
                                result.AlarmMsg = "A0013";                               
                                break;
                            case 94:
                                //条码(22码)桶号不存在
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "94: " + System.Windows.Application.Current.FindResource("A0014").ToString(), true).ShowDialog();

                                }));
                                result.AlarmMsg = "A0014";  
                                break;
                            case 95:
                                //条码扫描与当前开桶不一直
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "95: " + System.Windows.Application.Current.FindResource("A0015").ToString(), true).ShowDialog();

                                }));
                                result.AlarmMsg = "A0015";
                                break;
                            case 96:
                                //有多桶开启
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", "96: " + System.Windows.Application.Current.FindResource("A0016").ToString(), true).ShowDialog();

                                }));
                                result.AlarmMsg = "A0016"; 
                                break;
                            case 100:
                                //扫描旗标,成功扫描
                                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The success box takes its title from a resource and shows
                                    // the scanned barcode itself; no alarm log entry is written
                                    // for it.
                                    new WMsgBox(System.Windows.Application.Current.FindResource("A0047").ToString(), data).ShowDialog();
                                }));
                                break;
                            // A code of 90 or above that has no case, such as 97, shows no dialog
                            // but is still logged if it is below 100.
                            default:
                                break;
                        }
                        // Only codes from 90 to 99 reach the alarm log, with the barcode as
                        // AlarmNote.
                        if (AlarmCode < 100)
                        {
                            bm.AddAlarmLog(result);
                        }

                    };

                    bw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        bw.Dispose();
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }
        }



        #region [ 条码扫描后,旗标存在倒计时 ]
        /// <summary>
        /// 开始计时,若在时间内无再次扫描条码,则要求关桶
        /// </summary>
        public void ScanBarcodeOKCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时开始 Scan");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Barcode");

                // Stop before Start restarts the countdown, so a second call within 2000 ms pushes
                // the end back instead of firing twice.
                ScanBarcodeOKTimer.Stop();
                ScanBarcodeOKTimer.Start();
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }
        }

        /// <summary>
        /// 时间到了,关桶
        /// </summary>
        void ScanBarcodeOKTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stopping first makes the timer fire once per start. AutoReset keeps its default
                // of true, so without this stop the timer would fire again every interval.
                ScanBarcodeOKTimer.Stop();

                arrLog = new ArrayList();
                arrLog.Add("扫描旗标倒计时结束 Scan ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Barcode");

                //关桶
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                // Listeners receive the key BarcodeScanningOK with 0, raised on a thread-pool
                // thread rather than the UI thread.
                dicValue.Add("BarcodeScanningOK", 0);

                if (ScanBarcodeOKTimerEnd != null)
                {
                    ScanBarcodeOKTimerEnd(dicValue);
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }


        }
        #endregion [ 条码扫描后,旗标存在倒计时 ]

        #region [ 扫描条码后,关桶等待时间倒计时 ]
        /// <summary>
        /// 开始计时,若在时间内无再次扫描条码,则要求关桶
        /// </summary>
        public void BucketNOTimerCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时开始 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Barcode");

                // Same restart as the OK countdown, so repeated calls within 8000 ms still lead to
                // a single BucketNOTimerEnd.
                BucketNOTimer.Stop();
                BucketNOTimer.Start();
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }
        }

        /// <summary>
        /// 时间到了,关桶
        /// </summary>
        void BucketNOTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                BucketNOTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add("扫描桶号倒计时结束 Bucket");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.DEBUG, "Barcode");

                //关桶
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                // Listeners receive the key BucketNo with 0, also raised on a thread-pool thread.
                dicValue.Add("BucketNo", 0);

                if (BucketNOTimerEnd != null)
                {
                    BucketNOTimerEnd(dicValue);
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.WARNING);
            }


        }
        #endregion [ 扫描条码后,关桶等待时间倒计时 ]


        #endregion [ 方法 ]
    }
}
