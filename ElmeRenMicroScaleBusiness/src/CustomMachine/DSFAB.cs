using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.CustomScale;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using AutoScale.Model;
using AutoScale.Model.XML;
using Common;
using CustomControl;
using DeviceService.Device;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Reflection;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using BucketAlarm = Melvirix.MicroScale.Business.PropertyUI.DProperty.BucketAlarm;
using ScaleAlarm = Melvirix.MicroScale.Business.PropertyUI.DProperty.ScaleAlarm;
using FactoryConfigBase = Melvirix.MicroScale.Business.SystemConfig.FactoryConfigBase;
using SystemConfigBase = Melvirix.MicroScale.Business.SystemConfig.SystemConfigBase;

namespace ElmeRen.MicroScale.Business.CustomMachine
{
    /// <summary>
    /// Scale2 
    /// </summary>
    public class DSFAB : ASFAB
    {
        /// <summary>
        /// Scale driver for line 2 only. Line 1 is handled by the base class, and every override
        /// here hands line-1 work back to base.
        /// </summary>
        private Scale OScale;
        /// <summary>
        /// Line-2 device description, set in ONS_InitLoadScale from LoadDeviceXml. The
        /// settings-group builders loop over its listGroups, so they depend on that initialization
        /// having run; if it is null they throw, log, and return only the base groups.
        /// </summary>
        private DeviceService.Device.DeviceService deviceService;

