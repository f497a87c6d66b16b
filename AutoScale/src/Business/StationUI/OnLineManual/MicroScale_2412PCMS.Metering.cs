/*
 * Tracks weighing for materials that are weighed on a separate manual scale PC, alongside the
 * micro-scale batches held in qScaleSchedulingModels. GetWeighingValue stores per-channel values
 * on a schedule entry. The In and Out methods put entries carrying outside materials into
 * qMSScaleSchedulingModels, depending on the OnLineManualScaleType setting. MSScaleMetering sends
 * the head of that queue to the manual scale through two handlers. MSScaleBatchComplete dequeues
 * it, pairs it with a micro-scale completion record, prints barcodes, stores weighing records and
 * updates the work order, then starts the next entry. The queue, the completion lists, arrLog and
 * SystemClass.RealTimeValueMS are shared by all of these.
 */
using AutoScale.Model.ManualPC;
using WorkOrderModel = AutoScale.Model.ManualPC.WorkOrderModel;
using SystemClass = AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using DeviceService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using AutoScale.BarcodePrint;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using Common;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        #region 计量设备相关
        /// <summary>
        /// 开始计量
        /// </summary>
        /// <param name="ChannelNo_Sort">计量通道</param>
        /// <param name="indexScale">当前计量</param>
        /// <param name="strChannelNo">当前计量ID</param>
        /// <param name="WeighingValue">当前计量值</param>
        private void GetWeighingValue(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            // Any exception in the lookup or update is only logged, so a failed call leaves the
            // schedule entry partly updated or unchanged without telling the caller.
            try
            {
                // indexScale is a zero-based position in the scheduling queue; with Count 3, index
                // 2 is the last valid one and index 3 is silently ignored.
                if (qScaleSchedulingModels.Count > indexScale)
                {
                    // The formula list is created on first use, so the later Add always has a list
                    // to append to.
                    if (qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();
                    }
                    // eachformulaModel is the same list object stored on the entry, not a copy, so
                    // the FirstOrDefault search below sees its current contents.
                    List<FormulaModel> eachformulaModel = qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels;

                    //当前材料添加
                    FormulaModel eachformulaModels = eachformulaModel.Where(e => e.ChannelNo == strChannelNo).FirstOrDefault();
                    // A channel already present gets its value overwritten; an unknown channel is
                    // appended with its sort number, so repeated readings for one channel never
                    // create duplicate entries.
                    if (eachformulaModels != null)
                    {
                        // ForEach matches on ChannelNo again instead of updating the found item
                        // alone, so every entry sharing that channel receives the new value.
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(w =>
                        {

                            if (w.ChannelNo == strChannelNo)
                            {
                                w.WeighingValue = WeighingValue;
                            }
                        });
                    }
                    else
                    {
                        //若当前材料集合中无对应的材料，则添加到计量列表
                        qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel()
                        {
                            ChannelNo = strChannelNo,
                            ChannelNo_Sort = ChannelNo_Sort,
                            WeighingValue = WeighingValue,
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }
        #endregion


        #region 下料微磅完成

        /// <summary>
        /// 微磅完成，添加创建手工单称量队列中添加数据
        /// </summary>
        public void AddMSScaleSchedulingModelsIn()
        {
            try
            {
                // Only in BatchStartMetering mode is the manual weighing queued as soon as the
                // micro batch enters; in BatchCompleteMetering mode the queuing happens in
                // AddMSScaleSchedulingModelsOut instead.
                if (Convert.ToInt32(SystemClass.SysteSetting.OnLineManualScaleType) == OnLineManualScaleType.BatchStartMetering)
                {
                    // Takes the most recently enqueued schedule entry. If the queue is empty,
                    // ElementAt(-1) throws and the catch below only logs it.
                    ScaleSchedulingNotify msScaleStart = qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1);

                    // Entries without outside (manual) materials never reach the manual scale
                    // queue.
                    if (msScaleStart.listOutsideFormulaModels != null && msScaleStart.listOutsideFormulaModels.Count > 0)
                    {
                        arrLog.Clear();
                        arrLog.Add(string.Format("工单【{0}】进桶，开始添加手工磅计量队列", msScaleStart.WorkOrderNo));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
                        // The entry object itself is queued, so state changes made later by
                        // MSScaleMetering are visible through qScaleSchedulingModels too.
                        qMSScaleSchedulingModels.Enqueue(msScaleStart);

                        // Tries to start weighing right away; if another entry is already being
                        // weighed, MSScaleMetering does nothing and this entry waits in the queue.
                        MSScaleMetering();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 出桶
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel">工单数据</param>
        public void AddMSScaleSchedulingModelsOut(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, ScaleSchedulingNotify scaleStart)
        {
            // Registers a finished micro-scale batch so that MSScaleBatchComplete can later find
            // it by work order number and combine it with the manual results.
            try
            {
                //微磅批次计量完成后，添加工单数据到手工磅列表                
                listWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);

                // Adds a notify entry for the work order and batch; MSScaleBatchComplete removes
                // it again once the manual weighing for that batch is matched.
                SystemClass.RealTimeValueMS.listWorkOrderNotifys.Add(new MSWorkOrderNotify()
                {
                    WorkOrderNo = workOrderCompletionBarcodeModel.WorkOrderNo,
                    Batch = workOrderCompletionBarcodeModel.Batch
                });

                arrLog.Clear();
                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，当前工单无对应手工磅完工列表", workOrderCompletionBarcodeModel.WorkOrderNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);

                //批次计量完成时，进行手工磅计量操作
                if (Convert.ToInt32(SystemClass.SysteSetting.OnLineManualScaleType) == OnLineManualScaleType.BatchCompleteMetering)
                {
                    // In BatchCompleteMetering mode, scaleStart is queued only when it is still
                    // flagged as weighing and has outside materials.
                    if (scaleStart.isWeighing)
                    {
                        if (scaleStart.listOutsideFormulaModels != null && scaleStart.listOutsideFormulaModels.Count > 0)
                        {
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】出桶，开始添加手工磅计量队列", scaleStart.WorkOrderNo));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
                            qMSScaleSchedulingModels.Enqueue(scaleStart);
                            MSScaleMetering();
                        }
                    }
                }
                // This log line is written whether or not an entry was queued above.
                arrLog.Clear();
                arrLog.Add(string.Format("工单【{0}】出桶，有手工料，微磅计量完成后，手工磅计量队列添加数据", workOrderCompletionBarcodeModel.WorkOrderNo));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion


        #region 创建手工单称量队列 称量

        /// <summary>
        /// 手工磅计量
        /// </summary>
        private void MSScaleMetering()
        {
            // Starts manual weighing for the entry at the front of qMSScaleSchedulingModels
            // without removing it. The entry stays queued until MSScaleBatchComplete dequeues it.
            try
            {
                if (qMSScaleSchedulingModels != null && qMSScaleSchedulingModels.Count > 0)
                {
                    // Peeks at the front of the queue; ElementAt(0) does not remove it.
                    ScaleSchedulingNotify msScaleStart = qMSScaleSchedulingModels.ElementAt(0);
                    // Acts as a one-shot guard. The head is sent only if none of its outside
                    // materials is already Metering and the manual scale PC's current work order
                    // is not in SystemMetering. After the ForEach below marks every material
                    // Metering, repeated calls do nothing until the entry is dequeued.
                    if (msScaleStart.listOutsideFormulaModels != null && msScaleStart.listOutsideFormulaModels.Count > 0
                      && msScaleStart.listOutsideFormulaModels.OrderBy(ob => ob.MaterialNo).Where(w => w.MaterialMeteringState == MaterialMeteringStateEnum.Metering).Count() == 0
                      && !ManualScalePCMS.CurrentWorkOrder.CurrentState.SystemMetering)
                    {
                        //修改材料下料状态为开始称量下料
                        msScaleStart.listOutsideFormulaModels.ForEach(w => w.MaterialMeteringState = MaterialMeteringStateEnum.Metering);

                        arrLog.Clear();
                        arrLog.Add("通知手工磅开始计量");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);

                        // Builds the instruction sent to the manual scale PC: work order header
                        // fields plus one FormulaDetail per outside material.
                        WorkOrderModel wom = new WorkOrderModel();
                        wom.WorkOrderNo = msScaleStart.WorkOrderNo;
                        wom.FormulaNo = msScaleStart.FormulaNo;
                        wom.FormulaName = msScaleStart.FormulaName;
                        wom.Batch = msScaleStart.Batch;
                        wom.CurrentBatch = msScaleStart.CurrentBatch;
                        // Clears the detail list so that it holds only the materials added in the
                        // loop below.
                        wom.listFormulaDetails.Clear();

                        // Each detail copies the material's set value and over/under limits.
                        // StartBatch is taken from the material's own CurrentBatch, and Tolerance
                        // from its Overproof.
                        foreach (var fm in msScaleStart.listOutsideFormulaModels)
                        {
                            FormulaDetail fd = new FormulaDetail();
                            fd.WorkOrderNo = msScaleStart.WorkOrderNo;
                            // The detail's FormulaNo is filled from the entry's ProductNo, while
                            // the header at 187 uses FormulaNo.
                            fd.FormulaNo = msScaleStart.ProductNo;
                            fd.FormulaName = msScaleStart.FormulaName;
                            fd.Batch = msScaleStart.Batch;
                            fd.CurrentBatch = msScaleStart.CurrentBatch;
                            fd.MaterialNO = fm.MaterialNo;
                            fd.MaterialName = fm.MaterialName;
                            fd.SetValue = fm.SetValue;
                            fd.OverproofUp = fm.OverproofUp;
                            fd.OverproofDown = fm.OverproofDown;

                            fd.StartBatch = fm.CurrentBatch;
                            fd.Tolerance = fm.Overproof;
                            wom.listFormulaDetails.Add(fd);
                        }

                        //计量指示(类似于工单信息工单号、批次、配方信息，配方明细---包括当前工单的配方配料数量）
                        //将计量指示发送给手工磅PC
                        if (msGetWorkOrderDetailHandler != null)
                            msGetWorkOrderDetailHandler(wom);

                        //异步后执行(通知工单计量完成）
                        using (BackgroundWorker b = new BackgroundWorker())
                        {
                            // msStartWeighingHandler runs on the worker thread after
                            // msGetWorkOrderDetailHandler has returned on the calling thread. The
                            // details are therefore always handed over before the start signal.
                            b.DoWork += (object send, DoWorkEventArgs args) =>
                            {
                                if (msStartWeighingHandler != null)
                                    msStartWeighingHandler();
                                //手工磅料斗开始允许进料
                                arrLog.Clear();
                                arrLog.Add("通知手工磅计量执行开始");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
                            };
                            // No completion handling is attached, so exceptions from the start
                            // handler are not logged here.
                            b.RunWorkerCompleted += (sender, e) =>
                            {

                            };
                            b.RunWorkerAsync();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion


        #region 手工磅PC计量完成后的动作

        /// <summary>
        /// 手工磅称量完成后调用
        /// </summary>
        public void MSScaleBatchComplete(WorkOrderModel wom)
        {
            // Called when the manual scale PC reports a batch as done; wom carries the measured
            // WeighingValue per material. If the queue is empty, the Dequeue below throws and the
            // error is only logged, with no further steps.
            try
            {
                arrLog.Clear();
                arrLog.Add("******手工磅批次计量结束后，执行开始******");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);

                //出队
                ScaleSchedulingNotify msScaleStart = qMSScaleSchedulingModels.Dequeue();

                // An entry without a work order number is dropped: it was already dequeued, and
                // the method only logs and moves on to the next entry.
                if (!string.IsNullOrWhiteSpace(msScaleStart.WorkOrderNo))
                {
                    // Pairs the manual result with the micro-scale completion record of the same
                    // work order. If there is none yet, the result is parked by
                    // AddMSWorkOrderCompletionBarcodeModels.
                    if (listWorkOrderCompletionBarcodeModels != null && listWorkOrderCompletionBarcodeModels.Count > 0)
                    {
                        //按工单号查找完工列表判断是否存在相应的工单（数量大于0）
                        WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = listWorkOrderCompletionBarcodeModels.Where(o => o.WorkOrderNo == msScaleStart.WorkOrderNo)
                                                                                                               .OrderBy(o => o.Batch)
                                                                                                               .FirstOrDefault();
                        // When several batches of one work order are waiting, the lowest Batch
                        // number is chosen, because of the OrderBy before FirstOrDefault.
                        if (workOrderCompletionBarcodeModel != null)
                        {
                            // Replaces any earlier manual records on the completion model with the
                            // results of this weighing.
                            workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();

                            //获取手工磅计量结果
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();

                            foreach (var fd in wom.listFormulaDetails)
                            {
                                // Only materials with a positive measured weight become records;
                                // zero or negative readings are skipped.
                                if (fd.WeighingValue > 0)
                                {
                                    weighingRecordModel = new WeighingRecordModel();
                                    weighingRecordModel.Batch = workOrderCompletionBarcodeModel.Batch;
                                    weighingRecordModel.MaterialNo = fd.MaterialNO;
                                    weighingRecordModel.MaterialName = fd.MaterialName;
                                    // Manual scale records carry an empty channel number.
                                    weighingRecordModel.ChannelNo = "";
                                    weighingRecordModel.SetValue = fd.SetValue;
                                    weighingRecordModel.WeighingValue = fd.WeighingValue;
                                    weighingRecordModel.IsError = 0;

                                    workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                                }
                            }

                            // Totals the micro-scale and manual records and multiplies each sum by
                            // 1000. For example, micro records of 0.25 and 0.5 give 750, and a
                            // manual record of 1.2 gives 1200, so smallTotalValue is 1950. A null
                            // micro list counts as 0.
                            double smallTotalValue = 0;//小磅总称量量
                            smallTotalValue = (double)(workOrderCompletionBarcodeModel.listWeighingRecordModels == null ? 0 : workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000)
                                            + (double)(workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Count > 0 ? workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Sum(st => st.WeighingValue) * 1000 : 0);

                            //畅印条码
                            if (barcodePrinter != null)
                            {
                                // A model with AlarmType 0 gets only the normal barcode; any other
                                // AlarmType prints the normal barcode and then an error barcode.
                                if (workOrderCompletionBarcodeModel.AlarmType == 0)
                                {
                                    //获取计量结果，进行条码打印
                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch.ToString(), workOrderCompletionBarcodeModel.ProductNo
                                      , smallTotalValue, workOrderCompletionBarcodeModel.Barcode, workOrderCompletionBarcodeModel);
                                }
                                else
                                {
                                    barcodePrinter.PrintBarcode(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch.ToString(), workOrderCompletionBarcodeModel.ProductNo
                                     , smallTotalValue, workOrderCompletionBarcodeModel.Barcode, workOrderCompletionBarcodeModel);

                                    barcodePrinter.PrintErrorBarcode(workOrderCompletionBarcodeModel);
                                }
                            }

                            //调整存储集合类型
                            workOrderCompletionBarcodeModel.listWeighingRecordModels.Clear();
                            // After this the model holds only the manual records, so
                            // AddWeighingRecord (called with true) receives an empty micro list
                            // and the outside list.
                            workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();

                            //插入数据
                            AddWeighingRecord(workOrderCompletionBarcodeModel, true);

                            // From here on the order of steps matters: the record is stored, the
                            // work order state is updated, the queue view is refreshed, and only
                            // then are the completion model and its notify entry removed.
                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】,批次【{1}】手工磅计量完成，插入称量记录", workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
                            //批次相等则修改工单状态
                            if (msScaleStart.Batch == msScaleStart.CurrentBatch)
                            {
                                // Only the final batch (Batch equal to CurrentBatch) changes the
                                // work order state: completed if isComplete is set, otherwise
                                // unfinished.
                                bool b = b_WorkOrder.UpdateWorkOrderState(msScaleStart.WorkOrderNo, msScaleStart.isComplete ? WorkOrderStateModel.State.completed : WorkOrderStateModel.State.unfinished);
                                // The bucket-out flag 1 is written only for completed work orders.
                                if (msScaleStart.isComplete)
                                {
                                    //修改工单出桶状态
                                    b_WorkOrder.BucketStockWorkOrder(msScaleStart.WorkOrderNo, 1);
                                }
                            }


                            arrLog.Clear();
                            arrLog.Add(string.Format("工单【{0}】,批次【{1}】手工磅计量完成，更新工单状态", workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.Batch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);

                            // Refreshes the queue state before the completion entries are removed;
                            // UpdateQueue runs again at the end of the method.
                            UpdateQueue();
                            //从列表中移除微磅
                            listWorkOrderCompletionBarcodeModels.Remove(workOrderCompletionBarcodeModel);
                            // Finds the notify entry for this work order and CurrentBatch. If none
                            // matches, Remove gets null and simply returns false.
                            MSWorkOrderNotify msWorkOrderNotify = SystemClass.RealTimeValueMS.listWorkOrderNotifys.Where(o => o.WorkOrderNo == msScaleStart.WorkOrderNo
                                && o.Batch == msScaleStart.CurrentBatch)
                            .FirstOrDefault();
                            SystemClass.RealTimeValueMS.listWorkOrderNotifys.Remove(msWorkOrderNotify);

                            arrLog.Clear();
                            arrLog.Add("手工磅批次计量结束后,当前工单对应的微量完工列表不为空，执行条码列印和称量记录插入");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
                        }
                        else
                        {
                            // A completion list exists but has nothing for this work order, so the
                            // manual result is stored to wait for the micro-scale batch.
                            AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                        }
                    }
                    else
                    {
                        // An empty or null completion list is handled the same way as no match.
                        AddMSWorkOrderCompletionBarcodeModels(wom, msScaleStart);
                    }
                }
                else
                {
                    arrLog.Clear();
                    arrLog.Add("手工磅批次计量结束后,计量项工单号=null");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
                }

                //出队后要重新计量
                if (qMSScaleSchedulingModels != null && qMSScaleSchedulingModels.Count > 0)
                {
                    // Sends the next queued entry to the manual scale. Its materials are not yet
                    // marked Metering, so the guard in MSScaleMetering lets it through.
                    MSScaleMetering();
                }
                else
                {
                    // With nothing left in the queue, the live display fields for manual weighing
                    // are reset to empty strings and all pending notify entries are cleared.
                    SystemClass.RealTimeValueMS.msWorkOrderMeteringNotify.WorkOrderNo = "";
                    SystemClass.RealTimeValueMS.msWorkOrderMeteringNotify.Batch = "";
                    SystemClass.RealTimeValueMS.msWorkOrderMeteringNotify.MaterialNo = "";
                    SystemClass.RealTimeValueMS.msWorkOrderMeteringNotify.MaterialWeight = "";
                    SystemClass.RealTimeValueMS.msWorkOrderMeteringNotify.Overproof = "";

                    SystemClass.RealTimeValueMS.listWorkOrderNotifys.Clear();
                }

                // Runs whether or not a completion record was matched above.
                UpdateQueue();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 称量完成之后完工列表添加数据
        /// </summary>
        /// <param name="wom">工单对象</param>
        /// <param name="msScaleStart">队列对象</param>
        private void AddMSWorkOrderCompletionBarcodeModels(WorkOrderModel wom, ScaleSchedulingNotify msScaleStart)
        {
            // Stores a manual weighing result that arrived before its micro-scale batch completed.
            // It writes the measured values back onto the queue entry's outside materials and
            // builds a completion model from them.
            try
            {
                //Wom返回称量项集合
                foreach (var fd in wom.listFormulaDetails)
                {
                    // A null outside list is treated as empty, so a work order without outside
                    // materials still gets a completion model, just with no records.
                    foreach (var om in msScaleStart.listOutsideFormulaModels ?? new List<FormulaModel>())
                    {
                        // Matching is by material number. If one material appears twice in wom,
                        // the last detail's value wins.
                        if (fd.MaterialNO == om.MaterialNo)
                        {
                            //设置称量结果
                            om.WeighingValue = fd.WeighingValue;
                        }
                    }
                }

                //创建计量项对象
                WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                // Both record lists are created empty up front, so later code that reads them here
                // does not meet null lists.
                workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                workOrderCompletionBarcodeModel.ProductNo = msScaleStart.ProductNo;
                workOrderCompletionBarcodeModel.WorkOrderNo = msScaleStart.WorkOrderNo;
                // Batch is the entry's CurrentBatch, the same value used for the notify entry
                // below.
                workOrderCompletionBarcodeModel.Batch = msScaleStart.CurrentBatch;

                // Unlike MSScaleBatchComplete, every outside material becomes a record here,
                // including zero weights, and its channel number and sort order are kept.
                if (msScaleStart.listOutsideFormulaModels != null)
                {
                    //对微磅的剩余部分进行计量，
                    WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                    foreach (FormulaModel item in msScaleStart.listOutsideFormulaModels)
                    {
                        weighingRecordModel = new WeighingRecordModel();
                        weighingRecordModel.Batch = msScaleStart.CurrentBatch;
                        weighingRecordModel.MaterialNo = item.MaterialNo;
                        weighingRecordModel.MaterialName = item.MaterialName;
                        weighingRecordModel.ChannelNo = item.ChannelNo;
                        weighingRecordModel.SetValue = item.SetValue;
                        weighingRecordModel.WeighingValue = item.WeighingValue;
                        weighingRecordModel.IsError = 0;
                        weighingRecordModel.ChannelNo_Sort = item.ChannelNo_Sort;
                        workOrderCompletionBarcodeModel.listOutsideWeighingRecordModels.Add(weighingRecordModel);
                    }
                }

                // Parked in listMSWorkOrderCompletionBarcodeModels, separate from the micro-scale
                // completion list that MSScaleBatchComplete searches.
                listMSWorkOrderCompletionBarcodeModels.Add(workOrderCompletionBarcodeModel);
                // Adds the notify entry to listMSWorkOrderNotifys, not to listWorkOrderNotifys,
                // which MSScaleBatchComplete clears or trims.
                SystemClass.RealTimeValueMS.listMSWorkOrderNotifys.Add(new MSWorkOrderNotify()
                {
                    WorkOrderNo = msScaleStart.WorkOrderNo,
                    Batch = msScaleStart.CurrentBatch
                });

                arrLog.Clear();
                arrLog.Add("手工磅批次计量结束后,微磅完工列表无数据");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.F_Log);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion


        #region 实时计量
        /// <summary>
        /// 实时计量
        /// </summary>
        private void GetRealTimeWeighing()
        {
            // If no group named RealTimeWeighing exists, FirstOrDefault returns null and reading
            // listDevices throws. The catch logs it and no task is started.
            try
            {
                // Picks the first device titled ScaleValue in that group; the result is null if
                // there is none.
                SystemClass.Device RealTimeWeighing = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList()
               .FirstOrDefault().listDevices.Where(t => { return t.Title == "ScaleValue"; })
               .FirstOrDefault();

                Task task = new Task(() =>
                {
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles one round of register reads. Each known key is one of twelve addresses, two
        /// apart, mapped in order to NO_1 through NO_12; unknown keys are ignored.
        /// </summary>
        private void FpRealTimeWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // A value that cannot be converted or parsed throws. The catch then ends the whole
            // loop, so keys after the bad one are not applied for this round.
            try
            {
                foreach (var item in pointValue.Keys)
                {
                    switch (item)
                    {
                        case "DD02400":
                            // The converted number is divided by 10, which keeps one decimal
                            // place. For example, a conversion result of 500 is stored as 50.0.
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_1 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02402":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_2 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02404":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_3 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02406":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_4 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02408":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_5 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02410":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_6 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02412":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_7 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02414":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_8 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02416":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_9 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02418":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_10 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02420":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_11 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                        case "DD02422":
                            SystemClass.RealTimeValue_2412MS.RealTimeWeighing.NO_12 = decimal.Parse(global::Common.Function.GetIns().Convert16To10(pointValue[item]).ToString()) / 10;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 获取卡后下米
        /// </summary>
        private void GetRealTimeMeasurement()
        {
            try
            {
                // If no RealTimeWeighing_Mesurement group exists, group is null and the next line
                // throws; the error is only logged.
                SystemClass.Group group = deviceService.listGroups.Where(n => n.Name == "RealTimeWeighing_Mesurement").FirstOrDefault();
                // The array is sized to the current device count, so it holds exactly one
                // IO_Address per device in list order.
                int i = group.listDevices.Count;
                string[] strArr = new string[i];
                int j = 0;
                foreach (SystemClass.Device item in group.listDevices)
                {
                    // The j < i check keeps the write inside the array even if the loop were to
                    // see more devices than were counted.
                    if (j < i)
                    {
                        strArr[j] = item.IO_Address;
                        j += 1;
                    }
                }



                Task task = new Task(() =>
                {
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion


    }
}
