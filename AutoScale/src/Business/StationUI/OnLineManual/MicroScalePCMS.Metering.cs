/*
 * Coordinates batch completion between an automatic scale and a micro manual scale, pairing the
 * two sides by work order number and batch. AutoSacleBatchComplete looks in
 * listMSWorkOrderCompletionBarcodeModels for a stored entry with outside-bucket records. If none
 * is found, it parks its result through AddMSScaleSchedulingModelsOut in
 * listWorkOrderCompletionBarcodeModels, which MSScaleBatchComplete searches. Whichever side finds
 * its partner prints the barcode, writes records, may update the work order state, calls
 * UpdateQueue and drops the pending entry. Manual jobs wait in qMSScaleSchedulingModels:
 * MSScaleMetering sends the head, and MSScaleBatchComplete dequeues it and sends the next. Each
 * method logs exceptions rather than rethrowing them.
 */
#region

using System;
using OnLineManualScaleType = AutoScale.Business.StationUI.OnLineManual.MicroScale_2412PCMS.OnLineManualScaleType;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model.ManualPC;
using WorkOrderModel = AutoScale.Model.ManualPC.WorkOrderModel;
using AutoScale.BLL.Forms;
using AutoScale.Business.PropertyUI;
using AutoScale.BarcodePrint;
using AutoScale.BLL;
using AutoScale.Model;
using Common;
using System.ServiceProcess;
using LogType = Common.Log.LogType;



