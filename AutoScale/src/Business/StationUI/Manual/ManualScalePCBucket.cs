/*
 * Runs a bucket-fed manual weighing station over a PLC, adding discharge-cover locks, indicator
 * lights and link monitoring to ManualScalePC. The string constructor builds one FatekProtocol per
 * job and wires its completion handler, then starts two endless background loops: a loop-back
 * probe that keeps CurrentWorkOrder.CurrentState.PLCState updated, and a 200 ms poll of the
 * RealTimeValue inputs. Poll replies pass through fpRealTimeValue_ReadMixedDataComplete into
 * setters that act only on change: a rising weight confirm calls WeightConform, and cover inputs
 * either mark a cover open or relock every cover. Each PLC write clears an acknowledgement flag,
 * waits up to 3 s for its handler to set it, and retries on a BackgroundWorker if it stays clear.
 * DischargeCoverIsOpen, set by an open cover input and cleared only by the relock acknowledgement,
 * blocks MeteringStart and holds MeterJudgePre back until the covers are relocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Common;
using AutoScale.Business.Common.SystemClass;
using Common;
using DeviceService;


namespace AutoScale.Business.StationUI.Manual
{
    /// <summary> 手工秤投料界面
    /// </summary>
    public class ManualScalePCBucket : ManualScalePC
    {

        /// <summary>
        /// Device groups of the OfflineManualScale service: RealTimeValue lists the inputs polled
        /// every 200 ms, WeighingLight holds the outputs titled RedLight and GreenLight, and
        /// DischargeCoverOutput holds one lock output per bucket, titled DischargeCoverOutput plus
        /// the bucket number. Each is null if the loaded XML lacks that group.
        /// </summary>
        private Group gRealTimeValue;
        private Group gWeighingLight;
        private Group gDischargeCoverOutput;
        /// <summary>
        /// One protocol object per job, so each reply reaches only the handler wired to that
        /// object, and the acknowledgement flag of one kind of write is never set by the reply to
        /// another kind.
        /// </summary>
        private FatekProtocol FpConnectionStatus;
        private FatekProtocol fpRealTimeValue;
        private FatekProtocol fpGreenLight;
        private FatekProtocol fpRedLight;
        private FatekProtocol fpDischargeCoverClose;
        private FatekProtocol fpDischargeCoverOpen;

        /// <summary>
        /// Keeps the polling loop in ReadRealTimeValue running; it must be true before that loop
        /// starts, and the loop ends at its next check once it is cleared.
        /// </summary>
        protected bool IsReadRealTime = false;
        /// <summary>
        /// Field initializers run before the base constructor, so ds is set before ManualScalePC's
        /// constructor body runs. It is null if no service named OfflineManualScale is loaded, and
        /// every PLC call in this class takes its IP, Port (parsed with int.Parse on each call) and
        /// StationNo from it.
        /// </summary>
        private global::AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "OfflineManualScale").FirstOrDefault();
        //当出料盖为开，true表示有料桶的出料口打开进行投料
        bool DischargeCoverIsOpen = false;
        /// <summary>
        /// Set by FpConnectionStatus_LoopBackComplete on the reply thread and polled by the
        /// TestPLCState loop; it is cleared right before each probe, so a reply has to arrive after
        /// that reset to count.
        /// </summary>
        bool isState=false;
        /// <summary>
        /// Delay before each probe: 0 so the first probe is sent at once, then 5000 ms once any
        /// probe has gone out.
        /// </summary>
        int sleepTime=0;
        /// <summary>
        /// 投料界面构造函数
        /// </summary>
        public ManualScalePCBucket()
            : base()
        {
            // Each group is found through a fresh lookup of the OfflineManualScale service, the
            // same service ds holds; FirstOrDefault().listGroups throws NullReferenceException if
            // that service is absent.
            this.gRealTimeValue = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "OfflineManualScale").FirstOrDefault().listGroups.Where(d => d.Name == "RealTimeValue").FirstOrDefault();
            this.gWeighingLight = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "OfflineManualScale").FirstOrDefault().listGroups.Where(d => d.Name == "WeighingLight").FirstOrDefault();
            this.gDischargeCoverOutput = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "OfflineManualScale").FirstOrDefault().listGroups.Where(d => d.Name == "DischargeCoverOutput").FirstOrDefault();
            TestPLCState();

            // Set before ReadRealTimeValue starts, because its loop exits as soon as it reads
            // false.
            IsReadRealTime = true;
            ReadRealTimeValue();
        }
        /// <summary>
        /// 投料界面构造函数(工站名): the scale and schedule of ManualScalePC, then the PLC links of
        /// "OfflineManualScale" (loop-back, inputs, lights, discharge covers) and the cover relock timer.
        /// </summary>
        public ManualScalePCBucket(string StationName)
            : base(StationName)
        {
            // If ds is null these lookups throw, so the constructor fails before any protocol
            // object is built.
            this.gRealTimeValue = ds.listGroups.Where(d => d.Name == "RealTimeValue").FirstOrDefault();
            this.gWeighingLight = ds.listGroups.Where(d => d.Name == "WeighingLight").FirstOrDefault();
            this.gDischargeCoverOutput = ds.listGroups.Where(d => d.Name == "DischargeCoverOutput").FirstOrDefault();
            // Each completion handler is attached before anything is sent on that object;
            // TestPLCState and ReadRealTimeValue, started at the end, send requests at once, and
            // their replies need FpConnectionStatus_LoopBackComplete and
            // fpRealTimeValue_ReadMixedDataComplete already in place.
            FpConnectionStatus = new FatekProtocol();
            FpConnectionStatus.LoopBackComplete += FpConnectionStatus_LoopBackComplete;
            fpRealTimeValue = new FatekProtocol();
            fpRealTimeValue.ReadMixedDataComplete += fpRealTimeValue_ReadMixedDataComplete;
            fpGreenLight = new FatekProtocol();
            fpGreenLight.WriteMixedDataComplete += fpGreenLight_WriteMixedDataComplete;
            fpRedLight = new FatekProtocol();
            fpRedLight.WriteMixedDataComplete += fpRedLight_WriteMixedDataComplete;
            fpDischargeCoverOpen = new FatekProtocol();
            fpDischargeCoverOpen.WriteMixedDataComplete += fpDischargeCoverOpen_WriteMixedDataComplete;
            fpDischargeCoverClose = new FatekProtocol();
            fpDischargeCoverClose.WriteMixedDataComplete += fpDischargeCoverClose_WriteMixedDataComplete;
            // Stability counter that the cover-unlock acknowledgement starts and the relock
            // acknowledgement stops; its completion event is what relocks the covers after a drop.
            stSignalTimes = new PCManualScale.StableTimesClass();
            stSignalTimes.stableTimesModel = new PCManualScale.StableTimesModel();
            stSignalTimes.StableTimesReadCompleted += stSignalTimes_StableTimesCompleted;
            TestPLCState();

            // Same order as the default constructor: the link probe starts, then the flag is
            // raised before the input poll begins.
            IsReadRealTime = true;
            ReadRealTimeValue();
        }
        /// <summary>
        /// 测试与PLC是否成功处于通信状态
        /// </summary>
        private void TestPLCState()
        {
            // The try covers only creating and starting the task; exceptions thrown inside the
            // loop stay in the task and never reach this catch.
            try
            {
                Task task = new Task(() =>
                {
                    // One cycle: wait sleepTime, clear isState, send a loop-back request, then
                    // wait up to 5 s for the reply. Example: a reply after 300 ms ends the wait at
                    // about the fourth check, and the next probe goes out 5 s later; with no reply
                    // the link is reported down after 5 s and the next probe follows 5 s after
                    // that, so a silent PLC is re-probed about every 10 s.
                    while (true)
                    {
                        System.Threading.Thread.Sleep(sleepTime);
                        isState = false;
                        GC.Collect();
                        ((FatekProtocolYH)this.FpConnectionStatus).LoopBack(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Read_Word, "ABC");
                        // Set after the first send, so only the very first probe skips the 5 s
                        // pause.
                        sleepTime = 5000;
                        // i runs from 0 to 49: 50 checks 100 ms apart, a 5 s window that a reply
                        // ends early.
                        for (int i = 0; i  * 100 < 5000; i++)
                        {
                            if (isState)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                        // A reply has already reported the link up from the handler, so this loop
                        // only needs to report the missing-reply case.
                        if (isState)
                        {
                            continue;
                        }
                        else
                        {
                            this.isPLCStateChange(false);
                        }
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 手动称PLC测试PLC状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // An empty reply leaves isState false, so the probe loop reports the link down
                // when its 5 s window ends.
                if (pointValue.Count > 0)
                {
                    isState = true;
                    // Reported on every answered probe, about every 5 s, not only when the state
                    // changes.
                    this.isPLCStateChange(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 当PLC通信状态发生改变时
        /// </summary>
        /// <param name="isConnection"></param>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                // Called from both the probe task and the reply handler's thread, each time
                // writing the plain true or false result of a probe.
                CurrentWorkOrder.CurrentState.PLCState = isConnection;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }

        /// <summary>
        /// Runs the input poll on a BackgroundWorker. The address list is built once before the
        /// loop; if the group is null or has no devices, the worker returns at once and no inputs
        /// are ever read, so the cover and weight-confirm setters never fire.
        /// </summary>
        private void ReadRealTimeValue()
        {
            try
            {
                var bw = new BackgroundWorker();
                bw.DoWork += (send, args) =>
                {
                    if (this.gRealTimeValue != null && this.gRealTimeValue.listDevices.Count > 0)
                    {
                        List<string> arrIOAddress = new List<string>();
                        foreach (Device d in this.gRealTimeValue.listDevices)
                        {
                            arrIOAddress.Add(d.IO_Address);
                        }
                        while (IsReadRealTime)
                        {
                            ((FatekProtocolYH)this.fpRealTimeValue).ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Read_Bool, arrIOAddress.ToArray());
                            System.Threading.Thread.Sleep(200);
                        }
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// Matches each returned address against every device of RealTimeValue and dispatches on
        /// the device Title; addresses with no matching device, and titles not listed in the
        /// switch, are ignored. If two devices share an address, both are updated from the same
        /// value.
        /// </summary>
        private void fpRealTimeValue_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (string IO_Address in pointValue.Keys)
                {
                    foreach (Device d in this.gRealTimeValue.listDevices)
                    {
                        if (IO_Address == d.IO_Address)
                        {
                            switch (d.Title)
                            {
                                case "WeightConfirm":
                                    // Weight confirm is active-high: "1" gives true, any other
                                    // value gives false.
                                    WeightConformValue = (pointValue[IO_Address] == "1" ? true : false);
                                    break;
                                case "DischargeCoverInput1":
                                    // Cover inputs are inverted: "0" gives true, which makes
                                    // BucketDischargeCoverOpenClose relock every cover, and any
                                    // other value gives false, which marks a cover open. The same
                                    // value is mirrored into RealTimeValueMS.RealTimeWeighing for
                                    // lock NO1.
                                    DischargeCoverInput1 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO1 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    // Inputs 2 to 8 use the same inverted mapping, each mirrored
                                    // to its own DischargeBucketLocking flag.
                                    case "DischargeCoverInput2":
                                    DischargeCoverInput2 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO2 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    case "DischargeCoverInput3":
                                    DischargeCoverInput3 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO3 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    case "DischargeCoverInput4":
                                    DischargeCoverInput4 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO4 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    case "DischargeCoverInput5":
                                    DischargeCoverInput5 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO5 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    case "DischargeCoverInput6":
                                    DischargeCoverInput6 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO6 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    case "DischargeCoverInput7":
                                    DischargeCoverInput7 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO7 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;
                                    case "DischargeCoverInput8":
                                    DischargeCoverInput8 = (pointValue[IO_Address] == "0" ? true : false);
                                    RealTimeValueMS.RealTimeWeighing.DischargeBucketLocking_NO8 = (pointValue[IO_Address] == "0" ? true : false);
                                    break;

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }

        #region 料桶投料器料位状态
        /// <summary>
        /// Last seen weight-confirm level; it starts false, so a first reading of "1" already
        /// counts as a rising edge.
        /// </summary>
        private bool _WeightConformValue = false;
        public bool WeightConformValue
        {
            get
            {
                return _WeightConformValue;
            }
            set
            {
                // Only a change from false to true calls WeightConform, so the 200 ms poll does
                // not re-trigger it on a held signal. Example: readings 0, 1, 1, 0, 1 call
                // WeightConform twice.
                if (_WeightConformValue != value)
                {
                    _WeightConformValue = value;
                    if (value)
                    {
                        WeightConform();
                    }
                }
            }
        }

        #region 投料盖开关数值
        private bool _DischargeCoverInput1 = false;
        public bool DischargeCoverInput1
        {
            get
            {
                return _DischargeCoverInput1;
            }
            set
            {
                // Each cover input acts only on a change, so a steady level from the poll leads to
                // a single call. All inputs start false: a first reading of "1" (false) causes no
                // call and does not set DischargeCoverIsOpen, while a first "0" (true) relocks
                // every cover.
                if (_DischargeCoverInput1 != value)
                {
                    _DischargeCoverInput1 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput2 = false;
        public bool DischargeCoverInput2
        {
            get
            {
                return _DischargeCoverInput2;
            }
            set
            {
                if (_DischargeCoverInput2 != value)
                {
                    _DischargeCoverInput2 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput3 = false;
        public bool DischargeCoverInput3
        {
            get
            {
                return _DischargeCoverInput3;
            }
            set
            {
                if (_DischargeCoverInput3 != value)
                {
                    _DischargeCoverInput3 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput4 = false;
        public bool DischargeCoverInput4
        {
            get
            {
                return _DischargeCoverInput4;
            }
            set
            {
                if (_DischargeCoverInput4 != value)
                {
                    _DischargeCoverInput4 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput5 = false;
        public bool DischargeCoverInput5
        {
            get
            {
                return _DischargeCoverInput5;
            }
            set
            {
                if (_DischargeCoverInput5 != value)
                {
                    _DischargeCoverInput5 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput6 = false;
        public bool DischargeCoverInput6
        {
            get
            {
                return _DischargeCoverInput6;
            }
            set
            {
                if (_DischargeCoverInput6 != value)
                {
                    _DischargeCoverInput6 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput7 = false;
        public bool DischargeCoverInput7
        {
            get
            {
                return _DischargeCoverInput7;
            }
            set
            {
                if (_DischargeCoverInput7 != value)
                {
                    _DischargeCoverInput7 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        private bool _DischargeCoverInput8 = false;
        public bool DischargeCoverInput8
        {
            get
            {
                return _DischargeCoverInput8;
            }
            set
            {
                if (_DischargeCoverInput8 != value)
                {
                    _DischargeCoverInput8 = value;
                    this.BucketDischargeCoverOpenClose(value);
                }
            }
        }
        #endregion

        /// <summary>
        /// True relocks every cover through WriteDischargeCoverClose, not only the bucket whose
        /// input changed, and blocks the calling thread, here the read handler's, for up to 3 s
        /// while waiting for the acknowledgement. False clears StableTimesFlag, the flag the unlock
        /// acknowledgement sets before starting the counter, and sets DischargeCoverIsOpen, which
        /// only the relock acknowledgement clears.
        /// </summary>
        private void BucketDischargeCoverOpenClose(bool isClose)
        {
            if (isClose)
            {
                WriteDischargeCoverClose();
            }
            else
            {
                stSignalTimes.stableTimesModel.StableTimesFlag = false;
                DischargeCoverIsOpen = true;
            }

        }
        #endregion
        #region 进入配料状态
        /// <summary>
        /// 开始称量
        /// </summary>
        public override void MeteringStart()
        {
            try
            {
                // Once any cover input has read open, the start is refused until
                // fpDischargeCoverClose_WriteMixedDataComplete clears the flag.
                if (DischargeCoverIsOpen)
                {
                    MessageBox.Show("有打开的出料盖，请先关闭所有出料盖后再启动");
                    return;
                }
                base.MeteringStart();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
                // Any exception from the base start is logged, and SystemMetering is forced back
                // to false.
                CurrentWorkOrder.CurrentState.SystemMetering = false;
            }
        }
        #endregion
        #region 检查信息变化，并决定允许下一锅配料前的判断
        /// <summary>
        /// 等待所有出料盖关闭后再进行配料判断
        /// </summary>
        protected override void MeterJudgePre()
        {
            try
            {
                // The wait runs off the calling thread, checking DischargeCoverIsOpen once a
                // second, and MeterJudge is called from RunWorkerCompleted; when this is started
                // on the UI thread, that completion runs on the UI thread. MeterJudge still runs
                // if the wait throws, because the exception is caught inside DoWork, and it can
                // start up to about 1 s after the relock acknowledgement.
                using (var bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            while (DischargeCoverIsOpen)
                            {
                                System.Threading.Thread.Sleep(1000);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }
                    };
                    bw.RunWorkerCompleted += (send, args) =>
                    {
                        this.MeterJudge();
                        bw.Dispose();
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        #endregion

        /// <summary>
        /// 更新称量物料部分
        /// </summary>
        protected override void UpdateWeighingMaterial()
        {
            try
            {
                // The base update runs first; a cover is unlocked only when both Mtd.MSBucket and
                // Mtd.MSDischargeLock are true.
                base.UpdateWeighingMaterial();
                if (Mtd.MSBucket && Mtd.MSDischargeLock)
                {
                    // BucketNo has "MT." removed and is trimmed before conversion: "MT.3" gives 3,
                    // which unlocks the output titled DischargeCoverOutput3. A value that is not a
                    // number throws FormatException, which is logged, and no cover is unlocked.
                    // The call blocks this thread for up to 3 s waiting for the acknowledgement.
                    WriteDischargeCoverOpen(Convert.ToInt32(CurrentWorkOrder.CurrentState.BucketNo.Replace("MT.", "").Trim()));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }

        #region 投料器指示灯

        /// <summary>
        /// Acknowledgement flags: each write clears its own flag, and only its completion handler
        /// sets it back to true. They start true, so no write is pending before the first one.
        /// </summary>
        private bool isWriteRedLight = true;
        private bool isWriteGreenLight = true;

        protected override void RedLightOn()
        {
            try
            {
                // arrLog is a shared list, cleared before each entry so that only this line is
                // written.
                arrLog.Clear();
                arrLog.Add("计量异常指示灯开");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                this.WriteRedLight(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        protected override void RedLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("计量异常指示灯关");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                this.WriteRedLight(false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// Writes the RedLight output, then blocks the calling thread for up to 3 s (30 checks, 100
        /// ms apart) until fpRedLight_WriteMixedDataComplete sets isWriteRedLight. Without an
        /// acknowledgement it calls itself again on a BackgroundWorker and returns at once, so the
        /// write repeats every 3 s until one is acknowledged. If no RedLight device exists, d is
        /// null, the write throws, and the exception is logged with no retry.
        /// </summary>
        private void WriteRedLight(bool IsOn)
        {
            try
            {
                this.isWriteRedLight = false;
                Device d = this.gWeighingLight.listDevices.Where(p => p.Title == "RedLight").FirstOrDefault();
                ((FatekProtocolYH)this.fpRedLight).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Write_Bool, new string[,] { { d.IO_Address, (IsOn ? "1" : "0") } });
                //等待写入反馈，3s后未反馈则再次写入
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isWriteRedLight)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    // Start followed by Wait makes the polling synchronous; the task only moves
                    // the 100 ms sleeps onto a pool thread while the caller waits.
                    task.Start();
                    task.Wait();
                    task.Dispose();
                }
                //二次写入，如果已经写入成功则不需要再次写入
                if (!isWriteRedLight)
                {
                    using (var bw = new BackgroundWorker())
                    {
                        bw.DoWork += (send, args) =>
                        {
                            this.WriteRedLight(IsOn);
                        };
                        bw.RunWorkerCompleted += (send, args) =>
                        {
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 配料机红灯输出写完成回调事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpRedLight_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Only the first value of the reply is tested: "0" counts as the acknowledgement,
                // and any other value leaves the flag false, so WriteRedLight retries when its 3 s
                // window ends. An empty reply makes First throw, which is logged.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    this.isWriteRedLight = true;
                    // One log entry per returned address.
                    foreach (string IO_Address in pointValue.Keys)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("计量异常指示灯状态：{0}", pointValue[IO_Address]));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }


        /// <summary>
        /// 配料启动指示灯（绿灯）
        /// </summary>
        protected override void GreenLightOn()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("计量正常指示灯开");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                this.WriteGreenLight(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 配料启动指示灯（绿灯）
        /// </summary>
        protected override void GreenLightOff()
        {
            try
            {
                arrLog.Clear();
                arrLog.Add("计量正常指示灯关");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                this.WriteGreenLight(false);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// Same write, 3 s wait and retry as WriteRedLight, applied to the GreenLight device and
        /// isWriteGreenLight.
        /// </summary>
        private void WriteGreenLight(bool IsOn)
        {
            try
            {
                this.isWriteGreenLight = false;
                Device d = this.gWeighingLight.listDevices.Where(p => p.Title == "GreenLight").FirstOrDefault();
                ((FatekProtocolYH)this.fpGreenLight).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Write_Bool, new string[,] { { d.IO_Address, (IsOn ? "1" : "0") } });
                //等待写入反馈，3s后未反馈则再次写入
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isWriteGreenLight)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                    task.Dispose();
                }
                //二次写入，如果已经写入成功则不需要再次写入
                if (!isWriteGreenLight)
                {
                    using (var bw = new BackgroundWorker())
                    {
                        bw.DoWork += (send, args) =>
                        {
                            WriteGreenLight(IsOn);
                        };
                        bw.RunWorkerCompleted += (send, args) =>
                        {
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 配料机绿灯输出写完成回调事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpGreenLight_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Same acknowledgement test as the red-light handler: a first reply value of "0"
                // sets isWriteGreenLight.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    this.isWriteGreenLight = true;
                    foreach (string IO_Address in pointValue.Keys)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("计量正常指示灯状态：{0}", pointValue[IO_Address]));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }


        #endregion

        #region 料桶投料器使用料桶出料盖

        /// <summary>
        /// Flags for the cover unlock and relock writes, set only by
        /// fpDischargeCoverOpen_WriteMixedDataComplete and
        /// fpDischargeCoverClose_WriteMixedDataComplete respectively.
        /// </summary>
        private bool isWriteDischargeCoverOpen = true;
        private bool isWriteDischargeCoverClose = true;

        /// <summary>
        /// Unlocks one bucket by writing "1" to its output, then waits up to 3 s and retries on a
        /// BackgroundWorker in the same way as the light writes. The acknowledgement of this write,
        /// not the write itself, is what starts the stability counter.
        /// </summary>
        private void WriteDischargeCoverOpen(int BucketNO)
        {
            try
            {

                isWriteDischargeCoverOpen = false;

                // Example: BucketNO 3 selects the device titled DischargeCoverOutput3; when no
                // device has that title, nothing is sent.
                Device d = this.gDischargeCoverOutput.listDevices.Where(p => p.Title == "DischargeCoverOutput" + BucketNO).FirstOrDefault();
                if (d != null)
                {
                    ((FatekProtocolYH)fpDischargeCoverOpen).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Write_Bool, new string[,] { { d.IO_Address, "1" } });
                }
                //等待写入反馈，3s后未反馈则再次写入
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isWriteDischargeCoverOpen)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                    task.Dispose();
                }
                //二次写入，如果已经写入成功则不需要再次写入
                if (!isWriteDischargeCoverOpen)
                {
                    using (var bw = new BackgroundWorker())
                    {
                        bw.DoWork += (send, args) =>
                        {
                            WriteDischargeCoverOpen(BucketNO);
                        };
                        bw.RunWorkerCompleted += (send, args) =>
                        {
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 料桶出料盖开锁输出写完成回调事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpDischargeCoverOpen_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    // The flag is set before the counter starts, and a later cover input reading
                    // open clears it again through BucketDischargeCoverOpenClose.
                    this.isWriteDischargeCoverOpen = true;
                    //启动小车光电读取
                    stSignalTimes.stableTimesModel.StableTimesFlag = true;
                    stSignalTimes.Start();
                    arrLog.Clear();
                    arrLog.Add(string.Format("料桶出料盖开锁完成"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }

        /// <summary>
        /// Relocks every cover in one request by writing "0" to each output of
        /// DischargeCoverOutput, then waits up to 3 s and retries like the other writes. If the
        /// group is null or empty, nothing is written and no retry is scheduled.
        /// </summary>
        private void WriteDischargeCoverClose()
        {
            try
            {
                isWriteDischargeCoverClose = false;

                if (this.gDischargeCoverOutput != null && this.gDischargeCoverOutput.listDevices.Count > 0)
                {
                    // Example: three devices build a 3 by 2 array
                    // {{addr1,"0"},{addr2,"0"},{addr3,"0"}}, each row holding one address and its
                    // value.
                    int iDeviceCount = this.gDischargeCoverOutput.listDevices.Count;
                    string[,] arrValue = new string[iDeviceCount, 2];
                    int index = 0;
                    for (index = 0; index < iDeviceCount; index++)
                    {
                        arrValue[index, 0] = this.gDischargeCoverOutput.listDevices[index].IO_Address;
                        arrValue[index, 1] = "0";
                    }
                    ((FatekProtocolYH)this.fpDischargeCoverClose).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Write_Bool, arrValue);
                    //等待写入反馈，3s后未反馈则再次写入
                    using (Task task = new Task(() =>
                    {
                        for (int i = 0; i * 100 < 3000; i++)
                        {
                            if (isWriteDischargeCoverClose)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }))
                    {
                        task.Start();
                        task.Wait();
                        task.Dispose();
                    }
                    //二次写入，如果已经写入成功则不需要再次写入
                    if (!isWriteDischargeCoverClose)
                    {
                        using (var bw = new BackgroundWorker())
                        {
                            bw.DoWork += (send, args) =>
                            {
                                WriteDischargeCoverClose();
                            };
                            bw.RunWorkerCompleted += (send, args) =>
                            {
                                bw.Dispose();
                            };
                            bw.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }

        /// <summary>
        /// Relocks a single bucket by writing "0" to the output titled DischargeCoverOutput plus
        /// BucketNO. Unlike the parameterless overload, it neither clears
        /// isWriteDischargeCoverClose nor waits or retries, but its reply still reaches
        /// fpDischargeCoverClose_WriteMixedDataComplete because it uses the same protocol object.
        /// </summary>
        private void WriteDischargeCoverClose(string BucketNO)
        {
            try
            {
                Device d = this.gDischargeCoverOutput.listDevices.Where(p => p.Title == "DischargeCoverOutput" + BucketNO).FirstOrDefault();
                if (d != null)
                {
                    ((FatekProtocolYH)fpDischargeCoverClose).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Write_Bool, new string[,] { { d.IO_Address, "0" } });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        /// <summary>
        /// 料桶出料盖关锁输出写完成回调事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpDischargeCoverClose_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // A first value of "0" counts as the relock acknowledgement: the counter stops and
                // DischargeCoverIsOpen is cleared, which lets the next MeteringStart through and
                // releases the MeterJudgePre wait at its next one-second check.
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    this.isWriteDischargeCoverClose = true;
                    //关闭小车光电读取
                    stSignalTimes.Stop();
                    DischargeCoverIsOpen = false;
                    arrLog.Clear();
                    arrLog.Add(string.Format("料桶出料盖关锁完成"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Notice, StationName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
            }
        }
        #endregion

        /// <summary>
        /// 稳定次数计数完成的处理，关闭料桶出料盖。
        /// </summary>
        /// <param name="StableTimesFlag"></param>
        void stSignalTimes_StableTimesCompleted(object StableTimesFlag)
        {
            // The argument is unboxed as bool: true relocks all covers, false does nothing. A null
            // or non-bool argument throws, and the exception is logged and also shown in a message
            // box. The relock blocks the thread raising this event for up to 3 s.
            try
            {
                if ((bool)StableTimesFlag)
                {
                    WriteDischargeCoverClose();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exce);
                MessageBox.Show(ex.Message);
            }
        }

        ~ManualScalePCBucket()
        {
            // Clearing the flag lets the polling loop in ReadRealTimeValue end at its next check,
            // at most 200 ms later.
            IsReadRealTime = false;
        }
    }
}
