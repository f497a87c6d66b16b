using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CustomScale.Business.CustomScale;
using CustomScale.Business.CustomModel;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.SystemConfig;
using Common;
using AutoScale.Model;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.PropertyUI;
using DeviceService.Device;
using OPCDeviceService.Device;
using LogType = Common.Log.LogType;

namespace CustomScale
{
    /// <summary>
    /// 桶 2-2 双磅秤(1用1待)
    /// </summary>
    public class DoubleAScaleForABarrels : AScaleForABarrels
    {
        /// <summary>
        /// Direct-link device entry for this machine, looked up by name in the constructor when
        /// CommType is 0. Its only use here is to build velrinixScale, so on the OPC path it stays
        /// null.
        /// </summary>
        private DeviceService.Device.DeviceService deviceService;

        /// <summary>
        /// Controller for the direct link. It is created only when CommType is 0. Every call site
        /// checks both CommType and this field for null, so a null field turns those device calls
        /// into no-ops instead of exceptions.
        /// </summary>
        private VELRINIXScale velrinixScale = null;

        private OPCDeviceService.Device.Channel DeviceSeviceChannel;

        /// <summary>
        /// Controller for the OPC link, created only when CommType is 1 and built from the whole
        /// system setting rather than from a looked-up device. Like velrinixScale, each use is
        /// guarded by a CommType check and a null check.
        /// </summary>
        private OPCScale opcScale = null;