#endregion

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 微量手工磅
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        #region  ****** 根据投料顺序，到秤A缓存物料少斗净重值 ******
        /// <summary>
        /// 根据投料顺序，到秤A缓存物料少斗净重值
        /// </summary>
        /// <param name="ChannelNo_Sort"></param>
        /// <param name="indexScale"></param>
        /// <param name="strChannelNo"></param>
        /// <param name="WeighingValue"></param>
        private void GetWeighingValue(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            try
            {
                // An indexScale at or past Count leaves the cache untouched and writes no log
                // entry. A negative one passes this test, ElementAt then throws, and the catch
                // below logs it.
                if (qScaleSchedulingModels.Count > indexScale)
                {

                    #region 集合数据
                    // The entry's formula list is created on first use, so the first value written
                    // for a scheduling entry starts a new list instead of throwing.
                    if (qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels =
                            new List<FormulaModel>();
                    }

                    //检查是否存在该投料顺序
                    FormulaModel formulaModel =
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(
                            w => w.ChannelNo_Sort == ChannelNo_Sort).FirstOrDefault();

                    // This is an upsert keyed on ChannelNo_Sort. With entries for sorts 1 and 2, a
                    // call with sort 2 overwrites their channel and weight, while a call with sort
                    // 3 appends a new entry.
                    if (formulaModel != null)
                    {
                        // ForEach updates every entry carrying this sort, not just the first one
                        // found above, so entries that share a sort all receive the same channel
                        // and weight.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(w =>
                        {
                            if (w.ChannelNo_Sort == ChannelNo_Sort)
                            {
                                w.ChannelNo = strChannelNo;
                                w.WeighingValue = WeighingValue;
                            }
                        });
                    }
                    else
                    {
                        // New entries carry only channel, sort and weight; every other
                        // FormulaModel field keeps its default.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel
                        {
                            ChannelNo = strChannelNo,
                            ChannelNo_Sort = ChannelNo_Sort,
                            WeighingValue = WeighingValue
                        });
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion


        #region  ****** 条码称量完成后，判断是否有桶外料 ******
        /// <summary>
        /// 条码称量完成后，判断是否有桶外料
        /// </summary>
        /// <param name="scaleStart"></param>
        public void IsOutsideWeighing(ScaleSchedulingNotify scaleStart)
        {
            try
            {
                #region  ****** 判断是否有桶外料物料 ******
                // The flag is cleared when the configured type is at or below VirtualManualScale,
                // or when the batch has no outside-bucket formula items; a null list counts as
                // none.
                if (Convert.ToInt32(SysteSetting.OnLineManualScaleType) <= OnLineManualScaleType.VirtualManualScale ||
                    (scaleStart.listOutsideFormulaModels == null || scaleStart.listOutsideFormulaModels.Count <= 0))
                {
                    isOutsideWeighing = false;
                }
                else if (Convert.ToInt32(SysteSetting.OnLineManualScaleType) >= OnLineManualScaleType.BatchCompleteMetering &&
                    (scaleStart.listOutsideFormulaModels != null && scaleStart.listOutsideFormulaModels.Count > 0))
                {
                    // The flag is set only when the type is at or above BatchCompleteMetering and
                    // outside items exist. A type strictly between the two thresholds, with
                    // outside items present, matches neither branch, so isOutsideWeighing keeps
                    // its earlier value.
                    isOutsideWeighing = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion


        #region  ****** 自动秤计量完成 ******
        /// <summary>
        /// 自动秤计量完成
        /// </summary>
        /// <param name="scaleStart"></param>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        public void AutoSacleBatchComplete(ScaleSchedulingNotify scaleStart, WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            WorkOrderCompletionBarcodeModel _CompletionBarcodeModel;
            WeighingRecordModel _WeighingRecordModel;
            double weighingWeight;
            bool isSuccess;
            // The automatic records go to AddWeighingRecordMS with false before any matching is
            // done, so they are passed on whether or not a stored outside-bucket entry is waiting.
            try
            {
                //将自动料秤的称量记录添加到数据库
                AddWeighingRecordMS(workOrderCompletionBarcodeModel, false);


                #region  ****** 等待手工磅完工和规定中 ******
                // A null or empty pending list means nothing is stored for any batch yet, so this
                // batch is parked through AddMSScaleSchedulingModelsOut in the else branch.
                if (listMSWorkOrderCompletionBarcodeModels != null && listMSWorkOrderCompletionBarcodeModels.Count > 0)
                {
                    // The match needs both the work order number and the batch. FirstOrDefault
                    // returns the first such entry or null, and null sends control to the parking
                    // branch.
                    _CompletionBarcodeModel = listMSWorkOrderCompletionBarcodeModels.Where(
                                                                           o =>
                                                                           o.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo &&
                                                                           o.Batch == workOrderCompletionBarcodeModel.Batch)
                                                                   .OrderBy(o => o.Batch)
                                                                   .FirstOrDefault();

                    //认定计量完毕 将之前存储的本批次桶外料记录 赋值到 workOrderCompletionBarcodeModel中
                    if (_CompletionBarcodeModel != null)
                    {
                        // A new outside list replaces whatever the incoming model carried. Only
                        // stored records with WeighingValue above zero are copied; each takes
                        // Batch from the incoming model and has IsError reset to 0.
                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();

                        foreach (WeighingRecordModel outside in _CompletionBarcodeModel.listOutsideWeighingRecordModels)
                        {
                            if (outside.WeighingValue > 0)
                            {
                                _WeighingRecordModel = new WeighingRecordModel();
                                _WeighingRecordModel = new WeighingRecordModel();
                                _WeighingRecordModel.Batch = workOrderCompletionBarcodeModel.Batch;
                                _WeighingRecordModel.MaterialNo = outside.MaterialNo;
                                _WeighingRecordModel.MaterialName = outside.MaterialName;
                                _WeighingRecordModel.ChannelNo = outside.ChannelNo;
                                _WeighingRecordModel.SetValue = outside.SetValue;
                                _WeighingRecordModel.WeighingValue = outside.WeighingValue;
                                _WeighingRecordModel.IsError = 0;
                                _WeighingRecordModel.ChannelNo_Sort = outside.ChannelNo_Sort;
                                workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(_WeighingRecordModel);
                            }
                        }

                        weighingWeight = 0;
                        // The weight is the automatic sum plus the outside sum, each multiplied by
                        // 1000, with a null automatic list counted as 0. Example: automatic
                        // records of 0.250 and 0.100 plus an outside record of 0.050 give 350 + 50
                        // = 400. It must be taken before the automatic list is emptied further
                        // down.
                        weighingWeight = (double)(workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000)
                                         + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);

                        // With no printer the barcode step is skipped, but records, work order
                        // state and queues still move on.
                        if (barcodePrinter != null)
                        {
                            // AlarmType 0 prints only the normal barcode. Any other value prints
                            // the same normal barcode and then an error barcode from the model.
                            // The batch text here comes from scaleStart.CurrentBatch.
                            if (workOrderCompletionBarcodeModel.AlarmType == 0)
                            {
                                barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, scaleStart.CurrentBatch.ToString(),
                                                               workOrderCompletionBarcodeModel.ProductNo, weighingWeight,
                                                               workOrderCompletionBarcodeModel.Barcode, workOrderCompletionBarcodeModel);
                            }
                            else
                            {
                                barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, scaleStart.CurrentBatch.ToString(),
                                                               workOrderCompletionBarcodeModel.ProductNo, weighingWeight,
                                                               workOrderCompletionBarcodeModel.Barcode, workOrderCompletionBarcodeModel);
                                barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                            }
                        }


                        // arrLog is a shared buffer: each log step clears it, adds one line, and
                        // writes it under MSStationName.
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，条码列印完成", workOrderCompletionBarcodeModel.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);

                        #region  ****** 插入称量记录 ******
                        // Emptying the automatic records means the second AddWeighingRecordMS
                        // call, flagged true, receives the outside records but none of the
                        // automatic ones already passed with false at the top. Clear empties the
                        // existing list object itself before a new list is assigned.
                        workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                        workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();

                        // 将料秤的批次称量记录添加到数据库  true标识 已计量完成
                        AddWeighingRecordMS(workOrderCompletionBarcodeModel, true);

                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，插入桶外料称量记录", workOrderCompletionBarcodeModel.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                        #endregion

                        #region ******更新工单状态  出桶 或 完工 ******
                        // The state changes only when Batch equals CurrentBatch, and isComplete
                        // then chooses completed over unfinished. Otherwise only the log line
                        // below is written.
                        if (scaleStart.Batch == scaleStart.CurrentBatch)
                        {
                            isSuccess = b_WorkOrder.UpdateWorkOrderState(scaleStart.WorkOrderNo,
                                                                           scaleStart.isComplete
                                                                               ? (int)WorkOrderStateModel.State.completed
                                                                               : (int)WorkOrderStateModel.State.unfinished);
                        }
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，更新工单状态", workOrderCompletionBarcodeModel.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                        #endregion

                        #region ******更新工单状态  出桶 或 完工 ******
                        if (scaleStart.Batch == scaleStart.CurrentBatch)
                        {
                            isSuccess = b_WorkOrder.UpdateWorkOrderState(scaleStart.WorkOrderNo,
                                                                           scaleStart.isComplete
                                                                               ? (int)WorkOrderStateModel.State.completed
                                                                               : (int)WorkOrderStateModel.State.unfinished);
                        }
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，更新工单状态", workOrderCompletionBarcodeModel.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                        #endregion

                        #region ******将料秤队列相应数据移除 ******
                        // UpdateQueue runs before the pending entry and its display notification
                        // are removed.
                        UpdateQueue();
                        #endregion

                        #region  移除完成的队列
                        listMSWorkOrderCompletionBarcodeModels.Remove(_CompletionBarcodeModel);
                        // The display notification is looked up by the same work order and batch
                        // pair as the pending entry, so both are dropped together.
                        var _WorkOrderNotify = RealTimeValueMS.listMSWorkOrderNotifys.Where(
                                                                w => w.WorkOrderNo == workOrderCompletionBarcodeModel.WorkOrderNo &&
                                                                     w.Batch == workOrderCompletionBarcodeModel.Batch).FirstOrDefault();
                        RealTimeValueMS.listMSWorkOrderNotifys.Remove(_WorkOrderNotify);
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，移除前台界面列表", workOrderCompletionBarcodeModel.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                        #endregion
                    }
                    else
                    AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);
                }
                else   // 无手工料，把自动料的数据添加到手工磅的未完工列表
                    AddMSScaleSchedulingModelsOut(workOrderCompletionBarcodeModel, scaleStart);

                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion




        #region  ****** 添加微量磅计量条码队列（进桶）******
        /// <summary>
        /// This acts only in BatchStartMetering mode. The last element of qScaleSchedulingModels is
        /// queued for the manual scale, and only when it carries outside-bucket items. An empty
        /// qScaleSchedulingModels makes ElementAt(-1) throw, and that exception is logged.
        /// </summary>
        public void AddMSScaleSchedulingModelsIn()
        {
            try
            {
                #region  ****** 如果是批次开始计量 ******
                if (Convert.ToInt32(SysteSetting.OnLineManualScaleType) == OnLineManualScaleType.BatchStartMetering)
                {
                    ScaleSchedulingNotify _MSScaleStart = qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1);

                    //有桶外料，才开始微量秤计量
                    if (_MSScaleStart.listOutsideFormulaModels != null && _MSScaleStart.listOutsideFormulaModels.Count > 0)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】进桶，开始添加手工磅计量队列", _MSScaleStart.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                        // Enqueue comes before MSScaleMetering. The new item is sent at once only
                        // if it is at the head and the manual scale is idle; otherwise it waits
                        // until MSScaleBatchComplete calls MSScaleMetering again.
                        qMSScaleSchedulingModels.Enqueue(_MSScaleStart);
                        MSScaleMetering();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion

        #region  ****** 添加手工称量队列（出桶）******
        /// <summary>
        /// Parks an automatic completion that has no matching stored entry. The model goes into
        /// listWorkOrderCompletionBarcodeModels, where MSScaleBatchComplete looks for it, and a
        /// work order/batch pair goes into the display list. Both adds happen in every mode.
        /// </summary>
        public void AddMSScaleSchedulingModelsOut(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, ScaleSchedulingNotify scaleStart)
        {
            try
            {
                #region  ****** 设置为手工磅计量 ******
                listWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);

                RealTimeValueMS.listWorkOrderNotifys.Add(new MSWorkOrderNotify
                {
                    WorkOrderNo = workOrderCompletionBarcodeModel.WorkOrderNo,
                    Batch = workOrderCompletionBarcodeModel.Batch
                });

                arrLog.Clear();
                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，当前工单无对应手工磅完工列表", workOrderCompletionBarcodeModel.WorkOrderNo));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);

                //只有出桶的时候计量，开始
                if (Convert.ToInt32(SysteSetting.OnLineManualScaleType) == OnLineManualScaleType.BatchCompleteMetering)
                {
                    // Queuing at bucket exit needs BatchCompleteMetering mode, isWeighing true and
                    // at least one outside item. In BatchStartMetering mode, queuing happens on
                    // entry through AddMSScaleSchedulingModelsIn instead.
                    if (scaleStart.isWeighing == true)
                    {
                        if (scaleStart.listOutsideFormulaModels != null && scaleStart.listOutsideFormulaModels.Count > 0)
                        {
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，开始添加手工磅计量队列", scaleStart.WorkOrderNo));
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                            qMSScaleSchedulingModels.Enqueue(scaleStart);
                            MSScaleMetering();
                        }
                    }
                }
                #endregion

                #region  ****** 加入队列等待手工磅完工 ******
                arrLog.Clear();
                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，手工磅计量队列添加数据", workOrderCompletionBarcodeModel.WorkOrderNo));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion

        #region  ****** 微量磅计量 ******
        /// <summary>
        /// Sends the head of qMSScaleSchedulingModels to the manual scale without removing it.
        /// MSScaleBatchComplete later dequeues that same head, so queue order is what pairs each
        /// manual result with its batch.
        /// </summary>
        private void MSScaleMetering()
        {
            ScaleSchedulingNotify msScaleStart;
            WorkOrderModel wom;
            FormulaDetail fd;


            try
            {
                #region  ****** 向手工磅下发料秤计量队列中的最前条数据 ******
                if (qMSScaleSchedulingModels != null && qMSScaleSchedulingModels.Count > 0)
                {
                    msScaleStart = qMSScaleSchedulingModels.ElementAt(0);

                    //如果计量项为空或手工磅是否正在计量中
                    bool isMetering;

                    // isMetering is true, and nothing is sent, when the head has no outside items
                    // or any of them is already marked Metering; otherwise it takes the manual
                    // scale's SystemMetering flag. Example: three items, none marked, and
                    // SystemMetering false, so all three are marked and sent. A second call before
                    // completion finds three marked items and only logs.
                    if ((msScaleStart.listOutsideFormulaModels != null && msScaleStart.listOutsideFormulaModels.Count > 0) &&
                            msScaleStart.listOutsideFormulaModels.OrderBy(ob => ob.MaterialNo)
                                                                 .Where(w => w.MaterialMeteringState == MaterialMeteringStateEnum.Metering)
                                                                 .Count() == 0)
                        isMetering = ManualScalePCMS.CurrentWorkOrder.CurrentState.SystemMetering;
                    else
                        isMetering = true;


                    // Every item is marked Metering before the notification goes out, and that
                    // mark is what stops a later call from sending the same head again while the
                    // manual scale is still working.
                    if (isMetering == false)
                    {
                        //计量状态设定为正在计量
                        msScaleStart.listOutsideFormulaModels.ForEach(w => w.MaterialMeteringState = MaterialMeteringStateEnum.Metering);

                        #region  手工磅计量
                        arrLog.Clear();
                        arrLog.Add("通知手工磅开始计量");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);

                        // The order passed to the manual scale holds one FormulaDetail per outside
                        // item. The order's FormulaNo comes from FormulaNo, but each detail's
                        // FormulaNo is filled from ProductNo. StartBatch comes from the item's
                        // CurrentBatch and Tolerance from Overproof.
                        wom = new WorkOrderModel();
                        wom.WorkOrderNo = msScaleStart.WorkOrderNo;
                        wom.FormulaNo = msScaleStart.FormulaNo;
                        wom.FormulaName = msScaleStart.FormulaName;
                        wom.Batch = msScaleStart.Batch;
                        wom.CurrentBatch = msScaleStart.CurrentBatch;
                        wom.listFormulaDetails.Clear();

                        foreach (FormulaModel fm in msScaleStart.listOutsideFormulaModels)
                        {
                            fd = new FormulaDetail();
                            fd.WorkOrderNo = msScaleStart.WorkOrderNo;
                            fd.FormulaNo = msScaleStart.ProductNo;
                            fd.FormulaName = msScaleStart.FormulaName;
                            fd.Batch = msScaleStart.Batch;
                            fd.CurrentBatch = msScaleStart.CurrentBatch;
                            fd.MaterialNO = fm.MaterialNo;
                            fd.MaterialName = fm.MaterialName;
                            fd.BucketNO = fm.ChannelNo;
                            fd.SetValue = fm.SetValue;
                            fd.OverproofUp = fm.OverproofUp;
                            fd.OverproofDown = fm.OverproofDown;
                            fd.StartBatch = fm.CurrentBatch;
                            fd.Tolerance = fm.Overproof;
                            wom.listFormulaDetails.Add(fd);
                        }

                        //通知手工磅开始计量
                        #region 通知参数加载显示
                        if (msGetWorkOrderDetailHandler != null) msGetWorkOrderDetailHandler(wom);

                        // The start signal runs on a worker thread, so the caller does not
                        // wait for it. Disposing the worker at the end of the using block does not
                        // stop work that has already started.
                        using (BackgroundWorker bw = new BackgroundWorker())
                        {
                            // DoWork runs on a thread-pool thread and starts only after
                            // msGetWorkOrderDetailHandler has returned on the calling thread, so
                            // the detail load comes before the start signal.
                            bw.DoWork += (send, args) =>
                            {
                                if (msStartWeighingHandler != null) msStartWeighingHandler();
                                //通知可以开始计量了

                                arrLog.Clear();
                                arrLog.Add(string.Format("通知手工磅计量执行开始"));
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                            };

                            // BackgroundWorker hands an exception thrown in DoWork to
                            // RunWorkerCompleted in args.Error and does not rethrow it. This empty
                            // handler ignores it, so such failures never reach the catch below.
                            bw.RunWorkerCompleted += (send, args) =>
                            {
                            };

                            bw.RunWorkerAsync();
                        }
                        #endregion

                        #endregion
                    }
                    else
                    {
                        // This branch is reached both when the head has nothing to weigh and when
                        // the manual scale is busy; in both cases the head stays in the queue.
                        arrLog.Clear();
                        arrLog.Add(string.Format("磅秤称量项为空或手工磅正在称量料"));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion

        #region ******  手工磅称量完成后  ******
        /// <summary>
        /// Handles the manual scale finishing. It dequeues the head item sent by MSScaleMetering
        /// and pairs it with a parked automatic completion for the same work order and batch; if
        /// none is parked, it stores the manual result through
        /// AddMSWorkOrderCompletionBarcodeModels. Afterwards the next queued job is sent, or the
        /// display state is reset.
        /// </summary>
        public void MSScaleBatchComplete(WorkOrderModel wom)
        {
            ScaleSchedulingNotify  msScaleStart;
            WorkOrderCompletionBarcodeModel _CompletionBarcodeModel;
            WeighingRecordModel _WeighingRecordModel;
            double weighingWeight;
            bool isSuccess;
            try
            {
                #region  ******  ******
                arrLog.Clear();
                arrLog.Add("******手工磅批次计量结束后，执行开始******");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);

                msScaleStart = qMSScaleSchedulingModels.Dequeue();

                // A blank work order number skips matching and only logs. The dequeue above still
                // stands, and the next job is still started below.
                if (!string.IsNullOrWhiteSpace(msScaleStart.WorkOrderNo))
                {
                    #region  ****** 等待手工磅完工和规定中 ******
                    if (listWorkOrderCompletionBarcodeModels != null && listWorkOrderCompletionBarcodeModels.Count > 0)
                    {
                        _CompletionBarcodeModel = listWorkOrderCompletionBarcodeModels.Where(o => o.WorkOrderNo == msScaleStart.WorkOrderNo &&
                                                                                 o.Batch == msScaleStart.Batch)
                                                                       .OrderBy(o => o.Batch)
                                                                       .FirstOrDefault();
                        //认定计量完毕
                        if (_CompletionBarcodeModel != null)
                        {
                            _CompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                            _WeighingRecordModel = new WeighingRecordModel();

                            // Outside records are built from the manual result. Only details
                            // weighing above zero are kept, ChannelNo is left empty, and the
                            // weight is converted to decimal. The parked model's outside list is
                            // replaced, not appended to.
                            foreach (FormulaDetail od in wom.listFormulaDetails)
                            {
                                if (od.WeighingValue > 0)
                                {
                                    _WeighingRecordModel = new WeighingRecordModel();
                                    _WeighingRecordModel.Batch = _CompletionBarcodeModel.Batch;
                                    _WeighingRecordModel.MaterialNo = od.MaterialNO;
                                    _WeighingRecordModel.MaterialName = od.MaterialName;
                                    _WeighingRecordModel.ChannelNo = "";
                                    _WeighingRecordModel.SetValue = od.SetValue;
                                    _WeighingRecordModel.WeighingValue = (decimal)od.WeighingValue;
                                    _WeighingRecordModel.IsError = 0;
                                    _CompletionBarcodeModel.listOutsideWeighingRecordModels.Add(_WeighingRecordModel);
                                }
                            }

                            weighingWeight = 0;
                            // This uses the same weight rule as AutoSacleBatchComplete: the
                            // automatic and outside sums, each times 1000, with a null automatic
                            // list counted as 0. It is taken before the automatic list is emptied.
                            weighingWeight = (double)(_CompletionBarcodeModel.listWeighingRecordModels == null ? 0 : _CompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000)
                                             + (double)(_CompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ?
                                             _CompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(w => w.WeighingValue) * 1000 : 0);

                            #region  ****** 列印完工条码 ******
                            if (barcodePrinter != null)
                            {
                                // Here the batch text is the parked model's Batch. An AlarmType
                                // other than 0 adds an error barcode after the normal one.
                                if (_CompletionBarcodeModel.AlarmType == 0)
                                {
                                    //列印完工条码
                                    barcodePrinter.PrintBarcode(_CompletionBarcodeModel.WorkOrderNo, _CompletionBarcodeModel.Batch.ToString(),
                                                                   _CompletionBarcodeModel.ProductNo, weighingWeight,
                                                                   _CompletionBarcodeModel.Barcode, _CompletionBarcodeModel);
                                }
                                else
                                {
                                    //列印完工条码
                                    barcodePrinter.PrintBarcode(_CompletionBarcodeModel.WorkOrderNo, _CompletionBarcodeModel.Batch.ToString(),
                                                                   _CompletionBarcodeModel.ProductNo, weighingWeight,
                                                                   _CompletionBarcodeModel.Barcode, _CompletionBarcodeModel);
                                    barcodePrinter.PrintErrorBarcode(_CompletionBarcodeModel);
                                }
                            }
                            #endregion

                            #region  ****** 插入称量记录 ******
                            // The list is emptied so the true-flagged AddWeighingRecordMS call
                            // gets only the outside records. The automatic ones were already
                            // passed with false when the automatic side finished.
                            _CompletionBarcodeModel.listWeighingRecordModels.Clear();
                            _CompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();

                            // 将料秤的批次称量记录添加到数据库  true标识 已计量完成
                            AddWeighingRecordMS(_CompletionBarcodeModel, true);

                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】,批次【{1}】手工磅计量完成，插入称量记录", _CompletionBarcodeModel.WorkOrderNo, _CompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);

                            #endregion

                            #region ******更新工单状态  出桶 或 完工 ******
                            // The state update uses the dequeued item's Batch, CurrentBatch and
                            // isComplete, not the values in the parked model.
                            if (msScaleStart.Batch == msScaleStart.CurrentBatch)
                            {
                                isSuccess = b_WorkOrder.UpdateWorkOrderState(msScaleStart.WorkOrderNo,
                                                                               msScaleStart.isComplete
                                                                                   ? (int)WorkOrderStateModel.State.completed
                                                                                   : (int)WorkOrderStateModel.State.unfinished);
                            }
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】,批次【{1}】手工磅计量完成，更新工单状态", _CompletionBarcodeModel.WorkOrderNo, _CompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                            #endregion

                            #region ******将料秤队列相应数据移除 ******
                            UpdateQueue();
                            #endregion

                            #region  移除完成的队列
                            // Removing the parked entry and its display pair keeps a later
                            // completion for the same work order and batch from matching this
                            // entry again.
                            listWorkOrderCompletionBarcodeModels.Remove(_CompletionBarcodeModel);

                            var _WorkOrderNotify = RealTimeValueMS.listWorkOrderNotifys.Where(
                                                                 w => w.WorkOrderNo == msScaleStart.WorkOrderNo &&
                                                                      w.Batch == msScaleStart.Batch).FirstOrDefault();

                            RealTimeValueMS.listWorkOrderNotifys.Remove(_WorkOrderNotify);

                            arrLog.Clear();
                            arrLog.Add("手工磅批次计量结束后,当前工单对应的微量完工列表不为空，执行条码列印和称量记录插入");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                            #endregion
                        }
                        else
                            AddMSWorkOrderCompletionBarcodeModels(wom,msScaleStart);
                    }
                    else
                    {
                        AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                    }
                    #endregion
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add(string.Format("手工磅批次计量结束后,计量项工单号=null"));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                }
                #endregion

                #region 继续执行微量秤计量 或 移除等待完工数据
                // If jobs remain, the next head is sent now. Otherwise the shared metering
                // notification fields are reset to empty strings and the display list is cleared.
                if (qMSScaleSchedulingModels != null && qMSScaleSchedulingModels.Count > 0)
                {
                    MSScaleMetering();
                }
                else
                {
                    #region ******移除微磅通知当前工单信息数据 ******

                    RealTimeValueMS.msWorkOrderMeteringNotify.WorkOrderNo = "";
                    RealTimeValueMS.msWorkOrderMeteringNotify.Batch = "";
                    RealTimeValueMS.msWorkOrderMeteringNotify.MaterialNo = "";
                    RealTimeValueMS.msWorkOrderMeteringNotify.MaterialWeight = "";
                    RealTimeValueMS.msWorkOrderMeteringNotify.Overproof = "";
                    RealTimeValueMS.listWorkOrderNotifys.Clear();
                    #endregion
                }
                #endregion
                // UpdateQueue runs here on every path that does not throw, including the matched
                // path, which already called it once.
                UpdateQueue();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
        }
        #endregion



        #region  ****** 条码列印 ******
        /// <summary>
        /// 条码列印
        /// </summary>
        /// <param name="wom"></param>
        /// <returns></returns>
        public bool PrintCompleteBarcode(WorkOrderModel wom)
        {
            B_WeighingRecord b_WeighingRecord;

            try
            {
                // A null model only logs and still returns true; false comes only from an
                // exception.
                if (wom != null)
                {
                    #region  ****** 条码列印 ******
                    // Printing happens before the record update, so a print that throws leaves the
                    // update undone and the method returns false. barcodePrinter is used here
                    // without a null check, so a null printer also throws and returns false. The
                    // printed weight is wom.WeighingValue cast to double, with no multiplication
                    // by 1000, and the model argument is null.
                    barcodePrinter.PrintBarcode(wom.WorkOrderNo, wom.CurrentBatch.ToString(),
                                                                 wom.ProductNo, (double)wom.WeighingValue, wom.Barcode, null);
                    arrLog.Clear();
                    arrLog.Add("列印正确条码完成");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);

                    #endregion

                    #region  ****** 更新重量和打印状态 ******
                    b_WeighingRecord = new B_WeighingRecord();
                    // The update gets the same work order, CurrentBatch, WeighingValue and Barcode
                    // that were just printed.
                    b_WeighingRecord.UpdateCompletionBarcode(wom.WorkOrderNo, wom.CurrentBatch, wom.WeighingValue,
                                                             wom.Barcode);

                    arrLog.Clear();
                    arrLog.Add("更新完工批次重量和打印状态完成");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                    #endregion
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("WorkOrderModel 为空");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.LogSystemType, MSStationName);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.LogErrorType);
            }
            return false;
        }
        #endregion
    }
}
