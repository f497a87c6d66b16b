/*
 * Runs the second weighing line of a two-line, two-scale setup on top of AScaleForTwoBarrels, and
 * hands line-1 work to the base class. The constructor picks a CommType 0 device service or a
 * CommType 1 OPC scale and attaches its callbacks. Those callbacks pass line number 2 into shared
 * handlers, which turn line-local bucket and scale numbers into global slots by adding ScaleNum or
 * a two-slot queue offset. Per-scale state lives in QueueWorkBatchs, which InitScaleQueue fills
 * with ScaleNum + Scale2Num + 2 empty batches, and scale N's batch is always read at index Count −
 * N. When every line listed in listDataUpLoads has reported its weights, ON_VO_BucketWeighingValue
 * dequeues the head batch, builds weighing records and a barcode, saves them and enqueues a fresh
 * empty batch, so the queue length stays the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using CustomScale.Business.Common.SystemManage.SystemClass;
using AutoScale.BLL.Forms;
using DeviceService.Device;
using OPCDeviceService.Device;
using AutoScale.Model;
using Common;
using CustomScale.Business.CustomModel;
using CustomScale.Business.CustomScale;
using CustomScale.Business.SystemConfig;
using CustomScale.Business.PropertyUI;
using CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale
{
    /// <summary>
    /// 双磅秤双配方台模式
    /// </summary>
    public class DoubleAScaleForTwoBarrels : AScaleForTwoBarrels
    {
        /// <summary>
        /// Device service whose Name is "Scale02", taken from the loaded device list. It is set
        /// only when CommType is 0. The two setting-group builders read it again and walk its
        /// listGroups. FirstOrDefault gives null when no service has that name. In that case those
        /// builders throw at their foreach, log the error and return only the base groups.
        /// </summary>
        private DeviceService.Device.DeviceService deviceService;
        /// <summary>
        /// Connection object for CommType 0. It raises the callbacks attached in the constructor
        /// and receives every line-2 write. It stays null under CommType 1 or any other CommType,
        /// which is why each call site checks it for null before use.
        /// </summary>
        private VELRINIXScale velrinixScale;
        /// <summary>
        /// Line-2 channel (LineNo "2") of the "Scale01" OPC service. It is set only for CommType 1
        /// and is used only to list the setting groups shown in the factory and system dialogs. It
        /// holds null if the service has no channel with that line number.
        /// </summary>
        private OPCDeviceService.Device.Channel DeviceSeviceChannel;
        /// <summary>
        /// OPC connection for CommType 1. It is built from the settings object, not from the
        /// channel above. It stays null under CommType 0, so every OPC call is guarded by a null
        /// check.
        /// </summary>
        private OPCScale opcScale;

        #region 构造函数
        static DoubleAScaleForTwoBarrels()
        {
            // Points WPF at a default style for this type, so a template keyed on this type is
            // used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleAScaleForTwoBarrels), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }
        /// <summary>
        /// The base class is built first and receives both printers and the settings object. The
        /// branch below then attaches at most one line-2 connection. Both connection types raise
        /// events into the same handler methods, so code further down works the same whichever
        /// connection fed it, except where a handler checks CommType itself.
        /// </summary>
        public DoubleAScaleForTwoBarrels(Common.PrintBarcode printBarcode, Common.PrintBarcode printErrorBarcode, SystemSetting systemSetting)
            : base(printBarcode, printErrorBarcode, systemSetting)
        {
            // CommType 0 uses the VELRINIX device service and CommType 1 uses OPC. Any other value
            // wires no scale, and every later call on this line does nothing.
            if (systemSetting.CommType == 0)
            {
                // The service is matched by exact Name. If several services share that name, the
                // first one in the list wins.
                deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == "Scale02").FirstOrDefault();
                // All later CommType 0 commands, such as reads, formula writes, parameter saves
                // and resets, go through this wrapper.
                velrinixScale = new VELRINIXScale(deviceService);
                // All device callbacks go through shared handlers. Each handler forwards the data
                // with line number 2.
                velrinixScale.RealTimeValue += new Business.CustomScale.VELRINIXScale.RealTimeValueEventArgs(Scale_RealTimeValue);
                // The formula download handshake is a chain of callbacks. FormulaReceiveONComplete
                // either writes the formula or asks for the PLC request. FormulaAutoWriteComplete
                // asks for the PLC request. FormulaRequestComplete clears the PC handshake.
                // FormulaReceiveOFFComplete only writes a log line.
                velrinixScale.FormulaAutoWriteComplete += new Business.CustomScale.VELRINIXScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                velrinixScale.FormulaManualWriteComplete += new Business.CustomScale.VELRINIXScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                velrinixScale.FormulaReceiveOFFComplete += new Business.CustomScale.VELRINIXScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                velrinixScale.FormulaReceiveONComplete += new Business.CustomScale.VELRINIXScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                velrinixScale.FormulaRequestComplete += new Business.CustomScale.VELRINIXScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);
                // DataUpLoadBucketComplete carries the per-bucket weights of a whole batch.
                // DataUpLoadMeasureBucketComplete carries the weights read after a bucket's
                // measuring flag drops. The two go to different handlers, because only the second
                // one writes real-time records and refreshes the scale display.
                velrinixScale.DataUpLoadBucketComplete += new Business.CustomScale.VELRINIXScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                velrinixScale.DataUpLoadMeasureBucketComplete += new Business.CustomScale.VELRINIXScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
                // Parameter saves and reads form a loop with the config dialogs. A finished save
                // triggers a read of the same group, and each read result refreshes whichever
                // dialog shows that group.
                velrinixScale.SaveParameterComplete += new Business.CustomScale.VELRINIXScale.SaveParameterActionEventArgs(Scale_SaveParameterComplete);
                velrinixScale.GetBoolenParameterComplete += new Business.CustomScale.VELRINIXScale.GetBoolenValueEventArgs(Scale_GetBoolenParameterComplete);
                velrinixScale.GetDoubleParameterComplete += new Business.CustomScale.VELRINIXScale.GetDoubleValueEventArgs(Scale_GetDoubleParameterComplete);
            }
            else if (systemSetting.CommType == 1)
            {
                // If there is no "Scale01" OPC service, this line throws, and the exception
                // escapes the constructor.
                DeviceSeviceChannel = LoadDeviceXml.listOPCDeviceServices.Where(n => n.Name == "Scale01").FirstOrDefault().listChannels.Where(n => n.LineNo == "2").FirstOrDefault();
                // Unlike the CommType 0 branch, the OPC scale takes the whole settings object. The
                // channel found above is used only to build setting groups for the dialogs.
                opcScale = new OPCScale(systemSetting);
                opcScale.FormulaAutoWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaAutoWriteComplete);
                opcScale.FormulaManualWriteComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaManualWriteComplete);
                opcScale.FormulaReceiveOFFComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaReceiveOFFComplete);
                opcScale.FormulaReceiveONComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaReceiveONComplete);
                opcScale.FormulaRequestComplete += new OPCScale.DeviceActionEventArgs(Scale_FormulaRequestComplete);
                opcScale.DataUpLoadBucketComplete += new OPCScale.DataUpLoadEventArgs(Scale_DataUpLoadBucketComplete);
                opcScale.DataUpLoadMeasureBucketComplete += new OPCScale.DataUpLoadEventArgs(Scale_DataUpLoadMeasureBucketComplete);
                // The OPC scale reports real-time booleans through one event tagged with a group
                // name, and scale weights through a separate event. It therefore uses two handlers
                // of its own instead of Scale_RealTimeValue, which decodes raw IO addresses.
                opcScale.RealTimeValue += new OPCScale.RealTimeValueEventArgs(opcScale_RealTimeValue);
                opcScale.ScaleRealTimeValue += new OPCScale.DataUpLoadEventArgs(opcScale_ScaleRealTimeValue);
                opcScale.PCAlarmComplete += new OPCScale.DeviceActionEventArgs(opcScale_PCAlarmComplete);
                opcScale.GetBoolenParameterComplete += new OPCScale.GetBoolenValueEventArgs(Scale_GetBoolenParameterComplete);
                opcScale.GetDoubleParameterComplete += new OPCScale.GetDoubleValueEventArgs(Scale_GetDoubleParameterComplete);
                opcScale.SaveParameterComplete += new OPCScale.SaveParameterActionEventArgs(Scale_SaveParameterComplete);
                opcScale.SystemResetInitLoadComplete += new OPCScale.DeviceActionEventArgs(Scale_SystemResetInitLoadComplete);
            }
        }
        #endregion

        #region 基础方法
        /// <summary>
        /// 获取秤2通讯数据
        /// </summary>
        protected override void ON_VO_GetScale2Weighing()
        {
            base.ON_VO_GetScale2Weighing();
            try
            {
                //每次上传订单时，重新实例化
                this.listDataUpLoads.Add(new GetDataCompleteModel() { Title = "2", isSetComplete = false });//初始化 订单配方完成
                // A new log list is created for each message, so entries are not carried over from
                // an earlier message.
                arrLog = new ArrayList();
                // The log entry is written before the read is issued, so it appears even if the
                // read call below throws.
                arrLog.Add("PC 数据上传信号写入 True 成功，获取磅秤2各桶计量重量");
                Log.GetIns().WriteReadmeLog(arrLog,
                     Log.LogType.DataUpload,
                    TypeHelper.GetIns().GetDescription<CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum>(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.DataUpload));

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
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller sees a normal return. A
                // pending entry that was already added stays in place.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// Stores one line's uploaded bucket weights into the queued batches and marks that line's
        /// upload as done. Once all registered lines are done, it turns the head batch into a saved
        /// weighing record with a barcode. dicValues maps a line-local bucket serial to its weight.
        /// </summary>
        protected override void ON_VO_BucketWeighingValue(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                // Each key is a line-local bucket serial. Different keys always write to different
                // formula details, so the enumeration order of the dictionary does not change the
                // result.
                foreach (int ConduitSerialNo in dicValues.Keys)
                {
                    if (LineNO == 1)
                    {
                        if (ConduitSerialNo <= this.systemSetting.ScaleNum)
                        {
                            // Two buckets share one scale, so scale = ceil(serial / 2). Serials 1
                            // and 2 map to scale 1, and serials 3 and 4 map to scale 2.
                            UpdateQueueBucketWeighing((int)Math.Ceiling((double)ConduitSerialNo / 2), ConduitSerialNo, dicValues[ConduitSerialNo]);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (LineNO == 2)
                    {
                        // Line 2 buckets are shifted by two scale slots in the queue and by
                        // ScaleNum in serial numbering. With ScaleNum 2, line-2 serial 1 becomes
                        // queue scale 3 and global serial 3.
                        UpdateQueueBucketWeighing((int)Math.Ceiling((double)ConduitSerialNo / 2) + 2, ConduitSerialNo + this.systemSetting.ScaleNum, dicValues[ConduitSerialNo]);
                    }
                }

                // Only the first entry whose Title matches this line is marked. If this line never
                // registered an entry, nothing is marked, and the completion check below depends
                // only on the other entries.
                GetDataCompleteModel FirstModel = this.listDataUpLoads.Where(t => t.Title == LineNO.ToString()).FirstOrDefault();
                if (FirstModel != null)
                {
                    FirstModel.isSetComplete = true;//设置上传完成标记
                }
                // The head batch is finished only when every line registered in listDataUpLoads
                // has reported its weights. Until then, nothing is dequeued.
                if (this.listDataUpLoads.Where(iw => !iw.isSetComplete).Count() == 0)
                {
                    WorkBatch queueWorkBatch = new WorkBatch();
                    // Dequeue throws on an empty queue. The outer catch then logs the error and
                    // the batch is not saved.
                    queueWorkBatch = this.QueueWorkBatchs.Dequeue();
                    // Only a batch that was weighing and has formula details produces a record. An
                    // empty placeholder batch is dropped without a record, but the queue still
                    // gets a fresh slot below.
                    if (queueWorkBatch.isWeighing && queueWorkBatch.listBucketFormulas != null)
                    {
                        // The completion model collects one WeighingRecordModel per bucket with a
                        // positive set value, together with the product, work order, batch and
                        // operator used for saving. listOutsideWeighingRecordModels is created
                        // empty and is not filled in this method.
                        WorkOrderCompletionBarcodeModel InserWorkOrderCompletion = new WorkOrderCompletionBarcodeModel();
                        InserWorkOrderCompletion.listWeighingRecordModels = new List<WeighingRecordModel>();
                        InserWorkOrderCompletion.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                        InserWorkOrderCompletion.ProductNo = queueWorkBatch.ProductNo;
                        InserWorkOrderCompletion.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                        InserWorkOrderCompletion.Batch = queueWorkBatch.CurrentBatch;
                        InserWorkOrderCompletion.OperatorID = this.systemSetting.OperatorID;//添加操作工
                        // Every formula detail of the batch is visited and logged, but only
                        // details with SetValue > 0 become records. A bucket with a zero set value
                        // still produces a log line.
                        foreach (FormulaDetailModel formulaStorage in queueWorkBatch.listBucketFormulas)
                        {
                            if (formulaStorage.SetValue > 0)
                            {
                                WeighingRecordModel model = new WeighingRecordModel();
                                model.Batch = queueWorkBatch.CurrentBatch;
                                model.MaterialNo = formulaStorage.MaterialNo;
                                model.MaterialName = formulaStorage.MaterialName;
                                model.ChannelNo = formulaStorage.ConduitNo;
                                model.SetValue = formulaStorage.SetValue;
                                // ActualValue was written earlier by UpdateQueueBucketWeighing or
                                // UpdateQueueMeasuringBucketWeighing. A bucket that received no
                                // upload keeps whatever ActualValue it had when the batch was
                                // queued.
                                model.WeighingValue = formulaStorage.ActualValue;
                                // AlarmType was set by OnMeasuringAlarm. This switch turns it into
                                // IsError and PrintError codes: 0 for no alarm or for alarms that
                                // do not flag the record, 1 for surplus and weight-check alarms,
                                // and 2 for bucket-change and not-measured buckets. A value
                                // outside these cases leaves both fields as the model's
                                // constructor set them.
                                switch (formulaStorage.AlarmType)
                                {
                                    case AlarmEnum.None://无报警
                                    case AlarmEnum.TimeOut://计量超时报警
                                    case AlarmEnum.MotorOverload://振荡器过载报警
                                    case AlarmEnum.StableTimeOut://稳定超时报警
                                    case AlarmEnum.OtherAlarm://预留报警
                                        // Timeout, motor overload, stable timeout and the reserved
                                        // alarm are recorded with their measured weight and no
                                        // error code.
                                        model.IsError = 0;
                                        model.PrintError = 0;
                                        break;
                                    case AlarmEnum.MeasuringSurplus://计量完成有剩余报警
                                        // Only the last alarmed bucket is kept in AlarmStation.
                                        // Parentheses mark a surplus alarm, and square brackets
                                        // mark a weight-check alarm.
                                        InserWorkOrderCompletion.AlarmStation = string.Format("({0})",formulaStorage.ConduitSerialNo);
                                        model.IsError = 1;//计量完成有剩余报警
                                        model.PrintError = 1;
                                        break;
                                    case AlarmEnum.ScaleWeightChecking://磅秤称量时检测报警
                                        InserWorkOrderCompletion.AlarmStation = string.Format("[{0}]", formulaStorage.ConduitSerialNo);
                                        model.IsError = 1;//磅秤称量时检测报警
                                        model.PrintError = 1;
                                        break;
                                    case AlarmEnum.Abnormal://变桶报警
                                        model.IsError = 2;//变桶称量未快下报警
                                        model.PrintError = 2;
                                        // For bucket-change and not-measured rows, the set value
                                        // is recorded as the weight.
                                        model.WeighingValue = formulaStorage.SetValue;
                                        break;
                                    // OnMeasuringAlarm sets NoMeasurement on the buckets after an
                                    // alarmed bucket. Such a bucket is recorded like a bucket
                                    // change, with code 2 and the set value as its weight.
                                    case AlarmEnum.NoMeasurement:
                                        model.IsError = 2;//变桶称量未快下报警
                                        model.PrintError = 2;
                                        model.WeighingValue = formulaStorage.SetValue;
                                        break;
                                }
                                // ChannelNo_Sort holds the numeric global serial next to the text
                                // label ConduitNo, which is kept in ChannelNo.
                                model.ChannelNo_Sort=formulaStorage.ConduitSerialNo;
                                InserWorkOrderCompletion.listWeighingRecordModels.Add(model);
                            }

                            // A fresh list for each detail keeps each log entry to a single line.
                            // The entry shows the set and actual weights even for buckets with a
                            // zero set value that got no record.
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("原料编号：{0},桶号{1}，设定重量{2},计量重量{3}", formulaStorage.MaterialNo, formulaStorage.ConduitNo, formulaStorage.SetValue, formulaStorage.ActualValue));
                            Log.GetIns().WriteReadmeLog(arrLog,
                                Log.LogType.DataUpload,
                                TypeHelper.GetIns().GetDescription<CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum>(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.DataUpload));
                        }
                     
                        // The barcode source is chosen in one of three ways. With MES, the
                        // database serial generator is used. Without MES, the printer's part
                        // template is used when both CreateBarcode and PrintBarcode are on.
                        // Otherwise, the plain WorkOrderNo + MachineID + 4-digit batch form is
                        // used.
                        if (systemSetting.MESExist)
                        {
                            // This default barcode stays in place if GetBarcode throws. For
                            // example, WorkOrderNo "W1", MachineID 3 and batch 7 give "W130007".
                            InserWorkOrderCompletion.Barcode = queueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + queueWorkBatch.CurrentBatch.ToString("0000");
                            //添加存储过程，生成条码
                            try
                            {
                                // GetBarcode receives BU_Code joined with the machine ID as the
                                // first argument, and "AWS_" plus the machine ID as the second.
                                // Its result replaces the default barcode only when the call
                                // returns normally.
                                InserWorkOrderCompletion.Barcode = b_WeighingRecord.GetBarcode(systemSetting.BU_Code + systemSetting.MachineID.ToString(), "AWS_" + systemSetting.MachineID.ToString());//流水号                            
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Interface);
                            }
                        }
                        else
                        {
                            // Both flags must be true. If either is off, the else branch below
                            // builds the plain barcode.
                            if (systemSetting.CreateBarcode && systemSetting.PrintBarcode)
                            {
                                try
                                {
                                    // A null printer or an empty part list leaves
                                    // InserWorkOrderCompletion.Barcode as it was before this
                                    // block. That value is then copied to BarcodeNotify after the
                                    // barcode branches.
                                    if (printBarcode != null)
                                    {
                                        if (printBarcode.printCodeTypes != null && printBarcode.printCodeTypes.Count > 0)
                                        {
                                            // Parts are filled in ascending Order, skipping
                                            // TimeCode parts and invalid parts. TimeCode and
                                            // SerialNumber get their text from the database
                                            // further down. Each case writes the part's Text, and
                                            // the two joins below read it back.
                                            foreach (Common.PrintBarcode.PrintCodeType type in printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag).OrderBy(order => order.Order))
                                            {
                                                switch (type.Type)
                                                {
                                                    case "FactoryCode":
                                                        // The Where filter above already keeps only parts
                                                        // with ValidFlag set, so this inner check and the
                                                        // ones in the other cases always pass.
                                                        if (type.ValidFlag)
                                                        {
                                                            // The factory part takes BU_Code as it is, with no
                                                            // padding and no cutting to the part length.
                                                            type.Text = systemSetting.BU_Code;
                                                        }
                                                        break;
                                                    case "MachineCode":
                                                        if (type.ValidFlag)
                                                        {
                                                            // The machine ID is cut or zero-padded to the part
                                                            // length. With length 2, ID 5 becomes "05" and ID
                                                            // 123 becomes "12".
                                                            type.Text = systemSetting.MachineID.ToString().Length > type.Length ? systemSetting.MachineID.ToString().Substring(0, type.Length) : systemSetting.MachineID.ToString().PadLeft(type.Length, '0');
                                                        }
                                                        break;
                                                    case "FormulaCode":
                                                        if (type.ValidFlag)
                                                        {
                                                            // A null formula number becomes all zeros. A longer
                                                            // number is cut from the left side so that it fits
                                                            // the part length.
                                                            type.Text = queueWorkBatch.FormulaNo == null ? "0".PadLeft(type.Length, '0') : (queueWorkBatch.FormulaNo.ToString().Length <= type.Length ? queueWorkBatch.FormulaNo.ToString().PadLeft(type.Length, '0') : queueWorkBatch.FormulaNo.ToString().Substring(0, type.Length));
                                                        }
                                                        break;
                                                    // ProductCode follows the same rule as FormulaCode.
                                                    // A null value becomes zeros, a short value is
                                                    // left-padded with zeros, and a long value keeps its
                                                    // first Length characters. With length 4, product
                                                    // "12" becomes "0012".
                                                    case "ProductCode":
                                                        if (type.ValidFlag)
                                                        {
                                                            type.Text = queueWorkBatch.ProductNo == null ? "0".PadLeft(type.Length, '0') : (queueWorkBatch.ProductNo.ToString().Length <= type.Length ? queueWorkBatch.ProductNo.ToString().PadLeft(type.Length, '0') : queueWorkBatch.ProductNo.ToString().Substring(0, type.Length));
                                                        }
                                                        break;
                                                    case "OperatorCode":
                                                        if (type.ValidFlag)
                                                        {
                                                            // The operator ID is cut to the part length but is
                                                            // never padded. A null ID gives an empty part.
                                                            type.Text = systemSetting.OperatorID == null ? "" : (systemSetting.OperatorID.Length <= type.Length ? systemSetting.OperatorID : systemSetting.OperatorID.Substring(0, type.Length));
                                                        }
                                                        break;
                                                    case "WeightCode":
                                                        if (type.ValidFlag)
                                                        {
                                                            // The weight code is the sum of the recorded weights
                                                            // times 10000, rounded up. For example, 1.23456
                                                            // becomes 12345.6, which becomes 12346. Only rows
                                                            // with SetValue > 0 are in the list. Abnormal and
                                                            // NoMeasurement rows contribute their SetValue
                                                            // instead of a measured weight.
                                                            int WeightValue = Convert.ToInt32(Math.Ceiling(InserWorkOrderCompletion.listWeighingRecordModels.Sum(av => (double)av.WeighingValue) * 10000));
                                                            // The same pad-or-cut rule applies here. With length
                                                            // 6, 12346 becomes "012346" and 1234567 becomes
                                                            // "123456". If the scaled sum is too large for an
                                                            // int, Convert.ToInt32 on the previous line throws,
                                                            // and the catch below builds the plain barcode.
                                                            type.Text = WeightValue.ToString().Length <= type.Length ? WeightValue.ToString().PadLeft(type.Length, '0') : WeightValue.ToString().Substring(0, type.Length);
                                                        }
                                                        break;
                                                }
                                            }

                                            //条码打印与条码数据库存储的格式(没有时间戳，流水号) 称重记录的条码需要去掉“时间戳”和“流水号”
                                            string barcodeValue = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.Type != "TimeCode" && ww.ValidFlag && ww.BarcodeFlag).OrderBy(order => order.Order).Select(bt => bt.Text));
                                            // This format is used when no TimeCode part is
                                            // configured.
                                            string timeCode_format = "12";
                                            // The first TimeCode part, if there is one, supplies
                                            // the time format. barcodeValue above keeps only valid
                                            // parts with BarcodeFlag and no TimeCode, and both are
                                            // passed to GetPrintBarcode.
                                            Common.PrintBarcode.PrintCodeType timeCode = printBarcode.printCodeTypes.Where(ww => ww.Type == "TimeCode").FirstOrDefault();
                                            if (timeCode != null)
                                            {
                                                timeCode_format = timeCode.Format;
                                            }
                                            // GetPrintBarcode returns a DataSet. The first row of
                                            // its first table is read for headTime and
                                            // serialnumber. If the DataSet has no table, the
                                            // access throws into the catch below, which builds the
                                            // plain barcode.
                                            DataSet ds = b_WeighingRecord.GetPrintBarcode(timeCode_format, barcodeValue);
                                            Common.PrintBarcode.PrintCodeType printCode_SerialNumber = printBarcode.printCodeTypes.Where(ww => ww.Type == "SerialNumber").FirstOrDefault();
                                            // If the lookup returns no row, the TimeCode and
                                            // SerialNumber parts keep whatever Text they already
                                            // held.
                                            if (ds.Tables[0].Rows.Count > 0)
                                            {
                                                if (timeCode != null)
                                                {
                                                    // headTime is used as text exactly as returned, with
                                                    // no padding to the part length.
                                                    timeCode.Text = ds.Tables[0].Rows[0]["headTime"].ToString();
                                                }
                                                if (printCode_SerialNumber != null)
                                                {
                                                    // The serial number is left-padded with zeros to the
                                                    // part length.
                                                    printCode_SerialNumber.Text = ds.Tables[0].Rows[0]["serialnumber"].ToString().PadLeft(printCode_SerialNumber.Length, '0');
                                                }
                                            }

                                            // The printed barcode joins every valid part in Order,
                                            // including the timestamp and serial number just
                                            // filled in.
                                            InserWorkOrderCompletion.Barcode = string.Join("", printBarcode.printCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order).Select(barcode => barcode.Text));
                                         
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
                                    // Any failure while building the printed barcode falls back to
                                    // the plain WorkOrderNo + MachineID + 4-digit batch form.
                                    InserWorkOrderCompletion.Barcode = queueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + queueWorkBatch.CurrentBatch.ToString("0000");
                                }
                            }
                            else
                            {
                                InserWorkOrderCompletion.Barcode = queueWorkBatch.WorkOrderNo + systemSetting.MachineID.ToString() + queueWorkBatch.CurrentBatch.ToString("0000");
                            }
                        }
                        // BarcodeNotify receives every saved batch's barcode, whichever path
                        // produced it. A batch with any record whose IsError is 1 or 2 is also
                        // added to the error barcode list.
                        BarcodeNotify.Barcode = InserWorkOrderCompletion.Barcode;
                        //检查是否是误差报警
                        if (InserWorkOrderCompletion.listWeighingRecordModels.Where(alarm => alarm.IsError > 0).Count() > 0)
                        {
                            BarcodeNotify.AddErrorBarcode(InserWorkOrderCompletion.Barcode);
                        }
                        //将称重结果添加到数据库
                        arrLog = new ArrayList();
                        arrLog.Add("保存称量纪录");
                        Log.GetIns().WriteReadmeLog(arrLog,
                            Log.LogType.DataUpload,
                            TypeHelper.GetIns().GetDescription<CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum>(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.DataUpload));
                        // The batch has already left the queue, so this call is the only place
                        // where its data is passed on for saving.
                        AddWeighingRecord(InserWorkOrderCompletion, queueWorkBatch);
                    }
                    //更新演示界面
                    WorkBatch queueTempWorkBatch = new WorkBatch();
                    // An empty batch that is not weighing is enqueued at the tail in place of the
                    // dequeued one. This keeps the queue length, and each scale's Count − N index
                    // moves one batch toward the head.
                    queueTempWorkBatch.isWeighing = false;
                    this.QueueWorkBatchs.Enqueue(queueTempWorkBatch);
                    // The base class then decides, using this fresh tail batch, whether the next
                    // batch may start measuring.
                    ON_VO_JudgeNextMeasuringFlag(queueTempWorkBatch);
                }
            }
            catch (Exception ex)
            {
                // When this catch runs, completion flags already set above in listDataUpLoads stay
                // set, and the steps after the failing call are skipped.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 根据计量完成实际重量
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ConduitSerialNo"></param>
        /// <param name="bucketWeighing"></param>
        private void UpdateQueueBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            // Writes one uploaded weight into the matching formula detail of the batch that owns
            // ScaleNo. An index out of range, a missing list or an unknown serial leaves
            // everything unchanged and logs nothing.
            try
            {
                // Scale N's batch is found by counting back from the tail of the queue: the index
                // is Count - N. With 6 batches in the queue, scale 1 reads index 5 (the newest
                // batch) and scale 6 reads index 0 (the oldest batch, at the head).
                int QueueWorkBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                // The bound check covers a ScaleNo larger than Count, which gives a negative
                // index, and a ScaleNo of 0 or less, which gives an index at or past Count.
                if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                {
                    // ElementAt walks the queue from the head, so each lookup scans up to Count
                    // entries.
                    WorkBatch queueWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                    if (queueWorkBatch != null && queueWorkBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            // The reading arrives as a double and is stored as decimal, matching
                            // the type of ActualValue.
                            formulaDetailModel.ActualValue = (decimal)bucketWeighing; //获取实际计量重量
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #region 判断是否进行下一个批次的计量
        protected override void ON_VO_JudgeNextMeasuringFlag(WorkBatch queueWorkBatch)
        {
            base.ON_VO_JudgeNextMeasuringFlag(queueWorkBatch);
        }
        #endregion
        #region 更新工单批次进度列表
        protected override void ON_VO_RefreshWorkOrderBatchSchedule()
        {
            base.ON_VO_RefreshWorkOrderBatchSchedule();
        }
        #endregion
        #region 计量桶报警
        /// <summary>
        /// Marks the formula details of the batch being weighed when a bucket or scale raises a
        /// measuring alarm, so that ON_VO_BucketWeighingValue later records error codes. The
        /// alarmed bucket gets its alarm type, later buckets in the same batch become
        /// NoMeasurement, and BatchAlarm is set, which ONRefreshMeasuringScaleRealValue copies to
        /// the display.
        /// </summary>
        protected override void OnMeasuringAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo)
        {
            int QueueWorkBatchIndex = -1;
            try
            {
                WorkBatch queueWorkBatch;
                FormulaDetailModel formulaDetailModel;
                FormulaDetailModel nextformulaDetailModel;

                switch (AlarmType)
                {
                    case AlarmEnum.MeasuringSurplus://计量完成有剩余报警
                        // For a surplus alarm, the bucket number also serves as the queue distance
                        // from the tail. With ScaleNum 2 and EachScaleBucketNum 2, bucket 3 reads
                        // index Count − 3, and bucket 5 is shifted to 7 and reads Count − 7.
                        int BucketScaleNo = BucketNo;
                        // Buckets beyond line 1 sit two queue slots further back, so their
                        // position gets +2 before it is used as an index.
                        if (BucketScaleNo > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            BucketScaleNo = BucketScaleNo + 2;
                        }
                        //获取当前称量批次
                        QueueWorkBatchIndex = QueueWorkBatchs.Count - BucketScaleNo;
                        if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                        {
                            queueWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                // The alarmed detail is matched by the unshifted BucketNo, because
                                // ConduitSerialNo is numbered globally.
                                formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                                if (formulaDetailModel != null)
                                {
                                    // Buckets with a higher serial in the same batch are then
                                    // overwritten with NoMeasurement, including any alarm type
                                    // they already carried.
                                    formulaDetailModel.AlarmType = AlarmEnum.MeasuringSurplus;
                                }
                                //将下一桶设置为计量有变桶报警
                                queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >BucketNo).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                            }
                            // BatchAlarm is set whenever the index is valid, even if the batch has
                            // no formula list.
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking://磅秤上料后称量时检测(没有下称情况)
                        if (ScaleNo == 1)
                        {
                            // A weight-check alarm from scale 1 is ignored here.
                            return;
                        }
                        else
                        {
                            int smallBucket;
                            int maxBucket;
                            // The +2 shift applies once ScaleNo exceeds ScaleNum ×
                            // EachScaleBucketNum. With 2 × 2, that means ScaleNo 5 and above.
                            if (ScaleNo > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                            {
                                ScaleNo = ScaleNo + 2;
                            }
                            // A weight-check alarm on scale N covers buckets 2N-3 and 2N-2. Scale
                            // 3 covers buckets 3 and 4. The higher bucket is tried first, and the
                            // lower one only if the higher has no set value.
                            smallBucket = (ScaleNo - 1) * 2 - 1;
                            maxBucket = (ScaleNo - 1) * 2;
                            //获取当前称量批次
                            QueueWorkBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                            if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                            {
                                queueWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                                if (queueWorkBatch.listBucketFormulas != null)
                                {
                                    formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == maxBucket).FirstOrDefault();
                                    // A detail counts only if it exists and has a positive set
                                    // value. A bucket with a zero set value is passed over, and
                                    // the alarm moves to the lower bucket.
                                    if (formulaDetailModel != null && formulaDetailModel.SetValue > 0)
                                    {
                                        formulaDetailModel.AlarmType = AlarmEnum.ScaleWeightChecking;
                                        //设置报警磅秤计量有变桶
                                        queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > maxBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                    }
                                    else
                                    {
                                        // If neither bucket has a set value, no detail is marked,
                                        // but BatchAlarm is still set below.
                                        nextformulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == smallBucket).FirstOrDefault();
                                        if (nextformulaDetailModel != null && nextformulaDetailModel.SetValue > 0)
                                        {
                                            nextformulaDetailModel.AlarmType = AlarmEnum.ScaleWeightChecking;
                                            //设置报警磅秤计量有变桶
                                            queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo > smallBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                        }
                                    }
                                }
                                queueWorkBatch.BatchAlarm = true;
                            }
                        }
                        break;
                    case AlarmEnum.Abnormal://变桶报警
                        // Unlike the weight-check case, a bucket-change alarm from scale 1 is
                        // handled here.
                        int scaleNo = 0;
                        if (ScaleNo > systemSetting.ScaleNum * systemSetting.EachScaleBucketNum)
                        {
                            scaleNo = ScaleNo + 2;
                        }
                        else
                        {
                            scaleNo = ScaleNo;
                        }
                        // A bucket-change alarm on scale N covers buckets 2N-1 and 2N. Scale 3
                        // covers buckets 5 and 6.
                        int AbnormalsmallBucket = scaleNo * 2 - 1;
                        int AbnormalmaxBucket = scaleNo * 2;


                        //获取当前称量批次
                        QueueWorkBatchIndex = QueueWorkBatchs.Count - scaleNo;
                        if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                        {
                            queueWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                            if (queueWorkBatch.listBucketFormulas != null)
                            {
                                // Both buckets of the scale are looked up before anything changes.
                                // The higher bucket is marked Abnormal first, then every bucket
                                // from it upward, itself included, is overwritten with
                                // NoMeasurement. Both values map to code 2 when the record is
                                // built.
                                formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalmaxBucket).FirstOrDefault();
                                nextformulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == AbnormalsmallBucket).FirstOrDefault();
                                if (formulaDetailModel != null)
                                {
                                    formulaDetailModel.AlarmType = AlarmEnum.Abnormal;
                                    //设置报警磅秤计量有变桶
                                    queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo >= AbnormalmaxBucket).ToList().ForEach(err => err.AlarmType = AlarmEnum.NoMeasurement);
                                }
                                // The lower bucket keeps Abnormal because it lies below the
                                // overwrite range. For scale 3, bucket 5 stays Abnormal, and
                                // buckets 6 and above end up as NoMeasurement.
                                if (nextformulaDetailModel != null)
                                {
                                    nextformulaDetailModel.AlarmType = AlarmEnum.Abnormal;
                                }
                            }
                            queueWorkBatch.BatchAlarm = true;
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion
        #region 设备报警
        /// <summary>
        /// Lights the scale alarm indicator for device alarms. When an alarm is on, it also tags
        /// the weighing batch with the alarm type. The work order and batch number of that batch
        /// are then passed to the base class as obj.
        /// </summary>
        protected override void OnAlarm(AlarmEnum AlarmType, int BucketNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj)
        {
            try
            {
                WorkBatch queueWorkBatch = null;
                switch (AlarmType)
                {
                    case AlarmEnum.None://无报警
                        break;
                    case AlarmEnum.TimeOut:
                    case AlarmEnum.MeasuringSurplus://计量完成有剩余报警
                        // Timeout and surplus alarms are located by bucket number, and the others
                        // by scale number. A bucket number of 0 or less skips the indicator, but
                        // the base class is still called.
                        int BucketScaleNo = BucketNo;
                        if (BucketScaleNo > 0)
                        {
                            queueWorkBatch = ShowScaleAlarm(AlarmType, BucketScaleNo, AlarmFlag);
                        }
                        break;
                    case AlarmEnum.ScaleWeightChecking://磅秤上料后称量时检测(没有下称情况)
                    case AlarmEnum.MotorOverload://振荡器过载报警
                    case AlarmEnum.Abnormal://变桶报警
                    case AlarmEnum.StableTimeOut://稳定超时报警
                        // ScaleNo is used here exactly as received, both for the indicator name
                        // and for the queue distance.
                        queueWorkBatch = ShowScaleAlarm(AlarmType, ScaleNo, AlarmFlag);
                        break;
                    // The reserved alarm and None reach the base class with a null batch, because
                    // queueWorkBatch keeps its initial null value.
                    case AlarmEnum.OtherAlarm://预留报警

                        break;
                }
                // The base class receives the original BucketNo and ScaleNo, plus either null or
                // the batch from ShowScaleAlarm that holds only the work order and batch number.
                base.OnAlarm(AlarmType, BucketNo, ScaleNo, AlarmFlag, AlarmNo, queueWorkBatch);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        private WorkBatch ShowScaleAlarm(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag)
        {
            // This returns a new batch that carries only the work order and batch number of the
            // alarmed batch. They are filled in only when the alarm is on and that batch is
            // weighing; otherwise the returned batch is empty.
            WorkBatch queueWorkBatch = new WorkBatch();
            try
            {
                //秤报警灯显示
                Type MyType = MeasuringRealValue.GetType();
                // The scale indicator is looked up by property name. Scale 3 maps to
                // "MeasuringScaleRealValue_NO_03". If no property has that name, the indicator is
                // skipped.
                PropertyInfo scalePropertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_" + ScaleNo.ToString("00"));
                // The indicator follows AlarmFlag in both directions, on and off, whether or not a
                // batch is found below.
                if (scalePropertyInfo != null)
                {
                    object scaleobj = scalePropertyInfo.GetValue(MeasuringRealValue, null);
                    MeasuringScaleRealValueNotify scaleRealValueNotify = (MeasuringScaleRealValueNotify)scaleobj;

                    scaleRealValueNotify.ScaleAlarm = AlarmFlag;
                }

                if (AlarmFlag)//报警为真显示报警指示灯
                {
                    // The same Count − ScaleNo rule picks the batch. This block runs only while
                    // the alarm is on, so clearing an alarm never removes entries from a batch's
                    // alarm list.
                    int QueueWorkBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                    if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                    {
                        WorkBatch queueWorkbatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                        // A batch that is not weighing, such as an empty placeholder, gets no
                        // alarm type, and the returned batch stays empty.
                        if (queueWorkbatch.isWeighing)
                        {
                            queueWorkBatch.WorkOrderNo = queueWorkbatch.WorkOrderNo;
                            queueWorkBatch.CurrentBatch = queueWorkbatch.CurrentBatch;

                            // Alarm types are added to a list that is created lazily. A repeated
                            // alarm adds a duplicate entry.
                            if (queueWorkbatch.AlarmType != null)
                            {
                                queueWorkbatch.AlarmType.Add(AlarmType);
                            }
                            else
                            {
                                queueWorkbatch.AlarmType = new List<AlarmEnum>();
                                queueWorkbatch.AlarmType.Add(AlarmType);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
            return queueWorkBatch;
        }
        #endregion
        #region 计量标记更改
        /// <summary>
        /// Handles a rise or fall of one bucket's measuring flag. Line-1 buckets go to the base
        /// class. Line-2 buckets show their work order on a rise; on a fall, the work order is
        /// cleared and the controller is asked for that bucket's weight.
        /// </summary>
        protected override void ON_VO_MeasuringFlagChange(bool MeasuringFlag, int BucketNo, object obj)
        {
            try
            {
                // Buckets 1 to ScaleNum × EachScaleBucketNum belong to line 1 and are handled by
                // the base class. Higher numbers belong to line 2.
                if (this.systemSetting.ScaleNum * this.systemSetting.EachScaleBucketNum >= BucketNo)
                {
                    //磅秤1计量标记更改
                    base.ON_VO_MeasuringFlagChange(MeasuringFlag, BucketNo, obj);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(String.Format("桶号{0},计量标记{1},2号机台", BucketNo, MeasuringFlag.ToString()));
                    Log.GetIns().WriteReadmeLog(arrLog,
                          Log.LogType.DataUpload,
                         TypeHelper.GetIns().GetDescription<CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum>(CustomScale.Business.Common.SystemManage.SystemEnum.LogTypeEnum.FlagOfMeasurement));
                    if (MeasuringFlag)
                    {
                        // BucketNo is passed as the global number. ON_VO_MeasuringFlagStateON
                        // shifts it by two queue slots when it exceeds ScaleNum.
                        ON_VO_MeasuringFlagStateON(2, BucketNo);

                    }
                    else
                    {
                        // When the measuring flag drops, the bucket's work-order label is cleared
                        // before its weight is read back.
                        UpdateMeasuringBucketWorkOrderNo("", BucketNo);
                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                // The controller expects a line-local bucket number. With ScaleNum
                                // 2 and EachScaleBucketNum 2, global bucket 6 becomes local bucket
                                // 2.
                                velrinixScale.MeasuringBucketWeighingRead(BucketNo - this.systemSetting.ScaleNum * this.systemSetting.EachScaleBucketNum);
                            }
                        }
                        else if (systemSetting.CommType == 1)
                        {
                            if (opcScale != null)
                            {
                                opcScale.MeasuringBucketWeighingRead(BucketNo - this.systemSetting.ScaleNum * this.systemSetting.EachScaleBucketNum);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }

        }
        /// <summary>
        /// Stores the weights read after measuring flags dropped, using the same line-to-global
        /// mapping as ON_VO_BucketWeighingValue. It writes through
        /// UpdateQueueMeasuringBucketWeighing, which also refreshes the scale display and writes a
        /// real-time record. Unlike the batch upload, it marks no line as complete and dequeues
        /// nothing.
        /// </summary>
        protected override void ON_VO_MeasuringFlagStateOFF(int LineNO, Dictionary<int, double> dicValues)
        {
            try
            {
                foreach (int ConduitSerialNo in dicValues.Keys)
                {
                    if (LineNO == 1)
                    {
                        // As in the batch upload, line-1 keys above ScaleNum are skipped.
                        if (ConduitSerialNo <= this.systemSetting.ScaleNum)
                        {
                            UpdateQueueMeasuringBucketWeighing((int)Math.Ceiling((double)ConduitSerialNo / 2), ConduitSerialNo, dicValues[ConduitSerialNo]);

                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (LineNO == 2)
                    {
                        // The same mapping as the batch upload applies. Line-2 serial s goes to
                        // queue scale ceil(s/2)+2 and global serial s + ScaleNum.
                        UpdateQueueMeasuringBucketWeighing((int)Math.Ceiling((double)ConduitSerialNo / 2) + 2, ConduitSerialNo + this.systemSetting.ScaleNum, dicValues[ConduitSerialNo]);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 根据计量完成实际重量
        /// </summary>
        /// <param name="ScaleNo"></param>
        /// <param name="ConduitSerialNo"></param>
        /// <param name="bucketWeighing"></param>
        private void UpdateQueueMeasuringBucketWeighing(int ScaleNo, int ConduitSerialNo, double bucketWeighing)
        {
            int QueueWorkBatchIndex = -1;
            try
            {
                // The lookup matches UpdateQueueBucketWeighing: scale N owns the batch at index
                // Count − N. Nothing happens when the index, the list or the serial is missing.
                QueueWorkBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                    if (queueWorkBatch != null && queueWorkBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel formulaDetailModel = queueWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == ConduitSerialNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            formulaDetailModel.ActualValue = (decimal)bucketWeighing; //获取实际计量重量
                            // The display is refreshed right after the weight is stored, so the
                            // shown total includes this bucket.
                            RefreshMeasuringScaleRealValue(ScaleNo);
                            //生成一条实时称重记录
                            WeighingRecordModel model = new WeighingRecordModel();
                            // The real-time record names the batch's work order and batch number,
                            // the conduit label and the material, and uses the raw reading as its
                            // weight. SetValue and the error fields are not filled here.
                            model.WorkOrderNo = queueWorkBatch.WorkOrderNo;
                            model.Batch = queueWorkBatch.CurrentBatch;
                            model.ChannelNo = formulaDetailModel.ConduitNo;//通道料仓好
                            model.MaterialNo = formulaDetailModel.MaterialNo;
                            model.WeighingValue = (decimal)bucketWeighing;

                            // AddRealTimeWeighingRecord receives one record per bucket reading.
                            // This is separate from the full batch record saved later in
                            // ON_VO_BucketWeighingValue.
                            this.AddRealTimeWeighingRecord(model);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// When a bucket starts measuring, this shows the batch's work order on that bucket and
        /// copies the bucket's set weight onto the batch that owns it, so the scale display can
        /// show it.
        /// </summary>
        protected override void ON_VO_MeasuringFlagStateON(int LineNO, int BucketNo)
        {
            int _queueWorkBatchCount;
            int QueueWorkBatchIndex = -1;
            try
            {
                // The bucket number also serves as the distance from the tail. With ScaleNum 2,
                // bucket 2 reads index Count − 2, and bucket 3 is shifted to 5 and reads Count −
                // 5.
                _queueWorkBatchCount = BucketNo;
                if (_queueWorkBatchCount > systemSetting.ScaleNum)
                {
                    // Buckets above ScaleNum are offset by 2 queue slots, just as in the other
                    // line-2 lookups.
                    _queueWorkBatchCount = _queueWorkBatchCount + 2; //相同批次的磅秤数量+2
                }
                QueueWorkBatchIndex = QueueWorkBatchs.Count - _queueWorkBatchCount;
                if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueTempWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                    // The work order is shown on the bucket even when the batch has no formula
                    // details.
                    UpdateMeasuringBucketWorkOrderNo(queueTempWorkBatch.WorkOrderNo, BucketNo);//刷新正在称重的桶
                    if (queueTempWorkBatch.listBucketFormulas != null)
                    {
                        FormulaDetailModel formulaDetailModel = queueTempWorkBatch.listBucketFormulas.Where(c => c.ConduitSerialNo == BucketNo).FirstOrDefault();
                        if (formulaDetailModel != null)
                        {
                            // The batch's SetValue holds the set weight of the bucket that has
                            // just started measuring.
                            queueTempWorkBatch.SetValue = formulaDetailModel.SetValue;//获取下一桶
                            // The refresh receives the shifted number, which is the same distance
                            // from the tail used to find this batch.
                            RefreshMeasuringScaleRealValue(_queueWorkBatchCount);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        //刷新秤重数据界面
        protected override void ONRefreshMeasuringScaleRealValue(int ScaleNo, MeasuringScaleRealValueNotify measuringScaleRealValue)
        {
            // Copies the batch's set value, alarm state and running total onto the display object
            // of scale ScaleNo. The batch is picked with the Count − ScaleNo rule, and an index
            // out of range leaves the display unchanged.
            int QueueWorkBatchIndex;
            try
            {
                QueueWorkBatchIndex = QueueWorkBatchs.Count - ScaleNo;
                if (QueueWorkBatchIndex >= 0 && QueueWorkBatchIndex < QueueWorkBatchs.Count)
                {
                    WorkBatch queueTempWorkBatch = this.QueueWorkBatchs.ElementAt(QueueWorkBatchIndex);
                    // Values are multiplied by 1000 for display.
                    measuringScaleRealValue.SetValue = queueTempWorkBatch.SetValue * 1000;
                    measuringScaleRealValue.BatchAlarm = queueTempWorkBatch.BatchAlarm;
                    // The total covers buckets with serial up to 2 × ScaleNo. Scale 2 sums buckets
                    // 1 to 4, each × 1000. If listBucketFormulas is null, this throws and the
                    // exception is logged.
                    measuringScaleRealValue.ActualTotalValue = queueTempWorkBatch.listBucketFormulas.Where(cs => cs.ConduitSerialNo <= ScaleNo * 2).Sum(s => s.ActualValue * 1000);

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion
        #region 刷新各桶实时数据值
        /// <summary>
        /// Pushes live scale readings into display slots found by property name. A key whose slot
        /// has no matching property is skipped without logging.
        /// </summary>
        protected override void ON_VO_ScaleValueRealTime(int LineNO, Dictionary<int, double> dicValue)
        {
            try
            {
                Type MyType = MeasuringRealValue.GetType();
                foreach (int ConduitSerialNo in dicValue.Keys)
                {
                    // Line-2 scale value k is shown in slot ScaleNum + 2 + k. With ScaleNum 2,
                    // value 1 goes to "_NO_05".
                    int index = LineNO == 1 ? ConduitSerialNo : this.systemSetting.ScaleNum + 2 + ConduitSerialNo;
                    // Line-1 keys are used as slot numbers without change. GetProperties is called
                    // again for every key.
                    PropertyInfo propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "MeasuringScaleRealValue_NO_" + index.ToString("00"));

                    if (propertyInfo != null)
                    {
                        object obj = propertyInfo.GetValue(MeasuringRealValue, null);
                        MeasuringScaleRealValueNotify m = (MeasuringScaleRealValueNotify)obj;
                        m.ScaleRealValue = (decimal)dicValue[ConduitSerialNo];
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        private void HandshakeRealTime(Dictionary<int, bool> dicValue)
        {
            try
            {
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        case 1://配方下载开始信号
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    if (velrinixScale.H_DownLoadFormula != null)
                                    {
                                        // Handle 1 is the start signal of the formula download,
                                        // and handle 2 is the handshake request. They are mirrored
                                        // only on the VELRINIX connection.
                                        velrinixScale.H_DownLoadFormula.Start = dicValue[ClientHandle];
                                    }
                                }
                            }
                            break;
                        case 2://配方下载交握信号
                            if (systemSetting.CommType == 0)
                            {
                                if (velrinixScale != null)
                                {
                                    if (velrinixScale.H_DownLoadFormula != null)
                                    {
                                        velrinixScale.H_DownLoadFormula.Request = dicValue[ClientHandle];
                                    }
                                }
                            }
                            break;
                    }
                }
                // Per-bucket lock bits in the same dictionary are handled after the
                // formula-download signals.
                ON_VO_HandshakeRealTime(2, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 刷新握手标记状态
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected override void ON_VO_HandshakeRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            // Sets each bucket's lock indicator from handles 1001 to 1024. Other handles in the
            // same dictionary, such as 1 and 2, match no case and are left alone.
            try
            {
                Type MyType = bucketRealValueNotify.GetType();
                PropertyInfo propertyInfo = null;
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
                                // Client handles 1001 to 1024 are the bucket lock bits for buckets
                                // 1 to 24. On line 1, handles beyond ScaleNum are ignored.
                                if ((ClientHandle - 1000) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + (ClientHandle - 1000).ToString("00"));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                // Line 2 shifts the bucket slot by ScaleNum. With ScaleNum 2,
                                // handle 1001 maps to "_NO_03".
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + (ClientHandle - 1000 + systemSetting.ScaleNum).ToString("00"));
                            }
                            // With ScaleNum 2, line-1 handle 1003 is skipped because bucket 3 is
                            // above ScaleNum. propertyInfo then stays null, and nothing is set.
                            if (propertyInfo != null)
                            {
                                object obj = propertyInfo.GetValue(bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeValueNotify = (BucketRealTimeValueNotify)obj;
                                bucketRealTimeValueNotify.BucketNoLock = dicValue[ClientHandle];
                            }
                            // The reset stops a lookup from one handle being reused for the next
                            // handle.
                            propertyInfo = null;
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 刷新计量标记信号
        /// </summary>
        /// <param name="LineNO"></param>
        /// <param name="dicValue"></param>
        protected override void ON_VO_MeasurementRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            try
            {
                Type MyType = bucketRealValueNotify.GetType();
                PropertyInfo propertyInfo = null;
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        // Handles 1 to 24 are measuring flags and handles 101 to 124 are bucket
                        // type bits. Both map to bucket slot (handle mod range) + ScaleNum on line
                        // 2.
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
                                // With ScaleNum 2, line-1 handle 3 is ignored, while line-2 handle
                                // 1 sets slot 03.
                                if ((ClientHandle) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + (ClientHandle).ToString("00"));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + (ClientHandle + systemSetting.ScaleNum).ToString("00"));
                            }
                            if (propertyInfo != null)
                            {
                                object obj = propertyInfo.GetValue(bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeValueNotify = (BucketRealTimeValueNotify)obj;
                                bucketRealTimeValueNotify.MeasuringFlag = dicValue[ClientHandle];
                            }
                            // Resetting here means the next handle starts with no property. This
                            // matters when a line-1 handle fails the ScaleNum check and would
                            // otherwise reuse the previous lookup.
                            propertyInfo = null;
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
                                // Bucket-type handles follow the same rule as measuring flags.
                                // With ScaleNum 2, line-2 handle 101 goes to slot 03.
                                if (ClientHandle - 100 <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + (ClientHandle - 100).ToString("00"));
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketRealTimeValueNotify_NO_" + (ClientHandle - 100 + systemSetting.ScaleNum).ToString("00"));
                            }
                            if (propertyInfo != null)
                            {
                                object obj = propertyInfo.GetValue(bucketRealValueNotify, null);
                                BucketRealTimeValueNotify bucketRealTimeValueNotify = (BucketRealTimeValueNotify)obj;
                                bucketRealTimeValueNotify.BucketType = dicValue[ClientHandle];
                            }
                            propertyInfo = null;
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        private void AlarmRealTime(Dictionary<int, bool> dicValue)
        {
            // Machine-level alarm bits always go to MachineAlarm_NO_02, because this method is
            // reached only from the line-2 real-time handlers.
            try
            {
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        // Handles 1001 and up are machine-level alarms for this line. They go to
                        // named fields rather than to per-bucket slots.
                        case 1001: Alarm.MachineAlarm_NO_02.EmergencyStop = dicValue[ClientHandle]; break;
                        case 1002: Alarm.MachineAlarm_NO_02.AbnormalLifting = dicValue[ClientHandle]; break;
                        case 1003: Alarm.MachineAlarm_NO_02.TotalWeightOverproof = dicValue[ClientHandle]; break;
                        case 1004: Alarm.MachineAlarm_NO_02.PLC_Communication_PLC = dicValue[ClientHandle]; break;
                        case 1005: Alarm.MachineAlarm_NO_02.MotorOverload = dicValue[ClientHandle]; break;
                        case 1006: Alarm.MachineAlarm_NO_02.BarrelInsufficient = dicValue[ClientHandle]; break;
                        case 1007: Alarm.MachineAlarm_NO_02.BarrelDischarge = dicValue[ClientHandle]; break;
                        case 1008: Alarm.MachineAlarm_NO_02.DeliveryLocation = dicValue[ClientHandle]; break;
                        case 1009: Alarm.MachineAlarm_NO_02.ManualIllegal = dicValue[ClientHandle]; break;
                        case 1010: Alarm.MachineAlarm_NO_02.FailureBarrel = dicValue[ClientHandle]; break;
                        case 1011: Alarm.MachineAlarm_NO_02.ConveyorOverload = dicValue[ClientHandle]; break;
                        case 1012: Alarm.MachineAlarm_NO_02.RollerConveyorOverload = dicValue[ClientHandle]; break;
                        case 1013: Alarm.MachineAlarm_NO_02.AbnormalRollerConveyorOverload = dicValue[ClientHandle]; break;
                        case 1014: Alarm.MachineAlarm_NO_02.TroubleshootingPushRodCylinder = dicValue[ClientHandle]; break;
                        case 1015: Alarm.MachineAlarm_NO_02.StackingTimeout = dicValue[ClientHandle]; break;
                    }
                }

                // The same dictionary is then passed on for the per-bucket and per-scale alarm
                // ranges.
                ON_VO_AlarmRealTime(2, dicValue);

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        protected override void ON_VO_AlarmRealTime(int LineNO, Dictionary<int, bool> dicValue)
        {
            // Routes per-bucket and per-scale alarm bits by handle range into named BucketAlarm or
            // ScaleAlarm properties of Alarm. The 1001-range handles, which AlarmRealTime handles,
            // match no case here and are ignored.
            try
            {
                Type MyType = Alarm.GetType();
                PropertyInfo propertyInfo = null;
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        // Alarm handle ranges map as follows: 1–24 are bucket metering timeouts,
                        // 101–124 are bucket overproof alarms, 201–212 are scale weight-check
                        // alarms, 301–312 are motor overload alarms, 401–412 are bucket-change
                        // alarms, and 501–512 are stable-timeout alarms. Line 2 shifts each slot
                        // by ScaleNum.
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
                                if ((ClientHandle) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketAlarm_NO_" + (ClientHandle).ToString("00"));
                                    if (propertyInfo != null)
                                    {
                                        object obj = propertyInfo.GetValue(Alarm, null);
                                        if (obj != null)
                                        {
                                            BucketAlarm bucketAlarm = (BucketAlarm)obj;
                                            bucketAlarm.MeteringTimeout = dicValue[ClientHandle];
                                            // This break leaves the switch as soon as the value is
                                            // set. A later lookup reassigns propertyInfo anyway.
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketAlarm_NO_" + (ClientHandle + systemSetting.ScaleNum).ToString("00"));
                                if (propertyInfo != null)
                                {
                                    object obj = propertyInfo.GetValue(Alarm, null);
                                    if (obj != null)
                                    {
                                        BucketAlarm bucketAlarm = (BucketAlarm)obj;
                                        bucketAlarm.MeteringTimeout = dicValue[ClientHandle];
                                        break;
                                    }
                                }
                            }
                            propertyInfo = null;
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
                                if ((ClientHandle - 100) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketAlarm_NO_" + (ClientHandle - 100).ToString("00"));
                                    if (propertyInfo != null)
                                    {
                                        object obj = propertyInfo.GetValue(Alarm, null);
                                        if (obj != null)
                                        {
                                            BucketAlarm bucketAlarm = (BucketAlarm)obj;
                                            bucketAlarm.MeteringOverproof = dicValue[ClientHandle];
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "BucketAlarm_NO_" + (ClientHandle - 100 + systemSetting.ScaleNum).ToString("00"));
                                if (propertyInfo != null)
                                {
                                    object obj = propertyInfo.GetValue(Alarm, null);
                                    if (obj != null)
                                    {
                                        BucketAlarm bucketAlarm = (BucketAlarm)obj;
                                        bucketAlarm.MeteringOverproof = dicValue[ClientHandle];
                                        break;
                                    }
                                }
                            }
                            propertyInfo = null;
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
                                if ((ClientHandle- 200) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle- 200).ToString("00"));
                                    if (propertyInfo != null)
                                    {
                                        object obj = propertyInfo.GetValue(Alarm, null);
                                        if (obj != null)
                                        {
                                            ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                            scaleRealTimeValueNotify.WeightCheckingOverproof = dicValue[ClientHandle];
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (LineNO == 2)
                            {
                                // With ScaleNum 2, line-2 weight-check handle 201 goes to
                                // ScaleAlarm_NO_03.
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 200 + systemSetting.ScaleNum).ToString("00"));
                                if (propertyInfo != null)
                                {
                                    object obj = propertyInfo.GetValue(Alarm, null);
                                    if (obj != null)
                                    {
                                        ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                        scaleRealTimeValueNotify.WeightCheckingOverproof = dicValue[ClientHandle];
                                        break;
                                    }
                                }
                            }
                            propertyInfo = null;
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
                                // Motor overload handles 301 to 312 follow the same scale-slot
                                // rule as the weight-check range.
                                if ((ClientHandle - 300) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 300).ToString("00"));
                                    if (propertyInfo != null)
                                    {
                                        object obj = propertyInfo.GetValue(Alarm, null);
                                        if (obj != null)
                                        {
                                            ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                            scaleRealTimeValueNotify.MotorOverload = dicValue[ClientHandle];
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 300 + systemSetting.ScaleNum).ToString("00"));
                                if (propertyInfo != null)
                                {
                                    object obj = propertyInfo.GetValue(Alarm, null);
                                    if (obj != null)
                                    {
                                        ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                        scaleRealTimeValueNotify.MotorOverload = dicValue[ClientHandle];
                                        break;
                                    }
                                }
                            }
                            propertyInfo = null;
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
                                // Bucket-change handles 401 to 412 set the Abnormal flag on the
                                // same scale slots.
                                if ((ClientHandle - 400) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 400).ToString("00"));
                                    if (propertyInfo != null)
                                    {
                                        object obj = propertyInfo.GetValue(Alarm, null);
                                        if (obj != null)
                                        {
                                            ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                            scaleRealTimeValueNotify.Abnormal = dicValue[ClientHandle];
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 400 + systemSetting.ScaleNum).ToString("00"));
                                if (propertyInfo != null)
                                {
                                    object obj = propertyInfo.GetValue(Alarm, null);
                                    if (obj != null)
                                    {
                                        ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                        scaleRealTimeValueNotify.Abnormal = dicValue[ClientHandle];
                                        break;
                                    }
                                }
                            }

                            propertyInfo = null;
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
                                // Stable-timeout handles 501 to 512 complete the scale alarm
                                // ranges with the same mapping.
                                if ((ClientHandle - 500) <= systemSetting.ScaleNum)
                                {
                                    propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 500).ToString("00"));
                                    if (propertyInfo != null)
                                    {
                                        object obj = propertyInfo.GetValue(Alarm, null);
                                        if (obj != null)
                                        {
                                            ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                            scaleRealTimeValueNotify.StableTimeOut = dicValue[ClientHandle];
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (LineNO == 2)
                            {
                                propertyInfo = MyType.GetProperties().FirstOrDefault(x => x.Name == "ScaleAlarm_NO_" + (ClientHandle - 500 + systemSetting.ScaleNum).ToString("00"));
                                if (propertyInfo != null)
                                {
                                    object obj = propertyInfo.GetValue(Alarm, null);
                                    if (obj != null)
                                    {
                                        ScaleAlarm scaleRealTimeValueNotify = (ScaleAlarm)obj;
                                        scaleRealTimeValueNotify.StableTimeOut = dicValue[ClientHandle];
                                        break;
                                    }
                                }
                            }

                            propertyInfo = null;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion
        #region  按钮命令
        protected override void ON_VO_ManualMeasurementStart(bool Value)
        {
            base.ON_VO_ManualMeasurementStart(Value);
        }
        #endregion

        /// <summary>
        /// 暂停称重
        /// </summary>
        /// <param name="Value"></param>
        protected override void ON_VO_StopWeighing(bool Value)
        {
            base.ON_VO_StopWeighing(Value);
        }

        /// <summary>
        /// 配方手动写入
        /// </summary>
        public override void ON_CM_FormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            base.ON_CM_FormulaWrite(FormulaDetailModel);
        }
         protected override void ON_VO_FormulaManualWriteComplete(bool Value)
        {
            base.ON_VO_FormulaManualWriteComplete(Value);
        }
        #endregion

        #region 配置界面
        /// <summary>
        /// Opens a new TwoFactoryConfig each time, built from the combined line-1 and line-2
        /// factory groups. The field keeps the latest dialog, so read-back results in
        /// Scale_GetBoolenParameterComplete can refresh it.
        /// </summary>
        public override void OnShowFactoryConfig(string Lanaguage)
        {
            try
            {
                factoryConfigBase = new TwoFactoryConfig(ON_VO_GetFactorySettingGroups(), Lanaguage, systemSetting);
                factoryConfigBase.SaveBoolenValue += new FactoryConfigBase.SaveBoolenValueEventArgs(factoryConfigBase_SaveBoolenValue);
                factoryConfigBase.SaveDoubleValue += new FactoryConfigBase.SaveDoubleValueEventArgs(factoryConfigBase_SaveDoubleValue);
                factoryConfigBase.TagSelected += new FactoryConfigBase.TagSelectedEventArgs(factoryConfigBase_TagSelected);
                // ShowDialog is modal. It returns only after the dialog closes, and the event
                // handlers stay attached to that dialog instance.
                factoryConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        public override void OnShowSystemConfig(string Lanaguage)
        {
            try
            {
                // The system dialog follows the same pattern. Its numeric values are refreshed
                // from Scale_GetDoubleParameterComplete.
                systemConfigBase = new TwoSystemConfig(ON_VO_GetSystemSettingGroups(), Lanaguage, systemSetting);//秤2
                systemConfigBase.SaveBoolenValue += new SystemConfigBase.SaveBoolenValueEventArgs(systemConfigBase_SaveBoolenValue);
                systemConfigBase.SaveDoubleValue += new SystemConfigBase.SaveDoubleValueEventArgs(systemConfigBase_SaveDoubleValue);
                systemConfigBase.TagSelected += new SystemConfigBase.TagSelectedEventArgs(systemConfigBase_TagSelected);
                systemConfigBase.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        protected override void factoryConfigBase_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        protected override void factoryConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                if (LineNo == 1)
                {
                    // Line 1 settings are handled by the base class. Line 2 settings go to
                    // whichever scale connection is active.
                    base.factoryConfigBase_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
                }
                else if (LineNo == 2)
                {
                    if (systemSetting.CommType == 0)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveBoolenParameter(SystemSettingTypeEnum.MachineType, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.BucketType:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveBoolenParameter(SystemSettingTypeEnum.BucketType, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.EmptyMachine:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveBoolenParameter(SystemSettingTypeEnum.EmptyMachine, dicValue);
                                }
                                break;
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:
                                if (opcScale != null)
                                {
                                    opcScale.SaveBoolenParameter(SystemSettingTypeEnum.MachineType, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.BucketType:
                                if (opcScale != null)
                                {
                                    opcScale.SaveBoolenParameter(SystemSettingTypeEnum.BucketType, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.EmptyMachine:
                                if (opcScale != null)
                                {
                                    opcScale.SaveBoolenParameter(SystemSettingTypeEnum.EmptyMachine, dicValue);
                                }
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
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
                else if (LineNo == 2)
                {
                    if (systemSetting.CommType == 0)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationOpen, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.VibrationClose:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationClose, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.MeasuringTimeout:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.OtherSystemParameter:
                                if (velrinixScale != null)
                                {
                                    velrinixScale.SaveDoubleParameter(SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                                }
                                break;
                        }
                    }
                    else if (systemSetting.CommType == 1)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:
                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationOpen, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.VibrationClose:
                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.VibrationClose, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.MeasuringTimeout:
                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.MeasuringTimeout, dicValue);
                                }
                                break;
                            case SystemSettingTypeEnum.OtherSystemParameter:
                                if (opcScale != null)
                                {
                                    opcScale.SaveDoubleParameter(SystemSettingTypeEnum.OtherSystemParameter, dicValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// Line-1 values go to the base class, and any other line number is ignored.
        /// </summary>
        protected override void systemConfigBase_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.systemConfigBase_SaveBoolenValue(LineNo, SystemSettingType, dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        protected override void factoryConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.factoryConfigBase_TagSelected(LineNo, SystemSettingType);
                }
                else if (LineNo == 2)
                {
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            // Selecting a tag on line 2 reads its parameters only on the VELRINIX
                            // connection.
                            velrinixScale.GetParameter(SystemSettingType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        protected override void systemConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                if (LineNo == 1)
                {
                    base.factoryConfigBase_TagSelected(LineNo, SystemSettingType);
                }
                else if (LineNo == 2)
                {
                    if (systemSetting.CommType == 0)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetParameter(SystemSettingType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 工厂模式设置定义
        /// </summary>
        /// <returns></returns>
        protected override List<SystemSettingGroup> ON_VO_GetFactorySettingGroups()
        {
            // The line-1 groups from the base class come first. The line-2 groups are appended
            // after them.
            List<SystemSettingGroup> listSystemSettingGroups = base.ON_VO_GetFactorySettingGroups();

            // Any failure while walking the device groups is logged. The list built so far, base
            // groups included, is still returned.
            try
            {
                SystemSettingGroup systemSettingGroup;
                SystemSettingItem Item;
                if (systemSetting.CommType == 0)
                {
                    // Group names are matched exactly, and groups with other names are skipped.
                    // Each device becomes one item whose title serves as both its code and its
                    // display name.
                    foreach (DeviceService.Device.Group GroupItem in deviceService.listGroups)
                    {
                        switch (GroupItem.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                                systemSettingGroup = new SystemSettingGroup();
                                // Only the BlankingWay and MachineType groups are added to the
                                // factory settings, tagged as line 2.
                                systemSettingGroup.LineNo = 2;
                                systemSettingGroup.Name = GroupItem.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (DeviceService.Device.Device Deviceitem in GroupItem.listDevices)
                                {
                                    Item = new SystemSettingItem();
                                    Item.WordCode = Deviceitem.Title;
                                    Item.Name = Deviceitem.Title;
                                    Item.DecimalDigit = Deviceitem.DecimalDigit;
                                    Item.ClientHandle = Deviceitem.ClientHandle;
                                    systemSettingGroup.ListItems.Add(Item);
                                }
                                listSystemSettingGroups.Add(systemSettingGroup);
                                break;
                        }
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    // OPC items use their Name as both code and display name, with the same group
                    // filter as the CommType 0 branch.
                    foreach (OPCDeviceService.Device.Group GroupItem in DeviceSeviceChannel.listGroups)
                    {
                        switch (GroupItem.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 2;
                                systemSettingGroup.Name = GroupItem.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (OPCDeviceService.Device.Item item in GroupItem.listItems)
                                {
                                    Item = new SystemSettingItem();
                                    Item.WordCode = item.Name;
                                    Item.Name = item.Name;
                                    Item.DecimalDigit = item.DecimalDigit;
                                    Item.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(Item);
                                }
                                listSystemSettingGroups.Add(systemSettingGroup);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }

            return listSystemSettingGroups;
        }
        /// <summary>
        /// 系统设置定义
        /// </summary>
        /// <returns></returns>
        protected override List<SystemSettingGroup> ON_VO_GetSystemSettingGroups()
        {
            List<SystemSettingGroup> listSystemSettingGroups = base.ON_VO_GetSystemSettingGroups();
            try
            {
                SystemSettingGroup systemSettingGroup;
                SystemSettingItem Item;
                // The groups are built like the factory groups, but only the parameter groups that
                // Scale_GetDoubleParameterComplete refreshes are taken.
                if (systemSetting.CommType == 0)
                {
                    foreach (DeviceService.Device.Group GroupItem in deviceService.listGroups)
                    {
                        switch (GroupItem.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                systemSettingGroup = new SystemSettingGroup();
                                // Only the vibration, timeout and other-parameter groups are added
                                // to the system settings, tagged as line 2.
                                systemSettingGroup.LineNo = 2;
                                systemSettingGroup.Name = GroupItem.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (DeviceService.Device.Device Deviceitem in GroupItem.listDevices)
                                {
                                    Item = new SystemSettingItem();
                                    Item.WordCode = Deviceitem.Title;
                                    Item.Name = Deviceitem.Title;
                                    Item.DecimalDigit = Deviceitem.DecimalDigit;
                                    Item.ClientHandle = Deviceitem.ClientHandle;
                                    systemSettingGroup.ListItems.Add(Item);
                                }
                                listSystemSettingGroups.Add(systemSettingGroup);
                                break;
                        }
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    foreach (OPCDeviceService.Device.Group GroupItem in DeviceSeviceChannel.listGroups)
                    {
                        switch (GroupItem.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 2;
                                systemSettingGroup.Name = GroupItem.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (OPCDeviceService.Device.Item item in GroupItem.listItems)
                                {
                                    Item = new SystemSettingItem();
                                    Item.WordCode = item.Name;
                                    Item.Name = item.Name;
                                    Item.DecimalDigit = item.DecimalDigit;
                                    Item.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(Item);
                                }
                                listSystemSettingGroups.Add(systemSettingGroup);
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }

            return listSystemSettingGroups;
        }
        #endregion

        #region 扫描
        /// <summary>
        /// 扫描完成写完成标识 
        /// </summary>
        protected override void ON_VO_ScanBarcodeComplete(int BucketNO, object obj)
        {
            // Tells the controller that a scanned bucket is confirmed. Line-1 buckets go to the
            // base class only. Line-2 buckets first get a write with BarcodeScanningOK 1 and the
            // line-local bucket number, and then also go to the base class.
            try
            {
                if (this.systemSetting.ScaleNum * this.systemSetting.EachScaleBucketNum >= BucketNO)//验证是否属于磅秤1
                {
                    //磅秤1扫描条码完成
                    base.ON_VO_ScanBarcodeComplete(BucketNO, obj);
                }
                else
                {
                    Dictionary<string, int> dicValue = new Dictionary<string, int>();
                    dicValue.Add("BarcodeScanningOK", 1);
                    // The controller receives the line-local bucket number, which is the global
                    // number minus the line-1 bucket count.
                    dicValue.Add("BucketNo", BucketNO - this.systemSetting.ScaleNum * this.systemSetting.EachScaleBucketNum);
                    arrLog = new ArrayList();
                    // With ScaleNum 2 and EachScaleBucketNum 2, global bucket 5 is logged and
                    // written as bucket 1.
                    arrLog.Add(String.Format("扫描完成写入旗标和桶号{0}", BucketNO - this.systemSetting.ScaleNum * this.systemSetting.EachScaleBucketNum));
                    Log.GetIns().WriteReadmeLog(arrLog,
                      Log.LogType.FormulaDownload,
                     "Barcode");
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
                    //磅秤2扫描条码完成
                    base.ON_VO_ScanBarcodeComplete(BucketNO, obj);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 桶号指定完成结束倒计时
        /// </summary>
        /// <param name="dicValue"></param>
        protected override void ON_VO_BucketNOTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                // The base timer-end work runs first. The line-2 controller is updated afterwards.
                base.ON_VO_BucketNOTimerEnd(dicValue);
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // On VELRINIX, the scan bucket is reset to 0. On OPC, the dictionary from the
                        // base class is written as it is.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 扫描完成倒计时结束
        /// </summary>
        protected override void ON_VO_ScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                // The base timer-end work runs first. Then the line-2 controller's scan state is
                // updated through the active connection.
                base.ON_VO_ScanBarcodeOKTimerEnd(dicValue);
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // On VELRINIX, the scan flag is cleared. On OPC, the dictionary is written
                        // instead.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion


        #region 系统初始化及系统复位
        /// <summary>
        /// 系统复位完成
        /// </summary>
        /// <param name="MachineNo"></param>
        protected override void ON_VO_InitLoadSystemReset(int MachineNo)
        {
            try
            {
                if (dicSystemResetInitLoad.Count > 1)
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 系统复位
        /// </summary>
        public override void ON_VO_SystemReset()
        {
            try
            {
                // The base reset runs first, and then a reset is sent to the line-2 controller. On
                // OPC, the completion returns through Scale_SystemResetInitLoadComplete.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 系统重启
        /// </summary>
        protected override void ON_VO_SystemRestart()
        {
            try
            {
                // A restart first performs the base reset and then sends the restart command to
                // the controller.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion

        #region 控制器方法设置
        /// <summary>
        /// 计量桶计量标记清除设置PLC
        /// </summary>
        private void Scale_DataUpLoadMeasureBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                ON_VO_MeasuringFlagStateOFF(2,dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 秤各桶计量完成
        /// </summary>
        /// <param name="dicValue"></param>
        private void Scale_DataUpLoadBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                // Forwards line-2 batch weights. This is the reply to the read request issued in
                // ON_VO_GetScale2Weighing.
                ON_VO_BucketWeighingValue(2,dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 写入配方请求
        /// </summary>
        private void Scale_FormulaReceiveONComplete()
        {
            // First step of the formula download handshake. It runs once the PC download signal
            // has been written.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog,
                    Log.LogType.FormulaDownload);
                // The line-2 formula is taken from the batch at position ScaleNum + 2 from the
                // head. Without enough batches, or when that batch has no formula, the PLC request
                // is read back instead of writing a formula.
                if (QueueWorkBatchs.Count > systemSetting.ScaleNum + 2)
                {
                    // With ScaleNum 2, the queue must hold more than 4 batches, and the batch at
                    // index 4 from the head supplies the formula.
                    if (QueueWorkBatchs.ElementAt(systemSetting.ScaleNum + 2).listBucketFormulas != null)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("当前需要下载配方，开始写入配方");
                        Log.GetIns().WriteReadmeLog(arrLog,
                            Log.LogType.FormulaDownload);
                        if (systemSetting.CommType == 0)
                        {
                            if (velrinixScale != null)
                            {
                                // Only the line-2 details are sent.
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
                        Log.GetIns().WriteReadmeLog(arrLog,
                            Log.LogType.FormulaDownload);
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
                {//不满足批次模式
                    arrLog = new ArrayList();
                    arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                    Log.GetIns().WriteReadmeLog(arrLog,
                        Log.LogType.FormulaDownload);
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 自动配方PLC下载发送成功
        /// </summary>
        private void Scale_FormulaAutoWriteComplete()
        {
            // After an automatic formula write, the PC asks for the PLC request state. The answer
            // arrives as FormulaRequestComplete, which is handled in Scale_FormulaRequestComplete.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("自动配方写入成功，获取配方交握信号Request OFF");
                Log.GetIns().WriteReadmeLog(arrLog,
                    Log.LogType.FormulaDownload);
                //配方下载自动模式读取请求是否完成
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 手动配方写入后的处理
        /// </summary>
        private void Scale_FormulaManualWriteComplete()
        {
                // This handler has no try/catch, so any exception from the override propagates to
                // the caller.
                ON_VO_FormulaManualWriteComplete(true);
        }
        /// <summary>
        ///配方 PLC请求 
        /// </summary>
        private void Scale_FormulaRequestComplete()
        {
            // Closes the handshake. CommType 0 reports that the receive action is complete, and
            // CommType 1 writes the PC handshake as false. The next callback,
            // FormulaReceiveOFFComplete, only writes a log entry.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取配方交握信号Request OFF 成功，执行配方交握信号OFF");
                Log.GetIns().WriteReadmeLog(arrLog,
                    Log.LogType.FormulaDownload);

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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 配方PLC交握 
        /// </summary>
        private void Scale_FormulaReceiveOFFComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("配方交握信号OFF 成功");
                Log.GetIns().WriteReadmeLog(arrLog,
                    Log.LogType.FormulaDownload);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 读取实时数据
        /// </summary>
        /// <param name="moreDeviceValue"></param>
        private void Scale_RealTimeValue(List<DeviceService.Device.Device> moreDeviceValue)
        {
            // Decodes a CommType 0 real-time poll. Each device in the list stands for a group
            // (ScaleValue, Handshake, Measurement or Alarm) with raw values keyed by IO address.
            // Each address is matched against the same group's device list in velrinixScale to
            // find its ClientHandle.
            try
            {
                foreach (DeviceService.Device.Device moreDevice in moreDeviceValue)
                {
                    // Devices whose address values are null are skipped entirely.
                    if (moreDevice.AddressValue != null)
                    {
                        switch (moreDevice.Title)
                        {
                            case "ScaleValue":
                                // Each group has its own try, so a bad value in one group does not
                                // stop the groups after it in the same poll.
                                try
                                {
                                    Dictionary<int, double> dicValue = new Dictionary<int, double>();//读取秤值
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.gScaleValue != null && velrinixScale.gScaleValue.listDevices != null && velrinixScale.gScaleValue.listDevices.Count > 0)
                                        {
                                            // The lookup is a nested loop over addresses and group
                                            // devices. An address that matches no device adds
                                            // nothing to the dictionary.
                                            foreach (string ioaddress in moreDevice.AddressValue.Keys)
                                            {
                                                string IO_Address = ioaddress;
                                                foreach (DeviceService.Device.Device item in velrinixScale.gScaleValue.listDevices)
                                                {
                                                    DeviceService.Device.Device device = item;
                                                    if (device.IO_Address == IO_Address)
                                                    {
                                                        // If several devices share a ClientHandle, the first
                                                        // match wins and later ones are skipped.
                                                        if (!dicValue.ContainsKey(device.ClientHandle))
                                                        {
                                                            // The raw reading is scaled by its decimal digits.
                                                            // For example, "12345" with 3 digits gives 12.345.
                                                            dicValue.Add(device.ClientHandle, Double.Parse(moreDevice.AddressValue[IO_Address]) / Math.Pow(10, device.DecimalDigit));
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Values are pushed only after every address has been
                                            // decoded. If Double.Parse fails on any address, the
                                            // push for the whole group is skipped.
                                            ON_VO_ScaleValueRealTime(2, dicValue);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
                                }
                                break;
                            case "Handshake":
                                try
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();//交握信号
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.gHandshake != null && velrinixScale.gHandshake.listDevices != null && velrinixScale.gHandshake.listDevices.Count > 0)
                                        {
                                            foreach (string ioaddress in moreDevice.AddressValue.Keys)
                                            {
                                                string IO_Address = ioaddress;
                                                foreach (DeviceService.Device.Device item in velrinixScale.gHandshake.listDevices)
                                                {
                                                    DeviceService.Device.Device device = item;
                                                    if (device.IO_Address == IO_Address)
                                                    {
                                                        if (!dicValue.ContainsKey(device.ClientHandle))
                                                        {
                                                            // Only the exact string "1" counts as true. Any
                                                            // other value reads as false.
                                                            dicValue.Add(device.ClientHandle, moreDevice.AddressValue[IO_Address] == "1" ? true : false);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Handshake bits go through HandshakeRealTime, which
                                            // mirrors the formula download flags before it updates
                                            // the bucket locks.
                                            HandshakeRealTime(dicValue);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
                                }
                                break;
                            case "Measurement":
                                try
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();//计量表示信号
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.gMeasurement != null && velrinixScale.gMeasurement.listDevices != null && velrinixScale.gMeasurement.listDevices.Count > 0)
                                        {
                                            foreach (string ioaddress in moreDevice.AddressValue.Keys)
                                            {
                                                string IO_Address = ioaddress;
                                                foreach (DeviceService.Device.Device item in velrinixScale.gMeasurement.listDevices)
                                                {
                                                    DeviceService.Device.Device device = item;
                                                    if (device.IO_Address == IO_Address)
                                                    {
                                                        if (!dicValue.ContainsKey(device.ClientHandle))
                                                        {
                                                            dicValue.Add(device.ClientHandle, moreDevice.AddressValue[IO_Address] == "1" ? true : false);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Measuring-flag and bucket-type bits are handed on
                                            // with line number 2, so each slot is shifted by
                                            // ScaleNum.
                                            ON_VO_MeasurementRealTime(2, dicValue);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
                                }
                                break;
                            case "Alarm":
                                try
                                {
                                    Dictionary<int, bool> dicValue = new Dictionary<int, bool>();//报警信号
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.gAlarm != null && velrinixScale.gAlarm.listDevices != null && velrinixScale.gAlarm.listDevices.Count > 0)
                                        {
                                            foreach (string ioaddress in moreDevice.AddressValue.Keys)
                                            {
                                                string IO_Address = ioaddress;
                                                foreach (DeviceService.Device.Device item in velrinixScale.gAlarm.listDevices)
                                                {
                                                    DeviceService.Device.Device device = item;
                                                    if (device.IO_Address == IO_Address)
                                                    {
                                                        if (!dicValue.ContainsKey(device.ClientHandle))
                                                        {
                                                            dicValue.Add(device.ClientHandle, moreDevice.AddressValue[IO_Address] == "1" ? true : false);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Alarm bits go through AlarmRealTime, which sets the
                                            // machine alarms before the per-bucket and per-scale
                                            // ranges.
                                            AlarmRealTime(dicValue);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        private void opcScale_PCAlarmComplete()
        {
        }
        private void opcScale_ScaleRealTimeValue(Dictionary<int, double> dicValue)
        {
            // OPC readings arrive as a ready handle-to-value dictionary and skip the address
            // decoding used for CommType 0.
            ON_VO_ScaleValueRealTime(2, dicValue);
        }
        private void opcScale_RealTimeValue(string RealTimeTag, Dictionary<int, bool> dicValue)
        {
            try
            {
                // OPC reports boolean groups by tag name. Tags other than the three listed are
                // ignored.
                switch (RealTimeTag)
                {
                    case "Handshake":
                        HandshakeRealTime(dicValue);
                        break;
                    case "Measurement":
                        ON_VO_MeasurementRealTime(2, dicValue);
                        break;
                    case "Alarm":
                        AlarmRealTime(dicValue);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        private void Scale_SaveParameterComplete(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                // Only the seven known setting types trigger a read-back. Other types are ignored.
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
                                // After a save, the same parameter group is read back so that the
                                // dialog shows the values held by the controller.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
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
                            // Double values are refreshed only in the system dialog and only if it
                            // has been opened.
                            systemConfigBase.RefreshDoubleValue(2, systemSettingType, dicValue);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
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
                            // Boolean values are refreshed only in the factory dialog and only if
                            // it has been opened.
                            factoryConfigBase.RefreshBoolenValue(2, systemSettingType, dicValue);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        private void Scale_SystemResetInitLoadComplete()
        {
            try
            {
                // The key check prevents a duplicate-key exception when the completion signal
                // arrives more than once.
                if (!dicSystemResetInitLoad.ContainsKey(2))
                    dicSystemResetInitLoad.Add(2, true);
                ON_VO_InitLoadSystemReset(2);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        #endregion
        #region 基础方法
        /// <summary>
        /// 初始化磅秤队列
        /// </summary>
        public override void InitScaleQueue()
        {
            try
            {
                // Rebuilds the conduit list and the queue from the current settings. Everything
                // held before is discarded, so the method can run again after the settings change.
                this.listConduitModels.Clear();
                ConduitModel ConduitModel;
                // Conduits are numbered across both lines. With ScaleNum 2, Scale2Num 2 and
                // EachScaleBucketNum 2, there are 8 conduits. Conduits 1 to 4 are on line 1, and
                // conduit 5 is line-2 local conduit 1.
                int conduitModelCount = (systemSetting.ScaleNum + systemSetting.Scale2Num) * systemSetting.EachScaleBucketNum;
                int DividingIndex = systemSetting.ScaleNum * systemSetting.EachScaleBucketNum;
                for (int i = 0; i < conduitModelCount; i++)
                {
                    ConduitModel = new ConduitModel();
                    // ConduitNo and BucketNo carry the same global label, such as "NO.05" for i =
                    // 4.
                    ConduitModel.ConduitNo = "NO." + ((i + 1).ToString("00"));//料斗编号
                    ConduitModel.BucketNo = "NO." + ((i + 1).ToString("00"));//料斗编号
                    ConduitModel.ConduitSerialNo = i + 1;//序号
                    ConduitModel.LineNO = i < DividingIndex ? 1 : 2;//线路号
                    ConduitModel.ScaleConduitNo = "NO." + ((i < DividingIndex ? i + 1 : i + 1 - DividingIndex).ToString("00"));
                    ConduitModel.ScaleConduitSerialNo = i < DividingIndex ? i + 1 : i + 1 - DividingIndex;
                    listConduitModels.Add(ConduitModel);
                }
                // Clearing the queue discards any batches that were in progress.
                QueueWorkBatchs.Clear();
                // The queue holds one batch per scale plus two extra slots. The +2 offsets used in
                // the line-2 lookups rely on these two slots.
                for (int i = 0; i < systemSetting.ScaleNum + systemSetting.Scale2Num + 2; i++)
                {
                    // Each slot starts as a placeholder that is not weighing. With ScaleNum 2 and
                    // Scale2Num 2, the queue holds 6 batches, which covers the Count − N lookups
                    // for N from 1 to 6.
                    WorkBatch batchModel = new WorkBatch();
                    batchModel.isWeighing = false;
                    QueueWorkBatchs.Enqueue(batchModel);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion
    }
}