        #region  构造函数
        /// <summary>
        /// Registers DSFAB's own default style key, so WPF looks for a style keyed by this type
        /// rather than reusing the base class's style.
        /// </summary>
        static DSFAB()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DSFAB), new FrameworkPropertyMetadata(typeof(DSFAB)));
        }

        public DSFAB(SystemSetting systemSetting, InertiaSetting InertiaSetting)
            : base(systemSetting, InertiaSetting)
        {
            try
            {


            }
            catch (Exception ex)
            {
                // Methods in this class catch every exception and write it to the error log under
                // the DSFAB type. A failure inside a handler is logged rather than thrown back to
                // the Scale event source or the caller, and the remaining steps of that handler
                // are skipped.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }


        #endregion

        #region  重载部分
        #region  (公共)Scale 初始化和事件部分


        protected override void ONS_InitLoadScale()
        {
            try
            {
                // An existing list is kept, so entries that are already registered survive; a new
                // list is created only when none exists.
                if (listResets == null)
                {
                    listResets = new List<ResetInitLoadCompleteModel>();
                }
                listResets.Add(new ResetInitLoadCompleteModel { LineNo = 2, IsComplete = false });


                // The first device service whose LineNo string is "2" is taken. If none matches,
                // deviceService is null and is passed to Scale as is, and the settings-group
                // builders later fail and log.
                deviceService = LoadDeviceXml.listDeviceServices.Where(line => line.LineNo == "2").FirstOrDefault();
                OScale = new Scale(systemSetting, deviceService, 2);
                MachineRealTime_02 = new MachineNotify();
                // Each Scale event is bound to a handler in this class. The handlers shift
                // line-local numbers by the line-1 counts before they touch the shared tank, alarm
                // and batch displays.
                OScale.EPCFormulaHandShakeOnComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaHandShakeOnComplete);
                OScale.EPCFormulaWriteComplete += new Scale.DeviceActionParamEventArgs(OScale_EPCFormulaWriteComplete);
                OScale.EPCFormulaHandShakeOffComplete += new Scale.DeviceActionEventArgs(OScale_EPCFormulaHandShakeOffComplete);
                OScale.EPCDataUploadComplete += new Scale.DicDoubleEventArgs(OScale_EPCDataUploadComplete);
                OScale.EMeasuringSignalsRealTime += new Scale.RealTimeValueEventArgs(OScale_EMeasuringSignalsRealTime);
                OScale.ETankMeasuringComplete += new Scale.DicDoubleEventArgs(OScale_ETankMeasuringComplete);
                OScale.EAlarmRealTime += new Scale.RealTimeValueEventArgs(OScale_EAlarmRealTime);
                OScale.EScaleRealValue += new Scale.DicDoubleEventArgs(OScale_EScaleRealValue);
                OScale.EControlRealValue += new Scale.RealTimeValueEventArgs(OScale_EControlRealValue);
                OScale.EConnectionRealTime += new Scale.RealTimeValueEventArgs(OScale_EConnectionRealTime);
                OScale.EControlResetCompete += new Scale.DeviceActionEventArgs(OScale_EControlResetCompete);
                OScale.EResetInLoadComplete += new Scale.DeviceActionEventArgs(OScale_EResetInLoadComplete);
                OScale.ESaveParameterComplete += new Scale.SaveParameterActionEventArgs(OScale_ESaveParameterComplete);
                OScale.EGetBoolenParameterComplete += new Scale.GetBoolenValueEventArgs(OScale_EGetBoolenParameterComplete);
                OScale.EGetDoubleParameterComplete += new Scale.GetDoubleValueEventArgs(OScale_EGetDoubleParameterComplete);
                OScale.EManualSignalComplete += new Scale.ManualSignalEventArgs(OScale_EManualSignalComplete);


                // InitLoad is called only after every handler is attached, so events raised during
                // the load already have somewhere to go.
                OScale.InitLoad();
                base.ONS_InitLoadScale();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }

        }
        /// <summary>
        /// Finds which queued batch an alarm belongs to, marks that slot's display as alarmed,
        /// passes the alarm to OnL_MeasuringAlarm, and then records it. Bucket alarms locate the
        /// batch by BucketNo and scale alarms by ScaleNo, and both numbers are global across the
        /// two lines.
        /// </summary>
        protected override void OnS_Alarm_ScaleAlarmEvent(SystemEnum.AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch ScaleWoBatch = null;
                int LineTemp = 0;
                // AlarmType decides whether BucketNo or ScaleNo is used to find the batch slot.
                switch (AlarmType)
                {
                    // None and OtherAlarm do no batch lookup. They still reach AddAlarm below,
                    // with a null batch.
                    case SystemEnum.AlarmEnum.None:
                        break;
                    case SystemEnum.AlarmEnum.TimeOut:
                    case SystemEnum.AlarmEnum.MeasuringSurplus:
                        // If the bucket number is past both lines, LineTemp stays 0 and the batch
                        // lookups below are made with 0.
                        if (BucketNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            // Bucket numbers are global, with line 1 buckets first. For a line-1
                            // bucket the ceiling of bucket / EachScaleBucketNum is its scale and
                            // also its queue slot, e.g. bucket 9 with 6 buckets per scale gives
                            // slot 2.
                            LineTemp = (int)Math.Ceiling((decimal)BucketNo / systemSetting.EachScaleBucketNum);
                        }
                        else if (BucketNo <= (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum)
                        {
                            // For a line-2 bucket the same ceiling already counts the line-1
                            // scales. Adding 2 skips the two empty slots that sit between the
                            // lines in the batch queue. With ScaleNum 4 and 6 buckets per scale,
                            // bucket 27 gives ceiling(4.5) = 5, then slot 7.
                            LineTemp = (int)Math.Ceiling((decimal)BucketNo / systemSetting.EachScaleBucketNum);

                            LineTemp += 2;
                        }
                        // The batch and its display are fetched with the same slot, so the alarm
                        // flag and the measuring alarm refer to one queue position.
                        ScaleWoBatch = OnL_GetScaleWoBatch(LineTemp);
                        WoBatchNotify WoBatchRealTimeAlarm = OnL_GetWoBatchRealTime(LineTemp);
                        // A display slot with no work order number keeps its alarm flag unchanged.
                        // AlarmFlag false clears the flag on a slot that does have one.
                        if (WoBatchRealTimeAlarm != null && !string.IsNullOrWhiteSpace(WoBatchRealTimeAlarm.WorkOrderNo))
                            WoBatchRealTimeAlarm.ScaleAlarm = AlarmFlag;
                        // The batch passed here may be null when nothing is found for the slot;
                        // OnL_MeasuringAlarm receives it as it is.
                        OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, ScaleWoBatch, WoBatchRealTimeAlarm);

                        break;
                    case SystemEnum.AlarmEnum.ScaleWeightChecking:
                    case SystemEnum.AlarmEnum.MotorOverload:
                    case SystemEnum.AlarmEnum.Abnormal:
                    case SystemEnum.AlarmEnum.StableTimeOut:
                        // Scale numbers are global as well. Line-2 scales move up by 2 to reach
                        // their queue slot, e.g. ScaleNo 5 with ScaleNum 4 gives slot 7.
                        if (ScaleNo <= systemSetting.ScaleNum)
                        {
                            // Line-1 scale numbers are already their slot numbers, because line-1
                            // scales fill the first ScaleNum queue positions.
                            LineTemp = ScaleNo;
                        }
                        else if (ScaleNo <= systemSetting.ScaleNum + systemSetting.Scale2Num)
                        {
                            LineTemp = ScaleNo + 2;
                        }

                        // Same pairing as in the bucket branch: batch and display come from one
                        // slot, and LineTemp 0 is passed on when ScaleNo is past both lines.
                        ScaleWoBatch = OnL_GetScaleWoBatch(LineTemp);
                        WoBatchNotify WoBatchRealTimeAlarm2 = OnL_GetWoBatchRealTime(LineTemp);
                        if (WoBatchRealTimeAlarm2 != null && !string.IsNullOrWhiteSpace(WoBatchRealTimeAlarm2.WorkOrderNo))
                            WoBatchRealTimeAlarm2.ScaleAlarm = AlarmFlag;
                        OnL_MeasuringAlarm(AlarmType, BucketNo, ScaleNo, ScaleWoBatch, WoBatchRealTimeAlarm2);

                        break;
                    case SystemEnum.AlarmEnum.OtherAlarm:
                        break;
                    default:
                        break;
                }
                // The alarm is recorded for every alarm type, including those that did no batch
                // lookup; ScaleWoBatch is then null.
                AddAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, ScaleWoBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        #endregion


        #region   （公共）SF 方法区


        /// <summary>
        /// Copies each queued batch into the WoBatchNotify_NO_xx display property for its slot.
        /// Slots are counted from the back of the queue, so the front batch gets the highest
        /// number.
        /// </summary>
        protected override void OnS_RefreshWoBatchs()
        {
            try
            {

                // Display properties are found by name through reflection. The WoBatchNotify_NO_xx
                // names on WoBatchsRealTime must use the same two-digit format as the slot number
                // built below.
                Type woBatchsRealTime = WoBatchsRealTime.GetType();
                System.Reflection.PropertyInfo property = null;
                // count is read once before the loop. The queue is not changed inside the loop, so
                // count - i stays between count and 1.
                int count = QueueWorkBatchs.Count;
                int awayFromCount = 0;
                for (int i = 0; i < QueueWorkBatchs.Count; i++)
                {
                    property = null;
                    // ElementAt walks the queue from the front. Index 0 is the oldest batch, the
                    // next one OnS_DataUpLoad will dequeue.
                    WorkBatch workBatch = QueueWorkBatchs.ElementAt(i);
                    // With a queue of 12, index 0 (the front) maps to NO_12 and the last entry
                    // maps to NO_01. The queue length is fixed at ScaleNum + Scale2Num + 2 by
                    // OnS_InitLoadTanksWoBatch.
                    awayFromCount = count - i;


                    // A slot with no matching property is skipped, so the display only covers the
                    // slots that WoBatchsRealTime declares.
                    property = woBatchsRealTime.GetProperties().FirstOrDefault(x => x.Name == string.Format("WoBatchNotify_NO_{0:00}", awayFromCount));


                    if (property != null)
                    {
                        // The value is cast to WoBatchNotify without a check. If the property
                        // holds null, the first assignment below throws and the whole refresh ends
                        // in the catch, leaving the later slots unchanged.
                        object objRealTime = property.GetValue(WoBatchsRealTime, null);
                        var tempWoBatchNotify = ((WoBatchNotify)(objRealTime));

                        // Work order, batch number and batch alarm are copied straight from the
                        // queued batch, so placeholder batches show their default values.
                        tempWoBatchNotify.WorkOrderNo = workBatch.WorkOrderNo;
                        tempWoBatchNotify.Batch = workBatch.CurrentBatch;
                        tempWoBatchNotify.BatchAlarm = workBatch.BatchAlarm;
                        // SetValue is cleared on every refresh. OnS_UpdateWoBatchSetValue sets it
                        // again when a line-2 bucket starts measuring.
                        tempWoBatchNotify.SetValue = 0;
                        // Totals are computed only when the batch has at least one formula. Both a
                        // null list and an empty list take the zero branch below.
                        if (workBatch.listBucketFormulas != null && workBatch.listBucketFormulas.Count > 0)
                        {

                            // Slots 1..ScaleNum are line-1 scales. Each shows the totals of all
                            // buckets up to its own last bucket, e.g. slot 2 with 6 buckets per
                            // scale sums conduits 1..12.
                            if (awayFromCount <= systemSetting.ScaleNum)
                            {

                                // Slot 1 is taken here as the last line-1 slot before a batch
                                // leaves line 1, and the log notes that a different formula is
                                // needed there.
                                if (workBatch.NextFlag == SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel && awayFromCount == 1)
                                {
                                    // The log entry is written on each refresh that finds this
                                    // case, so the same batch can be logged more than once.
                                    ArrayList arrayList = new ArrayList();
                                    arrayList.Add(string.Format("机台1===需要===配方下载,工单号:{0},批次号:{1}", tempWoBatchNotify.WorkOrderNo, tempWoBatchNotify.Batch));
                                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
                                }

                                // The sums are multiplied by 1000 before display. The double cast
                                // comes first because the LINQ Sum result is converted through
                                // double into decimal.
                                tempWoBatchNotify.ActualTotalValue = (decimal)(double)workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo <= awayFromCount * systemSetting.EachScaleBucketNum).Sum(s => s.ActualValue * 1000);
                                tempWoBatchNotify.SetTotalValue = (decimal)(double)workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo <= awayFromCount * systemSetting.EachScaleBucketNum).Sum(s => s.SetValue * 1000);
                            }
                            else if (awayFromCount <= systemSetting.ScaleNum + 2)
                            {
                                tempWoBatchNotify.ActualTotalValue = (decimal)(double)workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum).Sum(s => s.ActualValue * 1000);
                                tempWoBatchNotify.SetTotalValue = (decimal)(double)workBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum).Sum(s => s.SetValue * 1000);

                            }
                            else
                            {


                                // Index Scale2Num - 1 from the front is the same slot that
                                // OScale_EPCFormulaHandShakeOnComplete writes a formula for.
                                if (workBatch.NextFlag == SystemEnum.NextMeasuringEnum.DifferentFormulaIntoBarrel && (i + 1) == systemSetting.Scale2Num)
                                {
                                    ArrayList arrayList = new ArrayList();
                                    arrayList.Add(string.Format("机台2===需要===配方下载,工单号:{0},批次号:{1}", tempWoBatchNotify.WorkOrderNo, tempWoBatchNotify.Batch));
                                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));

                                }
                                // Line-2 slots drop the 2 empty slots before converting to a
                                // bucket limit. With ScaleNum 4, slot 7 gives (7 - 2) * 6 =
                                // conduits 1..30.
                                tempWoBatchNotify.ActualTotalValue = (decimal)(double)workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo <= (awayFromCount - 2) * systemSetting.EachScaleBucketNum).Sum(s => s.ActualValue * 1000);
                                tempWoBatchNotify.SetTotalValue = (decimal)(double)workBatch.listBucketFormulas.Where(c => c.ConduitSerialNo <= (awayFromCount - 2) * systemSetting.EachScaleBucketNum).Sum(s => s.SetValue * 1000);


                            }
                        }
                        else
                        {
                            // A batch with no formulas shows zero for both totals, while its work
                            // order and batch number are still copied above.
                            tempWoBatchNotify.ActualTotalValue = 0;
                            tempWoBatchNotify.SetTotalValue = 0;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }

        }



        #endregion




        #region   （公共）PLC 方法

        #region 测试下发
        /// <summary>
        /// Raised when the handshake point for the line-2 formula download turns on. It writes the
        /// formula of the batch at slot Scale2Num - 1, counted from the front. In every case where
        /// nothing is written it turns the request off, so the handshake is always closed.
        /// </summary>
        void OScale_EPCFormulaHandShakeOnComplete()
        {

            try
            {



                // Each log write takes an ArrayList of lines, and a fresh list is made for every
                // message.
                ArrayList arrayList = new ArrayList();
                arrayList.Add("机台2配方交握点ON 成功,开始写配方====================================================================");
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
                // With no Scale there is nothing to write and no request to release, so the
                // handshake is left as it is.
                if (OScale != null)
                {

                    // ElementAt needs at least Scale2Num entries. Otherwise it is treated as a
                    // logic error and the request is released.
                    if (QueueWorkBatchs.Count >= systemSetting.Scale2Num)
                    {
                        // For example, with Scale2Num 4 this is the fourth batch from the front of
                        // the queue. The same index, seen from the back, is the first line-2 slot
                        // in OnS_RefreshWoBatchs.
                        WorkBatch tempBatch = QueueWorkBatchs.ElementAt(systemSetting.Scale2Num - 1);

                        // A null entry at that position takes the logic-error branch, which also
                        // turns the request off.
                        if (tempBatch != null)
                        {
                            // A placeholder batch (isWeighing false) has nothing to weigh, so the
                            // request is cleared instead of written.
                            if (tempBatch.isWeighing && tempBatch.listBucketFormulas != null)
                            {
                                // Only line-2 entries of the batch are sent. The start position
                                // and offset are both 0, which means an automatic download; the
                                // manual download passes a conduit serial number instead.
                                OScale.MFormulaWrite(tempBatch.listBucketFormulas.Where(s => s.LineNo == 2).ToList(), (0), 0);
                            }
                            else
                            {
                                // This log entry marks a placeholder batch: nothing is written,
                                // and the request is released right after.
                                arrayList = new ArrayList();
                                arrayList.Add("机台2 当前桶不是计量桶,不需要下载配方");
                                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
                                if (OScale != null)
                                {

                                    OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                                }
                            }

                        }
                        else
                        {
                            // This branch covers a null batch at the index. It logs the same
                            // message as a queue that is too short, so the two cases look alike in
                            // the log.
                            arrayList = new ArrayList();

                            arrayList.Add("PC 机台2配方下载逻辑错误");
                            Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
                            if (OScale != null)
                            {

                                OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                            }
                        }
                    }
                    else
                    {
                        arrayList = new ArrayList();
                        arrayList.Add("PC 机台2配方下载逻辑错误");
                        Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
                        if (OScale != null)
                        {

                            OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// In Auto the write ends by turning the handshake off. Otherwise the write belongs to
        /// manual weighing, and the manual download signal is raised next.
        /// </summary>
        void OScale_EPCFormulaWriteComplete(int Flag)
        {

            try
            {
                ArrayList arrayList;

                // Auto is read from the shared MachineRealTime, not from MachineRealTime_02, so a
                // line-2 write follows that object's mode.
                if (MachineRealTime.Auto)
                {

                    arrayList = new ArrayList();
                    arrayList.Add("机台2配方写入成功--自动");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
                    if (OScale != null)
                    {
                        // Turning the request off after a successful automatic write closes the
                        // handshake opened by OScale_EPCFormulaHandShakeOnComplete.
                        // OScale_EPCFormulaHandShakeOffComplete then logs it.
                        OScale.MGetPLCRepuestHandshakeFormulaRequestOFF();
                    }
                }
                else
                {
                    // The manual branch is also used whenever Auto is false, whatever value Flag
                    // carries.
                    arrayList = new ArrayList();
                    arrayList.Add("机台2配方写入成功--手动");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.ManualMeasuring));
                    ONS_ManualSignalWrite(2, true, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }


        }
        /// <summary>
        /// Only logs that the line-2 handshake point went off. No queue, display or signal state
        /// changes here.
        /// </summary>
        void OScale_EPCFormulaHandShakeOffComplete()
        {
            try
            {

                ArrayList arrayList = new ArrayList();
                arrayList.Add("机台2配方交握点OFF 成功");
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        #endregion


        protected override void ONS_GetWeighting()
        {
            try
            {
                // This registers line 2 as a pending upload before base starts collecting. It must
                // come before base so that OnS_DataUpLoad sees line 2 as outstanding and does not
                // advance the queue early.
                listDataUpLoads.Add(new GetDataCompleteModel { Title = "2", isSetComplete = false });
                base.ONS_GetWeighting();
                if (OScale != null)
                {

                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("开始获取磅秤2计量数据数据");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload));
                    OScale.MGetWeighing();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        void OScale_EPCDataUploadComplete(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {



            try
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add("机台2获取数据成功");
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload));

                // The number 2 makes OnS_DataUpLoad mark the entry titled "2" complete and read
                // every key as a local line-2 scale.
                OnS_DataUpLoad(2, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Runs once per line upload and is serialized by lockDataUpLoad. The queue advances only
        /// after every registered line has reported.
        /// </summary>
        protected override void OnS_DataUpLoad(int LineNo, Dictionary<int, double> dicValue)
        {

            try
            {
                // Marking the line, applying its weights and checking completion happen as one
                // locked step. Two lines that report together therefore cannot both see all lines
                // complete and both dequeue.
                lock (lockDataUpLoad)
                {
                    // Entries are matched by Title, the line number as text, as registered in
                    // ONS_GetWeighting. If none matches, nothing is marked, but the weights are
                    // still applied.
                    GetDataCompleteModel listDataUpLoad = listDataUpLoads.Where(t => t.Title == LineNo.ToString()).FirstOrDefault();
                    if (listDataUpLoad != null)
                    {
                        listDataUpLoad.isSetComplete = true;
                    }

                    // Each key is a scale number from that line's upload. Its weight goes to
                    // OnL_UpdateQueueBucketWeighing with both a queue slot and a global scale
                    // number.
                    foreach (int itemKey in dicValue.Keys)
                    {
                        // Line numbers other than 1 and 2 mark their entry but apply no weights.
                        if (LineNo == 1)
                        {
                            // Line-1 keys above ScaleNum are ignored. Each key is that line's
                            // scale number and is also its slot.
                            if (itemKey <= systemSetting.ScaleNum)
                                OnL_UpdateQueueBucketWeighing(itemKey, itemKey, dicValue[itemKey]);
                        }
                        else if (LineNo == 2)
                        {
                            // A line-2 key is local: slot = key + ScaleNum + 2 and global scale =
                            // key + ScaleNum. With ScaleNum 4, key 1 gives slot 7 and scale 5.
                            OnL_UpdateQueueBucketWeighing(itemKey + 2 + systemSetting.ScaleNum, itemKey + systemSetting.ScaleNum, dicValue[itemKey]);
                        }
                    }

                    // All lines done: the front batch is recorded and removed, and an empty
                    // placeholder is enqueued so the queue keeps its fixed length. The entries in
                    // listDataUpLoads stay marked complete until new ones are added.
                    if (listDataUpLoads.Where(iw => !iw.isSetComplete).Count() == 0)
                    {
                        // An empty listDataUpLoads has no pending entry, so an upload arriving
                        // with nothing registered also advances the queue.
                        WorkBatch batch = new WorkBatch();

                        // Dequeue throws on an empty queue. The exception is caught and logged
                        // below, so no record is written.
                        batch = QueueWorkBatchs.Dequeue();

                        // The front batch is recorded before the placeholder goes in at the back,
                        // so the record holds the weights applied above.
                        OnBatchRecord(batch);


                        WorkBatch batchTemp = new WorkBatch();
                        // isWeighing false marks the new tail as a placeholder. When it reaches
                        // the formula-download position, the request is cleared instead of
                        // written.
                        batchTemp.isWeighing = false;
                        QueueWorkBatchs.Enqueue(batchTemp);

                        // The new tail entry is passed to ONL_JudgeNextMeasuringFlag right after
                        // it is queued.
                        ONL_JudgeNextMeasuringFlag(batchTemp);

                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }


        /// <summary>
        /// Measuring flags arrive with local bucket numbers 1..24. They are shifted by the line-1
        /// bucket count to reach the global TankNotify_NO_xx property.
        /// </summary>
        void OScale_EMeasuringSignalsRealTime(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {

            try
            {

                // The tank is found by name, so the global number must format to TankNotify_NO_xx
                // with two digits. With ScaleNum 4 and 6 buckets per scale, local key 3 gives
                // TankNotify_NO_27.
                Type tanksRealTime = TanksRealTime.GetType();
                PropertyInfo property = null;

                foreach (int itemKey in dicValue.Keys)
                {
                    // Keys outside 1..24 match no case and are ignored, so at most 24 line-2
                    // buckets are handled here.
                    switch (itemKey)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            // Keys beyond this line's bucket count leave property null, so they
                            // change nothing.
                            if (itemKey <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                property = tanksRealTime.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_NO_{0:00}", (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + itemKey)));
                            }
                            // The type-name check guards the cast below against a property that
                            // has the right name but another type.
                            if (property != null && property.PropertyType.Name == "TankNotify")
                            {
                                object objRealTime = property.GetValue(TanksRealTime, null);
                                // A tank property whose value is null is skipped.
                                if (objRealTime != null)
                                {
                                    var tempTank = ((TankNotify)(objRealTime));
                                    // Only MeasuringFlag changes here. The tank's work order is
                                    // set separately through OnS_UpdateTankState.
                                    tempTank.MeasuringFlag = dicValue[itemKey];
                                }

                            }
                            // property is cleared on every key so that a lookup from the previous
                            // key is never reused.
                            property = null;
                            break;

                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }


        /// <summary>
        /// Tanks up to ScaleNum go to base. Higher tank numbers only show or clear the work order
        /// on the tank display.
        /// </summary>
        protected override void OnS_UpdateTankState(string WorkOrderNo, int Batch, int TankNo, bool Flag)
        {
            try
            {
                if (TankNo <= systemSetting.ScaleNum)
                {
                    base.OnS_UpdateTankState(WorkOrderNo, Batch, TankNo, Flag);
                }
                else
                {
                    // OnS_GetTankRealTime takes the global tank number, and a tank it does not
                    // find is skipped.
                    TankNotify tank = OnS_GetTankRealTime(TankNo);
                    if (tank != null)
                    {
                        // Flag false clears the shown work order, so a bucket that has stopped
                        // measuring shows none.
                        tank.WorkOrderNO = Flag ? WorkOrderNo : "";
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }




        /// <summary>
        /// Forwards a tank's measuring-flag change to OnS_UpdateWoBatchSetValue, with the bucket
        /// number as TankNo. True means the bucket started measuring, and false leads to a weight
        /// read.
        /// </summary>
        protected override void ONS_TanksRealTime_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo, object obj)
        {
            try
            {
                OnS_UpdateWoBatchSetValue(MeasuringFlag, BucketNo);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }

        }
        /// <summary>
        /// Reacts to a line-2 bucket starting or stopping measuring. In Auto it shows the set value
        /// while measuring and reads the actual weight when it stops. In manual mode it only reacts
        /// to the bucket chosen for manual weighing.
        /// </summary>
        protected override void OnS_UpdateWoBatchSetValue(bool MeasuringFlag, int TankNo)
        {
            try
            {
                if (TankNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                {
                    base.OnS_UpdateWoBatchSetValue(MeasuringFlag, TankNo);
                }
                else
                {
                    // Auto is read from the shared MachineRealTime, as in the other line-2
                    // handlers.
                    if (MachineRealTime.Auto)
                    {
                        // TankNo is global, so the ceiling already includes line-1 scales, and +2
                        // skips the empty slots, e.g. tank 27 gives scale 5, then slot 7.
                        int ScaleNo = (int)Math.Ceiling((decimal)TankNo / systemSetting.EachScaleBucketNum);
                        WorkBatch ScaleWoBatch = OnL_GetScaleWoBatch(ScaleNo + 2);
                        WoBatchNotify WoBatchRealTime = OnL_GetWoBatchRealTime(ScaleNo + 2);
                        // Nothing is shown or read unless the slot has a display and a batch with
                        // a formula list; a null list makes the event change nothing.
                        if (WoBatchRealTime != null && ScaleWoBatch != null && ScaleWoBatch.listBucketFormulas != null)
                        {
                            // The tank display gets the batch's work order while measuring and
                            // loses it when the flag goes off.
                            OnS_UpdateTankState(ScaleWoBatch.WorkOrderNo, ScaleWoBatch.CurrentBatch, TankNo, MeasuringFlag);
                            // For example, with ScaleNum 4 and 6 buckets per scale, tank 27
                            // matches the line-2 formula whose ScaleConduitSerialNo is 3.
                            if (MeasuringFlag)
                            {
                                // Formulas store the line-local serial, so the line-1 bucket count
                                // is removed from TankNo before matching.
                                var feddingFormula = ScaleWoBatch.listBucketFormulas.Where(c => c.LineNo == 2 && c.ScaleConduitSerialNo == (TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)).FirstOrDefault();
                                // A tank with no matching formula leaves the slot's SetValue as it
                                // was.
                                if (feddingFormula != null)
                                {
                                    // The set value is shown multiplied by 1000, the same factor
                                    // used for the totals.
                                    WoBatchRealTime.SetValue = feddingFormula.SetValue * 1000;
                                }
                            }
                            else
                            {
                                // SetValue is cleared before the read, so the slot stops showing a
                                // target as soon as the bucket stops.
                                WoBatchRealTime.SetValue = 0;
                                // The measuring flag going off is what triggers the read of that
                                // bucket's actual weight.
                                OnS_GetTankActualValue(2, TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum);
                            }
                        }
                    }
                    else
                    {


                        // In manual mode no batch applies, so the tank is shown with an empty work
                        // order whether it starts or stops.
                        OnS_UpdateTankState("", 0, TankNo, MeasuringFlag);
                        if (!MeasuringFlag)
                        {
                            // With no ManualScale, nothing is done when a bucket stops.
                            if (ManualScale != null)
                            {
                                // Only the bucket chosen for manual weighing ends the manual
                                // measurement and gets its weight read.
                                if (TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum == ManualScale.ScaleConduitSerialNo)
                                {
                                    // The start signal is written off before the weight read is
                                    // requested.
                                    ONS_ManualSignalWrite(2, false, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                                    OnS_GetTankActualValue(2, TankNo - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum);
                                }
                            }
                        }




                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        protected override void OnS_GetTankActualValue(int LineNo, int TankNo)
        {

            try
            {
                if (LineNo == 1)
                {

                    base.OnS_GetTankActualValue(LineNo, TankNo);
                }
                else
                {
                    // With no Scale, the read request is dropped without a log entry.
                    if (OScale != null)
                    {
                        // TankNo is already line-local here, because callers subtract the line-1
                        // bucket count.
                        OScale.MMeasuringBucketWeighingRead(TankNo);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        /// <summary>
        /// Weights arrive keyed by line-local bucket. In Auto they update the batch formula and the
        /// running total. In manual mode only the manual bucket is taken, and it creates a record
        /// under the work order "ManualWeighed".
        /// </summary>
        void OScale_ETankMeasuringComplete(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {


            try
            {
                // Each key is one local line-2 bucket, and its read weight is in dicValue.
                foreach (int itemKey in dicValue.Keys)
                {

                    if (MachineRealTime.Auto)
                    {

                        // The local bucket gives the local scale; ScaleNum + 2 is added to reach
                        // the slot, e.g. key 8 with 6 buckets per scale gives local scale 2, slot
                        // ScaleNum + 4.
                        int LineTemp = (int)Math.Ceiling((decimal)itemKey / systemSetting.EachScaleBucketNum);
                        WorkBatch ScaleWoBatch = OnL_GetScaleWoBatch(systemSetting.ScaleNum + 2 + LineTemp);
                        WoBatchNotify WoBatchRealTime = OnL_GetWoBatchRealTime(systemSetting.ScaleNum + 2 + LineTemp);
                        // Weights are dropped when the slot has no display, no batch or no formula
                        // list.
                        if (WoBatchRealTime != null && ScaleWoBatch != null && ScaleWoBatch.listBucketFormulas != null)
                        {
                            var feddingFormula = ScaleWoBatch.listBucketFormulas.Where(c => c.LineNo == 2 && c.ScaleConduitSerialNo == itemKey).FirstOrDefault();

                            if (feddingFormula != null)
                            {
                                // The weight is stored in the batch's own formula. Both the
                                // running total below and later runs of OnS_RefreshWoBatchs
                                // therefore include it.
                                feddingFormula.ActualValue = (decimal)dicValue[itemKey];
                            }

                            // The running total covers all global conduits up to this bucket,
                            // which takes in every line-1 bucket.
                            WoBatchRealTime.ActualTotalValue = (decimal)(double)ScaleWoBatch.listBucketFormulas.Where(c => c.ConduitSerialNo <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + itemKey).Sum(s => s.ActualValue * 1000);

                            ///更新标签值（实时）

                            AutoScale.Model.WeighingRecordModel weighingRecordModel = new WeighingRecordModel();

                            // The real-time record takes its work order and batch from the queued
                            // batch, and its conduit and material from the matched formula.
                            weighingRecordModel.WorkOrderNo = ScaleWoBatch.WorkOrderNo;
                            weighingRecordModel.Batch = ScaleWoBatch.CurrentBatch;
                            weighingRecordModel.ChannelNo = feddingFormula.ConduitNo;
                            weighingRecordModel.MaterialNo = feddingFormula.MaterialNo;
                            weighingRecordModel.WeighingValue = (decimal)dicValue[itemKey];
                            AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                    }

                    else
                    {
                        // Manual weights are taken only for the bucket the manual view selected;
                        // other keys are dropped.
                        if (ManualScale != null)
                        {
                            if (itemKey == ManualScale.ScaleConduitSerialNo)
                            {

                                // The manual weighing view is given the value multiplied by 1000;
                                // the stored record keeps the raw value.
                                ManualScale.WeighingComplete(dicValue[itemKey] * 1000);

                                WorkOrderCompletionBarcodeModel tempWoCompletion = new WorkOrderCompletionBarcodeModel();
                                tempWoCompletion.listWeighingRecordModels = new List<WeighingRecordModel>();
                                // ProductNo takes the manual view's formula number, and OperatorID
                                // comes from the current settings.
                                tempWoCompletion.ProductNo = ManualScale.FormulaNo;
                                // Manual weighings are recorded as batch 1 of the fixed work order
                                // "ManualWeighed" with no barcode.
                                tempWoCompletion.WorkOrderNo = "ManualWeighed";
                                tempWoCompletion.Barcode = "";
                                tempWoCompletion.Batch = 1;
                                tempWoCompletion.OperatorID = systemSetting.OperatorID;

                                AutoScale.Model.WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                                weighingRecordModel.WorkOrderNo = "ManualWeighed";
                                weighingRecordModel.Batch = 1;
                                // Conduit and material come from the manual view, not from a
                                // queued batch, because no batch applies in manual mode.
                                weighingRecordModel.ChannelNo = ManualScale.ConduitNo;
                                weighingRecordModel.MaterialNo = ManualScale.MaterialNo;
                                weighingRecordModel.WeighingValue = (decimal)dicValue[itemKey];
                                tempWoCompletion.listWeighingRecordModels.Add(weighingRecordModel);

                                // The same record object goes to the real-time list and, inside
                                // the completion model, to AddWeighingRecord. The second argument
                                // there is null.
                                AddRealTimeWeighingRecord(weighingRecordModel);

                                AddWeighingRecord(tempWoCompletion, null);
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }


        }


        /// <summary>
        /// Alarm keys are grouped by hundreds. 1..24 are bucket timeout, 101..124 bucket overproof,
        /// 201..212 weight check, 301..312 motor overload, 401..412 abnormal, 501..512 stable
        /// timeout, and 601..624 below low level; 1001 and up are machine alarms, and 2001 is the
        /// PC alarm. Bucket and scale numbers are line-local and are shifted past line 1.
        /// </summary>
        void OScale_EAlarmRealTime(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {

            try
            {


                // Alarm properties are found by name. With ScaleNum 4 and 6 buckets per scale, key
                // 105 gives BucketAlarm_NO_29 and key 203 gives ScaleAlarm_NO_07.
                Type alarm = Alarm.GetType();
                PropertyInfo property = null;

                // Each key is handled on its own, and a key with no case is ignored.
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:

                            // property stays null for buckets beyond this line, so such keys are
                            // ignored.
                            if (ClientHandle <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + ClientHandle)));
                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((BucketAlarm)(objAlarm));
                                    // The alarm field follows the key's state, so a false value
                                    // clears the alarm shown.
                                    tempAlarm.MeteringTimeout = dicValue[ClientHandle];
                                }
                            }
                            // property is reset after each key, so a lookup made for one key is
                            // never applied to the next.
                            property = null;


                            break;
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 109:
                        case 110:
                        case 111:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                        case 120:
                        case 121:
                        case 122:
                        case 123:
                        case 124:
                            // Overproof keys drop 100 to get the local bucket, and then use the
                            // same shift past the line-1 buckets as the timeout range.
                            if (ClientHandle - 100 <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + ClientHandle - 100)));

                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((BucketAlarm)(objAlarm));
                                    tempAlarm.MeteringOverproof = dicValue[ClientHandle];
                                }
                            }
                            property = null;
                            break;
                        case 201:
                        case 202:
                        case 203:
                        case 204:
                        case 205:
                        case 206:
                        case 207:
                        case 208:
                        case 209:
                        case 210:
                        case 211:
                        case 212:
                            //校验超差
                            if (ClientHandle - 200 <= systemSetting.Scale2Num)
                            {
                                // Scale alarms shift by ScaleNum only and do not skip the two
                                // empty queue slots. For example, ScaleNum 4 with key 202 gives
                                // ScaleAlarm_NO_06.
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", (systemSetting.ScaleNum + ClientHandle - 200)));

                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((ScaleAlarm)(objAlarm));
                                    tempAlarm.WeightCheckingOverproof = dicValue[ClientHandle];
                                }
                            }
                            property = null;
                            break;
                        case 301:
                        case 302:
                        case 303:
                        case 304:
                        case 305:
                        case 306:
                        case 307:
                        case 308:
                        case 309:
                        case 310:
                        case 311:
                        case 312:
                            //电机过载 
                            if (ClientHandle - 300 <= systemSetting.Scale2Num)
                            {
                                // Motor-overload keys drop 300 and use the same scale mapping as
                                // the weight-check range.
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", (systemSetting.ScaleNum + ClientHandle - 300)));

                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((ScaleAlarm)(objAlarm));
                                    tempAlarm.MotorOverload = dicValue[ClientHandle];
                                }
                            }
                            property = null;
                            break;
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 405:
                        case 406:
                        case 407:
                        case 408:
                        case 409:
                        case 410:
                        case 411:
                        case 412:
                            //异常报警 
                            if (ClientHandle - 400 <= systemSetting.Scale2Num)
                            {
                                // Abnormal keys drop 400 and use the same scale mapping.
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", (systemSetting.ScaleNum + ClientHandle - 400)));

                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((ScaleAlarm)(objAlarm));
                                    tempAlarm.Abnormal = dicValue[ClientHandle];
                                }
                            }
                            property = null;
                            break;
                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                            //稳定超时
                            if (ClientHandle - 500 <= systemSetting.Scale2Num)
                            {
                                // Stable-timeout keys drop 500 and use the same scale mapping.
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", (systemSetting.ScaleNum + ClientHandle - 500)));

                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((ScaleAlarm)(objAlarm));
                                    tempAlarm.StableTimeOut = dicValue[ClientHandle];
                                }
                            }
                            property = null;

                            break;
                        case 601:
                        case 602:
                        case 603:
                        case 604:
                        case 605:
                        case 606:
                        case 607:
                        case 608:
                        case 609:
                        case 610:
                        case 611:
                        case 612:
                        case 613:
                        case 614:
                        case 615:
                        case 616:
                        case 617:
                        case 618:
                        case 619:
                        case 620:
                        case 621:
                        case 622:
                        case 623:
                        case 624:
                            //计量下限报警
                            if (ClientHandle - 600 <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                // Low-level keys drop 600 and use the bucket mapping, with the
                                // same Scale2Num-based limit as the timeout range.
                                property = alarm.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum + ClientHandle - 600)));
                            }
                            if (property != null)
                            {
                                object objAlarm = property.GetValue(Alarm, null);
                                if (objAlarm != null)
                                {
                                    var tempAlarm = ((BucketAlarm)(objAlarm));
                                    tempAlarm.BelowLowLevel = dicValue[ClientHandle];
                                }
                            }
                            property = null;
                            break;
                        case 1001://机台2急停
                            // Every line-2 machine alarm key sets a field on MachineAlarm_NO_02.
                            // That object is separate from the line-1 machine alarm.
                            Alarm.MachineAlarm_NO_02.EmergencyStop = dicValue[ClientHandle];
                            break;
                        case 1002://机台2升降异常
                            Alarm.MachineAlarm_NO_02.AbnormalLifting = dicValue[ClientHandle];
                            break;
                        case 1003://机台2总重量超重检测
                            Alarm.MachineAlarm_NO_02.TotalWeightOverproof = dicValue[ClientHandle];
                            break;
                        // Keys that have a case but no assignment are accepted and ignored.
                        case 1004://机台2升降电机过载报警
                            break;
                        case 1005://机台 2电机过载
                            Alarm.MachineAlarm_NO_02.MotorOverload = dicValue[ClientHandle];
                            break;
                        case 1006://机台2桶缺检测
                            break;
                        case 1007://机台2桶排泄到料车
                            Alarm.MachineAlarm_NO_02.BarrelDischarge = dicValue[ClientHandle];
                            break;
                        case 1008://机台2安全光栅OFF//光幕检测
                            break;
                        case 1009://机台2方式规范不符
                            Alarm.MachineAlarm_NO_02.ManualIllegal = dicValue[ClientHandle];
                            break;
                        case 1010://机台2相机故障

                            break;
                        case 1011://机台2不锈钢2次绕皮带输送机过载
                            Alarm.MachineAlarm_NO_02.ConveyorOverload = dicValue[ClientHandle];
                            break;
                        case 1012://机台2辊筒输送机过载
                            Alarm.MachineAlarm_NO_02.RollerConveyorOverload = dicValue[ClientHandle];
                            break;
                        case 1013:
                            Alarm.MachineAlarm_NO_02.AbnormalRollerConveyorOverload = dicValue[ClientHandle];
                            break;
                        case 1014:
                            Alarm.MachineAlarm_NO_02.TroubleshootingPushRodCylinder = dicValue[ClientHandle];
                            break;
                        case 1015://机台2不锈钢输送皮带破损
                            break;
                        case 1016://机台2投料不符合规范

                            Alarm.MachineAlarm_NO_02.Bucketout = dicValue[ClientHandle];
                            break;

                        case 2001:

                            // The PC alarm is a single flag on Alarm, not a line-2 object.
                            Alarm.PCAlarm = dicValue[ClientHandle];
                            break;  
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Live scale weights arrive keyed by line-2 scale. They are shown on slot ScaleNum + key +
        /// 2; keys past Scale2Num are dropped.
        /// </summary>
        void OScale_EScaleRealValue(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue)
        {
            try
            {
                WoBatchNotify ScaleWoBatchAlarm = null;

                foreach (int key in dicValue.Keys)
                {
                    // For example, with ScaleNum 4 and Scale2Num 4, key 1 goes to slot 7 and key 4
                    // to slot 10, the last entry of the 10-entry queue.
                    if (key <= systemSetting.Scale2Num)
                    {
                        ScaleWoBatchAlarm = OnL_GetWoBatchRealTime(systemSetting.ScaleNum + key + 2);
                        if (ScaleWoBatchAlarm != null)
                        {
                            // ScaleRealValue is the live weight that ONS_CheckScaleNo later reads
                            // for a line-2 slot.
                            ScaleWoBatchAlarm.ScaleRealValue = (decimal)dicValue[key];
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Control bits from the line-2 controller. Keys 1 and 2 mirror the formula download
        /// request and handshake into OScale. Keys in the 30s and 80s drive the line-2 machine
        /// state. 1001..1024 are per-bucket locks.
        /// </summary>
        void OScale_EControlRealValue(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {
            try
            {

                foreach (int key in dicValue.Keys)
                {

                    switch (key)
                    {
                        case 1://下载配方请求
                            if (OScale != null)
                            {

                                // The download request bit sets Start, and the handshake bit sets
                                // Request, on OScale's H_DownLoadFormula. Both are copied only
                                // when OScale exists.
                                OScale.H_DownLoadFormula.Start = dicValue[key];
                            }
                            break;
                        case 2://下载配方交握信号
                            if (OScale != null)
                            {
                                OScale.H_DownLoadFormula.Request = dicValue[key];
                            }
                            break;

                        // Keys 11, 12, 32 and 33 are accepted without effect.
                        case 11:
                            break;
                        case 12:
                            break;
                        case 31:
                            MachineRealTime_02.Pause = dicValue[key];
                            break;
                        case 32:
                            break;
                        case 33:
                            break;
                        case 35:
                            MachineRealTime_02.Auto = dicValue[key];
                            break;
                        case 36:
                            MachineRealTime_02.Manual = dicValue[key];
                            break;
                        case 37:
                            MachineRealTime_02.ManualMeasurement = dicValue[key];
                            break;
                        case 34:
                            MachineRealTime_02.Measurement = dicValue[key];
                            break;
                        case 81:
                            MachineRealTime_02.PlatformUp = dicValue[key];
                            break;
                        case 82:
                            MachineRealTime_02.PlatformDn = dicValue[key];
                            break;
                        case 83:
                            MachineRealTime_02.ConveyorJogLight = dicValue[key];
                            break;
                        case 1001:
                        case 1002:
                        case 1003:
                        case 1004:
                        case 1005:
                        case 1006:
                        case 1007:
                        case 1008:
                        case 1009:
                        case 1010:
                        case 1011:
                        case 1012:
                        case 1013:
                        case 1014:
                        case 1015:
                        case 1016:
                        case 1017:
                        case 1018:
                        case 1019:
                        case 1020:
                        case 1021:
                        case 1022:
                        case 1023:
                        case 1024:
                            // The lock key minus 1000 is the local bucket, shifted past the line-1
                            // buckets to reach the global tank.
                            if (key - 1000 <= systemSetting.Scale2Num * systemSetting.EachScaleBucketNum)
                            {
                                // For example, with ScaleNum 4 and 6 buckets per scale, key 1003
                                // gives global tank 27.
                                TankNotify tempTankRealTime = OnS_GetTankRealTime(key - 1000 + systemSetting.ScaleNum * systemSetting.EachScaleBucketNum);
                                if (tempTankRealTime != null)
                                {
                                    // BucketNoLock follows the controller bit, so false unlocks
                                    // the tank display.
                                    tempTankRealTime.BucketNoLock = dicValue[key];
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        void OScale_EConnectionRealTime(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue)
        {


            try
            {
                switch (RealTimeFlag)
                {
                    case SystemEnum.RealTimeFlagEnum.PCConnection:
                        // PC connection keys 1 and 4 have cases that change nothing.
                        foreach (int key in dicValue.Keys)
                        {
                            switch (key)
                            {
                                case 1:
                                    break;
                                case 4:
                                    break;
                            }
                        }
                        break;
                    case SystemEnum.RealTimeFlagEnum.PLCConnection:
                        // Only the first entry is read. An empty dictionary yields the default
                        // pair, so PLCError becomes false.
                        MachineRealTime_02.PLCError = dicValue.FirstOrDefault().Value;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        protected override void ONS_DeviceSystemState(bool isState)
        {
            try
            {
                base.ONS_DeviceSystemState(isState);
                // The PC error flag for line 2 is the inverse of the device system state.
                MachineRealTime_02.PCError = !isState;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        #region 系统初始化
        void OScale_EResetInLoadComplete()
        {
            try
            {
                ONS_ResetInLoadComplete(2);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        #region 系统重置
        /// <summary>
        /// Starts the line-2 control reset. The list is not checked for null here, so listResets
        /// must already exist from ONS_InitLoadScale; otherwise the add throws and is logged.
        /// </summary>
        protected override void OnS_SystemRestartComplete()
        {
            try
            {
                // Line 2 is registered as pending before the reset is sent, so
                // ONS_LineControlResetComplete waits for it.
                listResets.Add(new ResetInitLoadCompleteModel { LineNo = 2, IsComplete = false });

                if (OScale != null)
                {
                    OScale.MControlReset();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        void OScale_EControlResetCompete()
        {
            try
            {
                ONS_LineControlResetComplete(2);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Marks one line's reset done. The overall reset completes only when no registered line is
        /// pending; LockLineControlReset keeps concurrent line callbacks from both seeing the list
        /// as complete.
        /// </summary>
        protected override void ONS_LineControlResetComplete(int LineNO)
        {

            try
            {
                lock (LockLineControlReset)
                {
                    // A line with no registered entry is not marked, but the completeness check
                    // still runs, so such a callback can finish the reset once every entry is
                    // done.
                    var resetInitLoadCompleteModel = listResets.Where(t => t.LineNo == LineNO).FirstOrDefault();
                    if (resetInitLoadCompleteModel != null)
                    {
                        resetInitLoadCompleteModel.IsComplete = true;
                    }
                    if (listResets.Where(iw => !iw.IsComplete).Count() == 0)
                    {
                        // The call runs while LockLineControlReset is held, so
                        // ONS_ControlResetComplete runs inside the lock.
                        ONS_ControlResetComplete();
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Base completion runs first, then the line-2 scale reset. OScale is assumed set by
        /// ONS_InitLoadScale.
        /// </summary>
        protected override void ONS_ControlResetComplete()
        {
            try
            {

                base.ONS_ControlResetComplete();

                // If OScale is null, this call throws and the exception is logged.
                OScale.MScaleReset();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }


        #endregion



        #endregion




        #endregion



        #region   （公共）系统设置 操作


        /// <summary>
        /// Shows the two-line factory dialog, built from the base groups plus the line-2 groups,
        /// and wires its save and read events to this class.
        /// </summary>
        public override void ONS_ShowFactoryConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                // The dialog is modal. Its save and read events come back through the SF handlers,
                // which route by line number.
                factoryConfigBase = new SystemConfig.TwoFactoryConfig(ONS_GetFactorySettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                // The handlers are attached before ShowDialog, so events from the open dialog
                // reach them.
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.TagSelected += new FactoryConfigBase.TagSelectedEventArgs(factoryConfigBase_TagSelected);
                factoryConfigBase.ShowDialog();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        void factoryConfigBase_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {

            try
            {
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Boolean saves take the same route by line number as the double saves.
        /// </summary>
        void factoryConfigBase_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {

            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Selecting a tab asks the right line to read that setting type, through the SF override.
        /// </summary>
        void factoryConfigBase_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {

            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        /// <summary>
        /// Shows the two-line system settings dialog in the same way as the factory dialog, using
        /// the system groups.
        /// </summary>
        public override void ONS_ShowSystemConfig(string Lanaguage, List<WordCodeGroupModel> listWordCodeGroupModels)
        {
            try
            {
                // systemConfigBase stays set after the dialog closes, so later double reads still
                // call RefreshDoubleValue on it.
                systemConfigBase = new SystemConfig.TwoSystemConfig(ONS_GetSystemSettingGroups(), Lanaguage, systemSetting, listWordCodeGroupModels);
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.TagSelected += new SystemConfigBase.TagSelectedEventArgs(systemConfigBase_TagSelected);
                systemConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// System-dialog double saves use the same SF route as the factory dialog.
        /// </summary>
        void systemConfigBase_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {

            try
            {
                ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// System-dialog boolean saves use the same SF route.
        /// </summary>
        void systemConfigBase_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {

            try
            {
                ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// System-dialog tab selection uses the same SF route.
        /// </summary>
        void systemConfigBase_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {

            try
            {
                ONS_SF_TagSelected(LineNo, SystemSettingType);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }




        /// <summary>
        /// Returns the base factory groups plus line-2 groups read from deviceService. If
        /// deviceService is null, the loop throws, the error is logged, and only the base groups
        /// are returned.
        /// </summary>
        protected override List<SystemSettingGroup> ONS_GetFactorySettingGroups()
        {

            // Base groups are fetched outside the try, so they are returned even when adding
            // line-2 groups fails part way.
            List<SystemSettingGroup> listSystemSettingGroup = base.ONS_GetFactorySettingGroups();
            try
            {
                SystemSettingGroup systemSettingModel;
                SystemSettingItem systemSettingItemModel;
                // Adds line-2 groups from the device XML to the base groups. Only the three named
                // group kinds appear in the factory dialog.
                foreach (DeviceService.Device.Group item in deviceService.listGroups)
                {
                    // Group names from the XML are matched exactly. Groups with other names are
                    // left out of this dialog.
                    switch (item.Name)
                    {
                        case "BlankingWay":
                        case "MachineType":
                        case "EmptyMachine":
                            // Each device tag becomes one item. Title serves as both word code and
                            // name, and DecimalDigit and ClientHandle are copied as they are.
                            systemSettingModel = new SystemSettingGroup();
                            systemSettingModel.LineNo = 2;
                            systemSettingModel.Name = item.Name;
                            systemSettingModel.ListItems = new List<SystemSettingItem>();
                            foreach (DeviceService.Device.Device tempDeviceTag in item.listDevices)
                            {
                                systemSettingItemModel = new SystemSettingItem();
                                systemSettingItemModel.WordCode = tempDeviceTag.Title;
                                systemSettingItemModel.Name = tempDeviceTag.Title;
                                systemSettingItemModel.DecimalDigit = tempDeviceTag.DecimalDigit;
                                systemSettingItemModel.ClientHandle = tempDeviceTag.ClientHandle;
                                systemSettingModel.ListItems.Add(systemSettingItemModel);
                            }
                            // Line-2 groups are appended after the base groups, in XML order.
                            listSystemSettingGroup.Add(systemSettingModel);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
            return listSystemSettingGroup;
        }
        /// <summary>
        /// Returns the base system groups plus the line-2 groups picked from the device XML. A
        /// failure part way is logged, and the partial list is still returned.
        /// </summary>
        protected override List<SystemSettingGroup> ONS_GetSystemSettingGroups()
        {

            // As in the factory builder, base groups are fetched outside the try.
            List<SystemSettingGroup> listSystemSettingGroup = base.ONS_GetSystemSettingGroups();
            try
            {
                SystemSettingGroup systemSettingModel;
                SystemSettingItem systemSettingItemModel;
                // The system dialog takes a different set of group names from the same device XML,
                // also tagged as line 2.
                foreach (DeviceService.Device.Group item in deviceService.listGroups)
                {
                    switch (item.Name)
                    {
                        case "VibrationOpen":
                        case "VibrationClose":
                        case "MeasuringTimeout":
                        case "OtherSystemParameter":
                            systemSettingModel = new SystemSettingGroup();
                            systemSettingModel.LineNo = 2;
                            systemSettingModel.Name = item.Name;
                            systemSettingModel.ListItems = new List<SystemSettingItem>();
                            foreach (DeviceService.Device.Device tempDeviceTag in item.listDevices)
                            {
                                systemSettingItemModel = new SystemSettingItem();
                                systemSettingItemModel.WordCode = tempDeviceTag.Title;
                                systemSettingItemModel.Name = tempDeviceTag.Title;
                                systemSettingItemModel.DecimalDigit = tempDeviceTag.DecimalDigit;
                                systemSettingItemModel.ClientHandle = tempDeviceTag.ClientHandle;
                                systemSettingModel.ListItems.Add(systemSettingItemModel);
                            }
                            // Line-2 system groups follow the base groups, in XML order.
                            listSystemSettingGroup.Add(systemSettingModel);
                            break;
                        default:
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
            return listSystemSettingGroup;
        }
        protected override void ONS_SF_SaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {

            try
            {
                if (LineNo == 1)
                {
                    base.ONS_SF_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
                }
                else
                {
                    // Line-2 writes to the controller run on a separate task, so the modal
                    // dialog's thread is not held during the write. Errors inside the task are
                    // logged there because they would not reach the outer catch.
                    Task task = new Task(() =>
                    {
                        try
                        {

                            if (OScale != null)
                            {
                                // The whole dictionary for the setting type is sent in one call.
                                // Its completion arrives as OScale_ESaveParameterComplete, which
                                // reads the values back.
                                OScale.MSaveDoubleParameter(SystemSettingType, dicValue);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
                        }
                    });
                    // The task starts at once and is not awaited, so this method returns before
                    // the write finishes.
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        protected override void ONS_SF_SaveBoolenValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {

            try
            {
                if (LineNo == 1)
                {
                    base.ONS_SF_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
                }
                else
                {
                    // The same background pattern as the double save, with its own inner catch for
                    // errors raised inside the task.
                    Task task = new Task(() =>
                    {
                        try
                        {

                            if (OScale != null)
                            {
                                OScale.MSaveBoolenParameter(SystemSettingType, dicValue);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }

        }
        /// <summary>
        /// Handles a tab selection by reading that setting type from the matching line.
        /// </summary>
        protected override void ONS_SF_TagSelected(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType)
        {

            try
            {
                if (LineNo == 1)
                {
                    base.ONS_SF_TagSelected(LineNo, SystemSettingType);
                }
                else
                {
                    // Reads run in the background as well. The values return through
                    // OScale_EGetDoubleParameterComplete or OScale_EGetBoolenParameterComplete.
                    Task task = new Task(() =>
                    {
                        try
                        {

                            if (OScale != null)
                            {
                                OScale.MGetParameter(SystemSettingType);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        /// <summary>
        /// Double parameters only refresh the system dialog. MachineType, BucketType and
        /// EmptyMachine are ignored here because they are boolean settings.
        /// </summary>
        void OScale_EGetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {

            try
            {
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.defualt:
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        // Before the system dialog is created, systemConfigBase is null and the
                        // values are dropped.
                        if (systemConfigBase != null)
                        {
                            systemConfigBase.RefreshDoubleValue(2, systemSettingType, dicValue);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Boolean parameters only refresh the factory dialog, for the types it shows.
        /// </summary>
        void OScale_EGetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {

            try
            {
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.defualt:
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        // Before the factory dialog is created, factoryConfigBase is null and the
                        // values are dropped.
                        if (factoryConfigBase != null)
                        {
                            factoryConfigBase.RefreshBoolenValue(2, systemSettingType, dicValue);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }

        }

        /// <summary>
        /// After a save completes, the same parameter type is read back, so the dialog shows what
        /// the controller now holds.
        /// </summary>
        void OScale_ESaveParameterComplete(SystemEnum.SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                // The read-back runs on its own task, so the save callback returns at once.
                Task task = new Task(() =>
                {
                    try
                    {

                        if (OScale != null)
                        {
                            OScale.MGetParameter(systemSettingType);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }

        }





        /// <summary>
        /// WB true means a signal was written on; false means it was written off. ClientHandle[0]
        /// identifies the signal, and an empty array throws, which is caught below.
        /// </summary>
        void OScale_EManualSignalComplete(bool WB, int[] ClientHandle)
        {
            try
            {


                if (WB)
                {
                    switch (ClientHandle[0])
                    {
                        case 1://下载配方
                            // The written download signal is handed to
                            // ManualMeasuringSignalCountdown with 1500 for line 2.
                            ManualMeasuringSignalCountdown(2, 1500, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                            break;
                        case 2://机台上下
                            break;
                        case 3://人工移动链输送机
                            break;
                        case 4:
                            if (ManualScale != null)
                            {
                                // Handle 4 written on sets the manual view's weighing button state
                                // to true.
                                ManualScale.WeighingButtonState(true);
                            }
                            break;
                        case 5:
                            ManualMeasuringSignalCountdown(2, 1500, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                            break;
                        case 6://输送带JOG
                            break;

                    }
                }
                else
                {
                    // Written-off handles 2, 3 and 4 change nothing; handles 1 and 5 update the
                    // manual view.
                    switch (ClientHandle[0])
                    {
                        case 1://下载配方
                            if (ManualScale != null)
                            {
                                // When the download signal goes off, the manual view's
                                // formula-write button state is set to false.
                                ManualScale.FormulaWriteButtonState(false);
                            }
                            break;
                        case 2://机台上下
                            break;
                        case 3://人工移动链输送机
                            break;
                        case 4:
                            break;
                        case 5:
                            if (ManualScale != null)
                            {
                                ManualScale.WeighingButtonState(false);
                            }
                            if (OScale != null)
                            {
                                // Ending the stop signal also clears the start signal for manual
                                // measurement.
                                OScale.MManualMeasuringSignalWrite(false, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                            }
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }


        protected override void ONS_ManualSignalWrite(int LineNo, bool State, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.ONS_ManualSignalWrite(LineNo, State, ManualMeasuringSignal);

                }
                else
                {
                    // The inner catch logs line-2 write errors itself, so the outer catch does not
                    // see them.
                    try
                    {
                        if (OScale != null)
                        {
                            OScale.MManualMeasuringSignalWrite(State, ManualMeasuringSignal);
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Clears a manual signal whose countdown ran out. Signals with no case here are left as
        /// they are.
        /// </summary>
        protected override void ONS_ManualSignalTimeOutWrite(int LineNo, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.ONS_ManualSignalTimeOutWrite(LineNo, ManualMeasuringSignal);
                }
                else
                {
                    if (OScale != null)
                    {
                        // Only the download, start and stop signals are written off; the other
                        // signals have cases that do nothing.
                        switch (ManualMeasuringSignal)
                        {
                            case SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal:
                                OScale.MManualMeasuringSignalWrite(false, SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal);
                                break;
                            case SystemEnum.ManualMeasuringSignal.MachineUpAndDown:
                                break;
                            case SystemEnum.ManualMeasuringSignal.ManualMobileChainConveyor:
                                break;
                            case SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement:
                                OScale.MManualMeasuringSignalWrite(false, SystemEnum.ManualMeasuringSignal.StartTheManualMeasurement);
                                break;
                            case SystemEnum.ManualMeasuringSignal.ManualStopWeighing:
                                OScale.MManualMeasuringSignalWrite(false, SystemEnum.ManualMeasuringSignal.ManualStopWeighing);
                                break;
                            case SystemEnum.ManualMeasuringSignal.ScaleCheckStart:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        public override void ONS_ManualFormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            try
            {
                // Copies line, scale conduit and serial from the first conduit with a matching
                // number. If none matches, LineNo stays as passed in and neither branch may run.
                foreach (ConduitModel item in listConduitModels)
                {
                    // ConduitNo strings are compared exactly, in the NO.xx form built by
                    // OnS_InitLoadTanksWoBatch.
                    if (item.ConduitNo == FormulaDetailModel.ConduitNo)
                    {
                        FormulaDetailModel.LineNo = item.LineNo;
                        FormulaDetailModel.ScaleConduitNo = item.ScaleConduitNo;
                        FormulaDetailModel.ScaleConduitSerialNo = item.ScaleConduitSerialNo;

                        int LineTemp = (int)Math.Ceiling((decimal)item.ScaleConduitSerialNo / systemSetting.EachScaleBucketNum);
                        // Line-2 scale numbers use the slot scheme: local scale + ScaleNum + 2,
                        // e.g. local serial 7 with 6 buckets per scale gives ScaleNum + 4.
                        FormulaDetailModel.ScaleNo = item.LineNo == 1 ? LineTemp : LineTemp + systemSetting.ScaleNum + 2;
                        // The first match wins, and later conduits with the same number are not
                        // read.
                        break;
                    }
                }
                if (FormulaDetailModel.LineNo == 1)
                {
                    base.ONS_ManualFormulaWrite(FormulaDetailModel);
                }
                else if (FormulaDetailModel.LineNo == 2)
                {
                    // The list from ON_ManualFormulaDetail is filtered to line-2 entries before
                    // the write.
                    List<FormulaDetailModel> tempFormulasDetail = ON_ManualFormulaDetail(FormulaDetailModel);
                    if (OScale != null)
                    {
                        // The third argument is the local bucket serial, which marks the download
                        // as manual for that bucket.
                        OScale.MFormulaWrite(tempFormulasDetail.Where(s => s.LineNo == 2).ToList(), (0), FormulaDetailModel.ScaleConduitSerialNo);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        /// <summary>
        /// Routes a barcode scan result by global bucket number. Zero, negative numbers and line-1
        /// buckets all fall under the first check and go to base unchanged.
        /// </summary>
        protected override void ONS_ScanBarcodeComplete(int BucketNO, bool ScanOK)
        {
            try
            {
                if (BucketNO <= systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                {
                    base.ONS_ScanBarcodeComplete(BucketNO, ScanOK);
                }
                else
                {
                    // The upper bound is the last line-2 bucket. For example, ScaleNum 4,
                    // Scale2Num 4 and 6 buckets per scale accept 25..48 here.
                    if (BucketNO > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum && BucketNO <= (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum)
                    {
                        // Base is always told false for a line-2 bucket. A successful scan is
                        // forwarded to the line-2 controller only, with the line-local bucket
                        // number.
                        base.ONS_ScanBarcodeComplete(BucketNO, false);

                        ArrayList arrayList = new ArrayList();
                        arrayList.Add(string.Format("机台2->桶号{0},扫描完成信号{1}",BucketNO - systemSetting.ScaleNum,  ScanOK));

                        Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode));
                        if (OScale != null && ScanOK)
                        {
                            // For example, with ScaleNum 4 and 6 buckets per scale, bucket 27 is
                            // sent as local bucket 3.
                            OScale.MScanBarcodeComplete(BucketNO - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum, ScanOK);
                        }
                    }
                    else if (BucketNO < 90)
                    {
                        // Numbers past both lines but below 90 are logged as invalid buckets, and
                        // numbers from 90 up are logged as error codes. Both tell base the scan
                        // failed.
                        ArrayList arrayList = new ArrayList();
                        arrayList.Add(string.Format("无效桶号{0}", BucketNO));

                        Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode));
                        base.ONS_ScanBarcodeComplete(BucketNO, false);
                    }
                    else
                    {
                        ArrayList arrayList = new ArrayList();
                        arrayList.Add(string.Format("错误代码{0}", BucketNO));

                        Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Barcode));
                        base.ONS_ScanBarcodeComplete(BucketNO, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }

        /// <summary>
        /// ScaleNo uses slot numbering. 1..ScaleNum is line 1, the next two are the empty slots,
        /// and then come line-2 scales. The check for a line-2 scale is passed on with 2 removed,
        /// e.g. slot 7 becomes scale 5.
        /// </summary>
        protected override void ONS_CheckScaleNo(int ScaleNo, double WeightValue)
        {
            try
            {
                // Slot numbers below 1 are logged as invalid, and nothing else happens.
                if (ScaleNo <= 0)
                {
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("无效称位");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Other));
                }
                else if (ScaleNo <= systemSetting.ScaleNum)
                {
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("机台1 称位");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Other));
                    base.ONS_CheckScaleNo(ScaleNo, WeightValue);
                }
                else if (ScaleNo <= systemSetting.ScaleNum + 2)
                {
                    // The two empty slots have no scale, so a check there is only logged.
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("空称位");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Other));
                }
                else if (ScaleNo <= systemSetting.ScaleNum + systemSetting.Scale2Num + 2)
                {
                    WoBatchNotify tempNotify = null;
                    // The check uses the live weight last shown on that slot by
                    // OScale_EScaleRealValue. Without a display for the slot, the log shows 0 and
                    // no check is made.
                    tempNotify = OnL_GetWoBatchRealTime(ScaleNo);
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("机台2 称位");
                    arrayList.Add(string.Format("当前称位磅秤重量{0}", tempNotify != null ? tempNotify.ScaleRealValue : 0));
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Other));

                    if (tempNotify != null)
                    {
                        GetCheckRealScaleValue(ScaleNo - 2, tempNotify.ScaleRealValue);
                    }
                }
                else
                {
                    // Slots past the last line-2 scale are logged as invalid.
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("无效称位");
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.FormulaDownload, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.Other));
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }


        }



        #endregion   （公共）系统设置 操作


        #region  （公共）罐体 操作
        /// <summary>
        /// Builds the conduit table and the batch queue. Global conduit numbers run across both
        /// lines; scale conduit numbers restart at 1 for line 2.
        /// </summary>
        protected override void OnS_InitLoadTanksWoBatch()
        {
            try
            {
                // The table is rebuilt from scratch, so running this again drops any earlier
                // conduit entries.
                listConduitModels = new List<ConduitModel>();

                ConduitModel conduitModel;

                int AllBucketNum = (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum;
                int LimitNum = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                for (int i = 0; i < AllBucketNum; i++)
                {

                    conduitModel = new ConduitModel();
                    // ConduitNo and BucketNo both use the global number, two digits after NO., as
                    // in NO.05. Numbers from 100 up take three digits.
                    conduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    // ConduitSerialNo is the global number that the totals in OnS_RefreshWoBatchs
                    // and OScale_ETankMeasuringComplete compare against.
                    conduitModel.ConduitSerialNo = i + 1;

                    conduitModel.LineNo = i < LimitNum ? 1 : 2;
                    conduitModel.ScaleConduitNo = "NO." + (i < LimitNum ? i + 1 : i + 1 - LimitNum).ToString("00");
                    // With 24 line-1 buckets, global bucket 25 is line 2, scale conduit serial 1.
                    conduitModel.ScaleConduitSerialNo = i < LimitNum ? (i + 1) : (i + 1 - LimitNum);

                    listConduitModels.Add(conduitModel);
                }

                // A new queue replaces any earlier one, and batches still in it are dropped.
                QueueWorkBatchs = new Queue<WorkBatch>();

                // The queue holds one slot per line-1 scale, two empty slots, and one slot per
                // line-2 scale, all starting as placeholders. Its length must stay constant,
                // because slot positions are derived from the index in OnS_RefreshWoBatchs and in
                // the formula download.
                for (int i = 0; i < systemSetting.ScaleNum + systemSetting.Scale2Num + 2; i++)
                {
                    WorkBatch t1 = new WorkBatch();
                    // Every starting entry is a placeholder with isWeighing false, which the
                    // automatic formula download treats as nothing to weigh.
                    t1.isWeighing = false;
                    QueueWorkBatchs.Enqueue(t1);
                }
                // Refreshing right away shows the empty queue, with zero totals on each slot.
                OnS_RefreshWoBatchs();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DSFAB);
            }
        }
        #endregion   （公共）罐体 操作


        #endregion

    }

}