        /// <summary>
        /// WPF finds a control's default style through DefaultStyleKey. Overriding the metadata for
        /// this type with typeof(CustomTemplate) makes each instance pick up the style keyed by
        /// CustomTemplate instead of one keyed by this class. A static constructor runs once,
        /// before the type is first used, so the override is in place before any instance is built.
        /// </summary>
        static DoubleAScaleForABarrels()
        {
            //用重写的方式更该依赖属性
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleAScaleForABarrels), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }
        /// <summary>
        /// 桶机系统 构造函数
        /// </summary>
        public DoubleAScaleForABarrels(Common.PrintBarcode printBarcode, Common.PrintBarcode printErrorBarcode, SystemSetting systemSetting)
            : base(printBarcode, printErrorBarcode, systemSetting)
        {
            // CommType 0 uses the direct device link named "Scale02", and CommType 1 uses channel
            // "2" of the OPC device "Scale01". Any other value leaves both scale objects null, so
            // every device call in this class is skipped.
            if (systemSetting.CommType == 0)
            {
                // The name match is exact and case-sensitive, and FirstOrDefault takes only the
                // first entry called "Scale02", so a second entry with the same name is ignored.
                deviceService = CustomScale.Business.Common.SystemManage.SystemClass.LoadDeviceXml.listDeviceServices.Where(N => N.Name == "Scale02").FirstOrDefault();

                // The direct link reports raw address values grouped by title through
                // RealTimeValue. Scale_RealTimeValue decodes these into numbered dictionaries. The
                // completion events that follow drive the formula download chain and the two
                // weight upload paths.
                velrinixScale = new VELRINIXScale(deviceService);
                velrinixScale.RealTimeValue += new VELRINIXScale.RealTimeValueEventArgs(Scale_RealTimeValue);
                velrinixScale.FormulaAutoWriteComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                velrinixScale.FormulaManualWriteComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                velrinixScale.FormulaReceiveOFFComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                velrinixScale.FormulaReceiveONComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                velrinixScale.FormulaRequestComplete += new VELRINIXScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);
                velrinixScale.DataUpLoadBucketComplete += new VELRINIXScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                velrinixScale.DataUpLoadMeasureBucketComplete += new VELRINIXScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
            }
            else if (systemSetting.CommType == 1)
            {
                // If no OPC device named "Scale01" exists, FirstOrDefault returns null and the
                // constructor throws here.
                DeviceSeviceChannel = CustomScale.Business.Common.SystemManage.SystemClass.LoadDeviceXml.listOPCDeviceServices.Where(n => n.Name == "Scale01").FirstOrDefault().listChannels.Where(n => n.LineNo == "2").FirstOrDefault();
                // Unlike the direct link, the OPC object delivers values already keyed: boolean
                // groups arrive with a tag string through RealTimeValue, and scale weights arrive
                // as a dictionary through ScaleRealTimeValue. No address matching is needed on
                // this path.
                opcScale = new OPCScale(systemSetting);
                opcScale.FormulaAutoWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                opcScale.FormulaManualWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                opcScale.FormulaReceiveOFFComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                opcScale.FormulaReceiveONComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                opcScale.FormulaRequestComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);
                opcScale.DataUpLoadBucketComplete += new OPCScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                opcScale.DataUpLoadMeasureBucketComplete += new OPCScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
                opcScale.RealTimeValue += new OPCScale.RealTimeValueEventArgs(opcScale_RealTimeValue);
                opcScale.ScaleRealTimeValue += new OPCScale.DataUpLoadEventArgs(opcScale_ScaleRealTimeValue);
                opcScale.PCAlarmComplete += new OPCScale.DeviceActionEventArgs(opcScale_PCAlarmComplete);
                // SystemResetInitLoadComplete is subscribed only here, on the OPC path, so under
                // CommType 0 this constructor never wires Scale_SystemResetInitLoadComplete to
                // anything.
                opcScale.SystemResetInitLoadComplete += new OPCScale.DeviceActionEventArgs(Scale_SystemResetInitLoadComplete);
            }
        }

        #region Override
        /// <summary>
        /// 称量过程控制部分
        /// </summary>
        #region 获取重量部分

        //获取 2 号机秤 各桶计量重量
        protected override void ON_VO_GetScale2Weighing()
        {
            // Requests the per-bucket weights of machine 2. The base handler runs first. The
            // pending entry is then registered before the read is issued, so a reply handled in
            // ON_VO_BucketWeighingValue always finds a "2" entry to mark complete and cannot see
            // the list without it.
            base.ON_VO_GetScale2Weighing();
            try
            {
                // One pending upload entry, titled "2", is added per request. Its completion is
                // set when line 2 reports in ON_VO_BucketWeighingValue.
                listDataUpLoads.Add(new GetDataCompleteModel { Title = "2", isSetComplete = false });
                // arrLog is a shared field. Each log write replaces it with a new list holding one
                // message rather than appending to an older one.
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号写入 True 成功，获取磅秤2各桶计量重量");
                Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.DataUpload, Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));

                // The read goes out only on the link CommType selects. With any other CommType
                // value, or a null controller, nothing is requested and the entry added above
                // stays pending.
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.BucketWeighingRead();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.BucketWeighingRead();
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// Applies one weight upload from a scale controller to the batch queue. When every line
        /// listed in listDataUpLoads has reported, it retires the oldest batch: records it, builds
        /// its barcode, and pushes an empty batch so the queue length stays the same.
        /// </summary>
        protected override void ON_VO_BucketWeighingValue(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                foreach (int key in dicValues.Keys)
                {
                    // Line 1 only accepts keys up to ScaleNum. Line 2 keys are shifted by ScaleNum
                    // to get the global conduit serial number; for example, ScaleNum = 6 and key 3
                    // gives serial 9.
                    if (LineNO == 1)
                    {
                        if (key <= systemSetting.ScaleNum)
                        {
                            // 更新 工单
                            UpdateQueueBucketWeighing(key, key, dicValues[key]);
                        }
                    }
                    else if (LineNO==2)
                    {
                        // Line 2's queue position is key + 2, as on the measuring path
                        // (UpdateQueueMeasuringBucketWeighing).
                        UpdateQueueBucketWeighing(key + 2, key + systemSetting.ScaleNum, dicValues[key]);
                    }
                    
                }

                //取当前完成的小班组并重量显示
                GetDataCompleteModel getDataCompleteModel = listDataUpLoads.Where(t => t.Title == LineNO.ToString()).FirstOrDefault();

                // Only the first entry whose Title equals this line number is marked, whether or
                // not it was already complete. If ON_VO_GetScale2Weighing ran twice before a
                // reply, there are two "2" entries, and the first reply completes only the first
                // of them. A line with no entry still goes on to the completion check below.
                if (getDataCompleteModel != null)
                {
                    getDataCompleteModel.isSetComplete = true;
                }

                // The batch is dequeued only after every pending upload entry is marked complete.
                // Until then, weights already written just sit on the queued batches. If
                // listDataUpLoads is empty, Count() is 0 and a batch is dequeued on the first
                // call.
                if (listDataUpLoads.Where(w => w.isSetComplete == false).Count() == 0)
                {
                    //从相应的工单队列获取工单
                    WorkBatch queueWorkBatch;
                    queueWorkBatch = new WorkBatch();
                    // Dequeue removes the oldest batch. QueueWorkBatchs must not be empty here, or
                    // Dequeue throws and the catch below only logs it.
                    queueWorkBatch = QueueWorkBatchs.Dequeue();
                    // Batches pushed as empty placeholders have isWeighing false, so they are
                    // dropped without producing a record or barcode.
                    if (queueWorkBatch.isWeighing && queueWorkBatch.listBucketFormulas != null) // 当前桶正在称量并且重量正确
                    {
                        // The completion label carries the dequeued batch's product, work order
                        // and batch number, plus the operator taken from the current settings
                        // rather than from the batch. Its record list is filled below, and the
                        // label and batch then go together to AddWeighingRecord.
                        WorkOrderCompletionBarcodeModel weightLabel = new WorkOrderCompletionBarcodeModel();
                        weightLabel.listWeighingRecordModels = new List<WeighingRecordModel>();
                        weightLabel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                        weightLabel.ProductNo = queueWorkBatch.ProductNo;
                        weightLabel.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                        weightLabel.Batch = queueWorkBatch.CurrentBatch;
                        weightLabel.OperatorID = systemSetting.OperatorID;
                        //保存称量纪录
                        foreach (var FormulaModel in queueWorkBatch.listBucketFormulas)
                        {
                            // Only materials with a positive set value become weighing records.
                            // Every material is still written to the log below, including zero-set
                            // ones.
                            if (FormulaModel.SetValue > 0)
                            {
                                // One record per material with a positive target. ChannelNo takes
                                // the conduit's text label, and WeighingValue starts as the
                                // measured ActualValue; the alarm switch below may replace it with
                                // the set value.
                                WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                                weighingRecordModel.Batch = queueWorkBatch.CurrentBatch;
                                weighingRecordModel.MaterialNo = FormulaModel.MaterialNo;
                                weighingRecordModel.MaterialName = FormulaModel.MaterialName;
                                weighingRecordModel.ChannelNo = FormulaModel.ConduitNo;
                                weighingRecordModel.SetValue = FormulaModel.SetValue;
                                weighingRecordModel.WeighingValue = FormulaModel.ActualValue;
                                // None, TimeOut, MotorOverload, StableTimeOut and OtherAlarm all
                                // count as not an error. Surplus and weight-check set error level
                                // 1 and put the conduit serial number in AlarmStation, in round or
                                // square brackets. Abnormal and NoMeasurement set level 2.
                                switch (FormulaModel.AlarmType)
                                {
                                    case AlarmEnum.None:
                                    case AlarmEnum.TimeOut:
                                    case AlarmEnum.MotorOverload:
                                    case AlarmEnum.StableTimeOut:
                                    case AlarmEnum.OtherAlarm:
                                        weighingRecordModel.IsError = 0;
                                        weighingRecordModel.PrintError = 0;
                                        break;
                                    case AlarmEnum.MeasuringSurplus:
                                        // If several materials in one batch raise surplus or
                                        // weight-check, each one overwrites AlarmStation, so only
                                        // the last conduit in list order is kept.
                                        weightLabel.AlarmStation = string.Format("({0})", FormulaModel.ConduitSerialNo);
                                        weighingRecordModel.IsError = 1;
                                        weighingRecordModel.PrintError = 1;
                                        break;
                                    case AlarmEnum.ScaleWeightChecking:
                                        weightLabel.AlarmStation = string.Format("[{0}]", FormulaModel.ConduitSerialNo);
                                        weighingRecordModel.IsError = 1;
                                        weighingRecordModel.PrintError = 1;
                                        break;
                                    case AlarmEnum.Abnormal:
                                        weighingRecordModel.IsError = 2;
                                        weighingRecordModel.PrintError = 2;
                                        // For level-2 errors the set value is stored as the
                                        // weighed value, so the record and the weight code below
                                        // use the target rather than a measured amount.
                                        weighingRecordModel.WeighingValue = FormulaModel.SetValue;
                                        break;
                                    case AlarmEnum.NoMeasurement:
                                        weighingRecordModel.IsError = 2;
                                        weighingRecordModel.PrintError = 2;
                                        weighingRecordModel.WeighingValue = FormulaModel.SetValue;
                                        break;
                                }
                                // ChannelNo_Sort holds the global conduit serial number as an
                                // integer, beside the text label in ChannelNo. An AlarmType
                                // outside the cases above leaves IsError and PrintError at their
                                // defaults.
                                weighingRecordModel.ChannelNo_Sort = FormulaModel.ConduitSerialNo;
                                // Records are added in listBucketFormulas order. The weight code
                                // sum and the error-barcode check further down read this same
                                // list.
                                weightLabel.listWeighingRecordModels.Add(weighingRecordModel);
                            }
                            //称量完成后需要记录每一种称量重量
                            arrLog = new ArrayList();
                            // The log line always shows the measured ActualValue, even for level-2
                            // errors, where the stored record holds the set value instead. The two
                            // can therefore differ for Abnormal and NoMeasurement materials.
                            arrLog.Add(string.Format("原料编号：{0},桶号{1}，设定重量{2},计量重量{3}", FormulaModel.MaterialNo, FormulaModel.ConduitNo,
                                FormulaModel.SetValue, FormulaModel.ActualValue));
                            Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.DataUpload, Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));
                        }
                        //生成命条码
                        //MES
                        if (systemSetting.MESExist)
                        {
                            // This fallback barcode is work order + machine ID + batch padded to
                            // four digits. For example, "WO12", 3 and batch 7 give "WO1230007". It
                            // stays in place if the MES call below throws.
                            weightLabel.Barcode = queueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + queueWorkBatch.CurrentBatch.ToString("0000");
                            try
                            {
                                // On success the MES-issued barcode replaces the fallback
                                // entirely.
                                weightLabel.Barcode = this.b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID.ToString(), "AWS_" + systemSetting.MachineID.ToString());
                            }
                            catch (Exception er)
                            {
                                // A failed MES request is logged on the thread log. The label
                                // keeps the fallback barcode assigned just before the try.
                                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFileThread);
                            }
                        }
                        else
                        {

                            // A composed barcode is only built when both CreateBarcode and
                            // PrintBarcode are set. Otherwise the fallback format is used.
                            if (systemSetting.CreateBarcode && systemSetting.PrintBarcode)
                            {
                                try
                                {
                                    if (printBarcode != null)
                                    {
                                        // If printBarcode is null or has no segments, this block
                                        // assigns no barcode and no fallback is applied on this
                                        // path. weightLabel.Barcode then stays as the label model
                                        // was created.
                                        if (printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                        {
                                            // TimeCode segments are skipped here because their
                                            // text comes from the database query further down.
                                            // Segments are filled in ascending Order.
                                            foreach (var item in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                            {
                                                // Text is written into the shared segment objects
                                                // held by printBarcode, so values persist between
                                                // calls. Segment types with no case here, such as
                                                // SerialNumber, keep the text they held before until
                                                // a later step overwrites them.
                                                switch (item.Type)
                                                {
                                                    //工厂编码
                                                    case "FactoryCode":
                                                        if (item.ValidFlag)
                                                        {
                                                            // The factory code is copied as it is, neither
                                                            // padded nor cut, so this segment's width follows
                                                            // the length of BU_Code.
                                                            item.Text = systemSetting.BU_Code;
                                                        }
                                                        break;
                                                    //机台编码
                                                    case "MachineCode":
                                                        if (item.ValidFlag)
                                                        {
                                                            // Every fixed-width segment follows the same rule:
                                                            // pad on the left with zeros up to Length, or cut to
                                                            // the first Length characters. For example, machine
                                                            // ID 3 with Length 2 gives "03", and 123 with Length
                                                            // 2 gives "12".
                                                            item.Text = systemSetting.MachineID.ToString().Length > item.Length
                                                                ? systemSetting.MachineID.ToString().Substring(0, item.Length)
                                                                : systemSetting.MachineID.ToString().PadLeft(item.Length, '0');
                                                        }
                                                        break;
                                                    //配方编码
                                                    case "FormulaCode":
                                                        // Same pad-or-cut rule as the machine code. For
                                                        // example, formula number "F7" with Length 4 gives
                                                        // "00F7", and "ABCDEF" with Length 4 gives "ABCD".
                                                        if (item.ValidFlag)
                                                        {
                                                            // A null formula or product number becomes a run of
                                                            // Length zeros.
                                                            item.Text = queueWorkBatch.FormulaNo == null ? "0".PadLeft(item.Length, '0')
                                                               : queueWorkBatch.FormulaNo.ToString().Length <= item.Length ?
                                                               queueWorkBatch.FormulaNo.ToString().PadLeft(item.Length, '0') : queueWorkBatch.FormulaNo.ToString().Substring(0, item.Length);
                                                        }
                                                        break;
                                                    //产品编码
                                                    case "ProductCode":
                                                        if (item.ValidFlag)
                                                        {
                                                            // For example, product number "P123456" with Length
                                                            // 5 is cut to "P1234", and "88" with Length 5 is
                                                            // padded to "00088".
                                                            item.Text = queueWorkBatch.ProductNo == null ? "0".PadLeft(item.Length, '0') :
                                                                queueWorkBatch.ProductNo.ToString().Length <= item.Length ? queueWorkBatch.ProductNo.ToString().PadLeft(item.Length, '0') :
                                                                queueWorkBatch.ProductNo.ToString().Substring(0, item.Length);
                                                        }
                                                        break;
                                                    //操作工号
                                                    case "OperatorCode":
                                                        if (item.ValidFlag)
                                                        {
                                                            // The operator code is cut to Length but never
                                                            // padded, and null gives an empty segment. This
                                                            // segment's width can therefore vary.
                                                            item.Text = systemSetting.OperatorID == null ? "" :
                                                                systemSetting.OperatorID.Length <= item.Length ?
                                                                systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, item.Length);
                                                        }
                                                        break;
                                                    //重量编码
                                                    case "WeightCode":
                                                        if (item.ValidFlag)
                                                        {
                                                            // The weight code is the sum of recorded weights
                                                            // times 10000, rounded up. For example, 1.23456 +
                                                            // 0.5 = 1.73456 gives 17346. Convert.ToInt32 throws
                                                            // OverflowException above about 214748 in total
                                                            // weight, and the catch below then falls back to the
                                                            // plain barcode.
                                                            int doubleValue = Convert.ToInt32(Math.Ceiling(weightLabel.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000));
                                                            // Cutting keeps the leftmost digits. For example,
                                                            // 17346 with Length 8 gives "00017346", while with
                                                            // Length 4 it gives "1734", dropping the last digit
                                                            // rather than the first.
                                                            item.Text = doubleValue.ToString().Length <= item.Length ?
                                                                doubleValue.ToString().PadLeft(item.Length, '0')
                                                                : doubleValue.ToString().Substring(0, item.Length);
                                                        }
                                                        break;
                                                }
                                            }
                                            //条码组合
                                            string barcodeTexts = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode"
                                                                 && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));
                                            //时间编码
                                            string formatValue = "12";
                                            // Only the first TimeCode and the first SerialNumber
                                            // segment are filled from the query. barcodeTexts,
                                            // built just above from valid non-time segments with
                                            // BarcodeFlag set, is sent with the time format as the
                                            // query's key. formatValue keeps its default string
                                            // when there is no TimeCode segment.
                                            Common.PrintBarcode.PrintCodeType timeCode = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                            Common.PrintBarcode.PrintCodeType serialCode = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                            if (timeCode != null)
                                            {
                                                formatValue = timeCode.Format;
                                            }

                                            // The query returns the time header and the serial
                                            // number. If it returns no rows, the time and serial
                                            // segments keep whatever text they held from the
                                            // previous barcode.
                                            DataSet printBarcodeDs = b_WeighingRecord.GetPrintBarcode(formatValue, barcodeTexts);
                                            // Only row 0 of table 0 is read. A result with no
                                            // tables throws here, and the catch below falls back
                                            // to the plain barcode.
                                            if (printBarcodeDs.Tables[0].Rows.Count > 0)
                                            {
                                                if (timeCode != null)
                                                {
                                                    // The time segment takes the headTime column as text
                                                    // with no padding or cutting, so its width follows
                                                    // what the query returns.
                                                    timeCode.Text = printBarcodeDs.Tables[0].Rows[0]["headTime"].ToString();
                                                }
                                                if (serialCode != null)
                                                {
                                                    // The serial number is padded but not truncated, so
                                                    // a value longer than Length widens the barcode.
                                                    serialCode.Text = printBarcodeDs.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(serialCode.Length, '0');
                                                }
                                            }

                                            // The final barcode joins every valid segment in
                                            // Order, including TimeCode and SerialNumber, whether
                                            // or not BarcodeFlag is set.
                                            weightLabel.Barcode = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                        }
                                    }
                                }
                                catch (Exception er)
                                {
                                    Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
                                    // Any failure while composing the barcode (database,
                                    // conversion, overflow) falls back to work order + machine +
                                    // four-digit batch.
                                    weightLabel.Barcode = queueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + queueWorkBatch.CurrentBatch.ToString("0000");
                                }
                            }
                            else
                            {
                                // When CreateBarcode or PrintBarcode is off, neither the segment
                                // logic nor the database query runs, and the label gets the plain
                                // work order + machine + four-digit batch barcode.
                                weightLabel.Barcode = queueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + queueWorkBatch.CurrentBatch.ToString("0000");
                            }
                        }

                        //将新生成条码返回给主页，显示在数据表格
                        BarcodeNotify.Barcode = weightLabel.Barcode;
                        // A barcode goes on the error list when at least one record has IsError
                        // above 0, meaning surplus, weight-check, abnormal or not measured.
                        if (weightLabel.listWeighingRecordModels.Where(alarm => alarm.IsError>0).Count() > 0)
                        {
                            // The barcode is added to the error list only after it has been
                            // assigned to BarcodeNotify, so the same value appears in both places.
                            BarcodeNotify.AddErrorBarcode(weightLabel.Barcode);
                        }
                        //保存称量纪录
                        arrLog = new ArrayList();
                        arrLog.Add("保存称量纪录");
                        Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.DataUpload, Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));
                        // AddWeighingRecord runs last, after the barcode is already shown. If it
                        // throws, control jumps to the outer catch and skips the placeholder
                        // enqueue below.
                        AddWeighingRecord(weightLabel, queueWorkBatch);
                    }

                    // An empty, non-weighing batch goes in behind every dequeue. This keeps the
                    // queue at ScaleNum + Scale2Num + 2 entries, which all the "Count - n" index
                    // maths in this class relies on.
                    WorkBatch emptyWorkBatch = new WorkBatch();
                    emptyWorkBatch.isWeighing = false;
                    // If any step of this block throws before this line, the outer catch skips the
                    // enqueue, and the queue ends up one entry shorter than the length the
                    // position maths expects.
                    QueueWorkBatchs.Enqueue(emptyWorkBatch);

                    // 更新 当前任务的计诹状态
                    ON_VO_JudgeNextMeasuringFlag(emptyWorkBatch);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 更新队列中桶的实时计量重量
        /// </summary>
        /// <param name="reBucketID"></param>
        private void UpdateQueueBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                int index;
                // The position counts from the newest end. With 14 entries, position 1 is index
                // 13, the last enqueued batch, and position 14 is index 0, the next batch to be
                // dequeued. Positions of zero, negative or above Count fail the range check and
                // change nothing.
                index = QueueWorkBatchs.Count - ScaleNo;
                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch;
                    // ElementAt walks the queue from its front to reach the index, so each update
                    // costs a scan proportional to the queue length.
                    queueWorkBatch = QueueWorkBatchs.ElementAt(index);
                    if (queueWorkBatch != null)
                    {
                        if (queueWorkBatch.listBucketFormulas != null)
                        {
                            // The conduit is matched by its global serial number, not by the
                            // line-local key.
                            var formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                            if (formulaDetailModel != null)
                            {
                                // The explicit double-to-decimal conversion throws
                                // OverflowException for NaN, infinity or values outside decimal's
                                // range. The catch below then logs it and the conduit keeps its
                                // previous value.
                                formulaDetailModel.ActualValue = (decimal)bucketWeighing;
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void ON_VO_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            base.ON_VO_JudgeNextMeasuringFlag(queueWorkBatch);
        }
        #endregion
        #region 系统状态控制界面

        /// <summary>
        /// 更新界面 () 
        /// 条码号 /工单号 / 批次/ 生产数量  
        /// 剩余磅数 / 设定重量/动态库存/工单状态
        /// </summary>
        protected override void ON_VO_RefreshWorkOrderBatchSchedule()
        {
            base.ON_VO_RefreshWorkOrderBatchSchedule();
        }
        #endregion 
        #region 报警

        /// <summary>
        /// 完成计量报警 
        /// </summary>
        /// <param name="BucketNo"></param>
        protected override void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
            // Marks measuring alarms on the queued batch at the alarming scale's position, so
            // ON_VO_BucketWeighingValue turns them into error levels when that batch is dequeued.
            // Nothing is shown or written to a controller here. Alarm types other than the three
            // cases are ignored.
            try
            {
                int index;
                WorkBatch queueWorkBatch;
                FormulaDetailModel formulaDetailModel;
                switch (AlarmType)
                {
                    case AlarmEnum.MeasuringSurplus:
                        //有剩料,将这个桶对应的配方，及剩余的配方设置为有剩余
                        int num = BucketNo;
                        if (num > systemSetting.ScaleNum)
                        {
                            num += 2;
                        }
                        index = QueueWorkBatchs.Count - num;
                        if (index >= 0 && index < QueueWorkBatchs.Count)
                        {
                            queueWorkBatch = QueueWorkBatchs.ElementAt(index);
                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                // Unlike the queue position, the conduit is matched by the
                                // unshifted global bucket number, so bucket 9 marks conduit 9.
                                formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                                if (formulaDetailModel != null)
                                {
                                    formulaDetailModel.AlarmType = AlarmEnum.MeasuringSurplus;
                                }
                                // Every conduit after the surplus one in this batch is set to
                                // NoMeasurement. The surplus conduit keeps MeasuringSurplus.
                                queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                            }
                            // BatchAlarm is set whenever the position is in range, even if the
                            // batch has no formula list or no conduit matched.
                            // ONRefreshMeasuringScaleRealValue copies this flag to the display.
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                        // A weight-check alarm from scale 1 is ignored. Any other scale blames the
                        // conduit just before its queue position (scaleIndex - 1).
                        if (ScaleNo == 1)
                        {
                            return;
                        }
                        int scaleIndex = 0;
                        if (ScaleNo > systemSetting.ScaleNum)
                        {
                            scaleIndex = ScaleNo + 2;
                        }
                        else
                        {
                            scaleIndex = ScaleNo;
                        }
                        // For line 2, smallBucket is computed from the shifted index. With
                        // ScaleNum 6, scale 8 gives index 10 and conduit 9.
                        int smallBucket = scaleIndex - 1;
                        index = QueueWorkBatchs.Count - scaleIndex;
                        if (index >= 0 && index < QueueWorkBatchs.Count)
                        {
                            queueWorkBatch = QueueWorkBatchs.ElementAt(index);
                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == smallBucket).FirstOrDefault();
                                // The weight-check is only applied to a conduit that had a
                                // positive target.
                                if (formulaDetailModel != null && formulaDetailModel.SetValue > 0)
                                {
                                    formulaDetailModel.AlarmType = AlarmEnum.ScaleWeightChecking;
                                    queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > smallBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                            }
                            // The batch is flagged even when the matched conduit had a zero target
                            // and was left unmarked, or when no conduit matched at all.
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                    case AlarmEnum.Abnormal:
                        // Same scale-to-position offset and blamed conduit (position - 1) as the
                        // weight-check case, except that there is no early return for scale 1 and
                        // no positive-target condition on the conduit.
                        int abnormalScaleIndex = 0;
                        if (ScaleNo > systemSetting.ScaleNum)
                        {
                            abnormalScaleIndex = ScaleNo + 2;
                        }
                        else
                        {
                            abnormalScaleIndex = ScaleNo;
                        }
                        int AbnormalsmallBucket = abnormalScaleIndex - 1;
                        index = QueueWorkBatchs.Count - abnormalScaleIndex;
                        if (index >= 0 && index < QueueWorkBatchs.Count)
                        {
                            queueWorkBatch = QueueWorkBatchs.ElementAt(index);
                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalsmallBucket).FirstOrDefault();
                                if (formulaDetailModel != null)
                                {
                                    formulaDetailModel.AlarmType = AlarmEnum.Abnormal;
                                    // The filter uses >=, so it includes AbnormalsmallBucket
                                    // itself. That entry is set to Abnormal and then overwritten
                                    // with NoMeasurement, along with every later conduit.
                                    queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= AbnormalsmallBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                            }
                            // Set whenever the position is in range, as in the other two cases.
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 报警
        /// </summary>
        protected override void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch workBatch = null;
                switch (AlarmType)
                {
                    case AlarmEnum.None:
                        break;
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus:
                        int bucketNo = BucketNo;
                        if (bucketNo > 0)
                        {
                            workBatch = ShowScaleAlarm(AlarmType, bucketNo, AlarmFlag);
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking:
                    case AlarmEnum.MotorOverload:
                    case AlarmEnum.Abnormal:
                    case AlarmEnum.StableTimeOut:
                        workBatch = ShowScaleAlarm(AlarmType, ScaleNo, AlarmFlag);
                        break;
                    case AlarmEnum.OtherAlarm:
                        break;
                }
                // The base handler runs for every alarm type, with the original arguments.
                // workBatch is null for None, OtherAlarm and timeout or surplus with a
                // non-positive bucket; otherwise it is the object ShowScaleAlarm returned.
                base.OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, workBatch);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        /// <summary>
        /// 磅秤报警显示磅秤精度
        /// </summary>
        /// <param name="AlarmType"></param>
        /// <param name="BucketNo"></param>
        /// <param name="AlarmFlag"></param>
        /// <returns></returns>
        private WorkBatch ShowScaleAlarm(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            // A new WorkBatch is returned on every call, including after an exception. It carries
            // the work order and batch number only when an alarm is being raised on a batch that
            // is weighing; otherwise its fields keep their defaults.
            WorkBatch workOrder = new WorkBatch();
            try
            {
                Type t = this.MeasuringRealValue.GetType();
                // ScaleNo is used as given here, with no +2 shift for line 2. A name with no
                // matching property skips only the display update.
                PropertyInfo myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", ScaleNo));
                if (myPropertyInfo != null)
                {
                    object obj = myPropertyInfo.GetValue(this.MeasuringRealValue, null);
                    // If the property holds a different type, the cast throws and control jumps to
                    // the catch. The queue update below is then skipped as well as the display
                    // flag.
                    MeasuringScaleRealValueNotify measuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)obj;
                    measuringScaleRealValueNotify.ScaleAlarm = AlarmFlag;
                }

                if (AlarmFlag)
                {
                    // Only raising an alarm touches the queue. Clearing it leaves the batch's
                    // AlarmType list unchanged, and the same type can be added more than once.
                    int index = QueueWorkBatchs.Count - ScaleNo;
                    if (index >= 0 && index < QueueWorkBatchs.Count)
                    {
                        WorkBatch soucreQueueWorkBatch = QueueWorkBatchs.ElementAt(index);
                        // Placeholder batches, which have isWeighing false, get no alarm entry,
                        // and the returned WorkBatch then stays empty even though the alarm is
                        // raised.
                        if (soucreQueueWorkBatch.isWeighing)
                        {
                            workOrder.WorkOrderNo = soucreQueueWorkBatch.WorkOrderNo;
                            workOrder.CurrentBatch = soucreQueueWorkBatch.CurrentBatch;
                            if (soucreQueueWorkBatch.AlarmType != null)
                            {
                                soucreQueueWorkBatch.AlarmType.Add(AlarmType);
                            }
                            else
                            {
                                soucreQueueWorkBatch.AlarmType = new List<AlarmEnum>();
                                soucreQueueWorkBatch.AlarmType.Add(AlarmType);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
            return workOrder;
        }
        #endregion



        /// <summary>
        /// 计量标记
        /// </summary>
        #region 计量标记
        /// <summary>
        /// 桶计量标记开始/结束
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        /// <param name="BucketNo"></param>
        protected override void ON_VO_MeasuringFlagChange(bool MeasuringFlag, int BucketNo, object obj)
        {
            try
            {
                if (systemSetting.ScaleNum >= BucketNo)
                {
                    base.ON_VO_MeasuringFlagChange(MeasuringFlag, BucketNo, obj);
                }
                else
                {
                    //桶号为小班组编号
                    arrLog = new ArrayList();
                    // The log records the global bucket number, not the line-local one sent to the
                    // controller further down.
                    arrLog.Add(string.Format("桶号{0},计量标记{1},2号机台", BucketNo, MeasuringFlag.ToString()));
                    Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.DataUpload, Common.TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));

                    if (MeasuringFlag)  // 计量标记开启
                    {

                        // BucketNo is passed as the global number; ON_VO_MeasuringFlagStateON
                        // applies the two-position offset itself when it finds the queued batch.
                        ON_VO_MeasuringFlagStateON(2, BucketNo);
                    }
                    else   // 计量标记关闭
                    {
                        // 取完重量清空 工单
                        UpdateMeasuringBucketWorkOrderNo("", BucketNo);
                        //获取当前机台
                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                // The controller expects the line-local bucket number. For
                                // example, ScaleNum 6 and bucket 9 read bucket 3.
                                velrinixScale.MeasuringBucketWeighingRead(BucketNo - systemSetting.ScaleNum);
                            }
                        }
                        else if (systemSetting.CommType == 1)
                        {
                            if (opcScale != null)
                            {
                                opcScale.MeasuringBucketWeighingRead(BucketNo - systemSetting.ScaleNum);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 桶计量标记关闭
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValues"></param>
        protected override void ON_VO_MeasuringFlagStateOFF(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                foreach (int key in dicValues.Keys)
                {
                    if (LineNO == 1)
                    {
                        if (key <= systemSetting.ScaleNum)
                        {
                            UpdateQueueMeasuringBucketWeighing(key, key, dicValues[key]);
                        }
                    }
                    else if(LineNO==2)
                    {
                        UpdateQueueMeasuringBucketWeighing(key + 2, key + systemSetting.ScaleNum, dicValues[key]);
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 更新队列中桶的计量中的实时计量重量
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dicValues"></param>
        private void UpdateQueueMeasuringBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            try
            {
                int index;
                // Same newest-end position rule as UpdateQueueBucketWeighing. For example, in a
                // 14-entry queue, position 5 is index 9.
                index = QueueWorkBatchs.Count - ScaleNo;

                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch;
                    queueWorkBatch = QueueWorkBatchs.ElementAt(index); 
                    if (queueWorkBatch != null)
                    {
                        if (queueWorkBatch.listBucketFormulas != null)
                        {
                            var formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                            if (formulaDetailModel != null)
                            {
                                formulaDetailModel.ActualValue = (decimal)bucketWeighing;
                                RefreshMeasuringScaleRealValue(ScaleNo);
                                WeighingRecordModel weighingRecordModel;
                                weighingRecordModel = new WeighingRecordModel();
                                // The real-time record stores work order, batch, conduit label,
                                // material and weight, but no set value or error level.
                                weighingRecordModel.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                                weighingRecordModel.Batch = queueWorkBatch.CurrentBatch;
                                weighingRecordModel.ChannelNo = formulaDetailModel.ConduitNo;
                                weighingRecordModel.MaterialNo = formulaDetailModel.MaterialNo;
                                // Same weight as the ActualValue stored just above, converted from
                                // double to decimal.
                                weighingRecordModel.WeighingValue = (decimal)(double)bucketWeighing;
                                // One real-time record is added per matched conduit per upload, so
                                // a repeated upload for the same bucket adds another record.
                                AddRealTimeWeighingRecord(weighingRecordModel);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 更新计量标记为开启状态下的产品编号，计量磅秤的实时重量及实时计量重量
        /// </summary>
        /// <param name="queue"></param>
        protected override void ON_VO_MeasuringFlagStateON(int LineNO, int BucketNo)
        {
            try
            {
                // Global bucket numbers above ScaleNum get the two-position offset. For example,
                // with ScaleNum 6, bucket 9 reads queue position 11, which is index 3 in a
                // 14-entry queue.
                int ScaleNo = BucketNo;
                if (ScaleNo > systemSetting.ScaleNum)
                {
                    ScaleNo += 2;
                }
                int index;
                index = QueueWorkBatchs.Count - ScaleNo;
                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch;
                    queueWorkBatch = QueueWorkBatchs.ElementAt(index); 
                    // The bucket's work order display is updated from the batch even when the
                    // batch is a placeholder or has no formula list.
                    UpdateMeasuringBucketWorkOrderNo(queueWorkBatch.WorkOrderNo, BucketNo);
                    if (queueWorkBatch.listBucketFormulas != null)
                    {
                        // The formula is looked up by the unshifted BucketNo, while the queue
                        // position and display use the shifted ScaleNo.
                        var formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            // The batch's SetValue holds only the target of the conduit whose
                            // measuring flag turned on most recently.
                            // ONRefreshMeasuringScaleRealValue shows it multiplied by 1000.
                            queueWorkBatch.SetValue = formulaDetailModel.SetValue;
                            RefreshMeasuringScaleRealValue(ScaleNo);
                        }
                    }
                }

            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 刷新目标重量，及计量重量
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="measuringScaleRealValue"></param>
        protected override void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
            try
            {
                int index;
                // Same newest-end position rule as the other queue lookups. Out-of-range positions
                // leave the display object unchanged.
                index = QueueWorkBatchs.Count - ScaleNo;
                if (index >= 0 && index < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch;
                    queueWorkBatch = QueueWorkBatchs.ElementAt(index);
                    // For example, a SetValue of 0.25 is shown as 250.
                    measuringScaleRealValue.SetValue = (decimal)(double) (queueWorkBatch.SetValue * 1000);
                    measuringScaleRealValue.BatchAlarm = queueWorkBatch.BatchAlarm;
                    // If the batch has no formula list, this throws and the catch only logs it, so
                    // the total is left unchanged.
                    measuringScaleRealValue.ActualTotalValue = (decimal)(double)(double)queueWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= ScaleNo).Sum(s => s.ActualValue * 1000);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        #endregion

        /// <summary>
        /// 秤实时
        /// </summary>
        /// <param name="dicValue"></param>
        #region 磅秤实时值
        protected override void ON_VO_ScaleValueRealTime(int LineNO, Dictionary<int, double> dicValue)
        {
            try
            {
                // The reflection type is read once. Each key then scans the property list by name.
                Type t = this.MeasuringRealValue.GetType();
                PropertyInfo myPropertyInfo;
                foreach (int key in dicValue.Keys)
                {
                    // Line 2 scale readings map to display number ScaleNum + 2 + key. For example,
                    // with ScaleNum 6, key 1 goes to MeasuringScaleRealValue_NO_09. A key with no
                    // matching property is ignored.
                    int index = LineNO == 1 ? key : systemSetting.ScaleNum + 2 + key;
                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("MeasuringScaleRealValue_NO_{0:00}", index));
                    if (myPropertyInfo != null)
                    {
                        object obj = myPropertyInfo.GetValue(this.MeasuringRealValue, null);
                        MeasuringScaleRealValueNotify measuringScaleRealValueNotify = (MeasuringScaleRealValueNotify)obj;
                        // The reading is converted from double to decimal. A value outside
                        // decimal's range throws, and the catch ends the whole loop, so later keys
                        // in the same dictionary are not applied.
                        measuringScaleRealValueNotify.ScaleRealValue = (decimal)(double)dicValue[key];
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        #endregion



        /// <summary>
        /// 交握信号
        /// </summary>
        ///
        #region 接收交握信号
        /// <summary>
        /// 设备信号
        /// </summary>
        /// <param name="dicValue"></param>
        private void HandshakeRealTime(Dictionary<int, bool> dicValue)
        {
            // Receives machine 2 handshake bits from both links. Keys 1 and 2 copy the bit into
            // the direct-link download handshake object as Start and Request, and only when that
            // object exists.
            try
            {
                foreach (int key in dicValue.Keys)
                {
                    switch (key)
                    {
                        case 1:
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    if (velrinixScale.H_DownLoadFormula != null)
                                    {
                                        velrinixScale.H_DownLoadFormula.Start = dicValue[key];
                                    }
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {

                            }
                            break;
                        case 2:
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    if (velrinixScale.H_DownLoadFormula != null)
                                    {
                                        velrinixScale.H_DownLoadFormula.Request = dicValue[key];
                                    }
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {

                            }
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                        case 5:
                            break;
                        case 6:
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    if (velrinixScale.H_DataUpLoad != null)
                                    {
                                    }
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {

                            }
                            break;
                        case 7:
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    if (velrinixScale.H_DataUpLoad != null)
                                    {
                                    }
                                }
                            }
                            else if (systemSetting.CommType == 1)
                            {

                            }
                            break;
                        case 51:
                            break;
                        case 55:
                            break;
                        case 56:
                            break;
                        case 70:
                            break;
                        case 71:
                            break;
                    }
                }
                ON_VO_HandshakeRealTime(2, dicValue);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 交握信号
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected override void ON_VO_HandshakeRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                Type t = this.bucketRealValueNotify.GetType();
                PropertyInfo myPropertyInfo = null;
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 1000 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", ClientHandle - 1000));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", ClientHandle - 1000 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeValueNotify = (BucketRealTimeValueNotify)obj;
                                bucketRealTimeValueNotify.BucketNoLock = dicValue[ClientHandle];
                            }
                            // The property is reset after each key so a lookup from one key never
                            // carries over to the next.
                            myPropertyInfo = null;
                            break;
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        #endregion





        /// <summary>
        /// 计量状态
        /// </summary>
        /// <param name="dicValue"></param>
        #region 计量状态
        /// <summary>
        /// 秤实时
        /// </summary>
        /// <param name="dicValue"></param>
        protected override void ON_VO_MeasurementRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                Type t = this.bucketRealValueNotify.GetType();
                PropertyInfo myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", ClientHandle));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", ClientHandle + systemSetting.ScaleNum));
                            }

                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeValueNotify = (BucketRealTimeValueNotify)obj;
                                bucketRealTimeValueNotify.MeasuringFlag = dicValue[ClientHandle];
                            }
                            myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 100 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", ClientHandle - 100));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketRealTimeValueNotify_NO_{0:00}", ClientHandle - 100 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeValueNotify = (BucketRealTimeValueNotify)obj;
                                bucketRealTimeValueNotify.BucketType = dicValue[ClientHandle];
                            }
                            myPropertyInfo = null;
                            break;
                    }
                }


            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        #endregion





        /// <summary>
        /// 报警状态
        /// </summary>
        /// <param name="dicValue"></param>
        #region 报警状态
        /// <summary>
        /// 设备信号
        /// </summary>
        /// <param name="dicValue"></param>
        private void AlarmRealTime(Dictionary<int, bool> dicValue)
        {
            try
            {
                // Keys 1001 to 1015 map one to one onto the flags of the machine 2 alarm object.
                // Other keys change nothing in this switch.
                foreach (int key in dicValue.Keys)
                {
                    switch (key)
                    {
                        case 1001:
                            Alarm.MachineAlarm_NO_02.EmergencyStop = dicValue[key];
                            break;
                        case 1002:
                            Alarm.MachineAlarm_NO_02.AbnormalLifting = dicValue[key];
                            break;
                        case 1003:
                            Alarm.MachineAlarm_NO_02.TotalWeightOverproof = dicValue[key];
                            break;
                        case 1004:
                            Alarm.MachineAlarm_NO_02.PLC_Communication_PLC = dicValue[key];
                            break;
                        case 1005:
                            Alarm.MachineAlarm_NO_02.MotorOverload = dicValue[key];
                            break;
                        case 1006:
                            Alarm.MachineAlarm_NO_02.BarrelInsufficient = dicValue[key];
                            break;
                        case 1007:
                            Alarm.MachineAlarm_NO_02.BarrelDischarge = dicValue[key];
                            break;
                        case 1008:
                            Alarm.MachineAlarm_NO_02.DeliveryLocation = dicValue[key];
                            break;
                        case 1009:
                            Alarm.MachineAlarm_NO_02.ManualIllegal = dicValue[key];
                            break;
                        case 1010:
                            Alarm.MachineAlarm_NO_02.FailureBarrel = dicValue[key];
                            break;
                        case 1011:
                            Alarm.MachineAlarm_NO_02.ConveyorOverload = dicValue[key];
                            break;
                        case 1012:
                            Alarm.MachineAlarm_NO_02.RollerConveyorOverload = dicValue[key];
                            break;
                        case 1013:
                            Alarm.MachineAlarm_NO_02.AbnormalRollerConveyorOverload = dicValue[key];
                            break;
                        case 1014:
                            Alarm.MachineAlarm_NO_02.TroubleshootingPushRodCylinder = dicValue[key];
                            break;
                        case 1015:
                            Alarm.MachineAlarm_NO_02.StackingTimeout = dicValue[key];
                            break;
                    }
                }
                ON_VO_AlarmRealTime(2, dicValue);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="dicValue"></param>
        protected override void ON_VO_AlarmRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                Type t = this.Alarm.GetType();
                PropertyInfo myPropertyInfo = null;


                foreach (var ClientHandle in dicValue.Keys)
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", ClientHandle));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", ClientHandle + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.Alarm, null);
                                // A property that exists but holds null is skipped rather than
                                // cast.
                                if (obj != null)
                                {
                                    BucketAlarm scaleAlarm = (BucketAlarm)obj;
                                    scaleAlarm.MeteringTimeout = dicValue[ClientHandle];
                                }
                            }
                            myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 200 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 200));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 200 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.Alarm, null);
                                if (obj != null)
                                {
                                    ScaleAlarm scaleAlarm = (ScaleAlarm)obj;
                                    scaleAlarm.WeightCheckingOverproof = dicValue[ClientHandle];
                                }
                            }
                            myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 300 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 300));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 300 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.Alarm, null);
                                if (obj != null)
                                {
                                    ScaleAlarm scaleAlarm = (ScaleAlarm)obj;
                                    scaleAlarm.MotorOverload = dicValue[ClientHandle];
                                }
                            }
                            myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 400 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 400));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 400 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.Alarm, null);
                                if (obj != null)
                                {
                                    ScaleAlarm scaleAlarm = (ScaleAlarm)obj;
                                    scaleAlarm.Abnormal = dicValue[ClientHandle];
                                }
                            }
                            myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 500 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 500));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("ScaleAlarm_NO_{0:00}", ClientHandle - 500 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.Alarm, null);
                                if (obj != null)
                                {
                                    ScaleAlarm scaleAlarm = (ScaleAlarm)obj;
                                    scaleAlarm.StableTimeOut = dicValue[ClientHandle];
                                }
                            }
                            myPropertyInfo = null;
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
                            if (LineNO == 1)
                            {
                                if (ClientHandle - 100 <= systemSetting.ScaleNum)
                                {
                                    myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", ClientHandle - 100));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                myPropertyInfo = t.GetProperties().FirstOrDefault(x => x.Name == string.Format("BucketAlarm_NO_{0:00}", ClientHandle - 100 + systemSetting.ScaleNum));
                            }
                            if (myPropertyInfo != null)
                            {
                                object obj = myPropertyInfo.GetValue(this.Alarm, null);
                                if (obj != null)
                                {
                                    BucketAlarm scaleAlarm = (BucketAlarm)obj;
                                    scaleAlarm.MeteringOverproof = dicValue[ClientHandle];
                                }
                            }
                            myPropertyInfo = null;
                            break;
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        #endregion


        protected override void ON_VO_ManualMeasurementStart(bool Value)
        {
            base.ON_VO_ManualMeasurementStart(Value);
        }

        protected override void ON_VO_StopWeighing(bool Value)
        {
            base.ON_VO_StopWeighing(Value);
        }


        #region 配方下载及交握过程


        /// <summary>
        /// 配送方写入
        /// </summary>
        /// <param name="FormulaDetailModel"></param>
        public override void ON_CM_FormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            base.ON_CM_FormulaWrite(FormulaDetailModel);
        }

        /// <summary>
        /// 配送方手动写入完成
        /// </summary>
        /// <param name="Value"></param>
        protected override void ON_VO_FormulaManualWriteComplete(bool Value)
        {
            base.ON_VO_FormulaManualWriteComplete(Value);
        }
        #endregion




        /// <summary>
        /// 系参数交握过程
        /// </summary>
        #region 系参数交握过程

        /// <summary>
        /// 设置机台参数界面显示
        /// </summary>
        public override void OnShowFactoryConfig(string Lanaguage)
        {
            try
            {
                factoryConfigBase = new TwoFactoryConfig(ON_VO_GetFactorySettingGroups(), Lanaguage,systemSetting);
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.ShowDialog();
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 设置参数界面显示
        /// </summary>
        public override void OnShowSystemConfig(string Lanaguage)
        {
            try
            {
                systemConfigBase = new TwoSystemConfig(ON_VO_GetSystemSettingGroups(), Lanaguage,systemSetting);
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.ShowDialog();
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void factoryConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            // Only line 1 parameter saves are forwarded to the base class. Saves for line 2 are
            // dropped without writing.
            try
            {
                if (LineNo ==1)
                {
                    base.factoryConfigBase_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void factoryConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.factoryConfigBase_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void systemConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.systemConfigBase_SaveDoubleValue(LineNo, SystemSettingType, dicValue);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void systemConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                if (LineNo ==1)
                {
                    base.systemConfigBase_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void ON_VO_ScanBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                // Buckets up to ScaleNum × EachScaleBucketNum belong to the first machine. Above
                // that, the line-local number is sent. For example, ScaleNum 6 and 2 buckets each
                // gives a limit of 12, so bucket 14 is written as 2.
                if (systemSetting.ScaleNum * systemSetting.EachScaleBucketNum >= BucketNO)
                {
                    base.ON_VO_ScanBarcodeComplete(BucketNO, obj);
                }
                else
                {

                    // The same dictionary, the OK flag set to 1 and the line-local bucket number,
                    // is written on whichever link CommType selects.
                    Dictionary<string, Int32> dicValue = new Dictionary<string, int>();
                    dicValue.Add("BarcodeScanningOK", 1);
                    dicValue.Add("BucketNo", BucketNO - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum);//订阅者重置扫描按钮，并写入桶号
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("扫描完成写入旗标和桶号{0}", BucketNO - systemSetting.ScaleNum * systemSetting.EachScaleBucketNum));
                    Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload, "Barcode");

                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.WirteBarcodeCodeScanning(dicValue);
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.WirteBarcodeCodeScanning(dicValue);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void ON_VO_BucketNOTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                base.ON_VO_BucketNOTimerEnd(dicValue);
                // After the base handler runs, the bucket number is cleared on the controller.
                // Over the direct link this writes bucket 0; over OPC the given dictionary is
                // written.
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.WriteScanBucketNo(0);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void ON_VO_ScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                // After the base handler, the scan flag is cleared on the controller: the direct
                // link writes false, while OPC writes the dictionary it was given.
                base.ON_VO_ScanBarcodeOKTimerEnd(dicValue);
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.WriteScanFlag(false);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        protected override void ON_VO_InitLoadSystemReset(int MachineNo)
        {
        }

        /// <summary>
        /// 系统软启动向PLC发送重启信号，PLC从常闭到常开，向上位机发送请求，复位成功后写入PLC到常闭
        /// </summary>
        public override void ON_VO_SystemReset()
        {
            try
            {
                // The base reset runs first, then machine 2's controller is reset: the direct link
                // calls SystemResetWrite and OPC calls SystemReset.
                base.ON_VO_SystemReset();

                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.SystemResetWrite();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.SystemReset();
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// Restart runs the base reset first, then sends the restart command to this machine's
        /// controller.
        /// </summary>
        protected override void ON_VO_SystemRestart()
        {
            try
            {
                base.ON_VO_SystemReset();

                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.SystemRestart();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.SystemRestart();
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        #endregion
        #endregion

        #region Receive Event

        #region 回调函数
        /// <summary>
        /// 称量结果回调函数
        /// </summary>
        private void Scale_DataUpLoadMeasureBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                ON_VO_MeasuringFlagStateOFF(2, dicValue);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 称量结果回调函数
        /// </summary>
        private void Scale_DataUpLoadBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                ON_VO_BucketWeighingValue(2, dicValue);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }


        /// <summary>
        /// 配方写入完成回调函数
        /// </summary>
        private void Scale_FormulaReceiveONComplete()
        {
            try
            {
                // Step in the formula download chain reached when receive-ON completes. It either
                // writes a formula or reads the controller's request bit. The handlers subscribed
                // to the write-completion and request-completion events carry the chain on.
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号写入 True 成功");
                Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);
                // The formula to download is taken from queue position ScaleNum + 2, counted from
                // the oldest end. It exists only when the queue is longer than that. Only line 2
                // formulas are written. With no formula, the request handshake is read instead, so
                // the download sequence still completes.
                if (QueueWorkBatchs.Count > systemSetting.ScaleNum + 2)
                {
                    if (QueueWorkBatchs.ElementAt(systemSetting.ScaleNum + 2).listBucketFormulas != null)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("当前需要下载配方，开始写入配方");
                        Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);

                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                velrinixScale.FormulaWrite(QueueWorkBatchs.ElementAt(systemSetting.ScaleNum + 2).listBucketFormulas.Where(s => s.LineNO == 2).ToList(), 0);
                            }
                        }
                        else if (systemSetting.CommType == 1)
                        {
                            if (opcScale != null)
                            {
                                opcScale.FormulaWrite(QueueWorkBatchs.ElementAt(systemSetting.ScaleNum + 2).listBucketFormulas.Where(s => s.LineNO == 2).ToList(), 0);
                            }
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                        Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);

                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                velrinixScale.GetFormulaPLCRepuest();
                            }
                        }
                        else if (systemSetting.CommType == 1)
                        {
                            if (opcScale != null)
                            {
                                opcScale.GetFormulaPLCRepuest();
                            }
                        }
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                    Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);

                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        if (opcScale != null)
                        {
                            opcScale.GetFormulaPLCRepuest();
                        }
                    }
                }

            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }


        /// <summary>
        /// 自动配方写入完成写入回调函数
        /// </summary>
        private void Scale_FormulaAutoWriteComplete()
        {
            try
            {
                // After an automatic formula write completes, the controller's request bit is read
                // next, so this step leads to Scale_FormulaRequestComplete.
                arrLog = new ArrayList();
                arrLog.Add("自动配方写入成功，获取配方交握信号Request OFF");
                Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);

                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.GetFormulaPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.GetFormulaPLCRepuest();
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }


        /// <summary>
        /// 手动配方写入完成回调函数
        /// </summary>
        private void Scale_FormulaManualWriteComplete()
        {
            // A manual write completion is forwarded with true. The override of
            // ON_VO_FormulaManualWriteComplete in this class only calls the base.
            ON_VO_FormulaManualWriteComplete(true);
        }

        /// <summary>
        /// 交握信号请求成功回调函数
        /// </summary>
        private void Scale_FormulaRequestComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取配方交握信号Request OFF 成功，执行配方交握信号OFF");
                Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);
                // Ends the PC side of the download handshake. The direct link calls
                // DownLoadFormulaReceiveActionComplete, while OPC writes false through
                // FormulaPCHandShake.
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.DownLoadFormulaReceiveActionComplete();
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        opcScale.FormulaPCHandShake(false);
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 交握信号OFF回调函数
        /// </summary>
        private void Scale_FormulaReceiveOFFComplete()
        {
            try
            {
                // Last step of the download chain. It only logs, and no further device call is
                // made.
                arrLog = new ArrayList();
                arrLog.Add("配方交握信号OFF 成功");
                Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FormulaDownload);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 实时值回调函数
        /// </summary>
        /// <param name="device"></param>
        /// <param name="value"></param>
        private void Scale_RealTimeValue(List<DeviceService.Device.Device> moreDeviceValue)
        {
            try
            {
                // Each update may carry several titled groups. A group with a null AddressValue is
                // skipped, and titles other than the four cases below are ignored.
                foreach (DeviceService.Device.Device devices in moreDeviceValue)
                {
                    if (devices.AddressValue != null)
                    {
                        switch (devices.Title)
                        {
                            #region 磅秤重量
                            case "ScaleValue":
                                try
                                {
                                    Dictionary<int, double> dicValue = new Dictionary<int, double>();
                                    // The configured device list for the group must exist and be
                                    // non-empty. Otherwise the update is dropped and nothing is
                                    // forwarded for it.
                                    if (velrinixScale != null && velrinixScale.gScaleValue != null && velrinixScale.gScaleValue.listDevices != null
                                        && velrinixScale.gScaleValue.listDevices.Count > 0)
                                    {
                                        foreach (string key in devices.AddressValue.Keys)
                                        {
                                            string IO_Address = key;
                                            foreach (DeviceService.Device.Device devicesChannel in velrinixScale.gScaleValue.listDevices)
                                            {
                                                DeviceService.Device.Device device = devicesChannel;
                                                if (device.IO_Address == IO_Address)
                                                {
                                                    // Each address takes the first configured device at
                                                    // that address whose ClientHandle is not yet in the
                                                    // dictionary. The break then moves on to the next
                                                    // address.
                                                    if (!dicValue.ContainsKey(device.ClientHandle))
                                                    {
                                                        // double.Parse uses the current culture and throws
                                                        // on a non-numeric value. That whole group is then
                                                        // skipped and logged.
                                                        dicValue.Add(device.ClientHandle, double.Parse(devices.AddressValue[IO_Address]) / Math.Pow(10, device.DecimalDigit));
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // The "Scale02" device is scale 2, as in the OPC handler (opcScale_ScaleRealTimeValue).
                                        ON_VO_ScaleValueRealTime(2, dicValue);
                                    }
                                }
                                catch (Exception er)
                                {
                                    Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
                                }
                                break;
                            #endregion

                            #region 控制交握信号
                            case "Handshake":
                                try
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                                    if (velrinixScale != null && velrinixScale.gHandshake != null && velrinixScale.gHandshake.listDevices != null
                                        && velrinixScale.gHandshake.listDevices.Count > 0)
                                    {
                                        foreach (string key in devices.AddressValue.Keys)
                                        {
                                            string IO_Address = key;
                                            foreach (DeviceService.Device.Device devicesChannel in velrinixScale.gHandshake.listDevices)
                                            {
                                                DeviceService.Device.Device device = devicesChannel;
                                                if (device.IO_Address == IO_Address)
                                                {
                                                    if (!dicValue.ContainsKey(device.ClientHandle))
                                                    {
                                                        // Only the exact string "1" counts as true. Any
                                                        // other text, such as "true" or "01", gives false.
                                                        dicValue.Add(device.ClientHandle, devices.AddressValue[IO_Address] == "1" ? true : false);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        HandshakeRealTime(dicValue);
                                    }
                                }
                                catch (Exception er)
                                {
                                    Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
                                }
                                break;
                            #endregion

                            #region 计量状态
                            case "Measurement":
                                try
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                                    if (velrinixScale != null && velrinixScale.gMeasurement != null && velrinixScale.gMeasurement.listDevices != null
                                        && velrinixScale.gMeasurement.listDevices.Count > 0)
                                    {
                                        foreach (string key in devices.AddressValue.Keys)
                                        {
                                            string IO_Address = key;
                                            foreach (DeviceService.Device.Device devicesChannel in velrinixScale.gMeasurement.listDevices)
                                            {
                                                DeviceService.Device.Device device = devicesChannel;
                                                if (device.IO_Address == IO_Address)
                                                {
                                                    if (!dicValue.ContainsKey(device.ClientHandle))
                                                    {
                                                        dicValue.Add(device.ClientHandle, devices.AddressValue[IO_Address] == "1" ? true : false);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Scale 2 measuring states, as in the OPC handler.
                                        ON_VO_MeasurementRealTime(2, dicValue);
                                    }
                                }
                                catch (Exception er)
                                {
                                    Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
                                }
                                break;
                            #endregion

                            #region 报警
                            case "Alarm":
                                try
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
                                    if (velrinixScale != null && velrinixScale.gAlarm != null && velrinixScale.gAlarm.listDevices != null
                                        && velrinixScale.gAlarm.listDevices.Count > 0)
                                    {
                                        foreach (string key in devices.AddressValue.Keys)
                                        {
                                            string IO_Address = key;
                                            foreach (DeviceService.Device.Device devicesChannel in velrinixScale.gAlarm.listDevices)
                                            {
                                                DeviceService.Device.Device device = devicesChannel;
                                                if (device.IO_Address == IO_Address)
                                                {
                                                    if (!dicValue.ContainsKey(device.ClientHandle))
                                                    {
                                                        dicValue.Add(device.ClientHandle, devices.AddressValue[IO_Address] == "1" ? true : false);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        AlarmRealTime(dicValue);
                                    }
                                }
                                catch (Exception er)
                                {
                                    Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
                                }
                                break;
                                #endregion
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        private void opcScale_PCAlarmComplete()
        {

        }

        private void opcScale_ScaleRealTimeValue(Dictionary<int, double> dicValue)
        {
            ON_VO_ScaleValueRealTime(2, dicValue);
        }

        private void opcScale_RealTimeValue(string RealTimeTag, Dictionary<int, bool> dicValue)
        {
            try
            {
                // OPC values arrive already keyed by ClientHandle, so the tag string alone selects
                // the handler. Tags other than these three are ignored.
                switch (RealTimeTag)
                {
                    #region 控制交握信号
                    case "Handshake":
                        HandshakeRealTime(dicValue);
                        break;
                    #endregion

                    #region 计量状态
                    case "Measurement":
                        ON_VO_MeasurementRealTime(2, dicValue);
                        break;
                    #endregion

                    #region 报警
                    case "Alarm":
                        AlarmRealTime(dicValue);
                        break;
                        #endregion
                }

            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
            #endregion
        }

        #region 系参数交握过程
        /// <summary>
        /// 系统参数保存完成 获取PLC 值回调函数
        /// </summary>
        private void Scale_SaveParameterComplete(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                if (systemSetting.CommType == 0)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            if (velrinixScale != null)
                            {
                                velrinixScale.GetParameter(systemSettingType);
                            }
                            break;
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            if (opcScale != null)
                            {
                                opcScale.GetParameter(systemSettingType);
                            }
                            break;
                    }
                }

            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 获取双精度数据 获取PLC 值回调函数
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        private void Scale_GetDoubleParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        if (systemConfigBase != null)
                        {
                            systemConfigBase.RefreshDoubleValue(2, systemSettingType, dicValue);
                        }
                        break;
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        /// <summary>
        /// 获取布尔 获取PLC 值回调函数
        /// </summary>
        /// <param name="systemSettingType"></param>
        /// <param name="dicValue"></param>
        private void Scale_GetBoolenParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        if (factoryConfigBase != null)
                        {
                            factoryConfigBase.RefreshBoolenValue(2, systemSettingType, dicValue);
                        }
                        break;
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }

        #endregion

        /// <summary>
        /// 系统重启过程完成 
        /// </summary>
        private void Scale_SystemResetInitLoadComplete()
        {
            try
            {
                // The key check lets a repeated completion event pass without a duplicate-key
                // exception from Add.
                if (!dicSystemResetInitLoad.ContainsKey(2))
                    dicSystemResetInitLoad.Add(2, true);
                ON_VO_InitLoadSystemReset(2);
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        #endregion 

        #region 私有方法
        /// <summary>
        /// 初始化秤部分
        /// 清空秤
        /// 清空final
        /// 清空球列工单剩余时间
        /// </summary>
        public override void InitScaleQueue()
        {
            try
            {
                this.listConduitModels.Clear();
                ConduitModel conduitModel;
                int num = systemSetting.ScaleNum + systemSetting.Scale2Num;
                int num2 = systemSetting.ScaleNum;
                for (int i = 0; i < num; i++)
                {
                    conduitModel = new ConduitModel();
                    conduitModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    conduitModel.BucketNo = "NO." + (i + 1).ToString("00");
                    conduitModel.ConduitSerialNo = i + 1;
                    conduitModel.LineNO = i < num2 ? 1 : 2;
                    conduitModel.ScaleConduitNo = "NO." + (i < num2 ? i + 1 : i + 1 - num2).ToString("00");
                    conduitModel.ScaleConduitSerialNo = i < num2 ? i + 1 : i + 1 - num2;
                    this.listConduitModels.Add(conduitModel);
                }
                // Clearing the queue discards any batches in progress. It is refilled with
                // placeholders only.
                this.QueueWorkBatchs.Clear();
                for (int j = 0; j < systemSetting.ScaleNum + systemSetting.Scale2Num + 2; j++)
                {
                    WorkBatch queueWorkBatch = new WorkBatch();
                    queueWorkBatch.isWeighing = false;
                    this.QueueWorkBatchs.Enqueue(queueWorkBatch);
                }
            }
            catch (Exception er)
            {
                Common.Log.GetIns().WriteErrorLog(er, LogType.MoreFile);
            }
        }
        #endregion
    }
}
