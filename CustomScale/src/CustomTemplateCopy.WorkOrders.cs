/*
 * Handles part of a scale control's work: reading setting groups, sending scan and reset commands
 * to the device, loading the current work order, and saving weighing records. Every device call
 * first checks systemSetting.CommType, which picks one back end: 0 uses deviceService and
 * velrinixScale, 1 uses DeviceSeviceChannel and opcScale, 2 uses SubChannel and subScale.
 * GetWorkOrder fills the shared CurrentWorkOrder with one target per conduit, and
 * UpdateFormulaDetail later recomputes those targets in place. The database writes and the stock
 * and bucket refreshes run on BackgroundWorker instances. Their completed handlers raise
 * WorkOrderStateChange or MaterialStockChange for listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using System.Data;
using CustomScale.Business.CustomModel;
using System.ComponentModel;
using CustomScale.Business.CustomScale;
using CustomScale.Business.PropertyUI;
using Common;
using System.Collections;
using System.Runtime.CompilerServices;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace CustomScale {
    public partial class CustomTemplateCopy : Control {

        #region 获取参数

        /// <summary>
        /// Builds the factory setting groups from whichever device source CommType selects. Only
        /// the groups named BlankingWay, MachineType and EmptyMachine are kept. Each one becomes a
        /// SystemSettingGroup holding one SystemSettingItem per device entry.
        /// </summary>
        protected virtual List<SystemSettingGroup> GetFactorySettingGroups()
        {
            // The list is created before the try. If an exception occurs, the groups already added
            // are still returned after the error is logged, so callers can get a partial list.
            List<SystemSettingGroup> listSystemSettingGroups = new List<SystemSettingGroup>();
            try
            {
                SystemSettingGroup systemSettingGroup = null;
                SystemSettingItem systemSettingItem = null;

                // A CommType other than 0, 1 or 2 matches no branch, and the method returns an
                // empty list.
                if (systemSetting.CommType == 0)
                {
                    // In this source each group's entries come from listDevices, and the display
                    // text is read from Title.
                    foreach (var group in deviceService.listGroups)
                    {
                        // The default case uses continue, which moves to the next group and skips
                        // the Add below. The named cases use break, which leaves only the switch,
                        // so the freshly built group is then added.
                        switch (group.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                            case "EmptyMachine":
                                systemSettingGroup = new SystemSettingGroup();
                                // Every group built here gets LineNo 1.
                                systemSettingGroup.LineNo = 1;
                                systemSettingGroup.Name = group.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (var item in group.listDevices)
                                {
                                    systemSettingItem = new SystemSettingItem();
                                    // WordCode and Name both hold the same text, so code that
                                    // looks items up by WordCode will match on the device title.
                                    systemSettingItem.WordCode = item.Title;
                                    systemSettingItem.Name = item.Title;
                                    systemSettingItem.DecimalDigit = item.DecimalDigit;
                                    // ClientHandle is copied unchanged. It ties the setting item
                                    // back to the device entry it came from.
                                    systemSettingItem.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(systemSettingItem);
                                }
                                break;

                            default:
                                continue;
                        }
                        // Reached only through a break in a named case. Each kept group is
                        // therefore added once, in the order the source lists it.
                        listSystemSettingGroups.Add(systemSettingGroup);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    // This source exposes its entries through listItems and labels them with Name
                    // rather than Title. The mapping is otherwise the same as in the CommType 0
                    // branch.
                    foreach (var group in DeviceSeviceChannel.listGroups)
                    {
                        switch (group.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                            case "EmptyMachine":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 1;
                                systemSettingGroup.Name = group.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (var item in group.listItems)
                                {
                                    systemSettingItem = new SystemSettingItem();
                                    systemSettingItem.WordCode = item.Name;
                                    systemSettingItem.Name = item.Name;
                                    systemSettingItem.DecimalDigit = item.DecimalDigit;
                                    systemSettingItem.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(systemSettingItem);
                                }
                                break;

                            default:
                                continue;
                        }
                        listSystemSettingGroups.Add(systemSettingGroup);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    // Here the top-level groups come from SubChannel.ListItems, and each group's
                    // entries from its own ListItems.
                    foreach (var group in SubChannel.ListItems)
                    {
                        switch (group.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                            case "EmptyMachine":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 1;
                                systemSettingGroup.Name = group.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                foreach (var item in group.ListItems)
                                {
                                    systemSettingItem = new SystemSettingItem();
                                    systemSettingItem.WordCode = item.Name;
                                    systemSettingItem.Name = item.Name;
                                    systemSettingItem.DecimalDigit = item.DecimalDigit;
                                    systemSettingItem.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(systemSettingItem);
                                }
                                break;

                            default:
                                continue;
                        }
                        listSystemSettingGroups.Add(systemSettingGroup);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and swallowed. The caller cannot tell a failure from an
                // empty result except by the number of groups.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
            return listSystemSettingGroups;
        }

        /// <summary>
        /// Same construction as GetFactorySettingGroups, but it keeps only the groups named
        /// VibrationOpen, VibrationClose, MeasuringTimeout and OtherSystemParameter. For example, a
        /// source listing MachineType, VibrationOpen and MeasuringTimeout in that order yields two
        /// groups: VibrationOpen, then MeasuringTimeout.
        /// </summary>
        protected virtual List<SystemSettingGroup> GetSystemSettingGroups()
        {
            List<SystemSettingGroup> listSystemSettingGroups = new List<SystemSettingGroup>();
            try
            {
                SystemSettingGroup systemSettingGroup = null;
                SystemSettingItem systemSettingItem = null;

                // CommType picks the source exactly as in the factory method. Any other value
                // returns an empty list.
                if (systemSetting.CommType == 0)
                {
                    foreach (var group in deviceService.listGroups)
                    {
                        switch (group.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 1;
                                systemSettingGroup.Name = group.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                // Entries come from listDevices and are labelled by Title,
                                // mirroring the factory method's CommType 0 branch.
                                foreach (var item in group.listDevices)
                                {
                                    systemSettingItem = new SystemSettingItem();
                                    systemSettingItem.WordCode = item.Title;
                                    systemSettingItem.Name = item.Title;
                                    systemSettingItem.DecimalDigit = item.DecimalDigit;
                                    systemSettingItem.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(systemSettingItem);
                                }
                                break;

                            default:
                                continue;
                        }
                        // Only groups that reached break in a named case get here. Unlisted names
                        // went to continue.
                        listSystemSettingGroups.Add(systemSettingGroup);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    foreach (var group in DeviceSeviceChannel.listGroups)
                    {
                        switch (group.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 1;
                                systemSettingGroup.Name = group.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                // The CommType 1 source uses listItems and Name for its entries.
                                foreach (var item in group.listItems)
                                {
                                    systemSettingItem = new SystemSettingItem();
                                    systemSettingItem.WordCode = item.Name;
                                    systemSettingItem.Name = item.Name;
                                    systemSettingItem.DecimalDigit = item.DecimalDigit;
                                    systemSettingItem.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(systemSettingItem);
                                }
                                break;

                            default:
                                continue;
                        }
                        listSystemSettingGroups.Add(systemSettingGroup);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    foreach (var group in SubChannel.ListItems)
                    {
                        switch (group.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                systemSettingGroup = new SystemSettingGroup();
                                systemSettingGroup.LineNo = 1;
                                systemSettingGroup.Name = group.Name;
                                systemSettingGroup.ListItems = new List<SystemSettingItem>();
                                // The CommType 2 source nests entries in each group's ListItems.
                                foreach (var item in group.ListItems)
                                {
                                    systemSettingItem = new SystemSettingItem();
                                    systemSettingItem.WordCode = item.Name;
                                    systemSettingItem.Name = item.Name;
                                    systemSettingItem.DecimalDigit = item.DecimalDigit;
                                    systemSettingItem.ClientHandle = item.ClientHandle;
                                    systemSettingGroup.ListItems.Add(systemSettingItem);
                                }
                                break;

                            default:
                                continue;
                        }
                        listSystemSettingGroups.Add(systemSettingGroup);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
            // After an exception, whatever groups were added before it are returned.
            return listSystemSettingGroups;
        }
        #endregion

        #region 扫描条码
        /// <summary>
        /// Called when a barcode scan finishes. It sends the device a scan-OK flag of 1 together
        /// with the bucket number, through the scale object CommType selects. If that object is
        /// null, only the log line is written and nothing reaches the device.
        /// </summary>
        protected virtual void OnScanBarcodeComplete(int BucketNO, object obj)
        {
            try
            {
                // The keys BarcodeScanningOK and BucketNo are passed as-is to
                // WirteBarcodeCodeScanning, so the receiving scale code must expect these exact
                // names.
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                dicValue.Add("BarcodeScanningOK", 1);
                dicValue.Add("BucketNo", BucketNO);

                // arrLog is a field that is replaced on each call. The log entry therefore holds
                // only this scan's message.
                arrLog = new ArrayList();
                arrLog.Add(string.Format("扫描完成写入旗标和桶号{0}", BucketNO));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Barcode, "Barcode");

                // All three branches send the same dictionary. Only the receiving object changes
                // with CommType.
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
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }

        /// <summary>
        /// Runs when the bucket-number timer ends.
        /// </summary>
        protected virtual void OnBucketNOTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // For CommType 0 the passed dictionary is not used. The bucket number is
                        // written as 0 directly through WriteScanBucketNo.
                        velrinixScale.WriteScanBucketNo(0);
                    }
                }
                else if (systemSetting.CommType == 1)
                {
                    if (opcScale != null)
                    {
                        // For CommType 1 and 2 the caller's dictionary is forwarded as-is, so the
                        // caller decides which values are written, for example a zero BucketNo.
                        opcScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }

        /// <summary>
        /// Runs when the scan-OK timer ends.
        /// </summary>
        protected virtual void OnScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // For CommType 0 the scan flag is cleared with WriteScanFlag(false), and
                        // dicValue is not used. The other types forward the caller's dictionary
                        // unchanged.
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
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }
        #endregion

        #region 系统操作
        /// <summary>
        /// Used during initial load. It performs the same reset as SystemReset.
        /// </summary>
        protected virtual void InitLoadSystemReset(int MachineNo)
        {
            SystemReset();
        }
        /// <summary>
        /// Sends a reset to the scale object CommType selects. If that object is null, or CommType
        /// is not 0, 1 or 2, nothing is sent.
        /// </summary>
        public virtual void SystemReset()
        {
            try
            {
                if (systemSetting.CommType == 0)
                {
                    if (velrinixScale != null)
                    {
                        // The CommType 0 object names its reset method SystemResetWrite. The other
                        // two use SystemReset.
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
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.SystemReset();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }

        /// <summary>
        /// Sends a restart through the selected scale object, with the same null checks and
        /// CommType dispatch as SystemReset. Exceptions are logged and not rethrown.
        /// </summary>
        protected virtual void SystemRestart()
        {
            try
            {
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
                else if (systemSetting.CommType == 2)
                {
                    if (subScale != null)
                    {
                        subScale.SystemRestart();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 读取工单信息
        /// </summary>
        /// <returns></returns>
        private bool GetWorkOrder()
        {
            // Loads the active work order into CurrentWorkOrder. It returns true only when the
            // query returns at least one grouped row, and false on an empty result or an
            // exception.
            bool b = false;
            try
            {
                // CurrentWorkOrder is disposed before the query runs. This happens even when the
                // method later returns false, and the same object is then filled with new values.
                CurrentWorkOrder.Dispose();

                // Rows are read from the first table of the returned DataSet. A null DataSet or
                // one with no tables returns false.
                DataSet ds = b_WorkOrder.GetWorkOrder(0);
                if (ds != null && ds.Tables.Count>0)
                {
                    List<FormulaDetailModel> listformulaDetailModels = chFormulaDetailModel.ConvertToList(ds.Tables[0]);
                    // The rows are grouped by eight order-level fields. Rows with identical values
                    // in all eight fields form one group, so a single work order batch gives one
                    // group holding all of its conduit rows.
                    var List = listformulaDetailModels.GroupBy(w => new
                    {
                        w.WorkOrderNo,
                        w.ProductNo,
                        w.FormulaNo,
                        w.Batch,
                        w.IsJump,
                        w.DenseRank,
                        w.CurrentBatch,
                        w.BU_Code
                    }).ToList();

                    // Only the first group is used. Any further groups in the result are ignored.
                    if (List.Count > 0)
                    {
                        CurrentWorkOrder.BU_Code = List.FirstOrDefault().Key.BU_Code;
                        CurrentWorkOrder.CurrentBatch = List.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.Batch = List.FirstOrDefault().Key.Batch;
                        // FinishBatch starts equal to Batch, and StartBatch starts equal to
                        // CurrentBatch. Both are taken from the same group key.
                        CurrentWorkOrder.FinishBatch = List.FirstOrDefault().Key.Batch;
                        CurrentWorkOrder.isComplete = true;
                        CurrentWorkOrder.ProductNo = List.FirstOrDefault().Key.ProductNo;
                        CurrentWorkOrder.StartBatch = List.FirstOrDefault().Key.CurrentBatch;
                        CurrentWorkOrder.WorkOrderNo = List.FirstOrDefault().Key.WorkOrderNo;
                        CurrentWorkOrder.FormulaNo = List.FirstOrDefault().Key.FormulaNo;
                        CurrentWorkOrder.IsJump = List.FirstOrDefault().Key.IsJump;
                        // The order starts in the WaitDownLoadFormula state with isComplete set to
                        // true.
                        CurrentWorkOrder.WorkOrderMeasuring = WorkOrderMeasuring.WaitDownLoadFormula;
                        CurrentWorkOrder.listBucketFormulas = new List<FormulaDetailModel>();
                        // One formula entry is added for every conduit in listConduitModels. A
                        // conduit with no matching row still gets an entry, holding only the
                        // conduit and order identifiers, with every other field left at its
                        // default.
                        foreach (var conduit in listConduitModels)
                        {
                            FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                            formulaDetailModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            formulaDetailModel.FormulaNo = CurrentWorkOrder.FormulaNo;
                            formulaDetailModel.ProductNo = CurrentWorkOrder.ProductNo;
                            formulaDetailModel.ConduitNo = conduit.ConduitNo;
                            formulaDetailModel.ConduitSerialNo = conduit.ConduitSerialNo;
                            formulaDetailModel.LineNO = conduit.LineNO;
                            formulaDetailModel.ScaleConduitNo = conduit.ScaleConduitNo;
                            formulaDetailModel.ScaleConduitSerialNo = conduit.ScaleConduitSerialNo;

                            // The first row whose ConduitNo matches fills the entry, and break
                            // stops the search. Later rows for the same conduit are ignored.
                            foreach (var item in List.FirstOrDefault().ToList())
                            {
                                if (conduit.ConduitNo == item.ConduitNo)
                                {
                                    formulaDetailModel.ActualValue = item.ActualValue;
                                    formulaDetailModel.Batch = item.Batch;
                                    formulaDetailModel.BU_Code = item.BU_Code;
                                    formulaDetailModel.BucketNo = item.BucketNo;
                                    formulaDetailModel.CurrentBatch = item.CurrentBatch;
                                    formulaDetailModel.DenseRank = item.DenseRank;
                                    formulaDetailModel.IsJump = item.IsJump;
                                    formulaDetailModel.LineNo = item.LineNo;
                                    formulaDetailModel.MaterialNo = item.MaterialNo;
                                    formulaDetailModel.StartBatch = item.StartBatch;

                                    formulaDetailModel.SetValue = item.SetValue;
                                    formulaDetailModel.Speed1 = item.Speed1;
                                    // Speed2, Speed3, Drop and Inch are stored as SetValue minus
                                    // the row's offset, floored at 0. For example, SetValue 50
                                    // with Speed2 5 stores 45, while an offset of 60 stores 0.
                                    formulaDetailModel.Speed2 = item.SetValue - item.Speed2 > 0 ? item.SetValue - item.Speed2 : 0;
                                    formulaDetailModel.Speed3 = item.SetValue - item.Speed3 > 0 ? item.SetValue - item.Speed3 : 0;
                                    formulaDetailModel.Drop = item.SetValue - item.Drop > 0 ? item.SetValue - item.Drop : 0;
                                    formulaDetailModel.Inch = item.SetValue - item.Inch > 0 ? item.SetValue - item.Inch : 0;

                                    formulaDetailModel.Tolerance = item.Tolerance;
                                    // UpperLimit is SetValue plus Tolerance. For example, 50 plus
                                    // 0.5 gives 50.5.
                                    formulaDetailModel.UpperLimit = item.SetValue + item.Tolerance;
                                    break;
                                }
                            }
                            CurrentWorkOrder.listBucketFormulas.Add(formulaDetailModel);
                        }
                        // Reached only when a group existed. True means CurrentWorkOrder now holds
                        // the new order and its per-conduit targets.
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                }
                else
                {
                    b = false;
                }
                return b;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
                // Any exception, including one thrown after CurrentWorkOrder was partly filled, is
                // logged and returns false.
                return false;
            }
        }
        /// <summary>
        /// 重加载配方定量
        /// </summary>
        /// <returns></returns>
        private bool UpdateFormulaDetail(string WorkOrderNo)
        {
            // Reloads speed offsets and tolerance for the order already held in CurrentWorkOrder.
            // It returns true only when the query returns a table and WorkOrderNo matches the
            // current order.
            bool b = false;
            try
            {
                // The null second argument is passed through unchanged. The result is read from
                // the first table only.
                DataSet ds = b_WorkOrder.GetWorkOrderUpdateParameter(WorkOrderNo, null);
                if (ds != null && ds.Tables.Count > 0)
                {
                    // A request for any other order number changes nothing and returns false.
                    if (CurrentWorkOrder != null && CurrentWorkOrder.WorkOrderNo == WorkOrderNo)
                    {
                        foreach (var formula in CurrentWorkOrder.listBucketFormulas)
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                // Rows are matched by comparing the ChannelNo column's text with
                                // ConduitNo. There is no break, so if several rows share a
                                // channel, the last one wins.
                                if (formula.ConduitNo == row["ChannelNo"].ToString())
                                {
                                    // SetValue itself is not reloaded. The thresholds are
                                    // recomputed from the stored SetValue with the new offsets,
                                    // floored at 0. For example, SetValue 50 and a new Speed2 of 8
                                    // gives 42.
                                    formula.Speed2 = formula.SetValue - decimal.Parse(row["Speed2"].ToString()) > 0 ? formula.SetValue - decimal.Parse(row["Speed2"].ToString()) : 0;
                                    formula.Speed3 = formula.SetValue - decimal.Parse(row["Speed3"].ToString()) > 0 ? formula.SetValue - decimal.Parse(row["Speed3"].ToString()) : 0;
                                    formula.Drop = formula.SetValue - decimal.Parse(row["Drop"].ToString()) > 0 ? formula.SetValue - decimal.Parse(row["Drop"].ToString()) : 0;
                                    formula.Inch = formula.SetValue - decimal.Parse(row["Inch"].ToString()) > 0 ? formula.SetValue - decimal.Parse(row["Inch"].ToString()) : 0;

                                    // Tolerance is replaced, and UpperLimit becomes SetValue plus
                                    // the new tolerance.
                                    formula.Tolerance = decimal.Parse(row["Tolerance"].ToString());
                                    formula.UpperLimit = formula.SetValue + decimal.Parse(row["Tolerance"].ToString());
                                }
                            }
                        }

                        b = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A value that decimal.Parse rejects, such as an empty cell, ends the loop here.
                // Conduits updated before the failing row keep their new values, and the method
                // returns false.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
                b = false;
            }
            return b;
        }
        #endregion

        #region 调用
        /// <summary>
        /// 添加称量记录
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        /// <param name="StartQueueWorkBatch"></param>
        protected void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, WorkBatch StartQueueWorkBatch)
        {
            // Generates a label code and serial number, writes them into the caller's model, and
            // saves a weighing record with zero gross and net. The work runs on a
            // BackgroundWorker, so the model's SerialNumber and MarkCode are filled only after the
            // method has returned.
            try
            {
                // DoWork runs on a thread-pool thread. RunWorkerCompleted is raised through the
                // synchronization context captured by RunWorkerAsync, which is normally the UI
                // thread.
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, arg) =>
                    {
                        try
                        {
                            #region 记录称量记录 随机数桶号
                            Dictionary<string, object> Value = new Dictionary<string, object>();
                            Value.Add("@WorkOrderNo", StartQueueWorkBatch.WorkOrderNo);//工单号
                            Value.Add("@FormulaNo", StartQueueWorkBatch.FormulaNo);//配方号
                            Value.Add("@Batch", StartQueueWorkBatch.Batch);//配料批次
                            Value.Add("@CurrentBatch", StartQueueWorkBatch.CurrentBatch);//订单批次

                            DateTime t;
                            // The label date t is the batch creation time, unless CreateTime plus
                            // SetIntervalValue hours is already past, in which case t is that
                            // shifted time. For example, with an interval of 8, a batch created at
                            // 01:00 and checked at 10:00 gets t = 09:00. A null interval counts as
                            // 0.
                            if (StartQueueWorkBatch.CreateTime.AddHours(systemSetting.SetIntervalValue ?? 0) > DateTime.Now)
                            {
                                t = StartQueueWorkBatch.CreateTime;
                            }
                            else
                            {
                                t = StartQueueWorkBatch.CreateTime.AddHours(systemSetting.SetIntervalValue ?? 0);
                            }
                            // Only the date part of t goes into the label code, in yyyyMMdd form.
                            string WeighingTime = t.ToString("yyyyMMdd");//用于标签码的日期计算

                            // Random.Next(1, 10) excludes its upper bound, so Number is between 1
                            // and 9, and NumBucket below is between 10 and 90.
                            int Number = new Random().Next(1, 10);//随机数
                            int BucketNo = 20000;
                            if (!string.IsNullOrEmpty(systemSetting.SetReserveSerialNo))
                            {
                                // The base bucket number defaults to 20000 and is replaced by
                                // SetReserveSerialNo whenever that text is set. Text that is not
                                // an integer throws here and is logged by the catch below.
                                BucketNo = int.Parse(systemSetting.SetReserveSerialNo);
                            }
                            int NumBucket = 10 * Number;//取10整数作为每天的数量 10-90
                            int DayNo = int.Parse(t.DayOfYear.ToString());//天数
                            if (DayNo == 1)
                            {
                                // On day 1 of the year, ReserveSerialNo is base + NumBucket +
                                // Number + 1. For example, with base 20000 and Number 3, that is
                                // 20000 + 30 + 3 + 1 = 20034.
                                systemSetting.ReserveSerialNo = BucketNo + NumBucket + Number + 1;
                            }
                            else
                            {
                                // On other days the day of the year is added too. For example, on
                                // day 45 with Number 3, that is 20000 + 45 + 30 + 3 + 1 = 20079.
                                systemSetting.ReserveSerialNo = BucketNo + DayNo + NumBucket + Number + 1;
                            }

                            int LabelCodeType = 1;
                            Value.Add("@BarcodeType", LabelCodeType);
                            // ReserveDateDays is compared with today's day of the month, not with
                            // t. This method never assigns ReserveDateDays.
                            if (systemSetting.ReserveDateDays == DateTime.Now.Day)//判断是否是同一天如果是同一天那么标签序列号每次加1
                            {
                                systemSetting.ReserveCount += 1;
                                // On the same day the running count is incremented first. With
                                // ReserveTypeSignRuleDetail1 "1" and a count that becomes 2, the
                                // mantissa is "3".
                                string MantissaCode = (int.Parse(systemSetting.ReserveTypeSignRuleDetail1) + systemSetting.ReserveCount).ToString();
                                // The mark code is the barcode type, then the yyyyMMdd date, then
                                // the mantissa left-padded to three digits, then the sign code,
                                // then a Mod10 check value. The check value is computed over the
                                // same parts, but with the unpadded mantissa.
                                Value.Add("@MarkCode", LabelCodeType.ToString() + WeighingTime + MantissaCode.PadLeft(3, '0') + systemSetting.ReserveTypeSignCodeDetail1 + Common.FormatHelper.Mod10(LabelCodeType.ToString() + WeighingTime + MantissaCode + systemSetting.ReserveTypeSignCodeDetail1));
                            }
                            else//反之如果不是同一天流水号从1开始
                            {
                                // On a new day, the rule start resets to "1", the sign code to
                                // "BD" and the count to 0. The first code of the day therefore
                                // carries mantissa "001".
                                systemSetting.ReserveTypeSignRuleDetail1 = "1";
                                systemSetting.ReserveTypeSignCodeDetail1 = "BD";
                                systemSetting.ReserveCount = 0;
                                string MantissaCode = (int.Parse(systemSetting.ReserveTypeSignRuleDetail1) + systemSetting.ReserveCount).ToString();
                                Value.Add("@MarkCode", LabelCodeType.ToString() + WeighingTime + MantissaCode.PadLeft(3, '0') + systemSetting.ReserveTypeSignCodeDetail1 + Common.FormatHelper.Mod10(LabelCodeType.ToString() + WeighingTime + MantissaCode + systemSetting.ReserveTypeSignCodeDetail1));
                            }

                            // SerialNumber equals the unpadded mantissa number. The same value is
                            // sent as @SerialNumber below.
                            workOrderCompletionBarcodeModel.SerialNumber = Int32.Parse(systemSetting.ReserveTypeSignRuleDetail1) + systemSetting.ReserveCount;
                            workOrderCompletionBarcodeModel.MarkCode = Value["@MarkCode"].ToString();



                            Value.Add("@MarkCodePrintOK", 0);//插入的时候必须为0
                            Value.Add("@UnitNo", StartQueueWorkBatch.BU_Code);
                            // This value is recomputed from the same settings as above, so it
                            // matches the serial number stored in the model.
                            Value.Add("@SerialNumber", Int32.Parse(systemSetting.ReserveTypeSignRuleDetail1) + this.systemSetting.ReserveCount);
                            Value.Add("@TypeSignCode", systemSetting.ReserveTypeSignCodeDetail1);
                            Value.Add("@ModifiedManualBarcode", "");

                            Value.Add("@Gross", 0);//通过称量方式获取
                            Value.Add("@Net", 0);//通过称量方式获取
                            // The base BucketNo is saved here, not the ReserveSerialNo computed
                            // above.
                            Value.Add("@BucketNo", BucketNo);//对应倍加仓号
                            Value.Add("@MarkCodeNullity", CommonEnum.Nullity.不作废_实做);
                            Value.Add("@BarcodeTypeOperate", LabelCodeType + ":" + CommonEnum.BarcodeTypeOperate.扫码枪 + systemSetting.MachineID);//操作员扫码枪自动生成条码设置为1
                            Value.Add("@IsManualBarcode", 0);//自动生成条码设置为0
                            Value.Add("@IsManualWeigh", 0);
                            Value.Add("@IsManualOperate", 0);//默认是0在补打标签设为1
                            Value.Add("@MachineNo", systemSetting.MachineID);
                            Value.Add("@IsArtificialCancel", 0);
                            #endregion

                            Value.Add("@IsLock", 0);//工单完成时候设置为1，就不能在添加相同的配料批次了
                            Value.Add("@IsJump", StartQueueWorkBatch.IsJump);
                            Value.Add("@DenseRank", StartQueueWorkBatch.DenseRank);
                            // The batch completion time is the moment the worker runs, not the
                            // label date t.
                            Value.Add("@BatchCompleteTime", DateTime.Now);//完成时间

                            bool b = b_WorkOrder.AddWeighingRecord(Value);
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
                        }
                    };
                    // After the save attempt, the stock and bucket refreshes are started. Both
                    // raise MaterialStockChange when they finish, and this happens whether or not
                    // the insert succeeded.
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, arg) =>
                    {
                        GetMaterialStock(false);
                        GetMaterialBucket();
                    });
                    bw.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }
        /// <summary>
        /// 添加实时称量记录
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        protected void AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            // Saves a weighing record built from the caller's model on a background thread. No
            // completion handler is attached, so no refresh or event follows this save.
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                {
                    try
                    {
                        Dictionary<string, object> Value = new Dictionary<string, object>();
                        Value.Add("@WorkOrderNo", weighingRecordModel.WorkOrderNo);//工单号
                        Value.Add("@FormulaNo", weighingRecordModel.FormulaNo);//配方号
                        Value.Add("@Batch", weighingRecordModel.BatchOut);//配料批次
                        Value.Add("@CurrentBatch", weighingRecordModel.CurrentBatch);//订单批次
                        Value.Add("@UnitNo", weighingRecordModel.UnitNo);
                        Value.Add("@MarkCode", weighingRecordModel.MarkCode);
                        Value.Add("@MarkCodePrintOK", 0);//打印完成矫正为1，补打标签1 ，单款不打印标签矫正为1
                        // These seven time fields on the caller's model are all set to
                        // WeighingTime. None of them is added to the parameter dictionary here.
                        weighingRecordModel.ArtificialTime = weighingRecordModel.WeighingTime;//操作称量相关时间
                        weighingRecordModel.AddMaterialTime = weighingRecordModel.WeighingTime;//到料时间
                        weighingRecordModel.PickMaterialTime = weighingRecordModel.WeighingTime;//开放到料时间
                        weighingRecordModel.AddMaterialOKTime = weighingRecordModel.WeighingTime;//完成关闭到料时间
                        weighingRecordModel.ManualOperateTime = weighingRecordModel.WeighingTime;//稳定控制写入稳定时间
                        weighingRecordModel.SmallMaterialTime = weighingRecordModel.WeighingTime;//小料时间
                        weighingRecordModel.ArtificialCancelTime = weighingRecordModel.WeighingTime;//人工撤销时间
                        Value.Add("@MarkCodeNullity", weighingRecordModel.MarkCodeNullity);
                        Value.Add("@BarcodeType", weighingRecordModel.BarcodeType);//正常默认是1 
                        Value.Add("@BarcodeTypeOperate", weighingRecordModel.BarcodeTypeOperate);//操作员扫码枪自动生成条码设置为1
                        Value.Add("@ModifiedManualBarcode", weighingRecordModel.ModifiedManualBarcode);
                        Value.Add("@BatchCompleteTime", weighingRecordModel.BatchCompleteTime);//完成时间
                        Value.Add("@Gross", weighingRecordModel.Gross);
                        Value.Add("@Net", weighingRecordModel.Net);
                        Value.Add("@IsManualBarcode", weighingRecordModel.IsManualBarcode);//自动生成条码设置为0
                        Value.Add("@IsManualWeigh", weighingRecordModel.IsManualWeigh);
                        Value.Add("@IsManualOperate", weighingRecordModel.IsManualOperate);//默认是0在补打标签设为1
                        // The machine number always comes from systemSetting.MachineID, not from
                        // the model.
                        Value.Add("@MachineNo", systemSetting.MachineID);
                        Value.Add("@IsArtificialCancel", weighingRecordModel.IsArtificialCancel);
                        // Lock and jump are always saved as false, and DenseRank as null, whatever
                        // the model holds.
                        Value.Add("@IsLock", false);//工单完成时候设置为1，就不能在添加相同的配料批次了
                        Value.Add("@IsJump", false);
                        Value.Add("@DenseRank", null);
                        Value.Add("@SerialNumber", weighingRecordModel.SerialNumber);
                        Value.Add("@TypeSignCode", weighingRecordModel.TypeSignCode);
                        Value.Add("@BucketNo", weighingRecordModel.BucketNo);//对应倍加仓号
                        bool b = b_WorkOrder.AddWeighingRecord(Value);
                    }
                    catch (System.Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
                    }
                });
                // Any exception inside DoWork is logged there. Outside it, only a failure to start
                // the worker reaches the outer catch.
                bw.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }
        /// <summary>
        /// 更新工单状态
        /// </summary>
        /// <param name="strWorkOrderNo"></param>
        /// <param name="OrderState"></param>
        protected void UpdateWorkOrderState(string strWorkOrderNo, int OrderState)
        {
            // Updates the order state in the background, then raises WorkOrderStateChange(null).
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        // DoWork has no try block. BackgroundWorker catches any exception here and
                        // reports it through RunWorkerCompleted, whose handler below ignores it
                        // and still raises the event.
                        b_WorkOrder.UpdateWorkOrderState(strWorkOrderNo, OrderState);
                    });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, arg) =>
                {
                    // The event is raised on the thread that started the worker, normally the UI
                    // thread, so listeners can update controls directly.
                    if (WorkOrderStateChange != null)
                    {
                        WorkOrderStateChange(null);
                    }
                });
                bw.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }


        #region 查询并更新工单完成数
        //更新仓库物料
        public void GetMaterialStock(bool isInitLoad)
        {
            // Refreshes material stock on a background thread, then raises MaterialStockChange.
            // Passing isInitLoad = true also loads the stock model into CurrentWorkOrder and
            // starts a bucket refresh.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // All stock work is skipped unless the storage function is enabled,
                            // yet the completed handler still raises MaterialStockChange.
                            if (systemSetting.UsingStoragefunction)
                            {
                                // A NormalParameterModel is created by type name through
                                // ClassForDynamic and used as a dynamic object. Its properties are
                                // set only on initial load, but it is passed to every
                                // MaterialStock.GetIns call below.
                                dynamic t = new CustomScale.Business.CustomModel.ClassForDynamic("CustomScale.Business.CustomModel.NormalParameterModel, CustomScale.Business");

                                // On initial load, GetMaterialBucket is also called. It raises its
                                // own MaterialStockChange, so listeners can receive the event
                                // twice.
                                if (isInitLoad)
                                {
                                    t.Laninfo = systemSetting.LANIP;
                                    t.CodeCron = systemSetting.QueryMaterialStockInSeconds;//计算时间间隔
                                    CurrentWorkOrder.materialStockModel = MaterialStock.GetIns(systemSetting.MachineID, t).GetMaterialStockModel();
                                    GetMaterialBucket();
                                }

                                // TimerToFeed 1 runs the primary stock pass, 2 runs CashAccounts,
                                // and any other value does no stock work.
                                if (systemSetting.TimerToFeed == 1)
                                {
                                    // bSemaphore works as a flag. Setting it to 0 blocks a second
                                    // pass from starting while this one runs, and a call that
                                    // finds 0 skips the pass completely.
                                    if (MaterialStock.GetIns(systemSetting.MachineID, t).bSemaphore == 1)
                                    {
                                        MaterialStock.GetIns(systemSetting.MachineID, t).bSemaphore = 0;
                                        try
                                        {
                                            // PrimaryStockStart runs once for each index from 0 to
                                            // MachineName minus 1. A MachineName of 0 runs no
                                            // passes.
                                            for (int i = 0; i < systemSetting.MachineName; i++)
                                            {
                                                MaterialStock.GetIns(systemSetting.MachineID, t).PrimaryStockStart(DateTime.Now, i);
                                            }
                                        }
                                        finally
                                        {
                                            // The finally block restores the flag to 1 even if a
                                            // pass throws, so later refreshes are not locked out.
                                            MaterialStock.GetIns(systemSetting.MachineID, t).bSemaphore = 1;
                                        }
                                    }
                                }
                                else if (systemSetting.TimerToFeed == 2)
                                {
                                    MaterialStock.GetIns(systemSetting.MachineID, t).CashAccounts(DateTime.Now);
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
                        }
                    });
                    // The event is raised even when stock work was skipped or failed inside
                    // DoWork.
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, arg) =>
                    {
                        if (MaterialStockChange != null)
                        {
                            MaterialStockChange(null);
                        }
                    });
                    bw.RunWorkerAsync();
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }

        /// <summary>
        /// Copies each bucket's part number from the database onto the matching bucket notifier.
        /// Buckets are found by property name through reflection, and MaterialStockChange is raised
        /// when the work finishes.
        /// </summary>
        public void GetMaterialBucket()
        {
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                {
                    try
                    {
                        // Buckets are queried for this machine only, and the first table's rows
                        // are used.
                        DataSet ds = bmb.GetMaterialBuckets(systemSetting.MachineID);
                        // Every public property of bucketRealValueNotify is scanned. Each one is
                        // cast to BucketRealTimeValueNotify once its name matches, so a matched
                        // property of another type throws and stops the update.
                        Type bucttType = bucketRealValueNotify.GetType();
                        PropertyInfo[] bucttProperty = bucttType.GetProperties();
                        if (bucttProperty != null && bucttProperty.Count() > 0)
                        {

                            #region 反射方式更新
                            // Rows are processed in order. A row that matches no property is
                            // skipped without an error.
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {

                                foreach (var pty in bucttProperty)
                                {
                                    // A database null is a DBNull object, not null, so such a row
                                    // passes this check. Its text is empty and then matches no
                                    // property name.
                                    if (row["BucketNo"] != null)
                                    {
                                        // Dots in the bucket number become underscores to form the
                                        // property name. For example, bucket "1.2" maps to
                                        // BucketRealTimeValueNotify_1_2.
                                        if ("BucketRealTimeValueNotify_" + row["BucketNo"].ToString().Replace('.', '_') == pty.Name)
                                        {
                                            object buck = pty.GetValue(bucketRealValueNotify, null);
                                            BucketRealTimeValueNotify bu = (BucketRealTimeValueNotify)buck;

                                            // MaterialNo is set from PartNo. A null PartNo gives
                                            // an empty string, and break moves on to the next row.
                                            bu.MaterialNo = row["PartNo"] == null ? "" : row["PartNo"].ToString();
                                            break;
                                        }
                                    }

                                }

                            }
                            #endregion
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
                    }
                });
                // The same MaterialStockChange event as GetMaterialStock is raised, so one handler
                // serves both refreshes.
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, arg) =>
                {
                    if (MaterialStockChange != null)
                    {
                        MaterialStockChange(null);
                    }
                });
                bw.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }


        /// <summary>
        /// 显示锁定斗柜
        /// </summary>
        private void ShowLockBucket()
        {
            // Shows or hides the lock marker on every bucket notifier at once, using the
            // FoolProofing setting. It runs synchronously on the calling thread.
            try
            {
                Type bucttType = bucketRealValueNotify.GetType();
                PropertyInfo[] bucttProperty = bucttType.GetProperties();
                if (bucttProperty != null && bucttProperty.Count() > 0)
                {
                    #region 初始加载
                    foreach (var pty in bucttProperty)
                    {
                        object buck = pty.GetValue(bucketRealValueNotify, null);
                        // Every public property is cast to BucketRealTimeValueNotify without a
                        // name check. A property of any other type throws, and the catch below
                        // ends the loop.
                        BucketRealTimeValueNotify bu = (BucketRealTimeValueNotify)buck;
                        // Hidden keeps the marker's layout space, where Collapsed would remove it.
                        // True shows the marker on every bucket.
                        bu.showBucketLock = systemSetting.FoolProofing ? Visibility.Visible : Visibility.Hidden;
                    }
                    #endregion
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SysExceLog);
            }
        }
        #endregion


        #endregion
    }
}
